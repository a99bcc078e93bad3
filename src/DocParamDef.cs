using System;
using AppMainPlatform;
using OsaDocument;

namespace OsaClassLibrary
{
    /// <summary>
    /// Definition of the document parameters: each CreateXxxParameter puts the parameters of one manager
    /// into the document parameter array (numeric: range, resolution, default; list: items, default),
    /// each SetXxxParameter takes the common parameters of that group.
    /// Every index of the array that no group defines holds a plain numeric (or, where the code reads
    /// it as a list, list) parameter, so that every ParamDef spelling reaches a parameter.
    /// A group defines an index only once: the first definition wins over later ones.
    /// </summary>
    public class DocParamDef
    {
        #region Constants
        /// <summary>Values of ParamDef.PD_MeasureControlActual (measurement status)</summary>
        public const long MEAS_IDLE = 0;
        public const long MEAS_STARTING = 1;
        public const long MEAS_RUNNING = 2;
        public const long MEAS_STOPPING = 3;
        public const long MEAS_ANALYZE_RUN = 4;
        public const long MEAS_DISPGRAPH_RUN = 5;
        public const long MEAS_LSWPNLIM_RUNNING = 6;
        public const long MEAS_REPEATABILITY_RUNNING = 7;

        /// <summary>Index of the measurement phase parameter</summary>
        public const int TRR_TRA_MEAS_PHASE = (int)ParamDef.OSA_MDL_MEASUREMENT_PHASE;

        /// <summary>Number of traces (A to J)</summary>
        const int TRACE_COUNT = (int)TraceIndex.MAXTRACE;
        #endregion

        #region Item lists (index = value)
        /// <summary>
        /// List defaults are item indices, so the same default means opposite things in the two
        /// on/off lists. In ITEM_ON_OFF, 0 is ON and 1 is OFF; in ITEM_OFF_ON, 0 is OFF.
        /// </summary>
        static readonly string[] ITEM_ON_OFF = { "ON", "OFF" };
        static readonly string[] ITEM_OFF_ON = { "OFF", "ON" };
        static readonly string[] ITEM_AIR_VAC = { "AIR", "VACUUM" };
        static readonly string[] ITEM_LOG_LIN = { "LOG", "LIN" };
        static readonly string[] ITEM_RESOLUTION = { "1.0nm", "0.5nm", "0.2nm", "0.1nm", "0.07nm", "0.05nm", "0.03nm" };
        static readonly string[] ITEM_VBW = { "1MHz", "100kHz", "10kHz", "1kHz", "100Hz", "10Hz", "2kHz", "200Hz", "1kHz Fast", "200Hz Fast" };
        static readonly string[] ITEM_SMOOTH = { "OFF", "3pt", "5pt", "7pt", "9pt", "11pt" };
        static readonly string[] ITEM_POINTS = { "51pt", "101pt", "251pt", "501pt", "1001pt", "2001pt", "5001pt", "10001pt", "20001pt", "50001pt" };
        static readonly string[] ITEM_DYNAMIC_RANGE = { "NORMAL", "HIGH" };
        static readonly string[] ITEM_TRIGGER = { "TRIGGER", "NORMAL" };
        static readonly string[] ITEM_TRACE = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
        static readonly string[] ITEM_TRACE_TYPE = { "WRITE", "FIX", "CALC", "BLANK" };
        static readonly string[] ITEM_STORAGE = { "OFF", "MAX", "MIN", "AVS", "OVL" };
        static readonly string[] ITEM_POWER_MONITOR = { "632.8", "850.0", "1300.0", "1550.0" };
        static readonly string[] ITEM_WL_FREQ = { "WL", "FREQ" };
        static readonly string[] ITEM_AUTO_MANUAL = { "AUTO", "MANUAL" };
        static readonly string[] ITEM_ANALYSIS = { "OFF", "THR", "NDB", "SMSR", "ENV", "RMS", "RMSA", "PWR" };
        static readonly string[] ITEM_APPLICATION = { "OFF", "DFB", "FP", "LED", "PMD", "AMP", "WDM", "LD", "AMP2", "WFIL" };
        static readonly string[] ITEM_MEASURE_MODE = { "0", "1", "2", "3", "4", "5", "6", "7" };
        static readonly string[] ITEM_OUT_IN = { "OUT", "IN" };

        /// <summary>Application parameters the remote AP commands read as lists</summary>
        static readonly long[] APP_LIST_IDS = {
            325, 331, 334, 335, 336, 337, 338, 339, 340, 350, 351, 355, 357, 358, 362, 363, 365,
            510, 522, 525, 526, 527, 528, 535, 537, 540, 541, 542, 543, 589,
            551, 552, 553, 554, 555, 556, 557, 559, 562, 563, 564, 565, 568 };
        /// <summary>Application numeric parameters with 1 decimal</summary>
        static readonly long[] APP_NUM1_IDS = { 324, 326, 329, 352, 354, 361, 524, 539, 566, 569, 577, 578 };
        /// <summary>Application numeric parameters with 2 decimals</summary>
        static readonly long[] APP_NUM2_IDS = {
            323, 328, 330, 332, 341, 342, 343, 344, 345, 347, 348, 353, 356, 366, 369, 521, 523,
            529, 530, 531, 532, 533, 534, 538, 544, 545, 546, 547, 548, 549, 550,
            558, 560, 561, 567, 570, 571, 572, 574, 575 };
        /// <summary>Application numeric parameters with 3 decimals</summary>
        static readonly long[] APP_NUM3_IDS = { 346 };
        /// <summary>Application integer parameters</summary>
        static readonly long[] APP_INT_IDS = { 333, 359 };

        /// <summary>Parameters that the code reads as lists (used for the plain parameters)</summary>
        static readonly ParamDef[] PLAIN_LIST_PARAMS = {
            ParamDef.DPARAM_ANALYSIS_MODE, ParamDef.OPTAMPMULTI_PIN_PORT, ParamDef.OPTAMPMULTI_POUT_PORT,
            ParamDef.OPT_AMP_MULTI_SYNTAX_RESULT, ParamDef.OSA_DOC_PARAM_SEARCH_PEAK__MODE, ParamDef.PARAM_MEASURE_MODE,
            ParamDef.PARAM_NORMALIZE_DELTA_STAT, ParamDef.PARAM_NORMALIZE_MODE, ParamDef.PARAM_NO_LD_SIGNAL_WL_MODE,
            ParamDef.PARAM_TRMK_UNIT, ParamDef.PARAM_VIDEO_AMPLITUDE_OFFSET, ParamDef.PARAM_WAVE_OR_FREQ,
            ParamDef.PARAM_WFIL_DISPLAY_CHECK, ParamDef.PRM_MEAS_PAR_NUMBER_OF_OVERAGE, ParamDef.XCriseIOnOff,
            ParamDef.ANALYSIS_SWITCH, ParamDef.SMSR, ParamDef.PARAM_APPLI_APPTYPE };
        #endregion

        /// <summary>
        /// Class of document parameter definition
        /// </summary>
        public DocParamDef()
        {
        }

        #region Helpers
        /// <summary>Numeric parameter kept when no group defines the index</summary>
        class PlainNum : DocParamNum
        {
            /// <summary>
            /// This separate type lets IsFree tell a placeholder from a real numeric definition. It
            /// must stay distinct from DocParamNum.
            /// </summary>
            public PlainNum(long id, string title) : base(id, title, false, false)
            {
            }
        }

        /// <summary>List parameter kept when no group defines the index</summary>
        class PlainList : DocParamList
        {
            /// <summary>
            /// This separate type lets IsFree tell a placeholder from a real list definition.
            /// </summary>
            public PlainList(long id, string title) : base(id, title, false, false)
            {
            }
        }

        /// <summary>Whether a group may still define the index</summary>
        static bool IsFree(ParamBaseDoc[] a, long id)
        {
            // A null array or an index outside it counts as taken. An id beyond the array is then
            // skipped silently instead of throwing.
            if ((a == null) || (id < 0) || (id >= a.Length))
            {
                return false;
            }
            // A real definition is never replaced, but the PlainNum and PlainList placeholders
            // are. That is how groups created after CreatePlainParameter still get their own
            // definitions, and why a group that runs earlier wins over any later one for the same
            // index.
            return (a[id] == null) || (a[id] is PlainNum) || (a[id] is PlainList);
        }

        static string Title(long id)
        {
            string name = Enum.GetName(typeof(ParamDef), (ParamDef)id);
            // Indices with no named ParamDef member get a generated title such as "PARAM_580".
            return (name != null) ? name : "PARAM_" + id;
        }

        /// <summary>
        /// Numeric parameter; min, max and default are physical values, resolution is the number of units per 1
        /// </summary>
        static void Num(ParamBaseDoc[] a, long id, double min, double max, double def, long res, string unit)
        {
            if (IsFree(a, id))
            {
                // Min, max and default are stored as whole units of 1/res. For example, 1175.0 nm
                // with res 100 becomes 117500.
                a[id] = new DocParamNum(id, Title(id), ToUnits(min, res), ToUnits(max, res), ToUnits(def, res), res, unit);
            }
        }

        static void Num(ParamBaseDoc[] a, ParamDef id, double min, double max, double def, long res, string unit)
        {
            Num(a, (long)id, min, max, def, res, unit);
        }

        /// <summary>
        /// Numeric parameter without limits
        /// </summary>
        static void Num(ParamBaseDoc[] a, long id, long res)
        {
            if (IsFree(a, id))
            {
                // The default 0 is in units, so it is 0 whatever the resolution.
                DocParamNum p = new DocParamNum(id, Title(id), true, true);
                p.Resolution = res;
                p.SetDefault(0L);
                a[id] = p;
            }
        }

        /// <summary>
        /// Numeric state parameter (neither saved nor preset)
        /// </summary>
        static void State(ParamBaseDoc[] a, ParamDef id, long min, long max, long def)
        {
            if (IsFree(a, (long)id))
            {
                DocParamNum p = new DocParamNum((long)id, Title((long)id), false, false);
                // Unlike Num, the limits and default here are raw longs and are not scaled by a
                // resolution.
                p.Min = min;
                p.Max = max;
                p.SetDefault(def);
                a[(long)id] = p;
            }
        }

        /// <summary>
        /// List parameter; items == null: any index from 0
        /// </summary>
        static void List(ParamBaseDoc[] a, long id, string[] items, long def)
        {
            if (IsFree(a, id))
            {
                if (items != null)
                {
                    a[id] = new DocParamList(id, Title(id), items, def);
                }
                else
                {
                    // With no item array the list accepts any index from 0, and def is stored as
                    // it is.
                    DocParamList p = new DocParamList(id, Title(id), true, true);
                    p.SetDefault(def);
                    a[id] = p;
                }
            }
        }

        static void List(ParamBaseDoc[] a, ParamDef id, string[] items, long def)
        {
            List(a, (long)id, items, def);
        }

        /// <summary>
        /// Parameter without a value of its own (a setting triggers an action)
        /// </summary>
        static void Trigger(ParamBaseDoc[] a, ParamDef id)
        {
            if (IsFree(a, (long)id))
            {
                ParamBaseDoc p = new ParamBaseDoc((long)id, Title((long)id), false, false);
                // The stored default is 0. The parameter holds no value of its own beyond that.
                p.SetDefault(0L);
                a[(long)id] = p;
            }
        }

        /// <summary>
        /// List parameter whose items can be enabled one by one
        /// </summary>
        static void ListUnique(ParamBaseDoc[] a, long id, string[] items, long def)
        {
            if (IsFree(a, id))
            {
                a[id] = new DocParamListUnique(id, Title(id), items, def);
            }
        }

        /// <summary>
        /// A condition parameter followed by its copies for the traces A to J
        /// </summary>
        static void NumTrace(ParamBaseDoc[] a, long id, double min, double max, double def, long res, string unit)
        {
            // The loop runs TRACE_COUNT + 1 times: the condition parameter at id, then one copy
            // per trace at id + 1 to id + TRACE_COUNT. With 10 traces that is id to id + 10.
            for (long i = 0; i <= TRACE_COUNT; i++)
            {
                Num(a, id + i, min, max, def, res, unit);
            }
        }

        static void ListTrace(ParamBaseDoc[] a, long id, string[] items, long def)
        {
            for (long i = 0; i <= TRACE_COUNT; i++)
            {
                List(a, id + i, items, def);
            }
        }

        static long ToUnits(double value, long res)
        {
            // Rounds away from zero so that binary fractions land on the intended unit. For
            // example, 2.35 * 100 gives 234.99999999999997, which rounds to 235. Both the value
            // and value * res must fit in a long.
            return (long)Math.Round(value * res, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Every index that is still empty gets a plain parameter
        /// </summary>
        static void CreatePlainParameter(ParamBaseDoc[] a)
        {
            // Lists must be placed before the numeric pass below. Otherwise every empty slot would
            // already hold a PlainNum and these indices would never become lists. Slots already
            // defined are left as they are.
            foreach (ParamDef id in PLAIN_LIST_PARAMS)
            {
                if (((long)id < a.Length) && (a[(long)id] == null))
                {
                    a[(long)id] = new PlainList((long)id, Title((long)id));
                }
            }
            for (long id = 0; id < a.Length; id++)
            {
                if (a[id] == null)
                {
                    a[id] = new PlainNum(id, Title(id));
                }
            }
        }
        #endregion

        #region OSA (model) parameters
        public static void CreateOsaParameter(ParamBaseDoc[] paramArray)
        {
            // Items are the digits 0 to 7, so the phase takes indices 0 to 7. The default is the
            // value of MeasPhase.STOP.
            List(paramArray, ParamDef.OSA_MDL_MEASUREMENT_PHASE, ITEM_MEASURE_MODE, (long)MeasPhase.STOP);
            // The counter only has to be non-negative, so it is bounded only by long.MaxValue.
            State(paramArray, ParamDef.OSA_MDL_SWEEPCOUNT_MEAS, 0, long.MaxValue, 0);
            State(paramArray, ParamDef.OSA_MDL_SWEEP_REPEAT, 0, 1, 0);
            // The range covers exactly the MEAS_ constants, from MEAS_IDLE (0) to
            // MEAS_REPEATABILITY_RUNNING (7).
            State(paramArray, ParamDef.PD_MeasureControlActual, MEAS_IDLE, MEAS_REPEATABILITY_RUNNING, MEAS_IDLE);
            Num(paramArray, ParamDef.OSA_MDL_START_WAVELENGTH_MEAS, 600.0, 1750.0, 600.0, 100, "nm");
            Num(paramArray, ParamDef.OSA_MDL_STOP_WAVELENGTH_MEAS, 600.0, 1750.0, 1750.0, 100, "nm");
            List(paramArray, DocParamID.PRM_ID_SYNC_TRIGGER_DIR, null, 0);
            List(paramArray, ParamDef.OSA_MDL_SYNC_AUTOCAL_LOCAL, ITEM_OFF_ON, 0);
            List(paramArray, ParamDef.OSA_MDL_SYNC_AUTOCAL_REMOTE, ITEM_OFF_ON, 0);
            List(paramArray, DocParamID.PRM_ID_SWEEP_METHOD, null, 0);
            Num(paramArray, DocParamID.PRM_ID_SWEEP_COUNT, 0, 1000, 0, 1, "");
            List(paramArray, DocParamID.PRM_ID_AVERAGE_MODE, ITEM_OFF_ON, 0);
            Num(paramArray, DocParamID.PRM_ID_OVERLAP, 0, 1000, 0, 1, "");
            Num(paramArray, DocParamID.PRM_ID_EXT_LEVEL_OFFSET, -30.0, 30.0, 0.0, 100, "dB");
            // With res 1000000 the factor runs from 1000000 to 1001000 units, a step of 0.000001.
            Num(paramArray, DocParamID.PRM_ID_AIRVAC_CORR_MANUAL, 1.0, 1.001, 1.0, 1000000, "");
            Num(paramArray, DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_A, 600.0, 1750.0, 600.0, 1000, "nm");
            Num(paramArray, DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_B, 600.0, 1750.0, 1750.0, 1000, "nm");
            Num(paramArray, DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_A_VALUE, 600.0, 1750.0, 600.0, 1000, "nm");
            Num(paramArray, DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_B_VALUE, 600.0, 1750.0, 1750.0, 1000, "nm");
            Num(paramArray, DocParamID.PRM_ID_TD_MARKER_FREQUENCY_A, 171.0, 500.0, 171.0, 100000, "THz");
            Num(paramArray, DocParamID.PRM_ID_TD_MARKER_FREQUENCY_B, 171.0, 500.0, 500.0, 100000, "THz");
            Num(paramArray, DocParamID.PRM_ID_TD_MARKER_FREQUENCY_A_VALUE, 171.0, 500.0, 171.0, 100000, "THz");
            Num(paramArray, DocParamID.PRM_ID_TD_MARKER_FREQUENCY_B_VALUE, 171.0, 500.0, 500.0, 100000, "THz");
            List(paramArray, DocParamID.PRM_ID_TDAPPL_THRESHOLD_LEVEL_TYPE, null, 0);
            // With res 10 the range is -900 to 300 units, and the default is -600.
            Num(paramArray, DocParamID.PRM_ID_TDAPPL_THRESHOLD_LEVEL, -90.0, 30.0, -60.0, 10, "dBm");
            for (long i = 0; i < (long)TraceIndex.MAXTRACE; i++)
            {
                // Trace A defaults to index 0 (WRITE), and every other trace to index 3 (BLANK).
                List(paramArray, DocParamID.PRM_ID_TRACE_ATTRIBUTE_A + i, ITEM_TRACE_TYPE, (i == 0) ? 0 : 3);
            }

            // After this call no slot of the array is null. Groups created later still replace the
            // placeholders, because IsFree treats them as free.
            CreatePlainParameter(paramArray);
        }

        public static void SetOsaParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Others
        public static void CreateOthersParameter(ParamBaseDoc[] paramArray)
        {
            List(paramArray, DocParamID.PRM_ID_COMMON_DRIVE, null, 0);
            List(paramArray, (long)ParamID.RemoteParamID.REMOTE_DEV_SELECT, null, 0);
            // The title is a string, so it is built directly because no helper takes a string
            // default. The literal title matches the constant's name.
            if (IsFree(paramArray, DocParamID.PARAM_DEV_TITLE_ASC))
            {
                ParamBaseDoc title = new ParamBaseDoc(DocParamID.PARAM_DEV_TITLE_ASC, "PARAM_DEV_TITLE_ASC", true, true);
                title.SetDefault("");
                paramArray[DocParamID.PARAM_DEV_TITLE_ASC] = title;
            }
            List(paramArray, ParamDef.ResponseHeader, ITEM_OFF_ON, 0);
            Num(paramArray, 580, 0, 9, 0, 1, "");
            List(paramArray, DocParamID.PARAM_CALC_STATUS, ITEM_OFF_ON, 0);
            List(paramArray, DocParamID.PARAM_CALC_ANA_STATUS, ITEM_OFF_ON, 0);
        }

        public static void SetOthersParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Wavelength
        public static void CreateWaveLengthParameter(ParamBaseDoc[] paramArray)
        {
            // center / span / start / stop and their copies for the traces
            NumTrace(paramArray, (long)ParamDef.WAVECENTER, 600.0, 1800.0, 1175.0, 100, "nm");
            // The defaults fill the 600 to 1750 nm band. The span is 1750 - 600 = 1150 and the
            // center is (600 + 1750) / 2 = 1175.
            NumTrace(paramArray, (long)ParamDef.WAVESPAN, 0.0, 1200.0, 1150.0, 100, "nm");
            NumTrace(paramArray, (long)ParamDef.WAVESTART, 600.0, 1800.0, 600.0, 100, "nm");
            Num(paramArray, (long)ParamDef.WAVESTOP, 600.0, 1800.0, 1750.0, 100, "nm");
            // the stop copies of the traces do not follow WAVESTOP (WAVESTOPFOR1)
            for (long i = 0; i < TRACE_COUNT; i++)
            {
                Num(paramArray, (long)ParamDef.WAVESTOPFOR1 + i, 600.0, 1800.0, 1750.0, 100, "nm");
            }
            // Default 1 is VACUUM.
            ListTrace(paramArray, (long)ParamDef.WAVEAIRORVAC, ITEM_AIR_VAC, 1);
            Num(paramArray, ParamDef.MINWAVELENGTH, 600.0, 1750.0, 600.0, 100, "nm");
            Num(paramArray, ParamDef.MAXWAVELENGTH, 600.0, 1800.0, 1750.0, 100, "nm");
            Num(paramArray, ParamDef.PRESCANCENTER, 600.0, 1750.0, 1175.0, 100, "nm");
            Num(paramArray, ParamDef.PRESCANSPAN, 0.0, 1150.0, 1150.0, 100, "nm");
            List(paramArray, ParamDef.PEAKCENTERONOFF, ITEM_OFF_ON, 0);
            List(paramArray, ParamDef.ANALYSISPHASE, null, 0);

            // marker positions (ranges follow the sweep at run time)
            Num(paramArray, ParamDef.MKR1WAVELENGTH, 600.0, 1750.0, 600.0, 10000, "nm");
            Num(paramArray, ParamDef.MKR2WAVELENGTH, 600.0, 1750.0, 1750.0, 10000, "nm");
            Num(paramArray, ParamDef.DELTAMKR1WAVELENGTH, 600.0, 1750.0, 600.0, 10000, "nm");
            Num(paramArray, ParamDef.DELTAMKR2WAVELENGTH, 600.0, 1750.0, 1750.0, 10000, "nm");
            // The delta range of ±1150 nm equals the full 600 to 1750 nm band.
            Num(paramArray, ParamDef.DELTAMKR1LAMBDA, -1150.0, 1150.0, 0.0, 10000, "nm");
            Num(paramArray, ParamDef.DELTAMKR2LAMBDA, -1150.0, 1150.0, 0.0, 10000, "nm");
            // With res 100000 the frequencies carry 5 decimals. For example, 500 THz is 50000000
            // units.
            Num(paramArray, ParamDef.MKR1FREQ, 171.0, 500.0, 171.0, 100000, "THz");
            Num(paramArray, ParamDef.MKR2FREQ, 171.0, 500.0, 500.0, 100000, "THz");
            Num(paramArray, ParamDef.DELTAMKR1FREQ, 171.0, 500.0, 171.0, 100000, "THz");
            Num(paramArray, ParamDef.DELTAMKR2FREQ, 171.0, 500.0, 500.0, 100000, "THz");
            Num(paramArray, ParamDef.GATETAMKR1FREQ, 171.0, 500.0, 171.0, 100000, "THz");
            Num(paramArray, ParamDef.GATETAMKR2FREQ, 171.0, 500.0, 500.0, 100000, "THz");
            Num(paramArray, ParamDef.GATEMKR1TIME, 0.0, 580.0, 0.0, 10, "s");
            Num(paramArray, ParamDef.GATEMKR2TIME, 0.0, 580.0, 580.0, 10, "s");
            Num(paramArray, ParamDef.GATE1TIME, 0.0, 50000.0, 0.0, 1, "");
            Num(paramArray, ParamDef.GATE2TIME, 0.0, 50000.0, 0.0, 1, "");
        }

        public static void SetWaveLengthParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Resolution, VBW, average
        public static void CreateResVBWAvgParameter(ParamBaseDoc[] paramArray)
        {
            // condition parameter, then its copies for the traces A to J (ID_TRC)
            ListTrace(paramArray, OptAttP.ID, ITEM_ON_OFF, 1);
            // Default 3 is "0.1nm".
            ListTrace(paramArray, ResoP.ID, ITEM_RESOLUTION, 3);
            List(paramArray, ActualResSwitchP.ID, ITEM_ON_OFF, 1);
            Num(paramArray, ActualResP.ID, 0.0, 10.0, 0.0, 1000, "nm");
            // ActualResP.ID above is one entry; its per-trace copies start at ID_TRC, a separate
            // base.
            for (long i = 0; i < TRACE_COUNT; i++)
            {
                Num(paramArray, ActualResP.ID_TRC + i, 0.0, 10.0, 0.0, 1000, "nm");
                Num(paramArray, AveResultCountP.ID_TRC + i, 0, 1000, 0, 1, "");
            }
            // Default 3 is "1kHz".
            ListTrace(paramArray, VBWP.ID, ITEM_VBW, 3);
            NumTrace(paramArray, PointAveCountP.ID, 2, 1000, 2, 1, "");
            // With no item array, the default is the value of ValueOnOff.OFF rather than an index
            // into an on/off list above.
            ListTrace(paramArray, PointAveOnOffP.ID, null, ValueOnOff.OFF);
            NumTrace(paramArray, SweepAveCountP.ID, 1, 1000, 1, 1, "");
            ListTrace(paramArray, SmoothingP.ID, ITEM_SMOOTH, 0);
            // Default 4 is "1001pt".
            ListTrace(paramArray, PointsP.ID, ITEM_POINTS, 4);
            List(paramArray, PointAveSwitchP.ID, ITEM_OFF_ON, 0);
            List(paramArray, SweepAveSwitchP.ID, ITEM_OFF_ON, 0);
            Num(paramArray, AveResultCountP.ID, 0, 1000, 0, 1, "");
            // A default of 1.0 with res 1000 is stored as 1000 units.
            Num(paramArray, ParamSysAsyncFList.OriginalActualResDecCoef, 0.0, 10.0, 1.0, 1000, "");
            List(paramArray, UncalModeP.ID, ITEM_OFF_ON, 0);
            List(paramArray, UncalOnOffP.ID, ITEM_OFF_ON, 0);
        }

        public static void SetResVBWAvgParameter(Platform platform, ParamBase[] paramArray)
        {
        }
        #endregion

        #region Level scale
        public static void CreateLevelScaleParameter(ParamBaseDoc[] paramArray)
        {
            List(paramArray, ParamDef.MEAS_SCALE_ALLDIV, ITEM_LOG_LIN, 0);
            Num(paramArray, ParamDef.REF_LEVEL_LOG, -90.0, 30.0, 0.0, 10, "dBm");
            // With res 1e13, 1e-13 W is 1 unit, the default 1e-3 W is 1e10 units, and 1 W is 1e13
            // units.
            Num(paramArray, ParamDef.REF_LEVEL_LIN, 1e-13, 1.0, 1e-3, 10000000000000, "W");
            Num(paramArray, ParamDef.REF_LEVEL_DFB, -90.0, 30.0, 0.0, 10, "dBm");
            // 0.1 to 10 dB/div with res 10 is 1 to 100 units.
            Num(paramArray, ParamDef.DISP_TRAC_Y_SPAC_BOT, 0.1, 10.0, 10.0, 10, "dB/div");
            // Every index from MARKER_1_LEVEL to MARKER_10_LEVEL inclusive gets the same
            // definition.
            for (long id = (long)ParamDef.MARKER_1_LEVEL; id <= (long)ParamDef.MARKER_10_LEVEL; id++)
            {
                Num(paramArray, id, -100.0, 30.0, 0.0, 100, "dBm");
            }
            for (long id = (long)ParamDef.MARKER_1_REL_LEVEL; id <= (long)ParamDef.MARKER_10_REL_LEVEL; id++)
            {
                Num(paramArray, id, -130.0, 130.0, 0.0, 100, "dB");
            }
            for (long id = (long)ParamDef.MARKER_1_NORM_LEVEL; id <= (long)ParamDef.MARKER_10_NORM_LEVEL; id++)
            {
                Num(paramArray, id, -130.0, 130.0, 0.0, 100, "dB");
            }
        }

        public static void SetLevelScaleParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Peak / dip search
        public static void CreatePeakDipSearchParameter(ParamBaseDoc[] paramArray)
        {
            List(paramArray, ParamDef.PARAM_PEAKDIP_STATUS, null, 0);
            List(paramArray, ParamDef.PARAM_PEAKDIP_POSITION, null, 0);
            List(paramArray, ParamDef.PARAM_PEAKDIP_LAMBDA_SP_CALIBRATION, ITEM_OFF_ON, 0);
            Num(paramArray, ParamDef.PARAM_PEAKDIP_LAMBDA_SP_STATUS_CWL, 600.0, 1750.0, 1175.0, 10000, "nm");
            List(paramArray, ParamDef.PARAM_SEARCH_STATUS, null, 0);
            Num(paramArray, ParamDef.PARAM_SEARCH_RANGE_REPRESENT_WAVE_LEFT, 600.0, 1750.0, 600.0, 100, "nm");
            Num(paramArray, ParamDef.PARAM_SEARCH_RANGE_REPRESENT_WAVE_RIGHT, 600.0, 1750.0, 1750.0, 100, "nm");
            List(paramArray, 582, ITEM_ON_OFF, 1);
            List(paramArray, 583, ITEM_AUTO_MANUAL, 0);
            // With res 100, 0.01 dB is 1 unit, and the default 3.0 dB is 300 units.
            Num(paramArray, 584, 0.01, 50.0, 3.0, 100, "dB");
        }

        public static void SetPeakDipSearchParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Analysis
        public static void CreateAnalysisParameter(ParamBaseDoc[] paramArray)
        {
            List(paramArray, ParamDef.ANALYSIS_TYPE, ITEM_ANALYSIS, 0);
            // This entry is also in PLAIN_LIST_PARAMS. This definition replaces that placeholder
            // if the plain pass ran first.
            List(paramArray, ParamDef.ANALYSIS_SWITCH, null, ON_OFF.OFF);
            // Default 3 is "1550.0".
            List(paramArray, ParamDef.POWERMON_SWITCH, ITEM_POWER_MONITOR, 3);
            Num(paramArray, ParamDef.THRESHOLD_LEVEL, 0.1, 50.0, 20.0, 10, "dB");
            Num(paramArray, ParamDef.NDB_LEVEL, 0.1, 50.0, 20.0, 10, "dB");
            List(paramArray, ParamDef.SMSR, new string[] { "2NDPEAK", "LEFT", "RIGHT" }, 0);
            Num(paramArray, DocParamID.DPARAM_ANALYSIS_ENV, 0.1, 50.0, 3.0, 10, "dB");
            // The default 2.35 with res 100 is stored as 235 units.
            Num(paramArray, DocParamID.DPARAM_ANALYSIS_NPM, 1.0, 10.0, 2.35, 100, "");
            Num(paramArray, DocParamID.DPARAM_ANALYSIS_RMS_THR, 0.01, 50.0, 20.0, 100, "dB");
        }

        public static void SetAnalysisParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Trace
        public static void CreateTraceParameter(ParamBaseDoc[] paramArray)
        {
            List(paramArray, ParamDef.PRM_CMN_PAR_ACTIVE_TRACE, ITEM_TRACE, 0);
            for (long i = 0; i < TRACE_COUNT; i++)
            {
                List(paramArray, (long)ParamDef.PRM_TRC_PAR_1_2 + i, ITEM_TRACE_TYPE, (i == 0) ? 0 : 3);
                List(paramArray, (long)ParamDef.TRACE1_STRAGE_MODE + i, ITEM_STORAGE, 0);
                // Trace A defaults to index 0 (ON), and every other trace to index 1 (OFF).
                List(paramArray, (long)ParamDef.PRM_TRC_PAR_DISPLAY_1 + i, ITEM_ON_OFF, (i == 0) ? 0 : 1);
                // The first selection defaults to trace A and the second, on the next line, to
                // trace B.
                ListUnique(paramArray, (long)ParamDef.PRM_TRC_CAL_1_1 + i, ITEM_TRACE, 0);
                ListUnique(paramArray, (long)ParamDef.PRM_TRC_CAL_1_2 + i, ITEM_TRACE, 1);
                // sweep writes into the trace (SweepStatusControl.HasWriteTrace): the WRITE trace A
                List(paramArray, (long)ParamDef.TRAW_A + i, ITEM_OFF_ON, (i == 0) ? 1 : 0);
            }
            List(paramArray, ParamDef.PRM_MEAS_PAR_NUMBER_OF_OVERAGE, null, 0);
        }

        public static void SetTraceParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Measure mode, spectrum measurement
        public static void CreateMeasureModeParameter(ParamBaseDoc[] paramArray)
        {
            List(paramArray, ParamDef.MM_MODE, ITEM_ON_OFF, 1);
            List(paramArray, ParamDef.LMELM_SW, ITEM_OFF_ON, 0);
            List(paramArray, 433, ITEM_POWER_MONITOR, 3);
            List(paramArray, ParamDef.OPTICALATT_SW_HIGH, ITEM_OFF_ON, 0);
            List(paramArray, ParamDef.SWEEP_LOOP, ITEM_OFF_ON, 0);
        }

        public static void SetMeasureModeParameter(Platform platform, ParamBase[] paramArray)
        {
        }

        public static void CreateSpectrumMeasParameter(ParamBaseDoc[] paramArray)
        {
            ListTrace(paramArray, (long)ParamDef.SPECTERRANGE, ITEM_DYNAMIC_RANGE, 0);
            // Default 1 is NORMAL.
            ListTrace(paramArray, (long)ParamDef.SPECTEXTMODE, ITEM_TRIGGER, 1);
            Num(paramArray, ParamDef.SPECTEXTTIME, 0, 1000000, 0, 1, "us");
            Num(paramArray, ParamDef.INTERTIME_SET, 0, 99999, 0, 1, "s");
            Num(paramArray, ParamDef.AnalogSweepTime, 0, 99999, 0, 1, "s");
            Num(paramArray, ParamDef.ExternalTriggerDelayTime, 0, 1000000, 0, 1, "us");
        }

        public static void SetSpectrumMeasParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Calibration
        public static void CreateCalibrationParameter(ParamBaseDoc[] paramArray)
        {
            Num(paramArray, ParamDef.PRM_CMN_PAR_WAVELENGTH_OFFSET, -1.0, 1.0, 0.0, 100, "nm");
            Num(paramArray, ParamDef.PRM_CMN_PAR_LEVEL_OFFSET, -30.0, 30.0, 0.0, 100, "dB");
            List(paramArray, ParamDef.CALIB_AUTO_ALIGN_WITH_CAL, ITEM_ON_OFF, 1);
            List(paramArray, 492, ITEM_ON_OFF, 1);
            List(paramArray, ParamDef.CALIB_AUTO_OFFSET, ITEM_ON_OFF, 0);
            List(paramArray, ParamDef.PARAM_SYS_AUTOCAL_SWITCH, ITEM_OFF_ON, 0);
            List(paramArray, ParamDef.PARAM_CAL_DEF, null, 0);
            Num(paramArray, ParamDef.PARAM_RES_CALIB, 0.0, 10.0, 0.0, 1000, "nm");
            // With res 10 the range is -500 to 1000 units, and the default 25.0 is 250.
            Num(paramArray, ParamDef.PARAM_CAL_TEMP, -50.0, 100.0, 25.0, 10, "C");
            Num(paramArray, ParamDef.PARAM_CAL_HUMIDITY, 0.0, 100.0, 50.0, 10, "%");
            Num(paramArray, ParamDef.PARAM_AUTOCAL_INTERVAL, 0, 9999, 0, 1, "min");
            Trigger(paramArray, ParamDef.NeoReSweep);
            // calibration states (DocParamLib.SetStatParam reads them as lists, values of the *CalStat enums)
            List(paramArray, ParamDef.PARAM_APPLIED_WAVELENGTH_CALDATA, null, 0);
            List(paramArray, ParamDef.PARAM_APPLIED_EXT_WAVELENGTH_CALDATA, null, 0);
            List(paramArray, ParamDef.PARAM_APPLIED_RESOLUTION_CALDATA, null, 0);
            List(paramArray, ParamDef.PARAM_APPLIED_AUTOALIGN_CALDATA, null, 0);
            List(paramArray, ParamDef.PARAM_APPLIED_AUTO_CALDATA, null, 0);
            List(paramArray, ParamDef.PARAM_APPLIED_TOPLEVEL_ALIGN_CALDATA, null, 0);
            List(paramArray, ParamDef.PARAM_APPLIED_REFRESH_SWEEP_CALDATA, null, 0);
        }

        public static void SetCalibrationParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Save / recall
        public static void CreateSaveRecallParameter(ParamBaseDoc[] paramArray)
        {
        }

        public static void SetSaveRecallParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Marker
        public static void CreateMarkerParameter(ParamBaseDoc[] paramArray)
        {
            // Default 0 is WL.
            List(paramArray, 445, ITEM_WL_FREQ, 0);
            Num(paramArray, ParamDef.SET446_MKR_LAMBDA_A, 600.0, 1750.0, 600.0, 10000, "nm");
            Num(paramArray, ParamDef.SET447_MKR_LAMBDA_B, 600.0, 1750.0, 1750.0, 10000, "nm");
            // The defaults pair with the wavelength markers through f = c / λ: 600 nm is about
            // 499.7 THz and 1750 nm about 171.3 THz. So A sits at 500 and B at 171.
            Num(paramArray, ParamDef.SET448_MKR_LAMBDA_A_FREQ, 171.0, 500.0, 500.0, 100000, "THz");
            Num(paramArray, ParamDef.SET449_MKR_LAMBDA_B_FREQ, 171.0, 500.0, 171.0, 100000, "THz");
            List(paramArray, ParamDef.SET452_MKR_LAMBDA_ONOFF, ITEM_OFF_ON, 0);
            List(paramArray, ParamDef.SET465_MKR_LEVEL_ONOFF, ITEM_OFF_ON, 0);
            List(paramArray, ParamDef.SET471_MKR_TRACE, ITEM_OFF_ON, 0);
            List(paramArray, ParamDef.SET477_MKR_DELTA, ITEM_OFF_ON, 0);
            // With res 1e16, 1 W is 1e16 units, which is still below the long maximum of about
            // 9.2e18.
            Num(paramArray, ParamDef.SET456_MKR_LIN_ABS_C, 0.0, 1.0, 0.0, 10000000000000000, "W");
            Num(paramArray, ParamDef.SET462_MKR_LIN_ABS_D, 0.0, 1.0, 0.0, 10000000000000000, "W");
            // Any index in this range that the lines above already defined keeps that earlier
            // definition, because a group defines an index only once. Moving this loop above them
            // would give those indices the -130 to 130 range instead.
            for (long id = (long)ParamDef.SET453_MKR_LOG_ABS_C; id <= (long)ParamDef.SET464_MKR_LIN_NOR_D; id++)
            {
                Num(paramArray, id, -130.0, 130.0, 0.0, 1000, "");
            }
            Num(paramArray, ParamDef.SET467_MKR_TRACE_WL, 600.0, 1750.0, 1175.0, 10000, "nm");
            Num(paramArray, ParamDef.SET473_MKR_DELTA_WL, 600.0, 1750.0, 1175.0, 10000, "nm");
            // The default of 255 THz is roughly c / 1175 nm, the middle of the wavelength band.
            Num(paramArray, ParamDef.SET469_MKR_TRACE_FREQ, 171.0, 500.0, 255.0, 100000, "THz");
            Num(paramArray, ParamDef.SET475_MKR_DELTA_FREQ, 171.0, 500.0, 255.0, 100000, "THz");
        }

        public static void SetMarkerParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Zone marker
        public static void CreateZoneMarkerParameter(ParamBaseDoc[] paramArray)
        {
            // Default 0 is OUT.
            List(paramArray, ParamDef.ZONE_MARKER_OUT_IN, ITEM_OUT_IN, 0);
            Num(paramArray, ParamDef.ZONE_MARKER_CENTER, 600.0, 1750.0, 1175.0, 1000, "nm");
            Num(paramArray, ParamDef.ZONE_MARKER_WIDTH, 0.0, 1150.0, 1150.0, 1000, "nm");
            // shown = 0, as MeasureSetParams, OSAZoneMarker (ZMK WL) and AUT (REG_ZONE_MARKER) read and write it
            List(paramArray, ParamDef.ZONE_MARKER_ON_OFF, ITEM_ON_OFF, 1);
            Num(paramArray, ParamDef.OSA_MDL_ZONE_CENTER_WAVELENGTH, 600.0, 1750.0, 1175.0, 1000, "nm");
            Num(paramArray, ParamDef.OSA_MDL_ZONE_WIDTH, 0.0, 1150.0, 1150.0, 1000, "nm");
            Num(paramArray, ParamDef.GRAPH_START, 600.0, 1750.0, 600.0, 100, "nm");
            Num(paramArray, ParamDef.GRAPH_STOP, 600.0, 1750.0, 1750.0, 100, "nm");
        }

        public static void SetZoneMarkerParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Auto measure
        public static void CreateAutoMeasParameter(ParamBaseDoc[] paramArray)
        {
            State(paramArray, ParamDef.SYS_AUTO_MEASURE_STAT, 0, 1, 0);
            // The status only has to be non-negative. The default is 0.
            State(paramArray, ParamDef.SYS_OPSTAT, 0, long.MaxValue, 0);
        }

        public static void SetAutoMeasParameter(ParamBase[] paramArray)
        {
        }
        #endregion

        #region Applications
        /// <summary>
        /// Parameters of the application type and the remote AP commands
        /// </summary>
        public static void CreateApplicationParameter(ParamBaseDoc[] paramArray)
        {
            // Default 0 is OFF.
            List(paramArray, ParamDef.PARAM_APPLI_APPTYPE, ITEM_APPLICATION, 0);
            // Lists come first, so an id that also appears in a numeric set below would stay a
            // list.
            foreach (long id in APP_LIST_IDS)
            {
                List(paramArray, id, null, 0);
            }
            foreach (long id in APP_INT_IDS)
            {
                Num(paramArray, id, 1);
            }
            foreach (long id in APP_NUM1_IDS)
            {
                Num(paramArray, id, 10);
            }
            foreach (long id in APP_NUM2_IDS)
            {
                Num(paramArray, id, 100);
            }
            foreach (long id in APP_NUM3_IDS)
            {
                Num(paramArray, id, 1000);
            }
        }

        public static void SetApplicationParameter(ParamBase[] paramArray)
        {
        }

        public static void CreateDFBLD_AppParameter(ParamBaseDoc[] paramArray)
        {
            // Each application creator runs the common set first, so its own definitions below
            // take effect only for indices the common set leaves free. Calling it again from
            // another creator changes nothing, since the slots are already taken.
            CreateApplicationParameter(paramArray);
            // AP DFB,NDW level (0.1 dB, as the measuring unit takes levels)
            Num(paramArray, (long)ParamDef.DFB_NDWIDTH, 10);
        }

        public static void SetDFBLD_AppParameter(ParamBase[] paramArray)
        {
        }

        public static void CreateFPLD_AppParameter(ParamBaseDoc[] paramArray)
        {
            CreateApplicationParameter(paramArray);
        }

        public static void SetFPLD_AppParameter(ParamBase[] paramArray)
        {
        }

        public static void CreateLED_AppParameter(ParamBaseDoc[] paramArray)
        {
            CreateApplicationParameter(paramArray);
        }

        public static void SetLED_AppParameter(ParamBase[] paramArray)
        {
        }

        public static void CreatePMD_AppParameter(ParamBaseDoc[] paramArray)
        {
            CreateApplicationParameter(paramArray);
            List(paramArray, ParamDef.PARAM_PMD_RANGE_MODE, null, 0);
            List(paramArray, ParamDef.PARAM_PMD_OPERATING_METHOD, null, 0);
        }

        public static void SetPMD_AppParameter(ParamBase[] paramArray)
        {
        }

        public static void CreateOptAmp_AppParameter(ParamBaseDoc[] paramArray)
        {
            CreateApplicationParameter(paramArray);
        }

        public static void SetOptAmp_AppParameter(ParamBase[] paramArray)
        {
        }

        public static void CreateWDM_AppParameter(ParamBaseDoc[] paramArray)
        {
            CreateApplicationParameter(paramArray);
            // AP WDM,MPK|SNR|REL|TBL sets the display mode as a list
            List(paramArray, ParamDef.OSA_DISPDATA_MODE, null, 0);
        }

        public static void SetWDM_AppParameter(ParamBase[] paramArray)
        {
        }

        public static void CreateWDMFlt_AppParameter(ParamBaseDoc[] paramArray)
        {
            CreateApplicationParameter(paramArray);
            // AP WFIL,SLV / STHR levels (0.1 dB, as the measuring unit takes levels)
            Num(paramArray, (long)ParamDef.PARAM_WFIL_SHORT_LAMBDA_VALLEY_THRESHOLD, 10);
            Num(paramArray, (long)ParamDef.PARAM_WFIL_SHORT_LAMBDA_PEAK_THRESHOLD, 10);
            // AP WFIL,CHDT / TCL / BWCL / LVL / RPS: the selections are lists, the values have the digits the AP WFIL query prints
            List(paramArray, ParamDef.PARAM_WFIL_SHORT_LAMBDA_PEAK_CURVE_PARAM, null, 0);
            List(paramArray, ParamDef.PARAM_WFIL_LARGE_LAMBDA_BW_PARAM, null, 0);
            List(paramArray, ParamDef.PARAM_WFIL_LARGE_LAMBDA_LEVEL_PARAM, null, 0);
            Num(paramArray, (long)ParamDef.PARAM_WFIL_SHORT_LAMBDA_PEAK_CURVE_THRESHOLD, 10);
            Num(paramArray, (long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_WIDTH, 10);
            Num(paramArray, (long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_THRESHOLD, 10);
            Num(paramArray, (long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_BW_THRESHOLDLEVEL, 10);
            Num(paramArray, (long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_I_THRESHOLDLEVEL, 10);
            // Res 100 gives these values 2 decimals.
            Num(paramArray, (long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_BW_PASSBAND, 100);
            Num(paramArray, (long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_LEVEL_THRESHOLD, 100);
            Num(paramArray, (long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_RMS_THRESHOLD, 100);
        }

        public static void SetWDMFlt_AppParameter(ParamBase[] paramArray)
        {
        }

        public static void CreateLD_AppParameter(ParamBaseDoc[] paramArray)
        {
            CreateApplicationParameter(paramArray);
            // AP LD,SMSR sets the side mode (2NDPEAK/LEFT/RIGHT) as a list
            List(paramArray, ParamDef.PARAM_NO_LD_SMSR_SEARCH_MODE, null, 0);
            // AP LD,NDW level (0.1 dB, as the measuring unit takes levels)
            Num(paramArray, (long)ParamDef.PARAM_NO_LD_SIGNAL_NDB_WIDTH, 10);
        }

        public static void SetLD_AppParameter(ParamBase[] paramArray)
        {
        }

        public static void CreateOptAmpMulti_AppParameter(ParamBaseDoc[] paramArray)
        {
            CreateApplicationParameter(paramArray);
            List(paramArray, ParamDef.OPTAMPMULTI_PIN_PORT, null, 0);
            List(paramArray, ParamDef.OPTAMPMULTI_POUT_PORT, null, 0);
        }

        public static void SetOptAmpMulti_AppParameter(ParamBase[] paramArray)
        {
        }
        #endregion
    }
}
