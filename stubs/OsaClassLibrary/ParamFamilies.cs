// Stand-in for the shared OSA class library (OsaClassLibrary): the other names the files use for
// document parameter indices. They give the same integers as ParamDef for the same parameter; names
// that have no ParamDef spelling take indices above the last ParamDef value.

namespace OsaClassLibrary
{
    public static class CenterWLP
    {
        public const long ID = (long)ParamDef.PARAM_CENTER_WL;
    }

    public static class ResoP
    {
        public const long ID = (long)ParamDef.PARAM_RESOLUTION;
        public const long ID_TRC = (long)ParamDef.PARAM_TRACE_A5;
    }

    public static class VBWP
    {
        public const long ID = (long)ParamDef.PARAM_VBW;
        public const long ID_TRC = (long)ParamDef.PARAM_TRACE_A6;
    }

    public static class PointAveCountP
    {
        public const long ID = (long)ParamDef.PARAM_POINT_AVERAGE;
        public const long ID_TRC = (long)ParamDef.PARAM_TRACE_A8;
    }

    public static class PointAveOnOffP
    {
        public const long ID = (long)ParamDef.PARAM_POINT_AVERAGE_ONOFF;
        public const long ID_TRC = (long)ParamDef.PARAM_TRACE_A9;
    }

    public static class SweepAveCountP
    {
        public const long ID = (long)ParamDef.PARAM_SWEEP_AVERAGE;
        public const long ID_TRC = (long)ParamDef.PARAM_TRACE_A10;
    }

    public static class SmoothingP
    {
        public const long ID = (long)ParamDef.PARAM_SMOOTH;
        public const long ID_TRC = (long)ParamDef.PARAM_TRACE_A11;
    }

    public static class PointsP
    {
        public const long ID = (long)ParamDef.PARAM_SAMPLING_POINTS;
        public const long ID_TRC = (long)ParamDef.PARAM_TRACE_A7;
    }

    public static class OptAttP
    {
        public const long ID = (long)ParamDef.PARAM_OPTICAL_ATTENUATER;
        public const long ID_TRC = (long)ParamDef.PARAM_TRACE_A15;
    }

    public static class ActualResSwitchP
    {
        public const long ID = 189;
    }

    public static class ActualResP
    {
        public const long ID = 190;
        public const long ID_TRC = 1536;
    }

    public static class AveResultCountP
    {
        public const long ID = 1546;
        public const long ID_TRC = 1547;
    }

    public static class PointAveSwitchP
    {
        public const long ID = 1557;
    }

    public static class SweepAveSwitchP
    {
        public const long ID = 1558;
    }

    public static class UncalModeP
    {
        public const long ID = 1559;
    }

    public static class UncalOnOffP
    {
        public const long ID = 1560;
    }

    public static class ParamID
    {
        public const long APP_MOD = (long)ParamDef.APP_TYPE;

        public enum ProgID : long
        {
            SCPI = 10000,
            DATA_MIN_A = 10205,
            SCPI_TraceAttributeTRA_TRJ_A_J = 10226,
            SCPI_TraceAttributeRavgTRA_TRJ_A_J = 10237,
            SCPI_TraceStateTRA_TRJ_A_J = 10248,
            MIN_STATE = (long)IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_CALC_MINIMUM_STATE,
        }

        public enum RemoteParamID : long
        {
            REMOTE_TRACE_SEL = (long)IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_TRACE_ATTRIBUTE_TRA_TRJ_A_J,
            REMOTE_EMAVG_SEL = (long)IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_TRACE_ATTRIBUTE_RAVG_TRA_TRJ_A_J,
            REMOTE_TRACE_DSP_SEL = (long)IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_TRACE_STATE_TRA_TRJ_A_J,
            REMOTE_TRACE_FEED_CONTROL = (long)IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_OSA_CONTROL_FEED,
            REMOTE_FILE_WRITE = (long)IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_OSA_CONTROL_MMEM_STORE_TRACE,
            REMOTE_TRACE_DSP_TRA = (long)ParamDef.PARAM_TRACE1_VIEW_SELECT,
            // trace type of trace A.. (the :TRAC:ATTR query reads WRITE/FIX/CALC/BLANK from it)
            REMOTE_TRACE_STORAGE_TRA = (long)ParamDef.PARAM_TRACE_A_TYPE,
            REMOTE_TRACE_STORAGE_OFF = (long)ParamDef.TRACE1_STRAGE_MODE,
            REMOTE_DEV_SELECT = 1561,
        }
    }

    public static class RemoteCmd
    {
        public enum RemoteID : long
        {
            // :CALC:SOUR[:DATA]? answers the light-source test result: the APR slot
            SCPI_CALC_SPV = 10074,
        }
    }

    public static class DocParam
    {
        public const ParamDef AppKind = ParamDef.APP_TYPE;
        public const ParamDef FLT_BandwidthDefMethod = (ParamDef)1562;
        public const ParamDef FLT_IINLevel = (ParamDef)1563;
        public const ParamDef FLT_PeakSearchLogic = (ParamDef)1564;
        public const ParamDef FLT_PeakSelectionMethod = (ParamDef)1565;
        public const ParamDef FLT_RelativeCutLevel = (ParamDef)1566;
        public const ParamDef FLT_RippleSpan = (ParamDef)1567;
        public const ParamDef FLT_SignalSpan = (ParamDef)1568;
        public const ParamDef FLT_ThresholdWlCutLevelA = (ParamDef)1569;
        public const ParamDef FLT_ThresholdWlCutLevelB = (ParamDef)1570;
        public const ParamDef FLT_XdBBandwidthA = (ParamDef)1571;
        public const ParamDef FLT_XdBBandwidthB = (ParamDef)1572;
        public const ParamDef FLT_XdBBandwidthSpan = (ParamDef)1573;
        public const ParamDef FreqWL = (ParamDef)1574;
        public const ParamDef GetSigStripWidth = (ParamDef)1575;
        public const ParamDef GetSigStripWidthAuto = (ParamDef)1576;
        public const ParamDef LeftSearchLevelMode = (ParamDef)1577;
        public const ParamDef MinimumLocation = (ParamDef)1578;
        public const ParamDef MinimumLocationAtdB = (ParamDef)1579;
        public const ParamDef NoiseAtLeft = (ParamDef)1580;
        public const ParamDef NoiseAtRight = (ParamDef)1581;
        public const ParamDef NoiseAutoCalcMode = (ParamDef)1582;
        public const ParamDef NoiseLambdaWDM = (ParamDef)1583;
        public const ParamDef NoiseLeft = (ParamDef)1584;
        public const ParamDef NoiseLeftdB = (ParamDef)1585;
        public const ParamDef NoiseModeWDM = (ParamDef)1586;
        public const ParamDef NoiseRight = (ParamDef)1587;
        public const ParamDef NoiseRightdB = (ParamDef)1588;
        public const ParamDef OptAmpFitting = (ParamDef)1589;
        public const ParamDef OptAmpMaskSpan = (ParamDef)1590;
        public const ParamDef OptAmpNoisePosition = (ParamDef)1591;
        public const ParamDef OptBpfSel0 = (ParamDef)1592;
        public const ParamDef OptampAbsCutValue = (ParamDef)1602;
        public const ParamDef OptampGuardSpan = (ParamDef)1603;
        public const ParamDef OptampIISMethod = (ParamDef)1604;
        public const ParamDef OptampIISmode = (ParamDef)1605;
        public const ParamDef OptampLambda = (ParamDef)1606;
        public const ParamDef OptampLevelIn = (ParamDef)1607;
        public const ParamDef OptampLevelOut = (ParamDef)1608;
        public const ParamDef OptampMeasBPFBW = (ParamDef)1609;
        public const ParamDef OptampMeasBPFLvl = (ParamDef)1610;
        public const ParamDef OptampNFMethodSelect = (ParamDef)1611;
        public const ParamDef OptampNFVal = (ParamDef)1612;
        public const ParamDef OptampNoiseMode = (ParamDef)1613;
        public const ParamDef OptampOptAmpResolution = (ParamDef)1614;
        public const ParamDef OptampRelCutLevel = (ParamDef)1615;
        public const ParamDef OptampRes = (ParamDef)1616;
        public const ParamDef OptampThreshold = (ParamDef)1617;
        public const ParamDef OptampsliceA = (ParamDef)1618;
        public const ParamDef ResolutionAtWDM = (ParamDef)1619;
        public const ParamDef ResolutionRangefor = (ParamDef)1620;
        public const ParamDef SliceLevelAtdB = (ParamDef)1621;
        public const ParamDef SliceLevelBtdB = (ParamDef)1622;
        public const ParamDef Trace = ParamDef.PARAM_TRACE_SELECT;
        // WaveformManager scales the saved levels by 10^(value/10); no document parameter is named so (the unit
        // applies the level offset to the levels it returns), so it reads 0 dB
        public const ParamDef ValueInAirVacuum = (ParamDef)1628;
        public const ParamDef WDMNoiseMode = (ParamDef)1623;
        public const ParamDef Waveformroughness = (ParamDef)1624;
    }

    public static class ParamSysAsyncFList
    {
        public const long IsSweepAfterActualResListen = 1625;
        public const long OriginalActualResDecCoef = 1626;
        public const long VideoAmpOffsetFlag = 1627;
    }

    // the kinds ParseApp's AMP2 query table gives the bare indices 552-575 (its item strings and formats)
    public enum OsaDocumentParams
    {
        AREA_INTERPOLATION = (int)ParamDef.OPT_AMP_MULTI_FITTING_CURVE,
        AREA_LOWER_WL = (int)ParamDef.OPT_AMP_MULTI_FITTING_SPAN,
        AREA_LOWER_WL_CONFIG = (int)ParamDef.OPT_AMP_MULTI_FITTING_SPAN_MODE,
        AREA_UPPER_WL = (int)ParamDef.OPT_AMP_MULTI_MASKED_SPAN,
        ASE_MODE = 556,
        CWL = 552,
        LINE_N_CONTROL = 565,
        MAX_WIDTH3 = 572,
        MEASURE_PORT = 553,
        OBPF_BW = 574,
        OBPF_CWL = 575,
        PEAKSEARCH_SPAN = 567,
        PEAK_SEARCH = 563,
        PIN_PORT = 554,
        POINT_WL = 558,
        POINT_WL_CONFIG = 557,
        POUT_PORT = 555,
        POWER_OFFSET = 570,
        REF_DIAGRAM = 568,
        SPAN = 571,
        STANDARD_THRESHOLD = 569,
        STORE_REF = 564,
        THRESHOLD_LEVEL = (int)ParamDef.OPT_AMP_MULTI_SLICE_LEVEL,
    }

    public enum DocParamEnum
    {
        TRACE_ID_ACTIVE = (int)TraceIndex.TRACE_NOT_SPECIFY,
    }

    public enum ParamDefIndex
    {
        PDI_Trace1State_WRITE = (int)TraceType.WRITE,
        PDI_Trace1State_CALC = (int)TraceType.CALCULATE,
        PDI_Trace1State_BLANK = (int)TraceType.BLANK,
        PDI_Trace1State_FIX = (int)TraceType.TRACE_MEMORY,
        PDI_Trace1DataStored_OFF = 0,
        PDI_Trace1DataStored_MAX = 1,
        PDI_Trace1DataStored_MIN = 2,
        PDI_Trace1DataStored_RAVG = 3,
        PDI_Trace1DataStored_OVLP = 4,
    }

    public static class kOsaDocParam
    {
        public const string Key_3RD = "3RD";
        public const string Key_4TH = "4TH";
        public const string Key_5TH = "5TH";
        public const string Key_AMP2 = "AMP2";
        public const string Key_AREA = "AREA";
        public const string Key_ASE = "ASE";
        public const string Key_CENTER = "CENTER";
        public const string Key_DFB = "DFB";
        public const string Key_FP = "FP";
        public const string Key_FUNC = "FUNC";
        public const string Key_GAUSS = "GAUSS";
        public const string Key_LED = "LED";
        public const string Key_LINEAR = "LINEAR";
        public const string Key_MSL = "MSL";
        public const string Key_OBPF = "OBPF";
        public const string Key_OFF = "OFF";
        public const string Key_ON = "ON";
        public const string Key_PIN = "PIN";
        public const string Key_POINT = "POINT";
        public const string Key_POUT = "POUT";
        public const string Key_PRM = "PRM";
        public const string Key_SLV = "SLV";
        public const string Key_STHR = "STHR";
        public const string Key_WL = "WL";
    }

    public static class OSA_APP_TYPE
    {
        public const AppTypeList OSA_APP_TYPE_WDM = AppTypeList.WDM;
        public const AppTypeList OSA_APP_TYPE_WFIL = AppTypeList.WDM_FLT_ANALYSIS;
    }

    public static class DocAnsi
    {
        public const string ERR = "ERR";
        public const string LAST = "LAST";
        public const string LEFT = "LEFT";
        public const string NEXT = "NEXT";
        public const string OFF = "OFF";
        public const string PEAK = "PEAK";
        public const string RIGHT = "RIGHT";
        public const string W = "W";
    }

    public enum TraceIniList
    {
    }

    public static class TraceTypeDef
    {
        public enum TraceNo
        {
            TRACE_CALC = TraceType.CALCULATE,
        }
    }

    public static class OSA
    {
        /// <summary>Measurement kind of the LD test: its application number</summary>
        public const long OSA_MEAS_KIND_LD = (long)AppTypeList.LD;
    }
}
