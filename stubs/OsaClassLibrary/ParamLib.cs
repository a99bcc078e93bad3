// Stand-in for the shared OSA class library (OsaClassLibrary): ParamLib, the base of the document's
// DocParamLib. It reads the document's parameter array by ParamDef index: values, doubles
// (value / resolution), the per-trace copies of the measurement conditions (trace A..J = ten indices
// in a row after the per-trace base), calibration states, and does the unit conversions the callers
// use (wavelength <-> frequency, air <-> vacuum, log <-> linear).
using System;
using AppMainPlatform;

namespace OsaClassLibrary
{
    public class ParamLib
    {
        /// <summary>Kind of trace for the trace readers</summary>
        public enum eTraceType
        {
            NORMAL = 0,
            CALCYLATION = 1,
        }

        /// <summary>Speed of light in vacuum [nm * THz]</summary>
        protected const double LIGHT_SPEED = 299792.458;

        private const int TRACE_COUNT = (int)TraceIndex.OSA_TRACE_MAX_NUM;

        private readonly ParamBase[] m_Array;
        private ParamBaseDoc[] m_DocArray;

        public ParamLib(ParamBase[] ary)
        {
            m_Array = ary ?? new ParamBase[0];
        }

        #region Parameter array access

        public ParamBaseDoc[] GetParamArray()
        {
            if (m_DocArray == null)
            {
                m_DocArray = m_Array as ParamBaseDoc[];
                if (m_DocArray == null)
                {
                    m_DocArray = Array.ConvertAll(m_Array, p => p as ParamBaseDoc);
                }
            }
            return m_DocArray;
        }

        public ParamBaseDoc GetParameter(long id)
        {
            if (id < 0 || id >= m_Array.Length)
            {
                return null;
            }
            return m_Array[id] as ParamBaseDoc;
        }

        public ParamBaseDoc GetParameter(Enum id)
        {
            return GetParameter(Convert.ToInt64(id));
        }

        public long GetParamValue(long id)
        {
            ParamBaseDoc param = GetParameter(id);
            return param == null ? 0 : param.Value;
        }

        public long GetParamValue(Enum id)
        {
            return GetParamValue(Convert.ToInt64(id));
        }

        public double GetParamDouble(long id)
        {
            return ToDouble(GetParameter(id));
        }

        public double GetParamDouble(Enum id)
        {
            return GetParamDouble(Convert.ToInt64(id));
        }

        public void GetRange(Enum id, ref long min, ref long max)
        {
            ParamBaseDoc param = GetParameter(id);
            DocParamNum num = param as DocParamNum;
            DocParamList list = param as DocParamList;
            if (num != null)
            {
                min = num.Min;
                max = num.Max;
            }
            else if (list != null)
            {
                min = list.Min;
                max = list.Max;
            }
        }

        /// <summary>Maximum of a numeric parameter in its unit (value / resolution)</summary>
        public double GetDoubleMaxValue(long id)
        {
            DocParamNum num = GetParameter(id) as DocParamNum;
            if (num == null || num.Resolution == 0)
            {
                return double.MaxValue;
            }
            return (double)num.Max / num.Resolution;
        }

        /// <summary>Minimum of a numeric parameter in its unit (value / resolution)</summary>
        public double GetDoubleMinValue(long id)
        {
            DocParamNum num = GetParameter(id) as DocParamNum;
            if (num == null || num.Resolution == 0)
            {
                return double.MinValue;
            }
            return (double)num.Min / num.Resolution;
        }

        private static double ToDouble(ParamBaseDoc param)
        {
            if (param == null)
            {
                return 0.0;
            }
            DocParamNum num = param as DocParamNum;
            if (num != null && num.Resolution != 0)
            {
                return (double)num.Value / num.Resolution;
            }
            return param.Value;
        }

        #endregion

        #region Trace resolution

        /// <summary>
        /// Trace number 0..9 of a trace index; every index that names no trace means the active trace
        /// </summary>
        protected long ResolveTrace(TraceIndex index)
        {
            long trace = (long)index;
            if (trace < 0 || trace >= TRACE_COUNT)
            {
                trace = GetParamValue(ParamDef.PARAM_TRACE_SELECT);
                if (trace < 0 || trace >= TRACE_COUNT)
                {
                    trace = 0;
                }
            }
            return trace;
        }

        /// <summary>
        /// Index of a measurement condition for a trace: the condition itself for TRACE_CONDITION,
        /// else the trace's copy (per-trace base + trace). Falls back to the condition when the
        /// document has no per-trace copy.
        /// </summary>
        private long CondId(ParamDef condition, ParamDef perTraceBase, TraceIndex index)
        {
            if (index == TraceIndex.TRACE_CONDITION)
            {
                return (long)condition;
            }
            long id = (long)perTraceBase + ResolveTrace(index);
            return GetParameter(id) == null ? (long)condition : id;
        }

        private long TraceId(ParamDef perTraceBase, TraceIndex index)
        {
            return (long)perTraceBase + ResolveTrace(index);
        }

        #endregion

        #region Per-trace parameters

        public ParamBaseDoc GetParamCenterWavelength(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_CENTER_WL, ParamDef.PARAM_TRACE_A3, t)); }
        public ParamBaseDoc GetParamSpanWavelength(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_SPAN_WL, ParamDef.PARAM_TRACE_A4, t)); }
        public ParamBaseDoc GetParamStartWavelength(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_START_WL, ParamDef.PARAM_TRACE_A1, t)); }
        public ParamBaseDoc GetParamStopWavelength(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_STOP_WL, ParamDef.PARAM_TRACE_A2, t)); }
        public ParamBaseDoc GetParamResolution(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_RESOLUTION, ParamDef.PARAM_TRACE_A5, t)); }
        public ParamBaseDoc GetParamVBW(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_VBW, ParamDef.PARAM_TRACE_A6, t)); }
        public ParamBaseDoc GetParamSamplingPoints(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_SAMPLING_POINTS, ParamDef.PARAM_TRACE_A7, t)); }
        public ParamBaseDoc GetParamPointAverage(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_POINT_AVERAGE, ParamDef.PARAM_TRACE_A8, t)); }
        public ParamBaseDoc GetParamPointAverageOnOff(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_POINT_AVERAGE_ONOFF, ParamDef.PARAM_TRACE_A9, t)); }
        public ParamBaseDoc GetParamSweepAverage(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_SWEEP_AVERAGE, ParamDef.PARAM_TRACE_A10, t)); }
        public ParamBaseDoc GetParamSmooth(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_SMOOTH, ParamDef.PARAM_TRACE_A11, t)); }
        public ParamBaseDoc GetParamDynamicRange(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_DYNAMIC_RANGE, ParamDef.PARAM_TRACE_A14, t)); }
        public ParamBaseDoc GetParamOpticalAttenueter(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_OPTICAL_ATTENUATER, ParamDef.PARAM_TRACE_A15, t)); }
        public ParamBaseDoc GetParamValueinAirVacuum(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_VALUE_IN_AIR_VACUUM, ParamDef.PARAM_TRACE_A18, t)); }
        public ParamBaseDoc GetParamExtTrigDelayMode(TraceIndex t) { return GetParameter(CondId(ParamDef.PARAM_EXTTRIG_DELAYMODE, ParamDef.PARAM_TRACE_A19, t)); }
        public ParamBaseDoc GetParamExtTrigDelayTime(TraceIndex t) { return GetParameter(ParamDef.SPECTEXTTIME); }
        public ParamBaseDoc GetParamIntervalTime(TraceIndex t) { return GetParameter(ParamDef.INTERTIME); }
        public ParamBaseDoc GetParamMMMode(TraceIndex t) { return GetParameter(ParamDef.MM_MODE); }
        public ParamBaseDoc GetParamActualResolution(TraceIndex t)
        {
            if (t == TraceIndex.TRACE_CONDITION)
            {
                return GetParameter(ActualResP.ID);
            }
            ParamBaseDoc param = GetParameter(ActualResP.ID_TRC + ResolveTrace(t));
            return param ?? GetParameter(ActualResP.ID);
        }
        public ParamBaseDoc GetParamTraceType(TraceIndex t) { return GetParameter(TraceId(ParamDef.PARAM_TRACE_A_TYPE, t)); }
        public ParamBaseDoc GetParamTraceDisplay(TraceIndex t) { return GetParameter(TraceId(ParamDef.PARAM_TRACE1_VIEW_SELECT, t)); }
        public ParamBaseDoc GetParamTraceStrageMode(TraceIndex t) { return GetParameter(TraceId(ParamDef.TRACE1_STRAGE_MODE, t)); }
        public DocParamList GetParamCaluclateTrace1(TraceIndex t) { return GetParameter(TraceId(ParamDef.TRACE1_CALCULATE_TRACE1, t)) as DocParamList; }
        public DocParamList GetParamCaluclateTrace2(TraceIndex t) { return GetParameter(TraceId(ParamDef.TRACE1_CALCULATE_TRACE2, t)) as DocParamList; }

        private static long ValueOf(ParamBaseDoc param)
        {
            return param == null ? 0 : param.Value;
        }

        public long GetValueCenterWavelength(TraceIndex t) { return ValueOf(GetParamCenterWavelength(t)); }
        public long GetValueSpanWavelength(TraceIndex t) { return ValueOf(GetParamSpanWavelength(t)); }
        public long GetValueStartWavelength(TraceIndex t) { return ValueOf(GetParamStartWavelength(t)); }
        public long GetValueStopWavelength(TraceIndex t) { return ValueOf(GetParamStopWavelength(t)); }
        public long GetValueResolution(TraceIndex t) { return ValueOf(GetParamResolution(t)); }
        public long GetValueActualResolution(TraceIndex t) { return ValueOf(GetParamActualResolution(t)); }
        public long GetValueVBW(TraceIndex t) { return ValueOf(GetParamVBW(t)); }
        public long GetValueSamplingPoints(TraceIndex t) { return ValueOf(GetParamSamplingPoints(t)); }
        public long GetValuePointAverage(TraceIndex t) { return ValueOf(GetParamPointAverage(t)); }
        public long GetValuePointAverageOnOff(TraceIndex t) { return ValueOf(GetParamPointAverageOnOff(t)); }
        public long GetValueSweepAverage(TraceIndex t) { return ValueOf(GetParamSweepAverage(t)); }
        public long GetValueSmooth(TraceIndex t) { return ValueOf(GetParamSmooth(t)); }
        public long GetValueDynamicRange(TraceIndex t) { return ValueOf(GetParamDynamicRange(t)); }
        public long GetValueOpticalAttenueter(TraceIndex t) { return ValueOf(GetParamOpticalAttenueter(t)); }
        public long GetValueValueinAirVacuum(TraceIndex t) { return ValueOf(GetParamValueinAirVacuum(t)); }
        public long GetValueExtTrigDelayMode(TraceIndex t) { return ValueOf(GetParamExtTrigDelayMode(t)); }
        public long GetValueExtTrigDelayTime(TraceIndex t) { return ValueOf(GetParamExtTrigDelayTime(t)); }
        public long GetValueIntervalTime(TraceIndex t) { return ValueOf(GetParamIntervalTime(t)); }
        public long GetValueMMMode(TraceIndex t) { return ValueOf(GetParamMMMode(t)); }
        public long GetValueTraceType(TraceIndex t) { return ValueOf(GetParamTraceType(t)); }
        public long GetValueTraceType(TraceIniList t) { return GetValueTraceType((TraceIndex)(int)t); }
        public long GetValueTraceType() { return GetValueTraceType(TraceIndex.TRACE_NOT_SPECIFY); }
        public long GetValueTraceDisplay(TraceIndex t) { return ValueOf(GetParamTraceDisplay(t)); }
        public long GetValueTraceStrageMode(TraceIndex t) { return ValueOf(GetParamTraceStrageMode(t)); }
        public long GetValueCaluclateTrace1(TraceIndex t) { return ValueOf(GetParamCaluclateTrace1(t)); }
        public long GetValueCaluclateTrace2(TraceIndex t) { return ValueOf(GetParamCaluclateTrace2(t)); }

        public double GetDoubleCenterWavelength(TraceIndex t) { return ToDouble(GetParamCenterWavelength(t)); }
        public double GetDoubleSpanWavelength(TraceIndex t) { return ToDouble(GetParamSpanWavelength(t)); }
        public double GetDoubleStartWavelength(TraceIndex t) { return ToDouble(GetParamStartWavelength(t)); }
        public double GetDoubleStopWavelength(TraceIndex t) { return ToDouble(GetParamStopWavelength(t)); }
        public double GetDoubleActualResolution(TraceIndex t) { return ToDouble(GetParamActualResolution(t)); }
        public double GetDoublePointAverage(TraceIndex t) { return ToDouble(GetParamPointAverage(t)); }
        public double GetDoubleSweepAverage(TraceIndex t) { return ToDouble(GetParamSweepAverage(t)); }
        public double GetDoubleExtTrigDelayTime(TraceIndex t) { return ToDouble(GetParamExtTrigDelayTime(t)); }
        public double GetDoubleIntervalTime(TraceIndex t) { return ToDouble(GetParamIntervalTime(t)); }

        /// <summary>
        /// Number of sampling points of a trace (the parameter holds the index into SamplingPointTable)
        /// </summary>
        public long GetSamplingPointsValue(TraceIndex t)
        {
            ParamBaseDoc param = GetParamSamplingPoints(t);
            if (param is DocParamList)
            {
                long index = param.Value;
                int[] table = OSACommonDef.SamplingPointTable;
                return table[Math.Max(0, Math.Min(table.Length - 1, index))];
            }
            return ValueOf(param);
        }

        public bool IsAir(TraceIndex t)
        {
            return GetValueValueinAirVacuum(t) == 0;
        }

        /// <summary>
        /// Trace fixed (memory): it is no longer written by the sweep
        /// </summary>
        public bool IsFix(TraceIndex t)
        {
            return GetValueTraceType(t) == (long)TraceType.TRACE_MEMORY;
        }

        /// <summary>
        /// Whether two traces were measured with different wavelength conditions
        /// </summary>
        public bool IsVariantWaveParameter(TraceIndex a, TraceIndex b)
        {
            return GetValueCenterWavelength(a) != GetValueCenterWavelength(b)
                || GetValueSpanWavelength(a) != GetValueSpanWavelength(b)
                || GetValueStartWavelength(a) != GetValueStartWavelength(b)
                || GetValueStopWavelength(a) != GetValueStopWavelength(b)
                || GetValueValueinAirVacuum(a) != GetValueValueinAirVacuum(b)
                || GetValueSamplingPoints(a) != GetValueSamplingPoints(b);
        }

        #endregion

        #region Trace data and points

        /// <summary>Wavelengths [nm] of a trace's points (the document supplies them)</summary>
        protected virtual double[] GetTraceWl(TraceIndex index)
        {
            return null;
        }

        /// <summary>Levels of a trace's points (the document supplies them)</summary>
        protected virtual double[] GetTraceLevel(TraceIndex index)
        {
            return null;
        }

        private double[] TraceWl(TraceIndex t)
        {
            try
            {
                return GetTraceWl(t);
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        private double[] TraceLevel(TraceIndex t)
        {
            try
            {
                return GetTraceLevel(t);
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        /// <summary>
        /// Point of a trace nearest to a wavelength; false when the wavelength lies outside the trace
        /// </summary>
        public bool GetPointfromWaveLength(TraceIndex t, double wl, ref long point)
        {
            double[] wls = TraceWl(t);
            if (wls != null && wls.Length > 0)
            {
                // the trace's array is longer than its sampling points
                long n = Math.Max(1, Math.Min(wls.Length, GetSamplingPointsValue(t)));
                double lo = Math.Min(wls[0], wls[n - 1]);
                double hi = Math.Max(wls[0], wls[n - 1]);
                long best = 0;
                double bestDiff = double.MaxValue;
                for (long i = 0; i < n; i++)
                {
                    double diff = Math.Abs(wls[i] - wl);
                    if (diff < bestDiff)
                    {
                        bestDiff = diff;
                        best = i;
                    }
                }
                point = best;
                return wl >= lo && wl <= hi;
            }
            double start = GetDoubleStartWavelength(t);
            double stop = GetDoubleStopWavelength(t);
            long count = GetSamplingPointsValue(t);
            if (count < 2 || stop <= start)
            {
                point = 0;
                return false;
            }
            double pos = (wl - start) / (stop - start) * (count - 1);
            point = (long)Math.Round(Math.Max(0, Math.Min(count - 1, pos)));
            return pos >= -0.5 && pos <= count - 0.5;
        }

        public long GetPointfromWaveLength(TraceIndex t, double wl)
        {
            long point = 0;
            GetPointfromWaveLength(t, wl, ref point);
            return point;
        }

        public long GetPointfromWaveLength(int t, double wl)
        {
            return GetPointfromWaveLength((TraceIndex)t, wl);
        }

        /// <summary>
        /// Wavelength [nm] of a trace's point
        /// </summary>
        public double GetWaveLengthfromPoint(TraceIndex t, long point)
        {
            double[] wls = TraceWl(t);
            if (wls != null && wls.Length > 0)
            {
                return wls[Math.Max(0, Math.Min(wls.Length - 1, point))];
            }
            double start = GetDoubleStartWavelength(t);
            double stop = GetDoubleStopWavelength(t);
            long count = GetSamplingPointsValue(t);
            if (count < 2)
            {
                return start;
            }
            return start + (stop - start) * point / (count - 1);
        }

        private double LevelAt(TraceIndex t, double wl)
        {
            double[] levels = TraceLevel(t);
            long point = 0;
            if (levels == null || levels.Length == 0)
            {
                return 0.0;
            }
            // a marker wavelength holds the trace's air/vacuum correction (OSADocument.BeforeChangeTDMarker)
            GetPointfromWaveLength(t, wl - GetAirVacCorrNum(t), ref point);
            return levels[Math.Max(0, Math.Min(levels.Length - 1, point))];
        }

        /// <summary>Wavelength range of the active trace</summary>
        public void GetActTraceWlMaxMin(ref double max, ref double min)
        {
            max = GetDoubleStopWavelength(TraceIndex.TRACE_NOT_SPECIFY);
            min = GetDoubleStartWavelength(TraceIndex.TRACE_NOT_SPECIFY);
        }

        /// <summary>Peak-to-peak level (highest minus lowest level) of the active trace</summary>
        public double GetPPLevel()
        {
            double[] levels = TraceLevel(TraceIndex.TRACE_NOT_SPECIFY);
            if (levels == null || levels.Length == 0)
            {
                return 0.0;
            }
            double max = double.MinValue;
            double min = double.MaxValue;
            // the trace's array is longer than its sampling points
            long n = Math.Min(levels.Length, GetSamplingPointsValue(TraceIndex.TRACE_NOT_SPECIFY));
            for (long i = 0; i < n; i++)
            {
                max = Math.Max(max, levels[i]);
                min = Math.Min(min, levels[i]);
            }
            return max - min;
        }

        /// <summary>Trace marker wavelength [nm]</summary>
        public double GetDoubleTraceWL()
        {
            return GetParamDouble(ParamDef.SET467_MKR_TRACE_WL);
        }

        /// <summary>Level of the active trace at the trace marker</summary>
        public double GetDoubleTraceLevel()
        {
            return LevelAt(TraceIndex.TRACE_NOT_SPECIFY, GetDoubleTraceWL());
        }

        /// <summary>Delta marker wavelength [nm] (the delta query subtracts the trace marker's)</summary>
        public double GetDoubleDeltaWL()
        {
            return GetParamDouble(ParamDef.SET473_MKR_DELTA_WL);
        }

        /// <summary>Level of the active trace at the delta marker (the delta query subtracts the trace marker's)</summary>
        public double GetDoubleDeltaLevel()
        {
            return LevelAt(TraceIndex.TRACE_NOT_SPECIFY, GetDoubleDeltaWL());
        }

        public double GetDoubleLambdaAWl()
        {
            return GetParamDouble(ParamDef.SET446_MKR_LAMBDA_A);
        }

        public double GetDoubleLambdaBWl()
        {
            return GetParamDouble(ParamDef.SET447_MKR_LAMBDA_B);
        }

        #endregion

        #region Conversions

        /// <summary>Wavelength [nm] in the medium of the measurement condition to frequency [THz]</summary>
        public double ConvertWlToFreq(double wl)
        {
            return wl == 0.0 ? 0.0 : LIGHT_SPEED / GetWaveLengthInVacume(wl);
        }

        /// <summary>Wavelength [nm] to frequency [THz]</summary>
        public double ConvertWlToFreqT(double wl)
        {
            return ConvertWlToFreq(wl);
        }

        /// <summary>Wavelength [nm] to frequency [GHz]</summary>
        public double ConvertWlToFreqG(double wl)
        {
            return ConvertWlToFreq(wl) * 1000.0;
        }

        /// <summary>Frequency [THz] to wavelength [nm] in the medium of the measurement condition</summary>
        public double ConvertFreqToWl(double freq)
        {
            double wl = freq == 0.0 ? 0.0 : LIGHT_SPEED / freq;
            return IsAir(TraceIndex.TRACE_CONDITION) ? wl / RefractiveIndexOfAir(wl) : wl;
        }

        /// <summary>Spacing of two frequencies (same unit as the arguments)</summary>
        public double GetFreqDiff(double freq1, double freq2, int mode)
        {
            return Math.Abs(freq2 - freq1);
        }

        /// <summary>Level [dBm] to power [W]</summary>
        public double ConvertLogToLin(double dbm)
        {
            return Math.Pow(10.0, dbm / 10.0) / 1000.0;
        }

        /// <summary>Power [W] to level [dBm]</summary>
        public double ConvertLinToLog(double watt)
        {
            if (watt <= 0.0)
            {
                return double.NegativeInfinity;
            }
            return 10.0 * Math.Log10(watt * 1000.0);
        }

        /// <summary>Ratio [%] to [dB]</summary>
        public double ConvertPercentToLog(double percent)
        {
            if (percent <= 0.0)
            {
                return double.NegativeInfinity;
            }
            return 10.0 * Math.Log10(percent / 100.0);
        }

        /// <summary>
        /// Refractive index of standard air at a wavelength [nm] (Edlen formula, 15 degC, 101.325 kPa)
        /// </summary>
        internal static double RefractiveIndexOfAir(double wl)
        {
            if (wl <= 0.0)
            {
                return 1.0;
            }
            double sigma2 = Math.Pow(1000.0 / wl, 2.0);
            return 1.0 + 1e-8 * (8342.54 + 2406147.0 / (130.0 - sigma2) + 15998.0 / (38.9 - sigma2));
        }

        /// <summary>Refractive index of air at the center wavelength of the measurement condition</summary>
        public double CalcRefractiveIndex()
        {
            return RefractiveIndexOfAir(GetDoubleCenterWavelength(TraceIndex.TRACE_CONDITION));
        }

        /// <summary>Vacuum wavelength [nm] of a wavelength in the medium of the measurement condition</summary>
        public double GetWaveLengthInVacume(double wl)
        {
            return IsAir(TraceIndex.TRACE_CONDITION) ? wl * RefractiveIndexOfAir(wl) : wl;
        }

        /// <summary>
        /// Correction [nm] to add to a wavelength of the trace (in the medium it was swept in) to show it in the
        /// medium of the measurement condition: 0 when they agree, else the air/vacuum difference at the trace's
        /// center wavelength
        /// </summary>
        public double GetAirVacCorrNum(TraceIndex t)
        {
            bool air = IsAir(t);
            if (air == IsAir(TraceIndex.TRACE_CONDITION))
            {
                return 0.0;
            }
            double center = GetDoubleCenterWavelength(t);
            double diff = center * (RefractiveIndexOfAir(center) - 1.0);
            return air ? diff : -diff;
        }

        #endregion

        #region Level scale

        public bool IsLogScale()
        {
            return GetParamValue(ParamDef.SET159_TRACETYPE) == 0;
        }

        public LevelScaleKind GetLevelScaleKind()
        {
            return IsLogScale() ? LevelScaleKind.LOG : LevelScaleKind.LIN;
        }

        /// <summary>
        /// Kind of a trace's levels: in the normalize display they are relative to the trace's peak
        /// (log: NORM, linear: percent)
        /// </summary>
        public LevelScaleKind GetLevelScaleKind(TraceIndex t)
        {
            if (IsNormalize())
            {
                return IsLogScale() ? LevelScaleKind.NORM : LevelScaleKind.Linear_PCT;
            }
            return GetLevelScaleKind();
        }

        public ParamDef GetRefIDLog()
        {
            return ParamDef.REF_LEVEL_LOG;
        }

        public ParamDef GetRefIDLinear()
        {
            return ParamDef.REF_LEVEL_LIN;
        }

        public ParamBase GetRefLevelParam()
        {
            return GetParameter(ParamDef.REF_LEVEL_LOG);
        }

        public ParamBase GetLinearLevelParam()
        {
            return GetParameter(ParamDef.REF_LEVEL_LIN);
        }

        /// <summary>Reference level parameter of the current scale (log or linear)</summary>
        public ParamBaseDoc GetRefLinLevelParam()
        {
            return GetParameter(IsLogScale() ? ParamDef.REF_LEVEL_LOG : ParamDef.REF_LEVEL_LIN);
        }

        /// <summary>
        /// Level range of the screen: log = reference level down 10 divisions; linear = 0 to reference
        /// </summary>
        public void GetScaleLevelMaxMin(ref double max, ref double min)
        {
            if (IsLogScale())
            {
                max = GetParamDouble(ParamDef.REF_LEVEL_LOG);
                min = max - 10.0 * GetParamDouble(ParamDef.SYS_LOG_LEVEL_DIVISION);
            }
            else
            {
                max = GetParamDouble(ParamDef.REF_LEVEL_LIN);
                min = 0.0;
            }
        }

        #endregion

        #region States

        public long GetMeasurementPhase()
        {
            return GetParamValue(ParamDef.OSA_MDL_MEASUREMENT_PHASE);
        }

        /// <summary>A sweep is running (the measurement phase is not stop = 0)</summary>
        public bool IsSweeping()
        {
            return GetMeasurementPhase() != 0;
        }

        public bool IsSweepStop()
        {
            return GetMeasurementPhase() == 0;
        }

        public WaveCalStat GetWaveCalStat() { return (WaveCalStat)GetParamValue(ParamDef.PARAM_APPLIED_WAVELENGTH_CALDATA); }
        public WaveCalStat GetExtWaveCalStat() { return (WaveCalStat)GetParamValue(ParamDef.PARAM_APPLIED_EXT_WAVELENGTH_CALDATA); }
        public ResCalStat GetResCalStat() { return (ResCalStat)GetParamValue(ParamDef.PARAM_APPLIED_RESOLUTION_CALDATA); }
        public AutoAlignStat GetAutoAlignStat() { return (AutoAlignStat)GetParamValue(ParamDef.PARAM_APPLIED_AUTOALIGN_CALDATA); }
        public ZeroCalStat GetAutoCalStat() { return (ZeroCalStat)GetParamValue(ParamDef.PARAM_APPLIED_AUTO_CALDATA); }
        public ZeroCalStat GetZeroCalStat() { return (ZeroCalStat)GetParamValue(ParamDef.PARAM_APPLIED_TOPLEVEL_ALIGN_CALDATA); }
        public RefreshSweepCalStat GetRefreshSweepCalStat() { return (RefreshSweepCalStat)GetParamValue(ParamDef.PARAM_APPLIED_REFRESH_SWEEP_CALDATA); }

        public long GetCalType()
        {
            return GetParamValue(ParamDef.CALICULATE_CAL_TYPE);
        }

        /// <summary>A calibration (wavelength, resolution, zero, auto align, auto cal, refresh) is running</summary>
        public bool IsCalExec()
        {
            return GetWaveCalStat() == WaveCalStat.RUNNING
                || GetExtWaveCalStat() == WaveCalStat.RUNNING
                || GetResCalStat() == ResCalStat.RUNNING
                || GetAutoAlignStat() == AutoAlignStat.RUNNING
                || GetAutoCalStat() == ZeroCalStat.RUNNING
                || GetZeroCalStat() == ZeroCalStat.RUNNING
                || GetRefreshSweepCalStat() == RefreshSweepCalStat.EXEC;
        }

        /// <summary>The power monitor runs (measurement phase = power-meter measurement)</summary>
        public bool IsPowerMonitorExec()
        {
            return GetMeasurementPhase() == (long)OSANotify.OSA_PWMTR_COMPLETE_MEAS;
        }

        public bool IsAutoMeasCal()
        {
            return GetParamValue(ParamDef.SYS_AUTO_MEASURE_STAT) != 0 || IsCalExec();
        }

        public bool IsPowerMonAutoMeasCal()
        {
            return IsPowerMonitorExec() || IsAutoMeasCal();
        }

        public bool IsPowerMonOnlyCalib()
        {
            return IsPowerMonitorExec() && !IsCalExec();
        }

        /// <summary>Single, repeat or interval sweep, power monitor or a calibration is running</summary>
        public bool IsSinRepIntPowAutCal()
        {
            return IsSweeping() || IsPowerMonitorExec() || IsCalExec();
        }

        public bool IsUncal()
        {
            return GetParamValue(UncalOnOffP.ID) != 0;
        }

        public bool IsZeroSpan()
        {
            return GetValueSpanWavelength(TraceIndex.TRACE_CONDITION) == 0;
        }

        public bool IsMarkerFreq()
        {
            return GetParamValue(ParamDef.PARAM_TRMK_UNIT) == 1;
        }

        /// <summary>Normalize display on (DSP NRM)</summary>
        public bool IsNormalize()
        {
            return GetParamValue(ParamDef.PRM_APP_PAR_LOG_NORMALIZE) != LogNorCmdType.NORMAL_MODE;
        }

        /// <summary>Zone marker shown: its switch reads 0 (ZMK WL), 1 when not shown (preset, ZMK ERS)</summary>
        public bool IsZoneMarkerOn()
        {
            return GetParamValue(ParamDef.ZONE_MARKER_ON_OFF) == 0;
        }

        public bool IsSearchOn()
        {
            return GetParamValue(ParamDef.PARAM_SEARCH_STATUS) != 0;
        }

        public bool IsAnalysisOn()
        {
            return GetParamValue(ParamDef.ANALYSIS_TYPE) != (long)AnalTypeList.OFF;
        }

        public bool IsAnalysisSpectrumPower()
        {
            return GetParamValue(ParamDef.ANALYSIS_TYPE) == (long)AnalTypeList.SPECTRALPOWER;
        }

        public bool IsApplicationOn()
        {
            return GetParamValue(ParamDef.APP_TYPE) != (long)AppTypeList.OFF;
        }

        public bool IsApplicationPMD()
        {
            return GetParamValue(ParamDef.APP_TYPE) == (long)AppTypeList.PM_DISPERSION;
        }

        public bool IsApplicationWDMFlt()
        {
            return GetParamValue(ParamDef.APP_TYPE) == (long)AppTypeList.WDM_FLT_ANALYSIS;
        }

        public bool IsOptAmp()
        {
            long app = GetParamValue(ParamDef.APP_TYPE);
            return app == (long)AppTypeList.OPTICAL_AMPLIFIER || app == (long)AppTypeList.MULTI_OPTICAL_AMPLIFIER;
        }

        public bool IsActTraceCalc()
        {
            return GetValueTraceType(TraceIndex.TRACE_NOT_SPECIFY) == (long)TraceType.CALCULATE;
        }

        /// <summary>The active trace is not displayed (display value 0 = displayed)</summary>
        public bool IsActTraceOff()
        {
            return GetValueTraceDisplay(TraceIndex.TRACE_NOT_SPECIFY) != (long)OSA_TRACE_STATUS.OSA_DISPLAY;
        }

        public bool HasDisplayOn()
        {
            for (int i = 0; i < TRACE_COUNT; i++)
            {
                if (GetValueTraceDisplay((TraceIndex)i) == (long)OSA_TRACE_STATUS.OSA_DISPLAY)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>No trace is written by the sweep (no trace has the attribute WRITE)</summary>
        public bool IsNoWriteTrace()
        {
            for (int i = 0; i < TRACE_COUNT; i++)
            {
                if (GetValueTraceType((TraceIndex)i) == (long)TraceType.WRITE)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A source trace for a calculated trace: the first trace that is not a calculated one and is
        /// neither the trace itself nor the other source
        /// </summary>
        public long GetCorrectCalculateTrace(long traceNo, long otherSource)
        {
            for (long i = 0; i < TRACE_COUNT; i++)
            {
                if (i != traceNo && i != otherSource && GetValueTraceType((TraceIndex)i) != (long)TraceType.CALCULATE)
                {
                    return i;
                }
            }
            return otherSource;
        }

        /// <summary>
        /// Marks the calculated traces that use the given trace as a source
        /// </summary>
        public void GetToBlankTracewhenActCalc(ref bool[] flags, long traceNo)
        {
            for (long i = 0; i < TRACE_COUNT && i < flags.Length; i++)
            {
                if (i != traceNo && GetValueTraceType((TraceIndex)i) == (long)TraceType.CALCULATE
                    && (GetValueCaluclateTrace1((TraceIndex)i) == traceNo || GetValueCaluclateTrace2((TraceIndex)i) == traceNo))
                {
                    flags[i] = true;
                }
            }
        }

        public bool IsAllflagsfalse(bool[] flags)
        {
            foreach (bool flag in flags)
            {
                if (flag)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
