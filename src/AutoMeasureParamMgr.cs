/*
 * Runs an automatic search for a signal's wavelength and width. A start control message checks the
 * setup, saves the current sweep settings into fields, applies a fixed wide sweep and starts it.
 * Each finished sweep reports a center wavelength and a width; the width is tripled and snapped to
 * a span ladder. The run then either re-sweeps narrower, issues one final sweep at the found
 * center, or stops with an error after too many passes. Stop and error paths write the saved
 * settings back through SweepParamSet, normal completion reapplies only the SweepParamSetEver
 * subset, and each of these paths sets the lock back to NONE.
 */
using System;
using System.Linq;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class AutoMeasureParamMgr : OsaParamMgrBase
    {
        /// <summary>
        /// The start center and start span of 1200 define the wide first sweep. SetAutoMeasParam
        /// derives its start and stop wavelengths from them, and the first scan error resets center
        /// and span to them.
        /// </summary>
        const double m_dAutoStartCenter = 1200.0;
        const double m_dAutoCenter = 1200.0;
        const double m_dAutoStartSpan = 1200.0;
        const double m_dAutoSpan = 1200.0;
        /// <summary>
        /// Log division written by SetAutoMeasParam, only when the trace level type is 0.
        /// </summary>
        const double m_dAutoLogdiv = 10.0;
        /// <summary>
        /// Reference levels for log scale. The "Off" pair is chosen when
        /// SYS_REF_LEVEL_OPTICAL_ATT_AUTO reads 1, and the "On" pair for any other value.
        /// </summary>
        const double m_dRefLevelOptAttOff = 10.0;
        const double m_dRefLevelOptAttOn = 20.0;
        /// <summary>
        /// Linear-scale counterparts of the reference levels, picked by the same optical
        /// attenuation test.
        /// </summary>
        const double m_dLinearLevelOptAttOff = 0.01;
        const double m_dLinearLevelOptAttOn = 0.1;
        const double m_dIntervalTime = 0.0;
        /// <summary>
        /// Span ladder. The tripled width from each sweep is raised to the first of 10, 20, 50, 100
        /// or 200 that it does not exceed, and anything above 200 becomes 500.
        /// </summary>
        const double m_dAutoSpanW10_0 = 10.0;
        const double m_dAutoSpanW20_0 = 20.0;
        const double m_dAutoSpanW50_0 = 50.0;
        const double m_dAutoSpanW100_0 = 100.0;
        const double m_dAutoSpanW200_0 = 200.0;
        const double m_dAutoSpanW500_0 = 500.0;

        /// <summary>
        /// Settings captured by SweepParamGet at start and written back by SweepParamSet on stop or
        /// error. Each holds the long value that GetParamValue returned.
        /// </summary>
        long m_Center;
        long m_Span;
        long m_Vacuum_Air;
        long m_Log_div;
        long m_REF_Level;
        long m_Linear;
        long m_OPT_ATT;
        long m_RES;
        long m_VBW;
        long m_AVG;
        long m_SM;
        long m_SMPLNG;
        long m_D_Range;
        long m_INTVL;
        long m_Peak_Pit_Search;
        long m_Analysis;
        long m_Trace;
        long m_LevelMarker;
        long m_LambdaMarker;
        long m_TraceMarker;
        long m_DeltaMarker;
        long m_ZoneMarker;
        long m_CAL;
        long m_ExtTrigger;
        long m_PulseMethod;
        /// <summary>
        /// Passes in the current run; completed sweeps and scan errors both increment it.
        /// StartAutoMeasure resets it to 0.
        /// </summary>
        long m_nAutoMeasCnt;
        /// <summary>
        /// Center wavelength from the first completed sweep of the run. Later results count as
        /// converged when they land within a twentieth of the current span of it.
        /// </summary>
        double m_dLambdaCenter = double.MinValue;
        /// <summary>
        /// True once m_dLambdaCenter holds this run's first result; StartAutoMeasure clears it so
        /// each run records its own reference center.
        /// </summary>
        bool m_dLambdaCenterflag;
        /// <summary>
        /// Set to AUTO_MEASURE after a successful start, and back to NONE by the stop, restart,
        /// error and completion paths.
        /// </summary>
        InterlockEvent m_eventLock;
        /// <summary>
        /// Snapped span chosen on the previous pass, starting at 1200. A later pass whose snapped
        /// span equals it is treated as settled.
        /// </summary>
        double m_dLastSpan;
        /// <summary>
        /// Set once the final sweep at the found center is issued, so the next sweep STOP finishes
        /// the run instead of evaluating another result.
        /// </summary>
        bool m_bCompleted;
        /// <summary>
        /// Trace slot that auto-measure sweeps write to; SCAN_END reads the peak level from this
        /// slot's data.
        /// </summary>
        long m_WriteIndex;


        public AutoMeasureParamMgr(BaseDocument basedoc, Platform platform, int loopMax) :
        base(basedoc, platform, loopMax)
        {
            // The lock object exists before any message can set it, since every start, stop and
            // completion path calls Set on it.
            m_eventLock = new InterlockEvent();
        }

        /// <summary>
        /// The auto-measure parameter table is built entirely by DocParamDef; this manager only
        /// drives the values at run time.
        /// </summary>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            DocParamDef.CreateAutoMeasParameter(paramArray);
        }

        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            DocParamDef.SetAutoMeasParameter(paramArray);
        }

        /// <summary>
        /// CONTROL messages go to start/stop handling and MEASUREMENT_UPDATA messages to
        /// sweep-result handling; any other kind returns NORMAL untouched. The message is forwarded
        /// by ref because CompleteAutoMeasure rewrites its kind, and the caller sees that change.
        /// </summary>
        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.NORMAL;
            switch (msg.SaDocMsgKind)
            {
                case DocMsgKind.CONTROL:
                    ret = MessageHandlerContorl(msg);
                    break;
                case DocMsgKind.MEASUREMENT_UPDATA:
                    ret = MessageHandlerMeasUpdata(ref msg);
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Halts the sweep and writes the saved settings back before updating the operation state
        /// and status, then releases the lock. Unlike the error and normal completion paths, it
        /// sends no completion status.
        /// </summary>
        public void StopAutoMeasure()
        {
            m_OSADoc.SweepStatCtrl.StopMeasurement();
            SweepParamSet();
            m_ParamSys.SetParamValue(ParamDef.SYS_OPSTAT, 1);

            // Completion notification(External notification only when stopping)
            m_ParamSys.SetParamValue(ParamDef.SYS_AUTO_MEASURE_STAT, 0);

            // Unlock
            m_eventLock.Set(OsaLockStat.NONE);
        }

        protected override void SetDelegate()
        {
            SetMeasureHard();
        }

        private ReturnStatus MessageHandlerContorl(DocMsg msg)
        {
            DocMsgType msgType = msg.Type;

            ReturnStatus ret = ReturnStatus.NORMAL;

            // On validation failure the error code is already set by BeforeStartAutoMeasure, and
            // PARAM_ERROR returns before any setting or lock changes.
            if (msgType == DocMsgType.AUTO_MEASURE_START)
            {
                if (BeforeStartAutoMeasure() == false)
                {
                    ret = ReturnStatus.PARAM_ERROR;
                    return ret;

                }
                else
                {
                    // A start during an active run first ends that run like a stop and restores
                    // the saved settings. The SweepParamGet inside StartAutoMeasure therefore
                    // captures the pre-run settings again rather than the auto-measure ones.
                    if (m_ParamSys.GetParamValue(ParamDef.SYS_OPSTAT) == (int)OpsStat.AUTO_MEASURE)   
                    {
                        m_OSADoc.SweepStatCtrl.ReSweep = true;
                        m_OSADoc.SweepStatCtrl.StopMeasurement();
                        m_OSADoc.SweepStatCtrl.ReSweep = false;
                        SweepParamSet();
                        m_ParamSys.SetParamValue(ParamDef.SYS_OPSTAT, 1);
                        m_ParamSys.SetParamValue(ParamDef.SYS_AUTO_MEASURE_STAT, 0);
                        // Unlock
                        m_eventLock.Set(OsaLockStat.NONE);
                    }
                    // Start of auto measurement
                    StartAutoMeasure();

                    // Lock
                    m_eventLock.Set(OsaLockStat.AUTO_MEASURE);

                }
            }
            else if (msgType == DocMsgType.AUTO_MEASURE_STOP)
            {
                // A stop request is ignored unless a run is active.
                if (m_ParamSys.GetParamValue(ParamDef.SYS_OPSTAT) == (int)OpsStat.AUTO_MEASURE)  
                {
                    StopAutoMeasure();
                }
            }
            else if (msgType == DocMsgType.STOP)
            {
                // A general STOP during a run ends it the same way, with ReSweep held true across
                // the stop and restore and lowered afterwards.
                if (m_ParamSys.GetParamValue(ParamDef.SYS_OPSTAT) == (int)OpsStat.AUTO_MEASURE)  
                {
                    // Fetched
                    m_OSADoc.SweepStatCtrl.ReSweep = true;
                    StopAutoMeasure();
                    m_OSADoc.SweepStatCtrl.ReSweep = false;
                }
            }

            return ret;
        }


        /// <summary>
        /// Evaluates sweep results for the running search. STOP carries the found center and width
        /// and drives the narrowing loop. SCAN_END feeds the peak level into the level setting, and
        /// SCAN_ERROR retries once from the wide start.
        /// </summary>
        private ReturnStatus MessageHandlerMeasUpdata(ref DocMsg msg)
        {
            OSADocMsgData_Type docType = (OSADocMsgData_Type)msg.Type;
            OSADocMsgDataMsg_ID docId = (OSADocMsgDataMsg_ID)msg.ID;

            ReturnStatus ret = ReturnStatus.NORMAL;

            if (docType == OSADocMsgData_Type.SWEEP &&
                docId == OSADocMsgDataMsg_ID.STOP)
            {
                // The view is told the measurement is done before the result is evaluated,
                // whichever branch follows.
                m_OSADoc.SendMsgToView(ViewMsgType.STOP_MEASURE, (long)ViewMsgStopMeasureId.MEASURE_DONE, null);

                // The STOP that follows the final sweep issued by beforeCompleteAutoMeasure ends
                // the run here; the result object is not read on that pass.
                if (m_bCompleted)
                {
                    CompleteAutoMeasure(ref msg);
                    return ReturnStatus.NORMAL;
                }

                // The direct cast requires msg.Obj to be a ResultAutoMeas; any other object type
                // makes the cast throw InvalidCastException.
                ResultAutoMeas ssa = (ResultAutoMeas)msg.Obj;
                double dLambdaC = ssa.DoubleLambdaCenter;
                double dDelt = ssa.DoubleDeltaLambda;

                // The width is tripled, then snapped up the ladder. For example, 4.5 becomes 13.5
                // and snaps to 20; 3 becomes 9 and snaps to 10; 70 becomes 210 and snaps to 500.
                dDelt *= 3;

                if (dDelt <= m_dAutoSpanW10_0)
                {
                    dDelt = m_dAutoSpanW10_0;
                }
                else if (m_dAutoSpanW10_0 < dDelt && dDelt <= m_dAutoSpanW20_0)
                {
                    dDelt = m_dAutoSpanW20_0;
                }
                else if (m_dAutoSpanW20_0 < dDelt && dDelt <= m_dAutoSpanW50_0)
                {
                    dDelt = m_dAutoSpanW50_0;
                }
                else if (m_dAutoSpanW50_0 < dDelt && dDelt <= m_dAutoSpanW100_0)
                {
                    dDelt = m_dAutoSpanW100_0;
                }
                else if (m_dAutoSpanW100_0 < dDelt && dDelt <= m_dAutoSpanW200_0)
                {
                    dDelt = m_dAutoSpanW200_0;
                }
                else
                {
                    dDelt = m_dAutoSpanW500_0;
                }

                // The counter increments before the tests below, so the first pass sees a count of
                // 1.
                m_nAutoMeasCnt++;

                // Only the first completed sweep of the run sets the reference center; later
                // passes are compared against it.
                if (m_dLambdaCenterflag == false)
                {
                    m_dLambdaCenter = dLambdaC;
                    m_dLambdaCenterflag = true;
                }

                // Logs the snapped span, reported center and pass count for every evaluated pass.
                string buff = "dDelt = " + dDelt.ToString() + "dLamC = " + dLambdaC.ToString() + "m_nAutoMeasCnt = " + m_nAutoMeasCnt.ToString();
                m_OSADoc.SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.OTHERS, buff, buff);


                // The tolerance comes from the span of the sweep that just finished. After the
                // initial 1200 span it is 60, so a center within 60 of the first center counts as
                // converged.
                double maxrange = m_ParamSys.GetParamDouble(ParamDef.REG_TRACE_SPAN) / 20;
                // On the first pass the count is 1, so this test fails. m_dLastSpan is still 1200,
                // which no ladder value equals, and the count is below 4, so the first pass always
                // re-sweeps. From the second pass on, a center inside the tolerance triggers the
                // final sweep.
                if (m_dLambdaCenter - maxrange < dLambdaC && dLambdaC < m_dLambdaCenter + maxrange && m_nAutoMeasCnt > 1)
                {
                    buff = "dLamC = " + dLambdaC.ToString() + "m_nAutoMeasCnt = " + m_nAutoMeasCnt.ToString();
                    m_OSADoc.SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.OTHERS, buff, buff);

                    beforeCompleteAutoMeasure(dLambdaC);
                }
                else if (m_dLastSpan == dDelt)
                {
                    buff = "m_dLastSpan == dDelt = " + m_dLastSpan.ToString();
                    m_OSADoc.SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.OTHERS, buff, buff);

                    beforeCompleteAutoMeasure(dLambdaC);
                }
                else if (m_nAutoMeasCnt >= 4)
                {
                    ErrorStopAutoMeasure();
                    ret = ReturnStatus.PARAM_ERROR;
                }
                else
                {
                    // Narrowing pass: the snapped span is remembered for the next comparison, and
                    // the sweep is re-centered on the reported wavelength.
                    m_dLastSpan = dDelt;

                    m_ParamSys.SetParamDouble(ParamDef.REG_CENTER_WAVELENGTH, dLambdaC);
                    // SetUpID points at the span parameter only while the span is written, then
                    // goes back to its previous value.
                    long dCategory = m_OSADoc.SetUpID;
                    m_OSADoc.SetUpID = (long)ParamDef.REG_TRACE_SPAN;
                    m_ParamSys.SetParamDouble(ParamDef.REG_TRACE_SPAN, dDelt);
                    m_OSADoc.SetUpID = dCategory;
                    // Resolution follows the snapped span: 10, 20 and 50 use Normal, 100 uses 1nm,
                    // 200 uses 2nm and 500 uses 5nm. VBW AUTO and sweep point NORMAL are written
                    // in every case.
                    if (dDelt <= 10)
                    {
                        ///////////// RESOL //////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_RESOLUTION, (long)RESOL.Normal);
                        ///////////// VBW ////////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_VBW, (int)VBW.AUTO);
                        ///////////// SWPT ///////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_SWEEP_POINT, (int)SweepPoint.NORMAL);
                    }
                    else if (10 < dDelt && dDelt <= 20)
                    {
                        ///////////// RESOL //////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_RESOLUTION, (long)RESOL.Normal);
                        ///////////// VBW ////////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_VBW, (int)VBW.AUTO);
                        ///////////// SWPT ///////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_SWEEP_POINT, (int)SweepPoint.NORMAL);
                    }
                    else if (20 < dDelt && dDelt <= m_dAutoSpanW50_0)
                    {
                        ///////////// RESOL //////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_RESOLUTION, (long)RESOL.Normal);
                        ///////////// VBW ////////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_VBW, (int)VBW.AUTO);
                        ///////////// SWPT ///////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_SWEEP_POINT, (int)SweepPoint.NORMAL);
                    }
                    else if (m_dAutoSpanW50_0 < dDelt && dDelt <= m_dAutoSpanW100_0)
                    {
                        ///////////// RESOL //////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_RESOLUTION, (long)RESOL._1nm);
                        ///////////// VBW ////////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_VBW, (int)VBW.AUTO);
                        ///////////// SWPT ///////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_SWEEP_POINT, (int)SweepPoint.NORMAL);
                    }
                    else if (m_dAutoSpanW100_0 < dDelt && dDelt <= m_dAutoSpanW200_0)
                    {
                        ///////////// RESOL //////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_RESOLUTION, (long)RESOL._2nm);
                        ///////////// VBW ////////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_VBW, (int)VBW.AUTO);
                        ///////////// SWPT ///////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_SWEEP_POINT, (int)SweepPoint.NORMAL);
                    }
                    else
                    {
                        ///////////// RESOL //////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_RESOLUTION, (long)RESOL._5nm);
                        ///////////// VBW ////////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_VBW, (int)VBW.AUTO);
                        ///////////// SWPT ///////////////////////////////////////////
                        m_ParamSys.SetParamValue(ParamDef.SYS_SWEEP_POINT, (int)SweepPoint.NORMAL);
                    }

                    // Clear out
                    m_ParamSys.SetParamValue(ParamDef.SYS_AUTO_MEASURE_STAT, 0);

                    // Copy to START column
                    m_ParamSys.CopyCondParamToTrace();

                    // Write Trace Change
                    SetActiveWriteTrace();

                    // Sweep!
                    m_OSADoc.SweepStatCtrl.DoMeasurement();
                }

            }
            else if (docType == OSADocMsgData_Type.SWEEP && docId == OSADocMsgDataMsg_ID.SCAN_END)
            {
                // Scan ends are acted on only while a run is active.
                if (m_ParamSys.GetParamValue(ParamDef.SYS_OPSTAT) == (int)OpsStat.AUTO_MEASURE)
                {
                    // The index of the first peak from the search result selects the level to
                    // read.
                    int peakIdx = ((MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT)msg.Obj).nLevelIndex[(int)PeakSearchType.Peak1];
                    long traceIndex = m_WriteIndex;

                    // The write trace is requested from the shared TraceCollection before the peak
                    // level at peakIdx is read from that same instance.
                    TraceCollection.GetInstance().GetTraceData((TraceIndex)traceIndex);
                    double peakLevel = TraceCollection.GetInstance().GetPeakLevel(peakIdx);

                    // Status is raised to 1 on each scan end during a run. The STOP-path branches
                    // that start another sweep, and every exit path, write it back to 0.
                    m_ParamSys.SetParamValue(ParamDef.SYS_AUTO_MEASURE_STAT, 1);

                    // The peak is adopted as the reference or linear level, whichever parameter
                    // GetRefLinLevelParam returns, only when it is above LOG_LEVEL_MIN.
                    if (peakLevel > MeasureMenuConst.LOG_LEVEL_MIN)
                    {
                        m_ParamSys.SetParamDouble(m_ParamSys.GetRefLinLevelParam(), peakLevel);
                    }
                }
            }
            else if (docType == OSADocMsgData_Type.SWEEP && docId == OSADocMsgDataMsg_ID.SCAN_ERROR)
            {
                // A scan error counts as a pass. Only a scan error on the very first pass of a run
                // is retried, so one after any completed sweep goes straight to the error stop.
                m_nAutoMeasCnt++;
                if (m_nAutoMeasCnt == 1)
                {
                    string buff = "Search Error1 CNT =  " + m_nAutoMeasCnt.ToString();
                    m_OSADoc.SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.OTHERS, buff, buff);

                    // The retry restores only the wide start center and span; the other
                    // auto-measure settings stay as they are.
                    m_ParamSys.SetParamDouble(ParamDef.REG_CENTER_WAVELENGTH, m_dAutoStartCenter);
                    m_ParamSys.SetParamDouble(ParamDef.REG_TRACE_SPAN, m_dAutoStartSpan);
                    m_ParamSys.SetParamValue(ParamDef.SYS_AUTO_MEASURE_STAT, 0);
                    m_OSADoc.SweepStatCtrl.DoMeasurement();
                }
                else
                {
                    // Second failure: the run stops with an error, and the saved settings are
                    // written back.
                    ErrorStopAutoMeasure();

                    string buff = "Search Error2 CNT =  " + m_nAutoMeasCnt.ToString();
                    m_OSADoc.SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.OTHERS, buff, buff);

                    ret = ReturnStatus.PARAM_ERROR;

                }
            }

            return ret;
        }

        /// <summary>
        /// Applies the fixed settings for the first wide sweep over the captured user settings. It
        /// also fixes which trace slot the run writes to.
        /// </summary>
        private void SetAutoMeasParam()
        {
            m_ParamSys.SetParamValue(ParamDef.SYS_SWEEP_POINT, (int)SweepPoint.AUTO_MEASURE);

            ///////////////////////////// CENTER /////////////////////////////////////
            m_ParamSys.SetParamDouble(ParamDef.REG_CENTER_WAVELENGTH, m_dAutoStartCenter);

            ///////////////////////////// SPAN ///////////////////////////////////////
            m_ParamSys.SetParamDouble(ParamDef.REG_TRACE_SPAN, m_dAutoStartSpan);

            // Start and stop follow from center and span: 1200 - 1200 * 0.5 = 600 and 1200 + 1200
            // * 0.5 = 1800.
            double trange = m_dAutoStartCenter - m_dAutoStartSpan * 0.5;
            double endrange = m_dAutoStartCenter + m_dAutoStartSpan * 0.5;
            m_ParamSys.SetParamDouble(ParamDef.REG_START_WAVELENGTH, trange);

            m_ParamSys.SetParamDouble(ParamDef.REG_STOP_WAVELENGTH, endrange);

            // The normalize state picks the display variant of each level parameter and its
            // absence the absolute variant. Level type 0 uses log parameters and 1 linear ones;
            // any other type leaves the level settings unchanged.
            bool bNormalize = m_ParamSys.IsNormalize();

            long ltype = m_ParamSys.GetParamValue(ParamDef.SYS_TRACE_LEVEL_TYPE);

            if (ltype == 0)
            {
                if (bNormalize)
                {
                    m_ParamSys.SetParamDouble(ParamDef.SYS_LOG_LEVEL_DIVISION, m_dAutoLogdiv);
                }
                else
                {
                    m_ParamSys.SetParamDouble(ParamDef.SYS_LOG_LEVEL_DIVISION_ABSOLUTE, m_dAutoLogdiv);
                }
            }

            /////////////////////////// OPT ATT ////////////////////////////////////////////////////////////////////////////////////////////////////////////////
            double dAttPower;
            double dAttLinearPower;

            // An optical attenuation auto value of 1 selects 10 for log or 0.01 for linear; any
            // other value selects 20 or 0.1.
            if (m_ParamSys.GetParamValue(ParamDef.SYS_REF_LEVEL_OPTICAL_ATT_AUTO) == 1)
            {
                dAttPower = m_dRefLevelOptAttOff;
                dAttLinearPower = m_dLinearLevelOptAttOff;
            }
            else
            {
                dAttPower = m_dRefLevelOptAttOn;
                dAttLinearPower = m_dLinearLevelOptAttOn;
            }

            if (ltype == 0)
            {
                if (bNormalize)
                {
                    m_ParamSys.SetParamDouble(ParamDef.SYS_REF_LEVEL_DISPLAY, dAttPower);
                }
                else
                {
                    m_ParamSys.SetParamDouble(ParamDef.SYS_REF_LEVEL_ABSOLUTE, dAttPower);
                }
            }
            else if (ltype == 1)
            {
                if (bNormalize)
                {
                    m_ParamSys.SetParamDouble(ParamDef.SYS_LINEAR_LEVEL_DISPLAY, dAttLinearPower);
                }
                else
                {
                    m_ParamSys.SetParamDouble(ParamDef.SYS_LINEAR_LEVEL_ABSOLUTE, dAttLinearPower);
                }
            }
            ///////////// RESOL //////////////////////////////////////////
            m_ParamSys.SetParamValue(ParamDef.SYS_RESOLUTION, (long)RESOL._5nm);
            ///////////// VBW ////////////////////////////////////////////
            m_ParamSys.SetParamValue(ParamDef.SYS_VBW, (int)VBW.AUTO);
            ///////////// AVG ////////////////////////////////////////////
            m_ParamSys.SetParamValue(ParamDef.SYS_TRACE_AVERAGE, (int)AVG.OFF);
            ///////////// SM ////////////////////////////////////////////
            m_ParamSys.SetParamValue(ParamDef.REG_SWEEP_MODE, (int)SWPMODE.CONTINUOUS);
            /////////////// D_RANGE ///////////////////////////////////////
            m_ParamSys.SetParamValue(ParamDef.SYS_DISPLAY_RANGE, 0);
            /////////////// INTVL ///////////////////////////////////////
            m_ParamSys.SetParamDouble(ParamDef.REG_SWEEP_INTERVAL, 0.0);
            /////////////// Peak・Bottom 検索///////////////////////////////////////

            m_ParamSys.SetParamValue(ParamDef.SYS_PEAK_PITCH_SEARCH, 0);

            //// Fixing Analysis setting OFF ////
            m_ParamSys.SetParamValue(ParamDef.REG_ANALYSIS_FUNCTION, 0);
            // lamda marker OFF
            m_ParamSys.SetParamValue(ParamDef.REG_LAMBDA_MARKER, 1);
            // Level marker OFF
            m_ParamSys.SetParamValue(ParamDef.REG_LEVEL_MARKER, 1);
            // trace marker OFF
            m_ParamSys.SetParamValue(ParamDef.REG_TRACE_MARKER, 1);
            // delta marker OFF
            m_ParamSys.SetParamValue(ParamDef.REG_DELTA_MARKER, 1);
            // zone marker OFF
            m_ParamSys.SetParamValue(ParamDef.REG_ZONE_MARKER, 1);

            // CAL OFF
            m_ParamSys.SetParamValue(ParamDef.REG_CAL_SETTING, 0);
            // Ext.Trig : Level						
            if (m_ParamSys.GetParamValue(ParamDef.SYS_OSAMODEL) == (int)OsaModelId.OSA5000)
            {
                // For OSA5000 in PULSE or PULSE_A sampling, external trigger and pulse method are
                // forced. SweepParamGet saves these two under the same condition, and
                // SweepParamSetEver restores them.
                long sapul = m_ParamSys.GetParamValue(ParamDef.SYS_SAMPLING_MODE);
                if (sapul == (int)SAMPLING.PULSE || sapul == (int)SAMPLING.PULSE_A)
                {
                    m_ParamSys.SetParamValue(ParamDef.SYS_EXTERNAL_TRIGGER, (int)EXT_TRIGGER.ON);
                    m_ParamSys.SetParamValue(ParamDef.SYS_PULSE_METHOD, (int)PULSE_METHOD.EXT_TRIG);
                }
            }

            // Copy to START column
            m_ParamSys.CopyCondParamToTrace();

            // Get status of WriteTraceIndex
            m_WriteIndex = m_ParamSys.GetParamValue(ParamDef.SYS_ACTIVE_TRACE);

            // In case of write trace is not exist, set new write trace
            if (m_ParamSys.GetValueTraceType(TraceIndex.TRACE_WRITE) != (long)ETraceType.TRACE)
            {
                // When the write-trace slot is not of type TRACE, the lowest slot that is becomes
                // the write index. If none is, m_WriteIndex keeps the SYS_ACTIVE_TRACE value read
                // just above.
                SetWriteTraceIndex();
                // Pushes the chosen write index to the measurement buffer as the active trace.
                SetActiveWriteTrace();
            }
        }

        /// <summary>
        /// Writes back the settings saved by SweepParamGet, pointing SetUpID at each parameter
        /// while it is written. It ends with the SweepParamSetEver subset and restores the SetUpID
        /// held on entry. Stop, restart and error paths call it; normal completion does not.
        /// </summary>
        private void SweepParamSet()
        {
            long nLastID = m_OSADoc.SetUpID;

            // Center
            m_OSADoc.SetUpID = (long)ParamDef.REG_CENTER_WAVELENGTH;
            m_ParamSys.SetParamValue(ParamDef.REG_CENTER_WAVELENGTH, m_Center);

            // Span
            m_OSADoc.SetUpID = (long)ParamDef.REG_TRACE_SPAN;
            m_ParamSys.SetParamValue(ParamDef.REG_TRACE_SPAN, m_Span);

            // Vacuum_Air
            m_OSADoc.SetUpID = (long)ParamDef.SYS_WAVELENGTH_SCALE;
            m_ParamSys.SetParamValue(ParamDef.SYS_WAVELENGTH_SCALE, m_Vacuum_Air);

            // The target parameter is chosen from the current normalize state and level type, the
            // same tests SweepParamGet used to choose the source.
            bool bNormalize = m_ParamSys.IsNormalize();
            long ltype = m_ParamSys.GetParamValue(ParamDef.SYS_TRACE_LEVEL_TYPE);

            ////////////////////////// Log */Div		/////////////////////////
            if (ltype == 0)
            {
                if (bNormalize)
                {
                    m_OSADoc.SetUpID = (long)ParamDef.SYS_LOG_LEVEL_DIVISION;
                    m_ParamSys.SetParamValue(ParamDef.SYS_LOG_LEVEL_DIVISION, m_Log_div);
                }
                else
                {
                    m_OSADoc.SetUpID = (long)ParamDef.SYS_LOG_LEVEL_DIVISION_ABSOLUTE;
                    m_ParamSys.SetParamValue(ParamDef.SYS_LOG_LEVEL_DIVISION_ABSOLUTE, m_Log_div);
                }
            }

            ///////////// Ref/Linear Level ///////////////////////////////////
            if (ltype == 0)
            {
                if (bNormalize)
                {
                    m_OSADoc.SetUpID = (long)ParamDef.SYS_REF_LEVEL_DISPLAY;
                    m_ParamSys.SetParamValue(ParamDef.SYS_REF_LEVEL_DISPLAY, m_REF_Level);
                }
                else
                {
                    m_OSADoc.SetUpID = (long)ParamDef.SYS_REF_LEVEL_ABSOLUTE;
                    m_ParamSys.SetParamValue(ParamDef.SYS_REF_LEVEL_ABSOLUTE, m_REF_Level);
                }
            }
            else if (ltype == 1)
            {
                if (bNormalize)
                {
                    m_OSADoc.SetUpID = (long)ParamDef.SYS_LINEAR_LEVEL_DISPLAY;
                    m_ParamSys.SetParamValue(ParamDef.SYS_LINEAR_LEVEL_DISPLAY, m_Linear);
                }
                else
                {
                    m_OSADoc.SetUpID = (long)ParamDef.SYS_LINEAR_LEVEL_ABSOLUTE;
                    m_ParamSys.SetParamValue(ParamDef.SYS_LINEAR_LEVEL_ABSOLUTE, m_Linear);
                }
            }


            /////////////// OptAtt ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.SYS_REF_LEVEL_OPTICAL_ATT_AUTO;
            m_ParamSys.SetParamValue(ParamDef.SYS_REF_LEVEL_OPTICAL_ATT_AUTO, m_OPT_ATT);
            /////////////// RESOL ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.SYS_RESOLUTION;
            m_ParamSys.SetParamValue(ParamDef.SYS_RESOLUTION, m_RES);
            /////////////// VBW ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.SYS_VBW;
            m_ParamSys.SetParamValue(ParamDef.SYS_VBW, m_VBW);
            /////////////// AVG ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.SYS_TRACE_AVERAGE;
            m_ParamSys.SetParamValue(ParamDef.SYS_TRACE_AVERAGE, m_AVG);
            /////////////// SWPM ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.REG_SWEEP_MODE;
            m_ParamSys.SetParamValue(ParamDef.REG_SWEEP_MODE, m_SM);
            /////////////// SMPLNG ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.SYS_SWEEP_POINT;
            m_ParamSys.SetParamValue(ParamDef.SYS_SWEEP_POINT, m_SMPLNG);
            /////////////// D_RANGE ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.SYS_DISPLAY_RANGE;
            m_ParamSys.SetParamValue(ParamDef.SYS_DISPLAY_RANGE, m_D_Range);
            /////////////// INTVL ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.REG_SWEEP_INTERVAL;
            m_ParamSys.SetParamValue(ParamDef.REG_SWEEP_INTERVAL, m_INTVL);

            /////////////// Peak Pitch検索 ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.SYS_PEAK_PITCH_SEARCH;
            m_ParamSys.SetParamValue(ParamDef.SYS_PEAK_PITCH_SEARCH, m_Peak_Pit_Search);
            /////////////// Trace ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.SYS_ACTIVE_TRACE;
            // The active trace saved before the run is restored, undoing any write-trace selection
            // the run made.
            m_ParamSys.SetParamValue(ParamDef.SYS_ACTIVE_TRACE, m_Trace);
            /////////////// CAL ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.REG_CAL;
            m_ParamSys.SetParamValue(ParamDef.REG_CAL, m_CAL);
            /////////////// etc //////////////////////////////////////////////////////////////////
            SweepParamSetEver();

            m_OSADoc.SetUpID = nLastID;
        }
        /// <summary>
        /// Settings shared by restore and completion: analysis function, pulse trigger setup, local
        /// trigger off and analysis-flag clearing. The result is pushed to the measurement with
        /// SetParamsToMeasure, and SetUpID is put back on exit.
        /// </summary>
        private void SweepParamSetEver()
        {
            long nLastID = m_OSADoc.SetUpID;
            /////////////// Analysis ////////////////////////////////////////
            m_OSADoc.SetUpID = (long)ParamDef.REG_ANALYSIS_FUNCTION;
            m_ParamSys.SetParamValue(ParamDef.REG_ANALYSIS_FUNCTION, m_Analysis);

            //[Coupling Measure Condition]
            if (m_ParamSys.IsAnalysisOn() == true)
            {
                // When analysis is on after the restore, the calculate flag and the analysis-clear
                // parameter are both reset to 0.
                m_OSADoc.MeasureCtrl.SetCalculateFlg(0);
                m_ParamSys.SetParamValue(ParamDef.SYS_ANALYSIS_CLEAR, 0);                //Analysisフラグクリア
            }

            // External trigger and pulse method are restored only under the same model and
            // sampling condition under which they were saved; otherwise they are left alone.
            if (m_ParamSys.GetParamValue(ParamDef.SYS_OSAMODEL) == (int)OsaModelId.OSA5000)
            {
                long lpul = m_ParamSys.GetParamValue(ParamDef.SYS_SAMPLING_MODE);
                if (lpul == (int)SAMPLING.PULSE || lpul == (int)SAMPLING.PULSE_A)
                {
                    m_OSADoc.SetUpID = (long)ParamDef.SYS_EXTERNAL_TRIGGER;
                    m_ParamSys.SetParamValue(ParamDef.SYS_EXTERNAL_TRIGGER, m_ExtTrigger);
                    m_OSADoc.SetUpID = (long)ParamDef.SYS_PULSE_METHOD;
                    m_ParamSys.SetParamValue(ParamDef.SYS_PULSE_METHOD, m_PulseMethod);
                }
            }

            // Local trigger off
            m_ParamSys.SetParamValue(ParamDef.SYS_SWEEP_LB_TRIGGER, (int)LocalTrigger.OFF);

            // Check application from file
            if (m_ParamSys.IsApplicationOn() == true)
            {
                m_ParamSys.SetParamValue(ParamDef.SYS_ANALYSIS_CLEAR, 0);                //Analysisフラグクリア
            }

            // Get status of active_trace
            if (m_WriteIndex == m_ParamSys.GetValueTraceType(TraceIndex.TRACE_WRITE))
            {
                m_OSADoc.MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_ACTIVE_TRACE_RUN_MODE, OSA_SET_PARAMS_EVENT.LPAOUT);
            }

            // Applies the parameters to the measurement after every write above, so none of them
            // is left out.
            m_OSADoc.MeasureCtrl.SetParamsToMeasure(ReturnStatus.NORMAL);

            m_OSADoc.SetUpID = nLastID;
        }

        /// <summary>
        /// Captures the settings that SetAutoMeasParam will overwrite. StartAutoMeasure calls it
        /// just before SetAutoMeasParam, so the order of the two matters.
        /// </summary>
        private void SweepParamGet()
        {
            m_Center = m_ParamSys.GetParamValue(ParamDef.REG_CENTER_WAVELENGTH);
            m_Span = m_ParamSys.GetParamValue(ParamDef.REG_TRACE_SPAN);
            m_Vacuum_Air = m_ParamSys.GetParamValue(ParamDef.SYS_WAVELENGTH_SCALE);

            // Log/Div
            bool bNormalize = m_ParamSys.IsNormalize();
            long ltype = m_ParamSys.GetParamValue(ParamDef.SYS_TRACE_LEVEL_TYPE);

            // Log division is captured only for level type 0, matching the condition under which
            // SweepParamSet writes it back.
            if (ltype == 0)
            {
                if (bNormalize)
                {
                    m_Log_div = m_ParamSys.GetParamValue(ParamDef.SYS_LOG_LEVEL_DIVISION);
                }
                else
                {
                    m_Log_div = m_ParamSys.GetParamValue(ParamDef.SYS_LOG_LEVEL_DIVISION_ABSOLUTE);
                }
            }

            // Get active TraceNumber(0オリジン)
            long lCount = m_ParamSys.GetValueTraceType(TraceIndex.TRACE_WRITE);

            // For level type 0 the reference level is captured, and for type 1 the linear level;
            // each is BaseValue cast to long.
            if (ltype == 0)
            {
                ParamBase logdispParam = m_ParamSys.GetRefLevelParam();
                m_REF_Level = (long)logdispParam.BaseValue;
            }
            else if (ltype == 1)
            {
                ParamBase linearParam = m_ParamSys.GetLinearLevelParam();
                m_Linear = (long)linearParam.BaseValue;
            }

            m_OPT_ATT = m_ParamSys.GetParamValue(ParamDef.SYS_REF_LEVEL_OPTICAL_ATT_AUTO);
            m_RES = m_ParamSys.GetParamValue(ParamDef.SYS_RESOLUTION);
            m_VBW = m_ParamSys.GetParamValue(ParamDef.SYS_VBW);
            m_AVG = m_ParamSys.GetParamValue(ParamDef.SYS_TRACE_AVERAGE);
            m_SM = m_ParamSys.GetParamValue(ParamDef.REG_SWEEP_MODE);
            m_SMPLNG = m_ParamSys.GetParamValue(ParamDef.SYS_SWEEP_POINT);
            m_D_Range = m_ParamSys.GetParamValue(ParamDef.SYS_DISPLAY_RANGE);
            m_INTVL = m_ParamSys.GetParamValue(ParamDef.REG_SWEEP_INTERVAL);
            m_Peak_Pit_Search = m_ParamSys.GetParamValue(ParamDef.SYS_PEAK_PITCH_SEARCH);
            m_Analysis = m_ParamSys.GetParamValue(ParamDef.REG_ANALYSIS_FUNCTION);
            m_Trace = m_ParamSys.GetParamValue(ParamDef.SYS_ACTIVE_TRACE);
            m_LevelMarker = m_ParamSys.GetParamValue(ParamDef.REG_LEVEL_MARKER);
            m_LambdaMarker = m_ParamSys.GetParamValue(ParamDef.REG_LAMBDA_MARKER);
            m_TraceMarker = m_ParamSys.GetParamValue(ParamDef.REG_TRACE_MARKER);
            m_DeltaMarker = m_ParamSys.GetParamValue(ParamDef.REG_DELTA_MARKER);
            m_ZoneMarker = m_ParamSys.GetParamValue(ParamDef.REG_ZONE_MARKER);
            m_CAL = m_ParamSys.GetParamValue(ParamDef.REG_CAL);

            // Outside OSA5000 pulse sampling these two fields are not read, so they keep whatever
            // they last held (0 before the first capture).
            if (m_ParamSys.GetParamValue(ParamDef.SYS_OSAMODEL) == (int)OsaModelId.OSA5000)
            {
                long lpul = m_ParamSys.GetParamValue(ParamDef.SYS_SAMPLING_MODE);
                if (lpul == (int)SAMPLING.PULSE || lpul == (int)SAMPLING.PULSE_A)
                {
                    m_ExtTrigger = m_ParamSys.GetParamValue(ParamDef.SYS_EXTERNAL_TRIGGER);
                    m_PulseMethod = m_ParamSys.GetParamValue(ParamDef.SYS_PULSE_METHOD);
                }
            }
        }

        void SetMeasureHard()
        {
        }

        /// <summary>
        /// Checks run in order and the first failure sets its error code: no write trace, then
        /// normalize on, then external trigger. An external trigger that is OFF is accepted only on
        /// OSA5000 with PULSE or PULSE_A sampling, and any other trigger value passes.
        /// </summary>
        private bool BeforeStartAutoMeasure()
        {
            bool bRet = true;
            long lModel = m_ParamSys.GetParamValue(ParamDef.SYS_OSAMODEL);
            long lPulse = m_ParamSys.GetParamValue(ParamDef.SYS_SAMPLING_MODE);
            long lExtTrig = m_ParamSys.GetParamValue(ParamDef.SYS_EXTERNAL_TRIGGER);

            if (m_ParamSys.IsNoWriteTrace())
            {
                m_OSADoc.SetError(OSA_ErrorCode.WRITE_TRACE_NOTEXIST);
                return false;
            }

            if (m_ParamSys.IsNormalize())
            {
                m_OSADoc.SetError(OSA_ErrorCode.AUTO_MEASURE_ERROR_3);
                return false;
            }

            if (lExtTrig == (int)EXT_TRIGGER.OFF)
            {
                bRet = false;
                if (lModel == (int)OsaModelId.OSA5000)
                {
                    if (lPulse == (int)SAMPLING.PULSE || lPulse == (int)SAMPLING.PULSE_A)
                    {
                        bRet = true;
                    }
                }

                if (bRet == false)
                {
                    m_OSADoc.SetError(OSA_ErrorCode.AUTO_MEASURE_ERROR_0);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Moves the instrument into auto-measure. It stops any local sweep, clears the existing
        /// traces, saves the current settings, applies the wide-sweep settings and starts the first
        /// sweep, then resets the per-run state.
        /// </summary>
        private void StartAutoMeasure()
        {
            long opstat = m_ParamSys.GetParamValue(ParamDef.SYS_OPSTAT);
            // In any of the three local states, the running sweep is stopped with ReSweep raised
            // around StopMeasurement(false).
            if (opstat == (int)OpsStat.LOCAL || opstat == (int)OpsStat.LOCAL_SWEEP_REQ || opstat == (int)OpsStat.LOCAL_WAIT_MEAS)
            {
                m_OSADoc.SweepStatCtrl.ReSweep = true;
                m_OSADoc.SweepStatCtrl.StopMeasurement(false);
                m_OSADoc.SweepStatCtrl.ReSweep = false;
            }

            m_ParamSys.SetParamValue(ParamDef.SYS_AUTO_CAL, 0);
            m_ParamSys.SetParamValue(ParamDef.SYS_SWEEP_LB_TRIGGER, (int)LocalTrigger.ONCE);
            // The AUTO_MEASURE operating state set here is what the stop handlers and the SCAN_END
            // branch check before acting.
            m_ParamSys.SetParamValue(ParamDef.SYS_OPSTAT, (int)OpsStat.AUTO_MEASURE);

            // Slots 0 to 9 are checked, and any holding a live trace or a reference trace
            // (absolute or normalized) is cleared.
            for (long i = 0; i <= 9; i++)
            {
                long ltype = m_ParamSys.GetValueTraceType((TraceIndex)i);

                if (ltype == (long)ETraceType.TRACE ||
                        ltype == (long)ETraceType.REF_TRACE_ABSOL ||
                        ltype == (long)ETraceType.REF_TRACE_NORMAL)
                {
                    SetClearTrace(i);
                }
            }

            SweepParamGet();

            // Parameter for auto measure
            SetAutoMeasParam();

            // Sendinng the set parameter for measurement
            m_OSADoc.SweepStatCtrl.IsSweepRequest = true;

            // Measurement Execute
            m_OSADoc.SweepStatCtrl.DoMeasurement(true);

            // Per-run state is reset: the pass count goes to 0 and no reference center is
            // recorded. Last span becomes 1200, which lies outside the ladder, so the first pass
            // cannot match it. The completion flag is cleared.
            m_nAutoMeasCnt = 0;
            m_dLambdaCenterflag = false;
            m_dLastSpan = m_dAutoStartSpan;
            m_bCompleted = false;
        }

        /// <summary>
        /// Ends a run that did not converge. The lock is released and the PARAM_ERROR completion is
        /// sent before the saved settings are restored and error code AUTO_MEASURE_ERROR_2 is set.
        /// </summary>
        private void ErrorStopAutoMeasure()
        {
            m_OSADoc.SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.OTHERS, "ErrorStopAutoMeasure", "ErrorStopAutoMeasure");

            m_ParamSys.SetParamValue(ParamDef.SYS_OPSTAT, 1);

            // Completion notification(External notification only when stopping)
            m_ParamSys.SetParamValue(ParamDef.SYS_AUTO_MEASURE_STAT, 0);

            // Unlock
            m_eventLock.Set(OsaLockStat.NONE);

            // Completion notice of auto measure(Automatically peak search fail to send the result data of empty)
            m_OSADoc.SendCompleteStatus(CompleteStatList.AUTO_MEASURE, ReturnStatus.PARAM_ERROR);

            SweepParamSet();

            m_OSADoc.SetError(OSA_ErrorCode.AUTO_MEASURE_ERROR_2);
        }

        /// <summary>
        /// Issues the final sweep at the found center, keeping the span of the last pass. Setting
        /// m_bCompleted first makes the STOP of this sweep go to CompleteAutoMeasure.
        /// </summary>
        private void beforeCompleteAutoMeasure(double dCWave)
        {
            long nLastID = m_OSADoc.SetUpID;
            // Set λC to CENTER
            m_OSADoc.SetUpID = (long)ParamDef.REG_CENTER_WAVELENGTH;
            m_ParamSys.SetParamDouble(ParamDef.REG_CENTER_WAVELENGTH, dCWave);
            m_OSADoc.SetUpID = nLastID;
            m_bCompleted = true;

            m_ParamSys.SetParamValue(ParamDef.SYS_AUTO_MEASURE_STAT, 0);

            // Copy to START column
            m_ParamSys.CopyCondParamToTrace();

            // Write Trace Change
            SetActiveWriteTrace();

            // Sweep!
            m_OSADoc.SweepStatCtrl.DoMeasurement();
        }

        /// <summary>
        /// Finishes a converged run. Only the SweepParamSetEver subset is reapplied, so the center,
        /// span and resolution found by the search stay in effect. The active trace parameter is
        /// pushed to the buffer first.
        /// </summary>
        private void CompleteAutoMeasure(ref DocMsg msg)
        {
            SetActiveTrace();

            // Sending the parameter for measurement
            SweepParamSetEver();

            m_ParamSys.SetParamValue(ParamDef.SYS_OPSTAT, 1);

            // Completion notification(External notification only when stopping)
            m_ParamSys.SetParamValue(ParamDef.SYS_AUTO_MEASURE_STAT, 0);

            // Unlock
            m_eventLock.Set(OsaLockStat.NONE);

            // Completion notice of auto measure
            m_OSADoc.SendCompleteStatus(CompleteStatList.AUTO_MEASURE, ReturnStatus.NORMAL);

            // The caller's message is relabelled as CONTROL through the ref parameter.
            msg.SaDocMsgKind = DocMsgKind.CONTROL;
        }


        /// <summary>
        /// Takes the lowest of slots 0 to 9 whose type is TRACE; if none matches, m_WriteIndex is
        /// left unchanged.
        /// </summary>
        private void SetWriteTraceIndex()
        {
            for (int i = 0; i < 10; i++)
            {
                long ltype = m_ParamSys.GetValueTraceType((TraceIndex)i);

                if (ltype == (long)ETraceType.TRACE)
                {
                    m_WriteIndex = i;
                    break;
                }
            }
        }

        private void SetActiveWriteTrace()
        {
            // Wraps m_WriteIndex in a parameter object so it can be buffered as the ACTIVE_TRACE
            // setting for the next sweep.
            ParamBaseDoc param = new ParamBaseDoc(0, "", false, false);
            param.BaseValue = m_WriteIndex;
            m_OSADoc.MeasureCtrl.SetParameterToBuffer(MeasureSetParams.SetParamKind.ACTIVE_TRACE, param);
        }

        private void SetActiveTrace()
        {
            // Same buffering as SetActiveWriteTrace, but the value comes from the SYS_ACTIVE_TRACE
            // parameter rather than from m_WriteIndex.
            ParamBaseDoc param = new ParamBaseDoc(0, "", false, false);
            param.BaseValue = m_ParamSys.GetParamValue(ParamDef.SYS_ACTIVE_TRACE);
            m_OSADoc.MeasureCtrl.SetParameterToBuffer(MeasureSetParams.SetParamKind.ACTIVE_TRACE, param);
        }
    }
}
