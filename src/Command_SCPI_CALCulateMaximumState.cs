/*
 * Sets a per-trace state in the PARAM_TRACE_AVRG_n family. Element 0 selects the trace and element
 * 1 gives the value. Trace numbers 0 through 5 also become the active trace. The catch restores
 * the active trace read before the try, and success ends with HardwareSetting.
 */
using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	public class Command_SCPI_CALCulateMaximumState : OsaBaseCommand
	{
		///<summary>
		///コンストラクタ
		///<summary>
		public Command_SCPI_CALCulateMaximumState(long paramID)
		 : base(paramID)
		{
			SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_SET_PARAMS_EVENT_MEAS_PARAMS;
		}
		///<summary>
		///コマンドを実行
		///<summary>
		protected override ReturnStatus DoCommand(DocMsg msg)
		{
			ReturnStatus ret = ReturnStatus.SA_MAIN_PLATFORM_RETURN_OK;
			// This is read before the try, so the catch can restore it whatever step failed.
			long saveAverageArea = DocParamLib.GetInstance().GetParamValue(ParamDef.PARAM_TRACE_ACTIVE_TRACE);
			try
			{
				ArrayList array = (ArrayList)msg.Obj;
				long saveid = OSADoc.SetUpID; 
				long iTraceNum = (long)array[0];
				
				// The trace number maps to an index from 0 to 9, or -1. The parameter is
				// PARAM_TRACE_AVRG_1 plus that index, so trace 4 addresses PARAM_TRACE_AVRG_1 + 4.
				int iActiveTrace = changeiActiveTraceInt64ToInt(iTraceNum);
				CheckParam((ParamDef)((int)ParamDef.PARAM_TRACE_AVRG_1+iActiveTrace), (long)array[1]);
				
				// Values 6 through 9 skip this block, so the per-trace value is written without
				// changing the active trace.
				if(0 <= iActiveTrace && iActiveTrace <= 5) {
					CheckParam(ParamDef.PARAM_TRACE_ACTIVE_TRACE, iTraceNum);
					SetParamList(ParamDef.PARAM_TRACE_ACTIVE_TRACE, iTraceNum);
				}
				
				// The per-trace value is written after any active-trace switch. Its check ran
				// before both writes.
				SetParamList((ParamDef)((int)ParamDef.PARAM_TRACE_AVRG_1+iActiveTrace), (long)array[1]);
				
				OSADoc.SetUpID = saveid;
				
				ret = HardwareSetting();
			}
			catch(Exception) {
				SetParamList(ParamDef.PARAM_TRACE_ACTIVE_TRACE, saveAverageArea);
				ret = (ReturnStatus)ReturnStatus.SA_MAIN_PLATFORM_RETURN_NG;
			}
			return ret;
		}
		/// <summary>
		/// Gives back the input as an int when it is 0 through 9, otherwise -1; for example, 10
		/// yields -1.
		/// </summary>
		private int changeiActiveTraceInt64ToInt(long iActiveTrace) {
			int tempActiveTrace = -1;
			
			if (iActiveTrace < 0 || iActiveTrace > 9) {
				return tempActiveTrace;
			}
			switch (iActiveTrace) {
				case 0:
					tempActiveTrace = 0;
					break;
				case 1:
					tempActiveTrace = 1;
					break;
				case 2:
					tempActiveTrace = 2;
					break;
				case 3:
					tempActiveTrace = 3;
					break;
				case 4:
					tempActiveTrace = 4;
					break;
				case 5:
					tempActiveTrace = 5;
					break;
				case 6:
					tempActiveTrace = 6;
					break;
				case 7:
					tempActiveTrace = 7;
					break;
				case 8:
					tempActiveTrace = 8;
					break;
				case 9:
					tempActiveTrace = 9;
					break;
				default:
					break;
			}
			return tempActiveTrace;
		}
		
		private enum ThresholdArgList : int
		{
			///<summary> パラメータの順序 </summary>
			CutLevel, 
		}
	}
}
