// Stand-in for the measuring unit's device-control libraries (DCntlLibraryCs, DCNTL.Library, DCntlLib):
// the level conversions, the spectrum-file setting (OSA_SPECTRUM) and the sweep point grid the
// stand-in unit uses.
using System;
using System.Collections.Generic;

namespace DCntlLibraryCs
{
    /// <summary>Level conversions of the device layer.</summary>
    public static class Utilities
    {
        /// <summary>dBm to mW.</summary>
        public static double DbmToMw(double dBm)
        {
            return Math.Pow(10.0, dBm / 10.0);
        }

        /// <summary>mW to dBm (-999.99 for no power).</summary>
        public static double MwToDbm(double mW)
        {
            return mW > 0 ? 10.0 * Math.Log10(mW) : -999.99;
        }
    }
}

namespace DCNTL.Library
{
    /// <summary>Where the stand-in unit's light comes from: the spectrum files named by OSA_SPECTRUM.</summary>
    public static class SpectrumFile
    {
        /// <summary>Name of the environment variable: files "wavelength_nm,level_dBm", separated by ';'.</summary>
        public const string EnvironmentVariable = "OSA_SPECTRUM";

        /// <summary>Current value of OSA_SPECTRUM (null when unset).</summary>
        public static string Setting
        {
            get { return Environment.GetEnvironmentVariable(EnvironmentVariable); }
        }

        /// <summary>The files named by a setting, in sweep order.</summary>
        public static string[] Files(string setting)
        {
            List<string> files = new List<string>();
            if (setting != null)
            {
                foreach (string part in setting.Split(';'))
                {
                    if (part.Trim().Length > 0)
                    {
                        files.Add(part.Trim());
                    }
                }
            }
            return files.ToArray();
        }
    }
}

namespace DCntlLib
{
    /// <summary>Wavelength grid of a sweep.</summary>
    public static class SweepGrid
    {
        /// <summary>Wavelength (nm) of each of 'points' sampling points from start to stop.</summary>
        public static double[] Wavelengths(double startNm, double stopNm, int points)
        {
            double[] wl = new double[Math.Max(points, 0)];
            for (int i = 0; i < wl.Length; i++)
            {
                wl[i] = (points == 1) ? startNm : startNm + (stopNm - startNm) * i / (points - 1);
            }
            return wl;
        }
    }
}
