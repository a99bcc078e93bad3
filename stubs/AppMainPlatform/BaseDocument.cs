// Stand-in for the host platform (AppMainPlatform): the document base classes.
// BaseSAObj holds platform and parameter table; BaseParamMgr is the platform base of the document's
// parameter managers (they register themselves when constructed); BaseDocument runs the start-up
// sequence (SetPlatform), the message queue and its thread, and dispatches set/query/control/system
// messages to its virtuals and every message to the registered managers.
using System;
using System.Collections;
using System.IO;
using System.Threading;

namespace AppMainPlatform
{
    /// <summary>
    /// Object that belongs to a platform and reads the document parameter table
    /// </summary>
    public class BaseSAObj
    {
        private Platform m_Platform;
        private ParamBaseDoc[] m_Params;

        public BaseSAObj()
        {
        }

        public Platform SaPlatform
        {
            get { return m_Platform; }
            protected set { m_Platform = value; }
        }

        public ParamBaseDoc[] SaParamArray
        {
            get { return m_Params; }
            protected set { m_Params = value; }
        }
    }

    /// <summary>
    /// Platform base of a parameter manager. The constructor registers the manager with the document,
    /// which creates its parameters at once and later drives the other virtuals.
    /// </summary>
    public class BaseParamMgr : BaseSAObj
    {
        public BaseParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
        {
            SaPlatform = platform;
            if (basedoc != null)
            {
                SaParamArray = basedoc.SaParamArray;
                basedoc.RegisterParamMgr(this);
            }
        }

        /// <summary>
        /// Creates the manager's parameters in the table
        /// </summary>
        public virtual void CreateParams(ParamBaseDoc[] paramArray)
        {
        }

        /// <summary>
        /// Takes the common (shared) parameters
        /// </summary>
        public virtual void SetCommonParameter(ParamBase[] paramArray)
        {
        }

        /// <summary>
        /// Registers the manager's notifications
        /// </summary>
        protected virtual void SetDelegate()
        {
        }

        /// <summary>
        /// Initializes the manager after every parameter exists; registers the notifications
        /// </summary>
        public virtual void Initialize()
        {
            SetDelegate();
        }

        /// <summary>
        /// Handles a document message; the default takes no action
        /// </summary>
        public virtual ReturnStatus MessageHandler(DocMsg msg)
        {
            return ReturnStatus.NoAction;
        }

        public virtual void BeforePreset()
        {
        }

        public virtual void AfterPreset()
        {
        }

        public virtual void BeforeRecall()
        {
        }

        public virtual void AfterRecall()
        {
        }
    }

    /// <summary>
    /// Base of the application document
    /// </summary>
    public class BaseDocument : BaseSAObj
    {
        private long m_ParamNum = 0;
        private ArrayList m_ParamMgrs = new ArrayList();
        private Queue m_MsgQueue = new Queue();
        private AutoResetEvent m_MsgQueueEvent = new AutoResetEvent(false);
        private Thread m_MsgThread;
        private volatile bool m_MsgThreadStop = false;
        private volatile bool m_MsgProcessing = false;
        private Queue m_HeldMsgs = new Queue();
        private int m_HoldCount = 0;
        private Thread m_HoldThread;
        private bool m_ParamMgrsInitialized = false;

        public BaseDocument()
        {
            DoPresetOnLoadLastParameterFailed = true;
            MsgSource = DocMsgType.DocMsgView;
        }

        #region Properties
        /// <summary>
        /// Size of the parameter table
        /// </summary>
        protected long ParamNum
        {
            get { return m_ParamNum; }
            set { m_ParamNum = value; }
        }

        /// <summary>
        /// true: preset when the last parameters cannot be loaded
        /// </summary>
        protected bool DoPresetOnLoadLastParameterFailed { get; set; }

        /// <summary>
        /// Type of the message being applied
        /// </summary>
        public DocMsgType MsgSource { get; set; }

        /// <summary>
        /// Asynchronous messages (DocMsg), drained by the message thread
        /// </summary>
        public Queue MsgQueue
        {
            get { return m_MsgQueue; }
        }

        /// <summary>
        /// Signals the message thread
        /// </summary>
        public AutoResetEvent MsgQueueEvent
        {
            get { return m_MsgQueueEvent; }
        }

        /// <summary>
        /// Registered parameter managers
        /// </summary>
        public BaseParamMgr[] ParamMgrs
        {
            get { return (BaseParamMgr[])m_ParamMgrs.ToArray(typeof(BaseParamMgr)); }
        }
        #endregion

        /// <summary>
        /// The parameter table
        /// </summary>
        public ParamBaseDoc[] GetParamArray()
        {
            return SaParamArray;
        }

        /// <summary>
        /// Registers a parameter manager and creates its parameters
        /// </summary>
        public void RegisterParamMgr(BaseParamMgr mgr)
        {
            if (mgr == null || m_ParamMgrs.Contains(mgr))
            {
                return;
            }
            m_ParamMgrs.Add(mgr);
            if (SaParamArray != null)
            {
                mgr.CreateParams(SaParamArray);
            }
        }

        #region Start-up
        /// <summary>
        /// Start-up: parameter table, managers (create, common parameters), then Initialize
        /// (which initializes the managers and starts the message thread)
        /// </summary>
        public bool SetPlatform(Platform platform)
        {
            if (platform == null)
            {
                return false;
            }
            SaPlatform = platform;
            SaParamArray = new ParamBaseDoc[m_ParamNum > 0 ? m_ParamNum : 0];
            platform.AttachDocument(this);
            platform.PutCommonParameters(SaParamArray);

            InitializeParameter();

            foreach (BaseParamMgr mgr in ParamMgrs)
            {
                mgr.SetCommonParameter(SaParamArray);
            }

            Initialize();
            if (!m_ParamMgrsInitialized)
            {
                InitializeParamMgrs();
            }
            StartMessageThread();
            return true;
        }

        /// <summary>
        /// Common (shared) parameters from the host: fills empty slots of the table, then hands them to the managers
        /// </summary>
        public void SetCommonParameter(ParamBase[] paramArray)
        {
            if (paramArray == null)
            {
                return;
            }
            if (SaParamArray != null)
            {
                foreach (ParamBase p in paramArray)
                {
                    ParamBaseDoc doc = p as ParamBaseDoc;
                    if (doc != null && doc.ID >= 0 && doc.ID < SaParamArray.Length && SaParamArray[doc.ID] == null)
                    {
                        SaParamArray[doc.ID] = doc;
                    }
                }
            }
            foreach (BaseParamMgr mgr in ParamMgrs)
            {
                mgr.SetCommonParameter(paramArray);
            }
        }

        /// <summary>
        /// Creates the parameter managers (they register themselves)
        /// </summary>
        protected virtual void InitializeParameter()
        {
        }

        /// <summary>
        /// Initializes the managers (their notifications) and starts the message thread
        /// </summary>
        protected virtual void Initialize()
        {
            if (!m_ParamMgrsInitialized)
            {
                InitializeParamMgrs();
            }
            StartMessageThread();
        }

        private void InitializeParamMgrs()
        {
            m_ParamMgrsInitialized = true;
            foreach (BaseParamMgr mgr in ParamMgrs)
            {
                mgr.Initialize();
            }
        }
        #endregion

        #region Message queue
        private void StartMessageThread()
        {
            lock (m_MsgQueue)
            {
                if (m_MsgThread != null)
                {
                    return;
                }
                m_MsgThreadStop = false;
                m_MsgThread = new Thread(MessageThread);
                m_MsgThread.IsBackground = true;
                m_MsgThread.Name = "DocumentMessage";
                m_MsgThread.Start();
            }
        }

        /// <summary>
        /// Stops the message thread
        /// </summary>
        protected void StopMessageThread()
        {
            Thread thread;
            lock (m_MsgQueue)
            {
                thread = m_MsgThread;
                m_MsgThread = null;
                m_MsgThreadStop = true;
                m_MsgQueueEvent.Set();
            }
            // a caller holding the document's lock (its message handler takes it) would wait for a thread that waits
            // for that lock: the thread then ends after the message it runs
            if (thread != null && thread != Thread.CurrentThread && !Monitor.IsEntered(this))
            {
                thread.Join(5000);
            }
        }

        private void MessageThread()
        {
            while (!m_MsgThreadStop)
            {
                DocMsg msg = null;
                lock (m_MsgQueue)
                {
                    if (m_MsgQueue.Count > 0)
                    {
                        msg = m_MsgQueue.Dequeue() as DocMsg;
                        if (msg == null)
                        {
                            continue;
                        }
                        m_MsgProcessing = true;
                    }
                }
                if (msg == null)
                {
                    m_MsgQueueEvent.WaitOne(200);
                    continue;
                }
                try
                {
                    MessageHandler(msg);
                }
                catch (Exception ex)
                {
                    if (SaPlatform != null)
                    {
                        SaPlatform.OutputEventLog(global::LogWrapperPlatform.EventType.DEBUGNAVI, "MessageThread", ex.ToString());
                    }
                }
                finally
                {
                    m_MsgProcessing = false;
                }
            }
        }

        /// <summary>
        /// true while asynchronous messages wait or run, or the measuring unit has work that ends by itself
        /// (a single sweep, a calibration) whose results come back as messages
        /// </summary>
        public bool IsMessagePending
        {
            get
            {
                // the unit first: it queues its result messages before it stops being busy
                if (global::OsaClassLibrary.MeasDocInterfaceWrapperOSA.Busy)
                {
                    return true;
                }
                lock (m_MsgQueue)
                {
                    return m_MsgQueue.Count > 0 || m_MsgProcessing;
                }
            }
        }

        /// <summary>
        /// Waits until no asynchronous message waits or runs (false on timeout or when called from the message thread)
        /// </summary>
        public bool WaitMessageIdle(int timeoutMs)
        {
            if (Thread.CurrentThread == m_MsgThread)
            {
                return false;
            }
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (IsMessagePending)
            {
                if (m_MsgThread == null || DateTime.Now > end)
                {
                    return false;
                }
                Thread.Sleep(5);
            }
            return true;
        }

        /// <summary>
        /// Sync: handled on the caller's thread; otherwise queued for the message thread
        /// </summary>
        public virtual ReturnStatus SendMessageToDocument(DocMsg msg)
        {
            if (msg == null)
            {
                return ReturnStatus.RET_FAIL;
            }
            if (!msg.Sync)
            {
                lock (m_MsgQueue)
                {
                    if (m_HoldCount > 0 && Thread.CurrentThread == m_HoldThread)
                    {
                        m_HeldMsgs.Enqueue(msg);
                        return ReturnStatus.RET_SUCCESS;
                    }
                    m_MsgQueue.Enqueue(msg);
                    m_MsgQueueEvent.Set();
                }
                return ReturnStatus.RET_SUCCESS;
            }
            return MessageHandler(msg);
        }

        /// <summary>
        /// While a synchronous message (a remote command) is handled, asynchronous messages that the command's
        /// thread sends to the document wait; ReleaseAsyncMessages queues them in the order sent. What other
        /// threads send (the unit's results, which the command may wait for) goes on to the message thread.
        /// </summary>
        public void HoldAsyncMessages()
        {
            lock (m_MsgQueue)
            {
                m_HoldCount++;
                m_HoldThread = Thread.CurrentThread;
            }
        }

        public void ReleaseAsyncMessages()
        {
            lock (m_MsgQueue)
            {
                if (--m_HoldCount > 0)
                {
                    return;
                }
                while (m_HeldMsgs.Count > 0)
                {
                    m_MsgQueue.Enqueue(m_HeldMsgs.Dequeue());
                }
                m_MsgQueueEvent.Set();
            }
        }

        /// <summary>
        /// Notification from the application manager of the host
        /// </summary>
        public ReturnStatus OnNotifyAppMgr(DocMsg msg)
        {
            return SendMessageToDocument(msg);
        }
        #endregion

        #region Dispatch
        /// <summary>
        /// Dispatches by kind (set → OnSetup, query → OnQery, control → OnControl, system → lifecycle),
        /// then hands the message to every parameter manager
        /// </summary>
        protected virtual ReturnStatus MessageHandler(DocMsg msg)
        {
            if (msg == null)
            {
                return ReturnStatus.RET_FAIL;
            }
            ReturnStatus ret = ReturnStatus.RET_SUCCESS;
            switch (msg.SaDocMsgKind)
            {
                case DocMsgKind.DocMsgKindSetup:
                    ret = OnSetup(msg);
                    break;
                case DocMsgKind.DocMsgKindQuery:
                    ret = OnQery(msg);
                    break;
                case DocMsgKind.DocMsgKindControl:
                    ret = OnControl(msg);
                    break;
                case DocMsgKind.DocMsgKindSystem:
                    ret = SystemHandler(msg);
                    break;
                case DocMsgKind.SA:
                    // the SA parse classes send a parameter setting (ID of a parameter) or a document
                    // command (any other ID: the command classes of OnControl, then the managers) under this kind
                    if (SaParamArray != null && msg.ID >= 0 && msg.ID < SaParamArray.Length && SaParamArray[msg.ID] != null)
                    {
                        ret = OnSetup(msg);
                    }
                    else
                    {
                        ret = OnControl(msg);
                    }
                    break;
                case DocMsgKind.MSG_KIND_DOC2DOC:
                    if (msg.Type == DocMsgType.TYPE_EVENT_PARAM_SET)
                    {
                        // a setting the document asks of itself as an event: queued as a remote setting, so a
                        // command ID goes through its parse class (as the settings OsaRemote.OnParse queues)
                        DocMsg setup = new DocMsg();
                        setup.ID = msg.ID;
                        setup.SaDocMsgKind = DocMsgKind.DocMsgKindSetup;
                        setup.Type = DocMsgType.DocMsgRemote;
                        setup.Sender = SenderName.SEN_REMOTE;
                        setup.Obj = msg.Obj;
                        setup.Sync = false;
                        return SendMessageToDocument(setup);
                    }
                    break;
                default:
                    break;
            }
            if (ret == ReturnStatus.RET_FAIL)
            {
                return ret;
            }
            foreach (BaseParamMgr mgr in ParamMgrs)
            {
                ReturnStatus mret = mgr.MessageHandler(msg);
                if (mret == ReturnStatus.RET_FAIL)
                {
                    ret = mret;
                }
            }
            return ret;
        }

        private ReturnStatus SystemHandler(DocMsg msg)
        {
            switch (msg.Type)
            {
                case DocMsgType.DocMsgSystemBootEnd:
                    return OnBootEnd(msg);
                case DocMsgType.DocMsgSystemPreset:
                    return Preset(msg);
                case DocMsgType.DocMsgSystemSaveParameter:
                    return SaveParameter(msg);
                case DocMsgType.DocMsgSystemLoadParameter:
                    return LoadParameter(msg);
                case DocMsgType.DocMsgSystemLoadLastParameter:
                    return LoadLastParameter(msg);
                case DocMsgType.DocMsgSystemReadyToken:
                    return ReadyToken(msg);
                case DocMsgType.DocMsgSystemAbortToken:
                    return AbortToken(msg);
                case DocMsgType.DocMsgSystemReleaseToken:
                    return ReleaseToken(msg);
                case DocMsgType.DocMsgSystemChangeRemote:
                    return OnChangeRemote(msg);
                case DocMsgType.DocMsgSystemChangeLocal:
                    return OnChangeLocal(msg);
                case DocMsgType.DocMsgSystemChangeMainte:
                    return OnChangeMainte(msg);
                case DocMsgType.DocMsgSystemChangeWndStat:
                    return OnChangeWndStat(msg);
                case DocMsgType.DocMsgSystemCheckHardOption:
                    return OnCheckHardOption(msg);
                case DocMsgType.DocMsgSystemCancelMeasurement:
                    return OnCancelMeasurement(msg);
                case DocMsgType.DocMsgSystemAppTerminate:
                    return AppTerminate(msg);
                default:
                    return ReturnStatus.RET_SUCCESS;
            }
        }

        /// <summary>
        /// Generic setting: range check (out of range is refused), before notifications (may veto), value
        /// </summary>
        protected virtual ReturnStatus OnSetup(DocMsg msg)
        {
            ParamBaseDoc param = GetParam(msg.ID);
            if (param == null)
            {
                return ReturnStatus.RET_FAIL;
            }
            object value = msg.Obj;
            ArrayList list = value as ArrayList;
            if (list != null)
            {
                if (list.Count == 0)
                {
                    return ReturnStatus.RET_FAIL;
                }
                value = list[0];
            }
            RangeErrCode code = param.RangeCheck(msg.ID, ref value);
            if (code != RangeErrCode.RANGE_OK)
            {
                return ReturnStatus.RET_FAIL;
            }
            if (!param.DoBeforeDelegates(value))
            {
                return ReturnStatus.RET_FAIL;
            }
            MsgSource = msg.Type;
            param.BaseValue = value;
            param.ResetLoopCount();
            MsgSource = DocMsgType.DocMsgView;
            return ReturnStatus.RET_SUCCESS;
        }

        /// <summary>
        /// Generic query: the query text of the parameter goes to the remote
        /// </summary>
        protected virtual ReturnStatus OnQery(DocMsg msg)
        {
            ParamBaseDoc param = GetParam(msg.ID);
            if (param == null)
            {
                return ReturnStatus.RET_FAIL;
            }
            if (SaPlatform != null && SaPlatform.Remote != null)
            {
                SaPlatform.Remote.OnAfterQuery(msg, param.GetQryString()[0], ReturnStatus.RET_SUCCESS);
            }
            return ReturnStatus.RET_SUCCESS;
        }

        protected virtual ReturnStatus OnControl(DocMsg msg)
        {
            return ReturnStatus.RET_SUCCESS;
        }

        private ParamBaseDoc GetParam(long id)
        {
            if (SaParamArray == null || id < 0 || id >= SaParamArray.Length)
            {
                return null;
            }
            return SaParamArray[id];
        }
        #endregion

        #region Lifecycle
        protected virtual ReturnStatus OnBootEnd(DocMsg msg)
        {
            return ReturnStatus.RET_SUCCESS;
        }

        protected virtual ReturnStatus AppTerminate(DocMsg msg)
        {
            SaveLastParameter();
            StopMessageThread();
            return ReturnStatus.RET_SUCCESS;
        }

        protected virtual ReturnStatus ReadyToken(DocMsg msg)
        {
            return ReturnStatus.RET_SUCCESS;
        }

        protected virtual ReturnStatus AbortToken(DocMsg msg)
        {
            return ReturnStatus.RET_SUCCESS;
        }

        protected virtual ReturnStatus ReleaseToken(DocMsg msg)
        {
            return ReturnStatus.RET_SUCCESS;
        }

        protected virtual ReturnStatus OnChangeRemote(DocMsg msg)
        {
            if (SaPlatform != null)
            {
                SaPlatform.SetRemoteLocalStatus(RemoteLocalType.RemoteStatus);
            }
            return ReturnStatus.RET_SUCCESS;
        }

        protected virtual ReturnStatus OnChangeLocal(DocMsg msg)
        {
            if (SaPlatform != null)
            {
                SaPlatform.SetRemoteLocalStatus(RemoteLocalType.RC_LOCAL);
            }
            return ReturnStatus.RET_SUCCESS;
        }

        protected virtual ReturnStatus OnChangeMainte(DocMsg msg)
        {
            return ReturnStatus.RET_SUCCESS;
        }

        protected virtual ReturnStatus OnChangeWndStat(DocMsg msg)
        {
            return ReturnStatus.RET_SUCCESS;
        }

        protected virtual ReturnStatus OnCheckHardOption(DocMsg msg)
        {
            return ReturnStatus.RET_SUCCESS;
        }

        protected virtual ReturnStatus OnCancelMeasurement(DocMsg msg)
        {
            return ReturnStatus.RET_SUCCESS;
        }

        /// <summary>
        /// Preset: BeforePreset → every preset parameter to its default → AfterPreset
        /// </summary>
        protected virtual ReturnStatus Preset(DocMsg msg)
        {
            BeforePreset();
            PresetParameters();
            AfterPreset();
            return ReturnStatus.RET_SUCCESS;
        }

        /// <summary>
        /// Sets every preset parameter to its default (notifications are not fired; AfterPreset refreshes)
        /// </summary>
        protected void PresetParameters()
        {
            if (SaParamArray == null)
            {
                return;
            }
            foreach (ParamBaseDoc param in SaParamArray)
            {
                if (param == null || !param.IsPreset)
                {
                    continue;
                }
                ParamBase.PresetState state = param.PresetRecallState;
                param.PresetRecallState = ParamBase.PresetState.NORMAL_RECALL;
                try
                {
                    param.Preset();
                }
                finally
                {
                    param.PresetRecallState = state;
                    param.ResetLoopCount();
                }
            }
        }

        protected virtual void BeforePreset()
        {
            foreach (BaseParamMgr mgr in ParamMgrs)
            {
                mgr.BeforePreset();
            }
        }

        protected virtual void AfterPreset()
        {
            foreach (BaseParamMgr mgr in ParamMgrs)
            {
                mgr.AfterPreset();
            }
        }

        protected virtual void BeforeRecall()
        {
            foreach (BaseParamMgr mgr in ParamMgrs)
            {
                mgr.BeforeRecall();
            }
        }

        protected virtual void AfterRecall()
        {
            foreach (BaseParamMgr mgr in ParamMgrs)
            {
                mgr.AfterRecall();
            }
        }

        /// <summary>
        /// File named by a system message (Obj: file name, or ArrayList whose first item is it)
        /// </summary>
        private string GetMessageFileName(DocMsg msg)
        {
            object obj = msg == null ? null : msg.Obj;
            ArrayList list = obj as ArrayList;
            if (list != null)
            {
                obj = list.Count > 0 ? list[0] : null;
            }
            string name = obj as string;
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            return SaPlatform != null ? SaPlatform.GetUserFilePath(name) : name;
        }

        /// <summary>
        /// Saves the parameters to the file named by the message
        /// </summary>
        protected virtual ReturnStatus SaveParameter(DocMsg msg)
        {
            string file = GetMessageFileName(msg);
            if (file == null)
            {
                return ReturnStatus.RET_FAIL;
            }
            SaveRecall save;
            OnSave(out save);
            if (save == null)
            {
                return ReturnStatus.RET_FAIL;
            }
            return save.Save(file) ? ReturnStatus.RET_SUCCESS : ReturnStatus.RET_FAIL;
        }

        /// <summary>
        /// Recalls the parameters from the file named by the message
        /// </summary>
        protected virtual ReturnStatus LoadParameter(DocMsg msg)
        {
            string file = GetMessageFileName(msg);
            if (file == null || !File.Exists(file))
            {
                return ReturnStatus.RET_FAIL;
            }
            SaveRecall recall;
            OnRecall(out recall);
            if (recall == null)
            {
                return ReturnStatus.RET_FAIL;
            }
            BeforeRecall();
            bool ok = recall.Recall(file);
            if (!ok)
            {
                return OnLoadLastParameterOfRecallFail(msg);
            }
            AfterRecall();
            return ReturnStatus.RET_SUCCESS;
        }

        /// <summary>
        /// Recalls the parameters of the last session; presets when that fails and DoPresetOnLoadLastParameterFailed
        /// </summary>
        protected virtual ReturnStatus LoadLastParameter(DocMsg msg)
        {
            string file = SaPlatform != null ? SaPlatform.LastParamFile : null;
            SaveRecallLastParam last = null;
            bool ok = false;
            if (file != null && File.Exists(file))
            {
                OnGetLastParamClass(out last);
                if (last != null)
                {
                    BeforeRecall();
                    ok = last.Load(file);
                    if (ok)
                    {
                        AfterRecall();
                    }
                }
            }
            if (!ok)
            {
                if (DoPresetOnLoadLastParameterFailed)
                {
                    return Preset(msg != null ? msg : new DocMsg());
                }
                return ReturnStatus.RET_FAIL;
            }
            return ReturnStatus.RET_SUCCESS;
        }

        /// <summary>
        /// Writes the parameters for the next session
        /// </summary>
        protected bool SaveLastParameter()
        {
            string file = SaPlatform != null ? SaPlatform.LastParamFile : null;
            if (file == null)
            {
                return false;
            }
            SaveRecallLastParam last;
            OnGetLastParamClass(out last);
            return last != null && last.Save(file);
        }

        protected virtual ReturnStatus OnLoadLastParameterOfRecallFail(DocMsg msg)
        {
            return LoadLastParameter(msg);
        }

        protected virtual void OnSave(out SaveRecall saveIns)
        {
            saveIns = new SaveRecall(SaPlatform, SaParamArray, SaPlatform != null ? SaPlatform.AppInfo : null);
        }

        protected virtual void OnRecall(out SaveRecall recallIns)
        {
            recallIns = new SaveRecall(SaPlatform, SaParamArray, SaPlatform != null ? SaPlatform.AppInfo : null);
        }

        protected virtual void OnGetLastParamClass(out SaveRecallLastParam ins)
        {
            ins = new SaveRecallLastParam(SaPlatform, SaParamArray, SaPlatform != null ? SaPlatform.AppInfo : null);
        }

        /// <summary>
        /// Whether the message line of the command may be erased
        /// </summary>
        protected virtual bool IsEraseMessageCommandImpl(string szSender, string szCmd, ArrayList aParam)
        {
            return true;
        }
        #endregion
    }
}
