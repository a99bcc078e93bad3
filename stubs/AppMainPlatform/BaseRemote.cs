// Stand-in for the host platform (AppMainPlatform): the remote command parser.
// A command line is split into header and arguments, matched against the RemoteCommandTable rows the
// application hands over (native keyword or SCPI pattern), checked (access, argument count), its
// arguments converted by type, and turned into a DocMsg that goes to the document; query answers come
// back through OnAfterQuery and are written to the platform's response queue.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using OsaClassLibrary;

namespace AppMainPlatform
{
    /// <summary>
    /// Base of the application's remote command parser
    /// </summary>
    public class BaseRemote
    {
        #region Parse results
        /// <summary>OK: dispatch the message</summary>
        public const int PARSE_OK = 0;
        /// <summary>syntax error / unknown header / numeric data error</summary>
        public const int PARSE_SYNTAX_ERROR = 1;
        /// <summary>wrong number of arguments</summary>
        public const int PARSE_COUNT_ERROR = 2;
        /// <summary>bad argument value or unit</summary>
        public const int PARSE_VALUE_ERROR = 3;
        /// <summary>the document refused the command</summary>
        public const int EXECUTION_ERROR = 5;
        /// <summary>not allowed in the current state</summary>
        public const int PARSE_STATE_ERROR = 6;
        /// <summary>handled inside OnParse: no dispatch</summary>
        public const int PARSE_HANDLED = 7;
        /// <summary>a query produced no answer</summary>
        public const int QUERY_ERROR = 8;
        #endregion

        protected Platform m_platForm;
        protected ReturnStatus m_RemoteResult = ReturnStatus.RET_SUCCESS;
        private RemoteCommandTable[] m_CmdTable = new RemoteCommandTable[0];
        private ArrayList m_KillCommonCmd = new ArrayList();
        private bool m_QueryAnswered;
        private int m_ErrorCountAtStart;

        public BaseRemote(Platform platform)
        {
            m_platForm = platform;
            InputCommand = "";
            InputCommandParams = new ArrayList();
            Sender = "";
        }

        /// <summary>
        /// Installs the command table of the application
        /// </summary>
        protected void SetCommandTable(RemoteCommandTable[] table)
        {
            m_CmdTable = table ?? new RemoteCommandTable[0];
        }

        #region Current command
        /// <summary>
        /// Header of the command being executed
        /// </summary>
        public string InputCommand { get; set; }

        /// <summary>
        /// Argument tokens (as received) of the command being executed
        /// </summary>
        public ArrayList InputCommandParams { get; set; }

        /// <summary>
        /// Name of the connection that sent the command
        /// </summary>
        public string Sender { get; set; }

        /// <summary>
        /// Common commands that stop waiting for asynchronous completion
        /// </summary>
        protected ArrayList KillCommonCmd
        {
            get { return m_KillCommonCmd; }
            set { m_KillCommonCmd = value ?? new ArrayList(); }
        }

        /// <summary>
        /// The current command as text (for error messages)
        /// </summary>
        public string GetCommandString()
        {
            StringBuilder sb = new StringBuilder(InputCommand ?? "");
            if (InputCommandParams != null && InputCommandParams.Count > 0)
            {
                sb.Append(' ');
                for (int i = 0; i < InputCommandParams.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(Convert.ToString(InputCommandParams[i], CultureInfo.InvariantCulture));
                }
            }
            return sb.ToString();
        }
        #endregion

        #region Execute
        /// <summary>
        /// Runs one command line (several commands may be separated by ';'); returns 0 or the error code
        /// of the first failing command. Query answers go to Platform.ReadResponse.
        /// </summary>
        public int Execute(string line)
        {
            if (line == null)
            {
                return PARSE_SYNTAX_ERROR;
            }
            int result = 0;
            foreach (string part in SplitCommands(line))
            {
                if (part.Trim().Length == 0)
                {
                    continue;
                }
                int ret = ExecuteCommand(part);
                if (ret != 0 && result == 0)
                {
                    result = ret;
                }
            }
            return result;
        }

        private int ExecuteCommand(string text)
        {
            // commands run one after the other: messages queued by the previous one are finished first
            BaseDocument doc = m_platForm.Document;
            if (doc == null)
            {
                return RunCommand(text);
            }
            doc.WaitMessageIdle(m_platForm.RemoteWaitIdleMs);
            // the document handles the command's own message first: what it queues meanwhile (in OnParse
            // too) runs after it, in the order queued
            doc.HoldAsyncMessages();
            try
            {
                return RunCommand(text);
            }
            finally
            {
                doc.ReleaseAsyncMessages();
            }
        }

        private int RunCommand(string text)
        {
            string cmd;
            ArrayList param;
            m_platForm.ClearScpiErrEvtCode();
            m_ErrorCountAtStart = m_platForm.ErrorLogCount;
            if (!SplitLine(text, out cmd, out param))
            {
                return ReportError(text.Trim(), new ArrayList(), PARSE_SYNTAX_ERROR);
            }
            if (ExecuteCommon(cmd, param))
            {
                return 0;
            }

            InputCommand = cmd;
            InputCommandParams = (ArrayList)param.Clone();
            m_RemoteResult = ReturnStatus.RET_SUCCESS;
            m_QueryAnswered = false;

            DocMsg msg = null;
            RemoteCommandTable tbl;
            int ret;
            try
            {
                ret = OnParse(cmd, param, out msg, out tbl);
            }
            catch (Exception ex)
            {
                m_platForm.OutputEventLog(global::LogWrapperPlatform.EventType.OTHERS, "BaseRemote.OnParse", ex.ToString());
                return ReportError(cmd, InputCommandParams, PARSE_SYNTAX_ERROR);
            }
            if (ret == PARSE_HANDLED)
            {
                return CompleteCommand(cmd, 0);
            }
            if (ret != PARSE_OK || msg == null)
            {
                return ReportError(cmd, InputCommandParams, ret != PARSE_OK ? ret : PARSE_SYNTAX_ERROR);
            }
            if (msg.Obj == null)
            {
                msg.Obj = param;
            }
            if (tbl != null && msg.Obj is ArrayList)
            {
                ret = ConvertParams(tbl, cmd.EndsWith("?"), (ArrayList)msg.Obj);
                if (ret != PARSE_OK)
                {
                    return ReportError(cmd, InputCommandParams, ret);
                }
            }

            ReturnStatus status;
            try
            {
                status = m_platForm.SendToDocument(msg);
            }
            catch (Exception ex)
            {
                m_platForm.OutputEventLog(global::LogWrapperPlatform.EventType.OTHERS, "BaseRemote.Execute", ex.ToString());
                status = ReturnStatus.RET_FAIL;
            }
            if (status == ReturnStatus.RET_FAIL || m_RemoteResult == ReturnStatus.RET_FAIL)
            {
                return ReportError(cmd, InputCommandParams, EXECUTION_ERROR);
            }
            if (msg.SaDocMsgKind == DocMsgKind.DocMsgKindQuery && msg.Sync && !m_QueryAnswered)
            {
                return ReportError(cmd, InputCommandParams, QUERY_ERROR);
            }
            return CompleteCommand(cmd, 0);
        }

        /// <summary>
        /// The platform's own common commands on the registers the application writes: *ESR? reads and
        /// clears the standard event status register (SendESR, SetESR), *CLS clears it, the extended event
        /// status registers (ESR2, ESR3) and the SCPI error/event queue. Other headers go to the command table.
        /// </summary>
        private bool ExecuteCommon(string cmd, ArrayList param)
        {
            if (param.Count != 0)
            {
                return false;
            }
            switch (cmd)
            {
                case "*ESR?":
                    m_platForm.WriteResponse(m_platForm.ReadEsr().ToString(CultureInfo.InvariantCulture) + m_platForm.RemoteTermString);
                    return true;
                case "*CLS":
                    m_platForm.ReadEsr();
                    m_platForm.ESR2 = 0;
                    m_platForm.ESR3 = 0;
                    while (m_platForm.ReadScpiErrorEventCode() != 0)
                    {
                    }
                    return true;
                default:
                    return false;
            }
        }

        private int CompleteCommand(string cmd, int errorCode)
        {
            int esr;
            try
            {
                esr = SetESR(m_platForm, cmd, InputCommandParams, errorCode);
            }
            catch (Exception ex)
            {
                m_platForm.OutputEventLog(global::LogWrapperPlatform.EventType.OTHERS, "BaseRemote.SetESR", ex.ToString());
                esr = errorCode == 0 ? (int)EsrValue.COMPLETE : (int)EsrValue.ERROR;
            }
            if (esr >= 0)
            {
                m_platForm.SendESR(cmd, esr);
            }
            return errorCode;
        }

        private int ReportError(string cmd, ArrayList param, int code)
        {
            if (param != InputCommandParams)
            {
                InputCommand = cmd;
                InputCommandParams = param;
            }
            // the application may have reported a more precise error while parsing or executing
            if (m_platForm.ErrorLogCount == m_ErrorCountAtStart)
            {
                MessageInfo info = new MessageInfo(GetErrorText(code));
                info.strRemoteCommand = GetCommandString();
                m_platForm.SetLastError(info, true);
            }
            if (m_platForm.ScpiErrEvtCode == 0)
            {
                m_platForm.SetScpiErrorEventCode(GetScpiErrorCode(code));
            }
            return CompleteCommand(cmd, code);
        }

        /// <summary>
        /// Message of a parse/execution error
        /// </summary>
        protected virtual string GetErrorText(int code)
        {
            switch (code)
            {
                case PARSE_SYNTAX_ERROR:
                    return "Command error";
                case PARSE_COUNT_ERROR:
                    return "Wrong number of parameters";
                case PARSE_VALUE_ERROR:
                    return "Illegal parameter value";
                case PARSE_STATE_ERROR:
                    return "Settings conflict";
                case QUERY_ERROR:
                    return "Query error";
                default:
                    return "Execution error";
            }
        }

        /// <summary>
        /// SCPI error/event number (positive) of a parse/execution error
        /// </summary>
        protected virtual int GetScpiErrorCode(int code)
        {
            switch (code)
            {
                case PARSE_SYNTAX_ERROR:
                    return 100;
                case PARSE_COUNT_ERROR:
                    return 108;
                case PARSE_VALUE_ERROR:
                    return 224;
                case PARSE_STATE_ERROR:
                    return 221;
                case QUERY_ERROR:
                    return 400;
                default:
                    return 200;
            }
        }

        /// <summary>
        /// ESR value of a finished command (-1: set later by the application)
        /// </summary>
        public virtual int SetESR(Platform platform, string cmd, ArrayList ParamList, int ErrorCode)
        {
            return ErrorCode == 0 ? (int)EsrValue.COMPLETE : (int)EsrValue.ERROR;
        }

        /// <summary>
        /// Splits a line into commands at ';' outside quotes
        /// </summary>
        private static ArrayList SplitCommands(string line)
        {
            ArrayList list = new ArrayList();
            StringBuilder sb = new StringBuilder();
            char quote = '\0';
            foreach (char c in line)
            {
                if (quote != '\0')
                {
                    if (c == quote)
                    {
                        quote = '\0';
                    }
                    sb.Append(c);
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                    sb.Append(c);
                }
                else if (c == ';')
                {
                    list.Add(sb.ToString());
                    sb.Length = 0;
                }
                else
                {
                    sb.Append(c);
                }
            }
            list.Add(sb.ToString());
            return list;
        }

        /// <summary>
        /// Header (upper case) and argument tokens (upper case outside quotes; quotes kept)
        /// </summary>
        private static bool SplitLine(string text, out string cmd, out ArrayList param)
        {
            cmd = null;
            param = new ArrayList();
            string t = text.Trim();
            if (t.Length == 0)
            {
                return false;
            }
            int sp = 0;
            while (sp < t.Length && !char.IsWhiteSpace(t[sp]))
            {
                sp++;
            }
            cmd = t.Substring(0, sp).ToUpperInvariant();
            string rest = t.Substring(sp).Trim();
            if (rest.Length == 0)
            {
                return true;
            }
            StringBuilder sb = new StringBuilder();
            char quote = '\0';
            foreach (char c in rest)
            {
                if (quote != '\0')
                {
                    sb.Append(c);
                    if (c == quote)
                    {
                        quote = '\0';
                    }
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                    sb.Append(c);
                }
                else if (c == ',')
                {
                    param.Add(sb.ToString().Trim());
                    sb.Length = 0;
                }
                else
                {
                    sb.Append(char.ToUpperInvariant(c));
                }
            }
            if (quote != '\0')
            {
                return false;
            }
            param.Add(sb.ToString().Trim());
            foreach (object o in param)
            {
                if (((string)o).Length == 0)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Parse
        /// <summary>
        /// Finds the row of a header (without '?') in the language's table
        /// </summary>
        protected RemoteCommandTable FindCommand(string header, bool scpi, out ArrayList suffixArgs)
        {
            suffixArgs = null;
            foreach (RemoteCommandTable row in m_CmdTable)
            {
                if (scpi)
                {
                    ArrayList args;
                    if (row.ScpiCommand.Length > 0 && row.MatchScpi(header, out args))
                    {
                        suffixArgs = args;
                        return row;
                    }
                }
                else if (row.NativeCommand.Length > 0 && row.NativeCommand == header)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Turns a command into a document message: finds its row (Platform.RmtLangMode: native keyword or
        /// SCPI pattern; a header found only in the other language switches the language when
        /// Platform.AutoLanguage), checks access and argument count, and builds the message with
        /// Obj = param (the tokens; Execute converts them after OnParse: keyword → long, number with
        /// unit → long × mul, string). Returns 0, or 1 syntax, 2 count, 3 value.
        /// </summary>
        protected virtual int OnParse(string cmd, ArrayList param, out DocMsg msg, out RemoteCommandTable cmdTbl)
        {
            msg = null;
            cmdTbl = null;
            if (string.IsNullOrEmpty(cmd))
            {
                return PARSE_SYNTAX_ERROR;
            }
            bool query = cmd.EndsWith("?");
            string header = query ? cmd.Substring(0, cmd.Length - 1) : cmd;

            bool scpi = m_platForm.RmtLangMode == RemoteLanguage.Mode.SCPI;
            ArrayList suffixArgs;
            RemoteCommandTable row = FindCommand(header, scpi, out suffixArgs);
            if (row == null && m_platForm.AutoLanguage)
            {
                row = FindCommand(header, !scpi, out suffixArgs);
                if (row != null)
                {
                    scpi = !scpi;
                    m_platForm.RmtLangMode = scpi ? RemoteLanguage.Mode.SCPI : RemoteLanguage.Mode.Native;
                }
            }
            if (row == null)
            {
                return PARSE_SYNTAX_ERROR;
            }
            cmdTbl = row;

            int access = scpi ? row.ScpiAccess : row.NativeAccess;
            if (query && (access & RemoteCommandTable.ACCESS_QUERY) == 0)
            {
                return PARSE_SYNTAX_ERROR;
            }
            if (!query && (access & RemoteCommandTable.ACCESS_SET) == 0)
            {
                return PARSE_SYNTAX_ERROR;
            }

            if (suffixArgs != null && suffixArgs.Count > 0)
            {
                param.InsertRange(0, suffixArgs);
            }

            int min = query ? row.QueryMin : row.SetMin;
            int max = query ? row.QueryMax : row.SetMax;
            if (param.Count < min || param.Count > max)
            {
                return PARSE_COUNT_ERROR;
            }

            msg = new DocMsg();
            msg.ID = row.ID;
            msg.SaDocMsgKind = query ? DocMsgKind.DocMsgKindQuery : DocMsgKind.DocMsgKindSetup;
            msg.Type = DocMsgType.DocMsgRemote;
            msg.Sender = SenderName.SEN_REMOTE;
            msg.Obj = param;
            msg.Sync = true;
            return PARSE_OK;
        }

        /// <summary>
        /// Converts the arguments in place by the row's definitions once the application's OnParse has
        /// seen them as tokens (it compares keywords as text and replaces raw tokens by values);
        /// an argument the application already replaced by a value is kept
        /// </summary>
        private int ConvertParams(RemoteCommandTable row, bool query, ArrayList param)
        {
            int kind = query ? RemoteCommandParam.KIND_QUERY : RemoteCommandParam.KIND_SET;
            for (int i = 0; i < param.Count; i++)
            {
                RemoteCommandParam def = row.GetParam(kind, i);
                string token = param[i] as string;
                if (def == null || token == null)
                {
                    continue;
                }
                object value;
                int ret = ConvertParam(row, def, token, out value);
                if (ret != PARSE_OK)
                {
                    return ret;
                }
                param[i] = value;
            }
            return PARSE_OK;
        }

        /// <summary>
        /// Converts one argument token by its definition
        /// </summary>
        private int ConvertParam(RemoteCommandTable row, RemoteCommandParam def, string token, out object value)
        {
            value = token;
            switch (def.Type)
            {
                case RemoteCommandParam.TYPE_KEYWORD:
                {
                    string key = Unquote(token).ToUpperInvariant();
                    if (def.StringTable != null)
                    {
                        foreach (RemoteCommandString s in def.StringTable)
                        {
                            if (KeywordMatches(s.Keyword, key))
                            {
                                value = s.Value;
                                return PARSE_OK;
                            }
                        }
                    }
                    return PARSE_VALUE_ERROR;
                }
                case RemoteCommandParam.TYPE_NUMBER:
                {
                    double number;
                    int ret = ParseNumber(row, def, token, out number);
                    if (ret != PARSE_OK)
                    {
                        return ret;
                    }
                    double scaled = number * (def.Multiplier == 0 ? 1 : def.Multiplier);
                    if (scaled > long.MaxValue || scaled < long.MinValue || double.IsNaN(scaled))
                    {
                        return PARSE_VALUE_ERROR;
                    }
                    value = (long)Math.Round(scaled, MidpointRounding.AwayFromZero);
                    return PARSE_OK;
                }
                case RemoteCommandParam.TYPE_STRING:
                {
                    string s = Unquote(token);
                    if (def.Length > 0 && s.Length > def.Length)
                    {
                        return PARSE_VALUE_ERROR;
                    }
                    value = s;
                    return PARSE_OK;
                }
                default:
                    if (def.Length > 0 && token.Length > def.Length)
                    {
                        return PARSE_VALUE_ERROR;
                    }
                    return PARSE_OK;
            }
        }

        /// <summary>
        /// Whether an argument (upper case) names a keyword: its full spelling, or, for a keyword written in
        /// SCPI's long/short notation ("EXTernal"), its short form, the upper-case part ("EXT")
        /// </summary>
        private static bool KeywordMatches(string keyword, string key)
        {
            if (string.Compare(keyword, key, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
            StringBuilder shortForm = new StringBuilder();
            foreach (char c in keyword)
            {
                if (!char.IsLower(c))
                {
                    shortForm.Append(c);
                }
            }
            return shortForm.Length < keyword.Length && string.CompareOrdinal(shortForm.ToString(), key) == 0;
        }

        /// <summary>
        /// Number with an optional unit suffix from the argument's unit table, else the unit check object
        /// </summary>
        private int ParseNumber(RemoteCommandTable row, RemoteCommandParam def, string token, out double number)
        {
            number = 0;
            string t = token.Trim().ToUpperInvariant();
            if (t.Length == 0)
            {
                return PARSE_SYNTAX_ERROR;
            }
            if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return PARSE_OK;
            }
            // unit table: longest matching suffix
            RemoteCommandUnit best = null;
            if (def.UnitTable != null)
            {
                foreach (RemoteCommandUnit u in def.UnitTable)
                {
                    if (u != null && u.Unit.Length > 0 && t.EndsWith(u.Unit) && t.Length > u.Unit.Length
                        && (best == null || u.Unit.Length > best.Unit.Length))
                    {
                        best = u;
                    }
                }
            }
            if (best != null)
            {
                string num = t.Substring(0, t.Length - best.Unit.Length).Trim();
                if (double.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    number *= best.Factor;
                    return PARSE_OK;
                }
                return PARSE_SYNTAX_ERROR;
            }
            BaseUnitCheck check;
            if (GetUnitObject(row.UnitObject, out check) && check != null)
            {
                string converted;
                if (check.Convert(t, out converted)
                    && double.TryParse(converted, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return PARSE_OK;
                }
            }
            // a number followed by an unknown suffix is a unit error, anything else a syntax error
            char c = t[0];
            return (char.IsDigit(c) || c == '-' || c == '+' || c == '.') ? PARSE_VALUE_ERROR : PARSE_SYNTAX_ERROR;
        }

        private static string Unquote(string token)
        {
            if (token.Length >= 2 && (token[0] == '"' || token[0] == '\'') && token[token.Length - 1] == token[0])
            {
                return token.Substring(1, token.Length - 2);
            }
            return token;
        }

        /// <summary>
        /// Unit check object for a unit object number
        /// </summary>
        protected virtual bool GetUnitObject(int nUnit, out BaseUnitCheck UnitCheck)
        {
            UnitCheck = new BaseUnitCheck(nUnit);
            return true;
        }

        /// <summary>
        /// Unit table of numeric arguments: plain numbers need no entry; the application's units (AddTbl) follow
        /// </summary>
        protected virtual RemoteCommandUnit[] GetCommonParamUnit(ParamUnit nType, RemoteCommandUnit[] AddTbl)
        {
            ArrayList list = new ArrayList();
            if (AddTbl != null)
            {
                list.AddRange(AddTbl);
            }
            return (RemoteCommandUnit[])list.ToArray(typeof(RemoteCommandUnit));
        }
        #endregion

        #region Query answers
        /// <summary>
        /// Query answer of the document: on success the text plus Platform.RemoteTermString goes to the
        /// platform's response queue; a failure is reported as execution error
        /// </summary>
        public void OnAfterQuery(DocMsg msg, string result, ReturnStatus status)
        {
            if (status == ReturnStatus.RET_SUCCESS)
            {
                m_QueryAnswered = true;
                m_platForm.WriteResponse((result ?? "") + m_platForm.RemoteTermString);
            }
            else
            {
                m_RemoteResult = ReturnStatus.RET_FAIL;
            }
        }

        /// <summary>
        /// Keyword of a value: the first keyword with that value in the argument nParamIndex of a row with the ID
        /// </summary>
        public string GetCmdParamString(long id, string index, int nParamIndex)
        {
            long value;
            if (!long.TryParse(index, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return index;
            }
            foreach (RemoteCommandTable row in m_CmdTable)
            {
                if (row.ID != id)
                {
                    continue;
                }
                RemoteCommandParam def = row.GetParam(RemoteCommandParam.KIND_SET, nParamIndex);
                if (def == null || def.StringTable == null)
                {
                    def = row.GetParam(RemoteCommandParam.KIND_QUERY, nParamIndex);
                }
                if (def == null || def.StringTable == null)
                {
                    continue;
                }
                foreach (RemoteCommandString s in def.StringTable)
                {
                    if (s.Value == value)
                    {
                        return s.Keyword;
                    }
                }
            }
            return index;
        }
        #endregion
    }
}
