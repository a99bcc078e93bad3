/*
 * Writes trace waveforms into the XML of a save file and reads them back, building on the
 * SaveRecall base, and adds parameter recall and a hardware-option check. On save, each selected
 * trace is read into one of ten TraceData buffers, and each valid buffer becomes a TraceIndex
 * element named A to J holding one WaveData string of concatenated Base64 doubles. On recall,
 * TraceIndex elements are matched by name and their WaveData is decoded into TraceCollection,
 * while other elements go to the base reader. Dispose releases the ten buffers.
 */
using System;
using System.Xml;
using System.Collections;
using System.Diagnostics;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
	/// <summary>
	/// Summary description for OSASaveRecall.
	/// </summary>
	public class OSASaveRecall : SaveRecall, IDisposable
	{
		#region ‰p‚ê‚½Œ^

		#endregion

		#region ”z—ñ
		/// <summary>
		/// Both sizes count 12 characters per point: the initial capacity holds 501 points, and the
		/// maximum holds 50001, the length of the buffer TraceWaveSave fills.
		/// </summary>
		private const int				WAVE_CAPACITY				=	6012;
		private const int				WAVE_MAX_CAPACITY			=	600012;

		/// <summary>
		/// A double takes 8 bytes, and the Base64 form of 8 bytes is 12 characters including one
		/// padding sign. Each point therefore takes exactly 12 characters, so recall can split the
		/// text every 12 characters.
		/// </summary>
		private const int				CHAR_PAR_DATA				=	12;					// 1Point Ps•¶Žš”
		private const int				BYTE_PAR_DATA				=	8;					// 1Point PsByteÅ
		
		#endregion

		#region –¼Ì

		private const string			TRACE						=	"Trace";
		private const string			TRACE_INDEX					=	"TraceIndex";
		private const string			TRACE_INDEX_NAME			=	"Name";
		private	const string			TRACE_PARAMETERS			=	"Parameters";
		private	const string			TRACE_WAVEDATA				=	"WaveData";
		#endregion

		#region •Ï

		private OSADocument				m_OSADoc					=	null;
		private DocParamLib				m_ParamLib					=	null;
		private TraceData[]				m_TraceData					=	null;
		private long[]					m_CallDelegateParams		=	new long[0];
		/// <summary>
		/// Names for trace indexes 0 to 9. Recall compares against them with case-sensitive string
		/// equality, so their order decides which trace a name restores.
		/// </summary>
		private string[]				m_strTraceIndex				=	{"A", "B", "C", "D", "E", "F", "G", "H", "I", "J"};

		private	const double			W_TO_mW						=	1000.0;				// 1000
		private string					m_TraceIndex				=	string.Empty;
		#endregion

		#region ƒRƒ“ƒXƒgƒ‰ƒNƒ^EƒfƒXƒgƒ‰ƒNƒ^

		public OSASaveRecall() : base()
		{
		}

		/*************************
				ZXRXgN^
		**************************/
		public OSASaveRecall(Platform platform, ParamBaseDoc[] Param, BaseAppInfo AppInfo)
			: base(platform, Param, AppInfo)
		{
			m_OSADoc =	OSADocument.Instance();
			Initialize();
		}

		#endregion
		#region Š÷•ký\

		// Š‘¢\
		private void Initialize()
		{
			m_ParamLib	=	DocParamLib.GetInstance();
			// One buffer for each trace index, matching the ten names and the ten-step loops used
			// in saving and disposal.
			m_TraceData =	new TraceData[10];
			for(int i=0;i<10;i++)
			{
				m_TraceData[i]	=	new TraceData(i);
			}
		}

		#endregion

		#region ƒpƒuƒŠƒbƒNƒƒ\ƒbƒh
		protected override void WriteApplicationRootImpl(XmlTextWriter writer, bool SaveType)
		{	// PROTECTEDƒƒ\ƒbƒh

			// The case is chosen by the document's SaveType; the SaveType argument is only passed
			// on. CURRENT_TRACE saves the active trace, ALL_TRACE tries all ten, and any other
			// type writes no Trace element.
			switch(m_OSADoc.SaveType)
			{
				case (long)OsaClassLibrary.SAVE_RECALL_TYPE.CURRENT_TRACE:
					writer.WriteStartElement(TRACE);
					TraceDatasSave(writer,SaveType,m_ParamLib.IsActiveTrace());
					writer.WriteEndElement();
					break;
				case (long)OsaClassLibrary.SAVE_RECALL_TYPE.ALL_TRACE:
					writer.WriteStartElement(TRACE);
					for(int i=0;i<10;i++)
					{
						TraceDatasSave(writer,SaveType,(TraceIndex)i);
					}
					writer.WriteEndElement();
					break;	
				default:
					break;
			}
		}

		/// <summary>
		/// A trace whose type is OFF, or whose read-back data is not valid for saving, is skipped
		/// with a true result and leaves no TraceIndex element. An exception is logged and asserted
		/// and returns false.
		/// </summary>
		private bool TraceDatasSave(XmlTextWriter writer, bool SaveType,TraceIndex traceIndex)
		{// PRIVATEƒƒ\ƒbƒh‚É•ÏX‚·‚é
			try
			{
				//
				//	ƒgƒŒ[ƒX”Ô†“¯Ž
				//
				if(m_ParamLib.GetValueTraceType(traceIndex)==(long)TRACE_CALCULATE.OFF)
				{
					return true;
				}
								
				//
				//	ƒf[ƒ^ƒZ[ƒuŠJŽn
				//			
				m_OSADoc.MeasureCtrl.ReadSaveDatas((int)traceIndex,false,ref m_TraceData[(int)traceIndex]);

				//
				//	ƒf[ƒ^—L‚è
				//	
				if(!m_TraceData[(int)traceIndex].IsSaveRecallValid())
				{
					return true;
				}

				//
				//	ƒŒƒmü
				//	
				writer.WriteStartElement(TRACE_INDEX);
				writer.WriteAttributeString(TRACE_INDEX_NAME,m_strTraceIndex[(int)traceIndex]);

				//
				//	”gŒ`
				//
				TraceWaveSave(writer,traceIndex);

				//
				//	ƒŒƒmI—¹
				//
				writer.WriteEndElement();		
			}
			catch(Exception e)
			{
				Debug.WriteLine(e.Message);
				Debug.WriteLine(e.StackTrace);
				Debug.Assert(false,"\nTracedatasSaveŽ¸”s\n");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Writes a Parameters element containing the per-trace parameters below plus the shared
		/// ACTIVE_TRACE parameter, each written by its own SavePrameter.
		/// </summary>
		private bool TraceParameterSave(XmlTextWriter writer, bool SaveType, TraceIndex traceIndex)
		{

			try
			{	// gWh
				writer.WriteStartElement(TRACE_PARAMETERS);

				((ParamBaseDoc)m_ParamLib.GetParamCenterWavelength(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamSpanWavelength(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamStartWavelength(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamStopWavelength(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamValueinAirVacuum(traceIndex)).SavePrameter(writer,SaveType);	
				((ParamBaseDoc)m_ParamLib.GetParamOpticalAttenueter(traceIndex)).SavePrameter(writer,SaveType);

				((ParamBaseDoc)m_ParamLib.GetParamResolution(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamActualResolution(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamVBW(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamPointAverage(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamSweepAverage(traceIndex)).SavePrameter(writer,SaveType);	
				((ParamBaseDoc)m_ParamLib.GetParamSmooth(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamSamplingPoints(traceIndex)).SavePrameter(writer,SaveType);

				((ParamBaseDoc)m_ParamLib.GetParameter(ParamDef.ACTIVE_TRACE)).SavePrameter(writer,SaveType);

				((ParamBaseDoc)m_ParamLib.GetParamTraceType(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamTraceStrageMode(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamCaluclateTrace1(traceIndex)).SavePrameter(writer,SaveType);
				((ParamBaseDoc)m_ParamLib.GetParamCaluclateTrace2(traceIndex)).SavePrameter(writer,SaveType);			
				((ParamBaseDoc)m_ParamLib.GetParamTraceDisplay(traceIndex)).SavePrameter(writer,SaveType);			

				((ParamBaseDoc)m_ParamLib.GetParamDynamicRange(traceIndex)).SavePrameter(writer,SaveType);			

				((ParamBaseDoc)m_ParamLib.GetParamExtTrigDelayMode(traceIndex)).SavePrameter(writer, SaveType);

				((ParamBaseDoc)m_ParamLib.GetParamExtTrigDelayTime(traceIndex)).SavePrameter(writer, SaveType);

				((ParamBaseDoc)m_ParamLib.GetParamIntervalTime(traceIndex)).SavePrameter(writer, SaveType);

				writer.WriteEndElement();		// whI—¹
			}
			catch(Exception e)
			{
				Debug.WriteLine(e.Message);
				Debug.WriteLine(e.StackTrace);
				Debug.Assert(false,"\nTraceParameterSaveŽ¸”s\n");
				return false;
			}
			return true;
		}

		private bool TraceWaveSave(XmlTextWriter writer, TraceIndex traceIndex)
		{
			try
			{	// gWh

				long startPoint	=0;
				// Points StartPoint through StopPoint are written, both ends inclusive. Example:
				// StartPoint 10 and StopPoint 12 give three points, 36 characters with no
				// separators. A negative StartPoint leaves the WaveData element empty.
				long	cal_StartPoint	=m_TraceData[(int)traceIndex].StartPoint;
				long	cal_StopPoint	=m_TraceData[(int)traceIndex].StopPoint;

				double[]	waveData		=	new double[50001];
				m_TraceData[(int)traceIndex].GetSaveDatas(ref waveData);

				writer.WriteStartElement(TRACE_WAVEDATA);

				if (cal_StartPoint >= 0)
				{
					System.Text.StringBuilder	sb	=	new System.Text.StringBuilder(WAVE_CAPACITY,WAVE_MAX_CAPACITY);
				
					for(startPoint=cal_StartPoint;startPoint<=cal_StopPoint;startPoint++)
					{
						byte[]	binData	=BitConverter.GetBytes(waveData[startPoint]);

						sb.Append(Convert.ToBase64String(binData));
					}
				
					writer.WriteString(sb.ToString());
				}

				writer.WriteEndElement();		// TRACE_WAVEDATAI—¹
			}
			catch(Exception e)
			{
				Debug.WriteLine(e.Message);
				Debug.WriteLine(e.StackTrace);
				Debug.Assert(false,"\nTraceWaveSaveŽ¸”s\n");
				return false;
			}
			return true;
		}

		private bool TraceDataRecall(XmlTextReader reader, TraceIndex traceIndex)
		{			
			bool boolResult	=	true;

			// The reader starts on the TraceIndex start tag, and a single Read must land on
			// WaveData; otherwise the trace is not recalled and false is returned.
			boolResult	=	reader.Read();

			if(reader.Name==TRACE_WAVEDATA)
			{
				boolResult	=	TraceWaveRecall(reader,traceIndex);		// Šù¿‚ª‘¶ÝCº“VÏX
			}
			else
			{
				boolResult	=	false;
			}

			return boolResult;
		}
		/// <summary>
		/// Advances until the reader stands on the Parameters end tag. It returns false if the
		/// input ends first or reading throws.
		/// </summary>
		private bool TraceParameterSkip(XmlTextReader reader)
		{
			bool boolResult	=	true;
			
			try
			{
				while (boolResult)
				{	// gWh
					if(reader.Name==TRACE_PARAMETERS
						&&reader.NodeType==XmlNodeType.EndElement)
					{	// gWhI—¹
						break;
					}
					boolResult	=	reader.Read();
				}
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.Message);
				Debug.WriteLine(ex.StackTrace);
				Debug.Assert(false,"\nTraceParameterSkipŽ¸”s\n");
				boolResult	=	false;
			}
			return boolResult;
		}

		private bool TraceWaveRecall(XmlTextReader reader, TraceIndex traceIndex)
		{
			bool boolResult	=	true;
			
			try
			{
				TraceCollection	traceCol		=	TraceCollection.GetInstance();

				string	waveData				=	reader.ReadString();
				// Integer division drops any tail shorter than 12 characters. Example: 36
				// characters give three doubles at indexes 0 to 2, and an empty element gives
				// zero.
				int		datasetCount			=	waveData.Length / CHAR_PAR_DATA;
				
				byte[]	buf						=	new byte[BYTE_PAR_DATA];
				
				double[]	datas				=	new double[datasetCount];

				for(int iCount=0; iCount<datasetCount;iCount++)
				{	// iCount1Set‚Ì
					buf						=	Convert.FromBase64String(waveData.Substring(iCount*CHAR_PAR_DATA,CHAR_PAR_DATA));

					datas[iCount]	=	BitConverter.ToDouble(buf,0);
				}
			
				// The decoded values go to the trace held by TraceCollection, not to m_TraceData,
				// which is used here only for saving.
				traceCol.GetTraceData(traceIndex).SetRecallDatas(0, datasetCount - 1,false,datas);
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.Message);
				Debug.WriteLine(ex.StackTrace);
				Debug.Assert(false,"\nTraceWaveRecallŽ¸”s\n");
				boolResult	=	false;
			}
			return boolResult;
		}

		#endregion

		#region ƒIƒ[ƒo[ƒ‰ƒCƒh
		protected override bool XmlReadNodeTypeElement(XmlTextReader reader, string aTagName)
		{
			bool boolResult	=	true;
			string xmlName = reader.Name;

			// Loops over consecutive TraceIndex elements. Any other element is passed once to the
			// base reader and ends the loop, and a missing Name attribute or a name outside A to J
			// stops the loop with the current result.
			while(boolResult)
			{
				if (xmlName == TRACE_INDEX
					&& reader.NodeType != XmlNodeType.EndElement)
				{	// AƒgƒŒ[ƒXƒ^ƒO
					string	traceIndex	=	reader.GetAttribute(TRACE_INDEX_NAME);
					if (traceIndex == null)
					{
						//^ªÓ«Ý‚ [o^³
						break;	//	Œ^ªÓ«Ý‚ 
					}

					bool	found	=	false;
					for(int i=0;i<10;i++)
					{					
						if(traceIndex==m_strTraceIndex[i])
						{	// ‚ ‚Á‚½
							found	=	true;

							// Two further Reads move past the trace's closing tags so that the
							// next element's name can be tested. The result of the last Read
							// becomes the loop condition and replaces the recall result.
							boolResult	=	TraceDataRecall(reader,(TraceIndex)i);

							boolResult	=	reader.Read();

							boolResult	=	reader.Read();						// TRACE_INDEX_END

							xmlName	=	reader.Name;
							break;
						}
					}

					if (!found)
					{
						break;
					}
				}
				else
				{
					boolResult	=	base.XmlReadNodeTypeElement(reader, aTagName);
					break;
				}
			}
			return boolResult;
		}

		/// <summary>
		/// Recalls only the first parameter whose save title equals the node name and stops the
		/// search there. The parameter is marked NORMAL_RECALL only during its recall, and success
		/// is recorded in RecallParam. A name that matches nothing leaves the result true.
		/// After-delegates run only for IDs that Array.BinarySearch finds in m_CallDelegateParams.
		/// </summary>
		protected override bool ReadParameters(string aNodeName, string aNodeVal)
		{
			bool	result	=	true;

			ParamBaseDoc[] ParamArray = m_OSADoc.SaParamArray;
			for(int i = 0; i < ParamArray.Length; i++)
			{
				if(ParamArray[i] != null
					&& ParamArray[i].strSaveTitle.CompareTo(aNodeName) == 0)
				{
					ParamArray[i].PresetRecallState	=	ParamBase.PresetState.NORMAL_RECALL;
					
					bool recallOk	=	ParamArray[i].RecallParameter(aNodeName, aNodeVal);
					if (!recallOk)
					{
						result	=	false;
					}
					else
					{
						RecallParam[i]	=	true;
					}

					ParamArray[i].PresetRecallState	=	ParamBase.PresetState.OFF;

					// tÈŒÀ‚½ËÐ@‚Š©‚¿‚à‚³‚ºŽÀs
					if(Array.BinarySearch(m_CallDelegateParams, ParamArray[i].ID) < 0)
					{	// E«Ý
						break;
					}

					ParamArray[i].DoAfterDelegates();

					break;
				}
			}

			return result;
		}

		protected override bool OnCheckHardOptionData(ArrayList HardOptData)
		{
			// The OSA-specific hardware option check runs only if the base check passes.
			bool result = base.OnCheckHardOptionData(HardOptData);

			if (result)
			{
				result = m_OSADoc.CheckOsaHardOptionData(HardOptData);
			}

			return result;
			
		}
		#endregion

		#region ƒeƒŒ[ƒVƒ‡ƒ“
		public void Dispose()
		{
			DisposeImpl();
		}

		/// <summary>
		/// Disposes and clears all ten trace buffers, then forces a garbage collection.
		/// </summary>
		protected virtual void DisposeImpl()
		{
			for(int i=0;i<10;i++)
			{
				m_TraceData[i].Dispose();
				m_TraceData[i]	=	null;
			}
			GC.Collect();
		}
		#endregion
	}
}
