/*
 * Keeps the resolution, VBW, averaging, smoothing and points parameters of the OSA document
 * consistent with the trace copies and the measurement side. SetDelegate hooks before- and
 * after-notifications onto SaParamArray entries. Rejecting handlers return false to veto a value.
 * After-handlers copy the condition to its trace parameter, refresh uncal state and queue change
 * bits into m_MeasureCtrl. The actual resolution is interpolated from the calibration table that
 * Initialize loads into m_CalRbwInfo, so that table must be read before any recalculation gives
 * meaningful values.
 */
using System;
using System.Collections;
using AppMainPlatform;
using DCNTL.Library;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// Res/VBW/AvgParam管理クラスを定義します。
    /// </summary>
    public class ResVbwAvgParamMgr : OsaParamMgrBase
    {
        /// <summary>
        /// Kept only so SetCommonParameter can hand the platform to DocParamDef.
        /// </summary>
        private  Platform            m_Platform;
        /// <summary>
        /// Read once in the constructor; while true, OnCheckOptResLimitOff refuses the Variable and
        /// PreSelection resolution settings.
        /// </summary>
        private  bool                m_bResLimitOption   = false;

        /// <summary>
        /// Calibration codes are divided by this before interpolation, e.g. a code of 50 becomes
        /// 0.05.
        /// </summary>
        private const double RBW_COEFFICIENT = 1000;
        /// <summary>
        /// Filled by reference in Initialize; indexed as stWaveBand[band].stMinMax[MIN or
        /// MAX].stResoCode[cond] by CalculateActualResolution.
        /// </summary>
        private OPT_CAL_RBW_INFO  m_CalRbwInfo;
        /// <summary>
        /// Three contiguous bands, each row {lower, upper} wavelength. The upper bounds of rows 0
        /// and 1 choose the band, and the row's two values are the interpolation end points. A
        /// centre wavelength below 600 or above 1750 still falls into band 0 or 2 and is
        /// extrapolated along that band's line.
        /// </summary>
        private readonly double[,] WAVE_BAND_LIST = new double[3, 2] 
        { 
            { 600.0, 1000.0 }, 
            { 1000.0, 1400.0 }, 
            { 1400.0, 1750.0 }
        };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="basedoc">基本ドキュメント</param>
        /// <param name="platform">プラットフォーム</param>
        /// <param name="loopMax">ループ最大数</param>
        public ResVbwAvgParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
            m_Platform              = platform;
            // The option is sampled only here, so a later change in option status is not seen by
            // this instance.
            m_bResLimitOption       = OSACommonDef.GetOptionStatus(platform, OSAOption.ResLimit);
        }

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        public override void Initialize()
        {    
            // The calibration is fetched before the base initialisation runs; until then
            // m_CalRbwInfo holds only default values.
            SaPlatform.DataLib.PropetyOpticalCalInfo.GetCalRbw(ref m_CalRbwInfo);
            base.Initialize();
        }

        /// <summary>
        /// パラメータを生成する。
        /// </summary>
        /// <param name="paramArray">ベースドキュメントパラメータ配列。</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            DocParamDef.CreateResVBWAvgParameter(paramArray);
        }

        /// <summary>
        /// Res/VBW/Avgパラメータの初期化を行います。
        /// </summary>
        /// <param name="paramArray">ベースドキュメントパラメータ配列</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            // Unlike SetSaveRecallParameter-style setups, this one needs the platform stored by
            // the constructor.
            DocParamDef.SetResVBWAvgParameter(m_Platform, paramArray);
        }

        /// <summary>
        /// 画面メッセージ到着時に行なわれる処理を行います。
        /// </summary>
        /// <param name="msg">メッセージ情報</param>
        /// <returns>処理結果</returns>
        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            // Both sub-handlers leave their result at NoAction on every path, and other message
            // kinds skip the switch, so NoAction is returned for any message; the work is done
            // only through side effects.
            ReturnStatus reVal = ReturnStatus.NoAction;

            // 画面に関連する処理
            switch (msg.SaDocMsgKind)
            {
                case DocMsgKind.Control:
                    reVal = MessageHandlerContorl(msg);
                    break;
                case DocMsgKind.MeasUpdate:
                    reVal = MessageHandlerMeasUpdate(msg);
                    break;
            }
            return reVal;
        }

        /// <summary>
        /// Recomputes and stores ActualResP only; unlike OnChangeRes it queues no restart sequence
        /// to the measurement side.
        /// </summary>
        public void ActResCal()
        {
            UpdateActualResolution();
        }

        public override void AfterPreset()
        {
            base.AfterPreset();
            // Runs after the base preset so the interpolation reads the preset values of ResoP,
            // CenterWLP and the coefficient.
            UpdateActualResolution();
        }
        #region protected functions

        /// <summary>
        /// 個別パラメータのデリゲートを設定する。
        /// </summary>
        protected override void SetDelegate()
        {
            // 中心波長変更後
            SaParamArray[CenterWLP.ID].AddAfterNotification(OnChangeWaveCenter);
            // OptAtt変更後
            SaParamArray[OptAttP.ID].AddAfterNotification(OnChangeOptAtt);
            // Res変更後
            SaParamArray[ResoP.ID].AddAfterNotification(OnChangeRes);
            // ActResSwitch変更後
            SaParamArray[ActualResSwitchP.ID].AddAfterNotification(OnChangeActResSwitch);
            // ActRes変更後
            SaParamArray[ActualResP.ID].AddAfterNotification(OnChangeActRes);
            // VBW変更後
            SaParamArray[VBWP.ID].AddAfterNotification(OnChangeVBW);
            // PointAverage変更後
            SaParamArray[PointAveOnOffP.ID].AddAfterNotification(OnChangePointAverageOnOff);
            // PointAverage変更後
            SaParamArray[PointAveCountP.ID].AddAfterNotification(OnChangePointAverage);
            // SweepAveCount変更後
            SaParamArray[SweepAveCountP.ID].AddAfterNotification(OnChangeSweepAverage);
            // Smoothing変更後
            SaParamArray[SmoothingP.ID].AddAfterNotification(OnChangeSmooth);
            // Points変更後
            SaParamArray[PointsP.ID].AddAfterNotification(OnChangePoints);

            // ActualResolutionAutoManual/Resolution/Points変更後
            SaParamArray[UncalModeP.ID].AddAfterNotification(OnCheckUncal);
            // OnCheckUncal is attached to UncalMode, Points and Resolution, and it writes
            // UncalOnOffP, which has its own after-handler OnChangeUncal.
            SaParamArray[PointsP.ID].AddAfterNotification(OnCheckUncal);
            SaParamArray[ResoP.ID].AddAfterNotification(OnCheckUncal);
            SaParamArray[UncalOnOffP.ID].AddAfterNotification(OnChangeUncal);
            SaParamArray[AveResultCountP.ID].AddAfterNotification(OnChangeAverageCountResult);

            // 変更前
            // Resolutionに対する波長範囲判定処理
            SaParamArray[ResoP.ID].AddBeforeNotification(OnCheckOptResLimitOff);
            // Smoothing
            SaParamArray[SmoothingP.ID].AddBeforeNotification(OnCheckSmooth);

            // Adds SetMeasureParameter as a further after-notification on the same parameters,
            // registered after the per-parameter handlers above.
            SetMeasureHard();
        }
        /// <summary>
        /// 画面系制御時のメッセージハンドラ一覧を定義する。
        /// </summary>
        /// <param name="msg">画面系制御時のメッセージ一覧。</param>
        /// <returns>メッセージの定義名。</returns>
        private ReturnStatus MessageHandlerContorl(DocMsg msg)
        {
            DocMsgType msgType = (DocMsgType)msg.Type;
            ReturnStatus reVal = ReturnStatus.NoAction;

            // ビデオフレーム補正値指示を受ける。
            if (msgType == DocMsgType.VideoAmpOffsetCorrect)
            {
                // Marks the offset run as in progress; MessageHandlerMeasUpdate clears the flag
                // when a GPIB response of type 5 arrives.
                m_MeasureCtrl.ExecuteVideoAmpOffset();
                // ビデオフレーム補正値実行中状態にする
                m_ParamSys.SetParamValue(ParamSysAsyncFList.VideoAmpOffsetFlag, 1);
            }

            // defaultでは処理をしない。
            return (reVal);
        }

        /// <summary>
        /// アプリケーションドキュメント（Measure側）の値更新時のメッセージハンドラを追加する。
        /// </summary>
        /// <param name="msg">「アプリケーションドキュメント（Measureの値更新時）のメッセージ順。</param>
        /// <returns>メッセージの定義名。</returns>
        private ReturnStatus MessageHandlerMeasUpdate(DocMsg msg)
        {
            DocMsgType msgType = (DocMsgType)msg.Type;
            int msgId = (int)msg.ID;
            ReturnStatus reVal = ReturnStatus.NoAction;

            // ビデオフレーム補正値指示を受ける。
            if (msgType == DocMsgType.GpibCommand)
            {
                // msg.Obj must be an ArrayList whose first two entries are boxed ints; another
                // type or fewer entries makes the cast or index throw.
                ArrayList responseId = (ArrayList)msg.Obj;
                int gcType = (int)responseId[0];
                int gcCommandId = (int)responseId[1];

                // ビデオフレーム補正終了指示を受けた時
                if (gcType == 5)
                {
                    // ビデオフレーム補正値実行中状態解除
                    m_ParamSys.SetParamValue(ParamSysAsyncFList.VideoAmpOffsetFlag, 0);
                }
            }

            // defaultでは処理をしない。
            return (reVal);
        }

        /// <summary>
        /// 測定機構学に関連する処理を追加する。
        /// </summary>
        private void SetMeasureHard()
        {
            // ResoP thus gets three after-handlers in total: OnChangeRes, OnCheckUncal and this
            // one.
            SaParamArray[ResoP.ID].AddAfterNotification(SetMeasureParameter);
            SaParamArray[VBWP.ID].AddAfterNotification(SetMeasureParameter);
            SaParamArray[PointAveOnOffP.ID].AddAfterNotification(SetMeasureParameter);
            SaParamArray[PointAveCountP.ID].AddAfterNotification(SetMeasureParameter);
            SaParamArray[SweepAveCountP.ID].AddAfterNotification(SetMeasureParameter);
            SaParamArray[PointsP.ID].AddAfterNotification(SetMeasureParameter);
            SaParamArray[SmoothingP.ID].AddAfterNotification(SetMeasureParameter);
            // MeasureUser パラメータの追加
            SaParamArray[PointAveSwitchP.ID].AddAfterNotification(SetMeasureParameter);
            SaParamArray[SweepAveSwitchP.ID].AddAfterNotification(SetMeasureParameter);
        }

        /// <summary>
        /// 測定処理に渡すパラメータをセットする。
        /// </summary>
        /// <param name="Id">ParamId</param>
        /// <param name="newvalue">uint値</param>
        private void SetMeasureParameter(long Id, object newvalue)
        {
            OsaClassLibrary.OSA_DOC_SET_PARAMS_EVENT docEvent = 0;
            OsaClassLibrary.OSA_SET_PARAMS_EVENT paramEvent = 0;
            // Every queued parameter change uses the ABORT document event; only the bit differs
            // per parameter.
            docEvent = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_EVENT_ABORT;
            switch (Id)
            {
                // Resolution and both averaging switches share the resolution bit, while on/off
                // and count of point averaging share one bit.
                case ResoP.ID:
                case PointAveSwitchP.ID:
                case SweepAveSwitchP.ID:
                    paramEvent = OsaClassLibrary.OSA_SET_PARAMS_EVENT.OSA_SET_BIT_RESOLUTION;
                    break;
                case VBWP.ID:
                    paramEvent = OsaClassLibrary.OSA_SET_PARAMS_EVENT.OSA_SET_BIT_VBW;
                    break;
                case PointAveOnOffP.ID:
                case PointAveCountP.ID:
                    paramEvent = OsaClassLibrary.OSA_SET_PARAMS_EVENT.OSA_SET_BIT_POINT_AVE_ONOFF;
                    break;
                case SweepAveCountP.ID:
                    paramEvent = OsaClassLibrary.OSA_SET_PARAMS_EVENT.OSA_SET_BIT_SWEEP_AVE_COUNT;
                    break;
                case PointsP.ID:
                    paramEvent = OsaClassLibrary.OSA_SET_PARAMS_EVENT.OSA_SET_BIT_POINTS;
                    break;
                case SmoothingP.ID:
                    paramEvent = OsaClassLibrary.OSA_SET_PARAMS_EVENT.OSA_SET_BIT_SMOOTHING;
                    break;
                default:
                    // Any other ID queues nothing.
                    return;
            }
            // Only buffers the change; nothing here calls SetParamsToMeasure, unlike
            // SetMeasureActualResolution.
            m_MeasureCtrl.SetParamsToBuffer(docEvent, paramEvent);
        }

        #endregion

        #region Before/After通知関数

        /// <summary>
        /// 中心波長変更後の処理を行います。
        /// </summary>
        private void OnChangeWaveCenter(long Id, object newvalue) {
            // Skipped while recalling so a recalled ActualResP is not overwritten by a fresh
            // interpolation. Otherwise the coefficient is reset to 1000 before recomputing, and
            // the restart sequence is queued.
            if (!m_OSADoc.RecallFlg) {
                m_ParamSys.SetParamValue(ParamSysAsyncFList.OriginalActualResDecCoef, 1000);
                UpdateActualResolution();
                SetMeasureActualResolution();
            }
        }

        /// <summary>
        /// OptAtt変更後の処理を行います。
        /// </summary>
        private void OnChangeOptAtt(long Id, object newvalue) {
            // Mirrors the new attenuation into its trace parameter.
            m_ParamSys.CopyCondOneParamToTrace((ParamDef)OptAttP.ID, (ParamDef)OptAttP.ID_TRC);
        }

        /// <summary>
        /// Res変更後の処理を行います。
        /// </summary>
        private void OnChangeRes(long Id, object newvalue) {
            if (!m_OSADoc.RecallFlg) {
                m_ParamSys.SetParamValue(ParamSysAsyncFList.OriginalActualResDecCoef, 1000);
                UpdateActualResolution();
                SetMeasureActualResolution();
            }
            // Runs even during recall, unlike the recalculation above; the third argument true is
            // also passed for Points.
            m_ParamSys.CopyCondOneParamToTrace(
                (ParamDef)ResoP.ID,
                (ParamDef)ResoP.ID_TRC,
                true);
        }

        /// <summary>
        /// ActResSwitch変更後の処理を行います。
        /// </summary>
        private void OnChangeActResSwitch(long Id, object newvalue) {
            UpdateActualResolution();
        }

        /// <summary>
        /// ActRes変更後の処理を行います。
        /// </summary>
        private void OnChangeActRes(long Id, object newvalue) {
            m_ParamSys.CopyCondOneParamToTrace((ParamDef)ActualResP.ID, (ParamDef)ActualResP.ID_TRC);
        }

        /// <summary>
        /// VBW変更後の処理を行います。
        /// </summary>
        private void OnChangeVBW(long Id, object newvalue) {
            m_ParamSys.CopyCondOneParamToTrace((ParamDef)VBWP.ID, (ParamDef)VBWP.ID_TRC);
        }

        /// <summary>
        /// PointAverage変更後の処理を行います。
        /// </summary>
        private void OnChangePointAverageOnOff(long Id, object newvalue) {
            m_ParamSys.CopyCondOneParamToTrace((ParamDef)PointAveOnOffP.ID, (ParamDef)PointAveOnOffP.ID_TRC);
        }

        /// <summary>
        /// PointAverage変更後の処理を行います。
        /// </summary>
        private void OnChangePointAverage(long Id, object newvalue) {
            // While recalling, booting or presetting, the count is taken as given. Otherwise a
            // user change of the count also forces point averaging off (0) before the count is
            // copied to the trace.
            if (m_OSADoc.RecallFlg
                || m_OSADoc.BootStart
                || m_OSADoc.PresetFlag)
                return;
            m_ParamSys.SetParamValue((ParamDef)PointAveOnOffP.ID, 0);
            m_ParamSys.CopyCondOneParamToTrace((ParamDef)PointAveCountP.ID, (ParamDef)PointAveCountP.ID_TRC);
        }

        /// <summary>
        /// SweepAverage変更後の処理を行います。
        /// </summary>
        private void OnChangeSweepAverage(long Id, object newvalue) {
            m_ParamSys.CopyCondOneParamToTrace((ParamDef)SweepAveCountP.ID, (ParamDef)SweepAveCountP.ID_TRC);
        }

        /// <summary>
        /// Smooth変更後の処理を行います。
        /// </summary>
        private void OnChangeSmooth(long Id, object newvalue) {
            m_ParamSys.CopyCondOneParamToTrace((ParamDef)SmoothingP.ID, (ParamDef)SmoothingP.ID_TRC);
        }

        /// <summary>
        /// AverageCountResult変更後の処理を行います。
        /// </summary>
        private void OnChangeAverageCountResult(long Id, object newvalue) {
            TraceIndex ti;
            // The value is read back from the parameter system, not taken from newvalue.
            long newCountResult = m_ParamSys.GetParamValue((ParamDef)AveResultCountP.ID);

            if (!m_OSADoc.RecallFlg) {
                // Walks TraceIndex from A to J inclusive by incrementing the enum; each target ID
                // is ID_TRC plus the trace's numeric index.
                for (ti = TraceIndex.A; ti <= TraceIndex.J; ti++) {
                    // Only Normal-type traces whose storage mode is neither BlankA nor Fix take
                    // the new average count.
                    if (m_ParamSys.GetValueTraceType(ti) == (long)TraceType.Normal &&
                        m_ParamSys.GetValueTraceStrageMode(ti) != (long)TraceStrageMode.BlankA &&
                        m_ParamSys.GetValueTraceStrageMode(ti) != (long)TraceStrageMode.Fix) {
                        m_ParamSys.SetParamValue(AveResultCountP.ID_TRC + (int)ti, newCountResult);
                    }
                }
            }
        }
        /// <summary>
        /// Points変更後の処理を行います。
        /// </summary>
        private void OnChangePoints(long Id, object newvalue) {
            // Trace data is cleared only when no sweep is running, but analysis and application
            // results are cleared and resent in every case.
            if (!m_ParamSys.IsSweeping()) {
                // Preset完了前の＋Addition 2017.01.20
                // トレースＤにデータがあり、トレースの強制クリア後、ブランク状態になるため、強制クリア状態がクリア対象にならないように修正 
                // tschk2.cmd すべてのトレースタイプと同条件動作に変更する
                m_OSADoc.ClearTraceDatas(m_ParamSys.GetTraceClearFlagAll(), false);
            }
            m_OSADoc.AnalysisParamMgr.ClearAnalysisResult();
            m_OSADoc.AnalysisParamMgr.SendAnalysisResult();
            m_OSADoc.ApplicationParamMgr.ClearApplicationResult();
            m_OSADoc.ApplicationParamMgr.SendApplicationResult();
            // The new point count is copied to the trace after the clearing steps.
            m_ParamSys.CopyCondOneParamToTrace((ParamDef)PointsP.ID, (ParamDef)PointsP.ID_TRC, true);
        }

        /// <summary>
        /// Uncalの処理を行います。
        /// </summary>
        private void OnCheckUncal(long Id, object newvalue) {
            OnOffEnum on;
            // The mapping is inverted: when IsUncal reports true, UncalOnOffP is set Off, and it
            // is set On otherwise.
            if (m_ParamSys.IsUncal()) {
                on = OnOffEnum.OnOff_Off;
            } else {
                on = OnOffEnum.OnOff_On;
            }
            m_ParamSys.SetParamValue((ParamDef)UncalOnOffP.ID, (long)on);
        }

        /// <summary>
        /// Uncal後の処理を行います。
        /// </summary>
        private void OnChangeUncal(long Id, object newvalue) {
            // Reads the stored value rather than newvalue; only the Off state raises the ESR3
            // expand-resolution-off bit.
            if (m_ParamSys.GetParamValue(UncalOnOffP.ID) == (long)OnOffEnum.OnOff_Off) {
                //ESR3に拡張リミットOFFビットを立てる
                m_OSADoc.SetESR3(Esr3StatList.ExpandResolutionOff);
            }
        }

        /// <summary>
        /// 分光器拡張リミットが未適用場合（非搭載）で、Variable・Pre-Selectionが選択状態の場合を判定し、該当状態の場合はErrorメッセージ発行する。
        /// </summary>
        private bool OnCheckOptResLimitOff(long Id, object newvalue) {
            // With the option flag false every resolution passes; with it true, Variable and
            // PreSelection are refused.
            if (m_bResLimitOption) {
                // 分光器拡張リミットの有無判定
                if (((long)newvalue == (long)ResEnum.Variable) ||
                   ((long)newvalue == (long)ResEnum.PreSelection)) {
                    String strErr = ErrorControl.GetErrorMessage(OSA_ErrorCode.ERROR_APP_OSA_SPAN_SET_OUT_OF_RANGE);
                    // The message's "**" placeholder is filled with the literal "009" before the
                    // error is raised.
                    strErr = strErr.Replace("**", "009");
                    m_OSADoc.SetError(strErr, OSA_ErrorCode.ERROR_APP_OSA_SPAN_SET_OUT_OF_RANGE);
                    // Returning false from a before-notification refuses the new value.
                    return (false);     // 範囲外
                }
            }
            return (true);	// 範囲内 
        }

        /// <summary>
        /// スムージング変更前の処理を行います。
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="newvalue"></param>
        /// <returns></returns>
        private bool OnCheckSmooth(long Id, object newvalue) {
            //MaxHold、MinHoldが存在した場合
            if (HasMaxMinTrace()) {
                //平滑化は設定できない
                m_OSADoc.SetError(OSA_ErrorCode.ERROR_APP_OSA_CURRENT_DISPPLAY_TRACE_TYPE_NG);
                // Smoothing is refused whenever HasMaxMinTrace reports a max or min hold trace.
                return false;
            }
            return true;
        }

        private void UpdateActualResolution() {
            // Stored as a double so the fractional result is kept.
            double resolution = CalculateActualResolution();

            // セパレータだと小数点が入ってくるので、そのまま入れる。
            m_ParamSys.SetParamDouble((ParamDef)ActualResP.ID, resolution);
        }

        /// <summary>
        /// Example: ResoP value 0 gives cond 1. With a centre of 1200, band 1 (1000–1400) is
        /// chosen. Take min code 40 and max code 60, which give 0.04 and 0.06. The slope is
        /// 0.02/400 = 0.00005. The result is 0.04 + 200 × 0.00005 = 0.05, multiplied by a
        /// coefficient of 1000 gives 50.
        /// </summary>
        private double CalculateActualResolution() {
            const int BAND0 = 0, BAND1 = 1, BAND2 = 2;
            const int MIN = 0, MAX = 1;
            int band = 0;

            // 中心波長による波長バンドの選択
            // 波長バンドの選別処理
            int cond = (int)m_ParamSys.GetParamValue((ParamDef)ResoP.ID) + 1;

            double centerWave = m_ParamSys.GetParamDouble((ParamDef)CenterWLP.ID);
            double coefficient = m_ParamSys.GetParamDouble((ParamDef)ParamSysAsyncFList.OriginalActualResDecCoef);

            // Bounds are exclusive upward: exactly 1000 selects band 1 and exactly 1400 selects
            // band 2.
            if (centerWave < WAVE_BAND_LIST[BAND0, MAX]) {
                band = BAND0;
            } else if (centerWave < WAVE_BAND_LIST[BAND1, MAX]) {
                band = BAND1;
            } else {
                band = BAND2;
            }

            OPT_CAL_RBW_MINMAX[] optCalRbw = m_CalRbwInfo.stWaveBand[band].stMinMax;
            // cond indexes stResoCode directly, so a ResoP value whose cond exceeds the array
            // length throws.
            double sideModeResolution = optCalRbw[MIN].stResoCode[cond] / RBW_COEFFICIENT;
            double longModeResolution = optCalRbw[MAX].stResoCode[cond] / RBW_COEFFICIENT;
            double sideModeWavelength = WAVE_BAND_LIST[band, MIN];
            double longModeWavelength = WAVE_BAND_LIST[band, MAX];

            // Band widths are 400, 400 and 350, so the divisor is never zero.
            double slope = (longModeResolution - sideModeResolution) / (longModeWavelength - sideModeWavelength);
            return ((sideModeResolution + (centerWave - sideModeWavelength) * slope) * coefficient);
        }

        /// <summary>
        /// Clears IsSweepAfterActualResListen and then buffers six control events, each with
        /// OSA_SET_BIT_NONE, in a fixed order. A single SetParamsToMeasure call at the end is
        /// issued only after the whole sequence is buffered.
        /// </summary>
        private void SetMeasureActualResolution() {
            // 処理を全て終了させて、実分解能のパラメータを更新する。
            m_ParamSys.SetParamValue(ParamSysAsyncFList.IsSweepAfterActualResListen, 0);
            // 再起動発行
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_EVENT_OSA_RESTART, OSA_SET_PARAMS_EVENT.OSA_SET_BIT_NONE);
            // 処理を全て終了
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_EVENT_ALL_SAVE, OSA_SET_PARAMS_EVENT.OSA_SET_BIT_NONE);
            // 処理再開
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_EVENT_ALL_RELEASE, OSA_SET_PARAMS_EVENT.OSA_SET_BIT_NONE);
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_EVENT_RESTART, OSA_SET_PARAMS_EVENT.OSA_SET_BIT_NONE);
            // 更新開始
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_EVENT_WAIT, OSA_SET_PARAMS_EVENT.OSA_SET_BIT_NONE);
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_EVENT_START, OSA_SET_PARAMS_EVENT.OSA_SET_BIT_NONE);
            m_MeasureCtrl.SetParamsToMeasure(ReturnStatus.NoAction);
        }
        #endregion

    }
}
