/*
 * Switches the analysis mode to threshold, can also set its cut level, and then applies the
 * settings to the hardware. The mode and the optional level are checked first. They are then set
 * with OSADoc.SetUpID saved and restored around the setters, and HardwareSetting is called last.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandAnalysisThreshold : OsaBaseCommand
    {
        enum ThresholdArgList
        {
            CutLevel,
        };

        public CommandAnalysisThreshold( long paramID )
            : base( paramID )
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.ANALYS_THRESHOLD;
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );

                //解析モードの設定値チェック
                CheckParam( ParamDef.ANALYS_MODE, ( long )( AnalTypeList.THRESHOLD ) );

                // A single argument carries the cut level. Any other count leaves the level
                // unchanged.
                if( argList.Count == 1 )
                {
                    //設定値チェック
                    CheckParam( ParamDef.ANALYS_THRESHOLD_CUTLEVEL, ( long )argList[ ( int )ThresholdArgList.CutLevel ] );
                }

                long oldstup = OSADoc.SetUpID;

                SetAnalysisType( AnalTypeList.THRESHOLD );
                if( argList.Count == 1 )
                {
                    SetParamNum( ParamDef.ANALYS_THRESHOLD_CUTLEVEL, ( long )argList[ ( int )ThresholdArgList.CutLevel ] );
                }
                OSADoc.SetUpID = oldstup;

                ret = this.HardwareSetting();
            }
            catch
            {
                // Any exception becomes ACTION_ERROR.
                ret = ReturnStatus.ACTION_ERROR;
            }
            return ret;
        }
    }
}
