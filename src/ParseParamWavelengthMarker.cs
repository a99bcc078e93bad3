/*
 * Handles setting and querying the X position of instrument markers 1 and 2, in wavelength or
 * frequency depending on the current marker unit. PreProcess rejects zero span, strips a leading
 * argument from CALC:LMAR:X commands, maps the parser ID to the marker message ID and rescales
 * wavelength values. GetQueryString reads the marker parameter from the parameter array cached by
 * the constructor, formats it using its resolution and, for the SCPI form, converts the text to SI
 * units.
 */
using System;

namespace OsaDocument
{
	class ParseParamWavelengthMarker : ParseBaseParam
	{
		protected AppMainPlatform.ParamBaseDoc[] m_ParamArray = null;

		public ParseParamWavelengthMarker( Int64 id ) : base( id )
		{
			// Read once here, so m_Osa must already be set by the base constructor; PreProcess
			// reports Invalid_Parameter if the array was null.
			m_ParamArray = m_Osa.SaParamArray;

		}

		public override AppMainPlatform.ReturnStatus PreProcess( ref AppMainPlatform.DocMsg msg )
		{
			AppMainPlatform.ReturnStatus ret = AppMainPlatform.ReturnStatus.Failed;

			// In zero span the command is refused with Invalid_Mode and returns Success before msg
			// is even checked.
			if( DocParamLib.GetInstance().IsZeroSpan() )
			{
				OutputError( OsaClassLibrary.OSA_ErrorCode.Invalid_Mode ) ; 
				return AppMainPlatform.ReturnStatus.Success;
			}

			if( m_ParamArray == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
			}			
			else if( msg == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
			}
			else
			{

				System.Collections.ArrayList value;
				if( ( value = msg.Obj as System.Collections.ArrayList ) == null )
				{
					OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				}
				else 
				{
					if( getLanguageMode() != AppMainPlatform.RemoteLanguage.Mode.Native )
					{
						string cmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
						if( cmd.IndexOf( "CALC" ) != -1 &&
							cmd.IndexOf( ":LMAR" ) != -1 &&
							cmd.IndexOf( ":X" ) != -1 )
						{
							// For CALC:LMAR:X the first list element is removed, so a two-element
							// list shrinks to one and the count check below then applies to both
							// languages.
							value.RemoveAt(0);
						}
					}
					
					if( value.Count != 1 )
					{
						OutputError( AppMainPlatform.ErrorCode.Invalid_Form );
					}
					else
					{
						if( m_ID == AppMainCommon.CEnumParameter1.AMK_InstMarker1X )
						{
							msg.ID = AppMainCommon.CEnumParam1MsgId.AMMI_175_InstMarker1;
						}
						else if( m_ID == AppMainCommon.CEnumParameter1.AMK_InstMarker2X )
						{
							msg.ID = AppMainCommon.CEnumParam1MsgId.AMMI_176_InstMarker2;
						}
						else
						{
							OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
							return AppMainPlatform.ReturnStatus.Success;
						}


						// In wavelength mode the value is divided by 10 with integer truncation,
						// for example 15500015 becomes 1550001, and is wrapped in a new list; in
						// frequency mode msg.Obj is forwarded unchanged.
						if( ! DocParamLib.GetInstance().IsMarkerFreq() )
						{
							Int64 param = (Int64)value[0] / 10;
							System.Collections.ArrayList param2 = new System.Collections.ArrayList();
							param2.Add( param );
							msg.Obj = param2;
						}

						msg.SaDocMsgKind = AppMainPlatform.DocMsgKind.SA;

						ret = AppMainPlatform.ReturnStatus.Continue;
					}				

				}

			}

			return ret;
		}


		public override string GetQueryString( ref AppMainPlatform.DocMsg msg )
		{
			string ret = "***";

			string strFormat = null;
			Int64 id;
			// Wavelength uses four decimals and frequency five, and the parameter read follows the
			// unit; for example, marker 1 reads AMK_InstMarker1 or AMK_InstMarker1Freq.
			if( ! DocParamLib.GetInstance().IsMarkerFreq() )
			{
				strFormat= "0.0000";
				if( m_ID == AppMainCommon.CEnumParameter1.AMK_InstMarker1X )
				{
					id = AppMainCommon.CEnumParameter1.AMK_InstMarker1;
				}
				else if( m_ID == AppMainCommon.CEnumParameter1.AMK_InstMarker2X )
				{
					id = AppMainCommon.CEnumParameter1.AMK_InstMarker2;
				}
				else
				{
					OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
					throw new System.Exception();
				}
			}
			else
			{
				strFormat= "0.00000";
				if( m_ID == AppMainCommon.CEnumParameter1.AMK_InstMarker1X )
				{
					id = AppMainCommon.CEnumParameter1.AMK_InstMarker1Freq;
				}
				else if( m_ID == AppMainCommon.CEnumParameter1.AMK_InstMarker2X )
				{
					id = AppMainCommon.CEnumParameter1.AMK_InstMarker2Freq;
				}
				else
				{
					OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
					throw new System.Exception();
				}
			}

			// Value divided by Resolution gives the displayed number; for example, 15500000 /
			// 10000 formatted with "0.0000" gives "1550.0000".
			Int64 param = ((AppMainPlatform.DocParamNum)m_ParamArray[ id ]).Value;
			Int64 Reso = ((AppMainPlatform.DocParamNum)m_ParamArray[ id ]).Resolution;
			ret = ((decimal)param/(decimal)Reso).ToString( strFormat );


			// Only the SCPI CALC:LMAR:X form converts the text to metres or hertz through the
			// base-class helpers; other queries keep the display units.
			if( getLanguageMode() != AppMainPlatform.RemoteLanguage.Mode.Native )
			{
				string cmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
				if( cmd.IndexOf( "CALC" ) != -1 &&
					cmd.IndexOf( ":LMAR" ) != -1 &&
					cmd.IndexOf( ":X" ) != -1 )
				{
					if( ! DocParamLib.GetInstance().IsMarkerFreq() )
					{
						ret = ConvertNMtoM( ret );
					}
					else
					{
						ret = ConvertTHZtoHZ( ret );
					}
				}
			}

			return ret;
		}
	}
}
