/*
 * Sets the WFIL graph's display-all switch from element 0 of the argument list. The value is
 * checked under PARAM_DISPLAY_TRACE_ALL, the application is switched to WFIL, and the value is
 * written under PARAM_WFIL_GRAP_DISP_ALL with SetUpID preserved. HardwareSetting then runs.
 */
using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	public class CommandWFILDisp : OsaBaseCommand
	{
		///<summary>
		///コンストラクタ
		///<summary>
		public CommandWFILDisp(long paramID)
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
				// An empty list or a non-long element 0 throws, and the catch returns NG.
				ArrayList array = (ArrayList)msg.Obj;

				CheckParam(ParamDef.PARAM_DISPLAY_TRACE_ALL, (long)array[0]);
				
				long saveid = OSADoc.SetUpID;
				
				SetApplicationType(OSA_APP_TYPE.OSA_APP_TYPE_WFIL);
				
				SetParamList(ParamDef.PARAM_WFIL_GRAP_DISP_ALL, (long)array[0]);
				
				OSADoc.SetUpID = saveid;
				
				ret = HardwareSetting();
			}
			catch(Exception) {
				ret = (ReturnStatus)ReturnStatus.SA_MAIN_PLATFORM_RETURN_NG;
			}
			return ret;
		}
	}
}
