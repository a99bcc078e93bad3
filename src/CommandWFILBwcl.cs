/*
 * Sets the WFIL bandwidth analysis type and cut levels A and B, plus the pass-band span when the
 * caller supplies it. It checks the WFIL application type and each supplied value before switching
 * to WFIL and writing them, with SetUpID saved and restored. It then calls HardwareSetting.
 */
using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	public class CommandWFILBwcl : OsaBaseCommand
	{
		///<summary>
		///コンストラクタ
		///<summary>
		public CommandWFILBwcl(long paramID)
		 : base(paramID)
		{
			SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_PARAMS_EVENT_WFIL;
		}
		///<summary>
		///コマンドを実行
		///<summary>
		protected override ReturnStatus DoCommand(DocMsg msg)
		{
			ReturnStatus ret = ReturnStatus.SA_MAIN_PLATFORM_RETURN_OK;
			try
			{
				// The list needs at least three boxed long elements, otherwise NG. A fourth
				// element is optional.
				ArrayList array = (ArrayList)msg.Obj;
				
				CheckParam(ParamDef.PARAM_OSA_APP_TYPE, (long)OSA_APP_TYPE.OSA_APP_TYPE_WFIL);
				
				CheckParam(ParamDef.PARAM_WFIL_METHOD_BWAN, (long)array[(int)WFILArgList.BWAnalysisType]);
				CheckParam(ParamDef.PARAM_WFIL_CHDT_CUTLEVELA, (long)array[(int)WFILArgList.CutLevelA]);
				CheckParam(ParamDef.PARAM_WFIL_CHDT_CUTLEVELB, (long)array[(int)WFILArgList.CutLevelB]);
				
				// PassBandSpanがなかった時がある。
				if (array.Count == (int)WFILArgList.PassBandSpan + 1) {
					// Runs only when Count is exactly 4. With 3 elements the span is neither
					// checked nor written, and with 5 or more it is also skipped.
					CheckParam(ParamDef.PARAM_WFIL_CHDT_SPAN, (long)array[(int)WFILArgList.PassBandSpan]);
				}
				
				long saveid = OSADoc.SetUpID;
				
				SetApplicationType(OSA_APP_TYPE.OSA_APP_TYPE_WFIL);
				
				SetParamList(ParamDef.PARAM_WFIL_METHOD_BWAN, (long)array[(int)WFILArgList.BWAnalysisType]);
				SetParamNum(ParamDef.PARAM_WFIL_CHDT_CUTLEVELA, (long)array[(int)WFILArgList.CutLevelA]);
				SetParamNum(ParamDef.PARAM_WFIL_CHDT_CUTLEVELB, (long)array[(int)WFILArgList.CutLevelB]);
				
				// This uses the same exact-count test as the check above, so the span is written
				// only when it was also validated.
				if (array.Count == (int)WFILArgList.PassBandSpan + 1) {
					SetParamNum(ParamDef.PARAM_WFIL_CHDT_SPAN, (long)array[(int)WFILArgList.PassBandSpan]);
				}
				
				OSADoc.SetUpID = saveid;
				
				ret = HardwareSetting();
			}
			catch(Exception) {
				ret = (ReturnStatus)ReturnStatus.SA_MAIN_PLATFORM_RETURN_NG;
			}
			return ret;
		}

		/// <summary>
		/// PassBandSpan must stay last, because its index plus one is the count that marks it as
		/// present.
		/// </summary>
		private enum WFILArgList : int
		{
			///<summary> パラメータの順序 </summary>
			BWAnalysisType, 
			CutLevelA, 
			CutLevelB, 
			PassBandSpan
		}
		
	}
}
