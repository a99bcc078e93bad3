/*
 * Turns WFIL subcommand arguments into typed parameter-set messages and builds the text replies
 * for WFIL queries. PreProcess reads the ArrayList in msg.Obj, upper-cases element 1 as a keyword
 * and hands the message to one PreProcessXxx method. That method checks the argument count, maps
 * mode words to small integers, scales decimal text into longs using each parameter's Resolution
 * from the shared parameter array, and rewrites msg in place with a new ID, USER_DIRECT_MSG kind
 * and a fresh argument list. GetQueryString goes the other way, reading stored values through
 * DocParamLib, dividing by resolution and joining them with commas. Failures are reported through
 * the owning ParseParamApp's OutputError, then either NG is returned (set path) or an Exception is
 * thrown (query path).
 */
using System;
using System.Linq;
using AppMainPlatform;
using System.Collections;
using DCntlLibraryCs;
using OsaClassLibrary;
using MainFrameCs;

using static DCntlLibraryCs.Utilities;

namespace OsaDocument
{
    /// <summary>
    /// Stateless apart from references captured at construction, so one instance can serve any
    /// number of PreProcess and GetQueryString calls.
    /// </summary>
    public class ParseParamAppWFIL
    {
        /// <summary>
        /// Owning parser; the only route for error reporting and for asking which remote language
        /// mode is active.
        /// </summary>
        private ParseParamApp m_hParseParamApp;
        /// <summary>
        /// The app's parameter table, indexed by a ParamDef cast to long; set-path entries are cast
        /// to DocParamNum to read Resolution, and the WFIL query casts one entry to DocParamList.
        /// </summary>
        private ParamBaseDoc[] m_ParamArray;

        public OSADocument m_Osa;

        /// <summary>
        /// Copies references out of app, so app.ParamArray must already be filled before this
        /// object is built.
        /// </summary>
        public ParseParamAppWFIL(long id, ParseParamApp app)
        {
            m_hParseParamApp = app;
            m_ParamArray = app.ParamArray;
            m_Osa = app.m_OsaDoc;
        }

        /// <summary>
        /// Element 1 picks the handler and the handler reads its own arguments from element 2 on.
        /// Example: ["WFIL","slv","12.5"] becomes "SLV" and goes to PreProcessSlv. On NG the
        /// message is left as it arrived; on OK msg.ID, kind and Obj have all been replaced.
        /// </summary>
        public ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus iRtn = ReturnStatus.OK;
            ArrayList arrayList = (ArrayList)msg.Obj;
            string strCmd = null;

            // A lone element means no subcommand, which routes to PreProcessNull below.
            if (arrayList.Count == 1)
            {
                strCmd = null;
            }
            else if (arrayList.Count >= 2)
            {
                strCmd = (string)arrayList[1];
                // Upper-casing makes the keyword match case-insensitive; the mode words inside the
                // handlers are upper-cased the same way.
                strCmd = strCmd.ToUpper();
            }
            else
            {
                // Reached only when the list is empty.
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_NUMBER_OF_SCPI_DATA);
                return ReturnStatus.NG;
            }

            if (strCmd == null)
                iRtn = PreProcessNull(ref msg);
            else if (strCmd == "SLV")
                iRtn = PreProcessSlv(ref msg);
            else if (strCmd == "STHR")
                iRtn = PreProcessSthr(ref msg);
            else if (strCmd == "CHDT")
                iRtn = PreProcessChdt(ref msg);
            else if (strCmd == "TCL")
                iRtn = PreProcessTcl(ref msg);
            else if (strCmd == "BWCL")
                iRtn = PreProcessBwcl(ref msg);
            else if (strCmd == "LVL")
                iRtn = PreProcessLvl(ref msg);
            else if (strCmd == "RPS")
                iRtn = PreProcessRps(ref msg);
            else
            {
                // Any keyword not in the chain above is rejected here without touching msg.
                m_hParseParamApp.OutputError(ErrorCode.ERR_UNSPECIFIED_PARAMETER);
                iRtn = ReturnStatus.NG;
            }

            return iRtn;
        }

        /// <summary>
        /// Repeats the count-of-one guard because it rewrites the message with no argument values
        /// at all.
        /// </summary>
        private ReturnStatus PreProcessNull(ref DocMsg msg)
        {
            ReturnStatus iRtn = ReturnStatus.OK;
            ArrayList arrayList = (ArrayList)msg.Obj;

            if (arrayList.Count != 1)
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_NUMBER_OF_SCPI_DATA);
                return ReturnStatus.NG;
            }

            // The literal ID and the leading 9 in the new list are passed on as they stand; the
            // second list element is the WFIL_ALL event value.
            msg.ID = 124;
            msg.SaDocMsgKind = DocMsgKind.USER_DIRECT_MSG;

            ArrayList arrayList2 = new ArrayList();
            arrayList2.Add((long)9);
            arrayList2.Add(OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_EVENT_WFIL_ALL);
            // After this assignment the original argument list is no longer reachable through msg.
            msg.Obj = arrayList2;

            return iRtn;
        }

        /// <summary>
        /// Expects exactly three elements: head, keyword and one number. The number is multiplied
        /// by the parameter's Resolution and cast to long, which drops the fraction: "12.56" with
        /// Resolution 10 gives 125.6, sent as 125.
        /// </summary>
        private ReturnStatus PreProcessSlv(ref DocMsg msg)
        {
            ReturnStatus iRtn = ReturnStatus.OK;
            ArrayList arrayList = (ArrayList)msg.Obj;
            long paramValue;

            if (arrayList.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_NUMBER_OF_SCPI_DATA);
                return ReturnStatus.NG;
            }

            // Parse failures, overflow in the long cast and a non-string element all land in the
            // catch and are reported as a syntax error.
            try
            {
                paramValue = (long)
                    (decimal.Parse((string)arrayList[2])
                     *
                     ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_WFIL_SHORT_LAMBDA_VALLEY_THRESHOLD]).Resolution);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_SYNTAX);
                return ReturnStatus.NG;
            }

            // The outgoing list holds only the scaled value.
            msg.ID = (long)ParamEventDef.PARAM_WFIL_SHORT_LAMBDA_VALLEY_THRESHOLD_EVENT;
            msg.SaDocMsgKind = DocMsgKind.USER_DIRECT_MSG;

            ArrayList arrayList2 = new ArrayList();
            arrayList2.Add(paramValue);
            msg.Obj = arrayList2;

            return iRtn;
        }

        /// <summary>
        /// Same shape as PreProcessSlv, scaled by the peak threshold's Resolution instead of the
        /// valley threshold's.
        /// </summary>
        private ReturnStatus PreProcessSthr(ref DocMsg msg)
        {
            ReturnStatus iRtn = ReturnStatus.OK;
            ArrayList arrayList = (ArrayList)msg.Obj;
            long paramValue;

            if (arrayList.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_NUMBER_OF_SCPI_DATA);
                return ReturnStatus.NG;
            }

            try
            {
                paramValue = (long)
                    (decimal.Parse((string)arrayList[2])
                     *
                     ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_WFIL_SHORT_LAMBDA_PEAK_THRESHOLD]).Resolution);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_SYNTAX);
                return ReturnStatus.NG;
            }

            msg.ID = (long)ParamEventDef.PARAM_WFIL_SHORT_LAMBDA_PEAK_THRESHOLD_EVENT;
            msg.SaDocMsgKind = DocMsgKind.USER_DIRECT_MSG;

            ArrayList arrayList2 = new ArrayList();
            arrayList2.Add(paramValue);
            msg.Obj = arrayList2;

            return iRtn;
        }

        /// <summary>
        /// Takes three or four elements: a mode word and an optional threshold. The result is
        /// [mode] or [mode, scaledThreshold].
        /// </summary>
        private ReturnStatus PreProcessChdt(ref DocMsg msg)
        {
            ArrayList arrayList = (ArrayList)msg.Obj;

            if (arrayList.Count == 3 || arrayList.Count == 4)
            {
                string strSelect = (string)arrayList[2];
                strSelect = strSelect.ToUpper();
                long selectValue = 0;

                // PEAK=0, THRESHOLD=1, RMS=2; this order must match strSlctShort in
                // GetQueryString, which turns the stored number back into the word.
                switch (strSelect)
                {
                    case "PEAK":
                        selectValue = 0;
                        break;
                    case "THRESHOLD":
                        selectValue = 1;
                        break;
                    case "RMS":
                        selectValue = 2;
                        break;
                    default:
                        m_hParseParamApp.OutputError(ErrorCode.ERR_UNSPECIFIED_PARAMETER);
                        return ReturnStatus.NG;
                }

                ArrayList arrayList2 = new ArrayList();
                arrayList2.Add(selectValue);
                // With no fourth element only the mode is sent, so the stored threshold is not
                // part of this message.
                if (arrayList.Count == 4)
                {
                    long paramValue2;
                    try
                    {
                        // Example: "3.5" with Resolution 10 becomes 35.
                        paramValue2 = (long)
                        (decimal.Parse((string)arrayList[3])
                         *
                        ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_WFIL_SHORT_LAMBDA_PEAK_CURVE_THRESHOLD]).Resolution);
                    }
                    catch
                    {
                        m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_SYNTAX);
                        return ReturnStatus.NG;
                    }
                    arrayList2.Add(paramValue2);
                }

                msg.ID = (long)ParamEventDef.PARAM_WFIL_SHORT_LAMBDA_PEAK_CURVE_PARAM_EVENT;
                msg.SaDocMsgKind = DocMsgKind.USER_DIRECT_MSG;
                msg.Obj = arrayList2;
            }
            else
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_NUMBER_OF_SCPI_DATA);
                return ReturnStatus.NG;
            }

            return ReturnStatus.OK;
        }

        /// <summary>
        /// Requires exactly four elements: width then threshold, each scaled by its own parameter's
        /// Resolution.
        /// </summary>
        private ReturnStatus PreProcessTcl(ref DocMsg msg)
        {
            ReturnStatus iRtn = ReturnStatus.OK;
            ArrayList arrayList = (ArrayList)msg.Obj;
            long paramValue1, paramValue2;

            if (arrayList.Count != 4)
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_NUMBER_OF_SCPI_DATA);
                return ReturnStatus.NG;
            }

            // Both values share one try, so a bad threshold discards a good width and nothing is
            // sent.
            try
            {
                paramValue1 = (long)
                    (decimal.Parse((string)arrayList[2])
                     *
                    ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_WIDTH]).Resolution);
                paramValue2 = (long)
                    (decimal.Parse((string)arrayList[3])
                     *
                    ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_THRESHOLD]).Resolution);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_SYNTAX);
                return ReturnStatus.NG;
            }

            msg.ID = (long)ParamEventDef.PARAM_WFIL_LARGE_LAMBDA_PEAK_PARAM_EVENT;
            msg.SaDocMsgKind = DocMsgKind.USER_DIRECT_MSG;

            ArrayList arrayList2 = new ArrayList();
            // List order is width then threshold; the TCL query reply prints them in the same
            // order.
            arrayList2.Add(paramValue1);
            arrayList2.Add(paramValue2);
            msg.Obj = arrayList2;

            return iRtn;
        }

        /// <summary>
        /// Takes five or six elements: mode word, two level values and an optional passband value.
        /// The result is [mode, bwLevel, iLevel] with the passband value appended when six elements
        /// are given.
        /// </summary>
        private ReturnStatus PreProcessBwcl(ref DocMsg msg)
        {
            ArrayList arrayList = (ArrayList)msg.Obj;

            if (arrayList.Count >= 5 && arrayList.Count <= 6)
            {
                string strSelect = (string)arrayList[2];
                strSelect = strSelect.ToUpper();
                long selectValue = 0;

                // BW=0, PASSBAND=1, matching the index order of strSlctLarge in GetQueryString.
                switch (strSelect)
                {
                    case "BW":
                        selectValue = 0;
                        break;
                    case "PASSBAND":
                        selectValue = 1;
                        break;
                    default:
                        m_hParseParamApp.OutputError(ErrorCode.ERR_UNSPECIFIED_PARAMETER);
                        return ReturnStatus.NG;
                }

                ArrayList arrayList2 = new ArrayList();
                arrayList2.Add(selectValue);
                long paramValue1, paramValue2;
                try
                {
                    paramValue1 = (long)
                    (decimal.Parse((string)arrayList[3])
                     *
                    ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_BW_THRESHOLDLEVEL]).Resolution);
                    paramValue2 = (long)
                    (decimal.Parse((string)arrayList[4])
                     *
                    ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_I_THRESHOLDLEVEL]).Resolution);
                }
                catch
                {
                    m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_SYNTAX);
                    return ReturnStatus.NG;
                }
                arrayList2.Add(paramValue1);
                arrayList2.Add(paramValue2);

                // The sixth element is accepted for either mode; the mode word does not decide
                // whether a passband value must be present.
                if (arrayList.Count == 6)
                {
                    long paramValue3;
                    try
                    {
                        paramValue3 = (long)
                        (decimal.Parse((string)arrayList[5])
                         *
                        ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_BW_PASSBAND]).Resolution);
                    }
                    catch
                    {
                        m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_SYNTAX);
                        return ReturnStatus.NG;
                    }
                    arrayList2.Add(paramValue3);
                }

                msg.ID = (long)ParamEventDef.PARAM_WFIL_LARGE_LAMBDA_BW_PARAM_EVENT;
                msg.SaDocMsgKind = DocMsgKind.USER_DIRECT_MSG;
                msg.Obj = arrayList2;
            }
            else
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_NUMBER_OF_SCPI_DATA);
                return ReturnStatus.NG;
            }

            return ReturnStatus.OK;
        }

        /// <summary>
        /// Takes three or four elements: a mode word and an optional threshold. The result is
        /// [mode] or [mode, scaledThreshold].
        /// </summary>
        private ReturnStatus PreProcessLvl(ref DocMsg msg)
        {
            ArrayList arrayList = (ArrayList)msg.Obj;

            if (arrayList.Count == 3 || arrayList.Count == 4)
            {
                string strSelect = (string)arrayList[2];
                strSelect = strSelect.ToUpper();
                long selectValue = 0;

                // POINT=0, INTG=1, matching strSlctPoint in GetQueryString.
                switch (strSelect)
                {
                    case "POINT":
                        selectValue = 0;
                        break;
                    case "INTG":
                        selectValue = 1;
                        break;
                    default:
                        m_hParseParamApp.OutputError(ErrorCode.ERR_UNSPECIFIED_PARAMETER);
                        return ReturnStatus.NG;
                }

                ArrayList arrayList2 = new ArrayList();
                arrayList2.Add(selectValue);
                if (arrayList.Count == 4)
                {
                    long paramValue2;
                    try
                    {
                        paramValue2 = (long)
                         (decimal.Parse((string)arrayList[3])
                          *
                         ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_LEVEL_THRESHOLD]).Resolution);
                    }
                    catch
                    {
                        m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_SYNTAX);
                        return ReturnStatus.NG;
                    }
                    arrayList2.Add(paramValue2);
                }

                msg.ID = (long)ParamEventDef.PARAM_WFIL_LARGE_LAMBDA_LEVEL_PARAM_EVENT;
                msg.SaDocMsgKind = DocMsgKind.USER_DIRECT_MSG;
                msg.Obj = arrayList2;
            }
            else
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_NUMBER_OF_SCPI_DATA);
                return ReturnStatus.NG;
            }

            return ReturnStatus.OK;
        }

        /// <summary>
        /// Single-value handler like PreProcessSlv, scaled by the RMS threshold's Resolution.
        /// </summary>
        private ReturnStatus PreProcessRps(ref DocMsg msg)
        {
            ReturnStatus iRtn = ReturnStatus.OK;
            ArrayList arrayList = (ArrayList)msg.Obj;
            long paramValue;

            if (arrayList.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_NUMBER_OF_SCPI_DATA);
                return ReturnStatus.NG;
            }

            try
            {
                paramValue = (long)
                    (decimal.Parse((string)arrayList[2])
                     *
                     ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_WFIL_LARGE_LAMBDA_RMS_THRESHOLD]).Resolution);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_SYNTAX);
                return ReturnStatus.NG;
            }

            msg.ID = (long)ParamEventDef.PARAM_WFIL_LARGE_LAMBDA_RMS_THRESHOLD_PARAM_EVENT;
            msg.SaDocMsgKind = DocMsgKind.USER_DIRECT_MSG;

            ArrayList arrayList2 = new ArrayList();
            arrayList2.Add(paramValue);
            msg.Obj = arrayList2;

            return iRtn;
        }

        /// <summary>
        /// Returns text such as "WFIL,SLV,12.5", or "OFF"/"WFIL" for the bare query. A null keyword
        /// element returns "***" with no error reported. Every other failure reports an error and
        /// then throws, so callers must catch.
        /// </summary>
        public string GetQueryString(ref DocMsg msg)
        {
            //查詢返回值
            string str = "***";
            string strSelect;
            string strParam;
            string[] strSlctShort = { "PEAK", "THRESHOLD", "RMS" };
            string[] strSlctLarge = { "BW", "PASSBAND" };
            string[] strSlctPoint = { "POINT", "INTG" };

            // A missing message or argument list is treated as a critical error, not a user syntax
            // error.
            if (msg == null)
            {
                m_hParseParamApp.OutputError(ErrorCode.CRITICAL_ERROR);
                throw new Exception();
            }

            ArrayList arrayList = (ArrayList)msg.Obj;
            if (arrayList == null)
            {
                m_hParseParamApp.OutputError(ErrorCode.CRITICAL_ERROR);
                throw new Exception();
            }

            // With no keyword the query is for the WFIL on/off state itself.
            if (arrayList.Count == 0 || arrayList.Count == 1)
            {
                strParam = "WFIL";
            }
            else
            {
                strParam = (string)arrayList[1];
                if (strParam == null)
                {
                    return str;
                }
                strParam = strParam.ToUpper();
            }

            if (strParam == null)
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_UNSPECIFIED_PARAMETER);
                throw new Exception();
            }

            // Keyword queries take no extra arguments: ["WFIL","SLV","1"] has three elements and
            // is rejected.
            if (arrayList.Count != 2 && strParam != "WFIL")
            {
                m_hParseParamApp.OutputError(ErrorCode.ERR_INVALID_NUMBER_OF_SCPI_DATA);
                throw new Exception();
            }

            // SCPI mode switches every numeric field to fixed scientific notation; otherwise the
            // digits argument controls decimals.
            bool isScpi = m_hParseParamApp.getLanguageMode() == RemoteLanguage.Mode.SCPI ? true : false;

            // The prefix echoes the keyword, e.g. "WFIL,TCL,". The WFIL case below replaces the
            // whole string rather than appending.
            str = "WFIL" + "," + strParam + ",";

            switch (strParam)
            {
                case "WFIL":
                    // A display-check value of zero answers "OFF"; any other value answers "WFIL".
                    if (((DocParamList)m_ParamArray[(long)ParamDef.PARAM_WFIL_DISPLAY_CHECK]).Value == 0)
                        str = "OFF";
                    else
                        str = strParam;
                    break;
                case "SLV":
                    // The digits argument (1 here, 2 for STHR) only matters outside SCPI mode.
                    str += GetParameterStringValue(ParamDef.PARAM_WFIL_SHORT_LAMBDA_VALLEY_THRESHOLD, 1, isScpi);
                    break;
                case "STHR":
                    str += GetParameterStringValue(ParamDef.PARAM_WFIL_SHORT_LAMBDA_PEAK_THRESHOLD, 2, isScpi);
                    break;
                case "CHDT":
                    // The stored mode value indexes the word array directly, so it must be 0 to 2.
                    // Example: 1 gives "THRESHOLD", and the reply becomes
                    // "WFIL,CHDT,THRESHOLD,<threshold>". PEAK has no threshold field.
                    strSelect = strSlctShort[GetParameterValue(ParamDef.PARAM_WFIL_SHORT_LAMBDA_PEAK_CURVE_PARAM)];
                    str += strSelect;
                    if (!strSelect.Equals("PEAK"))
                        str += "," + GetParameterStringValue(ParamDef.PARAM_WFIL_SHORT_LAMBDA_PEAK_CURVE_THRESHOLD, 1, isScpi);
                    break;
                case "TCL":
                    str += GetParameterStringValue(ParamDef.PARAM_WFIL_LARGE_LAMBDA_WIDTH, 1, isScpi);
                    str += "," + GetParameterStringValue(ParamDef.PARAM_WFIL_LARGE_LAMBDA_THRESHOLD, 1, isScpi);
                    break;
                case "BWCL":
                    // Both levels are always sent; the passband value is appended only when the
                    // stored mode is PASSBAND.
                    strSelect = strSlctLarge[GetParameterValue(ParamDef.PARAM_WFIL_LARGE_LAMBDA_BW_PARAM)];
                    str += strSelect;
                    str += "," + GetParameterStringValue(ParamDef.PARAM_WFIL_LARGE_LAMBDA_BW_THRESHOLDLEVEL, 1, isScpi);
                    str += "," + GetParameterStringValue(ParamDef.PARAM_WFIL_LARGE_LAMBDA_I_THRESHOLDLEVEL, 1, isScpi);
                    if (strSelect.Equals("PASSBAND"))
                        str += "," + GetParameterStringValue(ParamDef.PARAM_WFIL_LARGE_LAMBDA_BW_PASSBAND, 2, isScpi);
                    break;
                case "LVL":
                    // The threshold is printed only in INTG mode, with two decimals outside SCPI.
                    strSelect = strSlctPoint[GetParameterValue(ParamDef.PARAM_WFIL_LARGE_LAMBDA_LEVEL_PARAM)];
                    str += strSelect;
                    if (strSelect.Equals("INTG"))
                        str += "," + GetParameterStringValue(ParamDef.PARAM_WFIL_LARGE_LAMBDA_LEVEL_THRESHOLD, 2, isScpi);
                    break;
                case "RPS":
                    str += GetParameterStringValue(ParamDef.PARAM_WFIL_LARGE_LAMBDA_RMS_THRESHOLD, 2, isScpi);
                    break;
                default:
                    str = "***";
                    m_hParseParamApp.OutputError(ErrorCode.ERR_UNSPECIFIED_PARAMETER);
                    throw new Exception();
            }

            return str;
        }

        /// <summary>
        /// Reads the raw scaled value from the DocParamLib singleton, not from m_ParamArray.
        /// </summary>
        private long GetParameterValue(ParamDef paramId)
        {
            return DocParamLib.GetInstance().GetParamValue(paramId);
        }

        /// <summary>
        /// Undoes the scaling done on the set path: value divided by resolution. Example: value 125
        /// and resolution 10 give 12.5, which prints as "12.5" with digits 1 or as
        /// "+1.25000000E+001" in SCPI mode. A digits value outside 0 to 3 leaves the empty string.
        /// A resolution of zero makes the decimal division throw.
        /// </summary>
        private string GetParameterStringValue(ParamDef paramId, int digits, bool IsScpi)
        {
            long val;
            long res;
            string strRtn = string.Empty;

            val = DocParamLib.GetInstance().GetParamValue(paramId);
            res = DocParamLib.GetInstance().GetResolution(paramId);

            decimal result = (decimal)val / res;
            if (IsScpi)
            {
                // Only these three parameters get the extra division, and only in SCPI mode.
                // Example: 1550 becomes 0.00000155, printed as "+1.55000000E-006".
                switch (paramId)
                {
                    case ParamDef.PARAM_WFIL_LARGE_LAMBDA_LEVEL_THRESHOLD:
                    case ParamDef.PARAM_WFIL_LARGE_LAMBDA_RMS_THRESHOLD:
                    case ParamDef.PARAM_WFIL_LARGE_LAMBDA_BW_PASSBAND:
                        result /= 1000000000;
                        break;
                }
                // The two format sections force an explicit sign on both positive and negative
                // numbers. Zero uses the first section and prints "+0.00000000E+000".
                strRtn = result.ToString("+0.00000000E+000;-0.00000000E+000");
            }
            else
            {
                // Outside SCPI the value is rounded to the requested number of decimals with no
                // exponent.
                switch (digits)
                {
                    case 0:
                        strRtn = result.ToString("0");
                        break;
                    case 1:
                        strRtn = result.ToString("0.0");
                        break;
                    case 2:
                        strRtn = result.ToString("0.00");
                        break;
                    case 3:
                        strRtn = result.ToString("0.000");
                        break;
                }
            }

            return strRtn;
        }
    }
}
