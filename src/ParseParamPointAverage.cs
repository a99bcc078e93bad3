/*
 * Translates a single text argument into either a switch-off or a numeric level. "OFF", compared
 * after upper-casing, becomes XCriseIOnOff with ValueOnOff.OFF. Any other text is parsed as an
 * Int64 and sent as XCriseLevel. GetQueryString reverses this: it reads the on/off entry from the
 * parameter array and returns the level as text when it is ON, DocAnsi.OFF when it is OFF, and
 * otherwise reports E17008 and throws.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using OsaBase;
using OsaClassLibrary;
using System;
using System.Collections;

namespace OsaDocument
{
    /// <summary>: ÏðÆÖ·é</summary>
    internal class ParseParamPointAverage : ParseBaseParam
    {
        /// <summary>constructor.</summary>
        /// <param name="id">param ID</param>
        public ParseParamPointAverage(long id)
            : base(id)
        {
        }

        /// <summary>: ÏðÆÖ·é</summary>
		/// <param name="msg">MésßµMbZ[W</param>
        /// <returns>u«Iíï(OK, NG)</returns>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus result = ReturnStatus.NG;

            // vÏ®
            ArrayList paraList;
            string power;
            long value;
            ArrayList msgAry = new ArrayList();

            // obNydb
            if (msg == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }
            if (msg.Obj == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }

            // This is a direct cast, so Obj must be an ArrayList.
            paraList = (ArrayList)msg.Obj;

            // pxÌÊÅ: (1~101)
            if (paraList.Count != 1)
            {
                OutputError(ErrorCode.E17002);
                return result;
            }            
            // vÆ·éwp[^»èéiIFFay
            power = (string)paraList[0];
            // Upper-casing lets mixed-case input match the comparison below.
            power = power.ToUpper();

            if (power == DocAnsi.OFF)
            {
                // pxOFF
                msg.ID = (long)ParamDef.XCriseIOnOff;
                msgAry.Add((long)ValueOnOff.OFF);
                msg.Obj = msgAry;
            }
            else
            {
                // pxئê³¢Ìg`FbN
                try
                {
                    // For example, "16" gives 16. Text that is not an integer, or that overflows
                    // Int64, is caught and reported as E17008. No range check is done here.
                    value = Int64.Parse(power);
                }
                catch
                {
                    OutputError(ErrorCode.E17008);
                    return result;
                }
                // Only the level is sent. The on/off switch is not changed by this message.
                msg.ID = (long)ParamDef.XCriseLevel;
                msgAry.Add(value);
                msg.Obj = msgAry;
            }

            result = ReturnStatus.OK;
            return result;
        }

        /// <summary>pxð¾·é.</summary>
        /// <param name="msg">QOîñæ¾Ìwb_Ììp</param>
        /// <returns>pxo (¶éç)</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
            // Every path that does not throw overwrites this placeholder.
            string power = "***";

            // po«Ì`FbN
            if (this.m_Osa == null)
            {
                OutputError(ErrorCode.E17008);
                throw new Exception();
            }
            ParamBaseDoc[] para = this.m_Osa.SaParamArray;
            if (para == null)
            {
                OutputError(ErrorCode.E17008);
                throw new Exception();
            }

            // The enum value is used as the array index, and that entry must be a DocParamList.
            long isOFF = ((DocParamList)para[(int)ParamDef.XCriseIOnOff]).Value;
            // OFF?
            if (isOFF == (long)ValueOnOff.ON)
            {
                // The level comes from a DocParamNum entry, printed with its default ToString.
                power = ((DocParamNum)para[(int)ParamDef.XCriseLevel]).Value.ToString();
            }
            else if (isOFF == (long)ValueOnOff.OFF)
            {
                power = DocAnsi.OFF;
            }
            else
            {
                OutputError(ErrorCode.E17008);
                throw new Exception();
            }

            // pxÔp
            return power;
        }
    }
}
