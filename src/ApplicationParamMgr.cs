/*
 * Keeps the analysis results of each optical measurement application and turns them into view
 * messages. The constructor builds three lookup tables over the nine applications: application
 * type to its singleton result manager, view message ID to the same manager, and application type
 * to view message ID. When a scan-data update arrives, MessageHandlerMeasUpdata reads the current
 * application type, lets that type's manager fill the shared m_viewMsg, finishes the SCPI sync and
 * sends the message when trace A is switched off. SendApplicationResult later resends from
 * whichever manager matches the ID left in m_viewMsg. Changing application type, laser type or
 * window type clears every manager's results.
 */
using System;
using System.Collections;
using Remlib;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    public class ApplicationParamMgr : OsaParamMgrBase
    {
        /// <summary>
        /// Singleton result managers, one per application; the same instances are held in both
        /// manager tables below.
        /// </summary>
        private DFBLDResultMgr	m_DFBLDRltMgr;
        private FPLDResultMgr	m_FPLDRltMgr;
        private LEDResultMgr	m_LEDRltMgr;
        private PMDResultMgr	m_PMDRltMgr;
        private OptAmpResultMgr	m_OptAmpRltMgr;
        private WDMResultMgr	m_WDMRltMgr;
        private LDResultMgr		m_LDRltMgr;
        private OptAmpMultiResultMgr m_OptAmpMultiRltMgr;
        private WDMFLTResultMgr     m_WDMFLTRltMgr;
        /// <summary>
        /// Keyed by boxed AppTypeList values, so a lookup must pass an AppTypeList, not a plain
        /// long.
        /// </summary>
        private Hashtable		m_ResultMgrArray;
        /// <summary>
        /// Keyed by boxed OSAViewMsgID; SendApplicationResult uses it to find the manager for the
        /// ID stored in m_viewMsg.
        /// </summary>
        private Hashtable		m_ResultMgrIDArray;
        private Hashtable		m_ViewMsgArray;
        /// <summary>
        /// Shared view message reused across updates: its ID is set on each scan update and its
        /// contents are filled by the result manager, which lets SendApplicationResult resend the
        /// latest one.
        /// </summary>
        private ViewMsg			m_viewMsg;

        public ApplicationParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
            m_DFBLDRltMgr = DFBLDResultMgr.GetInstance();
            m_FPLDRltMgr = FPLDResultMgr.GetInstance();
            m_LEDRltMgr = LEDResultMgr.GetInstance();
            m_PMDRltMgr = PMDResultMgr.GetInstance();
            m_OptAmpRltMgr = OptAmpResultMgr.GetInstance();
            m_WDMRltMgr = WDMResultMgr.GetInstance();
            m_LDRltMgr = LDResultMgr.GetInstance();
            m_OptAmpMultiRltMgr = OptAmpMultiResultMgr.GetInstance();
            m_WDMFLTRltMgr = WDMFLTResultMgr.GetInstance();
            m_viewMsg = new ViewMsg();
            m_viewMsg.SaViewMsgType = ViewMsgType.APP_UPDATED;

            m_ResultMgrArray = new Hashtable();
            m_ResultMgrIDArray = new Hashtable();
            m_ViewMsgArray = new Hashtable();

            m_ResultMgrArray.Add(AppTypeList.DF_BLD, m_DFBLDRltMgr);
            m_ResultMgrArray.Add(AppTypeList.FP_LD, m_FPLDRltMgr);
            m_ResultMgrArray.Add(AppTypeList.LED, m_LEDRltMgr);
            m_ResultMgrArray.Add(AppTypeList.PM_DISPERSION, m_PMDRltMgr);
            m_ResultMgrArray.Add(AppTypeList.OPTICAL_AMPLIFIER, m_OptAmpRltMgr);
            m_ResultMgrArray.Add(AppTypeList.WDM_ANALYSIS, m_WDMRltMgr);
            m_ResultMgrArray.Add(AppTypeList.LD_SPECTRAL_WIDTH, m_LDRltMgr);
            m_ResultMgrArray.Add(AppTypeList.MULTI_OPTICAL_AMPLIFIER, m_OptAmpMultiRltMgr);
            m_ResultMgrArray.Add(AppTypeList.WDM_FLT_ANALYSIS, m_WDMFLTRltMgr);

            m_ResultMgrIDArray.Add(OSAViewMsgID.VIEW_APP_DFBLD, m_DFBLDRltMgr);
            m_ResultMgrIDArray.Add(OSAViewMsgID.VIEW_APP_FPLD, m_FPLDRltMgr);
            m_ResultMgrIDArray.Add(OSAViewMsgID.VIEW_APP_LED, m_LEDRltMgr);
            m_ResultMgrIDArray.Add(OSAViewMsgID.VIEW_APP_PM, m_PMDRltMgr);
            m_ResultMgrIDArray.Add(OSAViewMsgID.VIEW_APP_OPTAMP, m_OptAmpRltMgr);
            m_ResultMgrIDArray.Add(OSAViewMsgID.VIEW_APP_WDM_ANALYSIS, m_WDMRltMgr);
            m_ResultMgrIDArray.Add(OSAViewMsgID.VIEW_APP_LD, m_LDRltMgr);
            m_ResultMgrIDArray.Add(OSAViewMsgID.VIEW_APP_OPTAMPMULTI, m_OptAmpMultiRltMgr);
            m_ResultMgrIDArray.Add(OSAViewMsgID.VIEW_APP_WDM_FLT_ANALYSIS, m_WDMFLTRltMgr);

            m_ViewMsgArray.Add(AppTypeList.DF_BLD, OSAViewMsgID.VIEW_APP_DFBLD);
            m_ViewMsgArray.Add(AppTypeList.FP_LD, OSAViewMsgID.VIEW_APP_FPLD);
            m_ViewMsgArray.Add(AppTypeList.LED, OSAViewMsgID.VIEW_APP_LED);
            m_ViewMsgArray.Add(AppTypeList.PM_DISPERSION, OSAViewMsgID.VIEW_APP_PM);
            m_ViewMsgArray.Add(AppTypeList.OPTICAL_AMPLIFIER, OSAViewMsgID.VIEW_APP_OPTAMP);
            m_ViewMsgArray.Add(AppTypeList.WDM_ANALYSIS, OSAViewMsgID.VIEW_APP_WDM_ANALYSIS);
            m_ViewMsgArray.Add(AppTypeList.LD_SPECTRAL_WIDTH, OSAViewMsgID.VIEW_APP_LD);
            m_ViewMsgArray.Add(AppTypeList.MULTI_OPTICAL_AMPLIFIER, OSAViewMsgID.VIEW_APP_OPTAMPMULTI);
            m_ViewMsgArray.Add(AppTypeList.WDM_FLT_ANALYSIS, OSAViewMsgID.VIEW_APP_WDM_FLT_ANALYSIS);
        }

        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            ReturnStatus status = ReturnStatus.SUCCESS;
            switch (msg.SaDocMsgKind)
            {
                case DocMsgKind.MEASURE_CONTROL:
                    status = MessageHandlerMeasUpdata(msg);
                    break;
                default:
                    break;
            }

            return status;
        }

        public void SendApplicationResult()
        {
            // No result is sent while a preset, a recall or boot-up is in progress.
            if (m_OSADoc.PresetFlag || m_OSADoc.RecallFlg || m_OSADoc.BootStart)
            {
                return;
            }

            if (!m_ParamSys.IsApplicationOn())
            {
                return;
            }

            // The cast back to OSAViewMsgID is needed because the table holds boxed enum keys; if
            // no scan update has set a matching ID, the Hashtable lookup yields null and nothing
            // is sent.
            OSAViewMsgID viewMsgID = (OSAViewMsgID)m_viewMsg.ID;
            OsaMeasureResultMgr rltMgr = (OsaMeasureResultMgr)m_ResultMgrIDArray[viewMsgID];
            if (rltMgr != null)
            {
                object data = null;
                // The manager first supplies its stored result as data, then writes that data into
                // the shared view message.
                rltMgr.GetRemoteMsg(ref data);
                rltMgr.GetViewMsg(data, ref m_viewMsg);

                m_OSADoc.SaPlatform.SendToView(m_viewMsg);

                // A second message tells the view that the application status changed.
                ViewMsg viewMsgest = new ViewMsg();
                viewMsgest.SaViewMsgType = ViewMsgType.STATUS_UPDATED;
                viewMsgest.ID = (long)STATUS_KIND.APPLICATION;
                m_OSADoc.SaPlatform.SendToView(viewMsgest);
            }
        }

        public void ClearApplicationResult()
        {
            // All nine managers are cleared, not just the active application's, and SaveValid is
            // set to false before each clear.
            foreach(OsaMeasureResultMgr resultmgr in m_ResultMgrArray.Values)
            {
                resultmgr.SaveValid = false;
                resultmgr.CrearResult();
            }
        }

        /// <summary>
        /// イベントハンドラ追加
        /// </summary>
        protected override void SetDelegate()
        {
            // The before-check on the application type runs ahead of the change; the three
            // after-notifications clear results once a new value is accepted.
            m_SaParamArray[ParamDef.PARAM_APPLI_APPTYPE].AddBeforeNotification(new BeforeFuncDelegate(OnCheckAppType));
            m_SaParamArray[ParamDef.PARAM_APPLI_APPTYPE].AddAfterNotification(new AfterFuncDelegate(OnChangeAnalysisAppliMode));
            m_SaParamArray[ParamDef.PARAM_METH_LASER_TYPE].AddAfterNotification(new AfterFuncDelegate(OnChangeAnalysisAppliMode));
            m_SaParamArray[ParamDef.PARAM_WFIL_WINDOWTYPE].AddAfterNotification(new AfterFuncDelegate(OnChangeAnalysisAppliMode));
        }

        /// <summary>
        /// MessageHandler: MEASUREMENT CONTROL 処理
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus MessageHandlerMeasUpdata(DocMsg msg)
        {
            DocMsgType msgType = msg.Type;
            OSADocMsgDataMsg_ID msgID = (OSADocMsgDataMsg_ID)msg.ID;
            ReturnStatus status = ReturnStatus.SUCCESS;
            // Only scan-data updates are handled; every other message returns SUCCESS with nothing
            // sent.
            if (msgType == DocMsgType.UPDATE_DATA && msgID == OSADocMsgDataMsg_ID.SCANDATA_UPDATE_ID)
            {
                long apptype = m_ParamSys.GetParamValue(ParamDef.PARAM_APPLI_APPTYPE);

                // Relies on the application types being numbered contiguously from DF_BLD to
                // WDM_FLT_ANALYSIS; every value in that range needs an entry in both
                // m_ViewMsgArray and m_ResultMgrArray. A type outside it returns at once, with no
                // FinishSync and no view message.
                if ((apptype >= (long)AppTypeList.DF_BLD) && (apptype <= (long)AppTypeList.WDM_FLT_ANALYSIS))
                {
                    AppTypeList type = (AppTypeList)apptype;
                    m_viewMsg.ID = (long)(OSAViewMsgID)m_ViewMsgArray[type];

                    OsaMeasureResultMgr rltMgr = (OsaMeasureResultMgr)m_ResultMgrArray[type];
                    // When the check fails, m_viewMsg keeps its previous contents under the new
                    // ID, and the SCPI sync is still finished below.
                    if (rltMgr.CheckResult(msg.Obj) == ReturnStatus.SUCCESS)
                    {
                        rltMgr.GetViewMsg(msg.Obj, ref m_viewMsg);
                    }

                    m_OSADoc.SCPISyncMgr.FinishSync();
                }
                else
                {
                    return status;
                }

                // The view message and the status update are sent only while trace A is switched
                // off.
                if (m_ParamSys.GetValueTraceDisplay(TraceIndex.A) == (long)TraceDisplay.DISP_OFF)
                {
                    m_OSADoc.SaPlatform.SendToView(m_viewMsg);

                    ViewMsg viewMsgest = new ViewMsg();
                    viewMsgest.SaViewMsgType = ViewMsgType.STATUS_UPDATED;
                    viewMsgest.ID = (long)STATUS_KIND.APPLICATION;
                    m_OSADoc.SaPlatform.SendToView(viewMsgest);
                }
                
            }
            return status;
        }
        
        /// <summary>
        /// パラメータ値のチェック
        /// アプリケーションのトレース確認
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="newvalue"></param>
        /// <returns></returns>
        private bool OnCheckAppType(Int64 Id, Object newvalue)
        {
            // トレースタイプがアプリケーションの場合は、特定のアプリケーション以外を設定することはできない。
            if (m_ParamSys.GetValueTraceType(TraceIndex.A) == (long)TRACE_TYPE.APP)
            {
                // With trace A showing an application trace, only PM_DISPERSION, WDM_FLT_ANALYSIS
                // or OFF are accepted; switching to LED, for example, sets SYSTEM_PARAMERROR and
                // returns false, which refuses the change.
                if (((long)newvalue != (long)AppTypeList.PM_DISPERSION) && ((long)newvalue != (long)AppTypeList.WDM_FLT_ANALYSIS) && ((long)newvalue != (long)AppTypeList.OFF))
                {
                    m_OSADoc.SetError(OSA_ErrorCode.SYSTEM_PARAMERROR);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Id and the new value are ignored; any accepted change of the three watched parameters
        /// clears all stored results.
        /// </summary>
        private void OnChangeAnalysisAppliMode(Int64 Id, Object newvalue)
        {
            ClearApplicationResult();
        }
    }
}
