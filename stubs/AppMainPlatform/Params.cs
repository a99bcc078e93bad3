// Stand-in for the host platform (AppMainPlatform): document parameters.
// ParamBase holds a value with before notifications (may veto) and after notifications (fire when the
// value changes); ParamBaseDoc adds ID, titles, default, range check, save/recall and query text;
// DocParamLimited, the base of the next two, keeps a long within Min..Max; DocParamNum holds a long in
// resolution units (Value limits to Min..Max); DocParamList holds an item index;
// DocParamListUnique adds per-item enable flags.
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace AppMainPlatform
{
    /// <summary>
    /// Base of every parameter: a value and its notifications
    /// </summary>
    public class ParamBase
    {
        /// <summary>
        /// State of a parameter while preset/recall writes it
        /// </summary>
        public enum PresetState
        {
            OFF = 0,
            NORMAL_RECALL,
        }

        /// <summary>
        /// Deepest nesting of after notifications of one parameter
        /// </summary>
        public const int DEFAULT_LOOP_MAX = 4;

        protected object m_Value;
        private ArrayList m_AfterList = new ArrayList();
        private ArrayList m_BeforeList = new ArrayList();
        private int m_LoopCount = 0;

        public ParamBase()
        {
            EnableDelegate = true;
            PresetRecallState = PresetState.OFF;
        }

        /// <summary>
        /// ID handed to the notifications
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// false suppresses before and after notifications
        /// </summary>
        public bool EnableDelegate { get; set; }

        /// <summary>
        /// NORMAL_RECALL suppresses after notifications (recall fires them itself)
        /// </summary>
        public PresetState PresetRecallState { get; set; }

        /// <summary>
        /// The value; assigning a different value fires the after notifications
        /// </summary>
        public virtual object BaseValue
        {
            get { return m_Value; }
            set { SetValue(NormalizeValue(value)); }
        }

        /// <summary>
        /// Converts a value to the stored representation
        /// </summary>
        protected virtual object NormalizeValue(object value)
        {
            return value;
        }

        /// <summary>
        /// Stores a value and fires the after notifications when it changed
        /// </summary>
        protected void SetValue(object value)
        {
            bool changed = !ValueEquals(m_Value, value);
            m_Value = value;
            if (changed && PresetRecallState != PresetState.NORMAL_RECALL)
            {
                FireAfterDelegates();
            }
        }

        protected static bool ValueEquals(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null && b == null;
            }
            if (a is Array && b is Array)
            {
                Array x = (Array)a;
                Array y = (Array)b;
                if (x.Length != y.Length)
                {
                    return false;
                }
                for (int i = 0; i < x.Length; i++)
                {
                    if (!ValueEquals(x.GetValue(i), y.GetValue(i)))
                    {
                        return false;
                    }
                }
                return true;
            }
            return a.Equals(b);
        }

        public void AddAfterNotification(AfterFuncDelegate func)
        {
            if (func != null)
            {
                m_AfterList.Add(func);
            }
        }

        public void SubtractAfterNotification(AfterFuncDelegate func)
        {
            for (int i = m_AfterList.Count - 1; i >= 0; i--)
            {
                if (((AfterFuncDelegate)m_AfterList[i]).Equals(func))
                {
                    m_AfterList.RemoveAt(i);
                    break;
                }
            }
        }

        public void AddBeforeNotification(BeforeFuncDelegate func)
        {
            if (func != null)
            {
                m_BeforeList.Add(func);
            }
        }

        /// <summary>
        /// Asks every before notification; false when one of them vetoes the new value
        /// </summary>
        public bool DoBeforeDelegates(object newValue)
        {
            if (!EnableDelegate)
            {
                return true;
            }
            object value;
            try
            {
                value = NormalizeValue(newValue);
            }
            catch (Exception)
            {
                value = newValue;
            }
            BeforeFuncDelegate[] list = (BeforeFuncDelegate[])m_BeforeList.ToArray(typeof(BeforeFuncDelegate));
            foreach (BeforeFuncDelegate func in list)
            {
                if (!func(ID, value))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fires every after notification with the current value
        /// </summary>
        public void DoAfterDelegates()
        {
            FireAfterDelegates();
        }

        private void FireAfterDelegates()
        {
            if (!EnableDelegate || m_LoopCount >= DEFAULT_LOOP_MAX)
            {
                return;
            }
            m_LoopCount++;
            try
            {
                AfterFuncDelegate[] list = (AfterFuncDelegate[])m_AfterList.ToArray(typeof(AfterFuncDelegate));
                foreach (AfterFuncDelegate func in list)
                {
                    func(ID, m_Value);
                }
            }
            finally
            {
                if (m_LoopCount > 0)
                {
                    m_LoopCount--;
                }
            }
        }

        /// <summary>
        /// Clears the nesting counter of the after notifications
        /// </summary>
        public void ResetLoopCount()
        {
            m_LoopCount = 0;
        }
    }

    /// <summary>
    /// Document parameter: an element of the document's parameter table
    /// </summary>
    public class ParamBaseDoc : ParamBase
    {
        /// <summary>
        /// Element name used by save/recall files
        /// </summary>
        public const string SAVE_ELEMENT = "Param";

        private object m_Default;
        private bool m_DefaultSet = false;

        /// <param name="id">parameter ID (index in the parameter table)</param>
        /// <param name="title">title (also the save title)</param>
        /// <param name="isSave">true: written by save</param>
        /// <param name="isPreset">true: reset to its default by preset</param>
        public ParamBaseDoc(long id, string title, bool isSave, bool isPreset)
        {
            ID = id;
            strTitle = title;
            strSaveTitle = title;
            IsSave = isSave;
            IsPreset = isPreset;
            Enabled = true;
        }

        public string strTitle;
        public string strSaveTitle;

        public bool IsSave { get; set; }
        public bool IsPreset { get; set; }

        /// <summary>
        /// false: the parameter is not settable in the current state (for the view)
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Default value (preset); when never given, the first value assigned
        /// </summary>
        public virtual object BaseDefault
        {
            get { return m_Default; }
            set
            {
                m_Default = NormalizeValue(value);
                m_DefaultSet = true;
            }
        }

        /// <summary>
        /// The value; the first value assigned becomes the default unless one was given
        /// </summary>
        public override object BaseValue
        {
            get { return base.BaseValue; }
            set
            {
                if (!m_DefaultSet)
                {
                    m_Default = CloneValue(NormalizeValue(value));
                    m_DefaultSet = true;
                }
                base.BaseValue = value;
            }
        }

        public virtual object ObjMin
        {
            get { return null; }
        }

        public virtual object ObjMax
        {
            get { return null; }
        }

        /// <summary>
        /// Value as long (numeric and list parameters)
        /// </summary>
        public virtual long Value
        {
            get { return m_Value == null ? 0 : Convert.ToInt64(m_Value, CultureInfo.InvariantCulture); }
            set { BaseValue = value; }
        }

        /// <summary>
        /// Sets the default value and takes it as value
        /// </summary>
        public void SetDefault(object value)
        {
            BaseDefault = value;
            m_Value = CloneValue(m_Default);
        }

        /// <summary>
        /// Takes the default value (with after notifications)
        /// </summary>
        public virtual void Preset()
        {
            if (m_Default != null)
            {
                BaseValue = CloneValue(m_Default);
            }
        }

        protected static object CloneValue(object value)
        {
            if (value is Array)
            {
                return ((Array)value).Clone();
            }
            return value;
        }

        /// <summary>
        /// Checks a new value; converts it to the stored representation
        /// </summary>
        public virtual RangeErrCode RangeCheck(long id, ref object value)
        {
            try
            {
                value = NormalizeValue(value);
            }
            catch (Exception)
            {
                return RangeErrCode.Error_CONVERT;
            }
            return RangeErrCode.RANGE_OK;
        }

        public RangeErrCode RangeCheck(long id, object value)
        {
            object tmp = value;
            return RangeCheck(id, ref tmp);
        }

        /// <summary>
        /// Query text of the current value
        /// </summary>
        public virtual string[] GetQryString()
        {
            return new string[] { ValueToText(m_Value) };
        }

        protected static string ValueToText(object value)
        {
            if (value == null)
            {
                return "";
            }
            if (value is Array)
            {
                ArrayList list = new ArrayList();
                foreach (object o in (Array)value)
                {
                    list.Add(ValueToText(o));
                }
                return string.Join(",", (string[])list.ToArray(typeof(string)));
            }
            if (value is IFormattable)
            {
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }

        /// <summary>
        /// Text written by save
        /// </summary>
        public virtual string GetSaveString()
        {
            return ValueToText(m_Value);
        }

        /// <summary>
        /// Writes the parameter as &lt;Param Name=".." Value=".."/&gt;
        /// </summary>
        public virtual void SavePrameter(XmlTextWriter writer, bool saveType)
        {
            if (writer == null || string.IsNullOrEmpty(strSaveTitle))
            {
                return;
            }
            writer.WriteStartElement(SAVE_ELEMENT);
            writer.WriteAttributeString("Name", strSaveTitle);
            writer.WriteAttributeString("Value", GetSaveString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the value written by SavePrameter
        /// </summary>
        public virtual bool RecallParameter(string name, string value)
        {
            if (value == null)
            {
                return false;
            }
            try
            {
                object current = m_Value != null ? m_Value : m_Default;
                object newValue;
                if (current == null || current is string)
                {
                    newValue = value;
                }
                else if (current is Array)
                {
                    Type elem = current.GetType().GetElementType();
                    string[] items = value.Length == 0 ? new string[0] : value.Split(',');
                    Array arr = Array.CreateInstance(elem, items.Length);
                    for (int i = 0; i < items.Length; i++)
                    {
                        arr.SetValue(Convert.ChangeType(items[i], elem, CultureInfo.InvariantCulture), i);
                    }
                    newValue = arr;
                }
                else if (current is Enum)
                {
                    newValue = Enum.Parse(current.GetType(), value);
                }
                else
                {
                    newValue = Convert.ChangeType(value, current.GetType(), CultureInfo.InvariantCulture);
                }
                BaseValue = newValue;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override string ToString()
        {
            return strTitle + "(" + ID + ")=" + ValueToText(m_Value);
        }
    }

    /// <summary>
    /// Long-valued parameter limited to Min..Max (base of the numeric and list parameters)
    /// </summary>
    public class DocParamLimited : ParamBaseDoc
    {
        protected long m_Min;
        protected long m_Max;

        public DocParamLimited(long id, string title, bool isSave, bool isPreset)
            : base(id, title, isSave, isPreset)
        {
        }

        public long Min
        {
            get { return m_Min; }
            set { m_Min = value; }
        }

        public long Max
        {
            get { return m_Max; }
            set { m_Max = value; }
        }

        public override object ObjMin
        {
            get { return m_Min; }
        }

        public override object ObjMax
        {
            get { return m_Max; }
        }

        /// <summary>
        /// Converts a new value to long; RANGE_NG_MIN / RANGE_NG_MAX when it is outside Min..Max
        /// </summary>
        public override RangeErrCode RangeCheck(long id, ref object value)
        {
            long v;
            try
            {
                v = (long)NormalizeValue(value);
            }
            catch (Exception)
            {
                return RangeErrCode.Error_CONVERT;
            }
            value = v;
            if (v < m_Min)
            {
                return RangeErrCode.RANGE_NG_MIN;
            }
            if (v > m_Max)
            {
                return RangeErrCode.RANGE_NG_MAX;
            }
            return RangeErrCode.RANGE_OK;
        }
    }

    /// <summary>
    /// Numeric parameter: long value in resolution units (physical value = Value / Resolution)
    /// </summary>
    public class DocParamNum : DocParamLimited
    {
        private long m_Resolution = 1;

        public DocParamNum(long id, string title, bool isSave, bool isPreset)
            : base(id, title, isSave, isPreset)
        {
            m_Min = long.MinValue;
            m_Max = long.MaxValue;
            m_Value = 0L;
            Unit = "";
        }

        /// <param name="min">minimum in resolution units</param>
        /// <param name="max">maximum in resolution units</param>
        /// <param name="defaultValue">default in resolution units</param>
        /// <param name="resolution">units per 1 of the physical value (100: 0.01 steps)</param>
        /// <param name="unit">unit text</param>
        public DocParamNum(long id, string title, long min, long max, long defaultValue, long resolution, string unit)
            : this(id, title, true, true)
        {
            m_Min = min;
            m_Max = max;
            Resolution = resolution;
            Unit = unit ?? "";
            SetDefault(defaultValue);
        }

        public string Unit { get; set; }

        public long Resolution
        {
            get { return m_Resolution; }
            set { m_Resolution = value <= 0 ? 1 : value; }
        }

        /// <summary>
        /// Default in resolution units
        /// </summary>
        public long paramDefault
        {
            get { return BaseDefault == null ? 0 : (long)BaseDefault; }
            set { BaseDefault = value; }
        }

        /// <summary>
        /// The value in resolution units; a value outside Min..Max is limited to it
        /// (the correction ParameterRangeCheck makes for a PARAM_RANGE check, which command classes set through here)
        /// </summary>
        public override long Value
        {
            get { return m_Value == null ? 0 : (long)m_Value; }
            set { BaseValue = Math.Min(Math.Max(value, m_Min), m_Max); }
        }

        protected override object NormalizeValue(object value)
        {
            if (value == null)
            {
                return 0L;
            }
            if (value is long)
            {
                return value;
            }
            if (value is double || value is float || value is decimal)
            {
                return (long)Math.Round(Convert.ToDouble(value, CultureInfo.InvariantCulture), MidpointRounding.AwayFromZero);
            }
            if (value is string)
            {
                return ParseText((string)value);
            }
            if (value is ArrayList && ((ArrayList)value).Count > 0)
            {
                return NormalizeValue(((ArrayList)value)[0]);
            }
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Physical value text → resolution units
        /// </summary>
        private long ParseText(string text)
        {
            double d = double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
            return (long)Math.Round(d * m_Resolution, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Digits after the decimal point given by the resolution
        /// </summary>
        public int Decimals
        {
            get
            {
                int digits = 0;
                long r = m_Resolution;
                while (r >= 10)
                {
                    r /= 10;
                    digits++;
                }
                return digits;
            }
        }

        public string FormatValue(long value)
        {
            if (m_Resolution == 1)
            {
                return value.ToString(CultureInfo.InvariantCulture);
            }
            decimal d = (decimal)value / m_Resolution;
            return d.ToString("F" + Decimals, CultureInfo.InvariantCulture);
        }

        public override string[] GetQryString()
        {
            return new string[] { FormatValue(Value) };
        }

        public override string GetSaveString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        public override bool RecallParameter(string name, string value)
        {
            long v;
            if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
            {
                return false;
            }
            // a recalled value is limited to the current range
            BaseValue = Math.Min(Math.Max(v, m_Min), m_Max);
            return true;
        }

        public override string ToString()
        {
            return strTitle + "(" + ID + ")=" + FormatValue(Value) + Unit;
        }
    }

    /// <summary>
    /// List parameter: the value is the index of the selected item
    /// </summary>
    public class DocParamList : DocParamLimited
    {
        protected string[] m_Items;

        public DocParamList(long id, string title, bool isSave, bool isPreset)
            : base(id, title, isSave, isPreset)
        {
            m_Items = new string[0];
            m_Min = 0;
            m_Max = long.MaxValue;
            m_Value = 0L;
        }

        /// <param name="items">item texts; the value is an index into them</param>
        /// <param name="defaultIndex">default index</param>
        public DocParamList(long id, string title, string[] items, long defaultIndex)
            : this(id, title, true, true)
        {
            SetItems(items);
            SetDefault(defaultIndex);
        }

        public virtual void SetItems(string[] items)
        {
            m_Items = items ?? new string[0];
            m_Min = 0;
            m_Max = m_Items.Length > 0 ? m_Items.Length - 1 : long.MaxValue;
        }

        public override long Value
        {
            get { return m_Value == null ? 0 : (long)m_Value; }
            set { BaseValue = value; }
        }

        protected override object NormalizeValue(object value)
        {
            if (value == null)
            {
                return 0L;
            }
            if (value is long)
            {
                return value;
            }
            if (value is string)
            {
                string text = ((string)value).Trim();
                for (int i = 0; i < m_Items.Length; i++)
                {
                    if (string.Compare(m_Items[i], text, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return (long)i;
                    }
                }
                return long.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            if (value is ArrayList && ((ArrayList)value).Count > 0)
            {
                return NormalizeValue(((ArrayList)value)[0]);
            }
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Item text of an index (the index itself when the list has no texts)
        /// </summary>
        public string GetItemString(long index)
        {
            if (index >= 0 && index < m_Items.Length)
            {
                return m_Items[index];
            }
            return index.ToString(CultureInfo.InvariantCulture);
        }

        public override string[] GetQryString()
        {
            return new string[] { GetItemString(Value) };
        }

        public override string GetSaveString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        public override bool RecallParameter(string name, string value)
        {
            long v;
            try
            {
                v = (long)NormalizeValue(value);
            }
            catch (Exception)
            {
                return false;
            }
            // a recalled index is limited to the current list
            BaseValue = Math.Min(Math.Max(v, m_Min), m_Max);
            return true;
        }

        public override string ToString()
        {
            return strTitle + "(" + ID + ")=" + GetItemString(Value);
        }
    }

    /// <summary>
    /// List parameter whose items can be enabled/disabled one by one
    /// </summary>
    public class DocParamListUnique : DocParamList
    {
        private bool[] m_ItemEnable;

        public DocParamListUnique(long id, string title, string[] items, long defaultIndex)
            : base(id, title, items, defaultIndex)
        {
        }

        public override void SetItems(string[] items)
        {
            base.SetItems(items);
            m_ItemEnable = new bool[m_Items.Length];
            for (int i = 0; i < m_ItemEnable.Length; i++)
            {
                m_ItemEnable[i] = true;
            }
        }

        /// <summary>
        /// Copy of the enable flags, one per item
        /// </summary>
        public bool[] GetListItemEnable()
        {
            return (bool[])m_ItemEnable.Clone();
        }

        public void SetListItemEnable(bool[] enable)
        {
            if (enable != null)
            {
                m_ItemEnable = (bool[])enable.Clone();
            }
        }

        public bool IsItemEnabled(long index)
        {
            return index < 0 || index >= m_ItemEnable.Length || m_ItemEnable[index];
        }

        /// <summary>
        /// A disabled item is refused as ERROR_VALUE_INVALID
        /// </summary>
        public override RangeErrCode RangeCheck(long id, ref object value)
        {
            RangeErrCode ret = base.RangeCheck(id, ref value);
            if (ret == RangeErrCode.RANGE_OK && !IsItemEnabled((long)value))
            {
                ret = RangeErrCode.ERROR_VALUE_INVALID;
            }
            return ret;
        }
    }
}
