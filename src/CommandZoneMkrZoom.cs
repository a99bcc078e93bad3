/*
 * Sets the zone marker zoom direction from element 0 of the argument list. It checks the value,
 * then sets the marker category to difference and writes the zoom value, with SetUpID saved and
 * restored. HardwareSetting is not called.
 */
using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	public class CommandZoneMkrZoom : OsaBaseCommand
	{
		///<summary>
		///コンストラクタ
		///<summary>
		public CommandZoneMkrZoom(long paramID)
		 : base(paramID)
		{
		}
		///<summary>
		///コマンドを実行
		///<summary>
		protected override ReturnStatus DoCommand(DocMsg msg)
		{
			ReturnStatus ret = ReturnStatus.SA_MAIN_PLATFORM_RETURN_OK;
			try
			{
				// A missing or non-long element 0 throws before any write and returns NG.
				ArrayList array = (ArrayList)msg.Obj;
				
				CheckParam(ParamDef.PARAM_MEAS_MARKER_ZOOM, (long)array[(int)ZMKArgList.OutIn]);
				
				long saveid = OSADoc.SetUpID;
				
				// The category is written before the zoom value.
				SetParamList(ParamDef.PARAM_MEAS_MARKER_CATE, (long)ZMK_MARKER_CATE.ZMK_MARKER_CATE_DIFFERENCE);
				SetParamList(ParamDef.PARAM_MEAS_MARKER_ZOOM, (long)array[(int)ZMKArgList.OutIn]);
				
				OSADoc.SetUpID = saveid;
			}
			catch(Exception) {
				ret = (ReturnStatus)ReturnStatus.SA_MAIN_PLATFORM_RETURN_NG;
			}
			return ret;
		}
		
		private enum ZMKArgList : int
		{
			///<summary> パラメータの順序 </summary>
			OutIn, 
		}
		
	}
}
