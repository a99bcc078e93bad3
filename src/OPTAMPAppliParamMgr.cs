using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    /// <summary>
    /// Parameter manager of the optical amplifier application
    /// </summary>
    public class OPTAMPAppliParamMgr : AppliParamMgrBase
    {
        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="basedoc">Document</param>
        /// <param name="platform">Platform</param>
        /// <param name="loopMax">Loop max of the notifications</param>
        public OPTAMPAppliParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
            // Both fields are inherited. Setting them after the base constructor means the base
            // sees the OPTAMP result manager and view ID from here on.
            this.m_ResultMgr = OptAmpResultMgr.GetInstance();
            this.m_viewMsg.ID = (long)OSAViewMsgID.VIEW_APP_OPTAMP;
        }

        /// <summary>
        /// Create the parameters
        /// </summary>
        /// <param name="paramArray">Parameter array</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            DocParamDef.CreateOptAmp_AppParameter(paramArray);
        }

        /// <summary>
        /// Set the common parameters
        /// </summary>
        /// <param name="paramArray">Parameter array</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            DocParamDef.SetOptAmp_AppParameter(paramArray);
        }

        /// <summary>
        /// AP AMP,CAL sends its setting as a calibration command (ID 26: 1, 27: 0), kept in AMP_CAL
        /// </summary>
        /// <param name="msg">Message</param>
        /// <returns>Status</returns>
        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            if ((msg.SaDocMsgKind == DocMsgKind.COMMAND) && (msg.Type == DocMsgType.CALIBRATION))
            {
                // ID 26 stores 1, and every other calibration ID, 27 included, stores 0. AMP_CAL
                // is one of the parameters hooked to SetMeasureParameter in SetMeasureHard.
                m_ParamSys.SetParamValue(ParamDef.AMP_CAL, (msg.ID == 26) ? 1 : 0);
            }
            // Reached for every message, calibration commands included, and only after AMP_CAL has
            // been updated.
            return base.MessageHandler(msg);
        }

        /// <summary>
        /// Check of the measurement result
        /// </summary>
        /// <param name="data">Result</param>
        /// <returns>SEQ_CONTROL_SUCCESS: result of this application</returns>
        protected override ReturnStatus CheckResult(object data)
        {
            // Anything that is not a ResultOptAmp, null included, stays SEQ_CONTROL_INVALID.
            ReturnStatus status = ReturnStatus.SEQ_CONTROL_INVALID;

            if (data is ResultOptAmp)
            {
                status = ReturnStatus.SEQ_CONTROL_SUCCESS;
            }

            return status;
        }

        /// <summary>
        /// Register the handlers that send the parameters to the measurement
        /// </summary>
        protected override void SetMeasureHard()
        {
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_REFLEVEL]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_AMPSENS]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_AMPOFFMODE]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_PANOFFLEVEL]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_DIVLEVEL]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_REFOVERLEVEL]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_ASENF]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_SSCANSPD]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_PREPAREASEMSRMODE]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_SWNFORMSRMODE]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_PREPARESCANMSRMODE]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_MSL]).AddAfterNotification(this.SetMeasureParameter);
            ((ParamBase)this.SaParamArray[(long)ParamDef.AMP_CAL]).AddAfterNotification(this.SetMeasureParameter);
        }

        /// <summary>
        /// Keep the changed setting in the buffer for the measurement
        /// </summary>
        /// <param name="Id">Parameter ID</param>
        /// <param name="newvalue">New value</param>
        private void SetMeasureParameter(long Id, object newvalue)
        {
            // Id and newvalue are not used. Every hooked parameter triggers the same OPTAMP buffer
            // push, so which values go out is decided inside SetParamsToBuffer, not by the
            // parameter that changed.
            OSA_DOC_SET_PARAMS_EVENT doc_event = OSA_DOC_SET_PARAMS_EVENT.OPTAMP;
            OSA_SET_PARAMS_EVENT event_id = OSA_SET_PARAMS_EVENT.OSA_SET_PARAMS_NONE;

            // Runs once per notification, so setting several hooked parameters in a row pushes the
            // buffer once per change.
            this.m_MeasureCtrl.SetParamsToBuffer(doc_event, event_id);
        }
    }
}
