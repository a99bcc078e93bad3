/*
 * Forwards a per-trace average count setting and formats its query reply. PreProcess appends a
 * trace index derived from the incoming message ID and retargets the message to the shared average
 * count request. GetQueryString divides the stored value by its resolution and formats it with as
 * many decimals as whole powers of ten in the constructor's resolution.
 */
using System;

namespace OsaDocument
{
	class ParseParam_SCPI_CALCulateAverageCount : ParseBaseParam
	{
		/// <summary>
		/// Set by either constructor, from DocParamLib or passed in explicitly; only GetFormat uses
		/// it.
		/// </summary>
		private Int64 m_Resolution;


		public ParseParam_SCPI_CALCulateAverageCount( Int64 id ) : base( id ) 
		{
			m_Resolution = DocParamLib.GetInstance().GetResolution( (OsaClassLibrary.ParamDef)id );
		}

		public ParseParam_SCPI_CALCulateAverageCount( Int64 id,Int64 resolution ) : base( id ) 
		{
			m_Resolution = resolution ;
		}

		public override AppMainPlatform.ReturnStatus PreProcess( ref AppMainPlatform.DocMsg msg )
		{
			System.Collections.ArrayList collecetionParams = new System.Collections.ArrayList();
		
			if( msg == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				return AppMainPlatform.ReturnStatus.Success;
			}
			if( msg.Obj == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				return AppMainPlatform.ReturnStatus.Success;
			}
			collecetionParams = msg.Obj as System.Collections.ArrayList;
			if( collecetionParams.Count != 1 )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
				return AppMainPlatform.ReturnStatus.Success;
			}

			string cmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
			// The index is the offset from one below MSG_CMD_TRACE_A_COUNT, so that ID itself
			// yields 1; it is appended as an int after the count, making msg.Obj [count, index].
			int index = (int)msg.ID - ( AppBaseCommon.MSG_CMD_TRACE_A_COUNT - 1 );
			collecetionParams.Add( index );
			msg.ID = AppBaseCommon.MSG_CMD_PARAM_AVERAGE_TRACE_COUNT;
			msg.SaDocMsgKind = AppMainPlatform.DocMsgKind.SA;

			return AppMainPlatform.ReturnStatus.Continue;
		}

		public override string GetQueryString( ref AppMainPlatform.DocMsg msg )
		{
			// Division uses the resolution of m_ID from DocParamLib, while the number of decimals
			// comes from m_Resolution.
			Int64 val = DocParamLib.GetInstance().GetParamValue( m_ID );
			Int64 Reso = DocParamLib.GetInstance().GetResolution( (OsaClassLibrary.ParamDef)m_ID );
			string fom = GetFormat( );
			return ( (decimal)val/(decimal)Reso).ToString( fom );
		}

		private string GetFormat() 
		{
			string fom = null;

			// A resolution of 1000 gives Log10 = 3 and the format "0.000", and 50 gives one
			// decimal; below 10 the format stays null, so decimal.ToString uses its default
			// formatting.
			if( m_Resolution >= 10 )
			{
				fom = "0.";
				int i;
				int j = (int)( System.Math.Log10(m_Resolution) );
				for( i = 0 ; i< j ; i++ )
				{
					fom += "0";
				}
			
			}

			return fom;
		
		}
	}
}
