/*
 * Acts as the single shared holder of every trace's data, the peak/dip search result and the
 * per-trace normalize peak indices, reached through GetInstance. Measurement data enters through
 * SetTraceData, and search and normalize results enter through SetSearchData and SetNormalizePeak.
 * The SetToIF overloads turn stored levels into an IFTraceCollection, normalizing them when
 * normalize is on. SetNormalize, SetNormal and the scale-change handler build such collections and
 * send a RefreshTrace message to the view. Peak wavelength and level are read from the active
 * trace at the point chosen by the search cursor.
 */
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    // OsaDocument用Traceコレクションのclass
    public class TraceCollection
    {
        /// <summary>
        /// Created lazily by GetInstance; the public constructor can still create further
        /// instances.
        /// </summary>
        private static TraceCollection m_Instance = null;

        private OSADocument m_OSADoc;	//OSA document


        // DocParamLib
        private DocParamLib m_ParamSys;

        private TraceData[] m_TraceData;

        // DocParamLibから持ってきた値
        private PeakDipDataCtrl m_SearchData;

        /// <summary>
        /// Holds one peak index per trace; a value of -1 means no normalize peak, and
        /// GetGraphPeakValue then reports no peak.
        /// </summary>
        private int[] m_NormalizePeak;

        //メモリリーク対策
        private double[][] m_sendDatas;

        /// <summary>
        /// Stop point of the most recent SetTraceData call, whichever trace it was for.
        /// </summary>
        private long m_LastStopPoint;

        public int[] NormalizePeak { get { return m_NormalizePeak; } }

        public long LastStop { get { return m_LastStopPoint; } }

        public PeakDipDataCtrl SearchData
        {
            get { return m_SearchData; }
        }

        //関数化(シングルトン)
        public static TraceCollection GetInstance()
        {
            // Lazy creation without locking; every caller after the first gets the same instance.
            if (m_Instance == null)
                m_Instance = new TraceCollection();

            return m_Instance;
        }

        //コンストラクタ
        public TraceCollection()
        {
            m_OSADoc = OSADocument.Instance();
            m_ParamSys = DocParamLib.GetInstance();

            // Every trace gets a preallocated send buffer of TRACE_DATA_ALLOC + 1 values, which
            // SetToIF reuses on each send instead of allocating a new array.
            m_TraceData = new TraceData[(int)TraceIndex.TRACE_MAX];
            // メモリリーク対策
            m_sendDatas = new double[(int)TraceIndex.TRACE_MAX][];

            for (long i = 0; i < (int)TraceIndex.TRACE_MAX; i++)
            {
                m_TraceData[i] = new TraceData(i);
                // メモリリーク対策
                m_sendDatas[i] = new double[TraceDef.TRACE_DATA_ALLOC + 1];
            }
            m_SearchData = new PeakDipDataCtrl();
            m_NormalizePeak = new int[(int)TraceIndex.TRACE_MAX];

            Initialize();
        }

        //デリゲートの初期化
        public void Initialize()
        {
            SetDelegate();
        }

        public void SetDelegate()
        {
            // After every change of the scale parameter, OnChangeScaleUnit resends all traces to
            // the view.
            m_OSADoc.SaParamArray[(int)ParamDef.Param_Scale].AddAfterNotification(OnChangeScaleUnit);
        }

        public long ActiveTrace()
        {
            return m_ParamSys.GetParamValue((long)ParamDef.Param_Active_Trace);
        }

        // サーチ検索の結果をセットする接続
        public void SetSearchData(object oSData)
        {
            MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT SData = (MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT)oSData;

            m_SearchData.SetData(SData);
        }

        // 測定から受け取ったトレースデータを格納する
        public void SetTraceData(TraceIniList nNo, long StartPoint,
            long StopPoint, bool bError,
            OSA_MEAS_NOTICE_DETAIL_TRACE status,
            ref MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[] Lindatas)
        {
            // Invalid points in the range are replaced by double.MinValue before storing, so they
            // stay recognizable as missing. StartPoint and StopPoint are inclusive, and every
            // index between them must exist in Lindatas. LastStop always takes this call's
            // StopPoint.
            for (long i = StartPoint; i <= StopPoint; i++)
            {
                if (!Lindatas[i].bTraceDataValid)
                {
                    Lindatas[i].dTraceData = double.MinValue;
                }
            }

            // CalcかCalcじゃないか判定
            if (m_ParamSys.GetValueTraceType(nNo) != (long)TraceTypeDef.TraceNo.TRACE_CALC)
            {
                // Traces whose type is Calc are stored through SetCalcDatas; all others go through
                // SetDatas.
                m_TraceData[(int)nNo].SetDatas(StartPoint, StopPoint, bError, status, ref Lindatas);
            }
            else// dataCollectionと以下のように置き換える
            {
                m_TraceData[(int)nNo].SetCalcDatas(StartPoint, StopPoint, bError, status, ref Lindatas);
            }

            // 測定した最後のポイント
            m_LastStopPoint = StopPoint;
        }

        // 指定トレースのデータをクリアする
        public void ClearTraceData(bool[] bData)
        {
            // Only traces A through TIMING whose flag is true are cleared, and bData must cover
            // those indices. The search validity flags are cleared on every call, whatever the
            // flags.
            for (long i = (long)TraceIndex.TRACE_A; i <= (long)TraceIndex.TRACE_TIMING; i++)
            {
                // 指定されたトレースのみクリアする
                if (bData[i])
                {
                    m_TraceData[i].ClearDatas();
                }
            }

            // サーチ検索データもクリアする
            m_SearchData.ClearDatas();
        }

        // Normalize CalcPeakWlの結果を取得する接続
        public void SetNormalizePeak(ref int[] nPeakIndex)
        {
            int maxTrace = (int)TraceIndex.TRACE_MAX;
            // An array longer than the trace count is ignored entirely. Otherwise the first
            // TRACE_MAX entries are stored and also passed on to each trace.
            if (nPeakIndex.Length > maxTrace)
            {
                // 要素数がmaxTraceを超える場合は格納しない
                return;
            }

            for (int i = 0; i < maxTrace; i++)
            {
                m_NormalizePeak[i] = nPeakIndex[i];

                m_TraceData[i].SetPeakVlaue(nPeakIndex[i]);
            }
        }

        // パークポイントの値をダブルで戻す接続(アクティブトレース指定)
        public double GetPeakWl()
        {
            // The point comes from the search cursor of whichever store, peak or dip, the current
            // display mode selects; the data is read from the active trace.
            return GetPeakWl((int)m_SearchData.GetPosition());
        }

        // パークポイントの値をダブルで戻す接続(トレース指定も必須)
        public double GetPeakWl(int nPoint)
        {
            long currentTrace = ActiveTrace();
            double wl, lvl;

            m_TraceData[currentTrace].GetPointData(nPoint, out wl, out lvl);
            return wl;
        }

        // 測定値のパークポイントの値をダブルで戻す接続
        public double GetPeakLevel()
        {
            return GetPeakLevel((int)m_SearchData.GetPosition());
        }

        // 測定値のパークポイントの値をダブルで戻す接続(トレース指定も必須)
        public double GetPeakLevel(int nPoint)
        {
            long currentTrace = ActiveTrace();
            double wl, lvl;

            m_TraceData[currentTrace].GetPointData(nPoint, out wl, out lvl);
            return lvl;
        }

        //トレースの値を戻す
        public TraceData GetTraceData(TraceIndex index)
        {
            // TRACE_DEF resolves to the active trace, A through TIMING map directly, and any other
            // index returns null.
            if (index == TraceIndex.TRACE_DEF)
            {
                long activeTrace = ActiveTrace();
                return m_TraceData[activeTrace];
            }
            else if (TraceIndex.TRACE_A <= index && index <= TraceIndex.TRACE_TIMING)
            {
                return m_TraceData[(int)index];
            }
            return null;
        }

        public TraceData GetTraceData()
        {
            return GetTraceData(TraceIndex.TRACE_DEF);
        }

        //ピークの位置を取得する
        public long GetPeakDipPosition()
        {
            return m_SearchData.GetPosition();
        }

        public long GetStopPoint(TraceIndex traceIndex)
        {
            // A negative index stands for the active trace.
            if ((int)traceIndex < 0)
            {
                traceIndex = m_ParamSys.IsActiveTrace();
            }

            return m_TraceData[(int)traceIndex].StopPoint;
        }

        //マーカーをサーチした場合
        public bool MoveToPosition(OSADocCtrlMsg_ID MPoint)
        {
            return m_SearchData.MoveToPosition(MPoint);

        }

        public bool IsSearchValid(PeakDipList type)
        {
            bool isValid = false;
            switch (type)
            {
                case PeakDipList.Peak:
                    isValid = m_SearchData.PeakValid;
                    break;

                case PeakDipList.Dip:
                    isValid = m_SearchData.DipValid;
                    break;
                default:
                    break;
            }
            return isValid;
        }

        // ここからIF変換

        // IF-Traceに変換する
        public IFTraceCollection SetToIF()
        {
            IFTraceCollection IFdatas = new IFTraceCollection();

            bool bExist = false;

            // Definition、Blankは変換できないので、VIEWで変換したIF-Traceをセットする
            for (int i = (int)TraceIndex.TRACE_A; i <= (int)TraceIndex.TRACE_TIMING; i++)
            {
                // Collects traces A through TIMING; the whole result is null when none of them
                // contributed any points.
                if (SetToIF(ref IFdatas, i))
                {
                    bExist = true;
                }
            }

            // 変換できなかったときはNULLを戻す
            if (!bExist)
            {
                IFdatas = null;
            }
            return IFdatas;
        }

        public IFTraceCollection SetToIF(long startPoint, long stopPoint)
        {
            IFTraceCollection IFdatas = new IFTraceCollection();

            for (int i = (int)TraceIndex.TRACE_A; i <= (int)TraceIndex.TRACE_TIMING; i++)
            {
                SetToIF(ref IFdatas, i, startPoint, stopPoint);
            }
            return IFdatas;
        }

        public void InitWaveLength()
        {
            for (long i = (long)TraceIndex.TRACE_A; i < (int)TraceIndex.TRACE_MAX; i++)
            {
                m_TraceData[i].InitWL();
            }
        }

        // Normalize有効の場合のデータ取得
        public void SetNormalize()
        {
            IFTraceCollection IFdatas = new IFTraceCollection();
            for (int i = (int)TraceIndex.TRACE_A; i <= (int)TraceIndex.TRACE_TIMING; i++)
            {
                // Each trace writes its normalized data, using its own normalize peak index, into
                // a fresh collection, which is then sent to the view as a RefreshTrace parameter
                // message.
                m_TraceData[i].SetNormalize(IFdatas.GetTraceData(i), m_NormalizePeak[i]);
            }

            //送信するメッセージを作る
            //VIEWにメッセージを送る文、refreshTrace=>Viewに書かれた関数
            long id = (long)IR20_FunctionIds.RefreshTrace;
            ViewMsg viewMessage = new ViewMsg();
            viewMessage.SaViewMsgType = ViewMsgType.MsgSetParam;
            viewMessage.ID = id;
            viewMessage.Obj = IFdatas;
            m_OSADoc.SaPlatform.SendToView(viewMessage);
        }

        // Normalize無効の場合のデータ取得
        public void SetNormal()
        {
            IFTraceCollection IFdatas = new IFTraceCollection();
            for (int i = (int)TraceIndex.TRACE_A; i <= (int)TraceIndex.TRACE_TIMING; i++)
            {
                // Same path as SetNormalize, but each trace is filled through SetNormal with a
                // peak index of 0.
                m_TraceData[i].SetNormal(IFdatas.GetTraceData(i), 0);
            }

            //送信するメッセージを作る
            //VIEWにメッセージを送る文、refreshTrace=>Viewに書かれた関数
            long id = (long)IR20_FunctionIds.RefreshTrace;
            ViewMsg viewMessage = new ViewMsg();
            viewMessage.SaViewMsgType = ViewMsgType.MsgSetParam;
            viewMessage.ID = id;
            viewMessage.Obj = IFdatas;
            m_OSADoc.SaPlatform.SendToView(viewMessage);

        }

        // Normalize値セット
        public double GetGraphValue(double dValue)
        {
            double graphValue = dValue;

            // Returns the value unchanged when normalize is off.
            if (m_ParamSys.IsNormalize())
            {
                graphValue = GetGraphNormalizeValue(dValue);
            }

            return graphValue;
        }

        // Normalize値セット
        public double GetGraphNormalizeValue(double dValue)
        {
            double dPeakValue = 0.0;
            double graphValue = dValue;

            // Without a usable peak on the active trace, the raw value is returned.
            if (GetGraphPeakValue(ref dPeakValue))
            {
                graphValue = GetGraphNormalizeValue(dPeakValue, dValue);
            }

            return graphValue;
        }

        // Normalize値セット
        public double GetGraphNormalizeValue(double dPeak, double dValue)
        {
            double graphValue;
            // Values below -999 are treated as error values and become double.MinValue, whatever
            // the scale.
            if (dValue < -999.0)//this is the case of normal error value
            {
                graphValue = double.MinValue;
            }
            else if (m_ParamSys.IsLogScale())
            {
                // On a log scale the result is the offset from the peak: a value of -10 with a
                // peak of -3 gives -7. On a linear scale it is a percentage of the peak: 0.5 with
                // a peak of 2 gives 25.
                graphValue = dValue - dPeak;
            }
            else
            {
                //linear		
                graphValue = (dValue / dPeak) * 100;
            }
            return graphValue;
        }

        // Normalize値セット
        public bool GetGraphPeakValue(ref double dValue)
        {
            return GetGraphPeakValue(ActiveTrace(), ref dValue);
        }

        // Normalize値セット
        public bool GetGraphPeakValue(long index, ref double dValue)
        {
            // A peak counts only when this trace has a normalize peak index other than -1 and the
            // trace's peak value is nonzero. The zero check keeps the linear percentage from
            // dividing by zero.
            if (m_NormalizePeak[index] != -1)
            {
                dValue = GetTraceData((TraceIndex)index).GetPeakValue();
                if (dValue == 0.0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        // スケール単位切替
        private void OnChangeScaleUnit(long Id, object newvalue)
        {
            // Sends every sampling point, 0 through the count minus 1, for every trace rather than
            // only the newly measured part.
            long stopPoint = m_ParamSys.GetSamplingPointsValue(TraceIndex.TRACE_ALL) - 1;
            IFTraceCollection collection = SetToIF(0, stopPoint);

            long id = (long)IR20_FunctionIds.RefreshTrace;
            ViewMsg viewMessage = new ViewMsg();
            viewMessage.SaViewMsgType = ViewMsgType.MsgSetParam;
            viewMessage.ID = id;
            viewMessage.Obj = collection;
            m_OSADoc.SaPlatform.SendToView(viewMessage);
        }

        // トレースのデータを格納する
        private bool SetToIF(ref IFTraceCollection collection, int index)
        {
            long startPoint = m_TraceData[index].StartPoint;
            long stopPoint = m_TraceData[index].StopPoint;
            long sendStopPoint = m_TraceData[index].SendStopPoint;

            // Picks how much of the trace to send since the last send. A stop of -1 sends nothing.
            // A start before the last sent stop resends from 0. A start after it continues from
            // the next unsent point: last sent 99, start 150, stop 200 sends 100..200. A start
            // equal to the last sent stop is kept as it is.
            if (stopPoint == -1)
            {
                // 更新不要
                startPoint = -1;
            }
            else if (startPoint < sendStopPoint)
            {
                startPoint = 0;
            }
            else if ((startPoint >= 0) && (startPoint > sendStopPoint))
            {
                // 前回測定値と今回StartLambda測定値分のデータを送る
                startPoint = sendStopPoint = sendStopPoint + 1;
            }

            // The stored send position moves to this stop even when nothing was sent.
            bool bRet = SetToIF(ref collection, index, startPoint, stopPoint);

            // 前回送ったデータの最終位置を記憶する
            m_TraceData[index].SendStopPoint = stopPoint;

            return bRet;
        }

        // トレースのデータを格納する
        private bool SetToIF(ref IFTraceCollection collection, int index, long startPoint, long stopPoint)
        {
            long maxDataOut;
            double[] tmpData = m_TraceData[index].GetLevelDatas(out maxDataOut);
            bool bIsError = m_TraceData[index].IsError;
            bool bIsZeroSpan = m_TraceData[index].IsZeroSpan;

            long dataCount;
            // The range is inclusive, so a start of 100 and a stop of 200 gives 101 points; a
            // start of -1 gives 0 points.
            if (startPoint == -1)
            {
                dataCount = 0;
            }
            else if (startPoint == stopPoint)
            {
                dataCount = 1;
            }
            else
            {
                dataCount = stopPoint - startPoint + 1;
            }

            // Normalization with a valid peak rewrites only the points being sent. In every other
            // case the whole level array is copied into the reused buffer.
            if (m_ParamSys.IsNormalize())
            {
                double dPeakValue = 0.0;
                if (GetGraphPeakValue((long)index, ref dPeakValue))
                {
                    // Buffer indices are trace point indices, so the updated values keep their
                    // positions in the full trace.
                    for (long i = startPoint; i < startPoint + dataCount; i++)
                    {
                        m_sendDatas[index][i] = GetGraphNormalizeValue(dPeakValue, tmpData[i]);
                    }
                }
                else
                {
                    // データコピー
                    for (int i = 0; i < tmpData.Length; i++)
                    {
                        m_sendDatas[index][i] = tmpData[i];  //非最適化
                    }
                }
            }
            else
            {
                // データコピー
                for (int i = 0; i < tmpData.Length; i++)
                {
                    m_sendDatas[index][i] = tmpData[i];  //非最適化
                }


            }

            // The collection receives the whole buffer together with the start and count, and
            // returns false when the count is 0 or less, so callers can tell whether this trace
            // contributed any points.
            collection.SetDatas(index, startPoint, dataCount, bIsError, bIsZeroSpan, m_sendDatas[index]);

            // 何もセットされなかったらFalseを戻す
            if (dataCount <= 0)
            {
                return false;
            }

            return true;
        }//SetToIFの終わり
    }
}//namespaceのおわり
