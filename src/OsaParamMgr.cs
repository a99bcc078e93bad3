using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    /// <summary>
    /// Parameter manager of the model-level OSA parameters (measurement phase, sweep count, synchronisation, ...).
    /// It also hands the calibration requests that the parsers send as DocMsgKind.SA messages to CalParamMgr
    /// and carries out the zone marker erase (ERAC) (the other SA document commands run in their command
    /// classes, CommandManager), and after a recall hands the recalled traces to the measuring unit
    /// (MeasureControl.SetRecallDatas).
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
        /// After a recall, the traces it recalled go to the measuring unit
        /// </summary>
        public override void AfterRecall()
        {
            base.AfterRecall();
            // This runs after the base recall handling, so the traces are handed over only once
            // that handling has finished.
            m_MeasureCtrl.SetRecallDatas();
        }

        /// <summary>
        /// Calibration requests of the parsers
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>RET_FAIL when a value is refused</returns>
        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            ArrayList obj = msg.Obj as ArrayList;
            // Only SA messages whose Obj is an ArrayList are handled here. Every other message
            // goes to the base manager, including an SA message that carries no list.
            if ((msg.SaDocMsgKind != DocMsgKind.SA) || (obj == null))
            {
                return base.MessageHandler(msg);
            }

            // ERAC is matched on its type before the ID switch, so it is handled whatever its ID
            // is.
            if (msg.Type == DocMsgType.ERAC)                            // ZMK ERS: the zone marker and its zoom off
            {
                m_ParamSys.SetParamValue(ParamDef.ZONE_MARKER_OUT_IN, (long)OnOffSwitch.Off);
                m_ParamSys.SetParamValue(ParamDef.ZONE_MARKER_ON_OFF, 1);                    // 1 = not shown
                return ReturnStatus.RET_SUCCESS;
            }

            switch (msg.ID)
            {
                case AppBaseCommon.MSG_CALMSA_PASS_EXEC:                // WCAL, WADJ, ZCAL: the calibration manager's execute request
                case AppBaseCommon.MSG_CALMSA_EXT_EXEC:
                case AppBaseCommon.MSG_CALMSA_INT_EXEC:
                case AppBaseCommon.MSG_CALMSA_ABORT_EXEC:
                case AppBaseCommon.MSG_CALMSA_EXTFROM_EXEC:
                case AppBaseCommon.MSG_CALOTHER_AC_EXEC:
                case AppBaseCommon.MSG_CALOTHER_AOFF_EXEC:
                    {
                        // The request is passed on as a control-execute message that keeps the ID,
                        // payload and sender. The calibration manager's status is returned
                        // unchanged.
                        DocMsg cal = new DocMsg();
                        cal.SaDocMsgKind = DocMsgKind.SA_DOC_MSG_CTRL;
                        cal.Type = (DocMsgType)OSADocMsgAppCtrl_Type.OSA_DOC_MSG_CTRL_EXEC;
                        cal.ID = msg.ID;
                        cal.Obj = msg.Obj;
                        cal.Sender = msg.Sender;
                        return m_OSADoc.CalPrmMgr.MessageHandler(cal);
                    }
                default:
                    // Other SA IDs fall through to the base manager.
                    return base.MessageHandler(msg);
            }
        }
    }
}
