/*
 * Parses and reports the linear level scale setting. PreProcess reads one text argument and starts
 * from a default unit set by the level scale kind in DocParamLib. It then splits any explicit
 * suffix, checks it against that kind, and replaces msg.Obj with one long scaled by ConvertToPW
 * under message id 0x88. GetQueryString reads the matching stored parameter back as text, and
 * outside English mode reshapes it for some commands. In JAPANESE_MODE, PreProcess may first
 * overwrite the argument depending on the remote command text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	internal class ParseParamLinearScale : ParseBaseParam
	{
		protected ParamBaseDoc[] m_ParamArray;

		//====================================================================
		//	Constructor and destructor.
		//====================================================================
		public ParseParamLinearScale( long id) : base(id)
		{
            m_ParamArray = m_Osa.SaParamArray;
		}

		//====================================================================
		//	Public methods.
		//====================================================================
		public override ReturnStatus PreProcess( ref DocMsg msg )
		{
			ReturnStatus	status = ReturnStatus.NG;
			ArrayList		arObj, arResult;
			string			str, strUnit;
			string[]		strUnits = new string[]{ "PCT", "MW", "UW", "NW", "PW", "W" };
			double			data;
			int				i;
			bool			res = false;
			double			dMin = 0.1;
			double			dMax = 999.9;

			strUnit = null;

            // The TRACE:Y:SCALE:LINEAR test takes the long or short form, since && binds tighter
            // than ||. A match replaces the first argument with the current query text, so the
            // current setting is parsed again. Otherwise a POW command gets the same substitution,
            // and a SPAC command gets 1MW or 10PCT by scale kind; SPAC wins if both match. arObj1
            // and arObj2 are the same list, so each write edits msg.Obj in place.
            if (this.getLanguageMode() == RemoteLanguage.Mode.JAPANESE_MODE)
            {
                ArrayList arObj1, arObj2;
                arObj1 = (ArrayList)msg.Obj;
                arObj2 = (ArrayList)msg.Obj;
                if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("TRACE") >= 0 && ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":Y") >= 0 && ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":SCALE") >= 0 && ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":LINEAR") >= 0
                  || ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("TRAC") >= 0 && ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":Y") >= 0 && ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":SCAL") >= 0 && ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":LIN") >= 0)
                {
                    string strValue = GetQueryString(ref msg);
                    arObj1[0] = strValue;
                    msg.Obj = arObj1;
                }
                else
                {
                    if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("POW") >= 0)
                    {
                        string strValue1 = this.GetQueryString(ref msg);
                        arObj2[0] = strValue1;
                        msg.Obj = arObj2;
                    }
                    if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("SPAC") >= 0)
                    {
                        LevelScaleKind kind = DocParamLib.GetInstance().GetLevelScaleKind();
                        string strValue2 = "";
                        if (kind == LevelScaleKind.POW || kind == LevelScaleKind.DBM)
                        {
                            strValue2 = "1MW";
                        }
                        else if (kind == LevelScaleKind.REF_LVL || kind == LevelScaleKind.SPAN_LVL)
                        {
                            strValue2 = "10PCT";
                        }
                        arObj2 = (ArrayList)msg.Obj;
                        arObj2[0] = strValue2;
                        msg.Obj = arObj2;
                    }
                }
            }

			if ( msg == null ) {
				OutputError( ErrorCode.DocParserInternalError );
				return status;
			}
			if ( (arObj = (ArrayList)msg.Obj) == null ) {
				OutputError( ErrorCode.DocParserInternalError );
				return status;
			}
			if ( arObj.Count != 1 ) {
				OutputError( ErrorCode.DocParserNoParameterError );
				return status;
			}

			if ( (str = (string)arObj[0]) == null ) {
				OutputError( ErrorCode.DocParserInternalError );
				return status;
			}

			// Convert to upper case
			str = str.ToUpper();

			// The starting unit decides how a bare number is read: empty on POW and DBM kinds, PCT
			// on REF_LVL and SPAN_LVL. Other kinds are rejected.
			LevelScaleKind lvlScaleKind = DocParamLib.GetInstance().GetLevelScaleKind();
			if (lvlScaleKind == LevelScaleKind.POW || lvlScaleKind == LevelScaleKind.DBM)
			{
				strUnit = "";
			}
			else if (lvlScaleKind == LevelScaleKind.REF_LVL)
			{
				strUnit = "PCT";
			}
			else if (lvlScaleKind == LevelScaleKind.SPAN_LVL)
			{
				strUnit = "PCT";
			}
			else {
				OutputError(ErrorCode.DocParserInternalError);
				return ReturnStatus.NG;
			}

			// Split unit
			//日本語対応変更
            for ( i=0; i<strUnits.Length; i++ ) {
				if ( str.EndsWith( strUnits[i] ) ) {
					strUnit = strUnits[i];
					str = str.Remove( str.Length-strUnit.Length, strUnit.Length );
					break;
				}
			}

			// On power kinds, an explicit watt unit turns on the range check, while a bare number
			// is taken as MW without one. PCT is rejected there. Percent kinds accept only PCT,
			// which a bare number already has.
			if (lvlScaleKind == LevelScaleKind.POW || lvlScaleKind == LevelScaleKind.DBM)
			{
				if (strUnit == "W" || strUnit == "MW" || strUnit == "UW" ||
							strUnit == "NW" || strUnit == "PW")
				{
					// truncation
					str = TruncateText(str, 1);
					res = true;
				}
				else if (strUnit == "")
				{
					// truncation
					str = TruncateText(str, 9);
					strUnit = "MW";
				}
				else
				{
					OutputError(ErrorCode.DocParserInternalError);
					return ReturnStatus.NG;
				}
			}
			else if (lvlScaleKind == LevelScaleKind.REF_LVL || lvlScaleKind == LevelScaleKind.SPAN_LVL)
			{
				if (strUnit != "PCT")
				{
					OutputError(ErrorCode.DocParserInternalError);
					return ReturnStatus.NG;
				}
			}

			try {
				// Double.Parse uses the current culture. Any failure, including empty number text,
				// is reported as an invalid number string.
				data = Double.Parse( str );
			}
			catch  {
				OutputError( ErrorCode.DocParserInvalidNumberStringError );
				return status;
			}
			if (res)
			{
				// The 0.1 to 999.9 limits apply to the number as typed in its own unit, so 1000UW
				// fails while 1MW passes.
				if (data < dMin || dMax < data)
				{
					string strComment = "Max limit = " + dMax.ToString() + "\nMin limit = " + dMin.ToString();
					OutputError(strComment, ErrorCode.DocParserAmplitdeScaleOutOfRange);
					return status;
				}
			}

			msg.SaDocMsgKind = DocMsgKind.Parameter;
			msg.ID = 0x88;

			arResult = new ArrayList();
			// For example, 2.5MW gives 2.5e10 and 50PCT gives 500. The long cast drops any
			// fraction.
			arResult.Add( (long)ConvertToPW((decimal)data, strUnit) );
			msg.Obj = arResult;

			return ReturnStatus.OK;
		}


		public override string GetQueryString( ref DocMsg msg)
		{
			string	strRet = "***";
			long	lData;
			string	strUnits = null;

			if (m_ParamArray == null)
			{
				OutputError(ErrorCode.DocParserInternalError);
				throw new Exception();
			}

			

			LevelScaleKind mode = DocParamLib.GetInstance().GetLevelScaleKind();
			// Power kinds format the stored value with a unit prefix, replace the micro sign with
			// U, upper-case it and append the parameter's unit.
			if (mode == LevelScaleKind.POW || mode == LevelScaleKind.DBM)
			{
				DocParamLib param = DocParamLib.GetInstance();
				strRet = OsaClassLibrary.OSACommonDef.GetDesignatedDispResoString(param.GetParamDouble(ParamDef.PWRLVLSCL_PW_PER_DIV), ref strUnits, 1);
				strUnits = strUnits.Replace("µ", "U");
				strUnits = strUnits.ToUpper() + param.GetParamUnit(ParamDef.PWRLVLSCL_PW_PER_DIV);
				strRet += strUnits;
			}
			else if (mode == LevelScaleKind.REF_LVL) {

				// Percent values are stored times 10, so integer division restores the number but
				// drops its fraction: a stored 125 reads back as 12PCT.
				lData = ((DocParamNum)m_ParamArray[(long)ParamDef.PWRLVLSCL_RL_PCT_PER_DIV]).Value / 10;
				strUnits = "PCT";
				strRet = lData.ToString() + strUnits;
			}
			else if (mode == LevelScaleKind.SPAN_LVL) {

				lData = ((DocParamNum)m_ParamArray[(long)ParamDef.PWRLVLSCL_SL_PCT_PER_DIV]).Value / 10;
				strUnits= "PCT";
				strRet = lData.ToString() + strUnits;
			}
			else {
				OutputError(ErrorCode.DocParserInternalError);
				throw new Exception();
			}




            //日本語対応条件追加 テキストで返す
            if (this.getLanguageMode() != RemoteLanguage.Mode.ENGLISH_MODE)
            {
                {

                    // A POW command turns a reply of exactly LIN or LOG into W or DBM.
                    // DISP:TRAC:Y1:BLEV with a watt unit strips the unit and converts the number
                    // to watts in scientific form: 500UW gives +5.00000000E-004. Double.Parse
                    // throws if the remainder is not numeric.
                    if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("POW") >= 0)
                    {

                        if (strRet == "LIN")
                        {
                            strRet = "W";
                        }
                        else if (strRet == "LOG")
                        {
                            strRet = "DBM";
                        }
                    }
                    else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf("DISP") >= 0 && ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":TRAC") >= 0 && ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":Y1") >= 0 && ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":BLEV") >= 0 && strUnits != "PCT")
                    {

                        strRet = strRet.Replace(strUnits, "");
                        double dResult = Double.Parse(strRet);
                        switch (strUnits)
                        {
                            case "MW": dResult /= 1000.0; break;
                            case "UW": dResult /= 1000000.0; break;
                            case "NW": dResult /= 1000000000.0; break;
                            case "PW": dResult /= 1000000000000.0; break;
                            case "W":
                            default: break;
                        }
                        strRet = dResult.ToString("+0.00000000E+000;-0.00000000E+000");
                    }

                }
            }
			

			return strRet;
		}

		/// <summary>
		/// The multiplier is the unit's size in picowatts times 10. PW and anything else get 10,
		/// which is how PCT values end up stored times 10.
		/// </summary>
		private decimal ConvertToPW(decimal data, string unit)
		{
			decimal retVal;
			if (unit == "W")
			{
				retVal = 10000000000000;
			}
			else if (unit == "MW")
			{
				retVal = 10000000000;
			}
			else if (unit == "UW")
			{
				retVal = 10000000;
			}
			else if (unit == "NW")
			{
				retVal = 10000;
			}
			else {// PW
				retVal = 10;
			}
			return data * retVal;
		}
	}
}
