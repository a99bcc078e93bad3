/*
 * Switches the analysis mode to NdB loss, can also set its loss level, and then applies the
 * settings to the hardware. All values are checked with CheckParam before SetAnalysisType or
 * SetParamNum runs. OSADoc.SetUpID is saved before the setters and restored after them, and
 * HardwareSetting is called last.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandAnalysisNdBLoss : OsaBaseCommand
    {
        enum NdBLossArgList
        {
            LossLevel,
        };

        public CommandAnalysisNdBLoss( long paramID )
            : base( paramID )
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.ANALYS_NDBLOSS;
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );

                //解析モードの設定値チェック
                CheckParam( ParamDef.ANALYS_MODE, ( long )( AnalTypeList.NDBLOSS ) );

                // The level is read only when exactly one argument is present. An empty list just
                // changes the mode.
                if( argList.Count == 1 )
                {
                    //設定値チェック
                    CheckParam( ParamDef.ANALYS_NDBLOSS_LEVEL, ( long )argList[ ( int )NdBLossArgList.LossLevel ] );
                }

                long oldstup = OSADoc.SetUpID;

                SetAnalysisType( AnalTypeList.NDBLOSS );
                if( argList.Count == 1 )
                {
                    SetParamNum( ParamDef.ANALYS_NDBLOSS_LEVEL, ( long )argList[ ( int )NdBLossArgList.LossLevel ] );
                }
                OSADoc.SetUpID = oldstup;

                ret = this.HardwareSetting();
            }
            catch
            {
                // A failed check, a bad cast or any other exception in the body is reported as
                // ACTION_ERROR.
                ret = ReturnStatus.ACTION_ERROR;
            }
            return ret;
        }
    }
}
