/*
 * Handles the MLT input power selection from args[0]. The value is checked against PARAM_NIR2PIN,
 * then stored as a list parameter after switching to nManualMLTPM, and the setup ID is restored
 * before HardwareSetting runs.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandOptAmpMltPinTest : OsaBaseCommand
    {
        public CommandOptAmpMltPinTest(long paramID)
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

                CheckParam(ParamDef.PARAM_NIR2PIN, (long)args[(int)OptAmpMltArgList.Pin]);

                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nManualMLTPM);
                SetParamList(ParamDef.PARAM_NIR2PIN, (long)args[(int)OptAmpMltArgList.Pin]);
                OSADoc.SetUpID = iSetUpID;

                // HardwareSetting's status is returned as it comes. Exceptions from any earlier
                // step, such as a missing args[0], are mapped to ERROR by the catch.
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
            Pin = 0
        }
    }
}
