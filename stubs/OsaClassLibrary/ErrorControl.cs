// Stand-in for the shared OSA class library (OsaClassLibrary): error control. It turns an OSA error
// code into its message and its SCPI error number, and reports an error to the platform (last error
// and SCPI error event). ErrorControlCommon does the same for the platform's own error codes.
using System;
using System.Globalization;
using System.Text;
using AppMainPlatform;

namespace OsaClassLibrary
{
    /// <summary>
    /// Error messages and error reporting for OSA error codes
    /// </summary>
    public class ErrorControl
    {
        private static Platform m_Platform;

        /// <summary>
        /// Registers the platform that errors are reported to
        /// </summary>
        public ErrorControl(Platform platform)
        {
            m_Platform = platform;
        }

        /// <summary>
        /// Message of an error code
        /// </summary>
        public static string GetErrorMessage(OSA_ErrorCode code)
        {
            switch (code)
            {
                case OSA_ErrorCode.ERRCODE_NONE:
                    return "No error.";
                case OSA_ErrorCode.ERRCODE_PARAM:
                case OSA_ErrorCode.SYSTEM_PARAMERROR:
                    return "Parameter error.";
                case OSA_ErrorCode.EC_RANGE_INVALID:
                case OSA_ErrorCode.ERRORCODE_OPERATION_RANGE_CH:
                    return "Value out of range.";
                case OSA_ErrorCode.EC_INVALID_WL:
                case OSA_ErrorCode.WAVELENGTH_SET_ERR:
                    return "Invalid wavelength.";
                case OSA_ErrorCode.UPPER_WL_IS_LOWER_WL:
                    return "Stop wavelength is lower than start wavelength.";
                case OSA_ErrorCode.STR_WL_SPAN_NG:
                case OSA_ErrorCode.ERROR_APP_OSA_SPAN_SET_OUT_OF_RANGE:
                    return "Span out of range.";
                case OSA_ErrorCode.ERRCODE_SPAN0_RANGE:
                case OSA_ErrorCode.E_ZERO_SPAN:
                case OSA_ErrorCode.OSA_REJECT_EXEC_ZEROSPAN:
                    return "Not executable in zero span.";
                case OSA_ErrorCode.ERRCODE_OUT_RESOLUTION:
                    return "Resolution out of range.";
                case OSA_ErrorCode.ERRCODE_COM_CALIBRATION_WORKING:
                case OSA_ErrorCode.SELF_CALING:
                case OSA_ErrorCode.Wave_Cal_Busy:
                case OSA_ErrorCode.OSA_CAL_INSTRUMENT_BUSY:
                case OSA_ErrorCode.ERR_02007:
                    return "Calibration in progress.";
                case OSA_ErrorCode.ERRCODE_COM_AUTOALIGN_WORKING:
                    return "Auto alignment in progress.";
                case OSA_ErrorCode.ERRCODE_NO_STOP_AUTOMEASURE:
                case OSA_ErrorCode.E_AUTOMEASURE:
                case OSA_ErrorCode.OSA_REJECT_EXEC_AUTOMODE:
                case OSA_ErrorCode.ERR_02002:
                    return "Not executable during auto measure.";
                case OSA_ErrorCode.AUTO_MEASURE_ERROR_0:
                case OSA_ErrorCode.AUTO_MEASURE_ERROR_2:
                case OSA_ErrorCode.AUTO_MEASURE_ERROR_3:
                    return "Auto measure failed.";
                case OSA_ErrorCode.E_POWMETER:
                case OSA_ErrorCode.OSA_REJECT_EXEC_PM:
                case OSA_ErrorCode.OSA_MSG_ERROR_31_MKR_POWER_MONITOR_ERROR:
                case OSA_ErrorCode.ERR_02003:
                    return "Not executable during power monitor.";
                case OSA_ErrorCode.ERRCODE_OPTION_MODEL_TYPE:
                case OSA_ErrorCode.ERROR_OPTION_REQUEST:
                case OSA_ErrorCode.OSA_OPTIONALLY_FIXED:
                    return "Option not installed.";
                case OSA_ErrorCode.ERROR_SCALE_LINEAR:
                    return "Not executable in linear scale.";
                case OSA_ErrorCode.ERR_MARKER_OFF:
                case OSA_ErrorCode.OSA_MSG_MKR_ER_ERROR:
                    return "Marker is off.";
                case OSA_ErrorCode.OSA_PARAM_PEAKLIST_HAS_NO_DATA:
                    return "No peak found.";
                case OSA_ErrorCode.OSA_PARAM_DIPLIST_HAS_NO_DATA:
                    return "No dip found.";
                case OSA_ErrorCode.OSA_ERR_NOT_PEAK_CENTER_ZEROSPAN:
                    return "Peak to center is not executable in zero span.";
                case OSA_ErrorCode.ERRCODE_TRACE_ATTRIB_BLANK:
                case OSA_ErrorCode.OSA_MSG_ERROR_60_TRACE_DISPLAY_OFF_FOR_MARKER:
                case OSA_ErrorCode.OSA_ERR_NOT_SELECT_VISIBLE_TRACE:
                    return "Trace is not displayed.";
                case OSA_ErrorCode.NoWriteTrace:
                case OSA_ErrorCode.WRITE_TRACE_NOTEXIST:
                case OSA_ErrorCode.P_TrcActNotWrite:
                    return "No write trace.";
                case OSA_ErrorCode.ERR_NONDATA_CALC:
                case OSA_ErrorCode.ERR_UNINITIALIZED_CALC:
                case OSA_ErrorCode.E_CALCULATE:
                    return "No data to calculate.";
                case OSA_ErrorCode.FILEERROR_FILE_NOT_FOUND:
                    return "File not found.";
                case OSA_ErrorCode.ERR_FILE_NAME_ILLEGAL:
                case OSA_ErrorCode.m_OSA_FILENAME_ERROR:
                    return "Illegal file name.";
                case OSA_ErrorCode.OSA_GRAMMAR_ERROR:
                    return "Command error.";
                case OSA_ErrorCode.OSA_MEASURING_WARNING:
                case OSA_ErrorCode.m_OSA_MEASURING:
                case OSA_ErrorCode.OSA_REJECT_EXEC_POINT_SWEEP:
                case OSA_ErrorCode.ERR_02001:
                    return "Not executable during measurement.";
                case OSA_ErrorCode.EXTERNAL_CALIBRATION_STANDARD_WAVELENGTH_INVALID:
                    return "Invalid reference wavelength for calibration.";
                case OSA_ErrorCode.ZONE_ERROR:
                    return "Zone marker error.";
                case OSA_ErrorCode.InternalError:
                    return "Internal error.";
                default:
                    return MessageFromName(code.ToString());
            }
        }

        /// <summary>
        /// SCPI error number of an error code
        /// </summary>
        public static int ToScpiErrorCode(OSA_ErrorCode code)
        {
            switch (code)
            {
                case OSA_ErrorCode.ERRCODE_NONE:
                    return 0;
                case OSA_ErrorCode.OSA_GRAMMAR_ERROR:
                    return -100;
                case OSA_ErrorCode.ERRCODE_PARAM:
                case OSA_ErrorCode.SYSTEM_PARAMERROR:
                    return -220;
                case OSA_ErrorCode.EC_RANGE_INVALID:
                case OSA_ErrorCode.EC_INVALID_WL:
                case OSA_ErrorCode.WAVELENGTH_SET_ERR:
                case OSA_ErrorCode.STR_WL_SPAN_NG:
                case OSA_ErrorCode.ERROR_APP_OSA_SPAN_SET_OUT_OF_RANGE:
                case OSA_ErrorCode.ERRCODE_OUT_RESOLUTION:
                case OSA_ErrorCode.ERRORCODE_OPERATION_RANGE_CH:
                case OSA_ErrorCode.UPPER_WL_IS_LOWER_WL:
                case OSA_ErrorCode.EXTERNAL_CALIBRATION_STANDARD_WAVELENGTH_INVALID:
                    return -222;
                case OSA_ErrorCode.ERRCODE_OPTION_MODEL_TYPE:
                case OSA_ErrorCode.ERROR_OPTION_REQUEST:
                case OSA_ErrorCode.OSA_OPTIONALLY_FIXED:
                    return -241;
                case OSA_ErrorCode.FILEERROR_FILE_NOT_FOUND:
                    return -256;
                case OSA_ErrorCode.ERR_FILE_NAME_ILLEGAL:
                case OSA_ErrorCode.m_OSA_FILENAME_ERROR:
                    return -257;
                case OSA_ErrorCode.InternalError:
                    return -300;
                default:
                    return -221;
            }
        }

        /// <summary>
        /// Additional text of an error about a parameter: its permitted range
        /// </summary>
        public static string GetAddString(OSA_ErrorCode code, ParamBaseDoc param)
        {
            DocParamNum num = param as DocParamNum;
            if (num != null && num.Resolution != 0)
            {
                string unit = num.Unit ?? "";
                return string.Format(CultureInfo.InvariantCulture, "({0} to {1}{2})",
                    (double)num.Min / num.Resolution, (double)num.Max / num.Resolution, unit.Length > 0 ? " " + unit : "");
            }
            DocParamList list = param as DocParamList;
            if (list != null)
            {
                return string.Format(CultureInfo.InvariantCulture, "({0} to {1})", list.Min, list.Max);
            }
            return "";
        }

        /// <summary>
        /// Reports an error to the platform: last error and SCPI error event
        /// </summary>
        public static void SendError(OSA_ErrorCode code)
        {
            SendError(code, "", "");
        }

        public static void SendError(OSA_ErrorCode code, string additional, string command)
        {
            if (m_Platform == null || code == OSA_ErrorCode.ERRCODE_NONE)
            {
                return;
            }
            MessageInfo info = new MessageInfo(GetErrorMessage(code), additional ?? "");
            info.strRemoteCommand = command ?? "";
            m_Platform.SetScpiErrorEventCode(ToScpiErrorCode(code));
            m_Platform.SetLastError(info, true);
        }

        /// <summary>
        /// "OSA_MSG_ERROR_60_TRACE_DISPLAY_OFF" -> "Trace display off." (for codes without their own text)
        /// </summary>
        internal static string MessageFromName(string name)
        {
            string[] words = name.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();
            foreach (string w in words)
            {
                string lw = w.ToLowerInvariant();
                if (lw == "osa" || lw == "err" || lw == "error" || lw == "errcode" || lw == "msg" || lw == "m" || lw == "ec" || lw == "p")
                {
                    continue;
                }
                bool digits = true;
                foreach (char ch in w)
                {
                    if (!char.IsDigit(ch))
                    {
                        digits = false;
                    }
                }
                if (digits)
                {
                    continue;
                }
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(lw);
            }
            if (sb.Length == 0)
            {
                return "Error " + name + ".";
            }
            sb[0] = char.ToUpperInvariant(sb[0]);
            return sb.ToString() + ".";
        }
    }

    /// <summary>
    /// Error messages and SCPI error numbers for the platform's error codes
    /// </summary>
    public static class ErrorControlCommon
    {
        public static string GetErrorMessage(ErrorCode code)
        {
            switch ((int)code)
            {
                case 0:
                    return "No error.";
                case 1:
                case 2:
                    return "Invalid parameter.";
                case 3:
                case 4:
                    return "Invalid value.";
                case 5:
                    return "Invalid number.";
                case 6:
                    return "Invalid keyword for the command.";
                case 7:
                    return "Value out of range.";
                case 8:
                case 9:
                case 10:
                    return "Wrong number of parameters.";
                case 11:
                case 12:
                    return "Invalid command format.";
                case 13:
                    return "Invalid data type.";
                case 18:
                    return "Not executable in the current state.";
                case 28:
                    return "Illegal file name.";
                default:
                    return ErrorControl.MessageFromName(code.ToString());
            }
        }

        public static int ToScpiErrorCode(ErrorCode code)
        {
            switch ((int)code)
            {
                case 0:
                    return 0;
                case 1:
                case 2:
                case 3:
                case 4:
                    return -224;
                case 5:
                    return -120;
                case 6:
                    return -224;
                case 7:
                    return -222;
                case 8:
                    return -109;
                case 9:
                case 10:
                    return -108;
                case 11:
                case 12:
                    return -101;
                case 13:
                    return -104;
                case 18:
                    return -221;
                case 28:
                    return -257;
                default:
                    return -200;
            }
        }
    }
}
