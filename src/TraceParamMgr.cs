/*
 * Handles the trace parameters of the document. It builds and initialises the trace parameter
 * definitions and sends incoming document messages to three private handlers. SetDelegate attaches
 * checks to the shared parameter array: before-notifications return false to refuse a change and
 * set an error, and after-notifications enable or disable related parameters, clear traces, resend
 * analysis and application results, and update PRM_TRACE_CONDITION. Three fields carry state
 * between calls. m_CalcErrMsg links OnChangeCalcErrMsg to the measure-update handler,
 * m_TraceTypePrev holds each trace's last type for CheckChangeTraceType, and m_BeforeType carries
 * a trace's old type from GetBeforeTraceType to OnChangedTraceType.
 */
using System;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	public class TraceParamMgr : OsaParamMgrBase
	{
		/// <summary>
		/// False means the next measure-update message reports the calculate error in full, as a
		/// document error. MessageHandlerMeasUpdate sets it to true after that, and
		/// OnChangeCalcErrMsg sets it back to false.
		/// </summary>
		bool m_CalcErrMsg;
		/// <summary>
		/// Holds the last type seen for each of the ten traces, indexed 0 to 9. Entries start at 0,
		/// and CheckChangeTraceType writes an entry on every call, including during recall, boot or
		/// preset.
		/// </summary>
		long[] m_TraceTypePrev;
		/// <summary>
		/// GetBeforeTraceType fills an entry just before a trace type changes, and
		/// OnChangedTraceType reads that old value after the change has been applied.
		/// </summary>
		long[] m_BeforeType = new long[10];

		public TraceParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
			: base(basedoc, platform, loopMax)
		{
			m_TraceTypePrev = new long[10];
		}

		public override void CreateParams(ParamBaseDoc[] paramArray)
		{
			DocParamDef.CreateTraceParameter(paramArray);
		}

		public override void SetCommonParameter(ParamBase[] paramArray)
		{
			DocParamDef.SetTraceParameter(paramArray);
		}

		/// <summary>
		/// Message kinds other than request, update and command fall through and return NO_ERROR.
		/// </summary>
		public override ReturnStatus MessageHandler(DocMsg msg)
		{
			ReturnStatus ret = ReturnStatus.NO_ERROR;

			switch (msg.SaDocMsgKind) {
			case DocMsgKind.DOC_REQUEST_MESSAGE:
				ret = MessageHandlerUpData(msg);
				break;
			case DocMsgKind.DOC_UPDATE_MESSAGE:
				ret = MessageHandlerMeasUpdate(msg);
				break;
			case DocMsgKind.DOC_COMMAND_MESSAGE:
				ret = MessageHandlerControl(msg);
				break;
			default:
				break;
			}

			return ret;
		}

		/// <summary>
		/// The loops assume that each ParamDef range is contiguous, so that Id minus the first id
		/// of the range gives a trace offset of 0 to 9. For the PRM_TRC_PAR_x_2 trace-type
		/// parameters, the before-checks are added in this order: OnCheckTraceType,
		/// OnCheckOptAmpSweeping, OnCheckApplandAnal, and last GetBeforeTraceType.
		/// </summary>
		protected override void SetDelegate()
		{
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_ACTIVE_TRACE].AddBeforeNotification(OnCheckApplicationOptAMP);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_ACTIVE_TRACE].AddBeforeNotification(OnCheckActiveTraceType);
			for (long lTraceNum = (long)ParamDef.PRM_TRC_PAR_DISPLAY_1; lTraceNum <= (long)ParamDef.PRM_TRC_PAR_DISPLAY_10; lTraceNum++) {
				SaParamArray[lTraceNum].AddBeforeNotification(OnCheckApplicationOptAMP);
			}
			SaParamArray[(int)ParamDef.PRM_APP_PAR_LOG_NORMALIZE].AddBeforeNotification(OnCheckApplAnalOff);
			for (long lTraceNum = (long)ParamDef.PRM_TRC_PAR_1_2; lTraceNum <= (long)ParamDef.PRM_TRC_PAR_10_2; lTraceNum++) {
				SaParamArray[lTraceNum].AddBeforeNotification(OnCheckTraceType);
				SaParamArray[lTraceNum].AddBeforeNotification(OnCheckOptAmpSweeping);
				SaParamArray[lTraceNum].AddBeforeNotification(OnCheckApplandAnal);
			}
			for (long lTraceNum = (long)ParamDef.PRM_ACT_TRC_PAR_1; lTraceNum <= (long)ParamDef.PRM_ACT_TRC_PAR_10; lTraceNum++) {
				SaParamArray[lTraceNum].AddBeforeNotification(OnCheckOptAmpSweepingTraceNoWrite);
				SaParamArray[lTraceNum].AddAfterNotification(OnStorageModeChanged);
			}
			for (long lTraceNum = (long)ParamDef.PRM_TRC_CAL_1_1; lTraceNum <= (long)ParamDef.PRM_TRC_CAL_10_1; lTraceNum++) {
				SaParamArray[lTraceNum].AddBeforeNotification(OnCheckOptAmpSweeping);
			}
			for (long lTraceNum = (long)ParamDef.PRM_TRC_CAL_1_2; lTraceNum <= (long)ParamDef.PRM_TRC_CAL_10_2; lTraceNum++) {
				SaParamArray[lTraceNum].AddBeforeNotification(OnCheckOptAmpSweeping);
			}

			SaParamArray[(int)ParamDef.PRM_MEAS_PAR_SMPL_MODE].AddAfterNotification(OnApplicationType);
			SaParamArray[(int)ParamDef.PRM_MEAS_PAR_SMPL_MODE].AddAfterNotification(OnApplicationOn);
			SaParamArray[(int)ParamDef.PRM_MEAS_PAR_SMPL_MODE].AddAfterNotification(OnChangeApplicationType);
			SaParamArray[(int)ParamDef.PRM_MEAS_PAR_SMPL_MODE].AddAfterNotification(OnChangeStrageMode);
			SaParamArray[(int)ParamDef.PRM_APP_PAR_POST_MEAS].AddAfterNotification(OnApplicationType);
			SaParamArray[(int)ParamDef.PRM_APP_PAR_POST_MEAS].AddAfterNotification(OnApplicationOn);
			SaParamArray[(int)ParamDef.PRM_APP_PAR_POST_MEAS].AddAfterNotification(OnChangeApplicationType);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_ANALYSIS_SPC].AddAfterNotification(OnApplicationOn);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_ACTIVE_TRACE].AddAfterNotification(OnApplicationOn);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_ACTIVE_TRACE].AddAfterNotification(OnChangeStrageMode);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_ACTIVE_TRACE].AddAfterNotification(OnChangeActiveTrace);

			//DispMessage
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_CENTER_WLENGTH].AddAfterNotification(OnChangeCalcErrMsg);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_SPAN_WLENGTH].AddAfterNotification(OnChangeCalcErrMsg);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_STOP_WLENGTH].AddAfterNotification(OnChangeCalcErrMsg);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_START_WLENGTH].AddAfterNotification(OnChangeCalcErrMsg);
			SaParamArray[(int)ParamDef.PRM_MEAS_PAR_SAMPLING_POINT].AddAfterNotification(OnChangeCalcErrMsg);
			// The two operand parameters of each calculate trace are fetched by trace index, not
			// taken from SaParamArray, so both operands of all ten traces clear m_CalcErrMsg.
			for (long lTraceNum = 0; lTraceNum < 10; lTraceNum++) {
				m_ParamSys.GetParamCaluclateTrace1((TraceIndex)lTraceNum).AddAfterNotification(OnChangeCalcErrMsg);
				m_ParamSys.GetParamCaluclateTrace2((TraceIndex)lTraceNum).AddAfterNotification(OnChangeCalcErrMsg);
			}

			//Condition
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_CENTER_WLENGTH].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_SPAN_WLENGTH].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_START_WLENGTH].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_STOP_WLENGTH].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_REF_LEVEL].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_Y_AXIS_SCALE].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_Y_AXIS_OFFSET].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_RESOLUTION_BANDWIDTH].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_VIDYO_BANDWIDTH].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_WAVELENGTH_OFFSET].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_POLARIZATION_DEPENDENT_LOSS_SENS].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_MEAS_PAR_NUMBER_OF_OVERAGE].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_MEAS_PAR_SAMPLING_POINT].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_ACTIVE_TRACE].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_LEVEL_OFFSET].AddAfterNotification(OnChangeConditionParam);
			for (long lTraceNum = (long)ParamDef.PRM_TRC_PAR_1_2; lTraceNum <= (long)ParamDef.PRM_TRC_PAR_10_2; lTraceNum++) {
				SaParamArray[lTraceNum].AddAfterNotification(OnChangeTraceType);
				SaParamArray[lTraceNum].AddAfterNotification(OnChangeTraceTypeBlank);
				SaParamArray[lTraceNum].AddAfterNotification(OnChangeStrageMode);
				SaParamArray[lTraceNum].AddAfterNotification(OnApplicationOn);
				SaParamArray[lTraceNum].AddAfterNotification(OnChangeBlankTrace);
				SaParamArray[lTraceNum].AddAfterNotification(OnChangeConditionParam);
				SaParamArray[lTraceNum].AddAfterNotification(OnStorageModeChanged);
			}
			for (long lTraceNum = (long)ParamDef.PRM_TRC_PAR_DISPLAY_1; lTraceNum <= (long)ParamDef.PRM_TRC_PAR_DISPLAY_10; lTraceNum++) {
				SaParamArray[lTraceNum].AddAfterNotification(OnChangeDisplay);
			}
			SaParamArray[(int)ParamDef.PRM_SPC_PARA_LINE_WAVE].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_SPC_PARA_LINE_A_VALUE].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_SPC_PARA_LINE_B_VALUE].AddAfterNotification(OnChangeConditionParam);
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_LOG_NORMALIZE].AddAfterNotification(OnChangeConditionParam);

			//Normalize
			SaParamArray[(int)ParamDef.PRM_APP_PAR_LOG_NORMALIZE].AddAfterNotification(OnChangeLogNormalize);

			//ParamCondition
			SaParamArray[(int)ParamDef.PRM_TRACE_CONDITION].AddAfterNotification(OnChangeCondition);

			//before
			for (long lTraceNum = (long)ParamDef.PRM_TRC_PAR_1_2; lTraceNum <= (long)ParamDef.PRM_TRC_PAR_10_2; lTraceNum++) {
				SaParamArray[lTraceNum].AddBeforeNotification(GetBeforeTraceType);
			}
			
			//after
			for (long lTraceNum = (long)ParamDef.PRM_TRC_PAR_1_2; lTraceNum <= (long)ParamDef.PRM_TRC_PAR_10_2; lTraceNum++) {
				SaParamArray[lTraceNum].AddAfterNotification(OnChangedTraceType);
			}
			// Called last, so SetMeasureParameter is added after every other after-notification on
			// the same parameters.
			SetMeasureHard();
		}



		/// <summary>
		/// Only an init request for DOC_DATA_CalLogCurNormalize does anything: it switches the
		/// shared trace collection to normalize mode. Every path returns NO_ERROR.
		/// </summary>
		private ReturnStatus MessageHandlerUpData(DocMsg msg)
		{
			ReturnStatus ret = ReturnStatus.NO_ERROR;

			DocMsgType lType = msg.Type;
			OSADocMsgDataMsg_ID lID = (OSADocMsgDataMsg_ID)msg.ID;

			//Normalize
			if ((lType == DocMsgType.GET_MSG_DATA_INIT) && (lID == OSADocMsgDataMsg_ID.DOC_DATA_CalLogCurNormalize))
			{
				TraceCollection datas = TraceCollection.GetInstance();
				datas.SetNormalize();
			}

			return ret;
		}

		/// <summary>
		/// Reacts only to an init message for DOC_DATA_MeasureUpdate, and does nothing in the
		/// CP_SINGLE_REFERENCE phase. When m_CalcErrMsg is false, it sets the document error, sends
		/// the ESR when remote, sets the flag and returns MESSAGE_PROCESSED. Further updates with
		/// no change in between only set the SCPI error event code. In remote mode they also send
		/// the ESR and return MESSAGE_PROCESSED, and in local mode they return NO_ERROR.
		/// </summary>
		private ReturnStatus MessageHandlerMeasUpdate(DocMsg msg)
		{
			DocMsgType lType = msg.Type;
			OSADocMsgDataMsg_ID lID = (OSADocMsgDataMsg_ID)msg.ID;

			ReturnStatus ret = ReturnStatus.NO_ERROR;

			if ((lType == DocMsgType.GET_MSG_DATA_INIT) && (lID == OSADocMsgDataMsg_ID.DOC_DATA_MeasureUpdate))
			{
				if (m_ParamSys.GetMeasurementPhase() != (long)MeasurementPhase.CP_SINGLE_REFERENCE) {
					if (m_CalcErrMsg == false) {
						m_OSADoc.SetError(OSA_ErrorCode.P_CmnParCalcCmnErrMsgSt);
						if (SaPlatform.RemoteLocalStatus == RemoteLocalType.REMOTE) {
							SaPlatform.SendESR("", 8);
						}
						m_CalcErrMsg = true;
						return ReturnStatus.MESSAGE_PROCESSED;
					} else {
						SaPlatform.SetScpiErrorEventCode(ErrorControl.ToScpiErrorCode(OSA_ErrorCode.P_CmnParCalcCmnErrMsgSt));
						if (SaPlatform.RemoteLocalStatus == RemoteLocalType.REMOTE) {
							SaPlatform.SendESR("", 8);
							return ReturnStatus.MESSAGE_PROCESSED;
						} else {
							return ret;
						}
					}
				}
				return ret;
			}

			return ret;
		}

		/// <summary>
		/// For CALCULATE_TRACE_ARRAY, msg.Obj must be a long array of at least two entries: the new
		/// operands 1 and 2 of the active trace. Both before-checks run first, and if either
		/// refuses, neither value is written and MESSAGE_PROCESSED is returned. Any other message
		/// type returns NO_ERROR without action.
		/// </summary>
		private ReturnStatus MessageHandlerControl(DocMsg msg)
		{
			if (msg.Type == DocMsgType.CALCULATE_TRACE_ARRAY) {
				long[] temp = (long[])msg.Obj;
				long lNo = m_ParamSys.GetParamValue(ParamDef.PRM_CMN_PAR_ACTIVE_TRACE);
				DocParamList[] pListP = { (DocParamList)m_ParamSys.GetParamCaluclateTrace1((TraceIndex)lNo), (DocParamList)m_ParamSys.GetParamCaluclateTrace2((TraceIndex)lNo) };
				for (int lCnt = 0; lCnt < 2; lCnt++) {
					if (pListP[lCnt].DoBeforeDelegates(temp[lCnt]) != true) {
						return ReturnStatus.MESSAGE_PROCESSED;
					}
				}

				// Both operands are assigned only after both checks have passed, so the pair is
				// never left half updated.
				pListP[0].Value = temp[0];
				pListP[1].Value = temp[1];

				m_MeasureCtrl.SetParamsToMeasure(ReturnStatus.NO_ERROR);
			}
			return ReturnStatus.NO_ERROR;
		}

		/// <summary>
		/// Attaches SetMeasureParameter to the active trace, the trace types, the storage modes,
		/// both operand sets and log normalize.
		/// </summary>
		private void SetMeasureHard()
		{
			SaParamArray[(int)ParamDef.PRM_CMN_PAR_ACTIVE_TRACE].AddAfterNotification(SetMeasureParameter);
			for (long lTraceNum = (long)ParamDef.PRM_TRC_PAR_1_2; lTraceNum <= (long)ParamDef.PRM_TRC_PAR_10_2; lTraceNum++) {
				SaParamArray[lTraceNum].AddAfterNotification(SetMeasureParameter);
			}
			for (long lTraceNum = (long)ParamDef.PRM_ACT_TRC_PAR_1; lTraceNum <= (long)ParamDef.PRM_ACT_TRC_PAR_10; lTraceNum++) {
				SaParamArray[lTraceNum].AddAfterNotification(SetMeasureParameter);
			}
			for (long lTraceNum = (long)ParamDef.PRM_TRC_CAL_1_1; lTraceNum <= (long)ParamDef.PRM_TRC_CAL_10_1; lTraceNum++) {
				SaParamArray[lTraceNum].AddAfterNotification(SetMeasureParameter);
			}
			for (long lTraceNum = (long)ParamDef.PRM_TRC_CAL_1_2; lTraceNum <= (long)ParamDef.PRM_TRC_CAL_10_2; lTraceNum++) {
				SaParamArray[lTraceNum].AddAfterNotification(SetMeasureParameter);
			}
			SaParamArray[(int)ParamDef.PRM_APP_PAR_LOG_NORMALIZE].AddAfterNotification(SetMeasureParameter);
		}
		/// <summary>
		/// The document event starts as OSA_DOC_SET_PARAMS_EVENT_ERR, and CopyParamForCalcTrace may
		/// replace it through the ref argument. When that call returns true, the encoder step for
		/// the active calculate trace is set again. lSetParamsChange stays 0 and both values go to
		/// the measure buffer.
		/// </summary>
		private void SetMeasureParameter(long Id, object newvalue)
		{
			OSA_DOC_SET_PARAMS_EVENT lDocParamsChange = 0;
			OSA_SET_PARAMS_EVENT lSetParamsChange = 0;

			lDocParamsChange = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_PARAMS_EVENT_ERR;

			// Every Id except a storage-mode parameter (PRM_ACT_TRC_PAR_1..10) resets the display
			// active trace to 0.
			if ((Id < (int)ParamDef.PRM_ACT_TRC_PAR_1) || (Id > (int)ParamDef.PRM_ACT_TRC_PAR_10)) {
				DocParamLib.GetInstance().SetParamValue(ParamDef.PRM_DSP_PAR_ACTIVE_TRACE, 0);
			}


			if (m_ParamSys.CopyParamForCalcTrace(ref lDocParamsChange, Id, newvalue)) {
				m_OSADoc.WavePrmMgr.SetEncStepForCalcTraceActive();
			}

			m_MeasureCtrl.SetParamsToBuffer(lDocParamsChange, lSetParamsChange);
		}


		/// <summary>
		/// If either operand of traceNo is itself a CALCULATE trace, it is replaced by
		/// GetCorrectCalculateTrace, given the other operand, and stored. Operand 2 is checked
		/// against the operand 1 that may just have been replaced. Example: trace 2 uses operands 3
		/// and 4 and trace 3 is CALCULATE. Operand 1 becomes GetCorrectCalculateTrace(2, 4), and
		/// operand 2 is checked against that new value.
		/// </summary>
		private void CorrectCalculateTrace(long traceNo)
		{
			long no1 = m_ParamSys.GetValueCaluclateTrace1((TraceIndex)traceNo);
			long no2 = m_ParamSys.GetValueCaluclateTrace2((TraceIndex)traceNo);
			if (m_ParamSys.GetValueTraceType((TraceIndex)no1) == (long)TraceType.CALCULATE) {
				no1 = m_ParamSys.GetCorrectCalculateTrace(traceNo, no2);
				m_ParamSys.SetParamValue((int)ParamDef.PRM_TRC_CAL_1_1 + traceNo, no1);
			}
			if (m_ParamSys.GetValueTraceType((TraceIndex)no2) == (long)TraceType.CALCULATE) {
				no2 = m_ParamSys.GetCorrectCalculateTrace(traceNo, no1);
				m_ParamSys.SetParamValue((int)ParamDef.PRM_TRC_CAL_1_2 + traceNo, no2);
			}
		}


		/// <summary>
		/// When the PRM_TRC_INDEX_NULL trace has display value 0 and is not BLANK, the analysis and
		/// application results are resent. Otherwise the view gets a TRACE_SETUP reset.
		/// </summary>
		private void OnChangeActiveTrace(long Id, object newvalue)
		{
			long lTraceType = m_ParamSys.GetValueTraceType(TraceIndex.PRM_TRC_INDEX_NULL);
			if ((m_ParamSys.GetValueTraceDisplay(TraceIndex.PRM_TRC_INDEX_NULL) == 0)
				&& (lTraceType != (long)TraceType.BLANK)
				) {
					m_OSADoc.AnalysisParamMgr.SendAnalysisResult();
					m_OSADoc.ApplicationParamMgr.SendApplicationResult();
			}
			else {
				ViewMsg msg = new ViewMsg();
				msg.SaViewMsgType = ViewMsgType.RESET;
				msg.ID = (long)ViewMsgViewReset.TRACE_SETUP;
				SaPlatform.SendToView(msg);
			}
		}

		/// <summary>
		/// The trace offset comes from Id, and Ids outside 0..9 are ignored. If the new type is
		/// CALCULATE, entry lTraceNum is disabled in both operand lists of all ten traces, so no
		/// trace can pick a calculate trace as an operand. For any other type, that entry is
		/// re-enabled in every trace's lists except the trace's own lists, which are left
		/// unchanged. The inner loops only touch index lTraceNum.
		/// </summary>
		private void OnChangeTraceType(long Id, object newvalue)
		{
			long lParamValue = m_ParamSys.GetParamValue(Id);
			long lTraceNum = Id - (long)ParamDef.PRM_TRC_PAR_1_2;
			if ((lTraceNum < 0) || (9 < lTraceNum)) {
				return;
			}

			if (lParamValue == (long)TraceType.CALCULATE) {
				for (long lParamTrace = 0; lParamTrace <= 9; lParamTrace++) {
					bool[] bPram1ItemEnables = ((DocParamListUnique)m_ParamSys.GetParamCaluclateTrace1((TraceIndex)lParamTrace)).GetListItemEnable();
					bool[] bPram2ItemEnables = ((DocParamListUnique)m_ParamSys.GetParamCaluclateTrace2((TraceIndex)lParamTrace)).GetListItemEnable();
					for (long lSelectedTrace = 0; lSelectedTrace <= 9; lSelectedTrace++) {
						if (lSelectedTrace == lTraceNum) {
							bPram1ItemEnables[lSelectedTrace] = false;
							bPram2ItemEnables[lSelectedTrace] = false;
						}
					}
					((DocParamListUnique)m_ParamSys.GetParamCaluclateTrace1((TraceIndex)lParamTrace)).SetListItemEnable(bPram1ItemEnables);
					((DocParamListUnique)m_ParamSys.GetParamCaluclateTrace2((TraceIndex)lParamTrace)).SetListItemEnable(bPram2ItemEnables);

				}
			}
			else {
				for (long lParamTrace = 0; lParamTrace <= 9; lParamTrace++) {
					if (lParamTrace != lTraceNum) {
						bool[] bPram1ItemEnables = ((DocParamListUnique)m_ParamSys.GetParamCaluclateTrace1((TraceIndex)lParamTrace)).GetListItemEnable();
						bool[] bPram2ItemEnables = ((DocParamListUnique)m_ParamSys.GetParamCaluclateTrace2((TraceIndex)lParamTrace)).GetListItemEnable();
						for (long lSelectedTrace = 0; lSelectedTrace <= 9; lSelectedTrace++) {
							if (lSelectedTrace == lTraceNum) {
								bPram1ItemEnables[lSelectedTrace] = true;
								bPram2ItemEnables[lSelectedTrace] = true;
							}
						}
						((DocParamListUnique)m_ParamSys.GetParamCaluclateTrace1((TraceIndex)lParamTrace)).SetListItemEnable(bPram1ItemEnables);
						((DocParamListUnique)m_ParamSys.GetParamCaluclateTrace2((TraceIndex)lParamTrace)).SetListItemEnable(bPram2ItemEnables);
						
					}
				}
			}
			CheckChangeTraceType(lTraceNum, lParamValue);

		}

		/// <summary>
		/// Each check compares the stored previous type with the new type. CALCULATE to WRITE
		/// clears the trace, and when the trace is active it also clears and resends the analysis
		/// and application results. Any non-WRITE type to WRITE with max or min hold storage forces
		/// the averaging count to 0 and disables it. CALCULATE to WRITE matches both cases. During
		/// recall, boot or preset both are skipped, but the previous type is still stored.
		/// </summary>
		private void CheckChangeTraceType(long lTrace, long lTraceType) {
			if (!m_OSADoc.RecallFlg && !m_OSADoc.BootStart && !m_OSADoc.PresetFlag) {
				if (m_TraceTypePrev[lTrace] == (long)TraceType.CALCULATE &&
					lTraceType == (long)TraceType.WRITE) {
					SetClearTrace(lTrace);
					if (m_ParamSys.GetParamValue(ParamDef.PRM_CMN_PAR_ACTIVE_TRACE) == lTrace) {
						m_OSADoc.AnalysisParamMgr.ClearAnalysisResult();
						m_OSADoc.AnalysisParamMgr.SendAnalysisResult();
						m_OSADoc.ApplicationParamMgr.ClearApplicationResult();
						m_OSADoc.ApplicationParamMgr.SendApplicationResult();
					}
				}
				if (m_TraceTypePrev[lTrace] != (long)TraceType.WRITE &&
					lTraceType == (long)TraceType.WRITE) {
					long lStrageMode = m_ParamSys.GetValueTraceStrageMode((TraceIndex)lTrace);
					if (lStrageMode == (long)StrageMode.MAX_TRACE_HOLD ||
						lStrageMode == (long)StrageMode.MIN_TRACE_HOLD) {
						DocParamList pList = (DocParamList)m_ParamSys.GetParameter(ParamDef.PRM_MEAS_PAR_NUMBER_OF_OVERAGE);
						if (pList.Value != 0) {
							// Delegates are switched off so that forcing the count to 0 fires no
							// notifications, then set back to their earlier state, which is not
							// always true.
							bool bEnable = pList.EnableDelegate;
							pList.EnableDelegate = false;
							pList.Value = 0;
							pList.EnableDelegate = bEnable;
						}
						// The count is disabled even if it was already 0.
						pList.Enabled = false;
					}
				}

			}
			m_TraceTypePrev[lTrace] = lTraceType;
		}
		/// <summary>
		/// This reads the stored type of the trace, not newvalue. A BLANK trace is cleared. Results
		/// are cleared and resent only when the PRM_TRC_INDEX_NULL trace is also BLANK.
		/// </summary>
		private void OnChangeTraceTypeBlank(long Id, object newvalue)
		{
			long lTraceNum = Id - (long)ParamDef.PRM_TRC_PAR_1_2;

			if ((lTraceNum < 0) || (9 < lTraceNum)) {
				return;
			}

			if (m_ParamSys.GetValueTraceType((TraceIndex)lTraceNum) == (long)TraceType.BLANK) {
				SetClearTrace(lTraceNum);
				if ((long)TraceType.BLANK == m_ParamSys.GetValueTraceType(TraceIndex.PRM_TRC_INDEX_NULL)) {
					m_OSADoc.AnalysisParamMgr.ClearAnalysisResult();
					m_OSADoc.AnalysisParamMgr.SendAnalysisResult();
					m_OSADoc.ApplicationParamMgr.ClearApplicationResult();
					m_OSADoc.ApplicationParamMgr.SendApplicationResult();
				}
			}
		}

		/// <summary>
		/// Under IsSinRepIntPowAutCal all ten storage-mode parameters are disabled. Otherwise each
		/// one is enabled only while its trace-type value is exactly 0.
		/// </summary>
		private void OnChangeStrageMode(long Id, object newvalue)
		{
			long lTraceType = m_ParamSys.GetValueTraceType(TraceIndex.PRM_TRC_INDEX_NULL);

			if (m_ParamSys.IsSinRepIntPowAutCal()) {
				for (int lTraceNum = 0; lTraceNum <= 9; lTraceNum++) {
					m_ParamSys.GetParameter((int)ParamDef.PRM_ACT_TRC_PAR_1 + lTraceNum).Enabled = false;
				}
			}
			else {
				for (int lTraceNum = 0; lTraceNum <= 9; lTraceNum++) {
					if (m_ParamSys.GetParamValue((int)ParamDef.PRM_TRC_PAR_1_2 + lTraceNum) != 0) {
						m_ParamSys.GetParameter((int)ParamDef.PRM_ACT_TRC_PAR_1 + lTraceNum).Enabled = false;
					}
					else {
						m_ParamSys.GetParameter((int)ParamDef.PRM_ACT_TRC_PAR_1 + lTraceNum).Enabled = true;
					}
				}
			}
		}


		/// <summary>
		/// Any change to DISPLAY_1..10 resends both results, whatever the new value is. Other Ids
		/// are ignored.
		/// </summary>
		private void OnChangeDisplay(long Id, object newvalue)
		{
			long lNo = Id - (long)ParamDef.PRM_TRC_PAR_DISPLAY_1;

			if ((lNo < 0) || (9 < lNo)) {
				return;
			}

			m_OSADoc.AnalysisParamMgr.SendAnalysisResult();
			m_OSADoc.ApplicationParamMgr.SendApplicationResult();
		}

		/// <summary>
		/// NO_CONFORM is chosen only when the PRM_TRC_INDEX_NULL trace is not BLANK and its
		/// clear-flag variant condition is true. Every other case writes CONFORM.
		/// PRM_TRACE_CONDITION is the parameter that OnChangeCondition is attached to.
		/// </summary>
		public void OnChangeConditionParam(long Id, object newvalue)
		{
			IsCondList lVariant;
			if (m_ParamSys.GetValueTraceType(TraceIndex.PRM_TRC_INDEX_NULL) == (long)TraceType.BLANK) {
				lVariant = IsCondList.CONFORM;

			}
			else if (m_ParamSys.GetTraceClearFlagVariantCondition(TraceIndex.PRM_TRC_INDEX_NULL) == false) {
				lVariant = IsCondList.CONFORM;
			}
			else {
				lVariant = IsCondList.NO_CONFORM;
			}
			m_ParamSys.SetParamValue(ParamDef.PRM_TRACE_CONDITION, (long)lVariant);
		}

		/// <summary>
		/// Sets the ESR3 limit-fail bit only for NO_CONFORM. A CONFORM value does not clear the bit
		/// here.
		/// </summary>
		public void OnChangeCondition(long Id, object newvalue)
		{
			if (m_ParamSys.GetParamValue(ParamDef.PRM_TRACE_CONDITION) == (long)IsCondList.NO_CONFORM) {
				m_OSADoc.SetESR3(Esr3StatList.LIMIT_FAIL);
			}
		}
		/// <summary>
		/// Writes CONFORM only when the stored value differs, so no write happens when it is
		/// already CONFORM.
		/// </summary>
		public void InitChangeCondition()
		{
			if (m_ParamSys.GetParamValue(ParamDef.PRM_TRACE_CONDITION) == (long)IsCondList.CONFORM) {
				return;
			}
			m_ParamSys.SetParamValue(ParamDef.PRM_TRACE_CONDITION, (long)IsCondList.CONFORM);
		}

		/// <summary>
		/// Writes 1 to PRM_CMN_PAR_CALC_ERR_CMN on every call. This does not touch m_CalcErrMsg.
		/// </summary>
		public void InitDispMessage()
		{
			m_ParamSys.SetParamValue(ParamDef.PRM_CMN_PAR_CALC_ERR_CMN, 1);
		}

		/// <summary>
		/// All ten trace-type parameters are disabled for the RMS or over power ratio applications,
		/// or under IsSinRepIntPowAutCal, and enabled otherwise.
		/// </summary>
		private void OnChangeApplicationType(long Id, object newvalue)
		{
			bool bEnable = false;
			long lApp = m_ParamSys.GetParamValue(ParamDef.PRM_APP_PAR_POST_MEAS);

			if ((lApp == (long)AnalMode.RMS_POWER_RATIO)
				|| (lApp == (long)AnalMode.OVER_POWER_RATIO)
				|| (m_ParamSys.IsSinRepIntPowAutCal()))	{
					bEnable = false;
			}
			else {
				bEnable = true;
			}

			for (long lTraceNum = (long)ParamDef.PRM_TRC_PAR_1_2; lTraceNum <= (long)ParamDef.PRM_TRC_PAR_10_2; lTraceNum++) {
				m_ParamSys.GetParameter((int)lTraceNum).Enabled = bEnable;
			}
		}

		/// <summary>
		/// Skipped during recall or boot, but not during preset. newvalue must be a boxed long.
		/// Choosing CALCULATE sets to BLANK each trace flagged by GetToBlankTracewhenActCalc, then
		/// corrects this trace's operands. lTraceNum is not range-checked because this handler is
		/// only attached to PRM_TRC_PAR_1_2..10_2.
		/// </summary>
		private void OnChangeBlankTrace(long Id, object newvalue)
		{
			bool[] bResults = new bool[10];
			
			long lTraceNum = Id - (long)ParamDef.PRM_TRC_PAR_1_2;
			if (m_OSADoc.RecallFlg || m_OSADoc.BootStart) {
				return;
			}
			if ((long)newvalue == (long)TraceType.CALCULATE) {
				m_ParamSys.GetToBlankTracewhenActCalc(ref bResults, lTraceNum); 
				for (int lCnt = 0; lCnt <= 9; lCnt++) {
					if (bResults[lCnt]) {
						m_ParamSys.SetParamValue((int)ParamDef.PRM_TRC_PAR_1_2 + lCnt, (long)TraceType.BLANK);
					}
				}
				CorrectCalculateTrace(lTraceNum);
			}
		}
		/// <summary>
		/// A change to any parameter this is attached to lets the next measure update report the
		/// calculate error as a document error again.
		/// </summary>
		private void OnChangeCalcErrMsg(long Id, object newvalue)
		{
			m_CalcErrMsg = false;
		}

		/// <summary>
		/// Acts only when Id equals the document's SetUpID. NORMAL_MODE selects normal mode, and
		/// any other value selects normalize.
		/// </summary>
		private void OnChangeLogNormalize(long Id, object newvalue)
		{
			if (Id == m_OSADoc.SetUpID) {
				TraceCollection datas = TraceCollection.GetInstance();
				if (m_ParamSys.GetParamValue(ParamDef.PRM_APP_PAR_LOG_NORMALIZE) == (int)LogNorCmdType.NORMAL_MODE) {
					datas.SetNormal();
				} else {
					datas.SetNormalize();
				}
			}
		}

		/// <summary>
		/// Unlike OnChangeApplicationType, this uses IsPowerMonAutoMeasCal. In those cases the
		/// active-trace selector and all ten display parameters are disabled, and otherwise they
		/// are enabled.
		/// </summary>
		private void OnApplicationType(long Id, object newvalue)
		{
			long lApp = m_ParamSys.GetParamValue(ParamDef.PRM_APP_PAR_POST_MEAS);

			if ((lApp == (long)AnalMode.RMS_POWER_RATIO)
				|| (lApp == (long)AnalMode.OVER_POWER_RATIO)
				|| (m_ParamSys.IsPowerMonAutoMeasCal()))	{

					m_ParamSys.GetParameter(ParamDef.PRM_CMN_PAR_ACTIVE_TRACE).Enabled = false;

					for (long lTraceNum = (long)ParamDef.PRM_TRC_PAR_DISPLAY_1; lTraceNum <= (long)ParamDef.PRM_TRC_PAR_DISPLAY_10; lTraceNum++) {
						m_ParamSys.GetParameter(lTraceNum).Enabled = false;
					}
			}
			else {
				m_ParamSys.GetParameter(ParamDef.PRM_CMN_PAR_ACTIVE_TRACE).Enabled = true;
					for (long lTraceNum = (long)ParamDef.PRM_TRC_PAR_DISPLAY_1; lTraceNum <= (long)ParamDef.PRM_TRC_PAR_DISPLAY_10; lTraceNum++) {
						m_ParamSys.GetParameter(lTraceNum).Enabled = true;
					}
			}
		}

		/// <summary>
		/// Log normalize is disabled while an application is on, power-monitor auto measurement is
		/// on, or spectrum-power analysis is on. Otherwise it is enabled.
		/// </summary>
		private void OnApplicationOn(long Id, object newvalue)
		{
			if ((m_ParamSys.GetParamValue(ParamDef.PRM_APP_PAR_POST_MEAS) != (long)AnalMode.OFF)
				|| m_ParamSys.IsPowerMonAutoMeasCal()
				|| m_ParamSys.IsAnalysisSpectrumPower()) {
					m_ParamSys.GetParameter(ParamDef.PRM_APP_PAR_LOG_NORMALIZE).Enabled = false;
			}
			else {
				m_ParamSys.GetParameter(ParamDef.PRM_APP_PAR_LOG_NORMALIZE).Enabled = true;
			}
		}
		
		/// <summary>
		/// Refuses a log-normalize change while an application is on or while analysis is CMN_PIT.
		/// The application is checked first, so when both hold, its error is the one set.
		/// </summary>
		private bool OnCheckApplAnalOff(long Id, object newvalue) {

			if (m_ParamSys.GetParamValue(ParamDef.PRM_APP_PAR_POST_MEAS) != (long)AnalMode.OFF) {
				m_OSADoc.SetError(OSA_ErrorCode.P_CmnParAppPostMeasSt);
				return false;
			}

			if (m_ParamSys.GetParamValue(ParamDef.PRM_CMN_PAR_ANALYSIS_SPC) == (long)ComMonType.CMN_PIT) {
				m_OSADoc.SetError(OSA_ErrorCode.P_CmnParAppLogNormalizeSt);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The check applies only when the current setup ID is outside the IsCheckOptAmpOkID list.
		/// In that case an RMS or over power ratio application refuses the change. Listed setup IDs
		/// always pass.
		/// </summary>
		private bool OnCheckApplicationOptAMP(long Id, object newvalue)
		{
			// Optical Amplifier
			if (false == IsCheckOptAmpOkID()) { 
				long iParamNo = m_ParamSys.GetParamValue(ParamDef.PRM_APP_PAR_POST_MEAS);
				if ((iParamNo == (long)AnalMode.OVER_POWER_RATIO)
					|| (iParamNo == (long)AnalMode.RMS_POWER_RATIO)) {
					m_OSADoc.SetError(OSA_ErrorCode.P_CmnParPostMeasureSt);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// newvalue is the proposed active trace number. Because &amp;&amp; binds tighter than ||,
		/// a CALCULATE trace is refused when an application other than PMD or WDM filter is on, or
		/// when spectrum-power analysis is on. Example: with PMD on and spectrum-power analysis on,
		/// the trace is still refused.
		/// </summary>
		private bool OnCheckActiveTraceType(long id, object newvalue) {
			if(m_ParamSys.GetValueTraceType((TraceIndex)(long)newvalue) == (long)TraceType.CALCULATE) {
				if(!m_ParamSys.IsApplicationPMD()
					&& !m_ParamSys.IsApplicationWDMFlt()
					&& m_ParamSys.IsApplicationOn()
					|| m_ParamSys.IsAnalysisSpectrumPower()) {
						m_OSADoc.SetError(OSA_ErrorCode.P_TrcAnalisysError);
						return false;
				}
			} 
			return true;
		}
		/// <summary>
		/// True only when SetUpID matches one of the nine listed recall setup areas.
		/// </summary>
		private bool IsCheckOptAmpOkID()
		{
			if (m_OSADoc.SetUpID == ((long)RecallSetupAreaType.RECALL_SETUP_ID_PRM_F_HOLD_SPECTRUM)
				|| m_OSADoc.SetUpID == ((long)RecallSetupAreaType.RECALL_SETUP_ID_PRM_F_APP_PAR_POST_MEAS)
				|| m_OSADoc.SetUpID == ((long)RecallSetupAreaType.RECALL_SETUP_ID_PRM_F_TRC_PAR_SETUP)// SETUP TRACE-N
				|| m_OSADoc.SetUpID == ((long)RecallSetupAreaType.RECALL_SETUP_ID_PRM_F_TRC_PAR_DISPLAY)
				|| m_OSADoc.SetUpID == ((long)OsaRecallSetupAreaType.RECALL_SETUP_ID_RT_PRM_F_NORMS_OCHTRACKING)
				|| m_OSADoc.SetUpID == ((long)OsaRecallSetupAreaType.RECALL_SETUP_ID_RT_PRM_F_NORMS_SMSR)
				|| m_OSADoc.SetUpID == ((long)OsaRecallSetupAreaType.RECALL_SETUP_ID_RT_PRM_F_NORMS_PMD)
				|| m_OSADoc.SetUpID == ((long)OsaRecallSetupAreaType.RECALL_SETUP_ID_RT_PRM_F_NORMS_SPCLWDMFLT)
				|| m_OSADoc.SetUpID == ((long)OsaRecallSetupAreaType.RECALL_SETUP_ID_RT_PRM_F_NORMS_SPCLSIGSOURC)) {
					return true;
			}
			return false;
		}

		/// <summary>
		/// The three listed sweep methods refuse the change. Any other method defers to
		/// OnCheckApplicationOptAMP, so only one error is set.
		/// </summary>
		private bool OnCheckOptAmpSweeping(long Id, object newvalue)
		{
			long iParamNo = m_ParamSys.GetParamValue(ParamDef.PRM_MEAS_PAR_SMPL_MODE);
			switch (iParamNo) {
				case (long)SweepMethod.MID_SMPL_SWEEP:
				case (long)SweepMethod.PEAK_SEARCH_HIGH_SPD:
				case (long)SweepMethod.ZERO_SPAN:
					m_OSADoc.SetError(OSA_ErrorCode.P_MeasParSweepMethodSt);
					return false;
				default:	//nothing to do
					break;
			}


			return OnCheckApplicationOptAMP(Id, newvalue);
		}

		/// <summary>
		/// Runs only when the trace being set to CALCULATE is the active trace, and then uses the
		/// same precedence as OnCheckActiveTraceType.
		/// </summary>
		private bool OnCheckApplandAnal(long Id, object newvalue) {
			if ((long)newvalue == (long)TraceType.CALCULATE) {
				long lTraceNum = Id - (long)ParamDef.PRM_TRC_PAR_1_2;
				if (m_ParamSys.GetParamValue(ParamDef.PRM_CMN_PAR_ACTIVE_TRACE) == lTraceNum) {
					if (!m_ParamSys.IsApplicationPMD()
						&& !m_ParamSys.IsApplicationWDMFlt()
						&& m_ParamSys.IsApplicationOn()
						|| m_ParamSys.IsAnalysisSpectrumPower()) {
							m_OSADoc.SetError(OSA_ErrorCode.P_TrcAnalisysError);
							return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Ids outside the ten storage-mode parameters pass. Checks run in order and stop at the
		/// first failure: the trace must be WRITE, max or min hold needs an averaging count of 0,
		/// and the sweep method must not be one of the three listed.
		/// </summary>
		private bool OnCheckOptAmpSweepingTraceNoWrite(long Id, object newvalue) {
			long lTraceNum = Id - (long)ParamDef.PRM_ACT_TRC_PAR_1;
			
			if ((lTraceNum < 0) || (9 < lTraceNum)) {
				return true;
			}
			if (m_ParamSys.GetValueTraceType((TraceIndex)lTraceNum) != (long)TraceType.WRITE) {
				m_OSADoc.SetError(OSA_ErrorCode.P_TrcActNotWrite);
				return false;
			}
			if ((long)newvalue == (long)StrageMode.MAX_TRACE_HOLD
					|| (long)newvalue == (long)StrageMode.MIN_TRACE_HOLD) {
				if (m_ParamSys.GetParamValue(ParamDef.PRM_MEAS_PAR_NUMBER_OF_OVERAGE) != 0) {
					m_OSADoc.SetError(OSA_ErrorCode.P_MeasParNumberOfOverageSt);
					return false;
				}
			}
			long iParamNo = m_ParamSys.GetParamValue(ParamDef.PRM_MEAS_PAR_SMPL_MODE);
			switch (iParamNo) {
				case (long)SweepMethod.MID_SMPL_SWEEP:	
				case (long)SweepMethod.PEAK_SEARCH_HIGH_SPD:
				case (long)SweepMethod.ZERO_SPAN:
					m_OSADoc.SetError(OSA_ErrorCode.P_MeasParSweepMethodSt);
					return false;
				default:	//nothing to do
					break;
			}
			return true;
		}

		/// <summary>
		/// Refuses CALCULATE for a trace whose storage mode is ENERGY_DENSITY_HOLD. No range check
		/// is done because the handler is only attached to the trace-type parameters.
		/// </summary>
		private bool OnCheckTraceType(long Id, object newvalue)
		{
			long lTraceNum = Id - (long)ParamDef.PRM_TRC_PAR_1_2;
			if (((long)newvalue == (long)TraceType.CALCULATE)
				&& (m_ParamSys.GetValueTraceStrageMode((TraceIndex)lTraceNum) == (long)StrageMode.ENERGY_DENSITY_HOLD)) {
				m_OSADoc.SetError(OSA_ErrorCode.P_TrcCalcHoldType);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The averaging count is enabled only when HasMaxMinTrace reports false.
		/// </summary>
		private void OnStorageModeChanged(long Id, object newvalue) {
			DocParamList pList = (DocParamList)m_ParamSys.GetParameter(ParamDef.PRM_MEAS_PAR_NUMBER_OF_OVERAGE);
			if (HasMaxMinTrace()) {
				pList.Enabled = false;
			} else {
				pList.Enabled = true;
			}
		}

		/// <summary>
		/// Saves the value still stored before the change. It always returns true, so it never
		/// blocks the change.
		/// </summary>
		private bool GetBeforeTraceType(long Id, object newvalue)
		{
			long lTraceNum = Id - (long)ParamDef.PRM_TRC_PAR_1_2;
			m_BeforeType[lTraceNum] = m_ParamSys.GetParamValue(Id);
			return true;
		}
		/// <summary>
		/// Skipped during preset, recall or boot. Going from BLANK or CALCULATE to WRITE copies the
		/// common center, span, start and stop wavelengths into the trace's own parameters. Any
		/// change to CALCULATE clears the data of only this trace.
		/// </summary>
		private void OnChangedTraceType(long Id, object newvalue)
		{
			if (!m_OSADoc.PresetFlag && !m_OSADoc.RecallFlg && !m_OSADoc.BootStart) {
				long lTraceNum = Id - (long)ParamDef.PRM_TRC_PAR_1_2;
				if (m_BeforeType[lTraceNum] == (long)TraceType.BLANK
					|| m_BeforeType[lTraceNum] == (long)TraceType.CALCULATE) {
					if ((long)newvalue == (long)TraceType.WRITE) {
						m_ParamSys.SetParamValue(m_ParamSys.GetParamCenterWavelength((TraceIndex)lTraceNum), m_ParamSys.GetParamValue(ParamDef.PRM_CMN_PAR_CENTER_WLENGTH));
						m_ParamSys.SetParamValue(m_ParamSys.GetParamSpanWavelength((TraceIndex)lTraceNum), m_ParamSys.GetParamValue(ParamDef.PRM_CMN_PAR_SPAN_WLENGTH));
						m_ParamSys.SetParamValue(m_ParamSys.GetParamStartWavelength((TraceIndex)lTraceNum), m_ParamSys.GetParamValue(ParamDef.PRM_CMN_PAR_START_WLENGTH));
						m_ParamSys.SetParamValue(m_ParamSys.GetParamStopWavelength((TraceIndex)lTraceNum), m_ParamSys.GetParamValue(ParamDef.PRM_CMN_PAR_STOP_WLENGTH));
					}
				}

				if ((long)newvalue == (long)TraceType.CALCULATE) {
					// The mask has ten entries, and only this trace's entry is set, so
					// ClearTraceDatas touches no other trace.
					bool[] temp = new bool[10] ;
					temp[lTraceNum] = true;
					m_OSADoc.ClearTraceDatas(temp, false);
				}
			}
		}
	}
}
