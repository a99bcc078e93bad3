/*
 * Manages the LD application's parameters on top of AppliParamMgrBase. The constructor binds the
 * LD result manager singleton and the view message ID, and CreateParams and SetCommonParameter
 * apply the LD definitions. SetMeasureHard hooks 24 parameters to SetMeasureParameter: three
 * offset-frequency values (manual, auto and selected), the averaging count, the center adjustment,
 * the noise position, the sixteen IF ranges 0 to 15 with their auto/user switch, and the window
 * data kind. Each change queues the same LD parameter-send request in the measurement controller.
 * SetDelegate also hooks the averaging count to UpDateNoisePosition before the base class adds its
 * own dependencies.
 */
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    /// <summary>
    /// LDアプリケーションパラメータ管理クラス
    /// </summary>
    public class LDAppliParamMgr : AppliParamMgrBase
    {
        // <summary>
        // LDAppliParamMgrコンストラクタ
        // </summary>
        // <param name="basedoc">Document参照</param>
        // <param name="platform">プラットフォーム参照</param>
        // <param name="loopMax">コンテンツ間最大値(アプリケーション-可視CON間)</param>
        public LDAppliParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            :base(basedoc, platform, loopMax)
        {
            // 測定結果管理クラスを取得する
            this.m_ResultMgr = LDResultMgr.GetInstance();
            // Tags view messages from this manager with the LD parameter message ID.
            this.m_viewMsg.ID = (long)OSA_VIEW_MESSAGE_ID.OSA_VIEW_LD_PARAM_MSG;
        }

        /// <summary>
        /// パラメータ定義メソッド
        /// </summary>
        /// <param name="paramArray">パラメータ配列</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            // Writes the LD definitions into the array.
            DocParamDef.CreateLD_AppParameter(paramArray);
        }

        /// <summary>
        /// パラメータ定義メソッド
        /// </summary>
        /// <param name="paramArray">パラメータ配列</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            // Applies the LD settings to the common parameter array.
            DocParamDef.SetLD_AppParameter(paramArray);
        }

        /// <summary>
        /// 測定結果情報チェック
        /// </summary>
        /// <param name="data">設定値</param>
        /// <returns>リードバック格納バッファ情報</returns>
        protected override ReturnStatus CheckResult(object data)
        {
            ReturnStatus status = ReturnStatus.SEQ_CONTROL_INVALID;

            // Only a ResultLD passes; other types and null keep SEQ_CONTROL_INVALID.
            if (data is ResultLD)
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
            //オフセット周波数 : 手動値
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_LD_OFFSET_FREQ_MANUAL]).AddAfterNotification(this.SetMeasureParameter);
            //オフセット周波数 : 自動値
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_LD_OFFSET_FREQ_AUTO]).AddAfterNotification(this.SetMeasureParameter);
            //オフセット周波数 : 選択値
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_LD_OFFSET_FREQ]).AddAfterNotification(this.SetMeasureParameter);
            //平均化回数
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_SECTION_NRFM_AVERAGE]).AddAfterNotification(this.SetMeasureParameter);
            //測定感度調整値/電圧変動幅最大下限値(連続測定:±50%)
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_NRFM_CENTER_ADJ]).AddAfterNotification(this.SetMeasureParameter);
            //ノイズポジション
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_LD_NOISE_POSITION]).AddAfterNotification(this.SetMeasureParameter);

            //IFレンジ
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_0]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_1]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_2]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_3]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_4]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_5]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_6]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_7]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_8]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_9]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_10]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_11]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_12]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_13]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_14]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_15]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_FULL_IFRANGE_AUTO_USER]).AddAfterNotification(this.SetMeasureParameter);

            //窓関数
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_WINDOW_DATA_KIND]).AddAfterNotification(this.SetMeasureParameter);
        }

        /// <summary>
        /// 各パラメータの依存関係の登録
        /// </summary>
        protected override void SetDelegate()
        {
            //平均化回数
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.SA_SECTION_NRFM_AVERAGE]).AddAfterNotification(this.UpDateNoisePosition);

            // The base dependencies are registered after the averaging-count hook.
            base.SetDelegate();
        }

        /// <summary>
        /// 設定値をmetoro行きのバッファに保持する
        /// </summary>
        /// <param name="Id">リストID</param>
        /// <param name="newvalue">変更後の値</param>
        private void SetMeasureParameter(long Id, object newvalue)
        {
            OSA_DOC_SET_PARAMS_EVENT doc_event = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_PARAM_NONE;
            // event_id stays OSA_SET_PARAMS_NONE; only the document event is set below.
            OSA_SET_PARAMS_EVENT event_id = OSA_SET_PARAMS_EVENT.OSA_SET_PARAMS_NONE;

            // イベントＩＤの設定
            doc_event = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_PARAMS_LD;

            // The same LD request is queued whichever of the 24 hooked parameters changed; Id and
            // newvalue are not part of it.
            this.m_MeasureCtrl.SetParamsToBuffer(doc_event, event_id);
        }

        /// <summary>
        /// ノイズポジションを更新する。
        /// </summary>
        /// <param name="Id">リストID</param>
        /// <param name="newvalue">変更後の値</param>
        private void UpDateNoisePosition(long Id, object newvalue)
        {
            // Skipped during boot, preset or recall, so an averaging-count change in those paths
            // leaves the noise position at its current or loaded value.
            if ((this.m_OSADoc.BootStart == false)
            && (this.m_OSADoc.PresetFlag == false)
            && (this.m_OSADoc.RecallFlg == false))
            {
                // Any other change of the averaging count returns the noise position to 0.
                this.m_ParamSys.SetParamValue(ParamDef.SA_LD_NOISE_POSITION, 0);
            }
        }
    }
}
