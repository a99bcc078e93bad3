/*
 * Turns WDM analysis commands, already split into an ArrayList of tokens, into parameter messages,
 * and builds the text answers for WDM queries. PreProcess reads the keyword in element 1, plus
 * sub-keywords for SIGNAL and NOISE, and hands the message to one handler per command form. Each
 * handler checks the token count, maps keywords to small integer codes, and scales numeric text by
 * a parameter's resolution into a long. It then rewrites the DocMsg's ID, kind and Obj in place.
 * GetQueryString goes the other way: it picks parameter IDs for the queried keyword and has the
 * owning ParseParamApp render them after a "WDM,keyword" prefix. Errors are reported through the
 * owning app; PreProcess handlers return FATAL, while GetQueryString throws after reporting.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// Works only through the ParseParamApp passed to the constructor, which supplies the parameter
    /// table, the language mode, error output and query rendering. The class itself keeps no state
    /// between calls.
    /// </summary>
    public class ParseParamAppWDM
    {
        /// <summary>
        /// Owning application object; every error report, language-mode check and parameter-list
        /// query rendering goes through it.
        /// </summary>
        ParseParamApp m_hParseParamApp;   //ê∏ÅiâÚÉAÉvÉäÉhÉLÉÖÉÅÉìÉgÅj
        /// <summary>
        /// Parameter table taken from the app at construction and indexed by ParamDef values cast
        /// to long. Entries are cast to DocParamNum for Value and Resolution, or to DocParamList
        /// for SIGNAL WL's search mode.
        /// </summary>
        ParamBaseDoc[] m_ParamArray;      //ÉpÉâÉÅÅ[É^ÇÃîzóÒ
        /// <summary>
        /// Public handle used only by GetQueryString, to reach the platform's remote object and
        /// read the raw SCPI command text.
        /// </summary>
        public OSADocument m_Osa;         //å≥ OSA åƒÇ—èoÇµÉNÉâÉXÉAÉNÉZÉXóp

        //******************************************************************
        // ÉRÉìÉXÉgÉâÉNÉ^
        //******************************************************************
        public ParseParamAppWDM(
            long id,
            ParseParamApp app
            )
        {
            // All three fields are filled from app here, so app and its ParamArray and m_OsaDoc
            // must already be set up before this object is built.
            m_hParseParamApp = app;
            m_ParamArray = app.ParamArray;
            m_Osa = app.m_OsaDoc;
        }

        //******************************************************************
        // Preprocess
        //******************************************************************
        public ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus rc;
            // Obj must hold the token list on entry; the element at index 0 is never examined, and
            // the keyword is at index 1.
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            string strKeyword;

            //Ç±ÇÃÉRÉ}ÉìÉhÇÃÉLÅ[ÉèÅ[Éh
            if(cmdSlice.Count == 1)   //WDM ÇæÇØÇÃèÍçá
            {
                // A bare command with no keyword goes to PreProcessNull, which re-checks the count
                // itself.
                strKeyword = null;
            }
            else if(cmdSlice.Count >= 2)
            {
                // Upper-casing makes every keyword comparison below case-insensitive, so "slv" and
                // "SLV" both reach PreProcessSlv.
                strKeyword = (string)cmdSlice[1];
                strKeyword = strKeyword.ToUpper();
            }
            else
            {
                // Only an empty token list reaches this branch.
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);	//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            if(strKeyword == null)
            {
                rc = PreProcessNull(ref msg);
                return rc;
            }

            // Each handler validates its own token count and rewrites msg. PreProcess only routes
            // the message and passes the handler's status straight back.
            if(strKeyword == "SLV")			rc = PreProcessSlv(ref msg);		//SLV
            else if(strKeyword == "MPK")	rc = PreProcessMpk(ref msg);		//MPK
            else if(strKeyword == "SNR")	rc = PreProcessSnr(ref msg);		//SNR
            else if(strKeyword == "REL")	rc = PreProcessRel(ref msg);		//REL
            else if(strKeyword == "TBL")	rc = PreProcessTbl(ref msg);		//TBL
            else if(strKeyword == "PKT")	rc = PreProcessPkt(ref msg);		//PKT
            else if(strKeyword == "TCL")	rc = PreProcessTcl(ref msg);		//TCL
            else if(strKeyword == "SIGNAL")
            {
                // SIGNAL needs a third token naming the sub-command. "WDM,SIGNAL" alone gets
                // InvalidParamData, while an unknown third token gets InvalidKeywordForCommand.
                if(cmdSlice.Count >= 3)
                {
                    switch(((string)cmdSlice[2]).ToUpper())
                    {
                        case "WL":	rc = PreProcessSignalWl(ref msg);	break;	//SIGNAL WL
                        case "LV":	rc = PreProcessSignalLv(ref msg);	break;	//SIGNAL LV
                        default:
                            m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);	//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                            rc = ReturnStatus.FATAL;
                            break;
                    }
                }
                else
                {			    
                    m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                    rc = ReturnStatus.FATAL;
                }
            }
            else
            {
                // NOISE routing depends on both the count and the tokens at indexes 2 and 3. With
                // exactly three tokens, PreProcessNoisePoint takes either POINT or AREA in index 2
                // and sets the mode code from it.
                if(strKeyword == "NOISE")		//NOISE
                {
                    // With three tokens no further routing is needed. PreProcessNoisePoint accepts
                    // a count of 3 and maps index 2 itself, so "WDM,NOISE,AREA" sends mode code 1
                    // with no other values.
                    if(cmdSlice.Count == 3)
                    {
                        rc = PreProcessNoisePoint(ref msg);				//NOISE POINT
                    }
                    else if(cmdSlice.Count > 3)
                    {
                        // With more than three tokens, POINT goes to the point handler, which then
                        // demands exactly five tokens.
                        if(((string)cmdSlice[2]).ToUpper() == "POINT")
                        {
                            rc = PreProcessNoisePoint(ref msg);			//NOISE POINT
                        }
                        else if(((string)cmdSlice[2]).ToUpper() == "AREA")
                        {
                            // FUNC is checked first, so "WDM,NOISE,AREA,FUNC,GAUSS,ON" reaches the
                            // fit-function handler whatever the count; that handler requires
                            // exactly six tokens.
                            if(((string)cmdSlice[3]).ToUpper() == "FUNC")
                            {
                                rc = PreProcessNoiseAreaFunc(ref msg);		//NOISE AREA URVAFIT
                            }
                            else if((cmdSlice.Count == 4) &&
                                (((string)cmdSlice[3]).ToUpper() == "USER"))
                            {	//NOISE AREA USERÇæÇØÇÃéûÇÕ
                                // Exactly four tokens ending in USER only selects the user area
                                // mode without bounds, so this case goes to the CH handler. That
                                // handler maps USER to area mode 1 and sends that single code.
                                rc = PreProcessNoiseAreaCh(ref msg);		//NOISE AREA CH ?
                            }
                            else if(((string)cmdSlice[3]).ToUpper() == "USER")
                            {
                                // USER followed by bounds, for example
                                // "WDM,NOISE,AREA,USER,a,b,c,d", goes to the handler that needs
                                // all eight tokens.
                                rc = PreProcessNoiseAreaUser(ref msg);		//NOISE AREA USER
                            }
                            else
                            {
                                // Any other token at index 3 also lands here. The CH handler
                                // accepts only CH or USER and rejects the rest with
                                // InvalidParamData.
                                rc = PreProcessNoiseAreaCh(ref msg);		//NOISE AREA CH
                            }
                        }
                        else
                        {
                            m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);	//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                            rc = ReturnStatus.FATAL;
                        }
                    }
                    else
                    {			    
                        m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                        rc = ReturnStatus.FATAL;
                    }
                }
                else if(strKeyword == "NNRMZ")	rc = PreProcessNoiseUnit(ref msg);	//NNRMZ
                else if(strKeyword == "STHR")	rc = PreProcessSthr(ref msg);		//STHR
                else
                {
                    // An unrecognised keyword is reported as invalid parameter data, not as an
                    // invalid keyword.
                    m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                    rc = ReturnStatus.FATAL;
                }
            }

            // rc is assigned on every branch above, either from a handler or as FATAL.
            return rc;
        }


        //******************************************************************
        // PreProcessNull
        //******************************************************************
        ReturnStatus PreProcessNull(ref DocMsg msg)
        {
            // Reached only from PreProcess with a null keyword, so in practice the count is
            // already 1. The check guards direct misuse.
            if(((ArrayList)msg.Obj).Count != 1)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);	//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // The message is rewritten in place: ID, kind and Obj all change, and the original
            // token list is dropped from msg.
            msg.ID = 124;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;

            // The payload is a two-element list: the long 6 followed by the Q_PARAM event value.
            ArrayList param = new ArrayList();
            param.Add(6L);	//num
            param.Add(OsaClassLibrary.OSA_DOC_SET_PARAMS_EVENT.Q_PARAM);	//OSA_DOC_SET_PARAMS_EVENT
            msg.Obj = param;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessSlv
        //******************************************************************
        ReturnStatus PreProcessSlv(ref DocMsg msg)
        {
            // This first list is replaced before use; the list actually sent is built after
            // parsing succeeds.
            ArrayList paramArray = new ArrayList();
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            // Exactly "WDM,SLV,value" is accepted.
            if(cmdSlice.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);		//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            //level
            long sthr;
            try
            {
                // The text is parsed as a decimal in the current culture and multiplied by
                // POWER_LEVEL's resolution. The explicit cast to long truncates toward zero, so
                // with a resolution of 100, "-12.345" gives -1234.5 and then -1234. Bad text or a
                // result outside the long range throws, and the exception becomes InvalidValue.
                sthr = (long)(Decimal.Parse((string)cmdSlice[2]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_POWER_LEVEL]).Resolution);
            }
            catch(Exception )
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidValue);			//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // The message is changed only after parsing succeeds, so on FATAL msg still holds the
            // original tokens.
            msg.ID = 111;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            paramArray = new ArrayList();
            paramArray.Add(sthr);
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessMpk
        //******************************************************************
        ReturnStatus PreProcessMpk(ref DocMsg msg)
        {
            // MPK takes no arguments; anything other than "WDM,MPK" is rejected.
            if(((ArrayList)msg.Obj).Count != 2)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);	//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ∑ÇÈÇ±Ç∆Ç™Ç≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            msg.ID = 112;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            // A null Obj marks a message that carries no values.
            msg.Obj = null;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessSnr
        //******************************************************************
        ReturnStatus PreProcessSnr(ref DocMsg msg)
        {
            ArrayList paramArray, cmdSlice;
            DocParamLib hParam = null;

            // Same parameter library singleton that PreProcessTbl reaches through
            // DocParamLib.GetInstance().
            hParam = DocParamLib.GetInstance();
            cmdSlice = (ArrayList)msg.Obj;
            // "WDM,SNR" alone sends ID 146 with selector 1. REL and TBL use the same ID with
            // selectors 2 and 3, so the receiver tells the three apart only by that first list
            // element.
            if(cmdSlice.Count == 2)
            {
                msg.ID = 146;
                msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
                paramArray = new ArrayList();
                paramArray.Add(1L);		//SPAN
                msg.Obj = paramArray;
                return ReturnStatus.NORMAL;
            }
            // The full form is "WDM,SNR,method,level" with an optional fifth token for the mode,
            // so only counts 4 and 5 continue.
            if(cmdSlice.Count < 4
                || cmdSlice.Count > 5)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);	//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            string strCommand = (string)cmdSlice[2];
            strCommand = strCommand.ToUpper();
            long param1;
            // Method codes: HIGHER 0, LEFT 1, RIGHT 2, AVERAGE 3. The same table appears in
            // PreProcessTbl and PreProcessNoisePoint.
            switch(strCommand)
            {
                case "HIGHER":		param1 = 0;			break;	//HIGHER
                case "LEFT":		param1 = 1;			break;	//LEFTEDGE
                case "RIGHT":		param1 = 2;			break;	//RIGHTEDGE
                case "AVERAGE":		param1 = 3;			break;	//AVERAGE
                default:
                    m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                    return ReturnStatus.FATAL;
            }

            // level_dBm
            long ofs;
            long param3;
            // OFF turns the offset off with flag 1 and keeps the current MARKER_X_POSITION value.
            // A number sets flag 0 and replaces the value.
            if(((string)cmdSlice[3]).ToUpper() == "OFF")
            {
                ofs = 1;				//OFF
                // Value is already in scaled units, so no resolution factor is applied on this
                // path.
                param3 = ((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_MARKER_X_POSITION]).Value;
            }
            else
            {
                ofs = 0;				//ON
                try
                {
                    // Scaled and truncated like the SLV level, using MARKER_X_POSITION's
                    // resolution. Parse or overflow failures become InvalidValue.
                    param3 = (long)(Decimal.Parse((string)cmdSlice[3]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_MARKER_X_POSITION]).Resolution);
                }
                catch(Exception )
                {
                    m_hParseParamApp.OutputError(ErrorCode.InvalidValue);		//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇ≈Ç´Ç‹ÇπÇÒÅn
                    return ReturnStatus.FATAL;
                }
            }

            //mode
            string strMode;
            // When the mode token is omitted, the current NEIGHBOR_MARKER__MODE value is turned
            // back into text: 0 becomes ON, and any other value becomes OFF. The result then goes
            // through the same mapping as typed input.
            if(cmdSlice.Count == 5)
            {
                strMode = (string)cmdSlice[4];
            }
            else if(cmdSlice.Count == 4)
            {
                if((long)hParam.GetParamValue(ParamDef.OSA_DOC_PARAM_NEIGHBOR_MARKER__MODE) == 0)
                {
                    strMode = "ON";
                }
                else
                {
                    strMode = "OFF";
                }
            }
            else
            {
            	m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);		//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
            	return ReturnStatus.FATAL;
            }

            // Upper-casing here lets a typed "on" or "off" match.
            strMode = strMode.ToUpper();
            long param4;
            if(strMode == "ON")
            {
                param4 = 0;				//ON
            }
            else if(strMode == "OFF")
            {
                param4 = 1;				//OFF
            }
            else
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // The payload order is method code, offset flag, scaled level, mode code. For example,
            // "WDM,SNR,LEFT,OFF" with neighbour mode 0 yields [1, 1, current marker value, 0].
            msg.ID = 113;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            paramArray = new ArrayList();
            paramArray.Add(param1);
            paramArray.Add(ofs);
            paramArray.Add(param3);
            paramArray.Add(param4);
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessRel
        //******************************************************************
        ReturnStatus PreProcessRel(ref DocMsg msg)
        {
            ArrayList paramArray;
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            // "WDM,REL" alone sends ID 146 with selector 2, the same pattern as SNR and TBL.
            if(cmdSlice.Count == 2)
            {
                msg.ID = 146;
                msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
                paramArray = new ArrayList();
                paramArray.Add(2L);	//LINK
                msg.Obj = paramArray;
                return ReturnStatus.NORMAL;
            }
            if(cmdSlice.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);		//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // level_dBm
            long offset;
            try
            {
                // Parsed as a whole number with no resolution scaling, so "3" gives 3 and "1.5"
                // fails with InvalidValue.
                offset = long.Parse((string)cmdSlice[2]);
            }
            catch(Exception )
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidValue);			//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // A single-element payload holding the parsed offset.
            msg.ID = 114;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            paramArray = new ArrayList();
            paramArray.Add(offset);
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessTbl
        //******************************************************************
        ReturnStatus PreProcessTbl(ref DocMsg msg)
        {
            ArrayList paramArray;
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            // Handled like PreProcessSnr throughout; only the bare-form selector (3) and the final
            // ID (115) differ.
            if(cmdSlice.Count == 2)
            {
                msg.ID = 146;
                msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
                paramArray = new ArrayList();
                paramArray.Add(3L);	//TABLESETUP
                msg.Obj = paramArray;
                return ReturnStatus.NORMAL;
            }
            if(cmdSlice.Count < 4
                || 5 < cmdSlice.Count)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);		//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            string strCommand = (string)cmdSlice[2];
            strCommand = strCommand.ToUpper();
            long param1;
            switch(strCommand)
            {
                case "HIGHER":		param1 = 0;			break;	//HIGHER
                case "LEFT":		param1 = 1;			break;	//LEFTEDGE
                case "RIGHT":		param1 = 2;			break;	//RIGHTEDGE
                case "AVERAGE":		param1 = 3;			break;	//AVERAGE
                default:
                    m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                    return ReturnStatus.FATAL;
            }

            // level_dBm
            long ofs;
            long param3;
            // OFF keeps the current marker position with flag 1, and a number is scaled by
            // MARKER_X_POSITION's resolution with flag 0, as in SNR.
            if(((string)cmdSlice[3]).ToUpper() == "OFF")
            {
                ofs = 1;		//OFF
                param3 = ((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_MARKER_X_POSITION]).Value;
            }
            else
            {
                ofs = 0;		//ON
                try
                {
                    param3 = (long)(Decimal.Parse((string)cmdSlice[3]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_MARKER_X_POSITION]).Resolution);
                }
                catch(Exception )
                {
                    m_hParseParamApp.OutputError(ErrorCode.InvalidValue);		//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇ≈Ç´Ç‹ÇπÇÒÅn
                    return ReturnStatus.FATAL;
                }
            }

            //mode
            string strMode;
            if(cmdSlice.Count == 5)
            {
                strMode = (string)cmdSlice[4];
            }
            else if(cmdSlice.Count == 4)
            {
                // An omitted mode falls back to the current NEIGHBOR_MARKER__MODE: 0 becomes ON,
                // and anything else becomes OFF.
                if((long)DocParamLib.GetInstance().GetParamValue(ParamDef.OSA_DOC_PARAM_NEIGHBOR_MARKER__MODE) == 0)
                {
                    strMode = "ON";
                }
                else
                {
                    strMode = "OFF";
                }
            }
            else
            {
            	m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);		//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
            	return ReturnStatus.FATAL;
            }
            strMode = strMode.ToUpper();
            long param4;
            if(strMode == "ON")
            {
                param4 = 0;			//ON
            }
            else if(strMode == "OFF")
            {
                param4 = 1;			//OFF
            }
            else
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // The payload layout matches SNR: method, offset flag, level, mode.
            msg.ID = 115;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            paramArray = new ArrayList();
            paramArray.Add(param1);
            paramArray.Add(ofs);
            paramArray.Add(param3);
            paramArray.Add(param4);
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessPkt
        //******************************************************************
        ReturnStatus PreProcessPkt(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            // Exactly "WDM,PKT,target" is accepted.
            if(cmdSlice.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);			//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            string strTarget = (string)cmdSlice[2];
            strTarget = strTarget.ToUpper();
            long targetType;
            // MAX maps to 0 and THRESHOLD to 1. GetQueryString answers PKT from SEARCH_PEAK__MODE,
            // and GetSignalWLQuery reads that same parameter, treating 0 as PEAK.
            switch(strTarget)
            {
                case "MAX":			targetType = 0;		break;	//MAX
                case "THRESHOLD":	targetType = 1;		break;	//THRESHOLD
                default:
                    m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);			//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                    return ReturnStatus.FATAL;
            }

            // The payload is the single target code.
            msg.ID = 116;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            paramArray.Add(targetType);
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessTcl
        //******************************************************************
        ReturnStatus PreProcessTcl(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            // Exactly "WDM,TCL,value" is accepted.
            if(cmdSlice.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);		//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // level_dBm
            long peak;
            try
            {
                // The resolution comes from the parameter library rather than m_ParamArray, but
                // the scaling is the same: parse, multiply, truncate toward zero. With a
                // resolution of 10, "-45.25" gives -452.
                peak = (long)(Decimal.Parse((string)cmdSlice[2]) * (Decimal)(DocParamLib.GetInstance().GetResolution(ParamDef.OSA_DOC_PARAM_PEAK_THRESHOLD)));
            }
            catch(Exception )
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidValue);			//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            msg.ID = 117;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            paramArray.Add(peak);
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessSignalWl
        // Description:	è¨ìŒîgí∑éÊìæà íuí≤êÆÅiè¡ãéäÓèÄÅAêÍópÅj
        //******************************************************************
        ReturnStatus PreProcessSignalWl(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            // Form "WDM,SIGNAL,WL,method" with an optional threshold as the fifth token.
            if(cmdSlice.Count < 4 || 5 < cmdSlice.Count)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);			//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            try
            {
                long searchMethod;
                // An unknown method throws into the catch below, so it is reported as InvalidValue
                // rather than InvalidParamData.
                switch(((string)cmdSlice[3]).ToUpper())
                {
                    case "PEAK":		searchMethod = 0;		break;	//PEAK
                    case "THRESHOLD":	searchMethod = 1;		break;	//THRESHOLD
                    default:
                        throw new Exception();
                }
                paramArray.Add(searchMethod);

                // The threshold is added only when given, so the payload holds either one or two
                // elements; the receiver must go by its length.
                if(cmdSlice.Count == 5)
                {
                    long peak = (long)(Decimal.Parse((string)cmdSlice[4]) * (Decimal)(DocParamLib.GetInstance().GetResolution(ParamDef.OSA_DOC_PARAM_PEAK_THRESHOLD)));
                    paramArray.Add(peak);
                }
            }
            catch
            {													//çÄñ⁄1
                m_hParseParamApp.OutputError(ErrorCode.InvalidValue);	//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇÃÇ±Ç∆Ç™Ç≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // Parsing finished without error, so the message is rewritten with ID 147.
            msg.ID = 147;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessSignalLv
        // Description:	è¨ìŒîgÉåÉxÉãÇÃåüçı
        //******************************************************************
        ReturnStatus PreProcessSignalLv(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList cmdSlice = (ArrayList)msg.Obj;

            // Form "WDM,SIGNAL,LV,method" with an optional integration width as the fifth token.
            if(cmdSlice.Count < 4 || 5 < cmdSlice.Count)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);			//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            try
            {
                long resolutionMethod;
                switch(((string)cmdSlice[3]).ToUpper())
                {
                    case "POINT":	resolutionMethod = 0;		break;	//POINT
                    case "INTG":	resolutionMethod = 1;		break;	//INTG
                    default:
                        // An unknown method is reported through the catch as InvalidValue, as in
                        // PreProcessSignalWl.
                        throw new Exception();
                }
                paramArray.Add(resolutionMethod);

                if(cmdSlice.Count == 5)
                {
                    // Scaled by WAVELENGTH_INTEG_WIDTH's resolution and truncated toward zero. For
                    // example, with a resolution of 1000, "0.2" gives 200.
                    long wlIntegW = (long)(Decimal.Parse((string)cmdSlice[4]) * (Decimal)(DocParamLib.GetInstance().GetResolution(ParamDef.OSA_DOC_PARAM_WAVELENGTH_INTEG_WIDTH)));
                    paramArray.Add(wlIntegW);
                }
            }
            catch
            {													//çÄñ⁄1
                m_hParseParamApp.OutputError(ErrorCode.InvalidValue);	//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇÃÇ±Ç∆Ç™Ç≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // The payload is [method] or [method, width], under ID 148.
            msg.ID = 148;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessNoisePoint
        //******************************************************************
        ReturnStatus PreProcessNoisePoint(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            // Either "WDM,NOISE,mode" or "WDM,NOISE,POINT,method,level". A count of 4 is rejected
            // here.
            if(cmdSlice.Count != 3
                && 5 != cmdSlice.Count)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);		//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            try
            {
                //point
                long noisetaker;
                // Maps index 2 to the noise mode code, POINT 0 or AREA 1. The return below leaves
                // from inside the try without reaching the catch, so a bad word is reported as
                // InvalidParamData.
                switch(((string)cmdSlice[2]).ToUpper())
                {
                    //pattern1: POINT
                    case "POINT":	noisetaker = 0;					break;	//POINT
                    //pattern2: AREA
                    case "AREA":	noisetaker = 1;					break;	//AREA
                    default:
                        m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);			//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                        return ReturnStatus.FATAL;
                }
                paramArray.Add(noisetaker);

                // The five-token form adds method, offset flag and level, giving a four-element
                // payload.
                if(cmdSlice.Count == 5)
                {
                    long searchMethod;
                    // Uses the same method codes as SNR and TBL even though the cases appear in a
                    // different order.
                    switch(((string)cmdSlice[3]).ToUpper())
                    {
                        case "LEFT":	searchMethod = 1;		break;	//LEFT
                        case "RIGHT":	searchMethod = 2;		break;	//RIGHT
                        case "HIGHER":	searchMethod = 0;		break;	//HIGHER
                        case "AVERAGE":	searchMethod = 3;		break;	//AVERAGE
                        default:
                            m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                            return ReturnStatus.FATAL;
                    }
                    paramArray.Add(searchMethod);

                    long offset;
                    long level;
                    // OFF sends flag 1 with the current MARKER_X_POSITION value. Otherwise flag 0
                    // is sent with the scaled number, and a parse or overflow failure is caught
                    // below as InvalidValue.
                    if(((string)cmdSlice[4]).ToUpper() == "OFF")
                    {
                        offset = 1;						//OFF
                        level = ((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_MARKER_X_POSITION]).Value;
                    }
                    else
                    {
                        offset = 0;						//ON
                        level = (long)(Decimal.Parse((string)cmdSlice[4]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_MARKER_X_POSITION]).Resolution);				//level_dBm
                    }
                    paramArray.Add(offset);
                    paramArray.Add(level);
                }
            }
            catch
            {															//çÄñ⁄1
                m_hParseParamApp.OutputError(ErrorCode.InvalidValue);		//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇÃÇ±Ç∆Ç™Ç≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // The payload is [mode] or [mode, method, offset flag, level], under ID 149.
            msg.ID = 149;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessNoiseAreaCh
        //******************************************************************
        ReturnStatus PreProcessNoiseAreaCh(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            // Four tokens select the area mode only; six tokens add two channel bounds at indexes
            // 4 and 5.
            if(cmdSlice.Count != 4
                && cmdSlice.Count != 6)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);		//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            try
            {
                long areaMode;
                // CH maps to 0 and USER to 1. The four-token USER form from PreProcess arrives
                // here and sends just [1].
                switch(((string)cmdSlice[3]).ToUpper())
                {
                    //pattern1: CH
                    case "CH":		areaMode = 0;	break;	//CH
                    //pattern2: USER
                    case "USER":	areaMode = 1;	break;	//USER
                    default:
                        m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                        return ReturnStatus.FATAL;
                }
                paramArray.Add(areaMode);

                if(cmdSlice.Count == 6)
                {
                    // Each bound is scaled by its own parameter's resolution, CH_MIN for the left
                    // bound and CH_MAX for the right, then truncated toward zero.
                    long leftWL = (long)(Decimal.Parse((string)cmdSlice[4]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_CH_MIN]).Resolution);
                    long rightWL = (long)(Decimal.Parse((string)cmdSlice[5]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_CH_MAX]).Resolution);
                    if(leftWL < rightWL)
                    {
                        m_hParseParamApp.OutputError(OsaClassLibrary.OSA_ErrorCode.ERRORCODE_OPERATION_RANGE_CH);
                        return ReturnStatus.FATAL;
                    }
                    paramArray.Add(leftWL);
                    paramArray.Add(rightWL);
                }
            }
            catch
            {															//çÄñ⁄1
                m_hParseParamApp.OutputError(ErrorCode.InvalidValue);		//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇÃÇ±Ç∆Ç™Ç≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // The payload is [area mode] or [area mode, left, right], under ID 150.
            msg.ID = 150;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessNoiseAreaUser
        //******************************************************************
        ReturnStatus PreProcessNoiseAreaUser(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            // Requires "WDM,NOISE,AREA,USER" followed by exactly four numbers.
            if(cmdSlice.Count != 8)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);		//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            try
            {
                // Indexes 4 to 7 hold left minimum, left maximum, right minimum and right maximum.
                // Each is scaled by its matching parameter's resolution, and any single failure
                // rejects the whole command with InvalidValue.
                long leftNoiseMinwl = (long)(Decimal.Parse((string)cmdSlice[4]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_LEFT_NOISE_MIN]).Resolution);
                long leftNoiseMaxwl = (long)(Decimal.Parse((string)cmdSlice[5]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_LEFT_NOISE_MAX]).Resolution);
                long rightNoiseMinwl = (long)(Decimal.Parse((string)cmdSlice[6]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_RIGHT_NOISE_MIN]).Resolution);
                long rightNoiseMaxwl = (long)(Decimal.Parse((string)cmdSlice[7]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_RIGHT_NOISE_MAX]).Resolution);
                paramArray.Add(leftNoiseMinwl);
                paramArray.Add(leftNoiseMaxwl);
                paramArray.Add(rightNoiseMinwl);
                paramArray.Add(rightNoiseMaxwl);
            }
            catch
            {															//çÄñ⁄1
                m_hParseParamApp.OutputError(ErrorCode.InvalidValue);		//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇÃÇ±Ç∆Ç™Ç≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // The four scaled bounds are sent in input order under ID 151.
            msg.ID = 151;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }


        //******************************************************************
        // PreProcessNoiseAreaFunc
        // Description:	ÉoÅ[î≤Ç´åoå¯éÊìæÅiè¡ãéäÓèÄÅAêÍópÅj
        //******************************************************************
        ReturnStatus PreProcessNoiseAreaFunc(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            // Requires exactly "WDM,NOISE,AREA,FUNC,type,popup". Index 3 is not re-checked here
            // because PreProcess routes only FUNC to this method.
            if(6 != cmdSlice.Count)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);			//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            try
            {
                //FuncType
                long funcType;
                // Fit-type codes run from LINEAR 0 through GAUSS 1, 3RD 2 and 4TH 3 to 5TH 4. An
                // unknown word returns InvalidParamData directly from inside the try.
                switch(((string)cmdSlice[4]).ToUpper())
                {
                    case "LINEAR":		funcType = 0;	break;	//LINEAR
                    case "GAUSS":		funcType = 1;	break;	//GAUSS
                    case "3RD":			funcType = 2;	break;	//3RD
                    case "4TH":			funcType = 3;	break;	//4TH
                    case "5TH":			funcType = 4;	break;	//5TH
                    default:
                        m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ™ÇÏÇÓÇ…Ç‹ÇπÇÒÅn
                        return ReturnStatus.FATAL;
                }
                paramArray.Add(funcType);

                //PopUp
                long swPop;
                // Outside SKY mode the digits "1" and "0" are also accepted. The code is inverted
                // relative to the digit, so "1" or ON gives 0 and "0" or OFF gives 1.
                if(m_hParseParamApp.getLanguageMode() != RemoteLanguage.Mode.SKY)	//SKYà»äOÇÃóéÇ∆Ç∑è¨ôÙ
                {
                    switch(((string)cmdSlice[5]).ToUpper())
                    {
                        case "ON":
                        case "1":		swPop = 0;		break;	//ON
                        case "OFF":
                        case "0":		swPop = 1;		break;	//OFF
                        default:
                            m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ™ÇÏÇÓÇ…Ç‹ÇπÇÒÅn
                            return ReturnStatus.FATAL;
                    }
                }
                else
                {
                    // SKY mode accepts only the words ON and OFF.
                    switch(((string)cmdSlice[5]).ToUpper())
                    {
                        case "ON":		swPop = 0;		break;	//ON
                        case "OFF":		swPop = 1;		break;	//OFF
                        default:
                            m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ™ÇÏÇÓÇ…Ç‹ÇπÇÒÅn
                            return ReturnStatus.FATAL;
                    }
                }
                paramArray.Add(swPop);

                // Unlike the other handlers, this one rewrites and returns inside the try. No
                // statement after the parse can throw, so the catch only covers earlier failures.
                msg.ID = 152;
                msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
                msg.Obj = paramArray;

                return ReturnStatus.NORMAL;
            }
            catch
            {														//çÄñ⁄1
                m_hParseParamApp.OutputError(ErrorCode.InvalidValue);	//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇÃÇ±Ç∆Ç™Ç≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }
        }

        //******************************************************************
        // PreProcessSthr
        //******************************************************************
        ReturnStatus PreProcessSthr(ref DocMsg msg)
        {
            ArrayList paramArray;
            ArrayList cmdSlice = (ArrayList)msg.Obj;
            // Exactly "WDM,STHR,value" is accepted.
            if(cmdSlice.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);		//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // level_dBm
            long sthr;
            try
            {
                // Scaled by LINE_THRESHOLD's resolution and truncated toward zero; failures become
                // InvalidValue.
                sthr = (long)(Decimal.Parse((string)cmdSlice[2]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_LINE_THRESHOLD]).Resolution);
            }
            catch(Exception )
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidValue);			//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // The payload is the single scaled threshold, under ID 118.
            msg.ID = 118;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            paramArray = new ArrayList();
            paramArray.Add(sthr);
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }

        //******************************************************************
        // PreProcessNoiseUnit
        //******************************************************************
        ReturnStatus PreProcessNoiseUnit(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList cmdSlice = (ArrayList)msg.Obj;

            // Form "WDM,NNRMZ,switch" with an optional RBW step as the fourth token.
            if(cmdSlice.Count < 3 || 4 < cmdSlice.Count)
            {
                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);			//ÅmÉRÉ}ÉìÉhÇ…ëŒÇµÇƒÉLÅ[ÉèÅ[ÉhÇ™ïsê≥ÇÃÇΩÇﬂäÆóπÇ≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            try
            {
                //noise
                long nnrmz;
                // Outside SKY mode the digits are also accepted, with ON or "1" giving 0 and OFF
                // or "0" giving 1. SKY mode accepts only ON and OFF.
                if(m_hParseParamApp.getLanguageMode() != RemoteLanguage.Mode.SKY)	//SKYà»äOÇÃóéÇ∆Ç∑è¨ôÙ
                {
                    switch(((string)cmdSlice[2]).ToUpper())
                    {
                        case "ON":
                        case "1":		nnrmz = 0;	break;	//UNIT_DBM
                        case "OFF":
                        case "0":		nnrmz = 1;	break;	//UNIT_DBM_HZ
                        default:
                            m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ™ÇÏÇÓÇ…Ç‹ÇπÇÒÅn
                            return ReturnStatus.FATAL;
                    }
                }
                else
                {
                    switch(((string)cmdSlice[2]).ToUpper())
                    {
                        case "ON":		nnrmz = 0;	break;	//UNIT_DBM
                        case "OFF":		nnrmz = 1;	break;	//UNIT_DBM_HZ
                        default:
                            m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);	//ÅmÉpÉâÉÅÅ[É^ÉfÅ[É^Ç™ïsê≥ÇÃÇΩÇﬂäÆóπÇ™ÇÏÇÓÇ…Ç‹ÇπÇÒÅn
                            return ReturnStatus.FATAL;
                    }
                }
                paramArray.Add(nnrmz);

                //rbw
                if(cmdSlice.Count == 4)
                {
                    // The step is scaled by RBWSTEP's resolution and truncated toward zero, and is
                    // added only when the fourth token is present.
                    long stepRBW = (long)(Decimal.Parse((string)cmdSlice[3]) * (Decimal)((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_RBWSTEP]).Resolution);
                    paramArray.Add(stepRBW);
                }
            }
            catch
            {															//çÄñ⁄1
                m_hParseParamApp.OutputError(ErrorCode.InvalidValue);		//ÅméwíËÇ≥ÇÍÇΩÉpÉâÉÅÅ[É^ÇÃílÇ™ïsê≥ÇÃÇΩÇﬂé¿çsÇÃÇ±Ç∆Ç™Ç≈Ç´Ç‹ÇπÇÒÅn
                return ReturnStatus.FATAL;
            }

            // The payload is [switch] or [switch, step], under ID 153.
            msg.ID = 153;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            msg.Obj = paramArray;

            return ReturnStatus.NORMAL;
        }

        //******************************************************************
        // GetQueryString
        //******************************************************************
        public string GetQueryString(ref DocMsg msg)
        {
            // Passing 1 keeps the app's current language mode; only an explicit 0 in the other
            // overload forces SKY handling.
            return GetQueryString(ref msg, 1);	//êÊÇ…âÆälÇ≈èâä˙âª
        }

        //******************************************************************
        // GetQueryString
        //******************************************************************
        public string GetQueryString(ref DocMsg msg, int iScpi)
        {
            // This value is returned as is only when index 1 of the token list holds null.
            string strQueryString = "***";
            long[] paramArray;
            RemoteLanguage.Mode lang;
            ArrayList cmdSlice;
            string strKeyword;

            // With iScpi equal to 0, SKY is assumed, which skips the SCPI text check below.
            lang = m_hParseParamApp.getLanguageMode();
            if(iScpi==0){
                lang = RemoteLanguage.Mode.SKY;	//êÊÇ…âÆälÇ≈èâä˙âª
            }

            //èàóùäJén
            if(lang != RemoteLanguage.Mode.SKY)						//SKYà»äOÇÃóéÇ∆Ç∑è¨ôÙ
            {
                // Outside SKY mode, the raw SCPI command text decides the route. Unless it
                // contains both "CALC" and ":PAR", the answer is just the WL_WIDTH parameter,
                // whatever the message holds.
                string scpiCmdString = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                if((scpiCmdString.IndexOf("CALC") == -1)
                    || (scpiCmdString.IndexOf(":PAR") == -1))
                {
                    paramArray = new long[1];
                    paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_WL_WIDTH;	//êÊÇ…âÆälÇìoò^
                    strQueryString = m_hParseParamApp.GetQueryStringFromParamIDList(paramArray);//WL_WIDTH
                    // The first character of the rendered list is dropped here. On the later paths
                    // the list is appended after the "WDM,keyword" prefix instead.
                    strQueryString = strQueryString.Remove(0,1);//îOÇÃÇΩÇﬂ
                    return strQueryString;
                }
            }
            //èàóùèIóπ

            if(msg == null)
            {
                // Query errors are reported through the app and then raised as plain exceptions,
                // so callers must catch them; no error string is returned.
                m_hParseParamApp.OutputError(ErrorCode.QueryResponseError);
                throw new Exception();
            }
            cmdSlice = (ArrayList)msg.Obj;
            if(cmdSlice == null)
            {
                m_hParseParamApp.OutputError(ErrorCode.QueryResponseError);
                throw new Exception();
            }

            // A list with no keyword behaves like "WDM" alone and queries WL_WIDTH.
            if(cmdSlice.Count == 0 || cmdSlice.Count == 1)
            {
                strKeyword = null;
            }
            else
            {
                strKeyword = (string)cmdSlice[1];
                if(strKeyword == null)
                {
                    return strQueryString;
                }
                strKeyword = strKeyword.ToUpper();
            }

            if(strKeyword == null)
            {
                paramArray = new long[1];
                paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_WL_WIDTH;	//êÊÇ…âÆälÇìoò^
            }
            else if(strKeyword == "SLV")		//SLV
            {
                // Most keywords accept only the bare "WDM,keyword" form as a query.
                if(cmdSlice.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                    throw new Exception();
                }
                else
                {
                    paramArray = new long[1];
                    paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_POWER_LEVEL;//POWER_LEVEL
                }
            }
            else if(strKeyword == "MPK")		//MPK
            {
                if(cmdSlice.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                    throw new Exception();
                }
                // MPK has no parameters to report, so a null ID list is passed to the renderer.
                paramArray = null;
            }
            else if(strKeyword == "REL")		//REL
            {
                if(cmdSlice.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                    throw new Exception();
                }
                else
                {
                    paramArray = new long[1];
                    paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_WDM_REFALIGN_OFFSET;//REFALIGN_OFFSET
                }
            }
            else if(strKeyword == "SNR" || strKeyword == "TBL")		//SNR,TBL
            {
                if(cmdSlice.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                    throw new Exception();
                }
                else
                {
                    // SNR and TBL report the same three values. The middle one is the marker
                    // position when MARKER_OFFSET__MODE is 0; otherwise the offset mode parameter
                    // itself is reported.
                    paramArray = new long[3];
                    paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_CURRENT_SEARCH_METHOD;	//CURRENT_SEARCH_METHOD
                    if((long)DocParamLib.GetInstance().GetParamValue(ParamDef.OSA_DOC_PARAM_MARKER_OFFSET__MODE) == 0)
                    {
                        paramArray[1] = (long)ParamDef.OSA_DOC_PARAM_MARKER_X_POSITION;	//MARKER_X_POSITION
                    }
                    else
                    {
                        paramArray[1] = (long)ParamDef.OSA_DOC_PARAM_MARKER_OFFSET__MODE;
                    }
                    paramArray[2] = (long)ParamDef.OSA_DOC_PARAM_NEIGHBOR_MARKER__MODE;	//NEIGHBOR_MARKER__MODE
                }
            }
            else if(strKeyword == "PKT")		//PKT
            {
                if(cmdSlice.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                    throw new Exception();
                }
                else
                {
                    paramArray = new long[1];
                    paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_SEARCH_PEAK__MODE;	//SEARCH_PEAK__MODE
                }
            }
            else if(strKeyword == "TCL")		//TCL
            {
                if(cmdSlice.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                    throw new Exception();
                }
                else
                {
                    paramArray = new long[1];
                    paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_PEAK_THRESHOLD;//PEAK_THRESHOLD
                }
            }
            else if(strKeyword == "SIGNAL")		//SIGNAL
            {
                // SIGNAL queries need exactly one sub-keyword. WL is formatted locally by
                // GetSignalWLQuery and skips the shared rendering at the end.
                if(cmdSlice.Count != 3)
                {
                    m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                    throw new Exception();
                }
                switch(((string)cmdSlice[2]).ToUpper())
                {
                    case "WL":			return GetSignalWLQuery();			//SIGNAL WL
                    case "LV":
                        paramArray = new long[2];
                        paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_SEARCH_METHOD;			//SEARCH_METHOD
                        paramArray[1] = (long)ParamDef.OSA_DOC_PARAM_WAVELENGTH_INTEG_WIDTH;//WAVELENGTH_INTEG_WIDTH
                        break;
                    default:
                        m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                        throw new Exception();
                }
                // The sub-keyword is appended as typed, not upper-cased, giving for example
                // "SIGNAL,LV" or "SIGNAL,lv".
                strKeyword += string.Format(",{0}", (string)cmdSlice[2]);
            }
            else if(strKeyword == "NOISE")		//NOISE
            {
                // NOISE queries depend on depth. "NOISE" alone reports the noise mode;
                // "NOISE,POINT" and "NOISE,AREA" report their settings; four tokens report the CH,
                // USER or FUNC settings.
                if(cmdSlice.Count == 2)
                {
                    paramArray = new long[1];
                    paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_NOISETAKER_MODE;	//NOISETAKER_MODE
                }
                else if(cmdSlice.Count == 3)
                {
                    // POINT uses the same marker-offset choice for its second ID as SNR and TBL.
                    switch(((string)cmdSlice[2]).ToUpper())
                    {
                        case "POINT":
                            paramArray = new long[2];
                            paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_CURRENT_SEARCH_METHOD;	//CURRENT_SEARCH_METHOD
                            if((long)DocParamLib.GetInstance().GetParamValue(ParamDef.OSA_DOC_PARAM_MARKER_OFFSET__MODE) == 0)
                            {
                                paramArray[1] = (long)ParamDef.OSA_DOC_PARAM_MARKER_X_POSITION;	//MARKER_X_POSITION
                            }
                            else
                            {
                                paramArray[1] = (long)ParamDef.OSA_DOC_PARAM_MARKER_OFFSET__MODE;
                            }
                            break;
                        case "AREA":
                            paramArray = new long[1];
                            paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_NOISE_RANGE_MODE;		//NOISE_RANGE_MODE
                            break;
                        default:
                            m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                            throw new Exception();
                    }
                    strKeyword += string.Format(",{0}", (string)cmdSlice[2]);
                }
                else if(cmdSlice.Count == 4)
                {
                    if(((string)cmdSlice[2]).ToUpper() == "AREA")
                    {
                        switch(((string)cmdSlice[3]).ToUpper())
                        {
                            case "CH":
                                paramArray = new long[2];
                                paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_CH_MIN;//CH_MIN
                                paramArray[1] = (long)ParamDef.OSA_DOC_PARAM_CH_MAX;//CH_MAX
                                break;
                            case "USER":
                                paramArray = new long[4];
                                paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_LEFT_NOISE_MIN;//LEFT_NOISE_MIN
                                paramArray[1] = (long)ParamDef.OSA_DOC_PARAM_LEFT_NOISE_MAX;//LEFT_NOISE_MAX
                                paramArray[2] = (long)ParamDef.OSA_DOC_PARAM_RIGHT_NOISE_MIN;//RIGHT_NOISE_MIN
                                paramArray[3] = (long)ParamDef.OSA_DOC_PARAM_RIGHT_NOISE_MAX;//RIGHT_NOISE_MAX
                                break;
                            case "FUNC":
                                paramArray = new long[2];
                                paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_NOISE_RANGE_FITTYPE;//NOISE_RANGE_FITTYPE
                                paramArray[1] = (long)ParamDef.OSA_DOC_PARAM_DISP_URVAFIT_POPUP;//DISP_URVAFIT_POPUP
                                break;
                            default:
                                m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                                throw new Exception();
                        }
                        // Both sub-keywords are appended as typed, for example "NOISE,AREA,CH".
                        strKeyword += string.Format(",{0},{1}", (string)cmdSlice[2], (string)cmdSlice[3]);
                    }
                    else
                    {
                        m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                        throw new Exception();
                    }
                }
                else
                {
                    m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                    throw new Exception();
                }
            }
            else if(strKeyword == "NNRMZ")		//NNRMZ
            {
                // NNRMZ has no token-count check, so any count reaches this branch.
                paramArray = new long[2];
                paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_NEIGHBOR_MARKER__MODE;
                paramArray[1] = (long)ParamDef.OSA_DOC_PARAM_RBWSTEP;			//RBWSTEP
            }
            else if(strKeyword == "STHR")		//STHR
            {
                if(cmdSlice.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.InvalidKeywordForCommand);
                    throw new Exception();
                }
                else
                {
                    paramArray = new long[1];
                    paramArray[0] = (long)ParamDef.OSA_DOC_PARAM_LINE_THRESHOLD;//LINE_THRESHOLD
                }
            }
            else
            {
                // Unknown keywords are reported as invalid parameter data, matching PreProcess.
                m_hParseParamApp.OutputError(ErrorCode.InvalidParamData);
                throw new Exception();
            }

            // The result is "WDM", then ",KEYWORD" if a keyword was given, then the rendered list.
            // For example, a STHR query yields "WDM,STHR" followed by the LINE_THRESHOLD text.
            strQueryString = "WDM";
            if(strKeyword != null)
            {
                strQueryString += ",";
                strQueryString += strKeyword;
            }
            strQueryString += m_hParseParamApp.GetQueryStringFromParamIDList(paramArray, iScpi);

            return strQueryString;
        }

        //******************************************************************
        // GetSignalWLQuery
        // Description:	è¨ìŒîgí∑éÊìæÅiè¡ãéäÓèÄÅAêÍópÅj
        //******************************************************************
        string GetSignalWLQuery()
        {
            // The search mode is read from the list-type entry for SEARCH_PEAK__MODE, the
            // parameter that PKT queries report.
            long searchMethod = ((DocParamList)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_SEARCH_PEAK__MODE]).Value;
            long peak = ((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_PEAK_THRESHOLD]).Value;
            long peakRes = ((DocParamNum)m_ParamArray[(long)ParamDef.OSA_DOC_PARAM_PEAK_THRESHOLD]).Resolution;
            // Only 0 maps to PEAK; every other value is reported as THRESHOLD.
            string _strParam1 = ((searchMethod == 0) ? "PEAK" : "THRESHOLD");
            // The stored threshold is divided by its resolution and shown with one decimal place.
            // With a value of -450 and a resolution of 10 this gives "-45.0".
            string _strParam2 = string.Format("{0:0.0}", (decimal)peak / (decimal)peakRes);

            if(m_hParseParamApp.getLanguageMode() != RemoteLanguage.Mode.SKY)
            {
                // Outside SKY mode the same quotient uses signed scientific notation with eight
                // decimals. -45 becomes "-4.50000000E+001", and zero uses the positive section,
                // giving "+0.00000000E+000".
                _strParam2 = ((decimal)peak / (decimal)peakRes).ToString("+0.00000000E+000;-0.00000000E+000");
            }

            // The answer is assembled entirely here, for example "WDM,SIGNAL,WL,PEAK,-45.0",
            // without the app's parameter-list renderer.
            string strQueryString = string.Format("WDM,SIGNAL,WL,{0},{1}", _strParam1, _strParam2);

            return strQueryString;
        }
    }

}
