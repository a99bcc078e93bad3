/*
 * Handles the MLT "write to" selection. args[0] is checked against PARAM_WINFILE_WRITE_TO, the
 * application is switched to nManualMLTPM, the value is stored as a list parameter, and hardware
 * settings are applied.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandOptAmpMltMslTest : OsaBaseCommand
    {
        public CommandOptAmpMltMslTest(long paramID)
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
                CheckParam(ParamDef.PARAM_WINFILE_WRITE_TO, (long)args[(int)OptAmpMltArgList.WriteTo]);

                // Saved here and restored once the parameter is stored, so HardwareSetting sees
                // the same SetUpID as on entry. If a step in between throws, the restore is
                // skipped.
                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nManualMLTPM);
                SetParamList(ParamDef.PARAM_WINFILE_WRITE_TO, (long)args[(int)OptAmpMltArgList.WriteTo]);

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
            WriteTo = 0
        }



    }
}
