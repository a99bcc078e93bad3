/*
 * Sets and reports the trace math state for one trace. PreProcess swaps the on/off argument for a
 * trace index, taken from the message ID or the selected trace, and appends a Q-out state. It
 * sends the result as the trace math mode request. GetQueryString reads the trace's Q-out list
 * value and answers 1 only when it names CALC.
 */
using System;

namespace OsaDocument
{
    class ParseParam_SCPI_CALCulateMathState : ParseBaseParam
    {
		protected AppMainPlatform.ParamBaseDoc[] m_ParamArray = null;

		public ParseParam_SCPI_CALCulateMathState( Int64 id ) : base( id )
		{
			m_ParamArray = m_Osa.SaParamArray;
		}

		public override AppMainPlatform.ReturnStatus PreProcess( ref AppMainPlatform.DocMsg msg )
		{
			AppMainPlatform.ReturnStatus ret = AppMainPlatform.ReturnStatus.Failed;
			System.Collections.ArrayList value;
			Int64 index = -1;

			if( msg == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
			}
			else if( ( value = msg.Obj as System.Collections.ArrayList ) == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
			}
			else if( value.Count != 1 )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Form );
			}
			else
			{
				// The index is the offset from one below MSG_CMD_TRMATH_A_STATE_ON, so that ID
				// gives 1, and a negative result falls back to SEL_T. An argument of 0 appends
				// CalcValid and any other value appends ClearWrite, giving [index, state].
				Int64 param = (Int64)value[0];

				index = (Int64)msg.ID - ( AppBaseCommon.MSG_CMD_TRMATH_A_STATE_ON - 1 );
				if( index < 0  )
				{
					index = DocParamLib.GetInstance().GetParamValue( OsaClassLibrary.ParamDef.SEL_T );
				}
				value[0] = index;
				if( param == 0 )
					value.Add( (Int64)AppDocCommon.QOutState.CalcValid );
				else
					value.Add( (Int64)AppDocCommon.QOutState.ClearWrite );

				// An index outside 0 to 9 reports Out_Of_Range and the method returns Failed.
				if( index < 0 || index > 9  )
				{
					OutputError( AppMainPlatform.ErrorCode.Out_Of_Range );
				}
				else
				{

					msg.ID = AppBaseCommon.MSG_CMD_PARAM_TRACE_MATH_MODE;
					msg.SaDocMsgKind = AppMainPlatform.DocMsgKind.SA;
					msg.Obj = value;

					ret = AppMainPlatform.ReturnStatus.Continue;
				}

			}

			return ret;
		}

		public override string GetQueryString( ref AppMainPlatform.DocMsg msg )
		{
			string ret = "***";
			Int64 index = -1;
			Int64 n;
			String[] qout = { "WRITE" , "FIX" , "CALC" , "BLANK"  };


			// The index is based on MSG_CMD_TRMATH_A_STATE and is computed before the array check;
			// DB_TRACE_Q_OUT + index must then fall inside the array.
			index = msg.ID - ( AppBaseCommon.MSG_CMD_TRMATH_A_STATE - 1 );
			if( index < 0  )
			{
				index = DocParamLib.GetInstance().GetParamValue( OsaClassLibrary.ParamDef.SEL_T );
			}
			
			if( m_ParamArray == null  )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}
			n = AppDocCommon.ParamIDBase.DB_TRACE_Q_OUT + index;
			if( n < 0 || n >= m_ParamArray.Length )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}
			
			// The list value indexes the qout names, so 2 gives CALC and the reply "1"; values
			// outside 0 to 3 throw.
			n = ((AppMainPlatform.DocParamList)m_ParamArray[ n ]).Value;
			if( n < 0 || n >= qout.Length )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				throw new System.Exception();
			}

			if( qout[ n ] == "CALC" )
				ret = "1";
			else
				ret = "0";

 			return ret;
		}

    }
}
