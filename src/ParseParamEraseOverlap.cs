/*
 * Checks an erase-overlap command for one trace and turns it into the trace erase-overlap state
 * message. It rejects the command in measure modes 5 to 8, when the chosen trace's storage mode is
 * not OVERLAP, and in measure modes 2 to 4. Any exception, such as a null message or a missing
 * list element, ends in RS_ERROR without an error output.
 */
using System;
using System.Collections;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	internal class ParseParamEraseOverlap : ParseBaseParam
	{
		protected ParamBaseDoc[] m_ParamArray;

		public ParseParamEraseOverlap( long id ) : base( id )
		{
			m_ParamArray = m_Osa.SaParamArray;
		}

		public override ReturnStatus PreProcess( ref DocMsg msg )
		{
			DocParamLib mDocParamLib = DocParamLib.GetInstance();
			long nIndex;

			try
			{
				nIndex = (long)( ( (ArrayList)( msg.Obj ) )[0] );
				long nActiveSweepType = mDocParamLib.GetParamValue( ParamDef.PARAM_MEASURE_MODE );
				// Subtracting 5 maps measure modes 5, 6, 7 and 8 to cases 0, 1, 2 and 3. Every
				// other mode passes the switch unchanged.
				long nActiveInAnATrace = nActiveSweepType - 5;
				switch( (int)nActiveInAnATrace )
				{
					// Auto mode
					case 0:
						OutputError( OSA_ErrorCode.OSA_REJECT_EXEC_AUTOMODE );
						return ReturnStatus.RS_ERROR;


						// PM is PM fixed Ar Scpi compatible to Oe
					case 2:
						OutputError( OSA_ErrorCode.OSA_REJECT_EXEC_PM );
						return ReturnStatus.RS_ERROR;

					case 1:	// Span / Center
					case 3:	// Start / Stop
						OutputError( OSA_ErrorCode.OSA_CAL_INSTRUMENT_BUSY );
						return ReturnStatus.RS_ERROR;
				}

				// The first list value, cast to TraceIndex, selects the trace whose storage mode
				// is checked.
				if( ((DocParamList)mDocParamLib.GetParamTraceStrageMode( (TraceIndex)nIndex )).Value != (long)TraceStorageMode.OVERLAP )
				{
					OutputError( OSA_ErrorCode.OSA_REJECT_EXEC_NOT_OVERLAP );
					return ReturnStatus.RS_ERROR;
				}

				// Point sweep modes
				if(	( nActiveSweepType == 2 )
					|| ( nActiveSweepType == 3 )
					|| ( nActiveSweepType == 4 )
					)
				{
					OutputError( OSA_ErrorCode.OSA_REJECT_EXEC_POINT_SWEEP );
					return ReturnStatus.RS_ERROR;
				}


				msg.SaDocMsgKind	= DocMsgKind.NORMAL;
				msg.ID				= (long)DocStateMessage.DOC_COM_TRACE_ERASE_OVERLAP;

				return ReturnStatus.RS_NORMAL;
			}
			catch
			{
				return ReturnStatus.RS_ERROR;
			}
		}
	}
}
