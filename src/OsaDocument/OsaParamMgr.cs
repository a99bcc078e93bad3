using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    /// <summary>
    /// Parameter manager of the model-level OSA parameters (measurement phase, sweep count, synchronisation, ...).
    /// It also carries out the document commands that the SCPI parsers send as DocMsgKind.SA messages
    /// (per-trace average / peak hold / math state and count, zone marker span and zoom; the calibrations go to CalParamMgr).
    /// </summary>
    public class OsaParamMgr : OsaParamMgrBase
    {
        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="basedoc">Document</param>
        /// <param name="platform">Platform</param>
        /// <param name="loopMax">Loop max of the notifications</param>
        public OsaParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
        }

        /// <summary>
        /// Create the parameters
        /// </summary>
        /// <param name="paramArray">Parameter array</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            DocParamDef.CreateOsaParameter(paramArray);
        }

        /// <summary>
        /// Set the common parameters
        /// </summary>
        /// <param name="paramArray">Parameter array</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            DocParamDef.SetOsaParameter(paramArray);
        }

        /// <summary>
        /// Document commands of the SCPI parsers
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>RET_FAIL when a value is refused</returns>
        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            ArrayList obj = msg.Obj as ArrayList;
            if ((msg.SaDocMsgKind != DocMsgKind.SA) || (obj == null))
            {
                return base.MessageHandler(msg);
            }

            switch (msg.ID)
            {
                case AppBaseCommon.MSG_CMD_PARAM_AVERAGE_TRACE_COUNT:   // count, trace
                    return SetParam(SweepAveCountP.ID, Convert.ToInt64(obj[0]));
                case AppBaseCommon.MSG_CMD_PARAM_AVERAGE_TRACE_MODE:    // trace, storage mode
                case AppBaseCommon.MSG_CMD_PARM_TRACE_PEAK_MODE:
                    return SetParam(AppDocCommon.ParamIDBase.DB_MEMORY_IDBase + Convert.ToInt64(obj[0]), Convert.ToInt64(obj[1]));
                case AppBaseCommon.MSG_CMD_PARAM_TRACE_MATH_MODE:       // trace, trace type
                    return SetParam(AppDocCommon.ParamIDBase.DB_TRACE_Q_OUT + Convert.ToInt64(obj[0]), Convert.ToInt64(obj[1]));
                case AppBaseCommon.MSG_CMD_ZONE_SPAN_WAVELENGTH:        // start, stop (pm)
                    {
                        double start = Convert.ToInt64(obj[0]) / 1000.0;
                        double stop = Convert.ToInt64(obj[1]) / 1000.0;
                        if (SetDouble(AppMainCommon.CEnumParameter1.AMK_Wavelength_Center, (start + stop) / 2) == ReturnStatus.RET_FAIL)
                        {
                            return ReturnStatus.RET_FAIL;
                        }
                        return SetDouble(AppMainCommon.CEnumParameter1.AMK_Wavelength_Span, stop - start);
                    }
                case AppBaseCommon.MSG_CMD_ZONE_SPAN_COPY_SPAN:         // zone → sweep center and span
                    if (SetDouble(DocParamID.PRM_ID_CENTER_WAVELENGTH, m_ParamSys.GetParamDouble(AppMainCommon.CEnumParameter1.AMK_Wavelength_Center)) == ReturnStatus.RET_FAIL)
                    {
                        return ReturnStatus.RET_FAIL;
                    }
                    return SetDouble(DocParamID.PRM_ID_SPAN_WAVELENGTH, m_ParamSys.GetParamDouble(AppMainCommon.CEnumParameter1.AMK_Wavelength_Span));
                case AppBaseCommon.MSG_CMD_ZONE_SPAN_ZOOM:              // 0: out, 1: in
                    return SetParam(AppMainCommon.CEnumParameter1.AMK_Zoom, Convert.ToInt64(obj[0]));
                case AppBaseCommon.MSG_CALMSA_PASS_EXEC:                // WCAL, WADJ, ZCAL: the calibration manager's execute request
                case AppBaseCommon.MSG_CALMSA_EXT_EXEC:
                case AppBaseCommon.MSG_CALMSA_INT_EXEC:
                case AppBaseCommon.MSG_CALMSA_ABORT_EXEC:
                case AppBaseCommon.MSG_CALMSA_EXTFROM_EXEC:
                case AppBaseCommon.MSG_CALOTHER_AC_EXEC:
                case AppBaseCommon.MSG_CALOTHER_AOFF_EXEC:
                    {
                        DocMsg cal = new DocMsg();
                        cal.SaDocMsgKind = DocMsgKind.SA_DOC_MSG_CTRL;
                        cal.Type = (DocMsgType)OSADocMsgAppCtrl_Type.OSA_DOC_MSG_CTRL_EXEC;
                        cal.ID = msg.ID;
                        cal.Obj = msg.Obj;
                        cal.Sender = msg.Sender;
                        return m_OSADoc.CalPrmMgr.MessageHandler(cal);
                    }
                default:
                    return base.MessageHandler(msg);
            }
        }

        /// <summary>
        /// Set a parameter after its range check and its before notifications
        /// </summary>
        private ReturnStatus SetParam(long id, long value)
        {
            ParamBaseDoc param = m_ParamSys.GetParameter(id);
            object newValue = value;
            if ((param == null) || (param.RangeCheck(id, ref newValue) != RangeErrCode.RANGE_OK) || !param.DoBeforeDelegates(newValue))
            {
                m_OSADoc.SetError(OSA_ErrorCode.ERRCODE_PARAM, param);
                return ReturnStatus.RET_FAIL;
            }
            m_OSADoc.SetUpID = id;
            param.BaseValue = newValue;
            // what the after notifications buffered (trace settings) goes to the measuring unit
            m_MeasureCtrl.SetParamsToMeasure(ReturnStatus.RET_SUCCESS);
            return ReturnStatus.RET_SUCCESS;
        }

        /// <summary>
        /// Set a numeric parameter given in its physical unit
        /// </summary>
        private ReturnStatus SetDouble(long id, double value)
        {
            DocParamNum param = m_ParamSys.GetParameter(id) as DocParamNum;
            if (param == null)
            {
                return ReturnStatus.RET_FAIL;
            }
            return SetParam(id, (long)Math.Round(value * param.Resolution, MidpointRounding.AwayFromZero));
        }
    }
}
