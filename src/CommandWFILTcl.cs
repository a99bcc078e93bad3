/*
 * Sets the WFIL threshold cut levels A and B from elements 0 and 1 of the argument list. It checks
 * the WFIL application type and both levels, switches to WFIL, writes both as numeric parameters
 * with SetUpID saved and restored, then calls HardwareSetting.
 */
using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	public class CommandWFILTcl : OsaBaseCommand
	{
		///<summary>
		///コンストラクタ
		///<summary>
		public CommandWFILTcl(long paramID)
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
				// The list needs two boxed long elements in WFILArgList order. A shorter list or
				// another element type throws before any write and returns NG.
				ArrayList array = (ArrayList)msg.Obj;

				CheckParam(ParamDef.PARAM_OSA_APP_TYPE, (long)OSA_APP_TYPE.OSA_APP_TYPE_WFIL);
                CheckParam(ParamDef.PARAM_WFIL_PAR_TCL_CUTLVLA, (long)array[(int)WFILArgList.CutLevelA]);
				CheckParam(ParamDef.PARAM_WFIL_PAR_TCL_CUTLVLB, (long)array[(int)WFILArgList.CutLevelB]);
				
				long saveid = OSADoc.SetUpID;
				
				SetApplicationType(OSA_APP_TYPE.OSA_APP_TYPE_WFIL);
				
				// A is written before B. Both were validated first, so a failing check never
				// leaves only one of them changed.
				SetParamNum(ParamDef.PARAM_WFIL_PAR_TCL_CUTLVLA, (long)array[(int)WFILArgList.CutLevelA]);
				SetParamNum(ParamDef.PARAM_WFIL_PAR_TCL_CUTLVLB, (long)array[(int)WFILArgList.CutLevelB]);
				
				OSADoc.SetUpID = saveid;
				
				ret = HardwareSetting();
			}
			catch(Exception) {
				ret = (ReturnStatus)ReturnStatus.SA_MAIN_PLATFORM_RETURN_NG;
			}
			return ret;
		}

		private enum WFILArgList : int
		{
			///<summary> パラメータの順序 </summary>
			CutLevelA, 
			CutLevelB
		}
		
	}
}
