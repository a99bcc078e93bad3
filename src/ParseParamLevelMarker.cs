/*
 * Parses and reports the level of one of two markers, chosen by the id given at construction
 * (10034 or 10035). PreProcess takes one text argument, splits off a unit suffix and parses the
 * number. It then checks the suffix against the log/linear state and level scale kind held by the
 * shared DocParamLib instance, and replaces msg.Obj with a single scaled long and a message id.
 * GetQueryString goes the other way: GetQueryInfo picks a parameter, unit and number format for
 * the same scale state, and the stored value is formatted back to text. Outside English mode,
 * commands containing CALC, :LMAR and :Y get special handling in both directions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;

using AppMainPlatform;
using OsaClassLibrary;
using System.Globalization;


namespace OsaDocument
{
	internal class ParseParamLevelMarker : ParseBaseParam
	{
		/// <summary>
		/// Parameter table taken from m_Osa at construction. GetQueryString indexes it by ParamDef
		/// value and throws if it is null.
		/// </summary>
		protected ParamBaseDoc[] m_ParamArray;

		//====================================================================
		//	Constructor and destructor.
		//====================================================================
		public ParseParamLevelMarker( long id) : base(id)
		{
            m_ParamArray = m_Osa.SaParamArray;
		}

		//====================================================================
		//	Public methods.
		//====================================================================
		public override ReturnStatus PreProcess( ref DocMsg msg)
		{
			string str;
			string strUnit = "";
			decimal decData;

            // This check must come before the casts below. A missing message or argument list is
            // reported as an internal error, not as a missing parameter.
            if (msg == null || msg.Obj == null)
            {
                OutputError(ErrorCode.DocParserInternalError);
                return ReturnStatus.NG;
            }

            //日本語対応参照解除
            if (this.getLanguageMode() != RemoteLanguage.Mode.ENGLISH_MODE)
            {
                // For a command containing CALC, :LMAR and :Y, the leading element is dropped, so
                // the single-argument check below sees only the value. In English mode the list is
                // used as received.
                if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("CALC") != -1 &&
                    ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":LMAR") != -1 &&
                    ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":Y") != -1)
                {
                    ArrayList arRem = (ArrayList)msg.Obj;
                    arRem.RemoveAt(0);
                    msg.Obj = arRem;
                }
            }
            ArrayList arObj = (ArrayList)msg.Obj;
			if ( arObj.Count != 1 ) {
				OutputError( ErrorCode.DocParserNoParameterError );
				return ReturnStatus.NG;
			}

			str = (string)arObj[0];
			str = str.ToUpper();

			// GetUnit strips a recognised suffix and leaves strUnit empty if none matches, so
			// -12.5DBM becomes -12.5 with unit DBM. TruncateText runs after this, so it works on
			// the number text only.
			GetUnit( ref str, ref strUnit );

			// truncation
			str = TruncateText( str, 3 );

			try {
                if (this.getLanguageMode() != RemoteLanguage.Mode.ENGLISH_MODE)
                {
                    // NumberStyles.Any also accepts an exponent, currency symbol or thousands
                    // separators in the current culture. The English-mode call uses the default
                    // decimal style, which rejects text such as 1E-3.
                    decData = Decimal.Parse(str, NumberStyles.Any);
                }
                else
                {
                    decData = Decimal.Parse(str);
                }
			}
			catch  {
				OutputError( ErrorCode.DocParserInvalidNumberStringError );
				return ReturnStatus.NG;
			}

			// suffix check
			if ( ReturnStatus.NG == CheckSuffix( strUnit ) ) {
				OutputError( ErrorCode.DocParserInvalidSuffixError );
				return ReturnStatus.NG;
			}

			// dB, dBm and percent values are stored times 1000, so -12.5DBM becomes -12500. On a
			// linear POW scale the value goes through ConvertUnitToW instead.
			if ( DocParamLib.GetInstance().IsLogScale() ) {
				decData *= 1000;
			}
			else
			{
				if (DocParamLib.GetInstance().GetLevelScaleKind() == LevelScaleKind.POW)
				{
					decData = ConvertUnitToW(decData, strUnit);
				}
				else {
					decData *= 1000;
				}
			}


			// Any id other than the two accepted at construction is an internal error.
			if ( m_ID ==  10034 )
				msg.ID = 0x008C;
			else if ( m_ID == 10035 )
				msg.ID = 0x008D;
			else {
				OutputError( ErrorCode.DocParserInternalError );
				return ReturnStatus.NG;
			}

			msg.SaDocMsgKind = DocMsgKind.Parameter;
																		
			ArrayList arResult = new ArrayList();
			// The decimal-to-long cast drops any fraction toward zero and throws OverflowException
			// past the long range.
			arResult.Add( (long)decData );
			msg.Obj = arResult;
            return ReturnStatus.OK;
		}

		//====================================================================
		//	Private methods.
		//====================================================================
		private void	GetUnit( ref string strArg, ref string strUnit )
		{
			// W must stay last because every watt unit ends in W and the scan stops at the first
			// match; otherwise 5MW would split as 5M with unit W.
			string[] strUnits = new string[]{ "DBM", "DB", "PCT", "MW", "UW", "NW", "PW", "W" };
			foreach ( string s in strUnits ) {
				if ( strArg.EndsWith( s ) ) {
					strUnit = s;
					strArg = strArg.Remove( strArg.Length-strUnit.Length, strUnit.Length );
					return;
				}
			}
		}

		/// <summary>
		/// Log scales need DBM for the DBM kind and DB for the others. Linear scales need a watt
		/// unit for the POW kind and PCT for the others.
		/// </summary>
		private ReturnStatus CheckSuffix( string strUnit )
		{
            //日本語対応条件追加
            if (DocParamLib.GetInstance().IsLogScale())
            {
                if (DocParamLib.GetInstance().GetLevelScaleKind() == LevelScaleKind.DBM)
                {
                    if (strUnit != "DBM")
                    {
                        return ReturnStatus.NG;
                    }
                }
                else
                {
                    if (strUnit != "DB")
                    {
                        return ReturnStatus.NG;
                    }
                }

            }
            else
            {
                if (DocParamLib.GetInstance().GetLevelScaleKind() == LevelScaleKind.POW)
                {
                    if (strUnit != "W" && strUnit != "MW" && strUnit != "UW" &&
                    	strUnit != "NW" && strUnit != "PW") {
                        return ReturnStatus.NG;
                    }
                }
                else
                {
                    if (strUnit != "PCT")
                    {
                        return ReturnStatus.NG;
                    }
                }
            }

            return ReturnStatus.OK;
        }


		public override string GetQueryString( ref DocMsg msg )
		{
			string	strRet = "***";
			ParamDef param = 0;
			string unit;
			string format;
			long val;
			long res;

			unit = null;
			format = null;

			// A null table is reported and then thrown as a plain Exception instead of returning
			// the *** placeholder.
			if (m_ParamArray == null)
			{
				OutputError(ErrorCode.DocParserInternalError);
				throw new Exception();
			}

			if (!this.GetQueryInfo(ref param, ref unit, ref format))
				return strRet;
			DocParamNum ParamNum = (DocParamNum)this.m_ParamArray[(int)param];

			// The stored value divided by its resolution gives the number shown. For example,
			// Value -12500 with Resolution 1000 and format 0.000 gives -12.500DBM.
			val = ParamNum.Value;
			res = ParamNum.Resolution;

            //日本語対応
            if (unit == "PW")
            {
                // Watt values are formatted from the parameter's double value with a prefix
                // returned through unit. The micro sign becomes u before upper-casing, then the
                // parameter's own unit is appended.
                strRet = OsaClassLibrary.OSACommonDef.GetDesignatedDispResoString(DocParamLib.GetInstance().GetParamDouble(param), ref unit, 3);
				unit = unit.Replace("µ", "u");
				strRet = strRet + unit.ToUpper() + ParamNum.Unit;

			}
			else
			{
				strRet = ((decimal)(val) / (decimal)res).ToString(format) + unit;
			}

			//日本語対応条件追加
			if (this.getLanguageMode() != RemoteLanguage.Mode.ENGLISH_MODE)
			{
				// For these commands the reply becomes a bare number in +d.dddddddE+ddd form. Watt
				// text is converted to watts, dB text is only stripped of its unit, and PCT text
				// is left unchanged.
				if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("CALC") != -1 &&
					((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":LMAR") != -1 &&
					((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":Y") != -1)
				{
					if (strRet.IndexOf("W") != -1)
					{
						double dScale;
						// The prefixed units are tested before the bare W fallback because each
						// contains W. For example, 2.5MW gives 2.5 / 1e3 and is returned as
						// +2.50000000E-003.
						if (strRet.IndexOf("MW") != -1)
						{
							dScale = 1e3;
							strRet = strRet.Replace("MW", "");
						}
						else if (strRet.IndexOf("UW") != -1)
						{
							dScale = 1e6;
							strRet = strRet.Replace("UW", "");
						}
						else if (strRet.IndexOf("NW") != -1)
						{
							dScale = 1e9;
							strRet = strRet.Replace("NW", "");
						}
						else if (strRet.IndexOf("PW") != -1)
						{
							dScale = 1e12;
							strRet = strRet.Replace("PW", "");
						}
						else if (strRet.IndexOf("FW") != -1)
						{
							dScale = 1e15;
							strRet = strRet.Replace("FW", "");
						}
						else {
							dScale = 1;
							strRet = strRet.Replace("W", "");
						}
						double dValue;
						// If TryParse fails, dValue stays 0 and the reply is +0.00000000E+000.
						double.TryParse(strRet, NumberStyles.Float, null, out dValue);
						dValue /= dScale;
						strRet = dValue.ToString("+0.00000000E+000;-0.00000000E+000");
					}
					else if (strRet.IndexOf("DB") != -1)
					{
						if (strRet.IndexOf("DBM") != -1)
						{
							strRet = strRet.Replace("DBM", "");
						}
						else if (strRet.IndexOf("DB") != -1)
						{
							strRet = strRet.Replace("DB", "");
						}

						double dValue;
						double.TryParse(strRet, NumberStyles.Float, null, out dValue);
						strRet = dValue.ToString("+0.00000000E+000;-0.00000000E+000");
					}
				}

			}

			return( strRet );
		}

		//日本語対応追加
		/// <summary>
		/// Query情報を設定
		/// </summary>
		private bool GetQueryInfo(ref ParamDef param, ref string unit, ref string format)
		{
			// Uses GetQueryInfoMkrC for 10034 and GetQueryInfoMkrD for 10035. For any other id it
			// reports an internal error and throws, so it never returns false.
			if (this.m_ID == 10034)
				this.GetQueryInfoMkrC(ref param, ref unit, ref format);
			else if (this.m_ID == 10035)
				this.GetQueryInfoMkrD(ref param, ref unit, ref format);
			else
			{
				this.OutputError(ErrorCode.DocParserInternalError);
				throw new Exception();
			}
			return true;
		}

		/// <summary>
		/// Mkr C 用 Query設定情報を設定
		/// </summary>
		private void GetQueryInfoMkrC(ref ParamDef param, ref string unit, ref string format)
		{
            // Log scales report DBM for the DBM kind and DB otherwise. Linear scales report PW for
            // the POW kind and PCT otherwise. REF_LVL gets its own parameter in both cases.
            DocParamLib DpL = DocParamLib.GetInstance();
            bool isLog = DpL.IsLogScale();
			LevelScaleKind Kind = DpL.GetLevelScaleKind();
			if (isLog)
			{
				if (Kind == LevelScaleKind.DBM)
				{
					format = "0.000";
					unit = "DBM";
					param = ParamDef.DLTMK_LV_MKRC_DBM_LOG;
				}
                else if (Kind == LevelScaleKind.REF_LVL)
                {
                    format = "0.000";
                    unit = "DB";
                    param = ParamDef.DLTMK_LV_MKRC_DBR_LOG;
                }
                else
                {
                    format = "0.000";
                    unit = "DB";
                    param = ParamDef.DLTMK_LV_MKRC_DB_LIN_LOG;
                }
            }
			else
			{
				if (Kind == LevelScaleKind.POW)
				{
					format = "######0";
					unit = "PW";
					param = ParamDef.DLTMK_LV_MKRC_PW_LIN;
				}
				else if (Kind == LevelScaleKind.REF_LVL)
				{
					format = "0.000";
					unit = "PCT";
					param = ParamDef.DLTMK_LV_MKRC_PCTR_LIN;
				}
				else
				{
					format = "0.000";
					unit = "PCT";
					param = ParamDef.DLTMK_LV_MKRC_PCT_LIN_LIN;
				}
			}
		}

		/// <summary>
		/// Mkr D 用 Query設定情報を設定
		/// </summary>
		private void GetQueryInfoMkrD(ref ParamDef param, ref string unit, ref string format)
		{
            DocParamLib DpL = DocParamLib.GetInstance();
            bool isLog = DpL.IsLogScale();
			LevelScaleKind Kind = DpL.GetLevelScaleKind();
			if ( isLog ) {
				if (Kind == LevelScaleKind.DBM)
				{
					format = "0.000";
					unit = "DBM";
					param = ParamDef.DLTMK_LV_MKRD_DBM_LOG;
				}
                else if (Kind == LevelScaleKind.REF_LVL)
                {
                    format = "0.000";
                    unit = "DB";
                    param = ParamDef.DLTMK_LV_MKRD_DBR_LOG;
                }
                else
                {
                    format = "0.000";
                    unit = "DB";
                    param = ParamDef.DLTMK_LV_MKRD_DB_LIN_LOG;
                }
			}
			else {
				if (Kind == LevelScaleKind.POW)
				{
					format = "######0";
					unit = "PW";
					param = ParamDef.DLTMK_LV_MKRD_PW_LIN;
				}
				else if (Kind == LevelScaleKind.REF_LVL)
				{
					format = "0.000";
					unit = "PCT";
					param = ParamDef.DLTMK_LV_MKRD_PCTR_LIN;
				}
				else
				{
					format = "0.000";
					unit = "PCT";
					param = ParamDef.DLTMK_LV_MKRD_PCT_LIN_LIN;
				}
			}
		}
		/// <summary>
		/// 単位を統一にする
		/// </summary>
		private decimal ConvertUnitToW(decimal value, string unit)
		{
			// The result is the power in picowatts times 10000. For example, 2.5MW gives 2.5 ×
			// 10000 × 1e9 = 2.5e13. A null or unlisted unit keeps only the first factor.
			decimal retVal = value * 10000;

			if (unit != null)
			{
				unit.ToUpper();
				if (unit == "W")
				{
					retVal *= 1000000000000;
				}
				else if (unit == "MW")
				{
					retVal *= 1000000000;
				}
				else if (unit == "UW")
				{
					retVal *= 1000000;
				}
				else if (unit == "NW")
				{
					retVal *= 1000;
				}
				else if (unit == "PW")
				{
					retVal *= 1;
				}
			}

			return retVal;
		}

		//日本語対応変更
		private void reverseMWtoXW(ref string str, ref string unit)
		{

            // Only a linear POW scale is rewritten. Log scales and other kinds leave str and unit
            // untouched.
            if (DocParamLib.GetInstance().IsLogScale())
            {
                return; // do nothong
            }

            if (DocParamLib.GetInstance().GetLevelScaleKind() != LevelScaleKind.POW)
			{
				return;
			}

			// The milliwatt number picks a unit by range and is rescaled: 0.0005 becomes 500 with
			// NW. Values above 1000 keep the incoming unit but are still reformatted. Negative
			// values land in the PW branch. decimal.Parse throws on non-numeric text.
			decimal num = decimal.Parse(str, NumberStyles.Any);
			if (1 <= num && num <= 1000)
			{
				unit = "MW";
			}
			else if (0.001m <= num && num < 1)
			{
				num *= 1000;
				unit = "UW";
			}
			else if (0.000001m <= num && num < 0.001m)
			{
				num *= 1000 * 1000;
				unit = "NW";
			}
			else if (num < 0.000001m)
			{
				num *= 1000 * 1000 * 1000;
				unit = "PW";
			}
			str = num.ToString("0.0#######################");
		}
	}
}
