// ***********************************************************************
//																	
//	ParseParamAnalysisResult.cs					
//	 															
// ***********************************************************************
//

using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{

	/// <summary>
	///解析パラメータ クラス
	/// </summary>
	public class ParseParamAnalysisResult : ParseBaseParam 
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="id">メッセージＩＤ</param>
		public ParseParamAnalysisResult(long id) : base(id){}

		/// <summary>
		/// 解析準備
		/// </summary>
		/// <param name="msg">IN パラメータ取得元のメッセージ</param>
		/// <returns></returns>
		public override ReturnStatus PreProcess(ref DocMsg msg)
		{
			// stat starts as ERROR. A command that is not SCPI, or that matches neither branch
			// below, returns ERROR without starting a thread.
			ReturnStatus	stat = ReturnStatus.ERROR;
			string			cmd = "";
			System.Threading.Thread	thread;
			// 言語切り替え
			if(getLanguageMode() == RemoteLanguage.Mode.LANG_SCPI)
			{
				// The raw SCPI text held by the remote object decides which follow-up runs.
				// Matching is a case-sensitive substring search, so "CALC" and ":TPOW" may appear
				// anywhere in the text.
				cmd = (m_Osa.SaPlatform.Remote as OsaRemote).m_ScpiCmdString;
				if(cmd.IndexOf("CALC") != -1 && cmd.IndexOf(":TPOW") != -1)	// CALC:TPOW
				{
					// 最大スロット数をトレース１のビュー１にてセットする。
					thread = new System.Threading.Thread(new System.Threading.ThreadStart(TpowThread));
					// The thread is started and never joined, so PreProcess returns NORMAL without
					// waiting for TpowThread to send its messages.
					thread.Start();
					stat = ReturnStatus.NORMAL;
				}
				else if(cmd.IndexOf("CALC") != -1 && cmd.IndexOf(":FWHM") != -1)	// CALC:FWHM
				{
					// 最大スロット数をトレース１のビュー３にてセットする。
					thread = new System.Threading.Thread(new System.Threading.ThreadStart(FwhmThread));
					// Same pattern as the TPOW branch, except that FwhmThread sends a different
					// object list in its first message.
					thread.Start();
					stat = ReturnStatus.NORMAL;
				}
			}
			return stat;
		}

		/// <summary>
		/// TPOW用スレッド
		/// </summary>
		private static void TpowThread()
		{
			// Runs on its own thread. It posts two asynchronous messages, both marked as coming
			// from MACRO, to the document singleton, and waits half a second between them.
			OSADocument	osaDoc = OSADocument.Instance();
			ArrayList	msgObj = new ArrayList();
			DocMsg		msgSent = new DocMsg();
			// 波形タイプ設定
			msgSent.ID			= 10039L;
			msgSent.SaDocMsgKind= DocMsgKind.MKR;
			msgSent.Type		= DocMsgType.SET;
			msgSent.Sync		= false;
			// This single long is the whole payload of the first SET message. FwhmThread sends a
			// two-element list under the same ID instead.
			msgObj.Add(7L);
			msgSent.Obj			= msgObj;
			msgSent.Sender		= SenderName.MACRO;
			osaDoc.SendMessageToDocument(msgSent);
			// ※ TRACE_VIEW_MODEがASYNC処理の為。
			System.Threading.Thread.Sleep(500);
			// 省スペースを卸す
			OSADocument	osaDoc1 = OSADocument.Instance();
			ArrayList	msgObj1 = new ArrayList();
			DocMsg		msgSent1 = new DocMsg();
			// The second message carries an empty object list. It is sent only after the pause, so
			// it goes out after the first message has had time to be processed.
			msgSent1.ID			= 10040L;
			msgSent1.SaDocMsgKind= DocMsgKind.OBJ;
			msgSent1.Type		= DocMsgType.SPSPC;
			msgSent1.Sync		= false;
			msgSent1.Obj		= msgObj1;
			msgSent1.Sender		= SenderName.MACRO;
			osaDoc1.SendMessageToDocument(msgSent1);
		}

		/// <summary>
		/// FWHM用スレッド
		/// </summary>
		private static void FwhmThread()
		{
			// Mirrors TpowThread step for step. Only the payload of the first message differs: a
			// long and a string instead of a single long.
			OSADocument	osaDoc = OSADocument.Instance();
			ArrayList	msgObj = new ArrayList();
			DocMsg		msgSent = new DocMsg();
			// 波形タイプ設定
			msgSent.ID			= 10039L;
			msgSent.SaDocMsgKind= DocMsgKind.MKR;
			msgSent.Type		= DocMsgType.SET;
			msgSent.Sync		= false;
			msgObj.Add(1L);
			msgObj.Add("3");
			msgSent.Obj			= msgObj;
			msgSent.Sender		= SenderName.MACRO;
			osaDoc.SendMessageToDocument(msgSent);
			// ※ TRACE_VIEW_MODEがASYNC処理の為。
			System.Threading.Thread.Sleep(500);
			// 省スペースを卸す
			OSADocument	osaDoc1 = OSADocument.Instance();
			// This second message is identical to the one TpowThread sends after its pause.
			ArrayList	msgObj1 = new ArrayList();
			DocMsg		msgSent1 = new DocMsg();
			msgSent1.ID			= 10040L;
			msgSent1.SaDocMsgKind= DocMsgKind.OBJ;
			msgSent1.Type		= DocMsgType.SPSPC;
			msgSent1.Sync		= false;
			msgSent1.Obj		= msgObj1;
			msgSent1.Sender		= SenderName.MACRO;
			osaDoc1.SendMessageToDocument(msgSent1);
		}

		/// <summary>
		/// クエリの文字列取得
		/// </summary>
		/// <param name="msg">IN パラメータ取得元のメッセージ</param>
		/// <returns></returns>
		public override string GetQueryString(ref DocMsg msg)
		{
			// "***" is returned unchanged if resultType ends up with a value no branch below
			// handles, for example a stored RESULT_DATA_TYPE other than 1 to 5 or 7.
			string	retStr = "***";
			long	resultType; //送られてきたパラメータ
			object	obj = null;							//実結果
			int		flagdummy = 0;
			string	cmd = "";

			// flagdummy is only evaluated outside native mode. It marks a bare two-part
			// CALC...:DATA command, for which some result strings get an extra trailing field.
			if (getLanguageMode() != RemoteLanguage.Mode.LANG_NATIVE)
			{
				cmd = (m_Osa.SaPlatform.Remote as OsaRemote).m_ScpiCmdString;
				// The leading colon is stripped first so that ":CALC:DATA?" and "CALC:DATA?" both
				// split into two parts, {"CALC","DATA?"}, and set the flag. A three-part command
				// leaves flagdummy at 0.
				if (cmd[0] == ':')
				{
					cmd = cmd.Remove(0, 1);
				}
				if (cmd.IndexOf("CALC") != -1 && cmd.IndexOf(":DATA") != -1 &&
					cmd.Split(':').Length == 2)
				{
					flagdummy = 1;
				}
			}
			// A null message or a null object list is reported as a parameter data error, and the
			// query is aborted with an exception.
			if(msg == null)
			{
				OutputError(ErrorCode.ERR_PARAM_DATA);
				throw new System.Exception();
			}

			if(msg.Obj == null)
			{
				OutputError(ErrorCode.ERR_PARAM_DATA);
				throw new System.Exception();
			}

			{
				// Obj is cast to ArrayList, and its count picks where the result type comes from.
				// An empty list uses the stored RESULT_DATA_TYPE parameter, one element names the
				// type explicitly, and more elements raise a data type error.
				ArrayList alist = (ArrayList)msg.Obj;
				if(alist.Count == 0)
				{
					resultType = DocParamLib.GetInstance().GetParamValue(
						ParamDef.RESULT_DATA_TYPE);
				}
				else if(alist.Count == 1)
				{
					string	analysisResultType = (string)alist[0];
					// Upper-casing makes the keyword match case-insensitive, so "thr" and "Thr"
					// both map to 1. Any other word raises a parameter error.
					analysisResultType = analysisResultType.ToUpper();
					if (analysisResultType == "THR")
					{
						resultType = 1;
					}
					else if (analysisResultType == "NDB")
					{
						resultType = 2;
					}
					else if (analysisResultType == "SMSR")
					{
						resultType = 3;
					}
					else if (analysisResultType == "ENV")
					{
						resultType = 4;
					}
					else if (analysisResultType == "RMS")
					{
						resultType = 5;
					}
					else if (analysisResultType == "PWR")
					{
						resultType = 7;
					}
					else
					{
						// パラメータ異常
						OutputError(ErrorCode.ERR_PARAMETER);
						throw new System.Exception();
					}
				}
				else
				{
					// データ型エラー
					OutputError(ErrorCode.ERR_DATA_TYPE);
					throw new System.Exception();
				}
			}
			
			// 結果取得処理
			if(resultType == 1)
			{
				//対しきい値
				ThresholdResultMgr.GetInstance().GetRemoteMsg(ref obj);
				// Each branch pulls the current result object from its manager singleton into obj
				// and passes it to the matching converter. The converter falls back to a default
				// string when obj is null or SaveValid is false.
				retStr = GetConvertStringTHR(ref obj);
				if (flagdummy != 0)
				{
					// For a flagged CALC:DATA command, the literal ",-999.99" is appended as an
					// extra field. The ENV branch below does the same.
					retStr += ",-999.99";
				}

			}
			else if(resultType == 2)
			{
				//Ndb損失
				NdbLossResultMgr.GetInstance().GetRemoteMsg(ref obj);
				retStr = GetConvertStringNDB(ref obj);

			}
			else if(resultType == 3)
			{
				//SMSR
				SMSRResultMgr.GetInstance().GetRemoteMsg(ref obj);
				retStr = GetConvertStringSMSR(ref obj);

			}
			else if(resultType == 4)
			{
				//包絡線
				EnvelopeResultMgr.GetInstance().GetRemoteMsg(ref obj);
				retStr = GetConvertStringENV(ref obj);
				if (flagdummy != 0)
				{
					retStr += ",-999.99";
				}

			}
			else if(resultType == 5)
			{
				//RMS
				RMSResultMgr.GetInstance().GetRemoteMsg(ref obj);
				retStr = GetConvertStringRMS(ref obj);
				if (flagdummy != 0)
				{
					string[] strTemp = retStr.Split(',');
					// RMS output has two or three fields depending on an option. For a flagged
					// command only the first two are kept and ",-999.99" follows, so "a,b,c"
					// becomes "a,b,-999.99".
					retStr = strTemp[0] + "," + strTemp[1] + ",-999.99";
				}
			}
			else if(resultType == 7)
			{
				//PWR
				SpectPowerResultMgr.GetInstance().GetRemoteMsg(ref obj);
				retStr = GetConvertStringPWR(ref obj);
				if (flagdummy != 0)
				{
					string[] strTemp = retStr.Split(',');
					DocParamLib	docParamLib = DocParamLib.GetInstance();
					// For a flagged command only the first PWR field is kept. The literal
					// "-999.99" passes through as is; any other value is reparsed and rewritten in
					// signed scientific notation, so "-12.5" becomes "-1.25000000E+001".
					if (strTemp[0] != "-999.99")
					{
						retStr = double.Parse(strTemp[0]).ToString("+0.00000000E+000;-0.00000000E+000");
					}
					else
					{
						retStr = "-999.99";
					}
				}
			}
			return retStr;
		}//End of GetQueryString

		/// <summary>
		/// しきい値取得結果データコンバート
		/// </summary>
		/// <param name="obj">結果データ</param>
		/// <returns>コンバートしたデータ列</returns>
		protected virtual string GetConvertStringTHR(ref object obj)
		{
			string	retStr;
			double dlambda,ddll,ddlr,dbw;
			DocParamLib docParamLib = DocParamLib.GetInstance();

			// Native mode returns "center,width" as plain decimals. Other modes pass each value
			// through ConvertTHZtoHZ or ConvertNMtoM, and return only the width when the command
			// contains FWHM.
			if(getLanguageMode() == RemoteLanguage.Mode.LANG_NATIVE)
			{
				//default値（単位なし）。
				retStr = "-1,-1";
				// With no result, or with SaveValid false, the default "-1,-1" is returned
				// untouched.
				if(!(obj==null))
				{
					ResultThreshold	result=(ResultThreshold)obj;

					if(result.SaveValid)
					{
						string	str_fmt = "0.###";
						dlambda = result.DoubleLambdaCenter;
						dbw		= result.DoubleDeltaLambda;
						// The band edges are derived from center and width in decimal, so 1550 -
						// 0.2/2 gives exactly 1549.9. ddlr is center minus half-width and ddll is
						// center plus half-width.
						ddlr = (double)((decimal)dlambda - (decimal)dbw / 2);
						ddll = (double)((decimal)dlambda + (decimal)dbw / 2);

						if(docParamLib.IsMarkerFreq())
						{
							// In frequency display the center and both edges are converted
							// separately. A converted value equal to 1000 is reported as -1. The
							// width is recomputed as the difference of the converted edges rather
							// than converted directly.
							str_fmt = "0.####";
							dlambda = docParamLib.ConvertWlToFreq(dlambda);
							ddlr = docParamLib.ConvertWlToFreq(ddlr);
							ddll = docParamLib.ConvertWlToFreq(ddll);

							if(dlambda == 1000)
							{
								dlambda= -1;
							}

							if(ddlr == 1000 || ddll == 1000)
							{
								dbw = -1;
							}
							else
							{
								dbw = (double)((decimal)ddlr - (decimal)ddll);
							}
						}

						// "0.###" keeps at most three decimals and drops trailing zeros, so
						// 1549.90 prints as "1549.9". The frequency format "0.####" keeps up to
						// four.
						retStr = dlambda.ToString(str_fmt);
						retStr += ",";
						retStr += dbw.ToString(str_fmt);

					}
				}
				return retStr;
			}
			else
			{
				//default値（単位なし、CALC:FWHMは最初の一個なし）。
				string	strDefDataType = "-1,-1";
				string	cmd = "";

				cmd = (m_Osa.SaPlatform.Remote as OsaRemote).m_ScpiCmdString;
				// The FWHM default is a single "-1", because only the width is reported for that
				// command.
				if (cmd.IndexOf("FWHM") != -1)
				{
					strDefDataType = "-1";
				}

				if(!(obj==null))
				{
					ResultThreshold	result=(ResultThreshold)obj;

					if(result.SaveValid)
					{
						string	str_fmt = "0.###";
						dlambda = result.DoubleLambdaCenter;
						dbw		= result.DoubleDeltaLambda;
						ddlr = (double)((decimal)dlambda - (decimal)dbw / 2);
						ddll = (double)((decimal)dlambda + (decimal)dbw / 2);

						if(docParamLib.IsMarkerFreq())
						{
							str_fmt = "0.####";
							dlambda = docParamLib.ConvertWlToFreq(dlambda);
							ddlr = docParamLib.ConvertWlToFreq(ddlr);
							ddll = docParamLib.ConvertWlToFreq(ddll);

							if(dlambda == 1000)
							{
								dlambda= -1;
							}

							if(ddlr == 1000 || ddll == 1000)
							{
								dbw = -1;
							}
							else
							{
								dbw = (double)((decimal)ddlr - (decimal)ddll);
							}

							// Values reach ConvertTHZtoHZ as strings already formatted with
							// str_fmt. Rounding to the display format therefore happens before the
							// unit conversion.
							if (cmd.IndexOf("FWHM") != -1)
							{
								strDefDataType = ConvertTHZtoHZ(dbw.ToString(str_fmt));
							}
							else
							{
								strDefDataType = ConvertTHZtoHZ(dlambda.ToString(str_fmt));
								strDefDataType += ",";
								strDefDataType += ConvertTHZtoHZ(dbw.ToString(str_fmt));
							}
						}
						else
						{
							// The wavelength path applies ConvertNMtoM to strings formatted the
							// same way.
							if (cmd.IndexOf("FWHM") != -1)
							{
								strDefDataType = ConvertNMtoM(dbw.ToString(str_fmt));
							}
							else
							{
								strDefDataType = ConvertNMtoM(dlambda.ToString(str_fmt));
								strDefDataType += ",";
								strDefDataType += ConvertNMtoM(dbw.ToString(str_fmt));
							}
						}
					}
				}
				return strDefDataType;
			}
		}
		
		/// <summary>
		/// 対NDB損失結果データコンバート
		/// </summary>
		/// <param name="obj">結果データ</param>
		/// <returns>コンバートしたデータ列</returns>
		protected virtual string GetConvertStringNDB(ref object obj)
		{
			string	retStr;

			//default値（単位なし）。
            retStr = "-1,-1,-1";
			// The fields are center, width and SpectrumNumber. The default "-1,-1,-1" remains when
			// there is no valid result.
			if(!(obj==null))
			{
				ResultNdbLoss	result=(ResultNdbLoss)obj;

				if(result.SaveValid)
				{
					double			ddl,ddlr,ddll,dbw;
					int				spectrumnum;
					DocParamLib		docParamLib = DocParamLib.GetInstance();
					string			str_fmt = "0.###";

					ddl = result.DoubleLambdaCenter;
					dbw	= result.DoubleDeltaLambda;
					spectrumnum = result.SpectrumNumber;
					// The edges are computed in decimal and a converted 1000 maps to -1, exactly
					// as in the THR converter.
					ddlr = (double)((decimal)ddl - (decimal)dbw / 2);
					ddll = (double)((decimal)ddl + (decimal)dbw / 2);

					if(docParamLib.IsMarkerFreq())
					{
						str_fmt = "0.####";
						ddl = docParamLib.ConvertWlToFreq(ddl);
						ddlr = docParamLib.ConvertWlToFreq(ddlr);
						ddll = docParamLib.ConvertWlToFreq(ddll);

						if(ddl == 1000)
						{
							ddl= -1;
						}

						if(ddlr == 1000 || ddll == 1000)
						{
							dbw = -1;
						}
						else
						{
							dbw = (double)((decimal)ddlr - (decimal)ddll);
						}
					}
					
					// Outside native mode the values are scaled before formatting: frequency is
					// multiplied by 1e12 and wavelength divided by 1e9. For example, 1550/1e9
					// formats as "+1.55000000E-006". The spectrum count is written as a plain
					// integer in every branch.
					if(getLanguageMode() != RemoteLanguage.Mode.LANG_NATIVE)
					{
						if(docParamLib.IsMarkerFreq())
						{
							retStr = (ddl*1e12).ToString("+0.00000000E+000;-0.00000000E+000");
							retStr += ",";
							retStr += (dbw*1e12).ToString("+0.00000000E+000;-0.00000000E+000");
							retStr += ",";
							retStr += spectrumnum.ToString();
						}
						else
						{
							retStr = (ddl/1e9).ToString("+0.00000000E+000;-0.00000000E+000");
							retStr += ",";
							retStr += (dbw/1e9).ToString("+0.00000000E+000;-0.00000000E+000");
							retStr += ",";
							retStr += spectrumnum.ToString();
						}
					}
					else
					{
						// Native mode uses the display format with no scaling.
						retStr = ddl.ToString(str_fmt);
						retStr += ",";
						retStr += dbw.ToString(str_fmt);
						retStr += ",";
						retStr += spectrumnum.ToString();
					}
				}
			}
			return retStr;
		}

		/// <summary>
		/// SMSR結果データコンバート
		/// </summary>
		/// <param name="obj">結果データ</param>
		/// <returns>コンバートしたデータ列</returns>
		protected virtual string GetConvertStringSMSR(ref object obj)
		{
			string	retStr;

			//default値（単位なし）。
            retStr = "-1,-999.99";
			// The default "-1,-999.99" remains for a missing or invalid result.
			if(!(obj==null))
			{
				ResultSMSR	result=(ResultSMSR)obj;

				if(result.SaveValid)
				{
					double			dmpeakwl, dssmodewl, dmpeaklv, dssmodelv;
					double			dwl;
					double			dlv;
					DocParamLib		docParamLib = DocParamLib.GetInstance();
					string			str_fmt = "0.###";

					dmpeakwl = result.DoubleMaxPeakWave;
					dssmodewl= result.DoubleSideModePeakWave;
					dmpeaklv = result.DoubleMaxPeakLevel;
					dssmodelv= result.DoubleSideModePeakLevel;

					// dwl is the absolute distance between the main and side mode peaks. Peaks at
					// 1550.2 and 1549.0 give 1.2 whichever one is larger. dlv is main level minus
					// side level and is never converted to frequency.
					dwl = ((decimal)dmpeakwl>=(decimal)dssmodewl) ?(double)((decimal)dmpeakwl-(decimal)dssmodewl):(double)((decimal)dssmodewl-(decimal)dmpeakwl);
					dlv = (double)((decimal)dmpeaklv - (decimal)dssmodelv);

					if(docParamLib.IsMarkerFreq())
					{
						str_fmt = "0.####";
						dmpeakwl = docParamLib.ConvertWlToFreq(dmpeakwl);
						dssmodewl= docParamLib.ConvertWlToFreq(dssmodewl);

						// Frequency mode recomputes the distance from the converted peaks. If
						// either conversion gives 1000, the distance becomes -1.
						if((dmpeakwl == 1000) || (dssmodewl== 1000))
						{
							dwl= -1;
						}
						else
						{
							dwl = ((decimal)dmpeakwl>=(decimal)dssmodewl) ?(double)((decimal)dmpeakwl-(decimal)dssmodewl):(double)((decimal)dssmodewl-(decimal)dmpeakwl);
						}
					}

					if(getLanguageMode() != RemoteLanguage.Mode.LANG_NATIVE)
					{
						if(docParamLib.IsMarkerFreq())
						{
							retStr = (dwl*1e12).ToString("+0.00000000E+000;-0.00000000E+000");
							retStr += ",";
							// The level difference is rounded to two decimals and goes through
							// ConvertDB only outside native mode.
							retStr += ConvertDB(dlv.ToString("0.00"));
						}
						else
						{
							retStr = (dwl/1e9).ToString("+0.00000000E+000;-0.00000000E+000");
							retStr += ",";
							retStr += ConvertDB(dlv.ToString("0.00"));
						}
					}
					else
					{
						retStr = dwl.ToString(str_fmt);
						retStr += ",";
						retStr += dlv.ToString("0.00");
					}

				}
			}
			return retStr;
		}
		
		/// <summary>
		/// 包絡線解析結果データコンバート
		/// </summary>
		/// <param name="obj">結果データ</param>
		/// <returns>コンバートしたデータ列</returns>
		protected virtual string GetConvertStringENV(ref object obj)
		{
			string			retStr;

			//default値（単位なし）。
			retStr = "-1,-1";
			// Same shape as the NDB converter without the spectrum count: default "-1,-1", decimal
			// edges, 1000 mapped to -1, and scaling by 1e12 or by 1/1e9 outside native mode.
			if(!(obj==null))
			{
				ResultEnvelope	result=(ResultEnvelope)obj;
				if(result.SaveValid)
				{
					double		ddl, ddlr, ddll, dbw;
					DocParamLib	docParamLib = DocParamLib.GetInstance();
					string		str_fmt = "0.###";

					ddl = result.DoubleLambdaCenter;
					dbw	= result.DoubleDeltaLambda;
					ddlr = (double)((decimal)ddl - (decimal)dbw / 2);
					ddll = (double)((decimal)ddl + (decimal)dbw / 2);

					if(docParamLib.IsMarkerFreq())
					{
						str_fmt = "0.####";
						ddl = docParamLib.ConvertWlToFreq( ddl );
						ddlr = docParamLib.ConvertWlToFreq( ddlr );
						ddll = docParamLib.ConvertWlToFreq( ddll );

						if( ddl == 1000 )
						{
							ddl= -1;
						}

						if( ddlr == 1000 || ddll == 1000 )
						{
							dbw = -1;
						}
						else
						{
							dbw = (double)((decimal)ddlr - (decimal)ddll);
						}
					}

					if(getLanguageMode() != RemoteLanguage.Mode.LANG_NATIVE)
					{
						if(docParamLib.IsMarkerFreq())
						{
							retStr = (ddl*1e12).ToString("+0.00000000E+000;-0.00000000E+000");
							retStr += ",";
							retStr += (dbw*1e12).ToString("+0.00000000E+000;-0.00000000E+000");
						}
						else
						{
							retStr = (ddl/1e9).ToString("+0.00000000E+000;-0.00000000E+000");
							retStr += ",";
							retStr += (dbw/1e9).ToString("+0.00000000E+000;-0.00000000E+000");
						}
					}
					else
					{
						retStr = ddl.ToString(str_fmt);
						retStr += ",";
						retStr += dbw.ToString(str_fmt);
					}
				}
			}
			return retStr;
		}
		
		/// <summary>
		/// RMS入射光強度解析結果コンバート
		/// </summary>
		/// <param name="obj">結果データ</param>
		/// <returns>コンバートしたデータ列</returns>
		protected virtual string GetConvertStringRMS(ref object obj)
		{
			string			retStr;
			// With the RMS_STANDARD_DEVIATION option on, the output has two fields, center and
			// k-sigma. With it off, a sigma field follows, and the default string has three fields
			// to match.
			bool blCalcrms = OSACommonDef.GetOptionStatus( m_Platform, OSAOption.RMS_STANDARD_DEVIATION );

			if( blCalcrms == true )
			{
				//default値(CALC:RMS:MEAN)
				retStr = "-1,-1";
			}
			else
			{
				//default値(CALC:RMS:MEAN or CALC:RMS)
				retStr = "-1,-1,-1";
			}

			if(!(obj==null))
			{
				{//結果データがあれば。
					ResultRMS	result=(ResultRMS)obj;

					if(result.SaveValid)
					{
						double		rms_center, rms_ksigma, rms_sigma;
						DocParamLib	docParamLib = DocParamLib.GetInstance();
						string		str_fmt = "0.###";

						rms_center	= result.DoubleLambdaCenter;
						rms_ksigma	= result.DoubleKSigma;
						rms_sigma	= result.DoubleSigma;

						if(docParamLib.IsMarkerFreq())
						{
							str_fmt = "0.####";
							double	rms_centerright, rms_centerleft, ddlr, dlll;
							// Two pairs of edges are built in decimal around the center, one
							// half-width of k-sigma and one of sigma. Each width can then be
							// recomputed after frequency conversion, as in the THR converter.
							rms_centerleft	 = (double)((decimal)rms_center - (decimal)rms_ksigma / (decimal)2);
							rms_centerright	 = (double)((decimal)rms_center + (decimal)rms_ksigma / (decimal)2);
							ddlr = (double)((decimal)rms_center - (decimal)rms_sigma / (decimal)2);
							dlll = (double)((decimal)rms_center + (decimal)rms_sigma / (decimal)2);
							rms_center = docParamLib.ConvertWlToFreq(rms_center);
							rms_centerleft = docParamLib.ConvertWlToFreq(rms_centerleft);
							rms_centerright = docParamLib.ConvertWlToFreq(rms_centerright);
							ddlr = docParamLib.ConvertWlToFreq(ddlr);
							dlll = docParamLib.ConvertWlToFreq(dlll);
							
							// A converted 1000 at the center, or at either edge of a pair, sets
							// only that value to -1; the other fields are still computed.
							if(rms_center == 1000)
							{
								rms_center= -1;
							}

							if(rms_centerleft == 1000 || rms_centerright == 1000)
							{
								rms_ksigma = -1;
							}
							else
							{
								rms_ksigma = (double)((decimal)rms_centerleft - (decimal)rms_centerright);
							}

							if(ddlr == 1000 || dlll == 1000)
							{
								rms_sigma = -1;
							}
							else
							{
								rms_sigma = (double)((decimal)ddlr - (decimal)dlll);
							}
						}

						if(getLanguageMode() != RemoteLanguage.Mode.LANG_NATIVE)
						{
							if(docParamLib.IsMarkerFreq())
							{
								retStr = (rms_center*1e12).ToString("+0.00000000E+000;-0.00000000E+000");
								retStr += ",";
								retStr += (rms_ksigma*1e12).ToString("+0.00000000E+000;-0.00000000E+000");
								// Sigma is appended only when the option is off, in every language
								// mode.
								if( blCalcrms == false )
								{
									retStr += ",";
									retStr += (rms_sigma*1e12).ToString("+0.00000000E+000;-0.00000000E+000");
								}
							}
							else
							{
								retStr = (rms_center/1e9).ToString("+0.00000000E+000;-0.00000000E+000");
								retStr += ",";
								retStr += (rms_ksigma/1e9).ToString("+0.00000000E+000;-0.00000000E+000");
								if( blCalcrms == false )
								{
									retStr += ",";
									retStr += (rms_sigma/1e9).ToString("+0.00000000E+000;-0.00000000E+000");
								}
							}
						}
						else
						{
							retStr = rms_center.ToString(str_fmt);
							retStr += ",";
							retStr += rms_ksigma.ToString(str_fmt);
							if( blCalcrms == false )
							{
								retStr += ",";
								retStr += rms_sigma.ToString(str_fmt);
							}
						}
					}
				}
			}
			return retStr;
		}

		/// <summary>
		/// スペクトルパワー解析結果コンバート
		/// </summary>
		/// <param name="obj">結果データ</param>
		/// <returns>コンバートしたデータ列</returns>
		protected virtual string GetConvertStringPWR(ref object obj)
		{
			// The mode is read once and reused by both branches.
			RemoteLanguage.Mode languagemode = getLanguageMode();
			string			retStr;

			if(languagemode == RemoteLanguage.Mode.LANG_NATIVE)
			{
				//default値（単位なし）。
				retStr = "-999.99,-1";
				// Native output is power then center, with power always at two decimals. The
				// default "-999.99,-1" stays for a missing or invalid result.
				if(!(obj==null))
				{
					ResultSpectPower result=(ResultSpectPower)obj;

					if(result.SaveValid)
					{
						double			dpower, dlambda;
						DocParamLib		docParamLib = DocParamLib.GetInstance();
						string			str_fmt = "0.###";
						
						dpower = result.DoubleMeasurePower;
						dlambda = result.DoubleLambdaCenter;

						if(docParamLib.IsMarkerFreq())
						{
							str_fmt = "0.####";
							dlambda = docParamLib.ConvertWlToFreq(dlambda);
							// Only the center is converted in frequency mode; power is left as
							// measured.
							if(dlambda == 1000)
							{
								dlambda= -1;
							}
						}
						
						retStr = dpower.ToString("0.00");
						retStr += ",";
						retStr += dlambda.ToString(str_fmt);
					}
				}
				return retStr;
			}
			else
			{
				//default値（単位なし、CALC:TPOWは最初の一個なし）
				string	strDefDataType = "-999.99,-1";
				string	cmd = "";

				cmd = (m_Osa.SaPlatform.Remote as OsaRemote).m_ScpiCmdString;
				// TPOW queries return only the power field, so the default shrinks to "-999.99".
				if (cmd.IndexOf("TPOW") != -1)
				{
					strDefDataType = "-999.99";
				}

				if(!(obj==null))
				{
					ResultSpectPower result=(ResultSpectPower)obj;

					if(result.SaveValid)
					{
						double			dpower, dlambda;
						DocParamLib		docParamLib = DocParamLib.GetInstance();

						dpower = result.DoubleMeasurePower;
						dlambda = result.DoubleLambdaCenter;

						if(docParamLib.IsMarkerFreq())
						{
							dlambda = docParamLib.ConvertWlToFreq(dlambda);
							if(dlambda == 1000)
							{
								dlambda= -1;
							}
						}
						
						// Power is written in signed scientific notation without scaling. The
						// center is multiplied by 1e12 or divided by 1e9, as in the other
						// converters.
						if(languagemode != RemoteLanguage.Mode.LANG_NATIVE)
						{
							if (cmd.IndexOf("TPOW") != -1)
							{
								strDefDataType = dpower.ToString("+0.00000000E+000;-0.00000000E+000");
							}
							else if(docParamLib.IsMarkerFreq())
							{
								strDefDataType = dpower.ToString("+0.00000000E+000;-0.00000000E+000");
								strDefDataType += ",";
								strDefDataType += (dlambda*1e12).ToString("+0.00000000E+000;-0.00000000E+000");
							}
							else
							{
								strDefDataType = dpower.ToString("+0.00000000E+000;-0.00000000E+000");
								strDefDataType += ",";
								strDefDataType += (dlambda/1e9).ToString("+0.00000000E+000;-0.00000000E+000");
							}
						}
					}
				}
				return strDefDataType;
			}
		}
	}//End of class

}//End of namespace
