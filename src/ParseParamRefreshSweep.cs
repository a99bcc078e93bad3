/*
 * Starts a refresh sweep and reports its calibration status. PreProcess accepts no arguments and
 * refuses while CheckExecCal, inherited from ParseParamWavelengthCal, reports true. It then builds
 * a control message for NeoReSweep with type REFRE. GetQueryString checks that the document and
 * its parameter array exist, then returns the refresh-sweep calibration status as integer text.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using System;
using System.Collections;
using OsaClassLibrary;

namespace OsaDocument
{
	/// <summary>Trãæ¿æ-Template: ÄÊp­È·.</summary>
    internal class ParseParamRefreshSweep : ParseParamWavelengthCal
	{
		/// <summary>constructor.</summary>
        public ParseParamRefreshSweep(long id) : base(id) { }

        #region ÊMois
        /// <summary>ÊMois.</summary>
        /// <param name="msg">Mésßµ<see cref="DocMsg"/>IuWFNg</param>
        /// <returns>ÊMoisÊüêü</returns>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus result = ReturnStatus.NG;
            if (msg == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }
            // Obj is cast directly, so it must be an ArrayList. Any argument at all is refused
            // with E17002.
            if (((ArrayList)msg.Obj).Count != 0)
            {
                OutputError(ErrorCode.E17002);
                return result;
            }
            // PEAK®ñAåä¤©`FbN
            if (CheckExecCal() == true)
            {
                // While CheckExecCal reports true the command is refused with OSA28025, and the
                // message is left unchanged.
                OutputError(OSA_ErrorCode.OSA28025);
                return result;
            }

            // The ID, kind and type are set together, and only once both checks have passed.
            msg.ID = (long)ParamDef.NeoReSweep;
            msg.SaDocMsgKind = DocMsgKind.SA_DOC_MSG_CTRL;
            msg.Type = DocMsgType.REFRE;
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
			// Every path that does not throw overwrites this placeholder.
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
            long refreshSweepCalStat = (long)DocParamLib.GetInstance().GetRefreshSweepCalStat();
			// The status is cast to long, so the reply is its numeric value in decimal digits.
			query = refreshSweepCalStat.ToString();
			return query;
		}
	}
}
