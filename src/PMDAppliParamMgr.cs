/*
 * Parameter manager for the PMD application. It creates and sets its parameters through
 * DocParamDef and sends control messages to MessageHandlerContorl and data messages to
 * MessageHandlerMeasuUpdate. A reference-level control message switches m_bLmdMkrRefPMD. In range
 * mode 1 it writes the cached first and last peak wavelengths into the two stop wavelengths.
 * SetMeasureParameter runs after changes to five parameters, records stop-wavelength edits into
 * that cache and buffers a PMD parameter change.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System;

namespace OsaDocument
{
	public class PMDAppliParamMgr : AppliParamMgrBase
	{
		/// <summary>
		/// Set when a reference-level message carries 0 and cleared when it carries anything else.
		/// SetMeasureParameter records stop-wavelength edits only while it is set.
		/// </summary>
		private bool m_bLmdMkrRefPMD;

		/// <summary>
		/// Cleared by BeforePreset and BeforeRecall. The first reference message after a preset or
		/// recall then reloads m_dFirstPeak and m_dLastPeak from the lambda A and B wavelengths.
		/// </summary>
		private bool m_bPeakInit;

		private double m_dFirstPeak;

		private double m_dLastPeak;

		public PMDAppliParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
			: base(basedoc, platform, loopMax)
		{
			m_ResultMgr = PMDResultMgr.GetInstance();
			m_viewMsg.ID = 30L;
			m_bLmdMkrRefPMD = false;
			m_bPeakInit = false;
		}

		public override void CreateParams(ParamBaseDoc[] paramArray)
		{
			DocParamDef.CreatePMD_AppParameter(paramArray);
		}

		public override void SetCommonParameter(ParamBase[] paramArray)
		{
			DocParamDef.SetPMD_AppParameter(paramArray);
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

		public override void BeforePreset()
		{
			base.BeforePreset();
			m_bPeakInit = false;
		}

		public override void BeforeRecall()
		{
			base.BeforeRecall();
			m_bPeakInit = false;
		}

		protected override ReturnStatus CheckResult(object data)
		{
			ReturnStatus result = ReturnStatus.OSA_STS_ERR;
			if (data is ResultPMD)
			{
				result = ReturnStatus.OSA_STS_OK;
			}
			return result;
		}

		protected override void SetMeasureHard()
		{
			SaParamArray[(long)ParamDef.PMD_POL_CANCEL_MODE].AddAfterNotification(SetMeasureParameter);
			SaParamArray[(long)ParamDef.PMD_AMPLI_CORING_WL].AddAfterNotification(SetMeasureParameter);
			SaParamArray[(long)ParamDef.PMD_POLORDER_DIM].AddAfterNotification(SetMeasureParameter);
			SaParamArray[(long)ParamDef.PARAM_PMD_LAMBDA_SP_STOP_WAVELENGTH].AddAfterNotification(SetMeasureParameter);
			SaParamArray[(long)ParamDef.PARAM_PMD_LAMBDA_SP_STOP_WAVELENGTH2].AddAfterNotification(SetMeasureParameter);
		}

		private ReturnStatus MessageHandlerContorl(DocMsg msg)
		{
			ReturnStatus result = ReturnStatus.OSA_STS_OK;
			if (msg.Type == DocMsgType.OSA_DOC_MSG_REF_LMDLEVEL_FROM_PMD)
			{
				// msg.Obj must be a boxed long here, because the unboxing cast throws for any
				// other type.
				if ((long)msg.Obj == 0)
				{
					long paramValue = m_ParamSys.GetParamValue(ParamDef.PARAM_PMD_RANGE_MODE);
					m_bLmdMkrRefPMD = true;
					if (1 == paramValue)
					{
						// The lambda A/B values are read only once per preset or recall. After
						// that, the cached pair, which includes any edits recorded by
						// SetMeasureParameter, is written back into both stop wavelengths.
						if (!m_bPeakInit)
						{
							m_dFirstPeak = m_ParamSys.GetDoubleLambdaAWl();
							m_dLastPeak = m_ParamSys.GetDoubleLambdaBWl();
							m_bPeakInit = true;
						}
						m_ParamSys.SetParamDouble(ParamDef.PARAM_PMD_LAMBDA_SP_STOP_WAVELENGTH, m_dFirstPeak);
						m_ParamSys.SetParamDouble(ParamDef.PARAM_PMD_LAMBDA_SP_STOP_WAVELENGTH2, m_dLastPeak);
						return result;
					}
					if (paramValue == 0)
					{
						m_ParamSys.SetParamValue(ParamDef.PARAM_PMD_RANGE_MODE, 0L);
						return result;
					}
				}
				else
				{
					m_bLmdMkrRefPMD = false;
				}
			}
			return result;
		}

		private void SetMeasureParameter(long Id, object newvalue)
		{
			OSA_DOC_SET_PARAMS_EVENT eDocID = OSA_DOC_SET_PARAMS_EVENT.NULL_EVENT;
			OSA_SET_PARAMS_EVENT eParamEvent = OSA_SET_PARAMS_EVENT.OSA_SET_PARAMS_NULL;
			if (Id == (long)ParamDef.PARAM_PMD_LAMBDA_SP_STOP_WAVELENGTH || Id == (long)ParamDef.PARAM_PMD_LAMBDA_SP_STOP_WAVELENGTH2)
			{
				// Stop-wavelength edits are dropped without buffering any change unless the
				// operating method is 4, the range mode is nonzero and the reference flag is set.
				if (4 != m_ParamSys.GetParamValue(ParamDef.PARAM_PMD_OPERATING_METHOD) || m_ParamSys.GetParamValue(ParamDef.PARAM_PMD_RANGE_MODE) == 0 || !m_bLmdMkrRefPMD)
				{
					return;
				}
				if (Id == (long)ParamDef.PARAM_PMD_LAMBDA_SP_STOP_WAVELENGTH)
				{
					m_dFirstPeak = m_ParamSys.GetParamDouble(ParamDef.PARAM_PMD_LAMBDA_SP_STOP_WAVELENGTH);
				}
				else
				{
					m_dLastPeak = m_ParamSys.GetParamDouble(ParamDef.PARAM_PMD_LAMBDA_SP_STOP_WAVELENGTH2);
				}
				m_OSADoc.MeasureCtrl.SetCalculateFlg(0L);
			}
			eDocID = OSA_DOC_SET_PARAMS_EVENT.PMD_PARAM_CHANGED;
			m_MeasureCtrl.SetParamsToBuffer(eDocID, eParamEvent);
		}
	}
}
