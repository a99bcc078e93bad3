/*
 * Sets the WDM peak threshold cut level. It checks the WDM application type and element 0 of the
 * argument list, switches the application to WDM, and writes that value as a numeric parameter
 * with SetUpID saved and restored. It then calls HardwareSetting.
 */
using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	public class CommandWDMTclTest : OsaBaseCommand
	{
		///<summary>
		///コンストラクタ
		///<summary>
		public CommandWDMTclTest(long paramID)
		 : base(paramID)
		{
			SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_PARAMS_EVENT_SPECIFIC;
		}
		///<summary>
		///コマンドを実行
		///<summary>
		protected override ReturnStatus DoCommand(DocMsg msg)
		{
			ReturnStatus ret = ReturnStatus.SA_MAIN_PLATFORM_RETURN_OK;
			try
			{
				// A missing element 0, or one that is not a boxed long, throws and yields NG. Both
				// checks run before anything is written.
				ArrayList array = (ArrayList)msg.Obj;
				
				CheckParam(ParamDef.PARAM_OSA_APP_TYPE, (long)OSA_APP_TYPE.OSA_APP_TYPE_WDM);
				CheckParam(ParamDef.PARAM_WDM_TEST_TYP_PEAK, (long)array[(int)WDMArgList.PeakThresholdCutLevel]);
				
				long saveid = OSADoc.SetUpID;
				
				SetApplicationType(OSA_APP_TYPE.OSA_APP_TYPE_WDM);
				
				SetParamNum(ParamDef.PARAM_WDM_TEST_TYP_PEAK, (long)array[(int)WDMArgList.PeakThresholdCutLevel]);
				
				OSADoc.SetUpID = saveid;
				
				ret = HardwareSetting();
			}
			catch(Exception) {
				ret = (ReturnStatus)ReturnStatus.SA_MAIN_PLATFORM_RETURN_NG;
			}
			return ret;
		}
		
		private enum WDMArgList : int
		{
			///<summary> パラメータの順序 </summary>
			PeakThresholdCutLevel, 
		}
		
	}
}
