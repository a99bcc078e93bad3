/*
 * Starts one of two resolution calibrations from a single long argument. OS.TRUE sends
 * ResoEquivCalGo and OS.FALSE sends ResoAddedCalGo, both as REFRE control messages after the same
 * CheckExecCal check. Any other value is refused with E17004. GetQueryString checks that the
 * document and its parameter array exist, then returns the resolution calibration status as
 * integer text.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using System;
using System.Collections;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>Trãæ¿æ-: Parse ài - û.</summary>
    internal class ParseParamResolutionCal : ParseParamWavelengthCal
    {   
        /// <summary>constructor.</summary>
        /// <param name="id">: param ID</param>
        public ParseParamResolutionCal(long id) : base(id) { }

        #region ÊMois
        /// <summary>ÊMois.</summary>
        /// <param name="msg">Mésßµ<see cref="DocMsg"/>IuWFNg</param>
        /// <returns>ÊMoisÊüêü</returns>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus result = ReturnStatus.NG;

            ArrayList aryList;
            // Obj must be an ArrayList.
            if ((aryList = (msg.Obj as ArrayList)) == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }

            // Exactly one argument is required.
            if (aryList.Count != 1)
            {
                OutputError(ErrorCode.E17002);
                return result;
            }

            // The element must be a boxed long for this unboxing cast to succeed.
            long val = (long)aryList[0];

            // The argument is compared with OS.TRUE and OS.FALSE, and it matters only which of the
            // two it equals.
            if (val == OS.TRUE)
            {
                // PEAK®ñAåä¤©`FbN
                if (CheckExecCal() == true)
                {
                    // The same busy check runs in both branches, so a running calibration rejects
                    // either choice with OSA28025 before the message is touched.
                    OutputError(OSA_ErrorCode.OSA28025);
                    return result;
                }

                msg.SaDocMsgKind = DocMsgKind.SA_DOC_MSG_CTRL;
                msg.Type = DocMsgType.REFRE;
                msg.ID = (long)ParamDef.ResoEquivCalGo;
            }
            else if (val == OS.FALSE)
            {
				// PEAK®ñAåä¤©`FbN
                if (CheckExecCal() == true)
                {
                    OutputError(OSA_ErrorCode.OSA28025);
                    return result;
                }
			
                msg.SaDocMsgKind = DocMsgKind.SA_DOC_MSG_CTRL;
                msg.Type = DocMsgType.REFRE;
				// This branch differs from the OS.TRUE branch only in the target ID.
				msg.ID = (long)ParamDef.ResoAddedCalGo;
            }
            else
            {
                // Values other than OS.TRUE and OS.FALSE report E17004, and the message is left
                // untouched.
                OutputError(ErrorCode.E17004);
                return ReturnStatus.NG;
            }
            result = ReturnStatus.OK;

            return result;
        }
        #endregion

        /// <summary>
        /// QOîñæßº
        /// <see cref="ParseBaseParam.GetQueryString"/> 
        /// </summary>
        /// <param name="msg">QOIuWFNgÌwb</param>
        /// <returns>QOÊ</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
            string query = "***";

            /* Verify parameter */
            if (this.m_Osa == null)
            {
                OutputError(ErrorCode.E17008);
                throw new Exception();
            }
            if (this.m_Osa.SaParamArray == null)
            {
                OutputError(ErrorCode.E17008);
                throw new Exception();
            }

            /* Recall parameter */
            long resCalStat = (long)DocParamLib.GetInstance().GetResCalStat();
            // The status is cast to long, so the reply is its numeric value in decimal digits.
            query = resCalStat.ToString();
            return query;
        }
    }
}
