/*
 * Switches the analysis mode to RMS, can also set the slice level and the k-sigma value, and then
 * applies the settings to the hardware. All values pass CheckParam before any setter runs. SetUpID
 * is saved and restored around the setters, and HardwareSetting is called last.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandAnalysisRMS : OsaBaseCommand
    {
        enum RMSArgList
        {
            SliceLevel,
            KSigma,
            /// <summary>
            /// MAX is the number of arguments, 2, and bounds the check loop.
            /// </summary>
            MAX
        };

        //RMSパラメータメーカー用
        private ParamDef[] paramdef = new ParamDef[] { ParamDef.ANALYS_RMS_SLICELEVEL, ParamDef.ANALYS_RMS_KSIGMA };

        public CommandAnalysisRMS( long paramID )
            : base( paramID )
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.ANALYS_RMS;
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );

                //解析モードの設定値チェック
                CheckParam( ParamDef.ANALYS_MODE, ( long )( AnalTypeList.RMS ) );

                // Any non-empty list must hold both values. With one item, argList[1] throws
                // inside the loop and the command returns ACTION_ERROR before anything is set.
                if( argList.Count != 0 )
                {
                    //設定値チェック
                    for( int i = 0; i < ( int )RMSArgList.MAX; i++ )
                    {
                        CheckParam( paramdef[ i ], ( long )argList[ i ] );
                    }
                }

                long oldstup = OSADoc.SetUpID;

                SetAnalysisType( AnalTypeList.RMS );
                if( argList.Count != 0 )
                {
                    SetParamNum( ParamDef.ANALYS_RMS_SLICELEVEL, ( long )argList[ ( int )RMSArgList.SliceLevel ] );
                    SetParamNum( ParamDef.ANALYS_RMS_KSIGMA, ( long )argList[ ( int )RMSArgList.KSigma ] );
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
