/*
 * Handles the MLT slice level from args[0]. The value is checked against PARAM_SLICE_LEVEL, then
 * stored as a numeric value rather than a list selection under nManualMLTPM, and hardware settings
 * are applied.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System.Collections;


namespace OsaDocument
{
    public class CommandOptAmpMltSLvTest : OsaBaseCommand
    {
        public CommandOptAmpMltSLvTest(long paramID)
            : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.MEASURECONDITION_EVENT;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            ReturnStatus rsl = ReturnStatus.NOERROR;

            try
            {
                ArrayList args = (ArrayList)msg.Obj;

                CheckParam(ParamDef.PARAM_SLICE_LEVEL, (long)args[(int)OptAmpMltArgList.SliceLevel]);

                // Saved before the application switch and written back after the store, so
                // HardwareSetting runs with the SetUpID held on entry. This holds only when no
                // step in between throws.
                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nManualMLTPM);
                SetParamNum(ParamDef.PARAM_SLICE_LEVEL, (long)args[(int)OptAmpMltArgList.SliceLevel]);
                OSADoc.SetUpID = iSetUpID;

                rsl = HardwareSetting();
            }
            catch
            {
                rsl = ReturnStatus.ERROR;
                goto cmd_return;
            }
        cmd_return:
            return rsl;

        }

        private enum OptAmpMltArgList : int
        {
            SliceLevel = 0
        }


    }
}
