// Stand-in for the measuring unit (optical front end): the "light" a sweep sees is read from the
// spectrum file(s) named by the environment variable OSA_SPECTRUM.
//   lines "wavelength_nm,level_dBm"; '#' starts a comment; several files separated by ';'
//   serve successive sweeps (sweep k reads file k modulo the number of files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MeasuringUnit
{
    /// <summary>A spectrum as read from a file: wavelengths in nm (ascending) and levels in dBm.</summary>
    internal sealed class Spectrum
    {
        public double[] Wavelength;
        public double[] Level;
    }

    /// <summary>Reads the spectrum files named by OSA_SPECTRUM, one per sweep in turn.</summary>
    internal sealed class SpectrumSource
    {
        public const string EnvName = DCNTL.Library.SpectrumFile.EnvironmentVariable;

        private string m_LastSetting;
        private long m_SweepCount;

        /// <summary>Path used by the last sweep (for messages).</summary>
        public string LastPath { get; private set; }

        /// <summary>Reason of the last failure, null after a good read.</summary>
        public string LastError { get; private set; }

        /// <summary>The next sweep reads the first file again.</summary>
        public void Restart()
        {
            m_SweepCount = 0;
        }

        /// <summary>
        /// Returns the spectrum for the next sweep, or null when OSA_SPECTRUM is unset or the file
        /// cannot be read or holds no point.
        /// </summary>
        public Spectrum NextSweep()
        {
            string setting = DCNTL.Library.SpectrumFile.Setting;
            if (setting != m_LastSetting)
            {
                m_LastSetting = setting;
                m_SweepCount = 0;
            }
            LastPath = null;
            if (string.IsNullOrWhiteSpace(setting))
            {
                LastError = EnvName + " is not set";
                return null;
            }
            string[] files = DCNTL.Library.SpectrumFile.Files(setting);
            if (files.Length == 0)
            {
                LastError = EnvName + " names no file";
                return null;
            }
            string path = files[(int)(m_SweepCount % files.Length)];
            m_SweepCount++;
            LastPath = path;
            return Read(path);
        }

        private Spectrum Read(string path)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch (Exception ex)
            {
                LastError = "cannot read " + path + ": " + ex.Message;
                return null;
            }
            List<KeyValuePair<double, double>> points = new List<KeyValuePair<double, double>>();
            foreach (string raw in lines)
            {
                string line = raw;
                int hash = line.IndexOf('#');
                if (hash >= 0)
                {
                    line = line.Substring(0, hash);
                }
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                string[] cols = line.Split(new char[] { ',', ';', '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                double wl, lv;
                if (cols.Length < 2
                    || !double.TryParse(cols[0], NumberStyles.Float, CultureInfo.InvariantCulture, out wl)
                    || !double.TryParse(cols[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lv)
                    || double.IsNaN(wl) || double.IsNaN(lv))
                {
                    LastError = "bad line in " + path + ": " + raw;
                    return null;
                }
                points.Add(new KeyValuePair<double, double>(wl, lv));
            }
            if (points.Count == 0)
            {
                LastError = path + " holds no point";
                return null;
            }
            points.Sort((a, b) => a.Key.CompareTo(b.Key));
            Spectrum s = new Spectrum();
            s.Wavelength = new double[points.Count];
            s.Level = new double[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                s.Wavelength[i] = points[i].Key;
                s.Level[i] = points[i].Value;
            }
            LastError = null;
            return s;
        }

        /// <summary>
        /// Level (dBm) of the spectrum at each sweep point: linear interpolation between file points,
        /// the nearest end value outside the file's range.
        /// </summary>
        public static double[] Resample(Spectrum s, double[] wavelengths)
        {
            double[] result = new double[wavelengths.Length];
            int n = s.Wavelength.Length;
            int j = 0;
            for (int i = 0; i < wavelengths.Length; i++)
            {
                double wl = wavelengths[i];
                if (n == 1 || wl <= s.Wavelength[0])
                {
                    result[i] = s.Level[0];
                    continue;
                }
                if (wl >= s.Wavelength[n - 1])
                {
                    result[i] = s.Level[n - 1];
                    continue;
                }
                if (j > 0 && s.Wavelength[j] > wl)
                {
                    j = 0;
                }
                while (j < n - 2 && s.Wavelength[j + 1] < wl)
                {
                    j++;
                }
                double x0 = s.Wavelength[j], x1 = s.Wavelength[j + 1];
                double y0 = s.Level[j], y1 = s.Level[j + 1];
                result[i] = (x1 == x0) ? y1 : y0 + (y1 - y0) * (wl - x0) / (x1 - x0);
            }
            return result;
        }
    }
}
