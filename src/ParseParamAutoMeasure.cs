/*
 * Parses the auto-measure command using ParseParamExecSweep's sweep-execution handling. Its query
 * answers "1" when the measure-mode parameter equals 5 and "0" otherwise.
 */
using System;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	internal class ParseParamAutoMeasure : ParseParamExecSweep
	{
		protected ParamBaseDoc[] m_ParamArray;

		public ParseParamAutoMeasure( long id, 
									DocMsgKind kind, 
									DocMsgType type,
									SweepTypeList sweep )
											: base( id, kind, type, sweep )
		{
			m_ParamArray = m_Osa.SaParamArray;
		}

		public override string
		GetQueryString( ref DocMsg msg )
		{
			string	strResult = "***";

			// Failures are raised as exceptions because the query result is a plain string.
			if( null == m_ParamArray )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				throw new System.Exception();
			}

			if( ((DocParamList)m_ParamArray[(int)ParamDef.PARAM_MEASURE_MODE]).Value == 5 )
			{
				strResult = "1";
			}
			else
			{
				strResult = "0";
			}

			return strResult;
		}

	}
}
