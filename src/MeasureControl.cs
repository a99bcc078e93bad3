using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// Measure control class: the document's facade over the measuring unit (MeasDocInterfaceWrapperOSA).
    /// Settings go to the unit through MeasureSetParams; what the unit reports (trace, peak/dip list,
    /// analysis/application results, calibration status, protocol answers) is put into TraceCollection
    /// and sent to the document as messages.
    /// </summary>
    public class MeasureControl
    {
        #region Fields
        /// <summary>Number of sampling points the trace buffers hold.</summary>
        private const int MAX_POINTS = 50001;
        /// <summary>Status the document takes as "calibration done" for wavelength, resolution and axis.</summary>
        private const int CAL_DONE = 100;

        private OSADocument m_OSADoc;
        private MeasDocInterfaceWrapperOSA m_MeasureWrapper;
        private MeasureSetParams m_SetParams;
        private DocParamLib m_ParamSys;
        private bool m_Enabled;
        private int m_SweepID;
        /// <summary>
        /// Starts as true, so no trace or power monitor notice with a sweep ID is taken before the
        /// first SweepStart.
        /// </summary>
        private bool m_SweepStopped = true;
        private OSA_DOC_SET_PARAMS_EVENT m_PendingDocEvent;
        private OSA_SET_PARAMS_EVENT m_PendingMeasEvent;
        /// <summary>
        /// Guards m_SweepID and m_SweepStopped, which the document thread writes and the unit's
        /// notice thread reads in IsCurrentSweep.
        /// </summary>
        private readonly object m_NoticeLock = new object();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="doc">OSA document</param>
        public MeasureControl(OSADocument doc)
        {
            m_OSADoc = doc;
            m_MeasureWrapper = new MeasDocInterfaceWrapperOSA();
            // The handler is attached here, but OnMeasNotice ignores notices until Initialize sets
            // m_ParamSys.
            m_MeasureWrapper.MeasNotice += OnMeasNotice;
        }
        #endregion

        #region Properties
        /// <summary>Whether settings are sent to the measuring unit.</summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value && !m_MeasureWrapper.IsOpen)
                {
                    m_MeasureWrapper.Open();
                }
                // Stays false when Open did not leave the unit open, so settings are not sent to a
                // closed unit.
                m_Enabled = value && m_MeasureWrapper.IsOpen;
            }
        }

        /// <summary>ID of the last sweep started.</summary>
        public int SweepID
        {
            get { return m_SweepID; }
        }

        /// <summary>Measuring unit interface.</summary>
        public MeasDocInterfaceWrapperOSA MeasureWrapper
        {
            get { return m_MeasureWrapper; }
        }
        #endregion

        #region Initialize / close
        /// <summary>
        /// Initialize: opens the measuring unit and sends the settings buffered so far.
        /// </summary>
        public void Initialize()
        {
            m_ParamSys = DocParamLib.GetInstance();
            m_MeasureWrapper.Open();
            m_SetParams = new MeasureSetParams(m_MeasureWrapper);
            m_Enabled = m_MeasureWrapper.IsOpen;
            // the signal search (peak -> center / level) asks the unit for its peak search by the measure speed
            m_ParamSys.GetParameter(ParamDef.MEASURE_SPEED).AddAfterNotification(OnChangeMeasureSpeed);
            // Events set before Initialize are sent to the buffer once, then cleared so they are
            // not sent again.
            if (m_PendingDocEvent != 0 || m_PendingMeasEvent != 0)
            {
                m_SetParams.SetParamsToBuffer(m_PendingDocEvent, m_PendingMeasEvent);
                m_PendingDocEvent = 0;
                m_PendingMeasEvent = 0;
            }
        }

        /// <summary>
        /// High-accuracy measure speed (SignalSearchControl): the unit searches the latest trace; its peak
        /// list reaches the signal search through OnSearch.
        /// </summary>
        private void OnChangeMeasureSpeed(long id, object newvalue)
        {
            // Only the change to HIGH_ACCURACY asks the unit for a calculation; other speeds do
            // nothing here.
            if (Convert.ToInt64(newvalue) == SWEEP_SPEED.HIGH_ACCURACY)
            {
                m_MeasureWrapper.CalculateMeasure();
            }
        }

        /// <summary>
        /// Close of the measuring unit.
        /// </summary>
        public void MeasClose()
        {
            lock (m_NoticeLock)
            {
                m_SweepStopped = true;
            }
            // The flag is set first, so notices that arrive while the unit stops and closes are
            // dropped.
            m_MeasureWrapper.SweepStop();
            m_MeasureWrapper.Close();
        }

        /// <summary>
        /// Opens the measuring unit again after MeasClose (the document closes it on an exception).
        /// </summary>
        private void EnsureOpen()
        {
            // Opens only when closed, so an already open unit is not opened twice.
            if (!m_MeasureWrapper.IsOpen)
            {
                m_MeasureWrapper.Open();
            }
        }
        #endregion

        #region Settings
        /// <summary>
        /// Set of parameter change events to the buffer
        /// </summary>
        public ReturnStatus SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT paramSetEvent, OSA_SET_PARAMS_EVENT measParamSetEvent)
        {
            if (m_SetParams == null)
            {
                // Before Initialize there is no MeasureSetParams. Event flags are OR-ed, so
                // repeated events merge into one, and Initialize passes them on. The NOERROR
                // returned means buffered, not sent.
                m_PendingDocEvent |= paramSetEvent;
                m_PendingMeasEvent |= measParamSetEvent;
                return ReturnStatus.NOERROR;
            }
            return m_SetParams.SetParamsToBuffer(paramSetEvent, measParamSetEvent);
        }

        /// <summary>
        /// Set of one parameter to the buffer
        /// </summary>
        public ReturnStatus SetParameterToBuffer(MeasureSetParams.SetParamKind eParamKind, ParamBaseDoc CDocParam)
        {
            if (m_SetParams == null)
            {
                // Before Initialize a single parameter is not kept; only the event flags of
                // SetParamsToBuffer are buffered.
                return ReturnStatus.NOERROR;
            }
            return m_SetParams.SetParameterToBuffer(eParamKind, CDocParam);
        }

        /// <summary>
        /// Sending of the buffered parameters to the measuring unit
        /// </summary>
        public ReturnStatus SetParamsToMeasure(ReturnStatus ret)
        {
            if (m_SetParams == null)
            {
                // Before Initialize nothing is sent, and the caller's status comes back unchanged.
                return ret;
            }
            return m_SetParams.SetParamsToMeasure(ret, m_Enabled);
        }

        /// <summary>
        /// Sending of all parameters to the measuring unit
        /// </summary>
        public void SetAllParams()
        {
            OSA_DOC_SET_PARAMS_EVENT docEvent = 0;
            // OR-ing every enum value sets every event flag, so all parameters are buffered and
            // sent.
            foreach (OSA_DOC_SET_PARAMS_EVENT e in Enum.GetValues(typeof(OSA_DOC_SET_PARAMS_EVENT)))
            {
                docEvent |= e;
            }
            OSA_SET_PARAMS_EVENT measEvent = 0;
            foreach (OSA_SET_PARAMS_EVENT e in Enum.GetValues(typeof(OSA_SET_PARAMS_EVENT)))
            {
                measEvent |= e;
            }
            SetParamsToBuffer(docEvent, measEvent);
            SetParamsToMeasure(ReturnStatus.NOERROR);
        }

        /// <summary>
        /// Set of the calculation flag
        /// </summary>
        public void SetCalculateFlg(long flg)
        {
            if (m_SetParams != null)
            {
                m_SetParams.CalculateFlg = flg;
            }
        }

        /// <summary>
        /// Set of the refractive index (air to vacuum)
        /// </summary>
        public void SetRefractiveIndex(double dValue)
        {
            if (m_SetParams != null)
            {
                m_SetParams.SetRefractiveIndex(dValue);
            }
            // The unit gets the index even before Initialize, when there is no MeasureSetParams.
            m_MeasureWrapper.SetRefractiveIndex(dValue);
        }

        /// <summary>
        /// Set of the sweep wavelength range (nm, vacuum)
        /// </summary>
        public void SetWaveParameter(double dFromWl, double dToWl, double dCenterWl, double dSpanWl)
        {
            m_MeasureWrapper.SetWaveParameter(dFromWl, dToWl, dCenterWl, dSpanWl);
        }

        /// <summary>
        /// Recalculation of search, analysis and application on the last trace
        /// </summary>
        public void CalculateMeasure()
        {
            m_MeasureWrapper.CalculateMeasure();
        }
        #endregion

        #region Sweep
        /// <summary>
        /// Start of a sweep
        /// </summary>
        /// <param name="type">Sweep control type</param>
        /// <returns>NOERROR: started, ABNORMAL: the unit refused</returns>
        public ReturnStatus SweepStart(SweepControlType type)
        {
            EnsureOpen();
            // The current range, resolution and offsets go out before every start, so the unit
            // never sweeps with stale settings.
            SendSweepRange();
            // A single sweep is run as a calibration: CalAnalogOut asks for AUTO_ALIGN, anything
            // else for WAVELENGTH. The sweep ID and stopped flag are left unchanged.
            if (type == SweepControlType.SINGLE_SWEEP)
            {
                // single sweeps are asked for by the calibrations
                long calType = m_ParamSys.GetParamValue(ParamDef.PARAM_CAL_DEF);
                // Only CalAnalogOut selects AUTO_ALIGN.
                MeasDocInterfaceWrapperOSA.OSA_CAL_KIND kind = (calType == (long)CalExecType.CalAnalogOut)
                    ? MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.AUTO_ALIGN
                    : MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.WAVELENGTH;
                return ToStatus(m_MeasureWrapper.ExecuteCalibration(kind));
            }

            MeasDocInterfaceWrapperOSA.OSA_SWEEP_MODE mode = MeasDocInterfaceWrapperOSA.OSA_SWEEP_MODE.SINGLE;
            // The power monitor mode sets neither the repeat flag nor the phase below.
            if (type == SweepControlType.PWMTR_CONT_SWEEP)
            {
                mode = MeasDocInterfaceWrapperOSA.OSA_SWEEP_MODE.POWER_MONITOR;
            }
            else if (IsRepeatRequest())
            {
                mode = MeasDocInterfaceWrapperOSA.OSA_SWEEP_MODE.REPEAT;
            }

            lock (m_NoticeLock)
            {
                // The ID is raised and the stopped flag cleared under the notice lock before the
                // unit is asked to start. A trace or power monitor notice carrying an older ID is
                // then dropped by IsCurrentSweep, and one for this sweep is accepted even if it
                // arrives before SweepStart returns.
                m_SweepID++;
                m_SweepStopped = false;
            }
            if (mode != MeasDocInterfaceWrapperOSA.OSA_SWEEP_MODE.POWER_MONITOR)
            {
                // the unit's sweep status (set before the unit can end the sweep): a single sweep measures,
                // a repeat sweep runs until the stop
                bool repeat = mode == MeasDocInterfaceWrapperOSA.OSA_SWEEP_MODE.REPEAT;
                m_ParamSys.SetParamValue(ParamDef.OSA_MDL_SWEEP_REPEAT, repeat ? 1L : 0L);
                m_ParamSys.SetParamValue(ParamDef.OSA_MDL_MEASUREMENT_PHASE, (long)(repeat ? MeasPhase.WAIT_FOR_STOP_TRIG : MeasPhase.Measuring));
            }
            ReturnStatus ret = ToStatus(m_MeasureWrapper.SweepStart(m_SweepID, mode));
            if (ret != ReturnStatus.NOERROR)
            {
                // A refused start leaves no sweep running. Notices with this ID are dropped, and
                // the phase set above returns to STOP. A power monitor start set no phase, so it
                // is reset only if a sweep phase was already set.
                m_SweepStopped = true;
                if (IsSweepPhase())
                {
                    m_ParamSys.SetParamValue(ParamDef.OSA_MDL_MEASUREMENT_PHASE, (long)MeasPhase.STOP);
                }
            }
            return ret;
        }

        /// <summary>
        /// Whether the sweep asked for repeats: a front-key sweep, or a remote sweep request that is not
        /// single, storage or auto-marker.
        /// </summary>
        private bool IsRepeatRequest()
        {
            long lControlSource = m_ParamSys.GetParamValue(ParamDef.CMSR);
            if (lControlSource == OSA_CommonConstants.CMSR_FRONT_KEY_SWEEP)
            {
                return true;
            }
            if (lControlSource == OSA_CommonConstants.CMSR_FROM_REMOTE)
            {
                long lSweepRequestType = m_ParamSys.GetParamValue(ParamDef.ARQT);
                return lSweepRequestType != OSA_CommonConstants.ARQT_SingleSweep
                    && lSweepRequestType != OSA_CommonConstants.ARQT_StorageSweep
                    && lSweepRequestType != OSA_CommonConstants.ARQT_AutoMarkerSweep;
            }
            return false;
        }

        /// <summary>
        /// Stop of the sweep
        /// </summary>
        public ReturnStatus SweepStop()
        {
            return SweepStop(true);
        }

        /// <summary>
        /// Stop of the sweep
        /// </summary>
        /// <param name="bCalcMeas">Whether the results of the data swept so far are recalculated</param>
        public ReturnStatus SweepStop(bool bCalcMeas)
        {
            // The flag is set before the unit is told to stop, so a trace that arrives while the
            // unit is stopping is dropped rather than stored as a sweep result.
            lock (m_NoticeLock)
            {
                m_SweepStopped = true;
            }
            ReturnStatus ret = ToStatus(m_MeasureWrapper.SweepStop());
            // The phase is reset only when the unit accepted the stop and a power monitor or sweep
            // phase was running.
            if (ret == ReturnStatus.NOERROR && (m_ParamSys.IsPowerMonitorExec() || IsSweepPhase()))
            {
                // the power monitor's or the sweep's run ended: its measurement phase ends with it
                m_ParamSys.SetParamValue(ParamDef.OSA_MDL_MEASUREMENT_PHASE, (long)MeasPhase.STOP);
            }
            // The data swept so far is recalculated only after a successful stop, and only when
            // the caller asks for it.
            if (bCalcMeas && ret == ReturnStatus.NOERROR)
            {
                m_MeasureWrapper.CalculateMeasure();
            }
            return ret;
        }

        /// <summary>Single, interval or repeat sweep phase (the phases SweepStart and the interval timer set)</summary>
        private bool IsSweepPhase()
        {
            long phase = m_ParamSys.GetMeasurementPhase();
            return phase == (long)MeasPhase.Measuring || phase == (long)MeasPhase.INTERVAL || phase == (long)MeasPhase.WAIT_FOR_STOP_TRIG;
        }

        /// <summary>
        /// Clear of the traces held by the measuring unit
        /// </summary>
        public void ClearTrace(bool[] flags)
        {
            m_MeasureWrapper.ClearTrace(flags);
        }

        /// <summary>
        /// Free size of the measuring unit's FIFO
        /// </summary>
        public int GetFIFOEmptySize()
        {
            return m_MeasureWrapper.GetFIFOEmptySize();
        }

        /// <summary>
        /// Read of the trace data held by the measuring unit into a trace (for save); 10..19 read
        /// traces 0..9 as the linear readout asks (ParseParamMemory)
        /// </summary>
        public ReturnStatus ReadSaveDatas(int traceIdx, bool bCalc, ref TraceData traceData)
        {
            MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[] data;
            int stopPoint;
            bool bError;
            // The remainder maps save indexes onto real traces; with TRACE_MAX 10, index 13 reads
            // trace 3. A null traceData fails before anything is read.
            if (traceData == null
                || m_MeasureWrapper.ReadTraceData(traceIdx % (int)TraceIndex.TRACE_MAX, out data, out stopPoint, out bError) != MeasDocInterfaceWrapperOSA.ERR_NONE)
            {
                return ReturnStatus.ABNORMAL;
            }
            traceData.SetSaveDatas(0, stopPoint, bError, ref data);
            return ReturnStatus.NOERROR;
        }

        /// <summary>
        /// Recalled traces (TraceData.SetRecallDatas) to the measuring unit, which holds each as the trace's data
        /// and reports it back as a trace, until the next sweep into the trace. The recalled settings and sweep range go
        /// first (as after a preset), and the traces take their recalled wavelength axes (the recall fires no notifications);
        /// the search, analysis and application results are recalculated after the traces are written.
        /// </summary>
        public void SetRecallDatas()
        {
            EnsureOpen();
            // The order matters. Settings and range go first, then the wavelength axes, then the
            // trace data; the recalculation comes last, so it runs on the written traces.
            SetAllParams();
            SendSweepRange();
            TraceCollection traces = TraceCollection.GetInstance();
            traces.InitWaveLength();
            for (int i = 0; i < (int)TraceIndex.TRACE_MAX; i++)
            {
                TraceData trace = traces.GetTraceData((TraceIndex)i);
                // Only traces marked as recalled are written; the unit keeps its own data for the
                // others.
                if (!trace.IsReCallFlag)
                {
                    continue;
                }
                int stopPoint = (int)trace.StopPoint;
                // The buffer is always MAX_POINTS long; only points up to stopPoint are passed as
                // data.
                MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[] data = new MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[MAX_POINTS];
                trace.GetRecallDatas(ref data);
                m_MeasureWrapper.WriteTraceData(i, data, stopPoint);
            }
            CalculateMeasure();
        }

        /// <summary>
        /// Sweep range, sampling points and resolution as the document set them
        /// </summary>
        private void SendSweepRange()
        {
            // The range comes from TRACE_SWEEP, the point count from the Wavelength index.
            double start = m_ParamSys.GetDoubleStartWavelength(TraceIndex.TRACE_SWEEP);
            double stop = m_ParamSys.GetDoubleStopWavelength(TraceIndex.TRACE_SWEEP);
            long points = m_ParamSys.GetSamplingPointsValue(TraceIndex.Wavelength);
            // Clamped to the buffer size; 100000 points are sent as 50001.
            if (points > MAX_POINTS)
            {
                points = MAX_POINTS;
            }
            // With no points, or stop below start, the range is not sent and the unit keeps its
            // previous range. The resolution and offsets below are still sent.
            if (points > 0 && stop >= start)
            {
                m_MeasureWrapper.SetSweepRange(start, stop, (int)points);
                // in vacuum the unit is handed the range as vacuum wavelengths (as MeasureSetParams.MeasParam2Struct does)
                m_OSADoc.WavePrmMgr.SetWaveParameter();
            }
            // the actual resolution the document computes for the current settings (a trace's own is 0 before its first sweep)
            m_MeasureWrapper.SetResolution(m_ParamSys.GetDoubleActualResolution(TraceIndex.TRACE_CONDITION));
            // the wavelength and level offsets (WOFS, LOFS) the unit applies to the sweep
            SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS, OSA_SET_PARAMS_EVENT.CALIB_LAMBDA | OSA_SET_PARAMS_EVENT.CALIB_POWER);
            SetParamsToMeasure(ReturnStatus.NOERROR);
        }
        #endregion

        #region Calibration
        /// <summary>Zero calibration (auto or manual, as PARAM_CAL_DEF says)</summary>
        public ReturnStatus ExecuteZeroCal()
        {
            EnsureOpen();
            return ToStatus(m_MeasureWrapper.ExecuteCalibration(ZeroCalKind()));
        }

        /// <summary>Refresh sweep calibration</summary>
        public ReturnStatus ExecuteRefreshSweepCal()
        {
            EnsureOpen();
            return ToStatus(m_MeasureWrapper.ExecuteCalibration(MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.REFRESH));
        }

        /// <summary>Resolution calibration</summary>
        public ReturnStatus ExecuteResCal()
        {
            EnsureOpen();
            SendSweepRange();
            return ToStatus(m_MeasureWrapper.ExecuteCalibration(MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.RESOLUTION));
        }

        /// <summary>Return of the wavelength calibration to its initial state</summary>
        public ReturnStatus ExecuteInitializeCalib()
        {
            return ToStatus(m_MeasureWrapper.InitializeCalibration(MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.WAVELENGTH));
        }

        /// <summary>Return of the axis alignment to its initial state</summary>
        public ReturnStatus ExecuteInitializeAdjustAxis()
        {
            return ToStatus(m_MeasureWrapper.InitializeCalibration(MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.AUTO_ALIGN));
        }

        /// <summary>Return of the resolution calibration to its initial state</summary>
        public ReturnStatus ExecuteInitializeResCal()
        {
            return ToStatus(m_MeasureWrapper.InitializeCalibration(MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.RESOLUTION));
        }

        /// <summary>Cancel of the zero calibration</summary>
        public ReturnStatus CancelZeroCal()
        {
            // Both zero kinds are cancelled, since either may be running. The status returned
            // comes only from the manual ZERO cancel.
            m_MeasureWrapper.CancelCalibration(MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.AUTO_ZERO);
            return ToStatus(m_MeasureWrapper.CancelCalibration(MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.ZERO));
        }

        /// <summary>Cancel of the resolution calibration</summary>
        public ReturnStatus CancelResCal()
        {
            return ToStatus(m_MeasureWrapper.CancelCalibration(MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.RESOLUTION));
        }

        /// <summary>Auto calibration after the sweep</summary>
        public void AutoCalAfterSweepStart()
        {
            EnsureOpen();
            // The unit's status is discarded; a failure here is not reported to the caller.
            m_MeasureWrapper.ExecuteCalibration(MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.AUTO_ZERO);
        }

        /// <summary>Video amplifier offset adjustment</summary>
        public void ExecuteVideoAmpOffset()
        {
            EnsureOpen();
            m_MeasureWrapper.ExecuteCalibration(MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.VIDEO_AMP_OFFSET);
        }

        /// <summary>Read of the correction data of the last calibration</summary>
        public ReturnStatus ReadCalibrationDatas(ref int nTemperature, ref int nPressure, ref int nK2CalWLdata)
        {
            MeasDocInterfaceWrapperOSA.OSA_CALIB_RESULT result;
            if (m_MeasureWrapper.ReadCalibrationDatas(out result) != MeasDocInterfaceWrapperOSA.ERR_NONE)
            {
                return ReturnStatus.ABNORMAL;
            }
            nTemperature = result.nTemperature;
            nPressure = result.nPressure;
            nK2CalWLdata = result.nResCalibK2;
            // Success is reported as NORMAL; any unit error is reported as ABNORMAL, with the refs
            // left unchanged.
            return ReturnStatus.NORMAL;
        }

        private MeasDocInterfaceWrapperOSA.OSA_CAL_KIND ZeroCalKind()
        {
            // Only AutoCal selects AUTO_ZERO; every other PARAM_CAL_DEF value runs the manual zero
            // calibration.
            return (m_ParamSys.GetParamValue(ParamDef.PARAM_CAL_DEF) == (long)CalExecType.AutoCal)
                ? MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.AUTO_ZERO
                : MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.ZERO;
        }
        #endregion

        #region FRAM / protocol
        /// <summary>Read of FRAM data</summary>
        public int GetFRAMData(int nKind, uint unAddress, int nDataSize, int[] array)
        {
            return m_MeasureWrapper.GetFRAMData(nKind, unAddress, nDataSize, array);
        }

        /// <summary>Write of FRAM data</summary>
        public int SetFRAMData(int nKind, uint unAddress, int nDataSize, int[] array)
        {
            return m_MeasureWrapper.SetFRAMData(nKind, unAddress, nDataSize, array);
        }

        /// <summary>Read of protocol data received</summary>
        public int GetProtocolData(ref uint unDataCode, ref int nDataSize, int[] array)
        {
            return m_MeasureWrapper.GetProtocolData(ref unDataCode, ref nDataSize, array);
        }

        /// <summary>Send of protocol data</summary>
        public int SetProtocolData(uint unDataCode, int nDataSize, int[] array, int nAnswer)
        {
            return m_MeasureWrapper.SetProtocolData(unDataCode, nDataSize, array, nAnswer);
        }
        #endregion

        #region Notices from the measuring unit
        /// <summary>
        /// Takes what the measuring unit reports (on the unit's thread) into the document.
        /// </summary>
        private void OnMeasNotice(MeasDocInterfaceWrapperOSA.OSA_MEAS_NOTICE notice)
        {
            // Notices arriving between construction (where the handler is attached) and Initialize
            // are dropped.
            if (m_ParamSys == null)
            {
                return;
            }
            switch (notice.Kind)
            {
                case MeasDocInterfaceWrapperOSA.OSA_NOTICE_KIND.TRACE:
                    OnTrace(notice);
                    break;
                case MeasDocInterfaceWrapperOSA.OSA_NOTICE_KIND.SEARCH:
                    OnSearch(notice);
                    // the calculation is in: the search, analysis or application command waiting for it completes
                    m_OSADoc.SendCompleteStatus(CompleteStatList.CFMNT_CMP, ReturnStatus.RET_SUCCESS);
                    break;
                case MeasDocInterfaceWrapperOSA.OSA_NOTICE_KIND.ANALYSIS:
                    Send(DocMsgKind.USER_UPDATE, DocMsgType.OSA, (long)OSADocMsgDataMsg_ID.ANALY_DATA_UPDATE, notice.Result);
                    m_OSADoc.SendCompleteStatus(CompleteStatList.CFMNT_CMP, ReturnStatus.RET_SUCCESS);
                    break;
                case MeasDocInterfaceWrapperOSA.OSA_NOTICE_KIND.APPLICATION:
                    Send(DocMsgKind.MEASURE_CONTROL, DocMsgType.UPDATE_DATA, (long)OSADocMsgDataMsg_ID.SCANDATA_UPDATE_ID, notice.Result);
                    m_OSADoc.SendCompleteStatus(CompleteStatList.CFMNT_CMP, ReturnStatus.RET_SUCCESS);
                    break;
                case MeasDocInterfaceWrapperOSA.OSA_NOTICE_KIND.POWER_MONITOR:
                    // Power monitor values are forwarded only for the current, running sweep.
                    if (IsCurrentSweep(notice.SweepID))
                    {
                        Send(DocMsgKind.DATA_REQUEST, DocMsgType.OSA_DATA_REQ_UPDATA_MSG, (long)OSADocMsgDataMsg_ID.OSA_DOC_POWER_MONITOR_MEASUREMENT, notice.Result);
                    }
                    break;
                case MeasDocInterfaceWrapperOSA.OSA_NOTICE_KIND.CALIBRATION:
                    OnCalibration(notice);
                    break;
                case MeasDocInterfaceWrapperOSA.OSA_NOTICE_KIND.PROTOCOL:
                    Send(DocMsgKind.OSA_KIND_DOC_DATA_MSG, DocMsgType.OSA_DOC_MSG_DATA_RECEIVED, 0, notice.Size);
                    break;
                default:
                    break;
            }
        }

        private bool IsCurrentSweep(int sweepID)
        {
            lock (m_NoticeLock)
            {
                // Both must hold. A stopped sweep's notices are dropped even when the ID matches.
                return sweepID == m_SweepID && !m_SweepStopped;
            }
        }

        /// <summary>
        /// Trace of a sweep: stored in TraceCollection, then DATA_MeasureCmpt (TraceUpdateMsgInfo) to the
        /// sweep status control. A failed sweep (no spectrum) ends with an error trace and a failed
        /// sweep completion, a good sweep with a successful one.
        /// </summary>
        private void OnTrace(MeasDocInterfaceWrapperOSA.OSA_MEAS_NOTICE notice)
        {
            // SweepID -1: a trace the unit calculated (trace math) outside a sweep
            if (notice.SweepID != -1 && !IsCurrentSweep(notice.SweepID))
            {
                // A trace from an earlier or stopped sweep is dropped. Calculated traces (ID -1)
                // always pass.
                return;
            }
            if (notice.SweepID != -1)
            {
                // Only sweep traces update the sweep count; a calculated trace leaves it as it is.
                m_ParamSys.SetParamValue(ParamDef.OSA_MDL_SWEEPCOUNT_MEAS, (long)notice.AverageCounter);
            }
            // The unit has finished the sweeps asked for. Later notices with this ID are dropped,
            // and the phase goes back to STOP only if it is still a sweep phase, so auto measure
            // and calibration phases are left as they are.
            if (notice.SweepCountExpire)
            {
                lock (m_NoticeLock)
                {
                    m_SweepStopped = true;
                }
                if (IsSweepPhase())
                {
                    // the single sweep ended (or failed): the measurement phase returns to stop
                    m_ParamSys.SetParamValue(ParamDef.OSA_MDL_MEASUREMENT_PHASE, (long)MeasPhase.STOP);
                }
            }
            TraceCollection traces = TraceCollection.GetInstance();
            MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[] data = notice.TraceData;
            int traceNo = notice.TraceNo;
            // An out-of-range trace number is stored in TRACE_A rather than rejected.
            if (traceNo < 0 || traceNo >= (int)TraceIndex.TRACE_MAX)
            {
                traceNo = (int)TraceIndex.TRACE_A;
            }
            // Held across both writes so the trace data and normalize peaks change as one step for
            // code that locks the same collection.
            lock (traces)
            {
                traces.SetTraceData((TraceIniList)traceNo, notice.StartPoint, notice.StopPoint,
                    notice.Error, notice.Detail, ref data);
                if (notice.NormalizePeak != null)
                {
                    // the peak of each trace, the normalize display's reference
                    int[] peaks = notice.NormalizePeak;
                    traces.SetNormalizePeak(ref peaks);
                }
            }

            TraceUpdateMsgInfo info = new TraceUpdateMsgInfo();
            info.EventDetail = notice.Detail;
            info.AverageCounter = notice.AverageCounter;
            info.SweepCountExpire = notice.SweepCountExpire;
            info.SweepDataLastPoint = notice.StopPoint;
            info.SweepID = notice.SweepID;
            // Sent for every trace accepted above, before any completion status or auto measure
            // message.
            Send(DocMsgKind.DATA_OtherDocToDoc, (DocMsgType)OSADocMsgData_Type.DATA_MeasureCmpt, 0, info);

            // Branch order matters. An auto measure error only sends SCAN_ERROR and sets no error
            // code. Any other error sets the error and fails the sweep completion. A good auto
            // measure scan sends SCAN_END, then STOP. A good calculated trace (ID -1) sends no
            // sweep completion.
            if (notice.Error && m_ParamSys.GetParamValue(ParamDef.SYS_OPSTAT) == (long)OpsStat.AUTO_MEASURE)
            {
                // auto measure: a failed scan goes to its retry, then its error stop
                Send(DocMsgKind.MEASUREMENT_UPDATA, (DocMsgType)OSADocMsgData_Type.SWEEP, (long)OSADocMsgDataMsg_ID.SCAN_ERROR, null);
            }
            else if (notice.Error)
            {
                m_OSADoc.SetError(OSA_ErrorCode.GENERAL_FUNCTION);
                m_OSADoc.SendCompleteStatus(CompleteStatList.ST_SWEEP_COMP, ReturnStatus.RET_FAIL);
            }
            else if (m_ParamSys.GetParamValue(ParamDef.SYS_OPSTAT) == (long)OpsStat.AUTO_MEASURE)
            {
                // auto measure: peak list of the scan, then where the light is
                Send(DocMsgKind.MEASUREMENT_UPDATA, (DocMsgType)OSADocMsgData_Type.SWEEP, (long)OSADocMsgDataMsg_ID.SCAN_END, notice.PeakList);
                Send(DocMsgKind.MEASUREMENT_UPDATA, (DocMsgType)OSADocMsgData_Type.SWEEP, (long)OSADocMsgDataMsg_ID.STOP, notice.Result);
            }
            else if (notice.SweepID != -1)
            {
                m_OSADoc.SendCompleteStatus(CompleteStatList.ST_SWEEP_COMP, ReturnStatus.RET_SUCCESS);
            }
        }

        /// <summary>
        /// Peak or dip list (as the marker display mode asks) to the peak/dip search manager.
        /// </summary>
        private void OnSearch(MeasDocInterfaceWrapperOSA.OSA_MEAS_NOTICE notice)
        {
            long mode = m_ParamSys.GetParamValue(ParamDef.Param_Marker_DisplayMode);
            if (mode == DisplayMarker.Peak || mode == DisplayMarker.Dip)
            {
                // no list while neither a peak nor a dip search is on
                MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT result = (mode == DisplayMarker.Dip) ? notice.DipList : notice.PeakList;
                Send(DocMsgKind.OSA_KIND_DOC_DATA_MSG, DocMsgType.OSA_DOC_MSG_TRACE_ANALYSIS_UPDATE,
                    (long)OSADocMsgDataMsg_ID.OSA_DOC_MSG_PEAKDIP_UPDATE, result);
            }

            // the signal search (peak -> center / level) takes the peak list as its measure callback
            DocMsg callback = new DocMsg();
            callback.Obj = notice.PeakList;
            // When the signal search does not take the list (returns false), the filled callback
            // message goes to the document instead.
            if (!SignalSearchControl.Instance().OnMeasureCallback(0, 0, ref callback))
            {
                m_OSADoc.SaPlatform.SendToDocument(callback);
            }
        }

        /// <summary>
        /// Calibration end: optical unit status {object ID, status} and, after a good calibration,
        /// the correction data.
        /// </summary>
        private void OnCalibration(MeasDocInterfaceWrapperOSA.OSA_MEAS_NOTICE notice)
        {
            // The object ID is the numeric value of the calibration kind.
            int objectID = (int)notice.CalKind;
            int stat;
            switch (notice.CalKind)
            {
                case MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.WAVELENGTH:
                    stat = notice.CalOk ? CAL_DONE : (int)WaveCalStat.ERROR;
                    break;
                case MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.RESOLUTION:
                    stat = notice.CalOk ? CAL_DONE : (int)ResCalStat.ERROR;
                    break;
                case MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.AUTO_ALIGN:
                    stat = notice.CalOk ? CAL_DONE : (int)AutoAlignStat.ERROR;
                    break;
                case MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.AUTO_ZERO:
                case MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.ZERO:
                    stat = notice.CalOk ? (int)ZeroCalStat.NOT_EXEC : (int)ZeroCalStat.ERROR;
                    break;
                case MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.REFRESH:
                    stat = notice.CalOk ? (int)RefreshSweepCalStat.OK : (int)RefreshSweepCalStat.ERROR;
                    break;
                default:
                    // A calibration kind not listed above reports -1 on failure.
                    stat = notice.CalOk ? CAL_DONE : -1;
                    break;
            }
            // Correction data goes only after a good wavelength or resolution calibration, and
            // before the status message.
            if (notice.CalOk && (notice.CalKind == MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.WAVELENGTH
                || notice.CalKind == MeasDocInterfaceWrapperOSA.OSA_CAL_KIND.RESOLUTION))
            {
                ArrayList result = new ArrayList();
                result.Add(notice.CalResult);
                Send(DocMsgKind.SA_DOC_MSG_DATA_UPDATA, (DocMsgType)OSADocMsgData_Type.OSA_DOC_MSG_DATA_MEAS,
                    (long)OSADocMsgDataMsg_ID.OSA_DOC_MSG_DATA_MEAS_RESULT, result);
            }
            ArrayList status = new ArrayList();
            status.Add(objectID);
            status.Add(stat);
            Send(DocMsgKind.SA_DOC_MSG_DATA_UPDATA, (DocMsgType)OSADocMsgData_Type.OSA_DOC_MSG_DATA_OPTICAL, 0, status);
            // The event is set only after the status message is sent.
            if (notice.CalCancelled)
            {
                // an ABORT waits for the cancelled calibration to end
                m_OSADoc.AbortCalEvent.Set();
            }
        }

        private void Send(DocMsgKind kind, DocMsgType type, long id, object obj)
        {
            DocMsg msg = new DocMsg();
            msg.SaDocMsgKind = kind;
            msg.Type = type;
            msg.ID = id;
            msg.Obj = obj;
            msg.Sync = false;
            m_OSADoc.SaPlatform.SendToDocument(msg);
        }

        private static ReturnStatus ToStatus(int err)
        {
            // Every unit error code maps to ABNORMAL; the code itself is not passed on.
            return (err == MeasDocInterfaceWrapperOSA.ERR_NONE) ? ReturnStatus.NOERROR : ReturnStatus.ABNORMAL;
        }
        #endregion
    }
}
