/*
 * Maps the dip-search command to one of five sweep messages: dip, next, last, left or right. In
 * non-JSCPI modes the list is cleared and refilled with a code found in the command text; in JSCPI
 * mode a single list value is required. The code selects the message ID, 2 is appended as a second
 * list element, and the message is sent as NORMAL with type EXEC_REPEAT. The query names the
 * current peak-dip state when the sweep mode is PEAK, and answers "ERR" otherwise.
 */
using System;
using System.Collections;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	internal class ParseParamDipSearch : ParseBaseParam
	{
		protected ParamBaseDoc[] m_ParamArray;

		public ParseParamDipSearch( long id ) : base( id )
		{
			m_ParamArray = m_Osa.SaParamArray;
		}

		public override ReturnStatus	PreProcess( ref DocMsg msg )
		{
			ReturnStatus	status = ReturnStatus.RS_ERROR;

			if( null == msg )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				return status;
			}

			ArrayList	list;

			if( null == (list = msg.Obj as ArrayList) )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				return status;
			}

			long	nTemp;

			if( RemoteLanguage.Mode.JSCPI != this.getLanguageMode() )
			{
				string	strCmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;

				string[] strArray = {
										"NEXT",
										"LEFT",
										"RIGH",
										""
									};

				int i;
				// The empty string ends the loop, so i is the index of the first keyword found, or
				// 3 if none is found. For example, "LEFT" gives code 4 and no keyword gives code 1
				// (dip). Code 3 can only come from a JSCPI value.
				for( i = 0; strArray[i].Length != 0; i++ )
				{
					if( strCmd.IndexOf( strArray[i] ) != -1 )
					{
						break;
					}
				}

				switch( i )
				{
					case 0 :
						list.Clear();
						list.Add( (long)2 );
						break;

					case 1 :
						list.Clear();
						list.Add( (long)4 );
						break;

					case 2 :
						list.Clear();
						list.Add( (long)5 );
						break;

					default :
						list.Clear();
						list.Add( (long)1 );
						break;
				}
			}
			else
			{
				if( list.Count != 1 )
				{
					OutputError( ErrorCode.PARAM_COUNT );
					return status;
				}
			}

			nTemp = (long)list[0];
			// The 2 is appended before the code is validated, in every language mode.
			list.Add( (long)2 );

			if( nTemp == 1 )
			{
				msg.ID = (long)DocNormalMessage.DOC_COM_SWEEP_DIP_EXEC;
			}
			else if( nTemp == 2 )
			{
				msg.ID = (long)DocNormalMessage.DOC_COM_SWEEP_NEXT_EXEC;
			}
			else if( nTemp == 3 )
			{
				msg.ID = (long)DocNormalMessage.DOC_COM_SWEEP_LAST_EXEC;
			}
			else if( nTemp == 4 )
			{
				msg.ID = (long)DocNormalMessage.DOC_COM_SWEEP_LEFT_EXEC;
			}
			else if( nTemp == 5 )
			{
				msg.ID = (long)DocNormalMessage.DOC_COM_SWEEP_RIGHT_EXEC;
			}
			else
			{
				OutputError( ErrorCode.VALUE_OUT_OF_RANGE );
				return status;
			}

			msg.SaDocMsgKind	= DocMsgKind.NORMAL;
			msg.Type			= DocMsgType.EXEC_REPEAT;

			status = ReturnStatus.RS_NORMAL;
			return status;
		}

		public override string	GetQueryString( ref DocMsg msg )
		{
			string	strResult;
			string[]	strArray = {"DIP",
									"LAST",
									"NEXT",
									"RIGHT",
									"LEFT"
								   };

			strResult = "ERR";
			DocParamLib dp = DocParamLib.GetInstance();
			if( dp.GetParamValue( ParamDef.PARAM_SWEEP_MODE) == (long)SweepType.PEAK )
			{
				long inParam = dp.GetParamValue( ParamDef.PARAM_PEAK_STATE_DIP );
				// The stored state indexes strArray directly, so values 0 to 4 read as DIP, LAST,
				// NEXT, RIGHT and LEFT.
				strResult = strArray[inParam];
			}

			return strResult;
		}
	}
}
