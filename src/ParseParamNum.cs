/*
 * Handles a numeric parameter that is stored as an integer scaled by a resolution. PreProcess only
 * checks the message and stamps it with the handler's own ID. GetQueryString reads the raw value
 * and the resolution from DocParamLib, divides them as decimals, and formats the quotient. GP-IB
 * uses a fixed-point format derived from the constructor's resolution. Other language modes use
 * scientific notation, with special handling for the peak label flag, the LD Irx search retry
 * value and four IDs that are divided further by one billion.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using System;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>Trãæ¿æ-: Parse ài - û.</summary>
    internal class ParseParamNum : ParseBaseParam
    {
		/// <summary>èÍ.</summary>
        private long m_Resolution = 1;
        
        /// <summary>constructor.</summary>
		/// <param name="id">: param ID</param>
        public ParseParamNum(long id)
            : base(id)
        {
			// When no resolution is passed in, it is looked up from the ParamDef that has the same
			// ID.
			this.m_Resolution = DocParamLib.GetInstance().GetResolution((ParamDef)id);
        }

        /// <summary>constructor.</summary>
        /// <param name="id">: param ID</param>
        /// <param name="resolution">: Í.</param>
        public ParseParamNum(long id, long resolution)
            : base(id)
        {
            this.m_Resolution = resolution;
        }

        /// <summary>ÊMois.</summary>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            if (msg == null)
            {
                OutputError(ErrorCode.E17008);
                return ReturnStatus.NG;
            }
            // The message is redirected to the ID this handler was built with, whatever ID it
            // arrived with.
            msg.ID = this.m_ID;
            return ReturnStatus.OK;
        }
        /// <summary>QOfl /
        /// <see cref="ParseBaseParam.GetQueryString"/> </summary>
        /// <returns>QOLñ</returns>
        public override string GetQueryString(ref DocMsg msg)
        {   
            long val = DocParamLib.GetInstance().GetParamValue(this.m_ID);
            // The divisor is fetched again here, while GetFormat uses m_Resolution. With the
            // two-argument constructor the two values can differ.
            long resolution = DocParamLib.GetInstance().GetResolution((ParamDef)this.m_ID);

            string format = this.GetFormat();

            // Anything other than GP-IB takes the SCPI-style branch below.
            RemoteLanguage.Mode mode = getLanguageMode();
            if (mode != RemoteLanguage.Mode.GP_IB)
            {
                if (msg.ID == (long)ParamDef.LabelPeak_ON_OFF) // outp
                {
                    // For LabelPeak_ON_OFF, the raw command text decides how the reply is shaped.
                    string cmd = ((OsaRemote)this.m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                    string value = ((decimal)val / (decimal)resolution).ToString(format);
                    // Any command containing "STA" gets an ON/OFF reply. Only the exact text
                    // "0.00" maps to OFF, which is the text GetFormat gives for a zero when
                    // m_Resolution is 100 (Log10 is 2, so the format is "0.00").
                    if (cmd.IndexOf("STA") >= 0)
                    {
                        if (value == "0.00")
                        {
                            return "OFF";
                        }
                        else
                        {
                            return "ON";
                        }
                    }
                    // Εä¨s¸¬F®
                    bool result = (cmd.IndexOf("SENS") != -1 && cmd.IndexOf(":CORR") != -1 && 
                                   cmd.IndexOf(":LEV") != -1 && cmd.IndexOf(":SHIF") != -1) ||
                                  (cmd.IndexOf("CALC") != -1 && cmd.IndexOf(":PAR") != -1 &&
                                   cmd.IndexOf(":POW") != -1 && cmd.IndexOf(":OFFS") != -1);
                    // Scientific notation is used only when the command holds all four of SENS,
                    // :CORR, :LEV and :SHIF, or all four of CALC, :PAR, :POW and :OFFS. Otherwise
                    // control falls through to the checks below.
                    if (result == true)
                    {
                        // The value is formatted, parsed back and formatted again, so it keeps
                        // only the decimals of the first format. For example, "1.50" becomes
                        // "+1.50000000E+000".
                        value = Double.Parse(value).ToString("+0.00000000E+000;-0.00000000E+000");
                        return value;
                    }
                }
                // CZ[¸îñ(LD Irx Search)
                if (msg.ID == (long)ParamDef.LdIrxSearchRetry)
                    return ((decimal)val / (decimal)resolution).ToString(format);
                // These four IDs are divided a further time by 1,000,000,000. For example, val
                // 1550000 with resolution 1000 gives 1550, then 1.55E-6, which prints as
                // "+1.55000000E-006".
                if ((msg.ID == (long)ParamDef.ResoEquivCal) ||
                    (msg.ID == (long)ParamDef.Aa2aCompe) ||
                    (msg.ID == (long)ParamDef.FrLightSourceWL) ||
                    (msg.ID == (long)ParamDef.LabelWlCalOffsetWavelength))
                    return ((decimal)val / (decimal)resolution / (decimal)(1000000000)).ToString("+0.00000000E+000;-0.00000000E+000");
                // Every other ID is printed in signed scientific notation. For example, val 12345
                // with resolution 100 gives "+1.23450000E+002".
                return ((decimal)val / (decimal)resolution).ToString("+0.00000000E+000;-0.00000000E+000");

            }
            else  // GP-IB
            {
                // GP-IB uses the fixed-point format. For example, val 12345 with resolution 1000
                // gives "12.345".
                string valueString = ((decimal)val / (decimal)resolution).ToString(format);
                return valueString;
            }
        }

        /// <summary>Í«<see cref=""/> /
        ///  <see cref="ParseBaseParam.GetQueryString"/> </summary>
        /// <returns>Ìé¾</returns>
        private string GetFormat()
        {
            // A null format makes decimal.ToString use the general format, which is what
            // resolutions below 10 get.
            string format = null;    // ±·gÌâpÍ "0.000000"
            if (this.m_Resolution >= 10)   // ó1/0000Ô
            {
                format = "0.";                   // Ì»µAwèÌ·Keò"0.000000"

                // The digit count is the truncated Log10 of the resolution. For example, 1000
                // gives 3 and the format "0.000", while 50 gives 1 and the format "0.0".
                long cnt = (long)Math.Log10(this.m_Resolution);
                for(int i = 0; i < cnt; i++)
                {
                    format += "0";
                }
            }
            return format;
        }
    }
}
