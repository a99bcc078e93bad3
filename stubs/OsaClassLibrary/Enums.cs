// Stand-in for the shared OSA class library (OsaClassLibrary): the enums and constant holders the
// document files use. Members are the ones the files name; spellings of one thing share one value.

namespace OsaClassLibrary
{
    public enum TraceIndex
    {
        A = 0,
        TRA = 0,
        TRACEA = 0,
        TRACE_A = 0,
        TraceIndexA = 0,
        TRACE_A_TRACE = 0,
        TRB = 1,
        TraceIndexB = 1,
        TRC = 2,
        TraceIndexC = 2,
        TRD = 3,
        TraceIndexD = 3,
        TRE = 4,
        TraceIndexE = 4,
        TRF = 5,
        TraceIndexF = 5,
        TRG = 6,
        TraceIndexG = 6,
        TRH = 7,
        TraceIndexH = 7,
        TRI = 8,
        TraceIndexI = 8,
        TRJ = 9,
        TraceIndexJ = 9,
        J = 9,
        TRACE_REF = 9,
        TRACE_TIMING = 9,
        TRACE_SPARE = 9,
        TRACE_MAX = 10,
        MAXTRACE = 10,
        MAXTRC = 10,
        OSA_TRACE_MAX_NUM = 10,
        TRACE_NUMBER = 10,
        NUM = 10,
        TRACE_NOT_SPECIFY = -1,
        CURRENT = -1,
        ACTIVE = -1,
        ACTIVETRC = -1,
        ACTIVE_TRACE = -1,
        ACTIVETRC_RAW = -1,
        MKA = -1,
        DEFAULT_TRACE_DATA = -1,
        TRACE_DEF = -1,
        TRACE_WRITE = -1,
        WAVELENGTH_TRACE = -1,
        Wavelength = -1,
        TA_POINT = -1,
        TDEV_POINT = -1,
        R = -1,
        A_ExclExtPoints = -1,
        FUNCDRAW = -1,
        VAC = -1,
        None = -1,
        TraceNone = -1,
        PRM_TRC_INDEX_NULL = -1,
        TRACE_INDEX_INVALID = -1,
        TRACE_ALL = -1,
        ALL_TRACE = -1,
        TR_ALL = -1,
        TRACE_CONDITION = -2,
        TraceIndexAll = -2,
        COND_TRACE = -2,
        TRACE_SWEEP = -2,
        TRACE_MEASURE = -2,
    }

    public enum OSA_ErrorCode
    {
        ERRCODE_NONE = 0,
        AUTO_MEASURE_ERROR_0 = 1,
        AUTO_MEASURE_ERROR_2 = 2,
        AUTO_MEASURE_ERROR_3 = 3,
        DOCUMENT_NORMALIZEING_NOW = 4,
        EC_INVALID_WL = 5,
        EC_RANGE_INVALID = 6,
        EC_TRACEMARKER_MODE_ERR = 7,
        ERRCODE_COM_AUTOALIGN_WORKING = 8,
        ERRCODE_COM_CALIBRATION_WORKING = 9,
        ERRCODE_NO_STOP_AUTOMEASURE = 10,
        ERRCODE_OPTION_MODEL_TYPE = 11,
        ERRCODE_OUT_FIFO = 12,
        ERRCODE_OUT_RESOLUTION = 13,
        ERRCODE_PARAM = 14,
        ERRCODE_SPAN0_RANGE = 15,
        ERRCODE_SWEEP_MODE_RANGE = 16,
        ERRCODE_TRACE_ATTRIB_BLANK = 17,
        ERRORCODE_OPERATION_RANGE_CH = 18,
        ERROR_2BYTE_REG_DATA = 19,
        ERROR_APP_OSA_CURRENT_DISPPLAY_TRACE_TYPE_NG = 20,
        ERROR_APP_OSA_SPAN_SET_OUT_OF_RANGE = 21,
        ERROR_BLOCKLENGTH = 22,
        ERROR_OPTION_REQUEST = 23,
        ERROR_SCALE_LINEAR = 24,
        ERR_02001 = 25,
        ERR_02002 = 26,
        ERR_02003 = 27,
        ERR_02007 = 28,
        ERR_CODE_CHK_MEAS_ANALYSIS = 29,
        ERR_CODE_CHK_MEAS_OPT = 30,
        ERR_CODE_CHK_MEAS_OPT_SINGLE = 31,
        ERR_CODE_CHK_MEAS_SET_CONFIRM = 32,
        ERR_FILE_NAME_ILLEGAL = 33,
        ERR_MARKER_OFF = 34,
        ERR_NONDATA_CALC = 35,
        ERR_UNINITIALIZED_CALC = 36,
        EXTERNAL_CALIBRATION_STANDARD_WAVELENGTH_INVALID = 37,
        E_ANALY_CANTOPERATE_ANA = 38,
        E_ANALY_CANTOPERATE_NORMA = 39,
        E_ANALY_CANTOPERATE_SPECPOW = 40,
        E_AUTOMEASURE = 41,
        E_CALCULATE = 42,
        E_POWMETER = 43,
        E_ZERO_SPAN = 44,
        FILEERROR_FILE_NOT_FOUND = 45,
        GENERAL_FUNCTION = 46,
        INVALID_APP_CAL_EXE = 47,
        INVALID_APP_CAU_SWP = 48,
        INVALID_APP_ON_TRACE_MEMORY = 49,
        INVALID_APP_POW_ERROR = 50,
        InternalError = 51,
        Invalid_Mode = 52,
        NoWriteTrace = 53,
        OSA17501 = 54,
        OSA28019 = 55,
        OSA28020 = 56,
        OSA28025 = 57,
        OSA28040 = 58,
        OSA8200_64 = 59,
        OSA8200_65 = 60,
        OSA8202_41 = 61,
        OSA8300_25 = 62,
        OSA_CAL_INSTRUMENT_BUSY = 63,
        OSA_COMMON_PORT_WARNING1 = 64,
        OSA_ERROR_ANALYZE_RUNNING = 65,
        OSA_ERROR_DISPGRAPH_RUNNING = 66,
        OSA_ERROR_LSWPNLIM_RUNNING = 67,
        OSA_ERR_NOT_PEAK_CENTER_ZEROSPAN = 68,
        OSA_ERR_NOT_SELECT_VISIBLE_TRACE = 69,
        OSA_ErrorCode_AdjMslopMPwrExceeded = 70,
        OSA_GRAMMAR_ERROR = 71,
        OSA_MEASURING_WARNING = 72,
        OSA_MSGERR_TOO_SMALL = 73,
        OSA_MSG_ERROR_31_MKR_POWER_MONITOR_ERROR = 74,
        OSA_MSG_ERROR_60_TRACE_DISPLAY_OFF_FOR_MARKER = 75,
        OSA_MSG_MKR_ER_ERROR = 76,
        OSA_MSG_MKR_OPTANALYZER_ERROR = 77,
        OSA_NFPMON_APP_ALREADY_ON = 78,
        OSA_OPTIONALLY_FIXED = 79,
        OSA_PARAM_DIPLIST_HAS_NO_DATA = 80,
        OSA_PARAM_PEAKLIST_HAS_NO_DATA = 81,
        OSA_PARAM_SELECT_DIFFERENT_TRACE2 = 82,
        OSA_REJECT_EXEC_AUTOMODE = 83,
        OSA_REJECT_EXEC_NOT_OVERLAP = 84,
        OSA_REJECT_EXEC_PM = 85,
        OSA_REJECT_EXEC_POINT_SWEEP = 86,
        OSA_REJECT_EXEC_ZEROSPAN = 87,
        P_CmnParAppLogNormalizeSt = 88,
        P_CmnParAppPostMeasSt = 89,
        P_CmnParCalcCmnErrMsgSt = 90,
        P_CmnParPostMeasureSt = 91,
        P_MeasParNumberOfOverageSt = 92,
        P_MeasParSweepMethodSt = 93,
        P_TrcActNotWrite = 94,
        P_TrcAnalisysError = 95,
        P_TrcCalcHoldType = 96,
        SELF_CALING = 97,
        STR_WL_SPAN_NG = 98,
        SYSTEM_PARAMERROR = 99,
        SweepSpeedInReadTooFast = 100,
        UPPER_WL_IS_LOWER_WL = 101,
        WAVELENGTH_SET_ERR = 102,
        WRITE_TRACE_NOTEXIST = 103,
        Wave_Cal_Busy = 104,
        ZONE_ERROR = 105,
        m_OSA_FILENAME_ERROR = 106,
        m_OSA_LASERDIS = 107,
        m_OSA_LIGHTPOWERON = 108,
        m_OSA_MEASURING = 109,
        m_OSA_TLS_REFERENCE_LEVEL_CAL = 110,
        r_err_ap_not_active = 111,
    }

    public enum OSANotify
    {
        OSA_NF_COMPLETE_MEAS = 2,
        OSA_NF_STK_COMPLETE_MEAS = 3,
        OSA_NF_CPR_COMPLETE_MEAS = 4,
        OSA_PWMTR_COMPLETE_MEAS = 7,
    }

    public enum OsaLockStat
    {
        NONE = 0,
        OSA_LOCKSTATE_NORMAL = 0,
        AUTO_MEASURE = 1,
        OSA_LOCKSTATE_DOC_REMOTE = 2,
    }

    public enum OnOffSwitch
    {
        Off = 0,
        SWITCH_OFF = 0,
        SW_OFF = 0,
        On = 1,
        SWITCH_ON = 1,
    }

    public enum OnOffEnum
    {
        OFF = 0,
        OnOff_Off = 0,
        ON = 1,
        OnOff_On = 1,
    }

    public enum SweepTypeList
    {
        SINGLE = 0,
        RPT = 1,
        PRE = 2,
    }

    public enum NormalizeList
    {
        NORMAL = 0,
        NORMALIZE = 1,
    }

    // search status (PARAM_SEARCH_STATUS): 0 = no search, 1 = peak list, 2 = dip list (the parse classes send 1 / 2)
    public enum PeakDipList
    {
        PEAK = 1,
        Peak = 1,
        BEST_PEAK_LIST = 1,
        DIP = 2,
        Dip = 2,
        BEST_DIP_LIST = 2,
    }

    public enum LevelScaleKind
    {
        LOG = 0,
        Log = 0,
        Log_DB = 0,
        Log_DBM = 0,
        DBM = 0,
        ABS = 0,
        LIN = 1,
        LINEAR = 1,
        Lin = 1,
        Linear_W = 1,
        POW = 1,
        POWER = 1,
        COMP = 2,
        LinPerUp = 2,
        Linear_PCT = 2,
        SCALE_PER = 2,
        LDEG = 3,
        REL = 4,
        NORM = 5,
        REF_LVL = 6,
        SPAN_LVL = 7,
        SCALE_PER_TRANS = 8,
    }

    public enum WaveCalStat
    {
        NOT_EXEC = 0,
        RUNNING = 1,
        Busy = 1,
        WK_ING = 1,
        WAVE_CALC_EXECUTING = 1,
        UPDATE = 2,
        ERROR = 3,
    }

    public enum AutoAlignStat
    {
        NOT_EXEC = 0,
        RUNNING = 1,
        Busy = 1,
        AUTO_ALIGN_EXECUTING = 1,
        EXEC = 1,
        UPDATE = 2,
        ERROR = 3,
    }

    public enum ResCalStat
    {
        NOT_EXEC = 0,
        RUNNING = 1,
        Busy = 1,
        EXEC = 1,
        OK = 2,
        ERROR = 3,
    }

    public enum RefreshSweepCalStat
    {
        NOT_EXEC = 0,
        EXEC = 1,
        Refreshing = 1,
        OK = 2,
        ERROR = 3,
    }

    public enum ZeroCalStat
    {
        NOT_EXEC = 0,
        EXEC = 1,
        RUNNING = 1,
        Ac = 1,
        Azero = 1,
        Syncing = 1,
        UPDATE = 2,
        ERROR = 3,
        WAIT = 4,
        SLEEP = 5,
        SPIN_SLEEP = 5,
        RUNNING_LEVEL_HOLD = 6,
        RUNNING_LEVEL_HOLD_PASSED = 7,
    }

    public enum TraceType
    {
        WRITE = 0,
        Normal = 0,
        TRACE_MEMORY = 1,
        CALCULATE = 2,
        BLANK = 3,
        LOGSENSE = 4,
    }

    public enum OSA_TRACE_TYPE
    {
        OSA_TRACE_NORMAL = 0,
        OSA_TRACE_COMP1_CALC = 2,
    }

    public static class ETraceType
    {
        public const int TRACE = 0;
        public const int REF_TRACE_NORMAL = 1;
        public const int REF_TRACE_ABSOL = 2;
    }

    public static class TRACE_CALCULATE
    {
        // compared with the trace type (WRITE 0 .. BLANK 3): a trace that is off is blank
        public const int OFF = TraceAttrib.BLANK;
        public const int MASK = 2;
    }

    public enum ANALYSIS_MODE
    {
        OFF = 0,
        THR = 1,
        NDB = 2,
        SMSR = 3,
        ENV = 4,
        RMS = 5,
        PWR = 7,
    }

    public static class AnalType
    {
        public const int THRESHOLD = 1;
        public const int NDB_LOSS = 2;
        public const int SMSR = 3;
        public const int ENVELOPE = 4;
        public const int RMS = 5;
        public const int SPECTRUM_POWER = 7;
    }

    public enum VBWList
    {
        _1M = 0,
        _100K = 1,
        _10K = 2,
        _1K = 3,
        _100 = 4,
        _10 = 5,
        _2K = 6,
        _200 = 7,
        _1K_FAST = 8,
        _200_FAST = 9,
    }

    public static class StrageMode
    {
        public const int MAX_TRACE_HOLD = 1;
        public const int MIN_TRACE_HOLD = 2;
        public const int ENERGY_DENSITY_HOLD = 3;
        public const int TempBufA = 4;
        public const int TempBufB = 5;
    }

    public static class TraceStorageMode
    {
        public const int OVERLAP = 4;
    }

    public static class LEVELSCALE_KIND
    {
        public const int LEVELSCALE_KIND_LOG = 0;
        public const int LEVELSCALE_KIND_LINEAR = 1;
    }

    public static class ON_OFF
    {
        public const int OFF = 0;
    }

    public static class TrivialData_OnOffMode
    {
        public const int ON = 1;
    }

    public static class SCALE_UNIT_LEVEL
    {
        public const int ON = 1;
    }

    public static class OSA_DOC_MODE
    {
        public const long AMP2 = (long)AppTypeList.MULTI_OPTICAL_AMPLIFIER;
    }

    public enum SetParamEvent : long
    {
        DOC_WAVELENGTH_ANALYSIS_IN = (long)OSA_DOC_SET_PARAMS_EVENT.OPT_AMP_MULTI,
    }

    public enum OSADocMsgAppCtrl_Type
    {
        APP_ZONE_MARKER_CTRL_ON = 600,
        APP_ZONE_MARKER_CTRL_SWEEP_CONDITION = 601,
        DocMsgGUICommand = 602,
        DocMsgTestAutomationDiskCtrl = 603,
        DocMsgTestAutomationWaveformData = 4,
        GraphArea = 604,
        LogScale = 605,
        MSG_CTRL_BOOT_FINISH = 606,
        MSG_CTRL_SET_UP_MENU_STEP = 607,
        OSA_DOC_MSG_APP_CTRL_INDIVIDUAL = 608,
        OSA_DOC_MSG_CTRL_EXEC = 609,
        OSA_DOC_MSG_CTRL_SYSTEM = 610,
        OSA_DOC_MSG_RESET_LMKPEAK_DIP = 611,
    }

    public enum OSADocMsgData_Type
    {
        DATA_MSweepCmpt = 700,
        DATA_MeasureCmpt = 701,
        DATA_ViewMsg = 702,
        OSA_DOC_MSG_DATA_MEAS = 703,
        OSA_DOC_MSG_DATA_OPTICAL = 704,
        SWEEP = 705,
    }

    public static class OSADocMsgConst
    {
        public const int MSG_TYPE_MEASURED_LARGE = 720;
    }

    public enum OSADocCtrlMsg_ID
    {
        ID_OSA_PRINT = 5000,
        ID_TA_GET_DIR_INFO = 5001,
        ID_TA_SAVE_RECALL_ADDRESS_DIRECTORY_NAME_LEFT = 5002,
        ID_TA_SAVE_RECALL_ADDRESS_DIRECTORY_NAME_RIGHT = 5003,
        ID_TA_SAVE_RECALL_ADDRESS_DOWN = 5004,
        ID_TA_SAVE_RECALL_ADDRESS_FILE_NAME_LEFT = 5005,
        ID_TA_SAVE_RECALL_ADDRESS_FILE_NAME_RIGHT = 5006,
        ID_TA_SAVE_RECALL_ADDRESS_LEFT = 5007,
        ID_TA_SAVE_RECALL_ADDRESS_RIGHT = 5008,
        ID_TA_SAVE_RECALL_ADDRESS_UP = 5009,
        ID_TA_SAVE_RECALL_CREATE_DIR = 5010,
        ID_TA_SAVE_RECALL_DELETE_DIR = 5011,
        ID_TA_SAVE_RECALL_DELETE_FILE = 5012,
        MSG_CTRL_SET_UP_MENU_STEP_UP = 5013,
        // the marker moves of the peak/dip lists: the same requests as the search messages below
        OSADOC_CTRL_MSG_MOV_SAERCH_BEFORE_PEAK = OSA_DOC_MSG_SEARCH_LASTMARKER,
        OSADOC_CTRL_MSG_MOV_SAERCH_BEFORE_WL = OSA_DOC_MSG_SEARCH_LEFTLIMIT,
        OSADOC_CTRL_MSG_MOV_SAERCH_NEXT_PEAK = OSA_DOC_MSG_SEARCH_NEXTMARKER,
        OSADOC_CTRL_MSG_MOV_SAERCH_NEXT_WL = OSA_DOC_MSG_SEARCH_RIGHTLIMIT,
        // the calibration commands as the parse classes send them (ALIN, RCAL, REFRESH) are the ones CalParamMgr carries out
        OSA_DOC_MSG_CTRL_AUTOADJUST_CAL_CANCEL = (int)DocNormalMessage.DOC_COM_WL_AUTO_ALIGNMENT_ABORT,
        OSA_DOC_MSG_CTRL_AUTOCAL_INIT = 5019,
        OSA_DOC_MSG_CTRL_AUTO_ADJUST_CHECK = (int)DocNormalMessage.DOC_COM_WL_AUTO_ALIGNMENT_EXEC,
        OSA_DOC_MSG_CTRL_AUTO_ADJUST_CHECK_INIT = (int)DocNormalMessage.DOC_COM_WL_AUTO_ALIGNMENT_NORMAL,
        OSA_DOC_MSG_CTRL_CAL_CANCEL = 5022,
        OSA_DOC_MSG_CTRL_CAL_RES = (int)ParamDef.ResoEquivCalGo,
        OSA_DOC_MSG_CTRL_CAL_RES_CANCEL = 5024,
        OSA_DOC_MSG_CTRL_CAL_RES_INIT = (int)ParamDef.ResoAddedCalGo,
        OSA_DOC_MSG_CTRL_CAL_ZERO_RESET_CANCEL = 5026,
        OSA_DOC_MSG_CTRL_CAL_ZERO_RESET_EXEC = 5027,
        OSA_DOC_MSG_CTRL_REFRESH_EXEC = (int)ParamDef.NeoReSweep,
        OSA_DOC_MSG_CTRL_TRACEA_LOADFILE = 5029,
        OSA_DOC_MSG_CTRL_WAVE_AMPLITUDE_CALIB = 5030,
        OSA_DOC_MSG_CTRL_WAVE_LABMDA_CALIB = 5031,
        // peak/dip search requests: the bare IDs ParseParamPeakSearch sends (PEAK 2, DIP 3, NEXT 4, LAST 5, LEFT 6, RIGHT 7)
        OSA_DOC_MSG_SEARCH_BESTDIP = 3,
        OSA_DOC_MSG_SEARCH_BESTPEAK = 2,
        OSA_DOC_MSG_SEARCH_LASTMARKER = 5,
        OSA_DOC_MSG_SEARCH_LEFTLIMIT = 6,
        OSA_DOC_MSG_SEARCH_NEXTMARKER = 4,
        OSA_DOC_MSG_SEARCH_RIGHTLIMIT = 7,
        // peak -> center / peak -> level: the requests are the IDs the PKC / PKL parse classes and the auto
        // PKC / PKL of the sweep status send (ScpiBlockDef_unitaction), the results those SignalSearchControl's
        // measure callback gives (DocMsgIDSub)
        OSA_SIGNAL_SEARCH_COMPLETE = DocMsgIDSub.CAL_PEAK_CENTER,
        OSA_SIGNAL_SEARCH_ERROR = DocMsgIDSub.CAL_PEAK_CENTER_NG,
        OSA_SIGNAL_SEARCH_PEAK = ScpiBlockDef_unitaction.ActionPKC,
        PEAKLEVEL_COMPLETE = DocMsgIDSub.CAL_PEAK_LEVEL,
        PEAKLEVEL_ERROR = DocMsgIDSub.CAL_PEAK_LEVEL_NG,
        PEAKLEVEL_MSG = ScpiBlockDef_unitaction.ActionPKL,
    }

    public enum OSADocMsgDataMsg_ID
    {
        ANALY_DATA_UPDATE = 6000,
        ChangeNormalizeOff = 6001,
        DOC_DATA_CalLogCurNormalize = 6002,
        DOC_DATA_MeasureUpdate = 6003,
        OSA_DOC_MSG_DATA_MEAS_RESULT = 6004,
        OSA_DOC_MSG_PEAKDIP_UPDATE = 6005,
        OSA_DOC_MSG_SEARCH_RANGE_RECALC = 6006,
        OSA_DOC_POWER_MONITOR_MEASUREMENT = 6007,
        SCANDATA_UPDATE_ID = 6008,
        SCAN_END = 6009,
        SCAN_ERROR = 6010,
        STOP = 6011,
    }

    public static class DocMsgIDSub
    {
        public const int CAL_PEAK_CENTER = 7000;
        public const int CAL_PEAK_CENTER_NG = 7001;
        public const int CAL_PEAK_LEVEL = 7002;
        public const int CAL_PEAK_LEVEL_NG = 7003;
        public const int DRAW_MSG_NORMAL = 7004;
        public const int DRAW_MSG_PP = 7005;
    }

    public static class OSADocAppMsg_ID
    {
        public const int ID_TA_SAVE_RECALL_WFM_TYPE_DG = 7100;
        // the IDs the SVCSV / SVCSVA parser sends: 10 = active trace (CsvSaveType 1), 11 = all traces (CsvSaveType 2)
        public const int ID_TA_WAVEFORM_SAVE_AS_ASCII = 11;
        public const int ID_TA_WAVEFORM_SAVE_AS_BIN = 10;
    }

    public static class OsaRecallSetupAreaType
    {
        public const long RECALL_SETUP_ID_RT_PRM_F_NORMS_OCHTRACKING = 9001;
        public const long RECALL_SETUP_ID_RT_PRM_F_NORMS_PMD = 9002;
        public const long RECALL_SETUP_ID_RT_PRM_F_NORMS_SMSR = 9003;
        public const long RECALL_SETUP_ID_RT_PRM_F_NORMS_SPCLSIGSOURC = 9004;
        public const long RECALL_SETUP_ID_RT_PRM_F_NORMS_SPCLWDMFLT = 9005;
    }

    public static class RecallSetupAreaType
    {
        public const long RECALL_SETUP_ID_PRM_F_TRC_PAR_SETUP = (long)ParamDef.PRM_CMN_PAR_ACTIVE_TRACE;
        public const long RECALL_SETUP_ID_PRM_F_APP_PAR_POST_MEAS = (long)ParamDef.PRM_APP_PAR_POST_MEAS;
        public const long RECALL_SETUP_ID_PRM_F_TRC_PAR_DISPLAY = (long)ParamDef.PRM_TRC_PAR_DISPLAY_1;
        public const long RECALL_SETUP_ID_PRM_F_HOLD_SPECTRUM = (long)ParamDef.PRM_MEAS_PAR_SMPL_MODE;
    }

    public static class TrivialData_SweepAverage
    {
        public const int MAXHOLD = 1;
        public const int AVG = 3;
        public const int ROLL = 5;
    }

    public static class TRACE_TYPE
    {
        public const int APP = 5;
    }

    public static class TraceDisplay
    {
        public const int DISP_OFF = 1;
    }

    public static class TRCPAR_TPPROC
    {
        public const int ATTRIB_BLANK = 3;
    }

    public enum TraceTypeList
    {
        TraceTypeList_Blank = 3,
    }

    public static class TraceAttrib
    {
        public const int WRITE = 0;
        public const int BLANK = 3;
    }

    public static class TraceCalcStatus
    {
        public const int CALC_FIXED = 0;
        public const int CALC_OFF = 3;
    }

    public static class TraceStrageMode
    {
        public const int BlankA = 5;
        public const int Fix = 6;
    }

    public static class OpticalCommonConstants
    {
        public const int SECOND_HARMONIC_WAVE = 13;
    }

    public static class RoundingCutOff
    {
        public const int ENABLE = 1;
    }

    public static class OsaModelId
    {
        public const int OSA5000 = 1;
    }

    public static class ComMonType
    {
        public const int CMN_PIT = 1;
    }

    public static class MeasureMenuConst
    {
        public const int LOG_LEVEL_MIN = -90;
    }

    public static class TraceDef
    {
        public const int TRACE_DATA_ALLOC = 50001;
    }

    public enum TraceID
    {
        TraceB = 1,
    }

    public static class SyncTriggerDirection
    {
        public const int UP_DOWN = 2;
    }

    public static class SyncTriggerSource
    {
        public const int EXT_TRIG = 1;
    }

    public static class PARAM_MEAS_TYPE_Discrimination
    {
        public const int REPEAT = 1;
    }

    public static class WaveParamType
    {
        public const int CENTER_SPAN = 1;
    }

    public static class OSA_ParamValue
    {
        public const long EP_AUTOMEASURE_PHASE_AUTOMEASURE = 5;
    }

    public static class PARAM_SYS_MEAS_PHASE_Discrimination
    {
        public const int NOW_MEAS = 0;
        public const int SWEEP_MEAS = 2;
        public const int REPEAT_MEAS = 3;
        public const int AVG_MEAS = 4;
        public const int LEVEL_CAL = 6;
        public const int CAP_MEAS = 9;
        public const int FINE_MEAS = 10;
        public const int MACHINE_ERROR = 11;
        public const int WTF_MEAS = 12;
    }

    public static class TMST_STATUS
    {
        public const long SWEEP_STOP = 0;
        public const long SWEEPING = 1;
        public const long REPEAT = 2;
        public const long STORAGE_SW = 3;
        public const long AUTO_MKR_SW = 4;
        public const long INTERVALWAIT = 5;
        public const long SWEEP_STOPPING = 6;
        public const long ARRAY_CONVERT = 7;
    }

    public static class DocParamOptionEnum
    {
        public const int PARAM_ANALYSIS_ONOFF_OFF = 0;
        public const int PARAM_ANALYSIS_SMSR_THRESHOLD_2NDPEAK = 0;
        public const int PARAM_ANALYSIS_ONOFF_THRESHOLD = 1;
        public const int PARAM_ANALYSIS_SMSR_THRESHOLD_LEFT = 1;
        public const int PARAM_ANALYSIS_ONOFF_NDB = 2;
        public const int PARAM_ANALYSIS_SMSR_THRESHOLD_RIGHT = 2;
        public const int PARAM_ANALYSIS_ONOFF_SMSR = 3;
        public const int PARAM_ANALYSIS_ONOFF_ENVELOPE = 4;
        public const int PARAM_ANALYSIS_ONOFF_NPRMS = 5;
        public const int PARAM_ANALYSIS_ONOFF_OPTPWR = 7;
    }

    public enum AppType
    {
        DFB_LD = 1,
        FP_LD = 2,
        LED = 3,
        PMD = 4,
        OPT_AMP = 5,
        WDM = 6,
        LD = 7,
        OPT_AMP_MULTI = 8,
    }

    // marker display mode = the search status (PeakDipList)
    public static class DisplayMarker
    {
        public const int Peak = 1;
        public const int Dip = 2;
    }

    public static class ScpiBlockDef_unitaction
    {
        public const int ActionPKC = 0;
        public const int ActionPKL = 1;
    }

    public static class ScpiBlockDef_onoffmode
    {
        public const int MANual = 0;
    }

    public static class DocCmdID
    {
        public const long CMD_DOC_SWEEPSTOP_SAYES = 900;
        public const long CMD_DOC_SYSMODECHANGE_SAYES = 901;
    }

    public enum OSAOption
    {
        NONE = 0,
        SCPI = 1,
        C0060 = 2,
        ICCL = 3,
        ANALOGOUT = 4,
        INNER_TRIGGER = 5,
        AttOption = 6,
        NF_OPTION = 7,
        OPT_NOMAINMOD = 8,
        ResLimit = 9,
        RMS_STANDARD_DEVIATION = 10,
        ModelCodeMS9710 = 11,
        OPMINTERCONECTION = 12,
    }

    public static class OSAHardOption
    {
        public const int WDM = 20;
        public const int LASER_SOURCE = 21;
    }

    public enum AnalTypeList
    {
        OFF = 0,
        THRESHOLD = 1,
        Threshold = 1,
        NDBLOSS = 2,
        NDB_LOSS = 2,
        SMSR = 3,
        ENVELOPE = 4,
        RMS = 5,
        SPECTRALPOWER = 7,
        PWR = 7,
        DFB_LASER = 8,
        FABRY_PERROT_LASER = 9,
        LED = 10,
        PMD = 11,
        OPT_AMP = 12,
        LD = 13,
    }

    public enum AppTypeList
    {
        OFF = 0,
        // the plain spectrum analyzer ("spea"), no application: :INIT:IMM:SEQ (CommandInitImmSeqSCPI) sets it
        SPEA_TEST = 0,
        DFB_LASER = 1,
        DF_BLD = 1,
        SPEC_WDTH_TEST = 1,
        FABRY_PERROT_LASER = 2,
        FP_LD = 2,
        FP_TEST = 2,
        LED = 3,
        APP_TYPE_LED = 3,
        PM_DISPERSION = 4,
        SMPD = 4,
        POLA_SCRAM_MODE = 4,
        OPTICAL_AMPLIFIER = 5,
        OPT_AMP = 5,
        OPTAMP = 5,
        nOptAmp = 5,
        WDM = 6,
        WDM_ANALYSIS = 6,
        WDMAppMenu_WDM = 6,
        LD = 7,
        APP_TYPE_LD = 7,
        LASER_DEV_TEST = 7,
        LD_SPECTRAL_WIDTH = 7,
        MULTI_OPTICAL_AMPLIFIER = 8,
        OPT_MULTI = 8,
        nManualMLTPM = 8,
        WDM_FLT_ANALYSIS = 9,
        WDMAppMenu_WDM_FLT = 9,
    }

    public static class AUTOCAL_INTERVAL_Discrimination
    {
        public const int AVGPROC = 0;
        public const int REPEAT = 1;
        public const int SWEEP = 2;
    }

    public static class AVG
    {
        public const int OFF = 0;
    }

    public static class AnalMode
    {
        public const int OFF = 0;
        public const int OVER_POWER_RATIO = 1;
        public const int RMS_POWER_RATIO = 2;
    }

    public static class AppDispatchId
    {
        public const int WDM = 0;
        public const int WDMFLT = 1;
    }

    public static class Application
    {
        // compared with the application type parameter (AppTypeList): DFB-LD, and LD for its SNR/NDW/SBCO results
        public const int DFB = (int)AppTypeList.DFB_LASER;
        public const int LD_SNR = (int)AppTypeList.LD;
    }

    public static class AverageList
    {
        public const int NUM_1024 = 0;
        public const int NUM_32 = 1;
    }

    public static class CalExecType
    {
        public const int AutoAdjustCancel = 0;
        public const int AutoCal = 1;
        public const int CalAnalogOut = 2;
        public const int CalCancel = 3;
        public const int CalRes = 4;
        public const int CalWaveLambda = 5;
        public const int CalWaveLevel = 6;
        public const int FileLoadWaveLevel = 7;
        public const int ManualZero = 8;
        public const int Refresh = 9;
        public const int ResCalSet = 10;
    }

    public static class DF_BLD_NORMALIZE_OPTION
    {
        public const int ADDITIVE_NOISE = 0;
        public const int ARRAY_FUNCTION = 1;
        public const int BLD_MEAN_MEASURE = 2;
        public const int DF_MARKER_MEASURE = 3;
        public const int GAIN_COMPRESS_NORMALIZE = 4;
        public const int OFF = 5;
        public const int PANEL_USER_SETUP = 6;
        public const int PHASE_NORMALIZE = 7;
        public const int SECTION_NOISE_VOLTAGE = 8;
        public const int SECTION_WIDTH = 9;
    }

    public static class DocCaptionMessage
    {
        public const int DOC_COM_OVER_TEMPERATURE = 0;
    }

    public static class DocEventMessage
    {
        public const int EVT_MENUBAR_MENU_REFRESH = 0;
        public const int EVT_MENUBAR_MENU_SELECTED = 1;
    }

    public static class DocShowControl
    {
        public const int SPECAW_ON = 0;
    }

    public static class EXT_TRIGGER
    {
        public const int OFF = 0;
        public const int ON = 1;
    }

    public static class EnumCalcFlg
    {
        public const int CALC_FLG_0 = 0;
    }

    public static class ErrCode
    {
        public const int ERR_NONE = 0;
        public const int MEAS_PARAM_CHANGE = 1;
    }

    /// <summary>Bits of the extended event status register 2 (OSADocument.SetESR ORs them in; END sets none)</summary>
    public enum Esr2StatList
    {
        END = 0,
        MEASURE_OK = 0x01,
        MEASURE_ERR = 0x02,
        AUTOMEASURE_OK = 0x04,
        AUTOMEASURE_ERR = 0x08,
        ALIGNMENT_OK = 0x10,
        ALIGNMENT_ERR = 0x20,
        CALIBRATION_OK = 0x40,
        CAL_OK = 0x40,
        CALIBRATION_ERR = 0x80,
        CAL_ERR = 0x80,
    }

    public enum Esr3StatList
    {
        ExpandResolutionOff = 0,
        LIMIT_FAIL = 1,
    }

    public static class FuctionAnalysisMode
    {
        // SET322_FUNC_ANALYZE_MODE: 0 (its default) is no analysis, 4 PMD, 5/6/8/9 pass/fail (OsaDocMkr)
        public const int ANALYZE_ER = 7;
        public const int ANALYZE_REJECTION = 1;
        public const int ANALYZE_WDMPBG = 2;
        public const int ANALYZE_WDM_POWER_MONITOR = 3;
    }

    public static class IR20_FunctionIds
    {
        public const int RefreshTrace = 0;
    }

    public static class IncNoise
    {
        public const int DIS_INC_N = 0;
        public const int ENA_INC_N = 1;
    }

    public enum IsCondList
    {
        CONFORM = 0,
        NO_CONFORM = 1,
    }

    public static class LocalTrigger
    {
        public const int OFF = 0;
        public const int ONCE = 1;
    }

    public enum LogLevel
    {
        LOGLEVEL_ABS = 0,
        LOGLEVEL_REFADJY = 1,
    }

    public enum LogLinList
    {
        LOG = 0,
    }

    public static class LogNorCmdType
    {
        public const int NORMAL_MODE = 0;
    }

    public static class MeasStatus
    {
        public const int ANA = 0;
        public const int ANA_SINGLE = 1;
        public const int CONFIRM = 2;
        public const int LASEROFF = 3;
        public const int LASER_REPEAT = 4;
        public const int LASER_SINGLE = 5;
        public const int LIGHTPOWERON = 6;
        public const int OPT = 7;
        public const int OPT_SINGLE = 8;
        public const int SET = 9;
        public const int STOP_PULSE_MEAS = 10;
        public const int SWEEP = 11;
        public const int TLS_PDL_REFERENCE_CAL = 12;
        public const int TLS_REFERENCE_LEVEL_CAL = 13;
    }

    public enum OPTIONSWITCH_INDEX
    {
        NONE = 0,
    }

    public static class OS
    {
        public const int FALSE = 0;
        public const int TRUE = 1;
    }

    public enum OSAViewMsgID
    {
        ANAL_ENVELOPE = 0,
        ANAL_NDBLOSS = 1,
        ANAL_RMS = 2,
        ANAL_SMSR = 3,
        ANAL_SPECTRALPOWER = 4,
        ANAL_THRHOLD = 5,
        ETC_SCPI_SUBPROCESS = 6,
        VIEW_APP_DFBLD = 7,
        VIEW_APP_FPLD = 8,
        VIEW_APP_LD = 9,
        VIEW_APP_LED = 10,
        VIEW_APP_OPTAMP = 11,
        VIEW_APP_OPTAMPMULTI = 12,
        VIEW_APP_PM = 13,
        VIEW_APP_WDM_ANALYSIS = 14,
        VIEW_APP_WDM_FLT_ANALYSIS = 15,
    }

    public static class OSA_ANALYSIS_PARAMS
    {
        public const int OSA_NF_MODE = 0;
        public const int OSA_PDL_MODE = 1;
    }

    public static class OSA_CommonConstants
    {
        // sweep request type (ARQT) as the sweep parsers set it: SweepTypeList.SINGLE is the single sweep,
        // any other value (SweepTypeList.RPT) a repeat sweep
        public const int ARQT_AutoMarkerSweep = 3;
        public const int ARQT_SingleSweep = (int)SweepTypeList.SINGLE;
        public const int ARQT_StorageSweep = 4;
        public const int CMSR_FROM_REMOTE = 3;
        public const int CMSR_FRONT_KEY_SWEEP = 4;
        public const int MKRA_SPEC_OFF = 5;
        public const int MKRB_SPEC_OFF = 6;
    }

    public static class OSA_DOC_DFB_UPLEVEL
    {
        // the DFB side mode as the AP DFB query prints it: 2NDPEAK, LEFT, RIGHT
        public const int OSA_DOC_5DB_TOP = 0;
        public const int OSA_DOC_5DB_LEFT = 1;
        public const int OSA_DOC_5DB_RIGHT = 2;
    }

    public static class OSA_DOC_MATRIX_INPUT_PORT
    {
        // the AMP monitor port as the AP AMP,MSL query prints it: PIN, POUT, PASE
        public const int OSA_DOC_MATRIX_INPUT_PORT_IN = 0;
        public const int OSA_DOC_MATRIX_INPUT_PORT_OUT = 1;
        public const int OSA_DOC_MATRIX_INPUT_PORT_ASE = 2;
    }

    public static class OSA_Define
    {
        public const int SR_CONTINUOUS_DIRECT_START = 0;
        public const int SR_CONTINUOUS_MANUAL_START = 1;
        public const int SR_SINGLE_DIRECT_START = 2;
        public const int SR_SINGLE_MANUAL_START = 3;
    }

    public static class OSA_MeasureType
    {
        public const int REPEAT_DOUBLE_MEASURE = 0;
        public const int REPEAT_SINGLE_MEASURE = 1;
        public const int STOP_MEASURE = 2;
    }

    public static class OSA_NF_DATAINPUT_PORT1
    {
        public const int OSA_NF_CALIBRATED_SPECTRUM_DATA = 0;
        public const int OSA_NF_ELECTRIC_POWERMETER = 1;
        public const int OSA_NF_INPUT_POWER_WHILE_TAKINGIN = 2;
        public const int OSA_NF_OPTICAL_POWERMETER = 3;
        public const int OSA_NF_REF_SPECTRUM_DATA = 4;
    }

    public static class OSA_TRACE_STATUS
    {
        public const int OSA_DISPLAY = 0;
    }

    public static class OSA_VIEW_MESSAGE_ID
    {
        public const int OSA_VIEW_DFBLD_PARAM_MSG = 0;
        public const int OSA_VIEW_FPLD_PARAM_MSG = 1;
        public const int OSA_VIEW_LD_PARAM_MSG = 2;
        public const int OSA_VIEW_LED_PARAM_MSG = 3;
    }

    public static class OpsStat
    {
        // distinct from the idle value 1 the auto-measure manager writes back and from SYS_OPSTAT's default 0
        public const int AUTO_MEASURE = 4;
        public const int LOCAL = 1;
        public const int LOCAL_SWEEP_REQ = 2;
        public const int LOCAL_WAIT_MEAS = 3;
    }

    public static class OptAmpMultiMode
    {
        public const int LD = 0;
    }

    public static class OverlapWAVE_MARK
    {
        public const int WAVE_ALL = 0;
    }

    public static class PULSE_METHOD
    {
        public const int EXT_TRIG = 0;
    }

    public static class PeakSearchType
    {
        public const int Peak1 = 0;
    }

    public static class RESOL
    {
        public const int Normal = 0;
        public const int _1nm = 1;
        public const int _2nm = 2;
        public const int _5nm = 3;
    }

    public static class ResEnum
    {
        public const int PreSelection = 0;
        public const int Variable = 1;
    }

    public static class SAMPLING
    {
        public const int PULSE = 0;
        public const int PULSE_A = 1;
    }

    public static class SA_ARRAY_USER_SET
    {
        public const int SINGLE = 0;
    }

    public static class SA_OVEN_CONTROL
    {
        public const int AUTO_USER = 0;
    }

    public static class STATUS_KIND
    {
        public const int APPLICATION = 0;
    }

    public static class SWEEP_SPEED
    {
        public const int AUTO = 0;
        public const int HIGH_ACCURACY = 1;
        public const int HIGH_SPEED = 2;
    }

    // sweep request of the remote (TRIG_MODE = ARQT: single 0, repeat 1, auto 2, auto marker 3, storage 4);
    // the repeating trigger modes of other models are none of those
    public static class SWEEP_TRIGGER
    {
        public const int ONCE_SWEEP_TO_REPEAT = 5;
        public const int REPEAT = (int)SweepTypeList.RPT;
        public const int SINGLE_TO_REAPEAT = 6;
    }

    public static class SWPMODE
    {
        public const int CONTINUOUS = 0;
    }

    public static class ScalarVectorMode
    {
        public const int COMPLIANCE = 7;
        public const int SCALAR = 0;
        public const int VECTOR = 1;
    }

    public static class SpecAseModeInfo
    {
        public const int ASE_AREA = 1;
        public const int ASE_POINT = 0;
    }

    public static class SpeedPriority
    {
        public const int OFF = 0;
    }

    public enum SweepControlType
    {
        CreateMode = 0,
        PWMTR_CONT_SWEEP = 1,
        SINGLE_SWEEP = 2,
    }

    public static class SweepMethod
    {
        // 0: normal sweep (PRM_MEAS_PAR_SMPL_MODE default); the special sweep methods follow
        public const int MID_SMPL_SWEEP = 1;
        public const int PEAK_SEARCH_HIGH_SPD = 2;
        public const int ZERO_SPAN = 3;
    }

    // sampling points (SYS_SWEEP_POINT = the points list 51 ... 50001) the auto measure sweeps with:
    // 5001 for its wide first scan (0.24 nm steps over 1200 nm), then the preset's 1001
    public static class SweepPoint
    {
        public const int AUTO_MEASURE = 6;
        public const int NORMAL = 4;
    }

    // search status (PARAM_SWEEP_MODE = PARAM_SEARCH_STATUS) of a dip search
    public static class SweepType
    {
        public const int PEAK = 2;
    }

    public static class SyncTriggerMode
    {
        public const int EXT_TRIG_DOWN = 0;
        public const int EXT_TRIG_UP = 1;
    }

    public static class SyntaxRecalculate
    {
        public const int NO_RECALC = 0;
        public const int RECALC = 1;
    }

    public static class SysMsgID
    {
        public const int SYS_ID_PRESET_END = 0;
        public const int SYS_ID_STATUS = 1;
    }

    public static class TRCPAR_SWEEPMODE_VALUE
    {
        public const int SINGLE = 0;
    }

    public static class TRCPAR_TPCLR_ID
    {
        public const int TRCATT_OVR = 0;
    }

    // MarkerParamMgr refuses the markers (OSA_MSG_ERROR_60_TRACE_DISPLAY_OFF_FOR_MARKER) when the active trace's
    // display value equals this: the value of a trace that is not displayed (display list ON = 0, OFF = 1)
    public static class TraceDisplaySwitch
    {
        public const int TR_DISPLAY_ON = 1;
    }

    public static class TraceStatList
    {
        public const int Stop = 0;
    }

    public static class TraceUpdateType
    {
        public const int Normal = 0;
        public const int OverlapClear = 1;
    }

    public static class UIRedrawMsg_ID
    {
        public const int FinishDraw = 0;
        public const int MeasurementCondition = 1;
        public const int Overlap = 2;
        public const int StopInterval = 3;
        public const int TraceConditionMsg = 4;
    }

    public enum VBW
    {
        AUTO = 0,
    }

    // as the point-average switch reads it (ResVbwAvgParamMgr sets 0 for on; WaveformManager writes 1 as "Off")
    public static class ValueOnOff
    {
        public const int OFF = 1;
        public const int ON = 0;
    }

    public static class ViewID
    {
        public const int ID_GRAPHUPDATE = 0;
        public const int ID_GRAPHUPDATE_START_STOP = 1;
        public const int ID_PARABASE_UPDATE = 2;
        public const int ID_QCNT_SYNC = 3;
        public const int ID_TRACECLEAR = 4;
    }

    public static class ViewMsgIDSub
    {
        public const int CLR_OVERLAP_CALC = 0;
        public const int REQ_OVERLAP_CALC = 1;
        public const int UPDATE_RLEVEL_INFO = 2;
    }

    public static class ViewMsgOSAAppRCtrl
    {
        public const int SA_MSG_VIEW_PARAM_GRAPH_INIT_VIEW = 0;
    }

    public static class ViewMsgStopMeasureId
    {
        public const int MEASURE_DONE = 0;
    }

    public static class ViewMsgSubType
    {
        public const int REDRAW = 0;
    }

    public static class ViewMsgUpdateUi
    {
        public const int VMSG_ACTIVE_MARKER = 0;
        public const int VMSG_UPDATE_MARKER_OVERLAP = 1;
    }

    public static class ViewMsgViewReset
    {
        public const int TRACE_SETUP = 0;
    }

    public static class WdmPeakDetParameter
    {
        public const int BOTH_SIDE_FIT = 1;
    }

    public static class WdmTestPeakType
    {
        public const int WDM_NOMI_DIP = 0;
        public const int WDM_NOMI_PEAK = 1;
    }

    public static class ZMK_MARKER_CATE
    {
        public const int ZMK_MARKER_CATE_DIFFERENCE = 0;
    }

    public enum enumObjectNo
    {
        BASE = 0,
        C11 = 1,
    }

    public enum MeasureStatus
    {
        AV_DONE = 0,
        AV_REDO = 1,
        AV_STOP = 2,
        OUT_OF_RANGE = 3,
        PEAK_REDO = 4,
        PEAK_STOP = 5,
        VERT_SACLE_FIXED = 6,
    }

    /// <summary>Traces a settings save holds (OSADocument.SaveType; like CsvSaveType, 1 = active trace, 2 = all traces)</summary>
    public enum SAVE_RECALL_TYPE
    {
        CURRENT_TRACE = 1,
        ALL_TRACE = 2,
    }
}
