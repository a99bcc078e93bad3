/*
 * Configures a WDM table test. It checks the WDM application type and four incoming values, then
 * switches to WDM. It writes fixed wait-signal and emission-source settings, rewrites the sweep
 * resolution, stores the four values and calls HardwareSetting. Every check precedes every write,
 * so a failing check ends in NG with nothing set.
 */
using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	public class CommandWDMTblTest : OsaBaseCommand
	{
		///<summary>
		///コンストラクタ
		///<summary>
		public CommandWDMTblTest(long paramID)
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
				// msg.Obj must be an ArrayList holding at least four boxed long values in
				// WDMArgList order. Any other element type or a shorter list throws, and the
				// result is NG.
				ArrayList array = (ArrayList)msg.Obj;
				
				CheckParam(ParamDef.PARAM_OSA_APP_TYPE, (long)OSA_APP_TYPE.OSA_APP_TYPE_WDM);
				
				// Element i is validated against paramdef[i], so the field and the enum must keep
				// the same order.
				for (int i = 0, n = (int)WDMArgList.MAX; i< n; ++i) {
					CheckParam(paramdef[i], (long)array[i]);
				}
				
				long saveid = OSADoc.SetUpID;
				
				SetApplicationType(OSA_APP_TYPE.OSA_APP_TYPE_WDM);
				
				// The wait-signal value here is 3, where the SNR test command writes 1. The
				// remaining steps match that command.
				SetParamList(ParamDef.PARAM_COMMAND_EX_WAIT_SIGNAL, 3);
				SetParamList(ParamDef.PARAM_COMMAND_EX_EMISSION_SRC, 0);
				
				// The resolution is multiplied by 1.0 in decimal, then truncated toward zero by
				// the long cast (2.7 becomes 2) before being written back.
				long resolution = (long)(decimal.Parse("1.0") * (decimal)DocParamLib.GetInstance().GetResolution(ParamDef.PARAM_SWEEP_RES));
				SetParamNum(ParamDef.PARAM_SWEEP_RES, resolution);
				
				SetParamList(ParamDef.PARAM_WDM_TEST_TYP_DIP, (long)array[(int)WDMArgList.DipType]);
				SetParamList(ParamDef.PARAM_WDM_TEST_ADV_DELTA_RAMBDA_SW, (long)array[(int)WDMArgList.DeltaRambdaSwitch]);
				SetParamNum(ParamDef.PARAM_WDM_TEST_ADV_DELTA_RAMBDA, (long)array[(int)WDMArgList.DeltaRambda]);
				SetParamList(ParamDef.PARAM_WDM_TEST_ADV_DIP_RES_NORMALIZE, (long)array[(int)WDMArgList.DipResNormalize]);
				
				OSADoc.SetUpID = saveid;
				
				ret = HardwareSetting();
			}
			catch(Exception) {
				ret = (ReturnStatus)ReturnStatus.SA_MAIN_PLATFORM_RETURN_NG;
			}
			return ret;
		}
		
		private OsaClassLibrary.ParamDef[] paramdef = new OsaClassLibrary.ParamDef[]
			{
				ParamDef.PARAM_WDM_TEST_TYP_DIP, 
				ParamDef.PARAM_WDM_TEST_ADV_DELTA_RAMBDA_SW, 
				ParamDef.PARAM_WDM_TEST_ADV_DELTA_RAMBDA, 
				ParamDef.PARAM_WDM_TEST_ADV_DIP_RES_NORMALIZE
			};
		/// <summary>
		/// MAX counts the four members and bounds the check loop. New members belong before it,
		/// with a paramdef entry at the same index.
		/// </summary>
		private enum WDMArgList : int
		{
			///<summary> パラメータの順序 </summary>
			DipType, 
			DeltaRambdaSwitch, 
			DeltaRambda, 
			DipResNormalize, 
			///<summary> 個数を表現 </summary>
			MAX
		}
		
	}
}
