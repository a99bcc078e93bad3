/*
 * Implements the OSA document, the single object that receives every document message, checks and
 * adjusts parameter settings, stops or restarts sweeps when settings change, and reports results
 * to views, remote control and the event status registers. MessageHandler is the entry point:
 * under a lock it checks FIFO room, then routes system, measure-status, maintenance and setup
 * messages, with setup going to OSASetup. OnSetup runs ParameterRangeCheck, whose BeforeCheck may
 * reject or rewrite the value, before SetValueToParameter stores it and SweepStoped and
 * RestartCheck decide how the sweep reacts. All parameter reads and writes go through the shared
 * DocParamLib, and the OSA_MDL_MEASUREMENT_PHASE value decides how sweeps stop at termination,
 * token release or preset and how OnBootEnd resumes them. Calibration aborts block on one
 * AutoResetEvent for up to 120 seconds each.
 */
using System;
using System.Collections;
using System.Threading;
using System.Diagnostics;
using AppMainPlatform;
using AppMainPlatform.LogWrapperPlatform;
using OsaClassLibrary;

using CtrlTableOSA;
using CtrlTableAPP;
using CtrlTableCOMSYS;
using DCNTL.Library;

namespace OsaDocument {
    /// <summary>
    /// Base class of OSA document class.
    /// </summary>
    public class OSADocument : BaseDocument {
        #region Singleton
        /// <summary>
        /// Shared document instance. The constructor also writes itself here, so Instance() returns
        /// whichever OSADocument was constructed last, and it creates a new one only when none has
        /// been constructed yet.
        /// </summary>
        static OSADocument m_Instance = null;
        public static OSADocument Instance() {
            if (m_Instance == null) {
                m_Instance = new OSADocument();
            }
            return m_Instance;
        }
        #endregion

        /// <summary>
        /// Save type exposed through SaveType. It starts at 2, and ControlMessageHandler assigns 2
        /// when it receives ID_TA_SAVE_RECALL_WFM_TYPE_DG.
        /// </summary>
        long m_SaveType = 2;
        /// <summary>
        /// Waveform export format exposed through CsvSaveType. ControlMessageHandler sets 1 just
        /// before a binary waveform write and 2 just before an ASCII (csv) write, so the value
        /// reflects the most recent write request.
        /// </summary>
        long m_CsvSaveType = 1;

        #region Document class
        /// <summary>
        /// Marker param class member variable
        /// </summary>
        MarkerParamMgr m_MarkerParamMgr;
        ArDbgFramParamMgr m_ArDbgFramParamMgr;
        /// <summary>
        /// SyncQcntControl resets this manager's sync event and then waits on it, so a QCNT source
        /// setup blocks the sending thread until the manager reports its data.
        /// </summary>
        QcntParamMgr m_QcntParamMgr;
        /// <summary>
        /// Zone marker param class member variable
        /// </summary>
        ZoneMarkerParamMgr m_ZoneMarkerParamMgr;
        /// <summary>
        /// Peak Dip search param class member variable
        /// </summary>
        PeakDipSearchParamMgr m_PeakDipSearchParamMgr;
        /// <summary>
        /// Analysis param class member variable
        /// </summary>
        AnalysisParamMgr m_AnalysisParamMgr;
        ApplicationParamMgr m_ApplicationParamMgr;
        /// <summary>
        /// Resolution, VBW, Average param class member variable
        /// </summary>
        ResVbwAvgParamMgr m_ResVbwAvgParamMgr;
        /// <summary>
        /// Trace param class member variable
        /// </summary>
        TraceParamMgr m_TraceParamMgr;
        /// <summary>
        /// OSA param class member variable
        /// </summary>
        OsaParamMgr m_osaParamMgr;
        /// <summary>
        /// Wavelength param class member variable
        /// </summary>
        WavelengthParamMgr m_WavelengthParamMgr;
        /// <summary>
        /// Sweep status class member variable
        /// </summary>
        SweepStatusControl m_SweepStatCtrl;
        /// <summary>
        /// MeasureControl member variable
        /// </summary>
        MeasureControl m_MeasureCtrl;
        /// <summary>
        /// Esr class(sres & spoll) member variable
        /// </summary>
        EsrControl m_EsrCtrl;
        /// <summary>
        /// Waveform class member variable
        /// </summary>
        WaveformManager m_WaveformMgr;
        /// <summary>
        /// TraceCollection class member variable
        /// </summary>
        TraceCollection m_TraceDatas;
        /// <summary>
        /// OsaRemote class member variable
        /// </summary>
        OsaRemoteControl m_OsaRemoteControl;
        /// <summary>
        /// Auto Measure param class member variable
        /// </summary>
        AutoMeasureParamMgr m_AutoMeasureParamMgr;
        /// <summary>
        /// Calibration param class member variable
        /// </summary>
        CalParamMgr m_CalParamMgr;
        /// <summary>
        /// SCPI Sync param class member variable
        /// </summary>
        SCPISyncMgr m_SCPISyncMgr;
        #endregion Private

        #region Document class
        /// <summary>
        /// Marker param class property
        /// </summary>
        public MarkerParamMgr MkrParamMgr {get {return m_MarkerParamMgr;} set {m_MarkerParamMgr = value;}}
        public ArDbgFramParamMgr ArDbgFramParamMgr { get { return m_ArDbgFramParamMgr; } set { m_ArDbgFramParamMgr = value; } }
        public QcntParamMgr QcntParamMgr { get { return m_QcntParamMgr; } set { m_QcntParamMgr = value; } }
        /// <summary>
        /// Zone marker param class property
        /// </summary>
        public ZoneMarkerParamMgr ZoneMkrParamMgr {get {return m_ZoneMarkerParamMgr;} set {m_ZoneMarkerParamMgr = value;}}
        /// <summary>
        /// Peak Dip search param class property
        /// </summary>
        public PeakDipSearchParamMgr PDSearchParamMgr {get {return m_PeakDipSearchParamMgr;} set {m_PeakDipSearchParamMgr = value;}}
        /// <summary>
        /// Resolution, VBW, Average param class property
        /// </summary>
        public ResVbwAvgParamMgr RVAParamMgr {get {return m_ResVbwAvgParamMgr;} set {m_ResVbwAvgParamMgr = value;}}
        /// <summary>
        /// Analysis param class property
        /// </summary>
        public AnalysisParamMgr AnalysisParamMgr {get {return m_AnalysisParamMgr;} set {m_AnalysisParamMgr = value;}}
        public ApplicationParamMgr ApplicationParamMgr { get { return m_ApplicationParamMgr; } set { m_ApplicationParamMgr = value; } }
        /// <summary>
        /// Trace param class property
        /// </summary>
        public TraceParamMgr TracePrmMgr {get {return m_TraceParamMgr;} set {m_TraceParamMgr = value;}}
        /// <summary>
        /// OnChangeRemote stops and OnChangeLocal restarts the auto-calibration interval timer
        /// through this manager.
        /// </summary>
        public CalParamMgr CalPrmMgr { get { return m_CalParamMgr; } set { m_CalParamMgr = value; } }
        /// <summary>
        /// Wavelength param class property
        /// </summary>
        public WavelengthParamMgr WavePrmMgr { get { return m_WavelengthParamMgr; } set { m_WavelengthParamMgr = value; } }
        /// <summary>
        /// SCPI Sync param class property
        /// </summary>
        public SCPISyncMgr SCPISyncMgr { get { return m_SCPISyncMgr; } set { m_SCPISyncMgr = value; } }
        /// <summary>
        /// Sweep status class property
        /// </summary>
        public SweepStatusControl SweepStatCtrl { get { return m_SweepStatCtrl; } }
        /// <summary>
        /// MeasureControl property
        /// </summary>
        public MeasureControl MeasureCtrl { get { return m_MeasureCtrl; } set { m_MeasureCtrl = value; } }
        /// <summary>
        /// Esr class property
        /// </summary>
        public EsrControl EsrCtrl { get { return m_EsrCtrl; } }
        /// <summary>
        /// Waveform class property
        /// </summary>
        public WaveformManager WaveformMgr { get { return m_WaveformMgr; } set { m_WaveformMgr = value; } }
        /// <summary>
        /// OsaRemote class property
        /// </summary>
        public OsaRemoteControl OsaRemoteCtrl { get { return m_OsaRemoteControl; } set { m_OsaRemoteControl = value; } }
        /// <summary>
        /// TraceCollection class property
        /// </summary>
        public TraceCollection TraceDatas { get { return m_TraceDatas; } set { m_TraceDatas = value; } }
        #endregion

        #region Public
        /// <summary>
        /// ID of the latest setup
        /// </summary>
        public long SetUpID { get { return m_SetUpID; } set { m_SetUpID = value; } }
        /// <summary>
        /// Remote setting (true:Remote control, false:not Remote control)
        /// </summary>
        public bool Remote { get { return m_bRemote; } set { m_bRemote = value; } }
        /// <summary>
        /// Whether boot is started (true: start boot, false: boot is completed)
        /// </summary>
        public bool BootStart { get { return m_bBootStart; } set { m_bBootStart = value; } }
        /// <summary>
        /// Whether boot is completed (true: complete boot, false: boot is not completed)
        /// </summary>
        public bool GetToken { get { return m_bGetToken; } set { m_bGetToken = value; } }
        /// <summary>
        /// Whether recalling state (true: recalling, false: not recalling)
        /// </summary>
        public bool RecallFlg { get { return m_bRecallFlg; } set { m_bRecallFlg = value; } }
        /// <summary>
        /// Property of whether saving wavemier data or not
        /// </summary>
        public long SaveType { get { return m_SaveType; } }
        /// <summary>
        /// Property of whether exporting the data of csv format file
        /// </summary>
        public long CsvSaveType { get { return m_CsvSaveType; } }
        /// <summary>
        /// Preset state is or isn't.
        /// </summary>
        public bool PresetFlag { get { return m_bPresetFlag; } }
        /// <summary>
        /// OSASaveRecall instance
        /// </summary>
        public OSASaveRecall OSASaveRecallIns
        {
            // Returns the object created by the most recent OnSave or OnRecall, or null before
            // either has run.
            get { return m_OSASaveRecall; }
            set
            {
                // Replacing the instance disposes the previous object and forces a full garbage
                // collection first, so any code still holding the old reference must not use it
                // once OnSave or OnRecall assigns a new one.
                if (m_OSASaveRecall != null)
                {
                    m_OSASaveRecall.Dispose();
                    m_OSASaveRecall = null;
                    System.GC.Collect();
                }
                m_OSASaveRecall = value;
            }
        }
        /// <summary>
        /// Property of Event of ABORT_CALIBRATION command
        /// </summary>
        public AutoResetEvent AbortCalEvent
        {
            // The Abort* methods reset this event and then block on it for up to
            // m_nAbortCalTimeout (120 * 1000 ms), so their wait ends only when the event exposed
            // here is set or the timeout passes.
            get { return m_AbortCalEvent; }
        }
        /// <summary>
        /// Names the calibration an abort is waiting for. The Abort* methods return it to CAL_NULL
        /// after their wait, but SyncAutoCal leaves CAL_AUTOCAL set, and a failed stop or cancel in
        /// the other Abort* methods leaves their type set as well.
        /// </summary>
        public SyncCalType AbortCalType { get { return m_AbortCalType; } }
        /// <summary>
        /// Property of Error code on boot
        /// </summary>
        public OSA_ErrorCode BootError { get { return m_BootError; } set { m_BootError = value; } }
        /// <summary>
        /// Property of flag of boot end
        /// </summary>
        public bool BootEndFlg { get { return m_BootEndFlg; } set { m_BootEndFlg = value; } }
        /// <summary>
        /// Property of saving trace attribute flag
        /// </summary>
        public int TraceAttributeQryMode { get { return m_TraceAttributeQryMode; } set { m_TraceAttributeQryMode = value; } }
        #endregion

        #region Private
        /// <summary>
        /// ParseBaseParam class's array
        /// </summary>
        ParseBaseParam[] m_ParseParamArray;
        /// <summary>
        /// Message to view
        /// </summary>
        ViewMsg m_Viewmsg;
        /// <summary>
        /// Last message accepted by MessageHandler. It is stored only after the FIFO check passes
        /// and before the message is dispatched.
        /// </summary>
        DocMsg m_DocMsg;
        /// <summary>
        /// Lastest setup ID
        /// </summary>
        long m_SetUpID;
        /// <summary>
        /// front id for remote
        /// </summary>
        long m_RemoteParamID;
        /// <summary>
        /// Sender for param remote
        /// </summary>
        SenderName m_SenderName = SenderName.SEN_UNKNOWN;
        /// <summary>
        /// Whether Remote (true: Remote, false: Not Remote)
        /// </summary>
        bool m_bRemote = false;
        /// <summary>
        /// Whether boot is started (true: start boot, false: boot is completed)
        /// </summary>
        bool m_bBootStart = false;
        /// <summary>
        /// Whether boot is completed (true: complete boot, false: boot is not completed)
        /// </summary>
        bool m_bGetToken = false;
        /// <summary>
        /// Whether recalling state (true: recalling, false: not recalling)
        /// </summary>
        bool m_bRecallFlg = false;
        /// <summary>
        /// Backing field of OSASaveRecallIns. Assign through the property so the previous object is
        /// disposed.
        /// </summary>
        OSASaveRecall m_OSASaveRecall;
        /// <summary>
        /// Save trace attribute valid.
        /// </summary>
        int m_TraceAttributeQryMode;
        /// <summary>
        /// Whether preset completed(true: completed, false: not completed)
        /// </summary>
        bool m_bPresetFlag = false;
        #endregion

        /// <summary>
        /// Shared DocParamLib built over this document's parameter array in Initialize. It is null
        /// before then, which is why OnChangeSaveRecallTargetDevice checks for null.
        /// </summary>
        DocParamLib m_ParamLib;
        /// <summary>
        /// Timeout control value to stop sweep whem CAL is necessary
        /// </summary>
        const int m_nAbortCalTimeout = 120 * 1000;
        /// <summary>
        /// CAL mode at the time of ABORT COMMAND
        /// </summary>
        SyncCalType m_AbortCalType = SyncCalType.CAL_NULL;
        /// <summary>
        /// Event to stop CAL when ABORT COMMAND is received
        /// </summary>
        AutoResetEvent m_AbortCalEvent = new AutoResetEvent(false);
        /// <summary>
        /// FIFO threshold
        /// </summary>
        const int FIFO_THRESHOLD = 50;
        /// <summary>
        /// Error code on boot
        /// </summary>
        OSA_ErrorCode m_BootError;
        /// <summary>
        /// Flag of boot end
        /// </summary>
        bool m_BootEndFlg;

        #region Constructor and Destructor
        /// <summary>
        /// The constructor
        /// </summary>
        public OSADocument() : base()
        {
            ParamNum = (long)DocParamID.PRM_ID_TOTAL_NUMBER;
            DoPresetOnLoadLastParameterFailed = true;
            // PRM_ID_PRESET is the resting value of m_SetUpID. OnSetup stores the real ID only
            // while one setting is being applied and puts PRM_ID_PRESET back afterwards.
            m_SetUpID = (long)DocParamID.PRM_ID_PRESET;
            // Storing this makes Instance() return this object even when the document was created
            // with new rather than through Instance().
            m_Instance = this;
        }

        #endregion

        #region Member function
        /// <summary>
        /// Create parameter class
        /// </summary>
        protected override void InitializeParameter() {
            /// <summary>
            /// Class of document parameter definition
            /// </summary>
            DocParamDef cParamDef = new DocParamDef();

            //  Measure control 
            m_MeasureCtrl = new MeasureControl(this);

            /// <summary>
            /// OSA
            /// </summary>
            m_osaParamMgr = new OsaParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Wavelength
            /// </summary>
            m_WavelengthParamMgr = new WavelengthParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Level scale
            /// </summary>
            LevelScaleParamMgr levelscaleParamMgr = new LevelScaleParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Resolution, VBW and Average
            /// </summary>
            m_ResVbwAvgParamMgr = new ResVbwAvgParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Peak Dip search
            /// </summary>
            m_PeakDipSearchParamMgr = new PeakDipSearchParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Analysis
            /// </summary>
            m_AnalysisParamMgr = new AnalysisParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Trace
            /// </summary>
            m_TraceParamMgr = new TraceParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Measure Mode
            /// </summary>
            MeasureModeParamMgr measModeParamMgr = new MeasureModeParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Cal
            /// </summary>
            m_CalParamMgr = new CalParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Save Recall
            /// </summary>
            SaveRecallParamMgr saveRecallParamMgr = new SaveRecallParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Marker
            /// </summary>
            m_MarkerParamMgr = new MarkerParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Zone marker (SmartView Mode)
            /// </summary>
            m_ZoneMarkerParamMgr = new ZoneMarkerParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Others
            /// </summary>
            OthersParamMgr otherParamMgr = new OthersParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Auto Measure
            /// </summary>
            m_AutoMeasureParamMgr = new AutoMeasureParamMgr(this, SaPlatform, 1);

            /// <summary>
            /// DFB/LD
            /// </summary>
            DFBLDAppliParamMgr dfbldappliParamMgr = new DFBLDAppliParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// LED
            /// </summary>
            LEDAppliParamMgr ledappliParamMgr = new LEDAppliParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// FPLD
            /// </summary>
            FPLDAppliParamMgr fpldappliParamMgr = new FPLDAppliParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// PMD
            /// </summary>
            PMDAppliParamMgr pmdappliParamMgr = new PMDAppliParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// OPT AMP
            /// </summary>
            OPTAMPAppliParamMgr optampppliParamMgr = new OPTAMPAppliParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// WDM
            /// </summary>
            WDMAppliParamMgr wdmappliParamMgr = new WDMAppliParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// WDM FLT
            /// </summary>
            WDMFltAppliParamMgr wdmfltappliParamMgr = new WDMFltAppliParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// LD
            /// </summary>
            LDAppliParamMgr ldappliParamMgr = new LDAppliParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// OAM/PM MLT
            /// </summary>
            OAMPMLTAppliParamMgr oampmltappliParamMgr = new OAMPMLTAppliParamMgr(this, SaPlatform, 1);
           
            /// <summary>
            /// Application
            /// </summary>
            m_ApplicationParamMgr = new ApplicationParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Ardbg framework
            /// </summary>
            m_ArDbgFramParamMgr = new ArDbgFramParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// Quantitative
            /// </summary>
            m_QcntParamMgr = new QcntParamMgr(this, SaPlatform, 1);
            /// <summary>
            /// SCPI Sync
            /// </summary>
            m_SCPISyncMgr = new SCPISyncMgr(this, SaPlatform, 1);
            
            // Accept add notice of data save/recall drive change
            GetParamArray()[(int)DocParamID.PRM_ID_COMMON_DRIVE].AddAfterNotification(new AfterFuncDelegate(OnChangeSaveRecallTargetDevice));

            // Exception Initial
            OsaErrException.Instance().Initial(SaPlatform);
        }

        /// <summary>
        /// Class initialize
        /// </summary>
        protected override void Initialize()
        {
            // Create of class of error message base
            ErrorControl error = new ErrorControl(SaPlatform);
            // DocParamLib wraps the array returned by GetParamArray. Every m_ParamLib call in this
            // class depends on this line, and handlers that may run earlier must check for null.
            m_ParamLib = DocParamLib.GetInstance(GetParamArray());
            // TraceCollection comes from a shared instance. The same object is exposed as
            // TraceDatas and is cleared by ClearTraceDatas.
            m_TraceDatas = TraceCollection.GetInstance();
            m_SweepStatCtrl = new SweepStatusControl();
            m_EsrCtrl = new EsrControl(this);
            m_WaveformMgr = new WaveformManager();
            m_OsaRemoteControl = new OsaRemoteControl(this);

            // Obtains the CommandManager instance here so it exists before OnControl calls
            // ExecuteCommand on it.
            CommandManager.Instance();

            // Initialize of class in document
            m_SweepStatCtrl.Initialize();
            // The sweep status, measure and ESR controllers are initialised before base.Initialize
            // starts message processing, so no message reaches them uninitialised.
            m_MeasureCtrl.Initialize();
            m_EsrCtrl.Initialize();

            // Empty clean of message for view
            m_Viewmsg = new AppMainPlatform.ViewMsg();
            m_DocMsg = new DocMsg();
            // Set of Remote setting
            m_bRemote = false;

            // Set of whether boot is started (true: start boot, false: boot is completed)
            m_bBootStart = true;
            // BootStart is set true here, and this class sets it false nowhere except through the
            // BootStart property. OnControl sends its parameter refresh only while it is false.
            m_bGetToken = false;
            m_bRecallFlg = false;
            

            // To start event process of message
            base.Initialize();

            // Create of remote class
            SaPlatform.Remote = new OsaRemote(SaPlatform);

            // Create of CreateParseParameter( create class ParseBaseParam[] )
            CreateParseParameter createParameter = new CreateParseParameter(out m_ParseParamArray);

            // Initialize wavelength value table for Trace(not use AIRVAC correction). 
            m_TraceDatas.InitWaveLength();
        }


        #region Abstruct
        /// <summary>
        /// Process of updating display at the time of App End
        /// </summary>
        /// <param name="msg">App End message</param>
        /// <returns>ReturnStatus.RET_SUCCESS</returns>
        protected override ReturnStatus AppTerminate(DocMsg msg) {
            long mode;

            // The phase is read before OnCancelMeasurement runs, so the state the sweep was in
            // when termination began decides what is stored below.
            mode = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE);
            SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.DEBUGNAVI, "AppTerminate", "nMeasPhase = " + mode.ToString());

            // Process to stop a measurement.
            OnCancelMeasurement(msg);
            // Measuring, waiting for a stop trigger and waiting between interval sweeps are all
            // stored as Stop_Measure_ForEndProc, which OnBootEnd uses to start a continuous or
            // single sweep again. A phase that already holds Stop_Measure_ForEndProc is kept, and
            // every other phase becomes STOP.
            if (MeasPhase.Stop_Measure_ForEndProc == (MeasPhase)mode) {
                SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.DEBUGNAVI, "AppTerminate", "Stop_Measure_ForEndProc changed");
            } else if ((MeasPhase.Measuring == (MeasPhase)mode) ||
                       (MeasPhase.WAIT_FOR_STOP_TRIG == (MeasPhase)mode) ||
                       (MeasPhase.INTERVAL == (MeasPhase)mode)) {
                m_ParamLib.SetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE, (long)MeasPhase.Stop_Measure_ForEndProc);
                // The phase is read back only for the log entry, so the log shows what the
                // parameter actually holds.
                mode = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE);
                SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.DEBUGNAVI, "AppTerminate change state", "->Stop_Measure_ForEndProc(" + mode.ToString() + ")");
            } else {
                m_ParamLib.SetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE, (long)MeasPhase.STOP);
                mode = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE);
                SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.DEBUGNAVI, "AppTerminate change state", "->Stop_Measure(" + mode.ToString() + ")");
            }

            // Measure Control is Diseble
            m_MeasureCtrl.Enabled = false;

            // Close of measure class
            m_MeasureCtrl.MeasClose();

            // The base termination runs last, after the measurement has been disabled and closed.
            return base.AppTerminate(msg);
        }

        /// <summary>
        /// Method of handling in-building (OSA document) message
        /// Main route function of messaage
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns></returns>
        protected override ReturnStatus MessageHandler(DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;

            // The whole dispatch runs under the document lock. OSASetup, OnSetup, OnControl,
            // Preset, OnRecall and the token handlers lock the same object. A C# lock is
            // re-entrant, so the nested locks taken on this thread do not block.
            lock (this)
            {
                // A rejected message returns RET_FAIL without calling MessageHandlerEnd, so the
                // zone-marker graph flag is left as it is. CanSetFIFO has already raised
                // ERRCODE_OUT_FIFO.
                if (!CanSetFIFO(ref msg))
                {
                    return ReturnStatus.RET_FAIL;
                }

                m_DocMsg = msg;

                try
                {
                    // Processing for each of message type
                    switch (msg.SaDocMsgKind)
                    {
                        // Process of system message for base class
                        case DocMsgKind.DocMsgKindSystem:
                            // System messages go to the base document first. SystemMessageHandler
                            // toggles m_MeasureCtrl.Enabled for busy set or reset only when the
                            // base does not fail, and a failure returns at once without
                            // MessageHandlerEnd.
                            ret = base.MessageHandler(msg);
                            if (ret == ReturnStatus.RET_FAIL)
                            {
                                return ret;
                            }

                            SystemMessageHandler(msg);
                            break;

                        case DocMsgKind.DocMsgKindMeasureStatus:
                            // RecvMeasureStatus updates the ESR registers from batch status before
                            // the sweep controller sees the message.
                            RecvMeasureStatus(msg);// Process of measure status message
                            ret = m_SweepStatCtrl.MessageHandler(msg);
                            // When the sweep controller accepts the status, the base handler runs
                            // and, on success, the overlap display is updated. This path returns
                            // directly and skips MessageHandlerEnd. A rejection falls through to
                            // the remote result and args-failed handling below.
                            if (ret == ReturnStatus.RET_SUCCESS)
                            {
                                ret = base.MessageHandler(msg);
                                if (ret == ReturnStatus.RET_SUCCESS)
                                {
                                    m_SweepStatCtrl.UpdateOverlap(msg);
                                }
                                return ret;
                            }
                            break;
                        case DocMsgKind.DocMsgKindMainteStatus:
                            // Maintenance status updates the overlap display only when the base
                            // handler succeeds.
                            ret = base.MessageHandler(msg);
                            if (ret == ReturnStatus.RET_SUCCESS)
                            {
                                m_SweepStatCtrl.UpdateOverlap(msg);
                            }
                            break;
                        // Process of parameter setting message
                        case DocMsgKind.DocMsgKindSetup:
                            // OSASetup reports its own failures to the remote side and the view,
                            // so a failed setup returns here without repeating them or calling
                            // MessageHandlerEnd.
                            ret = OSASetup(msg);
                            if (ret != ReturnStatus.RET_SUCCESS)
                            {
                                return ret;
                            }
                            break;
                        default:
                            // Every other kind, such as query and control, is left to the base
                            // document and then to MessageHandlerEnd for the zone-marker graph
                            // update.
                            ret = base.MessageHandler(msg);
                            ret = MessageHandlerEnd(msg, ret);
                            return ret;
                    }


                    // irregular 
                    if (msg.Sender == SenderName.SEN_REMOTE)
                    {
                        ((OsaRemote)SaPlatform.Remote).SetRemoteResult(ret);
                    }

                    // This is reached for system, maintenance, successful setup and rejected
                    // measure-status messages. Any result other than success makes the view show
                    // an argument failure.
                    if (ret != ReturnStatus.RET_SUCCESS)
                    {
                        /* Process of args failed for view class */
                        ViewMsg ViewMsg = new ViewMsg();
                        ViewMsg.SaViewMsgType = ViewMsgType.ViewMsgTypeArgsFailed;
                        SaPlatform.SendToView(ViewMsg);
                    }
                }
                catch (Exception ex)
                {
                    // An exception closes the measurement before the error is recorded. Processing
                    // then reaches MessageHandlerEnd with the result as it stood before the
                    // exception.
                    m_MeasureCtrl.MeasClose();
                    OsaErrException.Instance().ErrorSet(ex);
                }

                ret = MessageHandlerEnd(msg, ret);
                return ret;
            }
        }

        /// <summary>
        /// OSA message handler
        /// Set value to document and measure class
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>ReturnStatus</returns>
        private ReturnStatus OSASetup(DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;

            // Taking the lock again costs nothing on the MessageHandler thread because a C# lock
            // is re-entrant.
            lock (this)
            {

            // The sender is remembered for remote handling. InitializeRemoteVariable resets it to
            // SEN_UNKNOWN.
            m_SenderName = msg.Sender;
            if (msg.Sender == SenderName.SEN_REMOTE)
            {
                // A remote command that fails CheckRemoteCmd skips parsing and the base handler
                // and is reported as RET_FAIL further down.
                if (!m_OsaRemoteControl.CheckRemoteCmd(msg))
                {
                    ret = ReturnStatus.RET_FAIL;
                }

                if (ret != ReturnStatus.RET_FAIL)
                {
                    // Back up of message id
                    m_RemoteParamID = msg.ID;

                    // IDs at or above PRM_ID_PARSE_OFFSET are handled by a ParseBaseParam at index
                    // ID minus the offset. For example, ID PRM_ID_PARSE_OFFSET + 3 uses
                    // m_ParseParamArray[3].
                    if (msg.ID >= (long)DocParamID.PRM_ID_PARSE_OFFSET)
                    {
                        long id = msg.ID - (int)DocParamID.PRM_ID_PARSE_OFFSET;
                        // PreProcess may rewrite msg. It asks for base processing by returning
                        // RET_RECALL_PARAMETER.
                        ret = m_ParseParamArray[id].PreProcess(ref msg);
                        if (ret != ReturnStatus.RET_FAIL)
                        {
                            // Each pass lets the base document apply the rewritten msg, restores
                            // msg.Obj to the value saved before that call, and calls AfterProcess.
                            // The loop repeats while AfterProcess keeps returning
                            // RET_RECALL_PARAMETER. A base failure returns immediately, with no
                            // remote result and no view message.
                            while (ret == ReturnStatus.RET_RECALL_PARAMETER)
                            {
                                // Back up of message value
                                object obj = msg.Obj;
                                ret = base.MessageHandler(msg);
                                if (ret == ReturnStatus.RET_FAIL)
                                {
                                    return ret;
                                }
                                msg.Obj = obj;
                                ret = m_ParseParamArray[id].AfterProcess(ref msg);
                            }
                            ((OsaRemote)SaPlatform.Remote).SetAsyncCmdArray();
                        }
                    }
                }
            }

            // For remote parse commands this is one more base pass with whatever msg the loop left
            // behind. A RET_FAIL from the base is sent to the remote side and returned without the
            // args-failed view message.
            if (ret == ReturnStatus.RET_SUCCESS)
            {
                // Set of measure param and object class
                ret = base.MessageHandler(msg);
                if (ret == ReturnStatus.RET_FAIL)
                {
                    if (msg.Sender == SenderName.SEN_REMOTE)
                    {
                        ((OsaRemote)(SaPlatform.Remote)).SetRemoteResult(ret);
                    }
                    return ret;
                }

                // Control messages skip the sweep controller. Every other kind can have its result
                // replaced by the sweep controller's result.
                if (msg.SaDocMsgKind != DocMsgKind.DocMsgKindControl)
                    ret = m_SweepStatCtrl.MessageHandler(msg);
            }

            // Remote senders always receive their result, while local senders receive one only
            // when it is not a success.
            if ((msg.Sender == SenderName.SEN_REMOTE) || ret != ReturnStatus.RET_SUCCESS)
            {
                ((OsaRemote)SaPlatform.Remote).SetRemoteResult(ret);
            }

            if (ret != ReturnStatus.RET_SUCCESS)
            {
                /* Process of args failed for view class */
                ViewMsg ViewMsg = new ViewMsg();
                ViewMsg.SaViewMsgType = ViewMsgType.ViewMsgTypeArgsFailed;
                SaPlatform.SendToView(ViewMsg);
            }

            return ret;
            }
        }


        /// <summary>
        /// Method of sending OnSetup message for child class
        /// This accepts un-setting the parameter for remote control
        /// </summary>
        /// <param name="msg">Document message information</param>
        /// <returns>RET_SUCCESS</returns>
        protected override ReturnStatus OnSetup(DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;

            lock (this)
            {

            // Remote IDs up to 100 go straight to the base handler and bypass the range checks and
            // sweep handling. Higher IDs carry their value wrapped in an ArrayList and only the
            // first element is used, so a list holding 1550000 becomes the plain value 1550000. An
            // empty list leaves msg.Obj as the ArrayList itself.
            if (msg.Sender == SenderName.SEN_REMOTE)
            {
                if ((long)(msg.ID) <= 100)
                {
                    return base.OnSetup(msg);
                }
                else
                {
                    ArrayList obj = (ArrayList)msg.Obj;
                    if (obj.Count != 0)
                        msg.Obj = obj[0];

                }
            }

            // Save of ID of the latest setup
            m_SetUpID = msg.ID;

            // Save of type of the latest message
            MsgSource = msg.Type;

            ret = ReturnStatus.RET_SUCCESS;

            // A range failure skips SetValueToParameter, but m_SetUpID and MsgSource are still
            // restored below.
            ret = ParameterRangeCheck(msg);
            if (ret == ReturnStatus.RET_SUCCESS)
            {
                // Set of value to param
                ret = SetValueToParameter(msg);
            }

            // m_SetUpID and MsgSource hold the setup's ID and source only while it is applied, so
            // code reached from SetValueToParameter can tell which setting and which source caused
            // the change.
            m_SetUpID = (long)DocParamID.PRM_ID_PRESET;
            MsgSource = DocMsgType.DocMsgView;

            if (ret == ReturnStatus.RET_SUCCESS)
            {
                // Views refresh their parameter display only after a successful set.
                SendMsgToView(ViewMsgType.ViewMsgTypeAppMsg, (long)ViewID.ID_PARABASE_UPDATE, null);
            }
            return ret;
            }
        }
        #endregion Abstruct

        #region Private
        /// <summary>
        /// Set of value to parameter
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>RET_SUCCESS: Success
        /// RET_FAIL:Failed</returns>
        private ReturnStatus SetValueToParameter(DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;
            OSA_Restart bRestart = OSA_Restart.NoRestart;

            // One clear flag per trace. RestartCheck fills it when a change needs traces cleared,
            // and otherwise every entry stays false.
            bool[] clearflgs = new bool[(int)TraceIndex.MAXTRACE];

            // Receives RestartCheck's bMeas through SweepStoped's last argument and is later
            // passed to ClearTraceDatas as MeasFlg. It stays true unless a trace points change
            // sets it false, and also when the phase means RestartCheck is not called.
            bool bSame = true;

            // Becomes true when the new value equals the stored one. SweepStoped receives it as
            // bSame, and only the trace points case of RestartCheck reads it.
            bool bms = false;

            ParamBaseDoc param = GetParamArray()[msg.ID];
            // The before-delegates can veto the value. A veto leaves the parameter unchanged and
            // skips sweep handling, although SetParamsToMeasure below still runs.
            if (param.DoBeforeDelegates(msg.Obj))
            {
                if (param.BaseValue.Equals(msg.Obj))
                {
                    bms = true;
                }
                param.BaseValue = msg.Obj;
                // The loop count is reset only when the new value is actually stored.
                param.ResetLoopCount();
            }
            else
            {
                ret = ReturnStatus.RET_FAIL;
            }

            if (ret == ReturnStatus.RET_SUCCESS)
            {
                // SweepStoped decides, from the measurement phase and the parameter ID, whether
                // the sweep is stopped and how it restarts.
                bRestart = SweepStoped(msg.ID, bms, ref clearflgs, ref bSame); // Sweep stop
            }

            // Sweep restart
            if (bRestart == OSA_Restart.RestartClear)
            {
                // Traces are cleared only if at least one flag is set. One call clears every
                // flagged trace, so the loop stops at the first true entry.
                for (int i = 0; i < clearflgs.Length; ++i)
                {
                    if (clearflgs[i])
                    {
                        ClearTraceDatas(clearflgs, bSame);
                        break;
                    }
                }
            }

            // Any result other than NoRestart, including Stop, refreshes the graph start and stop
            // and resets OSA_MDL_DFBLD_MKANALYSIS_BASE_REFRESH to 0.
            if (bRestart != OSA_Restart.NoRestart)
            {
                //パメータ設定時、COM-OSAグラフ画面に呼び出す
                SendMsgToView(ViewMsgType.ViewMsgTypeAppMsg, (long)ViewID.ID_GRAPHUPDATE_START_STOP, null);
                //パメータ設定時、GraphEditのWAVELENGTH（SPAN)を使用
                m_ParamLib.SetParamValue((int)ParamDef.OSA_MDL_DFBLD_MKANALYSIS_BASE_REFRESH, 0);
            }

            // The measure class receives the current parameters after every setting, whether or
            // not the set succeeded and whether or not the sweep restarts.
            m_MeasureCtrl.SetParamsToMeasure(ReturnStatus.RET_SUCCESS);

            // Stop leaves the sweep halted. Only RestartClear and RestartOnly start a new
            // measurement.
            if ((bRestart == OSA_Restart.RestartClear) ||
                (bRestart == OSA_Restart.RestartOnly))
            {
                m_SweepStatCtrl.DoMeasurement();
            }

            return ret;
        }

        /// <summary>
        /// Sweep stop  
        /// </summary>
        /// <param name="id">Document message ID</param>
        /// <param name="bSame">Whether setting value is the same before and after(true: same, false: not same)</param>
        /// <param name="flgs">Trace clear flag X5</param>
        /// <param name="bMeas">Whether it is necessary to count a measurement(true: necessary, false: unnecessary)</param>
        /// <returns>NoRestart: Restart is unnecessary<br/>
        /// RestartOnly: Restart only<br/>
        /// Stop: Restart Stop<br/>
        /// RestartClear: Restart clear</returns>
        private OSA_Restart SweepStoped(long id, bool bSame, ref bool[] flgs, ref bool bMeas)
        {
            OSA_Restart bRestart = OSA_Restart.NoRestart;


            // The phase at the moment of the setting decides the reaction, so the same parameter
            // change can restart, stop or do nothing.
            long meas = m_ParamLib.GetMeasurementPhase();
            switch ((MeasPhase)meas)
            {
                // While sweeping or waiting for a stop trigger, RestartClear sets IsClearStop and
                // calls StopMeasurement(false), while RestartOnly and Stop call
                // StopMeasurement(true). ReSweep is true only for the duration of each
                // StopMeasurement call.
                case MeasPhase.Measuring:		/* Normal measurement processing */
	            case MeasPhase.WAIT_FOR_STOP_TRIG:
	            	{
                        bRestart = RestartCheck(id, bSame, ref flgs, ref bMeas);
	            		if (OSA_Restart.RestartClear == bRestart) {
                            m_SweepStatCtrl.IsClearStop = true;
                            m_SweepStatCtrl.ReSweep = true;
	            			m_SweepStatCtrl.StopMeasurement(false);
                            m_SweepStatCtrl.ReSweep = false;
	            		} else if ((OSA_Restart.RestartOnly == bRestart )
                                || (OSA_Restart.Stop == bRestart)) {
                            m_SweepStatCtrl.ReSweep = true;
                            m_SweepStatCtrl.StopMeasurement(true);
                            m_SweepStatCtrl.ReSweep = false;
	            		}
	            	}
	            	break;
	            // Between interval sweeps, Stop ends interval mode and NoRestart does nothing.
	            // RestartOnly and RestartClear only stop the interval timer and leave the restart
	            // to SetValueToParameter.
	            case MeasPhase.INTERVAL:
                    bRestart = RestartCheck(id, bSame, ref flgs, ref bMeas);
	            	if (OSA_Restart.Stop == bRestart) {
	            		m_SweepStatCtrl.StopInterval();
	            	}else if(OSA_Restart.NoRestart == bRestart){
	            	}
	            	else{
	            		m_SweepStatCtrl.IntervalTimer.IntervalTimerStop();
	            	}
	            	break;
                // When stopped, RestartCheck is not called, so the result stays NoRestart, no
                // trace is cleared and only the calculate flag is reset.
                case MeasPhase.STOP:
                case MeasPhase.Stop_Measure_ForEndProc:
                    MeasureCtrl.SetCalculateFlg(0);
                    break;
	            default:
	            		break;
            }

            return bRestart;
        }

        /// <summary>
        /// Check of restart at the time of sweep
        /// </summary>
        /// <param name="id">Document message ID</param>
        /// <param name="bSame">Whether setting value is the same before and after(true: same, false: not same)</param>
        /// <param name="flgs">Trace clear flag X5</param>
        /// <param name="bMeas">Whether it is necessary to count a measurement(true: necessary, false: unnecessary)</param>
        /// <returns>NoRestart: Restart is unnecessary<br/>
        /// RestartOnly: Restart only<br/>
        /// Stop: Restart Stop<br/>
        /// RestartClear: Restart clear</returns>
        private OSA_Restart RestartCheck(long id, bool bSame, ref bool[] flgs, ref bool bMeas)
        {
            OSA_Restart bRestart = OSA_Restart.NoRestart;

            // bMeas defaults to true for every ID, and only the trace points case clears it.
            bMeas = true;
            switch (id)
            {
                // Any change of center, span, start or stop wavelength merges the base clear flags
                // with the flags for wavelength-dependent traces, then clears those traces and
                // restarts.
                case (long)DocParamID.PRM_ID_CENTER_WAVELENGTH:
                case (long)DocParamID.PRM_ID_SPAN_WAVELENGTH:
                case (long)DocParamID.PRM_ID_START_WAVELENGTH:
                case (long)DocParamID.PRM_ID_STOP_WAVELENGTH:
                    // Trace clear value is acquired because all of traces are cleared.
                    bool[] bBase = m_ParamLib.GetTraceClearFlag();
                    bool[] bfom = m_ParamLib.GetTraceClearFlagVariantWaveParams();
                    flgs = m_ParamLib.MergeClearFlag(ref bBase, ref bfom);
                    bRestart = OSA_Restart.RestartClear;
                    break;
                // Air/vacuum correction changes clear only the traces named by the base clear
                // flags before restarting.
                case (long)DocParamID.PRM_ID_AIRVAC_CORR_AUTO:
                case (long)DocParamID.PRM_ID_AIRVAC_CORR_MANUAL:
                    // Trace clear value is acquired because all of traces are cleared.
                    flgs = m_ParamLib.GetTraceClearFlag();
                    bRestart = OSA_Restart.RestartClear;
                    break;
                // Writing the same trace point count again does nothing, while a new count clears
                // every trace. Either way bMeas is false, so ClearTraceDatas does not call
                // m_MeasureCtrl.ClearTrace for this change.
                case (long)DocParamID.PRM_ID_TRACE_POINTS:
                    if (bSame == true)
                    {
                        bRestart = OSA_Restart.NoRestart;
                    }
                    else
                    {
                        // Trace clear value is acquired because all of traces are cleared.
                        flgs = m_ParamLib.GetTraceClearFlagAll();
                        bRestart = OSA_Restart.RestartClear;
                    }
                    bMeas = false;
                    break;
                // These settings restart the sweep without clearing any trace.
                case (long)DocParamID.PRM_ID_RESOLUTION:
                case (long)DocParamID.PRM_ID_VBW:
                case (long)DocParamID.PRM_ID_AVERAGE_MODE:
                case (long)DocParamID.PRM_ID_AVERAGING_COUNT:
                case (long)DocParamID.PRM_ID_OVERLAP:
                case (long)DocParamID.PRM_ID_EXT_LEVEL_OFFSET:
                case (long)DocParamID.PRM_ID_SYNC_TRIGGER_DIR:
                case (long)DocParamID.PRM_ID_SYNC_AUTOCAL_REMOTE:
                case (long)DocParamID.PRM_ID_SYNC_AUTOCAL_LOCAL:
                    bRestart = OSA_Restart.RestartOnly;
                    break;
                // A sweep method change stops the sweep and does not start it again.
                case (long)DocParamID.PRM_ID_SWEEP_METHOD:
                    bRestart = OSA_Restart.Stop;
                    break;
                // Whether a sweep count change stops or restarts depends on how far the
                // measurement has already counted.
                case (long)DocParamID.PRM_ID_SWEEP_COUNT:
                    bRestart = IsSweepCountOverSettingCount();
                    break;
                default:
                    break;
            }

            return bRestart;
        }

        /// <summary>
        /// Method of sending message to main document to stop sweep when measurement count is over trace average count.
        /// </summary>
        /// <returns>OSA_Restart</returns>
        private OSA_Restart IsSweepCountOverSettingCount()
        {
            long setting = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_TRACE_AVERGE_COUNT);
            long meas = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_SWEEPCOUNT_MEAS);
            OSA_Restart bRestart = OSA_Restart.NoRestart;


            // Worked cases with OSA_MDL_TRACE_AVERGE_COUNT at 10: a measured count of 12 gives
            // RestartOnly, and 10 with OSA_MDL_SWEEP_REPEAT at 0 gives Stop. A count of 10 with
            // repeat non-zero, or any count below 10, gives NoRestart.
            if (meas > setting)
            {
                bRestart = OSA_Restart.RestartOnly;
            }
            else if ((meas == setting)
                && (m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_SWEEP_REPEAT) == 0))
            {
                bRestart = OSA_Restart.Stop;
            }

            return bRestart;
        }

        /// <summary>
        /// Query message handler (Process of receiving query message)
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>RET_SUCCESS: Normal
        /// RET_FAIL  :Abnormal  
        /// </returns>
        protected override ReturnStatus OnQery(DocMsg msg)
        {
            string szResult = "";
            // Remote validation runs for every query. A failed check returns RET_FAIL without
            // calling OnAfterQuery, so no reply is produced.
            if (!m_OsaRemoteControl.CheckRemoteCmd(msg))
            {
                return ReturnStatus.RET_FAIL;
            }

            // IDs from PRM_ID_PARSE_OFFSET up to, but not including, PRM_ID_OSDFBLD_APPLI are
            // answered by their ParseBaseParam at index ID minus the offset. A failed PreQuery
            // returns without a reply.
            if ((msg.ID >= (long)DocParamID.PRM_ID_PARSE_OFFSET) &&
                (msg.ID < (long)DocParamID.PRM_ID_OSDFBLD_APPLI) )
            {
                if (m_ParseParamArray[msg.ID - (long)DocParamID.PRM_ID_PARSE_OFFSET].PreQuery(ref msg) != ReturnStatus.RET_SUCCESS)
                {
                    return ReturnStatus.RET_FAIL;
                }
                szResult = m_ParseParamArray[msg.ID - (long)DocParamID.PRM_ID_PARSE_OFFSET].GetQueryString(ref msg);
            }
            else if ((msg.ID >= (long)DocParamID.PRM_ID_OSDFBLD_APPLI) &&
                (msg.ID < (long)DocParamID.PRM_ID_COMMAND_TEXT))
            {
                // (nop)
            }
            else
            {
                // requirement must 1 param.
                szResult = base.SaParamArray[msg.ID].GetQryString()[0];
            }

            // IDs from PRM_ID_OSDFBLD_APPLI up to PRM_ID_COMMAND_TEXT reply with the empty string,
            // and all other IDs reply with the first query string of the base parameter. The reply
            // always carries RET_SUCCESS.
            SaPlatform.Remote.OnAfterQuery(msg, szResult, ReturnStatus.RET_SUCCESS);

            return ReturnStatus.RET_SUCCESS;
        }

        /// <summary>
        /// Control message handler
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>RET_SUCCESS: Normal
        /// RET_FAIL: Abnormal</returns>
        private ReturnStatus ControlMessageHandler(DocMsg msg) {
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;
            DocMsgType id = msg.Type;


            // Only test-automation waveform messages are handled. Every other control type returns
            // RET_SUCCESS, so OnControl goes on to the command manager.
            switch (id) {
            	case DocMsgType.DocMsgTestAutomationWaveformData:
            		/* Process of Waveform save - as Binary(dg) */
            		if (msg.ID == (long)OSADocAppMsg_ID.ID_TA_WAVEFORM_SAVE_AS_BIN)
            		{
                        // The format flag is set before the write, so CsvSaveType reads 1 during a
                        // binary write. The application is disabled for the duration of the write
                        // and re-enabled when it returns.
                        m_CsvSaveType = 1;
                        SaPlatform.RaiseAppEnableChangeEvent(false);
                        ret = m_WaveformMgr.WriteWaveformData((string)msg.Obj);
                        SaPlatform.RaiseAppEnableChangeEvent(true);
            		}
            		/* Process of Waveform save - as Ascii(csv) */
            		else if (msg.ID == (long)OSADocAppMsg_ID.ID_TA_WAVEFORM_SAVE_AS_ASCII)
            		{
                        // Same sequence as the binary case, with CsvSaveType reading 2 for the
                        // ASCII write.
                        m_CsvSaveType = 2;
                        SaPlatform.RaiseAppEnableChangeEvent(false);
                        ret = m_WaveformMgr.WriteWaveformData((string)msg.Obj);
                        SaPlatform.RaiseAppEnableChangeEvent(true);
            		}
                    else if (msg.ID == (long)OSADocAppMsg_ID.ID_TA_SAVE_RECALL_WFM_TYPE_DG)
                    {
                        // SaveType change to DG
                        m_SaveType = 2;
                    }
                	break;
                default:
                	break;
            }
            return ret;
        }

        /// <summary>
        /// Method of handling control message
        /// Called by OnControl method in BaseDocument class
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>RET_SUCCESS: Normal<br/>
        /// RET_FAIL  :Abnormal</returns>
        protected override ReturnStatus OnControl(DocMsg msg)
        {
            lock (this)
            {
                ReturnStatus ret = ReturnStatus.RET_SUCCESS;

                // A control message passes three stages in order: the sweep status controller,
                // waveform and save-type handling, then the command manager. A RET_FAIL from
                // either of the first two stops it before the command runs, while any other status
                // continues.
                ret = m_SweepStatCtrl.MessageHandler(msg);
                if (ret == ReturnStatus.RET_FAIL)
                {
                    return ret;
                }

                ret = ControlMessageHandler(msg);
                if (ret == ReturnStatus.RET_FAIL)
                {
                    return ret;
                }

                // Only a successful command pushes parameters to the measure class. The parabase
                // refresh is sent to the view only while BootStart is false.
                ret = CommandManager.Instance().ExecuteCommand(msg);
                if (ret == ReturnStatus.RET_SUCCESS)
                {
                    m_MeasureCtrl.SetParamsToMeasure(ret);
                    if (!BootStart) // next
                    {
                        // Send refresh from Preset to application.
                        ViewMsg message = new ViewMsg();
                        message.SaViewMsgType = ViewMsgType.ViewMsgTypeAppMsg;
                        message.ID = (int)OsaClassLibrary.ViewID.ID_PARABASE_UPDATE;
                        SaPlatform.SendToView(message);   
                    }

                }
                return ret;
            }
        }
        /// <summary>
        /// Method of sending to main view end message for preset. 
        /// This method is using for close Dialog.
        /// </summary>
        public void SendPresetMessage()
        {
            // Sent at the end of Preset, after the base preset has returned.
            ViewMsg viewmsg = new ViewMsg();
            viewmsg.SaViewMsgType = ViewMsgType.ViewMsgTypePreset;
            SaPlatform.SendToView(viewmsg);
        }
        /// <summary>
        /// Method of sending to main view end message for recall. 
        /// This method is using for close Dialog.
        /// </summary>
        public void SendRecallMessage()
        {
            // Sent from AfterRecall before the base AfterRecall runs.
            ViewMsg viewmsg = new ViewMsg();
            viewmsg.SaViewMsgType = ViewMsgType.ViewMsgTypeRecall;
            SaPlatform.SendToView(viewmsg);
        }


        /// <summary>
        /// Method of checking range of parameter
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>RET_SUCCESS:Success<br/>
        /// RET_FAIL:Failed</returns>
        public ReturnStatus ParameterRangeCheck(DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;
            // The parameter object is fetched before BeforeCheck, which may rewrite msg.Obj or
            // reject the setting.
            ParamBaseDoc param = GetParamArray()[msg.ID];
            // BeforeCheck has already raised its own error when it fails, so its RET_FAIL returns
            // without RangeErrorOutput.
            ret = BeforeCheck(msg);
            if (ret == ReturnStatus.RET_FAIL)
            {
                return ret;
            }

            object tmp = msg.Obj;
            // RangeCheck may rewrite the value through its ref argument. The possibly adjusted
            // value is copied back into msg.Obj before the result code is judged.
            RangeErrCode errorcode = param.RangeCheck(msg.ID, ref tmp);

            msg.Obj = tmp;

            // Below the minimum or above the maximum, a GUI setup always fails. A remote setup
            // fails only if the parameter already sits at that limit, and is otherwise clamped to
            // it: with a maximum of 1000, a remote 1200 becomes 1000 when the current value is 900
            // but fails when it is already 1000. Other message types are always clamped.
            if ((errorcode == RangeErrCode.RANGE_NG_MIN ) ||
                (errorcode == RangeErrCode.RANGE_NG_MAX ))
            {
                switch (msg.Type)
                {
                    // setup from gui
                    case DocMsgType.DocMsgView:
                        ret = ReturnStatus.RET_FAIL;
                        break;
                    // setup from remote
                    case DocMsgType.DocMsgRemote:
                    case DocMsgType.DocMsgRemoteDisconnect:
                        // Values and limits are compared as strings, so the current value must
                        // format exactly like the limit to count as already at it.
                        string message = param.BaseValue.ToString();
                        if( errorcode == RangeErrCode.RANGE_NG_MIN )
                        {
                            if (message == param.ObjMin.ToString())
                            {
                                ret = ReturnStatus.RET_FAIL;
                            }
                        }
                        else
                        {
                            if( message == param.ObjMax.ToString())
                            {
                                ret = ReturnStatus.RET_FAIL;
                            }
                        }
                        break;
                    default:
                        break;
                }
                if (ret == ReturnStatus.RET_FAIL)
                {
                    // Out-of-range failures record ERRCODE_PARAM with the parameter's range text
                    // before returning.
                    RangeErrorOutput(msg);
                    return ret;
                }

                /* Automatic correction of value */

                if (errorcode == RangeErrCode.RANGE_NG_MIN)
                {
                    msg.Obj = param.ObjMin;
                }
                else
                {
                    msg.Obj = param.ObjMax;
                }
            }
            else if (errorcode == RangeErrCode.RANGE_NG_NOT_VALID) // Case of not setting value
            {
                // RANGE_NG_NOT_VALID returns success without clamping, and any other code ends as
                // success too.
                return ret;
            }

            if (ret == ReturnStatus.RET_FAIL)
            {
                return ret;
            }

            return ReturnStatus.RET_SUCCESS;
        }
        /// <summary>
        /// Output of error at the time of out of range (write error)
        /// </summary>
        /// <param name="msg">Document message</param>
        private void RangeErrorOutput(DocMsg msg)
        {
                SetError(OSA_ErrorCode.ERRCODE_PARAM, GetParamArray()[msg.ID]);
        }

        /// <summary>
        /// Parameter range check
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>RET_FAIL: Abnormal(range stop)</returns>
        public ReturnStatus BeforeCheck(DocMsg msg) {
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;
            long paramID = msg.ID;
            long meas = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE);

            // Zero-span rejection of TD marker and zone parameters from remote runs before every
            // per-parameter check and is reported as ERRCODE_OUT_RESOLUTION.
            if (BeforeCheckSpan0Remote(msg) != true)
            {
                SetError(OSA_ErrorCode.ERRCODE_OUT_RESOLUTION);
                return ReturnStatus.RET_FAIL;
            }

            if (ret == ReturnStatus.RET_SUCCESS)
            {
                switch (paramID)
                {
                    /* Process of check of wavelength */
                    case (long)DocParamID.PRM_ID_SPAN_WAVELENGTH:
                        // A GUI span from 10 to 19, which truncates to 10, is rejected. Otherwise
                        // the span is adjusted for test automation and then truncated to a
                        // multiple of 10.
                        if (IsSpan0to02(msg))
                        {
                            SetError(OSA_ErrorCode.ERRCODE_SPAN0_RANGE);
                            return  ReturnStatus.RET_FAIL;
                        }

                        // The span adjustment runs before the rounding, so the values it
                        // substitutes (0 or 20) pass through the rounding unchanged.
                        BeforeChangeSpanWave(ref msg);
                        BeforeChangeWaveLength(ref msg);
                        break;
                    case (long)DocParamID.PRM_ID_START_WAVELENGTH:
                        // The start and stop checks reject GUI settings that would invert the
                        // range or leave a span of 1 to 19 units, and correct the values of other
                        // senders. Both report ERRCODE_SPAN0_RANGE.
                        if (!BeforeCheckStartWave(ref msg))
                        {
                            SetError(OSA_ErrorCode.ERRCODE_SPAN0_RANGE);
                            return ReturnStatus.RET_FAIL;
                        }
                        BeforeChangeWaveLength(ref msg);
                        break;
                    case (long)DocParamID.PRM_ID_STOP_WAVELENGTH:
                        if (!BeforeCheckStopWave(ref msg))
                        {
                            SetError(OSA_ErrorCode.ERRCODE_SPAN0_RANGE);
                            return ReturnStatus.RET_FAIL;
                        }
                        BeforeChangeWaveLength(ref msg);
                        break;
                        /* Process of TD marker wavelength check */
                    case (long)DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_A:
                    // TD marker wavelengths are snapped to a sampling point inside the measured
                    // range, and the target ID moves to the matching _VALUE parameter.
                    case (long)DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_B:
                        BeforeChangeTDMarker(ref msg);
                        break;
                    /* Process of TD marker frequency check */
                    case (long)DocParamID.PRM_ID_TD_MARKER_FREQUENCY_A:
                        // The frequency is converted to a wavelength, snapped like a wavelength
                        // marker and converted back.
                        BeforeChangeMarkerFreq(ref msg);
                        break;
                        /* Process of TD marker frequency check */
                    case (long)DocParamID.PRM_ID_TD_MARKER_FREQUENCY_B:
                        BeforeChangeMarkerFreq(ref msg);
                        break;
                        /* Process of zone width */
                    case (long)DocParamID.PRM_ID_ZONE_WIDTH:
                        // The zone width check can fail with a limit message or clamp the value.
                        // The zone center check only rounds and never fails.
                        ret = BeforeChangeZoneWidth(ref msg);
                        break;
                        /* Process of zone center */
                    case (long)DocParamID.PRM_ID_ZONE_CENTER:
                        ret = BeforeChangeZoneCenter(ref msg);
                        break;
                    /* Process of sweep directions */
                    case (long)DocParamID.PRM_ID_SYNC_TRIGGER_DIR:
                        ret = BeforeCheckExtTriggerMode(ref msg);
                        break;
                    default:
                        /* Process of trace attribute check */
                        if ((paramID >= (long)DocParamID.PRM_ID_TRACE_ATTRIBUTE_A)
                            && (paramID < (long)DocParamID.PRM_ID_TRACE_ATTRIBUTE_A + (long)TraceIndex.MAXTRACE))
                        {
                            // Trace attribute IDs form a block of TraceIndex.MAXTRACE consecutive
                            // IDs starting at PRM_ID_TRACE_ATTRIBUTE_A. For example, the third
                            // trace's attribute is PRM_ID_TRACE_ATTRIBUTE_A + 2.
                            ret = BeforeCheckTraceType(ref msg);
                        }
                        break;
                }
            }
            return ret;
        }


        /// <summary>
        /// Clear of trace data
        /// </summary>
        /// <param name="flg">Trace clear flag</param>
        /// <param name="MeasFlg">Whether the measure class clears the trace too</param>
        public void ClearTraceDatas(bool[] flg, bool MeasFlg)
        {
            // Nothing is cleared while m_bRecallFlg is set, and the view notifications are skipped
            // as well.
            if (m_bRecallFlg)
            {
                return;
            }
            // A false MeasFlg leaves m_MeasureCtrl's traces alone, as happens for trace point
            // changes and BeforeRecall.
            if (MeasFlg)
            {
                m_MeasureCtrl.ClearTrace(flg);
            }

            // Initialization of trace collection and trace
            m_TraceDatas.ClearTraceData(flg);

            // To  view class : trace clear
            ViewMsg msg = new ViewMsg();
            // The view receives the flag array itself as msg.Obj. Arrays are reference types, so
            // the view and the caller share the same flags.
            msg.SaViewMsgType = ViewMsgType.ViewMsgTypeAppMsg;
            msg.ID = (int)OsaClassLibrary.ViewID.ID_TRACECLEAR;
            msg.Obj = flg;

            // SendToView
            SaPlatform.SendToView(msg);

            // A parameter display refresh always follows the trace clear.
            ViewMsg appmsg = new ViewMsg();
            appmsg.SaViewMsgType = ViewMsgType.ViewMsgTypeAppMsg;
            appmsg.ID = (long)ViewID.ID_PARABASE_UPDATE;

            SaPlatform.SendToView(appmsg);
        }

        /// <summary>
        /// Method to notify this object of the acquisition of a token
        /// by the window associated with the object. Called by BaseDocument class
        /// </summary>
        /// <param name="msg">Outside message</param>
        /// <returns>RET_SUCCESS/RET_FAIL</returns>
        protected override ReturnStatus ReadyToken(DocMsg msg) {
            lock (this)
            {
                ReturnStatus ret = base.ReadyToken(msg);
                
                // The measure class is enabled only after the base accepts the token.
                if (ret == ReturnStatus.RET_SUCCESS) {                    
                    m_MeasureCtrl.Enabled = true;
                // Enabled is read back right after being set. If the measure class did not accept
                // the enable, the token is reported as failed.
                if (!m_MeasureCtrl.Enabled)
                    ret = ReturnStatus.RET_FAIL;
                }
                
                return ret;
            }
        }

        /// <summary>
        /// Method to notify this object of the forfeiture of a token
        /// by the window associated with the object. Called by BaseDocument class
        /// </summary>
        /// <param name="msg">Outside message</param>
        /// <returns>RET_SUCCESS/RET_FAIL</returns>
        protected override ReturnStatus AbortToken(DocMsg msg) {
            lock (this)
            {
                ReturnStatus ret = base.AbortToken(msg);
             
                // Measurement is disabled only when the base accepts the forfeit.
                if (ret == ReturnStatus.RET_SUCCESS) {
                    m_MeasureCtrl.Enabled = false;
                }
                
                return ret;
            }
        }

        /// <summary>
        /// This method must be called  before releasing a token.
        /// Called by BaseDocument class
        /// </summary>
        /// <param name="msg">Outside message</param>
        /// <returns>RET_SUCCESS/RET_FAIL</returns>
        protected override ReturnStatus ReleaseToken(DocMsg msg)
        {
            lock (this)
            {
                long mode;

                // The phase is read before the base release so the state at release time decides
                // the mapping below.
                mode = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE);
                SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.DEBUGNAVI, "ReleaseToken", "nMeasPhase = " + mode.ToString());
                // The current remote command is sent E_PARAM_END before the token is given up.
                SaPlatform.SendESR(SaPlatform.Remote.InputCommand, (int)E_ESR_PARAM.E_PARAM_END);

                ReturnStatus ret = base.ReleaseToken(msg);

                if (ret == ReturnStatus.RET_SUCCESS)
                {
                    m_MeasureCtrl.Enabled = false;
                }

                // Uses the same phase mapping as AppTerminate: active phases become
                // Stop_Measure_ForEndProc for OnBootEnd to resume, Stop_Measure_ForEndProc is
                // kept, and everything else becomes STOP. Unlike AppTerminate, the measurement is
                // not cancelled here.
                if (MeasPhase.Stop_Measure_ForEndProc == (MeasPhase)mode)
                {
                    SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.DEBUGNAVI, "ReleaseToken", "Stop_Measure_ForEndProc changed");
                }
                else if ((MeasPhase.Measuring == (MeasPhase)mode) ||
                            (MeasPhase.WAIT_FOR_STOP_TRIG == (MeasPhase)mode) ||
                            (MeasPhase.INTERVAL == (MeasPhase)mode))
                {
                    m_ParamLib.SetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE, (long)MeasPhase.Stop_Measure_ForEndProc);
                    mode = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE);
                    SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.DEBUGNAVI, "ReleaseToken change state", "->Stop_Measure_ForEndProc(" + mode.ToString() + ")");
                }
                else
                {
                    m_ParamLib.SetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE, (long)MeasPhase.STOP);
                    mode = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE);
                    SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.DEBUGNAVI, "ReleaseToken change state", "->Stop_Measure(" + mode.ToString() + ")");
                }
                
                return ret;
            }

        }
        #region ChangeRocal/Remote

        /// <summary>
        /// Method of changing status to Remote status from Local status
        /// Called by BaseDocument class
        /// </summary>
        /// <param name="msg">Outside message</param>
        /// <returns>RET_SUCCESS: Normal<br/>
        /// RET_FAIL: Abnormal </returns>
        protected override ReturnStatus OnChangeRemote(DocMsg msg)
        {
            // The auto-cal timer stop and the auto-cal cancel below run even when the base change
            // to remote fails.
            ReturnStatus ret = base.OnChangeRemote(msg);
            if (ret == ReturnStatus.RET_SUCCESS)
            {
                m_bRemote = true;
            }

            // stop interval control
            CalPrmMgr.AutoCalTimerStop();
            // sync necessary CAL
            SyncAutoCal();

            // If the local auto-cal switch is 0, a setup of 1 is posted as a DocMsgView message
            // through SendToDocument rather than written directly.
            if (m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_SYNC_AUTOCAL_LOCAL) == 0)
            {
                SendAutoCalHardSwitch(1);
            }
            return ret;
        }

        /// <summary>
        /// Method of changing status to Local status from Remote status
        /// </summary>
        /// <param name="msg">Outside message</param>
        /// <returns>RET_SUCCESS: Normal<br/>
        /// RET_FAIL: Abnormal</returns>
        protected override ReturnStatus OnChangeLocal(DocMsg msg) {
            // E_PARAM_END goes to the current command and to every outstanding asynchronous
            // command before the switch to local.
            SaPlatform.SendESR(SaPlatform.Remote.InputCommand, (int)E_ESR_PARAM.E_PARAM_END);
            ((OsaRemote)SaPlatform.Remote).SetAsyncCmdESRAll((int)E_ESR_PARAM.E_PARAM_END);

            ReturnStatus ret = base.OnChangeLocal(msg);
            if (ret == ReturnStatus.RET_SUCCESS) {
                m_bRemote = false;
                // Remote sender and parameter ID are cleared only when the base change succeeds.
                InitializeRemoteVariable();
            }

            // start interval control
            CalPrmMgr.AutoCalTimerStart();

            // In local mode the local switch is made to match OSA_MDL_SYNC_AUTOCAL_REMOTE. For
            // example, remote 0 with local 1 posts a setup of 0, while equal values post nothing.
            long switchAutoCal = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_SYNC_AUTOCAL_REMOTE);

            if (m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_SYNC_AUTOCAL_LOCAL) != switchAutoCal)
            {
                SendAutoCalHardSwitch(switchAutoCal);
            }

            return ret;
        }

        /// <summary>
        /// Set of state before start of recall
        /// </summary>
        protected override void BeforeRecall()
        {
            base.BeforeRecall();
            // Calculated results are reset to defaults before the recalled values are loaded.
            BeforeRecallInitializeParameter();

            // Traces are cleared without touching m_MeasureCtrl's traces. The call does nothing if
            // m_bRecallFlg is already set at this point.
            ClearTraceDatas(m_ParamLib.GetTraceClearFlagAll(), false);
        }

        /// <summary>
        /// Method of setting after recall
        /// Set of message for view window
        /// </summary>
        protected override void AfterRecall()
        {
            // The graph is refreshed and the marker-to-center request is cleared before the view
            // is told the recall finished.
            SendMsgToView(ViewMsgType.ViewMsgTypeAppMsg, (long)ViewID.ID_GRAPHUPDATE, null);

            m_ParamLib.SetParamValue((int)ParamDef.OSA_MDL_WAVELENGTH_MARKER_TO_CENTER, 0);

            // Send message for refresh parameter
            SendRecallMessage();

            base.AfterRecall();

            // Set true once the recall has completed.
            m_bBootStart = true;
        }

        /// <summary>
        /// Set of state before start of preset
        /// </summary>
        protected override void BeforePreset()
        {
            // Process of sweep stop
            if (!m_bBootStart)
            {
                // Are Remote in "sweeping"?
                if (m_ParamLib.IsSweeping())
                    m_SweepStatCtrl.StopMeasurement();
            }

            // clear variables of remote.
            InitializeRemoteVariable();

            // clear trace data
            ClearTraceDatas(m_ParamLib.GetTraceClearFlagAll(), true);

            // reset reduction value
            base.BeforePreset();

            ((OsaRemote)SaPlatform.Remote).SetAsyncCmdESRAll((int)E_ESR_PARAM.E_PARAM_END);
        }

        /// <summary>
        /// Method of setting param after preset
        /// To view class, it send for setup end
        /// </summary>
        protected override void AfterPreset()
        {
            // The base preset restores values first, then every parameter is pushed to the measure
            // class.
            base.AfterPreset();
            m_bBootStart = true;
            m_MeasureCtrl.SetAllParams();

            // send complete status 
            ViewMsg msg = new ViewMsg();
            // The view gets SYS_ID_PRESET_END and then a parameter display refresh.
            msg.SaViewMsgType = ViewMsgType.ViewMsgTypeSYS;
            msg.ID = (long)SysMsgID.SYS_ID_PRESET_END;
            SaPlatform.SendToView(msg);

            ViewMsg viewmsg = new ViewMsg();
            viewmsg.SaViewMsgType = ViewMsgType.ViewMsgTypeAppMsg;
            viewmsg.ID = (long)ViewID.ID_PARABASE_UPDATE;
            SaPlatform.SendToView(viewmsg);

        }

        /// <summary>
        /// Hardware option check
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>RET_SUCCESS: Check is OK<br/>
        /// RET_PRESET_HARD_FAIL: Check is NG</returns>
        protected override ReturnStatus OnCheckHardOption(DocMsg msg) {
            // Always succeeds, so no preset is refused for hardware options at this level.
            return ReturnStatus.RET_SUCCESS;
        }

        /// <summary>
        /// Method of setting preset
        /// </summary>
        /// <param name="msg">Message of preset</param>
        /// <returns>RET_SUCCESS: Completed normally<br/>
        /// RET_FAIL: Completed abnormality</returns>
        /// 
        protected override ReturnStatus Preset(DocMsg msg)
        {
            lock (this)
            {
                // A preset is refused while auto measurement or calibration is running, and the
                // check applies only to PRM_ID_DOPRESET.
                if (CheckAutoMeasOrCalib(msg.ID) != true)
                {
                    return ReturnStatus.RET_FAIL;
                }
                // PresetFlag reads true from here until base.Preset returns, covering the stop,
                // the cancel and the base preset.
                m_bPresetFlag = true;
                // Running auto measurement or remote calibration is stopped before the sweep is
                // cancelled, and the SCPI measurement state is cleared after that.
                StopMeasOrCalib();
                OnCancelMeasurement(msg);
                ((OsaRemote)SaPlatform.Remote).ScpiMeasClear();

                ReturnStatus ret = base.Preset(msg);
                m_bPresetFlag = false;

                //PresetMessage setting
                SendPresetMessage();
                return ret;
            }
        }
        /// <summary>
        /// Returns false after raising a busy error when a preset arrives during auto measurement
        /// or calibration, and returns true in every other case, including any ID other than
        /// PRM_ID_DOPRESET.
        /// </summary>
        private bool CheckAutoMeasOrCalib(Int64 id)
        {
            if (id == (Int64)DocParamID.PRM_ID_DOPRESET)
            {
                // The remote command is set to PRE with no parameters so the error raised below
                // names the preset command. Only the passing path restores the saved command and
                // parameters, and both error returns leave PRE in place.
                string commandbk = SaPlatform.Remote.InputCommand;
                ArrayList aParamBk = SaPlatform.Remote.InputCommandParams;
                SaPlatform.Remote.InputCommand = "PRE";
                SaPlatform.Remote.InputCommandParams = new ArrayList();
                if (m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE) == ((long)MeasPhase.Auto_Measure))
                {
                    SetError(OSA_ErrorCode.ERRCODE_NO_STOP_AUTOMEASURE);
                    // In remote status the error also sets the command execution error ESR bit.
                    if (SaPlatform.RemoteLocalStatus == RemoteLocalType.RemoteStatus)
                        SaPlatform.SendESR("", (int)E_ESR_PARAM.E_CMD_EXECEPTION);
                    return false;
                }
                else if (m_ParamLib.IsCalExec())
                {
                    SetError(OSA_ErrorCode.ERRCODE_COM_CALIBRATION_WORKING);
                    if (SaPlatform.RemoteLocalStatus == RemoteLocalType.RemoteStatus)
                        SaPlatform.SendESR("", (int)E_ESR_PARAM.E_CMD_EXECEPTION);
                    return false;
                }
                SaPlatform.Remote.InputCommand = commandbk;
                SaPlatform.Remote.InputCommandParams = aParamBk;
            }
            return true;
        }
        /// <summary>
        /// Stops whatever automatic job the measurement phase shows. Sweeps are left to
        /// OnCancelMeasurement.
        /// </summary>
        private void StopMeasOrCalib()
        {
            long mode;

            mode = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE);
            switch ((MeasPhase)mode)
            {
                case MeasPhase.Auto_Measure:
                    {
                        // Auto Measure Abort
                        m_AutoMeasureParamMgr.StopAutoMeasure();
                    }
                    break;
                // Calibrations are aborted only in remote status. SyncAnyCal can block for up to
                // 120 s for each running calibration.
                case MeasPhase.Auto_Calibration:
                case MeasPhase.Single_Autocalibration:
                    {
                        if (SaPlatform.RemoteLocalStatus == RemoteLocalType.RemoteStatus)
                        {
                            //Remote
                            SyncAnyCal();
                        }
                    }
                    break;
                default:
                    break;
            }
            return;
        }


        /// <summary>
        /// Method to be processed when changing status to MAIN TENANCE status
        /// </summary>
        /// <param name="msg">Main tenance message</param>
        /// <returns>RET_SUCCESS</returns>
        protected override ReturnStatus OnChangeMainte(DocMsg msg) {
            // After the base switches to maintenance, the view is asked to refresh its status.
            ReturnStatus ret = base.OnChangeMainte(msg);
            ViewMsg vm = new ViewMsg();
            vm.SaViewMsgType = ViewMsgType.ViewMsgTypeSYS;
            vm.ID = (long)SysMsgID.SYS_ID_STATUS;
            SaPlatform.SendToView(vm);
            return ret;
        }

        /// <summary>
        /// Method of sending message to view window
        /// </summary>
        /// <param name="type">Type of window message</param>
        /// <param name="id">ID of window message</param>
        /// <param name="obj">Specific flag</param>
        public void SendMsgToView(ViewMsgType type, long id, object obj)
        {
            // Uses TargetProperty.STANDARD, so callers that need another target must use the
            // four-argument overload.
            SendMsgToView(type, id, TargetProperty.STANDARD, obj);
        }

        public void SendMsgToView(ViewMsgType type, long id, TargetProperty target, object obj)
        {
            ViewMsg msg = new ViewMsg();
            msg.SaViewMsgType = type;
            msg.ID = id;
            msg.Obj = obj;
            msg.SetupTargetProperty = target;
            SaPlatform.SendToView(msg);
        }

        /// <summary>
        /// Method to abort the current measurement.
        /// </summary>
        /// <param name="msg">DocMsg</param>
        /// <returns>ReturnStatus</returns>
        protected override ReturnStatus OnCancelMeasurement(DocMsg msg) {
            // Always returns RET_SUCCESS, whatever the stop did.
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;
	
            /* Sweep stop process (about stop process, process of error display and ESR are given after going out of this condition) */
            m_SweepStatCtrl.StopMeasurementExceptIdleStatus();
	
            // msg is not read, which is why CancelMeasurement and OnRecall can pass null.
            SaPlatform.SendESR(SaPlatform.Remote.InputCommand, (int)E_ESR_PARAM.E_PARAM_END);
            return ret;
        }

        /// <summary>
        /// Method to abort the current measurement.
        /// </summary>
        /// <returns></returns>
        public ReturnStatus CancelMeasurement() {
            return OnCancelMeasurement(null);
        }


        /// <summary>
        /// Save process of parameter setting value
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>ReturnStatus</returns>
        protected override ReturnStatus SaveParameter(DocMsg msg)
        {
            return base.SaveParameter(msg);
        }

        /// <summary>
        /// Each save builds a new OSASaveRecall, and assigning it to OSASaveRecallIns disposes the
        /// previous one.
        /// </summary>
        protected override void OnSave(out SaveRecall saveIns)
        {
            // Overwrite save recall object by derived class.
            OSASaveRecallIns = new OSASaveRecall(SaPlatform, GetParamArray(), SaPlatform.AppInfo);
            saveIns = OSASaveRecallIns;
        }

        /// <summary>
        /// Load process of parameter setting value for the last-time
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>ReturnStatus</returns>
        protected override ReturnStatus LoadLastParameter(DocMsg msg)
        {
            return base.LoadLastParameter(msg);
        }

        /// <summary>
        /// Method of loading parameter of selected file
        /// </summary>
        /// <param name="recallIns">Outside instance</param>
        protected override void OnRecall(out SaveRecall recallIns)
        {
            lock (this)
            {
                // Overwrite recall object by derived class.
                OSASaveRecallIns = new OSASaveRecall(SaPlatform, GetParamArray(), SaPlatform.AppInfo);
                recallIns = OSASaveRecallIns;
                // The measurement is cancelled and m_bRecallFlg set, so ClearTraceDatas ignores
                // requests until RecallFlg is set false through the property.
                OnCancelMeasurement(null);
                m_bRecallFlg = true;
            }
        }

        /// <summary>
        /// Load process of parameter setting value
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>ReturnStatus</returns>
        protected override ReturnStatus LoadParameter(DocMsg msg)
        {
            // The commit-charge check is run with false before the base loads the parameters.
            m_ParamLib.CheckCommitCharge(false);
            return base.LoadParameter(msg);
        }

        /// <summary>
        /// Overwrote get process of instance of setting value save device for derived class
        /// </summary>
        /// <param name="ins">Outside instance</param>
        protected override void OnGetLastParamClass(out SaveRecallLastParam ins)
        {
            // Overwrite save_recall_last_param object by derived class.
            ins = new OSASaveRecallLastParam(SaPlatform, GetParamArray(), SaPlatform.AppInfo);
        }
        /// <summary>
        /// Judge function whether os working execute
        /// </summary>
        /// <param name="szSender">SaPlatform.Remote.Sender</param>
        /// <param name="szCmd">SaPlatform.Remote.InputCommand</param>
        /// <param name="aParam">SaPlatform.Remote.InputCommandParam</param>
        /// <returns></returns>
        protected override bool IsEraseMessageCommandImpl(string szSender, string szCmd, ArrayList aParam)
        {
            // Returns false for the CSV save commands and for any command containing MMEM, :STOR
            // and :TRAC, and defers to the base for all others. Matching is case-sensitive, so
            // MMEM:STOR:TRAC matches but mmem:stor:trac does not.
            if (szCmd == "SVCSV" || szCmd == "SVCSVA")
            {
                return false;
            }
            if (szCmd.IndexOf("MMEM") != -1 && szCmd.IndexOf(":STOR") != -1 && szCmd.IndexOf(":TRAC") != -1 && szCmd.IndexOf(":IF") != -1 && szCmd.IndexOf(":SVCSVA") != -1)
            {
                return false;
            }
            if (szCmd.IndexOf("MMEM") != -1 && szCmd.IndexOf(":STOR") != -1 && szCmd.IndexOf(":TRAC") != -1)
            {
                return false;
            }

            return base.IsEraseMessageCommandImpl(szSender, szCmd, aParam);
        }

        #region [HardOption Check]
        /// <summary>
        /// HardOptionData Check
        /// </summary>
        /// <param name="HardOptData">Hard Option Data</param>
        /// <returns>true: success, false:failed</returns>
        public bool CheckOsaHardOptionData(ArrayList HardOptData)
        {
            // Only the WDM and LASER_SOURCE options are checked, in that order, and the first
            // failure ends the check.
            int[] OsaOptNum = new int[] { OSAHardOption.WDM, OSAHardOption.LASER_SOURCE };
            bool isChk = true;


            for (int cnt = 0; cnt < OsaOptNum.Length; ++cnt)
            {
                int nCount = 0;
                for (nCount = 0; nCount < HardOptData.Count; ++nCount)
                {
                    // Entries are matched on the last two digits of their numeric name, so a name
                    // of 312 matches option number 12. A name that is not numeric makes int.Parse
                    // throw.
                    if ((int.Parse(((HardOptionData)HardOptData[nCount]).Name) % 100) == OsaOptNum[cnt])
                    {
                        // The first matching entry decides the result: its value index goes to
                        // IsRecallHardOptionNum, and a false result ends the check.
                        isChk = SaPlatform.DataLib.PropertyOptionInfo.IsRecallHardOptionNum((uint)OsaOptNum[cnt], (OPTIONSWITCH_INDEX)((HardOptionData)HardOptData[nCount]).GetValueIndex());
                        if (isChk == false)
                        {
                            return isChk;
                        }
                        break;
                    }
                }
                // When no entry matches, the option is checked with OPTIONSWITCH_INDEX.NONE, so an
                // option that is absent must also be acceptable for the check to pass.
                if (nCount >= HardOptData.Count)
                {
                    isChk = SaPlatform.DataLib.PropertyOptionInfo.IsRecallHardOptionNum((uint)OsaOptNum[cnt], OPTIONSWITCH_INDEX.NONE);
                    if (isChk == false)
                    {
                        return isChk;
                    }
                }
            }
            return isChk;
        }
        #endregion
        /// <summary>
        /// Method of initializing each variable for remote
        /// </summary>
        private void InitializeRemoteVariable() {
            // Called on the switch to local and before preset, so no remote ID or sender survives
            // either.
            m_SenderName = SenderName.SEN_UNKNOWN;
            m_RemoteParamID = (long)DocParamID.PRM_ID_UNDEFINE;
        }

        /// <summary>
        /// Recall is Erorr     ->    call LoadLastParameter
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns></returns>
        protected override ReturnStatus OnLoadLastParameterOfRecallFail(DocMsg msg)
        {
            // The recall flag is set before the last parameters are loaded, so ClearTraceDatas is
            // suppressed during that load.
            OnCancelMeasurement(msg);

            m_bRecallFlg = true;

            return LoadLastParameter(msg);
        }

       protected override ReturnStatus OnChangeWndStat(DocMsg msg)
        {
             return base.OnChangeWndStat(msg);
        }
        /// <summary>
        /// Execute OnBootEnd
        /// Load End About Measurement Phase
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        protected override ReturnStatus OnBootEnd(DocMsg msg)
        {
            SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.DEBUGNAVI, "OnBootEnd", "Error = " + m_BootError.ToString());
            // Marks the end of boot for BootEndFlg readers before any error handling or resume.
            m_BootEndFlg = true;
            // A boot error is raised through SetExceptionError, which also posts a failed
            // ST_MEAS_BOOT_COMP status.
            if (m_BootError != OSA_ErrorCode.ERRCODE_NONE)
            {
                SetExceptionError(m_BootError);
            }
            // Stop_Measure_ForEndProc, stored by AppTerminate or ReleaseToken, resumes the sweep.
            // The phase is set to STOP, then a measure start control message is posted: continuous
            // when OSA_MDL_SWEEP_REPEAT is 1 and single when it is 0. Any other repeat value
            // leaves the phase as it was.
            if (m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE) == (long)MeasPhase.Stop_Measure_ForEndProc)
            {
                if (m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_SWEEP_REPEAT) == 1)
                {
                    SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.DEBUGNAVI, "OnBootEnd", "Repeat Continuous");
                    m_ParamLib.SetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE, (long)MeasPhase.STOP);
                    DocMsg message = new DocMsg();
                    message.Obj = (long)OSA_Define.SR_CONTINUOUS_DIRECT_START;
                    message.Type = DocMsgType.DocMsgTestAutomationMeasureStart;
                    message.SaDocMsgKind = DocMsgKind.DocMsgKindControl;
                    SaPlatform.SendToDocument(message);
                }
                else if(m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_SWEEP_REPEAT) == 0)
                {
                    SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.DEBUGNAVI, "OnBootEnd", "Single Continuous");
                    m_ParamLib.SetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE, (long)MeasPhase.STOP);
                    DocMsg message = new DocMsg();
                    message.Obj = (long)OSA_Define.SR_SINGLE_DIRECT_START;
                    message.Type = DocMsgType.DocMsgTestAutomationMeasureStart;
                    message.SaDocMsgKind = DocMsgKind.DocMsgKindControl;
                    SaPlatform.SendToDocument(message);
                }
            }

            return ReturnStatus.RET_SUCCESS;
        }
        /// <summary>
        /// The method that initializes just before recall.
        /// </summary>
        private void BeforeRecallInitializeParameter()
        {
            // Calculated DFB-LD, LED and OAM/PM MLT results and the TD marker delta index are
            // reset to their defaults, so none of them carry over into the recalled state.
            ParamDef[] paramList = new ParamDef[]{
                    ParamDef.OSA_MDL_DFBLD_CALCULATE_WL,
                    ParamDef.OSA_MDL_DFBLD_CALCULATE_LEVEL_MASK,
                    ParamDef.OSA_MDL_DFBLD_CALCULATE_WL_MASK,
                    ParamDef.OSA_MDL_DFBLD_CALCULATE_WL_REAR,
                    ParamDef.OSA_MDL_DFBLD_CALCULATE_LEVEL_REAR_MASK,
                    ParamDef.OSA_MDL_DFBLD_CALCULATE_WL_REAR_MASK,
                    ParamDef.OSA_MDL_LED_SEARCH_PEAK_NUM,
                    ParamDef.OSA_MDL_LED_CALCULATE_CENTER_WL,
                    ParamDef.OSA_MDL_LED_CALCULATE_PEAK_WL,
                    ParamDef.OSA_MDL_LED_CALCULATE_PEAK_LEVEL,
                    ParamDef.OSA_MDL_LED_CALCULATE_FWHM_LEFT_WL,
                    ParamDef.OSA_MDL_LED_CALCULATE_FWHM_RIGHT_WL,
                    ParamDef.OSA_MDL_LED_CALCULATE_O,
                    ParamDef.OSA_MDL_OAMPMLT_CALCULATE_TONE_NUMBER,
                    ParamDef.OSA_MDL_OAMPMLT_CALCULATE_CHID_EACH,
                    ParamDef.OSA_MDL_OAMPMLT_CALCULATE_POWER_EACH,
                    ParamDef.OSA_MDL_TD_MARKER_DELTA_IDXVALUE};

            // Defaults are written straight to BaseValue, so no before-delegates, range checks or
            // sweep handling run.
            foreach (ParamDef paramid in paramList)
            {
                object defaultvalue = m_ParamLib.GetParameter(paramid).BaseDefault;
                m_ParamLib.GetParameter(paramid).BaseValue = defaultvalue;
            }
        }
        /// <summary>
        /// Check Zone Width
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus BeforeChangeZoneWidth(ref DocMsg msg)
        {
            DocParamNum param = (DocParamNum)m_ParamLib.GetParameter(msg.ID);
            // The zone is centered on this wavelength, so its width limits depend on how close the
            // center is to start or stop.
            double centerWl = m_ParamLib.GetParamDouble((int)ParamDef.OSA_MDL_ZONE_CENTER_WAVELENGTH);// Zone Center Wavelength
            double zoneMode = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_ZONE_WIDTH);
            double minWl = m_ParamLib.GetParamDouble((int)ParamDef.OSA_MDL_START_WAVELENGTH); // Start Wavelength
            double maxWl = m_ParamLib.GetParamDouble((int)ParamDef.OSA_MDL_STOP_WAVELENGTH);  // Stop Wavelength

            // The limits start as the parameter's own bounds. The maximum is replaced below when
            // the zone would leave the start-stop range.
            double maxZoneWidth = m_ParamLib.GetDoubleMaxValue((int)ParamDef.OSA_MDL_ZONE_WIDTH); // Max Centre-Width Usage
            double minZoneWidth = m_ParamLib.GetDoubleMinValue((int)ParamDef.OSA_MDL_ZONE_WIDTH); // Min Centre-Width Usage

            // Added before scaling when clamping so floating error cannot push the cast below the
            // limit. For example, a limit of 20 with Resolution 1000 gives (20 + 0.0005) * 1000 =
            // 20000.5, which casts to 20000.
            double delta = 0.0005; // GUI delta
            bool suitErrorFlag = false;

            // Scaled integer to width in display units, for example 30000 with Resolution 1000
            // gives 30.
            double wlWidth = (long)msg.Obj / param.Resolution;

            double startWl = centerWl - wlWidth / 2;
            double stopWl = centerWl + wlWidth / 2;


            // The allowed width is twice the distance from the center to the limit that was
            // crossed. With center 1550 and start 1540, a requested width of 30 puts the zone
            // start at 1535, so the maximum becomes 20. The start side is checked first, and the
            // stop side only when the start fits.
            if (startWl < minWl) // Check StartWl
            {
                maxZoneWidth = (centerWl - minWl) * 2;
                suitErrorFlag = true;
            }
            else if (stopWl > maxWl) // Check StopWl
            {
                maxZoneWidth = (maxWl - centerWl) * 2;
                suitErrorFlag = true;
            }

            if (suitErrorFlag)
            {
                // A GUI setting fails with a message showing both limits to three decimals. Other
                // senders are clamped to the computed maximum and skip the rounding below.
                if (msg.Type == DocMsgType.DocMsgView)
                {
                    string errorMessage = string.Format("Max limit = {0:0.000} {2}\nMin limit = {1:0.000} {2}", maxZoneWidth,
                        minZoneWidth, param.Unit);

                    SetError(OSA_ErrorCode.ERRCODE_PARAM, errorMessage);
                    return ReturnStatus.RET_FAIL;
                }
                else
                {
                    msg.Obj = (long)((maxZoneWidth + delta) * param.Resolution);
                    return ReturnStatus.RET_SUCCESS;
                }

            }
            // With rounding cut-off enabled the width is truncated to one decimal, for example
            // 2.345 becomes 2.3 before it is rescaled.
            if (m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_ROUNDING_CUT_OFF) == (long)RoundingCutOff.ENABLE)
            {
                wlWidth = (long)(wlWidth * 10) / 10.0;
                msg.Obj = (long)(wlWidth * param.Resolution);
            }


            return ReturnStatus.RET_SUCCESS;
        }
        /// <summary>
        /// Check Zone Center
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus BeforeChangeZoneCenter(ref DocMsg msg)
        {
            // For GUI settings an out-of-range center is returned untouched, leaving
            // ParameterRangeCheck to reject it. Other senders and in-range values go on to the
            // rounding.
            if (msg.Type == DocMsgType.DocMsgView)
            {
                ParamBaseDoc param = GetParamArray()[msg.ID];
                object tmp = msg.Obj;
                RangeErrCode errorcode = param.RangeCheck(msg.ID, ref tmp);

                if (((errorcode == RangeErrCode.RANGE_NG_MIN))
                    || (errorcode == RangeErrCode.RANGE_NG_MAX))
                {
                    return ReturnStatus.RET_SUCCESS;
                }
            }


            DocParamNum param1 = (DocParamNum)m_ParamLib.GetParameter(msg.ID);
            double wlCenter = (long)msg.Obj / param1.Resolution;

            // Rounding cut-off truncates the center to two decimals, for example 1550.127 becomes
            // 1550.12 before it is rescaled.
            if (m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_ROUNDING_CUT_OFF) == (long)RoundingCutOff.ENABLE)
            {
                wlCenter = (long)(wlCenter * 100) / 100.0;
                msg.Obj = (long)(wlCenter * param1.Resolution);
            }

            return ReturnStatus.RET_SUCCESS;
        }
        /// <summary>
        /// Check WaveLength
        /// </summary>
        /// <param name="msg"></param>
        private void BeforeChangeWaveLength(ref DocMsg msg)
        {
            long wl = (long)msg.Obj;
            // Integer division truncates toward zero to a multiple of 10, so 15500123 becomes
            // 15500120 and -15 becomes -10.
            wl = (wl / 10) * 10;
            msg.Obj = wl;
        }
        /// <summary>
        /// Check Wavelength SPAN0
        /// </summary>
        /// <returns>True: SPAN 0 ~ >0 /False</returns>
        private bool IsSpan0to02(DocMsg msg)
        {
            long span = (long)msg.Obj;
            bool ret = false;

            // Only GUI spans are tested. For example, 15 truncates to 10 and is rejected, while 25
            // truncates to 20 and 5 truncates to 0, and both are allowed.
            if (msg.Type == DocMsgType.DocMsgView)
            {
                span = (span / 10) * 10;

                if ((span > 0) && (span < 20))
                {
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Check Start Wave
        /// </summary>
        /// <param name="msg"></param>
        private bool BeforeCheckStartWave(ref DocMsg msg)
        {
            long param = (long)msg.Obj; // input value
            long paramStopWl = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_STOP_WAVELENGTH); // param StopWl 

            // A start above stop fails for the GUI. Other senders get stop - 20 when a zone marker
            // is on and stop otherwise, so with stop 1000 a start of 1010 becomes 980 or 1000.
            if (param > paramStopWl) // Start > Stop
            {
                if (msg.Type == DocMsgType.DocMsgView)
                {
                    return false;
                }
                if (m_ParamLib.IsZoneMarkerOn())
                {
                    msg.Obj = paramStopWl - 20; // 20nm->Resolution0.1pm
                }
                else
                {
                    msg.Obj = paramStopWl;
                }
            }
            else // Start <= Stop
            {

                // Non-GUI settings that would leave a span of 1 to 19 move to exactly 20 below
                // stop or onto stop itself. With stop 1000, a start of 990 becomes 980 if the old
                // start equalled stop or a zone marker is on, and 1000 otherwise.
                long diffWl = paramStopWl - param; // StopWl - StartWl

                // SpanWl = 0 & ZoneMarkerOn
                if ((diffWl == 0) && ((m_ParamLib.IsZoneMarkerOn())))
                {
                    // A zero span is not allowed while a zone marker is on: the GUI fails and
                    // other senders move to stop - 20.
                    if (msg.Type == DocMsgType.DocMsgView)
                    {
                        return false;
                    }
                    msg.Obj = paramStopWl - 20; // 20nm->Resolution.0.1pm

                }
                // Span < 20nm
                else if (((diffWl > 0) && (diffWl < 20)))
                {
                    if (msg.Type == DocMsgType.DocMsgView)
                    {
                        return false;
                    }
                    long oldStrtWl = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_START_WAVELENGTH);

                    if (paramStopWl == oldStrtWl)
                    {
                        msg.Obj = paramStopWl - 20; // StopWl - 20nm -> Resolution 0.1pm

                    }
                    else if (m_ParamLib.IsZoneMarkerOn())
                    {
                        msg.Obj = paramStopWl - 20; // StopWl - 20nm -> Resolution 0.1pm
                    }
                    else
                    {
                        msg.Obj = paramStopWl;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Check Stop Wave
        /// </summary>
        /// <param name="msg"></param>
        private bool BeforeCheckStopWave(ref DocMsg msg)
        {
            long param = (long)msg.Obj; // input value
            long paramStartWl = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_START_WAVELENGTH); // param StartWl 

            // Mirror of the start check. A stop below start fails for the GUI, and other senders
            // get start + 20 with a zone marker and start otherwise, so with start 1000 a stop of
            // 990 becomes 1020 or 1000.
            if (param < paramStartWl) // Stop < Start
            {
                if (msg.Type == DocMsgType.DocMsgView)
                {
                    return false;
                }
                if (m_ParamLib.IsZoneMarkerOn())
                {
                    msg.Obj = paramStartWl + 20; // 20nm -> Resolution 0.1pm
                }
                else
                {
                    msg.Obj = paramStartWl;
                }
            }
            else // Stop >= Start
            {

                // Non-GUI settings with a span of 1 to 19 move to start + 20 or onto start. With
                // start 1000, a stop of 1010 becomes 1020 if the old stop equalled start or a zone
                // marker is on, and 1000 otherwise.
                long diffWl = param - paramStartWl; // StopWl - StartWl

                // SpanWl = 0 & ZoneMarkerOn
                if ((diffWl == 0) && ((m_ParamLib.IsZoneMarkerOn())))
                {
                    // A zero span with a zone marker on fails for the GUI, and other senders move
                    // to start + 20.
                    if (msg.Type == DocMsgType.DocMsgView)
                    {
                        return false;
                    }
                    msg.Obj = paramStartWl + 20; // 20nm -> Resolution 0.1pm

                }
                // Span < 20nm
                else if (((diffWl > 0) && (diffWl < 20)))
                {
                    if (msg.Type == DocMsgType.DocMsgView)
                    {
                        return false;
                    }
                    long oldStopWl = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_STOP_WAVELENGTH);
                    if (paramStartWl == oldStopWl)
                    {
                        msg.Obj = paramStartWl + 20; // StartWl + 20nm -> Resolution 0.1pm
                    }
                    else if (m_ParamLib.IsZoneMarkerOn())
                    {
                        msg.Obj = paramStartWl + 20; // StartWl + 20nm -> Resolution 0.1pm;
                    }
                    else
                    {
                        msg.Obj = paramStartWl;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Set Span Wave
        /// </summary>
        /// <param name="msg"></param>
        private void BeforeChangeSpanWave(ref DocMsg msg)
        {
            // Applies only to test automation messages and snaps spans below 20 to 0 or 20
            // depending on the previous span. Old 50 with new 15 gives 0, or 20 with a zone
            // marker; old 0 with new 5 gives 20; an old span of 10 leaves the new value alone.
            if (msg.Type == DocMsgType.DocMsgTestAutomation)
            {
                long span = (long)msg.Obj;
                long oldSpan = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_SPAN_WAVELENGTH);

                if ((oldSpan >= 20) && (span < 20))
                {
                    if (m_ParamLib.IsZoneMarkerOn())
                        msg.Obj = 20L; // 2nm -> Resolution 0.1pm
                    else
                        msg.Obj = 0L;
                }
                else if ((oldSpan == 0) && ((span > 0) && (span < 20)))
                {
                    msg.Obj = 20L; // 2nm -> Resolution 0.1pm
                }

            }
        }
        //-------------------------------------------------------------------------------
        // Check Span0 in command for remote
        //-------------------------------------------------------------------------------
        public bool BeforeCheckSpan0Remote(DocMsg msg)
        {
            long id = msg.ID;

            // In zero span, remote settings of the TD threshold, TD markers and zone parameters
            // are refused. GUI settings and every other ID pass.
            if (msg.Sender == SenderName.SEN_REMOTE && m_ParamLib.IsZeroSpan())
            {
                if ((id == (long)DocParamID.PRM_ID_TDAPPL_THRESHOLD_LEVEL_TYPE)
                    || (id == (long)DocParamID.PRM_ID_TDAPPL_THRESHOLD_LEVEL)
                    || (id == (long)DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_A)
                    || (id == (long)DocParamID.PRM_ID_TD_MARKER_FREQUENCY_A)
                    || (id == (long)DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_B)
                    || (id == (long)DocParamID.PRM_ID_TD_MARKER_FREQUENCY_B)
                    || (id == (long)DocParamID.PRM_ID_ZONE_CENTER)
                    || (id == (long)DocParamID.PRM_ID_ZONE_WIDTH))
                {
                    return false;
                }
            }
            return true;
        }
        //-------------------------------------------------------------------------------
        // Check TD marker wavelength A/B
        //-------------------------------------------------------------------------------
        /// <summary>
        /// TimeDomain Marker WaveLength Check
        /// </summary>
        /// <param name="msg"></param>
        public void BeforeChangeTDMarker(ref DocMsg msg)
        {
            // In zero span nothing is changed, including msg.ID.
            if (!m_ParamLib.IsZeroSpan())
            {
                // Values are scaled integers, and dividing by the parameter's Resolution gives the
                // wavelength that is compared with the measured start and stop.
                double tdMrkResol = ((DocParamNum)m_ParamLib.GetParameter(msg.ID)).Resolution;
                long wl = (long)msg.Obj;
                double startWl = m_ParamLib.GetParamDouble((int)ParamDef.OSA_MDL_START_WAVELENGTH_MEAS);
                double stopWl = m_ParamLib.GetParamDouble((int)ParamDef.OSA_MDL_STOP_WAVELENGTH_MEAS);
                double dbwl = wl / tdMrkResol;
                double dbwlTmp = dbwl;

                // Change ID to the wavelength value of the marker
                if (msg.ID == (long)DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_A)
                {
                    // From here the value is written to the _VALUE parameter instead of the one
                    // the caller set.
                    msg.ID = (long)DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_A_VALUE;
                }
                else if (msg.ID == (long)DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_B)
                {
                    msg.ID = (long)DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_B_VALUE;
                }

                // Out of Start/Stop wavelength
                if ((dbwl < startWl) || (dbwl > stopWl))
                {
                    // Outside the measured range, test automation values are clamped to start or
                    // stop when the MKA trace range lies inside the measured range on that side,
                    // and otherwise revert to the current _VALUE parameter. Other senders keep
                    // their value apart from rounding.
                    if (msg.Type == DocMsgType.DocMsgTestAutomation)
                    {
                        double traceStartWl = m_ParamLib.GetDoubleStartWavelength(TraceIndex.MKA);
                        double traceStopWl = m_ParamLib.GetDoubleStopWavelength(TraceIndex.MKA);
                        if ((startWl <= traceStartWl) && (dbwl < startWl))
                        {
                            dbwl = startWl;
                        }
                        else if ((traceStopWl <= stopWl) && (dbwl > stopWl))
                        {
                            dbwl = stopWl;
                        }
                        else
                        {
                            dbwl = m_ParamLib.GetParamDouble(msg.ID);
                        }
                    }
                    // Adding 0.5 before the cast rounds half up for positive values, so 1550.1234
                    // with Resolution 1000 gives 1550123.9, stored as 1550123.
                    msg.Obj = (long)(dbwl * tdMrkResol + 0.5);
                    return;
                }

                // The air/vacuum correction is removed before the point lookup and added back
                // afterwards, so the lookup works on uncorrected wavelengths.
                dbwl = dbwl - m_ParamLib.GetAirVacCorrNum(TraceIndex.MKA);
                long ldx = 0;

                // The value is snapped to a sampling point of trace MKA. If no point is found, the
                // original value is kept.
                if (m_ParamLib.GetPointfromWaveLength(TraceIndex.MKA, dbwl, ref ldx))
                {
                    dbwl = m_ParamLib.GetWaveLengthfromPoint(TraceIndex.MKA, ldx);
                    double tmpWL = dbwl + m_ParamLib.GetAirVacCorrNum(TraceIndex.MKA);
                    // The search limit comes from the sampling point count of trace R.
                    long lastPoint = m_ParamLib.GetSamplingPointsValue(TraceIndex.R) - 1;
                    // Snapping can land just outside the measured range, so the index walks
                    // forward to the first point at or above start, or back to the last point at
                    // or below stop. If the walk runs off the trace, start or stop itself is used.
                    if (tmpWL < startWl)
                    {
                        // Search the first point at or over Start wavelength
                        for (; ldx <= lastPoint; ++ldx)
                        {
                            dbwl = m_ParamLib.GetWaveLengthfromPoint(TraceIndex.MKA, ldx);
                            tmpWL = dbwl + m_ParamLib.GetAirVacCorrNum(TraceIndex.MKA);
                            if (tmpWL >= startWl)
                            {
                                break;
                            }
                        }

                        if (ldx > lastPoint)
                        {
                            dbwl = startWl;
                        }
                    }
                    else if (tmpWL > stopWl)
                    {
                        // Search the last point at or under Stop wavelength
                        for (; ldx >= 0; --ldx)
                        {
                            dbwl = m_ParamLib.GetWaveLengthfromPoint(TraceIndex.MKA, ldx);
                            tmpWL = dbwl + m_ParamLib.GetAirVacCorrNum(TraceIndex.MKA);
                            if (tmpWL <= stopWl)
                            {
                                break;
                            }
                        }

                        if (ldx < 0)
                        {
                            dbwl = stopWl;
                        }
                    }

                    dbwl = dbwl + m_ParamLib.GetAirVacCorrNum(TraceIndex.MKA);
                }
                else
                {
                    dbwl = dbwlTmp;
                }

                msg.Obj = (long)(dbwl * tdMrkResol + 0.5);
            }
        }
        /// <summary>
        /// Converts a TD marker frequency to wavelength, runs the wavelength snap on it and stores
        /// the snapped result as a frequency in the frequency _VALUE parameter.
        /// </summary>
        public void BeforeChangeMarkerFreq(ref DocMsg msg)
        {
            ParamBaseDoc param = GetParamArray()[msg.ID];
            object tmp = msg.Obj;
            RangeErrCode errorcode = param.RangeCheck(msg.ID, ref tmp);
            // Out-of-range frequencies are left unchanged for ParameterRangeCheck to clamp or
            // reject.
            if ((errorcode == RangeErrCode.RANGE_NG_MIN) ||
                (errorcode == RangeErrCode.RANGE_NG_MAX))
            {
                return;
            }

            long freqValue = (long)msg.Obj;
            double resolution = ((DocParamNum)m_ParamLib.GetParameter(msg.ID)).Resolution;

            // Resolution freq = Hz
            double freq = freqValue / resolution;
            // The original ID is kept so the frequency _VALUE ID can be chosen after the
            // wavelength check has rewritten msg.ID.
            long tmpId = msg.ID;

            // Change ID 
            if (msg.ID == (long)DocParamID.PRM_ID_TD_MARKER_FREQUENCY_A)
            {
                msg.ID = (long)DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_A;
            }
            else if (msg.ID == (long)DocParamID.PRM_ID_TD_MARKER_FREQUENCY_B)
            {
                msg.ID = (long)DocParamID.PRM_ID_TD_MARKER_WAVELENGTH_B;
            }
            else
            {
                return;
            }

            double waveRes = ((DocParamNum)m_ParamLib.GetParameter(msg.ID)).Resolution;
            // The frequency becomes a wavelength scaled by the wavelength parameter's Resolution,
            // is snapped by BeforeChangeTDMarker, and is then converted back with the frequency
            // Resolution. Both conversions round half up.
            double wave = m_ParamLib.ConvertFreqToWl(freq);
            msg.Obj = (long)(wave * waveRes + 0.5);
            BeforeChangeTDMarker(ref msg); // Check TDMarker_Wavelength
            // In zero span BeforeChangeTDMarker leaves msg.ID at the wavelength ID, but this step
            // still switches it to the frequency _VALUE ID.
            if (tmpId == (long)DocParamID.PRM_ID_TD_MARKER_FREQUENCY_A)
            {
                msg.ID = (long)DocParamID.PRM_ID_TD_MARKER_FREQUENCY_A_VALUE;
            }
            else if (tmpId == (long)DocParamID.PRM_ID_TD_MARKER_FREQUENCY_B)
            {
                msg.ID = (long)DocParamID.PRM_ID_TD_MARKER_FREQUENCY_B_VALUE;
            }
            wave = (long)msg.Obj / waveRes;
            freq = m_ParamLib.ConvertWlToFreqT(wave);
            msg.Obj = (long)(freq * resolution + 0.5);
        }

        /// <summary>
        /// Check Trace Type & Smart Mode
        /// </summary>
        /// <param name="msg"></param>
        private ReturnStatus BeforeCheckTraceType(ref DocMsg msg)
        {
            /* Type */
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;
            // Only a change from WRITE to BLANK is refused, and every other change of trace
            // attribute passes.
            long uiTraceType = (long)m_ParamLib.GetParamValue(msg.ID);
            long obj = (long)msg.Obj;
            if (uiTraceType == (long)TraceAttrib.WRITE)
            {
                if (obj == (long)TraceAttrib.BLANK)
                {
                    SetError(OSA_ErrorCode.ERRCODE_TRACE_ATTRIB_BLANK);
                    ret = ReturnStatus.RET_FAIL;
                }
            }
            return ret;
        }

        /// <summary>
        /// Check External Trigger
        /// </summary>
        /// <param name="msg"></param>
        private ReturnStatus BeforeCheckExtTriggerMode(ref DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;
            long uiSource = (long)m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_SYNC_TRIGGER_SOURCE);
            long triggerMode = (long)m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_SYNC_TRIGGER_MODE_SLOPE);
            long dir = (long)msg.Obj;

            // Up-down direction is refused only when the trigger source is external and the slope
            // is EXT_TRIG_UP or EXT_TRIG_DOWN.
            if (uiSource == (long)SyncTriggerSource.EXT_TRIG)
            {
                if ((triggerMode == (long)SyncTriggerMode.EXT_TRIG_UP) || (triggerMode == (long)SyncTriggerMode.EXT_TRIG_DOWN))
                {
                    if (dir == (long)SyncTriggerDirection.UP_DOWN)
                    {
                        SetError(OSA_ErrorCode.ERRCODE_SWEEP_MODE_RANGE);
                        ret = ReturnStatus.RET_FAIL;
                    }
                }

            }

            return ret;
        }


        /// <summary>
        /// Send error
        /// </summary>
        /// <param name="code">Error code</param>
        public void SendError(OSA_ErrorCode code)
        {
            // In remote mode the error carries the command string from GetCommandString.
            if (m_bRemote)
            {
                string cmd = GetCommandString(code);
                ErrorControl.SendError(code, "", cmd);
            }
            else
            {
                ErrorControl.SendError(code);
            }
        }

        /// <summary>
        /// Set error with message
        /// </summary>
        /// <param name="msg">Error message</param>
        /// <param name="code">Error code</param>
        /// <returns></returns>
        public void SetError(string msg, OSA_ErrorCode code)
        {
            // Uses the caller's text instead of the code's message, but still sets the SCPI event
            // code from the code.
            MessageInfo mesInfo = new MessageInfo(msg);
            if (m_bRemote)
            {
                mesInfo.strRemoteCommand = GetCommandString(code);
            }
            // Every SetError overload sets the SCPI error event code first and then the last
            // error, with true as the second argument.
            SaPlatform.SetScpiErrorEventCode(ErrorControl.ToScpiErrorCode(code));
            SaPlatform.SetLastError(mesInfo, true);
        }

        /// <summary>
        /// Set error
        /// </summary>
        /// <param name="code">Error code</param>
        /// <returns></returns>
        public void SetError(OSA_ErrorCode code)
        {
            MessageInfo mesInfo = new MessageInfo(ErrorControl.GetErrorMessage(code));
            if (m_bRemote)
            {
                mesInfo.strRemoteCommand = GetCommandString(code);
            }
            SaPlatform.SetScpiErrorEventCode(ErrorControl.ToScpiErrorCode(code));
            SaPlatform.SetLastError(mesInfo, true);
        }

        /// <summary>
        /// Set error of parameter
        /// </summary>
        /// <param name="code">Error code</param>
        /// <param name="param">Parameter</param>
        /// <returns></returns>
        public void SetError(OSA_ErrorCode code, ParamBaseDoc param)
        {
            // The extra text comes from ErrorControl.GetAddString for this parameter, which
            // RangeErrorOutput uses to describe the range.
            string msg = ErrorControl.GetErrorMessage(code);
            string add2 = ErrorControl.GetAddString(code, param);
            MessageInfo mesInfo = new MessageInfo(msg, add2);
            if (m_bRemote)
            {
                mesInfo.strRemoteCommand = GetCommandString(code);
            }
            SaPlatform.SetScpiErrorEventCode(ErrorControl.ToScpiErrorCode(code));
            SaPlatform.SetLastError(mesInfo, true);
        }

        /// <summary>
        /// Like SetError(code) but with caller-supplied additional text, as BeforeChangeZoneWidth
        /// uses for its limit message.
        /// </summary>
        public void SetError(OSA_ErrorCode code, string add)
        {
            MessageInfo mesInfo = new MessageInfo(ErrorControl.GetErrorMessage(code));
            mesInfo.strAdditionalMessage = add;
            if (m_bRemote)
            {
                mesInfo.strRemoteCommand = GetCommandString(code);
            }
            SaPlatform.SetScpiErrorEventCode(ErrorControl.ToScpiErrorCode(code));
            SaPlatform.SetLastError(mesInfo, true);
        }

        /// <summary>
        /// Unlike SetError, no message info is set. The SCPI code is set, a failed
        /// ST_MEAS_BOOT_COMP status is posted, which SetESR turns into AUTOMEASURE_ERR when
        /// RecvMeasureStatus handles it, and the error exception is recorded.
        /// </summary>
        public void SetExceptionError(OSA_ErrorCode code)
        {
            SaPlatform.SetScpiErrorEventCode(ErrorControl.ToScpiErrorCode(code));
            SendCompleteStatus(CompleteStatList.ST_MEAS_BOOT_COMP, ReturnStatus.RET_FAIL);

            OsaErrException.Instance().ErrorSet(code);
        }

        /// <summary>
        /// Declaration of command character string in error message.
        /// </summary>
        /// <param name="code">Error code</param>
        public string GetCommandString(OSA_ErrorCode code)
        {
            string szCommandString = SaPlatform.Remote.GetCommandString();

            long lMode = m_ParamLib.GetParamValue((int)ParamDef.OSA_MDL_MEASUREMENT_PHASE);
            // During auto measurement or auto calibration, errors other than the three busy errors
            // are attributed to the remote's LastCmd and LastPrm. The current command and
            // parameters are swapped out for the call and put back after it.
            if (lMode == (long)MeasPhase.Auto_Measure || lMode == (long)MeasPhase.Auto_Calibration)
            {
                if (IsAutoMeasOrCalError(code) == false)
                {
                    OsaRemote remote = (OsaRemote)SaPlatform.Remote;
                    string nowCommand = remote.InputCommand;
                    ArrayList nowParam = remote.InputCommandParams;
                    remote.InputCommand = remote.LastCmd;
                    remote.InputCommandParams = remote.LastPrm;
                    szCommandString = SaPlatform.Remote.GetCommandString();
                    remote.InputCommand = nowCommand;
                    remote.InputCommandParams = nowParam;
                }
            }

            return szCommandString;
        }
        /// <summary>
        /// These three codes describe the busy job itself, so they keep the current command string.
        /// </summary>
        private bool IsAutoMeasOrCalError(OSA_ErrorCode code)
        {
            if (code == OSA_ErrorCode.ERRCODE_NO_STOP_AUTOMEASURE ||
                code == OSA_ErrorCode.ERRCODE_COM_CALIBRATION_WORKING ||
                code == OSA_ErrorCode.ERRCODE_COM_AUTOALIGN_WORKING)
            {
                return true;
            }
            return false;
        }

        public void SetOptionError(OSAOption opt)
        {
            string code = ErrorControl.GetErrorMessage(OSA_ErrorCode.ERRCODE_OPTION_MODEL_TYPE);
            // The ** placeholder becomes the option number as two digits, for example option 5
            // gives 05.
            string msg = code.Replace("**", ((int)opt).ToString("00"));
            SetError(msg, OSA_ErrorCode.ERRCODE_OPTION_MODEL_TYPE);
        }

        /// <summary>
        /// Method of receiving measure status batch message from document class
        /// </summary>
        /// <param name="msg">Document message</param>
        public void RecvMeasureStatus(DocMsg msg)
        {
            ArrayList data;
            // The ArrayList layout matches SendCompleteStatus, with element 0 the completion type
            // and element 1 the result. Other message types are ignored.
            switch (msg.Type)
            {
                case DocMsgType.DocMsgTestAutomationMeasureBatchStatus:
                    data = (ArrayList)msg.Obj;
                    SetESR((CompleteStatList)data[0], (ReturnStatus)data[1]);
                    break;
                case DocMsgType.DocMsgTestAutomationMeasureX:
                    data = (ArrayList)msg.Obj;
                    SetESR3((Esr3StatList)data[0]);
                    break;
            }
        }

        /// <summary>
        /// Set of complete status for event status register
        /// </summary>
        /// <param name="compStatus">Type enum of measure complete status.</param>
        /// <param name="retStatus">Normal or Abnormal end</param>
        public void SetESR(CompleteStatList compStatus, ReturnStatus retStatus)
        {
            // Success and failure map the completion type to its OK or ERR bit in ESR2, and an
            // unlisted type leaves Esr2StatList.END. Other return statuses set no ESR2 bit, but
            // every status still reaches the remote's asynchronous commands below.
            if (retStatus == ReturnStatus.RET_SUCCESS)
            {
                Esr2StatList stat = Esr2StatList.END;
                switch (compStatus)
                {
                    case CompleteStatList.ST_MEAS_BOOT_COMP:
                    case CompleteStatList.ST_AUTOMEAS_COMP:
                        stat = Esr2StatList.AUTOMEASURE_OK;
                        break;
                    case CompleteStatList.ST_SUPER_COMP:
                        stat = Esr2StatList.ALIGNMENT_OK;
                        break;
                    case CompleteStatList.ST_AUTOCAL_COMP:
                        stat = Esr2StatList.CAL_OK;
                        break;
                    case CompleteStatList.ST_TD_COMP:
                    case CompleteStatList.ST_SWEEP_COMP:
                        stat = Esr2StatList.MEASURE_OK;
                        break;
                    case CompleteStatList.ST_RATIO_RESCAL_COMP:
                    case CompleteStatList.ST_RATIO_ZEROCAL_COMP:
                    case CompleteStatList.ST_RATIO_EXTRA_COMP:
                        stat = Esr2StatList.CALIBRATION_OK;
                        break;
                }
                this.EsrCtrl.SetOrESR2((byte)stat);
            }
            else if (retStatus == ReturnStatus.RET_FAIL)
            {
                Esr2StatList stat = Esr2StatList.END;
                switch (compStatus)
                {
                    case CompleteStatList.ST_MEAS_BOOT_COMP:
                    case CompleteStatList.ST_AUTOMEAS_COMP:
                        stat = Esr2StatList.AUTOMEASURE_ERR;
                        break;
                    case CompleteStatList.ST_SUPER_COMP:
                        stat = Esr2StatList.ALIGNMENT_ERR;
                        break;
                    case CompleteStatList.ST_AUTOCAL_COMP:
                        stat = Esr2StatList.CAL_ERR;
                        break;
                    case CompleteStatList.ST_TD_COMP:
                    case CompleteStatList.ST_SWEEP_COMP:
                        stat = Esr2StatList.MEASURE_ERR;
                        break;
                    case CompleteStatList.ST_RATIO_RESCAL_COMP:
                    case CompleteStatList.ST_RATIO_ZEROCAL_COMP:
                    case CompleteStatList.ST_RATIO_EXTRA_COMP:
                        stat = Esr2StatList.CALIBRATION_ERR;
                        break;
                }
                this.EsrCtrl.SetOrESR2((byte)stat);
            }

            ((OsaRemote)SaPlatform.Remote).SetAsyncCmdESR(compStatus, retStatus);
        }

        /// <summary>
        /// Set of "Complete or Not" status for event status register(esr3)
        /// </summary>
        /// <param name="Esr3">Status value of esr3</param>
        public void SetESR3(Esr3StatList Esr3)
        {
            // Bits are ORed into ESR3 through EsrCtrl, so earlier bits stay set.
            EsrCtrl.SetOrESR3((byte)Esr3);
        }

        /// <summary>
        /// Send of complete status
        /// </summary>
        /// <param name="compStatus">Type enum of measure complete status.</param>
        /// <param name="returnStatus">Normal or Abnormal end</param>
        public void SendCompleteStatus(CompleteStatList compStatus, ReturnStatus returnStatus)
        {
            DocMsg msg = new DocMsg();
            ArrayList array = new ArrayList();
            array.Add(compStatus);
            array.Add(returnStatus);
            msg.SaDocMsgKind = DocMsgKind.DocMsgKindMeasureStatus;
            msg.Type = DocMsgType.DocMsgTestAutomationMeasureBatchStatus;
            // Posted with Sync false. The element order must match what RecvMeasureStatus reads.
            msg.Sync = false;
            msg.Obj = array;
            SaPlatform.SendToDocument(msg);
        }

        /// <summary>
        /// Method of handling system message
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns></returns>
        private ReturnStatus SystemMessageHandler(DocMsg msg)
        {
            /* Return value of processing */
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;

            /* Processing */
            switch (msg.Type)
            {
                /* Process of system busy release */
                case DocMsgType.DocMsgSystemBusyReset:
                    // Busy reset re-enables the measure class and busy set disables it. While it
                    // is disabled, CanSetFIFO lets every message through.
                    m_MeasureCtrl.Enabled = true;
                    break;
                /* Process of system busy setting */
                case DocMsgType.DocMsgSystemBusySet:
                    m_MeasureCtrl.Enabled = false;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Registered in InitializeParameter as an after-notification of PRM_ID_COMMON_DRIVE. It
        /// ignores newvalue, reads the stored drive value and copies it into the OSA info.
        /// </summary>
        public void OnChangeSaveRecallTargetDevice(long Id, object newvalue)
        {
            // Notifications can arrive before Initialize creates m_ParamLib.
            if (m_ParamLib == null)
                return;

            long recallDeviceValue = m_ParamLib.GetParamValue((long)DocParamID.PRM_ID_COMMON_DRIVE);

            SaPlatform.DataLib.PropetyOSAInfo.SetOSAInfoDrive(recallDeviceValue);
        }

        private ReturnStatus MessageHandlerEnd(DocMsg msg, ReturnStatus status)
        {
            ReturnStatus ret = status;

            // The graph and parameter refresh follow only a successful message that set
            // IsGraphStartStopUpdate. The flag is cleared either way, so it never outlives one
            // message.
            if ((status == ReturnStatus.RET_SUCCESS)
                && (m_ZoneMarkerParamMgr.IsGraphStartStopUpdate))
            {
                SendMsgToView(ViewMsgType.ViewMsgTypeAppMsg, (long)ViewID.ID_GRAPHUPDATE, null);
                SendMsgToView(ViewMsgType.ViewMsgTypeAppMsg, (long)ViewID.ID_PARABASE_UPDATE, null);
            }
            m_ZoneMarkerParamMgr.IsGraphStartStopUpdate = false;

            return ret;
        }

        public override ReturnStatus SendMessageToDocument(DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;
            long id = msg.ID;
            // short path CALC/APP(QCNT)
            if (id == (long)DocParamID.PRM_ID_CALC_APP_QCNT_SETSOURCE)
            {
                // A QCNT source setup is made asynchronous and handed to SyncQcntControl, which
                // blocks until the QCNT data is ready. Other kinds for this ID take the normal
                // path.
                if (msg.SaDocMsgKind == DocMsgKind.DocMsgKindSetup)
                {
                    msg.Sync = false;
                    ret = SyncQcntControl(msg);
                }
                else
                {
                    ret = base.SendMessageToDocument(msg);
                }
            }

            // short path CALC/APP(SCPI)
            else if ((id >= (long)DocParamID.PRM_ID_CALC_APP_SCPI_SETUSER
                    && id <= (long)DocParamID.PRM_ID_CALC_APP_SCPI_EXITUSER)
                || (id >= (long)DocParamID.PRM_ID_CALC_APP_SCPI_SETCH
                    && id <= (long)DocParamID.PRM_ID_CALC_APP_SCPI_EXIT))
            {
                // Queries in the SCPI, analysis and statistics ranges are answered directly by
                // m_SCPISyncMgr instead of base.SendMessageToDocument. Settings in these ranges
                // take the normal path.
                if (msg.SaDocMsgKind == DocMsgKind.DocMsgKindQuery)
                {
                   ret = m_SCPISyncMgr.CtrlCalcAppQuerySCPI(msg);
                }
                else
                {
                    ret = base.SendMessageToDocument(msg);
                }
            }
            // short path CALC/APP(ANALYSIS)
            else if ((id >= (long)DocParamID.PRM_ID_CALC_APP_ANA_SETUSER
                    && id <= (long)DocParamID.PRM_ID_CALC_APP_ANA_EXITUSER)
                || (id >= (long)DocParamID.PRM_ID_CALC_APP_ANA_SETCH
                    && id <= (long)DocParamID.PRM_ID_CALC_APP_ANA_EXIT))
            {
                if (msg.SaDocMsgKind == DocMsgKind.DocMsgKindQuery)
                {
                    ret = m_SCPISyncMgr.CtrlCalcAnaQuerySCPI(msg);
                }
                else
                {
                    ret = base.SendMessageToDocument(msg);
                }
            }
            // short path CALC/STAT
            else if ((id >= (long)DocParamID.PRM_ID_CALC_STAT_DPOL_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_DOPL_STAT_CHR_YPHASE)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_ESNR_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_ESNR_STAT_DATA)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_PMD_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_PMD_STAT_KY2)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_QOS_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_QOS_STAT_RLOSE)
                || (id == (long)DocParamID.PRM_ID_CALC_STAT_MKFLG)
                || (id == (long)DocParamID.PRM_ID_CALC_STAT_QOS_MKFLG)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_SNR_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_SNR_STAT_PEAKNF)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_SNRP_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_SNRP_STAT_RESULT)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_OSNR_ITU_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_OSNR_ITU_STAT_FACTOR)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_OSNRLAMBDA_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_OSNRLAMBDA_STAT_FACTOR)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_DWDMSRCH_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_DWDMSRCH_STAT_PWRDATA)
                || (id == (long)DocParamID.PRM_ID_CALC_STAT_WDMSRC_STAT_OSCMODE)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_WDMSRC_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_WDMSRC_STAT_PWRRATIO)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_WDMFLT_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_WDMFLT_STAT_IL)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_WDMRIPPLE_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_WDMRIPPLE_STAT_IL)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_DWDMGAIN_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_DWDMGAIN_STAT_MAXPUMP)
                || (id == (long)DocParamID.PRM_ID_CALC_STAT_DWDMTYPE)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_DWDMGAIN_STAT_MUL_NUM
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_DWDMGAIN_STAT_MULRESULT)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_ASE_STAT_FLG
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_ASE_STAT_RESULT)
                || (id >= (long)DocParamID.PRM_ID_CALC_STAT_PSKWDMDSCMODTYPE
                    && id <= (long)DocParamID.PRM_ID_CALC_STAT_PSKWDMDSCMODATO))
            {
                if (msg.SaDocMsgKind == DocMsgKind.DocMsgKindQuery)
                {
                    ret = m_SCPISyncMgr.CtrlCalcStatQuerySCPI(msg);
                }
                else
                {
                    ret = base.SendMessageToDocument(msg);
                }
            }
            else
            {
                ret = base.SendMessageToDocument(msg);
            }

            return ret;
        }

        /// <summary>
        /// Puts the message straight on the document queue and blocks the calling thread until the
        /// QCNT manager's wait returns, then notifies the view.
        /// </summary>
        private ReturnStatus SyncQcntControl(DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;

            // The order matters: the manager's sync event is reset, the message is queued under
            // the MsgQueue lock with MsgQueueEvent set, and only then does WaitingQcntData block
            // this thread.
            m_QcntParamMgr.ResetSyncEvent();
            lock (MsgQueue)
            {
                MsgQueue.Enqueue(msg);
                MsgQueueEvent.Set();
            }
            m_QcntParamMgr.WaitingQcntData();
            ViewMsg viewmsg = new ViewMsg();
            viewmsg.SaViewMsgType = ViewMsgType.ViewMsgTypeQcnt;
            viewmsg.ID = (long)OsaClassLibrary.ViewID.ID_QCNT_SYNC;
            // ret is never changed from RET_SUCCESS here, so the view is told of success whatever
            // the queued message does.
            viewmsg.Obj = ret;
            viewmsg.SendMsgAlways = true;
            SaPlatform.SendToView(viewmsg);

            return ret;
        }


        /// <summary>
        /// Abort another calibrations that are sweeping.
        /// </summary>
        /// <returns></returns>
        public ReturnStatus SyncAnyCal()
        {
            // Each abort runs in turn and waits only if its calibration is active. With all of
            // them running, the waits can add up to six times 120 s. The results are not checked,
            // and RET_SUCCESS is always returned.
            AbortWaveCal();
            AbortExtWaveCal();
            AbortResCal();
            AbortAutoAlign();
            AbortAutoCal();
            AbortZeroCal();
            return ReturnStatus.RET_SUCCESS;
        }
        /// <summary>
        /// Stop  Wavelength Calibration  when it work
        /// </summary>
        /// <returns></returns>
        private bool AbortWaveCal()
        {
            // The event is reset and the type set before stopping, so AbortCalType reads CAL_WAVE
            // for the whole wait. The wait happens whether or not SweepStop succeeds and returns
            // true only if the event was set within 120 s.
            if (m_ParamLib.GetWaveCalStat() == WaveCalStat.RUNNING)
            {
                m_AbortCalEvent.Reset();
                m_AbortCalType = SyncCalType.CAL_WAVE;
                MeasureCtrl.SweepStop();
                bool bret = m_AbortCalEvent.WaitOne(m_nAbortCalTimeout, false);
                m_AbortCalType = SyncCalType.CAL_NULL;
                return bret;
            }
            return false;
        }

        /// <summary>
        /// Stop  Extend Wavelength Calibration  when it work
        /// </summary>
        /// <returns></returns>
        private bool AbortExtWaveCal()
        {
            // If SweepStop fails, no wait happens, true is returned and AbortCalType stays
            // CAL_EXT_WAVE.
            if (m_ParamLib.GetExtWaveCalStat() == WaveCalStat.RUNNING)
            {
                m_AbortCalEvent.Reset();
                m_AbortCalType = SyncCalType.CAL_EXT_WAVE;
                bool bret = true;
                if (MeasureCtrl.SweepStop() == ReturnStatus.RET_SUCCESS)
                {
                    bret = m_AbortCalEvent.WaitOne(m_nAbortCalTimeout, false);
                    m_AbortCalType = SyncCalType.CAL_NULL;
                }
                return bret;
            }
            return false;
        }

        /// <summary>
        /// Stop Resolution Calibration  when it work
        /// </summary>
        /// <returns></returns>
        private bool AbortResCal()
        {
            // Uses CancelResCal instead of SweepStop. A failed cancel returns true without waiting
            // and leaves CAL_RESOLUTION set.
            if (m_ParamLib.GetResCalStat() == ResCalStat.RUNNING)
            {
                m_AbortCalEvent.Reset();
                m_AbortCalType = SyncCalType.CAL_RESOLUTION;
                bool bret = true;
                if (MeasureCtrl.CancelResCal() == ReturnStatus.RET_SUCCESS)
                {
                    bret = m_AbortCalEvent.WaitOne(m_nAbortCalTimeout, false);
                    m_AbortCalType = SyncCalType.CAL_NULL;
                }
                return bret;
            }
            return false;
        }

        /// <summary>
        /// Stop AutoAlign  when it work
        /// </summary>
        /// <returns></returns>
        private bool AbortAutoAlign()
        {
            // Same pattern as the extended wavelength abort, with CAL_AUTOALIGN while the stop is
            // pending.
            if (m_ParamLib.GetAutoAlignStat() == AutoAlignStat.RUNNING)
            {
                m_AbortCalEvent.Reset();
                m_AbortCalType = SyncCalType.CAL_AUTOALIGN;
                bool bret = true;
                if (MeasureCtrl.SweepStop() == ReturnStatus.RET_SUCCESS)
                {
                    bret = m_AbortCalEvent.WaitOne(m_nAbortCalTimeout, false);
                    m_AbortCalType = SyncCalType.CAL_NULL;
                }

                return bret;
            }
            return false;
        }

        /// <summary>
        /// Stop Auto Calibration  when it work
        /// </summary>
        /// <returns></returns>
        private bool AbortAutoCal()
        {

            // Three states count as active. RUNNING_LEVEL_HOLD_PASSED waits without issuing a
            // cancel.
            ZeroCalStat state = m_ParamLib.GetAutoCalStat();
            if ((state == ZeroCalStat.RUNNING_LEVEL_HOLD)
                || (state == ZeroCalStat.RUNNING_LEVEL_HOLD_PASSED)
                || (state == ZeroCalStat.RUNNING))
            {
                if ((state == ZeroCalStat.RUNNING_LEVEL_HOLD)
                    || (state == ZeroCalStat.RUNNING))
                {
                    m_AbortCalEvent.Reset();
                    m_AbortCalType = SyncCalType.CAL_AUTOCAL;
                    // When CancelZeroCal succeeds, the event is reset again and the type returns
                    // to CAL_NULL before the wait. When it fails, CAL_AUTOCAL stays set during the
                    // wait.
                    if (MeasureCtrl.CancelZeroCal() == ReturnStatus.RET_SUCCESS)
                    {
                        m_AbortCalEvent.Reset();
                        m_AbortCalType = SyncCalType.CAL_NULL;
                    }
                }

                bool bret = m_AbortCalEvent.WaitOne(m_nAbortCalTimeout, false);
                m_AbortCalType = SyncCalType.CAL_NULL;
                return bret;
            }
            // When auto-cal is not active the event and type are still reset, and false is
            // returned.
            m_AbortCalEvent.Reset();
            m_AbortCalType = SyncCalType.CAL_NULL;
            return false;
        }

        /// <summary>
        /// Stop Zero Calibration  when it work
        /// </summary>
        /// <returns></returns>
        private bool AbortZeroCal()
        {
            // Uses CancelZeroCal. A failed cancel returns true without waiting and leaves CAL_ZERO
            // set.
            if (m_ParamLib.GetZeroCalStat() == ZeroCalStat.RUNNING)
            {
                m_AbortCalEvent.Reset();
                m_AbortCalType = SyncCalType.CAL_ZERO;
                bool bret = true;
                if (MeasureCtrl.CancelZeroCal() == ReturnStatus.RET_SUCCESS)
                {
                    bret = m_AbortCalEvent.WaitOne(m_nAbortCalTimeout, false);
                    m_AbortCalType = SyncCalType.CAL_NULL;
                }
                return bret;
            }
            return false;
        }

        /// <summary>
        /// sync auto cal
        /// </summary>
        /// <returns></returns>
        private ReturnStatus SyncAutoCal()
        {
            ReturnStatus bret = ReturnStatus.RET_SUCCESS;

            // Cancels an active auto-cal without waiting, leaving the event reset and AbortCalType
            // at CAL_AUTOCAL, and returns the cancel result.
            ZeroCalStat state = m_ParamLib.GetAutoCalStat();
            if ((state == ZeroCalStat.RUNNING_LEVEL_HOLD) || (state == ZeroCalStat.RUNNING))
            {
                m_AbortCalEvent.Reset();
                m_AbortCalType = SyncCalType.CAL_AUTOCAL;
                bret = m_MeasureCtrl.CancelZeroCal();
            }
            return bret;
        }

        /// <summary>
        /// judge FIFO space
        /// </summary>
        /// <param name="msg">Document message</param>
        /// <returns>true:FIFO enable<br/>false:FIFO disable</returns>
        private bool CanSetFIFO(ref DocMsg msg)
        {
            // With the measure class disabled, as after a busy set or a token loss, no FIFO check
            // is made.
            if (!m_MeasureCtrl.Enabled)
                return true;

            // to be determinated the number when Setup FIFO
            bool bRet = true;
            // bEsp marks messages that need FIFO room. Only these are rejected when fewer than
            // FIFO_THRESHOLD (50) slots are free.
            bool bEsp = false;

            long iD;
            if (msg.Sender == SenderName.SEN_REMOTE)
            {
                iD = msg.ID;

                // Remote statistics and application commands are picked by exact ID. The
                // upper-bound test against PRM_ID_CALC_STAT or PRM_ID_CALC_APP comes first, so an
                // ID above that bound never matches.
                if ((iD <= (long)DocParamID.PRM_ID_CALC_STAT)
                    && ((iD == (long)DocParamID.PRM_ID_CALC_STAT_DPOL_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_ESNR_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_PMD_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_QOS_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_MKFLG)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_QOS_MKFLG)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_SNR_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_SNRP_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_OSNR_ITU_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_OSNRLAMBDA_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_DWDMSRCH_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_WDMSRC_STAT_OSCMODE)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_WDMSRC_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_WDMFLT_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_WDMRIPPLE_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_DWDMGAIN_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_DWDMTYPE)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_DWDMGAIN_STAT_MUL_NUM)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_DWDMGAIN_STAT_MULRESULT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_ASE_STAT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_PSKWDMDSCMODTYPE)
                        || (iD == (long)DocParamID.PRM_ID_CALC_STAT_PSKWDMDSCMODATO)

                       ))
                {
                    bEsp = true;
                }
                else if ((iD <= (long)DocParamID.PRM_ID_CALC_APP)
                    && ((iD == (long)DocParamID.PRM_ID_CALC_APP_QCNT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_APP_SCPI_SETUSER)
                        || (iD == (long)DocParamID.PRM_ID_CALC_APP_SCPI_DELUSER)
                        || (iD == (long)DocParamID.PRM_ID_CALC_APP_SCPI_SETCH)
                        || (iD == (long)DocParamID.PRM_ID_CALC_APP_SCPI_DELCH)
                        || (iD == (long)DocParamID.PRM_ID_CALC_APP_ANA_SETUSER)
                        || (iD == (long)DocParamID.PRM_ID_CALC_APP_ANA_DELUSER)
                        || (iD == (long)DocParamID.PRM_ID_CALC_APP_ANA_SETCH)
                        || (iD == (long)DocParamID.PRM_ID_CALC_APP_ANA_DELCH)
                        || (iD == (long)DocParamID.PRM_ID_CALC_APP_ANA_EXIT)
                        || (iD == (long)DocParamID.PRM_ID_CALC_APP_ANA_EXITUSER)
                       || (iD == (long)DocParamID.PRM_ID_CALC_APP_SCPI_EXITUSER)
                       || (iD == (long)DocParamID.PRM_ID_CALC_APP_SCPI_EXIT)
                       ))
                {
                    bEsp = true;
                }
            }
            else
            {
                // Local control messages are flagged for manual sweep starts, stops, printing,
                // waveform data and save/recall directory or file operations. Local setups are
                // flagged for wavelength, sweep count, trace point, trigger direction and auto-cal
                // settings.
                switch (msg.SaDocMsgKind)
                {
                    case DocMsgKind.DocMsgKindControl:
                        if (msg.Type == DocMsgType.DocMsgTestAutomationMeasureStart)
                        {
                            if ((((long)msg.Obj == (long)OSA_Define.SR_CONTINUOUS_MANUAL_START)
                            || ((long)msg.Obj == (long)OSA_Define.SR_SINGLE_MANUAL_START)))
                            {
                                bEsp = true;
                            }
                        }
                        if (msg.Type == DocMsgType.DocMsgTestAutomationMeasureStop)
                        {
                            bEsp = true;
                        }

                        // msg.Type and msg.ID are also read as the application's own enums to
                        // recognise print, waveform and disk control messages.
                        OSADocMsgAppCtrl_Type gui = (OSADocMsgAppCtrl_Type)msg.Type;
                        OSADocCtrlMsg_ID guiid = (OSADocCtrlMsg_ID)msg.ID;
                        if ((gui == OSADocMsgAppCtrl_Type.DocMsgGUICommand)
                        && (guiid == OSADocCtrlMsg_ID.ID_OSA_PRINT))//print
                        {
                            bEsp = true;
                        }
                        else if (gui == OSADocMsgAppCtrl_Type.DocMsgTestAutomationWaveformData)
                        {
                            bEsp = true;
                        }
                        else if (gui == OSADocMsgAppCtrl_Type.DocMsgTestAutomationDiskCtrl)
                        {
                            if ((guiid == OSADocCtrlMsg_ID.ID_TA_SAVE_RECALL_ADDRESS_UP)
                                || (guiid == OSADocCtrlMsg_ID.ID_TA_SAVE_RECALL_ADDRESS_DOWN)
                                || (guiid == OSADocCtrlMsg_ID.ID_TA_SAVE_RECALL_ADDRESS_RIGHT)
                                || (guiid == OSADocCtrlMsg_ID.ID_TA_SAVE_RECALL_ADDRESS_LEFT)
                                || (guiid == OSADocCtrlMsg_ID.ID_TA_SAVE_RECALL_ADDRESS_DIRECTORY_NAME_RIGHT)
                                || (guiid == OSADocCtrlMsg_ID.ID_TA_SAVE_RECALL_ADDRESS_DIRECTORY_NAME_LEFT)
                                || (guiid == OSADocCtrlMsg_ID.ID_TA_SAVE_RECALL_ADDRESS_FILE_NAME_RIGHT)
                                || (guiid == OSADocCtrlMsg_ID.ID_TA_SAVE_RECALL_ADDRESS_FILE_NAME_LEFT)
                                || (guiid == OSADocCtrlMsg_ID.ID_TA_SAVE_RECALL_CREATE_DIR)
                                || (guiid == OSADocCtrlMsg_ID.ID_TA_SAVE_RECALL_DELETE_DIR)
                                || (guiid == OSADocCtrlMsg_ID.ID_TA_SAVE_RECALL_DELETE_FILE)
                                || (guiid == OSADocCtrlMsg_ID.ID_TA_GET_DIR_INFO)
                            )
                            {
                                bEsp = true;
                            }
                        }
                        break;
                    case DocMsgKind.DocMsgKindSetup:
                        switch (msg.ID)
                        {
                            case (long)DocParamID.PRM_ID_CENTER_WAVELENGTH:
                            case (long)DocParamID.PRM_ID_SPAN_WAVELENGTH:
                            case (long)DocParamID.PRM_ID_START_WAVELENGTH:
                            case (long)DocParamID.PRM_ID_STOP_WAVELENGTH:
                            case (long)DocParamID.PRM_ID_SWEEP_COUNT:
                            case (long)DocParamID.PRM_ID_TRACE_POINTS:
                            case (long)DocParamID.PRM_ID_SYNC_TRIGGER_DIR:
                            case (long)DocParamID.PRM_ID_SYNC_AUTOCAL_REMOTE:
                            case (long)DocParamID.PRM_ID_SYNC_AUTOCAL_LOCAL:
                                bEsp = true;
                                break;
                            default:
                                break;
                        }
                        break;
                    default :
                        break;
                }
            }

            if (bEsp)
            {
                // For example, 49 free slots reject a flagged message with ERRCODE_OUT_FIFO, while
                // 50 let it through.
                if(m_MeasureCtrl.GetFIFOEmptySize() < FIFO_THRESHOLD){
                    SendError(OSA_ErrorCode.ERRCODE_OUT_FIFO);
                    bRet = false;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Send setting of auto calibration hardware switch
        /// </summary>
        /// <param name="switchAutoCal"></param>
        private void SendAutoCalHardSwitch(long switchAutoCal)
        {
                    // Posted as a GUI-type setup of PRM_ID_SYNC_AUTOCAL_LOCAL, so when handled as
                    // a setup, RestartCheck treats it as a RestartOnly change.
                    DocMsg message = new DocMsg();
                    message.SaDocMsgKind = DocMsgKind.DocMsgKindSetup;
                    message.Type = DocMsgType.DocMsgView;
                    message.ID = (long)DocParamID.PRM_ID_SYNC_AUTOCAL_LOCAL;
                    message.Obj = switchAutoCal;
                    SaPlatform.SendToDocument(message);
        }
        #endregion
        #endregion Private

        /// <summary>
        /// Public entry that runs the same locked control path as OnControl.
        /// </summary>
        public ReturnStatus OnControlScpi(DocMsg msg)
        {
            return OnControl(msg);
        }

        /// <summary>
        /// Get ParseBaseParam Param Array
        /// </summary>
        /// <returns></returns>
        public ParseBaseParam[] GetParseParamArray()
        {
            // Returns the array itself, so callers share the elements that OSASetup and OnQery
            // use.
            return m_ParseParamArray;
        }
        #endregion


    }
}
