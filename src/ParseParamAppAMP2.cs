/*
 * Translates the AMP2 analysis commands between their text form and the document's own messages.
 * PreProcess reads the upper-cased sub-command name from the argument strings carried in a DocMsg
 * and passes the message to one private handler per sub-command. Each handler checks the argument
 * count and turns the text into integers; numbers are multiplied by the Resolution of a matching
 * entry in the shared parameter array. It then rewrites the same message in place with a new ID,
 * the DOC_EVENT kind and an ArrayList of Int64 values in a fixed order. GetQueryString works the
 * other way, building reply text either from keywords in the current remote command string or from
 * a sub-command header plus the formatted values of the parameters it covers. Set handlers report
 * failure by returning STS_E_FAILURE after OutputError, while queries report it with OutputError
 * followed by a thrown Exception.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	/// <summary>
	/// Keeps only references taken from the ParseParamApp it is built with. Apart from error
	/// output, the set-command methods change nothing but the DocMsg they are handed, and they read
	/// the shared parameter array only for resolutions.
	/// </summary>
	public class ParseParamAppAMP2
    {

        /// <summary>
        /// Owner used for error output (OutputError), for the remote language mode and for
        /// formatting parameter values into query text.
        /// </summary>
        private ParseParamApp m_hParseParamApp;
        /// <summary>
        /// Parameter definitions indexed by OsaDocumentParams. Numeric entries are cast to
        /// DocParamNum, and their Resolution turns a decimal argument into the integer unit sent in
        /// messages. An entry of another type raises InvalidCastException, which the surrounding
        /// catch reports as DOC_PARSE_VALUE.
        /// </summary>
        private ParamBaseDoc[] m_ParamArray;
        /// <summary>
        /// Document whose SaPlatform.Remote, cast to OsaRemote, supplies the raw SCPI command
        /// string that GetQueryString inspects.
        /// </summary>
        public OSADocument m_Osa;


        /// <summary>
        /// Takes the parameter array and the document from app once, so later reads go through
        /// these fields rather than through app.
        /// </summary>
        public ParseParamAppAMP2(long id, ParseParamApp app)
        {
            m_hParseParamApp = app;
            m_ParamArray = app.ParamArray;
            m_Osa = app.m_OsaDoc;
        }




        //==================================================================
        #region ( パラメータ文字列 -> ドキュメント専用メッセージ )
        //==================================================================

        public ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus StatusH;
            // msg.Obj holds the argument strings. A single element means the bare :AMP2 form, and
            // two or more mean the element at ITEM_COMMAND_NAME names the sub-command. No branch
            // changes msg before its checks pass, so a caller still sees the original strings
            // after STS_E_FAILURE.
            ArrayList Param = (ArrayList)msg.Obj;

            string command_name;
            // An empty list falls to the final else and fails with DOC_PARSE_NUM before any
            // dispatch.
            if (Param.Count == 1)
            {
                command_name = null;
            }
            else if (Param.Count >= 2)
            {
                command_name = (string)Param[(int)OsaDocParam.ITEM_COMMAND_NAME];
                // Upper-casing here makes the sub-command match against the kOsaDocParam keys
                // case-insensitive. The arguments after it are upper-cased, or not, by each
                // handler separately.
                command_name = command_name.ToUpper();
            }
            else
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }


            //--------------------------------------------------------------
            if (command_name == null)
            {
                // :AMP2
                StatusH = PreProcessNull(ref msg);
            }
            else if (command_name == kOsaDocParam.Key_MSL)
            {
                // :AMP2,MSL
                StatusH = PreProcessMsl(ref msg);
            }
            else if (command_name == kOsaDocParam.Key_PRM)
            {
                // :AMP2,PRM
                StatusH = PreProcessPrm(ref msg);
            }
            else if (command_name == kOsaDocParam.Key_PIN)
            {
                // :AMP2,PIN
                StatusH = PreProcessPin(ref msg);
            }
            else if (command_name == kOsaDocParam.Key_POUT)
            {
                // :AMP2,POUT
                StatusH = PreProcessPout(ref msg);
            }
            else if (command_name == kOsaDocParam.Key_ASE )
            {
                // :AMP2,ASE
                if (Param.Count == 3)
                {
                    // Exactly three elements select the plain ASE mode setting, handled by
                    // PreProcessAse, which checks the count again against its own index constant.
                    StatusH = PreProcessAse(ref msg);
                }
                else if (Param.Count > 3)
                {
                    // With more than three elements, the word at ITEM_AMP2_MODE picks the detailed
                    // setter: POINT goes to PreProcessAsePoint and AREA goes to PreProcessAseArea,
                    // and each checks the exact count again. For example, a mode word of "area" is
                    // upper-cased to AREA and routed to PreProcessAseArea.
                    switch ((((string)Param[(int)OsaDocParam.ITEM_AMP2_MODE]).ToUpper()))
                    {
                        case kOsaDocParam.Key_POINT:
                            StatusH = PreProcessAsePoint(ref msg);
                            break;
                        case kOsaDocParam.Key_AREA:
                            StatusH = PreProcessAseArea(ref msg);
                            break;
                        default:
                            m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
                            StatusH = ReturnStatus.STS_E_FAILURE;
                            break;
                    }
                }
                else
                {
                    // Fewer than three elements means ASE arrived without its mode word.
                    m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                    StatusH = ReturnStatus.STS_E_FAILURE;
                }
            }
            else if (command_name == kOsaDocParam.Key_WL)
            {
                // :AMP2,WL
                StatusH = PreProcessWl(ref msg);
            }
            else if (command_name == kOsaDocParam.Key_SLV)
            {
                // :AMP2,SLV
                StatusH = PreProcessSlv(ref msg);
            }
            else if (command_name == kOsaDocParam.Key_STHR)
            {
                // :AMP2,STHR
                StatusH = PreProcessSThr(ref msg);
            }
            else if (command_name == kOsaDocParam.Key_OBPF)
            {
                // :AMP2,OBPF
                StatusH = PreProcessOBPF(ref msg);
            }
            else
            {
                // 不正なパラメータが指定された場合は、エラーを返す．
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
                StatusH = ReturnStatus.STS_E_FAILURE;
            }

            // The chosen handler's status is passed back unchanged. On success, msg now carries
            // that handler's event ID and Int64 list in place of the strings.
            return StatusH;
        }

        #endregion


        //==============================================================
        #region ( パラメータ文字列 -> ドキュメント専用メッセージ (アプリ固有部分) )
        //==============================================================

        private ReturnStatus PreProcessNull(ref DocMsg msg)

        {
            // PreProcess calls this only with a single element, so on that path the count check
            // cannot fail.
            ArrayList Param = (ArrayList)msg.Obj;
            if (Param.Count != 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }

            // Turns the bare command into a request to switch the analysis mode to AMP2. The list
            // holds the mode as an Int64 followed by the DOC_WAVELENGTH_ANALYSIS_IN set-params
            // event, in this order.
            msg.ID = (long)OsaUniqueMsgID.PushAnalysis_ModeAMP2;
            msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;

            ArrayList ArrayObj = new ArrayList();
            ArrayObj.Add((long)OSA_DOC_MODE.AMP2);
            ArrayObj.Add((OSA_DOC_SET_PARAMS_EVENT)SetParamEvent.DOC_WAVELENGTH_ANALYSIS_IN);
            msg.Obj = ArrayObj;

            return ReturnStatus.STS_SUCCESS;
        }

        private ReturnStatus PreProcessMsl(ref DocMsg msg)
        {
            ReturnStatus StatusH;
            ArrayList ArrayObj;
            // parameter
            ArrayList Param = (ArrayList)msg.Obj;
            // Needs exactly one argument after the sub-command, at ITEM_AMP2_ARGMSL.
            if (Param.Count != (int)OsaDocParam.ITEM_AMP2_ARGMSL + 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }

            // 対象ポートの設定
            string tmpParam = (string)Param[(int)OsaDocParam.ITEM_AMP2_ARGMSL];
            Int64 lPin;
            // The port word is compared exactly as given, without upper-casing. The Key_PIN text
            // gives 0, the Key_POUT text gives 1, and anything else is DOC_PARSE_PARAM.
            if (tmpParam == kOsaDocParam.Key_PIN)
            {
                lPin = 0;
            }
            else if (tmpParam == kOsaDocParam.Key_POUT)
            {
                lPin = 1;
            }
            else
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
                return ReturnStatus.STS_E_FAILURE;
            }

            // The result is MeasSetPin with a one-element list holding that 0 or 1.
            msg.ID = (long)OsaUniqueMsgID.MeasSetPin;
            msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;

            ArrayObj = new ArrayList();
            ArrayObj.Add(lPin);
            msg.Obj = ArrayObj;


            StatusH = ReturnStatus.STS_SUCCESS;
            return StatusH;

        }


        private ReturnStatus PreProcessPrm(ref DocMsg msg)
        {
            ReturnStatus StatusH;
            ArrayList ArrayObj;
            // parameter
            ArrayList Param = (ArrayList)msg.Obj;
            // The count must end exactly at ITEM_AMP2_ARGPRM. Seven values are then read, each by
            // its own index constant, so their positions in the list are fixed.
            if (Param.Count != (int)OsaDocParam.ITEM_AMP2_ARGPRM + 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }


            Int64 lStoreRef;
            Int64 lCWL;
            Int64 lSpan;
            Int64 lMaxWidth;
            Int64 lPowerOffset;
            Int64 lPow;
            Int64 lPeakSearch;


            // STORE REF
            string tmpParam = (string)Param[(int)OsaDocParam.ITEM_AMP2_ARGPRM_STORE_REF];
            try
            {
                // Store-ref, CWL and POW are parsed as plain integers with long.Parse. Text such
                // as "1.5" therefore fails with DOC_PARSE_VALUE instead of being scaled.
                lStoreRef = long.Parse(tmpParam);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                return ReturnStatus.STS_E_FAILURE;
            }
            // CWL
            tmpParam = (string)Param[(int)OsaDocParam.ITEM_AMP2_ARGPRM_CWL];
            try
            {
                lCWL = long.Parse(tmpParam);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                return ReturnStatus.STS_E_FAILURE;
            }
            // SPAN
            tmpParam = (string)Param[(int)OsaDocParam.ITEM_AMP2_ARGPRM_SPAN];
            try
            {
                // Span is scaled: the text is parsed as decimal, multiplied by the SPAN entry's
                // Resolution and truncated toward zero by the cast. With a Resolution of 100,
                // "12.345" gives 1234.5 and becomes 1234. A product outside the Int64 range throws
                // OverflowException, which is caught as DOC_PARSE_VALUE.
                lSpan = (long)((decimal)((DocParamNum)m_ParamArray[(int)OsaDocumentParams.SPAN]).Resolution * decimal.Parse(tmpParam));
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                return ReturnStatus.STS_E_FAILURE;
            }
            // MAX WIDTH
            tmpParam = (string)Param[(int)OsaDocParam.ITEM_AMP2_ARGPRM_MAX_WIDTH];
            try
            {
                // Max width is scaled the same way, using the MAX_WIDTH3 entry. The PRM query
                // reports this same entry in the fourth position, matching its place in the list
                // sent here.
                lMaxWidth = (long)((decimal)((DocParamNum)m_ParamArray[(int)OsaDocumentParams.MAX_WIDTH3]).Resolution * decimal.Parse(tmpParam));
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                return ReturnStatus.STS_E_FAILURE;
            }
            // POWER OFFSET
            tmpParam = (string)Param[(int)OsaDocParam.ITEM_AMP2_ARGPRM_POWER_OFFSET];
            try
            {
                // Power offset may be negative. decimal.Parse accepts a leading minus and the cast
                // truncates toward zero, so "-0.55" with a Resolution of 10 gives -5.5 and then
                // -5.
                lPowerOffset = (long)((decimal)((DocParamNum)m_ParamArray[(int)OsaDocumentParams.POWER_OFFSET]).Resolution * decimal.Parse(tmpParam));
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                return ReturnStatus.STS_E_FAILURE;
            }

            // POW
            tmpParam = (string)Param[(int)OsaDocParam.ITEM_AMP2_ARGPRM_POW];
            try
            {
                // POW is sent as parsed. The PRM query reads it back from LINE_N_CONTROL, in the
                // sixth position.
                lPow = long.Parse(tmpParam);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                return ReturnStatus.STS_E_FAILURE;
            }

            // PEAK SEARCH
            tmpParam = (string)Param[(int)OsaDocParam.ITEM_AMP2_ARGPRM_PEAK_SEARCH];
            tmpParam = tmpParam.ToUpper();
            // After upper-casing, peak search maps ON to 0 and OFF to 1; any other word fails with
            // DOC_PARSE_PARAM.
            if (tmpParam == kOsaDocParam.Key_ON)
            {
                lPeakSearch = 0;
            }
            else if (tmpParam == kOsaDocParam.Key_OFF)
            {
                lPeakSearch = 1;
            }
            else
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
                return ReturnStatus.STS_E_FAILURE;
            }

            // Every value is parsed before msg is touched, so a failure at any step leaves the
            // original strings in place. The list order (store-ref, CWL, span, max width, power
            // offset, POW, peak search) matches the order of the PRM query's parameter IDs.
            msg.ID = (long)OsaUniqueMsgID.MeasSetParamAll;
            msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;

            ArrayObj = new ArrayList();
            ArrayObj.Add(lStoreRef);
            ArrayObj.Add(lCWL);
            ArrayObj.Add(lSpan);
            ArrayObj.Add(lMaxWidth);
            ArrayObj.Add(lPowerOffset);
            ArrayObj.Add(lPow);
            ArrayObj.Add(lPeakSearch);
            msg.Obj = ArrayObj;

            StatusH = ReturnStatus.STS_SUCCESS;
            return StatusH;
        }


        private ReturnStatus PreProcessPin(ref DocMsg msg)

        {
            ArrayList ArrayObj;
            // parameter
            ArrayList Param = (ArrayList)msg.Obj;
            if (Param.Count != (int)OsaDocParam.ITEM_AMP2_ARGPIN + 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }

            // The port letter is upper-cased before lookup, so lower-case letters are accepted.
            string tmpParam = (string)Param[(int)OsaDocParam.ITEM_AMP2_ARGPIN];
            tmpParam = tmpParam.ToUpper();
            // Letters A to J map to their position. The loop returns the index of the first match
            // as an Int64, so "c" becomes "C" and yields 2, while "K" or "AB" matches nothing and
            // fails with DOC_PARSE_PARAM.
            string[] ModeKeys = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };


            for (long lp = 0; lp < ModeKeys.Length; lp++)
            {
                if (tmpParam == ModeKeys[lp])
                {
                    // The index is sent with MeasSetPinPin; PreProcessPout builds the same list
                    // under MeasSetPinPout.
                    msg.ID = (long)OsaUniqueMsgID.MeasSetPinPin;
                    msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;
                    ArrayObj = new ArrayList();
                    ArrayObj.Add(lp);
                    msg.Obj = ArrayObj;
                    return ReturnStatus.STS_SUCCESS;
                }
            }
            // 不正な値が指定された場合は、エラーを返す．
            m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
            return ReturnStatus.STS_E_FAILURE;

        }


        private ReturnStatus PreProcessPout(ref DocMsg msg)

        {
            ArrayList ArrayObj;

            // parameter
            ArrayList Param = (ArrayList)msg.Obj;
            if (Param.Count != (int)OsaDocParam.ITEM_AMP2_ARGPOUT + 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }

            string tmpParam = (string)Param[(int)OsaDocParam.ITEM_AMP2_ARGPOUT];
            tmpParam = tmpParam.ToUpper();
            // This is the same A-to-J table as PreProcessPin; only the message ID sent on a match
            // differs.
            string[] ModeKeys = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };


            for (long lp = 0; lp < ModeKeys.Length; lp++)
            {
                if (tmpParam == ModeKeys[lp])
                {
                    msg.ID = (long)OsaUniqueMsgID.MeasSetPinPout;
                    msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;
                    ArrayObj = new ArrayList();
                    ArrayObj.Add(lp);
                    msg.Obj = ArrayObj;
                    return ReturnStatus.STS_SUCCESS;
                }
            }
            // 不正な値が指定された場合は、エラーを返す．
            m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
            return ReturnStatus.STS_E_FAILURE;
        }


        private ReturnStatus PreProcessAse(ref DocMsg msg)

        {
            ReturnStatus StatusH;
            ArrayList ArrayObj;

            // parameter
            ArrayList Param = (ArrayList)msg.Obj;
            // PreProcess calls this only when the list has three elements, so this check compares
            // that count with ITEM_AMP2_ARGASE.
            if (Param.Count != (int)OsaDocParam.ITEM_AMP2_ARGASE + 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }



            Int64 lMode;
            // The mode word is upper-cased and turned into the SpecAseModeInfo value for POINT or
            // AREA, then sent as an Int64 with MeasSetAseMode.
            switch ((((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGASE]).ToUpper()))
            {
                case kOsaDocParam.Key_POINT:
                    lMode = (long)SpecAseModeInfo.ASE_POINT;
                    break;
                case kOsaDocParam.Key_AREA:
                    lMode = (long)SpecAseModeInfo.ASE_AREA;
                    break;
                default:
                    m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
                    return ReturnStatus.STS_E_FAILURE;
            }




            msg.ID = (long)OsaUniqueMsgID.MeasSetAseMode;
            msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;

            ArrayObj = new ArrayList();
            ArrayObj.Add(lMode);
            msg.Obj = ArrayObj;

            StatusH = ReturnStatus.STS_SUCCESS;

            return StatusH;
        }




        private ReturnStatus PreProcessAsePoint(ref DocMsg msg)

        {

            ReturnStatus StatusH;
            ArrayList ArrayObj;
            // parameter
            ArrayList Param = (ArrayList)msg.Obj;
            // One argument, at ITEM_AMP2_ARGPOINT, holds either a keyword or a wavelength number.
            if (Param.Count != (int)OsaDocParam.ITEM_AMP2_ARGPOINT + 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }

            // The point wavelength config is sent as 0 in every case. The value stays 0 unless a
            // number is given.
            Int64 lPointWLConfig = 0;
            Int64 lPointWLValue = 0;
            Int64 lMode;
            // CENTER gives mode 0 and RES gives mode 1. Any other text is taken as a wavelength,
            // gives mode 2 and is scaled by the POINT_WL Resolution. With a Resolution of 1000,
            // "1550.12" becomes 1550120, while "RESX" is not a keyword and fails to parse with
            // DOC_PARSE_VALUE.
            switch ((((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGPOINT]).ToUpper()))
            {
                case "CENTER":
                    lMode = 0;
                    break;

                case "RES":
                    lMode = 1;
                    break;
                default:
                    lMode = 2;
                    try
                    {
                        lPointWLValue = (Int64)((decimal)((DocParamNum)m_ParamArray[(int)OsaDocumentParams.POINT_WL]).Resolution * decimal.Parse((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGPOINT]));
                    }
                    catch
                    {
                        m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                        return ReturnStatus.STS_E_FAILURE;
                    }
                    break;
            }






            // Sent as MeasSetAsePoint with three Int64 values in this order: config, mode,
            // wavelength.
            msg.ID = (long)OsaUniqueMsgID.MeasSetAsePoint;
            msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;

            ArrayObj = new ArrayList();
            ArrayObj.Add(lPointWLConfig);
            ArrayObj.Add(lMode);
            ArrayObj.Add(lPointWLValue);
            msg.Obj = ArrayObj;
            StatusH = ReturnStatus.STS_SUCCESS;

            return StatusH;
        }


        private ReturnStatus PreProcessAseArea(ref DocMsg msg)

        {

            ReturnStatus StatusH;
            ArrayList ArrayObj;
            // parameter
            ArrayList Param = (ArrayList)msg.Obj;
            // Needs an item at ITEM_AMP2_ARGAREA_ITEM and a value at ITEM_AMP2_ARGAREA_VALUE, with
            // the count ending at ITEM_AMP2_ARGAREA.
            if (Param.Count != (int)OsaDocParam.ITEM_AMP2_ARGAREA + 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }




            // Defaults left untouched by the chosen branch are sent as they are. Area config is
            // always 1, interpolation stays 1 on the wavelength branch, and the lower and upper
            // wavelengths stay 0 on the FUNC branch.
            Int64 lAreaArgConfig;
            Int64 lAreaConfig = 1;
            Int64 lInterpolationMode = 1;

            Int64 lLowerWLConfig = 0;
            Int64 lLowerWL = 0;
            Int64 lUpperWL = 0;

            // One catch covers every parse and cast below, so any bad number reports
            // DOC_PARSE_VALUE. The explicit returns inside the try report keyword and range errors
            // with their own codes first.
            try
            {
                string str = (((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGAREA_ITEM]).ToUpper());
                // An item of FUNC selects the interpolation setting: LINEAR 0, GAUSS 1, 3RD 2, 4TH
                // 3, 5TH 4. An unknown function word is DOC_PARSE_PARAM.
                if (str == kOsaDocParam.Key_FUNC)
                {
                    lAreaArgConfig = 0;
                    switch ((((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGAREA_VALUE]).ToUpper()))
                    {
                        case kOsaDocParam.Key_LINEAR:
                            lInterpolationMode = 0;
                            break;
                        case kOsaDocParam.Key_GAUSS:
                            lInterpolationMode = 1;
                            break;
                        case kOsaDocParam.Key_3RD:
                            lInterpolationMode = 2;
                            break;
                        case kOsaDocParam.Key_4TH:
                            lInterpolationMode = 3;
                            break;
                        case kOsaDocParam.Key_5TH:
                            lInterpolationMode = 4;
                            break;
                        default:
                            m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
                            return ReturnStatus.STS_E_FAILURE;
                    }
                }
                else
                {
                    // Any other item is either CENTER or the lower wavelength limit, and the value
                    // is the upper limit, so the argument config is 1.
                    lAreaArgConfig = 1;
                    str = (((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGAREA_ITEM]).ToUpper());
                    if (str == kOsaDocParam.Key_CENTER)
                    {
                        // CENTER sends lower config 0 with a lower wavelength of 0. A number sends
                        // config 1 with that number scaled by the AREA_LOWER_WL Resolution.
                        lLowerWLConfig = 0;
                    }
                    else
                    {
                        lLowerWLConfig = 1;
                        lLowerWL = (Int64)((decimal)((DocParamNum)m_ParamArray[(int)OsaDocumentParams.AREA_LOWER_WL]).Resolution * decimal.Parse((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGAREA_ITEM]));
                    }
                    // The upper limit is always parsed on this branch, even when the item is
                    // CENTER, and is scaled by the AREA_UPPER_WL Resolution.
                    lUpperWL = (Int64)((decimal)((DocParamNum)m_ParamArray[(int)OsaDocumentParams.AREA_UPPER_WL]).Resolution * decimal.Parse((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGAREA_VALUE]));
                    // This comparison runs only when the scaled lower limit is positive, so
                    // CENTER, zero or a negative lower value never reach it. When it fires, the
                    // failure is reported as UPPER_WL_IS_LOWER_WL.
                    if (lLowerWL > 0 && lLowerWL < lUpperWL)
                    {
                        m_hParseParamApp.OutputError(OSA_ErrorCode.UPPER_WL_IS_LOWER_WL);
                        return ReturnStatus.STS_E_FAILURE;
                    }

                }


            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                return ReturnStatus.STS_E_FAILURE;
            }



            // Sent as MeasSetAseArea with six Int64 values in this order: argument config, area
            // config, interpolation, lower config, lower wavelength, upper wavelength.
            msg.ID = (long)OsaUniqueMsgID.MeasSetAseArea;
            msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;

            ArrayObj = new ArrayList();
            ArrayObj.Add(lAreaArgConfig);
            ArrayObj.Add(lAreaConfig);
            ArrayObj.Add(lInterpolationMode);
            ArrayObj.Add(lLowerWLConfig);
            ArrayObj.Add(lLowerWL);
            ArrayObj.Add(lUpperWL);
            msg.Obj = ArrayObj;

            StatusH = ReturnStatus.STS_SUCCESS;
            return StatusH;
        }

        private ReturnStatus PreProcessWl(ref DocMsg msg)
        {
            ReturnStatus StatusH;
            ArrayList ArrayObj;
            // parameter
            ArrayList Param = (ArrayList)msg.Obj;
            // Accepts any count from one past ITEM_AMP2_ARGWL_DIAGRAM up to one past
            // ITEM_AMP2_ARGWL_SPAN, so the span argument is optional.
            if (Param.Count < (int)OsaDocParam.ITEM_AMP2_ARGWL_DIAGRAM + 1 || Param.Count > (int)OsaDocParam.ITEM_AMP2_ARGWL_SPAN + 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }


            Int64 lPeakThresholdConfig;
            Int64 lPeakThreshold;
            Int64 lPeakThresholdStatus;
            try
            {
                // The upper-cased diagram word maps PEAK to 0 and THRESHOLD to 1. This value goes
                // in the middle slot of the list.
                switch ((((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGWL_DIAGRAM]).ToUpper()))
                {
                    case "PEAK":
                        lPeakThreshold = 0;
                        break;

                    case "THRESHOLD":
                        lPeakThreshold = 1;

                        break;

                    default:
                        m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
                        return ReturnStatus.STS_E_FAILURE;
                }

                // Only a list that reaches exactly the span index carries a span; it sets config 1
                // and a value scaled by the PEAKSEARCH_SPAN Resolution. For example, with a
                // Resolution of 100, "0.5" becomes 50. Any shorter accepted list sends config 0
                // and value 0.
                if (Param.Count == (int)OsaDocParam.ITEM_AMP2_ARGWL_SPAN + 1)
                    {
                        lPeakThresholdConfig = 1;
                        lPeakThresholdStatus = (Int64)((decimal)((DocParamNum)m_ParamArray[(int)OsaDocumentParams.PEAKSEARCH_SPAN]).Resolution * decimal.Parse((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGWL_SPAN]));
                    }
                    else
                    {
                        lPeakThresholdConfig = 0;
                        lPeakThresholdStatus = 0;
                    }
                }

            

            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                return ReturnStatus.STS_E_FAILURE;
            }




            // Sent as MeasSetWlMode with config, diagram choice and span value, in that order.
            msg.ID = (long)OsaUniqueMsgID.MeasSetWlMode;
            msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;

            ArrayObj = new ArrayList();
            ArrayObj.Add(lPeakThresholdConfig);
            ArrayObj.Add(lPeakThreshold);
            ArrayObj.Add(lPeakThresholdStatus);

            msg.Obj = ArrayObj;

            StatusH = ReturnStatus.STS_SUCCESS;
            return StatusH;
        }

        private ReturnStatus PreProcessSlv(ref DocMsg msg)
        {
            ReturnStatus StatusH;
            ArrayList ArrayObj;
            // parameter
            ArrayList Param = (ArrayList)msg.Obj;
            if (Param.Count != (int)OsaDocParam.ITEM_AMP2_ARGSLV + 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }

            Int64 lExcursion;
            try
            {
                // The single argument is scaled by the THRESHOLD_LEVEL Resolution and sent alone
                // with MeasSetThreshold. The SLV query reads back the same THRESHOLD_LEVEL entry.
                lExcursion = (Int64)((decimal)((DocParamNum)m_ParamArray[(int)OsaDocumentParams.THRESHOLD_LEVEL]).Resolution * decimal.Parse((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGSLV]));
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                return ReturnStatus.STS_E_FAILURE;
            }




            msg.ID = (long)OsaUniqueMsgID.MeasSetThreshold;
            msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;

            ArrayObj = new ArrayList();
            ArrayObj.Add(lExcursion);
            msg.Obj = ArrayObj;

            StatusH = ReturnStatus.STS_SUCCESS;

            return StatusH;
        }

        private ReturnStatus PreProcessSThr(ref DocMsg msg)
        {
            ReturnStatus StatusH;
            ArrayList ArrayObj;
            // parameter
            ArrayList Param = (ArrayList)msg.Obj;
            if (Param.Count != (int)OsaDocParam.ITEM_AMP2_ARGSTHR + 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }

            Int64 lThreshold;
            try
            {
                // Follows the same pattern with the STANDARD_THRESHOLD entry and
                // MeasSetStandardThreshold. The STHR query reads that entry back.
                lThreshold = (Int64)((decimal)((DocParamNum)m_ParamArray[(int)OsaDocumentParams.STANDARD_THRESHOLD]).Resolution * decimal.Parse((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGSTHR]));
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                return ReturnStatus.STS_E_FAILURE;
            }




            msg.ID = (long)OsaUniqueMsgID.MeasSetStandardThreshold;
            msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;

            ArrayObj = new ArrayList();
            ArrayObj.Add(lThreshold);
            msg.Obj = ArrayObj;

            StatusH = ReturnStatus.STS_SUCCESS;
            return StatusH;
        }

        private ReturnStatus PreProcessOBPF(ref DocMsg msg)

        {
            ReturnStatus StatusH;
            ArrayList ArrayObj;
            // parameter
            ArrayList Param = (ArrayList)msg.Obj;
            if (Param.Count != (int)OsaDocParam.ITEM_AMP2_ARGOBPF + 1)
            {
                // パラメータの過不足は不正なパラメータとみなす
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                return ReturnStatus.STS_E_FAILURE;
            }


            Int64 lCWL;
            Int64 lBW;


            // Both values are parsed inside one try. A bad bandwidth fails the whole command even
            // when the centre wavelength parsed, and nothing is sent unless both succeed.
            try
            {
                string tmpParam = ((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGOBPF_CWL]);
                // Centre wavelength and bandwidth each use their own entry's Resolution (OBPF_CWL
                // and OBPF_BW). They are sent in that order, which matches the OBPF query's ID
                // list.
                lCWL = (Int64)((decimal)((DocParamNum)m_ParamArray[(int)OsaDocumentParams.OBPF_CWL]).Resolution * decimal.Parse(tmpParam));
                tmpParam = ((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGOBPF_BW]);
                lBW = (Int64)((decimal)((DocParamNum)m_ParamArray[(int)OsaDocumentParams.OBPF_BW]).Resolution * decimal.Parse(tmpParam));
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_VALUE);
                return ReturnStatus.STS_E_FAILURE;
            }



            msg.ID = (long)OsaUniqueMsgID.MeasSetObpf;
            msg.SaDocMsgKind = DocMsgKind.DOC_EVENT;

            ArrayObj = new ArrayList();
            ArrayObj.Add(lCWL);
            ArrayObj.Add(lBW);
            msg.Obj = ArrayObj;

            StatusH = ReturnStatus.STS_SUCCESS;
            return StatusH;
        }
        #endregion


        //============================================================================
        #region ( パラメータ文字列取得メッセージ -> クエリー文字列 )
        //============================================================================


        public string GetQueryString(ref DocMsg msg)
        {

            // Shorthand for the other overload with iScpi set to 1, so the current remote language
            // mode is honoured.
            return GetQueryString(ref msg, 1);
        }

        public string GetQueryString(ref DocMsg msg, int iScpi)
        {
            // "***" is the fallback reply. It comes back unchanged when the command-name element
            // is null, and on the light-source path when the stored type is not 0 to 3.
            string strRetVal = "***";

            long[] plParamIDList = null;

            strRetVal = "***";

            RemoteLanguage.Mode langMode = m_hParseParamApp.getLanguageMode();
            // An iScpi of 0 forces the default language mode, which skips keyword matching and
            // always builds the reply from msg.
            if (iScpi == 0)
            {
                langMode = default(RemoteLanguage.Mode);
            }

            // In a non-default language mode, the keyword path is taken unless the remote command
            // string contains both "CALC" and ":PAR"; such commands fall through to the
            // message-based reply below. The keyword path never reads msg, so a null msg is not
            // checked there.
            if (
                (langMode != default(RemoteLanguage.Mode)) &&
                (
                (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("CALC") == -1) ||
                (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":PAR") == -1)
                )
               )
            {
                int type = -1;
                // Keywords are matched as substrings with the long form before the short one, the
                // first hit wins, and each long/short pair gives the same reply. Order matters: a
                // string containing ":PEXC" is classed as type 0 or 1 even if it also contains
                // ":THR".
                if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":PEXCURSION") != -1) { type = 0; }
                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":PEXC") != -1) { type = 1; }

                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":THRESHOLD") != -1) { type = 2; }
                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":THR") != -1) { type = 3; }

                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("INSTRUMENT") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":SELECT") != -1
                        )
                { type = 4; }
                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("INST") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":SEL") != -1
                        )
                { type = 5; }

                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":OFFSET") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":AMPLIFIER") != -1
                        )
                { type = 6; }
                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":OFFS") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":AMPL") != -1
                        )
                { type = 7; }

                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("CALCULATE") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":OFFSET") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":SOURCE") != -1
                        )
                { type = 8; }
                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("CALC") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":OFFS") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":SOUR") != -1
                        )
                { type = 9; }

                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("CALCULATE") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":SNOISE") != -1
                        )
                { type = 10; }
                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("CALC") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":SNO") != -1
                        )
                { type = 11; }

                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("SOURCE") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":TEST") != -1
                        )
                { type = 12; }
                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("SOUR") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":TEST") != -1)
                { type = 13; }
                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":NF") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":IOFF") != -1
                        )
                { type = 14; }
                else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":NF") != -1 &&
                         ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":MAR") != -1
                        )
                { type = 15; }
                else
                {
                    // A command string that matches none of the keywords is reported as
                    // DOC_PARSE_MSGNULL and ends the query with a plain Exception.
                    m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_MSGNULL);
                    throw new Exception();
                }

                if (type == 0 || type == 1)
                {
                    // Each keyword pair maps to one stored parameter, formatted by the
                    // single-argument GetQueryStringFromParamIDListOptAmpMulti. Remove(0, 1) drops
                    // the first character of that text, so the reply begins with what follows it.
                    plParamIDList = new long[] { (long)OsaDocumentParams.STANDARD_THRESHOLD };
                    strRetVal = m_hParseParamApp.GetQueryStringFromParamIDListOptAmpMulti(plParamIDList);
                    // 前置き文字を除く。
                    strRetVal = strRetVal.Remove(0, 1); // 先頭文字削除
                }
                else if (type == 2 || type == 3)
                {
                    // The THRESHOLD keywords report THRESHOLD_LEVEL, the entry written by the SLV
                    // set command. The PEXCURSION keywords above report STANDARD_THRESHOLD, which
                    // STHR writes.
                    plParamIDList = new long[] { (long)OsaDocumentParams.THRESHOLD_LEVEL };
                    strRetVal = m_hParseParamApp.GetQueryStringFromParamIDListOptAmpMulti(plParamIDList);
                    // 前置き文字を除く。
                    strRetVal = strRetVal.Remove(0, 1); // 先頭文字削除
                }
                else if (type == 4 || type == 5)
                {
                    strRetVal = m_hParseParamApp.GetQueryStringFromParamIDListOptAmpMulti(plParamIDList);
                    // 前置き文字を除く。
                    strRetVal = strRetVal.Remove(0, 1); // 先頭文字削除
                }
                else if (type == 6 || type == 7)
                {
                    // The OFFSET/AMPLIFIER pair reports MAX_WIDTH3, the entry whose Resolution
                    // scales PRM's max-width argument.
                    plParamIDList = new long[] { (long)OsaDocumentParams.MAX_WIDTH3 };
                    strRetVal = m_hParseParamApp.GetQueryStringFromParamIDListOptAmpMulti(plParamIDList);
                    // 前置き文字を除く。
                    strRetVal = strRetVal.Remove(0, 1); // 先頭文字削除
                }
                else if (type == 8 || type == 9)
                {
                    // The CALCULATE/OFFSET/SOURCE pair reports SPAN; type 14 below reports the
                    // same entry.
                    plParamIDList = new long[] { (long)OsaDocumentParams.SPAN };
                    strRetVal = m_hParseParamApp.GetQueryStringFromParamIDListOptAmpMulti(plParamIDList);
                    // 前置き文字を除く。
                    strRetVal = strRetVal.Remove(0, 1); // 先頭文字削除
                }
                else if (type == 10 || type == 11)
                {
                    // The SNOISE pair reports STORE_REF, the first value in the PRM list.
                    plParamIDList = new long[] { (long)OsaDocumentParams.STORE_REF };
                    strRetVal = m_hParseParamApp.GetQueryStringFromParamIDListOptAmpMulti(plParamIDList);
                    // 前置き文字を除く。
                    strRetVal = strRetVal.Remove(0, 1); // 先頭文字削除

                }
                else if (type == 12 || type == 13)
                {
                    // The SOURCE/TEST pair reads the light-source type from DocParamLib rather
                    // than the parameter array. It maps 0 to 3 onto the OFF, DFB, FP and LED
                    // keywords with no character to strip, and any other value leaves "***".
                    Int64 tmpVal = DocParamLib.GetInstance().GetParamValue(ParamDef.LIGHT_SOURCE_TYPE);
                    switch (tmpVal)
                    {
                        case 0:
                            strRetVal = kOsaDocParam.Key_OFF;
                            break;
                        case 1:
                            strRetVal = kOsaDocParam.Key_DFB;
                            break;
                        case 2:
                            strRetVal = kOsaDocParam.Key_FP;
                            break;
                        case 3:
                            strRetVal = kOsaDocParam.Key_LED;
                            break;
                    }

                }
                else if (type == 14)
                {
                    // The NF/IOFF pair reports SPAN, and the NF/MAR pair below reports
                    // AREA_UPPER_WL; both come after the CALC checks, so those take precedence.
                    plParamIDList = new long[] { (long)OsaDocumentParams.SPAN };
                    strRetVal = m_hParseParamApp.GetQueryStringFromParamIDListOptAmpMulti(plParamIDList);
                    // 前置き文字を除く。
                    strRetVal = strRetVal.Remove(0, 1); // 先頭文字削除
                }
                else if (type == 15)
                {
                    plParamIDList = new long[] { (long)OsaDocumentParams.AREA_UPPER_WL };
                    strRetVal = m_hParseParamApp.GetQueryStringFromParamIDListOptAmpMulti(plParamIDList);
                    // 前置き文字を除く。
                    strRetVal = strRetVal.Remove(0, 1); // 先頭文字削除
                }


                // Returning here keeps keyword queries away from all of the message-based checks
                // below.
                return strRetVal;
            }

            //---------------------------------------------------------------------------
            // メッセージから取得した値を引数にして、クエリーの題名とパラメータリストを作成
            //---------------------------------------------------------------------------

            // parameter
            if (msg == null)
            {
                // On the message-based path, a null msg or a null msg.Obj is reported as
                // DOC_PARSE_MSGNULL and thrown, since this method has no status to return.
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_MSGNULL);
                throw new Exception();
            }

            // From here on, the reply names the sub-command and is followed by the values of the
            // parameters it covers; msg.Obj again holds the argument strings, as in PreProcess.
            ArrayList Param = (ArrayList)msg.Obj;
            if (Param == null)
            {
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_MSGNULL);
                throw new Exception();
            }

            string command_name;
            // Zero or one element is the bare :AMP2 query; unlike PreProcess, an empty list is
            // accepted here. A null command element returns the fallback "***" without an error.
            if (Param.Count == 0 || Param.Count == 1)
            {
                command_name = null;
            }
            else if ((command_name = (string)Param[(int)OsaDocParam.ITEM_COMMAND_NAME]) == null)
            {
                // 指定が無い場合は、基本設定を使う。
                return strRetVal;
            }
            else command_name = command_name.ToUpper();

            // The bare form uses the AMP2 keyword alone as its header.
            if (command_name == null)
            {
                // :AMP2
                strRetVal = kOsaDocParam.Key_AMP2;
            }
            else if (command_name == kOsaDocParam.Key_MSL)
            {
                // :AMP2,MSL
                strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_MSL;
                // Queries carry no arguments after the sub-command, so the count must end at
                // ITEM_COMMAND_NAME. Extra arguments throw after DOC_PARSE_NUM.
                if (Param.Count != (int)OsaDocParam.ITEM_COMMAND_NAME + 1)
                {
                    m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                    throw new Exception();
                }
                // The MSL query reports MEASURE_PORT.
                plParamIDList = new long[] {
                    (long)OsaDocumentParams.MEASURE_PORT,
                };
            }
            else if (command_name == kOsaDocParam.Key_PRM)
            {
                // :AMP2,PRM
                strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_PRM;
                if (Param.Count != (int)OsaDocParam.ITEM_COMMAND_NAME + 1)
                {
                    m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                    throw new Exception();
                }
                // Listed in the same order as the seven values PreProcessPrm sends; POW is read
                // back from LINE_N_CONTROL.
                plParamIDList = new long[] {
                    (long)OsaDocumentParams.STORE_REF,
                    (long)OsaDocumentParams.CWL,
                    (long)OsaDocumentParams.SPAN,
                    (long)OsaDocumentParams.MAX_WIDTH3,
                    (long)OsaDocumentParams.POWER_OFFSET,
                    (long)OsaDocumentParams.LINE_N_CONTROL,
                    (long)OsaDocumentParams.PEAK_SEARCH
                };
            }
            else if (command_name == kOsaDocParam.Key_PIN)
            {
                // :AMP2,PIN
                strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_PIN;
                if (Param.Count != (int)OsaDocParam.ITEM_COMMAND_NAME + 1)
                {
                    m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                    throw new Exception();
                }

                // PIN reports PIN_PORT, and POUT below reports POUT_PORT.
                plParamIDList = new long[] { (long)OsaDocumentParams.PIN_PORT };
            }
            else if (command_name == kOsaDocParam.Key_POUT)
            {
                // :AMP2,POUT
                strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_POUT;
                if (Param.Count != (int)OsaDocParam.ITEM_COMMAND_NAME + 1)
                {
                    m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                    throw new Exception();
                }

                plParamIDList = new long[] { (long)OsaDocumentParams.POUT_PORT };
            }
            else if (command_name == kOsaDocParam.Key_ASE)
            {
                // For ASE the element count picks the query form, and the compiler requires the
                // three enum-based case labels to differ. ITEM_COMMAND_NAME+1 gives the mode,
                // ITEM_AMP2_ARGASE+1 gives POINT or AREA, and ITEM_AMP2_ARGAREA_ITEM+1 gives
                // AREA,FUNC; any other count is DOC_PARSE_NUM.
                switch (Param.Count)
                {
                    // :AMP2,ASE
                    case (int)OsaDocParam.ITEM_COMMAND_NAME + 1:
                        strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_ASE;
                        plParamIDList = new long[] {
                            (long)OsaDocumentParams.ASE_MODE
                        };
                        break;
                    // :AMP2,ASE,POINT
                    case (int)OsaDocParam.ITEM_AMP2_ARGASE + 1:
                        // The word is upper-cased before comparing. POINT reports POINT_WL_CONFIG,
                        // while AREA reports the lower-limit config and the upper wavelength
                        // together.
                        if (((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGASE]).ToUpper() == kOsaDocParam.Key_POINT)
                        {
                            strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_ASE + "," + kOsaDocParam.Key_POINT;
                            plParamIDList = new long[] {
						            (long)OsaDocumentParams.POINT_WL_CONFIG,
					            };
                        }
                        else if (((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGASE]).ToUpper() == kOsaDocParam.Key_AREA)
                        {
                            strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_ASE + "," + kOsaDocParam.Key_AREA;
                            plParamIDList = new long[] {
						            (long)OsaDocumentParams.AREA_LOWER_WL_CONFIG,
                                    (long)OsaDocumentParams.AREA_UPPER_WL
					            };
                        }
                        else
                        {
                            m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
                            throw new Exception();
                        }


                        break;
                    // :AMP2,ASE,AREA,FUNC
                    case (int)OsaDocParam.ITEM_AMP2_ARGAREA_ITEM + 1:
                        // The four-keyword form is valid only as AREA followed by FUNC and reports
                        // AREA_INTERPOLATION; any other pair throws after DOC_PARSE_PARAM.
                        if (((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGASE]).ToUpper() == kOsaDocParam.Key_AREA)
                        {
                            if (((string)Param[(int)OsaDocParam.ITEM_AMP2_ARGAREA_ITEM]).ToUpper() == kOsaDocParam.Key_FUNC)
                            {
                                strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_ASE + "," +
                                    kOsaDocParam.Key_AREA + "," + kOsaDocParam.Key_FUNC;
                                plParamIDList = new long[] {
						            (long)OsaDocumentParams.AREA_INTERPOLATION
					            };
                            }
                            else
                            {
                                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
                                throw new Exception();
                            }
                        }
                        else
                        {
                            m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
                            throw new Exception();
                        }
                        break;
                    default:
                        // パラメータの過不足は不正なパラメータとみなす
                        m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                        throw new Exception();
                }

            }
            else if (command_name == kOsaDocParam.Key_WL)
            {
                // :AMP2,WL
                strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_WL;
                if (Param.Count != (int)OsaDocParam.ITEM_COMMAND_NAME + 1)
                {
                    m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                    throw new Exception();
                }
                // WL reports the diagram choice and the peak-search span, the two values
                // PreProcessWl can set.
                plParamIDList = new long[] {
                    (long)OsaDocumentParams.REF_DIAGRAM,
                    (long)OsaDocumentParams.PEAKSEARCH_SPAN
                };
            }
            else if (command_name == kOsaDocParam.Key_SLV)
            {
                // :AMP2,SLV
                strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_SLV;
                if (Param.Count != (int)OsaDocParam.ITEM_COMMAND_NAME + 1)
                {
                    m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                    throw new Exception();
                }

                plParamIDList = new long[] {
                    (long)OsaDocumentParams.THRESHOLD_LEVEL
                };
            }
            else if (command_name == kOsaDocParam.Key_STHR)
            {
                // :AMP2,STHR
                strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_STHR;
                if (Param.Count != (int)OsaDocParam.ITEM_COMMAND_NAME + 1)
                {
                    m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                    throw new Exception();
                }

                plParamIDList = new long[] {
                    (long)OsaDocumentParams.STANDARD_THRESHOLD
                };
            }
            else if (command_name == kOsaDocParam.Key_OBPF)
            {
                // :AMP2,OBPF
                strRetVal = kOsaDocParam.Key_AMP2 + "," + kOsaDocParam.Key_OBPF;
                if (Param.Count != (int)OsaDocParam.ITEM_COMMAND_NAME + 1)
                {
                    m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_NUM);
                    throw new Exception();
                }

                // OBPF reports centre wavelength then bandwidth, the same order PreProcessOBPF
                // sends them in.
                plParamIDList = new long[] {
                    (long)OsaDocumentParams.OBPF_CWL,
                    (long)OsaDocumentParams.OBPF_BW
                };
            }
            else
            {
                // An unknown sub-command throws after DOC_PARSE_PARAM, whereas PreProcess returns
                // failure for the same input.
                m_hParseParamApp.OutputError(ErrorCode.DOC_PARSE_PARAM);
                throw new Exception();
            }

            //---------------------------------------------------------------------------
            // 取得した値を使ってパラメータリストを作成
            //---------------------------------------------------------------------------
            strRetVal += m_hParseParamApp.GetQueryStringFromParamIDListOptAmpMulti(plParamIDList, iScpi);
            // The returned text is the header built above followed by the formatted values of
            // plParamIDList, with iScpi passed through to the formatter.
            return strRetVal;


        }

        #endregion





    }
}
