/*
 * Sets and queries whether each of the ten traces, A to J, is displayed. For non-JSCPI commands
 * containing TRAC and :STAT but not DISP, the trace number is parsed from the command text and
 * inserted at the front of the list. PreProcess checks that the index is 0 to 9 and the mode is 0
 * or 1, then sends only the mode under the state message for that trace. GetQueryString reads that
 * trace's entry in the parameter array. It answers "1" or "0" in SCPI mode and a letter-and-state
 * pair otherwise.
 */
using System;
using System.Collections;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	internal class ParseParamDisplay : ParseBaseParam
	{
		protected ParamBaseDoc[] m_ParamArray;

		public ParseParamDisplay( long id ) : base( id )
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

			if( RemoteLanguage.Mode.JSCPI != this.getLanguageMode())
			{
				string		strCmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
				if( strCmd.IndexOf("TRAC") != -1 && strCmd.IndexOf(":STAT")!= -1 && strCmd.IndexOf("DISP") == -1 )
				{
					// After this insertion the list must hold exactly the trace index followed by
					// the mode.
					long	nTrace = this.GetTraceScpiCmd( 2, strCmd );
					list.Insert( 0, nTrace );
					msg.Obj = list;
				}
			}

			// 2007.01.12: verifier input param define
			if( list.Count != 2 )
			{
				OutputError( ErrorCode.PARAM_COUNT );
				return status;
			}

			long	nIndex;
			long	nMode;

			nIndex = (long)list[0];
			if( nIndex < 0 || nIndex > 9 )
			{
				OutputError( ErrorCode.VALUE_OUT_OF_RANGE );
				return status;
			}

			nMode = (long)list[1];
			if( nMode < 0 || nMode > 1 )
			{
				OutputError( ErrorCode.VALUE_OUT_OF_RANGE );
				return status;
			}

			// The ID is trace A's ID plus the index, so the trace IDs are used as consecutive
			// values. For example, index 2 selects trace C.
			msg.ID = (long)DocStateMessage.DOC_COM_TRACE_SET_TR_A + nIndex;

			// The outgoing list carries only the mode value.
			list		= new ArrayList();
			list.Add( nMode );
			msg.Obj		= list;

			status = ReturnStatus.RS_NORMAL;
			return status;
		}

		public override string	GetQueryString( ref DocMsg msg )
		{
			string	strResult;
			string[]	strArrayStk = {
										"A",
										"B",
										"C",
										"D",
										"E",
										"F",
										"G",
										"H",
										"I",
										"J"
									};
			string[]	strArrayMode = {
										"ON",
										"OFF"
									};
			string[]	strArraySCPI = {
										"1",
										"0"
									};



			strResult = "***";

			//SA ParamArray is Invalid
			if( null == m_ParamArray )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				throw new System.Exception();
			}

			// msg is Null
			if( null == msg )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				throw new System.Exception();
			}

			// msg.Obj is Invalid
			ArrayList	list;
			if( null == (list = msg.Obj as ArrayList) )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				throw new System.Exception();
			}

			RemoteLanguage.Mode	mode = this.getLanguageMode();
			if( RemoteLanguage.Mode.JSCPI != mode)
			{
				string		strCmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
				if( strCmd.IndexOf("TRAC") != -1 && strCmd.IndexOf(":STAT")!= -1 && strCmd.IndexOf("DISP") == -1 )
				{
					// Here only the trace number is inserted, so after insertion the list must
					// hold exactly one value.
					long	nMode = this.GetTraceScpiCmdQuery( 2, strCmd );
					list.Insert( 0, nMode );
					msg.Obj = list;
				}
			}

			// 2007.01.12: verifier input param define
			if( list.Count != 1 )
			{
				OutputError( ErrorCode.PARAM_COUNT );
				throw new System.Exception();
			}

			long	nIndex = (long)list[0];
			if( nIndex < 0 || nIndex >= strArrayStk.Length )
			{
				OutputError( ErrorCode.VALUE_OUT_OF_RANGE );
				throw new System.Exception();
			}

			// The same ID offset is used as the position of that trace's display state in the
			// parameter array. It is checked against the array length before use.
			long	nTo = (int)DocStateMessage.DOC_COM_TRACE_SET_TR_A + nIndex;
			if( nTo < 0 || nTo >= m_ParamArray.Length )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				throw new System.Exception();
			}

			long	nDUMMY = ((DocParamList)m_ParamArray[nTo]).Value;
			// The stored value indexes both answer tables, so 0 means ON or "1" and 1 means OFF or
			// "0".
			if( nDUMMY < 0 || nDUMMY >= strArrayMode.Length )
			{
				OutputError( ErrorCode.VALUE_OUT_OF_RANGE );
				throw new System.Exception();
			}

			// Only SCPI mode answers with the bare number. Every other mode answers with the
			// letter and state, for example "C,OFF".
			if( mode == RemoteLanguage.Mode.SCPI )
			{
				strResult = strArraySCPI[nDUMMY];
			}
			else
			{
				strResult = strArrayStk[nIndex] + "," + strArrayMode[nDUMMY];
			}


			return strResult;
		}
	}
}
