/*
 * Manages the DFBLD application's parameters on top of AppliParamMgrBase. The constructor binds
 * the DFBLD result manager singleton and the view message ID. CreateParams and SetCommonParameter
 * fill the parameter arrays, and the two hook-registration overrides attach their handlers before
 * the base class adds its own. Five parameters are wired to SetMeasureParameter, which queues one
 * DFBLD parameter-send request in the measurement controller. Changes to DF_BLD_NORMALIZE_OPTION
 * run OnChangeAnalysisType and OnChangeMarkerSW, which rewrite SA_ANALYSIS_TYPE, SA_OVEN_CONTROL
 * and SA_ARRAY_USER_SET; the two fields below carry the analysis type across those calls, so its
 * save and restore depend on the order of option changes.
 */
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    /// <summary>
    /// DFBLDアプリケーションパラメータ管理クラス
    /// </summary>
    public class DFBLDAppliParamMgr : AppliParamMgrBase
    {
        /// <summary>
        /// Analysis type captured when the normalize option first leaves OFF, and written back when
        /// it returns to OFF. It is not cleared on restore, so it keeps the last captured value.
        /// Before any capture it holds the default 0, so an OFF change at that point writes 0.
        /// </summary>
        private long m_AnalysisType;
        /// <summary>
        /// True while a value is held in m_AnalysisType, so later non-OFF changes do not capture
        /// the forced 0 over it. Example: the analysis type is 2 and the option is set to a non-OFF
        /// value, so 2 is saved and 0 is written. A second non-OFF choice keeps 2. Setting OFF
        /// clears the flag and restores 2.
        /// </summary>
        private bool m_AnalysisTypeSaved;

        // <summary>
        // DFBLDAppliParamMgrコンストラクタ
        // </summary>
        // <param name="basedoc">Document参照</param>
        // <param name="platform">プラットフォーム参照</param>
        // <param name="loopMax">コンテンツ間最大値(アプリケーション-可視CON間)</param>
        public DFBLDAppliParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            :base(basedoc, platform, loopMax)
        {
            // 測定結果管理クラスを取得する
            this.m_ResultMgr = DFBLDResultMgr.GetInstance();
            // Tags view messages from this manager with the DFBLD parameter message ID.
            this.m_viewMsg.ID = (long)OSA_VIEW_MESSAGE_ID.OSA_VIEW_DFBLD_PARAM_MSG;
        }

        /// <summary>
        /// パラメータ定義メソッド
        /// </summary>
        /// <param name="paramArray">パラメータ配列</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            // The common application definitions are written into the array first, then the
            // DFBLD-specific ones into the same array.
            DocParamDef.CreateApplicationParameter(paramArray);
            DocParamDef.CreateDFBLD_AppParameter(paramArray);
        }

        /// <summary>
        /// パラメータ定義メソッド
        /// </summary>
        /// <param name="paramArray">パラメータ配列</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            // Applies the common application settings first and then the DFBLD ones, matching the
            // order used in CreateParams.
            DocParamDef.SetApplicationParameter(paramArray);
            DocParamDef.SetDFBLD_AppParameter(paramArray);
        }

        /// <summary>
        /// 測定結果情報チェック
        /// </summary>
        /// <param name="data">設定値</param>
        /// <returns>リードバック格納バッファ情報</returns>
        protected override ReturnStatus CheckResult(object data)
        {
            ReturnStatus status = ReturnStatus.SEQ_CONTROL_INVALID;

            // Only a ResultDFBLD passes. Any other type, or null (which never matches an is test),
            // leaves SEQ_CONTROL_INVALID.
            if (data is ResultDFBLD)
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
            //正規化方法
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.DF_BLD_NORMALIZE_METHOD]).AddAfterNotification(this.SetMeasureParameter);
            //オフセット周波数。
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.DF_BLD_OFFSET_FREQ]).AddAfterNotification(this.SetMeasureParameter);
            //相対値/絶対値表示
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.DF_BLD_RESULT_TYPE]).AddAfterNotification(this.SetMeasureParameter);
            //トレースタイプ(外部信号入力周波数平均時用)。
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.DF_BLD_TRACE_TYPE]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.DF_BLD_AVERAGE]).AddAfterNotification(this.SetMeasureParameter);

            // The base class registrations come after the five DFBLD hooks above.
            base.SetMeasureHard();
        }

        /// <summary>
        /// 各パラメータの依存関係の登録
        /// </summary>
        protected override void SetDelegate()
        {
            //正規化状態の変更(ホワイトノイズ近似) 
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.DF_BLD_NORMALIZE_OPTION]).AddBeforeNotification(this.OnCheckNormalize);
            //変更後の処理
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.DF_BLD_NORMALIZE_OPTION]).AddAfterNotification(this.OnChangeAnalysisType);
            ((ParamBase)this.SaParamArray[(long)OsaClassLibrary.ParamDef.DF_BLD_NORMALIZE_OPTION]).AddAfterNotification(this.OnChangeMarkerSW);

            // The base dependencies are registered after the normalize-option handlers.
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
            // event_id keeps OSA_SET_PARAMS_NONE and is sent as it is; only the document event is
            // chosen.
            OSA_SET_PARAMS_EVENT event_id = OSA_SET_PARAMS_EVENT.OSA_SET_PARAMS_NONE;

            // イベントＩＤの設定
            doc_event = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_PARAMS_DFBLD_APP;

            // The request carries only the DFBLD document event, so it is the same whichever
            // hooked parameter changed.
            this.m_MeasureCtrl.SetParamsToBuffer(doc_event, event_id);
        }

        /// <summary>
        /// AnalysisTypeに合せてArray Measurementをすること
        /// </summary>
        /// <param name="Id">リストID</param>
        /// <param name="newvalue">変更後の値</param>
        private void OnChangeAnalysisType(long Id, object newvalue)
        {
            // Reads the option back from the parameter system rather than from newvalue.
            long DataProgram = this.m_ParamSys.GetParamValue(ParamDef.DF_BLD_NORMALIZE_OPTION);

            if (DataProgram != (long)DF_BLD_NORMALIZE_OPTION.OFF)
            {
                // Captures only on the first non-OFF change; later changes would otherwise capture
                // the 0 written below.
                if (!this.m_AnalysisTypeSaved)
                {
                    this.m_AnalysisType = this.m_ParamSys.GetParamValue(ParamDef.SA_ANALYSIS_TYPE);
                    this.m_AnalysisTypeSaved = true;
                }

                // Tests the saved value, not the current one. With a saved non-zero type, the
                // system value is forced to 0 on every non-OFF change; with a saved 0, nothing is
                // written.
                if (this.m_AnalysisType != 0)
                {
                    this.m_ParamSys.SetParamValue(ParamDef.SA_ANALYSIS_TYPE, 0);
                }

                // These three options also set oven control to AUTO_USER and the array user
                // setting to SINGLE.
                if (DataProgram == (long)DF_BLD_NORMALIZE_OPTION.GAIN_COMPRESS_NORMALIZE
                 || DataProgram == (long)DF_BLD_NORMALIZE_OPTION.PHASE_NORMALIZE
                 || DataProgram == (long)DF_BLD_NORMALIZE_OPTION.PANEL_USER_SETUP)
                {
                    this.m_ParamSys.SetParamValue(ParamDef.SA_OVEN_CONTROL, (long)SA_OVEN_CONTROL.AUTO_USER);
                    this.m_ParamSys.SetParamValue(ParamDef.SA_ARRAY_USER_SET, (long)SA_ARRAY_USER_SET.SINGLE);
                }

                // ARRAY_FUNCTION sets only the array user setting to SINGLE and leaves oven
                // control as it is.
                if (DataProgram == (long)DF_BLD_NORMALIZE_OPTION.ARRAY_FUNCTION)
                {
                    this.m_ParamSys.SetParamValue(ParamDef.SA_ARRAY_USER_SET, (long)SA_ARRAY_USER_SET.SINGLE);
                }
            }
            else
            {
                // Cleared in every OFF case, including recall, preset and boot, so the next
                // non-OFF change captures afresh.
                this.m_AnalysisTypeSaved = false;
                // During recall, preset or boot the analysis type is left as loaded instead of
                // being overwritten with the saved value.
                if ((this.m_OSADoc.RecallFlg == false)
                && (this.m_OSADoc.PresetFlag == false)
                && (this.m_OSADoc.BootStart == false))
                {
                    this.m_ParamSys.SetParamValue(ParamDef.SA_ANALYSIS_TYPE, this.m_AnalysisType);
                }
            }
        }

        /// <summary>
        /// DF/BLDのマーカの値によって、ウィンドウズAUTOになる
        /// </summary>
        /// <param name="Id">リストID</param>
        /// <param name="newvalue">変更後の値</param>
        private void OnChangeMarkerSW(long Id, object newvalue)
        {
            long DataProgram = this.m_ParamSys.GetParamValue(ParamDef.DF_BLD_NORMALIZE_OPTION);

            // These five options force the same oven control and array user settings that
            // OnChangeAnalysisType applies for the gain-compress, phase and panel-user options.
            // Any other value changes nothing here.
            if (DataProgram == (long)DF_BLD_NORMALIZE_OPTION.SECTION_WIDTH
            || DataProgram == (long)DF_BLD_NORMALIZE_OPTION.SECTION_NOISE_VOLTAGE
            || DataProgram == (long)DF_BLD_NORMALIZE_OPTION.ADDITIVE_NOISE
            || DataProgram == (long)DF_BLD_NORMALIZE_OPTION.DF_MARKER_MEASURE
            || DataProgram == (long)DF_BLD_NORMALIZE_OPTION.BLD_MEAN_MEASURE)
            {
                    this.m_ParamSys.SetParamValue(ParamDef.SA_OVEN_CONTROL, (long)SA_OVEN_CONTROL.AUTO_USER);
                    this.m_ParamSys.SetParamValue(ParamDef.SA_ARRAY_USER_SET, (long)SA_ARRAY_USER_SET.SINGLE);
            }
        }
    }
}
