/*
 * Translates list-type parameters between remote command text and the document's internal list
 * indices. PreProcess runs before a set command is applied. It copies the list parameter's ID onto
 * the message and, in SCPI mode, reads the raw command string held by the remote object to rewrite
 * the scanned arguments into index form, sometimes also posting a separate asynchronous document
 * message. GetQueryString works the other way: it reads the current list value as a string and, in
 * SCPI mode, maps it to a reply chosen by the message ID and by substrings of the command. Both
 * methods dereference m_ListParam, so it must be set through the constructor or the property
 * first.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>リスト系パラメータ</summary>
    public class ParseParamListQuery : ParseBaseParam
    {
        /// <summary>リストパラメータ</summary>
        private DocParamList m_ListParam = null;
        /// <summary>リストパラメータ</summary>
        public DocParamList ListParam
        {
            get
            {
                return this.m_ListParam;
            }
            set
            {
                this.m_ListParam = value;
            }
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="id">ID</param>
        /// <param name="listParam">リストパラメータ</param>
        public ParseParamListQuery(long id, DocParamList listParam) : base(id)
        { 
            this.m_ListParam = listParam;
        }

		/// <summary>前処理</summary>
		/// <param name="msg">メッセージ</param>
		/// <returns>復帰値</returns>
		public override ReturnStatus PreProcess(ref DocMsg msg)
		{
            //受信したメッセージから該当パラメータのIDを取得する
            msg.ID = this.m_ListParam.ID;

			// Only SCPI commands are rewritten; in other language modes the scanned arguments pass
			// through unchanged and the method returns RsOK. The branches below test substrings of
			// the command in order, so the first match wins.
			if (this.getLanguageMode() == RemoteLanguage.Mode.LangSCPI)
			{
				// msg.Obj is expected to be the ArrayList of scanned arguments, and the casts
				// below assume long or string elements at fixed positions.
				ArrayList oScanData = (ArrayList)msg.Obj;
				string cMsg = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
				if ((cMsg.IndexOf("SOURCE") >= 0 || cMsg.IndexOf("SOUR") >= 0)
				    && cMsg.IndexOf(":STAT") >= 0)
				{
					// For source state commands the value is in the second argument, so it is
					// moved into slot 0 and slot 1 is dropped, leaving a single-element list.
					long nOptValue = (long)oScanData[1];
					oScanData[0] = nOptValue;
					oScanData.RemoveAt(1);
					msg.Obj = oScanData;
				}
				else if ((((cMsg.IndexOf("SWEEP") >= 0 || cMsg.IndexOf("SWE") >= 0
				           || cMsg.IndexOf("TRACE") >= 0 || cMsg.IndexOf("TRAC") >= 0)
				          && cMsg.IndexOf(":POIN") >= 0)))
				{
					// Sweep point commands carry the point count as the first argument, and trace
					// point commands carry it as the second.
					string sPoints;
					double dPoints;
					if ((cMsg.IndexOf("SWEEP") >= 0 || cMsg.IndexOf("SWE") >= 0)
					    && cMsg.IndexOf(":POIN") >= 0)
					{
						sPoints = (string)oScanData[0];
					}
					else
					{
						sPoints = (string)oScanData[1];
					}
					// If parsing fails dPoints stays 0, which matches no accepted count and ends
					// in the error branch.
					double.TryParse(sPoints, System.Globalization.NumberStyles.Any, null, out dPoints);
					// Only the listed point counts are accepted, and each maps to its position in
					// the list. For example, 501 points becomes index 3 and 50001 becomes index 9.
					if (dPoints == 51.0)
					{
						oScanData[0] = (long)0;
					}
					else if (dPoints == 101.0)
					{
						oScanData[0] = (long)1;
					}
					else if (dPoints == 251.0)
					{
						oScanData[0] = (long)2;
					}
					else if (dPoints == 501.0)
					{
						oScanData[0] = (long)3;
					}
					else if (dPoints == 1001.0)
					{
						oScanData[0] = (long)4;
					}
					else if (dPoints == 2001.0)
					{
						oScanData[0] = (long)5;
					}
					else if (dPoints == 5001.0)
					{
						oScanData[0] = (long)6;
					}
					else if (dPoints == 10001.0)
					{
						oScanData[0] = (long)7;
					}
					else if (dPoints == 20001.0)
					{
						oScanData[0] = (long)8;
					}
					else if (dPoints == 50001.0)
					{
						oScanData[0] = (long)9;
					}
					else
					{
						// Any other count is rejected with RsNG, and msg.Obj is left as scanned.
						OutputError(ErrorCode.EcNotCorrectValue);
						return ReturnStatus.RsNG;
					}
					msg.Obj = oScanData;
				}
				else if (cMsg.IndexOf("BANDWIDTH") >= 0 || cMsg.IndexOf("BAND") >= 0
				         || cMsg.IndexOf("BWIDth") >= 0 || cMsg.IndexOf("BWID") >= 0)
				{
					// Bandwidth arguments map onto list indices in reverse order: 100 becomes 0,
					// 50 becomes 1, and so on down to 3 becoming 6. Any other value is rejected
					// with RsNG.
					long nBreakPoint = (long)oScanData[0];
					if (nBreakPoint == 3)
					{
						oScanData[0] = (long)6;
					}
					else if (nBreakPoint == 5)
					{
						oScanData[0] = (long)5;
					}
					else if (nBreakPoint == 7)
					{
						oScanData[0] = (long)4;
					}
					else if (nBreakPoint == 10)
					{
						oScanData[0] = (long)3;
					}
					else if (nBreakPoint == 20)
					{
						oScanData[0] = (long)2;
					}
					else if (nBreakPoint == 50)
					{
						oScanData[0] = (long)1;
					}
					else if (nBreakPoint == 100)
					{
						oScanData[0] = (long)0;
					}
					else
					{
						OutputError(ErrorCode.EcNotCorrectValue);
						return ReturnStatus.RsNG;
					}
					msg.Obj = oScanData;
				}
				else if (cMsg.IndexOf(":PEXC") != -1)
				{
					// The scanned value is not applied through this parameter. The argument list
					// is replaced by the fixed value 1, and the original value is forwarded in a
					// new asynchronous document message with ID 10118 from the SCPI sender.
					long value = (long)oScanData[0];
                    oScanData.Clear();
					oScanData.Add(1L);
					msg.Obj = (object)oScanData;
					OSADocument doc = OSADocument.Instance();
					ArrayList msgList = new ArrayList();
					msgList.Add(value);
					DocMsg docMsg = new DocMsg();
					docMsg.ID = 10118;
					docMsg.SaDocMsgKind = DocMsgKind.KindDocMsg;
					docMsg.Type = DocMsgType.MSG_Other2;
					docMsg.Sync = false;
					docMsg.Obj = msgList;
					docMsg.Sender = SenderName.ScpiControl;
					doc.SendMessageToDocument(docMsg);
				}
				else if ((cMsg.IndexOf("TRAC") != -1 && cMsg.IndexOf(":FEED") != -1 && cMsg.IndexOf(":CONT") != -1))
				{
					// Both scanned arguments are forwarded in an asynchronous document message
					// with ID 10088. This parameter then keeps only the first argument.
					OSADocument doc = OSADocument.Instance();
					ArrayList msgList = new ArrayList();
					long lTransmit = (long)oScanData[0];
					msgList.Add(lTransmit);
					lTransmit = (long)oScanData[1];
					msgList.Add(lTransmit);
					DocMsg docMsg = new DocMsg();
					docMsg.ID = 10088;
					docMsg.SaDocMsgKind = DocMsgKind.KindDocMsg;
					docMsg.Type = DocMsgType.MSG_Other2;
					docMsg.Sync = false;
					docMsg.Obj = msgList;
					docMsg.Sender = SenderName.ScpiControl;
					doc.SendMessageToDocument(docMsg);
					// The removal happens after both values were copied into msgList, so the
					// forwarded message still holds both.
					oScanData.RemoveAt(1);
					msg.Obj = oScanData;
				}
			}
			// Commands that match none of the branches fall through with their arguments
			// untouched.
			return ReturnStatus.RsOK;
		}

        /// <summary>クエリー文字列生成処理</summary>
        /// <param name="msg">メッセージ情報</param>
        /// <returns>クエリー文字列</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
            string ret = "";
            string strwk = "";
            RemoteLanguage.Mode languageMode = this.getLanguageMode();
            // Several SCPI cases choose between two reply forms by substrings of this command
            // text, so the same list value can answer different commands differently.
            string cMsg = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
            if (languageMode == RemoteLanguage.Mode.LangOSA)
            {
                // OSA mode returns the list string with no translation.
                return this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());
            }
            else
            {
                // In SCPI mode each case fetches the same list string and then translates it; IDs
                // not listed return it unchanged.
                switch (msg.ID)
                {
                    case 10027:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        // A trigger state query answers 0 or 1, while other queries on this
                        // parameter answer INT or EXT. Any value other than NORMAL counts as the
                        // second choice.
                        if (cMsg.IndexOf("TRIG") != -1 && cMsg.IndexOf(":STAT") != -1)
                        {
                            ret = strwk == "NORMAL" ? "0" : "1";
                        }
                        else
                        {
                            ret = strwk == "NORMAL" ? "INT" : "EXT";
                        }
                        break;
                    case 10042:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        // Trace queries containing :ACT use the Y variant of the inherited trace
                        // name conversion.
                        if (cMsg.IndexOf("TRAC") != -1 && cMsg.IndexOf(":ACT") != -1)
                        {
                            ret = this.GetTraceQryStringY(strwk);
                        }
                        else
                        {
                            ret = this.GetTraceQryString(strwk);
                        }   
                        break;
                    case 10005:                   //真空VAC
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        // Any value other than AIR is reported as VAC.
                        ret = strwk == "AIR" ? "AIR" : "VAC";
                        break;
                    case 10007:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        // Queries on the Y spacing, the linear Y scale or the Y1 unit answer
                        // numerically: LOG gives 0 and anything else gives 1. Other queries report
                        // LOG as DBM, LIN as W, and pass any other value through.
                        if ((cMsg.IndexOf("DISP") != -1 && cMsg.IndexOf(":TRAC") != -1
                             && cMsg.IndexOf(":Y") != -1 && cMsg.IndexOf(":SPAC") != -1)
                            || (cMsg.IndexOf("DISP") != -1 && cMsg.IndexOf(":TRAC") != -1
                             && cMsg.IndexOf(":Y") != -1 && cMsg.IndexOf(":SCAL") != -1 && cMsg.IndexOf(":LIN") != -1)
                            || (cMsg.IndexOf("DISP") != -1 && cMsg.IndexOf(":TRAC") != -1
                             && cMsg.IndexOf(":Y1") != -1 && cMsg.IndexOf(":UNIT") != -1))
                        {
                            ret = strwk == "LOG" ? "0" : "1";
                        }
                        else
                        {
                            if (strwk == "LOG")
                            {
                                ret = "DBM";
                            }
                            else if(strwk == "LIN")
                            {
                                ret = "W";
                            }
                            else
                            {
                                ret = strwk;
                            }
                        }
                        break;
                    case 10013:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        ret = strwk == "ON" ? "1" : "0";
                        break;
                    case 10012:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());
                        ret = strwk;
                        // The list string is treated as a number, divided by 1e9 and returned in
                        // scientific notation with eight decimals. For example, "1550" becomes
                        // "+1.55000000E-006". A string that does not parse is returned as it is.
                        if (double.TryParse(strwk,
                            System.Globalization.NumberStyles.Float,
                            null,
                            out double dbl))
                        {
                            dbl = dbl/1000000000;
                            ret = dbl.ToString("+0.00000000E+000;-0.00000000E+000");
                        }
                        break;
                    case 10018:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        ret = strwk;
                        break;
                    case 10020:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());
                        // HIGH answers 2 when the command contains :CHOPPER and 1 otherwise; every
                        // other value answers 0.
                        if (strwk == "HIGH")
                        {
                            if (cMsg.IndexOf(":CHOPPER") != -1)
                            {
                                ret = "2";
                            }
                            else
                            {
                                ret = "1";
                            }
                        }
                        else
                        {
                            ret = "0";
                        }
                        break;     
                    case 10019:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        ret = strwk;
                        break;
                    case 10081:
                    case 10082:
                    case 10099:
                    case 10116:
                    case 10258:
                        // These IDs share an ON/OFF reply in which only ON gives 1.
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        ret = strwk == "ON" ? "1" : "0";
                        break;
                    case 10085:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        // The marker unit query answers 0 for WL and 1 otherwise. Other queries
                        // return FREQ unchanged, WL as WAV, and anything else as TIME.
                        if (cMsg.IndexOf("CALC") != -1 && cMsg.IndexOf(":MARK") != -1
                        && cMsg.IndexOf(":UNIT") != -1)
                        {
                            ret = strwk == "WL" ? "0" : "1";
                        }
                        else
                        {
                            if (strwk == "FREQ")
                            {
                                ret = strwk;
                                // This break leaves the switch, so ret keeps FREQ.
                                break;
                            }
                            ret = strwk == "WL" ? "WAV" : "TIME";
                        }
                        break;
                    case 10100:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        // Only commands containing both CAL and ZERO get the numeric ON/OFF form;
                        // other commands get the raw list string.
                        if (cMsg.IndexOf("CAL") != -1 && cMsg.IndexOf("ZERO") != -1)
                        {
                            ret = strwk == "ON" ? "1" : "0";
                        }
                        else
                        {
                            ret = strwk;
                        }
                        break;
                    case 10117:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        ret = strwk;
                        break;
                    default:
                        strwk =  this.GetQueryListString(this.m_ID, this.m_ListParam.Value.ToString());    
                        ret = strwk;
                        break;
                }
            }
            return ret;
        }
    }
}
