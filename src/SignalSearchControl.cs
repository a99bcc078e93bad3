/*
 * Starts peak-level and peak-center searches and turns measurement notices into document messages.
 * ExecutePeakLevel or ExecutePeakCenter records the search mode and the current measure speed,
 * then forces HIGH_ACCURACY speed. OnMeasureCallback reads that mode to choose the message for
 * each finished measurement. OnPeakLevelComplete or OnPeakCenterComplete applies the result to the
 * reference level or the wavelength axis, and they and OnPeakError end in ExecuteFinalize, which
 * sets the speed again and puts the mode back to NORMAL_SEARCH. The mode, saved speed and restart
 * flag are shared instance state, so a search must be started before its completion handler runs.
 */
using System;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class SignalSearchControl
    {
        /// <summary>
        /// Upper cap for a peak level shown on a percent scale; a level of 250 is stored as 200.
        /// </summary>
        private const double PERCENT_MAX = 200.0;

        /// <summary>
        /// Values are compared only for equality in this class, in the switch of OnMeasureCallback
        /// and the checks of ExecutePeakImpl.
        /// </summary>
        [Flags]
        enum OSA_SIGNAL_SEARCH_MODE
        {
            NORMAL_SEARCH = 0,
            PEAK_LEVEL = 1,
            PEAK_CENTER = 2,
            ABANDONED = 3
        }

        /// <summary>
        /// Created lazily by Instance without any lock; the public constructor can still make
        /// separate objects.
        /// </summary>
        private static SignalSearchControl m_Instance;
        private OSADocument m_OSADoc;
        private DocParamLib m_ParamSys;
        /// <summary>
        /// The search in progress, read by OnMeasureCallback to decide which message a measurement
        /// produces.
        /// </summary>
        private OSA_SIGNAL_SEARCH_MODE m_SearchMode;
        /// <summary>
        /// Measure speed in force before the search switched to HIGH_ACCURACY, used by
        /// ExecuteFinalize to set it back.
        /// </summary>
        private Int64 m_PreSearchType;
        /// <summary>
        /// True when a peak-center start stopped a repeating sweep, so the completion or error
        /// handler starts measuring again.
        /// </summary>
        private bool m_bRestart;
        public static SignalSearchControl Instance()
        {
            if (m_Instance == null)
            {
                m_Instance = new SignalSearchControl();
            }
            return m_Instance;
        }
        public SignalSearchControl()
        {
            m_OSADoc = OSADocument.Instance();
            m_ParamSys = DocParamLib.GetInstance(m_OSADoc.SaParamArray);
        }
        private ReturnStatus EffectiveConditionCheck()
        {
            ReturnStatus nRtn = ReturnStatus.SA_OK;
            // A display value of 1 for ALL_TRACE fails the check, sets the document error and
            // stops the search before any state changes.
            if (m_ParamSys.GetValueTraceDisplay(TraceIndex.ALL_TRACE) == 1)
            {
                m_OSADoc.SetError(OSA_ErrorCode.OSA_ERR_NOT_SELECT_VISIBLE_TRACE);
                return ( ReturnStatus.SA_ERROR );
            }
            return nRtn;
        }
        private void ExecuteFinalize(OnOffSwitch On_Off_Sw)
        {
            if (On_Off_Sw == OnOffSwitch.SWITCH_OFF)
            {
                // Only HIGH_ACCURACY, HIGH_SPEED and AUTO are written back; any other saved value
                // leaves the current speed alone.
                switch (m_PreSearchType)
                {
                    case (Int64)(SWEEP_SPEED.HIGH_ACCURACY):
                        // Writes only when the speed differs, so an unchanged value triggers no
                        // parameter update.
                        if (m_ParamSys.GetParamValue(ParamDef.MEASURE_SPEED) != m_PreSearchType)
                        {
                            m_ParamSys.SetParamValue(ParamDef.MEASURE_SPEED, m_PreSearchType);
                        }
                        break;
                    case (Int64)(SWEEP_SPEED.HIGH_SPEED):
                        m_SearchMode = OSA_SIGNAL_SEARCH_MODE.ABANDONED;
                        m_ParamSys.SetParamValue(ParamDef.MEASURE_SPEED, m_PreSearchType);
                        break;
                    case (Int64)(SWEEP_SPEED.AUTO):
                        m_ParamSys.SetParamValue(ParamDef.MEASURE_SPEED, m_PreSearchType);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // The SWITCH_ON path, used after a peak-center result or an error, sets AUTO speed
                // instead of the saved one.
                m_ParamSys.SetParamValue(ParamDef.MEASURE_SPEED, (Int64)(SWEEP_SPEED.AUTO));
            }
            // Runs on both paths and after the switch, so the mode always ends as NORMAL_SEARCH,
            // including after the HIGH_SPEED case.
            m_SearchMode = OSA_SIGNAL_SEARCH_MODE.NORMAL_SEARCH;
        }

        public ReturnStatus ExecutePeakLevel()
        {
            return (ExecutePeakImpl(OSA_SIGNAL_SEARCH_MODE.PEAK_LEVEL));
        }

        public ReturnStatus ExecutePeakCenter()
        {
            // Peak center is refused in zero span with its own error; peak level has no such
            // check.
            if (m_ParamSys.IsZeroSpan())
            {
                m_OSADoc.SetError(OSA_ErrorCode.OSA_ERR_NOT_PEAK_CENTER_ZEROSPAN);
                return ( ReturnStatus.SA_ERROR );
            }
            return ( ExecutePeakImpl (OSA_SIGNAL_SEARCH_MODE.PEAK_CENTER));
        }
        
        private ReturnStatus ExecutePeakImpl(OSA_SIGNAL_SEARCH_MODE eSearchMode)
        {
            if (EffectiveConditionCheck() == ReturnStatus.SA_ERROR)
            {
                return ( ReturnStatus.SA_ERROR );
            }
            // While a peak-center search is running, any new request returns success and changes
            // nothing, so its saved speed and restart flag stay intact.
            if (m_SearchMode == OSA_SIGNAL_SEARCH_MODE.PEAK_CENTER)
            {
                return (ReturnStatus.SA_OK);
            }
            // Asks the view to clear the overlap calculation before the new search starts.
            EraseOverlap();
            if (eSearchMode == OSA_SIGNAL_SEARCH_MODE.PEAK_CENTER)
            {
                m_bRestart = false;
                Int64 n = m_ParamSys.GetParamValue(ParamDef.TRIG_MODE);
                // Only the three repeating trigger modes stop the sweep and set the restart flag;
                // single sweeps are left as they are.
                if (n == (Int64)(SWEEP_TRIGGER.SINGLE_TO_REAPEAT) || n == (Int64)( SWEEP_TRIGGER.ONCE_SWEEP_TO_REPEAT) || n == (Int64)(SWEEP_TRIGGER.REPEAT))
                {
                    m_OSADoc.SweepStatCtrl.StopMeasurement(false);
                    m_bRestart = true;
                }
            }
            m_SearchMode = eSearchMode;
            // Must come before the speed is forced below, or the HIGH_ACCURACY value would be
            // saved and restored in place of the user's speed.
            m_PreSearchType = m_ParamSys.GetParamValue(ParamDef.MEASURE_SPEED);
            m_OSADoc.MeasureCtrl.SetCalculateFlg(0L);
            m_ParamSys.SetParamValue(ParamDef.MEASURE_SPEED, (Int64)(SWEEP_SPEED.HIGH_ACCURACY));
            return ( ReturnStatus.SA_OK );
        }
        public bool OnMeasureCallback(int nStatus, int nDetail, ref DocMsg CDocMsg)
        {
            OSA_SIGNAL_SEARCH_MODE current;
            // A notice carrying the continue bit is handled as a normal search whatever mode is
            // set, so the next steps of a running search still draw traces.
            if ((nDetail & (int)MeasDocInterfaceWrapperOSA.OSA_MEAS_STATUS_DETAIL.MEAS_STAT_CONTINUE) != 0)
            {
                current = OSA_SIGNAL_SEARCH_MODE.NORMAL_SEARCH;
            }
            else
            {
                current = m_SearchMode;
            }
            switch (current)
            {
                case OSA_SIGNAL_SEARCH_MODE.NORMAL_SEARCH:
                    // A nonzero status in normal search drops the message, so the return value
                    // becomes true.
                    if (nStatus == 0)
                    {
                        MeasureCallbackOnNoramlSearch(ref CDocMsg);
                    }
                    else
                    {
                        CDocMsg = null;
                    }
                    break;
                case OSA_SIGNAL_SEARCH_MODE.PEAK_LEVEL:
                    MeasureCallbackOnPeakLevel(nStatus, ref CDocMsg);
                    break;
                case OSA_SIGNAL_SEARCH_MODE.PEAK_CENTER:
                    MeasureCallbackOnPeakCenter(nStatus, ref CDocMsg);
                    break;
                case OSA_SIGNAL_SEARCH_MODE.ABANDONED:
                    MeasureCallbackOnAbandoned(ref CDocMsg);
                    break;
                default:
                    break;
            }
            // True means there is no message to send; every branch but ABANDONED and failed normal
            // search fills the message passed in, which must not be null.
            return (CDocMsg == null);
        }
        public bool OnMeasurePPCallback(int nStatus, int nDetail, ref DocMsg CDocMsg)
        {
            if (nStatus == 0)
            {
                MeasureCallbackOnPP(ref CDocMsg);
            }
            else
            {
                CDocMsg = null;
            }
            return (CDocMsg == null);
        }

        private void MeasureCallbackOnNoramlSearch(ref DocMsg CDocMsg)
        {
            CDocMsg.SaDocMsgKind = DocMsgKind.DOC_DRAW_MSG;
            CDocMsg.Type = DocMsgType.DRAW_TRACE;
            CDocMsg.ID = (Int64)DocMsgIDSub.DRAW_MSG_NORMAL;
            CDocMsg.Sync = false;
        }
        private void MeasureCallbackOnPP(ref DocMsg CDocMsg)
        {
            CDocMsg.SaDocMsgKind = DocMsgKind.DOC_DRAW_MSG;
            CDocMsg.Type = DocMsgType.DRAW_TRACE;
            CDocMsg.ID = (Int64)DocMsgIDSub.DRAW_MSG_PP;
            CDocMsg.Sync = false;
        }
        /// <summary>
        /// Both outcomes send CAL_COMPLETE; only the ID tells success (status 0) from failure
        /// (CAL_PEAK_LEVEL_NG).
        /// </summary>
        private void MeasureCallbackOnPeakLevel(int nStatus, ref DocMsg CDocMsg)
        {
            if (nStatus == 0)
            {
                CDocMsg.SaDocMsgKind = DocMsgKind.DOC_CAL_MSG;
                CDocMsg.Type = DocMsgType.CAL_COMPLETE;
                CDocMsg.ID = (Int64)DocMsgIDSub.CAL_PEAK_LEVEL;
                CDocMsg.Sync = false;
            }
            else
            {
                CDocMsg.SaDocMsgKind = DocMsgKind.DOC_CAL_MSG;
                CDocMsg.Type = DocMsgType.CAL_COMPLETE;
                CDocMsg.ID = (Int64)DocMsgIDSub.CAL_PEAK_LEVEL_NG;
                CDocMsg.Sync = false;
            }
        }

        private void MeasureCallbackOnPeakCenter(int nStatus, ref DocMsg CDocMsg)
        {
            if (nStatus == 0)
            {
                CDocMsg.SaDocMsgKind = DocMsgKind.DOC_CAL_MSG;
                CDocMsg.Type = DocMsgType.CAL_COMPLETE;
                CDocMsg.ID = (Int64)DocMsgIDSub.CAL_PEAK_CENTER;
                CDocMsg.Sync = false;
            }
            else
            {
                CDocMsg.SaDocMsgKind = DocMsgKind.DOC_CAL_MSG;
                CDocMsg.Type = DocMsgType.CAL_COMPLETE;
                CDocMsg.ID = (Int64)DocMsgIDSub.CAL_PEAK_CENTER_NG;
                CDocMsg.Sync = false;
            }
        }
        /// <summary>
        /// Drops the message and resets the mode, so the next notice is handled as a normal search.
        /// </summary>
        private void MeasureCallbackOnAbandoned(ref DocMsg CDocMsg)
        {//action Stop
            CDocMsg = null;
            m_SearchMode = OSA_SIGNAL_SEARCH_MODE.NORMAL_SEARCH;
        }
        
        public void OnPeakLevelComplete(MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT stSearchResult)
        {
            int nIndex  = stSearchResult.nLevelIndex[0] ;
            double dLevel ;
            // A zero-span trace read while the settings are no longer zero span uses the middle
            // sampling point: 1001 points gives index 1001 >> 1 = 500.
            if (TraceCollection.GetInstance().GetTraceData(TraceIndex.ALL_TRACE).IsZeroSpan)
            {
                if (!m_ParamSys.IsZeroSpan())
                {
                    nIndex = (int)(m_ParamSys.GetSamplingPointsValue(TraceIndex.ALL_TRACE) >> 1);
                    dLevel = TraceCollection.GetInstance().GetPeakLevel(nIndex);
                }
                else
                {
                dLevel = TraceCollection.GetInstance().GetPeakLevel(nIndex);
                }
            }
            else
            {
                dLevel = TraceCollection.GetInstance().GetPeakLevel(nIndex);
            }
            if (m_ParamSys.IsNormalize())
            {
                // Normalization is applied before the percent cap, so the cap acts on the
                // normalized value.
                dLevel = TraceCollection.GetInstance().GetGraphNormalizeValue(dLevel);
            }
            if (!m_ParamSys.IsLogScale())
            {
                var eVertValue = m_ParamSys.GetLevelScaleKind(TraceIndex.ALL_TRACE);
                if ((eVertValue == LevelScaleKind.SCALE_PER || eVertValue == LevelScaleKind.SCALE_PER_TRANS) &&
                    dLevel > PERCENT_MAX)
                {
                    dLevel = PERCENT_MAX;
                }
            }
            // The level goes into whichever reference-level parameter GetRefLinLevelParam returns.
            m_ParamSys.SetParamDouble(m_ParamSys.GetRefLinLevelParam(), dLevel);
            m_OSADoc.SendMsgToView(ViewMsgType.COMMAND_EXECUTE, (Int64)ViewMsgIDSub.UPDATE_RLEVEL_INFO, null);
            // SWITCH_OFF restores the measure speed saved when the search started.
            ExecuteFinalize(OnOffSwitch.SWITCH_OFF);
        }

        public void OnPeakCenterComplete(MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT stSearchResult)
        {
            double dPeakCenter;
            TraceCollection m_TraceCollection = TraceCollection.GetInstance();
            {
                int nIndex = stSearchResult.nLevelIndex[0];
                if (m_TraceCollection.GetTraceData(TraceIndex.ALL_TRACE).IsZeroSpan)
                {
                    // In zero span the trace's own center wavelength is used and the search index
                    // is ignored.
                    dPeakCenter = m_TraceCollection.GetTraceData(TraceIndex.ALL_TRACE).ZeroSpanCenterWave;
                }
                else
                {
                    dPeakCenter = m_TraceCollection.GetPeakWl(nIndex);
                }
                bool isCondAir = m_ParamSys.IsAir(TraceIndex.COND_TRACE);
                bool isTraceAir = m_ParamSys.IsAir(TraceIndex.ALL_TRACE);
                // When the condition and the trace differ in air or vacuum wavelength, the trace's
                // correction is added so the value matches the condition.
                if (isCondAir != isTraceAir) {//convert
                    dPeakCenter = dPeakCenter + m_ParamSys.GetAirVacCorrNum(TraceIndex.ALL_TRACE);
                }
                Int64 lMin = 0;
                Int64 lMax = 0;
                double dMin = 0;
                m_ParamSys.GetRange(ParamDef.WL_AXIS, ref lMin, ref lMax);
                // lMin / 100 is integer division before conversion to double, so a limit of 155055
                // becomes 1550.0.
                dMin = lMin / 100;
                double dMax = lMax / 100;
                var isIn = false;
                if (dMin <= dPeakCenter && dPeakCenter <= dMax)
                {
                    isIn = true;
                }
                // A center outside the axis range is dropped without error; the view is still
                // updated and the search still finishes.
                if (isIn)
                {
                    var nSetupID = m_OSADoc.SetUpID;
                    // SetUpID is switched to WL_AXIS only around the write and then put back, so
                    // later settings see the old ID.
                    m_OSADoc.SetUpID = (long)ParamDef.WL_AXIS;
                    this.m_ParamSys.SetParamDouble(ParamDef.WL_AXIS, dPeakCenter);
                    m_OSADoc.SetUpID = nSetupID;
                }
                m_OSADoc.SendMsgToView(ViewMsgType.COMMAND_EXECUTE, (Int64)ViewMsgIDSub.UPDATE_RLEVEL_INFO, null);
                // Only a repeating sweep stopped in ExecutePeakImpl is restarted; condition
                // parameters are copied to the trace first so the new sweep uses the new center.
                if (m_bRestart)
                {
                    m_ParamSys.CopyCondParamToTrace();
                    if (m_ParamSys.IsClearConditionChanged())
                    {
                        m_OSADoc.ClearTraceDatas(m_ParamSys.GetTraceClearFlagVariantCondition(), true);
                    }
                    m_OSADoc.SweepStatCtrl.DoMeasurement();
                }
            }
            // SWITCH_ON leaves the speed at AUTO instead of the value saved at the start.
            ExecuteFinalize(OnOffSwitch.SWITCH_ON);
        }
        public void OnPeakError()
        {
            ExecuteFinalize(OnOffSwitch.SWITCH_ON);
            // Restarts only if this search stopped a repeating sweep and nothing is sweeping now,
            // so a running sweep is not started twice.
            if (m_bRestart && !m_ParamSys.IsSweeping())
            {
                m_OSADoc.SweepStatCtrl.DoMeasurement();
            }
        }
        private void EraseOverlap()
        {
            ViewMsg uMsg = new ViewMsg();
            uMsg.SaViewMsgType = ViewMsgType.COMMAND_EXECUTE;
            uMsg.ID = (long)ViewMsgIDSub.REQ_OVERLAP_CALC;
            // The request ID asks for overlap calculation and the object carries the clear
            // command.
            uMsg.Obj = (Int64)ViewMsgIDSub.CLR_OVERLAP_CALC;
            m_OSADoc.SaPlatform.SendToView(uMsg);
        }
    }
}
