/*
 * Switches the analysis mode to envelope, can also set its cut level, and then applies the
 * settings to the hardware. DoCommand passes every value through CheckParam before any setter
 * runs. It saves OSADoc.SetUpID before the setters and puts it back after them. HardwareSetting
 * runs last, with the event the constructor chose.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandAnalysisEnvelope : OsaBaseCommand
    {
        enum EnvelopeArgList
        {
            CutLevel,
        };

        public CommandAnalysisEnvelope( long paramID )
            : base( paramID )
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.ANALYS_ENVELOPE;
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {

                ArrayList argList = ( ArrayList )( msg.Obj );

                //解析モードの設定値チェック
                CheckParam( ParamDef.ANALYS_MODE, ( long )( AnalTypeList.ENVELOPE ) );

                // The cut level is optional. With any count other than one, only the mode is
                // checked and set, and extra items are ignored.
                if( argList.Count == 1 )
                {
                    //設定値チェック
                    CheckParam( ParamDef.ANALYS_ENVELOPE_CUTLEVEL, ( long )argList[ ( int )EnvelopeArgList.CutLevel ] );
                }

                long oldstup = OSADoc.SetUpID;

                SetAnalysisType( AnalTypeList.ENVELOPE );
                if( argList.Count == 1 )
                {
                    SetParamNum( ParamDef.ANALYS_ENVELOPE_CUTLEVEL, ( long )argList[ ( int )EnvelopeArgList.CutLevel ] );
                }

                // This puts back the SetUpID saved before the setters, so any change they make to
                // it does not outlast this command.
                OSADoc.SetUpID = oldstup;

                ret = this.HardwareSetting();
            }
            catch
            {
                // Any exception becomes ACTION_ERROR. That includes an unboxing cast that fails
                // because an item is not a boxed long.
                ret = ReturnStatus.ACTION_ERROR;
            }
            return ret;
        }
    }
}
