/*
 * Moves and resizes the zone marker from a center and a width. It checks the difference marker
 * category, then derives the zone edges and compares them with the sampling wavelength range,
 * running extra checks when the zone falls outside it. It writes center and width in an order
 * chosen by whether the width shrinks, then sets the category to difference.
 */
using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	public class CommandZoneMkrWl : OsaBaseCommand
	{
		///<summary>
		///コンストラクタ
		///<summary>
		public CommandZoneMkrWl(long paramID)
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
				CheckParam(ParamDef.PARAM_MEAS_MARKER_CATE, (long)ZMK_MARKER_CATE.ZMK_MARKER_CATE_DIFFERENCE);
				ArrayList array = (ArrayList)msg.Obj;
				
				// Elements 0 and 1 must be boxed long values, or the cast throws and the command
				// returns NG.
				long newCenter = (long)array[(int)ZMKArgList.Center];
				long newWidth = (long)array[(int)ZMKArgList.Width];
				
				// The edges are computed in decimal and then truncated. For center 1000 and width
				// 3, the half-width is 1.5, so left 998.5 becomes 998 and right 1001.5 becomes
				// 1001.
				long newLeft = (long)((decimal)newCenter - ( (decimal)newWidth / 2 ) );
				long newRight = (long)((decimal)newCenter + ( (decimal)newWidth / 2 ) );
				
				DocParamLib DPLib = DocParamLib.GetInstance();
				
				long SamplingStartWl = (long)DPLib.GetParamValue(ParamDef.PARAM_SWEEP_CMN_SMP_STTWL) * 10; // 0.01nm -> 0.1ppm
				long SamplingEndWl = (long)DPLib.GetParamValue(ParamDef.PARAM_SWEEP_CMN_SMP_STPWL) * 10; // 0.01nm -> 0.1ppm
				
				// These checks run only when an edge lies outside the sampling range. They come
				// before any write.
				if(newLeft < SamplingStartWl || newRight > SamplingEndWl) {
					CheckParam(ParamDef.PARAM_MEAS_MARKER_MARKER_CWL, newCenter);
					CheckParam(ParamDef.PARAM_MEAS_MARKER_MARKER_WID, newWidth);
				}
				
				long saveid;
				// When the width shrinks, the width is written first. Otherwise the center is
				// written first. Either way, the state between the two writes holds the smaller of
				// the old and new widths.
				if( newWidth < DPLib.GetParamValue(ParamDef.PARAM_MEAS_MARKER_MARKER_WID) ) {
					CheckParam(ParamDef.PARAM_MEAS_MARKER_MARKER_WID, newWidth);
					saveid = OSADoc.SetUpID;
					SetParamNum(ParamDef.PARAM_MEAS_MARKER_MARKER_WID, (long)array[(int)ZMKArgList.Width]);
					OSADoc.SetUpID = saveid;
					CheckParam(ParamDef.PARAM_MEAS_MARKER_MARKER_CWL, newCenter);
					saveid = OSADoc.SetUpID;
					SetParamNum(ParamDef.PARAM_MEAS_MARKER_MARKER_CWL, (long)array[(int)ZMKArgList.Center]);
					OSADoc.SetUpID = saveid;
				} else {
					CheckParam(ParamDef.PARAM_MEAS_MARKER_MARKER_CWL, newCenter);					
					saveid = OSADoc.SetUpID;
					SetParamNum(ParamDef.PARAM_MEAS_MARKER_MARKER_CWL, (long)array[(int)ZMKArgList.Center]);
					OSADoc.SetUpID = saveid;
					CheckParam(ParamDef.PARAM_MEAS_MARKER_MARKER_WID, newWidth);
					saveid = OSADoc.SetUpID;
					SetParamNum(ParamDef.PARAM_MEAS_MARKER_MARKER_WID, (long)array[(int)ZMKArgList.Width]);
					OSADoc.SetUpID = saveid;
				}
				
				// The category is set to difference last, after both marker values, with SetUpID
				// again preserved.
				saveid = OSADoc.SetUpID;
				
				SetParamList(ParamDef.PARAM_MEAS_MARKER_CATE, (long)ZMK_MARKER_CATE.ZMK_MARKER_CATE_DIFFERENCE);
				
				OSADoc.SetUpID = saveid;
				
			} catch (Exception) {
				ret = (ReturnStatus)ReturnStatus.SA_MAIN_PLATFORM_RETURN_NG;
			}
			return ret;
		}

		/// <summary>
		/// This lists the same two parameters as ZMKArgList, in the same order.
		/// </summary>
		private ParamDef[] paramdef = new ParamDef[]
			{
				ParamDef.PARAM_MEAS_MARKER_MARKER_CWL,
				ParamDef.PARAM_MEAS_MARKER_MARKER_WID
			};

		private enum ZMKArgList : int
		{
			///<summary> パラメータの順序 </summary>
			Center, 
			Width, 
			///<summary> 個数を表現 </summary>
			MAX
		}
		
	}
}
