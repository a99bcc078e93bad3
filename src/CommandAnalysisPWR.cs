/*
 * Switches the analysis mode to PWR and applies it to the hardware. It takes nothing from the
 * message. It checks the mode, sets it with SetUpID saved and restored around the setter, and then
 * calls HardwareSetting.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandAnalysisPWR : OsaBaseCommand
    {
        public CommandAnalysisPWR( long paramID )
            : base( paramID )
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.ANALYS_PWR;
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                //解析モードの設定値チェック
                CheckParam( ParamDef.ANALYS_MODE, ( long )( AnalTypeList.PWR ) );

                long oldstup = OSADoc.SetUpID;

                SetAnalysisType( AnalTypeList.PWR );

                OSADoc.SetUpID = oldstup;

                ret = this.HardwareSetting();
            }
            catch
            {
                // Any exception, whether from the check, the setter or HardwareSetting, turns into
                // ACTION_ERROR.
                ret = ReturnStatus.ACTION_ERROR;
            }
            return ret;
        }
    }
}
