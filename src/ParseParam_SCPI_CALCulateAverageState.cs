/*
 * Switches logarithmic averaging on or off for a trace and reports whether it is on. PreProcess
 * replaces the single on/off argument with the trace index, taken from the message ID or from the
 * selected trace. It then appends the averaging mode and retargets the message to the trace mode
 * request. GetQueryString reads the trace's memory mode from the cached parameter array and
 * answers 1 only for logarithmic averaging.
 */
using System;

namespace OsaDocument
{
    public class ParseParam_SCPI_CALCulateAverageState : ParseBaseParam
    {
		protected AppMainPlatform.ParamBaseDoc[] m_ParamArray = null;

		public ParseParam_SCPI_CALCulateAverageState( Int64 id ) : base( id )
		{
			m_ParamArray = m_Osa.SaParamArray;
		}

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
					// The index is the offset from one below MSG_CMD_TRACE_A_COUNT_STATE_ON, so
					// that ID itself gives 1; a negative result falls back to the selected trace
					// from SEL_T.
					Int64 param = (Int64)value[0];

					Int64 index = (Int64)msg.ID - ( AppBaseCommon.MSG_CMD_TRACE_A_COUNT_STATE_ON - 1 );
					if( index < 0  )
					{
						index = DocParamLib.GetInstance().GetParamValue( OsaClassLibrary.ParamDef.SEL_T );
					}
					value[0] = index;

					// An argument of 0 appends LogAvg and any other value appends Off, so msg.Obj
					// becomes [index, mode].
					if( param == 0 )
						value.Add( (Int64)AppDocCommon.AverageMode.LogAvg );
					else
						value.Add( (Int64)AppDocCommon.AverageMode.Off   );


					index = (Int64)value[0];
					// An index outside 0 to 9 is refused with Out_Of_Range, and the result stays
					// Failed.
					if( index < 0 || index > 9  )
					{
						OutputError( AppMainPlatform.ErrorCode.Out_Of_Range );
					}
					else
					{

						msg.ID = AppBaseCommon.MSG_CMD_PARAM_AVERAGE_TRACE_MODE;
						msg.SaDocMsgKind = AppMainPlatform.DocMsgKind.SA;
						msg.Obj = value;

						ret = AppMainPlatform.ReturnStatus.Continue;
					}
				}
			}

			return ret;
		}

		public override string GetQueryString( ref AppMainPlatform.DocMsg msg )
		{
			string ret = "***";
			Int64 index = -1,n;
			String[] trace = { "A","B","C","D","E","F","G","H","I","J" };
			String[] memory = { "OFF" , "MAX" , "MIN" , "AVS" , "OVL" };

			if( m_ParamArray == null  )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}
			if( msg == null  )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}

			// Uses the same index rule based on MSG_CMD_TRACE_A_COUNT_STATE. The index must fall
			// inside the ten trace letters and DB_MEMORY_IDBase + index inside the parameter
			// array; otherwise an error is reported and an exception thrown.
			index = (Int64)msg.ID - ( AppBaseCommon.MSG_CMD_TRACE_A_COUNT_STATE - 1 );
			if( index < 0  )
			{
				index = DocParamLib.GetInstance().GetParamValue( OsaClassLibrary.ParamDef.SEL_T );
			}
			if( index < 0 || index >= trace.Length )
			{
				OutputError( AppMainPlatform.ErrorCode.Out_Of_Range );
				throw new System.Exception();
			}
			n = AppDocCommon.ParamIDBase.DB_MEMORY_IDBase + index;
			if( n < 0 || n >= m_ParamArray.Length )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}
			
			// The list value must index the five memory names; the reply is "1" for LogAvg and "0"
			// for Off or any other mode.
			n = ((AppMainPlatform.DocParamList)m_ParamArray[ n ]).Value;
			if( n < 0 || n >= memory.Length )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}

			if( (AppDocCommon.AverageMode)n == AppDocCommon.AverageMode.Off   )
			{
				ret = "0";
			}
			else if( (AppDocCommon.AverageMode)n == AppDocCommon.AverageMode.LogAvg   )
			{
				ret = "1";
			}
			else
			{
				ret = "0";
			}

			return ret;
		}
    }
}
