/*
 * Turns the auto-alignment remote command into a wavelength auto-alignment control message.
 * PreProcess first reduces the input to an action code: 0 for normal, 1 for execute and 2 for
 * abort. In non-JSCPI modes the code comes from the raw SCPI command text; in JSCPI mode it comes
 * from the single list value. PreProcess then rewrites the kind, type and ID of the same DocMsg
 * for that action. GetQueryString reports the current auto-alignment status as a number.
 */
using System;
using System.Collections;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	internal class ParseParamAutoAlignment : ParseParamWavelengthCal
	{
		public ParseParamAutoAlignment( long id )
												: base( id )
		{
		}

		public override ReturnStatus	
		PreProcess(ref DocMsg msg)
		{

			if( null == msg )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				return ReturnStatus.RS_ERROR;
			}

			ArrayList	list;

			if( null == (list = msg.Obj as ArrayList) )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				return ReturnStatus.RS_ERROR;
			}

			long	nTemp = -1;

			// In non-JSCPI modes the list values are not read. The action is decided only by
			// substrings of the command string held by the remote object.
			if( RemoteLanguage.Mode.JSCPI != this.getLanguageMode())
			{
                string		strCmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
				// Both the long and the short keyword forms are matched. For example, text
				// containing "CAL" and ":PRES" selects the normal action.
				if( ( strCmd.IndexOf("CALIBRATION")!= -1 && strCmd.IndexOf(":PRESET")!= -1 ) ||
					( strCmd.IndexOf("CAL")!= -1 && strCmd.IndexOf(":PRES")!= -1 ) )
				{
                    // Autometic Alignmentの最初の入力がNormalであることは
                    // すべてのScpiコマンドに共通なため、ここで処理しておく
                    if (strCmd.IndexOf(":ALIG") != -1)
                    {
						nTemp = 0;//Noraml;
                    }
					else
					{
						// If ":ALIG" is missing from the command, a menu-selected event for menu 0
						// is posted to the document asynchronously before normal is chosen.
						long	nMenu = 0;
						OSADocument osaDoc = OSADocument.Instance();
						ArrayList kpadList = new ArrayList();
						kpadList.Add( nMenu );
						DocMsg eventMsg = new DocMsg();
						eventMsg.ID				= (long)DocEventMessage.EVT_MENUBAR_MENU_SELECTED;
						eventMsg.SaDocMsgKind	= DocMsgKind.EVENT;
						eventMsg.Type			= DocMsgType.IGNORESHIFT_MENU_UPDATE;
						eventMsg.Sync			= false;
						eventMsg.Obj			= kpadList;
						eventMsg.Sender			= SenderName.LOCAL;
						osaDoc.SendMessageToDocument( eventMsg );
						nTemp = 0;//Noraml;
					}
				}
				else
				{
                    // Any other command text selects execute, unless it contains "ABOR", which
                    // selects abort.
                    if (strCmd.IndexOf("ABOR") != -1)
                    {
						nTemp = 2;// Abort;
                    }
					else
					{
						nTemp = 1;// Exec;
					}
				}
			}
			else
			{
				// List param of autoalignment command is 1
				if( list.Count != 1 )
				{
					OutputError( ErrorCode.PARAM_COUNT );
					return ReturnStatus.RS_ERROR;
				}

				// The element is unboxed directly as long, so it must have been stored as a boxed
				// long.
				nTemp = (long)list[0];
			}

			// 2007.01.12: verifier input param define
			DocParamLib	docLib = DocParamLib.GetInstance();
			if( nTemp == 0 )//Noraml
			{
				// Normal and execute are refused with a busy error while CheckExecCal reports a
				// calibration in progress. Abort skips this check.
				if( this.CheckExecCal() )
				{
					OutputError( OSA_ErrorCode.OSA_CAL_INSTRUMENT_BUSY );
					return ReturnStatus.RS_ERROR;
				}

				msg.SaDocMsgKind	= DocMsgKind.SA_DOC_MSG_CTRL;
				msg.Type			= DocMsgType.EXEC_WL_AUTO_ALIGNMENT;
				msg.ID				= (long)DocNormalMessage.DOC_COM_WL_AUTO_ALIGNMENT_NORMAL;
			}
			else if( nTemp == 1 )//Exec
			{
				// No executable when Doing Cal exec or Abort
				if( this.CheckExecCal() )
				{
					OutputError( OSA_ErrorCode.OSA_CAL_INSTRUMENT_BUSY );
					return ReturnStatus.RS_ERROR;
				}

				msg.SaDocMsgKind	= DocMsgKind.SA_DOC_MSG_CTRL;
				msg.Type			= DocMsgType.EXEC_WL_AUTO_ALIGNMENT;
				msg.ID				= (long)DocNormalMessage.DOC_COM_WL_AUTO_ALIGNMENT_EXEC;
			}
			else if( nTemp == 2 )// Abort
			{
				msg.SaDocMsgKind	= DocMsgKind.SA_DOC_MSG_CTRL;
				msg.Type			= DocMsgType.EXEC_WL_AUTO_ALIGNMENT;
				msg.ID				= (long)DocNormalMessage.DOC_COM_WL_AUTO_ALIGNMENT_ABORT;
			}
			else
			{
				// A code other than 0, 1 or 2 can only arrive through the JSCPI list value.
				OutputError( ErrorCode.PARAM_VALUE_INVALID );
				return ReturnStatus.RS_ERROR;
			}
			return ReturnStatus.RS_NORMAL;
		}

		public override string
		GetQueryString( ref DocMsg msg )
		{
			string	strResult = "***";

			// A query has no error return value, so failures are reported through OutputError and
			// then raised as an exception.
			if( null == m_Osa )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				throw new System.Exception();
			}

			#region
			//SA ParamArray is Invalid
			if( null == m_Osa.SaParamArray )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				throw new System.Exception();
			}
			#endregion

			// Get Value
			long	lParam = (long)DocParamLib.GetInstance().GetAutoAlignStat();
			// The status from GetAutoAlignStat is cast to long and returned as decimal text, which
			// replaces the "***" default.
			strResult = lParam.ToString();

			return strResult;
		}
	}
}
