/*
 * Routes measurement-control document messages to a handler that only reports success, and hooks
 * the application-type parameter so that each accepted change sends a memory-initialize parameter
 * event to measurement control. SetDelegate, overridden from the base, registers that hook through
 * SetMeasureHard, and subclasses can replace SetMeasureHard or CheckResult. OnCheckNormalize is a
 * before-change check that refuses any parameter write while normalization runs.
 */
using System;
using Remlib;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    public class AppliParamMgrBase : OsaParamMgrBase
    {
        protected OsaMeasureResultMgr m_ResultMgr;
        protected ViewMsg			 m_viewMsg;

        public AppliParamMgrBase(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
            // Created empty here; this class sets no type or ID on it.
            m_viewMsg = new ViewMsg();
        }

        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            ReturnStatus status = ReturnStatus.SUCCESS;
            // Only MEASURE_CONTROL messages get handling; every other kind falls through and
            // returns SUCCESS.
            switch (msg.SaDocMsgKind)
            {
                case DocMsgKind.MEASURE_CONTROL:
                    status = MessageHandlerMeasuUpdate(msg);
                    break;
                default:
                    break;
            }

            return status;
        }

        /// <summary>
        /// パラメータのMGR側で呼び出すイベントハンドラを追加する
        /// </summary>
        protected override void SetDelegate()
        {
            SetMeasureHard();
        }

        /// <summary>
        /// パラメータのMGR側のイベントハンドラ追加 測定用
        /// </summary>
        protected virtual void SetMeasureHard()
        {

            m_SaParamArray[ParamDef.PARAM_APPLI_APPTYPE].AddAfterNotification(new AfterFuncDelegate(SetMeasureParameterAppType));
        }

        /// <summary>
        /// The default check accepts any data; it is virtual so subclasses can validate their own
        /// results.
        /// </summary>
        protected virtual ReturnStatus CheckResult(object data)
        {
            return ReturnStatus.SUCCESS;
        }

        /// <summary>
        /// パラメータ値のチェック
        /// ノーマライズ中はパラメータを変更できないことを確認する
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="newvalue"></param>
        /// <returns></returns>
        protected bool OnCheckNormalize(Int64 Id, Object newvalue)
        {
            // ノーマライズ中の場合はパラメータを設定することはできない。
            if (m_ParamSys.IsNormalize())
            {
                // Records the error on the document and returns false, so the pending parameter
                // change is refused.
                m_OSADoc.SetError(OSA_ErrorCode.DOCUMENT_NORMALIZEING_NOW);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// 測定制御の処理
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        protected ReturnStatus MessageHandlerMeasuUpdate(DocMsg msg)
        {
            return ReturnStatus.SUCCESS;
        }

        /// <summary>
        /// アプリの設定を発行する
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="newvalue"></param>
        private void SetMeasureParameterAppType(Int64 Id, Object newvalue)
        {
            OSA_DOC_SET_PARAMS_EVENT event1 = 0;
            // Left at zero, so only the document-level memory-initialize event goes to the buffer
            // for an application-type change.
            OSA_SET_PARAMS_EVENT event2 = 0;
            // アプリケーションしか存在しない
            event1 = OSA_DOC_SET_PARAMS_EVENT.PARAM_MEMORY_INITIALIZE;
            m_MeasureCtrl.SetParamsToBuffer(event1, event2);
        }
    }
}
