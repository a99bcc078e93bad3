/*
 * Sets the marker category to difference and then posts a system message of the
 * zone-marker-measure type to the document through the platform, with Sync set to false.
 * HardwareSetting is not called here.
 */
using System;
using System.Collections;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	public class CommandZoneMkrSpn : OsaBaseCommand
	{
		///<summary>
		///コンストラクタ
		///<summary>
		public CommandZoneMkrSpn(long paramID)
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
				ArrayList array = (ArrayList)msg.Obj;
				
				long saveid = OSADoc.SetUpID;
				
				SetParamList(ParamDef.PARAM_MEAS_MARKER_CATE, (long)ZMK_MARKER_CATE.ZMK_MARKER_CATE_DIFFERENCE);
				
				DocMsg docSpanMsg = new DocMsg();
				docSpanMsg.SaDocMsgKind = DocMsgKind.DOC_MSG_KIND_SYSTEM;
				docSpanMsg.Type = DocMsgType.SA_COMMON_SYSTEM_MSG_TYPE_ZONE_MKR_MEASURE;
				docSpanMsg.Sync = false;
				
				// An exception from the category write or from sending the message returns NG. In
				// that case SetUpID is not written back.
				OSADoc.SaPlatform.SendToDocument(docSpanMsg);
				
				OSADoc.SetUpID = saveid;
			}
			catch(Exception) {
				ret = (ReturnStatus)ReturnStatus.SA_MAIN_PLATFORM_RETURN_NG;
			}
			return ret;
		}
	}
}
