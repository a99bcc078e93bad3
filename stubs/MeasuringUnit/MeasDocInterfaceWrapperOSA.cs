// Stand-in for the measuring unit (measurement module interface MeasDocInterfaceWrapperOSA).
// Takes the document's settings, sweeps the "light" read from OSA_SPECTRUM (see SpectrumSource),
// and reports traces, peak/dip lists, analysis and application results and calibration status
// through the MeasNotice event. All work runs in order on one worker thread (the unit's FIFO);
// notices are raised on that thread.
using System;
using System.Collections.Generic;
using System.Threading;
using MeasuringUnit;

namespace OsaClassLibrary
{
    public partial class MeasDocInterfaceWrapperOSA
    {
        #region Codes and notices
        /// <summary>Return codes of the unit's calls (0 = no error).</summary>
        public const int ERR_NONE = 0;
        public const int ERR_NOT_OPEN = 1;
        public const int ERR_BUSY = 2;
        public const int ERR_PARAMETER = 3;
        /// <summary>The sweep found no readable spectrum (OSA_SPECTRUM unset, missing or unreadable).</summary>
        public const int ERR_NO_SPECTRUM = 4;
        public const int ERR_NO_DATA = 5;

        /// <summary>Number of requests the unit's FIFO can hold.</summary>
        public const int FIFO_SIZE = 256;

        /// <summary>Time a recalculation of the results takes, in ms.</summary>
        private const int CALCULATION_MS = 20;

        /// <summary>Sweep modes.</summary>
        public enum OSA_SWEEP_MODE
        {
            SINGLE = 0,
            REPEAT = 1,
            POWER_MONITOR = 2
        }

        /// <summary>Calibrations, numbered as the optical-unit status object IDs.</summary>
        public enum OSA_CAL_KIND
        {
            WAVELENGTH = 0,
            RESOLUTION = 1,
            AUTO_ALIGN = 2,
            AUTO_ZERO = 3,
            ZERO = 4,
            VIDEO_AMP_OFFSET = 5,
            REFRESH = 6
        }

        public enum OSA_NOTICE_KIND
        {
            /// <summary>Trace data of a sweep (or the sweep's failure); PeakList and Result (ResultAutoMeas) of the sweep.</summary>
            TRACE,
            /// <summary>Peak and dip lists of the latest trace.</summary>
            SEARCH,
            /// <summary>Analysis result (Result* of the analysis type set).</summary>
            ANALYSIS,
            /// <summary>Application result (Result* of the application type set).</summary>
            APPLICATION,
            /// <summary>Power monitor reading (ResultPowerMonitor).</summary>
            POWER_MONITOR,
            /// <summary>Calibration finished (CalKind, CalOk, CalResult).</summary>
            CALIBRATION,
            /// <summary>Answer to protocol data is ready (Size); read it with GetProtocolData.</summary>
            PROTOCOL
        }

        /// <summary>What the unit reports to the document.</summary>
        public class OSA_MEAS_NOTICE
        {
            public OSA_NOTICE_KIND Kind;
            public int SweepID;
            public int TraceNo;
            public int StartPoint;
            public int StopPoint;
            public bool Error;
            public int ErrorCode;
            public string ErrorText;
            public OSA_MEAS_NOTICE_DETAIL_TRACE Detail;
            public OSA_TRACE_DATA[] TraceData;
            /// <summary>TRACE: peak point of each trace the unit holds (-1: none), the normalize display's reference.</summary>
            public int[] NormalizePeak;
            public int AverageCounter;
            public bool SweepCountExpire;
            public OSA_SEARCH_RESULT PeakList;
            public OSA_SEARCH_RESULT DipList;
            public object Result;
            public OSA_CAL_KIND CalKind;
            public bool CalOk;
            public OSA_CALIB_RESULT CalResult;
            public bool CalCancelled;
            public int Size;
        }

        public delegate void MeasNoticeHandler(OSA_MEAS_NOTICE notice);

        /// <summary>Raised on the unit's worker thread.</summary>
        public event MeasNoticeHandler MeasNotice;
        #endregion

        #region State
        private readonly object m_Lock = new object();
        private readonly Queue<Action> m_Fifo = new Queue<Action>();
        private Thread m_Worker;
        private bool m_Open;

        private OSA_SET_PARAMS m_SetParams;
        private OSA_TRACE_PARAMS m_TraceParams;
        private OSA_ANAL_PARAMS m_AnalParams;
        private OSA_TEST_PARAMS m_TestParams;
        private OSA_GRAPH_PARAMS m_GraphParams;
        private int m_SearchShift;
        private double m_RefractiveIndex;

        private double m_StartNm = 1200.0;
        private double m_StopNm = 1700.0;
        /// <summary>The range was handed in vacuum wavelengths (SetWaveParameter), not in air (SetSweepRange).</summary>
        private bool m_RangeInVacuum;
        private int m_Points = 1001;
        private double m_ResolutionNm;

        private readonly SpectrumSource m_Source = new SpectrumSource();
        private volatile int m_RunningSweepID = -1;
        /// <summary>Requests queued or running that end by themselves (all but repeat and power-monitor sweeps).</summary>
        private int m_FiniteJobs;
        /// <summary>A power-monitor run has not reported its first reading yet (the document completes the
        /// power monitor's start with that reading).</summary>
        private bool m_PowerMonitorPending;
        /// <summary>The units open in this process.</summary>
        private static readonly List<MeasDocInterfaceWrapperOSA> s_OpenUnits = new List<MeasDocInterfaceWrapperOSA>();
        private volatile bool m_Sweeping;
        private int m_AmpSweepIndex;
        private double[] m_AmpInputLevel;

        /// <summary>Latest swept trace (wavelength nm, level dBm); null before the first good sweep.</summary>
        private SweptTrace m_LastTrace;
        private int m_LastTraceNo;
        /// <summary>Trace and settings of the results last reported.</summary>
        private SweptTrace m_ReportedTrace;
        private OSA_ANAL_PARAMS m_ReportedAnal;
        private OSA_ZONEMARKER_PARAMS m_ReportedZone;
        private OSA_TEST_PARAMS m_ReportedTest;
        private readonly Dictionary<int, SavedTrace> m_Saved = new Dictionary<int, SavedTrace>();
        /// <summary>Storage (MAX/MIN/AVS) per trace since it began or was cleared.</summary>
        private readonly Dictionary<int, HeldTrace> m_Held = new Dictionary<int, HeldTrace>();
        private OSA_CALIB_RESULT m_CalibResult;
        private bool m_CalibValid;
        private readonly Dictionary<OSA_CAL_KIND, bool> m_CalCancel = new Dictionary<OSA_CAL_KIND, bool>();

        private readonly Dictionary<long, int> m_Fram = new Dictionary<long, int>();
        private readonly Queue<ProtocolData> m_Protocol = new Queue<ProtocolData>();

        private sealed class ProtocolData
        {
            public readonly uint Code;
            public readonly int Size;
            public readonly int[] Words;

            public ProtocolData(uint code, int size, int[] words)
            {
                Code = code;
                Size = size;
                Words = words;
            }
        }

        private sealed class HeldTrace
        {
            public int Mode;
            public double[] Level;
            public int Count;
        }

        private sealed class SavedTrace
        {
            public OSA_TRACE_DATA[] Data;
            public int StopPoint;
            public bool Error;
            /// <summary>Range (nm) the data was taken on.</summary>
            public double StartNm;
            public double StopNm;
        }
        #endregion

        #region Open / close
        public MeasDocInterfaceWrapperOSA()
        {
            m_TraceParams.nActiveTrace = 0;
        }

        public bool IsOpen { get { return m_Open; } }

        public int Open()
        {
            lock (m_Lock)
            {
                if (m_Open)
                {
                    return ERR_NONE;
                }
                m_Open = true;
                m_Worker = new Thread(WorkerLoop);
                m_Worker.IsBackground = true;
                m_Worker.Name = "MeasuringUnit";
                m_Worker.Start();
            }
            lock (s_OpenUnits)
            {
                s_OpenUnits.Add(this);
            }
            return ERR_NONE;
        }

        public int Close()
        {
            Thread worker;
            lock (m_Lock)
            {
                if (!m_Open)
                {
                    return ERR_NONE;
                }
                m_Open = false;
                m_RunningSweepID = -1;
                m_Fifo.Clear();
                m_FiniteJobs = 0;
                m_PowerMonitorPending = false;
                Monitor.PulseAll(m_Lock);
                worker = m_Worker;
                m_Worker = null;
            }
            if (worker != null && worker != Thread.CurrentThread)
            {
                worker.Join(2000);
            }
            lock (s_OpenUnits)
            {
                s_OpenUnits.Remove(this);
            }
            return ERR_NONE;
        }
        #endregion

        #region Settings
        public int SetParams(OSA_SET_PARAMS_EVENT setEvent, ref OSA_SET_PARAMS param)
        {
            lock (m_Lock)
            {
                m_SetParams = param;
            }
            return ERR_NONE;
        }

        public int SetTraceParams(ref OSA_TRACE_PARAMS param)
        {
            lock (m_Lock)
            {
                m_TraceParams = param;
            }
            // a trace set to CALC (or new operands) is calculated from the traces held
            Post(delegate { NotifyCalcTraces(); ReadActiveTrace(); });
            return ERR_NONE;
        }

        /// <summary>
        /// A held active trace other than the one read becomes the trace that searches, analyses and applications
        /// read, on its own range.
        /// </summary>
        private void ReadActiveTrace()
        {
            lock (m_Lock)
            {
                SavedTrace s;
                if (m_TraceParams.nActiveTrace != m_LastTraceNo && m_Saved.TryGetValue(m_TraceParams.nActiveTrace, out s))
                {
                    m_LastTrace = ToSweptTrace(s);
                    m_LastTraceNo = m_TraceParams.nActiveTrace;
                }
            }
        }

        /// <summary>Held data as a swept trace: on its range, levels in dBm (under m_Lock).</summary>
        private SweptTrace ToSweptTrace(SavedTrace s)
        {
            SweptTrace t = new SweptTrace();
            t.Wavelength = DCntlLib.SweepGrid.Wavelengths(s.StartNm, s.StopNm, s.StopPoint + 1);
            t.Level = new double[s.StopPoint + 1];
            for (int i = 0; i <= s.StopPoint; i++)
            {
                t.Level[i] = DCntlLibraryCs.Utilities.MwToDbm(s.Data[i].dTraceData);
            }
            t.ResolutionNm = m_ResolutionNm > 0 ? m_ResolutionNm : t.Step;
            return t;
        }

        /// <summary>
        /// Trace math: each CALC trace is its operand trace 1 over its operand trace 2 (linear; in dB:
        /// trace 1 - trace 2), from the traces held; held and reported as a trace outside a sweep (SweepID -1).
        /// </summary>
        private void NotifyCalcTraces()
        {
            List<OSA_MEAS_NOTICE> notices = new List<OSA_MEAS_NOTICE>();
            lock (m_Lock)
            {
                OSA_TRACE_PARAMS p = m_TraceParams;
                if (p.nTraceType == null || p.nCalculateTrace1 == null || p.nCalculateTrace2 == null)
                {
                    return;
                }
                for (int t = 0; t < p.nTraceType.Length; t++)
                {
                    SavedTrace a, b;
                    if (p.nTraceType[t] != (int)TraceType.CALCULATE
                        || !m_Saved.TryGetValue(p.nCalculateTrace1[t], out a)
                        || !m_Saved.TryGetValue(p.nCalculateTrace2[t], out b)
                        || a.StopPoint != b.StopPoint)
                    {
                        continue;
                    }
                    OSA_TRACE_DATA[] data = new OSA_TRACE_DATA[a.Data.Length];
                    for (int i = 0; i <= a.StopPoint && i < data.Length; i++)
                    {
                        data[i].bTraceDataValid = a.Data[i].bTraceDataValid && b.Data[i].bTraceDataValid && b.Data[i].dTraceData > 0;
                        data[i].dTraceData = data[i].bTraceDataValid ? a.Data[i].dTraceData / b.Data[i].dTraceData : 0;
                    }
                    SavedTrace c = new SavedTrace();
                    c.Data = (OSA_TRACE_DATA[])data.Clone();
                    c.StopPoint = a.StopPoint;
                    c.Error = a.Error || b.Error;
                    c.StartNm = a.StartNm;
                    c.StopNm = a.StopNm;
                    m_Saved[t] = c;
                    OSA_MEAS_NOTICE n = new OSA_MEAS_NOTICE();
                    n.Kind = OSA_NOTICE_KIND.TRACE;
                    n.SweepID = -1;
                    n.TraceNo = t;
                    n.StartPoint = 0;
                    n.StopPoint = a.StopPoint;
                    n.Error = c.Error;
                    n.TraceData = data;
                    n.NormalizePeak = NormalizePeaks();
                    notices.Add(n);
                }
            }
            foreach (OSA_MEAS_NOTICE n in notices)
            {
                Raise(n);
            }
        }

        public int SetGraphParams(ref OSA_GRAPH_PARAMS param)
        {
            lock (m_Lock)
            {
                m_GraphParams = param;
            }
            return ERR_NONE;
        }

        public int SetAnalysisParams(ref OSA_ANAL_PARAMS param)
        {
            lock (m_Lock)
            {
                m_AnalParams = param;
            }
            return ERR_NONE;
        }

        public int SetTestParams(ref OSA_TEST_PARAMS param)
        {
            lock (m_Lock)
            {
                if (param.nApplicationType != m_TestParams.nApplicationType)
                {
                    // an amplifier test starts with its input sweep on the first spectrum file
                    m_AmpSweepIndex = 0;
                    m_AmpInputLevel = null;
                    if (MeasurementAnalysis.IsAmplifierTest(param.nApplicationType))
                    {
                        m_Source.Restart();
                    }
                }
                m_TestParams = param;
            }
            return ERR_NONE;
        }

        /// <summary>Sets the peak search excursion (0.01 dB) and searches the latest trace again.</summary>
        public int SetSearchParams(int searchShift)
        {
            lock (m_Lock)
            {
                m_SearchShift = searchShift;
            }
            Post(delegate { NotifySearch(m_LastTrace, -1); });
            return ERR_NONE;
        }

        /// <summary>Sweep range in nm in air (as the document set it) and number of sampling points.</summary>
        public int SetSweepRange(double startNm, double stopNm, int points)
        {
            if (points < 1 || double.IsNaN(startNm) || double.IsNaN(stopNm))
            {
                return ERR_PARAMETER;
            }
            lock (m_Lock)
            {
                m_StartNm = Math.Min(startNm, stopNm);
                m_StopNm = Math.Max(startNm, stopNm);
                m_Points = points;
                m_RangeInVacuum = false;
            }
            return ERR_NONE;
        }

        /// <summary>Sweep range as from/to/center/span in nm (vacuum); from/to win when they differ.</summary>
        public int SetWaveParameter(double fromNm, double toNm, double centerNm, double spanNm)
        {
            lock (m_Lock)
            {
                if (toNm > fromNm)
                {
                    m_StartNm = fromNm;
                    m_StopNm = toNm;
                }
                else if (spanNm >= 0)
                {
                    m_StartNm = centerNm - spanNm / 2;
                    m_StopNm = centerNm + spanNm / 2;
                }
                m_RangeInVacuum = true;
            }
            return ERR_NONE;
        }

        /// <summary>Measurement resolution in nm (0 = the sampling step).</summary>
        public int SetResolution(double resolutionNm)
        {
            lock (m_Lock)
            {
                m_ResolutionNm = resolutionNm > 0 ? resolutionNm : 0;
            }
            return ERR_NONE;
        }

        public int SetRefractiveIndex(double index)
        {
            lock (m_Lock)
            {
                m_RefractiveIndex = index;
            }
            return ERR_NONE;
        }

        /// <summary>Recomputes search, analysis and application results on the latest trace.</summary>
        public int CalculateMeasure()
        {
            Post(delegate
            {
                lock (m_Lock)
                {
                    // the time a calculation takes: settings sent meanwhile (the rest of a run of settings) are taken in
                    Monitor.Wait(m_Lock, CALCULATION_MS);
                }
                SweptTrace t = m_LastTrace;
                if (t != null)
                {
                    NotifySearch(t, -1);
                    NotifyResults(t, -1, false);
                }
            });
            return ERR_NONE;
        }
        #endregion

        #region Sweep
        /// <summary>Number of free places in the unit's request FIFO.</summary>
        public int GetFIFOEmptySize()
        {
            lock (m_Lock)
            {
                return FIFO_SIZE - m_Fifo.Count;
            }
        }

        /// <summary>
        /// Starts a sweep run. SINGLE reports one sweep (SweepCountExpire set); REPEAT and POWER_MONITOR
        /// sweep again until SweepStop or the next SweepStart. Trace and results come through MeasNotice.
        /// </summary>
        public int SweepStart(int sweepID, OSA_SWEEP_MODE mode)
        {
            lock (m_Lock)
            {
                if (!m_Open)
                {
                    return ERR_NOT_OPEN;
                }
                if (m_Fifo.Count >= FIFO_SIZE)
                {
                    return ERR_BUSY;
                }
                m_RunningSweepID = sweepID;
                m_Sweeping = true;
                m_PowerMonitorPending = mode == OSA_SWEEP_MODE.POWER_MONITOR;
            }
            return Post(delegate { RunSweep(sweepID, mode); }, mode == OSA_SWEEP_MODE.SINGLE);
        }

        /// <summary>
        /// true while an open unit has requests that end by themselves queued or running (a single sweep,
        /// a calibration, a search); repeat and power-monitor sweeps run until stopped and do not count,
        /// but for a power monitor's first reading.
        /// </summary>
        public static bool Busy
        {
            get
            {
                lock (s_OpenUnits)
                {
                    foreach (MeasDocInterfaceWrapperOSA unit in s_OpenUnits)
                    {
                        lock (unit.m_Lock)
                        {
                            if (unit.m_FiniteJobs > 0 || unit.m_PowerMonitorPending)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>Stops the sweep run; also cancels the calibrations that sweep (wavelength, alignment).</summary>
        public int SweepStop()
        {
            lock (m_Lock)
            {
                m_RunningSweepID = -1;
                m_Sweeping = false;
                m_PowerMonitorPending = false;
                m_CalCancel[OSA_CAL_KIND.WAVELENGTH] = true;
                m_CalCancel[OSA_CAL_KIND.AUTO_ALIGN] = true;
                Monitor.PulseAll(m_Lock);
            }
            return ERR_NONE;
        }

        /// <summary>Clears the traces held by the unit for the flagged trace numbers.</summary>
        public int ClearTrace(bool[] flags)
        {
            lock (m_Lock)
            {
                if (flags == null)
                {
                    m_Saved.Clear();
                    m_Held.Clear();
                    m_LastTrace = null;
                    return ERR_NONE;
                }
                for (int i = 0; i < flags.Length; i++)
                {
                    if (flags[i])
                    {
                        m_Saved.Remove(i);
                        m_Held.Remove(i);
                        if (i == m_LastTraceNo)
                        {
                            m_LastTrace = null;
                        }
                    }
                }
            }
            return ERR_NONE;
        }

        /// <summary>Copy of the last data swept into trace traceNo; ERR_NO_DATA when there is none.</summary>
        public int ReadTraceData(int traceNo, out OSA_TRACE_DATA[] data, out int stopPoint, out bool error)
        {
            lock (m_Lock)
            {
                SavedTrace s;
                if (!m_Saved.TryGetValue(traceNo, out s))
                {
                    data = null;
                    stopPoint = -1;
                    error = false;
                    return ERR_NO_DATA;
                }
                data = (OSA_TRACE_DATA[])s.Data.Clone();
                stopPoint = s.StopPoint;
                error = s.Error;
            }
            return ERR_NONE;
        }

        /// <summary>
        /// Takes data (a recalled trace) as the data of trace traceNo, as a sweep into it would, and reports it
        /// outside a sweep (SweepID -1); the next sweep into the trace replaces it. Written into the active trace,
        /// it is the trace that searches, analyses and applications read, on the sweep range as last set.
        /// </summary>
        public int WriteTraceData(int traceNo, OSA_TRACE_DATA[] data, int stopPoint)
        {
            if (data == null || stopPoint < 0 || stopPoint >= data.Length)
            {
                return ERR_PARAMETER;
            }
            OSA_TRACE_DATA[] copy = (OSA_TRACE_DATA[])data.Clone();
            return Post(delegate
            {
                OSA_MEAS_NOTICE n = new OSA_MEAS_NOTICE();
                lock (m_Lock)
                {
                    SavedTrace s = new SavedTrace();
                    s.Data = copy;
                    s.StopPoint = stopPoint;
                    s.Error = false;
                    s.StartNm = m_StartNm;
                    s.StopNm = m_StopNm;
                    m_Saved[traceNo] = s;
                    n.NormalizePeak = NormalizePeaks();
                    if (traceNo == m_TraceParams.nActiveTrace)
                    {
                        m_LastTrace = ToSweptTrace(s);
                        m_LastTraceNo = traceNo;
                    }
                }
                n.Kind = OSA_NOTICE_KIND.TRACE;
                n.SweepID = -1;
                n.TraceNo = traceNo;
                n.StartPoint = 0;
                n.StopPoint = stopPoint;
                n.TraceData = (OSA_TRACE_DATA[])copy.Clone();
                Raise(n);
            });
        }

        private void RunSweep(int sweepID, OSA_SWEEP_MODE mode)
        {
            RunSweep(sweepID, mode, 0);
        }

        private void RunSweep(int sweepID, OSA_SWEEP_MODE mode, int sweepsDone)
        {
            int sweepNo = sweepsDone;
            while (true)
            {
                double start, stop, res;
                int points, traceNo;
                lock (m_Lock)
                {
                    if (!m_Open || m_RunningSweepID != sweepID)
                    {
                        return;
                    }
                    start = m_StartNm;
                    stop = m_StopNm;
                    points = m_Points;
                    res = m_ResolutionNm;
                    traceNo = m_TraceParams.nActiveTrace;
                }
                sweepNo++;
                bool last = mode == OSA_SWEEP_MODE.SINGLE;
                SweptTrace trace = SweepOnce(start, stop, mode == OSA_SWEEP_MODE.POWER_MONITOR ? 0 : points, res);
                lock (m_Lock)
                {
                    if (m_RunningSweepID != sweepID)
                    {
                        // stopped while sweeping: the unfinished sweep's data is dropped
                        return;
                    }
                }
                if (trace == null)
                {
                    lock (m_Lock)
                    {
                        if (m_RunningSweepID == sweepID)
                        {
                            m_Sweeping = false;
                            m_RunningSweepID = -1;
                            m_PowerMonitorPending = false;
                        }
                    }
                    OSA_MEAS_NOTICE err = new OSA_MEAS_NOTICE();
                    err.Kind = OSA_NOTICE_KIND.TRACE;
                    err.SweepID = sweepID;
                    err.TraceNo = traceNo;
                    err.Error = true;
                    err.ErrorCode = ERR_NO_SPECTRUM;
                    err.ErrorText = m_Source.LastError;
                    err.StartPoint = 0;
                    err.StopPoint = points - 1;
                    err.Detail = OSA_MEAS_NOTICE_DETAIL_TRACE.WaveComplete | OSA_MEAS_NOTICE_DETAIL_TRACE.AllComplete;
                    err.TraceData = new OSA_TRACE_DATA[points];
                    err.AverageCounter = sweepNo;
                    err.SweepCountExpire = true;
                    Raise(err);
                    return;
                }
                if (mode == OSA_SWEEP_MODE.POWER_MONITOR)
                {
                    OSA_MEAS_NOTICE pm = new OSA_MEAS_NOTICE();
                    pm.Kind = OSA_NOTICE_KIND.POWER_MONITOR;
                    pm.SweepID = sweepID;
                    pm.Result = MeasurementAnalysis.PowerMonitor(trace);
                    Raise(pm);
                    lock (m_Lock)
                    {
                        m_PowerMonitorPending = false;
                    }
                }
                else
                {
                    HoldStorage(trace, traceNo);
                    OSA_TRACE_DATA[] data = trace.ToTraceData();
                    int[] peaks;
                    lock (m_Lock)
                    {
                        m_LastTrace = trace;
                        m_LastTraceNo = traceNo;
                        SavedTrace s = new SavedTrace();
                        s.Data = (OSA_TRACE_DATA[])data.Clone();
                        s.StopPoint = points - 1;
                        s.Error = false;
                        s.StartNm = start;
                        s.StopNm = stop;
                        m_Saved[traceNo] = s;
                        peaks = NormalizePeaks();
                        if (last && m_RunningSweepID == sweepID)
                        {
                            m_Sweeping = false;
                        }
                    }
                    OSA_MEAS_NOTICE n = new OSA_MEAS_NOTICE();
                    n.Kind = OSA_NOTICE_KIND.TRACE;
                    n.SweepID = sweepID;
                    n.TraceNo = traceNo;
                    n.StartPoint = 0;
                    n.StopPoint = points - 1;
                    n.Detail = OSA_MEAS_NOTICE_DETAIL_TRACE.From_Head | OSA_MEAS_NOTICE_DETAIL_TRACE.WaveComplete;
                    if (last)
                    {
                        n.Detail |= OSA_MEAS_NOTICE_DETAIL_TRACE.AllComplete;
                    }
                    n.TraceData = data;
                    n.NormalizePeak = peaks;
                    n.AverageCounter = sweepNo;
                    n.SweepCountExpire = last;
                    n.PeakList = MeasurementAnalysis.Search(trace.Level, SearchExcursion(), false);
                    n.Result = MeasurementAnalysis.AutoMeasure(trace);
                    Raise(n);
                    NotifySearch(trace, sweepID);
                    NotifyCalcTraces();
                    NotifyResults(trace, sweepID, true);
                }
                if (last)
                {
                    lock (m_Lock)
                    {
                        if (m_RunningSweepID == sweepID)
                        {
                            m_RunningSweepID = -1;
                        }
                    }
                    return;
                }
                lock (m_Lock)
                {
                    // the time one sweep takes; also lets queued requests (stop, settings) in
                    if (m_RunningSweepID == sweepID && m_Open)
                    {
                        Monitor.Wait(m_Lock, 100);
                    }
                    if (m_Fifo.Count > 0 && m_RunningSweepID == sweepID)
                    {
                        // continue after the queued requests
                        int done = sweepNo;
                        m_Fifo.Enqueue(delegate { RunSweep(sweepID, mode, done); });
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Storage of the trace swept into: MAX/MIN hold the point-wise maximum/minimum of the sweeps since the
        /// storage began or was cleared, AVS their running average (linear) over the trace's sweep average count;
        /// the swept levels become the held levels. OFF and OVL (overlap, a display of the sweeps) hold nothing.
        /// </summary>
        private void HoldStorage(SweptTrace trace, int traceNo)
        {
            lock (m_Lock)
            {
                OSA_TRACE_PARAMS p = m_TraceParams;
                int mode = p.nStrageMode != null && traceNo < p.nStrageMode.Length ? p.nStrageMode[traceNo] : 0;
                HeldTrace h;
                if (mode != StrageMode.MAX_TRACE_HOLD && mode != StrageMode.MIN_TRACE_HOLD && mode != StrageMode.ENERGY_DENSITY_HOLD)
                {
                    m_Held.Remove(traceNo);
                    return;
                }
                if (!m_Held.TryGetValue(traceNo, out h) || h.Mode != mode || h.Level.Length != trace.Count)
                {
                    h = new HeldTrace();
                    h.Mode = mode;
                    h.Level = (double[])trace.Level.Clone();
                    h.Count = 1;
                    m_Held[traceNo] = h;
                    return;
                }
                int average = p.nSweepAverage != null && traceNo < p.nSweepAverage.Length ? p.nSweepAverage[traceNo] : 1;
                h.Count = Math.Min(h.Count + 1, Math.Max(average, 1));
                for (int i = 0; i < trace.Count; i++)
                {
                    if (mode == StrageMode.MAX_TRACE_HOLD)
                    {
                        h.Level[i] = Math.Max(h.Level[i], trace.Level[i]);
                    }
                    else if (mode == StrageMode.MIN_TRACE_HOLD)
                    {
                        h.Level[i] = Math.Min(h.Level[i], trace.Level[i]);
                    }
                    else
                    {
                        double held = DCntlLibraryCs.Utilities.DbmToMw(h.Level[i]);
                        held += (DCntlLibraryCs.Utilities.DbmToMw(trace.Level[i]) - held) / h.Count;
                        h.Level[i] = DCntlLibraryCs.Utilities.MwToDbm(held);
                    }
                }
                Array.Copy(h.Level, trace.Level, trace.Count);
            }
        }

        /// <summary>
        /// One sweep: the spectrum (vacuum wavelengths) resampled to the sweep points, which are in air unless the
        /// range was handed in vacuum; the wavelength and level offsets (0.01 nm, 0.01 dB) shift the trace. Null
        /// when there is no spectrum. With 0 points (the power monitor) the range is taken at the spectrum's finest
        /// spacing, so that a narrow line is not lost between points.
        /// </summary>
        private SweptTrace SweepOnce(double startNm, double stopNm, int points, double resNm)
        {
            Spectrum s = m_Source.NextSweep();
            if (s == null)
            {
                return null;
            }
            if (points == 0)
            {
                double fine = stopNm - startNm;
                for (int i = 1; i < s.Wavelength.Length; i++)
                {
                    double d = s.Wavelength[i] - s.Wavelength[i - 1];
                    if (d > 0 && d < fine)
                    {
                        fine = d;
                    }
                }
                points = fine > 0 ? (int)Math.Ceiling((stopNm - startNm) / fine) + 1 : 1;
            }
            double index, wlOffset, levelOffset;
            lock (m_Lock)
            {
                index = m_RangeInVacuum ? 1.0
                    : (m_RefractiveIndex > 1.0 ? m_RefractiveIndex : ParamLib.RefractiveIndexOfAir((startNm + stopNm) / 2));
                wlOffset = m_SetParams.Calib.nWlOffset / 100.0;
                levelOffset = m_SetParams.Calib.nLevelOffset / 100.0;
            }
            SweptTrace t = new SweptTrace();
            t.Wavelength = DCntlLib.SweepGrid.Wavelengths(startNm, stopNm, points);
            double[] light = new double[points];
            for (int i = 0; i < points; i++)
            {
                light[i] = (t.Wavelength[i] - wlOffset) * index;
            }
            t.Level = SpectrumSource.Resample(s, light);
            for (int i = 0; i < points; i++)
            {
                // outside the file's wavelengths there is no light: the unit sees its floor
                if (light[i] < s.Wavelength[0] || light[i] > s.Wavelength[s.Wavelength.Length - 1])
                {
                    t.Level[i] = DCntlLibraryCs.Utilities.MwToDbm(0.0);
                }
                t.Level[i] += levelOffset;
            }
            t.ResolutionNm = resNm > 0 ? resNm : t.Step;
            return t;
        }
        #endregion

        #region Results
        private void NotifySearch(SweptTrace trace, int sweepID)
        {
            if (trace == null)
            {
                return;
            }
            double excursion = SearchExcursion();
            OSA_MEAS_NOTICE n = new OSA_MEAS_NOTICE();
            n.Kind = OSA_NOTICE_KIND.SEARCH;
            n.SweepID = sweepID;
            n.PeakList = MeasurementAnalysis.Search(trace.Level, excursion, false);
            n.DipList = MeasurementAnalysis.Search(trace.Level, excursion, true);
            Raise(n);
        }

        /// <summary>Peak search excursion in dB (the search shift is in 0.01 dB).</summary>
        private double SearchExcursion()
        {
            lock (m_Lock)
            {
                return m_SearchShift > 0 ? m_SearchShift / 100.0 : 0.0;
            }
        }

        private void NotifyResults(SweptTrace trace, int sweepID, bool newSweep)
        {
            OSA_ANAL_PARAMS anal;
            OSA_TEST_PARAMS test;
            OSA_ZONEMARKER_PARAMS zone;
            bool sameAnal, sameTest;
            lock (m_Lock)
            {
                anal = m_AnalParams;
                zone = m_GraphParams.Zonemarker;
                test = m_TestParams;
                // a recalculation on the trace last reported reports only the results whose settings changed
                bool sameTrace = !newSweep && trace == m_ReportedTrace;
                sameAnal = sameTrace && anal.Equals(m_ReportedAnal) && zone.Equals(m_ReportedZone);
                sameTest = sameTrace && test.Equals(m_ReportedTest);
                m_ReportedTrace = trace;
                m_ReportedAnal = anal;
                m_ReportedZone = zone;
                m_ReportedTest = test;
            }
            object analysis = sameAnal ? null : MeasurementAnalysis.Analysis(MeasurementAnalysis.InZone(trace, ref zone), ref anal);
            if (analysis != null)
            {
                OSA_MEAS_NOTICE n = new OSA_MEAS_NOTICE();
                n.Kind = OSA_NOTICE_KIND.ANALYSIS;
                n.SweepID = sweepID;
                n.Result = analysis;
                Raise(n);
            }
            if (sameTest)
            {
                return;
            }
            object application = null;
            if (MeasurementAnalysis.IsAmplifierTest(test.nApplicationType))
            {
                // the amplifier tests sweep the input first, then the output
                if (newSweep)
                {
                    lock (m_Lock)
                    {
                        if (m_AmpSweepIndex % 2 == 0)
                        {
                            m_AmpInputLevel = (double[])trace.Level.Clone();
                            m_AmpSweepIndex++;
                            return;
                        }
                        m_AmpSweepIndex++;
                    }
                }
                double[] input = m_AmpInputLevel;
                if (input == null || input.Length != trace.Level.Length)
                {
                    return;
                }
                application = MeasurementAnalysis.Amplifier(trace, input, ref test);
            }
            else
            {
                application = MeasurementAnalysis.Application(trace, ref test);
            }
            if (application != null)
            {
                OSA_MEAS_NOTICE n = new OSA_MEAS_NOTICE();
                n.Kind = OSA_NOTICE_KIND.APPLICATION;
                n.SweepID = sweepID;
                n.Result = application;
                Raise(n);
            }
        }
        #endregion

        #region Calibration
        /// <summary>
        /// Starts a calibration; its end (CalOk, CalResult) comes through MeasNotice.
        /// Wavelength, resolution and auto-alignment calibrations measure the spectrum; they fail
        /// without one. Zero, auto-zero, refresh and video-amp offset need no light.
        /// </summary>
        public int ExecuteCalibration(OSA_CAL_KIND kind)
        {
            lock (m_Lock)
            {
                if (!m_Open)
                {
                    return ERR_NOT_OPEN;
                }
                m_CalCancel[kind] = false;
            }
            return Post(delegate { RunCalibration(kind); });
        }

        public int CancelCalibration(OSA_CAL_KIND kind)
        {
            lock (m_Lock)
            {
                m_CalCancel[kind] = true;
            }
            return ERR_NONE;
        }

        /// <summary>Returns a calibration to its initial state (forgets what it measured).</summary>
        public int InitializeCalibration(OSA_CAL_KIND kind)
        {
            lock (m_Lock)
            {
                if (kind == OSA_CAL_KIND.RESOLUTION)
                {
                    m_CalibResult.nResCalibK2 = 0;
                }
                else if (kind == OSA_CAL_KIND.WAVELENGTH)
                {
                    m_CalibResult.nTemperature = 0;
                    m_CalibResult.nPressure = 0;
                }
                m_CalCancel[kind] = true;
            }
            return ERR_NONE;
        }

        /// <summary>Correction data of the last calibration; ERR_NO_DATA before any.</summary>
        public int ReadCalibrationDatas(out OSA_CALIB_RESULT result)
        {
            lock (m_Lock)
            {
                result = m_CalibResult;
                return m_CalibValid ? ERR_NONE : ERR_NO_DATA;
            }
        }

        private void RunCalibration(OSA_CAL_KIND kind)
        {
            bool ok = true;
            OSA_CALIB_RESULT calib;
            lock (m_Lock)
            {
                calib = m_CalibResult;
            }
            if (kind == OSA_CAL_KIND.WAVELENGTH || kind == OSA_CAL_KIND.RESOLUTION || kind == OSA_CAL_KIND.AUTO_ALIGN)
            {
                double start, stop, res;
                int points;
                lock (m_Lock)
                {
                    start = m_StartNm;
                    stop = m_StopNm;
                    points = m_Points;
                    res = m_ResolutionNm;
                }
                SweptTrace t = SweepOnce(start, stop, points, res);
                ok = t != null;
                if (ok && kind == OSA_CAL_KIND.RESOLUTION)
                {
                    // K2: measured 3 dB width of the reference line in pm
                    double w = MeasurementAnalysis.NdbWidth(t, 3.0);
                    calib.nResCalibK2 = (int)Math.Round(w * 1000.0);
                }
            }
            bool cancelled;
            lock (m_Lock)
            {
                m_CalCancel.TryGetValue(kind, out cancelled);
                if (ok && !cancelled)
                {
                    m_CalibResult = calib;
                    m_CalibValid = true;
                }
            }
            OSA_MEAS_NOTICE n = new OSA_MEAS_NOTICE();
            n.Kind = OSA_NOTICE_KIND.CALIBRATION;
            n.CalKind = kind;
            n.CalOk = ok && !cancelled;
            n.CalCancelled = cancelled;
            n.Error = !ok;
            n.ErrorCode = ok ? ERR_NONE : ERR_NO_SPECTRUM;
            n.ErrorText = ok ? null : m_Source.LastError;
            n.CalResult = calib;
            Raise(n);
        }
        #endregion

        #region FRAM / protocol pass-through
        /// <summary>Reads FRAM bytes (from byte address, packed 4 to a word, lowest byte first) written before; 0 where nothing was written.</summary>
        public int GetFRAMData(int kind, uint address, int size, int[] buffer)
        {
            if (buffer == null || size < 0)
            {
                return ERR_PARAMETER;
            }
            lock (m_Lock)
            {
                Array.Clear(buffer, 0, buffer.Length);
                for (int k = 0; k < size && k / 4 < buffer.Length; k++)
                {
                    int v;
                    m_Fram.TryGetValue(FramKey(kind, address + (uint)k), out v);
                    buffer[k / 4] |= (v & 0xFF) << (8 * (k % 4));
                }
            }
            return ERR_NONE;
        }

        public int SetFRAMData(int kind, uint address, int size, int[] buffer)
        {
            if (buffer == null || size < 0)
            {
                return ERR_PARAMETER;
            }
            lock (m_Lock)
            {
                for (int k = 0; k < size && k / 4 < buffer.Length; k++)
                {
                    m_Fram[FramKey(kind, address + (uint)k)] = (buffer[k / 4] >> (8 * (k % 4))) & 0xFF;
                }
            }
            return ERR_NONE;
        }

        private static long FramKey(int kind, uint address)
        {
            return ((long)kind << 32) | address;
        }

        /// <summary>
        /// Takes raw protocol data. With option 1 (answer wanted) the unit answers with what was
        /// written: a PROTOCOL notice (Size) follows, and GetProtocolData hands the data back.
        /// </summary>
        public int SetProtocolData(uint code, int size, int[] buffer, int option)
        {
            if (size < 0)
            {
                return ERR_PARAMETER;
            }
            int[] copy = new int[buffer == null ? 0 : buffer.Length];
            if (buffer != null)
            {
                Array.Copy(buffer, copy, copy.Length);
            }
            if (option != 0)
            {
                // only a message that asks for an answer is answered
                lock (m_Lock)
                {
                    m_Protocol.Enqueue(new ProtocolData(code, size, copy));
                }
                return Post(delegate
                {
                    OSA_MEAS_NOTICE n = new OSA_MEAS_NOTICE();
                    n.Kind = OSA_NOTICE_KIND.PROTOCOL;
                    n.Size = size;
                    Raise(n);
                });
            }
            return ERR_NONE;
        }

        /// <summary>Next protocol data written before: code, size and words; ERR_NO_DATA when none is left.</summary>
        public int GetProtocolData(ref uint code, ref int size, int[] buffer)
        {
            lock (m_Lock)
            {
                if (m_Protocol.Count == 0)
                {
                    size = 0;
                    return ERR_NO_DATA;
                }
                ProtocolData item = m_Protocol.Dequeue();
                code = item.Code;
                size = item.Size;
                if (buffer != null)
                {
                    Array.Copy(item.Words, buffer, Math.Min(buffer.Length, item.Words.Length));
                }
            }
            return ERR_NONE;
        }
        #endregion

        #region Worker
        private int Post(Action job)
        {
            return Post(job, true);
        }

        private int Post(Action job, bool finite)
        {
            lock (m_Lock)
            {
                if (!m_Open)
                {
                    return ERR_NOT_OPEN;
                }
                if (m_Fifo.Count >= FIFO_SIZE)
                {
                    return ERR_BUSY;
                }
                if (finite)
                {
                    m_FiniteJobs++;
                    Action inner = job;
                    job = delegate
                    {
                        try
                        {
                            inner();
                        }
                        finally
                        {
                            lock (m_Lock)
                            {
                                if (m_FiniteJobs > 0)
                                {
                                    m_FiniteJobs--;
                                }
                            }
                        }
                    };
                }
                m_Fifo.Enqueue(job);
                Monitor.PulseAll(m_Lock);
            }
            return ERR_NONE;
        }

        private void WorkerLoop()
        {
            while (true)
            {
                Action job;
                lock (m_Lock)
                {
                    while (m_Open && m_Fifo.Count == 0)
                    {
                        Monitor.Wait(m_Lock);
                    }
                    if (!m_Open)
                    {
                        return;
                    }
                    job = m_Fifo.Dequeue();
                }
                try
                {
                    job();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("MeasuringUnit: " + ex);
                }
            }
        }

        /// <summary>Peak point (highest valid level) of each trace held, -1 for a trace without data (under m_Lock)</summary>
        private int[] NormalizePeaks()
        {
            int[] peaks = new int[(int)TraceIndex.TRACE_MAX];
            for (int t = 0; t < peaks.Length; t++)
            {
                SavedTrace s;
                peaks[t] = -1;
                if (!m_Saved.TryGetValue(t, out s))
                {
                    continue;
                }
                for (int i = 0; i <= s.StopPoint && i < s.Data.Length; i++)
                {
                    if (s.Data[i].bTraceDataValid && (peaks[t] < 0 || s.Data[i].dTraceData > s.Data[peaks[t]].dTraceData))
                    {
                        peaks[t] = i;
                    }
                }
            }
            return peaks;
        }

        private void Raise(OSA_MEAS_NOTICE notice)
        {
            MeasNoticeHandler handler = MeasNotice;
            if (handler != null)
            {
                handler(notice);
            }
        }
        #endregion
    }
}
