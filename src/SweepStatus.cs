/*
 * Runs the sweep state machine of the measurement document. DoMeasurement starts a sweep and
 * records its TMST status. MessageHandler routes each incoming message by the current
 * m_SweepStatus and the message kind. Trace notifications flow into OnGetTraceDatas, which sends
 * partial point ranges to the view, throttled by a 125 ms one-shot timer. On wave completion it
 * calls OnSweepFinished, which ends the sweep, waits on the interval timer, or restarts
 * DoMeasurement. StopMeasurement flushes undrawn points and sets the completion status. Initialize
 * must run before any other call, because it fills the fields every other method uses.
 */
using System;
using System.Collections;

using OsaClassLibrary;
using AppMainPlatform;
using DCntlLibraryCs;


namespace OsaDocument
{
	/// <summary>
	/// Sweep state lives in m_SweepStatus: Idle and SweepMkrDraw are routed as idle states, while
	/// Sweeping, Drawing and Waiting are routed as active ones.
	/// </summary>
	public class SweepStatusControl
	{
		#region Constructor / Destructor -------------------------------
		/// <summary>
		/// Only caches the document singleton; every other collaborator is fetched later in
		/// Initialize.
		/// </summary>
		public SweepStatusControl()
		{
			m_OSADoc = OSADocument.Instance();
		}

		#endregion ----------------------------------------------------

		#region Initialize ---------------------------------------------
		public void Initialize()
		{
			m_ParamArray = m_OSADoc.SaParamArray;
			m_MeasureCtrl = m_OSADoc.MeasureCtrl;
			m_TraceCollection = m_OSADoc.TraceDatas;

			m_ParamLib = DocParamLib.GetInstance();
			m_Platform = m_OSADoc.SaPlatform;
			m_IntervalTimer = new IntervalTimerControl();
			m_TimeKeeper = TimeKeeper.Instance();

			// The skip timer is created already enabled with AutoReset off, so it fires once 125
			// ms after initialization; m_bIsSkipTimerEnd is already true from its initializer, so
			// early updates are not held back.
			SkipTimerInit();

		}
		#endregion -----------------------------------------------------

		#region DoMeasurement ------------------------------------------
		/// <summary>
		/// Stores the flag for the IsAutoMeasFirstSweep property as given, then runs the normal
		/// start path.
		/// </summary>
		public ReturnStatus DoMeasurement(bool isnotAutoMeasFirstSweep)
		{
			m_isautoMeasFirstSweep = isnotAutoMeasFirstSweep;
			return DoMeasurement();
		}

		/// <summary>
		/// Checks three gates, then asks the measure control to start in CreateMode. On success it
		/// sets TMST from the control source and the request type. A Warning from SweepStart is
		/// still treated as a started sweep.
		/// </summary>
		public ReturnStatus DoMeasurement()
		{
			ReturnStatus sRet = ReturnStatus.NoError;

			// m_IsSweepRequest is cleared by a remote CTRL_Stop in UpdateSweepRequest. A restart
			// attempted after such a stop (for example from OnSweepFinished) is therefore refused
			// and logged.
			if (m_IsSweepRequest == false) {
				m_OSADoc.SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.UserEvent, "Stop Event Crossed",
				                          "Stop Event Crossed");
				return ReturnStatus.Error;
			}

			// Refused while the document holds the token, is in remote mode and ARQT reads 0.
			if (m_OSADoc.GetToken && m_ParamLib.GetParamValue(ParamDef.ARQT) == 0 && m_OSADoc.Remote) {
				return ReturnStatus.Error;
			}

			// At least one of traces A to J must have its write mode ON, otherwise nothing is
			// started.
			if (HasWriteTrace() == false) {
				return ReturnStatus.Error;
			}


			// Order matters: the calibration manager is notified and the parameters are pushed to
			// the measure control before SweepStart reads them.
			m_OSADoc.CalPrmMgr.OnChangeMeasureControl();
			m_MeasureCtrl.SetParamsToMeasure(ReturnStatus.NoError);

			sRet = m_MeasureCtrl.SweepStart(SweepControlType.CreateMode);

			if (sRet == ReturnStatus.NoError) {
				m_ParamLib.SetLastClearParamter();

				long lSweepRequestType = (long)m_ParamArray[(int)ParamDef.ARQT].BaseValue;
				long lControlSource = (long)m_ParamArray[(int)ParamDef.CMSR].BaseValue;

				m_SweepStatus = OSA_SweepStatus.Sweeping;
				m_OSADoc.TracePrmMgr.InitChangeCondition();

				ViewMsg sendmsg = new ViewMsg();
				#region SendMsg
				sendmsg.SaViewMsgType = ViewMsgType.UI_Redraw;
				sendmsg.ID = (int)UIRedrawMsg_ID.MeasurementCondition;
				
				SendToView(sendmsg);
				#endregion

				// A front-key sweep always becomes REPEAT. A remote start takes its TMST value
				// from ARQT, and any other request type leaves TMST unchanged.
				if (lControlSource == OSA_CommonConstants.CMSR_FRONT_KEY_SWEEP) {
					m_ParamArray[(int)ParamDef.TMST].BaseValue = (long)TMST_STATUS.REPEAT;
				}
				else if (lControlSource == OSA_CommonConstants.CMSR_FROM_REMOTE) {
					switch (lSweepRequestType) {
						case OSA_CommonConstants.ARQT_SingleSweep:
							m_ParamArray[(int)ParamDef.TMST].BaseValue = (long)TMST_STATUS.SWEEPING;
							// A single sweep starts the interval timer only when some trace is in
							// ROLL or MAXHOLD mode (see HasStorageOn); a storage sweep always
							// starts it.
							if (HasStorageOn()) {
								m_IntervalTimer.IntervalTimerStart();
							}
							break;
						case OSA_CommonConstants.ARQT_StorageSweep:
							m_ParamArray[(int)ParamDef.TMST].BaseValue = (long)TMST_STATUS.STORAGE_SW;
							m_IntervalTimer.IntervalTimerStart();
							break;
						case OSA_CommonConstants.ARQT_AutoMarkerSweep:
							m_ParamArray[(int)ParamDef.TMST].BaseValue = (long)TMST_STATUS.AUTO_MKR_SW;
							break;
						default:
							break;
					}
				}
				// Channel 0 of the time keeper is read back in OnSweepFinished to fill TSWP.
				m_TimeKeeper.Start(0);
				m_OSADoc.MkrParamMgr.ChangeTDMkrSetp();
			}
			else if (sRet == ReturnStatus.Warning) {
				long lSweepRequestType = (long)m_ParamArray[(int)ParamDef.ARQT].BaseValue;
				long lControlSource = (long)m_ParamArray[(int)ParamDef.CMSR].BaseValue;

				m_SweepStatus = OSA_SweepStatus.Sweeping;

				if (lControlSource == OSA_CommonConstants.CMSR_FROM_REMOTE) {
					switch (lSweepRequestType) {
						case OSA_CommonConstants.ARQT_SingleSweep:
							if (HasStorageOn()) {
								m_IntervalTimer.IntervalTimerStart();
							}
							break;
						case OSA_CommonConstants.ARQT_StorageSweep:
							m_IntervalTimer.IntervalTimerStart();
							break;
						default:
							break;
					}
				}

			}

			// Callers never see Warning; it is reported as NoError.
			return (sRet == ReturnStatus.Warning) ? ReturnStatus.NoError : sRet;
		}


		#endregion -----------------------------------------------------

		#region StopMeasurement ----------------------------------------

		/// <summary>
		/// Stops with bCalcMeas true, which is passed on to SweepStop.
		/// </summary>
		public ReturnStatus StopMeasurement()
		{
			return StopMeasurement(true);
		}

		public ReturnStatus StopMeasurement(bool bCalcMeas)
		{
			ReturnStatus sReturn = ReturnStatus.NoError;
			// TMST is read before it is overwritten with SWEEP_STOP below, because the completion
			// status chosen afterwards depends on the old value.
			long lOldStatus = (long)m_ParamArray[(int)ParamDef.TMST].BaseValue;
			
			sReturn = m_MeasureCtrl.SweepStop(bCalcMeas);
			if (sReturn == ReturnStatus.NoError) {

				// Only on a successful stop: the remaining undrawn points are flushed, the state
				// goes Idle, the marker redraw is sent and the timers stop.
				SendStopData();
				m_SweepStatus = OSA_SweepStatus.Idle;
				
				SendSweepMarkerDisableMessage();
				m_TimeKeeper.Stop(0);
				// An ARRAY_CONVERT status is left in place rather than replaced by SWEEP_STOP.
				if(lOldStatus != TMST_STATUS.ARRAY_CONVERT) {
					m_ParamArray[(int)ParamDef.TMST].BaseValue = (long)TMST_STATUS.SWEEP_STOP;
				}
				m_IntervalTimer.IntervalTimerStop();
			}

			// ESR is set even when SweepStop failed, carrying its result. It is OPC_INIT when
			// called as a restart (DoControlOnSweep raises m_bReSweep), OPCOK when the old status
			// was SWEEP_STOPPING, and OPC_INT otherwise.
			if (m_bReSweep) {
				m_OSADoc.SetESR(CompleteStatList.OPC_INIT, sReturn);
			}
			else{
				if (lOldStatus == TMST_STATUS.SWEEP_STOPPING) {
					m_OSADoc.SetESR(CompleteStatList.OPCOK, sReturn);
				}
				else{
					m_OSADoc.SetESR(CompleteStatList.OPC_INT, sReturn);
				}
				
			}
			return sReturn;
		}
		#endregion -----------------------------------------------------

		#region OnGetTraceDatas ----------------------------------------
		/// <summary>
		/// Sends the points from m_DrawStart to the trace collection's last stop to the view.
		/// lEndPoint is the wavelength sample count, used to detect the final point.
		/// </summary>
		public ReturnStatus OnGetTraceDatas(OSA_MEAS_NOTICE_DETAIL_TRACE eventDetail, long averageCounter, bool sweepCountExpire)
		{
			ReturnStatus sRet = ReturnStatus.NoError;
			long lEndPoint = m_ParamLib.GetSamplingPointsValue(TraceIndex.Wavelength);
			long lStopPoint = m_TraceCollection.LastStop;

			// A speed flag raises an exception error, but the data is still processed.
			if ((eventDetail & OSA_MEAS_NOTICE_DETAIL_TRACE.Speed) == OSA_MEAS_NOTICE_DETAIL_TRACE.Speed) {
				m_OSADoc.SetExceptionError(OSA_ErrorCode.SweepSpeedInReadTooFast);
			}
			if ((eventDetail & OSA_MEAS_NOTICE_DETAIL_TRACE.From_Head) == OSA_MEAS_NOTICE_DETAIL_TRACE.From_Head) {
				m_DrawStart = 0;
			}

			// With no detail flags the whole range is sent. For example, an A_ExclExtPoints count
			// of 1001 gives points 0 to 1000.
			if (eventDetail == OSA_MEAS_NOTICE_DETAIL_TRACE.None) {
				m_DrawStart = 0;
				lStopPoint = m_ParamLib.GetSamplingPointsValue(TraceIndex.A_ExclExtPoints) - 1;
			}

			// SetToIF may return null; then no trace update is sent and only the TraceConditionMsg
			// redraw at the end goes out.
			IFTraceCollection traceData = m_TraceCollection.SetToIF(m_DrawStart, lStopPoint);

			if (m_SweepDraw) {
				m_ParamLib.SetParamValue(ParamDef.ASPC, averageCounter);
			}

			if (traceData != null) {
				// Drawing switches on once the last stop is not the final point. For example, with
				// 1001 points and LastStop 500, 501 != 1001, so m_SweepDraw becomes true.
				if (!m_SweepDraw && m_TraceCollection.LastStop + 1 != lEndPoint) {
					m_SweepDraw = true;
				}

				// On wave completion the trace is marked stopped and OnSweepFinished runs first;
				// it may restart the sweep. The overlap flag is then captured for the next
				// UpdateOverlap.
				if ((eventDetail & OSA_MEAS_NOTICE_DETAIL_TRACE.WaveComplete) == OSA_MEAS_NOTICE_DETAIL_TRACE.WaveComplete) {
					traceData.TraceStatus = TraceStatList.Stop;
					OnSweepFinished(sweepCountExpire);
					m_IsOverlapDraw = HasOverlapTrace();

					#region BM-PKC
					OSADocument BlockDoc = OSADocument.Instance();
					// The PKC peak-search request goes out on alternate completions while remote
					// mode is on and the mode is not MANual. m_AutoPkc toggles on each completion
					// and is reset to false when the condition fails.
					if (((OsaRemote)BlockDoc.SaPlatform.Remote).m_ScpiPKCauto != (int)ScpiBlockDef_onoffmode.MANual && BlockDoc.Remote) {
						if (m_AutoPkc == false) {
							OSADocument doc = OSADocument.Instance();
							ArrayList list = new ArrayList();
							DocMsg docmsg = new DocMsg();

							docmsg.ID = (int)ScpiBlockDef_unitaction.ActionPKC;
							docmsg.SaDocMsgKind = DocMsgKind.DATA_DocToOtherDoc;
							docmsg.Type = DocMsgType.DATA_PeakSearch;
							docmsg.Sync = false;
							docmsg.Obj = list;
							docmsg.Sender = SenderName.RemoteCtrl;
							doc.SendMessageToDocument(docmsg);

							m_AutoPkc = true;
						}
						else { m_AutoPkc = false; }
					}
					else { m_AutoPkc = false; }
					#endregion

					#region BM-PKL
					OSADocument BlockDoc2 = OSADocument.Instance();
					// Unlike PKC, the PKL request is sent on every completed wave while the
					// condition holds.
					if (((OsaRemote)BlockDoc2.SaPlatform.Remote).m_ScpiPKLauto != (int)ScpiBlockDef_onoffmode.MANual && BlockDoc2.Remote) {
						OSADocument doc = OSADocument.Instance();
						ArrayList list = new ArrayList();
						DocMsg docmsg = new DocMsg();
						docmsg.ID = (int)ScpiBlockDef_unitaction.ActionPKL;
						docmsg.SaDocMsgKind = DocMsgKind.DATA_DocToOtherDoc;
						docmsg.Type = DocMsgType.DATA_PeakSearch;
						docmsg.Sync = false;
						docmsg.Obj = list;
						docmsg.Sender = SenderName.RemoteCtrl;
						doc.SendMessageToDocument(docmsg);
					}
					#endregion
				}

				// Partial updates arriving within 125 ms of the last send are dropped. A trace
				// update is sent as Normal once m_SweepDraw is set, otherwise as OverlapClear, and
				// it is sent under the trace collection lock.
				if (IsSkipSendView(eventDetail) == false) {
					ViewMsg sendmsg = new ViewMsg();
					sendmsg.SaViewMsgType = ViewMsgType.TraceUpdate;
					sendmsg.ID = m_SweepDraw ? (int)TraceUpdateType.Normal : (int)TraceUpdateType.OverlapClear;
					sendmsg.Obj = traceData;
					lock (m_TraceCollection) {
						SendToView(sendmsg);
					}
					// The next range starts at the last stop, so that point is sent again, and
					// wraps to 0 at the end. With 1001 points, LastStop 500 gives 500, and
					// LastStop 1000 gives 0.
					m_DrawStart = (m_TraceCollection.LastStop < lEndPoint - 1) ? m_TraceCollection.LastStop : 0;
					// Restarts the 125 ms window that IsSkipSendView checks.
					SkipTimerStart();
				}
			}

			// AllComplete forces Idle, after any state OnSweepFinished set above.
			if ((eventDetail & OSA_MEAS_NOTICE_DETAIL_TRACE.AllComplete) == OSA_MEAS_NOTICE_DETAIL_TRACE.AllComplete) {
				OnSweepStop();
			}


			#region Peak Search
			// PKCT and PKCTB are re-applied via SameSetParameter once the sweep's stop point has
			// reached CTRSP or CTRBP, but only while the matching marker spec is off. This check
			// repeats on every later notification.
			long lPoint = m_TraceCollection.GetStopPoint(TraceIndex.Wavelength);
			if (m_ParamLib.GetParamValue(ParamDef.MKRA_SPEC) == OSA_CommonConstants.MKRA_SPEC_OFF) {
				long lCenterPoint = m_ParamLib.GetParamValue(ParamDef.CTRSP);
				if (lPoint >= lCenterPoint) {
					m_ParamLib.SameSetParameter(ParamDef.PKCT);
				}
			}

			if (m_ParamLib.GetParamValue(ParamDef.MKRB_SPEC) == OSA_CommonConstants.MKRB_SPEC_OFF) {
				long lCenterPoint = m_ParamLib.GetParamValue(ParamDef.CTRBP);
				if (lPoint >= lCenterPoint) {
					m_ParamLib.SameSetParameter(ParamDef.PKCTB);
				}
			}
			#endregion
			if (traceData == null) {
				ViewMsg sendmsg = new ViewMsg();
				#region SendMsg
				sendmsg.SaViewMsgType = ViewMsgType.UI_Redraw;
				sendmsg.ID = (int)UIRedrawMsg_ID.TraceConditionMsg;
				SendToView(sendmsg);
				#endregion
			}

			return sRet;
		}	
		#endregion -----------------------------------------------------

		#region OnSweepFinished ----------------------------------------
		/// <summary>
		/// Stores the sweep time in milliseconds: 2,500,000 µs / 1000 gives TSWP 2500. It then
		/// chooses the next state depending on whether the sweep count has expired.
		/// </summary>
		public ReturnStatus OnSweepFinished(bool sweepCountExpire)
		{
			ReturnStatus sReturn = ReturnStatus.NoError;
			m_TimeKeeper.Stop(0);

			Double dTime = m_TimeKeeper.GetLastTimeMicroSec(0);
			m_ParamLib.SetParamValue(ParamDef.TSWP, (long)(dTime / USECTOMSEC));

			// When the count has expired the sweep ends: SweepMkrDraw if the display is on, else
			// Idle. TMST becomes SWEEP_STOP, and ESR is OPCAVG when any trace averages, otherwise
			// OPC.
			if (sweepCountExpire) {
				if (m_ParamLib.HasDisplayOn()) {
					m_SweepStatus = OSA_SweepStatus.SweepMkrDraw;
				}
				else {
					m_SweepStatus = OSA_SweepStatus.Idle;
				}
				m_ParamArray[(int)ParamDef.TMST].BaseValue = (long)TMST_STATUS.SWEEP_STOP;
				m_IntervalTimer.IntervalTimerStop();
	
				if (HasSweepAverage()) {
					m_OSADoc.SetESR(CompleteStatList.OPCAVG, sReturn);
				}
				else {
					m_OSADoc.SetESR(CompleteStatList.OPC, sReturn);
				}
			}
			else if ((long)m_ParamArray[(int)ParamDef.TMST].BaseValue != TMST_STATUS.AUTO_MKR_SW) {
				if (m_ParamLib.HasDisplayOn()) {
					if (m_SweepStatus != OSA_SweepStatus.Idle) {
						m_SweepStatus = OSA_SweepStatus.Drawing;
					}
				}
				else {
					if (m_IntervalTimer.IntervalTimerEnabled) {
						m_ParamArray[(int)ParamDef.TMST].BaseValue = (long)TMST_STATUS.INTERVALWAIT;
						m_SweepStatus = OSA_SweepStatus.Waiting;
					}
					else{
						// No restart while already Drawing, since the draw-complete message drives
						// it then.
						if (m_SweepStatus != OSA_SweepStatus.Drawing) {
							sReturn = DoMeasurement();
						}
					}
				}
				// OPC is set for every non-expired completion on this branch, carrying the restart
				// result.
				m_OSADoc.SetESR(CompleteStatList.OPC, sReturn);
			}

			return sReturn;
		}
		#endregion -----------------------------------------------------

		#region OnSweepStop --------------------------------------------
		private ReturnStatus OnSweepStop()
		{
			ReturnStatus sRet = ReturnStatus.NoError;
			m_SweepStatus = OSA_SweepStatus.Idle;

			return sRet;
		}
		#endregion -----------------------------------------------------

		#region MessageHandler -----------------------------------------
		/// <summary>
		/// UpdateSweepRequest runs first for every message, so a remote stop is recorded even when
		/// the message is then ignored. MSG_TYPE_MEASURED_LARGE returns right after that. Kinds
		/// other than RemoteToDoc and OtherDocToDoc do nothing.
		/// </summary>
		public ReturnStatus MessageHandler(DocMsg msg)
		{
			ReturnStatus sRet = ReturnStatus.NoError;
			UpdateSweepRequest(msg);
			if ((DocMsgType)OSADocMsgConst.MSG_TYPE_MEASURED_LARGE == msg.Type) {
				return sRet;
			}

			if (m_SweepStatus == OSA_SweepStatus.Idle || m_SweepStatus == OSA_SweepStatus.SweepMkrDraw) {
				switch (msg.SaDocMsgKind) {
					case DocMsgKind.DATA_RemoteToDoc:
						sRet = DoControlOnIdle(msg);
						break;
					case DocMsgKind.DATA_OtherDocToDoc:
						sRet = DoDataOnIdle(msg);
						break;
					default:
						break;
				}
			}
			else if (m_SweepStatus == OSA_SweepStatus.Sweeping ||
					m_SweepStatus == OSA_SweepStatus.Drawing ||
					m_SweepStatus == OSA_SweepStatus.Waiting) {
				switch (msg.SaDocMsgKind) {
					case DocMsgKind.DATA_RemoteToDoc:
						sRet = DoControlOnSweep(msg);
						break;
					case DocMsgKind.DATA_OtherDocToDoc:
						sRet = DoDataOnSweep(msg);
						break;
					default:
						break;
				}
			}
			return sRet;
		}
		#endregion -----------------------------------------------------

		#region DoControlOnIdle ----------------------------------------
		/// <summary>
		/// When idle, a stop only acknowledges with OPC_INT; there is no sweep to halt.
		/// </summary>
		private ReturnStatus DoControlOnIdle(DocMsg msg)
		{
			ReturnStatus sRet = ReturnStatus.NoError;

			switch (msg.Type) {
				case DocMsgType.CTRL_Start:
					sRet = ControlDoMeasure(msg);
					break;
				case DocMsgType.CTRL_Stop:
					m_OSADoc.SetESR(CompleteStatList.OPC_INT, ReturnStatus.NoError);
					break;
				default:
					break;
			}
			return sRet;

		}
		#endregion -----------------------------------------------------

		#region ControlDoMeasure ---------------------------------------
		/// <summary>
		/// Starts a remote-requested sweep. msg.Obj must hold a boxed long, because the (long) cast
		/// unboxes it and throws InvalidCastException for any other type. Traces are cleared only
		/// if the clear condition changed or IsOptAmp holds, with both flag sets merged.
		/// </summary>
		private ReturnStatus ControlDoMeasure(DocMsg msg)
		{
			ReturnStatus sRet = ReturnStatus.NoError;
			bool[] bClearFlag = m_ParamLib.GetTraceClearFlagAllFalse();
			bool bClear = false;
			if (m_ParamLib.IsNoWriteTrace()) {
				m_OSADoc.SetError(OSA_ErrorCode.NoWriteTrace);
				return ReturnStatus.Error;
			}

			m_ParamLib.SetParamValue(ParamDef.CMSR, OSA_CommonConstants.CMSR_FROM_REMOTE);

			m_ParamLib.SetParamValue(ParamDef.ARQT, (long)(msg.Obj));

			if (m_ParamLib.IsClearConditionChanged()) {
				bool[] bConditionClear = m_ParamLib.GetTraceClearFlagVariantCondition();
				bClearFlag = m_ParamLib.MergeClearFlag(ref bClearFlag, ref bConditionClear);
				bClear = true;
			}

			if (m_ParamLib.IsOptAmp()) {
				bool[] bMeasParamClear = m_ParamLib.GetTraceClearFlagVariantWaveParams();
				bClearFlag = m_ParamLib.MergeClearFlag(ref bClearFlag, ref bMeasParamClear);
				bClear = true;
			}
			if (bClear) {
				m_OSADoc.ClearTraceDatas(bClearFlag, true);
			}

			// Conditions are copied to the traces before the start. NoError is returned whatever
			// DoMeasurement gave, and the redraw is sent only on success.
			m_ParamLib.CopyCondParamToTrace();
			sRet = DoMeasurement();

			if (sRet == ReturnStatus.NoError) {
				ViewMsg sendmsg = new ViewMsg();
				#region SendMsg
				sendmsg.SaViewMsgType = ViewMsgType.UI_Redraw;
				sendmsg.ID = (int)UIRedrawMsg_ID.MeasurementCondition;

				m_Platform.SendToView(sendmsg);
				#endregion

			}
			return ReturnStatus.NoError;
		}
		#endregion -----------------------------------------------------

		#region DoDataOnIdle -------------------------------------------
		/// <summary>
		/// Handles data messages while idle. After the view finishes drawing in SweepMkrDraw, the
		/// finish messages are sent, then the state goes Idle unless a new sweep began meanwhile.
		/// </summary>
		private ReturnStatus DoDataOnIdle(DocMsg msg)
		{
			ReturnStatus sRet = ReturnStatus.NoError;

			OSADocMsgData_Type msgType = (OSADocMsgData_Type)msg.Type;
			switch (msgType) {
				case OSADocMsgData_Type.DATA_MSweepCmpt:
					if (m_SweepStatus == OSA_SweepStatus.SweepMkrDraw) {
						SendSweepFinishMessage();
						if (m_SweepStatus != OSA_SweepStatus.Sweeping) {
							m_SweepStatus = OSA_SweepStatus.Idle;
						}
					}
					sRet = ReturnStatus.NoError;
					break;
				case OSADocMsgData_Type.DATA_MeasureCmpt:
					if (msg.Obj is TraceUpdateMsgInfo) {
						TraceUpdateMsgInfo info = (TraceUpdateMsgInfo)msg.Obj;
						// Notifications from an older sweep ID are ignored.
						if (info.SweepID == m_MeasureCtrl.SweepID) {
							sRet = OnGetTraceDatas(info.EventDetail, info.AverageCounter, info.SweepCountExpire);
						}
					}
					break;
				default:
					break;
			}
			return sRet;
		}
		#endregion -----------------------------------------------------

		#region DoControlOnSweep ---------------------------------------
		/// <summary>
		/// A start during an active sweep first stops it with m_bReSweep raised, so the stop
		/// reports OPC_INIT. No stop is needed while Waiting. The new sweep starts only if the stop
		/// succeeded.
		/// </summary>
		private ReturnStatus DoControlOnSweep(DocMsg msg)
		{
			ReturnStatus sRet = ReturnStatus.NoError;

			switch (msg.Type) {
				case DocMsgType.CTRL_Start:
					if (m_SweepStatus != OSA_SweepStatus.Waiting) {
						m_bReSweep = true;
						sRet = StopMeasurement();
						m_bReSweep = false;
					}

					if (sRet == ReturnStatus.NoError) {
						sRet = ControlDoMeasure(msg);
					}

					break;
				case DocMsgType.CTRL_Stop:
					sRet = StopMeasurement();
					break;
				default:
					break;
			}
			return sRet;

		}
		#endregion -----------------------------------------------------

		#region DoDataOnSweep ------------------------------------------
		private ReturnStatus DoDataOnSweep(DocMsg msg)
		{
			ReturnStatus sRet = ReturnStatus.NoError;

			OSADocMsgData_Type msgType = (OSADocMsgData_Type)msg.Type;
			switch (msgType) {
				case OSADocMsgData_Type.DATA_MSweepCmpt:
					// The view finished drawing, so the next sweep is released. The state is
					// re-checked under the measure-control lock because a stop may have set Idle
					// meanwhile.
					if (m_SweepStatus == OSA_SweepStatus.Drawing) {
						lock (m_OSADoc.MeasureCtrl) {
							if (m_SweepStatus != OSA_SweepStatus.Idle ) {
								if (m_IntervalTimer.IntervalTimerEnabled) {
									m_SweepStatus = OSA_SweepStatus.Waiting;
									m_ParamArray[(int)ParamDef.TMST].BaseValue = (long)TMST_STATUS.INTERVALWAIT;
								}
								else {
									m_SweepStatus = OSA_SweepStatus.Sweeping;
									sRet = DoMeasurement();
								}
							}
						}
					}

					break;
				case OSADocMsgData_Type.DATA_MeasureCmpt:
					if (msg.Obj is TraceUpdateMsgInfo) {
						TraceUpdateMsgInfo info = (TraceUpdateMsgInfo)msg.Obj;
						if (info.SweepID == m_MeasureCtrl.SweepID) {
							sRet = OnGetTraceDatas(info.EventDetail, info.AverageCounter, info.SweepCountExpire);
						}
					}
					else {
						sRet = ReturnStatus.Error;
					}
					break;
				default:
					break;
			}
			return sRet;
		}

		/// <summary>
		/// SweepMkrDraw counts as non-idle here, so it is also stopped.
		/// </summary>
		public ReturnStatus StopMeasurementExceptIdleStatus()
		{
			ReturnStatus sRet = ReturnStatus.NoError;
			if (m_SweepStatus != OSA_SweepStatus.Idle) {
				sRet = StopMeasurement();
			}
			return sRet;
		}
		#endregion -----------------------------------------------------

		#region StopInterval -------------------------------------------
		/// <summary>
		/// Ends an interval wait: sends the StopInterval redraw, sets TMST to SWEEP_STOP, stops the
		/// timer, sets ESR to OPCAVG and goes Idle.
		/// </summary>
		public ReturnStatus StopInterval()
		{
			ViewMsg sendmsg = new ViewMsg();
			#region SendMsg
			sendmsg.SaViewMsgType = ViewMsgType.UI_Redraw;
			sendmsg.ID = (int)UIRedrawMsg_ID.StopInterval;
			SendToView(sendmsg);
			#endregion
			m_ParamLib.SetParamValue(ParamDef.TMST, TMST_STATUS.SWEEP_STOP);
			m_IntervalTimer.IntervalTimerStop();
			m_OSADoc.SetESR(CompleteStatList.OPCAVG, ReturnStatus.NoError);
			m_SweepStatus = OSA_SweepStatus.Idle;

			return ReturnStatus.NoError;

		}
		#endregion -----------------------------------------------------

		#region SkipTimerInit ------------------------------------------
		private void SkipTimerInit()
		{
			m_SkipSendViewTimer = new System.Timers.Timer();
			m_SkipSendViewTimer.Interval = 125;
			m_SkipSendViewTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnSkipTimer);
			m_SkipSendViewTimer.AutoReset = false;
			m_SkipSendViewTimer.Enabled = true;
		}

		/// <summary>
		/// Runs on a timer thread; m_timerEventParam serves only as the lock object.
		/// </summary>
		private void OnSkipTimer(object sender, System.Timers.ElapsedEventArgs e)
		{
			lock (m_timerEventParam) {
				m_bIsSkipTimerEnd = true;
			}
		}

		/// <summary>
		/// Clears the flag, then Stop followed by Start restarts the full 125 ms countdown.
		/// </summary>
		private void SkipTimerStart()
		{
			m_bIsSkipTimerEnd = false;
			m_SkipSendViewTimer.Stop();
			m_SkipSendViewTimer.Start();
		}


		#endregion -----------------------------------------------------

		#region SendMessage --------------------------------------------
		/// <summary>
		/// Uses the same StopInterval redraw ID as StopInterval.
		/// </summary>
		private void SendSweepMarkerDisableMessage()
		{
			ViewMsg sendmsg = new ViewMsg();
			#region SendMsg
			sendmsg.SaViewMsgType = ViewMsgType.UI_Redraw;
			sendmsg.ID = (int)UIRedrawMsg_ID.StopInterval;
			m_Platform.SendToView(sendmsg);
			#endregion

		}

		private bool SendToView(ViewMsg sMsg)
		{
			return m_Platform.SendToView(sMsg);
		}

		/// <summary>
		/// FinishDraw is sent before TraceConditionMsg.
		/// </summary>
		public void SendSweepFinishMessage()
		{
			ViewMsg sendmsg = new ViewMsg();
			#region SendMsg
			sendmsg.SaViewMsgType = ViewMsgType.UI_Redraw;
			sendmsg.ID = (int)UIRedrawMsg_ID.FinishDraw;
			m_Platform.SendToView(sendmsg);
			#endregion
			ViewMsg sendmsg2 = new ViewMsg();
			#region SendMsg
			sendmsg2.SaViewMsgType = ViewMsgType.UI_Redraw;
			sendmsg2.ID = (int)UIRedrawMsg_ID.TraceConditionMsg;
			m_Platform.SendToView(sendmsg2);
			#endregion
			
		}

		/// <summary>
		/// With normalize on, the overlap redraw waits for the view's ChangeNormalizeOff message;
		/// otherwise it follows each measure-complete message.
		/// </summary>
		public void UpdateOverlap(DocMsg msg)
		{
			DocMsgKind msgKind = msg.SaDocMsgKind;
			OSADocMsgData_Type type = (OSADocMsgData_Type)msg.Type;
			OSADocMsgDataMsg_ID id = (OSADocMsgDataMsg_ID)msg.ID;

			if (m_ParamLib.IsNormalize()) {
				if (msgKind == DocMsgKind.DATA_ViewToDoc
					&& type == OSADocMsgData_Type.DATA_ViewMsg
					&& id == OSADocMsgDataMsg_ID.ChangeNormalizeOff) {
						UpdateOverlap();
				}
			}
			else{
				if (msgKind == DocMsgKind.DATA_OtherDocToDoc
					&& type == OSADocMsgData_Type.DATA_MeasureCmpt) {
						UpdateOverlap();
				}
			}
		}

		/// <summary>
		/// One-shot: the flag is set by HasOverlapTrace at wave completion or in the stop flush,
		/// and it is cleared once the redraw is sent.
		/// </summary>
		private void UpdateOverlap()
		{
			if (m_IsOverlapDraw) {
				ViewMsg sendmsg = new ViewMsg();
				#region SendMsg
				sendmsg.SaViewMsgType = ViewMsgType.UI_Redraw;
				sendmsg.ID = (int)UIRedrawMsg_ID.Overlap;
				m_Platform.SendToView(sendmsg);
				#endregion
				m_IsOverlapDraw = false;
			}
		}
		#endregion -----------------------------------------------------

		#region Others -------------------------------------------------
		/// <summary>
		/// True when any of traces A to J has its write mode ON.
		/// </summary>
		private bool HasWriteTrace()
		{
			return m_ParamLib.GetParamValue(ParamDef.TRAW_A) == TrivialData_OnOffMode.ON ||
				m_ParamLib.GetParamValue(ParamDef.TRAW_B) == TrivialData_OnOffMode.ON ||
				m_ParamLib.GetParamValue(ParamDef.TRAW_C) == TrivialData_OnOffMode.ON ||
				m_ParamLib.GetParamValue(ParamDef.TRAW_D) == TrivialData_OnOffMode.ON ||
				m_ParamLib.GetParamValue(ParamDef.TRAW_E) == TrivialData_OnOffMode.ON ||
				m_ParamLib.GetParamValue(ParamDef.TRAW_F) == TrivialData_OnOffMode.ON ||
				m_ParamLib.GetParamValue(ParamDef.TRAW_G) == TrivialData_OnOffMode.ON ||
				m_ParamLib.GetParamValue(ParamDef.TRAW_H) == TrivialData_OnOffMode.ON ||
				m_ParamLib.GetParamValue(ParamDef.TRAW_I) == TrivialData_OnOffMode.ON ||
				m_ParamLib.GetParamValue(ParamDef.TRAW_J) == TrivialData_OnOffMode.ON;
		}
		/// <summary>
		/// True when any of traces A to J is in AVG mode; this picks OPCAVG over OPC.
		/// </summary>
		private bool HasSweepAverage()
		{
			return m_ParamLib.GetParamValue(ParamDef.TRMA) == TrivialData_SweepAverage.AVG ||
				m_ParamLib.GetParamValue(ParamDef.TRMB) == TrivialData_SweepAverage.AVG ||
				m_ParamLib.GetParamValue(ParamDef.TRMC) == TrivialData_SweepAverage.AVG ||
				m_ParamLib.GetParamValue(ParamDef.TRMD) == TrivialData_SweepAverage.AVG ||
				m_ParamLib.GetParamValue(ParamDef.TRME) == TrivialData_SweepAverage.AVG ||
				m_ParamLib.GetParamValue(ParamDef.TRMF) == TrivialData_SweepAverage.AVG ||
				m_ParamLib.GetParamValue(ParamDef.TRMG) == TrivialData_SweepAverage.AVG ||
				m_ParamLib.GetParamValue(ParamDef.TRMH) == TrivialData_SweepAverage.AVG ||
				m_ParamLib.GetParamValue(ParamDef.TRMI) == TrivialData_SweepAverage.AVG ||
				m_ParamLib.GetParamValue(ParamDef.TRMJ) == TrivialData_SweepAverage.AVG;
		}

		/// <summary>
		/// True when any trace A to J is in ROLL or MAXHOLD. Each nested test passes only when that
		/// trace is neither, so a match falls through to return true. For example, TRMA = ROLL
		/// fails the first test and returns true.
		/// </summary>
		private bool HasStorageOn()
		{
			if (m_ParamLib.GetParamValue(ParamDef.TRMA) != TrivialData_SweepAverage.ROLL &&
				m_ParamLib.GetParamValue(ParamDef.TRMA) != TrivialData_SweepAverage.MAXHOLD) {
				if (m_ParamLib.GetParamValue(ParamDef.TRMB) != TrivialData_SweepAverage.ROLL &&
					m_ParamLib.GetParamValue(ParamDef.TRMB) != TrivialData_SweepAverage.MAXHOLD) {
					if (m_ParamLib.GetParamValue(ParamDef.TRMC) != TrivialData_SweepAverage.ROLL &&
						m_ParamLib.GetParamValue(ParamDef.TRMC) != TrivialData_SweepAverage.MAXHOLD) {
						if (m_ParamLib.GetParamValue(ParamDef.TRMD) != TrivialData_SweepAverage.ROLL &&
							m_ParamLib.GetParamValue(ParamDef.TRMD) != TrivialData_SweepAverage.MAXHOLD) {
							if (m_ParamLib.GetParamValue(ParamDef.TRME) != TrivialData_SweepAverage.ROLL &&
								m_ParamLib.GetParamValue(ParamDef.TRME) != TrivialData_SweepAverage.MAXHOLD) {
								if (m_ParamLib.GetParamValue(ParamDef.TRMF) != TrivialData_SweepAverage.ROLL &&
									m_ParamLib.GetParamValue(ParamDef.TRMF) != TrivialData_SweepAverage.MAXHOLD) {
									if (m_ParamLib.GetParamValue(ParamDef.TRMG) != TrivialData_SweepAverage.ROLL &&
										m_ParamLib.GetParamValue(ParamDef.TRMG) != TrivialData_SweepAverage.MAXHOLD) {
										if (m_ParamLib.GetParamValue(ParamDef.TRMH) != TrivialData_SweepAverage.ROLL &&
											m_ParamLib.GetParamValue(ParamDef.TRMH) != TrivialData_SweepAverage.MAXHOLD) {
											if (m_ParamLib.GetParamValue(ParamDef.TRMI) != TrivialData_SweepAverage.ROLL &&
												m_ParamLib.GetParamValue(ParamDef.TRMI) != TrivialData_SweepAverage.MAXHOLD) {
												return m_ParamLib.GetParamValue(ParamDef.TRMJ) == TrivialData_SweepAverage.ROLL ||
													m_ParamLib.GetParamValue(ParamDef.TRMJ) == TrivialData_SweepAverage.MAXHOLD;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Always false in the SECOND_HARMONIC_WAVE phase; otherwise true when any trace is in
		/// MAXHOLD.
		/// </summary>
		private bool HasOverlapTrace()
		{
			if (m_ParamLib.GetMeasurementPhase() == OpticalCommonConstants.SECOND_HARMONIC_WAVE) {
				return false;
			}
			
			return m_ParamLib.GetParamValue(ParamDef.TRMA) == TrivialData_SweepAverage.MAXHOLD ||
					m_ParamLib.GetParamValue(ParamDef.TRMB) == TrivialData_SweepAverage.MAXHOLD ||
					m_ParamLib.GetParamValue(ParamDef.TRMC) == TrivialData_SweepAverage.MAXHOLD ||
					m_ParamLib.GetParamValue(ParamDef.TRMD) == TrivialData_SweepAverage.MAXHOLD ||
					m_ParamLib.GetParamValue(ParamDef.TRME) == TrivialData_SweepAverage.MAXHOLD ||
					m_ParamLib.GetParamValue(ParamDef.TRMF) == TrivialData_SweepAverage.MAXHOLD ||
					m_ParamLib.GetParamValue(ParamDef.TRMG) == TrivialData_SweepAverage.MAXHOLD ||
					m_ParamLib.GetParamValue(ParamDef.TRMH) == TrivialData_SweepAverage.MAXHOLD ||
					m_ParamLib.GetParamValue(ParamDef.TRMI) == TrivialData_SweepAverage.MAXHOLD ||
					m_ParamLib.GetParamValue(ParamDef.TRMJ) == TrivialData_SweepAverage.MAXHOLD ;
		}

		/// <summary>
		/// Sending goes ahead on WaveComplete, on None, or once the 125 ms window has lapsed. Only
		/// partial updates inside the window are skipped.
		/// </summary>
		private bool IsSkipSendView(OSA_MEAS_NOTICE_DETAIL_TRACE eventDetail)
		{
			if ((OSA_MEAS_NOTICE_DETAIL_TRACE.WaveComplete & eventDetail) == OSA_MEAS_NOTICE_DETAIL_TRACE.WaveComplete) {
				return false;
			}

			if (eventDetail == OSA_MEAS_NOTICE_DETAIL_TRACE.None) {
				return false;
			}

			if (m_bIsSkipTimerEnd) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Flushes the points not yet sent, unless a clear stop was requested, and sends them as
		/// OverlapClear. The clear-stop flag and the draw start are reset either way.
		/// </summary>
		private void SendStopData()
		{
			if (m_isclearStop == false && (m_DrawStart <= m_TraceCollection.LastStop)) {
				IFTraceCollection traceData = m_TraceCollection.SetToIF(m_DrawStart, m_TraceCollection.LastStop);

				if (traceData != null) {
					ViewMsg sendmsg = new ViewMsg();
					#region SendMsg
					sendmsg.SaViewMsgType = ViewMsgType.TraceUpdate;
					sendmsg.ID = (int)TraceUpdateType.OverlapClear;
					sendmsg.Obj = traceData;
					lock (m_TraceCollection) {
						SendToView(sendmsg);
						m_IsOverlapDraw = HasOverlapTrace();
						if (!m_ParamLib.IsNormalize()) {
							UpdateOverlap();
						}
					}
					#endregion
				}
			}
			m_isclearStop = false;
			m_DrawStart = 0;
		}

		/// <summary>
		/// Only remote messages change the flag: a start or single sweep sets it, and a stop clears
		/// it.
		/// </summary>
		private void UpdateSweepRequest(DocMsg msg)
		{
			DocMsgKind msgKind = msg.SaDocMsgKind;
			if (msgKind == DocMsgKind.DATA_RemoteToDoc) {
				switch (msg.Type) {
					case DocMsgType.CTRL_Start:
					case DocMsgType.CTRL_SglaSweep:
						m_IsSweepRequest = true;
						break;
					case DocMsgType.CTRL_Stop:
						m_IsSweepRequest = false;
						break;
					default:
						break;
				}
			}

		}

		public void TimeKeeperStart()
		{
			m_TimeKeeper.Start(0);
		}

		#endregion -----------------------------------------------------

		#region Properties ---------------------------------------------
		public OSA_SweepStatus SweepStatus
		{
			get { return m_SweepStatus; }
		}

		/// <summary>
		/// Write-only; it switches between Normal and OverlapClear updates and gates ASPC updates.
		/// </summary>
		public bool SweepMkrDraw
		{
			set { m_SweepDraw = value; }
		}

		public IntervalTimerControl IntervalTimer
		{
			get { return m_IntervalTimer; }
		}

		public bool IsAutoMeasFirstSweep
		{
			get { return m_isautoMeasFirstSweep; }
			set { m_isautoMeasFirstSweep = value; }
		}

		public bool IsClearStop
		{
			get { return m_isclearStop; }
			set { m_isclearStop = value; }
		}

		public bool IsSweepRequest
		{
			get { return m_IsSweepRequest; }
			set { m_IsSweepRequest = value; }
		}

		public bool ReSweep
		{
			get { return m_bReSweep; }
			set { m_bReSweep = value; }
		}
		#endregion ----------------------------------------------------

		#region Fileds -------------------------------------------------
		private const double SECTOMSEC = 1000d;
		/// <summary>
		/// Divisor turning the time keeper's microseconds into the milliseconds stored in TSWP.
		/// </summary>
		private const double USECTOMSEC = 1000d;

		private ParamBaseDoc[] m_ParamArray;
		/// <summary>
		/// Starts true, so updates are sent as Normal until changed through SweepMkrDraw.
		/// </summary>
		private bool m_SweepDraw = true;

		private MeasureControl m_MeasureCtrl;
		private TraceCollection m_TraceCollection;
		private OSA_SweepStatus m_SweepStatus;

		private OSADocument m_OSADoc;
		private Platform m_Platform;
		private IntervalTimerControl m_IntervalTimer;
		private TimeKeeper m_TimeKeeper;
		private DocParamLib m_ParamLib;
		private bool m_bReSweep;
		private bool m_isautoMeasFirstSweep;
		private System.Timers.Timer m_SkipSendViewTimer;
		/// <summary>
		/// True at start, so the first partial update passes before any SkipTimerStart.
		/// </summary>
		private bool m_bIsSkipTimerEnd = true;
		private System.Collections.ArrayList m_timerEventParam = new System.Collections.ArrayList();
		/// <summary>
		/// Index of the first point of the next view update; it is reset to 0 on From_Head, None, a
		/// wrap, or a stop flush.
		/// </summary>
		private long m_DrawStart;
		private bool m_isclearStop;
		private bool m_IsSweepRequest;
		private bool m_IsOverlapDraw;
		/// <summary>
		/// Toggled on each completed wave to send PKC on alternate completions.
		/// </summary>
		private bool m_AutoPkc;
		#endregion ----------------------------------------------------
	}
}
