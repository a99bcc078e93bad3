/*
 * Keeps the six analysis result managers reachable by analysis type and by view message ID, passes
 * parameter changes on to the measurement buffer and sends finished results to the view. The
 * constructor fills three lookup tables, and SetDelegate, through SetMeasureHard, wires parameter
 * notifications to the handlers below. When a data-update document message or a remote request
 * arrives, the current analysis is resolved to its manager, which fills the shared m_viewMsg; that
 * message is sent, followed by a separate SCPI subprocess message. The ANALYSIS_TYPE
 * before-notification checks each type change and can refuse it with an error code.
 */
using System;
using System.Resources;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	/// <summary>
	/// Ò”‚µÊ“ŒÔŠ°ÜXLogÒ”Ä““Gó°
	/// </summary>
	public class AnalysisParamMgr :	OsaParamMgrBase
	{
		#region —ñ‹“Œ^

		#endregion

		#region —ñ‹

		#endregion

		#region Š

		// Ò”Ä““WngvÌs
		ThresholdResultMgr				m_ThresholdRltMgr			=	null;		// Xregsvls
		NdbLossResultMgr				m_NdbLossRltMgr				=	null;		// [HH1^1^ßìòÚ²
		SMSRResultMgr					m_SMSRltMgr					=	null;		// HH1^1^ßìòÚ²
		EnvelopeResultMgr				m_EnvelopeRltMgr			=	null;		// ú°ÌÞÛ°¼ß
		RMSResultMgr					m_RMSRltMgr					=	null;		//RMSú°ÌÞ½ß°Ú°½

		// BeginIÒ”•\Ì±ÜØÝ½Ï°ÀÌåpBeginIGravity Power Assay
		SpectPowerResultMgr				m_SpectRltMgr			=	null;
		// EndIÒ”•\Ì±ÜØÝ½Ï°ÀÌåpEndI Power Assay

		ViewMsg							m_viewMsg;

		// —ÌˆæiŒ^Å‚Ì‚²•\¦‚Ì½Ô°Ò”‚µÊ“ŒÔŠ°ÜXÌÔ²ÌÞê¸Æ
		Hashtable						m_ResultMgrArray			=	new Hashtable();		// Ò”‚µÊ“ŒÔŠ°Üêü½ÄÞÌÔ²ÌÞê¸Æ

		/// <summary>
		/// Maps each OSAViewMsgID to the same manager object that m_ResultMgrArray holds, so
		/// SendAnalysisResult can find a manager from the ID last stored in m_viewMsg.
		/// </summary>
		Hashtable						m_ResultMgrIDArray			=	new Hashtable();

		// —ÌˆæiÒ”•”•ª‚Å‚Ì‰æ–Ê‚ÅÌ¾²Ã•\Ê‚ÆÒ”‚µÊ“ŒÔŠ°ÜÌêü½ÄÞÌÔ²ÌÞê¸Æ
		Hashtable						m_ViewMsgArray				=	new Hashtable();

		#endregion

		#region ÌßÛ°¼Þ¯¼ÝEÃÛ°¼Þ¯¼Ý

		/*************************
			ÃÛ°¼Þ¯¼Ý
		**************************/
		public AnalysisParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
			: base(basedoc,platform, loopMax)
		{
			m_ThresholdRltMgr	=	ThresholdResultMgr.GetInstance();
			m_NdbLossRltMgr		=	NdbLossResultMgr.GetInstance();
			m_SMSRltMgr			=	SMSRResultMgr.GetInstance();
			m_EnvelopeRltMgr	=	EnvelopeResultMgr.GetInstance();
			m_RMSRltMgr			=	RMSResultMgr.GetInstance();
			m_SpectRltMgr		=	SpectPowerResultMgr.GetInstance();
			
			// A single ViewMsg is reused for every analysis result sent, and its ID records which
			// analysis was prepared most recently.
			m_viewMsg			=	new ViewMsg();
			m_viewMsg.SaViewMsgType	=	ViewMsgType.TYPE_ANALY;		// Ò”•\Ê‚ÌÝÁ°¼ÞÌß²ÌßÀÞÓ°ÄÞ

			// Hashtable.Add throws on a repeated key, so each analysis type and each view ID may
			// appear only once in these tables.
			m_ResultMgrArray.Add(AnalTypeList.THRESHOLD,	m_ThresholdRltMgr);
			m_ResultMgrArray.Add(AnalTypeList.NDBLOSS,		m_NdbLossRltMgr);
			m_ResultMgrArray.Add(AnalTypeList.SMSR,			m_SMSRltMgr);
			m_ResultMgrArray.Add(AnalTypeList.ENVELOPE,		m_EnvelopeRltMgr);
			m_ResultMgrArray.Add(AnalTypeList.RMS,			m_RMSRltMgr);
			m_ResultMgrArray.Add(AnalTypeList.SPECTRALPOWER,m_SpectRltMgr);

			m_ResultMgrIDArray.Add(OSAViewMsgID.ANAL_THRHOLD,		m_ThresholdRltMgr);
			m_ResultMgrIDArray.Add(OSAViewMsgID.ANAL_NDBLOSS,		m_NdbLossRltMgr);
			m_ResultMgrIDArray.Add(OSAViewMsgID.ANAL_SMSR,			m_SMSRltMgr);
			m_ResultMgrIDArray.Add(OSAViewMsgID.ANAL_ENVELOPE,		m_EnvelopeRltMgr);
			m_ResultMgrIDArray.Add(OSAViewMsgID.ANAL_RMS,			m_RMSRltMgr);
			m_ResultMgrIDArray.Add(OSAViewMsgID.ANAL_SPECTRALPOWER,	m_SpectRltMgr);

			// Links each analysis type to its view ID; the handlers below read it to set
			// m_viewMsg.ID before they send.
			m_ViewMsgArray.Add(AnalTypeList.THRESHOLD,		OSAViewMsgID.ANAL_THRHOLD);
			m_ViewMsgArray.Add(AnalTypeList.NDBLOSS,		OSAViewMsgID.ANAL_NDBLOSS);
			m_ViewMsgArray.Add(AnalTypeList.SMSR,			OSAViewMsgID.ANAL_SMSR);
			m_ViewMsgArray.Add(AnalTypeList.ENVELOPE,		OSAViewMsgID.ANAL_ENVELOPE);
			m_ViewMsgArray.Add(AnalTypeList.RMS,			OSAViewMsgID.ANAL_RMS);
			m_ViewMsgArray.Add(AnalTypeList.SPECTRALPOWER,	OSAViewMsgID.ANAL_SPECTRALPOWER);
		}

		#endregion

		#region ÊÞ³ÌÞßÒÝ½ÄÞÌßÌ×ÝÀ
		public override void CreateParams(ParamBaseDoc[] paramArray)
		{
			DocParamDef.CreateAnalysisParameter(paramArray);
		}
		#endregion

		#region ÊÞ³ÌÞßÒÝ½ÄÞÌßÌ×ÝÀÝÄÎŞÝh
		public override void SetCommonParameter(ParamBase[] paramArray)
		{
			DocParamDef.SetAnalysisParameter(paramArray);
		}
		#endregion

		#region Ò”•\ÊÌ‚½‚ßÌÒ°ÎŞ‚Üggœ°½çÞßÀÞÓ°ÄÞnh
		/// <summary>
		/// Only USER_UPDATE messages are handled; any other kind returns OK and does nothing.
		/// </summary>
		public override ReturnStatus MessageHandler(DocMsg msg)
		{
			ReturnStatus	retStatus	=	ReturnStatus.OK;
			DocMsgKind		whatKind	=	msg.SaDocMsgKind;

			// ‚c‚o‚†‚…‚h‚t‚€‚t‚Â‚h‚—‰‚†‚—‚h‚ü
			if(whatKind == DocMsgKind.USER_UPDATE)
			{
				retStatus	=	MessageHandlerMeasUpdata(msg);
			}

			return retStatus;
		}

		/// <summary>
		///  - Ò”µ’Ø‚ÌÔËß°Ò”•\Ê‚ÆÒ”‚µÊ“ŒÔŠ°É“–ÃÞØÔN[‹gµÒ	;	------------------------- SCPIÓ°ÄÝ«Um
		/// </summary>
		public void SendAnalysisResult()
		{
			// Nothing is sent during a preset, a recall or the boot sequence, while an application
			// mode is on, or while analysis is off.
			if( m_OSADoc.PresetFlag	
				|| m_OSADoc.RecallFlg
				|| m_OSADoc.BootStart)
			{
				return;
			}

			if(m_ParamSys.IsApplicationOn()) //Ò”Å°vßÌßÝËßÓ°ÄÞTRUE‚Æ‚È‚éB
			{
				return;
			}

			if(!m_ParamSys.IsAnalysisOn())	// Ò”ƒIƒ“‚©H
			{
				return;
			}
						
			// - Ò”•\Ê‚ÌÔËß°ÝÓ°ÄÞN‚·
			OSAViewMsgID analType	=	(OSAViewMsgID)m_viewMsg.ID;
			
			// The manager is chosen from the ID last stored in m_viewMsg, so this resends
			// whichever analysis was prepared most recently. If that ID has no entry, the
			// Hashtable returns null and nothing is sent.
			OsaMeasureResultMgr resultMgr=(OsaMeasureResultMgr)m_ResultMgrIDArray[analType];
			
			object	msgObj	=	null;

			if( resultMgr != null )
			{
				// GetRemoteMsg fills msgObj, and GetViewMsg then turns it into the contents of
				// m_viewMsg. The result message is sent before the SCPI subprocess message.
				resultMgr.GetRemoteMsg(ref msgObj);
				
				resultMgr.GetViewMsg(msgObj, ref m_viewMsg);
			
				m_OSADoc.SaPlatform.SendToView(m_viewMsg);

				ViewMsg		msg	=	new ViewMsg();

				msg.SaViewMsgType	=	ViewMsgType.TYPE_ETC;
				msg.ID				=	(long)OSAViewMsgID.ETC_SCPI_SUBPROCESS;

				// SCPIÓ°ÄÝ«Um
				m_OSADoc.SaPlatform.SendToView(msg);
			}
		}

		/// <summary>
		/// Every registered manager, all six, has its result marked not savable and then cleared.
		/// </summary>
		public void ClearAnalysisResult()
		{
			foreach(OsaMeasureResultMgr relMgr in m_ResultMgrArray.Values)
			{
				relMgr.SaveValid	=	false;
				relMgr.CrearResult();
			}
		}
		#endregion

		#region ƒvƒ‰ƒCƒx[ƒgƒƒ\ƒbƒh
		/// <summary>
		/// ANALYSIS_TYPE gets a before-notification that returns a bool and sets an error whenever
		/// it returns false. The switch, power-monitor and scale-unit parameters get
		/// after-notifications.
		/// </summary>
		protected override void SetDelegate()
		{
			SaParamArray[(long)ParamDef.ANALYSIS_TYPE].AddBeforeNotification(new BeforeFuncDelegate(OnCheckAnalysisChange));
			SaParamArray[(long)ParamDef.ANALYSIS_SWITCH].AddAfterNotification(new AfterFuncDelegate(OnChangeAnalysis));
			SaParamArray[(long)ParamDef.POWERMON_SWITCH].AddAfterNotification(new AfterFuncDelegate(OnChangeAnalysis));
			SaParamArray[(long)ParamDef.SCALE_UNIT_LEVEL].AddAfterNotification(new AfterFuncDelegate(OnChangeScaleLevelUnit));
			
			// Ñ²ÓÉÞ‚Ì³«IÀÄÞŒü«Ý½ ;	Ò”•\Ê½ËßÌŠ‘‚µÊß×		;	NIÎÌßÝÄU‘Š—pPower Assayi²ÒÃÞ¦²ÄÆ²ÒÂÞ‚ÈˆÎ‚¨AÛ³Ý‘—pNIÒ”ß°¸I
			SetMeasureHard();
		}

		private ReturnStatus MessageHandlerMeasUpdata(DocMsg msg)
		{
			DocMsgType			drawType	=	msg.Type;
			OSADocMsgDataMsg_ID	id			= (OSADocMsgDataMsg_ID)msg.ID;

			ReturnStatus		retStatus	=	ReturnStatus.OK;

			// ‚c‚o‚…‚…‚ˆ‚„‚î‚€‚‚†‚í‚€‚î‚Õ
			if(drawType == DocMsgType.OSA
				&& id == OSADocMsgDataMsg_ID.ANALY_DATA_UPDATE)
			{	// OSA‚pg‚‚ˆ ò”‚µÊ“ŒÔŠ°ÜXÌÊ®Ý±ÜØ¹Þ½¨á° (view„ Æ Analysis)	s‹x‰C`	
				
				long	analType=	m_ParamSys.GetParamValue(ParamDef.ANALYSIS_TYPE);			// Ò”‚µÊ“ŒÔŠ°Üêü½ÄÞ

				switch(analType)
				{
					// Values 1 to 5 and 7 are cast directly to AnalTypeList, so the parameter
					// values must match that enumeration's numbering. Any other value, such as 0
					// or 6, sends nothing.
					case	1:
					case	2:
					case	3:
					case	4:
					case	5://RMS
					case	7://“Kpß°
					
						AnalTypeList analTypeList	=	(AnalTypeList)analType;
						
						m_viewMsg.ID	=	(long)(OSAViewMsgID)m_ViewMsgArray[analTypeList];

						((OsaMeasureResultMgr)m_ResultMgrArray[analTypeList]).GetViewMsg(msg.Obj,ref m_viewMsg);
						// SCPI synchronization is finished after the result is formatted but
						// before it reaches the view, and the SCPI subprocess message follows the
						// result.
						m_OSADoc.SCPISyncMgr.FinishSync();

						m_OSADoc.SaPlatform.SendToView(m_viewMsg);

						ViewMsg		scpiMsg	=	new ViewMsg();

						scpiMsg.SaViewMsgType	=	ViewMsgType.TYPE_ETC;
						scpiMsg.ID				=	(long)OSAViewMsgID.ETC_SCPI_SUBPROCESS;

						m_OSADoc.SaPlatform.SendToView(scpiMsg);
						break;
					default:
						break;
				}
			}
			
			return retStatus;
		}
		/// <summary>
		/// measgR}hg¢NIg@é:@m_MeasureCtrl s
		/// </summary>
		private void SetMeasureHard()
		{
			// ANALYSIS_TYPE
			SaParamArray[(long)ParamDef.ANALYSIS_TYPE].AddAfterNotification(new AfterFuncDelegate(SetMeasureParameter));
			
			// threhold, NdB,SMSR,Envelope	;	½Ì³Ä“pŒ^
			SaParamArray[(long)ParamDef.THRESHOLD_LEVEL].AddAfterNotification(new AfterFuncDelegate(SetMeasureParameter));
			SaParamArray[(long)ParamDef.NDB_LEVEL].AddAfterNotification(new AfterFuncDelegate(SetMeasureParameter));
			SaParamArray[(long)ParamDef.SMSR].AddAfterNotification(new AfterFuncDelegate(SetMeasureParameter));
			SaParamArray[(long)ParamDef.MASK_SIDE].AddAfterNotification(new AfterFuncDelegate(SetMeasureParameter));
			SaParamArray[(long)ParamDef.MASK_CENTER].AddAfterNotification(new AfterFuncDelegate(SetMeasureParameter));

			// SpectralPower	;	‹ÛÃßÛ°¼	;	Õ“¿ÜÃºë²¯Ä
			SaParamArray[(long)ParamDef.SPECTRUMPOWER_THRESHOLD].AddAfterNotification(new AfterFuncDelegate(SetMeasureParameter));
		}

		/// <summary>
		/// Translates the changed parameter's Id into a document set-params event and hands it to
		/// SetParamsToBuffer. lparam stays NULL, and an Id outside the list below is passed with a
		/// NULL wParam. Example: a MASK_CENTER change passes ENVELOPE, the same event that
		/// MASK_SIDE passes.
		/// </summary>
		private	void SetMeasureParameter(long Id, object newvalue)
		{
			OSA_DOC_SET_PARAMS_EVENT	wParam	=	OSA_DOC_SET_PARAMS_EVENT.NULL ;
			OSA_SET_PARAMS_EVENT		lparam	=	OSA_SET_PARAMS_EVENT.NULL ;

			switch(Id)
			{
				case (long)ParamDef.ANALYSIS_TYPE:
					wParam	=	OSA_DOC_SET_PARAMS_EVENT.ANALYSIS	;
					break;
				case (long)ParamDef.THRESHOLD_LEVEL:
					wParam	=	OSA_DOC_SET_PARAMS_EVENT.THRESHOLD	;
					break;
				case (long)ParamDef.NDB_LEVEL:
					wParam	=	OSA_DOC_SET_PARAMS_EVENT.NDBLOSS	;
					break;
				case (long)ParamDef.SMSR:
					wParam	=	OSA_DOC_SET_PARAMS_EVENT.SMSR	;
					break;
				case (long)ParamDef.MASK_SIDE:
					wParam	=	OSA_DOC_SET_PARAMS_EVENT.ENVELOPE	;
					break;
				case (long)ParamDef.MASK_CENTER:
					wParam	=	OSA_DOC_SET_PARAMS_EVENT.ENVELOPE	;
					break;
				case (long)ParamDef.SPECTRUMPOWER_THRESHOLD:
					wParam	=	OSA_DOC_SET_PARAMS_EVENT.SPECTRALPOWER	;
					break;
				default:
					break;
			}
			m_MeasureCtrl.SetParamsToBuffer(wParam,lparam) ;
		}

		#region DELEGATE
		/// <summary>
		/// Ignores its arguments and rereads both states. If ANALYSIS_SWITCH is nonzero or
		/// IsPowerMonAutoMeasCal is true, the five parameters THRESHOLD_LEVEL, NDB_LEVEL, SMSR,
		/// MASK_SIDE and MASK_CENTER are disabled; otherwise all five are enabled.
		/// SPECTRUMPOWER_THRESHOLD is not touched.
		/// </summary>
		private void OnChangeAnalysis(long Id, object newvalue)
		{
			// paramIÀÈŠOCÍ°²×
			if(m_ParamSys.GetParamValue(ParamDef.ANALYSIS_SWITCH) != 0
				|| m_ParamSys.IsPowerMonAutoMeasCal())
			{
				m_ParamSys.GetParameter(ParamDef.THRESHOLD_LEVEL).Enabled		=	false;
				m_ParamSys.GetParameter(ParamDef.NDB_LEVEL).Enabled				=	false;
				m_ParamSys.GetParameter(ParamDef.SMSR).Enabled					=	false;
				m_ParamSys.GetParameter(ParamDef.MASK_SIDE).Enabled				=	false;
				m_ParamSys.GetParameter(ParamDef.MASK_CENTER).Enabled			=	false;

				return;
			}

			m_ParamSys.GetParameter(ParamDef.THRESHOLD_LEVEL).Enabled			=	true;
			m_ParamSys.GetParameter(ParamDef.NDB_LEVEL).Enabled					=	true;
			m_ParamSys.GetParameter(ParamDef.SMSR).Enabled						=	true;
			m_ParamSys.GetParameter(ParamDef.MASK_SIDE).Enabled					=	true;
			m_ParamSys.GetParameter(ParamDef.MASK_CENTER).Enabled				=	true; 
		}
		
		/// <summary>
		/// Resends the envelope result when the scale unit becomes ON while ENVELOPE is the
		/// analysis type. Unlike SendAnalysisResult, it places the remote object directly in
		/// m_viewMsg.Obj without calling GetViewMsg, and it sends nothing if GetRemoteMsg returns
		/// false.
		/// </summary>
		private void OnChangeScaleLevelUnit(long id, object newvalue)
		{
			//Ò”‚ªEnvelope‚Ìž¤ÎÞÝš°¯½Ù¯¸‰üÊß°ÏÀUuÜ¯¸
			if((long)newvalue==(long)SCALE_UNIT_LEVEL.ON
				&& m_ParamSys.GetParamValue(ParamDef.ANALYSIS_TYPE)==(long)AnalTypeList.ENVELOPE)
			{
				OsaMeasureResultMgr		relMgr		=	(OsaMeasureResultMgr)m_ResultMgrArray[AnalTypeList.ENVELOPE];

				object msgObj	=	null;

				if(relMgr.GetRemoteMsg(ref msgObj))
				{
					m_viewMsg.ID				=	(long)(OSAViewMsgID)m_ViewMsgArray[AnalTypeList.ENVELOPE];

					m_viewMsg.Obj				=	msgObj;
					
					m_OSADoc.SaPlatform.SendToView(m_viewMsg);

					ViewMsg		msg	=	new ViewMsg();

					msg.SaViewMsgType			=	ViewMsgType.TYPE_ETC;
					msg.ID						=	(long)OSAViewMsgID.ETC_SCPI_SUBPROCESS;

					// SCPIÓ°ÄÝ«Um
					m_OSADoc.SaPlatform.SendToView(msg);
				}
			}
		}

		/// <summary>
		/// A non-OFF type is refused while ANALYSIS_SWITCH is on. SPECTRALPOWER is also refused
		/// under normalization or when the current trace type is MASK. Example: with the switch
		/// OFF, normalization off, the trace type MASK and the new type SPECTRALPOWER, this sets
		/// E_ANALY_CANTOPERATE_SPECPOW and returns false.
		/// </summary>
		private bool OnCheckAnalysisChange(long Id, object newvalue)		// Id„ParamDef.ANALYSIS_TYPE
		{
			long		swID	=	m_ParamSys.GetParamValue(ParamDef.ANALYSIS_SWITCH);
			
			if((long)newvalue != (long)AnalTypeList.OFF)
			{
				if(swID != (long)ON_OFF.OFF)		// ÌßÝÎÞNAIÄs
				{
					m_OSADoc.SetError(OSA_ErrorCode.E_ANALY_CANTOPERATE_ANA);
					return false;
				}
				else if((long)newvalue ==  (long)AnalTypeList.SPECTRALPOWER)
				{
					if(m_ParamSys.IsNormalize())		// ³Ï°Ï»²ÒÞÛ°‚ª«ÒÃÞØ²‘É“%
					{
						m_OSADoc.SetError(OSA_ErrorCode.E_ANALY_CANTOPERATE_NORMA);
						return false;
					}
					else if(m_ParamSys.GetValueTraceType(TraceIndex.CURRENT) == (long)TRACE_CALCULATE.MASK)
					{
						//MASKúœÀ°‚Ì‚Æ‚«‚CSpectPowerÀÞÓ°ÄÞ‚ð‹–‰Â‚·‚é‚Æˆ«¼®Ý‚·‚éB
						m_OSADoc.SetError(OSA_ErrorCode.E_ANALY_CANTOPERATE_SPECPOW);
						return false;
					}
				}
			}
			else
			{
				// ANALYSIS_SWITCH‚ªONI‚ÉTYPE‚ðÒ”‚µÊ“ŒÔŠ°ÜˆÈŠO‚Ì‚Æ‚«ERR
				if(m_OSADoc.SetUpID ==  (long)ParamDef.ANALYSIS_TYPE)
				{
					// OFF is refused only when ANALYSIS_TYPE is the parameter being set up and the
					// switch is on; OFF reached any other way passes.
					if(swID != (long)ON_OFF.OFF)
					{
						m_OSADoc.SetError(OSA_ErrorCode.E_ANALY_CANTOPERATE_ANA);
						return false;
					}
				}
			}

			return true ;
		}
		#endregion
		#endregion
	}
}
