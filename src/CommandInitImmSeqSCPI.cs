/*
 * Starts the analysis test from SCPI. It switches the application to the SPEA test and writes the
 * execute value from item 0. It then posts an INIT_IAMGE_SCAN SCPI message to the document with
 * Obj 0 and Sync false. After SetUpID is restored, the event is set to ANALYSIS_EXECUTE and
 * HardwareSetting runs.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandInitImmSeqSCPI : OsaBaseCommand
    {
        public CommandInitImmSeqSCPI( long paramID )
            : base( paramID )
        {
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            ReturnStatus ret = ReturnStatus.ACTION_NONE;
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );
                long execute = ( long )argList[ 0 ];
                CheckParam( ParamDef.HZPAR_APP_MODE, ( long )AppTypeList.SPEA_TEST );

                //設定値チェック
                CheckParam( ParamDef.SPEA_TEST_EXECUTE, execute );

                long oldstup = OSADoc.SetUpID;

                SetApplicationType( AppTypeList.SPEA_TEST );
                SetParamList( ParamDef.SPEA_TEST_EXECUTE, execute );

                // The message is sent after the execute value is written, and before SetUpID is
                // restored and the hardware is set.
                DocMsg newmsg = new DocMsg();
                newmsg.SaDocMsgKind = DocMsgKind.SCPI;
                newmsg.Type = DocMsgType.INIT_IAMGE_SCAN;
                newmsg.Obj = ( long )0;
                newmsg.Sync = false;
                this.OSADoc.SaPlatform.SendToDocument( newmsg );

                OSADoc.SetUpID = oldstup;

                // The event is set here, at run time, because the constructor sets none.
                // HardwareSetting reads it right after.
                SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.ANALYSIS_EXECUTE;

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
