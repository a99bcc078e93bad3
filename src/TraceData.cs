/*
 * Holds one trace's level, wavelength and save/recall arrays, each fixed at 50001 points, and
 * keeps them in step with the shared parameter store. Measurement notices arrive through SetDatas
 * or SetCalcDatas, which convert valid points into linear and log values and mark invalid ones
 * with Double.MinValue. SetSaveDatas and SetRecallDatas fill a separate buffer that GetRecallDatas
 * and GetSaveDatas later copy out. The wavelength axis is rebuilt by OnChangeWL whenever the
 * start, stop or sampling-point parameters change, through handlers that SetDelegate registers and
 * Dispose removes. Display output goes through SetNormal or SetNormalize, which build a working
 * copy in LOG or LINEAR form, optionally scaled against a held peak, and push it to an
 * IFTraceData.
 */
using System;
using System.Collections.Generic;

using OsaClassLibrary;


namespace OsaDocument
{
    #region TraceData
    /// <summary>
    /// Each instance is tied to one trace index, m_lIndex, which selects the per-trace parameters
    /// it reads and the handlers it registers; call Dispose to detach those handlers.
    /// </summary>
    public class TraceData : IDisposable
    {
        #region TraceData Member Variables
        private const double PW_RESO = 1e+12;
        private const double PW_TO_mW = 1e+09;
        /// <summary>
        /// Multiplier SetCalcDatas uses to turn an incoming level into the percent value stored in
        /// the linear array.
        /// </summary>
        private const double mW_TO_PERCENT = 100;
        private const double mW_TO_W = 1000;
        /// <summary>
        /// INVALID_PEAK (-1) is both the "no data" marker for the start and stop points and the "no
        /// peak" index that SetPeakVlaue and SetDispData accept.
        /// </summary>
        private const int INVALID_PEAK = -1;
        /// <summary>
        /// Valid incoming levels below this floor are raised to it before conversion, so the log
        /// conversion never receives zero or a negative value.
        /// </summary>
        private const double LINMIN_VALUE = 1e-12;
        /// <summary>
        /// SetCalcDatas caps valid linear levels above 24 at this value; the log array still uses
        /// the uncapped input.
        /// </summary>
        private const double LINMAX_VALUE_PERCENT = 24;
        /// <summary>
        /// Reset values for the held peaks, chosen by OnChangeTraceType: the WRITE pair for NORMAL
        /// traces, the CALC pair for CALCYLATION traces.
        /// </summary>
        private const double LOG_WRITE_PEAK = 0;
        private const double LOG_CALC_PEAK = 0;
        private const double LIN_WRITE_PEAK = 0.001;
        private const double LIN_CALC_PEAK = 100;

        /// <summary>
        /// Trace index; it is cast to TraceIndex for per-trace parameter lookups and compared with
        /// TRACE_ACTIVE.
        /// </summary>
        private long m_lIndex;
        /// <summary>
        /// Inclusive point range of the last data set; -1 until data arrives, and ClearDatas resets
        /// the stop point to -1 again.
        /// </summary>
        private long m_lStartPoint = INVALID_PEAK;
        private long m_lStopPoint = INVALID_PEAK;
        /// <summary>
        /// Set by SetRecallDatas and cleared by GetRecallDatas once the recalled range has been
        /// copied out.
        /// </summary>
        private bool m_bReCallFlag;
        /// <summary>
        /// Per-point levels; Double.MinValue marks a point with no valid data, and the -999 checks
        /// elsewhere treat such a point as invalid.
        /// </summary>
        private double[] m_dLinData;
        private double[] m_dLogData;
        /// <summary>
        /// Wavelength for each point, filled by OnChangeWL with a linear ramp from start to stop.
        /// </summary>
        private double[] m_dWlData;
        /// <summary>
        /// Raw save/recall buffer; only SetRecallDatas, SetSaveDatas and ClearDatas write to it, so
        /// those paths never touch the level arrays.
        /// </summary>
        private double[] m_dSaveRecallData;
        private DocParamLib m_ParamSys;
        /// <summary>
        /// True when TRACE_ACTIVE equals this trace's index; OnChangeActiveTrace keeps it current.
        /// </summary>
        private bool m_bAcitve;
        private bool m_bError;
        private bool m_bSpan0;
        /// <summary>
        /// Stored and returned only through SendStopPoint; ClearDatas resets it to -1.
        /// </summary>
        private long m_lLastSendStopPoint;
        /// <summary>
        /// Held peaks, captured by SetPeakVlaue and reset by OnChangeTraceType.
        /// </summary>
        private double m_PeakLinear = LIN_WRITE_PEAK;
        private double m_PeakLog = LOG_WRITE_PEAK;
        /// <summary>
        /// Center wavelength of the FUNCDRAW trace, refreshed together with the zero-span flag.
        /// </summary>
        private double m_dCcnterWaveInZeroSpan;

        // 2010/3/11 #2567,#2138対応
        private double[] m_dWorkData = new double[50001];
        /// <summary>
        /// Largest log value found by SearchPeakLogValue for CALCYLATION traces; each trace-type
        /// change resets it to Double.MinValue.
        /// </summary>
        private double m_PeakLogCalc = Double.MinValue;
        
        #endregion

        #region TraceData Properties
        public long StartPoint
        {
            get
            {
                return m_lStartPoint;
            }
        }
        public long StopPoint
        {
            get
            {
                return m_lStopPoint;
            }
        }
        public bool IsError
        {
            get
            {
                return m_bError;
            }
        }
        public long SendStopPoint
        {
            get
            {
                return m_lLastSendStopPoint;
            }
            set
            {
                m_lLastSendStopPoint = value;
            }
        }
        /// <summary>
        /// SetDatas and SetCalcDatas refresh this from the parameter store only when a recall is
        /// active or a non-default status arrives; SetZeroSpan can also force it.
        /// </summary>
        public bool IsZeroSpan
        {
            get
            {
                return m_bSpan0;
            }
        }
        public double ZeroSpanCenterWave
        {
            get
            {
                return m_dCcnterWaveInZeroSpan;
            }
        }

        public bool IsReCallFlag
        {
            get
            {
                return m_bReCallFlag;
            }
            set
            {
                m_bReCallFlag = value;
            }
        }
        #endregion

        #region TraceData Constructor
        /// <summary>
        /// The arrays must exist before ClearDatas runs, because it fills all four and rebuilds the
        /// wavelength axis through InitWL; SetDelegate runs last, after the fields are initialised.
        /// </summary>
        public TraceData(long nNo)
        {
            m_lIndex = nNo;

            m_ParamSys = DocParamLib.GetInstance();


            m_dLinData = new double[50001];
            m_dLogData = new double[50001];
            m_dWlData = new double[50001];
            m_dSaveRecallData = new double[50001];

            ClearDatas();

            m_bAcitve = false;

            // 2006/04/14 - アクティブトレースは起動初期化できないので。
            m_bAcitve = false;

            if (m_ParamSys.GetParamValue(ParamDef.TRACE_ACTIVE) == m_lIndex)
            {
                m_bAcitve = true;
            }

            // Seeds the zero-span center from the FUNCDRAW trace's center wavelength, not from
            // this trace's own index.
            m_dCcnterWaveInZeroSpan = m_ParamSys.GetDoubleCenterWavelength(TraceIndex.FUNCDRAW);

            SetDelegate();
        }
        #endregion

        #region TraceData Method

        /// <summary>
        /// Registers the parameter-change handlers. DisposeImpl removes exactly this set, so any
        /// handler added here needs a matching removal there; the constructor calls it once.
        /// </summary>
        public void SetDelegate()
        {
            // [Param] StartWaveLength値変化で実行
            m_ParamSys.GetParamStartWavelength((TraceIndex)m_lIndex).AddAfterNotification((AppMainPlatform.AfterFuncDelegate)OnChangeWL);

            // [Param] StopWaveLength値変化で実行
            m_ParamSys.GetParamStopWavelength((TraceIndex)m_lIndex).AddAfterNotification((AppMainPlatform.AfterFuncDelegate)OnChangeWL);

            // [Param] SamplingPoints値変化で実行
            m_ParamSys.GetParamSamplingPoints((TraceIndex)m_lIndex).AddAfterNotification((AppMainPlatform.AfterFuncDelegate)OnChangeWL);

            // [Param] WL_LOW値変化で実行
            m_ParamSys.GetParameter(ParamDef.WL_LOW).AddAfterNotification((AppMainPlatform.AfterFuncDelegate)OnChangeWlRange);

            // [Param] WL_HIGH値変化で実行
            m_ParamSys.GetParameter(ParamDef.WL_HIGH).AddAfterNotification((AppMainPlatform.AfterFuncDelegate)OnChangeWlRange);

            // [Param] TRACE_ACTIVE値変化で実行
            m_ParamSys.GetParameter(ParamDef.TRACE_ACTIVE).AddAfterNotification((AppMainPlatform.AfterFuncDelegate)OnChangeActiveTrace);

            // A trace-type change resets the held peaks to the defaults for the new type.
            m_ParamSys.GetParamTraceType((TraceIndex)m_lIndex).AddAfterNotification((AppMainPlatform.AfterFuncDelegate)this.OnChangeTraceType);
        }

        // 2012/05/04 Issue_No:546 20120503_1 Peak search and peak hold are not functioning
        // 2012/05/01 SQA課題対応 GetRecallDatas()の引数が公開型なので、公開型のまま使用する。
        public void SetDatas(long StartPoint, long StopPoint, bool bError, OSA_MEAS_NOTICE_DETAIL_TRACE status, ref MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[] Lindatas)
        {
            // The whole range is skipped if it is reversed or either end reaches 50001, since that
            // would overrun the arrays; on error nothing is written and the previous levels
            // remain.
            long lDataMax = 50001;
            if (bError == false)
            {
                if (StartPoint <= StopPoint && StartPoint < lDataMax && StopPoint < lDataMax)
                {
                    for (long i = StartPoint; i <= StopPoint; i++)
                    {
                        // Invalid points get Double.MinValue in both arrays, which later reads
                        // treat as below -999.
                        if (Lindatas[i].bTraceDataValid == true)
                        {
                            if (Lindatas[i].dTraceData < LINMIN_VALUE)
                            {
                                // This writes into the caller's array element, so the caller sees
                                // the raised value too.
                                Lindatas[i].dTraceData = LINMIN_VALUE;
                            }

                            // Example: an input of 2 becomes 0.002 in m_dLinData, and that scaled
                            // value is what ConvertLinToLog receives.
                            m_dLinData[i] = Lindatas[i].dTraceData / mW_TO_W; // 2007/03/2 mm_W_TO_Wにすべき、だいぶ前からミス

                            m_dLogData[i] = DocParamLib.GetInstance().ConvertLinToLog(m_dLinData[i]);
                        }
                        else
                        {
                            m_dLinData[i] = Double.MinValue;
                            m_dLogData[i] = Double.MinValue;
                        }
                    }
                }
            }

            // スタート/ストップ 数値セット
            m_lStartPoint = StartPoint;
            // The range and error flag are recorded whether or not any points were written above.
            m_lStopPoint = StopPoint;

            // ERROR状態セット
            m_bError = bError;

            // Recall送信のみ[Updataしない]

            // 起動中の送信なら
            if (OSADocument.Instance().RecallFlg == true ||
                status != default(OSA_MEAS_NOTICE_DETAIL_TRACE))
            {
                // Zero-Span設定変化(Recall以外でUpdataあり)
                if (m_ParamSys.IsZeroSpan())
                {
                    // The zero-span state and its center wavelength change only when a recall is
                    // in progress or the notice carried a non-default status.
                    m_bSpan0 = true;
                    m_dCcnterWaveInZeroSpan = m_ParamSys.GetDoubleCenterWavelength(TraceIndex.FUNCDRAW);
                }
                else
                {
                    m_bSpan0 = false;
                }
            }
        }

        // 2012/05/04 Issue_No:546 20120503_1 Peak search and peak hold are not functioning
        // 2012/05/01 SQA課題対応 GetRecallDatas()の引数が公開型なので、公開型のまま使用する。
        public void SetCalcDatas(long StartPoint, long StopPoint, bool bError, OSA_MEAS_NOTICE_DETAIL_TRACE status, ref MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[] Lindatas)
        {
            // Uses the same range guard as SetDatas, but on error it writes Double.MinValue over
            // the given range, so earlier levels for those points are cleared.
            long lDataMax = 50001;
            // 2010/6/25 異常時でも測定データの最大／最小値は書く(異常時は表示しない事)
            if (bError == false)
            {
                // 2007/06/29 ガード追加
                if (StartPoint <= StopPoint && StartPoint < lDataMax && StopPoint < lDataMax)
                {
                    for (long i = StartPoint; i <= StopPoint; i++)
                    {
                        if (Lindatas[i].bTraceDataValid == true)
                        {
                            if (Lindatas[i].dTraceData < LINMIN_VALUE)
                            {
                                Lindatas[i].dTraceData = LINMIN_VALUE;
                            }

                            // Example: an input of 30 exceeds 24, so the linear slot ends as 24 *
                            // 100 = 2400 while the log slot gets 10 * log10(30) ≈ 14.77; an input
                            // of 5 gives 500 and ≈ 6.99.
                            if (Lindatas[i].dTraceData > LINMAX_VALUE_PERCENT)
                            {
                                m_dLinData[i] = LINMAX_VALUE_PERCENT / mW_TO_W;            // 24mW
                                m_dLinData[i] = LINMAX_VALUE_PERCENT * mW_TO_PERCENT;      // 2400%
                            }
                            else
                            {
                                m_dLinData[i] = Lindatas[i].dTraceData / mW_TO_W;    // W
                                m_dLinData[i] = Lindatas[i].dTraceData * mW_TO_PERCENT;   // %
                            }
                            m_dLogData[i] = Math.Log10(Lindatas[i].dTraceData) * 10;
                        }
                        else
                        {
                            m_dLinData[i] = Double.MinValue;
                            m_dLogData[i] = Double.MinValue;
                        }
                    }
                }
            }
            else
            {
                // In the error path every point in a valid range is invalidated, whatever its
                // validity flag says.
                if (StartPoint <= StopPoint && StartPoint < lDataMax && StopPoint < lDataMax)
                {
                    for (long i = StartPoint; i <= StopPoint; i++)
                    {
                        m_dLinData[i] = Double.MinValue;
                        m_dLogData[i] = Double.MinValue;
                    }
                }
            }

            // スタート/ストップ 数値セット
            m_lStartPoint = StartPoint;
            // As in SetDatas, the range and error flag are recorded even when the loop wrote
            // nothing.
            m_lStopPoint = StopPoint;

            // ERROR状態セット
            m_bError = bError;

            // Recall送信のみ[Updataしない]

            // 起動中の送信なら
            if (OSADocument.Instance().RecallFlg == true ||
                status != default(OSA_MEAS_NOTICE_DETAIL_TRACE))
            {
                // Zero-Span設定変化(Recall以外でUpdataあり)
                if (m_ParamSys.IsZeroSpan())
                {
                    m_bSpan0 = true;
                    m_dCcnterWaveInZeroSpan = m_ParamSys.GetDoubleCenterWavelength(TraceIndex.FUNCDRAW);
                }
                else
                {
                    m_bSpan0 = false;
                }
            }
        }

        // Recall: TraceData.Mdocから呼ばれる(GetDatas()とSetDatas()を分けた)
        public void SetRecallDatas(long StartPoint, long StopPoint, bool bError, double[] Lindatas)
        {
            // Copies the given values into the save/recall buffer as they are, with no validity
            // flag or clamping, and sets the recall flag that GetRecallDatas clears; the level
            // arrays are left untouched.
            long lDataMax = 50001;
            if (StartPoint <= StopPoint && StartPoint < lDataMax && StopPoint < lDataMax)
            {
                for (long i = StartPoint; i <= StopPoint; i++)
                {
                    m_dSaveRecallData[i] = Lindatas[i];
                }
            }

            // スタート/ストップ 数値セット
            m_lStartPoint = StartPoint;
            m_lStopPoint = StopPoint;

            // ERROR状態セット
            m_bError = bError;

            // Mantis#104による修正
            // 2006/04/14 - RecallFlag Mantis#218
            m_bReCallFlag = true;

            // ピーク等は後半で表示処理をまかせる
            // 起動中はここに来ない（ADocumentで判断）
        }

        // Save: TraceData.MDocから呼ばれる(GetDatas()とSetDatas()を分けた)
        public void SetSaveDatas(long StartPoint, long StopPoint, bool bError, ref MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[] Lindatas)
        {
            // Stores the raw values of valid points and Double.MinValue for invalid ones, so
            // GetRecallDatas can later rebuild validity from the -999 threshold.
            long lDataMax = 50001;
            if (StartPoint <= StopPoint && StartPoint < lDataMax && StopPoint < lDataMax)
            {
                for (long i = StartPoint; i <= StopPoint; i++)
                {
                    if (Lindatas[i].bTraceDataValid == true)
                    {
                        m_dSaveRecallData[i] = Lindatas[i].dTraceData;
                    }
                    else
                    {
                        m_dSaveRecallData[i] = Double.MinValue;
                    }
                }
            }

            // スタート/ストップ 数値セット
            m_lStartPoint = StartPoint;
            m_lStopPoint = StopPoint;

            // ERROR状態セット
            m_bError = bError;
        }
        #endregion

        #region GetDatas
        /// <summary>
        /// Returns the live array itself, chosen by LOG_LINEAR (1 linear, 0 log); any other value
        /// yields null but still sets lStopPoint.
        /// </summary>
        public double[] GetLevelDatas(out long lStopPoint)
        {
            lStopPoint = m_lStopPoint;
            long lLogType = m_ParamSys.GetParamValue(ParamDef.LOG_LINEAR);
            if (lLogType == 1)          // LINEAR
            {
                return GetLinDatas();
            }
            else if (lLogType == 0)     // LOG
            {
                return GetLogDatas();
            }
            return null;
        }

        // 2006/06/14 FloatからDouble(TestTerminalとして利用する為)
        public double[] GetLinDatas()
        {
            return m_dLinData;
        }

        /// <summary>
        /// Copies the stored range back into the caller's structs, marking entries below -999
        /// invalid, so Double.MinValue fills come back as invalid. It does nothing while either end
        /// is -1, and it clears the recall flag only after a copy.
        /// </summary>
        public void GetRecallDatas(ref MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[] Lindatas)
        {
            if (m_lStartPoint < 0 ||
               m_lStopPoint < 0)
            {
                return;
            }

            // The caller's array must hold at least StopPoint + 1 entries.
            for (long i = m_lStartPoint; i <= m_lStopPoint; i++)
            {
                Lindatas[i].dTraceData = m_dSaveRecallData[i];

                // 2009/3/2 -999以上が有効
                if (Lindatas[i].dTraceData < -999)
                {
                    Lindatas[i].bTraceDataValid = false;
                }
                else
                {
                    Lindatas[i].bTraceDataValid = true;
                }
            }
            m_bReCallFlag = false;
        }

        // 1個Get追加
        public double GetSaveData(long nIndex)
        {
            return m_dSaveRecallData[nIndex];
        }

        // SAVE CSV(double型に変更)
        public void GetSaveDatas(ref double[] Lindatas)
        {
            // Same range rule as GetRecallDatas, but it copies raw values with no validity flags
            // and leaves the recall flag alone.
            if (m_lStartPoint < 0 ||
               m_lStopPoint < 0)
            {
                return;
            }

            for (long i = m_lStartPoint; i <= m_lStopPoint; i++)
            {
                Lindatas[i] = m_dSaveRecallData[i];
            }
        }

        public double[] GetLogDatas()
        {
            return m_dLogData;
        }

        public double GetWLData(long nIndex)
        {
            return m_dWlData[nIndex];
        }

        public double[] GetWLDatas()
        {
            return m_dWlData;
        }

        public double GetLinData(long nIndex)
        {
            return m_dLinData[nIndex];
        }

        public double GetLogData(long nIndex)
        {
            return m_dLogData[nIndex];
        }

        /// <summary>
        /// The level follows LOG_LINEAR as in GetLevelDatas, with Double.MinValue for an unknown
        /// mode; the wavelength is always read from the same index.
        /// </summary>
        public void GetPointData(long nIndex, out double dWave, out double dLevel)
        {
            long lLogType = m_ParamSys.GetParamValue(ParamDef.LOG_LINEAR);
            if (lLogType == 1)          // LINEAR
            {
                dLevel = m_dLinData[nIndex];
            }
            else if (lLogType == 0)     // LOG
            {
                dLevel = m_dLogData[nIndex];
            }
            else
            {
                dLevel = Double.MinValue;
            }
            dWave = m_dWlData[nIndex];
        }
        #endregion

        #region ClearDatas
        /// <summary>
        /// Invalidates every slot in all four arrays, then InitWL refills the wavelength slots that
        /// the current sampling count covers. Only the stop point is reset; StartPoint keeps its
        /// last value.
        /// </summary>
        public void ClearDatas()
        {
            for (long i = 0; i < 50001; i++)
            {
                m_dLinData[i] = Double.MinValue;
                m_dLogData[i] = Double.MinValue;
                m_dWlData[i] = Double.MinValue;
                m_dSaveRecallData[i] = Double.MinValue;
            }

            InitWL();

            // 2006/04/04 - 追加(リコール異常といった不正波形処理)
            m_lStopPoint = INVALID_PEAK;
            // 2006/08/02
            m_lLastSendStopPoint = INVALID_PEAK;
            m_bError = false;
        }

        // ClearDataから呼ばれる
        public void InitWL()
        {
            // Calls OnChangeWL directly; that handler ignores both of its arguments.
            object param = new object();
            OnChangeWL(0, param);
        }
        #endregion

        #region GetDispDatas

        /// <summary>
        /// An nPeak of -1 skips normalisation, and SetDispData copies the chosen display array
        /// unchanged.
        /// </summary>
        public void SetNormalize(IFTraceData data, int nPeak)
        {
            SetDispData(data, nPeak, NormalizeList.NORMALIZE);
        }

        public void SetNormal(IFTraceData data, int nPeak)
        {
            SetDispData(data, nPeak, NormalizeList.NORMAL);
        }
        #endregion

        #region TraceValidCheck
        // Trace確認
        public bool IsTraceValid()
        {
            // Scans from index 0, not from StartPoint, for any linear value above -999; an empty
            // trace (StopPoint -1) returns false.
            bool bValid = false;

            if (StopPoint < 0)
            {
                return bValid;
            }

            for (long i = 0; i <= StopPoint; i++)
            {
                if (m_dLinData[i] > -999)
                {
                    bValid = true;
                    break;
                }
            }
            return bValid;
        }
        #endregion

        public bool IsSaveRecallValid()
        {
            // Same test as IsTraceValid, applied to the save/recall buffer.
            bool bValid = false;

            if( StopPoint < 0 )
            {
                return bValid;
            }

            for( long i = 0; i <= StopPoint; i++ )
            {
                if( m_dSaveRecallData[i] > -999 )
                {
                    bValid = true;
                    break;
                }
            }
            return bValid;
        }

        // 保存データの先頭から連続する有効点数
        public long GatCsvWaveValidPoint()
        {
            // Counts from 0 until the first value at or below -999. Example: StopPoint 4 with
            // valid values at 0-2 and an invalid one at 3 returns 3; all valid returns StopPoint +
            // 1; StopPoint -1 returns 0.
            long lPoint = 0;
            for (; lPoint <= StopPoint; lPoint++)
            {
                if (m_dSaveRecallData[lPoint] <= -999)
                {
                    break;
                }
            }
            return lPoint;
        }

        // 2007/06/29
        public void SetPeakVlaue(long index)
        {
            // Captures the linear and log levels at the peak index, then for CALCYLATION traces
            // rescans for the overall log maximum; -1 leaves the held peaks unchanged.
            if (index != INVALID_PEAK)
            {
                m_PeakLinear = m_dLinData[index];
                m_PeakLog = m_dLogData[index];
                
                // ピークを探して保持する
                this.SearchPeakLogValue();
            }
        }

        // 計測値の最大のピークを探す
        public double GetPeakValue()
        {
            // In log scale the result depends on trace type through GetPeakLogValue; otherwise it
            // is the held linear peak, which keeps its reset default until SetPeakVlaue runs.
            if (m_ParamSys.IsLogScale())
            {
                return this.GetPeakLogValue();
            }
            return m_PeakLinear;    // Linear or Norm-LOG == Linear
        }

        // Reload FullSpan中に必要
        public void SetZeroSpan(bool span0)
        {
            m_bSpan0 = span0;
        }

        // 2007/05/08
        #region デリゲート対象関数
        private void OnChangeWL(long Id, Object newvalue)
        {
            // Builds a linear ramp from start to stop. Example: start 1500, stop 1600 and 101
            // points give 1500, 1501, ..., 1600 for j = 0..100. The count is rounded from the
            // sampling value, and slots beyond it keep their earlier values.
            Double dStart = m_ParamSys.GetDoubleStartWavelength((TraceIndex)(m_lIndex));
            Double dStop = m_ParamSys.GetDoubleStopWavelength((TraceIndex)m_lIndex);
            Double dSampling = m_ParamSys.GetSamplingPointsValue((TraceIndex)(m_lIndex));

            for (long i = (long)(dSampling + 0.5), j = 0; j < i; j++)
            {
                m_dWlData[j] = ((dStop - dStart) * j / (dSampling - 1)) + dStart;
            }
        }

        private void OnChangeActiveTrace(long Id, Object newvalue)
        {
            // Only one trace index can match TRACE_ACTIVE, so every other instance drops its flag
            // on the same notification.
            if (m_ParamSys.GetParamValue(ParamDef.TRACE_ACTIVE) == m_lIndex)
            {
                m_bAcitve = true;
            }
            else
            {
                //２回もActive-Traceが真になることはできないので
                m_bAcitve = false;
            }
        }

        // WLRange変更 - AnaRange(Zero-Span読み替え)
        private void OnChangeWlRange(long Id, Object newvalue)
        {
            // Only in zero span: copies the shared WL_LOW and WL_HIGH values into per-trace
            // parameters whose ids are offset by m_lIndex + 1. Example: trace index 2 writes to
            // WL_LOW + 3 and WL_HIGH + 3.
            if (m_bSpan0 == true)
            {
                double dLow = m_ParamSys.GetParamDouble(ParamDef.WL_LOW);
                double dHigh = m_ParamSys.GetParamDouble(ParamDef.WL_HIGH);

                long lParamDef;
                lParamDef = (long)ParamDef.WL_LOW + m_lIndex + 1;
                m_ParamSys.SetParamDouble(lParamDef, dLow);
                lParamDef = (long)ParamDef.WL_HIGH + m_lIndex + 1;
                m_ParamSys.SetParamDouble(lParamDef, dHigh);
            }
        }

        private void OnChangeTraceType(long Id, Object newvalue)
        {
            // newvalue must box a long or this unboxing throws InvalidCastException; trace types
            // other than the two handled below leave the held peaks as they were.
            long lType = (long)newvalue;

            switch (lType)
            {
                case (long)DocParamLib.eTraceType.NORMAL:                          // ノーマル波形(繰り返し計測)
                    m_PeakLog = LOG_WRITE_PEAK;
                    m_PeakLinear = LIN_WRITE_PEAK;
                    m_PeakLogCalc = Double.MinValue;
                    break;

                case (long)DocParamLib.eTraceType.CALCYLATION:                     // 差分波形
                    m_PeakLog = LOG_CALC_PEAK;
                    m_PeakLinear = LIN_CALC_PEAK;
                    m_PeakLogCalc = Double.MinValue;
                    break;
            }
        }


        #endregion

        /// <summary>
        /// Fills m_dWorkData and hands it to data, with the sample count and the error and
        /// zero-span flags. With no peak, or in NORMAL mode, the chosen array is copied whole;
        /// NORMALIZE subtracts the log peak in LOG mode or gives linear levels as a percent of
        /// m_PeakLinear. The sample count comes from the FUNCDRAW trace.
        /// </summary>
        private void SetDispData(IFTraceData data, int nPeak, NormalizeList N_flag)
        {
            
            
            long lTraceType = m_ParamSys.GetValueTraceType((TraceIndex)m_lIndex);

            long lLogFlg = m_ParamSys.GetParamValue(ParamDef.LOG_LINEAR);
            long lSamplePoint = m_ParamSys.GetSamplingPointsValue(TraceIndex.FUNCDRAW);

            if (nPeak == INVALID_PEAK)
            {
                // In the no-peak path any LOG_LINEAR value other than 0 takes the linear array.
                if (lLogFlg == 0)       // LOG
                {
                    m_dLogData.CopyTo(m_dWorkData, 0);
                }
                else
                {
                    m_dLinData.CopyTo(m_dWorkData, 0);
                }
            }
            else
            {
                if (lLogFlg == 0)       // LOG
                {
                    if (N_flag == NormalizeList.NORMALIZE)
                    {
                        for (long i = 0; i < lSamplePoint; i++)
                        {
                            if (m_dLogData[i] < -999)
                            {
                                m_dWorkData[i] = Double.MinValue;
                            }
                            else
                            {
                                // Example: a log value of -20 with a held peak of -5 gives -15.
                                m_dWorkData[i] = m_dLogData[i] - this.GetPeakLogValue();
                            }
                        }
                    }
                    else
                    {
                        // Normal
                        m_dLogData.CopyTo(m_dWorkData, 0);
                    }
                }
                else
                {
                    if (N_flag == NormalizeList.NORMALIZE)
                    {
                        for (long i = 0; i < lSamplePoint; i++)
                        {
                            // Validity is judged from the log array even in linear mode.
                            if (m_dLogData[i] < -999)
                            {
                                m_dWorkData[i] = Double.MinValue;
                            }
                            else
                            {
                                // Example: a level of 0.5 with a held peak of 2 gives 25.
                                m_dWorkData[i] = (m_dLinData[i] / m_PeakLinear) * 100;
                            }
                        }
                    }
                    else
                    {
                        // Normal
                        m_dLinData.CopyTo(m_dWorkData, 0);
                    }
                }
            }

            // Passes the shared work buffer itself, and the next SetDispData call rewrites it.
            data.SetTraceData(0, lSamplePoint, IsError, IsZeroSpan, m_dWorkData);
            
        }

        /// <summary>
        /// Runs only for CALCYLATION traces: scans 0..StopPoint for the largest log value, and
        /// invalid points hold Double.MinValue so they never win. Other types leave m_PeakLogCalc
        /// untouched.
        /// </summary>
        private void SearchPeakLogValue()
        {
            Double calcMax = Double.MinValue;
            // Work Debug
            long nType; 
            nType = m_ParamSys.GetValueTraceType((TraceIndex)m_lIndex);
            if (nType == (long)DocParamLib.eTraceType.CALCYLATION)
            {
                for (long i = 0; i <= m_lStopPoint; i++)
                {
                    if (m_dLogData[i] > calcMax)
                    {
                        calcMax = m_dLogData[i];
                    }
                }
                m_PeakLogCalc = calcMax;
            }
        }

        /// <summary>
        /// CALCYLATION traces report the scanned maximum, and all other types report the peak
        /// captured at the index given to SetPeakVlaue.
        /// </summary>
        private double GetPeakLogValue()
        {
            long nType;
            nType = m_ParamSys.GetValueTraceType((TraceIndex)m_lIndex);
            if (nType == (long)DocParamLib.eTraceType.CALCYLATION)
            {
                return m_PeakLogCalc;
            }
            else
            {
                return m_PeakLog;
            }
        }



        public void Dispose() // IDisposable メソッド
        {
            DisposeImpl();
        }


        // 実際の処理
        protected virtual void DisposeImpl()
        {
            // Removes each handler SetDelegate added, from the same parameters and with the same
            // method targets.
            m_ParamSys.GetParamStartWavelength((TraceIndex)m_lIndex).SubtractAfterNotification((AppMainPlatform.AfterFuncDelegate)this.OnChangeWL);
            m_ParamSys.GetParamStopWavelength((TraceIndex)m_lIndex).SubtractAfterNotification((AppMainPlatform.AfterFuncDelegate)this.OnChangeWL);
            m_ParamSys.GetParamSamplingPoints((TraceIndex)m_lIndex).SubtractAfterNotification((AppMainPlatform.AfterFuncDelegate)this.OnChangeWL);

            // WL_LOWが変更されたらイベント発生
            m_ParamSys.GetParameter(ParamDef.WL_LOW).SubtractAfterNotification((AppMainPlatform.AfterFuncDelegate)OnChangeWlRange);
            // WL_HIGHが変更されたらイベント発生
            m_ParamSys.GetParameter(ParamDef.WL_HIGH).SubtractAfterNotification((AppMainPlatform.AfterFuncDelegate)OnChangeWlRange);

            m_ParamSys.GetParameter(ParamDef.TRACE_ACTIVE).SubtractAfterNotification((AppMainPlatform.AfterFuncDelegate)this.OnChangeActiveTrace);

            m_ParamSys.GetParamTraceType((TraceIndex)m_lIndex).SubtractAfterNotification((AppMainPlatform.AfterFuncDelegate)this.OnChangeTraceType);
        }

    }
    #endregion
}
