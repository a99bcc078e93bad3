/*
 * Sets a start/stop wavelength pair as two parameter writes split across PreProcess and
 * AfterProcess. PreProcess validates both values and decides whether MENU_WAVELENGTH_SPAN_FIT or
 * MENU_WAVELENGTH_STOP is written first. It stores both IDs and values in m_ParamID and m_Wave and
 * returns rsNO_FURTHER with the first write. AfterProcess then replaces the message with the
 * second write. The two calls must run in that order on the same instance, because AfterProcess
 * only reads what PreProcess left in those fields. GetQueryString returns both stored values as
 * "start,stop".
 */
using System;
using System.Collections;
using AppMainPlatform;
using OSA;
using OsaClassLibrary;

namespace OsaDocument
{
    internal class ParseParamWavelength2 : ParseBaseParam
    {
        protected ParamBaseDoc[] m_ParamArray = null;	//!<パラメータ配列
        /// <summary>
        /// Index 0 holds the first write and index 1 the second. The arrays are filled by
        /// PreProcess and read by AfterProcess.
        /// </summary>
        private long[] m_ParamID = new long[2];
        private long[] m_Wave = new long[2];

        public ParseParamWavelength2(long id) : base(id)
        {
            m_ParamArray = m_Osa.SaParamArray;
        }

        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            long wlStart;
            long wlStop;

            if (msg == null)
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                return ReturnStatus.rsFAIL;
            }

            ArrayList list = (ArrayList)msg.Obj;

            if (list == null)
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                return ReturnStatus.rsFAIL;
            }

            // Only FORCE_SYNC_REMOTE gets the command-string handling. Other forced-sync commands
            // skip the element count check entirely.
            if (getLanguageMode() == RemoteLanguage.Mode.FORCE_SYNC_REMOTE)
            {
                string SCPI_str = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                if (SCPI_str.IndexOf("SST") != -1)
                {
                    // SST commands carry three values; the first is dropped so the start and stop
                    // values land at indices 0 and 1.
                    if (list.Count != 3)
                    {
                        this.OutputError(ErrorCode.EC_NUM_OF_ELEMENTS_ERR);
                        return ReturnStatus.rsFAIL;
                    }
                    // 先頭の要素は無視
                    list.RemoveAt(0);
                }
                else if ((SCPI_str.IndexOf("SPAN:FULL") != -1))
                {
                    // The full-span pair is appended, so it ends up at indices 0 and 1 only if the
                    // payload arrived empty.
                    list.Add((long)6000);
                    list.Add((long)17500);
                }
            }
            else
            {
                // Non-forced input must be exactly [start, stop].
                if (list.Count != 2)
                {
                    this.OutputError(ErrorCode.EC_NUM_OF_ELEMENTS_ERR);
                    return ReturnStatus.rsFAIL;
                }
            }

            // Both values are scaled by 10, e.g. 6000 and 17500 become 60000 and 175000.
            wlStart = (long)list[0] * 10;
            wlStop = (long)list[1] * 10;

            // Scaled start must lie in 60000..175000 and scaled stop in 60000..180000. The
            // SPAN:FULL pair sits exactly on the start limits.
            if ((wlStart < 60000) || (wlStart > 175000))
            {
                this.OutputError(OSA_ErrorCode.EC_INVALID_WL);
                return ReturnStatus.rsFAIL;
            }
            if ((wlStop < 60000) || (wlStop > 180000))
            {
                this.OutputError(OSA_ErrorCode.EC_INVALID_WL);
                return ReturnStatus.rsFAIL;
            }
            if (wlStart > wlStop)
            {
                this.OutputError(OSA_ErrorCode.EC_RANGE_INVALID);
                return ReturnStatus.rsFAIL;
            }
            // Equal start and stop are allowed, but any non-zero span must be at least 20 after
            // scaling. For example, 15500 and 15501 scale to a span of 10 and are rejected.
            if (((wlStop - wlStart) != 0) && ((wlStop - wlStart) < 20))
            {
                this.OutputError(OSA_ErrorCode.EC_RANGE_INVALID);
                return ReturnStatus.rsFAIL;
            }

            // If the new start is not above the current stop, start is written first. Otherwise
            // stop is written first. Given a current start no higher than the current stop, each
            // single write then keeps start at or below stop.
            if (wlStart <= DocParamLib.GetInstance().GetParamValue(ParamDef.MENU_WAVELENGTH_STOP))
            {
                m_ParamID[0] = (long)ParamDef.MENU_WAVELENGTH_SPAN_FIT;
                m_ParamID[1] = (long)ParamDef.MENU_WAVELENGTH_STOP;
                m_Wave[0] = wlStart;
                m_Wave[1] = wlStop;
            }
            else
            {
                m_ParamID[0] = (long)ParamDef.MENU_WAVELENGTH_STOP;
                m_ParamID[1] = (long)ParamDef.MENU_WAVELENGTH_SPAN_FIT;
                m_Wave[0] = wlStop;
                m_Wave[1] = wlStart;
            }

            ArrayList arrayParam = new ArrayList();
            arrayParam.Add(m_Wave[0]);
            msg.Obj = arrayParam;
            msg.ID = m_ParamID[0];
            // Only the first write goes out here; the second is sent by AfterProcess.
            return ReturnStatus.rsNO_FURTHER;
        }

        /// <summary>
        /// Needs a non-null ArrayList payload but ignores its contents, replacing it with the
        /// second stored value and ID.
        /// </summary>
        public override ReturnStatus AfterProcess(ref DocMsg msg)
        {
            if (msg == null)
            {
                return ReturnStatus.rsFAIL;
            }
            if ((ArrayList)msg.Obj == null)
            {
                return ReturnStatus.rsFAIL;
            }
            ArrayList arrayParam = new ArrayList();
            arrayParam.Add(m_Wave[1]);
            msg.Obj = arrayParam; ;
            msg.ID = m_ParamID[1];
            return ReturnStatus.rsCONTINUE;
        }

        public override string GetQueryString(ref DocMsg msg)
        {
            string recvStr = "***";
            long val;
            long resol;

            // Both branches print start then stop, separated by a comma, read from
            // MENU_WAVELENGTH_SPAN_FIT and MENU_WAVELENGTH_STOP.
            if (getLanguageMode() != RemoteLanguage.Mode.NO_REMOTE)
            {
                if (m_ParamArray == null)
                {
                    this.OutputError(ErrorCode.EC_DATA_INVALID);
                    throw new System.Exception();
                }
                val = ((DocParamNum)m_ParamArray[(int)ParamDef.MENU_WAVELENGTH_SPAN_FIT]).Value;
                resol = ((DocParamNum)m_ParamArray[(int)ParamDef.MENU_WAVELENGTH_SPAN_FIT]).Resolution;
                // Example: value 6000000 with resolution 10000 gives 600, and 600 divided by
                // 1000000000 formats as "+6.00000000E-007".
                recvStr = ((decimal)val / (decimal)resol / new decimal(1000000000)).ToString("+0.00000000E+000;-0.00000000E+000");
                recvStr += ",";
                val = ((DocParamNum)m_ParamArray[(int)ParamDef.MENU_WAVELENGTH_STOP]).Value;
                resol = ((DocParamNum)m_ParamArray[(int)ParamDef.MENU_WAVELENGTH_STOP]).Resolution;
                recvStr += ((decimal)val / (decimal)resol / new decimal(1000000000)).ToString("+0.00000000E+000;-0.00000000E+000");
            }
            else
            {
                if (m_ParamArray == null)
                {
                    this.OutputError(ErrorCode.EC_DATA_INVALID);
                    throw new System.Exception();
                }
                val = ((DocParamNum)m_ParamArray[(int)ParamDef.MENU_WAVELENGTH_SPAN_FIT]).Value;
                resol = ((DocParamNum)m_ParamArray[(int)ParamDef.MENU_WAVELENGTH_SPAN_FIT]).Resolution;
                // Local replies use two decimals, e.g. "600.00,1750.00".
                recvStr = ((decimal)val / (decimal)resol).ToString("0.00");
                recvStr += ",";
                val = ((DocParamNum)m_ParamArray[(int)ParamDef.MENU_WAVELENGTH_STOP]).Value;
                resol = ((DocParamNum)m_ParamArray[(int)ParamDef.MENU_WAVELENGTH_STOP]).Resolution;
                recvStr += ((decimal)val / (decimal)resol).ToString("0.00");
            }

            return recvStr;
        }
    }
}
