// Stand-in for the host platform (AppMainPlatform): save/recall of the document parameters.
// SaveRecall writes an XML file
//   <SaveRecall Application="..."><HardOption><Option Name="n" Value="index"/>...</HardOption>
//   <Parameters><Param Name=".." Value=".."/>...</Parameters>(application part)</SaveRecall>
// and reads it back (each Param through ReadParameters(name, value), other elements through
// XmlReadNodeTypeElement). SaveRecallLastParam keeps the parameters of the last session in the same
// format; its reader hands the whole Parameters element to ReadParameters(XmlTextReader).
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using OsaClassLibrary;

namespace AppMainPlatform
{
    /// <summary>
    /// Hardware option part of a save/recall file
    /// </summary>
    internal static class HardOptionXml
    {
        public const string OPTION = "Option";

        /// <summary>
        /// Writes the options declared in the platform
        /// </summary>
        public static void Write(XmlTextWriter writer, Platform platform)
        {
            writer.WriteStartElement(SaveRecall.HARD_OPTION);
            if (platform != null)
            {
                PlatformDataLib.OptionInfo info = platform.DataLib.PropertyOptionInfo;
                foreach (uint option in info.GetHardOptions())
                {
                    writer.WriteStartElement(OPTION);
                    writer.WriteAttributeString("Name", option.ToString());
                    writer.WriteAttributeString("Value", ((int)info.GetHardOption(option)).ToString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the options (reader on the HardOption element)
        /// </summary>
        public static ArrayList Read(XmlTextReader reader)
        {
            ArrayList list = new ArrayList();
            if (reader.IsEmptyElement)
            {
                return list;
            }
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == SaveRecall.HARD_OPTION)
                {
                    break;
                }
                if (reader.NodeType == XmlNodeType.Element && reader.Name == OPTION)
                {
                    int index;
                    int.TryParse(reader.GetAttribute("Value"), out index);
                    list.Add(new HardOptionData(reader.GetAttribute("Name"), index));
                }
            }
            return list;
        }

        /// <summary>
        /// Whether every option in the file has the state installed on this instrument
        /// </summary>
        public static bool Check(ArrayList data, Platform platform)
        {
            if (data == null)
            {
                return false;
            }
            if (platform == null)
            {
                return true;
            }
            foreach (object o in data)
            {
                HardOptionData d = o as HardOptionData;
                uint option;
                if (d == null || !uint.TryParse(d.Name, out option))
                {
                    return false;
                }
                if (!platform.DataLib.PropertyOptionInfo.IsRecallHardOptionNum(option, (OPTIONSWITCH_INDEX)d.GetValueIndex()))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Parts of a save/recall file shared by SaveRecall and SaveRecallLastParam
    /// </summary>
    internal static class ParamXml
    {
        /// <summary>
        /// Creates the file and writes its head up to the opened Parameters element
        /// </summary>
        public static XmlTextWriter Open(string file, BaseAppInfo appInfo, Platform platform)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            XmlTextWriter writer = new XmlTextWriter(file, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement(SaveRecall.ROOT);
            writer.WriteAttributeString("Application", appInfo != null ? appInfo.ShortName : "");
            HardOptionXml.Write(writer, platform);
            writer.WriteStartElement(SaveRecall.PARAMETERS);
            return writer;
        }

        /// <summary>
        /// Whether the root element (reader on it) names another application than appInfo
        /// </summary>
        public static bool IsOtherApplication(XmlTextReader reader, BaseAppInfo appInfo)
        {
            string app = reader.GetAttribute("Application");
            return appInfo != null && app != null && app != appInfo.ShortName;
        }

        /// <summary>
        /// One saved parameter: the parameter whose save title is the name takes the value
        /// </summary>
        public static bool Recall(ParamBaseDoc[] param, bool[] recalled, string aNodeName, string aNodeVal)
        {
            if (aNodeName == null)
            {
                return false;
            }
            for (int i = 0; i < param.Length; i++)
            {
                ParamBaseDoc p = param[i];
                if (p != null && p.strSaveTitle == aNodeName)
                {
                    p.PresetRecallState = ParamBase.PresetState.NORMAL_RECALL;
                    bool ok = p.RecallParameter(aNodeName, aNodeVal);
                    p.PresetRecallState = ParamBase.PresetState.OFF;
                    if (ok)
                    {
                        recalled[i] = true;
                    }
                    return ok;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Save and recall of the parameters to/from a file
    /// </summary>
    public class SaveRecall
    {
        public const string ROOT = "SaveRecall";
        public const string PARAMETERS = "Parameters";
        public const string HARD_OPTION = "HardOption";

        protected Platform m_Platform;
        protected ParamBaseDoc[] m_Params;
        protected BaseAppInfo m_AppInfo;

        /// <summary>
        /// Parameters (by ID) taken from the last recalled file
        /// </summary>
        public bool[] RecallParam;

        public SaveRecall()
        {
            m_Params = new ParamBaseDoc[0];
            RecallParam = new bool[0];
        }

        public SaveRecall(Platform platform, ParamBaseDoc[] param, BaseAppInfo appInfo)
        {
            m_Platform = platform;
            m_Params = param ?? new ParamBaseDoc[0];
            m_AppInfo = appInfo;
            RecallParam = new bool[m_Params.Length];
        }

        #region Save
        /// <summary>
        /// Writes every saved parameter and the application part; true when written
        /// </summary>
        public bool Save(string file)
        {
            try
            {
                using (XmlTextWriter writer = ParamXml.Open(file, m_AppInfo, m_Platform))
                {
                    WriteParameters(writer, true);
                    writer.WriteEndElement();
                    WriteApplicationRootImpl(writer, true);
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes every parameter marked for save
        /// </summary>
        protected virtual void WriteParameters(XmlTextWriter writer, bool saveType)
        {
            foreach (ParamBaseDoc p in m_Params)
            {
                if (p != null && p.IsSave)
                {
                    p.SavePrameter(writer, saveType);
                }
            }
        }

        /// <summary>
        /// Application part of the file
        /// </summary>
        protected virtual void WriteApplicationRootImpl(XmlTextWriter writer, bool SaveType)
        {
        }
        #endregion

        #region Recall
        /// <summary>
        /// Reads a file written by Save; false when the file cannot be read, belongs to another
        /// application, its hardware options do not fit, or a parameter is refused
        /// </summary>
        public bool Recall(string file)
        {
            if (!File.Exists(file))
            {
                return false;
            }
            RecallParam = new bool[m_Params.Length];
            bool result = true;
            try
            {
                using (XmlTextReader reader = new XmlTextReader(file))
                {
                    reader.WhitespaceHandling = WhitespaceHandling.None;
                    while (reader.Read())
                    {
                        if (reader.NodeType != XmlNodeType.Element)
                        {
                            continue;
                        }
                        string name = reader.Name;
                        if (name == ROOT)
                        {
                            if (ParamXml.IsOtherApplication(reader, m_AppInfo))
                            {
                                return false;
                            }
                        }
                        else if (name == HARD_OPTION)
                        {
                            if (!OnCheckHardOptionData(HardOptionXml.Read(reader)))
                            {
                                return false;
                            }
                        }
                        else if (name == PARAMETERS)
                        {
                        }
                        else if (name == ParamBaseDoc.SAVE_ELEMENT)
                        {
                            if (!ReadParameters(reader.GetAttribute("Name"), reader.GetAttribute("Value")))
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            if (!XmlReadNodeTypeElement(reader, name))
                            {
                                result = false;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// Checks the hardware options the file was saved with (list of HardOptionData)
        /// </summary>
        protected virtual bool OnCheckHardOptionData(ArrayList HardOptData)
        {
            return HardOptionXml.Check(HardOptData, m_Platform);
        }

        /// <summary>
        /// One saved parameter: the parameter whose save title is the name takes the value
        /// </summary>
        protected virtual bool ReadParameters(string aNodeName, string aNodeVal)
        {
            return ParamXml.Recall(m_Params, RecallParam, aNodeName, aNodeVal);
        }

        /// <summary>
        /// An element of the application part; the base skips it
        /// </summary>
        protected virtual bool XmlReadNodeTypeElement(XmlTextReader reader, string aTagName)
        {
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Parameters of the last session (written at application end, read at start)
    /// </summary>
    public class SaveRecallLastParam
    {
        protected Platform m_Platform;
        protected ParamBaseDoc[] m_Params;
        protected BaseAppInfo m_AppInfo;

        /// <summary>
        /// Parameters (by ID) taken from the file
        /// </summary>
        public bool[] RecallParam;

        public SaveRecallLastParam(Platform platform, ParamBaseDoc[] param, BaseAppInfo appInfo)
        {
            m_Platform = platform;
            m_Params = param ?? new ParamBaseDoc[0];
            m_AppInfo = appInfo;
            RecallParam = new bool[m_Params.Length];
        }

        /// <summary>
        /// Writes every saved parameter
        /// </summary>
        public bool Save(string file)
        {
            try
            {
                using (XmlTextWriter writer = ParamXml.Open(file, m_AppInfo, m_Platform))
                {
                    foreach (ParamBaseDoc p in m_Params)
                    {
                        if (p != null && p.IsSave)
                        {
                            p.SavePrameter(writer, true);
                        }
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the file written by Save
        /// </summary>
        public bool Load(string file)
        {
            if (!File.Exists(file))
            {
                return false;
            }
            RecallParam = new bool[m_Params.Length];
            try
            {
                using (XmlTextReader reader = new XmlTextReader(file))
                {
                    reader.WhitespaceHandling = WhitespaceHandling.None;
                    while (reader.Read())
                    {
                        if (reader.NodeType != XmlNodeType.Element)
                        {
                            continue;
                        }
                        if (reader.Name == SaveRecall.ROOT)
                        {
                            if (ParamXml.IsOtherApplication(reader, m_AppInfo))
                            {
                                return false;
                            }
                        }
                        else if (reader.Name == SaveRecall.HARD_OPTION)
                        {
                            if (!OnCheckHardOptionData(HardOptionXml.Read(reader)))
                            {
                                return false;
                            }
                        }
                        else if (reader.Name == SaveRecall.PARAMETERS)
                        {
                            if (reader.IsEmptyElement)
                            {
                                continue;
                            }
                            // position on the first Param, hand over the whole list
                            if (!reader.Read())
                            {
                                return false;
                            }
                            return ReadParameters(reader);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        protected virtual bool OnCheckHardOptionData(ArrayList HardOptData)
        {
            return HardOptionXml.Check(HardOptData, m_Platform);
        }

        /// <summary>
        /// Reads the Param elements (reader on the first one) up to the end of the Parameters element
        /// </summary>
        protected virtual bool ReadParameters(XmlTextReader reader)
        {
            bool result = true;
            while (reader.NodeType != XmlNodeType.EndElement && result)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (!ReadParameters(reader.GetAttribute("Name"), reader.GetAttribute("Value")))
                    {
                        result = false;
                    }
                }
                if (!reader.Read())
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// One saved parameter: the parameter whose save title is the name takes the value
        /// </summary>
        protected virtual bool ReadParameters(string aNodeName, string aNodeVal)
        {
            return ParamXml.Recall(m_Params, RecallParam, aNodeName, aNodeVal);
        }
    }
}
