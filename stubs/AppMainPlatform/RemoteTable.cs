// Stand-in for the host platform (AppMainPlatform): remote command table rows, their argument
// definitions, keyword and unit tables, the remote language modes and the unit check base.
using System;
using System.Collections;
using System.Globalization;

namespace AppMainPlatform
{
    /// <summary>
    /// Remote languages (spellings of one language share a value)
    /// </summary>
    public class RemoteLanguage
    {
        public enum Mode
        {
            // native (GP-IB classic) commands
            Native = 0,
            GP_IB = 0,
            LangOSA = 0,
            LANG_NATIVE = 0,
            Classic = 0,
            // the variants' names of the native language: each file tests "!= X" before its SCPI
            // branch (reading m_ScpiCmdString) or "== X" before its native one
            NO_REMOTE = 0,
            Local = 0,
            RTSA = 0,
            SPA_Mode = 0,
            JSCPI = 0,
            ENGLISH_MODE = 0,
            English = 0,
            RENDALOR = 0,
            SKY = 0,
            m_MODE_SD = 0,
            FS = 0,
            // SCPI
            SCPI = 1,
            LangSCPI = 1,
            LANG_SCPI = 1,
            Scpi = 1,
            // the variants' names of SCPI: "== X" before the SCPI branch
            JAPANESE_MODE = 1,
            FORCE_SYNC_REMOTE = 1,
            SpecLatter = 1,
        }
    }

    /// <summary>
    /// One command of the remote command table
    /// </summary>
    public class RemoteCommandTable
    {
        /// <summary>
        /// Access: query allowed
        /// </summary>
        public const int ACCESS_QUERY = 1;
        /// <summary>
        /// Access: setting / execution allowed
        /// </summary>
        public const int ACCESS_SET = 2;

        /// <param name="nativeCmd">native keyword ("" for SCPI-only rows)</param>
        /// <param name="scpiCmd">SCPI header pattern ("" for native-only rows)</param>
        /// <param name="id">message ID</param>
        /// <param name="nativeAccess">native access: 1 query, 2 set, 3 both</param>
        /// <param name="scpiAccess">SCPI access: 1 query, 2 set, 3 both</param>
        /// <param name="queryMin">minimum number of query arguments</param>
        /// <param name="queryMax">maximum number of query arguments</param>
        /// <param name="setMin">minimum number of set arguments</param>
        /// <param name="setMax">maximum number of set arguments</param>
        /// <param name="unitObject">unit check object number (GetUnitObject)</param>
        /// <param name="option">reserved</param>
        /// <param name="param">argument definitions (null: none)</param>
        public RemoteCommandTable(string nativeCmd, string scpiCmd, long id, int nativeAccess, int scpiAccess,
            int queryMin, int queryMax, int setMin, int setMax, int unitObject, int option, RemoteCommandParam[] param)
        {
            NativeCommand = nativeCmd ?? "";
            ScpiCommand = scpiCmd ?? "";
            ID = id;
            NativeAccess = nativeAccess;
            ScpiAccess = scpiAccess;
            QueryMin = queryMin;
            QueryMax = queryMax;
            SetMin = setMin;
            SetMax = setMax;
            UnitObject = unitObject;
            Option = option;
            Params = param ?? new RemoteCommandParam[0];
            m_ScpiPattern = ScpiPattern.Parse(ScpiCommand);
        }

        public string NativeCommand { get; private set; }
        public string ScpiCommand { get; private set; }
        public long ID { get; private set; }
        public int NativeAccess { get; private set; }
        public int ScpiAccess { get; private set; }
        public int QueryMin { get; private set; }
        public int QueryMax { get; private set; }
        public int SetMin { get; private set; }
        public int SetMax { get; private set; }
        public int UnitObject { get; private set; }
        public int Option { get; private set; }
        public RemoteCommandParam[] Params { get; private set; }

        private ScpiPattern m_ScpiPattern;

        /// <summary>
        /// Argument definition of kind (0 set, 1 query) at an index (null: none)
        /// </summary>
        public RemoteCommandParam GetParam(int kind, int index)
        {
            foreach (RemoteCommandParam p in Params)
            {
                if (p.Kind == kind && p.Index == index)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches a SCPI header (without '?'); suffix values taken from the header are returned in front
        /// </summary>
        public bool MatchScpi(string header, out ArrayList suffixArgs)
        {
            suffixArgs = null;
            if (m_ScpiPattern == null)
            {
                return false;
            }
            return m_ScpiPattern.Match(header, out suffixArgs);
        }

        public override string ToString()
        {
            return (NativeCommand.Length > 0 ? NativeCommand : ScpiCommand) + " (" + ID + ")";
        }
    }

    /// <summary>
    /// SCPI header pattern: nodes separated by ':', "[...]" optional, upper case = short form,
    /// "&lt;[1]|2&gt;" numeric suffix choices with the default in brackets
    /// </summary>
    internal class ScpiPattern
    {
        private class Node
        {
            public string Short;
            public string Long;
            public string[] Suffixes;     // null: no suffix
            public string DefaultSuffix;
            public bool Optional;
            public int Group;             // nodes of one [...] share a group number (0: required)
        }

        private Node[] m_Nodes;

        public static ScpiPattern Parse(string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return null;
            }
            ArrayList nodes = new ArrayList();
            int depth = 0;
            int group = 0;
            int currentGroup = 0;
            int i = 0;
            while (i < pattern.Length)
            {
                char c = pattern[i];
                if (c == '[')
                {
                    if (depth == 0)
                    {
                        group++;
                        currentGroup = group;
                    }
                    depth++;
                    i++;
                    continue;
                }
                if (c == ']')
                {
                    depth--;
                    if (depth == 0)
                    {
                        currentGroup = 0;
                    }
                    i++;
                    continue;
                }
                if (c == ':')
                {
                    i++;
                    continue;
                }
                int start = i;
                while (i < pattern.Length && (char.IsLetterOrDigit(pattern[i]) || pattern[i] == '_' || pattern[i] == '*'))
                {
                    i++;
                }
                if (i == start)
                {
                    i++;
                    continue;
                }
                string word = pattern.Substring(start, i - start);
                Node node = new Node();
                node.Long = word.ToUpperInvariant();
                string shortForm = "";
                foreach (char w in word)
                {
                    if (char.IsUpper(w) || char.IsDigit(w) || w == '_' || w == '*')
                    {
                        shortForm += w;
                    }
                }
                node.Short = shortForm.Length > 0 ? shortForm : node.Long;
                node.Optional = currentGroup != 0;
                node.Group = currentGroup;
                if (i < pattern.Length && pattern[i] == '<')
                {
                    int end = pattern.IndexOf('>', i);
                    string spec = pattern.Substring(i + 1, end - i - 1);
                    ArrayList choices = new ArrayList();
                    foreach (string part in spec.Split('|'))
                    {
                        string choice = part.Trim();
                        if (choice.StartsWith("[") && choice.EndsWith("]"))
                        {
                            choice = choice.Substring(1, choice.Length - 2);
                            node.DefaultSuffix = choice;
                        }
                        choices.Add(choice);
                    }
                    node.Suffixes = (string[])choices.ToArray(typeof(string));
                    i = end + 1;
                }
                nodes.Add(node);
            }
            ScpiPattern p = new ScpiPattern();
            p.m_Nodes = (Node[])nodes.ToArray(typeof(Node));
            return p;
        }

        public bool Match(string header, out ArrayList suffixArgs)
        {
            suffixArgs = null;
            string h = header.Trim().ToUpperInvariant();
            if (h.StartsWith(":"))
            {
                h = h.Substring(1);
            }
            if (h.Length == 0)
            {
                return false;
            }
            string[] parts = h.Split(':');
            ArrayList args = new ArrayList();
            if (MatchFrom(0, parts, 0, args))
            {
                suffixArgs = args;
                return true;
            }
            return false;
        }

        private bool MatchFrom(int ni, string[] parts, int pi, ArrayList args)
        {
            if (ni == m_Nodes.Length)
            {
                return pi == parts.Length;
            }
            Node node = m_Nodes[ni];
            if (node.Optional)
            {
                // skip the whole optional group
                int next = ni;
                while (next < m_Nodes.Length && m_Nodes[next].Group == node.Group)
                {
                    next++;
                }
                int mark = args.Count;
                if (pi < parts.Length && MatchNode(node, parts[pi], args) && MatchFrom(ni + 1, parts, pi + 1, args))
                {
                    return true;
                }
                RemoveFrom(args, mark);
                if (ni == 0 || m_Nodes[ni - 1].Group != node.Group)
                {
                    AddDefaults(ni, next, args);
                    if (MatchFrom(next, parts, pi, args))
                    {
                        return true;
                    }
                    RemoveFrom(args, mark);
                }
                return false;
            }
            if (pi >= parts.Length)
            {
                return false;
            }
            int count = args.Count;
            if (MatchNode(node, parts[pi], args) && MatchFrom(ni + 1, parts, pi + 1, args))
            {
                return true;
            }
            RemoveFrom(args, count);
            return false;
        }

        private void AddDefaults(int from, int to, ArrayList args)
        {
            for (int k = from; k < to; k++)
            {
                if (m_Nodes[k].Suffixes != null && m_Nodes[k].DefaultSuffix != null)
                {
                    args.Add(m_Nodes[k].DefaultSuffix);
                }
            }
        }

        private static void RemoveFrom(ArrayList args, int count)
        {
            while (args.Count > count)
            {
                args.RemoveAt(args.Count - 1);
            }
        }

        private static bool MatchNode(Node node, string part, ArrayList args)
        {
            string word = part;
            string suffix = "";
            if (node.Suffixes != null)
            {
                int end = word.Length;
                while (end > 0 && char.IsDigit(word[end - 1]))
                {
                    end--;
                }
                suffix = word.Substring(end);
                word = word.Substring(0, end);
            }
            if (word != node.Short && word != node.Long)
            {
                return false;
            }
            if (node.Suffixes == null)
            {
                return true;
            }
            if (suffix.Length == 0)
            {
                if (node.DefaultSuffix == null)
                {
                    return false;
                }
                args.Add(node.DefaultSuffix);
                return true;
            }
            foreach (string s in node.Suffixes)
            {
                if (s == suffix)
                {
                    args.Add(suffix);
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Definition of one argument of a command
    /// </summary>
    public class RemoteCommandParam
    {
        public const int KIND_SET = 0;
        public const int KIND_QUERY = 1;

        public const int TYPE_KEYWORD = 0;
        public const int TYPE_NUMBER = 1;
        public const int TYPE_STRING = 2;

        /// <param name="kind">0: set argument, 1: query argument</param>
        /// <param name="index">position of the argument</param>
        /// <param name="type">0 keyword, 1 number with unit, 2 string, 4 raw token</param>
        /// <param name="strTbl">keywords (type 0)</param>
        /// <param name="unitTbl">units (type 1)</param>
        /// <param name="len">maximum length (type 2, 4; 0: any)</param>
        /// <param name="mul">multiplier to the long value (type 1)</param>
        public RemoteCommandParam(int kind, int index, int type, RemoteCommandString[] strTbl, RemoteCommandUnit[] unitTbl, int len, long mul)
        {
            Kind = kind;
            Index = index;
            Type = type;
            StringTable = strTbl;
            UnitTable = unitTbl;
            Length = len;
            Multiplier = mul;
        }

        public int Kind { get; private set; }
        public int Index { get; private set; }
        public int Type { get; private set; }
        public RemoteCommandString[] StringTable { get; private set; }
        public RemoteCommandUnit[] UnitTable { get; private set; }
        public int Length { get; private set; }
        public long Multiplier { get; private set; }
    }

    /// <summary>
    /// One accepted keyword of an argument and its value
    /// </summary>
    public class RemoteCommandString
    {
        public enum CastType
        {
            None = 0,
            Output,
        }

        public RemoteCommandString(string keyword, long value)
            : this(keyword, value, CastType.None, true)
        {
        }

        /// <param name="keyword">accepted spelling</param>
        /// <param name="value">value</param>
        /// <param name="cast">cast type</param>
        /// <param name="enable">flag of the cast</param>
        public RemoteCommandString(string keyword, long value, CastType cast, bool enable)
        {
            Keyword = keyword ?? "";
            Value = value;
            Cast = cast;
            CastEnable = enable;
        }

        public string Keyword { get; private set; }
        public long Value { get; private set; }
        public CastType Cast { get; private set; }
        public bool CastEnable { get; private set; }
    }

    /// <summary>
    /// One unit suffix of a numeric argument and its factor to the argument's base unit
    /// </summary>
    public class RemoteCommandUnit
    {
        public RemoteCommandUnit(string unit, double factor)
        {
            Unit = (unit ?? "").ToUpperInvariant();
            Factor = factor;
        }

        public string Unit { get; private set; }
        public double Factor { get; private set; }
    }

    /// <summary>
    /// Unit check of numeric arguments: accepted units and figure units (prefixes); converts a value text
    /// </summary>
    public class BaseUnitCheck
    {
        public ArrayList UseUnit;
        public ArrayList UseFigureUnit;

        public BaseUnitCheck(int opt)
        {
            Initialize(opt);
        }

        /// <summary>
        /// Declares the accepted units and figure units; the base accepts plain numbers
        /// </summary>
        protected virtual void Initialize(int opt)
        {
            UseUnit = new ArrayList();
            UseUnit.Add("");
            UseFigureUnit = new ArrayList();
            UseFigureUnit.Add("");
        }

        /// <summary>
        /// Scales a value text for its unit and figure unit (index in UseFigureUnit)
        /// </summary>
        protected virtual bool OnConvertFigureUnit(ref string szValue, string szUnit, int nFigureUnit)
        {
            decimal conv;
            if (!decimal.TryParse(szValue, NumberStyles.Float, CultureInfo.InvariantCulture, out conv))
            {
                return false;
            }
            if (szUnit != "" || nFigureUnit != 0)
            {
                return false;
            }
            szValue = conv.ToString(CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>
        /// Splits "number figure unit" and converts the number; false when unit or number is not accepted
        /// </summary>
        public bool Convert(string text, out string value)
        {
            value = null;
            if (text == null)
            {
                return false;
            }
            string t = text.Trim().ToUpperInvariant();
            // longest unit + figure unit suffix first
            string bestNumber = null;
            string bestUnit = null;
            int bestFigure = -1;
            int bestLen = -1;
            for (int u = 0; u < UseUnit.Count; u++)
            {
                string unit = ((string)UseUnit[u]).ToUpperInvariant();
                for (int f = 0; f < UseFigureUnit.Count; f++)
                {
                    string fig = ((string)UseFigureUnit[f]).ToUpperInvariant();
                    string suffix = fig + unit;
                    if (suffix.Length > bestLen && t.EndsWith(suffix) && t.Length > suffix.Length)
                    {
                        bestLen = suffix.Length;
                        bestNumber = t.Substring(0, t.Length - suffix.Length);
                        bestUnit = (string)UseUnit[u];
                        bestFigure = f;
                    }
                }
            }
            if (bestNumber == null)
            {
                return false;
            }
            string number = bestNumber.Trim();
            if (!OnConvertFigureUnit(ref number, bestUnit, bestFigure))
            {
                return false;
            }
            value = number;
            return true;
        }
    }
}
