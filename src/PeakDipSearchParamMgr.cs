/*
 * Handles the peak/dip search: the best peak, best dip, next, last, left and right marker
 * commands, and resetting the search. MessageHandlerContorl runs the commands.
 * MessageHandlerMeasuUpdate copies search results from the TraceCollection singleton into the
 * peak/dip status and search-range parameters and refreshes the view. After-notifications on the
 * search status and three more parameters push the search settings to the measurement.
 * m_SearchType remembers which list the marker-moving commands in ChangeSearch step through.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System;
using System.Collections;

namespace OsaDocument
{
	public class PeakDipSearchParamMgr : OsaParamMgrBase
	{
		/// <summary>
		/// The list the marker commands step through; ChangeSearch compares it with
		/// PARAM_SEARCH_STATUS. The best peak and best dip commands overwrite it, and so, under
		/// remote control, does element 1 of the message ArrayList.
		/// </summary>
		private PeakDipList m_SearchType = PeakDipList.BEST_PEAK_LIST;

		public PeakDipSearchParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
			: base(basedoc, platform, loopMax)
		{
		}

		public override void CreateParams(ParamBaseDoc[] paramArray)
		{
			DocParamDef.CreatePeakDipSearchParameter(paramArray);
		}

		public override void SetCommonParameter(ParamBase[] paramArray)
		{
			DocParamDef.SetPeakDipSearchParameter(paramArray);
		}

		public override ReturnStatus MessageHandler(DocMsg msg)
		{
			ReturnStatus result = 0;
			switch (msg.SaDocMsgKind)
			{
			case DocMsgKind.OSA_KIND_DOC_CONTROL_MSG:
				result = MessageHandlerContorl(msg);
				break;
			case DocMsgKind.OSA_KIND_DOC_DATA_MSG:
				result = MessageHandlerMeasuUpdate(msg);
				break;
			}
			return result;
		}

		/// <summary>
		/// After a recall, an active peak/dip status gets the same adjustment and calibration
		/// values that the individual search command writes.
		/// </summary>
		public override void AfterRecall()
		{
			OnChangeSearchType();
		}

		protected override void SetDelegate()
		{
			SetMeasureHard();
		}

		private ReturnStatus MessageHandlerContorl(DocMsg msg)
		{
			ReturnStatus returnStatus = 0;
			OSADocMsgAppCtrl_Type type = (OSADocMsgAppCtrl_Type)msg.Type;
			OSADocCtrlMsg_ID eCtrlMsgID = (OSADocCtrlMsg_ID)msg.ID;
			switch (type)
			{
			case OSADocMsgAppCtrl_Type.OSA_DOC_MSG_APP_CTRL_INDIVIDUAL:
				// The calculate flag is cleared before the trace check, so it stays cleared even
				// when the command is refused.
				m_OSADoc.MeasureCtrl.SetCalculateFlg(0L);
				if (!OnCheckActTraceOff())
				{
					returnStatus = (ReturnStatus)1;
				}
				else
				{
					m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_LAMBDA_SP_CALIBRATION, 0L);
					m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_ADJUSTMENT, 1L);
					if (SaPlatform.RemoteLocalStatus == RemoteLocalType.Remote)
					{
						// Remote messages carry an ArrayList whose element 1 is a boxed long; the
						// unboxing cast throws for other types. The best peak and best dip
						// branches below replace this value again.
						long dataLMax = (long)((ArrayList)msg.Obj)[1];
						m_SearchType = (PeakDipList)(int)dataLMax;
					}
					if (eCtrlMsgID == OSADocCtrlMsg_ID.OSA_DOC_MSG_SEARCH_BESTPEAK)
					{
						// When the status already holds the target value, its after-delegates are
						// invoked directly, so a repeated best-peak command still runs them even
						// though the value does not change.
						if (m_ParamSys.GetParamValue(ParamDef.PARAM_PEAKDIP_STATUS) == 1L)
						{
							SaParamArray[(long)ParamDef.PARAM_PEAKDIP_STATUS].DoAfterDelegates();
						}
						m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_STATUS, 1L);
						m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_POSITION, 0L);
						m_SearchType = PeakDipList.BEST_PEAK_LIST;
					}
					else if (eCtrlMsgID == OSADocCtrlMsg_ID.OSA_DOC_MSG_SEARCH_BESTDIP)
					{
						if (m_ParamSys.GetParamValue(ParamDef.PARAM_PEAKDIP_STATUS) == 2L)
						{
							SaParamArray[(long)ParamDef.PARAM_PEAKDIP_STATUS].DoAfterDelegates();
						}
						m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_STATUS, 2L);
						m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_POSITION, 0L);
						m_SearchType = PeakDipList.BEST_DIP_LIST;
					}
					else if (eCtrlMsgID == OSADocCtrlMsg_ID.OSA_DOC_MSG_SEARCH_NEXTMARKER)
					{
						// The position parameter is written whatever the marker move returned.
						returnStatus = OnChangeNextSearch();
						m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_POSITION, 2L);
					}
					else if (eCtrlMsgID == OSADocCtrlMsg_ID.OSA_DOC_MSG_SEARCH_LASTMARKER)
					{
						returnStatus = OnChangeLastSearch();
						m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_POSITION, 1L);
					}
					else if (eCtrlMsgID == OSADocCtrlMsg_ID.OSA_DOC_MSG_SEARCH_LEFTLIMIT)
					{
						returnStatus = OnChangeLeftSearch();
						m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_POSITION, 4L);
					}
					else if (eCtrlMsgID == OSADocCtrlMsg_ID.OSA_DOC_MSG_SEARCH_RIGHTLIMIT)
					{
						returnStatus = OnChangeRightSearch();
						m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_POSITION, 3L);
					}
					// The view is refreshed only when no branch reported a failure; a refused
					// trace check skips this whole block.
					if (returnStatus == (ReturnStatus)0)
					{
						ViewMsg viewMsg = new ViewMsg
						{
							SaViewMsgType = ViewMsgType.VIEW_OSA_MEASURE_PARAM_UPDATE,
							ID = 13L
						};
						m_OSADoc.SaPlatform.SendToView(viewMsg);
					}
				}
				break;
			case OSADocMsgAppCtrl_Type.OSA_DOC_MSG_RESET_LMKPEAK_DIP:
				// Reset does nothing when no peak/dip search is active, and then no view message
				// is sent.
				if (m_ParamSys.GetParamValue(ParamDef.PARAM_PEAKDIP_STATUS) != 0)
				{
					m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_STATUS, 0L);
					m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_LAMBDA_SP_CALIBRATION, 1L);
					m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_ADJUSTMENT, 1L);
					ViewMsg viewMsg = new ViewMsg
					{
						SaViewMsgType = ViewMsgType.VIEW_OSA_MEASURE_PARAM_UPDATE,
						ID = 13L
					};
					m_OSADoc.SaPlatform.SendToView(viewMsg);
				}
				break;
			}
			return returnStatus;
		}

		private ReturnStatus MessageHandlerMeasuUpdate(DocMsg msg)
		{
			DocMsgType type = msg.Type;
			OSADocMsgDataMsg_ID eDataMsgID = (OSADocMsgDataMsg_ID)msg.ID;
			ReturnStatus result = 0;
			// A scene value of 5 suppresses both updates in this method.
			if (type == DocMsgType.OSA_DOC_MSG_TRACE_ANALYSIS_UPDATE && eDataMsgID == OSADocMsgDataMsg_ID.OSA_DOC_MSG_PEAKDIP_UPDATE && m_ParamSys.GetParamValue(ParamDef.PARAM_FUNC_ANA_SCENE) != 5)
			{
				TraceCollection traceCollection = TraceCollection.GetInstance();
				traceCollection.SetSearchData(msg.Obj);
				// Outside zero span the centre wavelength is stored; in zero span the marker
				// position index is stored instead. A zero-span default trace supplies its own
				// centre, otherwise the current peak wavelength is used, and the air/vacuum
				// correction is added in both cases.
				if (!m_ParamSys.IsZeroSpan())
				{
					double dCenterWl;
					if (traceCollection.GetTraceData(TraceIndex.DEFAULT_TRACE_DATA).IsZeroSpan)
					{
						dCenterWl = traceCollection.GetTraceData(TraceIndex.DEFAULT_TRACE_DATA).ZeroSpanCenterWave;
					}
					else
					{
						dCenterWl = traceCollection.GetPeakWl();
					}
					dCenterWl += m_ParamSys.GetAirVacCorrNum(TraceIndex.DEFAULT_TRACE_DATA);
					m_ParamSys.SetParamDouble(ParamDef.PARAM_PEAKDIP_LAMBDA_SP_STATUS_CWL, dCenterWl);
				}
				else
				{
					long peakDipPosition = traceCollection.GetPeakDipPosition();
					m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_LAMBDA_SP_STATUS_POSITION, peakDipPosition);
				}
				ViewMsg viewMsg = new ViewMsg
				{
					SaViewMsgType = ViewMsgType.VIEW_OSA_MEASURE_PARAM_UPDATE,
					ID = 13L
				};
				m_OSADoc.SaPlatform.SendToView(viewMsg);
			}
			if (type == DocMsgType.OSA_DOC_MSG_TRACE_ANALYSIS_UPDATE && eDataMsgID == OSADocMsgDataMsg_ID.OSA_DOC_MSG_SEARCH_RANGE_RECALC && m_ParamSys.GetParamValue(ParamDef.PARAM_FUNC_ANA_SCENE) != 5)
			{
				double airVacCorrNum = m_ParamSys.GetAirVacCorrNum(TraceIndex.DEFAULT_TRACE_DATA);
				TraceCollection traceCollection = TraceCollection.GetInstance();
				// msg.Obj must be an int[] with at least two entries, left limit index then right.
				// Each limit's peak wavelength gets the same correction: a peak at 1550.0 with a
				// correction of 0.1 is stored as 1550.1.
				int[] searchRange = (int[])msg.Obj;
				m_ParamSys.SetParamValue(ParamDef.PARAM_SEARCH_RANGE_LIMIT_LEFT, searchRange[0]);
				m_ParamSys.SetParamValue(ParamDef.PARAM_SEARCH_RANGE_LIMIT_RIGHT, searchRange[1]);
				double dRepresentWl = traceCollection.GetPeakWl(searchRange[0]) + airVacCorrNum;
				m_ParamSys.SetParamDouble(ParamDef.PARAM_SEARCH_RANGE_REPRESENT_WAVE_LEFT, dRepresentWl);
				dRepresentWl = traceCollection.GetPeakWl(searchRange[1]) + airVacCorrNum;
				m_ParamSys.SetParamDouble(ParamDef.PARAM_SEARCH_RANGE_REPRESENT_WAVE_RIGHT, dRepresentWl);
				ViewMsg viewMsg = new ViewMsg
				{
					SaViewMsgType = ViewMsgType.VIEW_OSA_MEASURE_PARAM_UPDATE,
					ID = 13L
				};
				m_OSADoc.SaPlatform.SendToView(viewMsg);
			}
			return result;
		}

		private void SetMeasureHard()
		{
			// ClearSearchData is registered ahead of SetMeasureParameter on the search status;
			// parameters 582 to 584 only trigger SetMeasureParameter.
			SaParamArray[(long)ParamDef.PARAM_SEARCH_STATUS].AddAfterNotification(ClearSearchData);
			SaParamArray[(long)ParamDef.PARAM_SEARCH_STATUS].AddAfterNotification(SetMeasureParameter);
			SaParamArray[582].AddAfterNotification(SetMeasureParameter);
			SaParamArray[583].AddAfterNotification(SetMeasureParameter);
			SaParamArray[584].AddAfterNotification(SetMeasureParameter);
		}

		private void ClearSearchData(long id, object newValue)
		{
			// newValue must be a boxed long; only a status of 0 clears the stored search data.
			if ((long)newValue == 0)
			{
				TraceCollection.GetInstance().SearchData.ClearDatas();
			}
		}

		private void SetMeasureParameter(long Id, object newvalue)
		{
			OSA_DOC_SET_PARAMS_EVENT eDocID = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SEARCH_SETTINGS;
			OSA_SET_PARAMS_EVENT eParamEvent = OSA_SET_PARAMS_EVENT.OSA_SET_PARAMS_NULL;
			ReturnStatus returnStatus = 0;
			// Settings are buffered and then applied to the measurement at once, passing a status
			// of 0.
			m_MeasureCtrl.SetParamsToBuffer(eDocID, eParamEvent);
			m_MeasureCtrl.SetParamsToMeasure(returnStatus);
		}

		/// <summary>
		/// Moves the marker within the active list and refreshes the peak/dip readout. If the
		/// search status is 0 or names a different list than m_SearchType, the status is only
		/// switched to m_SearchType and OK is returned without moving. So, with m_SearchType on the
		/// dip list while peaks are active, the first next-marker command just switches lists. When
		/// the default trace is invalid, nothing happens and OK is returned.
		/// </summary>
		private ReturnStatus ChangeSearch(OSADocCtrlMsg_ID MPoint)
		{
			ReturnStatus result = 0;
			TraceCollection traceCollection = TraceCollection.GetInstance();
			long paramValue = m_ParamSys.GetParamValue(ParamDef.PARAM_SEARCH_STATUS);
			if (paramValue == 0 || paramValue != (int)m_SearchType)
			{
				m_ParamSys.SetParamValue(ParamDef.PARAM_SEARCH_STATUS, (long)m_SearchType);
			}
			else if (traceCollection.GetTraceData(TraceIndex.DEFAULT_TRACE_DATA).IsTraceValid())
			{
				if (!traceCollection.IsSearchValid((PeakDipList)paramValue))
				{
					// An empty list and a failed move report the same error. It is chosen by
					// whether the status selects the peak list (1) or not.
					OSA_ErrorCode error = (m_ParamSys.GetParamValue(ParamDef.PARAM_SEARCH_STATUS) == 1) ? OSA_ErrorCode.OSA_PARAM_PEAKLIST_HAS_NO_DATA : OSA_ErrorCode.OSA_PARAM_DIPLIST_HAS_NO_DATA;
					m_OSADoc.SetError(error);
					result = (ReturnStatus)1;
				}
				else if (!traceCollection.MoveToPosition(MPoint))
				{
					OSA_ErrorCode error = (m_ParamSys.GetParamValue(ParamDef.PARAM_SEARCH_STATUS) == 1) ? OSA_ErrorCode.OSA_PARAM_PEAKLIST_HAS_NO_DATA : OSA_ErrorCode.OSA_PARAM_DIPLIST_HAS_NO_DATA;
					m_OSADoc.SetError(error);
					result = (ReturnStatus)1;
				}
				else
				{
					if (!m_ParamSys.IsZeroSpan())
					{
						double dCenterWl;
						if (traceCollection.GetTraceData(TraceIndex.DEFAULT_TRACE_DATA).IsZeroSpan)
						{
							dCenterWl = traceCollection.GetTraceData(TraceIndex.DEFAULT_TRACE_DATA).ZeroSpanCenterWave;
						}
						else
						{
							dCenterWl = traceCollection.GetPeakWl();
						}
						dCenterWl += m_ParamSys.GetAirVacCorrNum(TraceIndex.DEFAULT_TRACE_DATA);
						m_ParamSys.SetParamDouble(ParamDef.PARAM_PEAKDIP_LAMBDA_SP_STATUS_CWL, dCenterWl);
					}
					else
					{
						long peakDipPosition = traceCollection.GetPeakDipPosition();
						m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_LAMBDA_SP_STATUS_POSITION, peakDipPosition);
					}
				}
			}
			return result;
		}

		private ReturnStatus OnChangeNextSearch()
		{
			return ChangeSearch(OSADocCtrlMsg_ID.OSA_DOC_MSG_SEARCH_NEXTMARKER);
		}

		private ReturnStatus OnChangeLastSearch()
		{
			return ChangeSearch(OSADocCtrlMsg_ID.OSA_DOC_MSG_SEARCH_LASTMARKER);
		}

		private ReturnStatus OnChangeLeftSearch()
		{
			return ChangeSearch(OSADocCtrlMsg_ID.OSA_DOC_MSG_SEARCH_LEFTLIMIT);
		}

		private ReturnStatus OnChangeRightSearch()
		{
			return ChangeSearch(OSADocCtrlMsg_ID.OSA_DOC_MSG_SEARCH_RIGHTLIMIT);
		}

		private void OnChangeSearchType()
		{
			if (m_ParamSys.GetParamValue(ParamDef.PARAM_PEAKDIP_STATUS) != 0)
			{
				m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_ADJUSTMENT, 1L);
				m_ParamSys.SetParamValue(ParamDef.PARAM_PEAKDIP_LAMBDA_SP_CALIBRATION, 0L);
			}
		}

		/// <summary>
		/// Returns false and sets an error when the default trace's display value is 1, which
		/// blocks the individual search commands.
		/// </summary>
		private bool OnCheckActTraceOff()
		{
			if (m_ParamSys.GetValueTraceDisplay(TraceIndex.DEFAULT_TRACE_DATA) == 1)
			{
				m_OSADoc.SetError(OSA_ErrorCode.OSA_PARAM_SELECT_DIFFERENT_TRACE2);
				return false;
			}
			return true;
		}
	}
}
