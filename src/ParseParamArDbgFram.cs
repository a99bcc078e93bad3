/*
 * Parses a command through ParseParamExec's execution handling and answers its query by passing
 * the message to the ArDbgFramParamMgr of m_Osa, returning that manager's result string.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	internal class ParseParamArDbgFram : ParseParamExec
	{
		protected ParamBaseDoc[] m_ParamArray;

		public ParseParamArDbgFram( long id, 
										DocMsgKind kind, 
										DocMsgType type )
													: base( id, kind, type )
		{
			m_ParamArray = m_Osa.SaParamArray;
		}

		public override string
		GetQueryString( ref DocMsg msg )
		{
			string	strResult = "***";

			strResult = m_Osa.ArDbgFramParamMgr.GetQueryResultString( msg );

			return strResult;
		}
	}
}
