using System;

namespace OsaDocument
{
    /// <summary>
    /// Message IDs of the document commands that the SCPI parsers send
    /// </summary>
    public class AppBaseCommon
    {
        // Wavelength calibration (WCAL)
        public const int MSG_CALMSA_PASS_EXEC = 20001;
        public const int MSG_CALMSA_EXT_EXEC = 20002;
        public const int MSG_CALMSA_INT_EXEC = 20003;
        public const int MSG_CALMSA_ABORT_EXEC = 20004;
        public const int MSG_CALMSA_EXTFROM_EXEC = 20005;

        // Zero calibration (ZCAL)
        public const int MSG_CALOTHER_AC_EXEC = 20011;
        public const int MSG_CALOTHER_AOFF_EXEC = 20012;

        // Zone marker (ZMK)
        public const int MSG_CMD_ZONE_SPAN_WAVELENGTH = 20021;
        public const int MSG_CMD_ZONE_SPAN_COPY_SPAN = 20022;
        public const int MSG_CMD_ZONE_SPAN_ZOOM = 20023;

        // Per-trace commands: ID of the remote command of trace A (:CALCulate1:...).
        // The remote command without a number is the ID before it and means the active trace.
        public const int MSG_CMD_TRMATH_A_STATE = 10192;
        public const int MSG_CMD_TRMATH_A_STATE_ON = 10192;
        public const int MSG_CMD_TRACE_A_PNAME_STATE = 10199;
        public const int MSG_CMD_TRACE_A_COUNT_STATE = 10213;
        public const int MSG_CMD_TRACE_A_COUNT_STATE_ON = 10213;
        public const int MSG_CMD_TRACE_A_COUNT = 10220;

        // Per-trace settings (Obj = trace index, value)
        public const int MSG_CMD_PARAM_TRACE_MATH_MODE = 20031;
        public const int MSG_CMD_PARM_TRACE_PEAK_MODE = 20032;
        public const int MSG_CMD_PARAM_AVERAGE_TRACE_MODE = 20033;
        public const int MSG_CMD_PARAM_AVERAGE_TRACE_COUNT = 20034;
    }
}
