/*
 * Turns zero calibration commands into SA control requests and reports the zero calibration
 * status. It derives from ParseParamWavelengthCal for CheckExecCal and overrides both PreProcess
 * and GetQueryString, so none of the SCPI command rewriting of that class applies here.
 */
using System;

namespace OsaDocument
{
	class ParseParamZeroCal : ParseParamWavelengthCal
	{
		public ParseParamZeroCal( Int64 id ) : base( id ) {}

		public override AppMainPlatform.ReturnStatus PreProcess( ref AppMainPlatform.DocMsg msg )
		{
			AppMainPlatform.ReturnStatus ret = AppMainPlatform.ReturnStatus.Failed;

			if( msg == null )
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
				else if( value.Count != 1 )
				{
					OutputError( AppMainPlatform.ErrorCode.Invalid_Form );
				}

				else
				{
					// Mode 1 starts AC calibration and is refused with Wave_Cal_Busy while
					// CheckExecCal is true; mode 2 is accepted without that check. Any other
					// value, such as 0, reports Invalid_Value and returns Success.
					Int64 mode = (Int64)value[0];

					if( mode == 1 )		// AC
					{
						if( CheckExecCal() == true )
						{
							OutputError( OsaClassLibrary.OSA_ErrorCode.Wave_Cal_Busy );
							return AppMainPlatform.ReturnStatus.Success;
						}
						msg.ID = AppBaseCommon.MSG_CALOTHER_AC_EXEC;		// AC CAL
					}
					else if( mode == 2 )// AOFF
					{
						msg.ID = AppBaseCommon.MSG_CALOTHER_AOFF_EXEC;		// AOFF CAL
					}
					else
					{
						OutputError( AppMainPlatform.ErrorCode.Invalid_Value );
						return AppMainPlatform.ReturnStatus.Success;
					}
				

					msg.SaDocMsgKind = AppMainPlatform.DocMsgKind.SA;
					msg.Type = AppMainPlatform.DocMsgType.CtrlReq;

					ret = AppMainPlatform.ReturnStatus.Continue;
				}

			}

			return ret;
		}

		/// <summary>
		/// Reports Invalid_Parameter and throws when the instrument object or its parameter array
		/// is missing; otherwise returns the zero calibration status as integer text.
		/// </summary>
		public override string GetQueryString( ref AppMainPlatform.DocMsg msg )
		{
			string ret = "***";

			if( m_Osa == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}
			if( m_Osa.SaParamArray == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}

			ret = ((int)DocParamLib.GetInstance().GetZeroCalStat()).ToString();

			return ret;
		}

	}

}
