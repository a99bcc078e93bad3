/*
 * Serves the power profile power value. PreProcess rejects the command with OSA17501 while
 * PowerProfileStatus is 0, and otherwise retargets the message to PowerProfilePower.
 * GetQueryString repeats the status check and returns "-999.99" while the status is 0. Otherwise
 * it reads the stored double and prints it in scientific notation for SCPI-style modes or with two
 * decimals for GP-IB.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>Trãæ¿æ-Template: ÄÊp­È·.</summary>
    internal class ParseParamPPVal : ParseBaseParam
    {
        // member variable
        protected ParamBaseDoc[] m_ParamArray;
        /// <summary>constructor.</summary>
        public ParseParamPPVal(long id)
            : base(id)
        {
            this.m_ParamArray = this.m_Osa.SaParamArray;
        }
        /// <summary>ÊMois.</summary>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            // vü»FqÅÈ¢ê[½·é
            if (DocParamLib.GetInstance().GetParamValue(ParamDef.PowerProfileStatus) == 0)
            {
                OutputError(OSA_ErrorCode.OSA17501);
                return ReturnStatus.NG;
            }
            // The ID is forced to PowerProfilePower whatever ID the message arrived with. Its Obj
            // is left unchanged.
            msg.ID = (long)ParamDef.PowerProfilePower;
            return ReturnStatus.OK;
        }
        /// <summary>Qîñæ¾<see cref=""/> 
        /// <see cref="ParseBaseParam.GetQueryString"/> </summary>
        /// <returns>Qîñâ</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
            string query;
            /* ÇÝÞÖ~TuCPvªiHjÌêÍ */
            DocParamLib paramLib = DocParamLib.GetInstance();
            // This is the same status test PreProcess uses, so a query made before the profile is
            // enabled returns the sentinel text instead of failing.
            if (paramLib.GetParamValue(ParamDef.PowerProfileStatus) == 0)
            {
                /* ÇÝÞÖ~TuCPvªiHjÌêÍ */
                query = "-999.99";
            }
            else
            {
                double parentVal = paramLib.GetParamDouble(ParamDef.PowerProfilePower);
                if (this.getLanguageMode() != RemoteLanguage.Mode.GP_IB)
                {
                    // For example, 1.234 is printed as "+1.23400000E+000".
                    query = parentVal.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else
                {
                    // For example, -12.3 is printed as "-12.30".
                    query = parentVal.ToString("0.00");
                }
            }
            return query;
        }
    }
}
