/*
 * Answers remote queries for calculator settings that only have a value when the instrument is in
 * a matching mode, such as active trace, application item, analysis item or threshold. Each
 * Ctrl…QuerySCPI method checks the device state. It then validates the mode changes it needs
 * without applying them, queues them as ParameterUpdate messages on the document queue, and blocks
 * on m_Event until FinishSync is called or 30 s pass. Then it maps the parse ID to a query ID,
 * hands the result string to the remote layer and sends a RemoteAck view message. Any failure
 * shows the last error and acks BadParam instead. ResetSyncEvent must run before anything is
 * enqueued so that an earlier signal cannot release the wait early.
 */
using System;
using System.Collections;
using System.Threading;

using MainPlatform = AppMainPlatform.Platform;
using ParamDef = OsaClassLibrary.ParamDef;
using ReturnStatus = AppMainPlatform.ReturnStatus;
using DocMsg = AppMainPlatform.DocMsg;
using DocMsgKind = AppMainPlatform.DocMsgKind;
using ViewMsg = AppMainPlatform.ViewMsg;
using DocMsgType = AppMainPlatform.DocMsgType;
using ViewMsgType = AppMainPlatform.ViewMsgType;
using OSA_ErrorCode = OsaClassLibrary.OSA_ErrorCode;
using BaseDocument = AppMainPlatform.BaseDocument;
using MessageInfo = AppMainPlatform.MessageInfo;
using DocParamNum = AppMainPlatform.DocParamNum;
using ErrorControl = OsaClassLibrary.ErrorControl;
using TraceIndex = OsaClassLibrary.TraceIndex;
using DocParamList = AppMainPlatform.DocParamList;
using MeasurementPhase = AppMainClassLibrary.MeasurementPhase;
using TraceType = OsaClassLibrary.TraceType;
//========================================


namespace OsaDocument
{

    /// <summary>
    /// SCPIパラメータ同期処理
    /// </summary>
    public class SCPISyncMgr : OsaParamMgrBase
    {
        /// <summary>
        /// Shared between the query thread, which resets it and waits on it, and whoever calls
        /// FinishSync once the queued updates are handled. AutoResetEvent clears itself again after
        /// releasing one waiter.
        /// </summary>
        AutoResetEvent m_Event = new AutoResetEvent(false);

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="basedoc"></param>
        /// <param name="platform"></param>
        /// <param name="loopMax"></param>
        public SCPISyncMgr(BaseDocument basedoc, MainPlatform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
        }

        /// <summary>
        /// 計算器(周辺アプリケーション)の照会/設定コマンド
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public ReturnStatus CtrlCalcAppQuerySCPI(DocMsg msg)
        {
            // Never reassigned, so OnAfterQuery and the final ack always receive NoProblem on the
            // success path.
            ReturnStatus ret = ReturnStatus.NoProblem;

            long ParseID = msg.ID;
            bool trace_flg = false;
            bool app_flg = false;
            long trace;
            long app;

            // DispLastError already sends a BadParam ack, so the early returns need no separate
            // SendRemoteAck.
            if (!CheckState())
            {
                DispLastError();
                return ReturnStatus.BadParam;
            }
            // This block only validates. CheckParam throws on rejection and nothing is enqueued
            // until after the catch, so a rejected command leaves every parameter unchanged.
            try
            {
                // 設定項目が周辺アプリケーション測定機能の場合は現在のトレースのモードと比較して
                // モードに合ったトレースを選択する
                trace_flg = IsNeedChangeActiveTrace(ParseID, out trace);
                if (trace_flg)
                {
                    // trace is the target trace index derived from the parse ID. It stays -1
                    // whenever no switch is reported.
                    CheckParam(ParamDef.LOG_ACTIVE, trace);
                }

                // 設定項目が出力条件設定の場合は、現在の出力条件設定を出力条件設定のモードにする。
                app_flg = IsNeedChangeApplication(ParseID, out app);
                if (app_flg) // フラグが立っている場合には、出力条件設定に切り替える。
                {
                    // app is 3 for the two application bands and 0 otherwise; CheckAppType below
                    // always accepts 0.
                    CheckParam(ParamDef.LPWR_APP_ITEM, app);
                }

                // パラメーターチェックの実施
                if (!CheckAppType(app, trace))
                {
                    DispLastError();
                    return ReturnStatus.BadParam;
                }
            }
            catch
            {
                // CheckParam throws an exception that carries no information. The message shown is
                // whatever error the platform recorded last, for example by a parameter's
                // before-delegates.
                DispLastError();
                return ReturnStatus.BadParam;
            }

            // 該当測定機能のModeを変更する項目の場合
            ResetSyncEvent();
            // Both updates go out unsynchronised here, trace first, then application item.
            if (trace_flg)
            {
                EnqueueSetupMessage(false, (long)ParamDef.LOG_ACTIVE, trace);
            }
            // 出力条件設定の項目の場合
            if (app_flg)
            {
                EnqueueSetupMessage(false, (long)ParamDef.LPWR_APP_ITEM, app);
            }
            // 未処理の場合に、同期を取る。
            if (trace_flg | app_flg)
            {
                // The result of the wait is not checked, so after a 30 s timeout the query still
                // runs against whatever values are current.
                WaitingFinishSync();
            }

            // GetQueryString rewrites msg through ref (kind, type, mapped ID), so OnAfterQuery
            // receives the rewritten message unless the ID had no mapping and "-1" is returned.
            string result = GetQueryString(ref msg);
            // Remote Control Mgrに結果を返す。
            SaPlatform.Remote.OnAfterQuery(msg, result, ret);

            // 出力条件設定OFF項目を処理する。
            if (IsNeedApplicationOff(ParseID))
            {
                // For IDs 10154–10160 the application item is switched back to 0 after answering.
                // This update is queued but not waited on.
                app = 0;
                EnqueueSetupMessage(false, (long)ParamDef.LPWR_APP_ITEM, app);
            }

            // Remote Ctrl Mgrにコマンドの終了を伝えるために返す。
            SendRemoteAck(ret);

            // Same flow as the application variant, but with the analysis item and threshold
            // instead of the application item, and with no switch-off step afterwards.
            return ReturnStatus.NoProblem;
        }

        /// <summary>
        /// 計算器(解析処理)の照会/設定コマンド
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public ReturnStatus CtrlCalcAnaQuerySCPI(DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.NoProblem;

            long ParseID = msg.ID;
            bool trace_flg = false;
            bool ana_flg = false;
            bool cutlevel_flg = false;
            long trace;
            long ana;

            if (!CheckState())
            {
                DispLastError();
                return ReturnStatus.BadParam;
            }
            try
            {
                // 設定項目が周辺アプリケーション測定機能の場合は現在のトレースのモードと比較して
                // モードに合ったトレースを選択する
                trace_flg = IsNeedChangeActiveTrace(ParseID, out trace);
                if (trace_flg)
                {
                    CheckParam(ParamDef.LOG_ACTIVE, trace);
                }

                // 設定項目が解析項目の場合は、現在の解析比較の測定モードを解析比較の設定項目にする。
                ana_flg = IsNeedChangeAnalysis(ParseID, out ana);
                if (ana_flg) // フラグが立っている場合には、解析比較に切り替える。
                {
                    CheckParam(ParamDef.LPWR_ANA_ITEM, ana);
                }
                // 設定項目が解析項目の場合は、現在の解析比較のしきい値を処理する。
                cutlevel_flg = IsNeedThreholdCutLevel(ParseID);

                // パラメーターチェックの実施
                if (!CheckAnaType(ana, trace))
                {
                    DispLastError();
                    return ReturnStatus.BadParam;
                }
            }
            catch
            {
                DispLastError();
                return ReturnStatus.BadParam;
            }

            // 該当測定機能のModeを変更する項目の場合
            ResetSyncEvent();
            if (trace_flg)
            {
                // Unlike the application variant, the trace change is queued with Sync set to
                // true.
                EnqueueSetupMessage(true, (long)ParamDef.LOG_ACTIVE, trace);
            }
            // 解析比較の項目の場合
            if (ana_flg)
            {
                EnqueueSetupMessage(false, (long)ParamDef.LPWR_ANA_ITEM, ana);
            }
            // しきい値変更項目の場合
            if (cutlevel_flg)
            {
                // For IDs 10140–10146 the threshold level is forced to 30 before querying, and
                // only when it currently differs; see IsNeedThreholdCutLevel.
                EnqueueSetupMessage(false, (long)ParamDef.ANA_THRESHOLD_LEVEL, 30L);
            }
            // 未処理の場合に、同期を取る。
            if (trace_flg | ana_flg | cutlevel_flg)
            {
                // The event was reset before any of the three enqueues, so a FinishSync triggered
                // by the first update may release this wait before later ones are handled.
                WaitingFinishSync();
            }

            string result = GetQueryString(ref msg);
            // Remote Control Mgrに結果を返す。
            SaPlatform.Remote.OnAfterQuery(msg, result, ret);

            // Remote Ctrl Mgrにコマンドの終了を伝えるために返す。
            SendRemoteAck(ret);

            return ReturnStatus.NoProblem;
        }

        /// <summary>
        /// 計算器(統計解析)の照会/設定コマンド
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public ReturnStatus CtrlCalcStatQuerySCPI(DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.NoProblem;

            long ParseID = msg.ID;
            bool trace_flg = false;
            long trace;

            if (!CheckState())
            {
                DispLastError();
                return ReturnStatus.BadParam;
            }
            try
            {
                // 設定項目が周辺アプリケーション測定機能の場合は現在のトレースのモードと比較して
                // モードに合ったトレースを選択する
                trace_flg = IsNeedChangeActiveTrace(ParseID, out trace);
                // For 10259 the target trace comes from the command argument rather than from the
                // ID band. msg.Obj must be an ArrayList whose first item is a boxed long.
                // Otherwise the cast or index throws and the catch returns BadParam. A switch
                // happens only if that value differs from LOG_ACTIVE.
                if (10259 == ParseID)
                {
                    long ActiveTrace;
                    ActiveTrace = m_ParamSys.GetParamValue(ParamDef.LOG_ACTIVE);
                    ArrayList data = (ArrayList)msg.Obj;
                    if (ActiveTrace != (long)data[0])
                    {
                        trace = (long)data[0];
                        trace_flg = true;
                    }
                    else
                    {
                        trace_flg = false;
                    }
                }

                if (trace_flg)
                {
                    CheckParam(ParamDef.LOG_ACTIVE, trace);
                }
            }
            catch
            {
                DispLastError();
                return ReturnStatus.BadParam;
            }

            // 該当測定機能のModeを変更する項目の場合
            if (trace_flg)
            {
                // Here the reset, enqueue and wait all happen only when a trace change is needed.
                ResetSyncEvent();
                EnqueueSetupMessage(true, (long)ParamDef.LOG_ACTIVE, trace);
                WaitingFinishSync();
            }

            string result = GetQueryString(ref msg);
            // Remote Control Mgrに結果を返す。
            SaPlatform.Remote.OnAfterQuery(msg, result, ret);

            // Remote Ctrl Mgrにコマンドの終了を伝えるために返す。
            SendRemoteAck(ret);

            return ReturnStatus.NoProblem;
        }

        public void ResetSyncEvent()
        {
            m_Event.Reset();
        }

        public void WaitingFinishSync()
        {
            // Blocks the calling thread for at most 30000 ms. The bool saying whether the event
            // fired is discarded.
            m_Event.WaitOne(30000, false);
        }

        public void FinishSync()
        {
            m_Event.Set();
        }

        /// <summary>
        /// Restricts application items only when the trace is a memory trace: there, only 0, 4 and
        /// 9 are accepted. Anything else records INVALID_APP_ON_TRACE_MEMORY and returns false.
        /// Other trace types accept any value.
        /// </summary>
        public bool CheckAppType(long AppType, long TraceID)
        {
            TraceIndex Trace = (TraceIndex)TraceID;

            if (m_ParamSys.GetValueTraceType(Trace) == (long)TraceType.TRACE_MEMORY)
            {
                if ((AppType != 4) &&
                    (AppType != 9) &&
                    (AppType != 0))
                {
                    SetError(OSA_ErrorCode.INVALID_APP_ON_TRACE_MEMORY);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// On a memory trace only analysis item 7, which IsNeedChangeAnalysis derives for IDs
        /// 10168–10174, is rejected. With other trace types every value passes.
        /// </summary>
        public bool CheckAnaType(long AnaType, long TraceID)
        {
            TraceIndex Trace = (TraceIndex)TraceID;

            if (m_ParamSys.GetValueTraceType(Trace) == (long)TraceType.TRACE_MEMORY)
            {
                if (AnaType == 7)
                {
                    SetError(OSA_ErrorCode.INVALID_APP_ON_TRACE_MEMORY);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks run in a fixed order: power monitor, then sweep phase, then calibration. Only the
        /// first matching condition's error is recorded.
        /// </summary>
        private bool CheckState()
        {
            // エラー状態
            if (m_ParamSys.IsPowerMonitorExec())
            {
                SetError(OSA_ErrorCode.INVALID_APP_POW_ERROR);
                return false;
            }

            // 高速掃引状態
            if (m_ParamSys.GetMeasurementPhase() == (long)MeasurementPhase.MSMT_SWEEP)
            {
                SetError(OSA_ErrorCode.INVALID_APP_CAU_SWP);
                return false;
            }

            // Cal実行中
            if (m_ParamSys.IsCalExec())
            {
                SetError(OSA_ErrorCode.INVALID_APP_CAL_EXE);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Two-stage validation of a candidate value without applying it. First the parameter's
        /// before-delegates run, which requires the entry to be a DocParamNum or DocParamList; any
        /// other entry type is rejected. Then the document range check runs on a synthetic
        /// ParameterUpdate message that is built only for the check and never queued. Any failure
        /// throws.
        /// </summary>
        private void CheckParam(ParamDef paramID, long lNewValue)
        {
            int nParamId = (int)paramID;

            // 値域の範囲内か?
            if (SaParamArray[nParamId] is DocParamNum)
            {
                if (!((DocParamNum)SaParamArray[nParamId]).DoBeforeDelegates((object)lNewValue))
                {
                    throw NewException();
                }
            }
            else if (SaParamArray[nParamId] is DocParamList)
            {
                if (!((DocParamList)SaParamArray[nParamId]).DoBeforeDelegates((object)lNewValue))
                {
                    throw NewException();
                }
            }
            else
            {
                throw NewException();
            }

            // パラメータ自身の更新チェック
            DocMsg msg = new DocMsg();
            msg.ID = nParamId;
            msg.Type = DocMsgType.ParameterUpdate;
            msg.Obj = (object)lNewValue;

            if (m_OSADoc.ParameterRangeCheck(msg) != ReturnStatus.NoProblem)
            {
                throw NewException();
            }
        }

        /// <summary>
        /// A bare Exception used only as a signal to the callers' catch blocks.
        /// </summary>
        private Exception NewException()
        {
            return new Exception();
        }

        /// <summary>
        /// Records the error both as the platform's last error and as a SCPI error event code. The
        /// remote command string is attached only while the document is in remote mode.
        /// </summary>
        private void SetError(OSA_ErrorCode code)
        {
            MessageInfo msg = new MessageInfo(ErrorControl.GetErrorMessage(code));

            if (m_OSADoc.Remote)
            {
                msg.strRemoteCommand = m_OSADoc.GetCommandString(code);
            }

            SaPlatform.SetLastError(msg, true);
            SaPlatform.SetScpiErrorEventCode(ErrorControl.ToScpiErrorCode(code));
        }

        /// <summary>
        /// Returns true when the parse ID belongs to a trace-specific band whose trace differs from
        /// the active one, and puts the target in ChangeTraceID. Band heads return false at once.
        /// For active traces 0–5, any ID equal to base+1+current keeps the trace; for example,
        /// current 2 and ID 10129 (10126+1+2) returns false. ID 10128 returns true with
        /// ChangeTraceID = 10128−10126−1 = 1. An ID in no band, such as 10189, still returns true
        /// while ChangeTraceID stays -1.
        /// </summary>
        private bool IsNeedChangeActiveTrace(long ParseID, out long ChangeTraceID)
        {
            bool ret = false;
            ChangeTraceID = -1;

            // トレース指定付きアドレス帯の先頭(トレースA～F)
            long[] traceCmdBase = { 10126, 10133, 10140, 10147, 10154, 10161, 10168, 10175, 10182, 10190, 10197, 10204, 10211, 10218 };
            // トレース指定付きアドレス帯の先頭(トレースA～F、メモリA～D)
            long[] memoryCmdBase = { 10225, 10236, 10247 };

            // パラメータ変換対象では無い場合
            if ((Array.IndexOf(traceCmdBase, ParseID) >= 0) ||
                (Array.IndexOf(memoryCmdBase, ParseID) >= 0))
            {
                return ret;
            }

            long currentTraceID = m_ParamSys.GetParamValue(ParamDef.LOG_ACTIVE);

            switch (currentTraceID)
            {
                // TRACE_A～TRACE_F
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    // 現在のトレースを指定したアドレスの場合は切り替えない
                    ret = true;
                    foreach (long baseID in traceCmdBase)
                    {
                        if (baseID + 1 + currentTraceID == ParseID)
                        {
                            ret = false;
                        }
                    }
                    foreach (long baseID in memoryCmdBase)
                    {
                        if (baseID + 1 + currentTraceID == ParseID)
                        {
                            ret = false;
                        }
                    }
                    break;

                // TRACE_MEMORY_A～TRACE_MEMORY_D
                case 6:
                case 7:
                case 8:
                case 9:
                    // For active traces 6–9, every trace-band ID from 10127 to 10217 except 10189
                    // forces a switch. In the memory bands, only the slot matching the current
                    // trace is kept. For example, current 7 and ID 10244 (10237+7) stays, while
                    // 10240 switches to 10240−10236−1 = 3.
                    if ((10127 <= ParseID) && (10217 >= ParseID) && (10189 != ParseID))
                    {
                        ret = true;
                    }
                    if ((10237 <= ParseID) && (10246 >= ParseID) && (10237 + currentTraceID != ParseID))
                    {
                        ret = true;
                    }
                    if ((10226 <= ParseID) && (10235 >= ParseID) && (10226 + currentTraceID != ParseID))
                    {
                        ret = true;
                    }
                    if ((10248 <= ParseID) && (10257 >= ParseID) && (10248 + currentTraceID != ParseID))
                    {
                        ret = true;
                    }
                    break;

                // Active trace values outside 0–9 never trigger a switch.
                default:
                    break;
            }

            // パラメータの変換対象だった場合
            if (ret)
            {
                // Trace bands span base+1 to base+6 and memory bands span base+1 to base+10, and
                // the bands do not overlap, so at most one loop assigns ChangeTraceID.
                foreach (long baseID in traceCmdBase)
                {
                    if ((baseID + 1 <= ParseID) && (baseID + 6 >= ParseID))
                    {
                        ChangeTraceID = ParseID - baseID - 1;
                    }
                }
                foreach (long baseID in memoryCmdBase)
                {
                    if ((baseID + 1 <= ParseID) && (baseID + 10 >= ParseID))
                    {
                        ChangeTraceID = ParseID - baseID - 1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Band heads 10126 and 10154 are included here, unlike in IsNeedChangeActiveTrace. Both
        /// bands require application item 3. The method returns true only when the current item
        /// differs, and ChangeAppType stays 0 outside these bands.
        /// </summary>
        private bool IsNeedChangeApplication(long ParseID, out long ChangeAppType)
        {
            bool ret = false;
            ChangeAppType = 0;

            if ((10126 <= ParseID) && (10132 >= ParseID))
            {
                ChangeAppType = 3;
            }
            else if ((10154 <= ParseID) && (10160 >= ParseID))
            {
                ChangeAppType = 3;
            }
            else
            {
                return ret;
            }
            long current_app = m_ParamSys.GetParamValue(ParamDef.LPWR_APP_ITEM);
            if (ChangeAppType != current_app)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Marks the IDs whose application item is reset to 0 once the query has been answered.
        /// </summary>
        private bool IsNeedApplicationOff(long ParseID)
        {
            bool ret = false;

            if ((10154 <= ParseID) && (10160 >= ParseID))
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// 10140–10146 require analysis item 1 and 10168–10174 require item 7. The method returns
        /// true only when the current item differs; ChangeAnaType stays 0 outside the bands.
        /// </summary>
        private bool IsNeedChangeAnalysis(long ParseID, out long ChangeAnaType)
        {
            bool ret = false;
            ChangeAnaType = 0;

            if ((10140 <= ParseID) && (10146 >= ParseID))
            {
                ChangeAnaType = 1;
            }
            else if ((10168 <= ParseID) && (10174 >= ParseID))
            {
                ChangeAnaType = 7;
            }
            else
            {
                return ret;
            }

            long current_ana = m_ParamSys.GetParamValue(ParamDef.LPWR_ANA_ITEM);
            if (ChangeAnaType != current_ana)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Only the 10140–10146 band cares about the threshold. It returns true when the current
        /// level is anything other than 30.
        /// </summary>
        private bool IsNeedThreholdCutLevel(long ParseID)
        {
            bool ret = false;
            if ((10140 > ParseID) || (10146 < ParseID))
            {
                return ret;
            }

            long current_cutLevel = m_ParamSys.GetParamValue(ParamDef.ANA_THRESHOLD_LEVEL);
            if (current_cutLevel != 30)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Builds a ParameterUpdate message for the document queue. The enqueue and the
        /// MsgQueueEvent signal happen under the same lock on MsgQueue, so the queue is never
        /// touched without holding it.
        /// </summary>
        private void EnqueueSetupMessage(bool SyncFlg, long ParamID, object Obj)
        {
            DocMsg msg = new DocMsg();
            msg.SaDocMsgKind = DocMsgKind.Param;
            msg.Type = DocMsgType.ParameterUpdate;
            msg.Sync = SyncFlg;
            msg.ID = ParamID;
            msg.Obj = Obj;

            lock (m_OSADoc.MsgQueue)
            {
                m_OSADoc.MsgQueue.Enqueue((object)msg);
                m_OSADoc.MsgQueueEvent.Set();
            }
        }

        /// <summary>
        /// Redirects band IDs to a shared query entry. For example, 10157 becomes 10074 and 10150
        /// becomes 10039, and the handler is then looked up at index ID−10000, giving 74 and 39.
        /// IDs in the trailing listed bands and 10259 keep their own ID. Any other ID returns "-1"
        /// and leaves msg untouched.
        /// </summary>
        private string GetQueryString(ref DocMsg msg)
        {
            string ret = "-1";
            ArrayList data = new ArrayList();
            data = (ArrayList)msg.Obj;

            long ParseID = msg.ID;
            if (((10126 <= ParseID) && (10132 >= ParseID)) ||
                ((10154 <= ParseID) && (10160 >= ParseID)))
            {
                ParseID = 10074;
            }
            else if (((10140 <= ParseID) && (10146 >= ParseID)) ||
                ((10168 <= ParseID) && (10174 >= ParseID)))
            {
                ParseID = 10040;
            }
            else if (((10133 <= ParseID) && (10139 >= ParseID)) ||
                ((10161 <= ParseID) && (10167 >= ParseID)))
            {
                ParseID = 10073;
            }
            else if (((10147 <= ParseID) && (10153 >= ParseID)) ||
                ((10175 <= ParseID) && (10181 >= ParseID)))
            {
                ParseID = 10039;
            }
            else if (!(((10218 <= ParseID) && (10224 >= ParseID)) ||
                ((10225 <= ParseID) && (10235 >= ParseID)) ||
                ((10236 <= ParseID) && (10246 >= ParseID)) ||
                ((10247 <= ParseID) && (10257 >= ParseID)) ||
                (10259 == ParseID) ||
                ((10182 <= ParseID) && (10188 >= ParseID)) ||
                ((10190 <= ParseID) && (10196 >= ParseID)) ||
                ((10197 <= ParseID) && (10203 >= ParseID)) ||
                ((10204 <= ParseID) && (10210 >= ParseID)) ||
                ((10211 <= ParseID) && (10217 >= ParseID))))
            {
                return ret;
            }

            // msg is converted into a synchronous InitQuery in place, with its original argument
            // list restored, before being handed to the parse entry.
            msg.SaDocMsgKind = DocMsgKind.Query;
            msg.Type = DocMsgType.InitQuery;
            msg.ID = ParseID;
            msg.Sync = true;
            msg.Obj = data;

            ret = m_OSADoc.GetParseParamArray()[msg.ID - 10000].GetQueryString(ref msg);

            return ret;
        }

        /// <summary>
        /// Shows the last recorded error in the view and then acks BadParam, so each failing path
        /// sends exactly one ack.
        /// </summary>
        private void DispLastError()
        {
            ViewMsg msg = new ViewMsg();
            msg.SaViewMsgType = ViewMsgType.DispLastError;
            SaPlatform.SendToView(msg);
            SendRemoteAck(ReturnStatus.BadParam);
        }

        /// <summary>
        /// Marked SendMsgAlways so the view sends it regardless of its normal filtering, ending the
        /// remote command with the given status.
        /// </summary>
        private void SendRemoteAck(ReturnStatus Ret)
        {
            ViewMsg msg = new ViewMsg();
            msg.SaViewMsgType = ViewMsgType.RemoteAck;
            msg.ID = 0;
            msg.Obj = Ret;
            msg.SendMsgAlways = true;
            SaPlatform.SendToView(msg);
        }

    }

}
