/*
 * Base class for per-parameter parse handlers. Each instance keeps its parameter ID plus the
 * document singleton and its platform. It exposes virtual pre-processing, post-processing and
 * query hooks whose defaults report OK or return null, so subclasses override only the stages they
 * need. The rest are shared helpers: error reporting through ErrorControlCommon or through the
 * document's SetError, and conversions to the signed eight-decimal exponent format used outside
 * Native language mode. Further helpers parse trailing digits, map trace names in SCPI command
 * paths, and set four platform status fields.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System;

namespace OsaDocument
{
	// 親クラスの定義
	// ParseBaseParamクラス

	// 各パラメータ用に処理を分けるために,
	// ParseBaseParamの定義ファイルに親のクラスを定義する。

	// ParseBaseParamクラスは前後の処理を実行する。
	public class ParseBaseParam : IParseParam
	{
		protected long m_ID;
		protected Platform m_Platform;
		protected OSADocument m_Osa;

		/// <summary>
		/// Reads OSADocument.Instance() and its platform here, so the document must exist before
		/// any handler is constructed.
		/// </summary>
		public ParseBaseParam(long id)
		{
			m_ID = id;
			m_Osa = OSADocument.Instance();
			m_Platform = m_Osa.SaPlatform;
		}

		//  前処理関数
		//  コマンドを送ると呼ばれる。
		public virtual ReturnStatus PreProcess(ref DocMsg msg)
		{
			return ReturnStatus.OK;
		}

		//  後処理関数
		//  コマンドを送った後で呼ばれる
		public virtual ReturnStatus AfterProcess(ref DocMsg msg)
		{
			return ReturnStatus.OK;
		}

		//  クエリメッセージ変換関数
		//  クエリを送ると呼ばれる
		public virtual ReturnStatus PreQuery(ref DocMsg msg)
		{
			return ReturnStatus.OK;
		}

		//  クエリメッセージ変換関数(PreQueryを実行した後に呼ばれる)
		//  クエリの単位を変換して戻す
		public virtual string GetQueryString(ref DocMsg msg)
		{
			return null;
		}

		//指定してパラメータ、項目のコマンドマッピング文字列を返す
		protected string GetQueryListString(long id, string index)
		{
			// Parameter index 0 is fixed here, while GetQueryListStringSelIndex passes a
			// caller-chosen index instead.
			return m_Platform.Remote.GetCmdParamString(id, index, 0);
		}

		//指定してパラメータ、項目のコマンドマッピング文字列を返す
		protected string GetQueryListStringSelIndex(long id, string index, int nParamIndex)
		{
			return m_Platform.Remote.GetCmdParamString(id, index, nParamIndex);
		}

		//  エラー出力関数(ErrorCode指定)
		//  エラー出力時はこの関数を使う
		//  この関数を使い文字列を変更する場合にはErrorMessage.xmlは_USCORE_の書き方をOSAの標準の書き方に修正する必要が有ります
		public virtual void OutputError(ErrorCode nCode)
		{
			// The ErrorCode overloads also raise the SCPI error event code derived from the same
			// code; the plain-message overload below sets only the last error.
			MessageInfo message = new MessageInfo(ErrorControlCommon.GetErrorMessage(nCode));
			message.strRemoteCommand = m_Platform.Remote.GetCommandString();
			m_Platform.SetLastError(message, true);
			m_Platform.SetScpiErrorEventCode(ErrorControlCommon.ToScpiErrorCode(nCode));
		}

		//  エラー出力関数(ErrorCode指定)
		//  エラー出力時はこの関数を使う
		//  このメソッドでは、セパレータ「|」が有っても分離出力されない
		//  この関数を使い文字列を変更する場合にはErrorMessage.xmlは_USCORE_の書き方をOSAの標準の書き方に修正する必要が有ります
		//  またセパレータ「|」を利用し分離する場合OutputError(string AddMessage, OSA_ErrorCode nCode)を利用し出力してください
		public virtual void OutputError(string szAddError,ErrorCode nCode)
		{
			MessageInfo message = new MessageInfo(ErrorControlCommon.GetErrorMessage(nCode), szAddError);
			message.strRemoteCommand = m_Platform.Remote.GetCommandString();
			m_Platform.SetLastError(message, true);
			m_Platform.SetScpiErrorEventCode(ErrorControlCommon.ToScpiErrorCode(nCode));
		}

		//  エラー出力関数(OSA_ErrorCode)
		//  エラー出力時はこの関数を使う
		public virtual void OutputError(OSA_ErrorCode nCode)
		{
			// The OSA_ErrorCode overloads hand reporting over to the document's SetError instead
			// of building the message here.
			OSADocument.Instance().SetError(nCode);
		}

		//  エラー出力関数(文字列指定)
		//  エラー出力時はこの関数を使う
		public virtual void OutputError(string szMessage)
		{
			MessageInfo message = new MessageInfo(szMessage);
			message.strRemoteCommand = m_Platform.Remote.GetCommandString();
			m_Platform.SetLastError(message, true);
		}

		//  エラー出力関数(文字列指定)
		//  エラー出力時はこの関数を使う
		public virtual void OutputError(string AddMessage, OSA_ErrorCode nCode)
		{
			OSADocument.Instance().SetError(nCode, AddMessage);
		}

		// 文字列の末尾の数字以外を削除してlongに
		// WDM等はABが数字に含まれてしまうので、最後尾もそのままからになるように
		public bool CheckStringValueAndConvertInteger(string szSrcValue, ref long nDestValue)
		{
			int SrcPoint = 0;
			// Quotes are removed first, so a value like "'12'" still parses. A scan from the end
			// then finds the last digit, and everything up to it is parsed: "12AB" gives 12, while
			// "AB12CD" fails because "AB12" is not a number.
			szSrcValue = szSrcValue.Replace("\"", "");
			szSrcValue = szSrcValue.Replace("'", "");

			// 文字列を逆順番にチェックして、最初に数値が出たところを記録
			SrcPoint = szSrcValue.Length - 1;

			for (; SrcPoint >= 0; SrcPoint--)
			{
				if (szSrcValue[SrcPoint] >= '0' && szSrcValue[SrcPoint] <= '9')
				{
					break;
				}
			}

			// もし見つからなければ失敗とする
			if (SrcPoint < 0)
			{
				return false;
			}

			long tmp = 0;

			// 記録したところでバッサリ切り捨てる
			try
			{
				tmp = long.Parse(szSrcValue.Substring(0, SrcPoint + 1));
			}
			catch
			{
				return false;
			}
			// nDestValue is written only on success; on any failure it keeps the caller's value.
			nDestValue = tmp;

			return true;
		}

		public static string TruncateText(string text, int DecimalPlaces)
		{
			// Cuts extra decimals without rounding: "3.14159" with 2 gives a point position of 2
			// and five digits after it, so Substring(0, 4) returns "3.14". A negative count, or
			// text without a point, returns the text unchanged; a count of 0 keeps the point, as
			// in "3.".
			int iDecimalPointPos = text.IndexOf(".") + 1;

			if (DecimalPlaces < 0)
			{
				return text;
			}
			if (iDecimalPointPos > 0 && text.Length - iDecimalPointPos > DecimalPlaces)
			{
				text = text.Substring(0, iDecimalPointPos + DecimalPlaces);
			}

			return text;
		}

		public RemoteLanguage.Mode getLanguageMode()
		{
			return m_Platform.RmtLangMode;
		}

		// トレース(GH-J)用のコマンドを取得します
		public string GetTraceQryString(string QueryString)
		{
			string QrStr = "***";

			if (QueryString != "G" && QueryString != "H" && QueryString != "I" && QueryString != "J")
			{
				QrStr = "TR" + QueryString;
			}
			else
			{
				QrStr = QueryString;
			}

			return QrStr;
		}

		// トレース(GH-J)用のコマンドを取得します(Y単位のときはGを除く)
		public string GetTraceQryStringY(string QueryString)
		{
			string QrStr = "***";

			if (QueryString != "H" && QueryString != "I" && QueryString != "J")
			{
				QrStr = "TR" + QueryString;
			}
			else
			{
				QrStr = QueryString;
			}
			return QrStr;
		}

		public decimal ChangeQryMeter(decimal num)
		{
			// Divides by 1e9; for example 1550 becomes 0.00000155.
			num = num / 1000000000;
			return num;
		}

		// 小数のnmをmに変換
		protected string ConvertNMtoM(string num)
		{
			string ret = num;
			// Outside Native mode the value is divided by 1e9 and written in signed exponent form,
			// so "1550" gives "+1.55000000E-006"; in Native mode the text is returned unchanged.
			// decimal.Parse uses the current culture and throws on text it cannot read.
			if (getLanguageMode() != RemoteLanguage.Mode.Native)
			{
				decimal tmp = decimal.Parse(num);
				// nの実数値なので正しい書式に変更
				tmp = tmp / 1000000000;
				ret = tmp.ToString("+0.00000000E+000;-0.00000000E+000");
			}
			return ret;
		}

		// 小数のTHzをHzに変換
		protected string ConvertTHZtoHZ(string num)
		{
			string ret = num;
			// Same pattern, but multiplying by 1e12: "193.4" gives "+1.93400000E+014".
			if (getLanguageMode() != RemoteLanguage.Mode.Native)
			{
				decimal tmp = decimal.Parse(num);
				// Tの実数値なので正しい書式に変更
				tmp = tmp * 1000000000000;
				ret = tmp.ToString("+0.00000000E+000;-0.00000000E+000");
			}
			return ret;
		}

		// dbなどすでに小数点になっている単位を技術言語にあわせ指数表記に変換
		protected string ConvertDB(string num)
		{
			string ret = num;
			// Only reformats, with no scaling: "-3.5" gives "-3.50000000E+000".
			if (getLanguageMode() != RemoteLanguage.Mode.Native)
			{
				ret = decimal.Parse(num).ToString("+0.00000000E+000;-0.00000000E+000");
			}
			return ret;
		}

		// 小数のsをfsに変換
		protected string ConvertSectoFemt(string num)
		{
			string ret = num;
			if (getLanguageMode() != RemoteLanguage.Mode.Native)
			{
				decimal tmp = decimal.Parse(num);
				// sの実数値なので正しい書式に変更
				tmp = tmp / 1000000000000000;
				ret = tmp.ToString("+0.00000000E+000;-0.00000000E+000");
			}
			return ret;
		}

		// 小数のWatt系をWに変換
		protected string ConvertWatt(string num, string pre)
		{
			string ret = num;
			if (getLanguageMode() != RemoteLanguage.Mode.Native)
			{
				// Prefix matching is case-sensitive, so "M" multiplies by 1e6 while "m" divides by
				// 1e3. Any unlisted prefix leaves the value unscaled. Example: "250" with "u"
				// gives "+2.50000000E-004".
				decimal tmp = decimal.Parse(num);
				// Wattの実数値なので正しい書式に変更
				switch (pre)
				{
					case "G":
						tmp = tmp * 1000000000;
						break;
					case "M":
						tmp = tmp * 1000000;
						break;
					case "k":
						tmp = tmp * 1000;
						break;
					case "m":
						tmp = tmp / 1000;
						break;
					case "u":
					case "µ":
						tmp = tmp / 1000000;
						break;
					case "n":
						tmp = tmp / 1000000000;
						break;
					case "p":
						tmp = tmp / 1000000000000;
						break;
					case "f":
						tmp = tmp / 1000000000000000;
						break;
					case "a":
						tmp = tmp / 1000000000000000000;
						break;
				}
				ret = tmp.ToString("+0.00000000E+000;-0.00000000E+000");
			}
			return ret;
		}

		// パラメータの中からトレースのコマンド文字列番号がTRAのTRをA、TRBのTRをBに変えるためのフックです
		public long GetTraceScpiCmd(int no, string cmd)
		{
			// cmd must not be empty, because Buf[0] is read without a length check. After one
			// leading colon is dropped, the path is split on colons. With exactly no parts the
			// selected trace from EP_SWEEP_SELECTTRACE is used, with no + 1 parts the last part
			// picks trace 0 to 9, and any other count returns -1. Example: ":X:Y:TRB" with no 2
			// gives 1.
			long ret = -1;
			string Buf = cmd;
			// 先頭が:の場合にトリムする
			if (Buf[0] == ':')
			{
				Buf = Buf.Remove(0, 1);
			}
			// :で分割する
			string[] strData = Buf.Split(new char[] { ':' });
			if (strData.Length == no)
			{
				// 選択中トレースになります
				ret = DocParamLib.GetInstance().GetParamValue(ParamDef.EP_SWEEP_SELECTTRACE);
			}
			else if (strData.Length == no + 1)
			{
				// 指定するトレースになります
				switch (cmd.Substring(cmd.Length - strData[no].Length))
				{
					// The text matched here is the tail of cmd as long as the last split part.
					// Matching is exact and case-sensitive, so "trb" or an unknown name falls to
					// 0.
					case "TRA":
					case "A":
						ret = 0;
						break;
					case "TRB":
					case "B":
						ret = 1;
						break;
					case "TRC":
					case "C":
						ret = 2;
						break;
					case "TRD":
					case "D":
						ret = 3;
						break;
					case "TRE":
					case "E":
						ret = 4;
						break;
					case "TRF":
					case "F":
						ret = 5;
						break;
					case "TRG":
					case "G":
						ret = 6;
						break;
					case "TRH":
					case "H":
						ret = 7;
						break;
					case "TRI":
					case "I":
						ret = 8;
						break;
					case "TRJ":
					case "J":
						ret = 9;
						break;
					default:    //デフォルトはTRAとなる 
						ret = 0;
						break;
				}
			}
			return ret;
		}

		// パラメータの中からトレースのコマンド文字列番号がTRA?のTRをA、TRB?のTRをBに変えるためのフックです
		public long GetTraceScpiCmdQuery(int no, string cmd)
		{
			// Same mapping as GetTraceScpiCmd, except that each name must end with a question
			// mark; a name without one falls to the default 0.
			long ret = -1;
			string Buf = cmd;
			// 先頭が:の場合にトリムする
			if (Buf[0] == ':')
			{
				Buf = Buf.Remove(0, 1);
			}
			// :で分割する
			string[] strData = Buf.Split(new char[] { ':' });
			if (strData.Length == no)
			{
				// 選択中トレースになります
				ret = DocParamLib.GetInstance().GetParamValue(ParamDef.EP_SWEEP_SELECTTRACE);
			}
			else if (strData.Length == no + 1)
			{
				// 指定するトレースになります
				switch (cmd.Substring(cmd.Length - strData[no].Length))
				{
					case "TRA?":
					case "A?":
						ret = 0;
						break;
					case "TRB?":
					case "B?":
						ret = 1;
						break;
					case "TRC?":
					case "C?":
						ret = 2;
						break;
					case "TRD?":
					case "D?":
						ret = 3;
						break;
					case "TRE?":
					case "E?":
						ret = 4;
						break;
					case "TRF?":
					case "F?":
						ret = 5;
						break;
					case "TRG?":
					case "G?":
						ret = 6;
						break;
					case "TRH?":
					case "H?":
						ret = 7;
						break;
					case "TRI?":
					case "I?":
						ret = 8;
						break;
					case "TRJ?":
					case "J?":
						ret = 9;
						break;
					default:    //デフォルトはTRAとなる 
						ret = 0;
						break;
				}
			}
			return ret;
		}

		// 指定しているCommandがCalculateのものにあるか
		public int isCalculateNum(string cmd)
		{
			// Tests "1:" through "6:" in that order and returns the first hit as a 0-based index.
			// For example, "X3:Y" gives 2, and a command holding both "2:" and "5:" gives 1; if
			// none is found the result is -1.
			if (cmd.IndexOf("1:") != -1)
				return 0;
			if (cmd.IndexOf("2:") != -1)
				return 1;
			if (cmd.IndexOf("3:") != -1)
				return 2;
			if (cmd.IndexOf("4:") != -1)
				return 3;
			if (cmd.IndexOf("5:") != -1)
				return 4;
			if (cmd.IndexOf("6:") != -1)
				return 5;

			return -1;
		}

		public void setStatusAP_LED(int val)
		{
			// These four setters write the given value straight into the matching platform field.
			m_Platform.m_AP_LED = val;
		}
		public void setStatusAP_WDM(int val)
		{
			m_Platform.m_AP_WDM = val;
		}
		public void setStatusANA_PWR(int val)
		{
			m_Platform.m_ANA_PWR = val;
		}
		public void setStatusANA_THR(int val)
		{
			m_Platform.m_ANA_THR = val;
		}
	}  // public class ParseBaseParam
}  // namespace OsaDocument
