/*
 * Extends ParamLib with a shared parameter store that copies measurement-condition values into
 * per-trace parameter tables, works out which traces must be cleared when conditions or analysis
 * reference traces change, and wraps typed setters that convert between scaled long values and
 * doubles. A trace's entry in a per-trace table sits at the table's base ID plus the trace index.
 * The copy routines write through SetParamValue and then notify OSADocument's TracePrmMgr, and
 * some paths also queue the values in MeasureCtrl. Calculated traces take their values from their
 * first source trace, so copies write normal traces before calculated ones. A snapshot of the
 * condition trace taken by SetLastClearParamter is later compared by IsClearConditionChanged, and
 * four wavelength parameters carry one-shot inhibit flags set by SetCalcInhibitStat and consumed
 * by GetCalcInhibitStat.
 */
using System;
using System.Linq;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    /// <summary>
    /// Keeps one shared instance in m_Instance, but the constructor is public, so only callers that
    /// go through GetInstance share that instance.
    /// </summary>
    public class DocParamLib : ParamLib
    {
        /// <summary>
        /// Event mask passed to MeasureCtrl.SetParamsToBuffer by the condition-copy methods; it
        /// sets the condition and measure flags together in one call.
        /// </summary>
        private const OSA_DOC_SET_PARAMS_EVENT COND_PARAMS_EVENT =
                OSA_DOC_SET_PARAMS_EVENT.EVENT_SET_PARAMS_CONDITION | OSA_DOC_SET_PARAMS_EVENT.EVENT_SET_PARAMS_MEASURE;

        /// <summary>
        /// Set by the first GetInstance(paramarray) call. Later calls return it and ignore their
        /// argument, and GetInstance() returns null until that first call.
        /// </summary>
        private static DocParamLib m_Instance;
        /// <summary>
        /// Trace store, fetched and cached on first use by GetTraceWl or GetTraceLevel.
        /// </summary>
        private TraceCollection m_Trace;

        /// <summary>
        /// Parameter IDs whose inhibit flags are tracked. Position i here matches position i in
        /// m_CalcInhibitStat, so both must keep the same order and length.
        /// </summary>
        private System.Collections.ArrayList m_CalcInhibitID;
        private bool[] m_CalcInhibitStat;

        /// <summary>
        /// Condition-trace values captured by SetLastClearParamter. They stay 0 until that call, so
        /// a comparison made before any snapshot reports a change unless every current value is
        /// also 0.
        /// </summary>
        private long m_LastCenter;
        private long m_LastSpan;
        private long m_LastStart;
        private long m_LastStop;
        private long m_LastAir_Vac;
        private long m_LastRes;

        /// <summary>
        /// Creates the shared instance lazily; the array argument only matters on the first call.
        /// </summary>
        public static DocParamLib GetInstance(ParamBase[] paramarray)
        {
            if (m_Instance == null)
            {
                m_Instance = new DocParamLib(paramarray);
            }
            return m_Instance;
        }

        public static DocParamLib GetInstance()
        {
            return m_Instance;
        }

        /// <summary>
        /// Registers the four wavelength IDs in a fixed order and sizes the flag array to match,
        /// with every flag starting false.
        /// </summary>
        public DocParamLib(ParamBase[] ary)
            : base(ary)
        {
            m_CalcInhibitID = new System.Collections.ArrayList();
            m_CalcInhibitID.Add(ParamDef.PARAM_CENTER_WL);
            m_CalcInhibitID.Add(ParamDef.PARAM_SPAN_WL);
            m_CalcInhibitID.Add(ParamDef.PARAM_START_WL);
            m_CalcInhibitID.Add(ParamDef.PARAM_STOP_WL);
            m_CalcInhibitStat = new bool[m_CalcInhibitID.Count];
        }

        /// <summary>
        /// Reads the value at CondTraceID once. With bFlag false it writes that value only to
        /// StartTraceID. With bFlag true, StartTraceID is a table base and each trace index i from
        /// TRACE_A to TRACE_REF has its own entry at StartTraceID + i. Traces that are neither
        /// normal nor COMP1_CALC are left unchanged.
        /// </summary>
        private void CopyParam(long CondTraceID, long StartTraceID, bool bFlag)
        {
            long conditionParamValue = GetParamValue(CondTraceID);

            if (bFlag)
            {
                // First pass: normal traces receive the condition value directly. Example: with
                // the table base at B and trace index 2 of normal type, the value goes to B + 2.
                for (long i = (int)TraceIndex.TRACE_A; i <= (int)TraceIndex.TRACE_REF; i++)
                {
                    if (GetValueTraceType((TraceIndex)i) == (long)OSA_TRACE_TYPE.OSA_TRACE_NORMAL)
                    {
                        SetParamValue(i + StartTraceID, conditionParamValue);
                    }
                }
                // This pass must follow the first one. Each calculated trace copies the entry of
                // its first source trace, so that source has to hold the new value already. A
                // source that is itself calculated contributes whatever it holds at this point in
                // the pass.
                for (long i = (int)TraceIndex.TRACE_A; i <= (int)TraceIndex.TRACE_REF; i++)
                {
                    if (GetValueTraceType((TraceIndex)i) == (long)OSA_TRACE_TYPE.OSA_TRACE_COMP1_CALC)
                    {
                        long id = GetValueCaluclateTrace1((TraceIndex)i);
                        long param = GetParamValue(StartTraceID + id);
                        SetParamValue(StartTraceID + i, param);
                    }
                }
            }
            else
            {
                SetParamValue(StartTraceID, conditionParamValue);
            }
        }

        /// <summary>
        /// Runs the same steps as CopyParam and is the routine called for the start, stop, center
        /// and span tables.
        /// </summary>
        private void CopyWLParam(long CondTraceID, long StartTraceID, bool bFlag)
        {
            long conditionParamValue = GetParamValue(CondTraceID);

            if (bFlag)
            {
                for (long i = (int)TraceIndex.TRACE_A; i <= (int)TraceIndex.TRACE_REF; i++)
                {
                    if (GetValueTraceType((TraceIndex)i) == (long)OSA_TRACE_TYPE.OSA_TRACE_NORMAL)
                    {
                        SetParamValue(i + StartTraceID, conditionParamValue);
                    }
                }
                for (long i = (int)TraceIndex.TRACE_A; i <= (int)TraceIndex.TRACE_REF; i++)
                {
                    if (GetValueTraceType((TraceIndex)i) == (long)OSA_TRACE_TYPE.OSA_TRACE_COMP1_CALC)
                    {
                        long id = GetValueCaluclateTrace1((TraceIndex)i);
                        long param = GetParamValue(StartTraceID + id);
                        SetParamValue(StartTraceID + i, param);
                    }
                }

            }
            else
            {
                SetParamValue(StartTraceID, conditionParamValue);
            }
        }

        /// <summary>
        /// Copies each condition parameter into its per-trace table. Table An is paired with one
        /// condition ID, and the base passed down is the table base plus traceno. With bFlag true,
        /// the copy routines add the trace index on top, so a nonzero traceno shifts every write by
        /// that amount; CopyCondParamToTrace passes 0.
        /// </summary>
        public void CopyCondAllParamToTrace(long traceno, bool bFlag)
        {
            long StartTraceID = (long)ParamDef.PARAM_TRACE_A1 + traceno;
            CopyWLParam((long)ParamDef.PARAM_START_WL, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A2 + traceno;
            CopyWLParam((long)ParamDef.PARAM_STOP_WL, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A3 + traceno;
            CopyWLParam((long)ParamDef.PARAM_CENTER_WL, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A4 + traceno;
            CopyWLParam((long)ParamDef.PARAM_SPAN_WL, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A5 + traceno;
            CopyParam((long)ParamDef.PARAM_RESOLUTION, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A6 + traceno;
            CopyParam((long)ParamDef.PARAM_VBW, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A7 + traceno;
            CopyParam((long)ParamDef.PARAM_SAMPLING_POINTS, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A8 + traceno;
            CopyParam((long)ParamDef.PARAM_POINT_AVERAGE, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A9 + traceno;
            CopyParam((long)ParamDef.PARAM_POINT_AVERAGE_ONOFF, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A10 + traceno;
            CopyParam((long)ParamDef.PARAM_SWEEP_AVERAGE, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A11 + traceno;
            CopyParam((long)ParamDef.PARAM_SMOOTH, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A12 + traceno;
            CopyParam((long)ParamDef.PARAM_WAVELENGTH_DISPMODE, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A13 + traceno;
            CopyParam((long)ParamDef.PARAM_LEVEL_DISPMODE, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A14 + traceno;
            CopyParam((long)ParamDef.PARAM_DYNAMIC_RANGE, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A15 + traceno;
            CopyParam((long)ParamDef.PARAM_OPTICAL_ATTENUATER, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A16 + traceno;
            CopyParam((long)ParamDef.PARAM_AUTO_REF_OFFSET, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A17 + traceno;
            CopyParam((long)ParamDef.PARAM_REF_OFFSET, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A18 + traceno;
            CopyParam((long)ParamDef.PARAM_VALUE_IN_AIR_VACUUM, StartTraceID, bFlag);

            StartTraceID = (long)ParamDef.PARAM_TRACE_A19 + traceno;
            CopyParam((long)ParamDef.PARAM_EXTTRIG_DELAYMODE, StartTraceID, bFlag);

            // The actual-resolution pair comes from ActualResP rather than ParamDef: ID is the
            // source and ID_TRC is the table base.
            CopyParam(ActualResP.ID, ActualResP.ID_TRC + traceno, bFlag);

            // The trace-parameter manager is notified once, after all twenty tables have been
            // written.
            OSADocument.Instance().TracePrmMgr.OnChangeConditionParam(0, null);
        }

        /// <summary>
        /// Copies the 19 per-trace tables from trace srcIndex to trace destIndex with bFlag false,
        /// so each table gets exactly one write at base + destIndex. The ActualResP table is not in
        /// this list. Example: srcIndex 1 and destIndex 4 copy PARAM_TRACE_A5 + 1 into
        /// PARAM_TRACE_A5 + 4.
        /// </summary>
        public void CopySrcAllParamToDest(long srcIndex, long destIndex)
        {
            ParamDef[] condWParams = { ParamDef.PARAM_TRACE_A1, ParamDef.PARAM_TRACE_A2, ParamDef.PARAM_TRACE_A3, ParamDef.PARAM_TRACE_A4 };
            ParamDef[] condParams = { ParamDef.PARAM_TRACE_A5, ParamDef.PARAM_TRACE_A6, ParamDef.PARAM_TRACE_A7, ParamDef.PARAM_TRACE_A8,
                ParamDef.PARAM_TRACE_A9, ParamDef.PARAM_TRACE_A10, ParamDef.PARAM_TRACE_A11, ParamDef.PARAM_TRACE_A12,
                ParamDef.PARAM_TRACE_A13, ParamDef.PARAM_TRACE_A14, ParamDef.PARAM_TRACE_A15, ParamDef.PARAM_TRACE_A16,
                ParamDef.PARAM_TRACE_A17, ParamDef.PARAM_TRACE_A18, ParamDef.PARAM_TRACE_A19
            };

            for (int i = 0; i < condWParams.Length; i++)
            {
                CopyWLParam((long)condWParams[i] + srcIndex, (long)condWParams[i] + destIndex, false);
            }
            for (int i = 0; i < condParams.Length; i++)
            {
                CopyParam((long)condParams[i] + srcIndex, (long)condParams[i] + destIndex, false);
            }
            OSADocument.Instance().TracePrmMgr.OnChangeConditionParam(0, null);
        }

        /// <summary>
        /// Copies all condition values to every eligible trace and queues them in the measurement
        /// buffer; it does not call SetParamsToMeasure.
        /// </summary>
        public void CopyCondParamToTrace()
        {
            CopyCondAllParamToTrace(0, true);
            OSADocument.Instance().MeasureCtrl.SetParamsToBuffer(COND_PARAMS_EVENT, 0);
        }

        /// <summary>
        /// Copies one condition value without pushing it to the measurement side.
        /// </summary>
        public void CopyCondOneParamToTrace(ParamDef CondTraceID, ParamDef StartTraceID)
        {
            CopyCondOneParamToTrace(CondTraceID, StartTraceID, false);
        }

        /// <summary>
        /// Does nothing unless IsSweeping() is true. With SetMeasure, the status returned by
        /// SetParamsToBuffer is passed straight to SetParamsToMeasure, so those two calls must stay
        /// in that order.
        /// </summary>
        public void CopyCondOneParamToTrace(ParamDef CondTraceID, ParamDef StartTraceID, bool SetMeasure)
        {
            if (IsSweeping())
            {
                CopyParam((long)CondTraceID, (long)StartTraceID, true);

                if (SetMeasure)
                {
                    AppMainPlatform.ReturnStatus status;
                    status = OSADocument.Instance().MeasureCtrl.SetParamsToBuffer(COND_PARAMS_EVENT, 0);
                    OSADocument.Instance().MeasureCtrl.SetParamsToMeasure(status);
                }
                OSADocument.Instance().TracePrmMgr.OnChangeConditionParam(0, null);
            }
        }

        /// <summary>
        /// Wavelength counterpart of CopyCondOneParamToTrace. It is also gated by IsSweeping(), but
        /// it always pushes to the buffer and the measurement before notifying.
        /// </summary>
        public void CopyCondOneWlParamToTrace(ParamDef CondTraceID, ParamDef StartTraceID)
        {
            if (IsSweeping())
            {
                CopyWLParam((long)CondTraceID, (long)StartTraceID, true);

                AppMainPlatform.ReturnStatus status;
                status = OSADocument.Instance().MeasureCtrl.SetParamsToBuffer(COND_PARAMS_EVENT, 0);
                OSADocument.Instance().MeasureCtrl.SetParamsToMeasure(status);
                OSADocument.Instance().TracePrmMgr.OnChangeConditionParam(0, null);
            }
        }

        /// <summary>
        /// Decides whether a parameter change affects a calculated trace and, if so, copies every
        /// per-trace table from that trace's first source onto it. Four kinds of ID are recognised.
        /// Any other ID returns false and leaves eventValue untouched, and the return value tells
        /// whether a copy happened.
        /// </summary>
        public bool CopyParamForCalcTrace(ref OSA_DOC_SET_PARAMS_EVENT eventValue, long id, object newValue)
        {
            long srcIndex = 0;  // コピー元のトレース
            long destIndex = 0; // コピー先のトレース
            bool did = false;   // コピーしたかどうか

            if (id == (long)ParamDef.PARAM_TRACE_SELECT)
            {
                // トレース選択の場合、カーソルトレースが演算トレースを表すのか判定する。
                if (GetValueTraceType(TraceIndex.TRACE_NOT_SPECIFY) == (long)OSA_TRACE_TYPE.OSA_TRACE_COMP1_CALC)
                {
                    // The destination is the stored trace selection; newValue plays no part in
                    // this branch.
                    destIndex = GetParamValue(id);
                    srcIndex = GetValueCaluclateTrace1((TraceIndex)destIndex);
                    did = true;
                }
            }
            else if (id >= (long)ParamDef.PARAM_TRACE1_VIEW_SELECT && id <= (long)ParamDef.PARAM_TRACE10_VIEW_SELECT)
            {
                // トレース表示選択で「表示する」にした場合、演算トレースか判定する。
                if ((long)newValue == (long)OSA_TRACE_STATUS.OSA_DISPLAY
                    && GetValueTraceType((TraceIndex)(id - (long)ParamDef.PARAM_TRACE1_VIEW_SELECT)) == (long)OSA_TRACE_TYPE.OSA_TRACE_COMP1_CALC)
                {
                    // newValue must be a boxed long, or the unbox in the condition above throws.
                    // The trace index is the offset from the first view-select ID, so
                    // PARAM_TRACE1_VIEW_SELECT + 3 gives trace 3.
                    destIndex = id - (long)ParamDef.PARAM_TRACE1_VIEW_SELECT;
                    srcIndex = GetValueCaluclateTrace1((TraceIndex)destIndex);
                    did = true;
                }
            }
            else if (id >= (long)ParamDef.PARAM_TRACE_WRITE_A_SELECT && id <= (long)ParamDef.PARAM_TRACE_WRITE_J_SELECT)
            {
                // トレースライトが発生した場合、演算トレースか判定する。
                destIndex = id - (long)ParamDef.PARAM_TRACE_WRITE_A_SELECT;
                // Write-select IDs, and normalize IDs below, map to trace indexes the same way, by
                // their offset from the A ID. Unlike the view-select case, the new value is not
                // checked.
                if (GetValueTraceType((TraceIndex)destIndex) == (long)OSA_TRACE_TYPE.OSA_TRACE_COMP1_CALC)
                {
                    srcIndex = GetValueCaluclateTrace1((TraceIndex)destIndex);
                    did = true;
                }
            }
            else if (id >= (long)ParamDef.PARAM_TRACE_NORMALIZE_A && id <= (long)ParamDef.PARAM_TRACE_NORMALIZE_J)
            {
                // トレースノーマライズが発生した場合、演算トレースか判定する。
                destIndex = id - (long)ParamDef.PARAM_TRACE_NORMALIZE_A;
                if (GetValueTraceType((TraceIndex)destIndex) == (long)OSA_TRACE_TYPE.OSA_TRACE_COMP1_CALC)
                {
                    srcIndex = GetValueCaluclateTrace1((TraceIndex)destIndex);
                    did = true;
                }
            }

            // A copy also sets the condition flag in the caller's event mask; any bits already set
            // there are kept.
            if (did)
            {
                CopySrcAllParamToDest(srcIndex, destIndex);
                // 途中でEVENT_SET_PARAMS_CONDITIONを立てたかどうか記録しておいて、
                // 通知時にトレースに編集が見つからない場合には、
                // トレース演算形成グループの優先度を落とす。
                eventValue |= OSA_DOC_SET_PARAMS_EVENT.EVENT_SET_PARAMS_CONDITION;
            }
            return did;
        }

        /// <summary>
        /// Tells whether a trace should be cleared: a normal trace always, a calculated trace when
        /// either of its two sources is normal, and any other type never.
        /// </summary>
        public bool GetTraceClearFlag(TraceIndex traceIndex)
        {
            long traceType;
            long srcTraceType;
            traceType = GetValueTraceType(traceIndex);

            // If normal trace
            if (traceType == (long)OSA_TRACE_TYPE.OSA_TRACE_NORMAL)
            {
                return true;
            }
            else if (traceType == (long)OSA_TRACE_TYPE.OSA_TRACE_COMP1_CALC)
            {
                // GetValueCaluclateTrace1 and GetValueCaluclateTrace2 give the two source trace
                // indexes; the first normal source found is enough to return true.
                srcTraceType = GetValueTraceType((TraceIndex)GetValueCaluclateTrace1(traceIndex));
                if (srcTraceType == (long)OSA_TRACE_TYPE.OSA_TRACE_NORMAL)
                {
                    return true;
                }
                srcTraceType = GetValueTraceType((TraceIndex)GetValueCaluclateTrace2(traceIndex));
                if (srcTraceType == (long)OSA_TRACE_TYPE.OSA_TRACE_NORMAL)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds one flag per trace index from 0 to OSA_TRACE_MAX_NUM - 1 using the single-trace
        /// rule.
        /// </summary>
        public bool[] GetTraceClearFlag()
        {
            bool[] clearFlags = new bool[(int)TraceIndex.OSA_TRACE_MAX_NUM];

            for (int i = 0; i < (int)TraceIndex.OSA_TRACE_MAX_NUM; i++)
            {
                clearFlags[i] = GetTraceClearFlag((TraceIndex)i);
            }
            return clearFlags;
        }

        /// <summary>
        /// Snapshots the condition trace's center, span, start, stop, air/vacuum and resolution
        /// values; IsClearConditionChanged compares against the latest snapshot.
        /// </summary>
        public void SetLastClearParamter()
        {
            m_LastCenter = GetValueCenterWavelength(TraceIndex.TRACE_CONDITION);
            m_LastSpan = GetValueSpanWavelength(TraceIndex.TRACE_CONDITION);
            m_LastStart = GetValueStartWavelength(TraceIndex.TRACE_CONDITION);
            m_LastStop = GetValueStopWavelength(TraceIndex.TRACE_CONDITION);
            m_LastAir_Vac = GetValueValueinAirVacuum(TraceIndex.TRACE_CONDITION);
            m_LastRes = GetValueResolution(TraceIndex.TRACE_CONDITION);
        }

        /// <summary>
        /// Returns true at the first of the six snapshot values that differs from the current
        /// condition trace, and false only when all six match. Attenuation, VBW and the other
        /// settings checked by GetTraceClearFlagVariantCondition(TraceIndex) are not part of this
        /// comparison.
        /// </summary>
        public bool IsClearConditionChanged()
        {
            bool bRet = true;

            if (m_LastCenter != GetValueCenterWavelength(TraceIndex.TRACE_CONDITION))
            {
                return bRet;
            }
            if (m_LastSpan != GetValueSpanWavelength(TraceIndex.TRACE_CONDITION))
            {
                return bRet;
            }
            if (m_LastStart != GetValueStartWavelength(TraceIndex.TRACE_CONDITION))
            {
                return bRet;
            }
            if (m_LastStop != GetValueStopWavelength(TraceIndex.TRACE_CONDITION))
            {
                return bRet;
            }
            if (m_LastAir_Vac != GetValueValueinAirVacuum(TraceIndex.TRACE_CONDITION))
            {
                return bRet;
            }
            if (m_LastRes != GetValueResolution(TraceIndex.TRACE_CONDITION))
            {
                return bRet;
            }
            bRet = false;
            return bRet;
        }

        /// <summary>
        /// Produces the same flags as GetTraceClearFlag(); it compares no condition values.
        /// </summary>
        public bool[] GetTraceClearFlagVariantCondition()
        {
            bool[] clearFlags = new bool[(int)TraceIndex.OSA_TRACE_MAX_NUM];
            for (int i = 0; i < (int)TraceIndex.OSA_TRACE_MAX_NUM; i++)
            {
                clearFlags[i] = GetTraceClearFlag((TraceIndex)i);
            }
            return clearFlags;
        }

        /// <summary>
        /// Flags every trace for clearing.
        /// </summary>
        public bool[] GetTraceClearFlagAll()
        {
            bool[] clearFlags = new bool[(int)TraceIndex.OSA_TRACE_MAX_NUM];
            for (int i = 0; i < (int)TraceIndex.OSA_TRACE_MAX_NUM; i++)
            {
                clearFlags[i] = true;
            }
            return clearFlags;
        }

        /// <summary>
        /// Flags only the reference traces named for the applied analysis mode and leaves the rest
        /// false. In NF mode the two reference traces are checked, and the loss-reference trace is
        /// added for the three listed input sources; other NF input sources flag nothing. PDL mode
        /// checks the peak and dip traces, and any other mode returns all false.
        /// </summary>
        public bool[] GetTraceClearFlagVariantWaveParams()
        {
            bool[] clearFlags = new bool[(int)TraceIndex.OSA_TRACE_MAX_NUM];

            long appliedMode = GetParamValue(ParamDef.PARAM_APPLIED_ANALYSIS_MODE);
            if (appliedMode == (long)OSA_ANALYSIS_PARAMS.OSA_NF_MODE)
            {
                long dataInput = GetParamValue(ParamDef.PARAM_DATA_INPUT);
                long lossRef = GetParamValue(ParamDef.PARAM_LOSS_OF_REFNOISE);
                long refOSA = GetParamValue(ParamDef.PARAM_REF_ACTIVE_TRACE);
                long secondRef = GetParamValue(ParamDef.PARAM_SECOND_REF_ACTIVE_TRACE);
                if (dataInput == (long)OSA_NF_DATAINPUT_PORT1.OSA_NF_CALIBRATED_SPECTRUM_DATA
                    || dataInput == (long)OSA_NF_DATAINPUT_PORT1.OSA_NF_ELECTRIC_POWERMETER)
                {
                    SetClearFlagVariantWaveParams(ref clearFlags, refOSA);
                    SetClearFlagVariantWaveParams(ref clearFlags, secondRef);
                }
                else if (dataInput == (long)OSA_NF_DATAINPUT_PORT1.OSA_NF_INPUT_POWER_WHILE_TAKINGIN
                    || dataInput == (long)OSA_NF_DATAINPUT_PORT1.OSA_NF_OPTICAL_POWERMETER
                    || dataInput == (long)OSA_NF_DATAINPUT_PORT1.OSA_NF_REF_SPECTRUM_DATA)
                {
                    SetClearFlagVariantWaveParams(ref clearFlags, refOSA);
                    SetClearFlagVariantWaveParams(ref clearFlags, secondRef);
                    SetClearFlagVariantWaveParams(ref clearFlags, lossRef);
                }
            }
            else if (appliedMode == (long)OSA_ANALYSIS_PARAMS.OSA_PDL_MODE)
            {
                long polDegPeak = GetParamValue(ParamDef.PARAM_POLARIZE_DEGREE_ACTIVE_TRACE);
                long polDegDip = GetParamValue(ParamDef.PARAM_POLARIZE_DEGREE_DIP_TRACE);
                SetClearFlagVariantWaveParams(ref clearFlags, polDegPeak);
                SetClearFlagVariantWaveParams(ref clearFlags, polDegDip);
            }

            return clearFlags;
        }

        /// <summary>
        /// Sets flags[index] only when that trace is fixed and its wave parameters differ from the
        /// condition trace. It never clears a flag, so repeated calls accumulate. index is used as
        /// an array position and must lie from 0 to OSA_TRACE_MAX_NUM - 1.
        /// </summary>
        private void SetClearFlagVariantWaveParams(ref bool[] flags, long index)
        {
            if (IsFix((TraceIndex)index) && IsVariantWaveParameter(TraceIndex.TRACE_CONDITION, (TraceIndex)index))
            {
                flags[index] = true;
            }
        }

        /// <summary>
        /// Uses the same selection as GetTraceClearFlagVariantWaveParams, but compares each
        /// candidate with the active trace instead of the condition trace, and the candidate need
        /// not be fixed.
        /// </summary>
        public bool[] GetTraceClearFlagVariantWaveParamsOptIn()
        {
            bool[] clearFlags = new bool[(int)TraceIndex.OSA_TRACE_MAX_NUM];

            long appliedMode = GetParamValue(ParamDef.PARAM_APPLIED_ANALYSIS_MODE);
            if (appliedMode == (long)OSA_ANALYSIS_PARAMS.OSA_NF_MODE)
            {
                long dataInput = GetParamValue(ParamDef.PARAM_DATA_INPUT);
                long lossRef = GetParamValue(ParamDef.PARAM_LOSS_OF_REFNOISE);
                long refOSA = GetParamValue(ParamDef.PARAM_REF_ACTIVE_TRACE);
                long secondRef = GetParamValue(ParamDef.PARAM_SECOND_REF_ACTIVE_TRACE);
                if (dataInput == (long)OSA_NF_DATAINPUT_PORT1.OSA_NF_CALIBRATED_SPECTRUM_DATA
                    || dataInput == (long)OSA_NF_DATAINPUT_PORT1.OSA_NF_ELECTRIC_POWERMETER)
                {
                    SetClearFlagVariantWaveParamsfromAct(ref clearFlags, refOSA);
                    SetClearFlagVariantWaveParamsfromAct(ref clearFlags, secondRef);
                }
                else if (dataInput == (long)OSA_NF_DATAINPUT_PORT1.OSA_NF_INPUT_POWER_WHILE_TAKINGIN
                    || dataInput == (long)OSA_NF_DATAINPUT_PORT1.OSA_NF_OPTICAL_POWERMETER
                    || dataInput == (long)OSA_NF_DATAINPUT_PORT1.OSA_NF_REF_SPECTRUM_DATA)
                {
                    SetClearFlagVariantWaveParamsfromAct(ref clearFlags, refOSA);
                    SetClearFlagVariantWaveParamsfromAct(ref clearFlags, secondRef);
                    SetClearFlagVariantWaveParamsfromAct(ref clearFlags, lossRef);
                }
            }
            else if (appliedMode == (long)OSA_ANALYSIS_PARAMS.OSA_PDL_MODE)
            {
                long polDegPeak = GetParamValue(ParamDef.PARAM_POLARIZE_DEGREE_ACTIVE_TRACE);
                long polDegDip = GetParamValue(ParamDef.PARAM_POLARIZE_DEGREE_DIP_TRACE);
                SetClearFlagVariantWaveParamsfromAct(ref clearFlags, polDegPeak);
                SetClearFlagVariantWaveParamsfromAct(ref clearFlags, polDegDip);
            }

            return clearFlags;
        }

        /// <summary>
        /// Rereads the active trace from PARAM_TRACE_SELECT on every call, so it reflects the
        /// selection at that moment.
        /// </summary>
        private void SetClearFlagVariantWaveParamsfromAct(ref bool[] flags, long index)
        {
            TraceIndex refAtvTrace = (TraceIndex)GetParamValue(ParamDef.PARAM_TRACE_SELECT);
            if (IsVariantWaveParameter(refAtvTrace, (TraceIndex)index))
            {
                flags[index] = true;
            }
        }

        /// <summary>
        /// Compares the cursor trace, addressed as TRACE_NOT_SPECIFY, with traceIndex over the
        /// listed settings and returns true at the first difference. False means every compared
        /// setting matches, and the order of the checks changes only how soon a difference is
        /// found.
        /// </summary>
        public bool GetTraceClearFlagVariantCondition(TraceIndex traceIndex)
        {
            TraceIndex cursorTraceIndex = TraceIndex.TRACE_NOT_SPECIFY;
            bool bRet = true;
            if (GetValueCenterWavelength(cursorTraceIndex) != GetValueCenterWavelength(traceIndex))
            {
                return bRet;
            }
            if (GetValueSpanWavelength(cursorTraceIndex) != GetValueSpanWavelength(traceIndex))
            {
                return bRet;
            }
            if (GetValueStartWavelength(cursorTraceIndex) != GetValueStartWavelength(traceIndex))
            {
                return bRet;
            }
            if (GetValueStopWavelength(cursorTraceIndex) != GetValueStopWavelength(traceIndex))
            {
                return bRet;
            }
            if (GetValueValueinAirVacuum(cursorTraceIndex) != GetValueValueinAirVacuum(traceIndex))
            {
                return bRet;
            }
            if (GetValueOpticalAttenueter(cursorTraceIndex) != GetValueOpticalAttenueter(traceIndex))
            {
                return bRet;
            }
            if (GetValueResolution(cursorTraceIndex) != GetValueResolution(traceIndex))
            {
                return bRet;
            }
            if (GetValueVBW(cursorTraceIndex) != GetValueVBW(traceIndex))
            {
                return bRet;
            }
            if (GetValuePointAverageOnOff(cursorTraceIndex) != GetValuePointAverageOnOff(traceIndex))
            {
                return bRet;
            }
            // 2009.12.15 ポイントアベレージOFFは常に1を返すので、個別に比較
            if (GetValuePointAverageOnOff(traceIndex) == 0 &&
                GetValuePointAverage(cursorTraceIndex) != GetValuePointAverage(traceIndex))
            {
                return bRet;
            }
            if (GetValueSweepAverage(cursorTraceIndex) != GetValueSweepAverage(traceIndex))
            {
                return bRet;
            }
            if (GetValueSmooth(cursorTraceIndex) != GetValueSmooth(traceIndex))
            {
                return bRet;
            }
            if (GetValueSamplingPoints(cursorTraceIndex) != GetValueSamplingPoints(traceIndex))
            {
                return bRet;
            }
            if (GetValueDynamicRange(cursorTraceIndex) != GetValueDynamicRange(traceIndex))
            {
                return bRet;
            }
            // 2009.12.15 外部トリガ遅延モードは常に0を返すので、個別に比較
            if (GetValueExtTrigDelayMode(cursorTraceIndex) != GetValueExtTrigDelayMode(traceIndex))
            {
                return bRet;
            }
            // Delay mode equality was checked just above, so both traces share the same mode here,
            // and delay time is compared only when that mode is 0.
            if (GetValueExtTrigDelayMode(traceIndex) == 0 &&
                GetValueExtTrigDelayTime(cursorTraceIndex) != GetValueExtTrigDelayTime(traceIndex))
            {
                return bRet;
            }
            if (GetValueIntervalTime(cursorTraceIndex) != GetValueIntervalTime(traceIndex))
            {
                return bRet;
            }
            if (GetValueMMMode(cursorTraceIndex) != GetValueMMMode(traceIndex))
            {
                return bRet;
            }

            bRet = false;
            return bRet;
        }

        /// <summary>
        /// ORs two flag arrays into a new one. Both inputs must have at least OSA_TRACE_MAX_NUM
        /// entries, and neither is modified. Example: A true only at 1 and B true only at 3 give
        /// true at 1 and 3.
        /// </summary>
        public bool[] MergeClearFlag(ref bool[] flagsA, ref bool[] flagsB)
        {
            bool[] flags = new bool[(int)TraceIndex.OSA_TRACE_MAX_NUM];

            for (int i = 0; i < (int)TraceIndex.OSA_TRACE_MAX_NUM; i++)
            {
                if (flagsA[i] || flagsB[i])
                {
                    flags[i] = true;
                }
            }
            return flags;
        }

        /// <summary>
        /// The loop sets the false value that new bool[] already holds.
        /// </summary>
        public bool[] GetTraceClearFlagAllFalse()
        {
            bool[] clearFlags = new bool[(int)TraceIndex.OSA_TRACE_MAX_NUM];

            for (int i = 0; i < (int)TraceIndex.OSA_TRACE_MAX_NUM; i++)
            {
                clearFlags[i] = false;
            }
            return clearFlags;
        }


        /// <summary>
        /// Returns the stored trace selection cast to TraceIndex.
        /// </summary>
        public TraceIndex IsActiveTrace()
        {
            return (TraceIndex)GetParamValue(ParamDef.PARAM_TRACE_SELECT);
        }

        /// <summary>
        /// パネルパラメータのParamDef型のセット
        /// </summary>
        /// <param name="nId">IDを取得したパラメータの列挙値</param>
        /// <param name="val">取得する値</param>
        /// <returns></returns>
        public bool SetParamValue(ParamDef nId, long val)
        {
            return SetParamValue((long)nId, val);
        }

        /// <summary>
        /// パネルパラメータのlong型からのセット
        /// </summary>
        /// <param name="nId">IDを取得したパラメータのセット先</param>
        /// <param name="val">取得する値</param>
        /// <returns></returns>
        public bool SetParamValue(long nId, long val)
        {
            // Looks the parameter up by ID and delegates to the ParamBase overload.
            ParamBase param = GetParameter(nId);
            return SetParamValue(param, val);
        }

        /// <summary>
        /// ParamBase型引数のParam型におけるオーバーロード
        /// </summary>
        /// <param name="param">Param型のParamBase型引数</param>
        /// <param name="val">データを取得する値</param>
        /// <returns></returns>
        public bool SetParamValue(ParamBase param, long val)
        {
            try
            {
                // List and numeric parameters are written through their Value setters, and an
                // exception from a setter returns false. Any other type, including a null lookup
                // result, is skipped and still returns true.
                if (param is DocParamList)
                {
                    ((DocParamList)param).Value = val;
                }
                else
                    if (param is DocParamNum)
                    {
                        ((DocParamNum)param).Value = val;
                    }
            }
            catch
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Param型におけるでのIdとdVal値をセットする為のメソッド
        /// </summary>
        /// <param name="nId">SetDoubleValueの利用で利用するnIdの指定</param>
        /// <param name="dVal">利用する際に取るdouble型の値</param>
        /// <returns>処理終了後、有無の値を返す</returns>
        public bool SetParamDouble(ParamDef nId, double dVal)
        {
            return SetParamDouble((long)nId, dVal);
        }

        /// <summary>
        /// Param型におけるでのIdとdVal値をセットする為のメソッド
        /// </summary>
        /// <param name="nId">SetDoubleValueの利用で利用するnIdの指定</param>
        /// <param name="dVal">利用する際に取るdouble型の値</param>
        /// <returns>処理終了後、有無の値を返す</returns>
        public bool SetParamDouble(long nId, double dVal)
        {
            // Unlike the long SetParamValue overload, this indexes GetParamArray() directly
            // instead of calling GetParameter.
            ParamBase param = GetParamArray()[nId];
            return SetParamDouble(param, dVal);
        }

        /// <summary>
        /// ParamBase型あるいはParam型でのdouble値の入力
        /// </summary>
        /// <param name="param">ParamBase型あるいはParam型で型要求値</param>
        /// <param name="dVal">リターン用として利用するdouble型の値</param>
        /// <returns></returns>
        public bool SetParamDouble(ParamBase param, double dVal)
        {
            // Scales dVal by the parameter's Resolution, rounds half away from zero, and writes
            // BaseValue rather than Value. Example: Resolution 1000 and dVal 0.0126 give 12.6 +
            // 0.5 = 13.1, truncated to 13; dVal -0.0126 gives -13.1, truncated to -13. Non-numeric
            // parameters return false without writing.
            long nVal;

            if (param is DocParamNum)
            {
                DocParamNum nParam = (DocParamNum)param;
                if (dVal < 0)
                {
                    nVal = (long)(dVal * nParam.Resolution - 0.5);
                }
                else
                {
                    nVal = (long)(dVal * nParam.Resolution + 0.5);
                }
            }
            else
                return false;

            // 四捨五入して設定
            param.BaseValue = nVal;
            return true;
        }

        /// <summary>
        /// パネルパラメータの現行のParamDef型nId値の取得
        /// </summary>
        /// <param name="nId">列挙型のParamDef型のnId値</param>
        /// <returns>処理終了後、有無の値を返す</returns>
        public bool SameSetParameter(ParamDef nId)
        {
            // Writes a parameter's current value back through SetParamValue, so the setter runs
            // again with an unchanged value.
            return SetParamValue(nId, GetParamValue(nId));
        }

        /// <summary>
        /// Fetches the trace store on first use and keeps it; the wavelength array comes straight
        /// from the trace data at index.
        /// </summary>
        protected override double[] GetTraceWl(TraceIndex index)
        {
            // シングルトンに依存する。
            if (m_Trace == null)
            {
                m_Trace = TraceCollection.GetInstance();
            }
            return m_Trace.GetTraceData(index).GetWLDatas();
        }

        protected override double[] GetTraceLevel(TraceIndex index)
        {
            if (m_Trace == null)    // ※m_Traceはしない場合は、自己内で定義する必要がある。
            {
                m_Trace = TraceCollection.GetInstance();
            }
            // The point count from GetLevelDatas is discarded, and callers get only the level
            // array.
            long cnt;
            return m_Trace.GetTraceData(index).GetLevelDatas(out cnt);
        }


        /// <summary>
        /// エンコーダのステップ値の取得メソッド
        /// </summary>
        /// <param name="nId">列挙型のParamDef型のnId値を取得</param>
        /// <param name="dEncoderStep">エンコーダから受け取るstep値の取得</param>
        public void SetEncoderStep(ParamDef nId, double dEncoderStep)
        {
            // Requires a numeric parameter; the cast throws for any other type.
            DocParamNum param = (DocParamNum)GetParameter(nId);

            // 指定されたdEncoderStepにパラメータの解像度をかけ端数を切り捨てて最小ステップとする
            long step = (long)(dEncoderStep * param.Resolution);
            // Truncation can give 0 for small steps, so the minimum is raised to 1 raw unit.
            // Example: Resolution 1000 and dEncoderStep 0.0004 give 0.4, truncated to 0, then
            // raised to 1; 0.0025 gives 2.
            if (step == 0) step = 1;
            // 最小ステップをビューとパネルに設定
            ViewMsg viewMsg = new ViewMsg();
            viewMsg.SaViewMsgType = ViewMsgType.VIEW_SETUP_TARGET;
            viewMsg.SetupTargetProperty = TargetProperty.TARGET_PROP_ENCODERSTEP;
            viewMsg.ID = (long)nId;
            viewMsg.Obj = step;
            OSADocument o = OSADocument.Instance();
            // The step goes to the view as a setup message tagged with the parameter ID; nothing
            // is written to the parameter itself.
            o.SaPlatform.SendToView(viewMsg);
        }
        /// <summary>
        /// マーカーの値から、最大ポイントと最小ポイントのセット処理
        /// </summary>
        /// <param name="nId">列挙型のParamDef型のnId値を取得</param>
        /// <param name="dStart">最小値の値</param>
        /// <param name="dStop">最大値の値</param>
        /// <param name="dEncoderStep">エンコーダから受け取るstep値の取得</param>
        public void SetMkrMaxMin(ParamDef nId, double dStart, double dStop, double dEncoderStep)
        {
            // Converts the marker range to raw units with half-away-from-zero rounding, choosing
            // the rounding offset for each end by its sign. Example: Resolution 100, dStart -1.234
            // and dStop 5.678 give Min (long)(-123.4 - 0.5) = -123 and Max (long)(567.8 + 0.5) =
            // 568.
            double Stop_add = 0.5, Start_add = 0.5;
            DocParamNum param;

            if (dStop < 0)
                Stop_add = -0.5;
            if (dStart < 0)
                Start_add = -0.5;

            param = (DocParamNum)GetParameter(nId);
            param.Max = (long)(dStop * param.Resolution + Stop_add);
            param.Min = (long)(dStart * param.Resolution + Start_add);

            // The encoder step is sent only after Max and Min are set.
            SetEncoderStep(nId, dEncoderStep);
        }

        /// <summary>
        /// マーカーの値から、最大ポイントと最小ポイントのセット処理
        /// </summary>
        /// <param name="nId">列挙型のParamDef型のnId値を取得</param>
        /// <param name="dStart">最小値の値</param>
        /// <param name="dStop">最大値の値</param>
        public void SetMkrMaxMin(ParamDef nId, double dStart, double dStop)
        {
            // Uses the same rounding as the four-argument overload but sends no encoder step.
            double Stop_add = 0.5, Start_add = 0.5;

            if (dStop < 0)
                Stop_add = -0.5;
            if (dStart < 0)
                Start_add = -0.5;

            DocParamNum param = (DocParamNum)GetParameter(nId);
            param.Max = (long)(dStop * param.Resolution + Stop_add);
            param.Min = (long)(dStart * param.Resolution + Start_add);
        }

        /// <summary>
        /// 解析度の取得
        /// </summary>
        /// <param name="nId">列挙型のParamDef型のnId値を取得</param>
        /// <returns>処理終了後、解析度の値を返す</returns>
        public long GetResolution(ParamDef nId)
        {
            // The cast throws unless the parameter is numeric.
            DocParamNum param = (DocParamNum)GetParameter(nId);
            return param.Resolution;
        }

        /// <summary>
        /// Param型におけるIdのEnum型から単位を取得する為の処理
        /// </summary>
        /// <param name="ID">Idのニーモニックの値</param>
        /// <returns>処理終了後、単位値を返す</returns>
        public string GetParamUnit(ParamDef ID)
        {
            ParamBase param = GetParameter((long)ID);
            return GetParamUnit(param);
        }

        /// <summary>
        /// Param型におけるでのIdのParamBase型での処理
        /// </summary>
        /// <param name="param">ParamBase型の引数でのオーバーロードメソッド</param>
        /// <returns>処理終了後、単位値を返す</returns>
        public string GetParamUnit(ParamBase param)
        {
            // Non-numeric parameters have no unit and yield an empty string.
            string unit = String.Empty;

            if (param is DocParamNum)
            {
                unit = ((DocParamNum)param).Unit;
            }
            return unit;
        }



        /// <summary>
        /// Param型におけるdoubleでの最大値の取得
        /// </summary>
        /// <param name="ID">列挙型のParamDef型の値を取得</param>
        /// <returns>処理終了後、doubleでの最大値を返す</returns>
        public double GetDoubleMaxValue(ParamDef ID)
        {
            // Converts the raw maximum back to a double by dividing by Resolution. Example: Max
            // 175000 and Resolution 100 give 1750.0. Non-numeric parameters give double.MaxValue,
            // and a Resolution of 0 gives infinity or NaN under double division.
            ParamBase param = GetParameter(ID);
            long Max;
            double resolution;
            if (param is DocParamNum)
            {
                DocParamNum p = (DocParamNum)param;
                Max = p.Max;
                resolution = p.Resolution;
            }
            else
            {
                return double.MaxValue;
            }
            return Max / resolution;
        }
        /// <summary>
        /// Param型におけるdoubleでの最小値の取得
        /// </summary>
        /// <param name="ID">列挙型のParamDef型の値を取得</param>
        /// <returns>処理終了後、doubleでの最小値を返す</returns>
        public double GetDoubleMinValue(ParamDef ID)
        {
            // Mirror of GetDoubleMaxValue for Min. Non-numeric parameters give double.MinValue,
            // which is the most negative double, not the smallest positive one.
            ParamBase param = GetParameter(ID);
            long Min;
            double resolution;
            if (param is DocParamNum)
            {
                DocParamNum p = (DocParamNum)param;
                Min = p.Min;
                resolution = p.Resolution;
            }
            else
            {
                return double.MinValue;
            }
            return Min / resolution;
        }

        /// <summary>
        /// Each status setter stores its enum value in one applied-calibration list parameter
        /// through SetStatParam.
        /// </summary>
        public bool SetWaveCalStat(WaveCalStat stat)
        {
            return SetStatParam((long)ParamDef.PARAM_APPLIED_WAVELENGTH_CALDATA, (int)stat);
        }
        public bool SetExtWaveCalStat(WaveCalStat stat)
        {
            return SetStatParam((long)ParamDef.PARAM_APPLIED_EXT_WAVELENGTH_CALDATA, (int)stat);
        }
        public bool SetResCalStat(ResCalStat stat)
        {
            return SetStatParam((long)ParamDef.PARAM_APPLIED_RESOLUTION_CALDATA, (int)stat);
        }
        public bool SetAutoAlignStat(AutoAlignStat stat)
        {
            return SetStatParam((long)ParamDef.PARAM_APPLIED_AUTOALIGN_CALDATA, (int)stat);
        }
        public bool SetAutoCalStat(ZeroCalStat stat)
        {
            return SetStatParam((long)ParamDef.PARAM_APPLIED_AUTO_CALDATA, (int)stat);
        }
        public bool SetZeroCalStat(ZeroCalStat stat)
        {
            return SetStatParam((long)ParamDef.PARAM_APPLIED_TOPLEVEL_ALIGN_CALDATA, (int)stat);
        }
        /// <summary>
        /// Stores val only if it lies within the list's Min to Max, inclusive; an out-of-range
        /// value leaves the parameter unchanged and returns false. The cast throws if the ID is not
        /// a list parameter.
        /// </summary>
        private bool SetStatParam(long id, long val)
        {
            DocParamList param = (DocParamList)GetParameter(id);
            if (val >= param.Min && val <= param.Max)
            {
                param.Value = val;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the flag paired with ID. It returns false and changes nothing if ID is not one of
        /// the four registered wavelength IDs.
        /// </summary>
        public bool SetCalcInhibitStat(ParamDef ID, bool status)
        {
            for (int i = 0; i < m_CalcInhibitID.Count; i++)
            {
                if (ID == (ParamDef)m_CalcInhibitID[i])
                {
                    m_CalcInhibitStat[i] = status;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Consumes one flag per call: it returns true and clears the first set flag in list order.
        /// Example: with center and stop set, the first call clears center, the second clears stop,
        /// and the third returns false.
        /// </summary>
        public bool GetCalcInhibitStat()
        {
            for (int i = 0; i < m_CalcInhibitID.Count; i++)
            {
                if (m_CalcInhibitStat[i])
                {
                    m_CalcInhibitStat[i] = false;
                    return true;
                }
            }
            return false;
        }

        public void CheckCommitCharge(bool IsSamplingCheck)
        {
        }

        /// <summary>
        /// Maps the measurement phase to an error code. Phases 2 to 8 return false with a code;
        /// phases 2, 3 and 4 share one code, and 6 and 8 share another. Any other phase returns
        /// true with Code set to 0, so true means no prohibiting code applies.
        /// </summary>
        public bool GetMeasStatusProhibitErrCode(ref OSA_ErrorCode Code)
        {
            long phase = GetMeasurementPhase();
            bool bRet = false;
            switch (phase)
            {
                case 2:
                case 3:
                case 4:
                    Code = OSA_ErrorCode.OSA8202_41;
                    break;
                case 7:
                    Code = OSA_ErrorCode.OSA8200_64;
                    break;
                case 5:
                    Code = OSA_ErrorCode.OSA8200_65;
                    break;
                case 6:
                case 8:
                    Code = OSA_ErrorCode.OSA8300_25;
                    break;
                default:
                    Code = 0;
                    bRet = true;
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Stores the refresh-sweep calibration status with the same range check as the other
        /// status setters.
        /// </summary>
        public bool SetRefreshSweepCalStat(RefreshSweepCalStat stat)
        {
            return SetStatParam((long)ParamDef.PARAM_APPLIED_REFRESH_SWEEP_CALDATA, (int)stat);
        }
    }
}
