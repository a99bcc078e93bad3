// Stand-in for the shared OSA class library (OsaClassLibrary): the helper classes the document files
// call - option status, file name and directory helpers, the stop watch of the sweep status, the
// lock of the calibration/auto-measure state, hardware option data and RBW calibration data.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using AppMainPlatform;

namespace OsaClassLibrary
{
    /// <summary>
    /// Common definitions and helpers of the OSA applications
    /// </summary>
    public static class OSACommonDef
    {
        /// <summary>
        /// Sampling points by list index of the sampling-point parameter (MPT: 51 ... 50001)
        /// </summary>
        public static readonly int[] SamplingPointTable = { 51, 101, 251, 501, 1001, 2001, 5001, 10001, 20001, 50001 };

        /// <summary>
        /// Whether the hardware option is installed in the instrument (from the platform's option data)
        /// </summary>
        public static bool GetOptionStatus(Platform platform, OSAOption option)
        {
            if (platform == null || platform.DataLib == null)
            {
                return false;
            }
            return platform.DataLib.PropertyOptionInfo.GetHardOption((uint)option) != OPTIONSWITCH_INDEX.NONE;
        }

        /// <summary>
        /// Formats a value with an SI prefix (p, n, u, m, k, M, G) and the given number of decimals.
        /// The prefix is returned through "prefix".
        /// </summary>
        public static string GetDesignatedDispResoString(double value, ref string prefix, int decimals)
        {
            string[] prefixes = { "p", "n", "u", "m", "", "k", "M", "G" };
            int exp = 4;
            double abs = Math.Abs(value);
            if (abs != 0.0 && !double.IsNaN(abs) && !double.IsInfinity(abs))
            {
                while (abs < 1.0 && exp > 0)
                {
                    abs *= 1000.0;
                    exp--;
                }
                while (abs >= 1000.0 && exp < prefixes.Length - 1)
                {
                    abs /= 1000.0;
                    exp++;
                }
            }
            prefix = prefixes[exp];
            double scaled = value / Math.Pow(1000.0, exp - 4);
            return scaled.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Finds the first free file name "baseName_NNN" (NNN = 000 ... 999) with the extension in the folder
        /// </summary>
        public static bool GetNextFileNameForSave(string baseName, string folder, string ext, out string fileName)
        {
            for (int i = 0; i < 1000; i++)
            {
                string name = baseName + "_" + i.ToString("000");
                if (!File.Exists(Path.Combine(folder ?? "", name + ext)))
                {
                    fileName = name;
                    return true;
                }
            }
            fileName = "";
            return false;
        }

        /// <summary>
        /// Creates the folder a file is to be saved in
        /// </summary>
        public static void MakeSaveDirectory(Platform platform, string folder, string fileName)
        {
            string dir = Path.GetDirectoryName(Path.Combine(folder ?? "", fileName ?? ""));
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Whether the file can be written: its folder exists and an existing file is not read-only
        /// </summary>
        public static bool WriteFileCheck(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!Directory.Exists(dir))
            {
                return false;
            }
            if (File.Exists(fileName) && (File.GetAttributes(fileName) & FileAttributes.ReadOnly) != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Error code for a failed file save, from the system error number
        /// </summary>
        public static OSA_ErrorCode GetFileSaveErrorMessageCode(int errNo)
        {
            switch (errNo)
            {
                case 0:
                    return OSA_ErrorCode.ERRCODE_NONE;
                case 2:
                case 3:
                    return OSA_ErrorCode.FILEERROR_FILE_NOT_FOUND;
                case 123:
                    return OSA_ErrorCode.ERR_FILE_NAME_ILLEGAL;
                default:
                    return OSA_ErrorCode.m_OSA_FILENAME_ERROR;
            }
        }
    }

    /// <summary>
    /// Stop watches of the sweep (one per channel), in microseconds
    /// </summary>
    public class TimeKeeper
    {
        private static TimeKeeper m_Instance;
        private readonly Dictionary<int, Stopwatch> m_Watches = new Dictionary<int, Stopwatch>();
        private readonly Dictionary<int, double> m_LastTime = new Dictionary<int, double>();

        public static TimeKeeper Instance()
        {
            if (m_Instance == null)
            {
                m_Instance = new TimeKeeper();
            }
            return m_Instance;
        }

        public void Start(int channel)
        {
            lock (m_Watches)
            {
                Stopwatch watch;
                if (!m_Watches.TryGetValue(channel, out watch))
                {
                    watch = new Stopwatch();
                    m_Watches[channel] = watch;
                }
                watch.Restart();
            }
        }

        public void Stop(int channel)
        {
            lock (m_Watches)
            {
                Stopwatch watch;
                if (m_Watches.TryGetValue(channel, out watch) && watch.IsRunning)
                {
                    watch.Stop();
                    m_LastTime[channel] = watch.Elapsed.TotalMilliseconds * 1000.0;
                }
            }
        }

        /// <summary>
        /// Time between the last Start and Stop of the channel, in microseconds
        /// </summary>
        public double GetLastTimeMicroSec(int channel)
        {
            lock (m_Watches)
            {
                double time;
                return m_LastTime.TryGetValue(channel, out time) ? time : 0.0;
            }
        }
    }

    /// <summary>
    /// The lock state of the instrument (normal, locked by a document operation such as a calibration
    /// or an auto measure). One state shared by all holders.
    /// </summary>
    public class InterlockEvent
    {
        private static readonly object m_Sync = new object();
        private static OsaLockStat m_State = OsaLockStat.NONE;

        public void Set(OsaLockStat state)
        {
            lock (m_Sync)
            {
                m_State = state;
            }
        }
    }

    /// <summary>
    /// Option state of a saved setting: which option (Name, a number) and its switch index
    /// </summary>
    public class HardOptionData
    {
        public HardOptionData(string name, int valueIndex)
        {
            Name = name;
            m_ValueIndex = valueIndex;
        }

        private int m_ValueIndex;

        public string Name { get; set; }

        public int GetValueIndex()
        {
            return m_ValueIndex;
        }
    }

    /// <summary>
    /// RBW calibration data of the optical unit: for each wavelength band, minimum and maximum resolution codes
    /// </summary>
    public struct OPT_CAL_RBW_INFO
    {
        public OPT_CAL_RBW_BAND[] stWaveBand;
    }

    public struct OPT_CAL_RBW_BAND
    {
        public OPT_CAL_RBW_MINMAX[] stMinMax;
    }

    public struct OPT_CAL_RBW_MINMAX
    {
        public double[] stResoCode;
    }
}
