using System;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// IDs of the document: parameter indices of the document parameter array (below PRM_ID_TOTAL_NUMBER),
    /// the offset of the remote parse table, and the IDs of the document's own remote messages.
    /// A parameter that ParamDef also names has the same index here.
    /// </summary>
    public class DocParamID
    {
        #region Parameters shared with ParamDef
        /// <summary>
        /// These indices are literals, not values taken from ParamDef, so they match ParamDef's
        /// indices only as long as both sides are changed together.
        /// </summary>
        public const long PRM_ID_CENTER_WAVELENGTH = 101;
        public const long PRM_ID_SPAN_WAVELENGTH = 112;
        public const long PRM_ID_START_WAVELENGTH = 123;
        public const long PRM_ID_STOP_WAVELENGTH = 134;
        public const long PRM_ID_AIRVAC_CORR_AUTO = 145;
        public const long PRM_ID_RESOLUTION = 178;
        public const long PRM_ID_VBW = 201;
        public const long PRM_ID_AVERAGING_COUNT = 234;
        public const long PRM_ID_TRACE_POINTS = 256;
        /// <summary>
        /// From here on each index is taken from ParamDef itself, so it follows any renumbering
        /// there.
        /// </summary>
        public const long PRM_ID_SYNC_AUTOCAL_REMOTE = (long)ParamDef.OSA_MDL_SYNC_AUTOCAL_REMOTE;
        public const long PRM_ID_SYNC_AUTOCAL_LOCAL = (long)ParamDef.OSA_MDL_SYNC_AUTOCAL_LOCAL;
        public const long PRM_ID_ZONE_CENTER = (long)ParamDef.OSA_MDL_ZONE_CENTER_WAVELENGTH;
        public const long PRM_ID_ZONE_WIDTH = (long)ParamDef.OSA_MDL_ZONE_WIDTH;
        public const long PID_APP_MODE = (long)ParamDef.PARAM_APPLI_APPTYPE;
        public const long PARAM_TRACEA_STORAGEMODE = (long)ParamDef.TRACE1_STRAGE_MODE;
        public const long DPARAM_ANALYSIS_ONOFF = (long)ParamDef.ANALYSIS_TYPE;
        public const long DPARAM_ANALYSIS_THR = (long)ParamDef.THRESHOLD_LEVEL;
        public const long DPARAM_ANALYSIS_DB = (long)ParamDef.NDB_LEVEL;
        public const long DPARAM_ANALYSIS_SMSR_THRESHOLD = (long)ParamDef.SMSR;
        public const long DPARAM_ANALYSIS_ENV = (long)ParamDef.ANALYS_ENVELOPE_CUTLEVEL;
        public const long DPARAM_ANALYSIS_NPM = (long)ParamDef.ANALYS_RMS_KSIGMA;
        public const long DPARAM_ANALYSIS_RMS_THR = (long)ParamDef.ANALYS_RMS_SLICELEVEL;
        #endregion

        #region Parameters of the document only (created by OsaParamMgr / OthersParamMgr)
        /// <summary>First index of the document-only parameters</summary>
        public const long PRM_ID_DOC_START = 4000;
        /// <summary>
        /// Document-only indices are PRM_ID_DOC_START plus an offset, so PRM_ID_AIRVAC_CORR_MANUAL
        /// is 4000 and PARAM_CALC_ANA_STATUS is 4020. All must stay below PRM_ID_TOTAL_NUMBER to
        /// fit in the array.
        /// </summary>
        public const long PRM_ID_AIRVAC_CORR_MANUAL = PRM_ID_DOC_START + 0;
        public const long PRM_ID_AVERAGE_MODE = PRM_ID_DOC_START + 1;
        public const long PRM_ID_OVERLAP = PRM_ID_DOC_START + 2;
        public const long PRM_ID_EXT_LEVEL_OFFSET = PRM_ID_DOC_START + 3;
        public const long PRM_ID_SYNC_TRIGGER_DIR = PRM_ID_DOC_START + 4;
        public const long PRM_ID_SWEEP_METHOD = PRM_ID_DOC_START + 5;
        public const long PRM_ID_SWEEP_COUNT = PRM_ID_DOC_START + 6;
        public const long PRM_ID_COMMON_DRIVE = PRM_ID_DOC_START + 7;
        /// <summary>
        /// An alias: PARAM_DEV_DRIVE and PRM_ID_COMMON_DRIVE name the same index, 4007.
        /// </summary>
        public const long PARAM_DEV_DRIVE = PRM_ID_COMMON_DRIVE;
        /// <summary>Screen title: the platform's common parameter 0, where the remote parser also sends :DISPlay:TEXT:DATA</summary>
        public const long PARAM_DEV_TITLE_ASC = 0;
        public const long PRM_ID_TD_MARKER_WAVELENGTH_A = PRM_ID_DOC_START + 9;
        public const long PRM_ID_TD_MARKER_WAVELENGTH_B = PRM_ID_DOC_START + 10;
        public const long PRM_ID_TD_MARKER_FREQUENCY_A = PRM_ID_DOC_START + 11;
        public const long PRM_ID_TD_MARKER_FREQUENCY_B = PRM_ID_DOC_START + 12;
        public const long PRM_ID_TD_MARKER_WAVELENGTH_A_VALUE = PRM_ID_DOC_START + 13;
        public const long PRM_ID_TD_MARKER_WAVELENGTH_B_VALUE = PRM_ID_DOC_START + 14;
        public const long PRM_ID_TD_MARKER_FREQUENCY_A_VALUE = PRM_ID_DOC_START + 15;
        public const long PRM_ID_TD_MARKER_FREQUENCY_B_VALUE = PRM_ID_DOC_START + 16;
        public const long PRM_ID_TDAPPL_THRESHOLD_LEVEL_TYPE = PRM_ID_DOC_START + 17;
        public const long PRM_ID_TDAPPL_THRESHOLD_LEVEL = PRM_ID_DOC_START + 18;
        public const long PARAM_CALC_STATUS = PRM_ID_DOC_START + 19;
        /// <summary>
        /// Trace attributes start at PRM_ID_DOC_START + 30 (4030) and the array ends at
        /// PRM_ID_TOTAL_NUMBER (4050), so the per-trace block fits only while TraceIndex.MAXTRACE
        /// is at most 20. A new document-only parameter added after this one has to stay below
        /// 4030.
        /// </summary>
        public const long PARAM_CALC_ANA_STATUS = PRM_ID_DOC_START + 20;
        /// <summary>Trace attribute of trace A (one per trace, TraceIndex.MAXTRACE of them)</summary>
        public const long PRM_ID_TRACE_ATTRIBUTE_A = PRM_ID_DOC_START + 30;
        /// <summary>Size of the document parameter array</summary>
        public const long PRM_ID_TOTAL_NUMBER = PRM_ID_DOC_START + 50;
        #endregion

        #region IDs that are not parameters
        /// <summary>Set-up ID before any set-up (no parameter)</summary>
        public const long PRM_ID_PRESET = -1;
        /// <summary>Undefined remote parameter ID</summary>
        public const long PRM_ID_UNDEFINE = -2;
        /// <summary>ID of a preset message that must first stop auto measure / calibration</summary>
        public const long PRM_ID_DOPRESET = -3;

        /// <summary>Remote message IDs start above this offset (parse table index = ID - offset)</summary>
        public const long PRM_ID_PARSE_OFFSET = 10000;
        /// <summary>End of the parse table; IDs from here to PRM_ID_COMMAND_TEXT are answered empty</summary>
        public const long PRM_ID_OSDFBLD_APPLI = 10262;
        /// <summary>SCPI save trace command (:MMEMory:STORe:TRACe): saves the trace it made active, as the
        /// waveform save of the active trace (the ID its parse class is built with, 10)</summary>
        public const long PID_SCPI_MMEM_STOR_TRAC = OSADocAppMsg_ID.ID_TA_WAVEFORM_SAVE_AS_BIN;

        // CALC/APP messages answered by SCPISyncMgr (each group from its first to its last member)
        // SCPI: the command rows of :CALC[1-6]:CENT[:STAT] and :CALC[1-6]:SIGM / :SOUR:TEST; ANA: :CALC[1-6]:FWHM[:STAT] and
        // :CALC[1-6]:TPOW[:STAT] (SCPISyncMgr's ranges)
        public const long PRM_ID_CALC_APP_QCNT_SETSOURCE = 30001;
        /// <summary>
        /// 30001, 30002 and 30015 lie beyond the parse table, between PRM_ID_OSDFBLD_APPLI and
        /// PRM_ID_COMMAND_TEXT, as do the CALC/STAT IDs below.
        /// </summary>
        public const long PRM_ID_CALC_APP_QCNT = 30002;
        /// <summary>
        /// These IDs lie inside the parse table, above PRM_ID_PARSE_OFFSET and below
        /// PRM_ID_OSDFBLD_APPLI, so each one is a table row: 10126 is row 126. The four groups
        /// interleave without overlap: SCPI user 10126-10139, ANA user 10140-10153, SCPI channel
        /// 10154-10167, ANA channel 10168-10181. Moving one bound shifts a neighbouring range.
        /// </summary>
        public const long PRM_ID_CALC_APP_SCPI_SETUSER = 10126;
        public const long PRM_ID_CALC_APP_SCPI_DELUSER = 10134;
        public const long PRM_ID_CALC_APP_SCPI_EXITUSER = 10139;
        public const long PRM_ID_CALC_APP_SCPI_SETCH = 10154;
        public const long PRM_ID_CALC_APP_SCPI_DELCH = 10162;
        public const long PRM_ID_CALC_APP_SCPI_EXIT = 10167;
        public const long PRM_ID_CALC_APP_ANA_SETUSER = 10140;
        public const long PRM_ID_CALC_APP_ANA_DELUSER = 10148;
        public const long PRM_ID_CALC_APP_ANA_EXITUSER = 10153;
        public const long PRM_ID_CALC_APP_ANA_SETCH = 10168;
        public const long PRM_ID_CALC_APP_ANA_DELCH = 10176;
        public const long PRM_ID_CALC_APP_ANA_EXIT = 10181;
        public const long PRM_ID_CALC_APP = 30015;

        // CALC/STAT messages answered by SCPISyncMgr
        public const long PRM_ID_CALC_STAT_DPOL_STAT = 30101;
        /// <summary>
        /// The CALC/STAT members run without a gap from 30101 to 30150, and PRM_ID_CALC_STAT
        /// (30151) follows the last one. A member added in the middle moves every later number.
        /// </summary>
        public const long PRM_ID_CALC_STAT_DPOL_STAT_FLG = 30102;
        public const long PRM_ID_CALC_STAT_DOPL_STAT_CHR_YPHASE = 30103;
        public const long PRM_ID_CALC_STAT_ESNR_STAT = 30104;
        public const long PRM_ID_CALC_STAT_ESNR_STAT_FLG = 30105;
        public const long PRM_ID_CALC_STAT_ESNR_STAT_DATA = 30106;
        public const long PRM_ID_CALC_STAT_PMD_STAT = 30107;
        public const long PRM_ID_CALC_STAT_PMD_STAT_FLG = 30108;
        public const long PRM_ID_CALC_STAT_PMD_STAT_KY2 = 30109;
        public const long PRM_ID_CALC_STAT_QOS_STAT = 30110;
        public const long PRM_ID_CALC_STAT_QOS_STAT_FLG = 30111;
        public const long PRM_ID_CALC_STAT_QOS_STAT_RLOSE = 30112;
        public const long PRM_ID_CALC_STAT_MKFLG = 30113;
        public const long PRM_ID_CALC_STAT_QOS_MKFLG = 30114;
        public const long PRM_ID_CALC_STAT_SNR_STAT = 30115;
        public const long PRM_ID_CALC_STAT_SNR_STAT_FLG = 30116;
        public const long PRM_ID_CALC_STAT_SNR_STAT_PEAKNF = 30117;
        public const long PRM_ID_CALC_STAT_SNRP_STAT = 30118;
        public const long PRM_ID_CALC_STAT_SNRP_STAT_FLG = 30119;
        public const long PRM_ID_CALC_STAT_SNRP_STAT_RESULT = 30120;
        public const long PRM_ID_CALC_STAT_OSNR_ITU_STAT = 30121;
        public const long PRM_ID_CALC_STAT_OSNR_ITU_STAT_FLG = 30122;
        public const long PRM_ID_CALC_STAT_OSNR_ITU_STAT_FACTOR = 30123;
        public const long PRM_ID_CALC_STAT_OSNRLAMBDA_STAT = 30124;
        public const long PRM_ID_CALC_STAT_OSNRLAMBDA_STAT_FLG = 30125;
        public const long PRM_ID_CALC_STAT_OSNRLAMBDA_STAT_FACTOR = 30126;
        public const long PRM_ID_CALC_STAT_DWDMSRCH_STAT = 30127;
        public const long PRM_ID_CALC_STAT_DWDMSRCH_STAT_FLG = 30128;
        public const long PRM_ID_CALC_STAT_DWDMSRCH_STAT_PWRDATA = 30129;
        public const long PRM_ID_CALC_STAT_WDMSRC_STAT_OSCMODE = 30130;
        public const long PRM_ID_CALC_STAT_WDMSRC_STAT = 30131;
        public const long PRM_ID_CALC_STAT_WDMSRC_STAT_FLG = 30132;
        public const long PRM_ID_CALC_STAT_WDMSRC_STAT_PWRRATIO = 30133;
        public const long PRM_ID_CALC_STAT_WDMFLT_STAT = 30134;
        public const long PRM_ID_CALC_STAT_WDMFLT_STAT_FLG = 30135;
        public const long PRM_ID_CALC_STAT_WDMFLT_STAT_IL = 30136;
        public const long PRM_ID_CALC_STAT_WDMRIPPLE_STAT = 30137;
        public const long PRM_ID_CALC_STAT_WDMRIPPLE_STAT_FLG = 30138;
        public const long PRM_ID_CALC_STAT_WDMRIPPLE_STAT_IL = 30139;
        public const long PRM_ID_CALC_STAT_DWDMGAIN_STAT = 30140;
        public const long PRM_ID_CALC_STAT_DWDMGAIN_STAT_FLG = 30141;
        public const long PRM_ID_CALC_STAT_DWDMGAIN_STAT_MAXPUMP = 30142;
        public const long PRM_ID_CALC_STAT_DWDMTYPE = 30143;
        public const long PRM_ID_CALC_STAT_DWDMGAIN_STAT_MUL_NUM = 30144;
        public const long PRM_ID_CALC_STAT_DWDMGAIN_STAT_MULRESULT = 30145;
        public const long PRM_ID_CALC_STAT_ASE_STAT = 30146;
        public const long PRM_ID_CALC_STAT_ASE_STAT_FLG = 30147;
        public const long PRM_ID_CALC_STAT_ASE_STAT_RESULT = 30148;
        public const long PRM_ID_CALC_STAT_PSKWDMDSCMODTYPE = 30149;
        public const long PRM_ID_CALC_STAT_PSKWDMDSCMODATO = 30150;
        public const long PRM_ID_CALC_STAT = 30151;

        /// <summary>End of the IDs answered empty by a query</summary>
        public const long PRM_ID_COMMAND_TEXT = 40000;
        #endregion
    }
}
