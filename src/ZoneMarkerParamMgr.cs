/*
 * Manages the zone marker, a sub-range of the sweep described by a center wavelength and a width.
 * SetDelegate wires handlers to the zone marker, start/stop wavelength, span and measurement
 * parameters. Before-notifications report an error when the span is zero. After-notifications
 * store the zone as ratios of the sweep range, move the zone when start or stop changes, set the
 * graph start/stop, enable or disable the zone controls and push changes to the measurement
 * buffer. MessageHandler either switches the marker on or applies the zone as the new sweep center
 * and span, stopping and restarting a running measurement around that change.
 */
using AppMainPlatform;
using System;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// ゾーンマーカー機能の管理クラス
    /// </summary>
    public class ZoneMarkerParamMgr : OsaParamMgrBase
    {
        /// <summary>
        /// Backing field for IsSweepingZoneSpanChanging. It holds whether RestartStop stopped a
        /// measurement, is set just before the zone is written as sweep center and span, and is
        /// cleared as soon as both writes are done.
        /// </summary>
        private bool m_isSweepingZoneSpanChanging;
        /// <summary>
        /// ゾーンマーカ用グラフスタート・ストップ変更フラグ
        /// </summary>
        public bool IsGraphStartStopUpdate { get; set; }
        /// <summary>
        /// ゾーンマーカ用Span変更フラグ
        /// </summary>
        public bool IsSweepingZoneSpanChanging { get => m_isSweepingZoneSpanChanging; set => m_isSweepingZoneSpanChanging = value; }
        /// <summary>
        /// Zone center as a fraction of the start-to-stop range (0 at start, 1 at stop).
        /// OnChangeStartStopWavelen uses it to move the zone with the sweep range, and
        /// PreChangeWaveLength resets it to 0.5.
        /// </summary>
        private double m_ZoneCenterMarker = 0.5;            //マーカー中心比率 
        /// <summary>
        /// Zone width as a fraction of the sweep range. With the default 0.2, a change of the start
        /// or stop wavelength to a 1500–1600 range gives a 20 wide zone; PreChangeWaveLength sets
        /// it to 1.0 so the zone covers the whole range.
        /// </summary>
        private double m_ZoneWidth = 0.2;                   //マーカー幅比率       

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="basedoc">親ドキュメント</param>
        /// <param name="platform">親プラットフォーム</param>
        /// <param name="loopMax">測定途中で内容を見る最大回数</param>
        public ZoneMarkerParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
        }

        /// <summary>
        /// パラメータの生成
        /// </summary>
        /// <param name="paramArray">パラメータ配列</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            // SetDelegate indexes m_SaParamArray by the zone marker ParamDef values, so these
            // parameters have to exist in the array before the delegates are registered.
            DocParamDef.CreateZoneMarkerParameter(paramArray);
        }

        /// <summary>
        /// パラメータの一括更新
        /// </summary>
        /// <param name="paramArray">アプリ共通パラメータ配列</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            DocParamDef.SetZoneMarkerParameter(paramArray);
        }

        /// <summary>
        /// メッセージ受信ハンドラ
        /// </summary>
        /// <param name="msg">メッセージ</param>
        /// <returns>リターンステータス</returns>
        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            // Any message kind other than FromAppOrApp is ignored and leaves this NoError.
            ReturnStatus status = ReturnStatus.NoError;
            DocMsgKind DocMsgKind = msg.SaDocMsgKind;
            switch (DocMsgKind)
            {
                //ドキュメント  コマンド発行メッセージ
                case DocMsgKind.FromAppOrApp:
                    {
                        //ゾーンマーカ機能コントロール
                        status = MessageHandlerContorl(msg);
                        break;
                    }
                default:
                    break;
            }
            return status;
        }

        /// <summary>
        /// 波長のパラメータ変更前
        /// </summary>
        /// <param name="bIsZoomIn">呼び出し側が波長確定のために使う</param>
        public void PreChangeWaveLength(out bool bIsZoomIn)
        {
            // The out flag starts false, so every early return reports that zone output was not on
            // and the ratios were not reset.
            bIsZoomIn = false;
            
            // 初期化中の時は無効にする
            if (m_OSADoc.BootStart
                    || m_OSADoc.PresetFlag
                    || m_OSADoc.RecallFlg)
            {
                // During boot, preset or recall the ratios are left alone, so restored zone
                // settings are not replaced.
                return;
            }

            //ゾーンマーカ-ON,OFFで波長値を確定したいのでONの場合,OFFにもどす。
            if (m_ParamSys.GetParamValue(ParamDef.ZONE_MARKER_OUT_IN) == 1)
            {
                //波長値が確定するためONになっていたもとに戻す
                bIsZoomIn = true;//波長値を確定してもとに戻す。
                // With center ratio 0.5 and width ratio 1.0, the next recalculation in
                // OnChangeStartStopWavelen centers the zone on the new range and makes it as wide
                // as the range: for example, 1520–1580 gives center 1550 and width 60.
                m_ZoneCenterMarker = 0.5;	//マーカー中心比率 
                m_ZoneWidth = 1.0;        //マーカー幅比率 
            }
            return;
        }

        /// <summary>
        /// 波長変更後にONのままにする為にOFFのままを保存する
        /// </summary>
        public void PostChangeWaveLength()
        {
            // 初期化中の時は無効にする
            if (m_OSADoc.BootStart
                    || m_OSADoc.PresetFlag
                    || m_OSADoc.RecallFlg)
            {
                return;
            }

            // PreChangeWaveLengthでONにした場合、OFFでもとにもどす。
            if (m_ParamSys.GetParamValue(ParamDef.ZONE_MARKER_OUT_IN) == 1)
            {
                // Only a zone still in output mode after the wavelength change is switched back
                // off; any other OUT_IN value is left untouched.
                m_ParamSys.SetParamValue(ParamDef.ZONE_MARKER_OUT_IN, (long)OnOffSwitch.Off);  //戻す
            }
            return;
        }   

        /// <summary>
        /// 基本デリゲートを登録
        /// </summary>
        protected override void SetDelegate()
        {
            //=========ParamDelegate事前処理============
            //ゾーンマーカ 
            //掃引パラメータ中間処理チェック
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_CENTER].AddBeforeNotification(OnCheckWlSpan);
            // All four zone marker parameters share the same zero-span check, which sets
            // STR_WL_SPAN_NG and returns false while SPAN is 0.
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_WIDTH].AddBeforeNotification(OnCheckWlSpan);
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_OUT_IN].AddBeforeNotification(OnCheckWlSpan);
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_ON_OFF].AddBeforeNotification(OnCheckWlSpan);
            //=========ParamDelegate事後処理============
            //ゾーンマーカ 
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_CENTER].AddAfterNotification(OnChangeZoneMarkerCenter);
            // For the center, the ratio and center-point update is registered before the graph
            // start/stop handler, and SetMeasureHard later appends SetMeasureParameter after both;
            // the width follows the same order.
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_CENTER].AddAfterNotification(OnSetGraphStartStop);			// グラフスタート・ストップ
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_WIDTH].AddAfterNotification(OnChangeZoneMarkerWidth);
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_WIDTH].AddAfterNotification(OnSetGraphStartStop);			// グラフスタート・ストップ
            // For OUT_IN, the graph range handler is registered ahead of OnChangeZoneMarkerOutIn,
            // which then erases overlap lines, recalculates and sets the encoder steps.
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_OUT_IN].AddAfterNotification(OnSetGraphStartStop); // グラフスタート・ストップ
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_OUT_IN].AddAfterNotification(OnChangeZoneMarkerOutIn);

            // Start and stop wavelength changes first reset the graph range to the sweep range,
            // then move the zone using the stored ratios.
            m_SaParamArray[(int)ParamDef.START_WAVELEN].AddAfterNotification(OnSetGraphStartStop);			// グラフスタート・ストップの合わせて修正
            m_SaParamArray[(int)ParamDef.START_WAVELEN].AddAfterNotification(OnChangeStartStopWavelen);	//スタート波長

            m_SaParamArray[(int)ParamDef.STOP_WAVELEN].AddAfterNotification(OnSetGraphStartStop);		// グラフスタート・ストップの合わせて修正
            m_SaParamArray[(int)ParamDef.STOP_WAVELEN].AddAfterNotification(OnChangeStartStopWavelen);	//ストップ波長

            // Both SPAN and MEASUREMENT changes re-check whether the zone controls are enabled,
            // because either a zero span or power-monitor continuous calibration disables them.
            m_SaParamArray[(int)ParamDef.SPAN].AddAfterNotification(OnChangeSpan0);
            m_SaParamArray[(int)ParamDef.MEASUREMENT].AddAfterNotification(OnChangeSpan0);// 測定変更時ゾーンマーカ-パラメータ操作可否

            //連続校正
            m_SaParamArray[(int)ParamDef.MEASUREMENT].AddAfterNotification(OnChangMeasPhase);

            //測定系設定
            SetMeasureHard();
        }

        /// <summary>
        /// MessageHandler　接続関係
        /// </summary>
        private ReturnStatus MessageHandlerContorl(DocMsg msg)
        {
            // The Type field carries the control command. Only APP_ZONE_MARKER_CTRL_ON and
            // APP_ZONE_MARKER_CTRL_SWEEP_CONDITION are acted on; any other type returns NoError
            // with nothing changed.
            OSADocMsgAppCtrl_Type DocMsgType = (OSADocMsgAppCtrl_Type)msg.Type;
            int DocMsgID = (int)msg.ID;

            var status = ReturnStatus.NoError;

            //ゾーンマーカ-ON
            if (DocMsgType == OSADocMsgAppCtrl_Type.APP_ZONE_MARKER_CTRL_ON)
            {
                //ゾーンマーカーON
                ChangeZoneMarkerOnOff(OnOffSwitch.On);
                // Turning the marker on also switches the zone out of output mode, so after an ON
                // command OUT_IN is never left at 1.
                if (m_ParamSys.GetParamValue(ParamDef.ZONE_MARKER_OUT_IN) == 1)
                {
                    //全部のモードで出力はできないので自動でゾーンマーキングインに変更する。
                    m_ParamSys.SetParamValue(ParamDef.ZONE_MARKER_OUT_IN, (long)OnOffSwitch.Off);
                }
            }
            // 設定値スイープ測定条件を変更（掃引中心波長、掃引幅）
            else if (DocMsgType == OSADocMsgAppCtrl_Type.APP_ZONE_MARKER_CTRL_SWEEP_CONDITION)
            {
                // Applying the zone as sweep conditions starts by switching the marker off.
                m_ParamSys.SetParamValue(ParamDef.ZONE_MARKER_ON_OFF, (long)OnOffSwitch.Off);

                object oZmkWidth = new object();
                // OnCheckWlSpan reads only the SPAN parameter, not its arguments, so this call
                // tests the current span.
                if (!OnCheckWlSpan((long)ParamDef.SPAN, oZmkWidth))
                {
                    //エラー検出するためリターンを０以外にして
                    status = ReturnStatus.Error;
                    // A zero span aborts before any measurement is stopped or any value changed;
                    // the error has already been set by OnCheckWlSpan.
                    return status;
                }

                // 掃引パラメータ中間処理流れを入れる
                bool bIsStop = RestartStop();

                // ゾーンマーカーかぶせ線解体
                EraseOverlap();

                // The flag is true only while CENTER_WAVELEN and SPAN are rewritten below, and
                // only if RestartStop actually stopped a measurement.
                m_isSweepingZoneSpanChanging = bIsStop;

                // 設定値記憶
                double dTmpValue = m_ParamSys.GetParamDouble(ParamDef.ZONE_MARKER_CENTER), dTmpWidth = m_ParamSys.GetParamDouble(ParamDef.ZONE_MARKER_WIDTH);

                // SetUpID is saved and then set to each parameter just before it is written, so
                // after-notifications that compare SetUpID (such as OnSetGraphStartStop) see which
                // parameter is being set up; it is restored after both writes.
                long lTmpID = m_OSADoc.SetUpID;
                m_OSADoc.SetUpID = (int)ParamDef.CENTER_WAVELEN; //中心波長

                // The zone becomes the new sweep: its center goes to CENTER_WAVELEN and its width
                // to SPAN. For example, center 1550 and width 10 set CENTER_WAVELEN to 1550 and
                // SPAN to 10.
                m_ParamSys.SetParamDouble(ParamDef.CENTER_WAVELEN, dTmpValue);

                dTmpValue = dTmpWidth;

                m_OSADoc.SetUpID = (int)ParamDef.SPAN;   //スパン
                m_ParamSys.SetParamDouble(ParamDef.SPAN, dTmpValue);
                // Restored only after both writes, so the original set-up id is back before
                // measurement settings are sent.
                m_OSADoc.SetUpID = lTmpID;

                //スパン　Change　中止フラフ解除
                m_isSweepingZoneSpanChanging = false;

                // Condition parameters are copied to the trace only when a measurement was stopped
                // and will be restarted.
                if (bIsStop)
                {
                    //条件->測定のコピー実行
                    m_ParamSys.CopyCondParamToTrace();
                }

                // Measurement settings are sent whether or not a sweep was stopped.
                m_OSADoc.MeasureCtrl.SetParamsToMeasure(ReturnStatus.NoError);

                //グラフスタート・ストップ処理
                IsGraphStartStopUpdate = true;
                
                // A restart happens only for a measurement that RestartStop stopped; otherwise the
                // instrument just receives the new settings.
                if (bIsStop)
                {
                    //マーカタイトルが切り替わらない場合に対処
                    m_OSADoc.SendMsgToView(ViewMsgType.VMSG_TYPE_UPDATE_DATA, (long)ViewMsgUpdateUi.VMSG_ACTIVE_MARKER, null);
                    
                    // MEASUREMENT_METHOD is set to 0 before DoMeasurement starts the new sweep.
                    m_ParamSys.SetParamValue(ParamDef.MEASUREMENT_METHOD, 0);

                    // 掃引開始
                    m_OSADoc.SweepStatCtrl.DoMeasurement();
                }
            }
            return status;
        }

        /// <summary>
        /// 解析波長幅チェック中止処理
        /// </summary>
        private bool RestartStop()
        {
            // 演算測定
            long lMeasureType = m_ParamSys.GetParamValue(ParamDef.MEASUREMENT);
            // Returns true only for repeat single or double measurement, where the sweep is
            // stopped, and for STOP_MEASURE, where the interval timer is stopped. Any other
            // measurement type is left as is, and no traces are cleared.
            bool bStop = false;
            switch (lMeasureType)
            {
                // 連続測定
                case (int)OSA_MeasureType.REPEAT_SINGLE_MEASURE:
                case (int)OSA_MeasureType.REPEAT_DOUBLE_MEASURE:
                    bStop = true;
                    //掃引停止
                    m_OSADoc.SweepStatCtrl.StopMeasurement(true);
                    break;

                // 終了測定
                case (int)OSA_MeasureType.STOP_MEASURE:
                    {
                        bStop = true;
                        //タイマー停止
                        m_OSADoc.SweepStatCtrl.IntervalTimer.IntervalTimerStop();
                        break;
                    }
            }
            if (bStop)
            {
                //アクティブトレースのクリアフラグをすべて削除する
                bool[] bClFlgArray = m_ParamSys.GetTraceClearFlag();
                bool[] bClFlgArrayVari = m_ParamSys.GetTraceClearFlagVariantWaveParams();
                bool[] bClFlgArrayMerge = m_ParamSys.MergeClearFlag(ref bClFlgArray, ref bClFlgArrayVari);
                // The trace clear flags and their variant-parameter flags are merged, and the
                // traces marked in the merged array are cleared.
                m_OSADoc.ClearTraceDatas(bClFlgArrayMerge, true);
            }
            return bStop;
        }

        /// <summary>
        /// 波長変更時の測定系設定登録
        /// </summary>
        private void SetMeasureHard()
        {
            // ゾーンマーカ中心で変更時測定系設定
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_CENTER].AddAfterNotification(SetMeasureParameter);
            // ゾーンマーカ幅で変更時測定系設定
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_WIDTH].AddAfterNotification(SetMeasureParameter);
            // ゾーンマーカオン・オフで変更時測定系設定
            m_SaParamArray[(int)ParamDef.ZONE_MARKER_ON_OFF].AddAfterNotification(SetMeasureParameter);
        }


        /// <summary>
        /// 測定系設定処理
        /// </summary>
        private void SetMeasureParameter(long Id, Object newvalue)
        {
            // All three zone marker parameters registered in SetMeasureHard use the
            // ZONE_MARKER_OUT_IN buffer event, whichever one changed.
            OSA_DOC_SET_PARAMS_EVENT docEvent =
                        OSA_DOC_SET_PARAMS_EVENT.OSADSE_UPDATE_BUFF_ZONE_MARKER_OUT_IN; //ゾーンマーカ-出力
            //パラメータバッファ更新
            // 測定条件と波形計算条件を一致させる
            OSA_SET_PARAMS_EVENT varEvent = OSA_SET_PARAMS_EVENT.OSASE_NO;

            // CONDA_ANRES is set to 0 through the DocParamLib singleton before the buffer update,
            // so the update is sent with that value already in place.
            DocParamLib.GetInstance().SetParamValue(ParamDef.CONDA_ANRES, 0);

            m_MeasureCtrl.SetParamsToBuffer(docEvent, varEvent);

        }

        /// <summary>
        /// ゾーンマーカオン・オフ設定
        /// </summary>
        /// <param name="SwOnOff">オン・オフ</param>
        private void ChangeZoneMarkerOnOff(OnOffSwitch SwOnOff)
        {
            m_ParamSys.SetParamValue(ParamDef.ZONE_MARKER_ON_OFF, (long)SwOnOff);
        }

        /// <summary>
        /// ゾーンマーカ中心波長 挿入時の比率設定 
        /// </summary>
        private void OnChangeZoneMarkerCenter(long Id, Object newvalue)
        {
            // When the center itself is the parameter being set up, the zone marker is switched
            // off first.
            if (m_OSADoc.SetUpID == (long)ParamDef.ZONE_MARKER_CENTER)
            {
                //ゾーンマーカアクティブ中心待ち受け
                ChangeZoneMarkerOnOff(OnOffSwitch.Off);
            }

            // 比率情報を設定する
            double dBeginWavelen = m_ParamSys.GetParamDouble(ParamDef.START_WAVELEN);
            double dEndWavelen = m_ParamSys.GetParamDouble(ParamDef.STOP_WAVELEN);
            double dZmkWavelen = m_ParamSys.GetParamDouble(ParamDef.ZONE_MARKER_CENTER);

            // Example: start 1500, stop 1600 and center 1525 give (1525-1500)/(1600-1500) = 0.25.
            // A center outside the range gives a ratio below 0 or above 1, which is clamped to 0
            // or 1 below.
            m_ZoneCenterMarker = (dZmkWavelen - dBeginWavelen)
                            / (dEndWavelen - dBeginWavelen);

            if (m_ZoneCenterMarker < 0)
            {
                m_ZoneCenterMarker = 0.0;
            }

            if (m_ZoneCenterMarker > 1)
            {
                m_ZoneCenterMarker = 1.0;
            }

            // The center is also stored as a point index on the TDEV_POINT trace, alongside its
            // wavelength.
            long lZmkCenterPoint = m_ParamSys.GetPointfromWaveLength((int)TraceIndex.TDEV_POINT, dZmkWavelen);
            m_ParamSys.SetParamValue(ParamDef.ZONE_MARKER_CENTER_POINT, lZmkCenterPoint);
        }

        /// <summary>
        /// ゾーンマーカ幅 挿入時の最大最小設定 
        /// </summary>
        private void OnChangeZoneMarkerWidth(long Id, Object newvalue)
        {
            // When the width itself is being set up, the marker is switched off, as for the
            // center.
            if (m_OSADoc.SetUpID == (long)ParamDef.ZONE_MARKER_WIDTH)
            {
                //ゾーンマーカアクティブ中心待ち受け
                ChangeZoneMarkerOnOff(OnOffSwitch.Off);
            }

            // ゾーンマーカ中心波長の移動量制限
            // 移動範囲以上の場合変更できないように値も制限をかける
            double dZmkWidth    = m_ParamSys.GetParamDouble(ParamDef.ZONE_MARKER_WIDTH);
            double dSpanStart   = m_ParamSys.GetParamDouble(ParamDef.START_WAVELEN);
            double dSpanEnd     = m_ParamSys.GetParamDouble(ParamDef.STOP_WAVELEN);

            // 比率情報を設定する
            m_ZoneWidth = dZmkWidth / (dSpanEnd - dSpanStart);

            // These center limits keep the zone inside the sweep. With start 1500, stop 1600 and
            // width 20, the bounds passed are 1510 (start plus half width) and 1590 (stop minus
            // half width), and m_ZoneWidth becomes 20/100 = 0.2.
            double dZMKMax = dSpanStart + (dZmkWidth / 2);
            double dZMKMin = dSpanEnd -   (dZmkWidth / 2);
            m_ParamSys.SetMkrMaxMin(ParamDef.ZONE_MARKER_CENTER, dZMKMax, dZMKMin);
        }

        /// <summary>
        /// グラフのスタート・ストップセット
        /// </summary>
        private void OnSetGraphStartStop(long Id, Object newvalue)
        {
            double dStart;
            double dStop;
            // OUT_IN is read once up front. The zone-related branch runs only when SetUpID names
            // OUT_IN, the center or the width; any other set-up id takes the full-range path at
            // the end.
            long lZoneMarkerOutIn = m_ParamSys.GetParamValue(ParamDef.ZONE_MARKER_OUT_IN);
            if (m_OSADoc.SetUpID == (long)ParamDef.ZONE_MARKER_OUT_IN			// ゾーンマーカ OUT/IN
              || m_OSADoc.SetUpID == (long)ParamDef.ZONE_MARKER_CENTER			// ゾーンマーカ中心波長
              || m_OSADoc.SetUpID == (long)ParamDef.ZONE_MARKER_WIDTH)			// ゾーンマーカ幅
            {
                // ゾーンマーカ OUT/IN の場合
                if (lZoneMarkerOutIn != (long)OnOffSwitch.Off)
                {
                    // OUT
                    if (lZoneMarkerOutIn == (long)OnOffSwitch.On)
                    {
                        double dZMKWavelen = m_ParamSys.GetParamDouble(ParamDef.ZONE_MARKER_CENTER);
                        // Values are truncated, not rounded: center 1550.128 becomes 1550.12 and
                        // width 12.37 becomes 12.3. Both truncated values are written back, so the
                        // graph matches the displayed digits.
                        dZMKWavelen = ((Int64)(dZMKWavelen * 100)) / 100.0;   //−−−−−−−−−−−−0.01nm表示

                        double dZMKWidth = m_ParamSys.GetParamDouble(ParamDef.ZONE_MARKER_WIDTH);
                        dZMKWidth = ((long)(dZMKWidth * 10)) / 10.0;          //−−−−−−−0.1nm表示

                        // 表示桁に丸めた値を設定する
                        m_ParamSys.SetParamDouble(ParamDef.ZONE_MARKER_CENTER, dZMKWavelen);
                        m_ParamSys.SetParamDouble(ParamDef.ZONE_MARKER_WIDTH, dZMKWidth);

                        // The graph range is the truncated zone: center 1550.12 and width 12.3
                        // give 1543.97 to 1556.27.
                        dStart = dZMKWavelen - (dZMKWidth / 2.0);
                        dStop = dZMKWavelen + (dZMKWidth / 2.0);

                        //グラフスタートストップ
                        m_ParamSys.SetParamDouble(ParamDef.GRAPH_START, dStart);
                        m_ParamSys.SetParamDouble(ParamDef.GRAPH_STOP, dStop);
                        // The early return keeps the full-range code at the end from overwriting
                        // the zone range just set.
                        IsGraphStartStopUpdate = true;
                        return;
                    }
                }
                else
                {
                    // IN の場合
                    dStart = m_ParamSys.GetParamDouble(ParamDef.START_WAVELEN);
                    dStop = m_ParamSys.GetParamDouble(ParamDef.STOP_WAVELEN);
                    //グラフスタートストップ
                    m_ParamSys.SetParamDouble(ParamDef.GRAPH_START, dStart);
                    m_ParamSys.SetParamDouble(ParamDef.GRAPH_STOP, dStop);
                    IsGraphStartStopUpdate = true;
                }
                // An OUT_IN value that is neither Off nor On reaches this return without changing
                // the graph range or the update flag.
                return;

            }
            // ゾーンマーカ OUT/IN 関連以外の場合
            dStart = m_ParamSys.GetParamDouble(ParamDef.START_WAVELEN);
            // For any other set-up id, the graph is reset to the full sweep start and stop.
            dStop = m_ParamSys.GetParamDouble(ParamDef.STOP_WAVELEN);

            //グラフスタートストップ
            m_ParamSys.SetParamDouble(ParamDef.GRAPH_START, dStart);
            m_ParamSys.SetParamDouble(ParamDef.GRAPH_STOP, dStop);
            IsGraphStartStopUpdate = true;
            return;

        }

        /// <summary>
        /// 始点波長 挿入時の設定 
        /// </summary>
        private void OnChangeStartStopWavelen(long Id, Object newvalue)
        {
            // Preset and recall skip the recalculation, so restored zone center and width are
            // kept. Unlike PreChangeWaveLength, boot is not excluded here.
            if (m_OSADoc.PresetFlag
                    || m_OSADoc.RecallFlg)
            {
                return;
            }

            double dStart = m_ParamSys.GetParamDouble(ParamDef.START_WAVELEN);
            double dStop = m_ParamSys.GetParamDouble(ParamDef.STOP_WAVELEN);

            //ゾーンマーカ中心波長 
            double dZMKCenterWavelen;
            // The zone follows the sweep by ratio: moving to 1520–1580 with ratios 0.5 and 0.2
            // gives center 1550 and width 12.
            dZMKCenterWavelen = (dStop - dStart) * m_ZoneCenterMarker + dStart;
            
            m_ParamSys.SetParamDouble(ParamDef.ZONE_MARKER_CENTER, dZMKCenterWavelen);

            // The center point index is recomputed from the new center wavelength, as in
            // OnChangeZoneMarkerCenter.
            long lZMKCenterPoint =
                            m_ParamSys.GetPointfromWaveLength(
                            (int)TraceIndex.TDEV_POINT, dZMKCenterWavelen);

            m_ParamSys.SetParamValue(ParamDef.ZONE_MARKER_CENTER_POINT, lZMKCenterPoint);

            //ゾーンマーカ幅
            double dZMKWidth;
            dZMKWidth = (dStop - dStart) * m_ZoneWidth;
            m_ParamSys.SetParamDouble(ParamDef.ZONE_MARKER_WIDTH, dZMKWidth);
        }


        /// <summary>
        /// スパン・測定変更時のゾーンマーカ操作可否設定
        /// </summary>
        private void OnChangeSpan0(long Id, Object newvalue)
        {
            // スパン0 またはパワーモニタ連続校正中の場合
            if (m_ParamSys.GetParamValue(ParamDef.SPAN) == 0 || m_ParamSys.IsPowerMonAutoMeasCal())
            {
                //ゾーンマーカ禁止
                m_ParamSys.GetParameter(ParamDef.ZONE_MARKER_CENTER).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ZONE_MARKER_WIDTH).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ZONE_MARKER_OUT_IN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ZONE_MARKER_ON_OFF).Enabled = false;

                // Returning here means the enable block below runs only when SPAN is non-zero and
                // no power-monitor continuous calibration is active; all four zone controls always
                // change together.
                return;
            }
            // ゾーンマーカ操作可
            m_ParamSys.GetParameter(ParamDef.ZONE_MARKER_CENTER).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.ZONE_MARKER_WIDTH).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.ZONE_MARKER_OUT_IN).Enabled = true;
            m_ParamSys.GetParameter(ParamDef.ZONE_MARKER_ON_OFF).Enabled = true;
        }

        /// <summary>
        /// 連続校正時の光源ON/OFFを無効にするための
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="newvalue"></param>
        private void OnChangMeasPhase(long Id, Object newvalue)
        {
            //連続校正中以外のときは、光源ON/OFF操作可
            if (m_ParamSys.IsAutoMeasCal())
            {
                //光源ON/OFF操作不可
                m_ParamSys.GetParameter(ParamDef.TLS_ON_OFF).Enabled = false;
            }
            else
            {
                //光源ON/OFF操作可
                m_ParamSys.GetParameter(ParamDef.TLS_ON_OFF).Enabled = true;
            }
        }

        /// <summary>
        /// ゾーンマーカ 出力/入力 挿入時の変更処理
        /// </summary>
        private void OnChangeZoneMarkerOutIn(long Id, Object newvalue)
        {
            // かぶせ線解体
            EraseOverlap();

            // 測定再開
            m_MeasureCtrl.CalculateMeasure();

            // 設定値記憶
            long lZoneMarkerOutIn = m_ParamSys.GetParamValue(ParamDef.ZONE_MARKER_OUT_IN);
            // The value returned for TA_POINT is divided into encoder steps: by 581 for the center
            // and by 290.5 for the width.
            double dInMinWavelen = m_ParamSys.GetDoubleSpanWavelength(TraceIndex.TA_POINT);

            long lPointNum = 581;
            double dCenterStep = dInMinWavelen / lPointNum;
            double dWidthStep = dInMinWavelen / (lPointNum / 2.0);
            
            // Only in output mode are the steps floored to display precision. A 100 range gives a
            // center step of 100/581 ≈ 0.172, floored to 0.17, and a width step of 100/290.5 ≈
            // 0.344, floored to 0.3; a 2 range falls below the minimums and gets 0.01 and 0.1.
            // Otherwise the raw quotients are used.
            if (lZoneMarkerOutIn == (long)OnOffSwitch.On)
            {
                if (dCenterStep < 0.01)
                {
                    dCenterStep = 0.01;
                }
                else
                {
                    dCenterStep = ((long)(dCenterStep * 100)) / 100.0;
                }

                if (dWidthStep < 0.1)
                {
                    dWidthStep = 0.1;
                }
                else
                {
                    dWidthStep = ((long)(dWidthStep * 10)) / 10.0;
                }
            }
            // Both encoder steps are set on every OUT_IN change, whether or not output mode is on.
            m_ParamSys.SetEncoderStep(ParamDef.ZONE_MARKER_CENTER, dCenterStep);
            m_ParamSys.SetEncoderStep(ParamDef.ZONE_MARKER_WIDTH, dWidthStep);
        }

        /// <summary>
        /// 掃引点・波長チェック用メソッド
        /// SPAN 挿入時の変更処理
        /// </summary>
        private bool OnCheckWlSpan(long Id, Object newvalue)
        {
            // Used as the before-notification for all four zone marker parameters and called
            // directly when applying sweep conditions. The arguments are not read; the result
            // depends only on whether SPAN is 0.
            if (m_ParamSys.GetParamValue(ParamDef.SPAN) == 0)
            {
                m_OSADoc.SetError(OSA_ErrorCode.STR_WL_SPAN_NG);
                return false;
            }
            return true;
        }

        #region 多判-ゾーンマーカかぶせ線解体

        /// <summary>
        /// ゾーンマーカーかぶせ線解体
        /// </summary>
        private void EraseOverlap()
        {
            // Asks the view to remove the zone marker overlap lines for all waves (WAVE_ALL),
            // sending the message directly through the platform's SendToView.
            var sViewMsg = new ViewMsg();
            sViewMsg.SaViewMsgType = ViewMsgType.VMSG_TYPE_UPDATE_DATA;
            sViewMsg.ID = (long)ViewMsgUpdateUi.VMSG_UPDATE_MARKER_OVERLAP;
            sViewMsg.Obj = (long)OverlapWAVE_MARK.WAVE_ALL;
            m_OSADoc.SaPlatform.SendToView(sViewMsg);
        }
        #endregion
    }
}
