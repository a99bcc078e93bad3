/*
 * Sets the sweep average count, optionally switching the active trace first. The active trace read
 * before the try is written back by the catch, so a failure after the switch restores it. On
 * success it calls HardwareSetting.
 */
using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	public class Command_SCPI_CALCulateAverageCount : OsaBaseCommand
	{
		///<summary>
		///コンストラクタ
		///<summary>
		public Command_SCPI_CALCulateAverageCount(long paramID)
		 : base(paramID)
		{
		}
		///<summary>
		///コマンドを実行
		///<summary>
		protected override ReturnStatus DoCommand(DocMsg msg)
		{
			ReturnStatus ret = ReturnStatus.SA_MAIN_PLATFORM_RETURN_OK;
			// This is read outside the try, so the catch can restore it whatever step failed.
			long saveAverageArea = DocParamLib.GetInstance().GetParamValue(ParamDef.PARAM_TRACE_ACTIVE_TRACE);
			try
			{
				ArrayList array = (ArrayList)msg.Obj;
				CheckParam(ParamDef.PARAM_ANALYSIS_SWEEP_AVRG_COUNT, (long)array[(int)ThresholdArgList.CutLevel]);
				
				long saveid = OSADoc.SetUpID;
				// Element 1 must hold a boxed int, since unboxing to int fails for other boxed
				// types. The active trace is changed only for values 0 through 5, so with 7 it
				// stays as it is.
				int iActiveTrace = (int)array[1];
				
				if(0 <= iActiveTrace && iActiveTrace <= 5) {
                    CheckParam(ParamDef.PARAM_TRACE_ACTIVE_TRACE, iActiveTrace);
					SetParamList(ParamDef.PARAM_TRACE_ACTIVE_TRACE, iActiveTrace);
				}
				
				SetParamNum(ParamDef.PARAM_ANALYSIS_SWEEP_AVRG_COUNT, (long)array[(int)ThresholdArgList.CutLevel]);
				
				OSADoc.SetUpID = saveid;
				
				ret = HardwareSetting();
			}
			catch(Exception) {
				// This write runs on every failure, even one thrown before the active trace
				// changed.
				SetParamList(ParamDef.PARAM_TRACE_ACTIVE_TRACE, saveAverageArea);
				ret = (ReturnStatus)ReturnStatus.SA_MAIN_PLATFORM_RETURN_NG;
			}
			return ret;
		}
		
		private enum ThresholdArgList : int
		{
			///<summary> パラメータの順序 </summary>
			CutLevel, 
		}
	}
}
