/*
 * Parses zone marker commands for the zoom span: setting the zone by wavelength, copying the span,
 * zooming in or out, and erasing. In SCPI mode PreProcess first inserts a keyword (ERS, SPN, WL or
 * ZOOM), chosen from the command text, at the front of msg.Obj. Both languages then go through one
 * keyword dispatch that sets msg.ID, msg.Type and msg.Obj for each keyword. GetQueryString answers
 * SCPI queries directly from the center, span and zoom parameters, and answers native queries
 * according to the keyword in msg.Obj, prefixing the reply with that keyword.
 */
using System;

namespace OsaDocument
{
	class ParseParamZoneMarker : ParseBaseParam
	{
		/// <summary>
		/// Taken from m_Osa when the object is constructed; GetQueryString indexes it without a
		/// null check.
		/// </summary>
		protected AppMainPlatform.ParamBaseDoc[] m_ParamArray = null;

		public ParseParamZoneMarker( Int64 id ) : base( id )
		{
			m_ParamArray = m_Osa.SaParamArray;
		}

		public override AppMainPlatform.ReturnStatus PreProcess( ref AppMainPlatform.DocMsg msg )
		{
			AppMainPlatform.ReturnStatus ret = AppMainPlatform.ReturnStatus.Failed;


			if( getLanguageMode() != AppMainPlatform.RemoteLanguage.Mode.Native )
			{
				string cmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
				
				// ON/OFF, COPY_WAVE, COPY_SPAN comnad
				if( cmd.IndexOf( ":ZONE" ) != -1 )
				{
					// A keyword is inserted only for :ZONE commands that carry a list; the first
					// matching substring decides, so :ERAC is tested before :SPAN, :WAV and :ZOOM.
					if( msg != null )
					{
						System.Collections.ArrayList param  = msg.Obj as System.Collections.ArrayList;
						if( param != null )
						{
							if( cmd.IndexOf( ":ERAC" ) != -1 )
							{
								param.Insert( 0 , "ERS" );
							}
							else if( cmd.IndexOf( ":SPAN" ) != -1 )
							{
								param.Insert( 0 , "SPN" );
							}
							else if( cmd.IndexOf( ":WAV" ) != -1 )
							{
								param.Insert( 0 , "WL" );
							}
							else if( cmd.IndexOf( ":ZOOM" ) != -1 )
							{
								param.Insert( 0 , "ZOOM" );
							}
						}
					}
				}
			}

			// The list must start with a string keyword, compared after upper-casing; a non-string
			// first element gives Invalid_Parameter, and an unknown keyword gives Out_Of_Range and
			// returns Success.
			if( msg == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
			}
			else
			{

				System.Collections.ArrayList param;
				if( ( param = msg.Obj as System.Collections.ArrayList ) == null )
				{
					OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				}
				else if( param.Count <= 0 )
				{
					OutputError( AppMainPlatform.ErrorCode.Invalid_Form );
				}
				else
				{
					string mode;
					if( ( mode = param[0] as string ) == null )
					{
						OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
					}
					else
					{
						mode = mode.ToUpper();
						if( mode == "WL" )
						{
							// WL expects the keyword plus two decimal strings; each is multiplied
							// by 1000 and truncated to Int64, so "1550.5" becomes 1550500. A parse
							// failure, including a non-string element, reports Invalid_Value;
							// otherwise [start, stop] replaces msg.Obj.
							if( param.Count != 3)
							{
								OutputError( AppMainPlatform.ErrorCode.Invalid_Form );
							}
							else
							{
								Int64 start, stop;
								try
								{
									start = (Int64)(decimal.Parse( param[1] as string )*1000) ;
									 stop = (Int64)(decimal.Parse( param[2] as string )*1000) ;
								}
								catch
								{
									OutputError( AppMainPlatform.ErrorCode.Invalid_Value );
									return AppMainPlatform.ReturnStatus.Success;
								}
								System.Collections.ArrayList obj = new System.Collections.ArrayList();
								obj.Add( start );
								obj.Add( stop );
							
								msg.Obj = obj;
								msg.ID= AppBaseCommon.MSG_CMD_ZONE_SPAN_WAVELENGTH;
								msg.SaDocMsgKind = AppMainPlatform.DocMsgKind.SA;
							}
						}
						else if( mode == "SPN" )
						{
							// SPN takes no arguments, and msg.Obj keeps the one-element keyword
							// list.
							if( param.Count != 1)
							{
								OutputError( AppMainPlatform.ErrorCode.Invalid_Form );
							}
							else
							{
								msg.SaDocMsgKind = AppMainPlatform.DocMsgKind.SA;
								msg.ID = AppBaseCommon.MSG_CMD_ZONE_SPAN_COPY_SPAN;
							}
						}
						else if( mode == "ZOOM" )
						{
							// ZOOM expects a second string, mapping OUT to 0 and IN to 1
							// regardless of case; any other word gives Out_Of_Range and returns
							// Success.
							if( param.Count != 2 )
							{
								OutputError( AppMainPlatform.ErrorCode.Invalid_Form );
							}
							else if( ( mode = param[1] as string ) == null )
							{
								OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
							}
							else
							{
								mode = mode.ToUpper();
					
								System.Collections.ArrayList obj = new System.Collections.ArrayList();
								if( mode == "OUT" )
								{
									obj.Add( (Int64)0 );
								}
								else if( mode == "IN" )
								{
									obj.Add( (Int64)1 );
								}
								else
								{
									OutputError( AppMainPlatform.ErrorCode.Out_Of_Range );
									return AppMainPlatform.ReturnStatus.Success;
								}

								msg.SaDocMsgKind = AppMainPlatform.DocMsgKind.SA;
								msg.ID = AppBaseCommon.MSG_CMD_ZONE_SPAN_ZOOM;
								msg.Obj = obj;
							}
						}
						else if( mode == "ERS" )
						{
							// ERS sets msg.Type to ERAC instead of setting a message ID, so msg.ID
							// is left as received.
							if( param.Count != 1)
							{
								OutputError( AppMainPlatform.ErrorCode.Invalid_Form );
							}
							else
							{
								msg.SaDocMsgKind = AppMainPlatform.DocMsgKind.SA;
								msg.Type = AppMainPlatform.DocMsgType.ERAC;
							}
						}
						else
						{
							OutputError( AppMainPlatform.ErrorCode.Out_Of_Range );
							return AppMainPlatform.ReturnStatus.Success;
						}

						ret = AppMainPlatform.ReturnStatus.Continue;
					}
				}

			}

			return ret;
		}

		public override string GetQueryString( ref AppMainPlatform.DocMsg msg )
		{
			string ret = "***";

			// SCPI replies carry no keyword prefix. A command containing WAV returns center and
			// span converted to metres and joined by a comma, one containing ZOOM returns OUT or
			// IN, and any other command returns "***".
			AppMainPlatform.RemoteLanguage.Mode langMode = getLanguageMode();
			string scpiCommand = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
			if( langMode != AppMainPlatform.RemoteLanguage.Mode.Native )
			{
				if( scpiCommand.IndexOf( "WAV") >= 0 )
				{
					ret = "";
					Int64 val = ((AppMainPlatform.DocParamNum)m_ParamArray[AppMainCommon.CEnumParameter1.AMK_Wavelength_Center]).Value;
					Int64 res = ((AppMainPlatform.DocParamNum)m_ParamArray[AppMainCommon.CEnumParameter1.AMK_Wavelength_Center]).Resolution;
					ret += ConvertNMtoM(((decimal)val/(decimal)res).ToString( "0.000" ));
					ret += ",";
					val = ((AppMainPlatform.DocParamNum)m_ParamArray[AppMainCommon.CEnumParameter1.AMK_Wavelength_Span]).Value;
					res = ((AppMainPlatform.DocParamNum)m_ParamArray[AppMainCommon.CEnumParameter1.AMK_Wavelength_Span]).Resolution;
					ret += ConvertNMtoM(((decimal)val/(decimal)res).ToString( "0.000" ));

				}
				else if( scpiCommand.IndexOf( "ZOOM") >= 0 )
				{
					Int64 val = ((AppMainPlatform.DocParamList)m_ParamArray[AppMainCommon.CEnumParameter1.AMK_Zoom]).Value;
					if( val == 0 )
						ret = "OUT";
					else if( val == 1 )
						ret = "IN";
					else
					{
						OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
						throw new System.Exception();
					}
				}
				return ret;
			}

			// Native queries need a one-element list naming the item; each failure reports an
			// error and throws.
			if( msg == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}
			System.Collections.ArrayList param  = msg.Obj as System.Collections.ArrayList;
			if( param == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}
			if( param.Count != 1 )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Form );
				throw new System.Exception();
			}
			string mode;
			if( ( mode = param[0] as string ) == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}
			mode = mode.ToUpper();
			// WL replies "WL,center,span" in parameter units with three decimals, for example
			// "WL,1550.000,10.000".
			if( mode == "WL" )
			{
				ret = "WL";
				ret += ",";
				Int64 val = ((AppMainPlatform.DocParamNum)m_ParamArray[AppMainCommon.CEnumParameter1.AMK_Wavelength_Center]).Value;
				Int64 res = ((AppMainPlatform.DocParamNum)m_ParamArray[AppMainCommon.CEnumParameter1.AMK_Wavelength_Center]).Resolution;
				ret +=((decimal)val/(decimal)res).ToString( "0.000" );
				ret += ",";
				val = ((AppMainPlatform.DocParamNum)m_ParamArray[AppMainCommon.CEnumParameter1.AMK_Wavelength_Span]).Value;
				res = ((AppMainPlatform.DocParamNum)m_ParamArray[AppMainCommon.CEnumParameter1.AMK_Wavelength_Span]).Resolution;
				ret +=((decimal)val/(decimal)res).ToString( "0.000" );
			}
			else if( mode == "ZOOM")
			{
				// ZOOM replies "ZOOM,OUT" or "ZOOM,IN", and a zoom value other than 0 or 1 throws.
				Int64 val = ((AppMainPlatform.DocParamList)m_ParamArray[AppMainCommon.CEnumParameter1.AMK_Zoom]).Value;
				if( val == 0 )
					ret = "ZOOM,OUT";
				else if( val == 1 )
					ret = "ZOOM,IN";
				else
				{
					OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
					throw new System.Exception();
				}
			}
			else
			{
				// Other keywords, including SPN and ERS, have no query form and throw after
				// reporting Out_Of_Range.
				OutputError( AppMainPlatform.ErrorCode.Out_Of_Range );
				throw new System.Exception();
			}

			return ret;
		}

	}
}
