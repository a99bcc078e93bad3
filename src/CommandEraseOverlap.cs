/*
 * Erases the data of one trace, asks the view to clear it, and then writes the erase-overlap
 * execute parameter. DoCommand reads the trace number from item 0 and passes it to SetClearTrace.
 * It then sends MS_CLEAR_TRACE with that number to the view, and last sets TRC_ERSOVLR_EXECUTE to
 * 0 with SetUpID saved and restored. Success returns ACTION_NONE without calling HardwareSetting.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandEraseOverlap : OsaBaseCommand
    {
        public CommandEraseOverlap( long paramID )
            : base( paramID )
        {
        }

        protected override ReturnStatus DoCommand( DocMsg msg )
        {
            DocParamLib objDocLib = DocParamLib.GetInstance();
            try
            {
                ArrayList argList = ( ArrayList )( msg.Obj );
                long traceno = ( long )argList[ 0 ];

                SetClearTrace( traceno );

                //再表示要求(計算結果待ち)
                ViewMsg view_msg = new ViewMsg();
                view_msg.SaViewMsgType = ViewMsgType.MS_CLEAR_TRACE;
                view_msg.ID = ( long )TraceIndex.TRACE_A_TRACE;
                // The view receives the trace number in Obj. The ID is fixed to TRACE_A_TRACE for
                // every trace cleared.
                view_msg.Obj = traceno;

                //--ビューに転送する。
                this.OSADoc.SaPlatform.SendToView( view_msg );

                //画面更新
                long oldstup = OSADoc.SetUpID;
                SetParamList( ParamDef.TRC_ERSOVLR_EXECUTE, 0 );
                OSADoc.SetUpID = oldstup;
            }
            catch
            {
                // An empty list, a bad cast or any failure in the clearing or sending returns
                // ACTION_ERROR. Steps already done are not undone.
                return ReturnStatus.ACTION_ERROR;
            }
            return ReturnStatus.ACTION_NONE;
        }

        // オーバーラップ消去の実行
        public void SetClearTrace( long traceno )
        {
            // trace config
            bool[] clear_flg = new bool[ ( long )TraceIndex.TRACE_NUMBER ];
            // The loop runs from 0 through TRACE_SPARE inclusive, and only the index equal to
            // traceno is flagged true. For example, traceno 2 gives true at index 2 and false
            // elsewhere. A traceno outside that range leaves every flag false.
            for( long cnt = 0; cnt <= ( long )TraceIndex.TRACE_SPARE; cnt++ )
            {
                if( cnt == traceno )
                {
                    clear_flg[ cnt ] = true;
                }
                else
                {
                    clear_flg[ cnt ] = false;
                }
                OSADoc.ClearTraceDatas( clear_flg, true );
            }
        }
    }
}
