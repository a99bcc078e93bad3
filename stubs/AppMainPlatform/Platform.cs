// Stand-in for the host platform (AppMainPlatform): the Platform object the document runs in.
// It holds the remote parser, delivers messages to the document, hands view messages to the host,
// the error/ESR state, the remote/local state and language, the user folder for files, and the
// host data (option information, application info).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using OsaClassLibrary;

namespace AppMainPlatform
{
    /// <summary>
    /// Information about the running application
    /// </summary>
    public class BaseAppInfo
    {
        public BaseAppInfo(string shortName)
        {
            ShortName = shortName;
        }

        public string ShortName { get; set; }
    }

    /// <summary>
    /// The host platform
    /// </summary>
    public class Platform
    {
        private BaseDocument m_Document;
        private BaseRemote m_Remote;
        private Queue m_Responses = new Queue();
        private readonly object m_ErrorLock = new object();
        private Queue m_ScpiErrorQueue = new Queue();
        private string m_UserFolder;
        private int m_ErrorCount = 0;

        public int m_AP_LED;
        public int m_AP_WDM;
        public int m_ANA_PWR;
        public int m_ANA_THR;

        public Platform()
            : this("OSA")
        {
        }

        public Platform(string appShortName)
        {
            AppInfo = new BaseAppInfo(appShortName);
            RemoteLocalStatus = RemoteLocalType.RC_LOCAL;
            RmtLangMode = RemoteLanguage.Mode.Native;
            RemoteTermString = "\n";
            AppMgrStat = 0;
            AppSend = new AppSendControl(this);
            DataLib = new PlatformDataLib();
            string dir = Environment.GetEnvironmentVariable("OSA_USER_DIR");
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.Combine(Path.GetTempPath(), "OsaHost");
            }
            m_UserFolder = dir;
        }

        #region Document and remote
        /// <summary>
        /// Called by BaseDocument.SetPlatform
        /// </summary>
        public void AttachDocument(BaseDocument doc)
        {
            m_Document = doc;
        }

        /// <summary>
        /// The document that runs on this platform
        /// </summary>
        public BaseDocument Document
        {
            get { return m_Document; }
        }

        /// <summary>
        /// Remote command parser of the application
        /// </summary>
        public BaseRemote Remote
        {
            get { return m_Remote; }
            set { m_Remote = value; }
        }

        /// <summary>
        /// Delivers a message to the document
        /// </summary>
        public ReturnStatus SendToDocument(DocMsg msg)
        {
            if (m_Document == null || msg == null)
            {
                return ReturnStatus.RET_FAIL;
            }
            return m_Document.SendMessageToDocument(msg);
        }

        /// <summary>
        /// Sends a system message (kind DocMsgKindSystem) to the document
        /// </summary>
        public ReturnStatus SendSystemMessage(DocMsgType type, object obj, bool sync)
        {
            DocMsg msg = new DocMsg();
            msg.SaDocMsgKind = DocMsgKind.DocMsgKindSystem;
            msg.Type = type;
            msg.Obj = obj;
            msg.Sync = sync;
            msg.Sender = SenderName.System;
            return SendToDocument(msg);
        }

        /// <summary>
        /// Runs one remote command line; query answers are read with ReadResponse
        /// </summary>
        public int ExecuteRemote(string line)
        {
            if (m_Remote == null)
            {
                return -1;
            }
            // a command from the remote interface puts the instrument in the remote state
            if (RemoteLocalStatus == RemoteLocalType.RC_LOCAL)
            {
                SendSystemMessage(DocMsgType.DocMsgSystemChangeRemote, null, true);
            }
            string[] words = line.Trim().Split(new char[] { ' ' }, 2);
            string head = words[0].ToUpperInvariant();
            if ((head == "SVPRM" || head == "RCPRM") && words.Length == 2)
            {
                int ret = SaveRecallParameter(head == "SVPRM", words[1].Trim().Trim('"', '\''));
                SendESR(head, ret == 0 ? (int)EsrValue.COMPLETE : (int)EsrValue.ERROR);
                return ret;
            }
            return m_Remote.Execute(line);
        }

        /// <summary>
        /// The platform's own save / recall of the settings (SVPRM file / RCPRM file; a relative name is taken
        /// in the user folder), the system messages AppSend.SendCmdSvPrm / SendCmdRcPrm send, here waited for;
        /// a failure is reported like a refused command, in the ESR too (0: done)
        /// </summary>
        private int SaveRecallParameter(bool save, string name)
        {
            string file = GetUserFilePath(name);
            if (m_Document != null)
            {
                m_Document.WaitMessageIdle(RemoteWaitIdleMs);
            }
            if (!save && !File.Exists(file))
            {
                SetLastError(new MessageInfo("File not found: " + name), true);
                return 1;
            }
            ReturnStatus ret = SendSystemMessage(save ? DocMsgType.DocMsgSystemSaveParameter : DocMsgType.DocMsgSystemLoadParameter, file, true);
            if (ret == ReturnStatus.RET_FAIL)
            {
                SetLastError(new MessageInfo((save ? "Save failed: " : "Recall failed: ") + name), true);
                return 1;
            }
            return 0;
        }
        #endregion

        #region View sink
        /// <summary>
        /// Hands a message to the view (the host listens with ViewMessageSent)
        /// </summary>
        public bool SendToView(ViewMsg msg)
        {
            if (msg == null)
            {
                return false;
            }
            EventHandler<ViewMsg> handler = ViewMessageSent;
            if (handler != null)
            {
                handler(this, msg);
            }
            return true;
        }

        /// <summary>
        /// Raised for every message to the view
        /// </summary>
        public event EventHandler<ViewMsg> ViewMessageSent;

        /// <summary>
        /// Application enable state (false while a long file operation runs)
        /// </summary>
        public bool AppEnabled { get; private set; } = true;

        public void RaiseAppEnableChangeEvent(bool enable)
        {
            AppEnabled = enable;
        }
        #endregion

        #region Remote output
        /// <summary>
        /// Called by BaseRemote.OnAfterQuery: one answer for the remote client
        /// </summary>
        public void WriteResponse(string text)
        {
            lock (m_Responses)
            {
                m_Responses.Enqueue(text);
            }
            EventHandler<string> handler = ResponseWritten;
            if (handler != null)
            {
                handler(this, text);
            }
        }

        /// <summary>
        /// Raised for every answer
        /// </summary>
        public event EventHandler<string> ResponseWritten;

        /// <summary>
        /// Next answer (with RemoteTermString), or null
        /// </summary>
        public string ReadResponse()
        {
            lock (m_Responses)
            {
                return m_Responses.Count > 0 ? (string)m_Responses.Dequeue() : null;
            }
        }

        /// <summary>
        /// Terminator appended to answers
        /// </summary>
        public string RemoteTermString { get; set; }

        /// <summary>
        /// Language of the remote commands
        /// </summary>
        public RemoteLanguage.Mode RmtLangMode { get; set; }

        /// <summary>
        /// Longest wait (ms) of a remote command for the document's queued messages of the previous one
        /// </summary>
        public int RemoteWaitIdleMs { get; set; } = 10000;

        /// <summary>
        /// true: a header found only in the other language's table switches RmtLangMode
        /// </summary>
        public bool AutoLanguage { get; set; } = true;

        /// <summary>
        /// Remote / local state
        /// </summary>
        public RemoteLocalType RemoteLocalStatus { get; private set; }

        public void SetRemoteLocalStatus(RemoteLocalType status)
        {
            RemoteLocalStatus = status;
        }
        #endregion

        #region Errors, ESR, log
        /// <summary>
        /// Records the last error (true: also in the error log)
        /// </summary>
        public void SetLastError(MessageInfo info, bool log)
        {
            LastError = info;
            if (log && info != null)
            {
                lock (m_ErrorLock)
                {
                    m_ErrorCount++;
                }
            }
        }

        public MessageInfo LastError { get; private set; }

        /// <summary>
        /// Number of errors recorded so far
        /// </summary>
        public int ErrorLogCount
        {
            get
            {
                lock (m_ErrorLock)
                {
                    return m_ErrorCount;
                }
            }
        }

        /// <summary>
        /// Queues a SCPI error/event code (0 means no error and is not queued)
        /// </summary>
        public void SetScpiErrorEventCode(int code)
        {
            if (code == 0)
            {
                return;
            }
            lock (m_ScpiErrorQueue)
            {
                m_ScpiErrorQueue.Enqueue(code);
                ScpiErrEvtCode = code;
            }
        }

        /// <summary>
        /// Last SCPI error/event code set (0: none)
        /// </summary>
        public int ScpiErrEvtCode { get; private set; }

        /// <summary>
        /// Forgets the last code (start of a command); the queue is kept
        /// </summary>
        public void ClearScpiErrEvtCode()
        {
            lock (m_ScpiErrorQueue)
            {
                ScpiErrEvtCode = 0;
            }
        }

        /// <summary>
        /// Takes the oldest SCPI error/event code (0: none left)
        /// </summary>
        public int ReadScpiErrorEventCode()
        {
            lock (m_ScpiErrorQueue)
            {
                if (m_ScpiErrorQueue.Count == 0)
                {
                    ScpiErrEvtCode = 0;
                    return 0;
                }
                int code = (int)m_ScpiErrorQueue.Dequeue();
                if (m_ScpiErrorQueue.Count == 0)
                {
                    ScpiErrEvtCode = 0;
                }
                return code;
            }
        }

        /// <summary>
        /// Sets bits of the standard event status register for a command
        /// </summary>
        public void SendESR(string cmd, int esr)
        {
            lock (this)
            {
                Esr |= esr;
                LastEsrCommand = cmd;
            }
        }

        /// <summary>
        /// Standard event status register
        /// </summary>
        public int Esr { get; private set; }

        /// <summary>
        /// Command of the last ESR update
        /// </summary>
        public string LastEsrCommand { get; private set; }

        /// <summary>
        /// Reads and clears the standard event status register
        /// </summary>
        public int ReadEsr()
        {
            lock (this)
            {
                int v = Esr;
                Esr = 0;
                return v;
            }
        }

        /// <summary>
        /// Extended event status registers 2 and 3
        /// </summary>
        public byte ESR2 { get; set; }
        public byte ESR3 { get; set; }

        /// <summary>
        /// Enable registers of ESR2 and ESR3
        /// </summary>
        public byte ESE2 { get; set; }
        public byte ESE3 { get; set; }

        /// <summary>
        /// Puts the platform's common parameters into the document's table: the extended status registers,
        /// parameters 15 (ESE2), 16 (ESE3), 19 (ESR2) and 20 (ESR3), which the document's remote parser sends
        /// :STATus:EVENt:ENABle, :ERRor:ENABle, :CONDition? and :ERRor:CONDition? to
        /// </summary>
        public void PutCommonParameters(ParamBaseDoc[] table)
        {
            Put(table, new StatusRegisterParam(15, "ESE2", delegate { return ESE2; }, delegate (byte v) { ESE2 = v; }));
            Put(table, new StatusRegisterParam(16, "ESE3", delegate { return ESE3; }, delegate (byte v) { ESE3 = v; }));
            Put(table, new StatusRegisterParam(19, "ESR2", delegate { return ESR2; }, delegate (byte v) { ESR2 = v; }));
            Put(table, new StatusRegisterParam(20, "ESR3", delegate { return ESR3; }, delegate (byte v) { ESR3 = v; }));
        }

        private static void Put(ParamBaseDoc[] table, ParamBaseDoc param)
        {
            if (table != null && param.ID < table.Length)
            {
                table[param.ID] = param;
            }
        }

        /// <summary>
        /// Event log entry of the document (this host has no event log reader: nothing is kept)
        /// </summary>
        public void OutputEventLog(global::LogWrapperPlatform.EventType type, string title, string text)
        {
        }
        #endregion

        #region Host data
        /// <summary>
        /// Application information
        /// </summary>
        public BaseAppInfo AppInfo { get; set; }

        /// <summary>
        /// Application manager state (0: idle)
        /// </summary>
        public uint AppMgrStat { get; set; }

        /// <summary>
        /// Commands to the application manager
        /// </summary>
        public AppSendControl AppSend { get; private set; }

        /// <summary>
        /// Host data library
        /// </summary>
        public PlatformDataLib DataLib { get; private set; }

        /// <summary>
        /// Folder of user files (save/recall); OSA_USER_DIR or a folder under the temporary path
        /// </summary>
        public string UserFolder
        {
            get { return m_UserFolder; }
            set { m_UserFolder = value; }
        }

        /// <summary>
        /// Full path of a user file: relative names are taken in the user folder (created when missing)
        /// </summary>
        public string GetUserFilePath(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            if (Path.IsPathRooted(name))
            {
                return name;
            }
            Directory.CreateDirectory(m_UserFolder);
            return Path.Combine(m_UserFolder, name);
        }

        /// <summary>
        /// File of the parameters of the last session
        /// </summary>
        public string LastParamFile
        {
            get { return GetUserFilePath((AppInfo != null ? AppInfo.ShortName : "APP") + "_LastParam.xml"); }
        }
        #endregion
    }

    /// <summary>
    /// Commands to the application manager of the host
    /// </summary>
    public class AppSendControl
    {
        private Platform m_Platform;

        public AppSendControl(Platform platform)
        {
            m_Platform = platform;
        }

        /// <summary>
        /// Save of the parameters (target "ALL") to a file, done by the document's message thread
        /// </summary>
        public void SendCmdSvPrm(string target, string file)
        {
            m_Platform.SendSystemMessage(DocMsgType.DocMsgSystemSaveParameter, file, false);
        }

        /// <summary>
        /// Recall of the parameters (target "ALL") from a file, done by the document's message thread
        /// </summary>
        public void SendCmdRcPrm(string target, string file)
        {
            m_Platform.SendSystemMessage(DocMsgType.DocMsgSystemLoadParameter, file, false);
        }
    }

    /// <summary>
    /// Host data library
    /// </summary>
    public class PlatformDataLib
    {
        public PlatformDataLib()
        {
            PropertyOptionInfo = new OptionInfo();
            PropetyOSAInfo = new OSAInfo();
            PropetyOpticalCalInfo = new OpticalCalInfo();
        }

        public OptionInfo PropertyOptionInfo { get; private set; }
        public OSAInfo PropetyOSAInfo { get; private set; }
        public OpticalCalInfo PropetyOpticalCalInfo { get; private set; }

        /// <summary>
        /// Hardware options installed in the instrument
        /// </summary>
        public class OptionInfo
        {
            private Dictionary<uint, OPTIONSWITCH_INDEX> m_Installed = new Dictionary<uint, OPTIONSWITCH_INDEX>();

            /// <summary>
            /// Numbers of the declared options
            /// </summary>
            public uint[] GetHardOptions()
            {
                uint[] ret = new uint[m_Installed.Count];
                m_Installed.Keys.CopyTo(ret, 0);
                return ret;
            }

            public OPTIONSWITCH_INDEX GetHardOption(uint option)
            {
                OPTIONSWITCH_INDEX index;
                return m_Installed.TryGetValue(option, out index) ? index : OPTIONSWITCH_INDEX.NONE;
            }

            /// <summary>
            /// Whether settings saved with option state "index" can be recalled on this instrument
            /// </summary>
            public bool IsRecallHardOptionNum(uint option, OPTIONSWITCH_INDEX index)
            {
                return GetHardOption(option) == index;
            }
        }

        /// <summary>
        /// OSA state shared with the host
        /// </summary>
        public class OSAInfo
        {
            public long Drive { get; private set; }
            public long MeasPhase { get; private set; }

            public void SetOSAInfoDrive(long drive)
            {
                Drive = drive;
            }

            public void SetOSAInfoMeasPhase(long phase)
            {
                MeasPhase = phase;
            }
        }

        /// <summary>
        /// Optical calibration data of the instrument
        /// </summary>
        public class OpticalCalInfo
        {
            /// <summary>
            /// Nominal resolutions (nm) of the resolution settings, in setting order (the resolution list
            /// of the remote command table: 1.0, 0.5, 0.2, 0.1, 0.07, 0.05, 0.03)
            /// </summary>
            public static readonly double[] NOMINAL_RESOLUTION_NM = { 1.0, 0.5, 0.2, 0.1, 0.07, 0.05, 0.03 };
            /// <summary>
            /// Resolution codes per nm
            /// </summary>
            public const double RESOLUTION_CODE_PER_NM = 1000.0;
            /// <summary>
            /// Wavelength bands of the optical unit
            /// </summary>
            public const int WAVE_BAND_COUNT = 3;

            private OPT_CAL_RBW_INFO m_CalRbw;
            private bool m_HasCalRbw = false;

            /// <summary>
            /// Starts with the ideal calibration: in every band the actual resolution equals the nominal one
            /// (code index = setting index + 1; index 0 repeats the first setting)
            /// </summary>
            public OpticalCalInfo()
            {
                OPT_CAL_RBW_INFO info = new OPT_CAL_RBW_INFO();
                info.stWaveBand = new OPT_CAL_RBW_BAND[WAVE_BAND_COUNT];
                for (int band = 0; band < WAVE_BAND_COUNT; band++)
                {
                    info.stWaveBand[band].stMinMax = new OPT_CAL_RBW_MINMAX[2];
                    for (int mm = 0; mm < 2; mm++)
                    {
                        double[] codes = new double[NOMINAL_RESOLUTION_NM.Length + 1];
                        codes[0] = NOMINAL_RESOLUTION_NM[0] * RESOLUTION_CODE_PER_NM;
                        for (int i = 0; i < NOMINAL_RESOLUTION_NM.Length; i++)
                        {
                            codes[i + 1] = NOMINAL_RESOLUTION_NM[i] * RESOLUTION_CODE_PER_NM;
                        }
                        info.stWaveBand[band].stMinMax[mm].stResoCode = codes;
                    }
                }
                SetCalRbw(info);
            }

            /// <summary>
            /// Stores the RBW calibration data
            /// </summary>
            public void SetCalRbw(OPT_CAL_RBW_INFO info)
            {
                m_CalRbw = info;
                m_HasCalRbw = true;
            }

            /// <summary>
            /// Copies the stored RBW calibration data (left unchanged when none is stored)
            /// </summary>
            public void GetCalRbw(ref OPT_CAL_RBW_INFO info)
            {
                if (m_HasCalRbw)
                {
                    info = m_CalRbw;
                }
            }
        }
    }

    /// <summary>
    /// A status register of the platform seen as a parameter (0..255)
    /// </summary>
    public class StatusRegisterParam : ParamBaseDoc
    {
        private Func<byte> m_Get;
        private Action<byte> m_Set;

        public StatusRegisterParam(long id, string title, Func<byte> get, Action<byte> set)
            : base(id, title, false, false)
        {
            m_Get = get;
            m_Set = set;
        }

        public override object BaseValue
        {
            get { return (long)m_Get(); }
            set { m_Set((byte)Convert.ToInt64(value, System.Globalization.CultureInfo.InvariantCulture)); }
        }

        public override long Value
        {
            get { return m_Get(); }
            set { BaseValue = value; }
        }

        public override RangeErrCode RangeCheck(long id, ref object value)
        {
            long v;
            if (!long.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out v))
            {
                return RangeErrCode.Error_CONVERT;
            }
            if (v < 0)
            {
                return RangeErrCode.RANGE_NG_MIN;
            }
            if (v > 255)
            {
                return RangeErrCode.RANGE_NG_MAX;
            }
            value = v;
            return RangeErrCode.RANGE_OK;
        }

        public override string[] GetQryString()
        {
            return new string[] { m_Get().ToString(System.Globalization.CultureInfo.InvariantCulture) };
        }
    }
}
