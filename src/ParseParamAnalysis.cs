/*
 * Turns analysis-function remote commands for the spectrum analyzer document into internal
 * document messages, and builds the reply text for analysis queries. Outside SPA language mode,
 * PreProcess reads the raw command string and uses substring tests to rewrite the argument list in
 * msg.Obj, so that its first element is an ANALYSIS_MODE code. It then passes the message to one
 * ProcessAnalysis* handler, which checks the argument count, scales numeric text to integer units
 * and sets the message ID and kind. GetQueryString repeats the same substring tests to pick a
 * numeric status that selects the reply format, and reads current values from m_ParamArray through
 * GetQueryStringFromParamIDList. Both entry points depend on the same command-string patterns, so
 * a pattern changed in one method must be matched in the other.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	/// <summary>
	/// Analysis parser built on ParseBaseParam: PreProcess runs before a command is applied, and
	/// GetQueryString builds the answer to a query.
	/// </summary>
	class ParseParamAnalysis : ParseBaseParam
	{
		/// <summary>
		/// Parameter table indexed by DocParamID values cast to long; depending on the ID, an entry
		/// is cast to DocParamNum (Value and Resolution) or DocParamList (Value), so each cast must
		/// match the entry's real type.
		/// </summary>
		protected ParamBaseDoc[] m_ParamArray;

		public ParseParamAnalysis(long id)
			: base(id)
		{
			//スペンアナのパラメータリスト取得
			m_ParamArray = m_Osa.SaParamArray;
		}

		//************************************************
		//クエリを投げる前にするべき処理
		//************************************************
		public override ReturnStatus PreProcess(ref DocMsg msg)
		{

//スペンアナのドキュメントモジュールで解析機能に必要な各パラメータが設定する内部メッセージに変換する

			ReturnStatus status;
			// Mode code taken from the first argument after any rewriting; it alone chooses the
			// handler in the final switch.
			long lMode;

			//msg.Objは必ず設定されていなければならない
			if (msg == null)
			{
				OutputError(ErrorCode.E_INVALID_INTERNAL_MSG);
			    return ReturnStatus.Failure;
			}
			// Both null checks return Failure before the ArrayList cast below, but that cast still
			// requires Obj to actually be an ArrayList.
			if (msg.Obj == null)
			{
				OutputError(ErrorCode.E_INVALID_INTERNAL_MSG);
				return ReturnStatus.Failure;
			}

			var alParam = (ArrayList)msg.Obj;

			//SPコマンド予約文字列取得
			var iLanguageMode = getLanguageMode();
			// In SPA language mode queryStr stays empty, so every IndexOf test below returns -1,
			// nothing is rewritten, and the caller's list must already start with an ANALYSIS_MODE
			// code.
			var queryStr = "";
			if(iLanguageMode != RemoteLanguage.Mode.SPA_Mode)
			{	
				queryStr = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
			}

			//スペアナリモートコマンドの解析
			//SPコマンドからSPAパラメータ（Scpiパラメータ変換コマンド）へ変換
			//SCPIコマンド予約文字列の取得
			bool bStateCommand = false;
			// State commands (CALC with :TPOW or :FWHM, plus :STAT) carry one on/off value, read
			// as long and defaulting to 0 for an empty list; the whole list is then replaced by a
			// mode code. Setting bStateCommand stops the parameter branches below from rewriting
			// the list a second time.
			if(queryStr.IndexOf("CALC") != -1){
				if(queryStr.IndexOf(":TPOW") != -1 || queryStr.IndexOf(":FWHM") != -1){
					if(queryStr.IndexOf(":STAT") != -1){
						bStateCommand = true;
						// The FWHM state maps to threshold analysis or OFF; the threshold case
						// appends the string "3" as the argument that ProcessAnalysisThr parses
						// and scales.
						if(queryStr.IndexOf(":FWHM") != -1){
							var lOnOffValue = 0L;
							if(alParam.Count != 0){
								lOnOffValue = (long)alParam[0];
							}
							if(lOnOffValue == 0 ){
								long iParam = (long)ANALYSIS_MODE.THR;
								alParam.Clear();
								alParam.Add(iParam);
								alParam.Add("3");
							}else{
								long iParam = (long)ANALYSIS_MODE.OFF;
								alParam.Clear();
								alParam.Add(iParam);
							}
							msg.Obj = alParam;
						}else{
							// The TPOW state maps to PWR or OFF and always leaves a one-element
							// list, which is the only shape ProcessAnalysisPwr and
							// ProcessAnalysisOff accept.
							var lOnOffValue = 0L;
							if(alParam.Count != 0){
								lOnOffValue = (long)alParam[0];
							}
							long iParam;
							if(lOnOffValue == 0 ){
								iParam = (long)ANALYSIS_MODE.PWR;
							}else{
								iParam = (long)ANALYSIS_MODE.OFF;
							}
							alParam.Clear();
							alParam.Add(iParam);
							msg.Obj = alParam;
						}
					}
				}
			}
			if(!bStateCommand)
			{
				// For the threshold forms the mode code is inserted in front of the user's value,
				// so ["-30"] becomes [ENV, "-30"], the two-element shape the handlers parse. The
				// :SWPK test with :TH must come before the plain :SWPK test further down, or
				// threshold-only RMS commands would take that branch instead.
				if(queryStr.IndexOf("CALC") != -1 && queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":SWEN") != -1 && queryStr.IndexOf(":TH1") != -1)
				{
					long iParam = (long)ANALYSIS_MODE.ENV;
					alParam.Insert(0, iParam);
					msg.Obj = alParam;
				}else if(queryStr.IndexOf("CALC") != -1 && queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":SWPK") != -1 && queryStr.IndexOf(":TH") != -1)
				{
					// A threshold-only RMS command has no NPM argument, so the stored NPM is
					// written back as decimal text (Value / Resolution, e.g. 25 / 10 gives "2.5")
					// and inserted at index 1. This gives [RMS, npm, threshold], the three-element
					// shape ProcessAnalysisRms requires, and re-sends the stored NPM with the new
					// threshold.
					long iParam = (long)ANALYSIS_MODE.RMS;
					alParam.Insert(0, iParam);
					//スレッショールドが引数になった時の対応
					var npm = (DocParamNum)m_ParamArray[(long)DocParamID.DPARAM_ANALYSIS_NPM];
					alParam.Insert(1, ((decimal)npm.Value / npm.Resolution).ToString());
					msg.Obj = alParam;
				}else if(queryStr.IndexOf("CALC") != -1 && queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":SWTH") != -1 && queryStr.IndexOf(":TH") != -1)
				{
					long iParam = (long)ANALYSIS_MODE.THR;
					alParam.Insert(0, iParam);
					msg.Obj = alParam;
				}else if(queryStr.IndexOf("CALC") != -1 && queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":NDB") != -1){
						//NDBはデフォルトを消して、引数を代入
						long iParam = (long)ANALYSIS_MODE.NDB;
						// The :NDB, :SWPK and :SMSR forms rebuild the list from the user's leading
						// arguments and drop any extras; they require those positions to exist and
						// to hold strings.
						var dbNum = (string)alParam[0];
						alParam.Clear();
						alParam.Insert(0, iParam);
						alParam.Insert(1, dbNum);
						msg.Obj = alParam;
				}else if(queryStr.IndexOf("CALC") != -1 && queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":SWPK") != -1){
						long iParam = (long)ANALYSIS_MODE.RMS;
						var dbNum = (string)alParam[0];
						var thresholdNum = (string)alParam[1];
						alParam.Clear();
						alParam.Insert(0, iParam);
						alParam.Insert(1, dbNum);
						alParam.Insert(2, thresholdNum);
						msg.Obj = alParam;
				}else if(queryStr.IndexOf("CALC") != -1 && queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":SMSR") != -1){
						long iParam = (long)ANALYSIS_MODE.SMSR;
						var dbNum = (string)alParam[0];//dBレンジ
						alParam.Clear();
						alParam.Insert(0, iParam);
						alParam.Insert(1, dbNum);
						msg.Obj = alParam;
				}
			}

			// An empty list means no mode code could be found, for example an SPA-mode call or an
			// unmatched SCPI command with no arguments; this is reported as a format error.
			if(alParam.Count >= 1){
				lMode = (long)alParam[0];
			}else{
				OutputError(ErrorCode.E_COMMAND_FORMAT_MISTAKE);
				return ReturnStatus.Failure;
			}
			
			if(iLanguageMode != RemoteLanguage.Mode.SPA_Mode && queryStr.IndexOf("CALC") != -1){
				if(queryStr.IndexOf(":TPOW") != -1 || queryStr.IndexOf(":FWHM") != -1){
					if(queryStr.IndexOf(":STAT") == -1){
						//TPOWがOFFDelayからqueryが送られるのを防止するため
						//ピークワードの前にピークワード無効の内部メッセージを送る
						OSADocument doc = OSADocument.Instance();
						// The marker message carries an empty argument list, is sent with Sync
						// false before the analysis message is handled, and its outcome is not
						// checked.
						ArrayList alParam2 = new ArrayList();
						DocMsg msg2;
						msg2 = new DocMsg();
						msg2.ID = (long)DocMsgID.DCMSG_INVALID_PEAKWORD_MARKER;
						msg2.SaDocMsgKind = DocMsgKind.DocInternalMessage;
						msg2.Type = DocMsgType.IS_SYSTEM_MESSAGE;
						msg2.Sync = false;
						msg2.Obj = alParam2;
						msg2.Sender = SenderName.System;
						doc.SendMessageToDocument(msg2);
					}
				}
				
			}

			// Any code outside the seven handled modes reports E_INVALID_PARAM_VALUE. Each handler
			// replaces msg.ID, and every handler except PWR also replaces msg.Obj, so the caller
			// forwards a document message rather than the remote arguments.
			switch((ANALYSIS_MODE)lMode){
				case ANALYSIS_MODE.OFF:
					status = ProcessAnalysisOff(ref msg);
					break;
				case ANALYSIS_MODE.THR:
					status = ProcessAnalysisThr(ref msg);
					break;
				case ANALYSIS_MODE.NDB:
					status = ProcessAnalysisNdb(ref msg);
					break;
				case ANALYSIS_MODE.SMSR:
					status = ProcessAnalysisSmsr(ref msg);
					break;
				case ANALYSIS_MODE.ENV:
					status = ProcessAnalysisEnv(ref msg);
					break;
				case ANALYSIS_MODE.RMS:
					status = ProcessAnalysisRms(ref msg);
					break;
				case ANALYSIS_MODE.PWR:
					status = ProcessAnalysisPwr(ref msg);
					break;
				default:
					OutputError(ErrorCode.E_INVALID_PARAM_VALUE);
					status = ReturnStatus.Failure;
					break;
			}
			return status;
		}

		//OFF
		private ReturnStatus ProcessAnalysisOff(ref DocMsg msg)
		{

			// Only the bare mode code is allowed. OFF goes out as the on/off message with the OFF
			// option, while the other handlers send parameter messages; SaDocMsgKind is left as it
			// came in.
			if(((ArrayList)msg.Obj).Count != 1){
				OutputError(ErrorCode.E_COMMAND_FORMAT_MISTAKE);
				return ReturnStatus.Failure;
			}

			//ドキュメント内部メッセージの初期化
			msg.ID = (long)DocMsgID.DCMSG_PARAM_ANALYSIS_ON_OFF;

			// The on/off option travels as a long inside a new one-element list.
			var alSenderParam = new ArrayList();
			alSenderParam.Add((long)DocParamOptionEnum.PARAM_ANALYSIS_ONOFF_OFF);

			msg.Obj = alSenderParam;

			return ReturnStatus.Success;
		}

		//Thr
		private ReturnStatus ProcessAnalysisThr(ref DocMsg msg)
		{
			ArrayList alUserParam;
			ArrayList alSenderParam = new ArrayList();

			// One element (the mode alone) sends an empty argument list; two elements carry the
			// threshold text at index 1.
			alUserParam = (ArrayList)msg.Obj;

			//設定値の範囲チェック
			if(alUserParam.Count < 1 || alUserParam.Count > 2){
				OutputError(ErrorCode.E_COMMAND_FORMAT_MISTAKE);
				return ReturnStatus.Failure;
			}

                try
                {
				if(alUserParam.Count == 2)
				{
					decimal Num;
					long iParam;

					// The text is parsed as decimal, multiplied by the resolution and cast to
					// long, which truncates toward zero. With a resolution of 100, "-12.345" gives
					// -1234.5 and is sent as -1234. A parse error or a non-string element lands in
					// the catch and reports E_INVALID_COMMAND_PARAMS.
					Num = decimal.Parse((string)alUserParam[1]);

					long lResolution = DocParamLib.GetInstance().GetResolution(ParamDef.PARAM_THRESHOLD_LEVEL);
					iParam = (long)(Num * (decimal)lResolution); 

					alSenderParam.Add(iParam);
				}
                }
                catch (System.Exception)
                {
				OutputError(ErrorCode.E_INVALID_COMMAND_PARAMS);
				return ReturnStatus.Failure;
			}

			//ドキュメント内部メッセージの初期化
			//解析機能の要求メッセージ送信
			msg.Obj = alSenderParam;
			msg.ID = (long)DocMsgID.DCMSG_PARAM_ANALYSIS_THR;
			msg.SaDocMsgKind = DocMsgKind.DocParameterMessage;

			return ReturnStatus.Success;
		}


		//NDB
		private ReturnStatus ProcessAnalysisNdb(ref DocMsg msg)
		{
			ArrayList alUserParam;
			ArrayList alSenderParam = new ArrayList();

			alUserParam = (ArrayList)msg.Obj;

			//設定値の範囲チェック
			if(alUserParam.Count < 1 || alUserParam.Count > 2){
				OutputError(ErrorCode.E_COMMAND_FORMAT_MISTAKE);
				return ReturnStatus.Failure;
			}

                try
                {
				if(alUserParam.Count == 2)
				{
					double Num;
					long iParam;

					// Same steps as the threshold handler, but parsed as double; the double
					// product is truncated, not rounded.
					Num = double.Parse((string)alUserParam[1]);

					long lResolution = DocParamLib.GetInstance().GetResolution(ParamDef.PARAM_ANALYSIS_DB_LEVEL);
					iParam = (long)(Num * lResolution);

					alSenderParam.Add(iParam);
				}
                }
                catch (System.Exception)
                {
				OutputError(ErrorCode.E_INVALID_COMMAND_PARAMS);
				return ReturnStatus.Failure;
			}

			//ドキュメント内部メッセージの初期化
			//解析機能の要求メッセージ送信
			msg.Obj = alSenderParam;
			msg.ID = (long)DocMsgID.DCMSG_PARAM_ANALYSIS_NDB;
			msg.SaDocMsgKind = DocMsgKind.DocParameterMessage;

			return ReturnStatus.Success;
		}

		//SMSR
		private ReturnStatus ProcessAnalysisSmsr(ref DocMsg msg)
		{
			ArrayList alUserParam;
			ArrayList alSenderParam = new ArrayList();

			alUserParam = (ArrayList)msg.Obj;

			//設定値の範囲チェック
			if(alUserParam.Count < 1 || alUserParam.Count > 2){
				OutputError(ErrorCode.E_COMMAND_FORMAT_MISTAKE);
				return ReturnStatus.Failure;
			}

			if(alUserParam.Count == 2)
			{
				// The name is upper-cased first, so "left" and "Left" both match. Any name other
				// than the three listed fails with E_INVALID_PARAM_VALUE, and the option code is
				// sent instead of the text.
				string strThreshold = (string)alUserParam[1];
				strThreshold = strThreshold.ToUpper();

				long lKind;
				if(strThreshold == "2NDPEAK")
					lKind = (long)DocParamOptionEnum.PARAM_ANALYSIS_SMSR_THRESHOLD_2NDPEAK;
				else if(strThreshold == "LEFT")
					lKind = (long)DocParamOptionEnum.PARAM_ANALYSIS_SMSR_THRESHOLD_LEFT;
				else if(strThreshold == "RIGHT")
					lKind = (long)DocParamOptionEnum.PARAM_ANALYSIS_SMSR_THRESHOLD_RIGHT;
				else{
					OutputError(ErrorCode.E_INVALID_PARAM_VALUE);
					return ReturnStatus.Failure;
				}

				alSenderParam.Add(lKind);
			}

			//ドキュメント内部メッセージの初期化
			//解析機能の要求メッセージ送信
			msg.Obj = alSenderParam;		
			msg.ID = (long)DocMsgID.DCMSG_PARAM_ANALYSIS_SMSR;
			msg.SaDocMsgKind = DocMsgKind.DocParameterMessage;

			return ReturnStatus.Success;
		}

		//分散計算
		private ReturnStatus ProcessAnalysisEnv(ref DocMsg msg)
		{
			ArrayList alUserParam;
			ArrayList alSenderParam = new ArrayList();

			alUserParam = (ArrayList)msg.Obj;

			//設定値の範囲チェック
			if(alUserParam.Count < 1 || alUserParam.Count > 2){
				OutputError(ErrorCode.E_COMMAND_FORMAT_MISTAKE);
				return ReturnStatus.Failure;
			}

                try
                {
				if(alUserParam.Count == 2)
				{
					double Num;
					long iParam;

					// Parsed as double and scaled by the ENV level resolution with truncation;
					// when no value is given, an empty list is sent.
					Num = double.Parse((string)alUserParam[1]);

					long lResolution = DocParamLib.GetInstance().GetResolution(ParamDef.PARAM_ANALYSIS_ENV_LEVEL);
					iParam = (long)(Num * lResolution);

					alSenderParam.Add(iParam);
				}
                }
                catch (System.Exception)
                {
				OutputError(ErrorCode.E_INVALID_COMMAND_PARAMS);
				return ReturnStatus.Failure;
			}

			//ドキュメント内部メッセージの初期化
			//解析機能の要求メッセージ送信
			msg.Obj = alSenderParam;
			msg.ID = (long)DocMsgID.DCMSG_PARAM_ANALYSIS_ENV;
			msg.SaDocMsgKind = DocMsgKind.DocParameterMessage;

			return ReturnStatus.Success;
		}

		//RMS
		private ReturnStatus ProcessAnalysisRms(ref DocMsg msg)
		{
			ArrayList alUserParam;
			ArrayList alSenderParam = new ArrayList();

			// Accepts one element (the mode only) or three ([mode, npm, threshold]); a count of
			// two is rejected.
			alUserParam = (ArrayList)msg.Obj;

			//設定値の範囲チェック
			if(alUserParam.Count != 3 && alUserParam.Count != 1){
				OutputError(ErrorCode.E_COMMAND_FORMAT_MISTAKE);
				return ReturnStatus.Failure;
			}

                try
                {
				if(alUserParam.Count == 3)
				{
					decimal npm1, npm2;
					long lParam1, lParam2;

					npm1 = decimal.Parse((string)alUserParam[1]);

					long lResolution1 = DocParamLib.GetInstance().GetResolution(ParamDef.PARAM_ANALYSIS_NPM);
					lParam1 = (long)(npm1 * lResolution1);

					npm2 = decimal.Parse((string)alUserParam[2]);

					long lResolution2 = DocParamLib.GetInstance().GetResolution(ParamDef.PARAM_ANALYSIS_RMS_THR_LEVEL);
					lParam2 = (long)(npm2 * lResolution2);

					// The outgoing order is threshold first and NPM second, the reverse of the
					// incoming order. With resolutions of 10 and 100, [RMS, "2.5", "-40"] is sent
					// as [-4000, 25].
					alSenderParam.Add(lParam2);
					alSenderParam.Add(lParam1);
				}
                }
                catch (System.Exception)
                {
				OutputError(ErrorCode.E_INVALID_COMMAND_PARAMS);
				return ReturnStatus.Failure;
			}

			//ドキュメント内部メッセージの初期化
			//解析機能の要求メッセージ送信
			msg.Obj = alSenderParam;
			msg.ID = (long)DocMsgID.DCMSG_PARAM_ANALYSIS_RMS;
			msg.SaDocMsgKind = DocMsgKind.DocParameterMessage;

			return ReturnStatus.Success;
		}

		//PWR
		private ReturnStatus ProcessAnalysisPwr(ref DocMsg msg)
		{
			ArrayList alUserParam;

			// No arguments are allowed. msg.Obj keeps the one-element list with the mode code,
			// because PWR sends no values.
			alUserParam = (ArrayList)msg.Obj;

			//設定値の範囲チェック
			if(alUserParam.Count != 1){
				OutputError(ErrorCode.E_COMMAND_FORMAT_MISTAKE);
				return ReturnStatus.Failure;
			}

			//ドキュメント内部メッセージの初期化
			//解析機能の要求メッセージ送信
			msg.ID = (long)DocMsgID.DCMSG_PARAM_ANALYSIS_PWR;
			msg.SaDocMsgKind = DocMsgKind.DocParameterMessage;

			return ReturnStatus.Success;
		}

		//************************************************
		//クエリを生成する処理
		//************************************************
		public override string GetQueryString(ref DocMsg msg)
		{
			//内部メッセージから解析機能で要求されているクエリーに変換する

			string query;
			// IDs of the parameters whose current values are appended to the reply; null means
			// none.
			long[] paramIDList;

			// Selects the reply format: 0 means SPA mode with a mnemonic reply, 1 a state on/off
			// query, 2 a :CAT catalog code, 3 to 5 one value in scientific notation, and 6 to 8
			// the bare parameter values. It stays 0 only in SPA mode, because every non-SPA path
			// assigns 1 to 8.
			long status = 0;
			
			//リモート言語モード取得
			var iLanguageMode = getLanguageMode();
			// Returned unchanged when a status 1 command matches none of the state spellings; in
			// cases 3 to 5 it becomes the first field, which is discarded.
			query = "***";
			var queryStr = "";
			if(iLanguageMode != RemoteLanguage.Mode.SPA_Mode)
			{	
				queryStr = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
				// The catalog form needs :CAT with no PAR anywhere in the string, which is why it
				// is tested before the :PAR forms.
				if(queryStr.IndexOf("CALC") != -1 && queryStr.IndexOf(":CAT") != -1 && queryStr.IndexOf("PAR") == -1){
					status = 2;
				}else if(queryStr.IndexOf("CALC") != -1 && 
					             queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":SWEN") != -1 && queryStr.IndexOf(":TH1") != -1){
					status = 3;
				}else if(queryStr.IndexOf("CALC") != -1 && 
					queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":SWPK") != -1 && queryStr.IndexOf(":TH") != -1)
				{
					status = 4;
				}else if(queryStr.IndexOf("CALC") != -1 && 
					queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":SWTH") != -1 && queryStr.IndexOf(":TH") != -1)
				{
					status = 5;
				}else if(queryStr.IndexOf("CALC") != -1 && queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":NDB") != -1)
				{
					// For :NDB, :SWPK and :SMSR queries msg.Obj is replaced by the matching mode
					// code, so the option below comes from the command and not from the stored
					// on/off setting; that code is then compared with the DocParamOptionEnum
					// values.
					status = 6;
					ArrayList alParam = new ArrayList();
					alParam.Add((long)ANALYSIS_MODE.NDB);
					msg.Obj = alParam;
				}
				else if(queryStr.IndexOf("CALC") != -1 && queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":SWPK") != -1)
				{
					status = 7;
					ArrayList alParam = new ArrayList();
					alParam.Add((long)ANALYSIS_MODE.RMS);
					msg.Obj = alParam;
				}
				else if(queryStr.IndexOf("CALC") != -1 && queryStr.IndexOf(":PAR") != -1 && queryStr.IndexOf(":SMSR") != -1)
				{
					status = 8;
					ArrayList alParam = new ArrayList();
					alParam.Add((long)ANALYSIS_MODE.SMSR);
					msg.Obj = alParam;
				}else{
					status = 1;
				}
			}
			if(status == 1){
				//スペアナのコマンドテーブルに文字チェックを行う
				//正規の文字の場合のみ解析機能ONOFFのクエリーを送信する
				if(
				            queryStr.IndexOf("TPOWER") != -1 &&
				            queryStr.IndexOf(":STATE") != -1
				            ||
				            queryStr.IndexOf("TPOW") != -1 && 
				            queryStr.IndexOf(":STAT") != -1
				            ||
				            queryStr.IndexOf("CALC") != -1 && 
				            queryStr.IndexOf(":FWHM") != -1 &&
				            queryStr.IndexOf(":STAT") != -1
				           ){
					// Answers "1" only when the stored on/off option matches the queried function
					// (THRESHOLD for :FWHM, OPTPWR for :TPOW) and "0" otherwise.
					query = "0";
					long lParam = ((DocParamList)m_ParamArray[(long)DocParamID.DPARAM_ANALYSIS_ONOFF]).Value;
					if(lParam == (long)DocParamOptionEnum.PARAM_ANALYSIS_ONOFF_THRESHOLD
					   && queryStr.IndexOf(":FWHM") != -1){
						query = "1";
					}else if(lParam == (long)DocParamOptionEnum.PARAM_ANALYSIS_ONOFF_OPTPWR
					         && queryStr.IndexOf(":TPOW") != -1){
						query = "1";
					}else{
						query = "0";
					}
				}
			}else{
				// All statuses except 1 need the parameter table and an ArrayList in msg.Obj. A
				// failure is reported and then thrown as a plain Exception, which the caller has
				// to handle.
				if( m_ParamArray == null)
				{
					OutputError(ErrorCode.E_INVALID_INTERNAL_MSG);
					throw new System.Exception();
				}

				//内部メッセージ取得
				if( msg == null)
				{
					//OSAのドキュメントモジュール内で定義されている
					//ドキュメントメッセージが取れてこないとおかしい
					OutputError(ErrorCode.E_INVALID_INTERNAL_MSG);
					throw new System.Exception();
				}

				ArrayList alParam;
				long iParamOption;

				if((alParam = (ArrayList)(msg.Obj)) == null)
				{
					OutputError(ErrorCode.E_INVALID_INTERNAL_MSG);
					throw new System.Exception();
				}

				//OFF、THRESHOLD、NDBDOWN、SMSR、ENVELOPE、NPRMSの設定値を取得
				if(alParam.Count == 0)
				{
					// An empty list reports the stored on/off option; a single element names the
					// option to describe.
					iParamOption = ((DocParamList)m_ParamArray[(long)DocParamID.DPARAM_ANALYSIS_ONOFF]).Value;
				}else if(alParam.Count == 1){
					iParamOption = (long)alParam[0];
				}else{
					OutputError(ErrorCode.E_COMMAND_FORMAT_MISTAKE);
					throw new System.Exception();
				}

				//設定値によってクエリーを切り替える
				if( iParamOption == (long)DocParamOptionEnum.PARAM_ANALYSIS_ONOFF_OFF)
				{
					// In this option chain each option chooses the parameters to list and a
					// leading word: a mnemonic for status 0, a numeric code string for status 2,
					// and nothing for the other statuses, where query remains "***". OFF replies
					// "OFF" whatever the status and lists no parameters.
					paramIDList = null;
					query = "OFF";
				}else if( iParamOption == (long)DocParamOptionEnum.PARAM_ANALYSIS_ONOFF_THRESHOLD)
				{
					paramIDList = new long[1] {(long)DocParamID.DPARAM_ANALYSIS_THR};

					if(status == 0){
						query = "THR";
					}else if(status == 2){
						query = "0";
					}
					
				}else if( iParamOption == (long)DocParamOptionEnum.PARAM_ANALYSIS_ONOFF_NDB)
				{
					paramIDList = new long[1] {(long)DocParamID.DPARAM_ANALYSIS_DB};

					if(status == 0){
						query = "NDB";
					}else if(status == 2){
						query = "20";
					}
				}else if( iParamOption == (long)DocParamOptionEnum.PARAM_ANALYSIS_ONOFF_SMSR)
				{
					paramIDList = new long[1] {(long)DocParamID.DPARAM_ANALYSIS_SMSR_THRESHOLD};

					if(status == 0){
						query = "SMSR";
					}else if(status == 2){
						query = "21";
					}
				}else if( iParamOption == (long)DocParamOptionEnum.PARAM_ANALYSIS_ONOFF_ENVELOPE)
				{
					paramIDList = new long[1] {(long)DocParamID.DPARAM_ANALYSIS_ENV};

					if(status == 0){
						query = "ENV";
					}else if(status == 2){
						query = "1";
					}
					
				}else if( iParamOption == (long)DocParamOptionEnum.PARAM_ANALYSIS_ONOFF_NPRMS)
				{
					paramIDList = new long[2] {(long)DocParamID.DPARAM_ANALYSIS_NPM, (long)DocParamID.DPARAM_ANALYSIS_RMS_THR};

					if(status == 0){
						query = "RMS";
					}else if(status == 2){
						query = "3";
					}
					
				}else if( iParamOption == (long)DocParamOptionEnum.PARAM_ANALYSIS_ONOFF_OPTPWR)
				{
					paramIDList = null;

					if(status == 0){
						query = "PWR";
					}else if(status == 2){
						query = "9";
					}
					
				}else{
					OutputError(ErrorCode.E_INVALID_PARAM_VALUE);
					throw new System.Exception();
				}
				// Statuses 6 to 8 reply with the values alone, so the leading comma is removed:
				// ",2NDPEAK" becomes "2NDPEAK". With no parameters, as for OFF, the leading word
				// is kept. Status 2 returns only the code. Statuses 0, 3, 4 and 5 append the
				// values, and a null list appends nothing; for example, status 0 threshold gives
				// "THR,-30.0".
				if(status == 6 || status == 7 || status == 8){
					if(paramIDList != null){
						query = GetQueryStringFromParamIDList(paramIDList);
						query = query.Remove(0, 1);
					}
				}else if(status != 2){
					//パラメータリストからクエリーを組み立てる
					query += GetQueryStringFromParamIDList(paramIDList);
				}
			}

			//文字に直す
			double dParam = 0.0;
			// Cases 3 to 5 keep one value and write it again in signed scientific notation, so
			// "***,-3.00000000E+001" splits into "***" and the value and returns
			// "-3.00000000E+001". A reply of "OFF" passes through unchanged.
			switch(status){
				case 3:
				//SCPI THRESHOLD,VALUE-UNIT制御
				{
					string[] query_s = query.Split(',');
					if(query_s[0].ToString() == "OFF")
					{
						query = query_s[0];
						break;
					}
					dParam = double.Parse(query_s[1]);
					// The two-section format prefixes "+" for zero and positive values and "-" for
					// negatives; 12.5 gives "+1.25000000E+001".
					query = dParam.ToString("+0.00000000E+000;-0.00000000E+000");
					break;
				}
				case 4:
				//SCPI SMSR,THRESHOLD,VALUE-UNIT制御
				{
					string[] query_s = query.Split(',');
					if(query_s[0].ToString() == "OFF")
					{
						query = query_s[0];
						break;
					}
					// Takes the last field, which for the RMS option is the RMS threshold, because
					// NPM is listed first.
					dParam = double.Parse(query_s[query_s.Length - 1]);
					query = dParam.ToString("+0.00000000E+000;-0.00000000E+000");
					break;
				}
				case 5:
				//SCPI NDB,THRESHOLD,VALUE-UNIT制御
				{
					string[] query_s = query.Split(',');
					if(query_s[0].ToString() == "OFF")
					{
						query = query_s[0];
						break;
					}
					dParam = double.Parse(query_s[1]);
					query = dParam.ToString("+0.00000000E+000;-0.00000000E+000");
					break;
				}
			}
			return query;
		}

	//////////////////////////////////////////////////
	///////////////////// 共通関数 ////////////////////
	//////////////////////////////////////////////////

	///////////////////////////////////////////////////////////////////////
	// 	関数名：string GetQueryStringFromParamIDList(long[] paramIDList)
	//	機能：	DocParamIDの配列からクエリーを生成する
	//			スプリットされていないパラメータ専用の関数
	// 	引数：	long[] paramIDList	解析パラメータリスト
	// 	戻り値：string paramString
	//	備考：引数はdoubleは存在しない(リモートの予約文字がない)ので、longのみ

		protected string GetQueryStringFromParamIDList(long[] paramIDList)
		{
			// Passing 1 keeps the number format of the current remote language.
			return GetQueryStringFromParamIDList(paramIDList,1);
		}
		/// <summary>
		/// An iScpi of 0 forces SPA-mode formatting whatever the current language is. Each ID adds
		/// a comma and then its text, so a non-empty result always starts with a comma, and a null
		/// list returns null.
		/// </summary>
		protected string GetQueryStringFromParamIDList(long[] paramIDList, int iScpi)
		{
			string paramString = null;
			int i;
			long longParam,longParamResolution;
			var iLanguageMode = getLanguageMode();
			if(iScpi == 0)
			{
				iLanguageMode = RemoteLanguage.Mode.SPA_Mode;
			}

			if(paramIDList != null)
			{
				for(i=0; i<paramIDList.Length; i++)
				{
					paramString += ",";

					//------------ declare switch(パラメータリスト) -------------
					if( paramIDList[i] == (long)DocParamID.DPARAM_ANALYSIS_ENV)
					{
						// Numeric parameters print Value / Resolution computed in decimal: Value
						// -305 with Resolution 10 gives -30.5, written "-3.05000000E+001" outside
						// SPA mode and "-30.5" in SPA mode.
						longParam = ((DocParamNum)m_ParamArray[paramIDList[i]]).Value;
						longParamResolution = ((DocParamNum)m_ParamArray[paramIDList[i]]).Resolution;

						if(iLanguageMode != RemoteLanguage.Mode.SPA_Mode){
							paramString += ((decimal)longParam/longParamResolution).ToString("+0.00000000E+000;-0.00000000E+000");
						}else{
							paramString += ((decimal)longParam/longParamResolution).ToString("0.0");
						}

					}else if( paramIDList[i] == (long)DocParamID.DPARAM_ANALYSIS_NPM){
						longParam = ((DocParamNum)m_ParamArray[paramIDList[i]]).Value;
						longParamResolution = ((DocParamNum)m_ParamArray[paramIDList[i]]).Resolution;

						if(iLanguageMode != RemoteLanguage.Mode.SPA_Mode)
						{
							paramString += ((decimal)longParam/longParamResolution).ToString("+0.00000000E+000;-0.00000000E+000");
						}else
						{
							paramString += ((decimal)longParam/longParamResolution).ToString("0.0");
						}

					}else if( paramIDList[i] == (long)DocParamID.DPARAM_ANALYSIS_RMS_THR){
						longParam = ((DocParamNum)m_ParamArray[paramIDList[i]]).Value;
						longParamResolution = ((DocParamNum)m_ParamArray[paramIDList[i]]).Resolution;
						if(iLanguageMode != RemoteLanguage.Mode.SPA_Mode)
						{
							paramString += ((decimal)longParam/longParamResolution).ToString("+0.00000000E+000;-0.00000000E+000");
						}else
						{
							// In SPA mode the RMS threshold keeps two decimals and the other
							// values keep one, so 1234 / 100 prints "12.34" here and "12.3" for
							// the others.
							paramString += ((decimal)longParam/longParamResolution).ToString("0.00");
						}

					}else if( paramIDList[i] == (long)DocParamID.DPARAM_ANALYSIS_DB){

							longParam = ((DocParamNum)m_ParamArray[paramIDList[i]]).Value;
						longParamResolution = ((DocParamNum)m_ParamArray[paramIDList[i]]).Resolution;
						if(iLanguageMode != RemoteLanguage.Mode.SPA_Mode)
						{
							paramString += ((decimal)longParam/longParamResolution).ToString("+0.00000000E+000;-0.00000000E+000");
						}else
						{
							paramString += ((decimal)longParam/longParamResolution).ToString("0.0");
						}

					}else if( paramIDList[i] == (long)DocParamID.DPARAM_ANALYSIS_THR){
						longParam = ((DocParamNum)m_ParamArray[paramIDList[i]]).Value;
						longParamResolution = ((DocParamNum)m_ParamArray[paramIDList[i]]).Resolution;
						if(iLanguageMode != RemoteLanguage.Mode.SPA_Mode)
						{
							paramString += ((decimal)longParam/longParamResolution).ToString("+0.00000000E+000;-0.00000000E+000");
						}else
						{
							paramString += ((decimal)longParam/longParamResolution).ToString("0.0");
						}

					}else if( paramIDList[i] == (long)DocParamID.DPARAM_ANALYSIS_SMSR_THRESHOLD){
						// The SMSR threshold is a list option and prints as its name; any unknown
						// option prints "-1", the same text used for an unlisted parameter ID.
						longParam = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
						if(longParam == (long)DocParamOptionEnum.PARAM_ANALYSIS_SMSR_THRESHOLD_2NDPEAK)
						{
							paramString += "2NDPEAK";
						}else if(longParam == (long)DocParamOptionEnum.PARAM_ANALYSIS_SMSR_THRESHOLD_LEFT)
						{
							paramString += "LEFT";
						}else if(longParam == (long)DocParamOptionEnum.PARAM_ANALYSIS_SMSR_THRESHOLD_RIGHT)
						{
							paramString += "RIGHT";
						}else
						{
							paramString += "-1";
						}

					}else{
						//ここに来たらリストを定義した人が悪い
						paramString += "-1";
					}
				}
			}
			return paramString;
		}
	}
}
