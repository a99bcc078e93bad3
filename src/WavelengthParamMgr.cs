/*
 * Keeps the wavelength settings of the document consistent with each other and passes them on to
 * measurement and display code. SetDelegate attaches after-change handlers to entries of
 * SaParamArray. A change to center, span, start or stop recomputes the other three, updates
 * encoder steps and zone-marker limits, and queues a wave-info event on m_MeasureCtrl. Changes to
 * min/max wavelength or sampling points rebuild marker ranges through ChangeMarkerStep, and phase
 * changes enable or disable related parameters. All handlers read and write through the shared
 * m_ParamSys, while MessageHandler separately routes signal-search control messages to
 * SignalSearchControl.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System;

namespace OsaDocument
{
    /// <summary>
    /// 波長パラメータ管理クラス
    /// </summary>
    public class WavelengthParamMgr : OsaParamMgrBase
    {
        //パラメータ初期化
        public WavelengthParamMgr(BaseDocument basedoc, Platform platform, int loopMax) :
            base(basedoc, platform, loopMax)
        {
        }

        //-------------------

        // 波長レンジの最小幅 0.2nm
        private const Double m_dMinZoneWidth = 0.2;

        /// <summary>
        /// パラメータの生成　ドキュメント
        /// </summary>
        /// <param name="paramArray">param array</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            // Creation of the wavelength parameter set is left entirely to DocParamDef; this class
            // adds no definitions of its own.
            DocParamDef.CreateWaveLengthParameter(paramArray);
        }
        /// <summary>
        /// パラメータの生成　共通パラメータ設定
        /// </summary>
        /// <param name="paramArray">param array</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            // Common settings for the same parameters also come from DocParamDef.
            DocParamDef.SetWaveLengthParameter(paramArray);
        }
        //------------------
        /// <summary>
        /// msg処理
        /// </summary>
        /// <param name="msg">類型別</param>
        /// <returns>判定結果</returns>
        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            // Messages of any kind other than CONTROL_MSG are not handled and report COMPLETE.
            ReturnStatus rtn = ReturnStatus.COMPLETE;
            switch (msg.SaDocMsgKind)
            {
                case DocMsgKind.CONTROL_MSG: // 制御
                    // The status from control-message handling becomes the return value.
                    rtn = this.MessageHandlerContorl(msg);
                    break;
            }
            return rtn;
        }

        /// <summary>
        /// 波長算出用パラメータを計算部ライブラリに設定する。
        /// 波長算出用パラメータには、以下の算出で使用されるものが含まれる。
        /// ・各画面のトレースデータ算出処理
        /// ・測定の準備処理
        /// </summary>
        public void SetWaveParameter()
        {
            // The conversion and hand-off run only when WAVEAIRORVAC is 1; for any other value
            // nothing is sent, and m_MeasureCtrl keeps whatever it last received.
            if (this.m_ParamSys.GetParamValue(ParamDef.WAVEAIRORVAC) == 1)
            {
                // All four values are read from the sweep trace, not the measure trace.
                double fromWl = this.m_ParamSys.GetDoubleStartWavelength(TraceIndex.TRACE_SWEEP);
                double toWl = this.m_ParamSys.GetDoubleStopWavelength(TraceIndex.TRACE_SWEEP);
                double centerWl = this.m_ParamSys.GetDoubleCenterWavelength(TraceIndex.TRACE_SWEEP);
                double spanWl = this.m_ParamSys.GetDoubleSpanWavelength(TraceIndex.TRACE_SWEEP);


                //2013/07/06：　真空中波長に変換する変換式のバグ修正 
                //   　　　　　「測定部内で呼ばれていて、Air　なのかVacumeなのか、ちゃんと
                //   　　　　　処理されていない」
                double dFromWl = this.m_ParamSys.GetWaveLengthInVacume(fromWl);
                // Each of the four values, span included, goes through GetWaveLengthInVacume on
                // its own.
                double dToWl = this.m_ParamSys.GetWaveLengthInVacume(toWl);
                double dCenterWl = this.m_ParamSys.GetWaveLengthInVacume(centerWl);
                double dSpanWl = this.m_ParamSys.GetWaveLengthInVacume(spanWl);
                //2012/10/23: パラメータの設定にFrom-Toを加えた。
                //            この関数は、パラメータの変更を知らせる仕組みが流用できない！！
                //            測定を開始するタイミングで毎回呼び出して、値が正しくなるようにして
                //            やるしかない。UIと測定部のタイミングの設計としては間違っているけど・・・。

                this.m_MeasureCtrl.SetWaveParameter(dFromWl, dToWl, dCenterWl, dSpanWl);
            }
        }
        /// <summary>
        /// /エンコーダステップの変更
        /// </summary>
        /// <description>
        /// 波長レンジの掃引点数の変更を知らせた場合にエンコーダステップを
        /// 変更することで、エンコーダステップの変更を知らせる仕組みを流用する。
        /// </description>
        public void SetEncStepForCalcTraceActive()
        {
            // OnChangeWavelengthRange ignores its Id and newvalue arguments, so passing 0 and null
            // simply rebuilds marker ranges and steps from the sweep sampling point count.
            OnChangeWavelengthRange(0, null);
        }

        /// <summary>
        /// Several parameters carry more than one handler: WAVESPAN gets OnChangeSpan, then
        /// OnChangeSpanUpDataZoneStep, then SetMeasureParameter, and MEASUREPHASE gets three
        /// handlers. MINWAVELENGTH, MAXWAVELENGTH and COMMUNICATEBUSY all share
        /// OnChangeWavelengthRange, and ANALYSISPHASE gets both OnChangeMarkerDisp and
        /// OnChangeWlFreq. The two before-notifications are the Boolean validators, which return
        /// false to refuse a value. SetMeasureHard is called last, so its forwarding handler is
        /// added after every handler above on the same parameter.
        /// </summary>
        protected override void SetDelegate()
        {

            (this.SaParamArray[(int)ParamDef.WAVECENTER]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeCenter));
            (this.SaParamArray[(int)ParamDef.WAVESPAN]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeSpan));
            (this.SaParamArray[(int)ParamDef.WAVESPAN]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeSpanUpDataZoneStep));
            (this.SaParamArray[(int)ParamDef.WAVESTART]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeStart));
            (this.SaParamArray[(int)ParamDef.WAVESTOP]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeStop));

            (this.SaParamArray[(int)ParamDef.MEASUREPHASE]).AddAfterNotification(
                new AfterFuncDelegate(OnSetDataControlLibraryMeasurePhase));
            (this.SaParamArray[(int)ParamDef.MEASUREPHASE]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeMarkerDisp));
            (this.SaParamArray[(int)ParamDef.MEASUREPHASE]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeMeasPhase));
            (this.SaParamArray[(int)ParamDef.ANALYSISPHASE]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeMarkerDisp));
            (this.SaParamArray[(int)ParamDef.MINWAVELENGTH]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeWavelengthRange));
            (this.SaParamArray[(int)ParamDef.MAXWAVELENGTH]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeWavelengthRange));
            (this.SaParamArray[(int)ParamDef.COMMUNICATEBUSY]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeWavelengthRange));
            (this.SaParamArray[(int)ParamDef.WAVEMEASPOINT]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeWavelengthRangePoints));
            (this.SaParamArray[(int)ParamDef.WAVEAIRORVAC]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeAirVac));
            (this.SaParamArray[(int)ParamDef.ANALYSISPHASE]).AddAfterNotification(
                new AfterFuncDelegate(OnChangeWlFreq));

            (this.SaParamArray[(int)ParamDef.WAVEAIRORVAC]).AddBeforeNotification(
                new BeforeFuncDelegate(OnCheckValueIn));
            (this.SaParamArray[(int)ParamDef.WAVESPAN]).AddBeforeNotification(
                new BeforeFuncDelegate(OnCheckSpan));

            //測定部に、パラメータをセットするためのイベント設定
            this.SetMeasureHard();


        }
        //パラメータの整合性・干渉チェック
        private ReturnStatus MessageHandlerContorl(DocMsg msg)
        {
            DocMsgType msgType = msg.Type;
            // msg.ID is mapped to the enum by value; an ID with no matching member still converts
            // without error and ends up in the default branch.
            OSADocCtrlMsg_ID id
            = (OSADocCtrlMsg_ID)Enum.ToObject(typeof(OSADocCtrlMsg_ID), msg.ID);
            // ret stays COMPLETE unless the peak branch replaces it, so completion, error and
            // unknown IDs all report COMPLETE.
            ReturnStatus ret = ReturnStatus.COMPLETE;

            // Control messages of any other type are ignored.
            if (msgType == DocMsgType.CTRL_SIGNALSEARCH)
            {
                switch (id)
                {
                    case OSADocCtrlMsg_ID.OSA_SIGNAL_SEARCH_PEAK:
                        {
                            // Starts the peak-center search; its status is what MessageHandler
                            // returns.
                            ret = SignalSearchControl.Instance().ExecutePeakCenter();
                        }
                        break;

                    case OSADocCtrlMsg_ID.OSA_SIGNAL_SEARCH_COMPLETE:
                        {
                            // The completion message carries the search result in msg.Obj; an
                            // object of any other type there makes this cast throw
                            // InvalidCastException.
                            MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT measResult =
                                (MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT)msg.Obj;

                            //PeakCenter実行中フラグをOFFへ
                            m_ParamSys.SetParamValue(ParamDef.PEAKCENTERONOFF, 0);

                            // PEAKCENTERONOFF has already been cleared at this point, so the
                            // parameters pushed to measurement show the search as finished;
                            // SignalSearchControl receives the result only after that push.
                            this.m_MeasureCtrl.SetParamsToMeasure(ReturnStatus.COMPLETE);

                            SignalSearchControl.Instance().OnPeakCenterComplete(measResult);

                        }
                        break;

                    case OSADocCtrlMsg_ID.OSA_SIGNAL_SEARCH_ERROR:
                        {
                            // Search errors are only forwarded; the return value stays COMPLETE.
                            SignalSearchControl.Instance().OnPeakError();
                        }
                        break;

                    default:
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Hard部にセットパラメータを通知
        /// 波長画面を孤立させるコードを記述
        /// 波長に絡むパラメータが変更されたことをトリガに、
        /// セットパラメータメソッドを実行して写像関係を依存させる。
        /// </summary>
        /// <desc>
        /// メソッドをつなげているパラメータは、WaveCenter、WaveSpan、WaveStart、
        /// WaveStop、WaveAir/Vacの5点
        /// パラメータ名で言うと
        /// 101波長レンジの中心波長
        /// 112波長レンジのスパン
        /// 123波長レンジの測定開始波長(START)
        /// 134波長レンジの測定終了波長(STOP)
        /// 145波長レンジの波長を示すパラメータで(WAVE)
        ///Air/VAC(Air 0VAC(Vacuum  1を持っちゃう)
        /// </desc>
        private void SetMeasureHard()
        {
            (this.SaParamArray[(int)ParamDef.WAVECENTER]).AddAfterNotification(
            new AfterFuncDelegate(SetMeasureParameter));
            (this.SaParamArray[(int)ParamDef.WAVESPAN]).AddAfterNotification(
                new AfterFuncDelegate(SetMeasureParameter));
            (this.SaParamArray[(int)ParamDef.WAVESTART]).AddAfterNotification(
                new AfterFuncDelegate(SetMeasureParameter));
            (this.SaParamArray[(int)ParamDef.WAVESTOP]).AddAfterNotification(
                new AfterFuncDelegate(SetMeasureParameter));
            (this.SaParamArray[(int)ParamDef.WAVEAIRORVAC]).AddAfterNotification(
                new AfterFuncDelegate(SetMeasureParameter));
        }
        /// <summary>
        /// 波長画面を孤立する際に設定するコード
        /// </summary>
        /// <param name="Id">メッセージ ID</param>
        /// <param name="newvalue">現在の入力値</param>
        private void SetMeasureParameter(long Id, object newvalue)
        {

            // The document-side event is always SET_WAVE_INFO; only the control-side flags depend
            // on which parameter changed.
            OSA_DOC_SET_PARAMS_EVENT nDocPrm = OSA_DOC_SET_PARAMS_EVENT.SET_WAVE_INFO;

            OSA_SET_PARAMS_EVENT nCrlPrm = OSA_SET_PARAMS_EVENT.SET_WAVE_INFO;

            // Example: a WAVESTART change sends SET_WAVE_INFO | SETUP_INFO, and an air/vacuum
            // change sends SET_WAVE_INFO | SET_WL_INFO_BUTTON. Any other Id leaves SET_WAVE_INFO
            // alone.
            switch (Id)
            {
                case (int)ParamDef.WAVECENTER:
                case (int)ParamDef.WAVESPAN:
                case (int)ParamDef.WAVESTART:
                case (int)ParamDef.WAVESTOP:
                    nCrlPrm |= OSA_SET_PARAMS_EVENT.SETUP_INFO;
                    break;
                case (int)ParamDef.WAVEAIRORVAC:
                    nCrlPrm |= OSA_SET_PARAMS_EVENT.SET_WL_INFO_BUTTON;
                    break;
                default:
                    break;
            }
            // Only the event flags are passed here, not newvalue.
            this.m_MeasureCtrl.SetParamsToBuffer(nDocPrm, nCrlPrm);
        }
        /// <summary>
        /// Rebuilds the limits and steps of the marker parameters after the wavelength range or the
        /// sampling point count changes. Wavelength markers get MINWAVELENGTH..MAXWAVELENGTH as
        /// their limits, and frequency markers get the same range converted to frequency. In zero
        /// span, the gate time markers get index ranges derived from lSamplingPoints. Each
        /// wavelength marker group has its MarkerParamMgr Mv call run before its limits are set.
        /// </summary>
        private void ChangeMarkerStep(long lSamplingPoints)
        {
            MarkerParamMgr MkrParamMgr = this.m_OSADoc.MkrParamMgr;
            //Min変換
            Double dMin = this.m_ParamSys.GetParamDouble(ParamDef.MINWAVELENGTH);
            // Min and max are the full wavelength limits, while the sweep bounds below come from
            // the measure trace.
            Double dMax = this.m_ParamSys.GetParamDouble(ParamDef.MAXWAVELENGTH);
            Double dSweepMin = this.m_ParamSys.GetDoubleStartWavelength(TraceIndex.TRACE_MEASURE);
            Double dSweepMax = this.m_ParamSys.GetDoubleStopWavelength(TraceIndex.TRACE_MEASURE);

            Double dResolution = 0;
            Double dStep1 = 0, dStep2 = 0, dStep3 = 0, dStep5 = 0;

            // Step across the full range with 581 points, which is 580 intervals. Example: min 600
            // and max 1700 give 1100 / 580 ≈ 1.8966.
            dStep1 = (dMax - dMin) / (581 - 1);
            long lTracePoint = lSamplingPoints;
            // Step across the measured sweep. Example: 1500 to 1600 with 1001 points gives 100 /
            // 1000 = 0.1.
            dStep2 = (dSweepMax - dSweepMin) / (lTracePoint - 1);

            // The coarser of the two steps becomes the marker resolution; the example values give
            // 1.8966.
            if (dStep1 >= dStep2)
            {
                dResolution = dStep1;
            }
            else
            {
                dResolution = dStep2;
            }
            // The lambda markers divide the full range by 581 rather than 580 and ignore the
            // sweep; the example gives 1100 / 581 ≈ 1.8933.
            dStep3 = (dMax - dMin) / 581;

            // Marker
            MkrParamMgr.MvTraceMarkerPoint();
            // Trace markers and delta markers share the full wavelength range and the coarser
            // resolution.
            m_ParamSys.SetMkrMaxMin(ParamDef.MKR1WAVELENGTH, dMin, dMax, dResolution);
            m_ParamSys.SetMkrMaxMin(ParamDef.MKR2WAVELENGTH, dMin, dMax, dResolution);
            MkrParamMgr.MvDeltaMarkerPoint();
            m_ParamSys.SetMkrMaxMin(ParamDef.DELTAMKR1WAVELENGTH, dMin, dMax, dResolution);
            m_ParamSys.SetMkrMaxMin(ParamDef.DELTAMKR2WAVELENGTH, dMin, dMax, dResolution);
            // The lambda A/B markers use the finer full-range step instead.
            MkrParamMgr.MvRambdaAMarkerWavelength();
            m_ParamSys.SetMkrMaxMin(ParamDef.DELTAMKR1LAMBDA, dMin, dMax, dStep3);
            MkrParamMgr.MvRambdaBMarkerWavelength();
            m_ParamSys.SetMkrMaxMin(ParamDef.DELTAMKR2LAMBDA, dMin, dMax, dStep3);


            // Converting wavelength to frequency reverses the order, so the shortest wavelength
            // gives the upper frequency limit and the longest gives the lower one.
            Double dFreqMax1 = m_ParamSys.ConvertWlToFreq(dMin);
            Double dFreqMin1 = m_ParamSys.ConvertWlToFreq(dMax);
            // Marker values are captured after the wavelength limits were reapplied, for use in
            // the checks after the frequency limits are set.
            Double dCheck1m1 = m_ParamSys.GetParamDouble(ParamDef.MKR1WAVELENGTH);
            Double dCheck1m2 = m_ParamSys.GetParamDouble(ParamDef.DELTAMKR1WAVELENGTH);
            Double dCheck1m3 = m_ParamSys.GetParamDouble(ParamDef.DELTAMKR1LAMBDA);
            Double dCheck1m4 = m_ParamSys.GetParamDouble(ParamDef.DELTAMKR2LAMBDA);
            // One step of the MKR1FREQ resolution, used to pull a limit just below 1000.
            Double dDialRes = 1 / m_ParamSys.GetResolution(ParamDef.MKR1FREQ);
            // A frequency limit at or above 1000 is lowered to 1000 minus that step. For example,
            // a resolution of 100 caps the limit at 999.99.
            if (dFreqMax1 >= 1000)
            {
                dFreqMax1 = 1000 - dDialRes;
            }
            if (dFreqMin1 >= 1000)
            {
                dFreqMin1 = 1000 - dDialRes;
            }

            // All six frequency marker parameters, the gate pair included, share the same
            // converted limits, and no step is passed here.
            m_ParamSys.SetMkrMaxMin(ParamDef.MKR1FREQ, dFreqMin1, dFreqMax1);
            m_ParamSys.SetMkrMaxMin(ParamDef.MKR2FREQ, dFreqMin1, dFreqMax1);
            m_ParamSys.SetMkrMaxMin(ParamDef.DELTAMKR1FREQ, dFreqMin1, dFreqMax1);
            m_ParamSys.SetMkrMaxMin(ParamDef.DELTAMKR2FREQ, dFreqMin1, dFreqMax1);
            m_ParamSys.SetMkrMaxMin(ParamDef.GATETAMKR1FREQ, dFreqMin1, dFreqMax1);
            m_ParamSys.SetMkrMaxMin(ParamDef.GATETAMKR2FREQ, dFreqMin1, dFreqMax1);
            // When a captured wavelength value converts to a frequency of 1000 or more, that same
            // value is written back after the frequency limits have changed.
            if (m_ParamSys.ConvertWlToFreq(dCheck1m1) >= 1000)
            {
                m_ParamSys.SetParamDouble(ParamDef.MKR1WAVELENGTH, dCheck1m1);
            }
            if (m_ParamSys.ConvertWlToFreq(dCheck1m2) >= 1000)
            {
                m_ParamSys.SetParamDouble(ParamDef.DELTAMKR1WAVELENGTH, dCheck1m2);
            }
            if (m_ParamSys.ConvertWlToFreq(dCheck1m3) >= 1000)
            {
                m_ParamSys.SetParamDouble(ParamDef.DELTAMKR1LAMBDA, dCheck1m3);
            }
            if (m_ParamSys.ConvertWlToFreq(dCheck1m4) >= 1000)
            {
                m_ParamSys.SetParamDouble(ParamDef.DELTAMKR2LAMBDA, dCheck1m4);
            }


            //ZeroSpan時

            if (this.m_ParamSys.IsZeroSpan())
            {
                // In zero span, the gate marker times get a fixed range of 0 to 580 with a step of
                // 1.
                dStep5 = 1;
                m_ParamSys.SetMkrMaxMin(ParamDef.GATEMKR1TIME, 0.0, 580.0, dStep5);
                m_ParamSys.SetMkrMaxMin(ParamDef.GATEMKR2TIME, 0.0, 580.0, dStep5);
                // Gate times cover trace indexes 0 to lSamplingPoints - 1. Below 581 points the
                // step is 1. Otherwise it is lSamplingPoints / 581 in integer division, so 2001
                // points give 3 and 1000 points give 1.
                if (lTracePoint < 581)
                {
                    dStep5 = 1;
                }
                else
                {
                    dStep5 = lTracePoint / 581;
                }
                m_ParamSys.SetMkrMaxMin(ParamDef.GATE1TIME, 0.0, lTracePoint - 1, dStep5);
                m_ParamSys.SetMkrMaxMin(ParamDef.GATE2TIME, 0.0, lTracePoint - 1, dStep5);
            }
        }

        //-----------


        /// <summary>
        /// 波長画面 中心波長 後イベント
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>
        private void OnChangeCenter(long Id, object newvalue)
        {

            //ファイラーからの変更は行わない
            //setupを操作している場合
            if (Id == this.m_OSADoc.SetUpID)
            {
                //プリスキャンモードに変更を行う場合、スタート終了波長の設定時は、
                //プリスキャンモード中であるかどうかを、正しくチェック出来る
                //ゾーンマーカースキャンの開始波長前のプリスキャンは行わない
                //※PreChangeWaveLengthのInParam引数は、プレスキャンが実行される
                //　タイミングが選択出来る仮引数であり、デフォルト値は実行せず直ぐに
                //　移行するようになっている

                //波長校正のみプリスキャン開始：TRUE
                Boolean bFlag;
                // Lets the zone-marker manager prepare for a wavelength change. bFlag tells
                // whether prescan values apply, and the call is paired with PostChangeWaveLength
                // at the end of this block.
                this.m_OSADoc.ZoneMkrParamMgr.PreChangeWaveLength(out bFlag);

                // Read inside the after-notification, so centerWl is the newly stored center.
                Double centerWl = this.m_ParamSys.GetDoubleCenterWavelength(TraceIndex.TRACE_SWEEP);
                Double stopWl = this.m_ParamSys.GetDoubleStopWavelength(TraceIndex.TRACE_SWEEP);

                //プリスキャンモード時は、予めパラメータバッファに設定しておいた
                //プリスキャンモード時の、波長値を、毎サイクル初期化で使用したい。
                Double spanWl =
                    (bFlag == false) ? this.m_ParamSys.GetDoubleSpanWavelength(TraceIndex.TRACE_SWEEP)
                    : this.m_ParamSys.GetParamDouble(ParamDef.PRESCANSPAN);

                // Example: center 1550 with span 10 gives start 1545 and stop 1555. In prescan
                // mode the span is PRESCANSPAN instead.
                Double newStart = centerWl - (spanWl / 2);
                Double newStop = centerWl + (spanWl / 2);

                //Stopを変更するべきか
                if (newStart >= stopWl)
                {
                    //Startから変更を通知する
                    m_ParamSys.SetParamDouble(ParamDef.WAVESTOP, newStop);
                    // The new start reaches or passes the old stop, so stop is raised first;
                    // writing start first would briefly leave start at or above stop.
                    m_ParamSys.SetParamDouble(ParamDef.WAVESTART, newStart);
                }
                else
                {
                    //Stopから変更を通知する
                    m_ParamSys.SetParamDouble(ParamDef.WAVESTART, newStart);
                    // Otherwise start is written first, then stop.
                    m_ParamSys.SetParamDouble(ParamDef.WAVESTOP, newStop);
                }
                // In prescan mode WAVESPAN is overwritten with the PRESCANSPAN width used above.
                if (bFlag == true)
                {
                    //要因はパラメータ設定のタイミング
                    m_ParamSys.SetParamDouble(ParamDef.WAVESPAN, spanWl);
                }


                // Closes the PreChangeWaveLength call above.
                this.m_OSADoc.ZoneMkrParamMgr.PostChangeWaveLength();
            }

            //Condition波長トレース
            m_ParamSys.CopyCondOneWlParamToTrace(ParamDef.WAVECENTER, ParamDef.WAVECENTERFOR1);
        }

        /// <summary>
        /// 波長画面 スパン 後イベント
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>
        private void OnChangeSpan(long Id, object newvalue)
        {

            //ファイラーからの変更は行わない
            //setupを操作している場合
            if (Id == this.m_OSADoc.SetUpID)
            {
                //プリスキャンに関わらず、現在の中心波長を取得
                Boolean bFlag;
                // Same prepare/close pairing as in the center handler.
                this.m_OSADoc.ZoneMkrParamMgr.PreChangeWaveLength(out bFlag);

                // Span comes from the sweep, but in prescan mode the center is PRESCANCENTER, so
                // the range is rebuilt around the prescan center.
                Double spanWl = this.m_ParamSys.GetDoubleSpanWavelength(TraceIndex.TRACE_SWEEP);
                //ゾーンスキャン時の中心波長は別パラメータから読み出す為
                Double centerWl =
                (bFlag == false) ? this.m_ParamSys.GetDoubleCenterWavelength(TraceIndex.TRACE_SWEEP)
                : this.m_ParamSys.GetParamDouble(ParamDef.PRESCANCENTER);
                //Stopを変更する
                Double newStart = centerWl - (spanWl / 2);
                // Example: center 1550 and a new span of 20 give 1540 and 1560. Here start is
                // always written before stop, whatever the old stop was.
                Double newStop = centerWl + (spanWl / 2);
                m_ParamSys.SetParamDouble(ParamDef.WAVESTART, newStart);
                m_ParamSys.SetParamDouble(ParamDef.WAVESTOP, newStop);

                //プリスキャン中の場合は、発行済みのパラメータを発行しなおす
                if (bFlag == true)
                {
                    // In prescan mode, WAVECENTER is also set to the prescan center.
                    m_ParamSys.SetParamDouble(ParamDef.WAVECENTER, centerWl);
                }

                this.m_OSADoc.ZoneMkrParamMgr.PostChangeWaveLength();
            }
            //Condition波長トレース
            m_ParamSys.CopyCondOneWlParamToTrace(ParamDef.WAVESPAN, ParamDef.WAVESPANFOR1);
        }

        /// <summary>
        /// 波長画面 スパンアップデート エンコードステップ 後イベント
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>
        private void OnChangeSpanUpDataZoneStep(long Id, object newvalue)
        {


            //パラメータバッファからスパンを取る
            Double spanwavelength = m_ParamSys.GetDoubleSpanWavelength(TraceIndex.TRACE_SWEEP);

            //掃引点数
            long point = 581;

            //エンコーダのステップ
            double dStep = ((spanwavelength) / point) + 0.01;
            //小数第３を切り上げ
            dStep = (long)(dStep * 100) / 100.0;


            // Runs on every span change, whatever the Id. With a span of 100 and the fixed 581
            // points, 100 / 581 ≈ 0.17212; adding 0.01 gives 0.18212, and truncating to two
            // decimals gives a center step of 0.18.
            m_ParamSys.SetEncoderStep(ParamDef.WAVECENTER, dStep);
            //Start/Stopもばらばらに操作出来る様にします。
            //サーボに渡すステップは、600wayソフトの定義値である
            // 0.01	0.001	0.001	0.01	0.01に対して多めの値を
            //出力するので、とりあえず、小数第１で切り上げるようにしておく
            //==============================
            double dStep2 = ((spanwavelength) / point) + 0.1;
            // Same formula at one decimal: for a span of 100, 0.17212 + 0.1 = 0.27212, truncated
            // to 0.2. Adding one unit of the last kept digit before truncating keeps the step
            // above span / 581.
            dStep2 = (long)(dStep2 * 10) / 10.0;
            //==============================

            m_ParamSys.SetEncoderStep(ParamDef.WAVESTART, dStep2);
            // Start and stop share the coarser one-decimal step, while center uses the two-decimal
            // one.
            m_ParamSys.SetEncoderStep(ParamDef.WAVESTOP, dStep2);


            //ゾーンマーカ波長を更新
            m_ParamSys.SetEncoderStep(ParamDef.PRESCANCENTER, (spanwavelength) / point);

            //ゾーンマーカ波長刻みの変更
            double dZone = (spanwavelength / ((double)point / 2));
            // The prescan width may range from the fixed 0.2 minimum up to the current span.
            double dWidthStep = m_dMinZoneWidth;
            double dWidthMax = spanwavelength;

            // The width step is the span divided by half of 581; a span of 100 gives 100 / 290.5 ≈
            // 0.3442.
            m_ParamSys.SetMkrMaxMin(ParamDef.PRESCANSPAN, dWidthStep, dWidthMax, dZone);
        }

        /// <summary>
        /// 波長画面 開始波長 後イベント
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>
        private void OnChangeStart(long Id, object newvalue)
        {

            //ファイラーからの変更は行わない
            //setupを操作している場合
            if (Id == this.m_OSADoc.SetUpID)
            {
                //プリスキャンに関わらず現在の開始波長を取得
                Boolean bFlag;
                // Same prepare/close pairing as in the center handler.
                this.m_OSADoc.ZoneMkrParamMgr.PreChangeWaveLength(out bFlag);

                // Start is the value just entered, and stop is still the old stop.
                Double startWl = this.m_ParamSys.GetDoubleStartWavelength(TraceIndex.TRACE_SWEEP);
                // The width is stop minus start, rounded to one decimal by adding 0.05 and
                // truncating. Start 1540 and stop 1560.03 give (20.03 + 0.05) * 10 = 200.8,
                // truncated to 200, which is 20.0. In prescan mode PRESCANSPAN is used instead.
                Double stopWl = this.m_ParamSys.GetDoubleStopWavelength(TraceIndex.TRACE_SWEEP);
                //ゾーンスキャン時の中心波長は別パラメータから読み出す為
                Double spanWidth =
                    (bFlag == false) ? (((Int64)((stopWl - startWl + 0.05) * 10)) / 10.0)
                    : this.m_ParamSys.GetParamDouble(ParamDef.PRESCANSPAN);

                //波長幅0.2未満時の動作変更
                //0.2未満の場合は、波長幅の値を0にし、スタート=ストップとする。
                if (spanWidth < m_dMinZoneWidth)
                {
                    // Any width below 0.2 collapses the range to zero span at the new start. This
                    // includes a negative width, which occurs when start was moved past stop.
                    spanWidth = 0;
                    stopWl = startWl;
                }

                //Spanは最小幅は0.2未満で変更できない
                //Stopを変更する
                stopWl = startWl + spanWidth;
                // Stop is recomputed from the rounded width, so it can shift slightly: the example
                // gives stop 1560.0 and center 1550.
                Double centerWl = (startWl + stopWl) / 2;

                // Stop, center and span are written in that order; start keeps the entered value.
                m_ParamSys.SetParamDouble(ParamDef.WAVESTOP, stopWl);
                m_ParamSys.SetParamDouble(ParamDef.WAVECENTER, centerWl);
                m_ParamSys.SetParamDouble(ParamDef.WAVESPAN, spanWidth);

                // Closes the PreChangeWaveLength call above.
                this.m_OSADoc.ZoneMkrParamMgr.PostChangeWaveLength();



            }

            //Condition波長トレース
            m_ParamSys.CopyCondOneWlParamToTrace(ParamDef.WAVESTART, ParamDef.WAVESTARTFOR1);
        }

        /// <summary>
        /// 波長画面 停止波長 後イベント
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>
        private void OnChangeStop(long Id, object newvalue)
        {

            //ファイラーからの変更は行わない
            //setupを操作している場合
            if (Id == this.m_OSADoc.SetUpID)
            {
                //プリスキャンに関わらず、現在の停止波長を取得
                Boolean bFlag;
                // Mirrors the start handler, with stop as the entered value and start as the one
                // derived.
                this.m_OSADoc.ZoneMkrParamMgr.PreChangeWaveLength(out bFlag);

                Double stopWl = this.m_ParamSys.GetDoubleStopWavelength(TraceIndex.TRACE_SWEEP);
                // The width uses the same rounding: start 1539.97 and stop 1560 give (20.03 +
                // 0.05) * 10 = 200.8, truncated to 200, which is 20.0.
                Double startWl = this.m_ParamSys.GetDoubleStartWavelength(TraceIndex.TRACE_SWEEP);
                //ゾーンスキャン時の中心波長は別パラメータから読み出す為
                Double spanWidth =
                (bFlag == false) ? (((Int64)((stopWl - startWl + 0.05) * 10)) / 10.0)
                : this.m_ParamSys.GetParamDouble(ParamDef.PRESCANSPAN);

                //波長幅0.2未満時の動作変更
                //0.2未満の場合は、波長幅の値を0にし、スタート=ストップとする。
                if (spanWidth < m_dMinZoneWidth)
                {
                    // Widths below 0.2, including the negative width from moving stop below start,
                    // collapse start onto the new stop.
                    spanWidth = 0;
                    startWl = stopWl;
                }

                //Spanは最小幅は0.2未満で変更できない
                //Startを変更する
                startWl = stopWl - spanWidth;
                // Start becomes stop minus the rounded width, so in the example it moves to 1540.0
                // and center becomes 1550.
                Double centerWl = (startWl + stopWl) / 2;

                // Start, center and span are written; stop keeps the entered value.
                m_ParamSys.SetParamDouble(ParamDef.WAVESTART, startWl);
                m_ParamSys.SetParamDouble(ParamDef.WAVECENTER, centerWl);
                m_ParamSys.SetParamDouble(ParamDef.WAVESPAN, spanWidth);

                // Closes the PreChangeWaveLength call above.
                this.m_OSADoc.ZoneMkrParamMgr.PostChangeWaveLength();
            }
            //Condition波長トレース
            m_ParamSys.CopyCondOneWlParamToTrace(ParamDef.WAVESTOP, ParamDef.WAVESTOPFOR1);
        }


        /// <summary>
        /// 波長画面 AIR/VACの変更を伝達
        /// Condition波長トレースを専用のパラメータへ更新
        /// 　これらのパラメータは表示には寄与しないので別パラメータが必要
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>						
        private void OnChangeAirVac(long Id, object newvalue)
        {
            // Copies the air/vacuum setting to its condition-trace counterpart, WAVEAIRORVACFOR1.
            m_ParamSys.CopyCondOneParamToTrace(ParamDef.WAVEAIRORVAC, ParamDef.WAVEAIRORVACFOR1);
        }


        /// <summary>
        /// 波長単位を、ANALYSIS画面の波長/周波数切り替えに依存させる
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>	
        private void OnChangeWlFreq(long Id, object newvalue)
        {
            // Runs on analysis-phase changes and forces WAVEAIRORVAC to 1 when the phase is 1. In
            // the same phase, OnCheckValueIn refuses 0 and OnChangeMarkerDisp disables the
            // parameter.
            if (this.m_ParamSys.GetParamValue(ParamDef.ANALYSISPHASE) == 1)
                this.m_ParamSys.SetParamValue(ParamDef.WAVEAIRORVAC, 1);
        }

        /// <summary>
        /// 波長範囲を変更したタイミングで、ポジションマーカの分解能を変更
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>	
        private void OnChangeWavelengthRange(long Id, object newvalue)
        {

            // 解析用と掃引点数が異なる場合は掃引点数を参照する
            Int64 AnaPoint = this.m_ParamSys.GetSamplingPointsValue(TraceIndex.TRACE_MEASURE);
            Int64 SwpPoint = this.m_ParamSys.GetSamplingPointsValue(TraceIndex.TRACE_SWEEP);
            // Whenever the counts differ, the sweep count replaces the measure count, so
            // ChangeMarkerStep always receives the sweep-trace sampling point count.
            if (AnaPoint != SwpPoint)
            {
                AnaPoint = SwpPoint;
            }
            ChangeMarkerStep(AnaPoint);
        }

        /// <summary>
        /// Sampling Points Setup Wavelength変更時に内部のトレースパラメータを変更
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>
        private void OnChangeWavelengthRangePoints(long Id, object newvalue)
        {
            // During boot, preset or recall, a sampling-point change does not rebuild the marker
            // ranges.
            if (this.m_OSADoc.BootStart || this.m_OSADoc.PresetFlag || this.m_OSADoc.RecallFlg)
            {
            }
            else
            {

                // Uses the sweep trace count, the same source as OnChangeWavelengthRange.
                Int64 AnaPoint = this.m_ParamSys.GetSamplingPointsValue(TraceIndex.TRACE_SWEEP);
                ChangeMarkerStep(AnaPoint);
            }
        }

       /// <summary>
       /// マーカ座標の変更
       /// </summary>
       /// <param name="Id">pamam id</param>
       /// <param name="newvalue">new value</param> 
        private void OnChangeMarkerDisp(long Id, object newvalue)
        {
            // Runs on both measure-phase and analysis-phase changes and only toggles whether
            // WAVEAIRORVAC is editable. It is disabled when the analysis phase is 1 or
            // IsPowerMonAutoMeasCal is true.
            if (this.m_ParamSys.GetParamValue(ParamDef.ANALYSISPHASE) == 1 ||
             this.m_ParamSys.IsPowerMonAutoMeasCal())
            {
                this.m_ParamSys.GetParameter(ParamDef.WAVEAIRORVAC).Enabled = false;
            }
            else
            {
                this.m_ParamSys.GetParameter(ParamDef.WAVEAIRORVAC).Enabled = true;
            }
        }

        /// <summary>
        /// 各メニュー操作を無効化＆項目の変更
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>
        private void OnChangeMeasPhase(long Id, object newvalue)
        {
            //自動測定中はWavelengthを操作不可にする
            if (this.m_ParamSys.IsPowerMonAutoMeasCal())
            {
                // While IsPowerMonAutoMeasCal is true, the wavelength range and the acquisition
                // settings listed here are disabled.
                this.m_ParamSys.GetParameter(ParamDef.WAVECENTER).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.WAVESPAN).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.WAVESTART).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.WAVESTOP).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.ANALYSISPHASE).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.SWEEPSPEED).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.PWPHOTONCOUNTING).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.GLOBALAVERAGING).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.BANDWIDTHVBW).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.MEASUREPOINTS).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.PWSWEEP).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.AVGNUMBER).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.APDATOD).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.APDDEVICE).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.PULSEWIDTH).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.PULSEREPEAT).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.INTEGRALALLTRACEONOFF).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.WAVEMEASPOINT).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.ATTINDBPULSEONOFF).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.ATTINDB).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.SAMPLINGINTERVAL).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.AD_SAMPLING_ACT).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.POWERMONCENTERWLONOFF).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.POWERMONCENTERWL).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.HEADER_MASCHINENADRESS).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.HEADER_CONNECTEDVERSION).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.POWERMONSPANWLONOFF).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.POWERMONSPANWL).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.INTEGRALWLWIDTHONOFF).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.PWRINTEGRALONOFF).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.APDAUTOTRIGGER).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.SAMPLINGINTERVALSETUNIT).Enabled = false;
                this.m_ParamSys.GetParameter(ParamDef.RBWLADDER).Enabled = false;

            }
            else
            {
                // Re-enables the settings listed below once the auto measurement check is false.
                this.m_ParamSys.GetParameter(ParamDef.WAVECENTER).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.WAVESPAN).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.WAVESTART).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.WAVESTOP).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.ANALYSISPHASE).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.SWEEPSPEED).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.PWPHOTONCOUNTING).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.GLOBALAVERAGING).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.BANDWIDTHVBW).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.MEASUREPOINTS).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.PWSWEEP).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.AVGNUMBER).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.APDATOD).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.APDDEVICE).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.PULSEWIDTH).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.PULSEREPEAT).Enabled = true;
                //HasMaxMinTraceのメソッドを使って、オンにしていたらIntegralAlltraceを押せないように制御をかける。
                if (HasMaxMinTrace() == true)
                {
                    // When HasMaxMinTrace is true, the integral-all-trace switch stays disabled
                    // even outside auto measurement.
                    this.m_ParamSys.GetParameter(ParamDef.INTEGRALALLTRACEONOFF).Enabled = false;
                }
                else
                {
                    this.m_ParamSys.GetParameter(ParamDef.INTEGRALALLTRACEONOFF).Enabled = true;
                }
                this.m_ParamSys.GetParameter(ParamDef.WAVEMEASPOINT).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.ATTINDBPULSEONOFF).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.ATTINDB).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.SAMPLINGINTERVAL).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.AD_SAMPLING_ACT).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.POWERMONCENTERWLONOFF).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.POWERMONCENTERWL).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.HEADER_MASCHINENADRESS).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.HEADER_CONNECTEDVERSION).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.POWERMONSPANWLONOFF).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.POWERMONSPANWL).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.PWRINTEGRALONOFF).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.APDAUTOTRIGGER).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.RBWLADDER).Enabled = true;
                this.m_ParamSys.GetParameter(ParamDef.INTEGRALWLWIDTHONOFF).Enabled = true;


            }
        }

        /// <summary>
        /// データコントロールライブラリに測定フェイズをセットする
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>
        private void OnSetDataControlLibraryMeasurePhase(long Id, object newvalue)
        {
            //同一プロセス内のデータコントロールライブラリを利用しているため、ここで値を
            //保持しておいて、グラフ更新用スレッドにこの情報を通知する。
            long nPhase = this.m_ParamSys.GetMeasurementPhase();
            // Stores the phase read from m_ParamSys in the platform data library.
            this.SaPlatform.DataLib.PropetyOSAInfo.SetOSAInfoMeasPhase(nPhase);
        }


        /// <summary>
        /// 自動スウィープ動作中に波長モードで設定させないようにチェック
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>
        private Boolean OnCheckValueIn(long Id, object newvalue)
        {
            // Refuses the air/vacuum value 0 while the analysis phase is 1 and records
            // WAVELENGTH_SET_ERR; any other value or phase passes.
            if ((this.m_ParamSys.GetParamValue(ParamDef.ANALYSISPHASE) == 1) &&
               ((long)newvalue == 0))
            {
                this.m_OSADoc.SetError(OSA_ErrorCode.WAVELENGTH_SET_ERR);
                return false;
            }
            return true;
        }


        // スパンが0nm時にゾーンマーカの波長スキャンに移行禁止
        /// <summary>
        /// スパン入力前　スパンが０を入力したら、ZoneMarkerがＯＮだったら入力を拒否する。
        /// </summary>
        /// <param name="Id">pamam id</param>
        /// <param name="newvalue">new value</param>
        private Boolean OnCheckSpan(long Id, object newvalue)
        {
            // 00nm に入った時 & ZoneMarker On
            if ((long)newvalue == 0 && this.m_ParamSys.IsZoneMarkerOn())
            {
                // A span of 0 with the zone marker on is always refused. The error is recorded
                // only when the message source is USER_PNL_RC300; from any other source the
                // refusal gives no error.
                if (m_OSADoc.MsgSource == DocMsgType.USER_PNL_RC300)
                {
                    //後で0nm表示して、ダイアログを出させる為
                    this.m_OSADoc.SetError(OSA_ErrorCode.ZONE_ERROR);
                }
                return false;
            }
            // Nonzero spans are accepted, and so is any span while the zone marker is off.
            return true;
        }
    }
}
