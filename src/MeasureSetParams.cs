/*
 * Holds optical spectrum analyzer settings in local structs for measurement, trace, analysis,
 * application and graph, and forwards them to the measurement interface wrapper. Changes are first
 * recorded in one of two ways: SetParamsToBuffer ORs change bits into pending masks and copies the
 * matching values from the shared DocParamLib store, while SetParameterToBuffer writes a single
 * value directly. SetParamsToMeasure then sends each pending struct to the wrapper in a fixed
 * order (graph, trace, search, analysis, application, measurement), clears the masks on success
 * and may trigger a recalculation. The pending masks and boolean flags are the state shared by the
 * buffering and sending phases. Initialize rebuilds the structs and zeroes the two masks.
 */
namespace OsaDocument
{
    using AppMainPlatform;
    using System;
    using OsaClassLibrary; // 追加

    /// <summary>
    /// 測定条件設定クラス
    /// </summary>
    public class MeasureSetParams
    {
        #region enum
        [Flags]
        /// <summary>
        /// 測定クラスイベント
        /// </summary>
        private enum MeasureEnum
        {

            /// <summary>解析範囲分解能</summary>
            ZONEFREQRESO = 100
        };

        /// <summary>
        /// Selects which single field SetParameterToBuffer writes. The switch there matches exact
        /// numeric values, so a combined value is treated as whichever member has that number; for
        /// example, WAVE_START | WAVE_STOP is 3 | 4 = 7, which is the ACTIVE_TRACE case.
        /// </summary>
        [Flags]
        /// <summary>
        /// SetMeasData設定区分
        /// </summary>
        public enum SetParamKind
        {
            /// <summary>VBW</summary>
            VBW = 0,
            /// <summary>Sweep Trigger Ex. Delay Mode</summary>
            EXT_TRIG_DELAY_MODE = 1,
            /// <summary>Dynamic Range</summary>
            DYNAMIC_RANGE = 2,

            /// <summary>WAVE START</summary>
            WAVE_START = 3,
            /// <summary>WAVE STOP</summary>
            WAVE_STOP = 4,
            /// <summary>WAVE CENTER</summary>
            WAVE_CENTER = 5,
            /// <summary>WAVE SPAN</summary>
            WAVE_SPAN = 6,

            /// <summary>ACTIVE TRACE</summary>
            ACTIVE_TRACE = 7
        };
        #endregion

        #region 定数
        /// <summary>
        /// SetParam
        /// </summary>
        private const Int32 SETPARAMS_EVENT = 7;
        /// <summary>
        /// Sentinel given to Calib.nSldLight when the structs are rebuilt. It stays in place until
        /// a CALIB_SLD_LIGHT item bit makes MeasParam2Struct read the stored value.
        /// </summary>
        private const Int32 OPTION_SLD_OFF = -1;
        #endregion

        #region プロパティ
        /// <summary>
        /// 測定点数の取得
        /// </summary>
        /// <returns></returns>
        public int MeasSetSamplingPoints
        {
            // nPoints is an index into OSACommonDef.SamplingPointTable, not a count. The count
            // returned is the table entry at that index, so nPoints must stay within the table's
            // range.
            get { return OSACommonDef.SamplingPointTable[m_ParamData.VideoBand.nPoints]; }
        }

        /// <summary>
        /// AutoCalのスイッチON/OFF
        /// </summary>
        /// <returns></returns>
        public int AutoCalSwitch
        {
            get
            {
                // Reads the buffered calibration field, which may hold a value that has not yet
                // been sent to the wrapper.
                return m_ParamData.Calib.nAutoLevelSetting;
            }
            set
            {
                // Writes straight into the buffered calibration struct without raising any change
                // bit. The value reaches the wrapper only when a later SetParams call sends the
                // whole measurement struct. A CALIB_AUTO_CAL refresh in MeasParam2Struct replaces
                // it with the stored parameter.
                m_ParamData.Calib.nAutoLevelSetting = value;
            }
        }
        /// <summary>
        /// Write-only switch that starts at 1 and is read by SetParamsToMeasure. When it is 0, that
        /// 0 is copied into the shared syntax result after search, analysis or test parameters are
        /// sent. After a NO_RECALC pass it is reset to RECALC.
        /// </summary>
        public long CalculateFlg
        {
            set
            {
                m_CalculateFlg = value;
            }
        }
        #endregion

        #region フィールド
        /// <summary> 設定構造体(OSA) </summary>
        MeasDocInterfaceWrapperOSA.OSA_SET_PARAMS m_ParamData;

        /// <summary> トレースデータ設定構造体(OSA) </summary>
        MeasDocInterfaceWrapperOSA.OSA_TRACE_PARAMS m_TraceParamData;

        /// <summary> 解析パラメータ設定構造体(OSA) </summary>
        MeasDocInterfaceWrapperOSA.OSA_ANAL_PARAMS m_Analysis;

        /// <summary> アプリケーションパラメータ設定構造体(OSA) </summary>
        MeasDocInterfaceWrapperOSA.OSA_TEST_PARAMS m_Application;

        /// <summary> グラフパラメータ設定構造体(OSA) </summary>
        MeasDocInterfaceWrapperOSA.OSA_GRAPH_PARAMS m_GraphParam;

        /// <summary> データ中にセットされたパラメタイベントカウンタ(OSA) </summary>
        private OSA_SET_PARAMS_EVENT m_MeasParamEvent;

        /// <summary> データ中にセットされたパラメタイベントカウンタ(OSA) </summary>
        private OSA_DOC_SET_PARAMS_EVENT m_ParamEvent;

        /// <summary> アナリシスパラメータイベント(OSA) </summary>
        private Boolean m_AnalysisParamEvent;

        /// <summary> アプリケーションパラメータイベント(OSA) </summary>
        private Boolean m_ApplicationParamEvent;

        /// <summary> グラフパラメータセットイベント(OSA) </summary>
        private Boolean m_GraphParamEvent;

        /// <summary> 演算処理のオン・オフ フラグ </summary>
        private long m_CalculateFlg = 1;

        /// <summary> プラットフォームクラス </summary>
        private Platform m_Platform;

        /// <summary> ドキュメントクラス </summary>
        OSADocument m_OSADoc;

        /// <summary> パラメータ</summary>
        private DocParamLib m_ParamSys;

        /// <summary> OSA測定I/Fクラス </summary>
        MeasDocInterfaceWrapperOSA m_MeasureWrapper;

        /// <summary> 屈折率(Air→Vacuumへの変換用) </summary>
        private double m_dRefractiveIndex;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MeasureSetParams(MeasDocInterfaceWrapperOSA wrapper)
        {
            // The document singleton is fetched before Initialize runs because Initialize reads
            // its SaPlatform.
            m_OSADoc = OSADocument.Instance();
            m_MeasureWrapper = wrapper;
            // Initialize allocates the buffered structs and arrays, so SetParamsToBuffer can be
            // used as soon as construction ends.
            Initialize();
        }
        #endregion

        #region 状態制御のメソッド

        /// <summary>
        /// 初期処理
        /// </summary>
        public void Initialize()
        {
            // Rebuilding the structs discards every buffered value, including any that have not
            // been sent yet. Calling Initialize again therefore loses those pending values.
            ParamDataInitialize();
            //private change
            m_ParamEvent = 0;
            // Both change masks are zeroed. m_ParamEvent holds group bits (measurement, trace,
            // search, analysis, application, graph) and m_MeasParamEvent holds per-item
            // measurement bits handed to the wrapper's SetParams. The three boolean pending flags
            // and m_CalculateFlg are not touched here.
            m_MeasParamEvent = 0;

            // The index falls back to 0.0. The application and graph structs copy this field
            // whenever they are refreshed, so SetRefractiveIndex must be called again after
            // Initialize for them to carry a nonzero index.
            m_dRefractiveIndex = 0.0;
            // The platform and the parameter store come from singletons. Every *Param2Struct
            // method reads through m_ParamSys, so nothing can be buffered before Initialize has
            // assigned it.
            m_Platform = m_OSADoc.SaPlatform;

            //パタメータ制御クラスの取得(更新情報のため)
            m_ParamSys = DocParamLib.GetInstance();
        }

        /// <summary>
        /// パラメータ初期化
        /// </summary>
        private void ParamDataInitialize()
        {
            // Length of each per-trace array. The loops in TraceParam2Struct and GraphParam2Struct
            // index up to TraceIndex.MAXTRC, so this must not be smaller than that count.
            Int32 iParam = 10;

            // 測定パラメータ(OSA)
            m_ParamData = new MeasDocInterfaceWrapperOSA.OSA_SET_PARAMS();
            // Each nested measurement group is reset to a new default instance before any field is
            // buffered. Fields the later refresh methods never write keep these defaults.
            m_ParamData.Wave = new MeasDocInterfaceWrapperOSA.OSA_WAVE_PARAMS_1PM();
            m_ParamData.Level = new MeasDocInterfaceWrapperOSA.OSA_LEVEL_PARAMS();
            m_ParamData.VideoBand = new MeasDocInterfaceWrapperOSA.OSA_SWEEP_PARAMS();
            m_ParamData.Spect = new MeasDocInterfaceWrapperOSA.OSA_SPECT_PARAMS();
            m_ParamData.Power = new MeasDocInterfaceWrapperOSA.OSA_POWER_MONI_PARAMS();
            m_ParamData.Calib = new MeasDocInterfaceWrapperOSA.OSA_CALIB_PARAMS();
            // The SLD light starts at OPTION_SLD_OFF (-1) instead of the default 0.
            m_ParamData.Calib.nSldLight = OPTION_SLD_OFF;

            // トレースデータ設定構造体初期化(OSA)
            m_TraceParamData = new MeasDocInterfaceWrapperOSA.OSA_TRACE_PARAMS();
            // Every per-trace array gets iParam (10) slots. Slot i holds trace i's value as read
            // in TraceParam2Struct.
            m_TraceParamData.nTraceType = new Int32[iParam];
            m_TraceParamData.nStrageMode = new Int32[iParam];
            m_TraceParamData.nCalculateTrace1 = new Int32[iParam];
            m_TraceParamData.nCalculateTrace2 = new Int32[iParam];
            m_TraceParamData.lStartWavelength = new Int32[iParam];
            m_TraceParamData.lStopWavelength = new Int32[iParam];
            m_TraceParamData.nPoints = new Int32[iParam];
            m_TraceParamData.nRes = new Int32[iParam];
            m_TraceParamData.nVBW = new Int32[iParam];
            m_TraceParamData.nPointAverage = new Int32[iParam];
            m_TraceParamData.nSweepAverage = new Int32[iParam];
            m_TraceParamData.nOptAtt = new Int32[iParam];

            // 解析パラメータ設定構造体初期化(OSA)
            m_Analysis = new MeasDocInterfaceWrapperOSA.OSA_ANAL_PARAMS();
            // Analysis sub-structs are reset. Later, only the one matching the selected analysis
            // type, or the one whose own bit is raised, is filled.
            m_Analysis.Threshold = new MeasDocInterfaceWrapperOSA.OSA_ANAL_THRESHOLD_PARAMS();
            m_Analysis.NdbLoss = new MeasDocInterfaceWrapperOSA.OSA_ANAL_NDB_LOSS_PARAMS();
            m_Analysis.SMSR = new MeasDocInterfaceWrapperOSA.OSA_ANAL_SMSR_PARAMS();
            m_Analysis.Envelope = new MeasDocInterfaceWrapperOSA.OSA_ANAL_ENVELOPE_PARAMS();
            m_Analysis.RMS = new MeasDocInterfaceWrapperOSA.OSA_ANAL_RMS_PARAMS();
            m_Analysis.SpectrumPower = new MeasDocInterfaceWrapperOSA.OSA_ANAL_SPECTRUMPOWER_PARAMS();

            // アプリケーションパラメータ設定構造体初期化(OSA)
            m_Application = new MeasDocInterfaceWrapperOSA.OSA_TEST_PARAMS();
            // Application sub-structs for the test types are reset. ApplicationTypeParam2Struct
            // later fills only the one matching the selected type.
            m_Application.DFB_LD = new MeasDocInterfaceWrapperOSA.OSA_TEST_DFB_LD_PARAMS();
            m_Application.FP_LD = new MeasDocInterfaceWrapperOSA.OSA_TEST_FP_LD_PARAMS();
            m_Application.LED = new MeasDocInterfaceWrapperOSA.OSA_TEST_LED_PARAMS();
            m_Application.PMD = new MeasDocInterfaceWrapperOSA.OSA_TEST_PMD_PARAMS();
            m_Application.OptAmp = new MeasDocInterfaceWrapperOSA.OSA_TEST_OPT_AMP_PARAMS();
            m_Application.WDM = new MeasDocInterfaceWrapperOSA.OSA_TEST_WDM_PARAMS();
            m_Application.LD = new MeasDocInterfaceWrapperOSA.OSA_TEST_LD_PARAMS();

            // グラフパラメータ設定構造体初期化(OSA)
            iParam = 10; // 配列数
            // m_GraphParam itself is not reassigned. Only its wave, zone-marker and per-trace
            // Air/Vac members are replaced, and the Air/Vac array again gets 10 slots.
            m_GraphParam.Wave = new MeasDocInterfaceWrapperOSA.OSA_WAVE_PARAMS_10PM();
            m_GraphParam.Zonemarker = new MeasDocInterfaceWrapperOSA.OSA_ZONEMARKER_PARAMS();
            m_GraphParam.nTraceAirVacMode = new Int32[iParam];
        }
        #endregion

        #region 外部アクセスのメソッド
        /// <summary>
        /// パラメータをバッファにセット（設定値を直接構造体にセットし、構造体ポインタで管理）
        /// </summary>
        /// <param name="eParamKind"></param>
        /// <param name="CDocParam"></param>
        /// <returns>実行結果</returns>
        public ReturnStatus SetParameterToBuffer(SetParamKind eParamKind, ParamBaseDoc CDocParam)
        {
            // Always returns NOERROR. A kind that matches no case falls through the switch and
            // changes nothing, not even the masks.
            ReturnStatus ret = ReturnStatus.NOERROR;
            int set;
            switch (eParamKind)
            {
                case SetParamKind.VBW:
                    // Raises both the group bit and the item bit, so SetParamsToMeasure sends the
                    // measurement struct and the wrapper receives SWEEP_VBW as the changed item.
                    m_ParamEvent |= OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS;
                    m_MeasParamEvent |= OSA_SET_PARAMS_EVENT.SWEEP_VBW;

                    // BaseValue is boxed and then unboxed as long, so it must hold a long at run
                    // time or the unboxing throws InvalidCastException. The result is then
                    // narrowed to Int32, and a value outside Int32 range wraps in the default
                    // unchecked context.
                    set = (Int32)(long)(object)CDocParam.BaseValue;
                    // Stored as given. A later SetParamsToBuffer call carrying SWEEP_VBW would
                    // overwrite it from the parameter store.
                    m_ParamData.VideoBand.nVBW = set;
                    break;
                case SetParamKind.EXT_TRIG_DELAY_MODE:
                    m_ParamEvent |= OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS;
                    // The external trigger delay mode and dynamic range cases work like VBW: each
                    // pairs MEAS_PARAMS with its own item bit and writes one Spect field.
                    m_MeasParamEvent |= OSA_SET_PARAMS_EVENT.SPECT_EX_TRIG_DELAY_MODE;

                    set = (Int32)(long)(object)CDocParam.BaseValue;
                    m_ParamData.Spect.nExternalTriggerDelayMode = set;
                    break;
                case SetParamKind.DYNAMIC_RANGE:
                    m_ParamEvent |= OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS;
                    m_MeasParamEvent |= OSA_SET_PARAMS_EVENT.SPECT_DYNAMIC_RANGE;

                    set = (Int32)(long)(object)CDocParam.BaseValue;
                    m_ParamData.Spect.nDynamicRange = set;
                    break;
                case SetParamKind.WAVE_START:
                    m_ParamEvent |= OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS;
                    // All four wave kinds raise the same WAVE item bit. The value goes into one
                    // wave field without the x10 scaling that MeasParam2Struct applies to store
                    // values, and no graph refresh is made.
                    m_MeasParamEvent |= OSA_SET_PARAMS_EVENT.WAVE;
                    set = (Int32)(long)(object)CDocParam.BaseValue;
                    m_ParamData.Wave.lStartWavelength = set;
                    break;
                case SetParamKind.WAVE_STOP:
                    m_ParamEvent |= OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS;
                    m_MeasParamEvent |= OSA_SET_PARAMS_EVENT.WAVE;
                    set = (Int32)(long)(object)CDocParam.BaseValue;
                    m_ParamData.Wave.lStopWavelength = set;
                    break;
                case SetParamKind.WAVE_CENTER:
                    m_ParamEvent |= OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS;
                    m_MeasParamEvent |= OSA_SET_PARAMS_EVENT.WAVE;
                    set = (Int32)(long)(object)CDocParam.BaseValue;
                    m_ParamData.Wave.lCenterWave = set;
                    break;
                case SetParamKind.WAVE_SPAN:
                    m_ParamEvent |= OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS;
                    m_MeasParamEvent |= OSA_SET_PARAMS_EVENT.WAVE;
                    set = (Int32)(long)(object)CDocParam.BaseValue;
                    m_ParamData.Wave.lSpanWavelength = set;
                    break;
                case SetParamKind.ACTIVE_TRACE:
                    // Active trace raises only the TRACE_PARAMS group bit and no measurement item
                    // bit, so SetParamsToMeasure sends the trace struct for it. A MEASURE-phase
                    // TraceParam2Struct keeps this value rather than re-reading it.
                    m_ParamEvent |= OSA_DOC_SET_PARAMS_EVENT.TRACE_PARAMS;
                    set = (Int32)(long)(object)CDocParam.BaseValue;
                    m_TraceParamData.nActiveTrace = set;
                    break;
            }
            return ret;
        }
        /// <summary>
        /// パラメータをバッファにセットする
        /// </summary>
        /// <param name="paramSetEvent">パラメータ変更を示す識別子</param>
        /// <param name="measParamSetEvent">パラメータ変更(Meas)を示す識別子</param>
        /// <returns>実行結果</returns>
        public ReturnStatus SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT paramSetEvent,
                                              OSA_SET_PARAMS_EVENT measParamSetEvent)
        {
            // Always returns NOERROR. Both masks are ORed, so bits from earlier calls remain
            // pending until SetParamsToMeasure clears them.
            ReturnStatus ret = ReturnStatus.NOERROR;

            // データ中にセットされた時のパタメータ更新イベント
            m_ParamEvent |= paramSetEvent;

            // Meas用データ中にセットされたパタメータ更新イベント
            m_MeasParamEvent |= measParamSetEvent;

            // Each branch tests this call's paramSetEvent, not the accumulated m_ParamEvent. Only
            // groups named in this call are re-read from the store, and bits left from earlier
            // calls stay pending with their already buffered values.
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.SETPARAMS_TYPE) == OSA_DOC_SET_PARAMS_EVENT.SETPARAMS_TYPE)                // 0x00000001
            {
                // Sweep Type 追加分
                SweepTypeParam2Struct();
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.MEASURE_TYPE) == OSA_DOC_SET_PARAMS_EVENT.MEASURE_TYPE)                  // 0x00000002
            {
                // Measure Type 追加分
                MeasTypeParam2Struct();
            }
            // MeasParam2Struct receives only this call's item bits. For example, MEAS_PARAMS with
            // SWEEP_RES refreshes VideoBand.nRes, plus the peak search level, which is refreshed
            // on every pass.
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS) == OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS)                   // 0x00000004
            {
                // 設定パラメータ構造体に書き込み
                // 測定パラメータをバッファにセットしているので計測時はバッファのパラメータからハードパラメータに変換する必要がある
                MeasParam2Struct(measParamSetEvent);
            }
            // Refreshes all per-trace arrays together, whatever single trace setting changed.
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.TRACE_PARAMS) == OSA_DOC_SET_PARAMS_EVENT.TRACE_PARAMS)                   // 0x00000010
            {
                // Trace 追加分
                TraceParam2Struct();
            }
            // AnalysisTypeParam2Struct also refreshes the sub-struct of the selected type. With
            // ANAL_TYPE and THRESHOLD both set, the threshold is read twice from the same stored
            // key.
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.ANAL_TYPE) == OSA_DOC_SET_PARAMS_EVENT.ANAL_TYPE)                        // 0x00000020
            {
                // Analysis Type 追加分
                AnalysisTypeParam2Struct();
                // Analysis bits only raise the boolean flag. SetParamsToMeasure sends the whole
                // analysis struct when the flag is true, not just the changed sub-struct.
                m_AnalysisParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.THRESHOLD) == OSA_DOC_SET_PARAMS_EVENT.THRESHOLD)                         // 0x00000040
            {
                ThresholdParam2Struct();
                m_AnalysisParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.NDB_LOSS) == OSA_DOC_SET_PARAMS_EVENT.NDB_LOSS)                           // 0x00000080
            {
                NdbLossParam2Struct();
                m_AnalysisParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.SMSR) == OSA_DOC_SET_PARAMS_EVENT.SMSR)                                   // 0x00000100
            {
                SMSRParam2Struct();
                m_AnalysisParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.ENVELOPE) == OSA_DOC_SET_PARAMS_EVENT.ENVELOPE)                           // 0x00000200
            {
                EnvelopeParam2Struct();
                m_AnalysisParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.RMS) == OSA_DOC_SET_PARAMS_EVENT.RMS)                                     // 0x00000400
            {
                RMSParam2Struct();
                m_AnalysisParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.SPECTRUM) == OSA_DOC_SET_PARAMS_EVENT.SPECTRUM)                           // 0x00000800
            {
                SpectrumParam2Struct();
                m_AnalysisParamEvent = true;
            }
            // Application bits follow the same pattern as analysis bits: any one of them marks the
            // entire application struct for sending.
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.APPL_TYPE) == OSA_DOC_SET_PARAMS_EVENT.APPL_TYPE)                         // 0x00001000
            {
                // Application Type 追加分
                ApplicationTypeParam2Struct();
                m_ApplicationParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.DFB_LD) == OSA_DOC_SET_PARAMS_EVENT.DFB_LD)                              // 0x00002000
            {
                DFB_LDParam2Struct();
                m_ApplicationParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.FP_LD) == OSA_DOC_SET_PARAMS_EVENT.FP_LD)                                 // 0x00004000
            {
                FP_LDParam2Struct();
                m_ApplicationParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.LED) == OSA_DOC_SET_PARAMS_EVENT.LED)                                     // 0x00008000
            {
                LEDParam2Struct();
                m_ApplicationParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.PMD) == OSA_DOC_SET_PARAMS_EVENT.PMD)                                     // 0x00010000
            {
                PMDParam2Struct();
                m_ApplicationParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.OPTAMP) == OSA_DOC_SET_PARAMS_EVENT.OPTAMP)                               // 0x00020000
            {
                OptAmpParam2Struct();
                m_ApplicationParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.WDM) == OSA_DOC_SET_PARAMS_EVENT.WDM)                                     // 0x00040000
            {
                WDMParam2Struct();
                m_ApplicationParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.LD) == OSA_DOC_SET_PARAMS_EVENT.LD)                                       // 0x00080000
            {
                LDParam2Struct();
                m_ApplicationParamEvent = true;
            }
            // GraphParam2Struct already sets m_GraphParamEvent itself; the assignment after it
            // repeats that.
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.GRAPH_PARAMS) == OSA_DOC_SET_PARAMS_EVENT.GRAPH_PARAMS)                   // 0x00100000
            {
                GraphParam2Struct();
                m_GraphParamEvent = true;
            }
            // OPT_AMP_MULTI and WDM_FILTER count as application changes and share
            // m_ApplicationParamEvent, so either one sends the whole application struct.
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.OPT_AMP_MULTI) == OSA_DOC_SET_PARAMS_EVENT.OPT_AMP_MULTI)                // 0x00200000
            {
                OPT_AMP_MULTIParam2Struct();
                m_ApplicationParamEvent = true;
            }
            if ((paramSetEvent & OSA_DOC_SET_PARAMS_EVENT.WDM_FILTER) == OSA_DOC_SET_PARAMS_EVENT.WDM_FILTER)                       // 0x00400000
            {
                WDM_FLT_Param2Struct();
                m_ApplicationParamEvent = true;
            }

            // SEARCH_PARAMS has no copy step here. The bit only stays in m_ParamEvent, and
            // SetParamsToMeasure reads SEARCH_SHIFT directly from the store when sending.
            return ret;
        }

        // MEMO:領域を直接SetしてPARAMSのeventフラグを下げていると構造体は古いままなので測定時には再度読み込む必要がある。
        /// <summary>
        /// Swee Type設定値(Ver3.03 LDの測定性能向上対応)のバッファへのセット
        /// </summary>
        private void SweepTypeParam2Struct()
        {
            // The sweep type travels with the measurement struct, because SETPARAMS_TYPE is one of
            // the three group bits that trigger SetParams.
            m_ParamData.nMeasureMethod = (Int32)m_ParamSys.GetParamValue(ParamDef.SWEEP_TYPE);   // スイープタイプ
        }

        /// <summary>
        /// OSA-MeasType機能追加の設定値のバッファへのセット
        /// </summary>
        private void MeasTypeParam2Struct()
        {
            // MEASURE_TYPE is likewise one of the three group bits that cause the measurement
            // struct to be sent.
            m_ParamData.nMeasureType = (Int32)m_ParamSys.GetParamValue(ParamDef.MEASURE_TYPE);   // Dynamic Range, Resolution, Speed Priority
        }


        /// <summary>
        /// 測定パラメータの設定値のバッファへのセット
        /// </summary>
        /// <param name="measParamSetEvent">パタメータ更新を示す識別子</param>
        private void MeasParam2Struct(OSA_SET_PARAMS_EVENT measParamSetEvent)
        {
            // Each item bit refreshes only its own fields, so fields whose bits are absent keep
            // their buffered values.
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.WAVE) == OSA_SET_PARAMS_EVENT.WAVE)							// 0x00000001
            {
                // In center/span input mode the wave range is handled by the document's
                // WavePrmMgr. Otherwise the four active-trace values are read here and multiplied
                // by 10.
                if ((Int32)m_ParamSys.GetParamValue(ParamDef.WAVE_INPUT_MODE) == (Int32)WaveParamType.CENTER_SPAN)
                {
                    m_OSADoc.WavePrmMgr.SetWaveParameter();
                }
                else
                {
                    // The cast applies before the multiplication, so the store value is narrowed
                    // to Int32 and then scaled; for example, 15500 becomes 155000. A product
                    // beyond Int32 range wraps in the default unchecked context.
                    m_ParamData.Wave.lCenterWave = (Int32)m_ParamSys.GetValueCenterWavelength(TraceIndex.ACTIVETRC) * 10;
                    m_ParamData.Wave.lSpanWavelength = (Int32)m_ParamSys.GetValueSpanWavelength(TraceIndex.ACTIVETRC) * 10;
                    m_ParamData.Wave.lStartWavelength = (Int32)m_ParamSys.GetValueStartWavelength(TraceIndex.ACTIVETRC) * 10;
                    m_ParamData.Wave.lStopWavelength = (Int32)m_ParamSys.GetValueStopWavelength(TraceIndex.ACTIVETRC) * 10;
                }
                // Wave changes also refresh the graph struct and set m_GraphParamEvent, so the
                // graph range is sent together with the measurement range.
                GraphParam2Struct();
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.LEVEL) == OSA_SET_PARAMS_EVENT.LEVEL)                     // 0x00000002
            {
                m_ParamData.Level.nOptAtt = (Int32)m_ParamSys.GetParamValue(ParamDef.LEVEL_ATT);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.SWEEP_RES) == OSA_SET_PARAMS_EVENT.SWEEP_RES)             // 0x00000004
            {
                // Resolution, VBW, averages, points and smoothing each come from their own SWEEP_*
                // key and are copied only when their item bit is set.
                m_ParamData.VideoBand.nRes = (Int32)m_ParamSys.GetParamValue(ParamDef.SWEEP_RESOLUTION);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.SWEEP_VBW) == OSA_SET_PARAMS_EVENT.SWEEP_VBW)             // 0x00000008
            {
                m_ParamData.VideoBand.nVBW = (Int32)m_ParamSys.GetParamValue(ParamDef.SWEEP_VBW);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.SWEEP_POINT_AVE) == OSA_SET_PARAMS_EVENT.SWEEP_POINT_AVE) // 0x00000010
            {
                // Point averaging from the store is used only when speed priority is OFF.
                if ((Int32)m_ParamSys.GetParamValue(ParamDef.SWEEP_SPEED_PRIORIY) == (Int32)SpeedPriority.OFF)
                {
                    // MEMO:PointAvgは計測速度Priority OFF時のみ有効。ONはBUGと仕様(AVG - On(Speed Priority))はドキュメントを参照
                    m_ParamData.VideoBand.nPointAverage = (Int32)m_ParamSys.GetParamValue(ParamDef.SWEEP_POINT_AVE);
                }
                else
                {
                    // With speed priority in any other state, 1 is buffered; for example, a stored
                    // point average of 8 still sends 1.
                    m_ParamData.VideoBand.nPointAverage = 1;
                }
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.SWEEP_SWEEP_AVE) == OSA_SET_PARAMS_EVENT.SWEEP_SWEEP_AVE) // 0x00000020
            {
                m_ParamData.VideoBand.nSweepAverage = (Int32)m_ParamSys.GetParamValue(ParamDef.SWEEP_SWEEP_AVE);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.SWEEP_POINTS) == OSA_SET_PARAMS_EVENT.SWEEP_POINTS)       // 0x00000040
            {
                // This stored value is the index that MeasSetSamplingPoints looks up in
                // SamplingPointTable.
                m_ParamData.VideoBand.nPoints = (Int32)m_ParamSys.GetParamValue(ParamDef.SWEEP_POINTS);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.SWEEP_SMOOTH) == OSA_SET_PARAMS_EVENT.SWEEP_SMOOTH)       // 0x00000080
            {
                m_ParamData.VideoBand.nSmoothing = (Int32)m_ParamSys.GetParamValue(ParamDef.SWEEP_SMOOTH);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.SPECT_DYNAMIC_RANGE) == OSA_SET_PARAMS_EVENT.SPECT_DYNAMIC_RANGE)     // 0x00000100
            {
                m_ParamData.Spect.nDynamicRange = (Int32)m_ParamSys.GetParamValue(ParamDef.SPECT_DYNAMIC_RANGE);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.SPECT_EX_TRIG_DELAY_MODE) == OSA_SET_PARAMS_EVENT.SPECT_EX_TRIG_DELAY_MODE)   // 0x00000200
            {
                m_ParamData.Spect.nExternalTriggerDelayMode = (Int32)m_ParamSys.GetParamValue(ParamDef.SPECT_EX_TRIG_DELAY_MODE);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.SPECT_EX_TRIG_DELAY) == OSA_SET_PARAMS_EVENT.SPECT_EX_TRIG_DELAY)         // 0x00000400
            {
                m_ParamData.Spect.nExternalTriggerDelay = (Int32)m_ParamSys.GetParamValue(ParamDef.SPECT_EX_TRIG_DELAY);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.POWER_POWER_MONITOR) == OSA_SET_PARAMS_EVENT.POWER_POWER_MONITOR)         // 0x00000800
            {
                m_ParamData.Power.nPowerMonitor = (Int32)m_ParamSys.GetParamValue(ParamDef.POWER_POWER_MONITOR);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.POWER_WAV_RANGE_MODE) == OSA_SET_PARAMS_EVENT.POWER_WAV_RANGE_MODE)         // 0x00001000
            {
                // MEMO: Sweepパラメータ分割の影響でMeasStop時も値が古いままで構造体にわたらない View代表のパラメータが0にクリアされない
                m_ParamData.Power.nWavelengthRange = (Int32)m_ParamSys.GetParamValue(ParamDef.POWER_WAV_RANGE_MODE); // これもNot Compatible。パラメータで0のことあり
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.POWER_ATT) == OSA_SET_PARAMS_EVENT.POWER_ATT)                 // 0x00004000
            {
                // The power monitor attenuator reads the same LEVEL_ATT key as Level.nOptAtt, but
                // only when POWER_ATT is raised. If only LEVEL was flagged, the two buffered
                // values can differ.
                m_ParamData.Power.nAttenuetor = (Int32)m_ParamSys.GetParamValue(ParamDef.LEVEL_ATT);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.SPECT_OPTAMP_PULSE_METHOD) == OSA_SET_PARAMS_EVENT.SPECT_OPTAMP_PULSE_METHOD)         // 0x00008000
            {
                m_ParamData.Spect.nOptAmpPulseMethod = (Int32)m_ParamSys.GetParamValue(ParamDef.SPECT_OPTAMP_PULSE_METHOD);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.CALIB_CAL_TYPE) == OSA_SET_PARAMS_EVENT.CALIB_CAL_TYPE)        // 0x01000000
            {
                // Calibration items map to the CALICULATE_* and CALIB_* keys, each copied only
                // when its own bit is set.
                m_ParamData.Calib.nCalibrationType = (Int32)m_ParamSys.GetParamValue(ParamDef.CALICULATE_CAL_TYPE);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.CALIB_LAMBDA) == OSA_SET_PARAMS_EVENT.CALIB_LAMBDA)           // 0x02000000
            {
                m_ParamData.Calib.nWlOffset = (Int32)m_ParamSys.GetParamValue(ParamDef.CALICULATE_LAMBDA);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.CALIB_POWER) == OSA_SET_PARAMS_EVENT.CALIB_POWER)             // 0x04000000
            {
                m_ParamData.Calib.nLevelOffset = (Int32)m_ParamSys.GetParamValue(ParamDef.CALICULATE_POWER);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.CALIB_AUTO_CAL) == OSA_SET_PARAMS_EVENT.CALIB_AUTO_CAL)       // 0x08000000
            {
                m_ParamData.Calib.nAutoLevelSetting = (Int32)m_ParamSys.GetParamValue(ParamDef.CALICULATE_AUTOCAL);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.CALIB_EX_WAV) == OSA_SET_PARAMS_EVENT.CALIB_EX_WAV)           // 0x10000000
            {
                m_ParamData.Calib.nExternalWavelength = (Int32)m_ParamSys.GetParamValue(ParamDef.CALICULATE_EX_WAV);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.CALIB_SLD_LIGHT) == OSA_SET_PARAMS_EVENT.CALIB_SLD_LIGHT)     // 0x20000000
            {
                m_ParamData.Calib.nSldLight = (Int32)m_ParamSys.GetParamValue(ParamDef.CALICULATE_SLD_LIGHT);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.MEAS_MULTI_MODE) == OSA_SET_PARAMS_EVENT.MEAS_MULTI_MODE) // 0x40000000
            {
                // The multi-mode item is stored in the calibration group but read from the
                // OPT_AMP_MULTI_MODE key.
                m_ParamData.Calib.nMultiMode = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_MODE);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.CALIB_AUTO_OFFSET) == OSA_SET_PARAMS_EVENT.CALIB_AUTO_OFFSET) // 0x80000000
            {
                m_ParamData.Calib.nAutoOffset = (Int32)m_ParamSys.GetParamValue(ParamDef.CALIB_AUTO_OFFSET);
            }
            if ((measParamSetEvent & OSA_SET_PARAMS_EVENT.CALIB_AUTO_ALIGN_WITH_CAL) == OSA_SET_PARAMS_EVENT.CALIB_AUTO_ALIGN_WITH_CAL) // 0x00020000
            {
                // This branch writes a field no other branch touches, so its place in the chain
                // does not affect the result.
                m_ParamData.Calib.nAutoAlignWithCAL = (Int32)m_ParamSys.GetParamValue(ParamDef.CALIB_AUTO_ALIGN_WITH_CAL);
            }
            // Opt Amp Multiの時だけ有効
            if (m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_DETECT_TYPE) == (Int32)OptAmpMultiMode.LD)
            {
                // This branch runs on every MeasParam2Struct call, whatever item bits are set.
                // Detect type LD copies the multi detect level, and any other type writes -1.
                m_ParamData.VideoBand.nPeakSearchLv = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_DETECT_LEVEL);
            }
            else
            {
                m_ParamData.VideoBand.nPeakSearchLv = -1; // 無効
            }
        }

        /// <summary>
        /// トレースパラメータの設定値のバッファへのセット
        /// </summary>
        private void TraceParam2Struct()
        {
            // Measure減は更新させない
			if (m_ParamSys.GetMeasurementPhase() != (Int64)MeasurementPhase.MEASURE)
			{
				// During the MEASURE phase the buffered active trace is kept. That includes a
				// value placed by SetParameterToBuffer's ACTIVE_TRACE case.
				m_TraceParamData.nActiveTrace = (Int32)m_ParamSys.GetParamValue(ParamDef.TRACE_ACTIVE);
			}

            // Fills slots 0 through MAXTRC-1. Each key is the TRACE1_* key plus i, so the store's
            // per-trace keys must be consecutive; for example, the third trace (i = 2) reads
            // TRACE1_TYPE + 2.
            for (Int32 i = 0; i < (Int32)TraceIndex.MAXTRC; i++)
            {
                m_TraceParamData.nTraceType[i] = (Int32)m_ParamSys.GetParamValue((Int64)ParamDef.TRACE1_TYPE + i);         // トレースタイプ
				Int32 nStrageMode = (Int32)m_ParamSys.GetParamValue((Int64)ParamDef.TRACE1_STRAGE_MODE + i);              // ストレージモード
				// TempBufB is folded into TempBufA, so the buffered storage mode never holds
				// TempBufB.
				if( nStrageMode == (Int32)StrageMode.TempBufB )
				{
					nStrageMode = ( Int32 )StrageMode.TempBufA;
				}
				m_TraceParamData.nStrageMode[i] = nStrageMode;
                m_TraceParamData.nCalculateTrace1[i] = (Int32)m_ParamSys.GetParamValue((Int64)ParamDef.TRACE1_CALCULATE_TRACE1 + i);  // 演算トレース＃１
                m_TraceParamData.nCalculateTrace2[i] = (Int32)m_ParamSys.GetParamValue((Int64)ParamDef.TRACE1_CALCULATE_TRACE2 + i);  // 演算トレース＃２
                // private change s
                m_TraceParamData.lStartWavelength[i] = (Int32)(m_ParamSys.GetValueStartWavelength((TraceIndex)i));  		 // スタート波長
                // Unlike the measurement wave fields, per-trace start and stop wavelengths are
                // stored without the x10 scaling.
                m_TraceParamData.lStopWavelength[i] = (Int32)(m_ParamSys.GetValueStopWavelength((TraceIndex)i));   		 // ストップ波長

                // MEMO:Copy元でストレージモードなしの設定パラメータを参照していたので追加した。
                m_TraceParamData.nPoints[i] = (Int32)m_ParamSys.GetValueSamplingPoints((TraceIndex)i);                    // 測定点数
                // Sweep values come from per-trace getters rather than the single active-trace
                // parameters, so each slot reflects its own trace.
                m_TraceParamData.nRes[i] = (Int32)m_ParamSys.GetValueResolution((TraceIndex)i);    // 測定分解能
                m_TraceParamData.nVBW[i] = (Int32)m_ParamSys.GetValueVBW((TraceIndex)i);    // ビデオバンド幅
                m_TraceParamData.nPointAverage[i] = (Int32)m_ParamSys.GetValuePointAverage((TraceIndex)i);   // ポイント平均化回数
                m_TraceParamData.nSweepAverage[i] = (Int32)m_ParamSys.GetValueSweepAverage((TraceIndex)i);   // スイープ平均化回数
                m_TraceParamData.nOptAtt[i] = (Int32)m_ParamSys.GetValueOpticalAttenueter((TraceIndex)i);	// 光アッテネータ
            }
            // 正規化
            m_TraceParamData.nNormalize = m_ParamSys.IsNormalize() ? 0 : 1;
        }

        /// <summary>
        /// 解析パラメータ設定値のセット
        /// </summary>
        private void AnalysisTypeParam2Struct()
        {
            // nAnalysisType is updated even when the switch below finds no matching case.
            m_Analysis.nAnalysisType = (Int32)m_ParamSys.GetParamValue(ParamDef.ANAL_TYPE);   // 解析タイプ

            // Only the sub-struct of the selected analysis type is refreshed. Any unlisted type
            // leaves all analysis sub-structs as they were.
            switch (m_Analysis.nAnalysisType)
            {
                case (Int32)AnalType.THRESHOLD:
                    ThresholdParam2Struct();
                    break;
                case (Int32)AnalType.NDB_LOSS:
                    NdbLossParam2Struct();
                    break;
                case (Int32)AnalType.SMSR:
                    SMSRParam2Struct();
                    break;
                case (Int32)AnalType.ENVELOPE:
                    EnvelopeParam2Struct();
                    break;
                case (Int32)AnalType.RMS:
                    RMSParam2Struct();
                    break;   
                case (Int32)AnalType.SPECTRUM_POWER:
                    SpectrumParam2Struct();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 閾値設定値のセット
        /// </summary>
        private void ThresholdParam2Struct()
        {
            m_Analysis.Threshold.nCutLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.ANAL_THRESHOLD_CUT_LEVEL); // カットレベル
        }

        /// <summary>
        /// NDB設定値のセット
        /// </summary>
        private void NdbLossParam2Struct()
        {
            m_Analysis.NdbLoss.nNdbLossLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.ANAL_NDB_LOSS_LEVEL);      // NDBカットレベル
        }

        /// <summary>
        /// SMSR設定値のセット
        /// </summary>
        private void SMSRParam2Struct()
        {
            m_Analysis.SMSR.nSideMode = (Int32)m_ParamSys.GetParamValue(ParamDef.ANAL_SMSR_SIDE_MODE);       // サイドモード
        }

        /// <summary>
        /// エンベロープ設定値のセット
        /// </summary>
        private void EnvelopeParam2Struct()
        {
            m_Analysis.Envelope.nCutLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.ANAL_ENVELOPE_CUT_LEVEL); // カットレベル
        }

        /// <summary>
        /// RMS設定値のセット
        /// </summary>
        private void RMSParam2Struct()
        {
            m_Analysis.RMS.nKSigma = (Int32)m_ParamSys.GetParamValue(ParamDef.ANAL_RMS_K_SIGMA);  // K
            m_Analysis.RMS.nSliceLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.ANAL_RMS_SLICE_LEVEL);      // スライスレベル
        }

        /// <summary>
        /// スペクトラムパワー
        /// </summary>
        private void SpectrumParam2Struct()
        {            
            // Uses the raw active trace index, not ACTIVETRC, when reading the actual resolution.
            m_Analysis.SpectrumPower.nActualResolution = (Int32)m_ParamSys.GetValueActualResolution(TraceIndex.ACTIVETRC_RAW);
            // Scaled by 10 after the cast; for example, 30 becomes 300.
            m_Analysis.SpectrumPower.nActualResolution *= 10;   // SWT用 Unit(pm -> 0.1pm)
        }

        /// <summary>
        /// アプリケーションタイプ設定値のセット
        /// </summary>
        private void ApplicationTypeParam2Struct()
        {
            // nApplicationType is updated even when no case in the switch below matches.
            m_Application.nApplicationType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPLICATIONS_TYPE);	// アプリケーションタイプ

            // No case here calls WDM_FLT_Param2Struct, so that struct is refreshed only through
            // the WDM_FILTER bit in SetParamsToBuffer.
            switch (m_Application.nApplicationType)
            {
                case (Int32)AppType.DFB_LD:
                    DFB_LDParam2Struct();
                    break;
                case (Int32)AppType.FP_LD:
                    FP_LDParam2Struct();
                    break;
                case (Int32)AppType.LED:
                    LEDParam2Struct();
                    break;
                case (Int32)AppType.PMD:
                    PMDParam2Struct();
                    break;
                case (Int32)AppType.OPT_AMP:
                    OptAmpParam2Struct();
                    break;
                case (Int32)AppType.WDM:
                    WDMParam2Struct();
                    break;
                case (Int32)AppType.LD:
                    LDParam2Struct();
                    break;
                case (Int32)AppType.OPT_AMP_MULTI:
                    OPT_AMP_MULTIParam2Struct();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// DFB-LDパラメータ設定値のセット
        /// </summary>
        private void DFB_LDParam2Struct()
        {
            // Each DFB-LD field is read from its own APPL_DFB_* key with no scaling.
            m_Application.DFB_LD.nKSigma = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_DFB_K_SIGMA);       // k
            m_Application.DFB_LD.nSliceLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_DFB_SLICE_LEVEL);  // スライスレベル
            m_Application.DFB_LD.nSideMode = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_DFB_SIDE);	        // サイドモード
            m_Application.DFB_LD.nPeakSearchLv = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_DFB_PEAK_SERCH_LV); //ピークサーチモード
            m_Application.DFB_LD.nNdBWidth = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_DFB_NDB_WIDTH);        // NdB Width
        }

        /// <summary>
        /// FP-LDパラメータ設定値のセット
        /// </summary>
        private void FP_LDParam2Struct()
        {
            m_Application.FP_LD.nModeCutLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FP_MODE_CUT_LEVEL); // モードカットレベル
            m_Application.FP_LD.nMethod = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FP_METHOD);        // テスト方法
        }

        /// <summary>
        /// LEDパラメータ設定値のセット
        /// </summary>
        private void LEDParam2Struct()
        {
            m_Application.LED.nKSigma = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LED_K_SIGMA);  // k
            m_Application.LED.nNdbWidth = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LED_NDB_WIDTH);		// NdBWidth
            m_Application.LED.nPowerCal = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LED_PARA_CAL);		// POWER校正
            // nResCalibK2 comes from the shared APPL_MEASURE_ACCURATE_SPEED key. OptAmp, WDM, LD,
            // OptAmpMulti and WDM_FLT read the same key.
            m_Application.LED.nResCalibK2 = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_MEASURE_ACCURATE_SPEED);
        }

        /// <summary>
        /// PMDパラメータ設定値のセット
        /// </summary>
        private void PMDParam2Struct()
        {
            // PMD values are copied unscaled from the APPL_PMD_* keys.
            m_Application.PMD.nMode = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_PMD_MESUARING_METHOD);		// テスト方法
            m_Application.PMD.nModeCplFactor = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_PMD_MODE_CPL_FACTOR);	// モード結合係数算出方法
            m_Application.PMD.nPeakCount = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_PMD_PEAK_COUNT);		// ピーク検出数
            m_Application.PMD.nLambdaA = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_PMD_LAMBDA_A);		// λA
            m_Application.PMD.nLambdaB = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_PMD_LAMBDA_B);		// λB
        }

        /// <summary>
        /// OPT.AMPパラメータ設定値のセット
        /// </summary>
        private void OptAmpParam2Struct()
        {
            m_Application.OptAmp.nMethod = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_METHOD);   // テスト方法		
            m_Application.OptAmp.nWrite = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_WRITE);			// パラメータ更新
            m_Application.OptAmp.nPin = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_PIN);				// 入力光値
            m_Application.OptAmp.nPout = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_POUT);			// 出力光値
            m_Application.OptAmp.nPase = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_PASE);			// ASE
            m_Application.OptAmp.nNFSelect = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_NF_SELECT);	//NF選択
            m_Application.OptAmp.nASEFitting = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_ASE_FITTING);	//ASEカーブフィッテイング
            m_Application.OptAmp.nFittingSpan = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_FITTING_SPAN);	//フィッテイング範囲
            // Fitting and masked spans are multiplied by 100 after reading; for example, 5 becomes
            // 500.
            m_Application.OptAmp.nFittingSpan *= 100;   // SWT用 pm -> 0.1nm
            m_Application.OptAmp.nMaskedSpan = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_MASKED_SPAN);	//カーブフィッテイング非表示範囲
            m_Application.OptAmp.nMaskedSpan *= 100;   	// SWT用 pm -> 0.1nm
            m_Application.OptAmp.nPinLoss = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_PIN_LOSS);
            // Pin, Pout and resolution losses are multiplied by 10 after reading; for example, 25
            // becomes 250.
            m_Application.OptAmp.nPinLoss *= 10;        // SWT用 (0.01->0.1nm)
            m_Application.OptAmp.nPoutLoss = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_POUT_LOSS);
            m_Application.OptAmp.nPoutLoss *= 10;        // SWT用 (0.01->0.1nm)
            m_Application.OptAmp.nPolLoss = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_POL_LOSS);	//分解能損失 追加	//Res_Loss
            m_Application.OptAmp.nPolLoss *= 10;        // SWT用 (0.01->0.1nm)
            m_Application.OptAmp.nNFCal = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_NF_CAL);
            m_Application.OptAmp.nOBPFLevelCal = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_OBPF_LEVEL_CAL);
            m_Application.OptAmp.nOBPFBW = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_OPT_AMP_OBPF_BW);
            m_Application.OptAmp.nResCalibK2 = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_MEASURE_ACCURATE_SPEED);
            // Copies whatever index SetRefractiveIndex last stored, or 0.0 after Initialize.
            m_Application.OptAmp.dRefractiveIndex = m_dRefractiveIndex;     // 屈折率
        }

        /// <summary>
        /// WDMパラメータ設定値のセット
        /// </summary>
        private void WDMParam2Struct()
        {
            m_Application.WDM.nPeakType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_PEAK_TYPE);           // ピーク・ディップ
            m_Application.WDM.nPeakSliceLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_PEAK_SLICE_LEVEL);// ピークのスライスレベル
            m_Application.WDM.nSearchThreshold = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_SEARCH_THRESHOLD);// サーチしきい値
            m_Application.WDM.nPeakThresholdCutLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_PEAK_THRESHOLD_CUT_LEVEL);// ピークしきい値
            m_Application.WDM.nNoisePosition = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_NOISE_POSITION);// ピーク&ディップNoiseレベル採取位置
            m_Application.WDM.nNoiseDistance = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_NOISE_DISTANCE);// ピーク&ディップNoiseレベル採取位置距離
            m_Application.WDM.nDipType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_DIP_TYPE);           // ディップのテスト方法
            m_Application.WDM.nDipResNormalize = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_DIP_RES_NORMALIZE);// ディップの分解能正規化
            m_Application.WDM.nResCalibK2 = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_MEASURE_ACCURATE_SPEED);
            m_Application.WDM.nSignalLvType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_SIGNAL_LV_TYPE);
            m_Application.WDM.nSignalBW = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_SIGNAL_BW);
            m_Application.WDM.nNoiseBW = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_NOISE_BW);
            // Only the noise bandwidth is scaled by 10; the other WDM spans are stored as read.
            m_Application.WDM.nNoiseBW *= 10;   // SWT用 (0.01nm->0.1nm)
            m_Application.WDM.nFittingType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_FITTING_TYPE);
            m_Application.WDM.nAreaType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_AREA_TYPE);
            m_Application.WDM.nFittingSpan = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_FITTING_SPAN);
            m_Application.WDM.nMaskedSpan = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_MASKED_SPAN);
            m_Application.WDM.nLeftNoisePosition = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_LEFT_NOISE_POSITION);
            m_Application.WDM.nLeftBandWidth = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_LEFT_BANDWIDTH);
            m_Application.WDM.nRightNoisePosition = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_RIGHT_NOISE_POSITION);
            m_Application.WDM.nRightBandWidth = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_RIGHT_BANDWIDTH);
            Int64 nPeakType = m_ParamSys.GetParamValue(ParamDef.APPL_WDM_METHOD);
            // The APPL_WDM_METHOD value read just above decides this, not the nPeakType field
            // filled earlier. NOMI_PEAK or NOMI_DIP forces noise flag 0, and any other method
            // takes the stored noise flag.
            if (nPeakType == (Int64)WdmTestPeakType.WDM_NOMI_PEAK || nPeakType == (Int64)WdmTestPeakType.WDM_NOMI_DIP)
            {   // Fitting有効/Fixed/上記以外の場合はCarryOver
                m_Application.WDM.nNoiseFlag = 0;
            }
            else
            {
                m_Application.WDM.nNoiseFlag = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_WDM_NOISE_FLAG);
            }
            m_Application.WDM.dRefractiveIndex = m_dRefractiveIndex;    // 屈折率
            // The same two methods choose DIS_INC_N, and every other method chooses ENA_INC_N.
            if (nPeakType == (Int64)WdmTestPeakType.WDM_NOMI_PEAK || nPeakType == (Int64)WdmTestPeakType.WDM_NOMI_DIP)
            {   // Fitting有効/Fixed/上記以外の場合はCarryOver
                m_Application.WDM.nIncNoise = (Int32)(IncNoise.DIS_INC_N);
            }
            else
            {
                m_Application.WDM.nIncNoise = (Int32)(IncNoise.ENA_INC_N);
            }
        }

        /// <summary>
        /// LDパラメータ設定値のセット
        /// </summary>
        private void LDParam2Struct()
        {
            m_Application.LD.nSliceLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_SLICE_LEVEL);	// スライスレベル
            m_Application.LD.nSideMode = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_SIDE_MODE);		// サイドモード	
            m_Application.LD.nNoiseType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_NOISE_TYPE);	// Fit/Fix
            m_Application.LD.nNoiseDistance = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_NOISE_DISTANCE);// ノイズ点間
            m_Application.LD.nNoisePosition = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_NOISE_POSITION);// ノイズ採点位置
            m_Application.LD.nKSigma = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_K_SIGMA);		// k
            m_Application.LD.nResCalibK2 = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_MEASURE_ACCURATE_SPEED);
            m_Application.LD.nPeakType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_PEAK_TYPE);
            m_Application.LD.nPeakThresholdCutLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_PEAK_THRESHOLD_CUT_LEVEL);
            m_Application.LD.nSignalLvType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_SIGNAL_LV_TYPE);
            m_Application.LD.nSignalBW = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_SIGNAL_BW);
            m_Application.LD.nNoiseBW = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_NOISE_BW);
            // The LD noise bandwidth gets the same x10 scaling as the WDM one.
            m_Application.LD.nNoiseBW *= 10;    // SWT用 (0.01nm->0.1nm)
            m_Application.LD.nFittingType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_FITTING_TYPE);
            m_Application.LD.nAreaType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_AREA_TYPE);
            m_Application.LD.nFittingSpan = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_FITTING_SPAN);
            m_Application.LD.nMaskedSpan = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_MASKED_SPAN);
            m_Application.LD.nLeftNoisePosition = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_LEFT_NOISE_POSITION);
            m_Application.LD.nLeftBandWidth = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_LEFT_BANDWIDTH);
            m_Application.LD.nRightNoisePosition = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_RIGHT_NOISE_POSITION);
            m_Application.LD.nRightBandWidth = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_RIGHT_BANDWIDTH);

            // Unlike WDM, the LD noise flag is always taken from the store, whatever the method.
            m_Application.LD.nNoiseFlag = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_NOISE_FLAG);
            m_Application.LD.dRefractiveIndex = m_dRefractiveIndex;    // 屈折率
            m_Application.LD.nPeakSearchLv = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_PEAK_SERCH_LV);
            m_Application.LD.nNdbWidth = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_NDB_WIDTH);		// NdBWidth

            // 0.1种+ CLIPのノイズ処理無効
            if ((Int32)m_ParamSys.GetParamValue(ParamDef.APPL_LD_INC_NOISE) == 1)
            {
                // A stored APPL_LD_INC_NOISE of 1 selects DIS_INC_N; any other value, including 0,
                // selects ENA_INC_N.
                m_Application.LD.nIncNoise = (Int32)(IncNoise.DIS_INC_N);
            }
            else
            {
                m_Application.LD.nIncNoise = (Int32)(IncNoise.ENA_INC_N);
            }
        }
        // private changeは必要なし
        /// <summary>
        /// グラフパラメータ設定値のセット
        /// </summary>
        private void GraphParam2Struct()
        {
            // Graph wave values are stored as read, while MeasParam2Struct multiplies the same
            // active-trace values by 10. The two structs therefore hold the same range in
            // different scales.
            m_GraphParam.Wave.lCenterWave = (Int32)m_ParamSys.GetValueCenterWavelength(TraceIndex.ACTIVETRC);  // 中心波長
            m_GraphParam.Wave.lSpanWavelength = (Int32)m_ParamSys.GetValueSpanWavelength(TraceIndex.ACTIVETRC); // 波長範囲
            m_GraphParam.Wave.lStartWavelength = (Int32)m_ParamSys.GetValueStartWavelength(TraceIndex.ACTIVETRC); // スタート波長
            m_GraphParam.Wave.lStopWavelength = (Int32)m_ParamSys.GetValueStopWavelength(TraceIndex.ACTIVETRC); // ストップ波長
            // The value is narrowed and then divided by 10 with integer truncation; for example,
            // 15555 becomes 1555. The line below does the same.
            m_GraphParam.Zonemarker.lZoneCenterWave = (Int32)m_ParamSys.GetParamValue(ParamDef.ZONE_MARKER_START) / 10; // 解析領域中心波長
            m_GraphParam.Zonemarker.lZoneSpanWavelength = (Int32)m_ParamSys.GetParamValue(ParamDef.ZONE_MARKER_STOP) / 10; // 解析領域波長範囲
            // The display flag is true when the stored switch is 0 and false for any other value.
            m_GraphParam.Zonemarker.bZoneDisplayFlag = (m_ParamSys.GetParamValue(ParamDef.ZONE_MARKER_SWITCH) == 0)?
                true : false; // 解析領域表示ON/OFF
            m_GraphParam.dRefractiveIndex = m_dRefractiveIndex; // 屈折率(Air→Vacuumへの変換用)
            m_GraphParam.nAirVacMode = (Int32)m_ParamSys.GetParamValue(ParamDef.WAVE_AIR_VAC_MODE);         // Air-Vac
            for (Int32 i = 0; i < (Int32)(TraceIndex.MAXTRC); i++)
            {
                // Each trace's Air/Vac key is TRACE1_AIR_VAC_MODE plus i, matching the per-trace
                // key layout used in TraceParam2Struct.
                m_GraphParam.nTraceAirVacMode[i] = (Int32)m_ParamSys.GetParamValue(ParamDef.TRACE1_AIR_VAC_MODE + i); // Trace１Air-Vac
            }
            // Because the flag is set here, every path into this method schedules a graph send,
            // including wave changes coming from MeasParam2Struct.
            m_GraphParamEvent = true;
        }

        /// <summary>
        /// OPT AMP MULTIOパラメータ設定値のセット
        /// </summary>
        private void OPT_AMP_MULTIParam2Struct()
        {
            m_Application.OptAmpMulti.nPeakType = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_PEAK_TYPE);	// Peak Type
            m_Application.OptAmpMulti.nPeakThresholdCutLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_PEAK_THRESHOLD_CUT_LEVEL);	// Peak Threshold Level
            m_Application.OptAmpMulti.nMethod = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_METHOD); // Optical Amp type
            m_Application.OptAmpMulti.nDetectType = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_DETECT_TYPE); // Detect Type
            m_Application.OptAmpMulti.nPointMode = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_POINT_MODE);	// Dispersion by
            m_Application.OptAmpMulti.nPoint = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_POINT); // Frequency Range
            // Point, fitting span and masked span are each multiplied by 100 after reading; for
            // example, 3 becomes 300.
            m_Application.OptAmpMulti.nPoint *= 100;    // SWT用 pm -> 0.1nm
            m_Application.OptAmpMulti.nFittingSpanMode = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_FITTING_SPAN_MODE);	// Frequency Range
            m_Application.OptAmpMulti.nFittingSpan = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_FITTING_SPAN);	// Frequency Range
            m_Application.OptAmpMulti.nFittingSpan *= 100;   // SWT用 pm -> 0.1nm
            m_Application.OptAmpMulti.nMaskedSpan = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_MASKED_SPAN);	//カーブフィッテイング非表示範囲
            m_Application.OptAmpMulti.nMaskedSpan *= 100;   	// SWT用 pm -> 0.1nm
            m_Application.OptAmpMulti.nFittingCurve = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_FITTING_CURVE);	// ASE Fitting
            m_Application.OptAmpMulti.nNFSelect = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_NF_SELECT);	// NF select
            m_Application.OptAmpMulti.nActReso = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_ACT_RESO);	// Actual Res. Conpensate
            m_Application.OptAmpMulti.nSliceLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_SLICE_LEVEL);	// Slice Level
            m_Application.OptAmpMulti.nSearchThreshold = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_SEARCH_THRESHOLD);	// Search Threshold
            m_Application.OptAmpMulti.nNFCal = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_NF_CAL);	// NF cal
            m_Application.OptAmpMulti.nPinLoss = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_PIN_LOSS);	//挿入損失 追加
            // The Pin and Pout losses are multiplied by 10, the same as in the single Opt.Amp
            // struct.
            m_Application.OptAmpMulti.nPinLoss *= 10;    // SWT用 (0.01->0.1nm)
            m_Application.OptAmpMulti.nPoutLoss = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_POUT_LOSS);  //出力ポート光損失 追加
            m_Application.OptAmpMulti.nPoutLoss *= 10;    // SWT用 (0.01->0.1nm)
            m_Application.OptAmpMulti.nOBPFLevelCal = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_OBPF_LEVEL_CAL);	//OBPF光校正 追加	
            m_Application.OptAmpMulti.nOBPFBW = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_OBPF_BAND_WIDTH);	//OBPF帯域 追加
            m_Application.OptAmpMulti.nWrite = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_WRITE); // Write in Measurement
            m_Application.OptAmpMulti.nPin = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_PIN);	// Input Level
            m_Application.OptAmpMulti.nPout = (Int32)m_ParamSys.GetParamValue(ParamDef.OPT_AMP_MULTI_POUT);	// Output Level
            m_Application.OptAmpMulti.nResCalibK2 = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_MEASURE_ACCURATE_SPEED);
            m_Application.OptAmpMulti.dRefractiveIndex = m_dRefractiveIndex;     // 屈折率
        }
        /// <summary>
        /// Wdm Flt パラメータ設定値のセット
        /// </summary>
        private void WDM_FLT_Param2Struct()
        {
            // WDM filter values are all copied unscaled from the APPL_FILTER_* keys.
            m_Application.WDM_FLT.nSliceLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_LVSLI);       // スライスレベル
            m_Application.WDM_FLT.nSearchThreshold = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_SEARCH_THRESHOLD);// サーチしきい値
            m_Application.WDM_FLT.nChDetectType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_CH_DETECT_TYPE);// 検出方法
            m_Application.WDM_FLT.nChDetectCutLevel = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_CH_DETECT_CUT_LEVEL);// 検出カットレベル
            m_Application.WDM_FLT.nThWavCutLevelA = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_TH_WAV_CUT_LEVEL_A);// 検出法A カットレベル
            m_Application.WDM_FLT.nThWavCutLevelB = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_TH_WAV_CUT_LEVEL_B);// 検出法B カットレベル
            m_Application.WDM_FLT.nBWAnalysisType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_BW_ANALYSIS_TYPE);// 帯域幅解析
            m_Application.WDM_FLT.nBWPassBandCutLevelA = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_BW_PASSBAND_CUT_LEVEL_A);// 通過帯域カットレベルA
            m_Application.WDM_FLT.nBWPassBandCutLevelB = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_BW_PASSBAND_CUT_LEVEL_B);// 通過帯域カットレベルB
            m_Application.WDM_FLT.nPassBandgSpan = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_PASSBAND_GSPAN);// gSpan
            m_Application.WDM_FLT.nLvDetectType = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_LV_DETECT_TYPE);// スライスレベル検出方法
            m_Application.WDM_FLT.nSignalSpan = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_SIGNAL_SPAN);// 信号レンジ
            m_Application.WDM_FLT.nRippleSpan = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_FILTER_RIPPLE_SPAN);// リプル解析窓
            m_Application.WDM_FLT.nResCalibK2 = (Int32)m_ParamSys.GetParamValue(ParamDef.APPL_MEASURE_ACCURATE_SPEED);
            // Copies the current refractive index, as the other application groups do.
            m_Application.WDM_FLT.dRefractiveIndex = m_dRefractiveIndex;     // 屈折率

        }
        /// <summary>
        /// パラメータを送信する
        /// </summary>
        /// <returns>実行結果</returns>
        public ReturnStatus SetParamsToMeasure(ReturnStatus ret, bool Enabled)
        {
            // Convenience overload that computes the peak-only result and then discards it.
            bool bPeakOnly = false;
            return SetParamsToMeasure(ret, Enabled, ref bPeakOnly);
        }
        
        /// <summary>
        /// パラメータを送信する
        /// Opt.Amp-Multiのピーク検出パラメータのみの更新時は再計測を回避する。の対応後
        /// </summary>
        /// <param name="bPeakOnly">ピーク検出検出のみの更新有無</param>
        /// <returns>実行結果</returns>
        public ReturnStatus SetParamsToMeasure(ReturnStatus ret, bool Enabled, ref bool bPeakOnly)
        {
            Int32 ercode = (int)ErrCode.ERR_NONE;

            // Evaluated before any flag is cleared, so it reflects what is pending at entry. It is
            // assigned even when ret is an error or nothing is pending.
            bPeakOnly = CheckPeakSearchOnly(bPeakOnly);

            // パラメータをＯＳＡ測定Ｉ／Ｆに送信する
            if (ret == ReturnStatus.NOERROR)
            {
                // An incoming error skips the whole send block. Only m_MeasParamEvent is cleared
                // at the end, and ret is returned unchanged with m_ParamEvent and the boolean
                // flags still pending.
                if (m_ParamEvent != OSA_DOC_SET_PARAMS_EVENT.NO_CHANGE)     // 設定が更新されている場合
                {
                    // Returning here leaves every mask and flag intact, so the pending changes go
                    // out on a later call with Enabled true.
                    if (Enabled == false)
                    {   // データ保存設定パラメータ(Enabled==false)の場合は更新しない
                        return ret;
                    }
                    // 追加
                    DocParamList Syntax = (DocParamList)DocParamLib.GetInstance().GetParameter(ParamDef.OPT_AMP_MULTI_SYNTAX_RESULT);

                    // Syntax is the shared OPT_AMP_MULTI_SYNTAX_RESULT parameter, and the writes
                    // to its Value below pass the calculate flag and the MEAS_PARAM_CHANGE result
                    // on. Sends run in a fixed order, and the first failed send returns ERROR with
                    // its own flag and all later flags still set for a retry.
                    if (m_GraphParamEvent)
                    {
                        ercode = m_MeasureWrapper.SetGraphParams(ref m_GraphParam);
                    }
                    // ercode still holds ERR_NONE when no graph send took place, so each check
                    // like this fails only on a failed send.
                    if (ercode != (Int32)ErrCode.ERR_NONE)
                    {
                        return ReturnStatus.ERROR;
                    }
                    // Cleared only after a successful send or when nothing was pending.
                    m_GraphParamEvent = false;

                    // 調整
                    if ((m_ParamEvent & OSA_DOC_SET_PARAMS_EVENT.TRACE_PARAMS) == OSA_DOC_SET_PARAMS_EVENT.TRACE_PARAMS)
                    {
                        // The whole trace struct is sent, with all per-trace slots.
                        ercode = m_MeasureWrapper.SetTraceParams(ref m_TraceParamData);
                    }
                    if (ercode != (Int32)ErrCode.ERR_NONE)
                    {
                        return ReturnStatus.ERROR;
                    }

                    if ((m_ParamEvent & OSA_DOC_SET_PARAMS_EVENT.SEARCH_PARAMS) == OSA_DOC_SET_PARAMS_EVENT.SEARCH_PARAMS)
                    {
                        // The search shift is read from the store at send time, because
                        // SetParamsToBuffer buffers nothing for SEARCH_PARAMS.
                        ercode = m_MeasureWrapper.SetSearchParams((int)m_ParamSys.GetParamValue(ParamDef.SEARCH_SHIFT));
                        // 追加
                        if (m_CalculateFlg == 0)
                        { // Set Parameterのみの場合、演算いらないので、Calculate抜けに反映させない
                            // With m_CalculateFlg at 0, that 0 overwrites the shared syntax
                            // result. The analysis and test sends below apply the same rule.
                            Syntax.Value = m_CalculateFlg;
                        }
                    }
                    if (ercode != (Int32)ErrCode.ERR_NONE)
                    {
                        return ReturnStatus.ERROR;
                    }

                    if (m_AnalysisParamEvent)
                    {
                        ercode = m_MeasureWrapper.SetAnalysisParams(ref m_Analysis);
                        // 追加
                        // Set Parameterのみの場合、演算いらないので、Calculate抜けに反映させない
                        if (m_CalculateFlg == 0)
                        {
                            Syntax.Value = m_CalculateFlg;
                        }
                    }
                    if (ercode != (Int32)ErrCode.ERR_NONE)
                    {
                        return ReturnStatus.ERROR;
                    }
                    // The analysis flag is dropped here, while the application flag waits until
                    // the measurement send has also succeeded.
                    m_AnalysisParamEvent = false;

                    if (m_ApplicationParamEvent)
                    {
                        ercode = m_MeasureWrapper.SetTestParams(ref m_Application);
                        if (m_CalculateFlg == 0)
                        {
                            Syntax.Value = m_CalculateFlg;
                        }
                    }
                    if (ercode != (Int32)ErrCode.ERR_NONE)
                    {
                        return ReturnStatus.ERROR;
                    }

                    if ((m_ParamEvent & (OSA_DOC_SET_PARAMS_EVENT.SETPARAMS_TYPE |
                                        OSA_DOC_SET_PARAMS_EVENT.MEASURE_TYPE	 |
                                        OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS)) != (OSA_DOC_SET_PARAMS_EVENT.NO_CHANGE))
                    {
                        // m_MeasParamEvent tells the wrapper which items inside m_ParamData
                        // changed.
                        ercode = m_MeasureWrapper.SetParams(m_MeasParamEvent, ref m_ParamData);
                        // MEAS_PARAM_CHANGE is recorded in the syntax result and then treated as
                        // success, so the flags below are still cleared.
                        if (ercode == (int)ErrCode.MEAS_PARAM_CHANGE)
                        { // 異常終了。WindowID付き
                            Syntax.Value = (int)ErrCode.MEAS_PARAM_CHANGE;
                            ercode = (int)ErrCode.ERR_NONE;
                        }
                    }
                    if (ercode != (Int32)ErrCode.ERR_NONE)
                    {
                        // Only a measurement-send failure reports GENERAL_FUNCTION through
                        // OsaErrException; the earlier send failures just return ERROR.
                        OsaErrException.Instance().ErrorSet(OSA_ErrorCode.GENERAL_FUNCTION);
                        return ReturnStatus.ERROR;
                    }
                    // All group bits are cleared at once, including TRACE_PARAMS and
                    // SEARCH_PARAMS. m_MeasParamEvent is cleared after this block.
                    m_ParamEvent = OSA_DOC_SET_PARAMS_EVENT.NO_CHANGE;
                    m_ApplicationParamEvent = false;
                    // 追加
                    if (m_ParamSys.GetParamValue(ParamDef.APPL_SYNTAX_CALCULATE) == (Int32)SyntaxRecalculate.NO_RECALC)
                    {
                        // A NO_RECALC setting in APPL_SYNTAX_CALCULATE overrides whatever was
                        // written to the syntax result above.
                        Syntax.Value = (Int32)SyntaxRecalculate.NO_RECALC;
                    }
                    // Prameterのみの変更でない計算Inhibit状態に関わらず演算及び更新
                    bool bInhibit = m_ParamSys.GetCalcInhibitStat();   // 演算禁止状態
                    // When the syntax result is NO_RECALC, a calculation runs unless the store
                    // reports calculation as inhibited. In both cases the result and
                    // m_CalculateFlg are then set to RECALC for the next call.
                    if (Syntax.Value == (Int32)SyntaxRecalculate.NO_RECALC)
                    {
						if( !bInhibit )
						{
							m_MeasureWrapper.CalculateMeasure();
                        } 
                        Syntax.Value = (Int32)SyntaxRecalculate.RECALC;
                        m_CalculateFlg = (long)SyntaxRecalculate.RECALC; // Flgリセット
                    }
                }
                else        // 設定が更新されていない場合
                {
                    // Returns before the clear at the end, so m_MeasParamEvent keeps any item bits
                    // it held.
                    return ReturnStatus.NOERROR;   // 何もしないで正常復帰
                }
            }
            m_MeasParamEvent = OSA_SET_PARAMS_EVENT.NO_CHANGE;
            // Returns the caller's status: NOERROR after a successful send, or the incoming error
            // unchanged.
            return ret;     // SetParams()メソッドに入った時のリターン値を返す
        }
        /// <summary>
        /// OSA測定Ｉ／Ｆから送信された測定パラメータを取得する
        /// </summary>
        /// <returns>測定パラメータ</returns>
        public MeasDocInterfaceWrapperOSA.OSA_SET_PARAMS GetMeasureParameter()
        {
            // Returns the buffered measurement struct, including values that have not been sent
            // yet.
            return m_ParamData;
        }

        /// <summary>
        /// パラメタイベントカウンタを破棄
        /// </summary>
        public void RemoveSetParamsEvent()
        {
            // Clears only the three bits that trigger SetParams and leaves the other group bits
            // pending. m_MeasParamEvent is untouched, so its item bits still travel with the next
            // measurement send.
            m_ParamEvent = m_ParamEvent & ~(OSA_DOC_SET_PARAMS_EVENT.SETPARAMS_TYPE |
                                            OSA_DOC_SET_PARAMS_EVENT.MEASURE_TYPE |
                                            OSA_DOC_SET_PARAMS_EVENT.MEAS_PARAMS);
        }

        /// <summary>
        /// Opt.Amp-Multiのピーク検出パラメータのみの更新判定
        /// </summary>
        /// <returns></returns>
        private bool CheckPeakSearchOnly(bool bPeakOnly)
        {
            // Any pending graph, trace, analysis or application change means more than peak search
            // changed, so false is returned first.
            if (m_GraphParamEvent)
            {
                return false;
            }
            if ((m_ParamEvent & OSA_DOC_SET_PARAMS_EVENT.TRACE_PARAMS) == OSA_DOC_SET_PARAMS_EVENT.TRACE_PARAMS)
            {
                return false;
            }
            if (m_AnalysisParamEvent)
            {
                return false;
            }
            if (m_ApplicationParamEvent)
            {
                return false;
            }
            if ((m_ParamEvent & OSA_DOC_SET_PARAMS_EVENT.SEARCH_PARAMS) == OSA_DOC_SET_PARAMS_EVENT.SEARCH_PARAMS)
            {
                // Search alone gives true; for example, SEARCH_PARAMS by itself gives true, while
                // SEARCH_PARAMS with TRACE_PARAMS gives false. Measurement group bits never affect
                // the result.
                return true;
            }
            // With none of these pending, the caller's value passes through unchanged.
            return bPeakOnly;
        }

        /// <summary>
        /// 屈折率設定
        /// </summary>
        /// <param name="dValue"></param>
        public void SetRefractiveIndex(double dValue)
        {
            // Only stored here. The new index reaches the graph and application structs the next
            // time their refresh methods run.
            m_dRefractiveIndex = dValue;
        }
        #endregion
    }
}
