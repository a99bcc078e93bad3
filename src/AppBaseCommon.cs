using System;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// Message IDs of the document commands that the SCPI parsers send
    /// </summary>
    public class AppBaseCommon
    {
        // Wavelength calibration (WCAL 0 preset, 1 external, 2 internal, 3 abort; WADJ): the calibrations
        // CalParamMgr carries out (OsaParamMgr hands them over as its execute control messages)
        public const int MSG_CALMSA_PASS_EXEC = (int)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_AUTOCAL_INIT;
        /// <summary>
        /// Each constant equals the cast enum value, so renumbering that enum changes what the
        /// parsers send.
        /// </summary>
        public const int MSG_CALMSA_EXT_EXEC = (int)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_WAVE_AMPLITUDE_CALIB;
        public const int MSG_CALMSA_INT_EXEC = (int)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_WAVE_LABMDA_CALIB;
        public const int MSG_CALMSA_ABORT_EXEC = (int)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_CAL_CANCEL;
        public const int MSG_CALMSA_EXTFROM_EXEC = (int)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_TRACEA_LOADFILE;

        // Zero calibration (ZCAL 1 execute, 2 cancel)
        public const int MSG_CALOTHER_AC_EXEC = (int)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_CAL_ZERO_RESET_EXEC;
        /// <summary>
        /// Zero calibration has its own cancel message, separate from MSG_CALMSA_ABORT_EXEC.
        /// </summary>
        public const int MSG_CALOTHER_AOFF_EXEC = (int)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_CAL_ZERO_RESET_CANCEL;

        // Zone marker (ZMK): the keys of the command classes CommandZoneMkrWl/Spn/Zoom (CommandManager)
        public const int MSG_CMD_ZONE_SPAN_WAVELENGTH = (int)IDOfOSADocCommands.OSA_CMD_ZONE_MKR_WL;
        public const int MSG_CMD_ZONE_SPAN_COPY_SPAN = (int)IDOfOSADocCommands.OSA_CMD_ZONE_MKR_SPN;
        public const int MSG_CMD_ZONE_SPAN_ZOOM = (int)IDOfOSADocCommands.OSA_CMD_ZONE_MKR_ZOOM;

        // Per-trace commands: ID of the remote command of trace A (:CALCulate1:...).
        // The remote command without a number is the ID before it and means the active trace.
        public const int MSG_CMD_TRMATH_A_STATE = 10192;
        /// <summary>
        /// The _ON name carries the same ID as the state command. By the rule above, the
        /// active-trace form of 10192 is 10191.
        /// </summary>
        public const int MSG_CMD_TRMATH_A_STATE_ON = 10192;
        public const int MSG_CMD_TRACE_A_PNAME_STATE = 10199;
        public const int MSG_CMD_TRACE_A_COUNT_STATE = 10213;
        /// <summary>
        /// The same pairing holds here: both names use 10213, and the count command 10220 has its
        /// active-trace form at 10219.
        /// </summary>
        public const int MSG_CMD_TRACE_A_COUNT_STATE_ON = 10213;
        public const int MSG_CMD_TRACE_A_COUNT = 10220;

        // Per-trace settings (Obj = trace index, value; the count: count, trace): the keys of the command classes
        // Command_SCPI_CALCulateMathState/MaximumState/AverageState/AverageCount (CommandManager)
        public const int MSG_CMD_PARAM_TRACE_MATH_MODE = (int)IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_CALC_MATH_STATE;
        public const int MSG_CMD_PARM_TRACE_PEAK_MODE = (int)IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_CALC_MAXIMUM_STATE;
        public const int MSG_CMD_PARAM_AVERAGE_TRACE_MODE = (int)IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_CALC_AVERAGE_STATE;
        public const int MSG_CMD_PARAM_AVERAGE_TRACE_COUNT = (int)IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_CALC_AVERAGE_COUNT;
    }
}
