/*
 * Exports the current instrument settings, saved trace points and any WDM, OPT.AMP (Multi) or WDM
 * FLT analysis result into a comma-separated text file. WriteWaveformData first refuses to save in
 * certain measurement phases, or for an empty or unwritable name. It then uses CsvSaveType to
 * choose between a single-trace layout (WriteThirdData, WriteFourthData, WriteFifthData*) and an
 * all-traces layout (WriteConditionParameter, WriteTraceData, WriteAppData*). Both paths open the
 * file, write a two-line header and restore the saved Windows error mode in a finally block. After
 * a successful, closed write they post the device and file name to the view. The name fields set
 * at the start of a save are shared by the header writer and the completion message, so they must
 * be set before either runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	/// <summary>
	/// Waveform出力処理
	/// </summary>
	public class WaveformManager
	{
		/// <summary>
		/// Wavelength format for data rows: up to four integer digits and always six decimals, so
		/// 1550.12 prints as 1550.120000.
		/// </summary>
		const string FORMAT_WL = "###0.000000";
		/// <summary>
		/// Format for start, stop, center and span values. Every digit is optional, so trailing
		/// zeros and a bare decimal point drop out: 1549.50 prints as 1549.5, 1550.00 as 1550 and
		/// 0.5 as .5.
		/// </summary>
		const string FORMAT_WL_PARAM = "####.##";
		/// <summary>
		/// Column header for WDM peak rows. Each doubled comma leaves an empty header cell over the
		/// unit column that follows a value, matching rows that begin 1,1550.000000,nm,.
		/// </summary>
		const string HEADER_WDM = "No.,Wl,,Freq,,Level,,SNR,,L/R,Spacing,,SpacingF";
		/// <summary>
		/// OPT.AMP peak header. {0} is replaced with the NF method display string before the line
		/// is written, and the doubled commas line up with the value,unit pairs in each peak row.
		/// </summary>
		const string HEADER_OAM = "No., Wl,, Pin,, Pout,, ASE,, Res,, Gain,, NF({0})";
		/// <summary>
		/// WDM FLT header for wavelength units. The GHZ variant below is written instead when the
		/// frequency display flag is set, and each doubled comma covers the unit cell that follows
		/// every value.
		/// </summary>
		const string HEADER_WDMFIL = "No.,CH Wl,,Spacing,,PK Wl,,CH Lvl,,A dB BW,,B dB BW,,A dB Wl,,B dB Wl,,PK Lvl,,Ripple";
		const string HEADER_WDMFIL_GHZ = "No.,CH Freq,,Spacing,,PK Freq,,CH Lvl,,A dB BW,,B dB BW,,A dB Freq,,B dB Freq,,PK Lvl,,Ripple";

		/// <summary>
		/// Document and parameter singletons, looked up once in the constructor and used by every
		/// writer.
		/// </summary>
		OSADocument m_BaseDoc;
		/// <summary>
		/// Trace buffer for the single-trace export. It is passed by reference to ReadSaveDatas
		/// before any of its data is read.
		/// </summary>
		TraceData m_ActiveTrace;
		DocParamLib m_ParamLib;
		/// <summary>
		/// Result snapshots taken at construction. Every result writer re-fetches its result from
		/// the manager immediately before writing, so the rows reflect the latest analysis.
		/// </summary>
		ResultWDM m_wdmData;
		ResultWDM m_wdmFltData;
		ResultOptAmpMulti m_optAmpMultiData;

		/// <summary>
		/// Drive prefix and bare file name of the current target path. They are set at the start of
		/// each save and read by WriteFileHeader and SendSaveCompleteMessage.
		/// </summary>
		string m_szDeviceName = "";
		string m_szNoPathFileName = "";

		/// <summary>
		/// Waveformクラスのコンストラクタ
		/// </summary>
		public WaveformManager()
		{

			// Every later method dereferences these two objects without checking them.
			m_BaseDoc = OSADocument.Instance();
			m_ParamLib = DocParamLib.GetInstance();
			// A fresh trace object is disposed at once and memory is collected.
			// WriteWaveformDataAll follows the same pattern for each trace before passing it to
			// ReadSaveDatas.
			m_ActiveTrace = new TraceData( 0 );
			if ( m_ActiveTrace != null ) {
				m_ActiveTrace.Dispose();
				GC.Collect();
			}
			m_wdmData = WDMResultMgr.GetInstance().GetResultWDM();
			m_optAmpMultiData = OptAmpMultiResultMgr.GetInstance().GetResultOptAmpMulti();
			m_wdmFltData = WDMFLTResultMgr.GetInstance().GetResultWDMFLT();

		}

		/// <summary>
		/// Waveform出力
		/// </summary>
		public ReturnStatus WriteWaveformData(string szFileName)
		{
			// The result stays NG on every early exit; only the chosen writer can turn it into OK.
			ReturnStatus blResult = ReturnStatus.NG;

			//測定フェーズによってはエラーを返す
			long phase = m_ParamLib.GetMeasurementPhase();
			// Phases 2, 3 and 4 share one error code; 7 and 5 each have their own; 6 and 8 share
			// another. Each of these stops the save before the file is touched. Any other phase
			// falls through to the name checks.
			switch ( phase ) {
				case 2:
				case 3:
				case 4:
					m_BaseDoc.SetError( OsaClassLibrary.OSA_ErrorCode.ERR_02001 );
					return blResult;
				case 7:
					m_BaseDoc.SetError( OsaClassLibrary.OSA_ErrorCode.ERR_02003 );
					return blResult;
				case 5:
					m_BaseDoc.SetError( OsaClassLibrary.OSA_ErrorCode.ERR_02002 );
					return blResult;
				case 6:
				case 8:
					m_BaseDoc.SetError( OsaClassLibrary.OSA_ErrorCode.ERR_02007 );
					return blResult;
			}

			// An empty name returns NG without setting an error code.
			if (szFileName == "") {
				return blResult;
			}

			//システムチェックなし
			if (!OsaClassLibrary.OSACommonDef.WriteFileCheck( szFileName ) ) {
				// A failed WriteFileCheck also returns NG without this method setting an error
				// code.
				return blResult;
			}

			// CsvSaveType 1 writes only the active trace. Any other value writes every non-blank
			// trace in the all-traces layout.
			bool blActiveTrace = m_BaseDoc.CsvSaveType == 1 ? true : false;
			if ( blActiveTrace ) {
				blResult = WriteWaveformDataActive( szFileName );
			}
			else {
				blResult = WriteWaveformDataAll( szFileName );
			}

			return blResult;
		}

		/// <summary>
		/// Waveform出力
		/// </summary>
		public ReturnStatus WriteWaveformDataActive( string szFileName )
		{
			// Returns OK only if every section was written without an exception. A caught
			// exception leaves NG and reports a save error instead of propagating.
			ReturnStatus blResult = ReturnStatus.NG;

			//ドライブが見つからないエラー制御のモード退避
			uint mode = FileControl.SetErrorMode(
					FileControl.SEM_FAILCRITICALERRORS
					);

			// errNo also acts as a flag: it stays 0 unless the catch block stored a Win32 error,
			// and the finally block closes the writer only while it is 0.
			StreamWriter clWriter = null;
			int errNo = 0;//W#518対応
			bool blSaveFlag = false;
			try {
				// Must run before WriteFileHeader and SendSaveCompleteMessage, which read the
				// names it stores. A path shorter than two characters throws here, and the catch
				// below handles it.
				GetDeviceNameAndFileName( szFileName, ref m_szDeviceName, ref m_szNoPathFileName );

				// Append is false, so any existing file is replaced; the text uses
				// Encoding.Default.
				clWriter = new StreamWriter( szFileName, false, Encoding.Default );

				//ファイルヘッダ出力
				WriteFileHeader( clWriter );

				//条件出力
				clWriter.WriteLine("");
				// The active trace's settings come next, separated from the two header lines by
				// the blank line above.
				WriteThirdData( clWriter );

				//トレースデータ出力
				if ( m_ParamLib.GetValueTraceType() == (long)OsaClassLibrary.TraceTypeList.TraceTypeList_Blank ) {

				}
				else {
					// Runs only when the trace type is not blank. For a blank type the empty
					// branch above skips the point data completely, including its leading blank
					// line.
					WriteFourthData( clWriter );
				}

				//アプリケーションデータ出力
				if ( m_ParamLib.GetParamValue( DocParam.AppKind ) == (long)6 ) {//WDM
					// AppKind 6, 8 and 9 each append their own result block after a blank line;
					// any other kind ends the file after the point data. Each block then tests
					// IsSaveRecallValid on m_ActiveTrace before writing anything after that blank
					// line.
					clWriter.WriteLine("");
					WriteFifthDataWDM( clWriter );
				}
				else if ( m_ParamLib.GetParamValue( DocParam.AppKind ) == (long)8 ) {//OPT.AMP（Multi）
					clWriter.WriteLine("");
					WriteFifthDataOptAmpMulti( clWriter );
				}
				else if ( m_ParamLib.GetParamValue( DocParam.AppKind ) == (long)9 ) {//WDM FLT
					clWriter.WriteLine("");
					WriteFifthDataWDMFlt( clWriter );
				}


				// Reached only when no section threw.
				blResult = ReturnStatus.OK;
			}
			catch {
				// W#518対応
				errNo = Marshal.GetLastWin32Error();
				ErrorControl.SendError( OSACommonDef.GetFileSaveErrorMessageCode( errNo ) );
			}
			finally {
				// Closing flushes the buffered text to disk. blSaveFlag records that this
				// happened.
				if ( clWriter != null && errNo == 0) {
					clWriter.Close();
					blSaveFlag = true;
				}

				//ドライブが見つからないエラー制御のモード再書き込み
				FileControl.SetErrorMode( mode );
			}

			// The completion message requires both a successful write and a closed writer.
			if ( blResult == ReturnStatus.OK ) {
				if ( blSaveFlag ) {
					//保存完了メッセージを送る
					SendSaveCompleteMessage();
				}
			}

			return blResult;
		}

		/// <summary>
		/// Waveformファイルに条件を書き込む
		/// </summary>
		/// <param name="clWriter"> 書き込む情報を保持した変数 </param>
		private void WriteThirdData(StreamWriter clWriter)
		{
			/////////////////////
			// 変数定義
			/////////////////////

			string	szLine		= string.Empty;
			string	szParam		= string.Empty;
			string	szUnit		= string.Empty;
			double	dParam		= double.MinValue;
			// Every setting in this method is read for the active trace index only.
			OsaClassLibrary.TraceIndex trace = m_ParamLib.IsActiveTrace();

			//////////////////////////////////////////////////
			// ファイルに各条件を書き込む
			//////////////////////////////////////////////////
			dParam = m_ParamLib.GetDoubleCenterWavelength( trace );
			// Each numeric setting pairs a double value with the unit string of the same
			// parameter, giving lines of the form Center Wavelength,1550,<unit>.
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamCenterWavelength( trace ));
			clWriter.WriteLine( "Center Wavelength," + "{0:" + FORMAT_WL_PARAM + "},{1}", dParam, szUnit );

			dParam = m_ParamLib.GetDoubleSpanWavelength( trace );
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamSpanWavelength( trace ));
			clWriter.WriteLine( "Span Wavelength," + "{0:" + FORMAT_WL_PARAM + "},{1}", dParam, szUnit );

			dParam = m_ParamLib.GetDoubleStartWavelength( trace );
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamStartWavelength( trace ));
			clWriter.WriteLine( "Start Wavelength," + "{0:" + FORMAT_WL_PARAM + "},{1}", dParam, szUnit );

			dParam = m_ParamLib.GetDoubleStopWavelength( trace );
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamStopWavelength( trace ));
			clWriter.WriteLine( "Stop Wavelength," + "{0:" + FORMAT_WL_PARAM + "},{1}", dParam, szUnit );

			// List-type settings write the first query string as the value and the parameter's
			// unit as the last cell.
			szParam= m_ParamLib.GetParamValueinAirVacuum( trace ).GetQryString()[0];
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamValueinAirVacuum( trace ));
			clWriter.WriteLine( "Value In Air/Vacuum," + "{0},{1}",  szParam, szUnit );

			szParam= m_ParamLib.GetParamOpticalAttenueter( trace ).GetQryString()[0];
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamOpticalAttenueter( trace ));
			clWriter.WriteLine( "Optical Attenuater," + "{0},{1}",  szParam, szUnit );

			szParam= m_ParamLib.GetParamResolution( trace ).GetQryString()[0];
			// The last two characters of the resolution query string are cut off and nm is written
			// as the unit instead. A string shorter than two characters would throw and end the
			// save through the caller's catch.
			szParam = szParam.Substring(0, szParam.Length -2);
			szUnit = "nm";
			clWriter.WriteLine( "Resolution," + "{0},{1}", szParam, szUnit );

			dParam = m_ParamLib.GetDoubleActualResolution( trace );
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamActualResolution( trace ));
			clWriter.WriteLine( "Actual Resolution," + "{0:0.000},{1}", dParam, szUnit );

			szParam= m_ParamLib.GetParamVBW( trace ).GetQryString()[0];
			// A trailing " Fast" is removed from the value and moved into the unit cells, so the
			// VBW line ends in either Hz or Hz,Fast.
			if(szParam.EndsWith(" Fast")) {
				szUnit = "Hz,Fast";
				szParam = szParam.Replace(" Fast", "");
			} else {
				szUnit = "Hz";
			}
			int tempNum = 0;
			int offsetLen = 0;
			// The character third from the end selects the multiplier. k or M means a
			// three-character suffix and a factor of 1000 or 1000000; anything else means a
			// two-character suffix and a factor of 1. For example, 10kHz becomes 10 × 1000,
			// written 10000, while 100Hz stays 100.
			switch(szParam.Substring(szParam.Length-3, 1))
			{
				case "k":
					tempNum = 1000;
					offsetLen = 3;
					break;
				case "M":
					tempNum = 1000000;
					offsetLen = 3;
					break;
				default:
					tempNum = 1;
					offsetLen = 2;
					break;
			}
			// int.Parse needs a whole number in front of the suffix. A string such as 1.5kHz would
			// throw FormatException and end the save through the caller's catch.
			szParam = (int.Parse(szParam.Substring( 0, szParam.Length - offsetLen)) * tempNum).ToString();
			clWriter.WriteLine( "VBW," + "{0},{1}",  szParam, szUnit );

			// An on/off value of 1 writes Off followed by an empty unit cell. Any other value
			// writes the average count with no decimals.
			if ( m_ParamLib.GetValuePointAverageOnOff( trace ) == 1 ) {
				szLine = "Off,";
			}
			else {
				dParam = m_ParamLib.GetDoublePointAverage( trace );
				szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamPointAverage( trace ));

				szLine = String.Format( "{0:###0},{1}", dParam, szUnit );
			}
			clWriter.WriteLine( "Point Average,{0}", szLine );

			dParam = m_ParamLib.GetDoubleSweepAverage( trace );
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamSweepAverage( trace ));
			clWriter.WriteLine( "Sweep Average," + "{0:###0},{1}", dParam, szUnit );

			szParam= m_ParamLib.GetParamSmooth( trace ).GetQryString()[0];
			szUnit = "";
			// A smooth value ending in pt loses that suffix and gets pt as its unit. Otherwise the
			// whole string is the value and the unit cell is empty.
			if(szParam.Substring(szParam.Length -2, 2).Equals("pt"))
			{ 
				szParam = szParam.Substring(0, szParam.Length -2);
				szUnit = "pt";
			}
			clWriter.WriteLine( "Smooth," + "{0},{1}", szParam, szUnit );

			szParam= m_ParamLib.GetParamSamplingPoints( trace ).GetQryString()[0];
			szParam = szParam.Substring(0, szParam.Length -2);
			szUnit = "pt";
			clWriter.WriteLine( "Sampling Points," + "{0},{1}",  szParam, szUnit );

			szParam= m_ParamLib.GetParamTraceType( trace ).GetQryString()[0];
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamTraceType( trace ));
			clWriter.WriteLine( "Trace Type," + "{0},{1}",  szParam, szUnit );

			szParam= m_ParamLib.GetParamTraceStrageMode( trace ).GetQryString()[0];
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamTraceStrageMode( trace ));
			clWriter.WriteLine( "Trace Storage Mode," + "{0},{1}",  szParam, szUnit );

			// When the active trace is a calculated trace, both operands are written. Otherwise a
			// dash fills each value cell and only the unit is kept, so the number of lines stays
			// the same.
			if ( m_ParamLib.IsActTraceCalc() ) {
				szParam= m_ParamLib.GetParamCaluclateTrace1( trace ).GetQryString()[0];
				szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamCaluclateTrace1( trace ));
				clWriter.WriteLine( "Trace Calculate Trace 1,{0},{1}",  szParam, szUnit );

				szParam= m_ParamLib.GetParamCaluclateTrace2( trace ).GetQryString()[0];
				szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamCaluclateTrace2( trace ));
				clWriter.WriteLine( "Trace Calculate Trace 2,{0},{1}",  szParam, szUnit );
			}
			else {
				szParam= m_ParamLib.GetParamCaluclateTrace1( trace ).GetQryString()[0];
				szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamCaluclateTrace1( trace ));
				clWriter.WriteLine( "Trace Calculate Trace 1,-,{0}",  szUnit );

				szParam= m_ParamLib.GetParamCaluclateTrace2( trace ).GetQryString()[0];
				szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamCaluclateTrace2( trace ));
				clWriter.WriteLine( "Trace Calculate Trace 2,-,{0}",  szUnit );
			}


			szParam= m_ParamLib.GetParamDynamicRange( trace ).GetQryString()[0];
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamDynamicRange( trace ));
			clWriter.WriteLine( "Dynamic Range," + "{0},{1}",  szParam, szUnit );


			//-------------------------------- Ext-Trigger --------------------------------//
			if ( m_ParamLib.GetValueExtTrigDelayMode(trace) == 1 ) {
				// Delay mode 1 writes Off followed by an empty unit cell. Otherwise the delay time
				// is printed with six decimals.
				szLine = "Off,";
			}
			else {
				dParam = m_ParamLib.GetDoubleExtTrigDelayTime( trace );
				szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamExtTrigDelayTime( trace ));

				szLine = String.Format( "{0:0.000000},{1}", dParam, szUnit );
			}
			clWriter.WriteLine( "Ext-Trigger,{0}", szLine );

			//-------------------------------- Interval Time --------------------------------//
			dParam = m_ParamLib.GetDoubleIntervalTime( trace );
			// Interval times below 1 are written as Off, so both 0 and 0.5 give Off, while 5
			// prints as 5 with its unit.
			if ( dParam < 1 ) {
				szLine = "Off,";
			}
			else {
				szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamIntervalTime( trace ));

				szLine = String.Format( "{0:###0},{1}", dParam, szUnit );
			}
			clWriter.WriteLine( "Interval Time,{0}", szLine );

			szParam= m_ParamLib.GetParamMMMode( trace ).GetQryString()[0];
			szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamMMMode( trace ));
			clWriter.WriteLine( "MM Mode," + "{0},{1}",  szParam, szUnit );

		}

		/// <summary>
		/// Waveformファイルにトレースデータを書き込む
		/// </summary>
		/// <param name="clWriter"> 書き込む情報を保持した変数 </param>
		private void WriteFourthData(StreamWriter clWriter)
		{
			/////////////////////
			// 変数定義
			/////////////////////
			int nId = (int)(m_ParamLib.IsActiveTrace());
			// With no trace buffer this method writes nothing, not even its leading blank line.
			if(m_ActiveTrace == null) return;
			// Loads the active trace's saved points into m_ActiveTrace. The result writers later
			// test IsSaveRecallValid on this same object.
			m_BaseDoc.MeasureCtrl.ReadSaveDatas( nId, false, ref m_ActiveTrace);

			if(m_ActiveTrace.IsSaveRecallValid()) {

				// The stored value is converted by 10^(d/10): 0 gives 1, 10 gives 10 and 3 gives
				// about 1.995. Every level written below is multiplied by this factor.
				double dParam = m_ParamLib.GetParamDouble( DocParam.ValueInAirVacuum);
				dParam = Math.Pow(10, dParam / 10);

				// Wavelengths come from the document's current trace data and levels from the
				// saved copy; both arrays are indexed by the same point number.
				double[] dTrace = m_BaseDoc.TraceDatas.GetTraceData().GetWLDatas();
				// Fixed buffer of 50001 points for GetSaveDatas to fill.
				double[] buf = new double[50001];
				m_ActiveTrace.GetSaveDatas(ref buf);

				// Index of the last point to write. A trace with 1001 valid points gives 1000, and
				// the loop below runs from 0 through 1000 inclusive.
				long nPosition = m_ActiveTrace.GatCsvWaveValidPoint() - 1;
				string szParam = "";

				//////////////////////////////////////////////////
				// ファイルに各条件を書き込む
				//////////////////////////////////////////////////
				clWriter.WriteLine("");
				// The Trace, Start and Stop lines come before the points. Stop uses the wavelength
				// at the last valid index, not the last array element.
				szParam = GetParamString(m_ParamLib.GetParameter(DocParam.Trace));
				clWriter.WriteLine(string.Format("{0},{1}", "Trace", szParam));
				szParam = String.Format( "{0:" + FORMAT_WL_PARAM + "}", dTrace[0] );
				clWriter.WriteLine(string.Format("{0},{1},nm", "Start", szParam));
				szParam = String.Format( "{0:" + FORMAT_WL_PARAM + "}", dTrace[nPosition] );
				clWriter.WriteLine(string.Format("{0},{1},nm", "Stop", szParam));

				for ( int i = 0 ; i <= nPosition ; i++ ) {
					// Each row is wavelength,level. For example, 1550.12 with a scaled level of
					// 0.00123 gives 1550.120000,1.2300E-003.
					szParam = String.Format( "{0:" + FORMAT_WL + "},{1:0.0000E000}", dTrace[i], buf[i] * dParam );
					clWriter.WriteLine( szParam );			//書き込み
				}
			}
		}

		/// <summary>
		/// Waveformファイルに条件を書き込む
		/// </summary>
		/// <param name="clWriter"> 書き込む情報を保持した変数 </param>
		private void WriteFifthDataWDM(StreamWriter clWriter)
		{
			string	szLine		= "";


			// Nothing is written unless the active trace's saved data is valid; by then the
			// caller's blank line has already been written.
			if(m_ActiveTrace.IsSaveRecallValid())
			{
				// Fetches the latest WDM result so the rows match the current analysis.
				m_wdmData = WDMResultMgr.GetInstance().GetResultWDM();
				// [slice level]
				clWriter.WriteLine(string.Format("{0},{1:0.0},{2},{3:0.00},{4}",
													m_ParamLib.GetParameter( DocParam.SliceLevelAtdB ).strTitle,
													m_ParamLib.GetParamDouble( DocParam.SliceLevelAtdB ),
													"dB",
													m_wdmData.DoubleSliceLevel,
													"dBm"));



				// [Peak Count]
				clWriter.WriteLine(string.Format("{0},{1},",	"Peak Count",
																m_wdmData.PeakCount));

				// [Signal Parameter]
				clWriter.WriteLine(this.GetSignalParameterString());

				// [Noise Parameter]
				clWriter.WriteLine(this.GetNoiseParameterString());

				//-------------------------------- Resolution / Normalize Label --------------------------------//
				long mainPeakRange	= m_ParamLib.GetParamValue(DocParam.ResolutionRangefor) ;
				// A resolution range of 0 appends the normalising resolution with one decimal and
				// nm. Any other value appends two empty cells so the line keeps the same width.
				szLine = string.Format("Resolution Normalize,{0}",
										GetParamString(m_ParamLib.GetParameter( DocParam.ResolutionRangefor )));

				if(mainPeakRange == 0) {
					double res	= m_ParamLib.GetParamDouble(DocParam.ResolutionAtWDM);
					szLine += string.Format(",{0:0.0},{1}", res, "nm");
				}else{
					szLine += ",,";
				}

				clWriter.WriteLine(szLine);

				// [Noise Position]
				if(1 == m_ParamLib.GetParamValue(DocParam.NoiseModeWDM))	{
					// Noise mode 1 writes Off followed by an empty unit cell. Otherwise the noise
					// wavelength is written with two decimals.
					szLine = "Off,";
				}else{
					szLine = string.Format("{0:0.00},nm",m_ParamLib.GetParamDouble(DocParam.NoiseLambdaWDM));
				}
				clWriter.WriteLine("{0},{1}", "Noise Position",
											  szLine);

				// [Gain Vari]
				clWriter.WriteLine(string.Format("{0},{1:0.00},{2}",
													"Gain Vari",
													m_wdmData.DoubleGainVal,
													"dB"));

				// [Peak Information]
				clWriter.WriteLine(HEADER_WDM);

				// PeakCount drives the loop, so Detail must hold at least that many entries.
				ResultWDMDetail[] detail = m_wdmData.Detail;
				for ( int i = 0 ; i < m_wdmData.PeakCount ; i++ ) {
					szLine = "";
					// Each row holds the index counted from 1, wavelength, frequency in THz,
					// level, SNR, an L/R cell and the spacing to the previous peak. Every value is
					// followed by its unit cell.
					double freq	= m_ParamLib.ConvertWlToFreqT(detail[i].DoubleWave);

					szLine = string.Format("{0},",(i+1));
					szLine += string.Format("{0:" + FORMAT_WL + "},nm,", detail[i].DoubleWave);	//波長
					szLine += string.Format("{0:###0.0###},THz,",freq);//周波数 THz
					szLine += string.Format("{0:#0.0#},dBm,", detail[i].DoubleLevel);// レベル　dBm
					// An SNR at or below -999 counts as absent and leaves the value cell blank.
					// The #.## format prints nothing for an SNR of exactly 0 and drops the leading
					// zero, so 0.5 prints as .5.
					if ( detail[i].DoubleSNR > -999.0 ) { // S/N比 dB
						szLine += string.Format("{0:#.##},{1},", detail[i].DoubleSNR, "dB");
					}
					else {
						szLine += string.Format(",{0},", "dB");
					}

					// The L/R cell is filled only when WDMNoiseMode is 0. MainPeakWave 0, 1 and 2
					// give L, R and A; any other value gives an empty cell.
					if ( m_ParamLib.GetParamValue(DocParam.WDMNoiseMode) == 0 )//L/R OFF
					{
						switch(detail[i].MainPeakWave)
						{
							case 0:
								szLine += "L,"; 
								break; 
							case 1:
								szLine += "R,"; 
								break;
							case 2:
								szLine += "A,"; 
								break;
							default:
								szLine += ",";
								break;
						}
					}else {
						szLine += ",";//OFFの時は文字無し。スペースもなし
					}

					// Spacing is measured from the previous row's peak, so the first row always
					// gets 0 nm and 0 GHz. Wavelength spacing is current minus previous: 1550.8
					// after 1550.0 prints 0.800000.
					if(i > 0) {
						double DoubleWaveFreq1 = m_ParamLib.ConvertWlToFreqG( detail[i-1].DoubleWave);
						double DoubleWaveFreq2 = m_ParamLib.ConvertWlToFreqG( detail[i].DoubleWave);

						double wlSpacing = detail[i].DoubleWave - detail[i-1].DoubleWave;				//波長スペーシング
						// Frequency spacing comes from GetFreqDiff on the two GHz values and is
						// written with one decimal.
						double freq2 = m_ParamLib.GetFreqDiff(DoubleWaveFreq1, DoubleWaveFreq2, 1);

						szLine += string.Format("{0:" + FORMAT_WL + "},nm,", wlSpacing);//波長スペーシングnm
						szLine += string.Format("{0:###0.0},{1}",freq2, "GHz");//周波数スペーシング
					}else{
						szLine += string.Format("{0:" + FORMAT_WL + "},nm,", 0d);//波長
						szLine += string.Format("{0:###0.0},{1}",0d, "GHz");//周波数スペーシング
					}

					clWriter.WriteLine(szLine);
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="clWriter"></param>
		private void WriteFifthDataOptAmpMulti(StreamWriter clWriter)
		{
			string szLine;

 
			// Guarded by the same saved-data check as the WDM block; the amplifier result is
			// fetched again on the next line.
			if(m_ActiveTrace.IsSaveRecallValid())
			{
				m_optAmpMultiData = OptAmpMultiResultMgr.GetInstance().GetResultOptAmpMulti();

				//IIS Mode
				clWriter.WriteLine(string.Format("{0},{1}",
													"IIS Method",
													GetParamString(m_ParamLib.GetParameter( DocParam.OptampIISmode))));
				// This branch tests OptampIISMethod. A value of 1 writes the fitting span, masked
				// span and fitting curve; any other value writes the noise position settings.
				if ( m_ParamLib.GetParamValue(DocParam.OptampIISMethod) == (long)1 )// Curve Fitting
				{
					//---------------------- Fitting Span ----------------------//
					if ( m_ParamLib.GetParamValue(DocParam.OptAmpFitting) == (long)0 )// 自動((データ中心))
					{
						// A fitting value of 0 writes Auto(Center). Any other value writes the
						// guard span in nm with two decimals.
						clWriter.WriteLine(string.Format("{0},{1}",	"Fitting Span",	"Auto(Center)"));
					}
					else
					{
						clWriter.WriteLine(string.Format("{0},{1:0.00},nm", "Fitting Span", m_ParamLib.GetParamDouble( DocParam.OptampGuardSpan )));
					}

					//---------------------- Masked Span ----------------------//
					clWriter.WriteLine(string.Format("{0},{1:0.00},nm", "Masked Span", m_ParamLib.GetParamDouble( DocParam.OptAmpMaskSpan )));

					//---------------------- Fitting curve ----------------------//
					clWriter.WriteLine(string.Format("{0},{1}", "Fitting Curve", GetParamString( m_ParamLib.GetParameter(DocParam.OptAmpNoisePosition))));
				}
				else // Interpolation
				{
					//slice_mode
					if ( m_ParamLib.GetParamValue(DocParam.OptampNoiseMode) == 0 )// Auto(Truncate)
					{
						// Noise modes 0, 1 and 2 each write one Noise Position line. Any other
						// mode writes none, so the block is one line shorter.
						clWriter.WriteLine(string.Format("{0},{1}",
															 "Noise Position",
															 "Auto(Center)"));
					}
					else if ( m_ParamLib.GetParamValue(DocParam.OptampNoiseMode) == 1 )// Auto(Resolution)
					{
						decimal df_resolution = (decimal)0.0;
						long res = m_ParamLib.GetParamValue( DocParam.OptampRes );
						// The selection parameter is found by adding the OptampRes value to
						// OptBpfSel0. That value must therefore stay within the run of consecutive
						// selection parameters.
						long dataSel = m_ParamLib.GetParamValue( DocParam.OptBpfSel0 + res );
						// Selections 0 to 6 map to fixed values written with two decimals:
						// selection 3 prints 0.65 and selection 0 prints 2.20. Any other selection
						// keeps 0 and prints 0.00.
						switch( dataSel ) {
						case 0: df_resolution = (decimal)2.2; break;
						case 1: df_resolution = (decimal)1.3; break;
						case 2: df_resolution = (decimal)0.8; break;
						case 3: df_resolution = (decimal)0.65; break;
						case 4: df_resolution = (decimal)0.6; break;
						case 5: df_resolution = (decimal)0.53; break;
						case 6: df_resolution = (decimal)0.5; break;
						}
						clWriter.WriteLine(string.Format("{0},{1},{2:0.00},nm",
															 "Noise Position",
															 "Auto(Res)",
															 df_resolution
														 )
										  );
					}
					else if ( m_ParamLib.GetParamValue(DocParam.OptampNoiseMode) == 2 )// ON
					{
						clWriter.WriteLine(string.Format("{0},{1:0.00},nm",
															 "Noise Position",
															 m_ParamLib.GetParamDouble( DocParam.OptampLambda )
														 )
										  );
					}

				}

				// The slice line pairs the relative setting in dB with the absolute slice level
				// from the result in dBm.
				clWriter.WriteLine(string.Format("{0},{1:0.00},{2},{3:0.00},{4}",
														"S. Level",
														m_ParamLib.GetParamDouble( DocParam.OptampsliceA ),
														"dB",
														m_optAmpMultiData.DoubleSliceLevel,
														"dBm"));

				// The Cut Level line appears only when OptampAbsCutValue is 1.
				if ( m_ParamLib.GetParamValue(DocParam.OptampAbsCutValue) == (long)1 )
				{
					clWriter.WriteLine(string.Format("{0},{1:0.0},{2}", "Cut Level", m_ParamLib.GetParamDouble( DocParam.OptampRelCutLevel ), "dB"));
				}

				clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Search Threshold", m_ParamLib.GetParamDouble( DocParam.OptampThreshold ), "dB"));
				clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Pin", m_ParamLib.GetParamDouble( DocParam.OptampLevelIn ), "dB"));
				clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Pout", m_ParamLib.GetParamDouble( DocParam.OptampLevelOut ), "dB"));
				clWriter.WriteLine(string.Format("{0},{1}", "NF Select", GetParamString(m_ParamLib.GetParameter( DocParam.OptampNFMethodSelect ))));
				clWriter.WriteLine(string.Format("{0},{1:0.000}", "NF Cal", m_ParamLib.GetParamDouble( DocParam.OptampNFVal )));
				clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Opt. BPF lvl Cal", m_ParamLib.GetParamDouble( DocParam.OptampMeasBPFLvl), "dB"));
				clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Opt. BPF BW", m_ParamLib.GetParamDouble( DocParam.OptampMeasBPFBW), "dB"));
				clWriter.WriteLine(string.Format("{0},{1}", "Actual Resolution", GetParamString(m_ParamLib.GetParameter( DocParam.OptampOptAmpResolution))));


				// A gain slope or gain variation at or below -999 counts as absent. Its value cell
				// is left blank but its unit cell is kept.
				if ( m_optAmpMultiData.DoubleGainSlope > -999.0 ) {
					clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Gain Slope", m_optAmpMultiData.DoubleGainSlope, "dB/nm"));
				}
				else {
					clWriter.WriteLine(string.Format("{0},{1},{2}", "Gain Slope", "", "dB/nm"));
				}

				if ( m_optAmpMultiData.DoubleGainVari > -999.0 ) {
					clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Gain Vari", m_optAmpMultiData.DoubleGainVari, "dB"));
				}
				else {
					clWriter.WriteLine(string.Format("{0},{1},{2}", "Gain Vari", "", "dB"));
				}

				// ヘッダ部出力
				clWriter.WriteLine(string.Format(HEADER_OAM, GetParamString(m_ParamLib.GetParameter( DocParam.OptampNFMethodSelect))));

				// ピーク情報
				ResultOptAmpMultiDetail[] detailOut = m_optAmpMultiData.DetailOut;
				// One row per peak from DetailOut; PeakCount must not exceed its length.
				for ( int i = 0 ; i < m_optAmpMultiData.PeakCount ; i++ ) {
					szLine = string.Format("{0},",(i+1));
					szLine += string.Format("{0:" + FORMAT_WL + "},nm,", detailOut[i].DoubleWave);	//波長

					szLine += string.Format("{0:0.00},{1},", detailOut[i].DoublePinLevel, "dBm");		//MEAS OUT
					szLine += string.Format("{0:0.00},{1},", detailOut[i].DoublePoutLevel, "dBm");		//REF OUT

					// ASE, gain and NF use -999 as their absent marker, while resolution uses
					// -120. An absent value leaves a blank cell but keeps its unit cell.
					if ( detailOut[i].DoubleASELevelRes > -999.0 ) {
						szLine += string.Format("{0:0.00},{1},", detailOut[i].DoubleASELevelRes, "dBm");	//ASE
					}
					else {
						szLine += string.Format(",{0},", "dBm");
					}

					if ( detailOut[i].DoubleRes > -120.0 ) {
						szLine += string.Format("{0:0.000},{1},", detailOut[i].DoubleRes, "nm");				//RES
					}
					else {
						szLine += string.Format(",{0},", "nm");
					}

					if ( detailOut[i].DoubleGain > -999.0 ) {
						szLine += string.Format("{0:0.00},{1},", detailOut[i].DoubleGain, "dB");			//GAIN
					}
					else {
						szLine += string.Format(",{0},", "dB");
					}

					if ( detailOut[i].DoubleNF > -999.0 ) {
						// The NF cell ends the row without a trailing comma.
						szLine += string.Format("{0:0.00},{1}", detailOut[i].DoubleNF, "dB");				//NF
					}
					else {
						szLine += string.Format(",{0}", "dB");
					}

					// CSV書き出し
					clWriter.WriteLine(szLine);
				}
			}
		}


		/// <summary>
		/// Writes the WDM FLT result for the active trace, but only when its saved data is valid.
		/// Settings come first, then one row per filter peak. The FreqWL parameter selects
		/// wavelength or frequency units.
		/// </summary>
		private void WriteFifthDataWDMFlt(StreamWriter clWriter)
		{
			string szLine;
			if(!m_ActiveTrace.IsSaveRecallValid()) {
				return;
			}
			m_wdmFltData = WDMFLTResultMgr.GetInstance().GetResultWDMFLT();

			// FreqWL 0 keeps wavelength units. Any other value converts spans, positions and
			// widths to frequency.
			bool unitflg_freq = (m_ParamLib.GetParamValue(DocParam.FreqWL) == 0 ? false : true);

			// [slice level]
			clWriter.WriteLine(string.Format("{0},{1:0.0},{2},{3:0.00},{4}",
												m_ParamLib.GetParameter( DocParam.SliceLevelBtdB ).strTitle,
												m_ParamLib.GetParamDouble( DocParam.SliceLevelBtdB ),
												"dB",
												m_wdmFltData.DoubleSliceLevel,
												"dBm"));

			// [IIN Level]
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}",
												m_ParamLib.GetParameter( DocParam.FLT_IINLevel  ).strTitle,
												m_ParamLib.GetParamDouble( DocParam.FLT_IINLevel ),
												"dB"));

			// [Peak Search Method]
			string peakStr = string.Empty;
			// Search logic 0, 1 and 2 map to Peak, Threshold and RMS. Any other value writes an
			// empty cell.
			switch ( m_ParamLib.GetParamValue(DocParam.FLT_PeakSearchLogic) ) {
				case 0: peakStr = "Peak";		break;
				case 1: peakStr = "Threshold";	break;
				case 2:	peakStr = "RMS";		break;
			}
			clWriter.WriteLine(string.Format("{0},{1}",
												m_ParamLib.GetParameter( DocParam.FLT_PeakSearchLogic ).strTitle,
												peakStr
												));

			// [Cut Level]
			if (peakStr.Equals("Threshold") || peakStr.Equals("RMS")) {
				// Only Threshold and RMS write a relative cut level, so Peak or an unknown logic
				// omits this line.
				clWriter.WriteLine(string.Format("{0},{1:0.0},{2}",
													"Cut Level",
													m_ParamLib.GetParamDouble( DocParam.FLT_RelativeCutLevel ),
													"dB"));
			}

			// [Threshold Wavelength Cut Level A]
			clWriter.WriteLine(string.Format("{0},{1:0.0},{2}",
												"Threshold Wavelength Cut Level A",
												m_ParamLib.GetParamDouble( DocParam.FLT_ThresholdWlCutLevelA ),
												"dB"));
			// [Threshold Wavelength Cut Level B]
			clWriter.WriteLine(string.Format("{0},{1:0.0},{2}",
												"Threshold Wavelength Cut Level B",
												m_ParamLib.GetParamDouble( DocParam.FLT_ThresholdWlCutLevelB ),
												"dB"));

			// [BW Definition Method]
			string BandwidthStr = string.Empty;
			// Values other than 0 and 1 leave the method cell empty.
			switch ( m_ParamLib.GetParamValue(DocParam.FLT_BandwidthDefMethod) ) {
				case 0: BandwidthStr = "BW";	break;
				case 1: BandwidthStr = "Pass Band";	break;
			}
			clWriter.WriteLine(string.Format("{0},{1}",
												m_ParamLib.GetParameter( DocParam.FLT_BandwidthDefMethod ).strTitle,
												BandwidthStr));

			// [BW Cut Level A]
			clWriter.WriteLine(string.Format("{0},{1:0.0},{2}",
												"BW Cut Level A",
												m_ParamLib.GetParamDouble( DocParam.FLT_XdBBandwidthA ),
												"dB"));

			// [BW Cut Level B]
			clWriter.WriteLine(string.Format("{0},{1:0.0},{2}",
												"BW Cut Level B",
												m_ParamLib.GetParamDouble( DocParam.FLT_XdBBandwidthB ),
												"dB"));

			// In frequency mode each span is passed through ConvertWlToFreqG, and the unit cell
			// follows the same flag.
			double passBandSpan = m_ParamLib.GetParamDouble( DocParam.FLT_XdBBandwidthSpan );
			if(unitflg_freq) { passBandSpan = m_ParamLib.ConvertWlToFreqG(passBandSpan);}
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}",
												  "Pass Band Span",
												  passBandSpan,
												  unitflg_freq==false?"nm":"GHz"));

			// [Peak Selection Method]
			string PeakSelectionStr = string.Empty;
			switch ( m_ParamLib.GetParamValue(DocParam.FLT_PeakSelectionMethod) ) {
				case 0: PeakSelectionStr = "Point"; break;
				case 1: PeakSelectionStr = "ΣPower"; break;
			}
			clWriter.WriteLine(string.Format("{0},{1}",
												m_ParamLib.GetParameter( DocParam.FLT_PeakSelectionMethod  ).strTitle,
												PeakSelectionStr));

			// [Signal Span]
			double signalSpan = m_ParamLib.GetParamDouble(DocParam.FLT_SignalSpan );
			if(unitflg_freq) { signalSpan = m_ParamLib.ConvertWlToFreqG(signalSpan);}
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}",
												"Signal Span",
												signalSpan,
												unitflg_freq==false?"nm":"GHz"));

			// [Ripple Span]
			double rippleSpan = m_ParamLib.GetParamDouble(DocParam.FLT_RippleSpan );
			if(unitflg_freq) { rippleSpan = m_ParamLib.ConvertWlToFreqG(rippleSpan);}
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}",
												"Ripple Span",
												rippleSpan,
												unitflg_freq==false?"nm":"GHz"));



			// ヘッダ部出力
			if(unitflg_freq) {
				// The header must match the unit choice, because the row values below switch
				// between wavelength and frequency on the same flag.
				clWriter.WriteLine(HEADER_WDMFIL_GHZ);
			} else {
				clWriter.WriteLine(HEADER_WDMFIL);
			}


			// ピーク情報
			double freq;
			// tempFreq carries the previous channel's position for the spacing column. It holds
			// GHz when frequency units are on and nm otherwise.
			double tempFreq = 0;
			string unit_str = "nm";
			ResultWDMFLTDetail[] detail = m_wdmFltData.FltDetail;
			for ( int i = 0 ; i < m_wdmFltData.PeakCount ; i++ ) {
				szLine = "";

				szLine = string.Format("{0},",(i+1));
				// The channel position is written either as stored or converted to THz.
				freq = detail[i].DblCHWl;
				if(unitflg_freq) {
					freq = m_ParamLib.ConvertWlToFreqT(freq);
					unit_str = "THz";
				}
				else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:###0.0###},{1},",freq, unit_str);	//波長

				// Spacing for the first peak is 0. In frequency mode it is the previous GHz value
				// minus the current one; in wavelength mode it is the current nm value minus the
				// previous one, so 1550.0 then 1550.8 gives 0.8.
				double transFreq = 0.0;
				if(unitflg_freq) {
					unit_str = "GHz";
					if(i>0) {
						double temp = m_ParamLib.ConvertWlToFreqG(detail[i].DblCHWl);
						transFreq = tempFreq - temp;
					}
				}
				else {
					unit_str = "nm";
					if(i>0) {
						transFreq = freq - tempFreq;
					}
				}
				szLine += string.Format("{0:###0.0###},{1},",transFreq, unit_str);

				if(unitflg_freq) {
					// Saved only after the spacing has been computed, so the next row compares
					// against this channel.
					tempFreq = m_ParamLib.ConvertWlToFreqG(detail[i].DblCHWl);
				}
				else {
					tempFreq = freq;
				}

				freq = detail[i].DblPKWl;
				if(unitflg_freq) {
					freq = m_ParamLib.ConvertWlToFreqT(freq);
					unit_str = "THz";
				}
				else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:###0.0###},{1},", freq, unit_str);

				freq = detail[i].DblCHLvl;
				szLine += string.Format("{0:##0.0#},{1},", freq, "dBm");

				// In frequency mode the stored bandwidth is replaced by the GHz difference of its
				// two edge wavelengths, first edge minus second. In wavelength mode the stored
				// width is written as is.
				freq = detail[i].DblXdBBW;
				if(unitflg_freq) {
					unit_str = "GHz";
					double fromFreq = m_ParamLib.ConvertWlToFreqG(detail[i].DblXdBBWLambda1);
					double toFreq   = m_ParamLib.ConvertWlToFreqG(detail[i].DblXdBBWLambda2);
					freq = fromFreq - toFreq;
				}
				else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:#0.0###},{1},", freq, unit_str);

				freq = detail[i].DblYdBBW;
				if(unitflg_freq) {
					unit_str = "GHz";
					double fromFreq = m_ParamLib.ConvertWlToFreqG(detail[i].DblYdBBWLambda1);
					double toFreq   = m_ParamLib.ConvertWlToFreqG(detail[i].DblYdBBWLambda2);
					freq = fromFreq - toFreq;
				}
				else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:#0.0###},{1},", freq, unit_str);

				// The two cut-level positions get the same THz conversion as the channel and peak
				// positions.
				freq = detail[i].DblMdBWl;
				if(unitflg_freq) {
					freq = m_ParamLib.ConvertWlToFreqT(freq);
					unit_str = "THz";
				}
				else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:###0.0###},{1},", freq, unit_str);

				freq = detail[i].DblNdBWl;
				if(unitflg_freq) {
					freq = m_ParamLib.ConvertWlToFreqT(freq);
					unit_str = "THz";
				}else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:###0.0###},{1},", freq, unit_str);

				freq = detail[i].DblPKLvl;
				szLine += string.Format("{0:##0.0#},{1},", freq, "dBm");

				// Every row, including the final Ripple cell, ends with a trailing comma.
				freq = detail[i].DblRipple;
				szLine += string.Format("{0:##0.0#},{1},", freq, "dB");

				// CSV書き出し
				clWriter.WriteLine(szLine);
			}
		}

		/// <summary>
		/// Waveformファイルにファイルヘッダを書き込む
		/// </summary>
		/// <param name="clWriter"> 書き込む情報を保持した変数 </param>
		private void WriteFileHeader(StreamWriter clWriter)
		{
			/////////////////////
			// 変数定義
			/////////////////////
			string szName = "";
			string szLine = "";

			// Any exception here is swallowed, so a header failure leaves header lines missing but
			// the save continues.
			try
			{
				// AddComma adds a comma only after a non-empty string, so the lines come out as
				// File,<name>, and Date/Time,<stamp>, each with a trailing comma.
				// m_szNoPathFileName must already be set.
				szName = "File";
				szName += AddComma(szName);
				szName += m_szNoPathFileName;
				szName += AddComma(szName);
				clWriter.WriteLine(szName);

				szLine = "Date/Time";
				szLine += AddComma(szLine);
				// The timestamp is taken when the header is written, with a two-digit year and
				// minute precision.
				DateTime clDateTime = DateTime.Now;
				szLine += clDateTime.ToString("yy-MM-dd/HH:mm");
				szLine += AddComma(szLine);
				clWriter.WriteLine(szLine);
			}
			catch
			{

			}
		}

		#region Waveform system data export
		/// <summary>
		/// Writes every non-blank trace into one file: the settings for each trace, then the point
		/// data side by side, then the active trace's analysis result. Error mode, error reporting,
		/// closing and the completion message follow the same rules as WriteWaveformDataActive.
		/// </summary>
		public ReturnStatus WriteWaveformDataAll(string szFileName)
		{
			ReturnStatus blResult = ReturnStatus.NG;

			//ドライブが見つからないエラー制御のモード退避
			uint mode = FileControl.SetErrorMode(
					FileControl.SEM_FAILCRITICALERRORS
					);

			StreamWriter clWriter = null;
			int errNo = 0;//W#518対応
			bool blSaveFlag = false;
			// Set only when the trace selected by DocParam.Trace has valid saved data. Without it
			// no result block is written.
			bool blActiveTraceValid = false;
            // traceTypeState[i] marks trace i as having valid saved data. The section writers use
            // it to decide which traces get point data.
            bool[] traceTypeState = new bool[10] { false, false, false, false, false, false, false, false, false, false};
			// Holds exactly one entry for each trace index 0 to 9, either a loaded TraceData or
			// null, so later code can index it by trace number.
			ArrayList traceData = new ArrayList();
			try {
				GetDeviceNameAndFileName( szFileName, ref m_szDeviceName, ref m_szNoPathFileName );

				clWriter = new StreamWriter( szFileName, false, Encoding.Default );

                
                // All ten traces are scanned in index order. Blank types and invalid saves both
                // store null, which keeps the positions aligned.
                for (int i = 0; i < 10; i++)
                {
                    if (m_ParamLib.GetValueTraceType((OsaClassLibrary.TraceIndex)i) != (long)OsaClassLibrary.TraceTypeList.TraceTypeList_Blank)
                    {
                        TraceData tempData = new TraceData(i);

                        if (tempData != null)
                        {
                            // Disposed before loading, as in the constructor; ReadSaveDatas then
                            // receives it by reference.
                            tempData.Dispose();
                            m_BaseDoc.MeasureCtrl.ReadSaveDatas(i, false, ref tempData);

                            if (tempData.IsSaveRecallValid())
                            {
                                traceData.Add(tempData);
                                traceTypeState[i] = true;
                                // Compares the loop index with the DocParam.Trace value to detect
                                // the active trace.
                                if (i == m_ParamLib.GetParamValue(DocParam.Trace))
                                {
                                    blActiveTraceValid = true;
                                }
                            }
                            else
                            {
                                traceData.Add(null);
                            }
                        }
                    }
                    else
                    {
                        traceData.Add(null);
                    }
                }
				//ファイルヘッダ出力
				WriteFileHeader( clWriter );

				// After a blank line come the settings for every non-blank trace, then another
				// blank line and the point table.
				clWriter.WriteLine("");
				WriteConditionParameter( clWriter, ref traceTypeState, ref traceData);

				//空行
				clWriter.WriteLine("");
				WriteTraceData( clWriter, ref traceTypeState, ref traceData);

				//アプリケーションデータ出力
				if ( blActiveTraceValid ) {
					// Uses the same AppKind choice as the single-trace export. Each block opens
					// with a Trace line naming the active trace.
					if ( m_ParamLib.GetParamValue( DocParam.AppKind ) == (long)6 ) {//WDM
						clWriter.WriteLine("");
						WriteAppDataWDM( clWriter );
					}
					else if ( m_ParamLib.GetParamValue( DocParam.AppKind ) == (long)8 ) {//OPT.AMP（Multi）
						clWriter.WriteLine("");
						WriteAppDataOptAmpMulti( clWriter );
					}
					else if ( m_ParamLib.GetParamValue( DocParam.AppKind ) == (long)9 ) {//WDM FLT
						clWriter.WriteLine("");
						WriteAppDataWDMFlt( clWriter );
					}
				}

				blResult = ReturnStatus.OK;
			}
			catch
			{
				// Same error path as the single-trace export: the result stays NG and a save error
				// message is chosen from the Win32 error number.
				errNo = Marshal.GetLastWin32Error();
				ErrorControl.SendError( OSACommonDef.GetFileSaveErrorMessageCode( errNo ) );
			}
			finally {
				// W#518対応
				if ( clWriter != null && errNo == 0 ) {
					clWriter.Close();
					blSaveFlag = true;
				}

				//ドライブが見つからないエラー制御のモード再書き込み
				FileControl.SetErrorMode( mode );
                
				// データトレースデータクラスのコレクションを破棄する
                traceData.Clear();
                // Drops the references to the loaded trace buffers before the forced collection.
                traceData = null;
				GC.Collect();
			}

			if ( blResult == ReturnStatus.OK ) {
				if ( blSaveFlag ) {
					//保存完了メッセージを送る
					SendSaveCompleteMessage();
				}
			}

			return blResult;
		}

		/// <summary>
		/// Waveformファイルに条件を書き込む
		/// </summary>
		/// <param name="clWriter"> 書き込む情報を保持した変数 </param>
		private void WriteConditionParameter(StreamWriter clWriter, ref bool[] writeTrace, ref ArrayList traceArray)
		{
			/////////////////////
			// 変数定義
			/////////////////////

			string	szLine		= string.Empty;
			string	szParam		= string.Empty;
			string	szUnit		= string.Empty;
			double	dParam		= double.MinValue;
			double[] clWaveData = null;
			long lPosition = 0;

			//////////////////////////////////////////////////
			// ファイルに各条件を書き込む
			//////////////////////////////////////////////////
			for ( int i = 0; i < 10; i++ ) {
				// Every non-blank trace gets a settings block, even when its saved data is
				// invalid. Only the Start and Stop lines at the end depend on valid data.
				if ( m_ParamLib.GetValueTraceType((OsaClassLibrary.TraceIndex)i) != (long)OsaClassLibrary.TraceTypeList.TraceTypeList_Blank ) {
					OsaClassLibrary.TraceIndex trace = (OsaClassLibrary.TraceIndex)i;

					// The trace letter is 'A' plus the index, so index 0 prints A and index 9
					// prints J.
					clWriter.WriteLine( "Trace,{0}", (char)('A' + i) );
					dParam = m_ParamLib.GetDoubleCenterWavelength(trace);
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamCenterWavelength( trace ));
					clWriter.WriteLine( "Center Wavelength," + "{0:" + FORMAT_WL_PARAM + "},{1}", dParam, szUnit );

					dParam = m_ParamLib.GetDoubleSpanWavelength( trace );
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamSpanWavelength( trace ));
					clWriter.WriteLine( "Span Wavelength," + "{0:" + FORMAT_WL_PARAM + "},{1}", dParam, szUnit );

					dParam = m_ParamLib.GetDoubleStartWavelength( trace );
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamStartWavelength( trace ));
					clWriter.WriteLine( "Start Wavelength," + "{0:" + FORMAT_WL_PARAM + "},{1}", dParam, szUnit );

					dParam = m_ParamLib.GetDoubleStopWavelength( trace );
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamStopWavelength( trace ));
					clWriter.WriteLine( "Stop Wavelength," + "{0:" + FORMAT_WL_PARAM + "},{1}", dParam, szUnit );

					szParam= m_ParamLib.GetParamValueinAirVacuum( trace ).GetQryString()[0];
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamValueinAirVacuum( trace ));
					clWriter.WriteLine( "Value In Air/Vacuum," + "{0},{1}",  szParam, szUnit );

					szParam= m_ParamLib.GetParamOpticalAttenueter( trace ).GetQryString()[0];
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamOpticalAttenueter( trace ));
					clWriter.WriteLine( "Optical Attenuater," + "{0},{1}",  szParam, szUnit );

					// Resolution, VBW and Smooth are parsed exactly as in WriteThirdData, with the
					// same suffix rules and the same exceptions on unexpected strings.
					szParam= m_ParamLib.GetParamResolution( trace ).GetQryString()[0];
					szParam = szParam.Substring(0, szParam.Length -2);
					szUnit = "nm";
					clWriter.WriteLine( "Resolution," + "{0},{1}", szParam, szUnit );

					dParam = m_ParamLib.GetDoubleActualResolution( trace );
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamActualResolution( trace ));
					clWriter.WriteLine( "Actual Resolution," + "{0:0.000},{1}", dParam, szUnit );

					szParam= m_ParamLib.GetParamVBW( trace ).GetQryString()[0];
					if(szParam.EndsWith(" Fast")) {
						szUnit = "Hz,Fast";
						szParam = szParam.Replace(" Fast", "");
					} else {
						szUnit = "Hz";
					}
					int tempNum = 0;
					int offsetLen = 0;
					switch(szParam.Substring(szParam.Length-3, 1))
					{
						case "k":
							tempNum = 1000;
							offsetLen = 3;
							break;
						case "M":
							tempNum = 1000000;
							offsetLen = 3;
							break;
						default:
							tempNum = 1;
							offsetLen = 2;
							break;
					}
					szParam = (int.Parse(szParam.Substring( 0, szParam.Length - offsetLen)) * tempNum).ToString();
					clWriter.WriteLine( "VBW," + "{0},{1}",  szParam, szUnit );

					if ( m_ParamLib.GetValuePointAverageOnOff( trace ) == 1 ) {
						szLine = "Off,";
					}
					else {
						dParam = m_ParamLib.GetDoublePointAverage( trace );
						szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamPointAverage( trace ));

						szLine = String.Format( "{0:###0},{1}", dParam, szUnit );
					}
					clWriter.WriteLine( "Point Average,{0}", szLine );

					dParam = m_ParamLib.GetDoubleSweepAverage( trace );
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamSweepAverage( trace ));
					clWriter.WriteLine( "Sweep Average," + "{0:###0},{1}", dParam, szUnit );

					szParam= m_ParamLib.GetParamSmooth( trace ).GetQryString()[0];
					szUnit = "";
					if(szParam.Substring(szParam.Length -2, 2).Equals("pt"))
					{ 
						szParam = szParam.Substring(0, szParam.Length -2);
						szUnit = "pt";
					}
					clWriter.WriteLine( "Smooth," + "{0},{1}", szParam, szUnit );

					szParam= m_ParamLib.GetParamSamplingPoints( trace ).GetQryString()[0];
					szParam = szParam.Substring(0, szParam.Length -2);
					szUnit = "pt";
					clWriter.WriteLine( "Sampling Points," + "{0},{1}",  szParam, szUnit );

					szParam= m_ParamLib.GetParamTraceType( trace ).GetQryString()[0];
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamTraceType( trace ));
					clWriter.WriteLine( "Trace Type," + "{0},{1}",  szParam, szUnit );

					szParam= m_ParamLib.GetParamTraceStrageMode( trace ).GetQryString()[0];
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamTraceStrageMode( trace ));
					clWriter.WriteLine( "Trace Storage Mode," + "{0},{1}",  szParam, szUnit );

					// IsActTraceCalc takes no trace index, so every trace block makes the same
					// choice between real operands and dashes.
					if ( m_ParamLib.IsActTraceCalc() ) {
						szParam= m_ParamLib.GetParamCaluclateTrace1( trace ).GetQryString()[0];
						szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamCaluclateTrace1( trace ));
						clWriter.WriteLine( "Trace Calculate Trace 1,{0},{1}",  szParam, szUnit );

						szParam= m_ParamLib.GetParamCaluclateTrace2( trace ).GetQryString()[0];
						szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamCaluclateTrace2( trace ));
						clWriter.WriteLine( "Trace Calculate Trace 2,{0},{1}",  szParam, szUnit );
					}
					else {
						szParam= m_ParamLib.GetParamCaluclateTrace1( trace ).GetQryString()[0];
						szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamCaluclateTrace1( trace ));
						clWriter.WriteLine( "Trace Calculate Trace 1,-,{0}",  szUnit );

						szParam= m_ParamLib.GetParamCaluclateTrace2( trace ).GetQryString()[0];
						szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamCaluclateTrace2( trace ));
						clWriter.WriteLine( "Trace Calculate Trace 2,-,{0}",  szUnit );
					}

					szParam= m_ParamLib.GetParamDynamicRange( trace ).GetQryString()[0];
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamDynamicRange( trace ));
					clWriter.WriteLine( "Dynamic Range," + "{0},{1}",  szParam, szUnit );


					//-------------------------------- Ext-Trigger --------------------------------//
					if ( m_ParamLib.GetValueExtTrigDelayMode( OsaClassLibrary.TraceIndex.TRACE_A) == 1 ) {
						szLine = "Off,";
					}
					else {
						dParam = m_ParamLib.GetDoubleExtTrigDelayTime( trace );
						szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamExtTrigDelayTime( trace ));

						szLine = String.Format( "{0:0.000000},{1}", dParam, szUnit );
					}
					clWriter.WriteLine( "Ext-Trigger,{0}", szLine );

					//-------------------------------- Interval Time --------------------------------//
					dParam = m_ParamLib.GetDoubleIntervalTime( trace );
					// Same interval rule as the single-trace export: values below 1 print Off.
					if ( dParam < 1 ) {
						szLine = "Off,";
					}
					else {
						szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamIntervalTime( trace ));

						szLine = String.Format( "{0:###0},{1}", dParam, szUnit );
					}
					clWriter.WriteLine( "Interval Time,{0}", szLine );

					szParam= m_ParamLib.GetParamMMMode( trace ).GetQryString()[0];
					szUnit = m_ParamLib.GetParamUnit(m_ParamLib.GetParamMMMode( trace ));
					clWriter.WriteLine( "MM Mode," + "{0},{1}",  szParam, szUnit );

                    // Start and Stop are written only for traces with valid saved data. The last
                    // index is that trace's valid point count minus one.
                    if (writeTrace[i])
					{
						// 表示点と出力点が１点違うので書き換える
						clWaveData = m_BaseDoc.TraceDatas.GetTraceData(trace).GetWLDatas();
						// traceArray is indexed by trace number, which is why the loader keeps
						// exactly one entry per index.
						lPosition = ((TraceData)traceArray[i]).GatCsvWaveValidPoint() - 1;
						szParam = String.Format( "{0:" + FORMAT_WL_PARAM + "}", clWaveData[0] );
						clWriter.WriteLine(string.Format("{0},{1},nm", "Start", szParam));
						szParam = String.Format( "{0:" + FORMAT_WL_PARAM + "}", clWaveData[lPosition] );
						clWriter.WriteLine(string.Format("{0},{1},nm", "Stop", szParam));
					}
				}
			}
		}

		/// <summary>
		/// Waveformファイルにトレースデータを書き込む
		/// </summary>
		/// <param name="clWriter"> 書き込む情報を保持した変数 </param>
		private void WriteTraceData(StreamWriter clWriter, ref bool[] writeTrace, ref ArrayList traceArray)
		{
			/////////////////////
			// 変数定義
			/////////////////////
			long nPosition = 0;
            // name and line start as null so that the first field gets no leading comma. Each
            // later append adds a separator first.
            string name = null;
            string line = null;

			// Builds a Wavelength(X),Level(X) pair for each valid trace, so valid A and C give
			// Wavelength(A),Level(A),Wavelength(C),Level(C). The same pass finds the largest last
			// index among them.
			for (int i = 0; i <10; i++)
            {
				if (writeTrace[i])
                {
					name += name == null ? "" : ",";
					name += string.Format("Wavelength({0}),Level({0})" ,(char)('A' + i));

					TraceData tempTrace = (TraceData)traceArray[i];
					if (nPosition < tempTrace.GatCsvWaveValidPoint() - 1)
                    {
						nPosition = tempTrace.GatCsvWaveValidPoint() - 1;
                    }
				}
			}

			// With no valid trace, the header line is skipped.
			if (name != null)
			{
				clWriter.WriteLine(name);
			}

			// 出力データ
			double dParam = m_ParamLib.GetParamDouble( DocParam.ValueInAirVacuum);
			// Same 10^(d/10) level factor as WriteFourthData, shared by every trace column.
			dParam = Math.Pow(10, dParam / 10);

			TraceData tempTraceData;
			double clWave;
			double clLevel;
			// Rows run from 0 through the largest last index. With no valid trace, nPosition stays
			// 0 and the single pass writes nothing, because line stays null.
			for (int i = 0; i <= nPosition; i++)
			{
			
				line = null;
                for (int j = 0; j < 10; j++)
                {
                    if (writeTrace[j])
                    {
						tempTraceData = (TraceData)traceArray[j];
						// Each point's wavelength comes from the document's trace data for index j
						// and its level from the loaded save, read one point at a time.
						clWave = m_BaseDoc.TraceDatas.GetTraceData((OsaClassLibrary.TraceIndex)j).GetWLData(i);
						clLevel = tempTraceData.GetSaveData(i);

						line += line == null ? "" : ",";
						line += string.Format("{0:" + FORMAT_WL + "},{1:0.0000E000}", clWave, clLevel * dParam);

                    }
                }
				if (line != null)
				{
                    clWriter.WriteLine(line);
				}
			}
		}

		/// <summary>
		/// Waveformファイルに条件を書き込む
		/// </summary>
		/// <param name="clWriter"> 書き込む情報を保持した変数 </param>
		private void WriteAppDataWDM(StreamWriter clWriter)
		{
			// Same WDM block as WriteFifthDataWDM, except that it starts with a Trace line. It
			// does not test IsSaveRecallValid itself; the caller's active-trace flag takes that
			// role.
			m_wdmData = WDMResultMgr.GetInstance().GetResultWDM();
			string	szLine		= "";

			// The active trace index is added to 'A' to give the letter, so index 2 prints C.
			clWriter.WriteLine("Trace,{0}", (char)('A' + (int)m_ParamLib.IsActiveTrace()));

			// [slice level]
			clWriter.WriteLine(string.Format("{0},{1:0.0},{2},{3:0.00},{4}",
												m_ParamLib.GetParameter( DocParam.SliceLevelAtdB ).strTitle,
												m_ParamLib.GetParamDouble( DocParam.SliceLevelAtdB ),
												"dB",
												m_wdmData.DoubleSliceLevel,
												"dBm"));



			// [Peak Count]
			clWriter.WriteLine(string.Format("{0},{1},",	"Peak Count",
															m_wdmData.PeakCount));

			// [Signal Parameter]
			clWriter.WriteLine(this.GetSignalParameterString());

			// [Noise Parameter]
			clWriter.WriteLine(this.GetNoiseParameterString());

			//-------------------------------- Resolution / Normalize Label --------------------------------//
			long mainPeakRange	= m_ParamLib.GetParamValue(DocParam.ResolutionRangefor) ;
			szLine = string.Format("Resolution Normalize,{0}",
									GetParamString(m_ParamLib.GetParameter( DocParam.ResolutionRangefor )));

			if(mainPeakRange == 0) {
				double res	= m_ParamLib.GetParamDouble(DocParam.ResolutionAtWDM);
				szLine += string.Format(",{0:0.0},{1}", res, "nm");
			}else{
				szLine += ",,";
			}

			clWriter.WriteLine(szLine);

			// [Noise Position]
			if(1 == m_ParamLib.GetParamValue(DocParam.NoiseModeWDM))	{
				szLine = "Off,";
			}else{
				szLine = string.Format("{0:0.00},nm",m_ParamLib.GetParamDouble(DocParam.NoiseLambdaWDM));
			}
			clWriter.WriteLine("{0},{1}", "Noise Position",
										  szLine);

			// [Gain Vari]
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}",
												"Gain Vari",
												m_wdmData.DoubleGainVal,
												"dB"));

			// [Peak Information]
			clWriter.WriteLine(HEADER_WDM);

			ResultWDMDetail[] detail = m_wdmData.Detail;
			// Rows are built exactly as in the single-trace WDM block, including the -999 SNR
			// marker and the first-row spacing of 0.
			for ( int i = 0 ; i < m_wdmData.PeakCount ; i++ ) {
				szLine = "";
				double freq	= m_ParamLib.ConvertWlToFreqT(detail[i].DoubleWave);

				szLine = string.Format("{0},",(i+1));
				szLine += string.Format("{0:" + FORMAT_WL + "},nm,", detail[i].DoubleWave);	//波長
				szLine += string.Format("{0:###0.0###},THz,",freq);//周波数 THz
				szLine += string.Format("{0:#0.0#},dBm,", detail[i].DoubleLevel);// レベル　dBm
				if ( detail[i].DoubleSNR > -999.0 ) { // S/N比 dB
					szLine += string.Format("{0:#.##},{1},", detail[i].DoubleSNR, "dB");
				}
				else {
					szLine += string.Format(",{0},", "dB");
				}

				if ( m_ParamLib.GetParamValue(DocParam.WDMNoiseMode) == 0 )//L/R OFF
				{
					switch(detail[i].MainPeakWave)
					{
						case 0:
							szLine += "L,"; 
							break; 
						case 1:
							szLine += "R,"; 
							break;
						case 2:
							szLine += "A,"; 
							break;
						default:
							szLine += ",";
							break;
					}
				}else {
					szLine += ",";//OFFの時は文字無し。スペースもなし
				}

				if(i > 0) {
					double DoubleWaveFreq1 = m_ParamLib.ConvertWlToFreqG( detail[i-1].DoubleWave);
					double DoubleWaveFreq2 = m_ParamLib.ConvertWlToFreqG( detail[i].DoubleWave);

					double wlSpacing = detail[i].DoubleWave - detail[i-1].DoubleWave;				//波長スペーシング
					double freq2 = m_ParamLib.GetFreqDiff(DoubleWaveFreq1, DoubleWaveFreq2, 1);

					szLine += string.Format("{0:" + FORMAT_WL + "},nm,", wlSpacing);//波長スペーシングnm
					szLine += string.Format("{0:###0.0},{1}",freq2, "GHz");//周波数スペーシング
				}else{
					szLine += string.Format("{0:" + FORMAT_WL + "},nm,", 0d);//波長
					szLine += string.Format("{0:###0.0},{1}",0d, "GHz");//周波数スペーシング
				}

				clWriter.WriteLine(szLine);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="clWriter"></param>
		private void WriteAppDataOptAmpMulti(StreamWriter clWriter)
		{
			string szLine;

			// Fetches the current amplifier result. Apart from the leading Trace line, the output
			// matches WriteFifthDataOptAmpMulti line for line.
			m_optAmpMultiData = OptAmpMultiResultMgr.GetInstance().GetResultOptAmpMulti();

			clWriter.WriteLine("Trace,{0}", (char)('A' + (int)m_ParamLib.IsActiveTrace()));

			//IIS Mode
			clWriter.WriteLine(string.Format("{0},{1}",
												"IIS Method",
												GetParamString(m_ParamLib.GetParameter( DocParam.OptampIISmode))));
			if ( m_ParamLib.GetParamValue(DocParam.OptampIISMethod) == (long)1 )// Curve Fitting
			{
				//---------------------- Fitting Span ----------------------//
				if ( m_ParamLib.GetParamValue(DocParam.OptAmpFitting) == (long)0 )// 自動((データ中心))
				{
					clWriter.WriteLine(string.Format("{0},{1}",	"Fitting Span",	"Auto(Center)"));
				}
				else
				{
					clWriter.WriteLine(string.Format("{0},{1:0.00},nm", "Fitting Span", m_ParamLib.GetParamDouble( DocParam.OptampGuardSpan )));
				}

				//---------------------- Masked Span ----------------------//
				clWriter.WriteLine(string.Format("{0},{1:0.00},nm", "Masked Span", m_ParamLib.GetParamDouble( DocParam.OptAmpMaskSpan )));

				//---------------------- Fitting curve ----------------------//
				clWriter.WriteLine(string.Format("{0},{1}", "Fitting Curve", GetParamString( m_ParamLib.GetParameter(DocParam.OptAmpNoisePosition))));
			}
			else // Interpolation
			{
				//slice_mode
				if ( m_ParamLib.GetParamValue(DocParam.OptampNoiseMode) == 0 )// Auto(Truncate)
				{
					clWriter.WriteLine(string.Format("{0},{1}",
														 "Noise Position",
														 "Auto(Center)"));
				}
				else if ( m_ParamLib.GetParamValue(DocParam.OptampNoiseMode) == 1 )// Auto(Resolution)
				{
					decimal df_resolution = (decimal)0.0;
					long res = m_ParamLib.GetParamValue( DocParam.OptampRes );
					// Same selection lookup as the single-trace block; selections outside 0 to 6
					// print 0.00.
					long dataSel = m_ParamLib.GetParamValue( DocParam.OptBpfSel0 + res );
					switch( dataSel ) {
					case 0: df_resolution = (decimal)2.2; break;
					case 1: df_resolution = (decimal)1.3; break;
					case 2: df_resolution = (decimal)0.8; break;
					case 3: df_resolution = (decimal)0.65; break;
					case 4: df_resolution = (decimal)0.6; break;
					case 5: df_resolution = (decimal)0.53; break;
					case 6: df_resolution = (decimal)0.5; break;
					}
					clWriter.WriteLine(string.Format("{0},{1},{2:0.00},nm",
														 "Noise Position",
														 "Auto(Res)",
														 df_resolution
													 )
									  );
				}
				else if ( m_ParamLib.GetParamValue(DocParam.OptampNoiseMode) == 2 )// ON
				{
					clWriter.WriteLine(string.Format("{0},{1:0.00},nm",
														 "Noise Position",
														 m_ParamLib.GetParamDouble( DocParam.OptampLambda )
													 )
									  );
				}

			}

			clWriter.WriteLine(string.Format("{0},{1:0.00},{2},{3:0.00},{4}",
													"S. Level",
													m_ParamLib.GetParamDouble( DocParam.OptampsliceA ),
													"dB",
													m_optAmpMultiData.DoubleSliceLevel,
													"dBm"));

			if ( m_ParamLib.GetParamValue(DocParam.OptampAbsCutValue) == (long)1 )
			{
				clWriter.WriteLine(string.Format("{0},{1:0.0},{2}", "Cut Level", m_ParamLib.GetParamDouble( DocParam.OptampRelCutLevel ), "dB"));
			}

			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Search Threshold", m_ParamLib.GetParamDouble( DocParam.OptampThreshold ), "dB"));
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Pin", m_ParamLib.GetParamDouble( DocParam.OptampLevelIn ), "dB"));
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Pout", m_ParamLib.GetParamDouble( DocParam.OptampLevelOut ), "dB"));
			clWriter.WriteLine(string.Format("{0},{1}", "NF Select", GetParamString(m_ParamLib.GetParameter( DocParam.OptampNFMethodSelect ))));
			clWriter.WriteLine(string.Format("{0},{1:0.000}", "NF Cal", m_ParamLib.GetParamDouble( DocParam.OptampNFVal )));
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Opt. BPF lvl Cal", m_ParamLib.GetParamDouble( DocParam.OptampMeasBPFLvl), "dB"));
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Opt. BPF BW", m_ParamLib.GetParamDouble( DocParam.OptampMeasBPFBW), "dB"));
			clWriter.WriteLine(string.Format("{0},{1}", "Actual Resolution", GetParamString(m_ParamLib.GetParameter( DocParam.OptampOptAmpResolution))));


			if ( m_optAmpMultiData.DoubleGainSlope > -999.0 ) {
				clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Gain Slope", m_optAmpMultiData.DoubleGainSlope, "dB/nm"));
			}
			else {
				clWriter.WriteLine(string.Format("{0},{1},{2}", "Gain Slope", "", "dB/nm"));
			}

			if ( m_optAmpMultiData.DoubleGainVari > -999.0 ) {
				clWriter.WriteLine(string.Format("{0},{1:0.00},{2}", "Gain Vari", m_optAmpMultiData.DoubleGainVari, "dB"));
			}
			else {
				clWriter.WriteLine(string.Format("{0},{1},{2}", "Gain Vari", "", "dB"));
			}

			// ヘッダ部出力
			clWriter.WriteLine(string.Format(HEADER_OAM, GetParamString(m_ParamLib.GetParameter( DocParam.OptampNFMethodSelect))));

			// ピーク情報
			ResultOptAmpMultiDetail[] detailOut = m_optAmpMultiData.DetailOut;
			for ( int i = 0 ; i < m_optAmpMultiData.PeakCount ; i++ ) {
				szLine = string.Format("{0},",(i+1));
				szLine += string.Format("{0:" + FORMAT_WL + "},nm,", detailOut[i].DoubleWave);	//波長

				szLine += string.Format("{0:0.00},{1},", detailOut[i].DoublePinLevel, "dBm");		//MEAS OUT
				szLine += string.Format("{0:0.00},{1},", detailOut[i].DoublePoutLevel, "dBm");		//REF OUT

				if ( detailOut[i].DoubleASELevelRes > -999.0 ) {
					szLine += string.Format("{0:0.00},{1},", detailOut[i].DoubleASELevelRes, "dBm");	//ASE
				}
				else {
					szLine += string.Format(",{0},", "dBm");
				}

				if ( detailOut[i].DoubleRes > -120.0 ) {
					szLine += string.Format("{0:0.000},{1},", detailOut[i].DoubleRes, "nm");				//RES
				}
				else {
					szLine += string.Format(",{0},", "nm");
				}

				if ( detailOut[i].DoubleGain > -999.0 ) {
					szLine += string.Format("{0:0.00},{1},", detailOut[i].DoubleGain, "dB");			//GAIN
				}
				else {
					szLine += string.Format(",{0},", "dB");
				}

				if ( detailOut[i].DoubleNF > -999.0 ) {
					szLine += string.Format("{0:0.00},{1}", detailOut[i].DoubleNF, "dB");				//NF
				}
				else {
					szLine += string.Format(",{0}", "dB");
				}

				// CSV書き出し
				clWriter.WriteLine(szLine);
			}
		}


		/// <summary>
		/// All-traces version of the WDM FLT block, opening with a Trace line. Settings, headers
		/// and columns match WriteFifthDataWDMFlt, but in frequency mode the spacing column is
		/// computed from THz values.
		/// </summary>
		private void WriteAppDataWDMFlt(StreamWriter clWriter)
		{
			string szLine;
			m_wdmFltData = WDMFLTResultMgr.GetInstance().GetResultWDMFLT();

			clWriter.WriteLine("Trace,{0}", (char)('A' + (int)m_ParamLib.IsActiveTrace()));

			bool unitflg_freq = (m_ParamLib.GetParamValue(DocParam.FreqWL) == 0 ? false : true);

			// [slice level]
			clWriter.WriteLine(string.Format("{0},{1:0.0},{2},{3:0.00},{4}",
												m_ParamLib.GetParameter( DocParam.SliceLevelBtdB ).strTitle,
												m_ParamLib.GetParamDouble( DocParam.SliceLevelBtdB ),
												"dB",
												m_wdmFltData.DoubleSliceLevel,
												"dBm"));

			// [IIN Level]
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}",
												m_ParamLib.GetParameter( DocParam.FLT_IINLevel  ).strTitle,
												m_ParamLib.GetParamDouble( DocParam.FLT_IINLevel ),
												"dB"));

			// [Peak Search Method]
			string peakStr = string.Empty;
			switch ( m_ParamLib.GetParamValue(DocParam.FLT_PeakSearchLogic) ) {
				case 0: peakStr = "Peak";		break;
				case 1: peakStr = "Threshold";	break;
				case 2:	peakStr = "RMS";		break;
			}
			clWriter.WriteLine(string.Format("{0},{1}",
												m_ParamLib.GetParameter( DocParam.FLT_PeakSearchLogic ).strTitle,
												peakStr
												));

			// [Cut Level]
			if (peakStr.Equals("Threshold") || peakStr.Equals("RMS")) {
				clWriter.WriteLine(string.Format("{0},{1:0.0},{2}",
													"Cut Level",
													m_ParamLib.GetParamDouble( DocParam.FLT_RelativeCutLevel ),
													"dB"));
			}

			// [Threshold Wavelength Cut Level A]
			clWriter.WriteLine(string.Format("{0},{1:0.0},{2}",
												"Threshold Wavelength Cut Level A",
												m_ParamLib.GetParamDouble( DocParam.FLT_ThresholdWlCutLevelA ),
												"dB"));
			// [Threshold Wavelength Cut Level B]
			clWriter.WriteLine(string.Format("{0},{1:0.0},{2}",
												"Threshold Wavelength Cut Level B",
												m_ParamLib.GetParamDouble( DocParam.FLT_ThresholdWlCutLevelB ),
												"dB"));

			// [BW Definition Method]
			string BandwidthStr = string.Empty;
			switch ( m_ParamLib.GetParamValue(DocParam.FLT_BandwidthDefMethod) ) {
				case 0: BandwidthStr = "BW";	break;
				case 1: BandwidthStr = "Pass Band";	break;
			}
			clWriter.WriteLine(string.Format("{0},{1}",
												m_ParamLib.GetParameter( DocParam.FLT_BandwidthDefMethod ).strTitle,
												BandwidthStr));

			// [BW Cut Level A]
			clWriter.WriteLine(string.Format("{0},{1:0.0},{2}",
												"BW Cut Level A",
												m_ParamLib.GetParamDouble( DocParam.FLT_XdBBandwidthA ),
												"dB"));

			// [BW Cut Level B]
			clWriter.WriteLine(string.Format("{0},{1:0.0},{2}",
												"BW Cut Level B",
												m_ParamLib.GetParamDouble( DocParam.FLT_XdBBandwidthB ),
												"dB"));

			double passBandSpan = m_ParamLib.GetParamDouble( DocParam.FLT_XdBBandwidthSpan );
			if(unitflg_freq) { passBandSpan = m_ParamLib.ConvertWlToFreqG(passBandSpan);}
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}",
												  "Pass Band Span",
												  passBandSpan,
												  unitflg_freq==false?"nm":"GHz"));

			// [Peak Selection Method]
			string PeakSelectionStr = string.Empty;
			switch ( m_ParamLib.GetParamValue(DocParam.FLT_PeakSelectionMethod) ) {
				case 0: PeakSelectionStr = "Point"; break;
				case 1: PeakSelectionStr = "ΣPower"; break;
			}
			clWriter.WriteLine(string.Format("{0},{1}",
												m_ParamLib.GetParameter( DocParam.FLT_PeakSelectionMethod  ).strTitle,
												PeakSelectionStr));

			// [Signal Span]
			double signalSpan = m_ParamLib.GetParamDouble(DocParam.FLT_SignalSpan );
			if(unitflg_freq) { signalSpan = m_ParamLib.ConvertWlToFreqG(signalSpan);}
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}",
												"Signal Span",
												signalSpan,
												unitflg_freq==false?"nm":"GHz"));

			// [Ripple Span]
			double rippleSpan = m_ParamLib.GetParamDouble(DocParam.FLT_RippleSpan );
			if(unitflg_freq) { rippleSpan = m_ParamLib.ConvertWlToFreqG(rippleSpan);}
			clWriter.WriteLine(string.Format("{0},{1:0.00},{2}",
												"Ripple Span",
												rippleSpan,
												unitflg_freq==false?"nm":"GHz"));



			// ヘッダ部出力
			if(unitflg_freq) {
				clWriter.WriteLine(HEADER_WDMFIL_GHZ);
			} else {
				clWriter.WriteLine(HEADER_WDMFIL);
			}


			// ピーク情報
			double freq;
			double tempFreq = 0;
			string unit_str = "nm";
			ResultWDMFLTDetail[] detail = m_wdmFltData.FltDetail;
			for ( int i = 0 ; i < m_wdmFltData.PeakCount ; i++ ) {
				szLine = "";

				szLine = string.Format("{0},",(i+1));
				freq = detail[i].DblCHWl;
				if(unitflg_freq) {
					freq = m_ParamLib.ConvertWlToFreqT(freq);
					unit_str = "THz";
				}
				else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:###0.0###},{1},",freq, unit_str);	//波長

				double transFreq = 0.0;
				if(unitflg_freq) {
					unit_str = "GHz";
					if(i>0) {
						// In frequency mode both values are in THz here, so the difference is
						// multiplied by 1000 to give GHz. For example, 194.1 THz before 194.0 THz
						// gives 0.1 × 1000, printed as 100.0.
						transFreq = (tempFreq - freq) * 1000;
					}
				}
				else {
					unit_str = "nm";
					if(i>0) {
						transFreq = freq - tempFreq;
					}
				}
				szLine += string.Format("{0:###0.0###},{1},",transFreq, unit_str);

				if(unitflg_freq) {
					// Stored in THz so it matches the next row's THz value.
					tempFreq = m_ParamLib.ConvertWlToFreqT(detail[i].DblCHWl);
				}
				else {
					tempFreq = freq;
				}

				freq = detail[i].DblPKWl;
				if(unitflg_freq) {
					freq = m_ParamLib.ConvertWlToFreqT(freq);
					unit_str = "THz";
				}
				else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:###0.0###},{1},", freq, unit_str);

				freq = detail[i].DblCHLvl;
				szLine += string.Format("{0:##0.0#},{1},", freq, "dBm");

				freq = detail[i].DblXdBBW;
				if(unitflg_freq) {
					unit_str = "GHz";
					double fromFreq = m_ParamLib.ConvertWlToFreqG(detail[i].DblXdBBWLambda1);
					double toFreq   = m_ParamLib.ConvertWlToFreqG(detail[i].DblXdBBWLambda2);
					freq = fromFreq - toFreq;
				}
				else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:#0.0###},{1},", freq, unit_str);

				freq = detail[i].DblYdBBW;
				if(unitflg_freq) {
					unit_str = "GHz";
					double fromFreq = m_ParamLib.ConvertWlToFreqG(detail[i].DblYdBBWLambda1);
					double toFreq   = m_ParamLib.ConvertWlToFreqG(detail[i].DblYdBBWLambda2);
					freq = fromFreq - toFreq;
				}
				else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:#0.0###},{1},", freq, unit_str);

				freq = detail[i].DblMdBWl;
				if(unitflg_freq) {
					freq = m_ParamLib.ConvertWlToFreqT(freq);
					unit_str = "THz";
				}
				else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:###0.0###},{1},", freq, unit_str);

				freq = detail[i].DblNdBWl;
				if(unitflg_freq) {
					freq = m_ParamLib.ConvertWlToFreqT(freq);
					unit_str = "THz";
				}else {
					unit_str = "nm";
				}
				szLine += string.Format("{0:###0.0###},{1},", freq, unit_str);

				freq = detail[i].DblPKLvl;
				szLine += string.Format("{0:##0.0#},{1},", freq, "dBm");

				freq = detail[i].DblRipple;
				szLine += string.Format("{0:##0.0#},{1},", freq, "dB");

				// CSV書き出し
				clWriter.WriteLine(szLine);
			}
		}



		#endregion Waveform system data export

		/// <summary>
		/// 区切りのカンマを返す
		/// </summary>
		/// <param name="szData">書き込みデータ</param>
		/// <returns></returns>
		protected string AddComma(string szData)
		{
			// Returns a comma for any non-empty input and an empty string for empty input. A null
			// input throws when Length is read.
			string szComma="";

			if (szData.Length != 0)
			{
				szComma = ",";
			}


			return szComma;
		}

		/// <summary>
		/// デバイス名とファイル名を取得する
		/// </summary>
		/// <param name="szFullName"></param>
		/// <param name="szDeviceName"></param>
		/// <param name="szFileName"></param>
		private void GetDeviceNameAndFileName( string szFullName, ref string szDeviceName, ref string szFileName ) {
			// A null path leaves both outputs unchanged, so the previous save's names remain.
			// Otherwise the first two characters become the device part, so D:\data\w.csv gives D:
			// and w.csv; a shorter path throws.
			if ( szFullName != null ) {
				szDeviceName = szFullName.Substring( 0, 2 );
				szFileName = Path.GetFileName( szFullName );
			}
		}

		/// <summary>
		/// 保存完了メッセージ送信
		/// </summary>
		public void SendSaveCompleteMessage()
		{
			// The parameters are the device first, then the file name, both taken from the fields
			// set by the last save. Calling this before any save sends two empty strings.
			ArrayList clParam = new ArrayList();
			clParam.Add( m_szDeviceName );
			clParam.Add( m_szNoPathFileName );

			OSADocument osaDoc = m_BaseDoc;
			// The message type is ScFileParams and it is sent through the document's platform. The
			// as-cast to BaseSAObj must succeed, or the call fails with a null reference.
			ViewMsg clMsg = new ViewMsg();
			clMsg.SaViewMsgType = ViewMsgType.ScFileParams;
			clMsg.Obj = clParam;

			(osaDoc as BaseSAObj).SaPlatform.SendToView( clMsg );
		}

		/// <summary>
		/// パラメータIDから表示ストリング取得
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		private string GetParamString( ParamDef id ) {
			// Looks up the parameter object for the id and formats it with the ParamBase overload
			// below.
			return GetParamString( m_ParamLib.GetParameter( id ) );
		}

		/// <summary>
		/// パラメータクラスから表示ストリング取得
		/// </summary>
		/// <param name="param"></param>
		/// <returns></returns>
		private string GetParamString( ParamBase param ) {
			string str = "";

			if ( param is DocParamList ) {
				str = (param as DocParamList).GetQryString()[0];
			}

			// A numeric parameter divides its value by its resolution and prints one decimal with
			// its unit, so Value 155 with Resolution 10 gives 15.5,<unit>. A list parameter gives
			// its first query string; anything else gives its BaseValue text.
			if ( param is DocParamNum ) {
				// Both operands are doubles, so a resolution of 0 yields infinity or NaN instead
				// of throwing.
				double val	= (double)(param as DocParamNum).Value / (double)(param as DocParamNum).Resolution;
				str			= string.Format("{0:0.0},{1}", val, (param as DocParamNum).Unit);
			}
			else if (param is DocParamList) {
				str			= (param as DocParamList).GetQryString()[0];
			}
			else { 
				str			= param.BaseValue.ToString();
			}

			return str;
		}

		/// <summary>
		/// シグナルパラメータの文字列を返す
		/// </summary>
		/// <returns></returns>
		private string GetSignalParameterString() {
			// Builds one line with a fixed six cells after the label. Unused cells are padded with
			// empties so both modes line up, for example Signal Prmtr,<sel>,,,Point,,.
			string str = "Signal Prmtr,";

			string selStr			= GetParamString( DocParam.MinimumLocation );
			long selMode			= m_ParamLib.GetParamValue(DocParam.MinimumLocation);
			long signalCalcMode		= m_ParamLib.GetParamValue(DocParam.GetSigStripWidthAuto);

			// Location mode 0 writes only its display name. Any other mode adds the dB level with
			// one decimal.
			if ( selMode == 0 ) {
				str += string.Format("{0},{1},{2},", selStr, "", "");
			}
			else {
				double dbVal		= m_ParamLib.GetParamDouble( DocParam.MinimumLocationAtdB );
				str					+= string.Format("{0},{1:0.0},{2},", selStr, dbVal, "dB");
			}

			// A strip-width auto value of 0 writes Point. Any other value writes Sigma Power and
			// the width in nm with two decimals.
			if ( signalCalcMode == 0 ) {
				str += string.Format("{0},{1},{2}", "Point", "", "");
			}
			else {
				double spanVal		= m_ParamLib.GetParamDouble( DocParam.GetSigStripWidth );
				str					+= string.Format("{0},{1:0.00},{2}", "Sigma Power", spanVal, "nm");
			}

			return str;
		}

		/// <summary>
		/// ノイズパラメータの文字列を返す
		/// </summary>
		/// <returns></returns>
		private string GetNoiseParameterString() {
			// Noise mode 0 gives a short line with the mode and roughness cells. Other modes add
			// the left search mode, the calculation mode and then two or four values, so the line
			// width depends on both settings.
			string str					= "Noise Prmtr,";

			string noiseStr				= GetParamString( DocParam.WDMNoiseMode );
			long noiseMode				= m_ParamLib.GetParamValue( DocParam.WDMNoiseMode );
			long noiseCalcMode			= m_ParamLib.GetParamValue( DocParam.NoiseAutoCalcMode );

			if ( noiseMode == 0 ) {
				string noiseCalcModeStr = GetParamString( DocParam.Waveformroughness );
				str						+= string.Format("{0},{1}", noiseStr, noiseCalcModeStr);
			}
			else {
				string leftModeStr		= GetParamString( DocParam.LeftSearchLevelMode );
				string noisePtCalcStr	= GetParamString( DocParam.NoiseAutoCalcMode );

				str						+= string.Format("{0},{1},", noiseStr, leftModeStr);
				str						+= string.Format("{0},", noisePtCalcStr);

				// Calculation mode 0 writes the left and right positions. Any other value writes
				// four other values; all are printed with two decimals followed by nm.
				if ( noiseCalcMode == 0 ) {
					double posL			= m_ParamLib.GetParamDouble( DocParam.NoiseLeft );
					double posR			= m_ParamLib.GetParamDouble( DocParam.NoiseRight );

					str					+= string.Format("{0:0.00},{1},", posL, "nm");
					str					+= string.Format("{0:0.00},{1}", posR, "nm");
				}
				else {
					double noiseDBL		= m_ParamLib.GetParamDouble( DocParam.NoiseAtRight );
					double noiseDBR		= m_ParamLib.GetParamDouble( DocParam.NoiseAtLeft );
					double noisePosL	= m_ParamLib.GetParamDouble( DocParam.NoiseLeftdB );
					double noisePosR	= m_ParamLib.GetParamDouble( DocParam.NoiseRightdB );

					str					+= string.Format("{0:0.00},{1},", noiseDBL, "nm");
					str					+= string.Format("{0:0.00},{1},", noiseDBR, "nm");
					str					+= string.Format("{0:0.00},{1},", noisePosL, "nm");
					str					+= string.Format("{0:0.00},{1}", noisePosR, "nm");
				}
			}

			return str;

		}


	}
}
