/*
 * Handles the optical amplifier ASE method selection from args[0]. It checks nOptAmp against
 * PARAM_APPLI and the value against PARAM_EM_ASE_METHOD, then switches to nOptAmp, stores the
 * value as a list parameter, restores the setup ID and applies hardware settings.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandOptAmpPaseTest : OsaBaseCommand
    {

        public CommandOptAmpPaseTest(long paramID)
            : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.APP_SPAN_EVENT;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            ReturnStatus rsl = ReturnStatus.NOERROR;
            try
            {
                ArrayList args = (ArrayList)msg.Obj;

                // Both checks, for the application type and for the method value, complete before
                // SetApplicationType runs, so nothing changes if either throws.
                CheckParam(ParamDef.PARAM_APPLI, (long)AppTypeList.nOptAmp);
                CheckParam(ParamDef.PARAM_EM_ASE_METHOD, (long)args[(int)OptAmpArgList.Pase]);

                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nOptAmp);
                SetParamList(ParamDef.PARAM_EM_ASE_METHOD, (long)args[(int)OptAmpArgList.Pase]);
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

        private enum OptAmpArgList : int
        {
            Pase = 0
        }


    }
}
