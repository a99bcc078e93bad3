/*
 * Runs a one-second repeating timer that counts ticks while the measurement phase parameter is 2,
 * 3 or 4, and once the count reaches the configured interval time, sets the phase to 3 and either
 * starts a new measurement or asks the view to redraw guard band info. IntervalTimerStart reads
 * the interval, resets the count and sets the status flag, IntervalTimerChange applies a new
 * interval mid-run, and IntervalTimerStop halts the timer. The count, interval and status flag are
 * shared between these callers and the timer callback.
 */
using System;
using System.Collections;
using OsaClassLibrary;
using System.Timers;

namespace OsaDocument
{
    /// <summary>
    /// Interval画面制御クラス
    /// </summary>
    public class IntervalTimerControl
    {
        #region
        // 定数定義
        private const double SECTOMSEC = 1000.0f;    // 秒からms
        #endregion

        // 変数定義
        // OSAオブジェクト
        private OSADocument m_OSADoc;

        // Param管理
        private DocParamLib m_ParamSys;

        // IntervalTimer
        private System.Timers.Timer m_IntervalTimer;
        // Interval時間
        private long m_SweepIntervalTime;
        // Interval時間カウント
        private long m_SweepIntervalTimeCnt;

        // Intervalクリア
        private bool m_bIntervalStatus;

        /// <summary>
        /// Exposes the flag the tick handler checks before firing, so setting it true lets an
        /// already reached interval fire on the next tick.
        /// </summary>
        public bool IntervalTimerEnabled
        {
            get { return m_bIntervalStatus; }
            set { m_bIntervalStatus = value; }
        }

        /// <summary>
        /// In the code shown this list serves only as the lock object for the tick handler.
        /// </summary>
        private ArrayList m_timerEventParam = new ArrayList();

        public IntervalTimerControl()
        {
            m_OSADoc = OSADocument.Instance();
            m_ParamSys = DocParamLib.GetInstance(m_OSADoc.SaParamArray);

            IntervalTimerInit();
        }

        /// <summary>
        /// タイマー開始
        /// </summary>
        public void IntervalTimerStart()
        {
            if (m_IntervalTimer == null)
            {
                IntervalTimerInit();
            }

            // Param値取得
            m_SweepIntervalTime = m_ParamSys.GetValueIntervalTime(TraceIndex.TRA);
            // The count restarts here, so with an interval of 5, ticks 1 to 4 return early and
            // tick 5, about five seconds after start, fires.
            m_SweepIntervalTimeCnt = 0;
            if (m_SweepIntervalTime == 0)
            {
                m_bIntervalStatus = false;
            }
            else
            {
                m_bIntervalStatus = true;
            }

            // Only an idle timer is started, so calling Start again rereads the interval and
            // resets the count without restarting the tick period.
            if (!m_IntervalTimer.Enabled)
            {
                m_IntervalTimer.Enabled = true;
                m_IntervalTimer.Start();
            }
        }

        /// <summary>
        /// タイマー停止
        /// </summary>
        public void IntervalTimerStop()
        {
            if (m_IntervalTimer.Enabled)
            {
                m_IntervalTimer.Stop();
                m_IntervalTimer.Enabled = false;
                m_bIntervalStatus = false;
            }
        }
        /// <summary>
        /// Applies a changed interval: phases 2 and 3 keep counting with the new value, phase 4
        /// stops the timer and restarts the measurement around the change, and any other phase
        /// stops the timer; an idle timer just stores the value.
        /// </summary>
        public void IntervalTimerChange()
        {
            if (m_IntervalTimer == null)
            {
                IntervalTimerInit();
                return;
            }

            // Param値取得
            long sweepIntervalTime = m_ParamSys.GetValueIntervalTime(TraceIndex.TRA);

            if (m_IntervalTimer.Enabled)
            {
                if (sweepIntervalTime == 0)
                {
                    m_bIntervalStatus = false;
                }
                else
                {
                    m_bIntervalStatus = true;
                }
                long measPhase = m_ParamSys.GetMeasurementPhase();
                switch (measPhase)
                {
                    case 2:
                    case 3:
                        m_SweepIntervalTime = sweepIntervalTime;
                        break;
                    case 4:
                        IntervalTimerStop();
                        m_OSADoc.SweepStatCtrl.StopMeasurement();
                        m_SweepIntervalTime = sweepIntervalTime;
                        m_OSADoc.SweepStatCtrl.DoMeasurement();
                        break;
                    default:
                        IntervalTimerStop();
                        m_SweepIntervalTime = sweepIntervalTime;
                        break;
                }
            }
            else
            {
                m_SweepIntervalTime = sweepIntervalTime;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void IntervalTimerInit()
        {
            m_IntervalTimer = new System.Timers.Timer();
            // One tick per second, so the interval value is compared against elapsed seconds.
            m_IntervalTimer.Interval = SECTOMSEC;
            m_IntervalTimer.Elapsed += new ElapsedEventHandler(this.OnIntervalTimer);
            m_IntervalTimer.AutoReset = true;
            m_IntervalTimer.Enabled = false;
            m_bIntervalStatus = false;
        }

        /// <summary>
        /// タイマーイベント
        /// </summary>
        private void OnIntervalTimer(Object sender, ElapsedEventArgs eArg)
        {
            // System.Timers raises Elapsed on pool threads, so this lock keeps a slow tick from
            // overlapping the next one.
            lock (m_timerEventParam)
            {
                long mesPhase = m_ParamSys.GetParamValue((ParamDef)DocParamDef.TRR_TRA_MEAS_PHASE);
                if (mesPhase == 2 ||
                    mesPhase == 3 ||
                    mesPhase == 4)
                {
                    m_SweepIntervalTimeCnt += 1;
                    if (m_SweepIntervalTimeCnt < m_SweepIntervalTime)
                    {
                        m_bIntervalStatus = true;
                        return;
                    }
                    // The count is not reset after firing, so later ticks reach this point; an
                    // interval of 1 re-arms the flag each tick and fires every second, while
                    // larger intervals fire again only once the flag is set true elsewhere. With
                    // interval 0 and the flag false from Start, nothing fires.
                    if (m_SweepIntervalTime == 1)
                    {
                        m_bIntervalStatus = true;
                    }
                    if (m_bIntervalStatus == true)
                    {
                        m_bIntervalStatus = false;
                        // The phase is set to 3 before the sweep status check, so it is 3
                        // whichever branch runs.
                        m_OSADoc.SaParamArray[DocParamDef.TRR_TRA_MEAS_PHASE].Value = 3L;
                        // Holding the measure controller lock keeps the Waiting check and the
                        // measurement start together as one step for other code locking the same
                        // object.
                        lock (m_OSADoc.MeasureCtrl)
                        {
                            if (m_OSADoc.SweepStatCtrl.SweepStatus == OSA_SweepStatus.Waiting)
                            {
                                // インターバル計測開始
                                m_OSADoc.SweepStatCtrl.DoMeasurement();
                            }
                            else
                            {
                                // 計測Equalの場合でも、Intervalタイマーが０秒以外の場合はGuard表示の更新を行う
                                if (m_SweepIntervalTime > 0)
                                {
                                    // Builds a status-line redraw request for guard band info and
                                    // hands it to the platform's view.
                                    AppMainPlatform.ViewMsg Rc_Msg = new AppMainPlatform.ViewMsg();
                                    Rc_Msg.SaViewMsgType = AppMainPlatform.ViewMsgType.DrawStatusLine;
                                    Rc_Msg.ID = DocMsgID.GuardBandInfo_UPDATE;
                                    m_OSADoc.SaPlatform.SendToView(Rc_Msg);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
