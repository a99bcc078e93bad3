/*
 * Gives any non-null message the over-temperature caption ID, the same one ParseParamEse2 uses,
 * and answers every query with an empty string.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	internal class ParseParamEse3 : ParseBaseParam
	{
		protected ParamBaseDoc[] m_ParamArray;

		public ParseParamEse3( long id ) : base( id )
		{
			m_ParamArray = m_Osa.SaParamArray;
		}

		public override ReturnStatus	PreProcess( ref DocMsg msg )
		{
			// msg is Null
			if( null == msg )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				return ReturnStatus.RS_ERROR;
			}

			// The message is passed on unchanged apart from the ID.
			msg.ID = (long)DocCaptionMessage.DOC_COM_OVER_TEMPERATURE;
			return ReturnStatus.RS_NORMAL;
		}

		public override string GetQueryString( ref DocMsg msg )
		{
			string strReturn = "";

			return strReturn;
		}
	}
}
