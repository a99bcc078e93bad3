/*
 * Switches the analysis mode to SMSR, can also set the side mode, and then applies the settings to
 * the hardware. Values are checked before SetAnalysisType and the side-mode setter run. SetUpID is
 * saved and restored around the setters, and HardwareSetting runs last.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandAnalysisSMSR : OsaBaseCommand
    {
        enum SMSRArgList
        {
            SideMode,
        }

        public CommandAnalysisSMSR( long paramID )
            : base( paramID )
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.ANALYS_SMSR;
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );

                //解析モードの設定値チェック
                CheckParam( ParamDef.ANALYS_MODE, ( long )( AnalTypeList.SMSR ) );

                // The side mode is optional and is used only when exactly one argument is given.
                if( argList.Count == 1 )
                {
                    //設定値チェック
                    CheckParam( ParamDef.ANALYS_SMSR_SIDEMODE, ( long )argList[ ( int )SMSRArgList.SideMode ] );
                }

                long oldstup = OSADoc.SetUpID;

                SetAnalysisType( AnalTypeList.SMSR );
                if( argList.Count == 1 )
                {
                    // The side mode is written with SetParamList, not SetParamNum as the level
                    // values in the other analysis commands are.
                    SetParamList( ParamDef.ANALYS_SMSR_SIDEMODE, ( long )argList[ ( int )SMSRArgList.SideMode ] );
                }

                OSADoc.SetUpID = oldstup;

                ret = this.HardwareSetting();
            }
            catch
            {
                ret = ReturnStatus.ACTION_ERROR;
            }
            return ret;
        }
    }
}
