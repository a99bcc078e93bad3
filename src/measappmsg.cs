/*
 * Command parsers that turn remote-control commands for the analyzer into document messages and
 * build the text replies to queries. The classes override PreProcess, GetQueryString or both.
 * PreProcess checks the message and sets its ID, kind and type, and sometimes rewrites the
 * argument list in msg.Obj. GetQueryString builds the reply, usually starting from "***". Many
 * branches depend on getLanguageMode (SCPI versus RENDALOR), and the SCPI branches inspect the raw
 * command text in m_ScpiCmdString by substring matching. Failures are reported through
 * OutputError; PreProcess then returns RS_NG, while GetQueryString throws System.Exception.
 */
using System.Collections;
using System;
using System.Diagnostics;
using System.Text;

using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	/// <summary>
	/// ESR2 ADD 2010.02.13
	/// </summary>
	internal class ParseParamEsr2 : ParseBaseParam
	{
		protected AppMainPlatform.ParamBaseDoc[] m_ParamArray;
		public ParseParamEsr2(long id)
			: base(id)
		{
			// m_Osa is cast to BaseSAObj here, so it must already be set to that type when the
			// base constructor returns; otherwise construction throws.
			m_ParamArray =((BaseSAObj)m_Osa).SaParamArray;
		}
		/// <summary>
		/// A null message gives an internal error and RS_NG; any other message has its ID
		/// overwritten with a fixed value, while kind, type and Obj pass through as they arrived.
		/// </summary>
		public override AppMainPlatform.ReturnStatus PreProcess(ref AppMainPlatform.DocMsg msg)
		{
			if(  msg == null)
			{
				OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
				return AppMainPlatform.ReturnStatus.RS_NG  ;
			}
			//ID LC 登録ファイルの読み込み命令
			msg.ID = 15  ;
			return AppMainPlatform.ReturnStatus.RS_OK  ;
		}

		/// <summary>
		/// Always replies with an empty string rather than the "***" placeholder most parsers here
		/// start from.
		/// </summary>
		public override string GetQueryString(ref AppMainPlatform.DocMsg msg)
		{
			string queryStr = "";
			return queryStr;
		}
	}
	/// <summary>
	///  ESR3 2010.2.03
	/// </summary>
	internal class ParseParamEsr3 : ParseBaseParam
	{
		protected AppMainPlatform.ParamBaseDoc[] m_ParamArray;

		/// <summary>
		/// Built the same way as ParseParamEsr2: the parameter array is fetched through the
		/// BaseSAObj cast, which throws if m_Osa is not one.
		/// </summary>
		public ParseParamEsr3(long id)
			: base(id)
		{
			m_ParamArray =((BaseSAObj)m_Osa).SaParamArray;
		}
		/// <summary>
		/// Same behaviour as ParseParamEsr2.PreProcess: null gives RS_NG with an internal error,
		/// and any other message gets the same fixed ID.
		/// </summary>
		public override AppMainPlatform.ReturnStatus PreProcess(ref AppMainPlatform.DocMsg msg)
		{
			if(  msg == null)
			{
				OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
				return AppMainPlatform.ReturnStatus.RS_NG  ;
			}
			//ID LC 登録ファイルの読み込み命令
			msg.ID = 15  ;
			return AppMainPlatform.ReturnStatus.RS_OK  ;
		}

		/// <summary>
		/// Empty reply, as in ParseParamEsr2.
		/// </summary>
		public override string GetQueryString(ref AppMainPlatform.DocMsg msg)
		{
			string queryStr = "";
			return queryStr;
		}
	}
	/// <summary>
	/// 2007.06.04 カンマ区切りのパラメータの処理を行います。
	/// 2007.06.13 申し送り事項
	/// ABORTの実行時、MsgIDによる実行ディレイをかけないこと。＝＞MARKコマンドの実行目的
	/// </summary>
	public class ParseParamExec : ParseBaseParam
	{
		/// <summary>
		/// Message kind and type stamped onto each message that passes PreProcess; both are fixed
		/// at construction.
		/// </summary>
		protected AppMainPlatform.DocMsgKind	m_Kind;
		protected AppMainPlatform.DocMsgType	m_Type;
		/// <summary>
		/// When true (the default), PreProcess overwrites msg.ID with this parser's m_ID; when
		/// false, the caller's ID is kept.
		/// </summary>
		protected bool m_ChangeID = true;

		private int m_cnt;	//for debug

		public ParseParamExec(long id, AppMainPlatform.DocMsgKind kind, AppMainPlatform.DocMsgType type)
			:base( id)
		{
			m_Kind = kind;
			m_Type = type;
		}
		public ParseParamExec(long id, AppMainPlatform.DocMsgKind kind, AppMainPlatform.DocMsgType type, bool bChangeID)
			: base(id)
		{
			m_Kind = kind;
			m_Type = type;
			m_ChangeID = bChangeID;
		}

		public override AppMainPlatform.ReturnStatus PreProcess(ref AppMainPlatform.DocMsg msg)
		{
			//2008/9/26 m_cnt自体が不要なものだが、このデバッグテスト用変数は残しておく
			//つまり、セットアップ時（軽コマンドも多く含まれる）とコマンド制御実行時（このルーチンも関与）を
			//区別するため、単にコマンド数を+して見ているだけ。
			m_cnt++;	//for debug

#region 2008/7/20_MEAS_TYPE＝WAVEｼｭﾝｼｭｸﾐ ﾌﾀﾞﾝﾄﾞｳｿｳ
			//2008.0.0.67 MARK:TABLE:ALL等のコマンドでテーブルを作成すると
			//wavelengthの値が変更される

			ReturnStatus ret;
			// SCPI-only guard that matches substrings of the command text. Because && binds
			// tighter than ||, the test reads as (TRACE:ALL or TRAC:ALL, together with MARK
			// anywhere) or (CALC and :MARK and :SRAN). For such commands, a first argument of 0 is
			// refused with RS_NG and no error output, before kind, type or ID are touched.
			if(getLanguageMode()==RemoteLanguage.Mode.SCPI)
			{
				string scpi		= ((OsaRemote)((BaseSAObj)m_Osa).SaPlatform.Remote).m_ScpiCmdString;
				if((scpi.IndexOf(":TRACE:ALL")!=-1 || scpi.IndexOf(":TRAC:ALL")!=-1) && scpi.IndexOf("MARK")!=-1
					|| scpi.IndexOf("CALC")!=-1 && scpi.IndexOf(":MARK")!=-1 && scpi.IndexOf(":SRAN")!=-1)
				{
					
					// msg.Obj must be an ArrayList whose first element is a boxed long; any other
					// boxed type makes the unboxing cast throw.
					if( (long)((ArrayList)(msg.Obj))[0] == 0)
					{
						return ReturnStatus.RS_NG;
					}
				}
			}
#endregion

			// Starting from RS_NG means a null message is reported and returned as a failure
			// without any further branch.
			ret = ReturnStatus.RS_NG;
			if( msg == null)
			{
				OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
			}
			else
			{
				msg.SaDocMsgKind = m_Kind;
				msg.Type = m_Type;
				if(m_ChangeID){
					msg.ID =m_ID;
				}
				ret = ReturnStatus.RS_OK ;
			}
			return ret;
		}

		/// <summary>
		/// Replies "***" unless the SCPI command is one of two marker peak-search auto queries; in
		/// that case the matching flag stored on the remote object is printed as an integer.
		/// </summary>
		public override string GetQueryString(ref AppMainPlatform.DocMsg msg)
		{
			string queryStr="***";

			//2007.12.04 軽コマンドにより、例えばL1L2L3と一気に送った場合、Errorが起こらない場合は
			//一旦、この処理は置いておく。もとはPEAKの自動最適在、自動最適を変更した場合は、SCPI
			//サーバ経由であることを承知で作ったPROGの動作のため
			if(getLanguageMode() == RemoteLanguage.Mode.SCPI)
			{
				string scpi		= ((OsaRemote)((BaseSAObj)m_Osa).SaPlatform.Remote).m_ScpiCmdString;
				//2008.03.07　「:SENSe:MARKer:MAXimum:SEARch:AUTO」コマンドに対応
				if((scpi.IndexOf("CALC") != -1) && (scpi.IndexOf(":MARK") != -1) && (scpi.IndexOf(":MAX") != -1) && (scpi.IndexOf(":SCEN") != -1)  && (scpi.IndexOf(":AUTO") != -1))
				{
					int  peakauto		= ((OsaRemote)((BaseSAObj)m_Osa).SaPlatform.Remote).m_ScpiPKCauto;
					queryStr = peakauto.ToString();
				}
				else if((scpi.IndexOf("CALC") != -1) && (scpi.IndexOf(":MARK") != -1) && (scpi.IndexOf(":MAX") != -1) && (scpi.IndexOf(":SRL") != -1)  && (scpi.IndexOf(":AUTO") != -1))
				{
					int	peakleftauto	= ((OsaRemote)((BaseSAObj)m_Osa).SaPlatform.Remote).m_ScpiPKLauto;
					queryStr = peakleftauto.ToString();
				}
			}
			return queryStr;
		}
	}

	/// <summary>
	/// 2007.06.04 カンマ区切りのパラメータの処理を行います。
	/// Single Sweep と Repeat Sweepのコマンドパーサです。
	/// </summary>
	public class ParseParamExecSweep : ParseParamExec
	{
		/// <summary>
		/// Sweep type that PreProcess writes into msg.Obj as a long.
		/// </summary>
		protected OsaClassLibrary.SweepTypeList			m_SweepType;

		public ParseParamExecSweep(long id, AppMainPlatform.DocMsgKind kind, AppMainPlatform.DocMsgType type, OsaClassLibrary.SweepTypeList sweep)
			:base( id, kind, type)
		{
			m_SweepType = sweep;
		}

		/// <summary>
		/// The base PreProcess runs first, so kind, type and ID are set and its SCPI guard applies.
		/// Only when it succeeds is msg.Obj replaced by the sweep type, discarding any arguments
		/// the message held.
		/// </summary>
		public override AppMainPlatform.ReturnStatus PreProcess(ref AppMainPlatform.DocMsg msg)
		{
			if( msg == null)
			{
				OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
				return AppMainPlatform.ReturnStatus.RS_NG  ;
			}
			if( base.PreProcess( ref msg) == AppMainPlatform.ReturnStatus.RS_NG)
			{
				return AppMainPlatform.ReturnStatus.RS_NG;
			}
			msg.Obj = (long)m_SweepType;
			return AppMainPlatform.ReturnStatus.RS_OK;
		}

		/// <summary>
		/// Only SCPI mode is handled; every other mode gets "***".
		/// </summary>
		public override string GetQueryString(ref AppMainPlatform.DocMsg msg)
		{
			string queryStr = "***";
			if(getLanguageMode() == RemoteLanguage.Mode.SCPI)
			{
				//2007/8/31 注意
				//:SENS:SWE:ACTIVE?と:SENS:SWE:MODEは同じ結果になるように注意を要する
				//いずれか一方が、明示的にメテコン通知すれば、もう一方は勝手にメテコンが更新される
				string scpi		= ((OsaRemote)((BaseSAObj)m_Osa).SaPlatform.Remote).m_ScpiCmdString;
				// For INIT with :SMOD, the stored sweep mode is shifted by one, so a stored 0 is
				// reported as "1" and a stored 1 as "2". Any other command echoes 0 or 1 unchanged
				// and leaves "***" for other stored values.
				if(scpi.IndexOf("INIT") != -1 && scpi.IndexOf(":SMOD") != -1)
				{
					int	mode		= ((OsaRemote)((BaseSAObj)m_Osa).SaPlatform.Remote).m_ScpiSweepMode + 1;
					queryStr = mode.ToString();
				}
				else
				{
					switch(((OsaRemote)((BaseSAObj)m_Osa).SaPlatform.Remote).m_ScpiSweepMode)
					{
						case 0:
							queryStr="0";
							break;
						case 1:
							queryStr="1";
							break;
					}//End Switch
				}
			}
			return queryStr;
		}
	}//End ParseParamExecSweep

	/// <summary>
	///  GP-IB2台目 サポートContorol Delay Time To 2007.12.05
	///  ESR3と同じフォーマットに変更
	/// </summary>
	internal class ParseParamExtTriggerDelayTime : ParseBaseParam
	{
		public ParseParamExtTriggerDelayTime(long id)
			: base(id)
		{

		}
		/// <summary>
		/// Redirects the message to the ExternalTriggerDelayTime parameter ID; the arguments in
		/// msg.Obj pass through unchanged.
		/// </summary>
		public override AppMainPlatform.ReturnStatus PreProcess(ref AppMainPlatform.DocMsg msg)
		{
			if(  msg == null)
			{
				OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
				return AppMainPlatform.ReturnStatus.RS_NG  ;
			}
			msg.ID = (long)ParamDef.ExternalTriggerDelayTime;
			return AppMainPlatform.ReturnStatus.RS_OK  ;
		}

		public override string GetQueryString(ref AppMainPlatform.DocMsg msg)
		{
			string queryStr = "***";
			long param = DocParamLib.GetInstance().GetParamValue(ParamDef.ExternalTriggerDelayTime);
			if( getLanguageMode() != RemoteLanguage.Mode.RENDALOR)
			{
				// Modes other than RENDALOR print the stored value divided by 1e6 in signed
				// exponent form with eight decimals. For example, 1500000 becomes
				// "+1.50000000E+000", and a negative value takes its "-" from the second format
				// section.
				queryStr = ((double)param/1e6).ToString("+0.00000000E+000;-0.00000000E+000");
			}else{
				// RENDALOR prints the raw integer with no sign or exponent; the trailing 0 in the
				// pattern makes zero print as "0".
				queryStr = param.ToString("######0");
			}
			return queryStr;
		}	
	}

	/// <summary>
	/// 2007.06.04 カンマ区切りのパラメータの処理を行います。
	/// 計算式の演算パラメータ整形。　
	/// </summary>
	internal class ParseParamFormula : ParseBaseParam
	{
		/// <summary>
		/// Parameter array that GetQueryString reads at CalcFormulaA or CalcFormulaB plus the trace
		/// index to get the formula operands.
		/// </summary>
		protected AppMainPlatform.ParamBaseDoc[] m_ParamArray;
		public ParseParamFormula(long id)
			:base( id)
		{
			m_ParamArray =((BaseSAObj)m_Osa).SaParamArray;
		}

		/// <summary>
		/// モードに依存会したパラメータのチェック。
		/// METEコンドで設定すると、
		/// 
		/// :CALCulate:MATH:SETup	　:string data[1]:A,B,C,D,E,F,G,H,I,J,TRA,TRB,TRC,TRD,TRE,TRF,TRG,TRH,TRI,TRJ
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		public override AppMainPlatform.ReturnStatus PreProcess(ref AppMainPlatform.DocMsg msg)
		{
			AppMainPlatform.ReturnStatus ret;
			ArrayList aList;

			// targetTrace is the trace that receives the result; aTrace and bTrace are the operand
			// trace indices, and -1 means not yet found.
			long targetTrace = 0;
			long aTrace = -1;
			long bTrace = -1;

			ret = ReturnStatus.RS_OK;
			if( msg == null)
			{
				OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
				return ReturnStatus.RS_NG  ;
			}
			// msg.Obj must be a non-null ArrayList. In the SCPI path its first element is the raw
			// operand text; in RENDALOR mode the list must already hold four items to pass the
			// count check below.
			if((aList =(ArrayList)msg.Obj) == null)
			{
				OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
				return ReturnStatus.RS_NG  ;
			}

			// Only non-RENDALOR commands that contain :MATH are rewritten here; all others go
			// straight to the count check.
			if(getLanguageMode() != RemoteLanguage.Mode.RENDALOR)
			{
				string meteCmd =((OsaRemote)((BaseSAObj)m_Osa).SaPlatform.Remote).m_ScpiCmdString;
				if(meteCmd.IndexOf(":MATH")!=-1)
				{
					// Without :TR, the digits in the command choose the target trace: the first of
					// "10", "9" … "1" found anywhere in the string wins and is mapped to a
					// zero-based index. For example, a command whose highest digit is 3 gives 2.
					// With no digit at all, the current calculation trace is used.
					if(meteCmd.IndexOf(":TR")==-1)
					{
						if (meteCmd.IndexOf("10") !=-1)
						{
							targetTrace = 9;
						}
						else if (meteCmd.IndexOf("9") !=-1)
						{
							targetTrace = 8;
						}
						else if (meteCmd.IndexOf("8") !=-1)
						{
							targetTrace = 7;
						}
						else if (meteCmd.IndexOf("7") !=-1)
						{
							targetTrace = 6;
						}
						else if (meteCmd.IndexOf("6") !=-1)
						{
							targetTrace = 5;
						}
						else if (meteCmd.IndexOf("5") !=-1)
						{
							targetTrace = 4;
						}
						else if (meteCmd.IndexOf("4") !=-1)
						{
							targetTrace = 3;
						}
						else if (meteCmd.IndexOf("3") !=-1)
						{
							targetTrace = 2;
						}
						else if (meteCmd.IndexOf("2") !=-1)
						{
							targetTrace = 1;
						}
						else if (meteCmd.IndexOf("1") !=-1)
						{
							targetTrace = 0;
						}
						else
						{
							targetTrace = DocParamLib.GetInstance().GetParamValue(ParamDef.CalcCurrentTrace);
						}
						
						// The operand text must contain "-" and have one of four shapes, from
						// which both operands are cut by position: "A-B" (length 3), "TRA-B" or
						// "A-TRB" (length 5), or "TRA-TRB" (length 7).
						string srcStr = (string)aList[0];
						int firstTrIdx, lastTrIdx;
						firstTrIdx = srcStr.IndexOf("TR");
						lastTrIdx = srcStr.LastIndexOf("TR");
						if(srcStr.IndexOf("-") == -1)
						{
							OutputError(ErrorCode.DOCERROR_InvaildParam);
							return ReturnStatus.RS_NG;
						}

						string aStr;
						string bStr;

						//TRXのみのパターン
						if(firstTrIdx == -1)
						{
							// No "TR" at all means both operands are single letters.
							if(srcStr.Length != 3)
							{
								OutputError(ErrorCode.DOCERROR_InvaildParam);
								return ReturnStatus.RS_NG;
							}
							aStr = srcStr.Substring(0,1);
							bStr = srcStr.Substring(2,1);
						}
						else
						{
							//TRXとX
							if(firstTrIdx == lastTrIdx)
							{
								// With exactly one "TR", its position decides which operand
								// carries it: at index 0 it is the first operand, otherwise the
								// second.
								if(firstTrIdx == 0)
								{
									if(srcStr.Length != 5)
									{
										OutputError(ErrorCode.DOCERROR_InvaildParam);
										return ReturnStatus.RS_NG;
									}
									aStr = srcStr.Substring(0,3);
									bStr = srcStr.Substring(4,1);
								}
								else
								{
									if(srcStr.Length != 5)
									{
										OutputError(ErrorCode.DOCERROR_InvaildParam);
										return ReturnStatus.RS_NG;
									}
									aStr = srcStr.Substring(0,1);
									bStr = srcStr.Substring(2,3);
								}
							}
							else
							{
								// Two "TR" occurrences mean both operands are three characters
								// long.
								if(srcStr.Length != 7)
								{
									OutputError(ErrorCode.DOCERROR_InvaildParam);
									return ReturnStatus.RS_NG;
								}
								aStr = srcStr.Substring(0,3);
								bStr = srcStr.Substring(4,3);
							}
						}

						// Parallel tables indexed by trace number: operand i matches either a bare
						// letter A–J or a TR-prefixed name. The findStr slots for G–J hold "xxx",
						// so only TRA–TRF are recognised by name. The loop stops at the empty
						// sentinel, which limits it to indices 0–9. For example, "TRA-C" yields
						// aTrace 0 and bTrace 2.
						string[] findStr = {"TRA", "TRB", "TRC", "TRD", "TRE", "TRF", "xxx", "xxx", "xxx", "xxx", ""};
						string[] replaceStr = {"A", "B", "C", "D", "E", "F", "G", "H", "I", "J", ""};
						for(int i = 0; replaceStr[i] != ""; i++ )
						{
							if((aStr == replaceStr[i]) || (aStr == findStr[i]))
							{
								aTrace = i;
							}
							if((bStr == replaceStr[i]) || (bStr == findStr[i]))
							{
								bTrace = i;
							}
						}
						// An unknown name on either side of "-" is a parameter error.
						if((aTrace == -1) || (bTrace == -1))
						{
							OutputError(ErrorCode.DOCERROR_InvaildParam);
							return ReturnStatus.RS_NG;
						}
						// The list is rebuilt as [target, a, "-", b], so every command style
						// reaches the shared count check in the same four-item shape.
						aList.Clear();
						aList.Add(targetTrace);
						aList.Add(aTrace);
						aList.Add("-");
						aList.Add(bTrace);
					}
					else
					{
						// With :TR in the command, the target is fixed by the command (:TRC gives
						// 2, :TRF gives 5, :TRG gives 6). Only the listed operand pairs are
						// accepted, each with a (LOG) or (LIN) suffix; the suffix itself is not
						// stored.
						if(meteCmd.IndexOf(":TRC") != -1)
						{
							string srcStr = (string)aList[0];
							//2007.08.29 追加　>メソッドがTRACeなのか、METEなのか判らないなら、2種類登録しておくしかない
							//なんとなく、セミコロンをMETEと仮定して調べてしまう
							targetTrace = 2;
							if(srcStr=="A-B(LOG)" || srcStr=="A-B(LIN)")
							{
								aTrace = 0;
								bTrace = 1;
							}
							else if(srcStr=="B-A(LOG)" || srcStr=="B-A(LIN)")
							{
								aTrace = 1;
								bTrace = 0;
							}
							else
							{
								OutputError(ErrorCode.DOCERROR_InvaildParam);
								return ReturnStatus.RS_NG;
							}
						}
						else if(meteCmd.IndexOf(":TRF") != -1)
						{
							string srcStr = (string)aList[0];
							targetTrace = 5;
							if(srcStr=="C-D(LOG)" || srcStr=="C-D(LIN)")
							{
								aTrace = 2;
								bTrace = 3;
							}
							else if(srcStr=="D-C(LOG)" || srcStr=="D-C(LIN)")
							{
								aTrace = 3;
								bTrace = 2;
							}
							else if(srcStr=="D-E(LOG)" || srcStr=="D-E(LIN)")
							{
								aTrace = 3;
								bTrace = 4;
							}
							else if(srcStr=="E-D(LOG)" || srcStr=="E-D(LIN)")
							{
								aTrace = 4;
								bTrace = 3;
							}
							else
							{
								OutputError(ErrorCode.DOCERROR_InvaildParam);
								return ReturnStatus.RS_NG;
							}
						}
						else if(meteCmd.IndexOf(":TRG") != -1)
						{
							string srcStr = (string)aList[0];
							targetTrace = 6;
							if(srcStr=="C-F(LOG)" || srcStr=="C-F(LIN)")
							{
								aTrace = 2;
								bTrace = 5;
							}
							else if(srcStr=="F-C(LOG)" || srcStr=="F-C(LIN)")
							{
								aTrace = 5;
								bTrace = 2;
							}
							else if(srcStr=="E-F(LOG)" || srcStr=="E-F(LIN)")
							{
								aTrace = 4;
								bTrace = 5;
							}
							else if(srcStr=="F-E(LOG)" || srcStr=="F-E(LIN)")
							{
								aTrace = 5;
								bTrace = 4;
							}
							else
							{
								OutputError(ErrorCode.DOCERROR_InvaildParam);
								return ReturnStatus.RS_NG;
							}
						}
						aList.Clear();
						aList.Add(targetTrace);
						aList.Add(aTrace);
						aList.Add("-");
						aList.Add(bTrace);
					}
				}
			}
			// Each accepted path arrives with four items. The "-" placeholder at index 2 is then
			// dropped, so the formula message carries [target, a, b]. For example, "TRA-C" under a
			// command whose highest digit is 3 becomes [2, 0, 2].
			if(aList.Count != 4)
			{
				OutputError( AppMainPlatform.ErrorCode.DOCERROR_ParamNotEnough  );
				return ReturnStatus.RS_NG  ;
			}
			aList.RemoveAt(2);
			msg.Obj = aList;
			// Whatever ID the message arrived with is replaced by CalcFormula, and its kind is
			// forced to NORMAL_DOC.
			msg.ID = (long)ParamDef.CalcFormula;
			msg.SaDocMsgKind = DocMsgKind.NORMAL_DOC ;
			return ReturnStatus.RS_OK;
		}

		/// <summary>
		/// Builds the formula reply for one target trace in three steps: find the trace index, read
		/// its two operand indices from the parameter array, then format them for the command
		/// style. Any failure reports an error and throws.
		/// </summary>
		public override string GetQueryString(ref AppMainPlatform.DocMsg msg)
		{
			string queryStr;
			long param = 0;
			// Table that maps an index to a letter, shared by all output forms. Its length of 10
			// bounds the trace index and both operand values.
			string[] replaceTrStr = {"A", "B", "C", "D", "E", "F", "G", "H", "I", "J"};
			
			queryStr = "***";
			RemoteLanguage.Mode mode = getLanguageMode();
			if(mode != RemoteLanguage.Mode.RENDALOR)
			{
				string scpiCmdString = ((OsaRemote)((BaseSAObj)m_Osa).SaPlatform.Remote).m_ScpiCmdString;
				// The target index is found as in PreProcess: a digit scan when :TR is absent, or
				// a fixed index for :TRC, :TRF or :TRG. If none of those three matches, param
				// stays 0.
				if(scpiCmdString.IndexOf(":TR")== -1)
				{
					if(scpiCmdString.IndexOf("10")!=-1)
					{
						param = 9;
					}
					else if(scpiCmdString.IndexOf("9")!=-1)
					{
						param = 8;
					}
					else if(scpiCmdString.IndexOf("8")!=-1)
					{
						param = 7;
					}
					else if(scpiCmdString.IndexOf("7")!=-1)
					{
						param = 6;
					}
					else if(scpiCmdString.IndexOf("6")!=-1)
					{
						param = 5;
					}
					else if(scpiCmdString.IndexOf("5")!=-1)
					{
						param = 4;
					}
					else if(scpiCmdString.IndexOf("4")!=-1)
					{
						param = 3;
					}
					else if(scpiCmdString.IndexOf("3")!=-1)
					{
						param = 2;
					}
					else if(scpiCmdString.IndexOf("2")!=-1)
					{
						param = 1;
					}
					else if(scpiCmdString.IndexOf("1")!=-1)
					{
						param = 0;
					}
					else
					{
						param = DocParamLib.GetInstance().GetParamValue(ParamDef.CalcCurrentTrace);
					}
				}
				else
				{
					if(scpiCmdString.IndexOf(":TRC") != -1)
					{
						param = 2;
					}
					else if(scpiCmdString.IndexOf(":TRF") != -1)
					{
						param = 5;
					}
					else if(scpiCmdString.IndexOf(":TRG") != -1)
					{
						param = 6;
					}
				}
			}
			else
			{
				// In RENDALOR mode the trace index comes instead from the single query argument,
				// which must be a boxed long in msg.Obj.
				if(m_ParamArray == null)
				{
					OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
					throw new System.Exception();
				}
				if( msg == null)
				{
					OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
					throw new System.Exception();
				}
				ArrayList	list = (ArrayList)msg.Obj;
				if(list==null)
				{
					OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
					throw new System.Exception();
				}
				if(list.Count != 1)
				{
					OutputError( AppMainPlatform.ErrorCode.DOCERROR_ParamNotEnough  );
					throw new System.Exception();
				}
				param = (long)list[0];
			}
			
			if((param<0 )|| param>=replaceTrStr.Length)
			{
				OutputError( AppMainPlatform.ErrorCode.DOCERROR_InvaildParam  );
				throw new System.Exception();
			}
			// The A and B operands of trace n are stored at CalcFormulaA + n and CalcFormulaB + n.
			// Both slots must lie inside the array and hold values 0–9.
			long a = (long)ParamDef.CalcFormulaA + param;
			long b = (long)ParamDef.CalcFormulaB + param;
			if((a<0) || a>= m_ParamArray.Length || (b<0) || b>=m_ParamArray.Length )
			{
				OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
				throw new System.Exception();
			}
			// Both casts require DocParamList entries at these slots; any other entry type throws
			// InvalidCastException.
			long aData = ((DocParamList)m_ParamArray[a]).Value;
			long bData = ((DocParamList)m_ParamArray[b]).Value;
			if((aData<0 )|| aData>= replaceTrStr.Length ||
				(bData<0 )|| bData>= replaceTrStr.Length )
			{
				OutputError( AppMainPlatform.ErrorCode.DOCERROR_InternalError  );
				throw new System.Exception();
			}

			if(mode != RemoteLanguage.Mode.RENDALOR)
			{
				//RENDALORのOSAとSCPIのOSAで扱いが実はすごく異なるらしく、どう考えても移植対応できるように思えない
				DocParamLib paramLib = DocParamLib.GetInstance();
				string scpiCmd = ((OsaRemote)((BaseSAObj)m_Osa).SaPlatform.Remote).m_ScpiCmdString;
				// Without :TR, the reply is target,a,op,b. Indices 0–5 get a "TR" prefix (TRA–TRF)
				// and 6–9 stay bare (G–J); op is "/" on log scale and "-" otherwise. Example:
				// target 2 with operands 0 and 1 on log scale gives "TRC,TRA,/,TRB".
				if(scpiCmd.IndexOf(":TR") == -1)
				{
					string paramA = replaceTrStr[param];
					string paramB = replaceTrStr[aData];
					string paramC = replaceTrStr[bData];
					if(param<=5)
					{
						paramA = "TR" + paramA;
					}
					if(aData<=5)
					{
						paramB = "TR" + paramB;
					}
					if(bData<=5)
					{
						paramC = "TR" + paramC;
					}
					if(paramLib.IsLogScale())
					{
						queryStr = paramA + "," + paramB + ",/," + paramC;
					}
					else
					{
						queryStr = paramA + "," + paramB + ",-," + paramC;
					}
				}
				else
				{
					// With :TR, the reply mirrors the accepted input form; for example, operands 0
					// and 1 on linear scale give "A-B(LIN)".
					string logMode;
					if(paramLib.IsLogScale())
					{
						logMode = "(LOG)";
					}
					else
					{
						logMode = "(LIN)";
					}
					queryStr = replaceTrStr[aData] + "-" + replaceTrStr[bData] + logMode;
				}
			}
			else
			{
				// RENDALOR always uses bare letters and "-", for example "C,A,-,B".
				queryStr =  replaceTrStr[param] + "," + replaceTrStr[aData] + "," + "-" + "," + replaceTrStr[bData];
			}
			return queryStr;
		}

	}//End ParseParamFormula

	/// <summary>
	/// GetHardCopyData用の文字列整形処理
	/// </summary>
	internal class ParseParamGetHardCopyData : ParseBaseParam
	{
		/// <summary>
		/// DocParamLib singleton, fetched once at construction.
		/// </summary>
		private DocParamLib m_ParamLib;

		public ParseParamGetHardCopyData(long id)
			:base( id)
		{
			m_ParamLib = DocParamLib.GetInstance();
		}

		//============================================================
		/// <summary>
		/// "MMEM:DATA? <file_name>, <device>" -> "#<length of file size list header><file size>< ... data ...>"
		/// </summary>
		/// <param name="msg">送信文字列</param>
		/// <returns>コマンドパース文字列</returns>
		//============================================================
		public override string GetQueryString(ref AppMainPlatform.DocMsg msg)
		{
			// CheckCommitCharge(false) runs before any validation, so it happens even when the
			// request is later rejected.
			m_ParamLib.CheckCommitCharge(false);	//追加
			
			string	ret = "***";
			//メイン情報欠けチェック
			if(msg == null)
			{
				OutputError(ErrorCode.DOCERROR_InternalError);
				throw new System.Exception();
			}
			ArrayList list = (ArrayList)msg.Obj;
			if(list == null)
			{
				OutputError(ErrorCode.DOCERROR_InternalError);
				throw new System.Exception();
			}
			// Exactly two arguments are required: a quoted file name and a drive letter.
			if(list.Count != 2)
			{
				OutputError(ErrorCode.DOCERROR_ParamNotEnough);
				throw new System.Exception();
			}
			
			//パラメータ欠けチェック
			string fileName = (string)list[0];
			if(fileName == null)
			{
				OutputError(ErrorCode.DOCERROR_InvaildParam);
				throw new System.Exception();
			}
			string deviceName = (string)list[1];
			if(deviceName == null)
			{
				OutputError(ErrorCode.DOCERROR_InvaildParam);
				throw new System.Exception();
			}
			
			//パラメータが有効かチェック
			if(!CheckFileName(ref fileName))
			{
				OutputError(ErrorCode.DOCERROR_InvaildParam);
				throw new System.Exception();
			}
			// CheckFileName has already stripped the quotes from fileName through its ref
			// parameter, so the path below uses the bare name.
			if(!CheckDeviceName(deviceName))
			{
				OutputError(ErrorCode.DOCERROR_InvaildParam);
				throw new System.Exception();
			}
			
			//フルパスを取得
			string path = deviceName + ":"
				+ FileControl.UserFolder
				+ FileControl.SubFolderCopyFiles
				+ fileName;
			
			// A failure to open is reported as file not found and turned into a thrown exception.
			// br is still null in that catch, so no reader is left open.
			System.IO.BinaryReader br = null;
			try
			{
				br = new System.IO.BinaryReader(System.IO.File.OpenRead(path));
			}
			catch
			{
				OutputError(OSA_ErrorCode.FILEERROR_FILE_NOT_FOUND);
				if(br != null)
				{
					br.Close();
				}
				throw new System.Exception();
			}
			// The buffer is sized from FileInfo.Length and filled with one ReadByte call per byte.
			// If allocation fails, the reader is closed and an internal error is reported before
			// throwing.
			System.IO.FileInfo fi = new System.IO.FileInfo(path);
			byte[] buffer;
			try
			{
				buffer = new byte[fi.Length];
			}
			catch
			{
				OutputError(ErrorCode.DOCERROR_InternalError);
				if(br != null)
				{
					br.Close();
				}
				throw new System.Exception();
			}
			for(int ii=0; ii<fi.Length; ii++)
			{
				buffer[ii] = br.ReadByte();
			}
			
			//システムに依存せず、SJISなら正しく処理可能
			//SJISの場合、通常はファイル名に日本語を使用できないので、問題ない旨、確認済
			StringBuilder sb = new StringBuilder();
			// The reply is a definite-length block: '#', the number of digits in the file size,
			// the size itself, then each byte widened to a char. For example, a 1234-byte file
			// starts with "#41234", followed by 1234 data characters.
			sb.Append('#');
			sb.Append(fi.Length.ToString().Length.ToString());
			sb.Append(fi.Length.ToString());
			for(int ii = 0; ii < buffer.Length; ii++)
			{
				sb.Append((char)buffer[ii]);
			}
			ret = sb.ToString();
			
			if(br != null)
			{
				br.Close();
			}
			return ret;
		}
		
		//2006.03.22 追加
		
		//============================================================
		/// <summary>
		/// 取得を許可するファイル名か判定する
		/// </summary>
		/// <param name="file">ファイル名</param>
		/// <returns>取得を許可するファイル名か</returns>
		//============================================================
		private bool CheckFileName(ref string file)
		{
			// Accepts only names longer than two characters that are wrapped in matching double or
			// single quotes, and on success rewrites file without the quotes. The unquoted name
			// must end in .BMP or .PNG in any case and must contain none of the path or wildcard
			// characters in incRule. For example, a quoted shot.png passes as shot.png, while a
			// quoted dir/shot.png fails on the slash.
			bool ret = false;
			string[] incRule = {
								"\\", "/", ":", "*", "?", "\"", "'", "<", ">", "|",
							};
			if(file != null)
			{
				if(2 < file.Length)
				{
					//囲われていない場合はNG
					if(((file.StartsWith("\"") == true) && (file.EndsWith("\"") == true)) ||
						((file.StartsWith("'") == true) && (file.EndsWith("'") == true)))
					{
						//囲いは外しておくので、こっちの処理で
						file = file.Remove(0, 1);
						file = file.Remove(file.Length - 1, 1);

						//BMP・PNGファイルのみOK
						string s2 = file.ToUpper();
						if(s2.EndsWith(".BMP") || s2.EndsWith(".PNG"))
						{
							ret = true;
							//不適切な文字列が入っていたら、NGを返す
							for(int ii=0; ii<incRule.Length; ii++)
							{
								if(file.IndexOf(incRule[ii]) != -1)
								{
									ret = false;
									break;
								}
							}
						}
					}
				}
			}
			return ret;
		}

		//============================================================
		/// <summary>
		/// 取得を許可するデバイス名か判定する
		/// </summary>
		/// <param name="device">デバイス名</param>
		/// <returns>取得を許可するデバイス名か</returns>
		//============================================================
		private bool CheckDeviceName(string device)
		{
			// Accepts exactly one uppercase letter from D to Z; lowercase letters, A–C, empty
			// strings and longer strings all fail.
			bool ret = false;
			string[] allowRule = {"D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"};
			if(device != null)
			{
				if(device.Length == 1)
				{
					for(int ii=0; ii<allowRule.Length; ii++)
					{
						if(device.IndexOf(allowRule[ii]) != -1)
						{
							ret = true;
							break;
						}
					}
				}
			}
			return ret;
		}
	}//End ParseParamGetHardCopyData

	/// <summary>
	/// :SYSTem:HEADer 対応パーサーです。
	/// </summary>
	internal class ParseParamHead : ParseBaseParam
	{
		public ParseParamHead(long id)
			: base(id)
		{
		}

		//======================================================
		/// <summary>
		/// :SYSTem:HEADer そのものは、SCPIにのみ存在するコマンドのため、ベースクラスで
		/// (SCPIか否)　チェックを行っている
		/// </summary>
		/// <param name="msg">
		/// </param>
		//======================================================
		//overwrite
		public override AppMainPlatform.ReturnStatus PreProcess(ref AppMainPlatform.DocMsg msg)
		{
			// A null message gives an internal error, and a disabled SCPI option gives
			// ERROR_NotAvailableOuput. Otherwise the message is routed to ResponseHeader as
			// NORMAL_DOC.
			AppMainPlatform.ReturnStatus ret = ReturnStatus.RS_NG;
			if( msg == null)
			{
				OutputError( ErrorCode.DOCERROR_InternalError  );
			}
			else if( OSACommonDef.GetOptionStatus( m_Platform, OSAOption.SCPI ) == false)
			{
				OutputError( ErrorCode.ERROR_NotAvailableOuput  );
			}
			else
			{
				msg.SaDocMsgKind = DocMsgKind.NORMAL_DOC ;
				msg.ID	= (int)ParamDef.ResponseHeader;
				ret = ReturnStatus.RS_OK  ;
			}
			return ret;
		}

		//======================================================
		/// <summary>
		/// 設定中のデータを返すモードに依存
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		//======================================================
		//overwrite
		public override string GetQueryString(ref AppMainPlatform.DocMsg msg)
		{
			// The reply is always "OFF" once the object, its parameter array and the SCPI option
			// are all present; if any of them is missing, an error is reported and the method
			// throws.
			string queryStr = "OFF";
			if( m_Osa == null )
			{
				OutputError( ErrorCode.DOCERROR_InternalError  );
				throw new System.Exception();
			}
			if( ((BaseSAObj)m_Osa).SaParamArray == null )
			{
				OutputError( ErrorCode.DOCERROR_InternalError  );
				throw new System.Exception();
			}
			if( OSACommonDef.GetOptionStatus( m_Platform, OSAOption.SCPI ) == false)
			{
				OutputError( ErrorCode.ERROR_NotAvailableOuput  );
				throw new System.Exception();
			}
			return queryStr;
		}
	}//End ParseParamHead

	internal class ParseParamInitImmSeqSCPI : ParseBaseParam
	{
		public ParseParamInitImmSeqSCPI(long id)
			: base(id)
		{

		}

		//overwrite
		public override AppMainPlatform.ReturnStatus PreProcess(ref AppMainPlatform.DocMsg msg)
		{
			// Only null is rejected. Every other message gets the same fixed ID and the NORMAL_DOC
			// kind, and its Obj passes through untouched.
			if( msg == null)
			{
				OutputError( ErrorCode.DOCERROR_InternalError  );
				return ReturnStatus.RS_NG  ;
			}

			//別オプションでパラメータ管理されているもの、そうでないものとも、
			//全てメッセージID化して処理される
			msg.ID = 264;
			msg.SaDocMsgKind = DocMsgKind.NORMAL_DOC ;
			return ReturnStatus.RS_OK  ;
		}
	} //End ParseParamInitImmSeqSCPI

	/// <summary>
	/// RENDALOR command [:SENSe]:WAVelength:SWEep:INTerval　向け入力・応答判定パーサ
	/// </summary>
	internal class ParseParamIntervalTime : ParseBaseParam
	{
		/// <summary>
		/// Parameter array that GetQueryString reads at the AnalogSweepTime slot.
		/// </summary>
		private AppMainPlatform.ParamBaseDoc[] m_ParamArray;
		public ParseParamIntervalTime(long id)
			: base(id)
		{
			m_ParamArray =((BaseSAObj)m_Osa).SaParamArray;
		}

		/// <summary>
		/// :SENSe:WAVelength:SWEep:INTerval
		/// 4400系では、センスの概念がなく、Delay timeという
		/// パラメータ名で登録され、オートパラメータに分類されている。
		/// </summary>
		/// <param name="msg"></param>
		//overwrite
		public override AppMainPlatform.ReturnStatus PreProcess(ref AppMainPlatform.DocMsg msg)
		{
			if( msg == null)
			{
				OutputError( ErrorCode.DOCERROR_InternalError  );
				return ReturnStatus.RS_NG  ;
			}
			if( msg.Obj == null)
			{
				OutputError( ErrorCode.DOCERROR_InternalError  );
				return ReturnStatus.RS_NG  ;
			}

			//文字列を抽出
			ArrayList aList = (ArrayList)msg.Obj;
			// Exactly one argument is required; zero or several give ParamNotEnough.
			if( aList.Count != 1)
			{
				OutputError( ErrorCode.DOCERROR_ParamNotEnough  );
				return ReturnStatus.RS_NG  ;
			}
			// The argument is uppercased and a trailing SEC unit is removed before parsing. For
			// example, "12.7sec" becomes "12.7", which parses to 12 because the cast to long drops
			// the fraction.
			string charFmt=(string)aList[0];
			charFmt = charFmt.ToUpper();
			if(charFmt.EndsWith("SEC")){
				charFmt = charFmt.Remove(charFmt.Length - 3,3);	//3文字削除
			}

			long timeFmt;
			try{
				// Any parse failure, including leftover text after SEC is removed, is reported as
				// a format error.
				timeFmt = (long)double.Parse(charFmt);
			}catch{
				OutputError( ErrorCode.DOCERROR_InvaildParamFormat  );
				return ReturnStatus.RS_NG  ;
			}

			// A new list holding only the long replaces the argument list, and the message is
			// redirected to AnalogSweepTime.
			ArrayList aList2 = new ArrayList();
			aList2.Add(timeFmt);
			msg.Obj = aList2;

			//文字列をIDに変換して戻す
			msg.ID = (int)ParamDef.AnalogSweepTime;
			return ReturnStatus.RS_OK  ;
		}//PreProcess


		/// <summary>
		/// :SENSe:SWEep:TIME
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		//overwrite
		public override string GetQueryString(ref AppMainPlatform.DocMsg msg)
		{
			string queryStr = "***";
			if(m_ParamArray == null)
			{
				OutputError( ErrorCode.DOCERROR_InternalError  );
				throw new System.Exception();
			}

			// The cast requires a DocParamNum entry at the AnalogSweepTime slot.
			long swpMode = ((DocParamNum)m_ParamArray[(int)ParamDef.AnalogSweepTime]).Value;
			// Outside RENDALOR, the bare number is returned only when the command contains SENS,
			// :SWE, :TIME and :INT; otherwise the reply stays "***". RENDALOR appends the unit, so
			// 12 becomes "12SEC".
			if(getLanguageMode() != RemoteLanguage.Mode.RENDALOR)
			{
				string scpiCmdString = ((OsaRemote)((BaseSAObj)m_Osa).SaPlatform.Remote).m_ScpiCmdString;
				if(scpiCmdString.IndexOf("SENS") != -1  && scpiCmdString.IndexOf(":SWE")  != -1 && scpiCmdString.IndexOf(":TIME")  != -1 && scpiCmdString.IndexOf(":INT")  != -1 )
				{
					queryStr = swpMode.ToString();	//2007.02.19
				}
			}
			else
			{
				queryStr = swpMode.ToString() + "SEC";	//RENDALOR	固有
			}
			return queryStr;
		}//GetQueryString
	}//End ParseParamIntervalTime
}// End of Namespace
