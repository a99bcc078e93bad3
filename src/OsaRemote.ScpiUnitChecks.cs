/*
 * Normalises the first element of a SCPI parameter list for SET messages. It strips a unit suffix,
 * scales the number to one fixed unit and writes it back as a string, for dB, power, time and
 * length-style values. Each converter reads param[0] and picks a unit by substring search, testing
 * longer suffixes before the single letters they contain. It leaves the list as it was when the
 * message is not a SET or the number fails to parse. Further helpers detect watt suffixes and
 * signed exponents, and remove a queued INIT:IMM:SEQ entry from the shared async command list when
 * another INIT:IMM:SEQ command arrives.
 */
using System;
using System.Collections.Generic;

using System.Collections;
using System.Globalization;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	/// <summary>
	/// リモートコントロールステーションクラス
	/// </summary>
	public partial class OsaRemote : BaseRemote
	{
		/// <summary>
		/// Holds a command string together with its DocMsg as one value.
		/// </summary>
		public struct ScpiConbi
		{
			public string Cmd;
			public DocMsg Msg;
		};

		/// <summary>
		/// SCPI_check_Unit_Db_S
		/// dB系パラメータの単位チェック
		/// </summary>
		/// <param name="param">ArrayList</param>
		/// <param name="msg">DocMsg</param>
		/// <param name="iKind">0:OTHERS,1=DBM,2=DB</param>
		/// <returns></returns>
		private ArrayList SCPI_check_Unit_Db_S(ArrayList param, DocMsg msg, int iKind)
		{
			// Only SET messages carry a value to normalise; queries and other kinds return the
			// list exactly as received.
			if (msg.SaDocMsgKind != DocMsgKind.SET)
				return param;

			string sWorkString;
			string sEOI = "";
			Double fDoubleVal;
			// iKind only chooses the suffix when the input has none; a DBM or DB found in the text
			// below overrides this choice.
			if (iKind == 1)
			{
				sEOI = "DBM";
			}
			else if (iKind == 2)
			{
				sEOI = "DB";
			}

			{
				DocParamLib tempVar = DocParamLib.GetInstance();
			}

			sWorkString = param[0].ToString();

			// DBM must be tested before DB because every DBM string also contains DB. The suffix
			// is assumed to end the string: the last three characters are cut wherever IndexOf
			// found the match. Example: "-10DBM" with iKind 2 parses -10 and is written back as
			// "-10DBM".
			if (sWorkString.IndexOf("DBM") >= 0)
			{
				sEOI = "DBM";
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 3);
				// Parsing uses NumberStyles.Float with the current culture; on failure the list is
				// returned with param[0] still holding its original text.
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
			}
			else if (sWorkString.IndexOf("DB") >= 0)
			{
				sEOI = "DB";
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 2);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
			}    //付けてなければ入力は入力だけと判定する
			else
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
			}
			// The parsed value replaces param[0] in place, and the same list instance is returned,
			// so the caller's list is modified as well.
			param.RemoveAt(0);
			string sets = fDoubleVal.ToString();

			// With iKind 0 the number is written with no unit, even when the input had one; for
			// example "3DB" becomes "3".
			if (iKind != 0)
				sets += sEOI;

			param.Insert(0, sets);
			return param;
		}

		/// <summary>
		/// SCPI_check_Unit_Lin_S
		/// lin系パラメータの単位チェック
		/// </summary>
		/// <param name="param">ArrayList</param>
		/// <param name="msg">DocMsg</param>
		/// <returns></returns>
		private ArrayList SCPI_check_Unit_Lin_S(ArrayList param, DocMsg msg)
		{
			// Delegates with iKind 0, so the result is a bare number with no unit suffix.
			return SCPI_check_Unit_Lin_S(param, msg, 0);
		}

		/// <summary>
		/// SCPI_check_Unit_Lin_S
		/// lin系パラメータの単位チェック
		/// </summary>
		/// <param name="param">ArrayList</param>
		/// <param name="msg">DocMsg</param>
		/// <param name="iKind">0 = 単位なし, 1 = MW付き</param>
		/// <returns></returns>
		private ArrayList SCPI_check_Unit_Lin_S(ArrayList param, DocMsg msg, int iKind)
		{
			if (msg.SaDocMsgKind != DocMsgKind.SET)
				return param;

			{
				DocParamLib tempVar = DocParamLib.GetInstance();
			}

			string sWorkString = param[0].ToString();

			double fDoubleVal;
			// Every branch converts to milliwatts: MW stays as is, UW /1e3, NW /1e6, PW /1e9, W
			// ×1e3, and a bare number is taken as watts (×1e3). The two-letter suffixes come first
			// because each contains W. Example: "250UW" becomes 0.25.
			if (sWorkString.IndexOf("MW") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 2);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
			}
			else if (sWorkString.IndexOf("UW") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 2);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				fDoubleVal = fDoubleVal / 1000;
			}
			else if (sWorkString.IndexOf("NW") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 2);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				fDoubleVal = fDoubleVal / 1000000;
			}
			else if (sWorkString.IndexOf("PW") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 2);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				fDoubleVal = fDoubleVal / 1000000000;
			}
			else if (sWorkString.IndexOf("W") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 1);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				fDoubleVal = fDoubleVal * 1000;
			}
			else
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				else
					fDoubleVal = fDoubleVal * 1000;
			}

			param.RemoveAt(0);

			string setStr = fDoubleVal.ToString();

			// iKind 1 appends MW to the milliwatt value; for example "2W" becomes "2000MW".
			if (iKind == 1)
				setStr += "MW";

			param.Insert(0, setStr);
			return param;
		}

		/// <summary>
		/// SCPI_check_Unit_Sec_S
		/// sec系パラメータの単位チェック
		/// </summary>
		/// <param name="param">ArrayList</param>
		/// <param name="msg">DocMsg</param>
		/// <returns></returns>
		private ArrayList SCPI_check_Unit_Sec_S(ArrayList param, DocMsg msg)
		{
			if (msg.SaDocMsgKind != DocMsgKind.SET)
				return param;

			string sWorkString;
			double fDoubleVal;
			decimal iLongVal = 0;

			{
				DocParamLib tempVar = DocParamLib.GetInstance();
			}
			sWorkString = param[0].ToString();

			// Every branch yields microseconds: MS ×1e3, US ×1, NS /1e3, S ×1e6, and a bare number
			// is read as seconds. MS, US and NS are tested before S because each contains it. The
			// cast from double to decimal throws OverflowException for a value beyond decimal's
			// range.
			if (sWorkString.IndexOf("MS") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 2);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				iLongVal = (decimal)(fDoubleVal * 1000);
			}
			else if (sWorkString.IndexOf("US") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 2);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				iLongVal = (decimal)fDoubleVal;
			}
			else if (sWorkString.IndexOf("NS") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 2);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				iLongVal = (decimal)(fDoubleVal / 1000);
			}
			else if (sWorkString.IndexOf("S") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 1);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				iLongVal = (decimal)(fDoubleVal * 1000000);
			}
			else
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				else
					iLongVal = (decimal)(fDoubleVal * 1000000);
			}
			// The microsecond count is scaled by 100 before it is stored; for example "2MS" gives
			// 2000 and then the string "200000".
			iLongVal = iLongVal * 100;

			param.RemoveAt(0);
			param.Insert(0, iLongVal.ToString());
			return param;
		}

		/// <summary>
		/// SCPI_check_Unit_Meter_S
		/// metter系パラメータの単位チェック
		/// </summary>
		/// <param name="param">ArrayList</param>
		/// <param name="msg">DocMsg</param>
		/// <returns></returns>
		private ArrayList SCPI_check_Unit_Meter_S(ArrayList param, DocMsg msg)
		{
			// Delegates with mul 10, so the scaled value is written multiplied by ten.
			return SCPI_check_Unit_Meter_S(param, msg, 10);
		}

		/// <summary>
		/// SCPI_check_Unit_Meter_S
		/// metter系パラメータの単位チェック
		/// </summary>
		/// <param name="param">ArrayList</param>
		/// <param name="msg">DocMsg</param>
		/// <param name="mul">
		///	0：入力値には倍数がかからない
		/// 10：入力値に10がかかる
		///	100：入力値に100がかかる
		///	1000000：入力値に1e+6がかかる
		///	1000000000：入力値に1e+9がかかる
		/// </param>
		/// <returns></returns>
		private ArrayList SCPI_check_Unit_Meter_S(ArrayList param, DocMsg msg, long mul)
		{
			if (msg.SaDocMsgKind != DocMsgKind.SET)
				return param;

			string sWorkString;
			double fDoubleVal;
			decimal iLongVal = 0;

			{
				DocParamLib tempVar = DocParamLib.GetInstance();
			}
			sWorkString = param[0].ToString();

			// Each branch applies its own factor: UM ×1e3, NM ×1, PM /1e3, A /1e9, M ×1e6, and a
			// bare number ×1e9. UM, NM and PM are tested before M because each contains it. UM,
			// NM, PM and A are cast to decimal before scaling, while M and the bare case scale in
			// double first.
			if (sWorkString.IndexOf("UM") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 2);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				iLongVal = ((decimal)fDoubleVal) * 1000;
			}
			else if (sWorkString.IndexOf("NM") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 2);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				iLongVal = (decimal)fDoubleVal;
			}
			else if (sWorkString.IndexOf("PM") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 2);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				iLongVal = ((decimal)fDoubleVal) / 1000;
			}
			else if (sWorkString.IndexOf("A") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 1);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				iLongVal = ((decimal)fDoubleVal) / 1000000000;
			}
			else if (sWorkString.IndexOf("M") >= 0)
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length - 1);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				iLongVal = (decimal)(fDoubleVal * 1000000);
			}
			else
			{
				sWorkString = sWorkString.Substring(0, sWorkString.Length);
				if (Double.TryParse(sWorkString, NumberStyles.Float, null, out fDoubleVal) == false)
					return param;
				else
					iLongVal = (decimal)(fDoubleVal * 1000000000);
			}

			// A mul of 0 leaves the value unscaled; any other value multiplies it. Example:
			// "1550NM" with the default mul of 10 becomes "15500".
			if (mul != 0)
				iLongVal = iLongVal * mul;

			param.RemoveAt(0);
			param.Insert(0, iLongVal.ToString());
			return param;
		}

		/// <summary>
		/// ScpiMeasClear
		/// </summary>
		public void ScpiMeasClear()
		{
			// Resets m_MemoryReal, the SCPI sweep mode and both auto settings to 0.
			m_MemoryReal = 0;
			m_ScpiSweepMode = 0;    // FREERUN
			m_ScpiPKCauto = 0;    // [OFF]
			m_ScpiPKLauto = 0;
		}

		// 単位チェック
		private Boolean isWat(string str,ref string unit)
		{
			Boolean ret = false;
			// Reports the first watt suffix found, testing MW, UW, NW and PW before W because each
			// contains W. When the result is false, unit is left untouched.
			if(str.IndexOf("MW") >= 0)
			{
				unit = "MW";
				ret = true;
			}
			else if(str.IndexOf("UW") >= 0)
			{
				unit = "UW";
				ret = true;
			}
			else if(str.IndexOf("NW") >= 0)
			{
				unit = "NW";
				ret = true;
			}
			else if(str.IndexOf("PW") >= 0)
			{
				unit = "PW";
				ret = true;
			}
			else if(str.IndexOf("W") >= 0)
			{
				unit = "W";
				ret = true;
			}
			return ret;
		}

		// 単位チェック
		private Boolean isExp(string str)
		{
			// Only signed exponents count: "1E-08" is detected, but "1E8" is not, and a lowercase
			// e is never matched.
			if(str.IndexOf("E+") >= 0 || str.IndexOf("E-") >= 0)
			{
				return true;
			}
			return false;
		}

		// 指数表記(1.000000E-008)を浮動小数点表記(1.0E-08)に変換
		private ArrayList covertExpToFloat(ArrayList param, DocMsg msg,string unit)
		{
			if (msg.SaDocMsgKind != DocMsgKind.SET)
				return param;
			{
				DocParamLib tempVar = DocParamLib.GetInstance();
			}
			string sWorkString = param[0].ToString();

			// The last unit.Length characters are cut off as the unit suffix, such as the one
			// isWat reports. A unit longer than the text makes Substring throw. Example:
			// "1.000000E-008MW" with unit "MW" is rewritten by double.ToString as "1E-08", without
			// the unit.
			sWorkString = sWorkString.Substring(0, sWorkString.Length - unit.Length);
			if (Double.TryParse(sWorkString, NumberStyles.Float, null, out double fDoubleVal) == false)
			{
				return param;
			}
			param.RemoveAt(0);
			string setStr = fDoubleVal.ToString();
			param.Insert(0, setStr);
			return param;
		}

		// 非同期コマンド実行中に同一コマンドが発行された場合はエラーにする
		private void RemoveArrayErrorAsyncCmdSCPI(string cmd)
		{
			// SCPIのみ判定するので、ローカルヘルプで実機状態で呼ばれた場合は何もしない
			if (m_ParseBaseParam.getLanguageMode() != AppMainPlatform.RemoteLanguage.Mode.SCPI)
				return;

			// 非同期はSCPIのみ
			// SCPIのみのモードのときはm_asyncCmdArrayが使われている
			// 再度入ってこないようにロックしておく
			lock (m_asyncCmdArray)
			{
				// Only the most recent queued entry is compared with cmd; earlier entries are not
				// examined.
				int iCount = m_asyncCmdArray.Count;
				string lastQueList = string.Empty;

				if (iCount > 0)
				{
					// list内のコマンドと同一
					lastQueList = (string)m_asyncCmdArray[iCount - 1];

					// Unless both the last entry and cmd are INIT:IMM:SEQ forms, nothing is
					// removed.
					if (!ScpiCmdErrChk(lastQueList, cmd))
					{
						return;
					}

					// The queued INIT:IMM:SEQ entry is removed from the end of the shared list
					// while the lock is still held.
					if (ScpiCmdDelChk(lastQueList))
					{
						m_asyncCmdArray.RemoveAt(iCount - 1);
					}
				}
			}

		}

		/// <summary>
		/// Returns true only when both commands, after one leading colon is dropped, split into
		/// exactly three colon-separated parts that contain INIT, IMM and SEQ in that order. These
		/// are case-sensitive substring matches, so ":INITiate:IMMediate:SEQuence" matches while
		/// "INIT:IMM" or lowercase forms do not. An empty string makes the indexer throw, and the
		/// catch turns that into false.
		/// </summary>
		private Boolean ScpiCmdErrChk(string QueEndStr, string InputCmdStr)
		{
			Boolean ret = false;

			try
			{
				// 先頭が:の場合にトリムする
				if (QueEndStr[0] == ':')
				{
					QueEndStr = QueEndStr.Remove(0, 1);
				}

				if (InputCmdStr[0] == ':')
				{
					InputCmdStr = InputCmdStr.Remove(0, 1);
				}

				// :で分割する
				string[] que_strList = QueEndStr.Split(new char[] { ':' });
				if (que_strList.Length == 0)
				{
					return ret;
				}

				// :で単語毎に分割する
				string[] inputstrList = InputCmdStr.Split(new char[] { ':' });
				if (inputstrList.Length == 0)
				{
					return ret;
				}

				// コマンド数が違うのでコマンドが違う
				if (que_strList.Length != inputstrList.Length)
				{
					return ret;
				}

				// 両方がINIT:IMM:SEQの場合のみ受け付ける
				if (que_strList.Length == 3 &&
						inputstrList.Length == 3 &&
						que_strList[0].IndexOf("INIT") != -1 &&
						inputstrList[0].IndexOf("INIT") != -1 &&
						que_strList[1].IndexOf("IMM") != -1 &&
						inputstrList[1].IndexOf("IMM") != -1 &&
						que_strList[2].IndexOf("SEQ") != -1 &&
						inputstrList[2].IndexOf("SEQ") != -1)
				{
					ret = true;
				}
			}
			catch
			{
				// なにもしない
			}

			return ret;
		}

		/// <summary>
		/// Single-string version of the same three-part INIT, IMM, SEQ test, with the same handling
		/// of a leading colon and of an empty string.
		/// </summary>
		private Boolean ScpiCmdDelChk(string QueEndStr)
		{
			Boolean ret = false;

			try
			{
				// 先頭が:の場合にトリムする
				if (QueEndStr[0] == ':')
				{
					QueEndStr = QueEndStr.Remove(0, 1);
				}

				// :で分割する
				string[] que_strList = QueEndStr.Split(new char[] { ':' });
				if (que_strList.Length == 0)
				{
					return ret;
				}

				// INIT:IMM:SEQの場合のみ受け付ける
				if (que_strList.Length == 3 &&
						que_strList[0].IndexOf("INIT") != -1 &&
						que_strList[1].IndexOf("IMM") != -1 &&
						que_strList[2].IndexOf("SEQ") != -1)
				{
					ret = true;
				}
			}
			catch
			{
				// なにもしない
			}

			return ret;
		}
	}
}
