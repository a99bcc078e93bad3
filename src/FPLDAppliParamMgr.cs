/*
 * Manages the FPLD application's parameters on top of AppliParamMgrBase. The constructor binds the
 * FPLD result manager singleton and the view message ID, and CreateParams and SetCommonParameter
 * apply the FPLD definitions. SetMeasureHard wires the FP_PIXELS parameter to SetMeasureParameter,
 * which queues one FPLD parameter-send request in the measurement controller whenever the pixel
 * setting changes.
 */
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    /// <summary>
    /// FPLDアプリケーションパラメータ管理クラス
    /// </summary>
   public class FPLDAppliParamMgr : AppliParamMgrBase
    {
        // <summary>
        // FPLDAppliParamMgrコンストラクタ
        // </summary>
        // <param name="basedoc">Document参照</param>
        // <param name="platform">プラットフォーム参照</param>
        // <param name="loopMax">コンテンツ間最大値(アプリケーション-可視CON間)</param>
        public FPLDAppliParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            :base(basedoc, platform, loopMax)
        {
            // 測定結果管理クラスを取得する
            this.m_ResultMgr = FPLDResultMgr.GetInstance();
            // Tags view messages from this manager with the FPLD parameter message ID.
            this.m_viewMsg.ID = (long)OSA_VIEW_MESSAGE_ID.OSA_VIEW_FPLD_PARAM_MSG;
        }

        /// <summary>
        /// パラメータ定義メソッド
        /// </summary>
        /// <param name="paramArray">パラメータ配列</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            // Writes the FPLD definitions into the array.
            DocParamDef.CreateFPLD_AppParameter(paramArray);
        }

        /// <summary>
        /// パラメータ定義メソッド
        /// </summary>
        /// <param name="paramArray">パラメータ配列</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            // Applies the FPLD settings to the common parameter array.
            DocParamDef.SetFPLD_AppParameter(paramArray);
        }

        /// <summary>
        /// 測定結果情報チェック
        /// </summary>
        /// <param name="data">設定値</param>
        /// <returns>リードバック格納バッファ情報</returns>
        protected override ReturnStatus CheckResult(object data)
        {
            ReturnStatus status = ReturnStatus.SEQ_CONTROL_INVALID;

            // Only a ResultFPLD passes; other types and null stay SEQ_CONTROL_INVALID.
            if (data is ResultFPLD)
            {
                status = ReturnStatus.SEQ_CONTROL_SUCCESS;
            }

            return status;
        }

        /// <summary>
        /// 測定パラメータ送信ハンドラの登録
        /// </summary>
        protected override void SetMeasureHard()
        {
            // pixel
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.FP_PIXELS]).AddAfterNotification(this.SetMeasureParameter);
        }

        /// <summary>
        /// 設定値をmetoro行きのバッファに保持する
        /// </summary>
        /// <param name="Id">リストID</param>
        /// <param name="newvalue">変更後の値</param>
        private void SetMeasureParameter(long Id, object newvalue)
        {
            OSA_DOC_SET_PARAMS_EVENT doc_event = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_PARAM_NONE;
            // event_id stays OSA_SET_PARAMS_NONE; only the document event is chosen below.
            OSA_SET_PARAMS_EVENT event_id = OSA_SET_PARAMS_EVENT.OSA_SET_PARAMS_NONE;

            // イベントＩＤの設定
            doc_event = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_PARAMS_FPLD;

            // A pixel change queues this FPLD request. The request holds only the event, not the
            // new pixel value.
            this.m_MeasureCtrl.SetParamsToBuffer(doc_event, event_id);
        }
    }
}
