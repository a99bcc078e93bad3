/*
 * Handles the MLT search threshold from args[0]. The value is checked against PARAM_THRESHOLD,
 * then stored as a numeric value under nManualMLTPM, the setup ID is restored, and hardware
 * settings are applied.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandOptAmpMltSThrTest : OsaBaseCommand
    {
        public CommandOptAmpMltSThrTest(long paramID)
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

                CheckParam(ParamDef.PARAM_THRESHOLD, (long)args[(int)OptAmpMltArgList.SearchThreshold]);

                // Saved before SetApplicationType and written back after SetParamNum, so neither
                // call's effect on SetUpID reaches HardwareSetting. The catch path skips this
                // restore.
                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nManualMLTPM);
                SetParamNum(ParamDef.PARAM_THRESHOLD, (long)args[(int)OptAmpMltArgList.SearchThreshold]);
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
            SearchThreshold = 0
        }
    }
}
