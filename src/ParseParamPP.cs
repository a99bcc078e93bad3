/*
 * Answers the power profile level query and refuses every attempt to set it. PreProcess always
 * reports E17003 and returns NG. GetQueryString has one branch for GP-IB and one for other modes,
 * and both run the same checks: a blocking flag of 1, or a level below -999.99, returns "-999.99".
 * Otherwise a log scale prints the level with two decimals and a dB suffix. A linear scale is
 * rescaled by GetDesignatedDispResoString and printed with three decimals plus a prefix and a watt
 * unit. GP-IB builds this text inline, while the other branch uses the base class's ConvertDB and
 * ConvertWatt.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using System;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>Trãæ¿æ-Template: ÄÊp­È·.</summary>
    internal class ParseParamPP : ParseBaseParam
    {
        // member variable
        protected ParamBaseDoc[] m_ParamArray;
        /// <summary>constructor.</summary>
        public ParseParamPP(long id)
            : base(id)
        {
            this.m_ParamArray = this.m_Osa.SaParamArray;
        }
        /// <summary>ÊMois.</summary>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            // vü»Öè[µÈ¢
            OutputError(ErrorCode.E17003);
            // Every set attempt for this parameter ends here, whatever the message holds.
            return ReturnStatus.NG;
        }
        /// <summary>Qîñæ¾<see cref=""/> 
        /// <see cref="ParseBaseParam.GetQueryString"/> </summary>
        /// <returns>Qîñâ</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
            string value;
            // In GP-IB mode the reply text is assembled here instead of going through ConvertDB or
            // ConvertWatt.
            if (this.getLanguageMode() == RemoteLanguage.Mode.GP_IB)
            {
                DocParamLib paramLib = DocParamLib.GetInstance();
                /* ÇÝÞÖ~TuCPvªiHjÌêÍ */
                if (paramLib.GetParamValue(ParamDef.PowerProfileBlockOnOff) == 1)
                {
                    // When PowerProfileBlockOnOff equals 1, no level is read and the sentinel text
                    // is returned.
                    return "-999.99";
                }
                value = "";
                double strVal = paramLib.GetPPLevel();
                // A level below -999.99 is clamped to the same sentinel text.
                if (strVal < -999.99)
                {
                    return "-999.99";
                }
                else
                {
                    /*´t¶uSLÔv¬uSLÔv»è¤ */
                    LevelScaleKind scaleKind = paramLib.GetLevelScaleKind();
                    // The choice between dB and watt output rests on IsLogScale.
                    if (paramLib.IsLogScale())
                    {
                        /* ´¶ÌêÍ */
                        value = strVal.ToString("0.00") + "DB";
                    }
                    else
                    {
                        /*¸Ì»Ì»è³êêÍZ */
                        string prefix = null;
                        // This returns the number text and fills prefix through the ref argument.
                        value = OSACommonDef.GetDesignatedDispResoString(strVal, ref prefix, 4);    // double->stringÉÏ·
                        // The text is parsed back so it can be reformatted to three decimals. For
                        // example, "0.54321" becomes "0.543".
                        double tempVal = Double.Parse(value);  // "0.54321"Ì`Ì{¨double

                        value = tempVal.ToString("0.000");
                        // The micro sign is replaced before upper-casing, so a micro prefix ends
                        // up as "U". For example, the result is "0.543" + "U" + DocAnsi.W.
                        prefix = prefix.Replace("µ", "u");     // uª^v¨u®^v
                        value = value + prefix.ToUpper() + DocAnsi.W;
                    }
                }
            }
            else // SCPI M p[^s
            {
                // The non-GP-IB branch repeats the same blocking and clamping checks as the GP-IB
                // branch.
                DocParamLib paramLib = DocParamLib.GetInstance();
                /* ÇÝÞÖ~TuCPvªiHjÌêÍ */
                if (paramLib.GetParamValue(ParamDef.PowerProfileBlockOnOff) == 1)
                {
                    return "-999.99";
                }
                value = "";
                double strVal = paramLib.GetPPLevel();
                if (strVal < -999.99)
                {
                    return "-999.99";
                }
                else
                {
                    /*´t¶uSLÔv¬uSLÔv»è¤ */
                    LevelScaleKind scaleKind = paramLib.GetLevelScaleKind();
                    if (paramLib.IsLogScale())
                    {
                        /* ´¶ÌêÍ */
                        value = ConvertDB(strVal.ToString("0.00"));
                    }
                    else
                    {
                        /*¸Ì»Ì»è³êêÍZ */
                        string prefix = null;
                        value = OSACommonDef.GetDesignatedDispResoString(strVal, ref prefix, 4);    // double->stringÉÏ·
                        double tempVal = Double.Parse(value);   // "0.54321"Ì`Ì{¨double

                        // ConvertWatt gets the three-decimal text and the prefix exactly as
                        // GetDesignatedDispResoString returned it, without the micro replacement
                        // or upper-casing.
                        value = ConvertWatt(tempVal.ToString("0.000"), prefix);
                    }
                }
            }
            return value;
        }
    }
}
