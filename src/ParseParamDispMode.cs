/*
 * Handles the normalize display-mode command. PreProcess only retargets a non-null message to the
 * analysis-normalizing state command. GetQueryString answers from PARAM_NORMALIZE_DELTA_STAT: 0
 * gives "NRMZ". 1 gives "NRM" in JSCPI mode; in other modes it gives "NORMA" for commands
 * containing CALC, :MATH and :TRG, and "NRM" for those containing CALC and :MATH:TRX:NORM.
 */
using System;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	internal class ParseParamDispMode : ParseBaseParam
	{
		protected ParamBaseDoc[] m_ParamArray;

		public ParseParamDispMode( long id ) : base( id )
		{
			m_ParamArray = m_Osa.SaParamArray;
		}

		public override ReturnStatus	PreProcess( ref DocMsg msg )
		{
			//SA ParamArray is Invalid
			if( null == m_ParamArray )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				return ReturnStatus.RS_ERROR;
			}

			// msg is Null
			if( null == msg )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				return ReturnStatus.RS_ERROR;
			}

			long lDisplayParam = ((DocParamList)m_ParamArray[(int)ParamDef.PARAM_NORMALIZE_MODE]).Value;

			// Normal or Delta Mode . Same as ANA Softkey or NormDelta Softkey
			msg.ID = (long)DocStateMessage.DOC_COM_ANALYSIS_NORMALIZING;

			return ReturnStatus.RS_NORMAL;
		}

		public override string	GetQueryString( ref DocMsg msg )
		{
			string strResult = "***";

			// msg is Null
			if( null == msg )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				throw new System.Exception();
			}

			//SA ParamArray is Invalid
			if( null == m_ParamArray )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				throw new System.Exception();
			}

				long	Param1 = ((DocParamList)m_ParamArray[(int)ParamDef.PARAM_NORMALIZE_MODE]).Value;
				long	Param2 = ((DocParamList)m_ParamArray[(int)ParamDef.PARAM_NORMALIZE_DELTA_STAT]).Value;

				if( Param2 == 0 )
				{
					// Normalize off
					strResult = "NRMZ";
				}
				else if( Param2 == 1 )
				{	// Normalize on
					if( RemoteLanguage.Mode.JSCPI != this.getLanguageMode())
					{	// SCPI mode
						string		strCmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
						// When the state is 1 and a non-JSCPI command matches neither pattern, the
						// "***" default is returned.
						if( strCmd.IndexOf("CALC")!= -1 && strCmd.IndexOf(":MATH")!= -1 && strCmd.IndexOf(":TRG")!= -1 )
						{	// use another command
							strResult = "NORMA";
						}
						else if( strCmd.IndexOf("CALC")!= -1 && strCmd.IndexOf(":MATH:TRX:NORM")!= -1 )
						{	
							strResult = "NRM";
						}
					}
					else
					{
						strResult = "NRM";
					}
				}
				else
				{
					// Any state other than 0 or 1 is reported as invalid and raised as an
					// exception.
					OutputError( ErrorCode.PARAM_INVALID );
					throw new System.Exception();
				}

			return strResult;
		}
	}
}
