// Stand-in for the host platform (AppMainPlatform): the platform enums the document uses.
// Every spelling the files use is declared; spellings of one meaning share one value
// (success = 0 and failure = 1 for ReturnStatus, as the decompiled casts require).
namespace AppMainPlatform
{
    /// <summary>
    /// Result of a document or platform operation
    /// </summary>
    public enum ReturnStatus
    {
        // success
        RET_SUCCESS = 0,
        OK = 0,
        RS_OK = 0,
        Success = 0,
        NoError = 0,
        SUCCESS = 0,
        NOERROR = 0,
        NO_ERROR = 0,
        NOERR = 0,
        NORMAL = 0,
        RsOK = 0,
        RS_NORMAL = 0,
        RET_OK = 0,
        STS_SUCCESS = 0,
        SA_OK = 0,
        SA_MAIN_PLATFORM_RETURN_OK = 0,
        OPERATION_OK = 0,
        DOCMSG_OK = 0,
        OSA_STS_OK = 0,
        SEQ_CONTROL_SUCCESS = 0,
        NoProblem = 0,
        // failure
        RET_FAIL = 1,
        NG = 1,
        RS_NG = 1,
        RsNG = 1,
        ERROR = 1,
        Error = 1,
        Failure = 1,
        FAILED = 1,
        Failed = 1,
        Err = 1,
        FATAL = 1,
        ABNORMAL = 1,
        rsFAIL = 1,
        STS_E_FAILURE = 1,
        SA_ERROR = 1,
        SA_MAIN_PLATFORM_RETURN_NG = 1,
        RS_ERROR = 1,
        INVALED = 1,
        BadParam = 1,
        ERROR_PARAM = 1,
        PARAM_ERROR = 1,
        ACTION_ERROR = 1,
        APP_ERROR = 1,
        OSA_STS_ERR = 1,
        SEQ_CONTROL_INVALID = 1,
        // others
        RET_RECALL_PARAMETER = 2,
        ACTION_NONE = 3,
        // a parse class's PreProcess result: go on setting the converted message (OSASetup proceeds on RET_SUCCESS)
        Continue = 0,
        rsCONTINUE = 0,
        // PreProcess set the first of two parameters; AfterProcess gives the second (OSASetup's RET_RECALL_PARAMETER loop)
        rsNO_FURTHER = 2,
        RET_SUCCESS_SKIP = 6,
        MESSAGE_PROCESSED = 7,
        COMPLETE = 8,
        // OsaRemote.SetAsyncCmdESR: "!= NONE" marks an error, callers pass NORMAL on success
        NONE = 0,
        NoAction = 10,
        Warning = 11,
        MEAS_STOP = 12,
    }

    /// <summary>
    /// Kind of a document message; decides which handler the document runs
    /// </summary>
    public enum DocMsgKind
    {
        // setting; the parse classes of the variants also hand a parameter setting to the document
        // under KindDocMsg (ID = parameter ID, Obj = values)
        DocMsgKindSetup = 1,
        PARAM_SET = 1,
        SET = 1,
        Execute = 1,
        Param = 1,
        Panel = 1,
        KindDocMsg = 1,
        // query
        DocMsgKindQuery = 2,
        PARAM_GET = 2,
        Query = 2,
        // control; the parse classes of the variants also hand commands keyed by ID to the document
        // under OTHERPROT ... USER_DIRECT_MSG
        DocMsgKindControl = 3,
        REQ_RSP = 3,
        OSA_KIND_DOC_CONTROL_MSG = 3,
        CONTROL = 3,
        Control = 3,
        CONTROL_MSG = 3,
        DocCtrlMsg = 3,
        DOCUMENT_CONTROL = 3,
        SA_DOC_MSG_CTRL = 3,
        MEASURE_CONTROL = 3,
        OTHERPROT = 3,
        DOC_EVENT = 3,
        DocParameterMessage = 3,
        Post = 3,
        USER_DIRECT_MSG = 3,
        // the OSA_C_version parse classes hand their commands (ERASE_OVERLAP, MKR_DELTA, auto alignment) on under NORMAL
        NORMAL = 3,
        // remote command for a document command class (trace marker: CommandManager runs it from OnControl)
        MSG_KIND_REMOTE2DOC = 3,
        // peak -> center / level: the auto PKC / PKL of the sweep status and SignalSearchControl's results
        DATA_DocToOtherDoc = 3,
        DOC_CAL_MSG = 3,
        // the trace-calculate and save parse classes hand command-class IDs (CommandManager) under m_SETVALUE
        m_SETVALUE = 3,
        // the SCPI parse classes (Model/ParseParam_SCPI_*) hand their command-class IDs (CommandManager) under COM
        COM = 3,
        // the mainmenuapp parse classes hand command-class IDs (formula CalcFormula, :INIT:IMM:SEQ 264) under NORMAL_DOC
        NORMAL_DOC = 3,
        // :INIT:IMM:SEQ (CommandInitImmSeqSCPI) hands its sweep start back to the document under SCPI
        SCPI = 3,
        // control from the remote: the sweep status control reads start/stop under this name
        DATA_RemoteToDoc = 3,
        // the scale and level-marker parse classes hand their command-class IDs (log 137, linear 0x88,
        // level marker C/D 0x8C/0x8D) under these
        Parameter = 3,
        KindWorkerMsg = 3,
        // erase markers (EMK, :CALCulate:MARKer:AOFF): MarkerParamMgr reads the control message under this name
        SA_DOC1_CTRL_SYSTEM = 3,
        // measurement data
        OSA_KIND_DOC_DATA_MSG = 4,
        MEASUREMENT_UPDATA = 4,
        MeasUpdate = 4,
        SA_DOC_MSG_DATA_UPDATA = 4,
        // system
        DocMsgKindSystem = 5,
        DocMsgKindMeasureStatus = 6,
        // measurement data to the sweep status control (the document routes it by DocMsgKindMeasureStatus)
        DATA_OtherDocToDoc = 6,
        DocMsgKindMainteStatus = 7,
        // the rest
        SA = 10,
        MSG_KIND_DOC2DOC,
        BROAD,
        SA_APP,
        SA_SWEEP,
        DOC_DRAW_MSG,
        EVENT,
        MKR,
        OBJ,
        COMMAND,
        DATA_REQUEST,
        DATA_ViewToDoc,
        DOC_COMMAND_MESSAGE,
        DOC_REQUEST_MESSAGE,
        DOC_UPDATE_MESSAGE,
        DocInternalMessage,
        FromAppOrApp,
        // zone marker -> sweep condition (CommandZoneMkrSpn): ZoneMarkerParamMgr reads it under FromAppOrApp
        DOC_MSG_KIND_SYSTEM = FromAppOrApp,
        OUTSIDE_CONTROL,
        SA_DOC1_CTRL_SPECTROGRAM,
        Slave,
        USER_UPDATE,
    }

    /// <summary>
    /// Type of a document message (within its kind); the system types at the end are the host's own
    /// </summary>
    public enum DocMsgType
    {
        DocMsgView = 0,
        DocMsgRemote = 1,
        DocMsgRemoteDisconnect = 2,
        // read also as OsaClassLibrary.OSADocMsgAppCtrl_Type.DocMsgTestAutomationWaveformData (4)
        DocMsgTestAutomationWaveformData = 4,
        TYPE_EVENT_PARAM_SET = 101,
        CtrlReq,
        DocMsgTestAutomationMeasureStart,
        MSG_SA_CHANGEMODE_REQ,
        RESET_NOTIFY,
        ANALYSIS,
        DRAW_TRACE,
        DocMsgTestAutomation,
        DocMsgTestAutomationMeasureBatchStatus,
        GET_MSG_DATA_INIT,
        IGNORESHIFT_MENU_UPDATE,
        MSG_Other2,
        MSG_SWEEP_START_EXECUTE,
        M_MEAS_START,
        OSA_DOC_MSG_TRACE_ANALYSIS_UPDATE,
        ParameterUpdate,
        SET,
        SPSPC,
        AUTO_MEASURE_STOP,
        CALCULATE_TRACE_ARRAY,
        CALIBRATION,
        CMD_FILE_WRITE,
        COMMAND,
        CTRL_SglaSweep,
        DBG_FRAM_DATA,
        DocMsgSystemBusyReset,
        DocMsgSystemBusySet,
        DocMsgTestAutomationMeasureStop,
        DocMsgTestAutomationMeasureX,
        ERAC,
        GpibCommand,
        IS_SYSTEM_MESSAGE,
        InitQuery,
        MSG_SWEEP_STOP_EXECUTE,
        M_MEAS_AUTOMEASURE,
        M_MEAS_STOP,
        OSA,
        OSA_DATA_REQ_UPDATA_MSG,
        OSA_DOC_MSG_DATA_RECEIVED,
        OSA_DOC_MSG_REF_LMDLEVEL_FROM_PMD,
        OSA_DOC_MSG_SEND_QCNT,
        PARAM_RANGE,
        READXML,
        UPDATE_DATA,
        USER_PNL_RC300,
        Update,
        VideoAmpOffsetCorrect,
        // sweep start/stop as the sweep status control reads them (the parse table sends M_MEAS_START/STOP)
        CTRL_Start = M_MEAS_START,
        // :INIT:IMM:SEQ (CommandInitImmSeqSCPI) sends its sweep start under this name
        INIT_IAMGE_SCAN = M_MEAS_START,
        CTRL_Stop = M_MEAS_STOP,
        // auto measure start and the stop it takes as "fetched" (AutoMeasureParamMgr), as the parse table sends them
        AUTO_MEASURE_START = M_MEAS_AUTOMEASURE,
        STOP = M_MEAS_STOP,
        // peak/dip search requests of the parse classes: read as OsaClassLibrary.OSADocMsgAppCtrl_Type.OSA_DOC_MSG_APP_CTRL_INDIVIDUAL (608)
        PEAKSRCH = 608,
        EXEC_REPEAT = 608,
        // peak -> center / level requests and results: read by WavelengthParamMgr as CTRL_SIGNALSEARCH and by
        // LevelScaleParamMgr as OsaClassLibrary.OSADocMsgAppCtrl_Type.LogScale (605); the IDs tell them apart
        M_MEAS_WAVEDATA = 605,
        DATA_PeakSearch = 605,
        CTRL_SIGNALSEARCH = 605,
        CAL_COMPLETE = 605,
        // erase markers (EMK, :CALCulate:MARKer:AOFF as the parse table sends them): read by MarkerParamMgr as
        // OsaClassLibrary.OSADocMsgAppCtrl_Type.MSG_CTRL_BOOT_FINISH (606), which turns every marker off
        M_MEAS_WAVEDATASTEP = 606,
        // zone marker -> sweep condition (CommandZoneMkrSpn): read by ZoneMarkerParamMgr as
        // OsaClassLibrary.OSADocMsgAppCtrl_Type.APP_ZONE_MARKER_CTRL_SWEEP_CONDITION (601)
        SA_COMMON_SYSTEM_MSG_TYPE_ZONE_MKR_MEASURE = 601,
        // FRAM and protocol pass-through as the parse table sends them and their managers read them
        M_ARDBG_FRAMESIZE = DBG_FRAM_DATA,
        M_ARDBG_MCNT = OSA_DOC_MSG_SEND_QCNT,
        // waveform save to file (SVCSV/SVCSVA, :MMEMory:STORe:TRACe) as the platform hands it to the document's test-automation handler
        m_SAVEWAVEFILE = DocMsgTestAutomationWaveformData,
        NOTIFY_SCPI = DocMsgTestAutomationWaveformData,
        // calibration commands of the parse classes (ALIN, RCAL, REFRESH): CalParamMgr's execute request
        EXEC_WL_AUTO_ALIGNMENT = (int)OsaClassLibrary.OSADocMsgAppCtrl_Type.OSA_DOC_MSG_CTRL_EXEC,
        REFRE = (int)OsaClassLibrary.OSADocMsgAppCtrl_Type.OSA_DOC_MSG_CTRL_EXEC,
        // VOFS: the video amplifier offset adjustment that ResVbwAvgParamMgr carries out
        TYPE_EVENT_VIDEO_AMPLITUDE_OFFSET = VideoAmpOffsetCorrect,
        // system messages of the host (kind DocMsgKindSystem)
        DocMsgSystemBootEnd = 1000,
        DocMsgSystemPreset,
        DocMsgSystemSaveParameter,
        DocMsgSystemLoadParameter,
        DocMsgSystemLoadLastParameter,
        DocMsgSystemReadyToken,
        DocMsgSystemAbortToken,
        DocMsgSystemReleaseToken,
        DocMsgSystemChangeRemote,
        DocMsgSystemChangeLocal,
        DocMsgSystemChangeMainte,
        DocMsgSystemChangeWndStat,
        DocMsgSystemCheckHardOption,
        DocMsgSystemCancelMeasurement,
        DocMsgSystemAppTerminate,
    }

    /// <summary>
    /// Error codes reported through the platform (spellings of one meaning share a value)
    /// </summary>
    public enum ErrorCode
    {
        // no error
        ERR_CODE_NONE = 0,
        m_OSA_NO_ERROR = 0,
        m_OSA_NORMAL_END = 0,
        // invalid parameter
        Invalid_Parameter = 1,
        PARAM_INVALID = 1,
        DOCERROR_InvaildParam = 1,
        EC_INVALID_PARAM = 1,
        ERR_PARAMETER = 1,
        m_OSA_PARAMETER_ERROR = 1,
        REMOTE_CHECK_PARAM_ERROR = 1,
        DOC_PARSE_PARAM = 1,
        InvalidParamData = 1,
        ERR_PARAM_DATA = 1,
        E_INVALID_COMMAND_PARAMS = 1,
        ERR_UNSPECIFIED_PARAMETER = 2,
        // invalid value
        InvalidValue = 3,
        Invalid_Value = 3,
        IllegalVal = 3,
        EC_DATA_INVALID = 3,
        E_INVALID_PARAM_VALUE = 3,
        PARAM_VALUE_INVALID = 3,
        EcNotCorrectValue = 3,
        DOC_PARSE_VALUE = 3,
        IllegalArg = 4,
        IllegalInput = 4,
        IllegalInputNum = 5,
        DOC_PARSE_NUM = 5,
        DocParserInvalidNumberStringError = 5,
        InvalidKeywordForCommand = 6,
        REMOTE_CHECK_ENUM_ERROR = 6,
        // range
        OutOfRange = 7,
        Out_Of_Range = 7,
        VALUE_OUT_OF_RANGE = 7,
        m_OSA_RANGE_ERROR = 7,
        ERR_CODE_PARAM_RANGE = 7,
        EcDataRangeOut = 7,
        DocParserAmplitdeScaleOutOfRange = 7,
        // count
        TooFewArgs = 8,
        DOCERROR_ParamNotEnough = 8,
        DocParserNoParameterError = 8,
        ERR_CODE_PARAM_COUNT = 9,
        PARAM_COUNT = 9,
        ERR_INVALID_NUMBER_OF_SCPI_DATA = 9,
        EC_NUM_OF_ELEMENTS_ERR = 9,
        ERR_PARAM_INCORRECT_ARRAY_SIZE = 10,
        ERR_CODE_ARRAY_INVALID = 10,
        // syntax / form
        ERR_INVALID_SYNTAX = 11,
        E_COMMAND_FORMAT_MISTAKE = 11,
        Invalid_Form = 11,
        DOCERROR_InvaildParamFormat = 11,
        DocParserInvalidSuffixError = 12,
        ERR_DATA_TYPE = 13,
        m_OSA_DATA_TYPE_ERROR = 13,
        // internal
        DOCERROR_InternalError = 14,
        DocParserInternalError = 14,
        m_OSA_FATAL_ERROR = 15,
        CRITICAL_ERROR = 15,
        EcNullReference = 16,
        ERR_PARAM_SYSTEM_NULL_POINT = 16,
        MSG_OBJ_ERROR = 17,
        NullDocMsg = 17,
        DOC_PARSE_MSGNULL = 17,
        E_INVALID_INTERNAL_MSG = 17,
        // state / others
        IllegalStatus = 18,
        E17001 = 19,
        E17002 = 20,
        E17003 = 21,
        E17004 = 22,
        E17008 = 23,
        ERR_PARAM_WDM_INVALID_PEAK = 24,
        ERR_PARAM_QUERY_APPRESULT_FAIL = 25,
        QueryResponseError = 25,
        ERROR_NotAvailableOuput = 26,
        ERR_CODE_PARAM_NOT_FOUND = 27,
        m_OSA_FILENAME_ERROR = 28,
        INPUT_ERR_CODE = 29,
    }

    /// <summary>
    /// Type of a message to the view
    /// </summary>
    public enum ViewMsgType
    {
        ViewMsgTypeAppMsg = 0,
        UI_Redraw,
        VIEW_OSA_MEASURE_PARAM_UPDATE,
        COMMAND_EXECUTE,
        MsgSetParam,
        SA_MSG_VIEW_OSAAPP_RCTRL,
        TYPE_ETC,
        STATUS_UPDATED,
        TraceUpdate,
        VMSG_TYPE_UPDATE_DATA,
        ViewMsgTypeArgsFailed,
        ViewMsgTypeSYS,
        WINDOW_REQ_MSG,
        APP_UPDATED,
        DispLastError,
        DrawStatusLine,
        GRAPHIC_OBJECT_ERASE,
        ID_MARKER_REFRESH_REQ,
        ID_XML_DATA,
        MS_CLEAR_TRACE,
        NOTIFY,
        RESET,
        RemoteAck,
        STOP_MEASURE,
        ScFileParams,
        TYPE_ANALY,
        VIEW_SETUP_TARGET,
        ViewMsgTypePreset,
        ViewMsgTypeQcnt,
        ViewMsgTypeRecall,
    }

    /// <summary>
    /// Sender of a document message
    /// </summary>
    public enum SenderName
    {
        SEN_UNKNOWN = 0,
        SEN_REMOTE = 1,
        REMOTE_STD = 1,
        RemoteCtrl = 1,
        ScpiControl = 1,
        LOCAL = 2,
        UsrGui = 2,
        SENDER_NET = 3,
        MACRO = 4,
        SENDER_DOC3 = 5,
        System = 6,
    }

    /// <summary>
    /// Remote / local state of the instrument
    /// </summary>
    public enum RemoteLocalType
    {
        RC_LOCAL = 0,
        RemoteStatus = 1,
        Remote = 1,
        REMOTE = 1,
        RC_REMOTE = 1,
        STAT_REMOTE = 1,
        // the variants' names of the remote state: ESR updates "only when remote" (PeakDipDatas, OsaRemote.SetAsyncCmdESR)
        RemoteEnable = 1,
        SCPI_REMOTE_MODE = 1,
    }

    /// <summary>
    /// Result of a parameter range check; any value not named here means "in range"
    /// </summary>
    public enum RangeErrCode
    {
        RANGE_OK = 0,
        RANGE_NG_MIN = 1,
        RANGE_NG_MAX = 2,
        RANGE_NG_NOT_VALID = 3,
        ERROR_VALUE_INVALID = 4,
        Error_CONVERT = 5,
    }

    /// <summary>
    /// Property of the setup target on the view
    /// </summary>
    public enum TargetProperty
    {
        STANDARD = 0,
        TARGET_PROP_ENCODERSTEP,
    }

    /// <summary>
    /// Unit table selector of numeric remote parameters
    /// </summary>
    public enum ParamUnit
    {
        None = 0,
        Common = 1,
    }
}
