/*
 * Answers the memory condition query with one trace's start wavelength, stop wavelength and
 * sampling point count, as "start,stop,points". For a normalised trace, the two source traces must
 * match in start, stop, sampling and air/vacuum correction, and neither may be of type 3. If they
 * do not, a fixed error triple is returned; if they do, the first source trace's settings are
 * reported. The OSA and non-OSA branches compute the same values, but only the non-OSA branch
 * passes the wavelengths through ConvertDB.
 */
using System;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	/// <summary> Memoryからのメモリ情報取得
	/// </summary>
	class ParseParamMemoryDC : ParseParamMemory
	{
		/// <summary> _ OSA本体のパラメータ
		/// </summary>
		protected ParamBaseDoc[] m_ParamArray;

		/// <summary> コンストラクタ
		/// </summary>
		/// <param name="id">    パラメータID</param>
		/// <param name="trace">指定トレース</param>
		public ParseParamMemoryDC(long id, TraceIndex trace) : base(id, trace)
		{
			// Taken from m_Osa.SaParamArray; a null array makes each query log an error and throw.
			m_ParamArray = m_Osa.SaParamArray;
		}

		/// <summary>クエリー文字列生成処理
		/// </summary>
		/// <param name="msg">メッセージ情報</param>
		/// <returns> クエリー文字列</returns>
		public override string GetQueryString(ref DocMsg msg)
		{
			if (getLanguageMode() == RemoteLanguage.Mode.LangOSA)
			{
				// Reused below for both the stop wavelength and the point count.
				long wavelengthpoints = 0;

				if (m_ParamArray == null)
				{
					this.OutputError(ErrorCode.EcNullReference);
					throw new Exception();
				}

				TraceIndex traceIndex = m_TraceIndex;
				//トレース正規化を行うかの判定
				if (m_ParamLib.GetValueTraceType(m_TraceIndex) == 2)
				{
					// The two source trace indices of a trace of type 2 come from the parameter
					// library and are cast straight to TraceIndex.
					TraceIndex calculateTraceA = (TraceIndex)m_ParamLib.GetValueCaluclateTrace1(m_TraceIndex);
					TraceIndex calculateTraceB = (TraceIndex)m_ParamLib.GetValueCaluclateTrace2(m_TraceIndex);

					long startWavelengthA = m_ParamLib.GetValueStartWavelength(calculateTraceA);
					long startWavelengthB = m_ParamLib.GetValueStartWavelength(calculateTraceB);
					long stopWavelengthA = m_ParamLib.GetValueStopWavelength(calculateTraceA);
					long stopWavelengthB = m_ParamLib.GetValueStopWavelength(calculateTraceB);
					long samplingA = m_ParamLib.GetSamplingPointsValue(calculateTraceA);
					long samplingB = m_ParamLib.GetSamplingPointsValue(calculateTraceB);
					long correctionA = m_ParamLib.GetValueValueinAirVacuum(calculateTraceA);
					long correctionB = m_ParamLib.GetValueValueinAirVacuum(calculateTraceB);

					//正規化を行う両トレースの比較に使用する項目がいずれかでも一致しない場合
					//または、比較元、比較対象いずれかのトレースが空トレースの場合はエラー
					if ((startWavelengthA != startWavelengthB) || ( stopWavelengthA != stopWavelengthB)
					 || ( samplingA != samplingB) ||(correctionA != correctionB )
					 || (m_ParamLib.GetValueTraceType(calculateTraceA) == 3)
					 || (m_ParamLib.GetValueTraceType(calculateTraceB) == 3))
					{
						// Any mismatch returns "-999.99,-999.99,-999" in place of the wavelengths
						// and count.
						return ("-999.99,-999.99,-999");
					}
					else
					{
						// On a match, the first source trace stands in for the normalised trace in
						// everything that follows.
						traceIndex = calculateTraceA;
					}
				}

				// Wavelengths are stored as integers in hundredths, so 155000 prints as "1550.00".
				decimal wavelength = (decimal)m_ParamLib.GetValueStartWavelength(traceIndex) / 100;
				string strRet = wavelength.ToString("0.00") + ",";				// PntStart
				wavelengthpoints = m_ParamLib.GetValueStopWavelength(traceIndex);
				wavelength = (decimal)wavelengthpoints / 100;
				strRet = strRet + wavelength.ToString("0.00") + ",";			// PntStop
				wavelengthpoints = m_ParamLib.GetSamplingPointsValue(traceIndex);
				// The point count is printed as an integer, with no trailing separator.
				strRet = strRet + wavelengthpoints.ToString("0");				// DatLen
				return strRet;
			}
			else
			{
                long pntstart = 0;
	            if (m_ParamArray == null)
	            {
	                this.OutputError(ErrorCode.EcNullReference);
	                throw new Exception();
	            }
				TraceIndex traceIndex = m_TraceIndex;
	            if (m_ParamLib.GetValueTraceType(m_TraceIndex) == 
					2) //トレース正規化を行うかの判定
	            {
                    TraceIndex calculateTraceA = 
						(TraceIndex)m_ParamLib.GetValueCaluclateTrace1(m_TraceIndex);	
                    TraceIndex calculateTraceB = 
						(TraceIndex)m_ParamLib.GetValueCaluclateTrace2(m_TraceIndex);

					long startWavelengthA = m_ParamLib.GetValueStartWavelength(calculateTraceA);
					long startWavelengthB = m_ParamLib.GetValueStartWavelength(calculateTraceB);
					long stopWavelengthA = m_ParamLib.GetValueStopWavelength(calculateTraceA);
					long stopWavelengthB = m_ParamLib.GetValueStopWavelength(calculateTraceB);
					long samplingA = m_ParamLib.GetSamplingPointsValue(calculateTraceA);
					long samplingB = m_ParamLib.GetSamplingPointsValue(calculateTraceB);
					long correctionA = m_ParamLib.GetValueValueinAirVacuum(calculateTraceA);
					long correctionB = m_ParamLib.GetValueValueinAirVacuum(calculateTraceB);

                    //正規化を行う両トレースの比較に使用する項目がいずれかでも一致しない場合
					//または、比較元、比較対象いずれかのトレースが空トレースの場合はエラー
					if ((startWavelengthA != startWavelengthB) || ( stopWavelengthA != stopWavelengthB)
					 ||	( samplingA != samplingB) ||(correctionA != correctionB )
					 || (m_ParamLib.GetValueTraceType(calculateTraceA) == 3) 
					 || (m_ParamLib.GetValueTraceType(calculateTraceB) == 3))
                    {
                        // This is the same error triple as in the OSA branch.
                        return ("-999.99,-999.99,-999");
                    }
                    else
                    {
                        traceIndex = calculateTraceA;
                    }
	            }

                // The same hundredths scaling is used as in the OSA branch, but the formatted text
                // goes through ConvertDB before being joined.
                long wl = m_ParamLib.GetValueStartWavelength(traceIndex);
				decimal wavelength = (decimal)wl / 100;
	            //指定トレースから波長の開始を取得
	            string strRet = ConvertDB(wavelength.ToString("0.00")) + ",";			// PntStart
	            wl = m_ParamLib.GetValueStopWavelength(traceIndex);
				wavelength = (decimal)wl / 100;
                //指定トレースから波長の終了を取得
	            strRet = strRet + ConvertDB(wavelength.ToString("0.00")) + ",";			// PntStop
                pntstart = m_ParamLib.GetSamplingPointsValue(traceIndex);
                //指定トレースからサンプリング数を取得
	            strRet = strRet + pntstart.ToString("0");					// DatLen

				return strRet;
			}
		}
	}
}
