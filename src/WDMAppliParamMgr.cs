/*
 * Two parameter managers, one for the WDM application and one for WDM FLT, are built the same way
 * on top of AppliParamMgrBase. Each constructor picks its result-manager singleton and the
 * dispatch id that routes view messages to its application. CreateParams and SetCommonParameter
 * hand the parameter array to the matching DocParamDef routine. SetMeasureHard attaches
 * SetMeasureParameter as an after-notification to each measurement-related parameter, so a change
 * to any of them refreshes the measurement buffer with that application's event. The WDM manager
 * also forces noise extension off when the double-noise mode changes, except during boot, preset
 * or recall.
 */
using AppMainPlatform;
using System;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// WDM測定パラメータ管理
    /// </summary>
    public class WDMAppliParamMgr : AppliParamMgrBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="basedoc">親ドキュメント</param>
        /// <param name="platform">親プラットフォーム</param>
        /// <param name="loopMax">測定途中で内容を見る最大回数</param>
        public WDMAppliParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
            // The result manager comes from WDMResultMgr.GetInstance rather than being created
            // here; the FLT class below uses WDMFLTResultMgr instead, and its dispatch id differs
            // in the same way.
            m_ResultMgr = WDMResultMgr.GetInstance();
            // アプリケーションディスパッチ時アプリケーション依存部へ転送
            m_viewMsg.ID = (long)AppDispatchId.WDM;
        }


        /// <summary>
        /// パラメータの生成
        /// </summary>
        /// <param name="paramArray">パラメータ配列</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            /// 測定パラメータ
            DocParamDef.CreateWDM_AppParameter(paramArray);
        }

        /// <summary>
        /// パラメータの一括更新
        /// </summary>
        /// <param name="paramArray">アプリ共通パラメータ配列</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            // Bulk update adds no handling of its own around the DocParamDef call, so any checking
            // of the incoming values happens inside SetWDM_AppParameter.
            DocParamDef.SetWDM_AppParameter(paramArray);
        }

        /// <summary>
        /// パラメータの変更時の測定系設定関数を登録
        /// </summary>
        protected override void SetMeasureHard()
        {
            // スイープ速度
            m_SaParamArray[(int)ParamDef.WDM_MEASUREMENT_SPEED].AddAfterNotification(SetMeasureParameter);
            // 波長記録
            m_SaParamArray[(int)ParamDef.WDM_CHL_WAVELEN_RECORD].AddAfterNotification(SetMeasureParameter);
            // フィルタ(RBW)
            m_SaParamArray[(int)ParamDef.WDM_FILTER_RBW].AddAfterNotification(SetMeasureParameter);
            // 掃引中心波長(マーカ波長)
            m_SaParamArray[(int)ParamDef.WDM_SUP_WAVELEN].AddAfterNotification(SetMeasureParameter);
            // 幅
            m_SaParamArray[(int)ParamDef.WDM_SUP_WIDTH].AddAfterNotification(SetMeasureParameter);
            // 光アイソレータDIP補正解析
            m_SaParamArray[(int)ParamDef.WDM_ISOLATOR_DIP_CORRECT].AddAfterNotification(SetMeasureParameter);
            // 点光源スペクトラム補正
            m_SaParamArray[(int)ParamDef.WDM_POINT_SOURCE_CORRECT].AddAfterNotification(SetMeasureParameter);
            // リップル補正
            m_SaParamArray[(int)ParamDef.WDM_RIPPLE_CORRECT].AddAfterNotification(SetMeasureParameter);
            // W(P/P)D・W(L/2)D モード
            m_SaParamArray[(int)ParamDef.WDM_W_MODE].AddAfterNotification(SetMeasureParameter);
            // FBGフィルタ補正
            m_SaParamArray[(int)ParamDef.WDM_FBG_CORRECT].AddAfterNotification(SetMeasureParameter);
            //Input(W(L/2)D) Noise (W(p/p)D)
            m_SaParamArray[(int)ParamDef.WDM_DOUBLE_NOISE_MODE].AddAfterNotification(SetMeasureParameter);
            // 最大W(L/2)D帯域幅
            m_SaParamArray[(int)ParamDef.WDM_MAX_WL2D_BW].AddAfterNotification(SetMeasureParameter);
            // 最大W(P/P)D帯域幅
            m_SaParamArray[(int)ParamDef.WDM_MAX_WPPD_BW].AddAfterNotification(SetMeasureParameter);
            // Noise拡大
            m_SaParamArray[(int)ParamDef.WDM_NOISE_EXT].AddAfterNotification(SetMeasureParameter);
            // パワー補正
            m_SaParamArray[(int)ParamDef.WDM_POWER_CORRECT].AddAfterNotification(SetMeasureParameter);
            // 干渉信号補正
            m_SaParamArray[(int)ParamDef.WDM_INTERFERENCE_CORRECT].AddAfterNotification(SetMeasureParameter);
            // 段数補正
            m_SaParamArray[(int)ParamDef.WDM_COUNT_CORRECT].AddAfterNotification(SetMeasureParameter);
            // マスク設定
            m_SaParamArray[(int)ParamDef.WDM_MASK_SETTING].AddAfterNotification(SetMeasureParameter);
            // バンド幅ノイズ
            m_SaParamArray[(int)ParamDef.WDM_BW_NOISE_LEVEL].AddAfterNotification(SetMeasureParameter);
            // チャンネル判定レベル設定
            m_SaParamArray[(int)ParamDef.WDM_CH_JUDGE_LEVEL].AddAfterNotification(SetMeasureParameter);
            // Extrapolation R
            m_SaParamArray[(int)ParamDef.WDM_EXTRAPOLATION_R].AddAfterNotification(SetMeasureParameter);
            // Extrapolation L
            m_SaParamArray[(int)ParamDef.WDM_EXTRAPOLATION_L].AddAfterNotification(SetMeasureParameter);
        }

        /// <summary>
        /// 基本デリゲートを登録
        /// </summary>
        protected override void SetDelegate()
        {
            //Input(W(L/2)D) Noise (W(p/p)D)
            // 入力補正
            m_SaParamArray[(int)ParamDef.WDM_DOUBLE_NOISE_MODE].AddAfterNotification(UpDateNoisePosition);

            // WDM_DOUBLE_NOISE_MODE ends up with two after-notifications: UpDateNoisePosition
            // registered here, and SetMeasureParameter registered in SetMeasureHard.
            base.SetDelegate();
        }

        /// <summary>
        /// 測定系設定処理
        /// </summary>
        private void SetMeasureParameter(long Id, Object newvalue)
        {
            // The handler does the same work whichever registered parameter changed; Id and
            // newvalue are not read, and the buffer update is always tagged with the WDM
            // application event.
            OSA_DOC_SET_PARAMS_EVENT docEvent =
                    OSA_DOC_SET_PARAMS_EVENT.OSADSE_UPDATE_BUFF_WDM_APPLI;    // アプリケーション

            // 測定条件と波形計算条件を一致させる
            OSA_SET_PARAMS_EVENT varEvent = OSA_SET_PARAMS_EVENT.OSASE_NO;

            //パラメータバッファ更新
            m_MeasureCtrl.SetParamsToBuffer(docEvent, varEvent);
        }

        /// <summary>
        /// 雑音軽減 挿入時の雑音軽減ポジション更新 
        /// </summary>
        private void UpDateNoisePosition(long Id, Object newvalue)
        {
            // Boot, preset and recall restore many values in one pass; returning here keeps a
            // restored WDM_NOISE_EXT from being forced off just because the noise mode was
            // restored in the same pass.
            if (m_OSADoc.BootStart
                    || m_OSADoc.PresetFlag
                    || m_OSADoc.RecallFlg)
            {
                return;
            }

            // 雑音軽減位置を更新する
            m_ParamSys.SetParamValue(ParamDef.WDM_NOISE_EXT, (long)OnOffSwitch.Off);
        }
    }

    /// <summary>
    /// WDM FLT測定パラメータ管理
    /// </summary>
    public class WDMFltAppliParamMgr : AppliParamMgrBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="basedoc">親ドキュメント</param>
        /// <param name="platform">親プラットフォーム</param>
        /// <param name="loopMax">測定途中で内容を見る最大回数</param>
        public WDMFltAppliParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
            // Same wiring as the WDM constructor, but with the FLT result-manager singleton and
            // the WDMFLT dispatch id, so dispatched messages reach the FLT side.
            m_ResultMgr = WDMFLTResultMgr.GetInstance();
            // アプリケーションディスパッチ時アプリケーション依存部へ転送
            m_viewMsg.ID = (long)AppDispatchId.WDMFLT;
        }
        /// <summary>
        /// パラメータの生成
        /// </summary>
        /// <param name="paramArray">パラメータ配列</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            /// 測定パラメータ
            DocParamDef.CreateWDMFlt_AppParameter(paramArray);
        }

        /// <summary>
        /// パラメータの一括更新
        /// </summary>
        /// <param name="paramArray">アプリ共通パラメータ配列</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            // As in the WDM class, bulk update goes entirely through DocParamDef, here to the FLT
            // parameter routine.
            DocParamDef.SetWDMFlt_AppParameter(paramArray);
        }


        /// <summary>
        /// パラメータの変更時の測定系設定関数を登録
        /// </summary>
        protected override void SetMeasureHard()
        {
            // フィルタ(RBW)
            m_SaParamArray[(int)ParamDef.WDM_FRT_RBW].AddAfterNotification(SetMeasureParameter);
            // スイープ速度
            m_SaParamArray[(int)ParamDef.WDM_FRT_MEASUREMENT_SPEED].AddAfterNotification(SetMeasureParameter);
            // 掃引中心波長(マーカ波長)
            m_SaParamArray[(int)ParamDef.WDM_FRT_SUP_WAVELEN].AddAfterNotification(SetMeasureParameter);
            // 幅
            m_SaParamArray[(int)ParamDef.WDM_FRT_SUP_WIDTH].AddAfterNotification(SetMeasureParameter);
            // 波長記録
            m_SaParamArray[(int)ParamDef.WDM_FRT_CHL_WAVELEN_RECORD].AddAfterNotification(SetMeasureParameter);
            // 光アイソレータDIP補正解析
            m_SaParamArray[(int)ParamDef.WDM_FRT_ISOLATOR_DIP_CORRECT].AddAfterNotification(SetMeasureParameter);
            // 点光源スペクトラム補正
            m_SaParamArray[(int)ParamDef.WDM_FRT_POINT_SOURCE_CORRECT].AddAfterNotification(SetMeasureParameter);
            // リップル補正
            m_SaParamArray[(int)ParamDef.WDM_FRT_RIPPLE_CORRECT].AddAfterNotification(SetMeasureParameter);
            // W(P/P)D モード
            m_SaParamArray[(int)ParamDef.WDM_FRT_W_MODE].AddAfterNotification(SetMeasureParameter);
            // FBGフィルタ補正
            m_SaParamArray[(int)ParamDef.WDM_FRT_FBG_CORRECT].AddAfterNotification(SetMeasureParameter);
            // 最大W(P/P)D帯域幅
            m_SaParamArray[(int)ParamDef.WDM_FRT_MAX_WPPD_BW].AddAfterNotification(SetMeasureParameter);
            // Noise拡大
            m_SaParamArray[(int)ParamDef.WDM_FRT_NOISE_EXT].AddAfterNotification(SetMeasureParameter);
            // パワー補正
            m_SaParamArray[(int)ParamDef.WDM_FRT_POWER_CORRECT].AddAfterNotification(SetMeasureParameter);
            // 干渉信号補正
            m_SaParamArray[(int)ParamDef.WDM_FRT_INTERFERENCE_CORRECT].AddAfterNotification(SetMeasureParameter);
            // 段数補正
            m_SaParamArray[(int)ParamDef.WDM_FRT_COUNT_CORRECT].AddAfterNotification(SetMeasureParameter);
            // マスク設定
            m_SaParamArray[(int)ParamDef.WDM_FRT_MASK_SETTING].AddAfterNotification(SetMeasureParameter);
        }

        /// <summary>
        /// 基本デリゲートを登録
        /// </summary>
        protected override void SetDelegate()
        {
            // Unlike the WDM manager, no extra handler is attached here, so changing
            // WDM_FRT_NOISE_EXT or WDM_FRT_W_MODE only refreshes the measurement buffer through
            // SetMeasureParameter.
            base.SetDelegate();
        }
        /// <summary>
        /// 測定系設定処理
        /// </summary>
        private void SetMeasureParameter(long Id, Object newvalue)
        {
            // Uses the FLT buffer event so the update goes to the WDM FLT parameter buffer; the
            // variant event OSASE_NO matches the WDM class.
            OSA_DOC_SET_PARAMS_EVENT docEvent = OSA_DOC_SET_PARAMS_EVENT.OSADSE_UPDATE_BUFF_WDMFLT_APPLI;    // アプリケーション

            // 測定条件と波形計算条件を一致させる
            OSA_SET_PARAMS_EVENT varEvent = OSA_SET_PARAMS_EVENT.OSASE_NO;

            //パラメータバッファ更新
            m_MeasureCtrl.SetParamsToBuffer(docEvent, varEvent);
        }
    }
}
