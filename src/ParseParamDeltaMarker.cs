/*
 * Handles the delta-marker remote command. PreProcess rejects zero-span mode and requires exactly
 * one list value. In non-JSCPI modes, a command without an X or Y keyword is handled specially:
 * value 0 places the delta marker at the midpoint of the active trace's range, and any other value
 * posts a menu refresh and returns an error. The position is then scaled, paired with the
 * wavelength/frequency selector and sent as a delta-marker value message. GetQueryString builds an
 * "X,Y" string of delta-minus-trace differences. It prints scientific notation in non-JSCPI modes
 * and fixed-point text in JSCPI mode, and cuts the string to one part for the X-only and Y-only
 * queries.
 */
using System;
using System.Collections;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	internal class ParseParamDeltaMarker : ParseBaseParam
	{
		/// <summary>
		/// Serves as a bound in the queries. A converted frequency equal to it, or a normalized
		/// linear level at or above it, yields "-1" instead of a number.
		/// </summary>
		private const double PERCENT_MAX = 1000;

		protected ParamBaseDoc[] m_ParamArray;

		public ParseParamDeltaMarker( long id ) : base( id )
		{
			m_ParamArray = m_Osa.SaParamArray;
		}

		public override ReturnStatus	PreProcess( ref DocMsg msg )
		{
			// command execute ok when not 0 span mode
			if( DocParamLib.GetInstance().IsZeroSpan() )
			{
				// Because this check comes before the null checks, zero span is reported even when
				// the message is null.
				OutputError( OSA_ErrorCode.OSA_REJECT_EXEC_ZEROSPAN );
				return(ReturnStatus.RS_ERROR);
			}

			if( null == msg )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				return(ReturnStatus.RS_ERROR);
			}

			if( null == msg.Obj )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				return(ReturnStatus.RS_ERROR);
			}

			ArrayList	list;
			long	nPart = 0;

			list = (ArrayList)msg.Obj;

			// Delta marker query: no parameters at all
			// ::DELTa:X?... -> value: Current trace point's wavelength/frequency
			// ::DELTa:Y?... -> value: Current trace point's level
			// ::DELTa:X 850... -> value: Set Delta maker to 850nm
			
			// 2007.01.12: verifier input param define
			if( 1 != list.Count )
			{
				OutputError( ErrorCode.PARAM_INVALID );
				return(ReturnStatus.RS_ERROR);
			}

			if( RemoteLanguage.Mode.JSCPI != this.getLanguageMode() )
			{
				// When no parameter, device set it to default value
				string		strCmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
				// Commands naming DELTA:X, DELT:X, DELTA:Y or DELT:Y skip this block and use the
				// list value directly as the marker position.
				if( ( strCmd.IndexOf("DELTA:X") == -1 ) && 
					( strCmd.IndexOf("DELT:X") == -1 ) && 
					( strCmd.IndexOf("DELTA:Y") == -1 ) && 
					( strCmd.IndexOf("DELT:Y") == -1 ) )
				{
					if( (long)list[0] == 0 )
					{
						DocParamLib	docLib = DocParamLib.GetInstance();
						double		dTraceWLMax = 0;
						double		dTraceWLMin = 0;

						// Both bounds are filled by reference. When PARAM_WAVE_OR_FREQ is 1 they
						// are converted to frequency before averaging.
						docLib.GetActTraceWlMaxMin( ref dTraceWLMax, ref dTraceWLMin );

						nPart = ((DocParamList)m_ParamArray[(int)ParamDef.PARAM_WAVE_OR_FREQ]).Value;

						// Frequency
						if( nPart == 1 )
						{
							//Convert to frequency
							dTraceWLMax = docLib.ConvertWlToFreq( dTraceWLMax );
							dTraceWLMin = docLib.ConvertWlToFreq( dTraceWLMin );

						}

						// The midpoint is scaled by 100000 and truncated to long. For example,
						// bounds 1600 and 1500 give 1550, which is stored as 155000000.
						list[0] = (long)( ( dTraceWLMax + dTraceWLMin ) / 2.0 * 100000.0 );
						msg.Obj = list;

					}
					else
					{
						// For a nonzero value, a menu-refresh event with an empty list is posted
						// asynchronously. The method then returns RS_ERROR, so no delta-marker
						// message is produced.
						OSADocument		osaDoc = OSADocument.Instance();
						ArrayList		kpadList = new ArrayList();
						kpadList.Clear();
						DocMsg			eventMsg = new DocMsg();
						eventMsg.ID				= (long)DocEventMessage.EVT_MENUBAR_MENU_REFRESH;
						eventMsg.SaDocMsgKind	= DocMsgKind.EVENT;
						eventMsg.Type			= DocMsgType.IGNORESHIFT_MENU_UPDATE;
						eventMsg.Sync			= false;
						eventMsg.Obj			= kpadList;
						eventMsg.Sender			= SenderName.LOCAL;
						osaDoc.SendMessageToDocument( eventMsg );

						return(ReturnStatus.RS_ERROR);
					}
				}
			}

			long	lTempDelta = (long)list[0];

			nPart = ((DocParamList)m_ParamArray[(int)ParamDef.PARAM_WAVE_OR_FREQ]).Value;

			// Wavelength is nm
			if( nPart == 0 )		// nm -> pm
			{
				// Integer division truncates. For example, 155000000 becomes 15500000 and 7
				// becomes 0.
				lTempDelta = lTempDelta / 10;
			}

			// A fresh two-element list replaces the input list: the position first, then the
			// wavelength/frequency selector.
			list	 = new ArrayList();

			list.Add( lTempDelta );
			list.Add( nPart );

			msg.Obj				= list;

			msg.SaDocMsgKind	= DocMsgKind.NORMAL;
			msg.ID				= (long)DocNormalMessage.DOC_COM_SWEEP_DELTA_MK_VALUE;

			return(ReturnStatus.RS_NORMAL);
		}

		public override string	GetQueryString( ref DocMsg msg )
		{
			string	strResult;
			// nCount records which non-JSCPI query form was seen: 2 for X, 1 for Y, and 0 for the
			// combined X,Y answer.
			int		nCount = 0;

			if( RemoteLanguage.Mode.JSCPI != this.getLanguageMode() )
			{
				// distinguish delta marker's 3 query function
				string		strCmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
				// A command containing "XY" skips classification and leaves nCount at 0, so both
				// parts are returned.
				if( strCmd.IndexOf("XY") == -1 )
				{
					// ":CALCulate:MATH:MARKer:FUNCtion:DELTa:X" : Returns delta value of current trace's X value
                    if ((strCmd.IndexOf("FUNCTION") != -1 && strCmd.IndexOf(":DELTA") != -1 && strCmd.IndexOf(":X") != -1) ||
                        (strCmd.IndexOf("FUNC") != -1 && strCmd.IndexOf(":DELT") != -1 && strCmd.IndexOf(":X") != -1))
                    {
                        DocParamLib docLib = DocParamLib.GetInstance();
                        // An X query that names ":FREQ" while the marker is not in frequency mode
                        // is rejected with an error and an exception.
                        if (strCmd.IndexOf(":FREQ") != -1 && !docLib.IsMarkerFreq())
                        {
                            OutputError(ErrorCode.PARAM_INVALID);
                            throw new System.Exception();
                        }
                        nCount = 2;
                    }
					// ":CALCulate:MATH:MARKer:FUNCtion:DELTa:Y" : Returns delta value of current trace's Y value
                    else if ((strCmd.IndexOf("FUNCTION") != -1 && strCmd.IndexOf(":DELTA") != -1 && strCmd.IndexOf(":Y") != -1) ||
                        (strCmd.IndexOf("FUNC") != -1 && strCmd.IndexOf(":DELT") != -1 && strCmd.IndexOf(":Y") != -1))
					{
						nCount = 1;
					}
					// ":CALCulate:MATH:MARKer:FUNCtion:DELTa" : Returns trace's Delta marker function 1:ON 0:OFF
                    else if ((strCmd.IndexOf("FUNCTION") != -1 && strCmd.IndexOf(":DELTA") != -1) ||
                        (strCmd.IndexOf("FUNC") != -1 && strCmd.IndexOf(":DELT") != -1))
					{
						// The bare DELTa form returns the on/off state immediately, without
						// computing any difference. Any value other than SW_OFF reads as "1".
						if( DocParamLib.GetInstance().GetParamValue( ParamDef.PARAM_DELTA_MARKER_FUNC ) != (long)OnOffSwitch.SW_OFF )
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

				strResult = "***";

				//SA ParamArray is Invalid
				if( null == m_ParamArray )
				{
					OutputError( ErrorCode.PARAM_INVALID );
					throw new System.Exception();
				}

				//--- Start query execute
				DocParamLib	dp = DocParamLib.GetInstance();
				// Every difference below is computed as the delta marker minus the trace marker.
				double	traceWL = dp.GetDoubleTraceWL();
				double	deltaWL = dp.GetDoubleDeltaWL();
				if( !dp.IsMarkerFreq() )
				{
					// WL mode
					decimal d=(decimal)deltaWL - (decimal)traceWL;
					// The wavelength difference is rounded to four decimals by formatting it and
					// parsing it back, then divided by 1e9. For example, 0.5 becomes
					// +5.00000000E-010.
					decimal db = decimal.Parse( d.ToString("0.0000"));
					db = db/(1000000000);
					strResult = db.ToString( "+0.00000000E+000;-0.00000000E+000" );
				}
				else
				{
					// FREQ mode
					traceWL = dp.ConvertWlToFreq( traceWL );
					deltaWL = dp.ConvertWlToFreq( deltaWL );
					// If either converted frequency equals PERCENT_MAX, the X part becomes "-1".
					if( traceWL != PERCENT_MAX &&
						deltaWL != PERCENT_MAX )
					{
						decimal d=(decimal)deltaWL - (decimal)traceWL;
						decimal db = decimal.Parse( d.ToString("0.00000"));
						// The frequency difference is rounded to five decimals and multiplied by
						// 1e12. For example, 0.1 gives +1.00000000E+011.
						db = db * 1000000000000;
						strResult = db.ToString( "+0.00000000E+000;-0.00000000E+000" );
					}
					else
					{
						strResult = "-1";
					}
				}

				// Compare from levels
				double	traceLevel = dp.GetDoubleTraceLevel();
				double	deltaLevel = dp.GetDoubleDeltaLevel();
				// If either level is at or below -999, the Y part becomes "-1".
				if( traceLevel > -999 && deltaLevel > -999 )
				{
					LevelScaleKind kind = dp.GetLevelScaleKind( TraceIndex.TR_ALL );
					// In log scale the Y part is a difference rounded to two decimals. For scale
					// kinds other than LOG and DBM, both levels are first normalized against the
					// active trace's normalize peak.
					if( dp.IsLogScale() )
					{
						// LOG
						if( kind == LevelScaleKind.LOG )
						{
							decimal d =(decimal)deltaLevel - (decimal)traceLevel;
							decimal db = decimal.Parse(d.ToString("0.00"));
							strResult = strResult + "," + db.ToString( "+0.00000000E+000;-0.00000000E+000" );
						}
						else if( kind == LevelScaleKind.DBM )
						{
							decimal d =(decimal)deltaLevel - (decimal)traceLevel;
							decimal db = decimal.Parse(d.ToString("0.00"));
							strResult = strResult + "," + db.ToString( "+0.00000000E+000;-0.00000000E+000" );
						}
						else
						{
							// LIN
							traceLevel = ConvertNormalizeLevel(traceLevel);
							deltaLevel = ConvertNormalizeLevel(deltaLevel);
							decimal d =(decimal)deltaLevel - (decimal)traceLevel;
							decimal db = decimal.Parse(d.ToString("0.00"));
							strResult = strResult + "," + db.ToString( "+0.00000000E+000;-0.00000000E+000" );
						}
					}
					else
					{
						// LIN
						if( kind == LevelScaleKind.POWER )
						{
							// In linear scale the Y part is a ratio, delta over trace, rounded to
							// three decimals. POWER normalizes first, and both POWER and DBM give
							// "-1" when either level reaches PERCENT_MAX.
							traceLevel = ConvertNormalizeLevel(traceLevel);
							deltaLevel = ConvertNormalizeLevel(deltaLevel);
							if( traceLevel < PERCENT_MAX && deltaLevel < PERCENT_MAX )
							{
								decimal d =(decimal)deltaLevel / (decimal)traceLevel;
								decimal db = decimal.Parse(d.ToString("0.000"));
								strResult = strResult + "," + db.ToString( "+0.00000000E+000;-0.00000000E+000" );
							}
							else
							{
								strResult += ",-1";
							}
						}
						else if( kind == LevelScaleKind.DBM )
						{
							if( traceLevel < PERCENT_MAX && deltaLevel < PERCENT_MAX )
							{
								decimal d =(decimal)deltaLevel / (decimal)traceLevel;
								decimal db = decimal.Parse(d.ToString("0.000"));
								strResult = strResult + "," + db.ToString( "+0.00000000E+000;-0.00000000E+000" );
							}
							else
							{
								strResult += ",-1";
							}
						}
						else
						{
							// Other linear kinds divide without any bound check on the levels.
							decimal d =(decimal)deltaLevel / (decimal)traceLevel;
							decimal db = decimal.Parse(d.ToString("0.000"));
							strResult = strResult + "," + db.ToString( "+0.00000000E+000;-0.00000000E+000" );
						}
					}
				}
				else
				{
					strResult += ",-1";
				}

				// process for above 3 queries
				if( ( nCount == 1 ) || ( nCount == 2 ) )
				{
					// The string is split at the comma: a Y query keeps element 1 and an X query
					// keeps element 0. For example, "+5.00000000E-010,+1.20000000E+000" yields
					// "+1.20000000E+000" for Y.
					string[]	strArray = strResult.Split(new char[]{','});

					// Y query
					if( nCount == 1 )
					{
						strResult = strArray[1];
					}
						// X query
					else
					{
						strResult = strArray[0];
					}
				}

				return strResult;
			}
				// JSCPI command
			else
			{
				// The JSCPI answer uses the same calculations, but prints fixed-point text without
				// the 1e9 or 1e12 scaling. It adds "DB" to log-scale differences and has no X-only
				// or Y-only form.
				strResult = "***";

				//SA ParamArray is Invalid
				if( null == m_ParamArray )
				{
					OutputError( ErrorCode.PARAM_INVALID );
					throw new System.Exception();
				}

				//--- Start query execute
				DocParamLib	dp = DocParamLib.GetInstance();
				double	traceWL = dp.GetDoubleTraceWL();
				double	deltaWL = dp.GetDoubleDeltaWL();
				if( !dp.IsMarkerFreq() )
				{
					// WL mode
					decimal d=(decimal)deltaWL - (decimal)traceWL;
					strResult = d.ToString( "0.0000" );
				}
				else
				{
					// FREQ mode
					traceWL = dp.ConvertWlToFreq( traceWL );
					deltaWL = dp.ConvertWlToFreq( deltaWL );
					if( traceWL != PERCENT_MAX && deltaWL != PERCENT_MAX )
					{
						decimal d=(decimal)deltaWL - (decimal)traceWL;
						strResult = d.ToString( "0.00000" );
					}
					else
					{
						strResult = "-1";
					}
				}

				// Compare from levels
				double	traceLevel = dp.GetDoubleTraceLevel();
				double	deltaLevel = dp.GetDoubleDeltaLevel();
				if( traceLevel > -999 && deltaLevel > -999 )
				{
					LevelScaleKind kind = dp.GetLevelScaleKind( TraceIndex.TR_ALL );
					if( dp.IsLogScale() )
					{
						// LOG
						if( kind == LevelScaleKind.LOG )
						{
							decimal d =(decimal)deltaLevel - (decimal)traceLevel;
							strResult = strResult + "," + d.ToString( "0.00" ) + "DB";
						}
						else if( kind == LevelScaleKind.DBM )
						{
							decimal d =(decimal)deltaLevel - (decimal)traceLevel;
							strResult = strResult + "," + d.ToString( "0.00" ) + "DB";
						}
						else
						{
							// LIN
							traceLevel = ConvertNormalizeLevel(traceLevel);
							deltaLevel = ConvertNormalizeLevel(deltaLevel);
							decimal d =(decimal)deltaLevel - (decimal)traceLevel;
							strResult = strResult + "," + d.ToString( "0.00" ) + "DB";
						}
					}
					else
					{
						// LIN
						if( kind == LevelScaleKind.POWER )
						{
							traceLevel = ConvertNormalizeLevel(traceLevel);
							deltaLevel = ConvertNormalizeLevel(deltaLevel);
							if( traceLevel < PERCENT_MAX && deltaLevel < PERCENT_MAX )
							{
								decimal d =(decimal)deltaLevel / (decimal)traceLevel;
								strResult = strResult + "," + d.ToString("0.000");
							}
							else
							{
								strResult += ",-1";
							}
						}
						else if( kind == LevelScaleKind.DBM )
						{
							if( traceLevel < PERCENT_MAX && deltaLevel < PERCENT_MAX )
							{
								decimal d =(decimal)deltaLevel / (decimal)traceLevel;
								strResult = strResult + "," + d.ToString( "0.000" );
							}
							else
							{
								strResult += ",-1";
							}
						}
						else
						{
							decimal d =(decimal)deltaLevel / (decimal)traceLevel;
							strResult = strResult + "," + d.ToString( "0.000" );
						}
					}
				}
				else
				{
					strResult += ",-1";
				}

				return strResult;
			}
		}	//GetQueryString

		/// <summary>
		/// Normalizes a level against the active trace's sample at its NormalizePeak position. In
		/// log scale that sample is subtracted, so -10 against -4 gives -6. In linear scale the
		/// result is a percentage, so 2 against 4 gives 50.
		/// </summary>
		private double	ConvertNormalizeLevel(double data)
		{
			decimal	newData = (decimal)data;
			TraceCollection traceCollection = TraceCollection.GetInstance();
			int[] nPosArray = traceCollection.NormalizePeak;
			DocParamLib		paramLib = DocParamLib.GetInstance();
			TraceIndex		index = paramLib.IsActiveTrace();
			// The peak position is chosen per trace by using the active TraceIndex, cast to int,
			// as the array index.
			int	nVal = nPosArray[ (int)index ];
			if( paramLib.IsLogScale() )
			{
				double temp = traceCollection.GetTraceData(index).GetLogDatas()[nVal];
				newData = newData - (decimal)temp;
			}
			else
			{
				double temp = traceCollection.GetTraceData(index).GetLinDatas()[nVal];
				newData = newData / (decimal)temp * 100;
			}

			return (double)newData;
		}
	}
}
