/*
 * Handles the MLT ASE detection-type command. It checks args[0] against PARAM_CHANGE_MODE,
 * switches to the nManualMLTPM application, stores that value as a list parameter, restores the
 * setup ID and applies the hardware settings.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandOptAmpMltAseTest : OsaBaseCommand
    {
        public CommandOptAmpMltAseTest(long paramID)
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

                // The check runs before SetApplicationType, so the value is tested before the
                // application or any parameter changes. A missing or non-long args[0] throws and
                // ends in ERROR.
                CheckParam(ParamDef.PARAM_CHANGE_MODE, (long)args[(int)OptAmpMltArgList.DetectType]);

                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nManualMLTPM);
                SetParamList(ParamDef.PARAM_CHANGE_MODE, (long)args[(int)OptAmpMltArgList.DetectType]);

                OSADoc.SetUpID = iSetUpID;

                rsl = HardwareSetting(); 

            }
            catch
            {
                rsl = ReturnStatus.ERROR;
                goto cmd_return;
            }

        cmd_return:

            return (rsl);
        }

        private enum OptAmpMltArgList : int
        {
            DetectType = 0
        }
    }
}
