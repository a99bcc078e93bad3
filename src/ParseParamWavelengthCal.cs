/*
 * Translates wavelength calibration commands into document control requests and answers their
 * status queries. In non-native language mode, PreProcess first rewrites msg.Obj from the SCPI
 * command text into a one-element mode list. In every mode it then maps modes 0 to 3 to a
 * calibration message ID, and refuses to start a calibration while CheckExecCal reports
 * calibration or alignment activity. GetQueryString reports the wavelength calibration status as
 * integer text. ParseParamWavelengthCal3 range-checks an external reference wavelength before
 * issuing its request, and reports the external calibration status.
 */
using System;

namespace OsaDocument
{
	class ParseParamWavelengthCal : ParseBaseParam
	{
		public ParseParamWavelengthCal( Int64 id ) : base( id ) {}

		/// <summary>
		/// Returns Continue only when msg has become a control request; null or malformed input
		/// gives Failed, while the busy and invalid-mode cases report their error and return
		/// Success instead.
		/// </summary>
		public override AppMainPlatform.ReturnStatus PreProcess( ref AppMainPlatform.DocMsg msg )
		{
			AppMainPlatform.ReturnStatus ret = AppMainPlatform.ReturnStatus.Failed;

			if( msg == null )
			{
				OutputError( AppMainPlatform.ErrorCode.Invalid_Parameter );
			}
			else
			{

				// The SCPI command text replaces whatever parameter list the parser supplied, and
				// the first matching substring wins, so a command containing both :INT and :WAV
				// yields mode 2; a command matching none of them leaves msg.Obj as received.
				if( getLanguageMode() != AppMainPlatform.RemoteLanguage.Mode.Native )
				{
					string cmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
					if( cmd.IndexOf( ":INT" ) != -1 )
					{
						System.Collections.ArrayList listObj = new System.Collections.ArrayList();
						listObj.Add( (Int64)2 );			// Execute
						msg.Obj = listObj;
					}
					else if( cmd.IndexOf( ":WAV" ) != -1 )
					{
						System.Collections.ArrayList listObj = new System.Collections.ArrayList();
						listObj.Add( (Int64)1 );			// Execute
						msg.Obj = listObj;
					}
					else if( cmd.IndexOf( ":PRES" ) != -1 )
					{
						System.Collections.ArrayList listObj = new System.Collections.ArrayList();
						listObj.Add( (Int64)0 );			// Execute
						msg.Obj = listObj;
					}
					else if( cmd.IndexOf( "ABOR" ) != -1 )
					{
						System.Collections.ArrayList listObj = new System.Collections.ArrayList();
						listObj.Add( (Int64)3 );			// Execute
						msg.Obj = listObj;
					}
					else if( cmd.IndexOf( "CAL" ) != -1 &&
						cmd.IndexOf( ":WAV" ) != -1 &&
						cmd.IndexOf( ":EXT" ) != -1 )
					{
						System.Collections.ArrayList listObj = new System.Collections.ArrayList();
						listObj.Add( (Int64) 1 );			//  Execute
						msg.Obj = listObj;
					}

				}

				// From here both languages share the same check that exactly one Int64 element is
				// present; for example, [1] selects the external calibration request.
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
					// Modes 0, 1 and 2 start a calibration and are refused with Wave_Cal_Busy
					// while CheckExecCal is true; mode 3 skips that check, so an abort is accepted
					// while a calibration runs.
					Int64 mode = (Int64)value[0];

					if( mode == 0 )
					{
						if( CheckExecCal() == true )
						{
							OutputError( OsaClassLibrary.OSA_ErrorCode.Wave_Cal_Busy );
							return AppMainPlatform.ReturnStatus.Success;
						}
						msg.ID = AppBaseCommon.MSG_CALMSA_PASS_EXEC;		// pass
					}
					else if( mode == 1 )
					{
						if( CheckExecCal() == true )
						{
							OutputError( OsaClassLibrary.OSA_ErrorCode.Wave_Cal_Busy );
							return AppMainPlatform.ReturnStatus.Success;
						}
						msg.ID = AppBaseCommon.MSG_CALMSA_EXT_EXEC;		// ext
					}
					else if( mode == 2 )
					{
						if( CheckExecCal() == true )
						{
							OutputError( OsaClassLibrary.OSA_ErrorCode.Wave_Cal_Busy );
							return AppMainPlatform.ReturnStatus.Success;
						}
						msg.ID = AppBaseCommon.MSG_CALMSA_INT_EXEC;		// int
					}
					else if( mode == 3 )
					{
						msg.ID = AppBaseCommon.MSG_CALMSA_ABORT_EXEC;		// abort
					}
					else
					{
						// Any other mode, for example 4 or -1, reports Invalid_Value and returns
						// Success, leaving msg.ID unchanged.
						OutputError( AppMainPlatform.ErrorCode.Invalid_Value );
						return AppMainPlatform.ReturnStatus.Success;
					}

					// Reached only with a valid mode; the message is marked as an SA control
					// request and the method returns Continue.
					msg.Type = AppMainPlatform.DocMsgType.CtrlReq;
					msg.SaDocMsgKind = AppMainPlatform.DocMsgKind.SA;

					ret = AppMainPlatform.ReturnStatus.Continue;
				}

			}

			return ret;
		}

		/// <summary>
		/// Reports Invalid_Parameter and throws when the instrument object or its parameter array
		/// is missing; otherwise returns the wavelength calibration status enum as decimal integer
		/// text.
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

			ret = ((int)DocParamLib.GetInstance().GetWaveCalStat()).ToString();

			return ret;
		}

		/// <summary>
		/// Check Execute Calibration
		/// </summary>
		protected virtual bool CheckExecCal( )
		{
			// Returns true if any activity read from DocParamLib is active: wavelength, external
			// wavelength or resolution calibration Busy, auto-alignment Busy, auto-calibration
			// Syncing, Ac or Azero, sweep refresh Refreshing, or zero calibration Ac; derived
			// classes call it before starting their own calibrations.
			DocParamLib parLib = DocParamLib.GetInstance( );
			OsaClassLibrary.WaveCalStat  statWave = parLib.GetWaveCalStat();
			OsaClassLibrary.WaveCalStat  statExt = parLib.GetExtWaveCalStat();
			OsaClassLibrary.ResCalStat statRes = parLib.GetResCalStat();
			OsaClassLibrary.AutoAlignStat statAlign = parLib.GetAutoAlignStat();
			OsaClassLibrary.ZeroCalStat statAC = parLib.GetAutoCalStat();
			OsaClassLibrary.ZeroCalStat statZero = parLib.GetZeroCalStat();
			OsaClassLibrary.RefreshSweepCalStat statSweep = parLib.GetRefreshSweepCalStat();

			if( statWave == OsaClassLibrary.WaveCalStat.Busy ||
				statExt == OsaClassLibrary.WaveCalStat.Busy ||
				statRes == OsaClassLibrary.ResCalStat.Busy ||
				statAlign == OsaClassLibrary.AutoAlignStat.Busy ||
				statAC == OsaClassLibrary.ZeroCalStat.Syncing ||
				statAC == OsaClassLibrary.ZeroCalStat.Ac ||
				statAC == OsaClassLibrary.ZeroCalStat.Azero ||
				statSweep == OsaClassLibrary.RefreshSweepCalStat.Refreshing ||
				statZero == OsaClassLibrary.ZeroCalStat.Ac)
			{
				return true;
			}

			return false;
		}


	}

	/// <summary>
	/// Handles the external calibration request MSG_CALMSA_EXTFROM_EXEC; it inherits CheckExecCal
	/// but replaces PreProcess, so no SCPI rewrite of msg.Obj happens here.
	/// </summary>
	class ParseParamWavelengthCal3 : ParseParamWavelengthCal
	{
		public ParseParamWavelengthCal3( Int64 id ) : base( id ) {}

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
					// The single Int64 is checked against the range of WS_ExtWavCalGoto; a
					// conversion or invalid-value result is reported with the parameter's added
					// range text, and any other range result goes on to the busy check.
					Int64 param = (Int64)value[0];
					AppMainPlatform.ParamBaseDoc paramCheck = DocParamLib.GetInstance().GetParameter( (Int64)OsaClassLibrary.ParamDef.WS_ExtWavCalGoto );
					AppMainPlatform.RangeErrCode errCode = paramCheck.RangeCheck( (Int64)OsaClassLibrary.ParamDef.WS_ExtWavCalGoto,  param );
					if( errCode == AppMainPlatform.RangeErrCode.Error_CONVERT  ||
						errCode == AppMainPlatform.RangeErrCode.ERROR_VALUE_INVALID )
					{
						string moreInfo = OsaClassLibrary.ErrorControl.GetAddString( OsaClassLibrary.OSA_ErrorCode.EXTERNAL_CALIBRATION_STANDARD_WAVELENGTH_INVALID, paramCheck );
						OutputError( moreInfo , OsaClassLibrary.OSA_ErrorCode.EXTERNAL_CALIBRATION_STANDARD_WAVELENGTH_INVALID );
					}
					else if( CheckExecCal() )
					{
						OutputError( OsaClassLibrary.OSA_ErrorCode.Wave_Cal_Busy );
					}
					else
					{
						// Only a valid value with no calibration activity produces the request;
						// msg.Obj stays as the one-element list holding the value.
						msg.SaDocMsgKind = AppMainPlatform.DocMsgKind.SA;
						msg.Type = AppMainPlatform.DocMsgType.CtrlReq;
						msg.ID	  = AppBaseCommon.MSG_CALMSA_EXTFROM_EXEC;	// extf

						ret = AppMainPlatform.ReturnStatus.Continue;
					}

				}
			}

			return ret;

		}

		/// <summary>
		/// Uses the same guards as the base query but reports the external wavelength calibration
		/// status.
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

			ret = ((int)DocParamLib.GetInstance().GetExtWaveCalStat()).ToString();

			return ret;
		}

	}
}
