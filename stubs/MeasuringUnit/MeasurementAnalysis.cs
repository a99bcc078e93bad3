// Stand-in for the measuring unit (measurement module): peak/dip search and the analysis and
// application results, computed from the swept trace and the parameters the document sent,
// in their plainest form.
// Parameter scaling assumed here (integer parameters as MeasureSetParams passes them):
//   levels/cut levels/slice levels/thresholds in 0.1 dB (the analysis RMS slice level in 0.01 dB), K factors in 0.01,
//   wavelengths in pm, actual resolution in 0.1 pm, search excursion in 0.01 dB.
using System;
using System.Collections.Generic;
using OsaClassLibrary;

namespace MeasuringUnit
{
    /// <summary>One sweep: wavelength (nm) and level (dBm) per sampling point.</summary>
    internal sealed class SweptTrace
    {
        public double[] Wavelength;
        public double[] Level;
        public double ResolutionNm;

        public int Count { get { return Level.Length; } }

        /// <summary>Distance of two sampling points in nm.</summary>
        public double Step
        {
            get { return Count > 1 ? (Wavelength[Count - 1] - Wavelength[0]) / (Count - 1) : 0.0; }
        }

        public double Linear(int i)
        {
            return DCntlLibraryCs.Utilities.DbmToMw(Level[i]);
        }

        public MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[] ToTraceData()
        {
            MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[] d = new MeasDocInterfaceWrapperOSA.OSA_TRACE_DATA[Count];
            for (int i = 0; i < Count; i++)
            {
                d[i].dTraceData = Linear(i);
                d[i].bTraceDataValid = true;
            }
            return d;
        }
    }

    internal static class MeasurementAnalysis
    {
        private const double LEVEL_RES = 10.0;    // 0.1 dB
        private const double FACTOR_RES = 100.0;  // 0.01
        private const double RMS_SLICE_RES = 100.0;  // 0.01 dB (the document's RMS slice level)
        private const double LIGHT_NM_PER_PS = 299792.458;        // c in nm/ps
        private const double PLANCK = 6.62607015e-34;
        private const double LIGHT_M_PER_S = 299792458.0;

        #region Search
        /// <summary>Peak (or dip) list: local extremes standing out by at least excursion dB.</summary>
        public static MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT Search(double[] level, double excursion, bool dip)
        {
            MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT r = new MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT();
            List<int> found = Extremes(level, excursion, dip);
            r.nPeakCount = found.Count;
            r.nWaveIndex = found.ToArray();
            int[] byLevel = found.ToArray();
            Array.Sort(byLevel, (a, b) =>
            {
                int c = dip ? level[a].CompareTo(level[b]) : level[b].CompareTo(level[a]);
                return c != 0 ? c : a.CompareTo(b);
            });
            r.nLevelIndex = byLevel;
            r.nWaveStartIndex = byLevel.Length > 0 ? Array.IndexOf(r.nWaveIndex, byLevel[0]) : 0;
            return r;
        }

        /// <summary>Indices (ascending) of the local maxima (minima for dip) that stand out by excursion dB.</summary>
        public static List<int> Extremes(double[] level, double excursion, bool dip)
        {
            int n = level.Length;
            List<int> list = new List<int>();
            if (n == 0)
            {
                return list;
            }
            double sign = dip ? -1.0 : 1.0;
            int best = 0;
            for (int i = 1; i < n; i++)
            {
                if (sign * level[i] > sign * level[best])
                {
                    best = i;
                }
            }
            for (int i = 0; i < n; i++)
            {
                double v = sign * level[i];
                bool leftOk = i == 0 ? (n == 1 || v > sign * level[1]) : v > sign * level[i - 1];
                bool rightOk = i == n - 1 || v >= sign * level[i + 1];
                if (!leftOk || !rightOk)
                {
                    continue;
                }
                if (i == best || (StandsOut(level, i, -1, excursion, sign) && StandsOut(level, i, +1, excursion, sign)))
                {
                    list.Add(i);
                }
            }
            return list;
        }

        private static bool StandsOut(double[] level, int i, int dir, double excursion, double sign)
        {
            double v = sign * level[i];
            if (excursion <= 0)
            {
                return true;
            }
            for (int j = i + dir; j >= 0 && j < level.Length; j += dir)
            {
                double w = sign * level[j];
                if (w > v)
                {
                    return false;
                }
                if (v - w >= excursion)
                {
                    return true;
                }
            }
            return false;
        }

        public static int PeakIndex(SweptTrace t)
        {
            int best = 0;
            for (int i = 1; i < t.Count; i++)
            {
                if (t.Level[i] > t.Level[best])
                {
                    best = i;
                }
            }
            return best;
        }
        #endregion

        #region Basic measures
        /// <summary>Wavelength where the level crosses 'cut' between points i and j (linear interpolation).</summary>
        private static double Cross(SweptTrace t, int i, int j, double cut)
        {
            double y0 = t.Level[i], y1 = t.Level[j];
            if (y1 == y0)
            {
                return t.Wavelength[j];
            }
            double f = (cut - y0) / (y1 - y0);
            return t.Wavelength[i] + f * (t.Wavelength[j] - t.Wavelength[i]);
        }

        /// <summary>Crossings of peak-ndB nearest to the peak on both sides (nm); false when a side never drops.</summary>
        public static bool NdbEdges(SweptTrace t, int peak, double ndb, out double left, out double right)
        {
            double cut = t.Level[peak] - ndb;
            left = t.Wavelength[0];
            right = t.Wavelength[t.Count - 1];
            bool lf = false, rf = false;
            for (int i = peak - 1; i >= 0; i--)
            {
                if (t.Level[i] < cut)
                {
                    left = Cross(t, i, i + 1, cut);
                    lf = true;
                    break;
                }
            }
            for (int i = peak + 1; i < t.Count; i++)
            {
                if (t.Level[i] < cut)
                {
                    right = Cross(t, i - 1, i, cut);
                    rf = true;
                    break;
                }
            }
            return lf && rf;
        }

        public static double NdbWidth(SweptTrace t, double ndb)
        {
            double l, r;
            NdbEdges(t, PeakIndex(t), ndb, out l, out r);
            return r - l;
        }

        /// <summary>Outermost crossings of the level 'cut' (nm); false when an end of the trace never drops below it.</summary>
        public static bool OuterEdges(SweptTrace t, double cut, out double left, out double right)
        {
            left = t.Wavelength[0];
            right = t.Wavelength[t.Count - 1];
            for (int i = 0; i < t.Count; i++)
            {
                if (t.Level[i] >= cut)
                {
                    left = i == 0 ? t.Wavelength[0] : Cross(t, i - 1, i, cut);
                    break;
                }
            }
            for (int i = t.Count - 1; i >= 0; i--)
            {
                if (t.Level[i] >= cut)
                {
                    right = i == t.Count - 1 ? t.Wavelength[i] : Cross(t, i, i + 1, cut);
                    break;
                }
            }
            return t.Level[0] < cut && t.Level[t.Count - 1] < cut;
        }

        /// <summary>Power-weighted mean wavelength and standard deviation of the points at or above 'cut'.</summary>
        public static void Moments(SweptTrace t, double cut, out double mean, out double sigma, out double total)
        {
            double s0 = 0, s1 = 0, s2 = 0;
            for (int i = 0; i < t.Count; i++)
            {
                if (t.Level[i] >= cut)
                {
                    double p = t.Linear(i);
                    s0 += p;
                    s1 += p * t.Wavelength[i];
                }
            }
            mean = s0 > 0 ? s1 / s0 : t.Wavelength[PeakIndex(t)];
            for (int i = 0; i < t.Count; i++)
            {
                if (t.Level[i] >= cut)
                {
                    double d = t.Wavelength[i] - mean;
                    s2 += t.Linear(i) * d * d;
                }
            }
            sigma = s0 > 0 ? Math.Sqrt(s2 / s0) : 0.0;
            total = s0;
        }

        /// <summary>Total power (mW) of the points at or above 'cut', scaled by point step / resolution.</summary>
        public static double TotalPower(SweptTrace t, double cut)
        {
            double step = t.Step;
            double scale = (t.ResolutionNm > 0 && step > 0) ? step / t.ResolutionNm : 1.0;
            double sum = 0;
            for (int i = 0; i < t.Count; i++)
            {
                if (t.Level[i] >= cut)
                {
                    sum += t.Linear(i);
                }
            }
            return sum * scale;
        }

        public static double ToDbm(double mW)
        {
            return DCntlLibraryCs.Utilities.MwToDbm(mW);
        }

        /// <summary>Modes (local maxima) at or above 'cut', ascending wavelength.</summary>
        public static List<int> Modes(SweptTrace t, double cut, double excursion)
        {
            List<int> modes = new List<int>();
            foreach (int i in Extremes(t.Level, excursion, false))
            {
                if (t.Level[i] >= cut)
                {
                    modes.Add(i);
                }
            }
            return modes;
        }

        /// <summary>Highest mode other than 'main'; side 1 = left only, 2 = right only, else either.</summary>
        public static int SideMode(SweptTrace t, int main, int side)
        {
            int best = -1;
            foreach (int i in Extremes(t.Level, 0.0, false))
            {
                if (i == main || (side == 1 && i > main) || (side == 2 && i < main))
                {
                    continue;
                }
                if (best < 0 || t.Level[i] > t.Level[best])
                {
                    best = i;
                }
            }
            return best;
        }

        /// <summary>Lowest level within +-distance (nm) of point i, outside the peak: the noise floor there.</summary>
        public static double NoiseAt(SweptTrace t, int i, double distanceNm)
        {
            double wl = t.Wavelength[i];
            double lo = double.MaxValue;
            for (int k = 0; k < t.Count; k++)
            {
                if (Math.Abs(t.Wavelength[k] - wl) >= distanceNm && Math.Abs(t.Wavelength[k] - wl) <= 2 * distanceNm)
                {
                    lo = Math.Min(lo, t.Level[k]);
                }
            }
            return lo == double.MaxValue ? Math.Min(t.Level[0], t.Level[t.Count - 1]) : lo;
        }
        #endregion

        #region Analysis
        public static object Analysis(SweptTrace t, ref MeasDocInterfaceWrapperOSA.OSA_ANAL_PARAMS p)
        {
            if (t == null || t.Count == 0)
            {
                return null;
            }
            int type = p.nAnalysisType;
            int peak = PeakIndex(t);
            double pk = t.Level[peak];
            ResultAnalysisBase r;
            if (type == AnalType.THRESHOLD)
            {
                r = new ResultThreshold();
                double l, rr;
                if (!OuterEdges(t, pk - p.Threshold.nCutLevel / LEVEL_RES, out l, out rr))
                {
                    return Invalid(r, t, peak);
                }
                SetWidth(r, l, rr);
            }
            else if (type == AnalType.NDB_LOSS)
            {
                r = new ResultNdbLoss();
                double ndb = p.NdbLoss.nNdbLossLevel / LEVEL_RES;
                double l, rr;
                if (!NdbEdges(t, peak, ndb, out l, out rr))
                {
                    return Invalid(r, t, peak);
                }
                SetWidth(r, l, rr);
                r.SpectrumNumber = Modes(t, pk - ndb, 0.0).Count;
            }
            else if (type == AnalType.SMSR)
            {
                r = new ResultSMSR();
                int side = SideMode(t, peak, p.SMSR.nSideMode);
                if (side < 0)
                {
                    return Invalid(r, t, peak);
                }
                r.DoubleSideModePeakWave = t.Wavelength[side];
                r.DoubleSideModePeakLevel = t.Level[side];
                r.DoubleDeltaLevel = pk - t.Level[side];
                r.DoubleDeltaLambda = t.Wavelength[side] - t.Wavelength[peak];
                r.DoubleLambdaCenter = t.Wavelength[peak];
            }
            else if (type == AnalType.ENVELOPE)
            {
                r = new ResultEnvelope();
                // envelope: the line through the modes; its outermost crossings of peak - cut
                // (beyond the outermost mode the trace itself)
                double cut = pk - p.Envelope.nCutLevel / LEVEL_RES;
                List<int> modes = Modes(t, cut, 0.0);
                List<int> peaks = Extremes(t.Level, 0.0, false);
                double l = t.Wavelength[modes[0]], rr = t.Wavelength[modes[modes.Count - 1]];
                int first = modes[0], last = modes[modes.Count - 1];
                int k = peaks.IndexOf(first), m = peaks.IndexOf(last);
                if (k > 0)
                {
                    l = Cross(t, peaks[k - 1], first, cut);
                }
                else
                {
                    for (int i = first - 1; i >= 0; i--)
                    {
                        if (t.Level[i] < cut) { l = Cross(t, i, i + 1, cut); break; }
                    }
                }
                if (m >= 0 && m < peaks.Count - 1)
                {
                    rr = Cross(t, last, peaks[m + 1], cut);
                }
                else
                {
                    for (int i = last + 1; i < t.Count; i++)
                    {
                        if (t.Level[i] < cut) { rr = Cross(t, i - 1, i, cut); break; }
                    }
                }
                SetWidth(r, l, rr);
            }
            else if (type == AnalType.RMS)
            {
                r = new ResultRMS();
                double mean, sigma, total;
                Moments(t, pk - p.RMS.nSliceLevel / RMS_SLICE_RES, out mean, out sigma, out total);
                r.DoubleLambdaCenter = mean;
                r.LambdaCenter = (int)Math.Round(mean * 10000.0);
                r.DoubleSigma = sigma;
                r.DoubleKSigma = sigma * p.RMS.nKSigma / FACTOR_RES;
                r.DoubleDeltaLambda = r.DoubleKSigma;
                r.DeltaLambda = (int)Math.Round(r.DoubleKSigma * 10000.0);
            }
            else if (type == AnalType.SPECTRUM_POWER)
            {
                r = new ResultSpectPower();
                SweptTrace c = t;
                if (p.SpectrumPower.nActualResolution > 0)
                {
                    c = WithResolution(t, p.SpectrumPower.nActualResolution / 10000.0);
                }
                double mean, sigma, total;
                Moments(c, double.MinValue, out mean, out sigma, out total);
                r.DoubleMeasurePower = ToDbm(TotalPower(c, double.MinValue));
                r.DoubleLambdaCenter = mean;
                r.LambdaCenter = (int)Math.Round(mean * 10000.0);
            }
            else
            {
                return null;
            }
            r.DoubleMaxPeakLevel = pk;
            r.DoubleMaxPeakWave = t.Wavelength[peak];
            r.bValid = true;
            r.SaveValid = true;
            return r;
        }

        /// <summary>The points of t inside the analysis area (centre and span in 0.01 nm) while the zone marker is
        /// shown; all of t otherwise or when the area holds none.</summary>
        public static SweptTrace InZone(SweptTrace t, ref MeasDocInterfaceWrapperOSA.OSA_ZONEMARKER_PARAMS z)
        {
            double lo = z.lZoneCenterWave - z.lZoneSpanWavelength / 2.0, hi = z.lZoneCenterWave + z.lZoneSpanWavelength / 2.0;
            int first = Array.FindIndex(t.Wavelength, w => w * 100.0 >= lo);
            int last = Array.FindLastIndex(t.Wavelength, w => w * 100.0 <= hi);
            if (!z.bZoneDisplayFlag || first < 0 || last < first)
            {
                return t;
            }
            SweptTrace c = new SweptTrace();
            c.Wavelength = t.Wavelength[first..(last + 1)];
            c.Level = t.Level[first..(last + 1)];
            c.ResolutionNm = t.ResolutionNm;
            return c;
        }

        private static SweptTrace WithResolution(SweptTrace t, double resNm)
        {
            SweptTrace c = new SweptTrace();
            c.Wavelength = t.Wavelength;
            c.Level = t.Level;
            c.ResolutionNm = resNm;
            return c;
        }

        private static void SetWidth(ResultAnalysisBase r, double left, double right)
        {
            r.DoubleLambdaCenter = (left + right) / 2.0;
            r.DoubleDeltaLambda = right - left;
            r.LambdaCenter = (int)Math.Round(r.DoubleLambdaCenter * 10000.0);
            r.DeltaLambda = (int)Math.Round(r.DoubleDeltaLambda * 10000.0);
        }

        private static object Invalid(ResultAnalysisBase r, SweptTrace t, int peak)
        {
            r.DoubleMaxPeakLevel = t.Level[peak];
            r.DoubleMaxPeakWave = t.Wavelength[peak];
            r.bValid = false;
            r.SaveValid = false;
            return r;
        }
        #endregion

        #region Applications
        public static bool IsAmplifierTest(int appType)
        {
            return appType == (int)AppType.OPT_AMP || appType == (int)AppType.OPT_AMP_MULTI;
        }

        public static object Application(SweptTrace t, ref MeasDocInterfaceWrapperOSA.OSA_TEST_PARAMS p)
        {
            if (t == null || t.Count == 0)
            {
                return null;
            }
            int type = p.nApplicationType;
            if (type == (int)AppType.LD)
            {
                ResultLD r = new ResultLD();
                Source(r, t, p.LD.nSideMode, p.LD.nKSigma, p.LD.nSliceLevel, p.LD.nNdbWidth, p.LD.nNoiseDistance);
                return r;
            }
            if (type == (int)AppType.DFB_LD)
            {
                ResultDFBLD r = new ResultDFBLD();
                Source(r, t, p.DFB_LD.nSideMode, p.DFB_LD.nKSigma, p.DFB_LD.nSliceLevel, p.DFB_LD.nNdBWidth, 0);
                return r;
            }
            if (type == (int)AppType.FP_LD)
            {
                ResultFPLD r = new ResultFPLD();
                Source(r, t, 0, 235, p.FP_LD.nModeCutLevel, 30, 0);
                return r;
            }
            if (type == (int)AppType.LED)
            {
                ResultLED r = new ResultLED();
                Source(r, t, 0, p.LED.nKSigma, 0, p.LED.nNdbWidth, 0);
                r.TotalPower += p.LED.nPowerCal;   // power calibration in 0.01 dB, as the total power
                return r;
            }
            if (type == (int)AppType.PMD)
            {
                return Pmd(t, ref p.PMD);
            }
            if (type == (int)AppType.WDM)
            {
                return Wdm(t, ref p.WDM);
            }
            if (type == (int)AppTypeList.WDM_FLT_ANALYSIS)
            {
                return WdmFilter(t, ref p.WDM_FLT);
            }
            return null;
        }

        /// <summary>Light-source test: main mode, side mode, widths, spectral moments, power.</summary>
        private static void Source(ResultSourceBase r, SweptTrace t, int sideSel, int kSigma, int sliceLevel, int ndbLevel, int noiseDistance)
        {
            int peak = PeakIndex(t);
            double pk = t.Level[peak];
            double ndb = ndbLevel > 0 ? ndbLevel / LEVEL_RES : 3.0;
            double slice = sliceLevel > 0 ? sliceLevel / LEVEL_RES : ndb;
            r.DoubleMainPeakWave = t.Wavelength[peak];
            r.DoubleMainPeak = t.Wavelength[peak];
            r.DoubleMainPeakLevel = pk;
            r.DoubleSignalPeakWave = t.Wavelength[peak];
            r.DoubleSignalPeakLevel = pk;
            r.MainPeakLevel = (int)Math.Round(pk * 100.0);

            int side = SideMode(t, peak, sideSel);
            r.SMSRResultValid = side >= 0;
            if (side >= 0)
            {
                r.DoubleSideModePeak = t.Wavelength[side];
                r.DoubleSideModePeakWave = t.Wavelength[side];
                r.DoubleSideModePeakLevel = t.Level[side];
                r.SideModePeakLevel = (int)Math.Round(t.Level[side] * 100.0);
                r.DoubleSMSR = pk - t.Level[side];
                r.DoubleDeltaLevel = r.DoubleSMSR;
                r.DoubleModeOffset = t.Wavelength[side] - t.Wavelength[peak];
            }
            else
            {
                r.SideModePeakLevel = Int32.MinValue;
            }
            int left = SideMode(t, peak, 1), right = SideMode(t, peak, 2);
            if (left >= 0 && right >= 0)
            {
                r.DoubleStopBand = t.Wavelength[right] - t.Wavelength[left];
                r.DoubleCenterOffset = (t.Wavelength[right] + t.Wavelength[left]) / 2.0 - t.Wavelength[peak];
            }

            double l, rr;
            bool edges = NdbEdges(t, peak, ndb, out l, out rr);
            r.DoubleNdbWidth = rr - l;
            r.DoubleCutLevelWidth = rr - l;
            r.MainNdBWidth = edges ? (int)Math.Round((rr - l) * 1000.0) : Int32.MinValue;
            NdbEdges(t, peak, 3.0, out l, out rr);
            r.DoubleFWHM = rr - l;

            double mean, sigma, total;
            Moments(t, pk - slice, out mean, out sigma, out total);
            r.RMSResultValid = true;
            r.DoubleMeanWave = mean;
            r.DoubleSigma = sigma;
            r.DoubleKSigma = sigma * (kSigma > 0 ? kSigma / FACTOR_RES : 1.0);
            r.DoubleKSigmaWavelength = mean;
            r.DoubleFWHM2p35Sigma = 2.35 * sigma;

            List<int> modes = Modes(t, pk - slice, 0.0);
            r.NdbLossModeCount = modes.Count;
            r.DoubleModeSpacing = modes.Count > 1
                ? (t.Wavelength[modes[modes.Count - 1]] - t.Wavelength[modes[0]]) / (modes.Count - 1) : 0.0;

            double power = TotalPower(t, double.MinValue);
            r.TotalPower = (int)Math.Round(ToDbm(power) * 100.0);
            double res = t.ResolutionNm > 0 ? t.ResolutionNm : 1.0;
            r.PeakDens1nm = (int)Math.Round((pk + 10.0 * Math.Log10(1.0 / res)) * 100.0);

            // the LD noise position (AP LD,NP) is held in 0.01 nm
            double dist = noiseDistance > 0 ? noiseDistance / 100.0 : Math.Max(r.DoubleFWHM, t.Step) * 2.0;
            double noise = NoiseAt(t, peak, dist);
            r.SNRResultValid = true;
            r.DoubleOSNR = pk - noise;
            r.DoubleOSNRRes = t.ResolutionNm;

            r.bValid = true;
            r.SaveValid = true;
        }

        private static ResultPMD Pmd(SweptTrace t, ref MeasDocInterfaceWrapperOSA.OSA_TEST_PMD_PARAMS p)
        {
            ResultPMD r = new ResultPMD();
            // the range is the wavelength markers A/B (0.1 pm)
            double a = p.nLambdaA > 0 ? p.nLambdaA / 10000.0 : t.Wavelength[0];
            double b = p.nLambdaB > 0 ? p.nLambdaB / 10000.0 : t.Wavelength[t.Count - 1];
            // fringe peaks inside the sweep: a falling first point or a rising last point is no peak
            List<int> peaks = new List<int>();
            foreach (int i in Extremes(t.Level, 0.0, false))
            {
                if (i > 0 && i < t.Count - 1 && t.Wavelength[i] >= Math.Min(a, b) && t.Wavelength[i] <= Math.Max(a, b))
                {
                    peaks.Add(i);
                }
            }
            r.PeakCount = peaks.Count;
            if (peaks.Count < 2)
            {
                r.bValid = false;
                return r;
            }
            double l1 = t.Wavelength[peaks[0]], l2 = t.Wavelength[peaks[peaks.Count - 1]];
            r.Double1stPeakWave = l1;
            r.DoubleLastPeakWave = l2;
            r.MainPeakWave = (int)Math.Round(l1 * 1000.0);
            r.LastPeakWave = (int)Math.Round(l2 * 1000.0);
            // fixed-analyzer method: N - 1 fringe periods between the first and last peak,
            // DGD = k (N-1) l1 l2 / (c (l2 - l1)); k the mode coupling factor (AP PMD, 0.01)
            double k = p.nModeCplFactor > 0 ? p.nModeCplFactor / FACTOR_RES : 1.0;
            r.DoubleDiffGroupDelay = k * (peaks.Count - 1) * l1 * l2 / (LIGHT_NM_PER_PS * (l2 - l1));
            r.bValid = true;
            r.SaveValid = true;
            return r;
        }

        private static ResultWDM Wdm(SweptTrace t, ref MeasDocInterfaceWrapperOSA.OSA_TEST_WDM_PARAMS p)
        {
            ResultWDM r = new ResultWDM();
            int peak = PeakIndex(t);
            double slice = p.nPeakSliceLevel > 0 ? p.nPeakSliceLevel / LEVEL_RES : 20.0;
            double excursion = p.nSearchThreshold > 0 ? p.nSearchThreshold / LEVEL_RES : 0.0;
            bool dip = p.nPeakType == 1;
            List<int> ch = new List<int>();
            foreach (int i in Extremes(t.Level, excursion, dip))
            {
                if (dip || t.Level[i] >= t.Level[peak] - slice)
                {
                    ch.Add(i);
                }
            }
            r.DoubleSliceLevel = slice;
            r.PeakCount = ch.Count;
            r.Detail = new ResultWDMDetail[ch.Count];
            double spacing = ch.Count > 1 ? (t.Wavelength[ch[ch.Count - 1]] - t.Wavelength[ch[0]]) / (ch.Count - 1) : t.Step * 10;
            // the noise point (AP WDM,NOISE,POINT / SNR): its distance in 0.01 nm, its side HIGHER / LEFT / RIGHT / AVERAGE
            double dist = p.nNoiseDistance > 0 ? p.nNoiseDistance / 100.0 : spacing / 2.0;
            double hi = double.MinValue, lo = double.MaxValue;
            for (int k = 0; k < ch.Count; k++)
            {
                int i = ch[k];
                ResultWDMDetail d = new ResultWDMDetail();
                d.DoubleWave = t.Wavelength[i];
                d.DoubleLevel = t.Level[i];
                d.Wave = (int)Math.Round(d.DoubleWave * 1000.0);
                d.Level = (int)Math.Round(d.DoubleLevel * 1000.0);
                double nl = LevelAt(t, d.DoubleWave - dist), nr = LevelAt(t, d.DoubleWave + dist);
                d.MainPeakWave = nl >= nr ? 0 : 1;
                d.SearchType = p.nNoisePosition == 1 ? 0 : p.nNoisePosition == 2 ? 1 : p.nNoisePosition == 3 ? 2 : d.MainPeakWave;
                double noise = d.SearchType == 0 ? nl : d.SearchType == 1 ? nr : ToDbm((Math.Pow(10, nl / 10) + Math.Pow(10, nr / 10)) / 2.0);
                d.DoubleSNR = d.DoubleLevel - noise;
                d.bValid = true;
                r.Detail[k] = d;
                hi = Math.Max(hi, d.DoubleLevel);
                lo = Math.Min(lo, d.DoubleLevel);
            }
            r.DoubleGainVal = ch.Count > 0 ? hi - lo : 0.0;
            r.GainVal = (int)Math.Round(r.DoubleGainVal * 1000.0);
            r.bValid = ch.Count > 0;
            r.SaveValid = r.bValid;
            return r;
        }

        private static ResultWDM WdmFilter(SweptTrace t, ref MeasDocInterfaceWrapperOSA.OSA_TEST_WDM_FLT_PARAMS p)
        {
            ResultWDM r = new ResultWDM();
            int peak = PeakIndex(t);
            double slice = p.nSliceLevel > 0 ? p.nSliceLevel / LEVEL_RES : 20.0;
            double excursion = p.nSearchThreshold > 0 ? p.nSearchThreshold / LEVEL_RES : 0.0;
            double x = p.nBWPassBandCutLevelA > 0 ? p.nBWPassBandCutLevelA / LEVEL_RES : 3.0;
            double y = p.nBWPassBandCutLevelB > 0 ? p.nBWPassBandCutLevelB / LEVEL_RES : 20.0;
            List<int> ch = new List<int>();
            foreach (int i in Extremes(t.Level, excursion, false))
            {
                if (t.Level[i] >= t.Level[peak] - slice)
                {
                    ch.Add(i);
                }
            }
            r.DoubleSliceLevel = slice;
            r.PeakCount = ch.Count;
            r.FltDetail = new ResultWDMFLTDetail[ch.Count];
            for (int k = 0; k < ch.Count; k++)
            {
                int i = ch[k];
                ResultWDMFLTDetail d = new ResultWDMFLTDetail();
                d.DblPKWl = t.Wavelength[i];
                d.DblPKLvl = t.Level[i];
                double xl, xr, yl, yr;
                NdbEdges(t, i, x, out xl, out xr);
                NdbEdges(t, i, y, out yl, out yr);
                d.DblXdBBWLambda1 = xl;
                d.DblXdBBWLambda2 = xr;
                d.DblXdBBW = xr - xl;
                d.DblYdBBWLambda1 = yl;
                d.DblYdBBWLambda2 = yr;
                d.DblYdBBW = yr - yl;
                d.DblCHWl = (xl + xr) / 2.0;
                d.DblCHLvl = LevelAt(t, d.DblCHWl);
                d.DblMdBWl = xl;
                d.DblNdBWl = xr;
                // ripple: max - min over the ripple span (0.01 nm) around the center, else between the X dB edges
                double rl = p.nRippleSpan > 0 ? d.DblCHWl - p.nRippleSpan / 200.0 : xl;
                double rr = p.nRippleSpan > 0 ? d.DblCHWl + p.nRippleSpan / 200.0 : xr;
                double lo = double.MaxValue, hi = double.MinValue;
                for (int j = 0; j < t.Count; j++)
                {
                    if (t.Wavelength[j] >= rl && t.Wavelength[j] <= rr)
                    {
                        lo = Math.Min(lo, t.Level[j]);
                        hi = Math.Max(hi, t.Level[j]);
                    }
                }
                d.DblRipple = hi >= lo ? hi - lo : 0.0;
                d.bValid = true;
                r.FltDetail[k] = d;
            }
            r.bValid = ch.Count > 0;
            r.SaveValid = r.bValid;
            return r;
        }

        private static double LevelAt(SweptTrace t, double wl)
        {
            Spectrum s = new Spectrum();
            s.Wavelength = t.Wavelength;
            s.Level = t.Level;
            return SpectrumSource.Resample(s, new double[] { wl })[0];
        }
        #endregion

        #region Amplifier
        /// <summary>Gain and noise figure from the input sweep (earlier) and output sweep (latest).</summary>
        public static object Amplifier(SweptTrace output, double[] inputLevel, ref MeasDocInterfaceWrapperOSA.OSA_TEST_PARAMS p)
        {
            SweptTrace input = new SweptTrace();
            input.Wavelength = output.Wavelength;
            input.Level = inputLevel;
            input.ResolutionNm = output.ResolutionNm;
            if (p.nApplicationType == (int)AppType.OPT_AMP)
            {
                ResultOptAmp r = new ResultOptAmp();
                // the port losses come in 0.001 dB (the document's 0.01 dB times 10): levels at the amplifier's ports
                input = Shifted(input, p.OptAmp.nPinLoss / 1000.0);
                output = Shifted(output, p.OptAmp.nPoutLoss / 1000.0);
                int sig = PeakIndex(input);
                // the spans come in 0.1 pm (the document's 0.01 nm times 100)
                double mask = p.OptAmp.nMaskedSpan > 0 ? p.OptAmp.nMaskedSpan / 10000.0 : 0.0;
                double fit = p.OptAmp.nFittingSpan > 0 ? p.OptAmp.nFittingSpan / 10000.0 : 0.0;
                double gain, nf, ase;
                Channel(input, output, sig, mask, fit, 0.0, out gain, out nf, out ase);
                r.DoubleSignalWave = output.Wavelength[sig];
                r.DoublePinLevel = input.Level[sig];
                r.DoublePoutLevel = output.Level[sig];
                r.DoubleASELevelRes = ase;
                r.DoubleRes = output.ResolutionNm;
                r.DoubleGain = gain;
                r.DoubleNF = nf > -999.0 ? nf + p.OptAmp.nNFCal / 1000.0 : nf;   // NF calibration in 0.001 dB
                r.InvalidMaskedSpan = false;
                r.bValid = true;
                r.SaveValid = true;
                return r;
            }
            ResultOptAmpMulti m = new ResultOptAmpMulti();
            int peak = PeakIndex(input);
            double slice = p.OptAmpMulti.nSliceLevel > 0 ? p.OptAmpMulti.nSliceLevel / LEVEL_RES : 20.0;
            double excursion = p.OptAmpMulti.nSearchThreshold > 0 ? p.OptAmpMulti.nSearchThreshold / LEVEL_RES : 0.0;
            List<int> ch = new List<int>();
            foreach (int i in Extremes(input.Level, excursion, false))
            {
                if (input.Level[i] >= input.Level[peak] - slice)
                {
                    ch.Add(i);
                }
            }
            // ASE mode (AP AMP2,ASE): AREA reads the ASE over the spans; POINT at the point distance (0.1 pm) or one resolution off
            bool area = p.OptAmpMulti.nDetectType == SpecAseModeInfo.ASE_AREA;
            double mmask = area && p.OptAmpMulti.nMaskedSpan > 0 ? p.OptAmpMulti.nMaskedSpan / 10000.0 : 0.0;
            double mfit = area && p.OptAmpMulti.nFittingSpan > 0 ? p.OptAmpMulti.nFittingSpan / 10000.0 : 0.0;
            double mpoint = area ? 0.0 : p.OptAmpMulti.nPointMode == 2 ? p.OptAmpMulti.nPoint / 10000.0
                : p.OptAmpMulti.nPointMode == 1 ? output.ResolutionNm : 0.0;
            m.DoubleSliceLevel = slice;
            m.PeakCount = ch.Count;
            m.DetailOut = new ResultOptAmpMultiDetail[ch.Count];
            double gmin = double.MaxValue, gmax = double.MinValue;
            for (int k = 0; k < ch.Count; k++)
            {
                int i = ch[k];
                ResultOptAmpMultiDetail d = new ResultOptAmpMultiDetail();
                double gain, nf, ase;
                Channel(input, output, i, mmask, mfit, mpoint, out gain, out nf, out ase);
                d.DoubleWave = output.Wavelength[i];
                d.DoublePinLevel = input.Level[i];
                d.DoublePoutLevel = output.Level[i];
                d.DoubleASELevelRes = ase;
                d.DoubleRes = output.ResolutionNm;
                d.DoubleGain = gain;
                d.DoubleNF = nf;
                d.bValid = true;
                m.DetailOut[k] = d;
                gmin = Math.Min(gmin, gain);
                gmax = Math.Max(gmax, gain);
            }
            if (ch.Count > 1)
            {
                double w0 = output.Wavelength[ch[0]], w1 = output.Wavelength[ch[ch.Count - 1]];
                m.DoubleGainSlope = (m.DetailOut[ch.Count - 1].DoubleGain - m.DetailOut[0].DoubleGain) / (w1 - w0);
                m.DoubleGainVari = gmax - gmin;
            }
            else
            {
                m.DoubleGainSlope = -999.99;
                m.DoubleGainVari = ch.Count == 1 ? 0.0 : -999.99;
            }
            m.bValid = ch.Count > 0;
            m.SaveValid = m.bValid;
            return m;
        }

        /// <summary>
        /// One channel: ASE = output level interpolated across the signal from the points just outside
        /// the masked span (within the fitting span), or at pointNm from the signal; gain = (Pout - Pase) / Pin;
        /// NF = Pase / (h nu G B) + 1 / G, B the resolution bandwidth in Hz.
        /// </summary>
        private static void Channel(SweptTrace input, SweptTrace output, int i, double maskNm, double fitNm, double pointNm, out double gainDb, out double nfDb, out double aseDbm)
        {
            double wl = output.Wavelength[i];
            double half = Math.Max(maskNm / 2.0, NdbWidth1(input, i));
            double width = fitNm > 0 ? fitNm : Math.Max(half, output.Step * 5);
            double dist = pointNm > 0 ? pointNm : half + width / 2.0;
            double left = LevelAt(output, wl - dist);
            double right = LevelAt(output, wl + dist);
            double aseLin = (Math.Pow(10, left / 10) + Math.Pow(10, right / 10)) / 2.0;
            aseDbm = ToDbm(aseLin);
            double pin = input.Linear(i);
            double pout = output.Linear(i);
            double g = (pout - aseLin) / pin;
            if (g <= 0)
            {
                gainDb = -999.99;
                nfDb = -999.99;
                return;
            }
            gainDb = 10.0 * Math.Log10(g);
            double res = output.ResolutionNm > 0 ? output.ResolutionNm : output.Step;
            double lambdaM = wl * 1e-9;
            double nu = LIGHT_M_PER_S / lambdaM;
            double bHz = LIGHT_M_PER_S * (res * 1e-9) / (lambdaM * lambdaM);
            double aseW = aseLin * 1e-3;
            double nf = aseW / (PLANCK * nu * g * bHz) + 1.0 / g;
            nfDb = nf > 0 ? 10.0 * Math.Log10(nf) : -999.99;
        }

        /// <summary>The trace with its levels shifted by db (a loss before or after the amplifier).</summary>
        private static SweptTrace Shifted(SweptTrace t, double db)
        {
            SweptTrace s = new SweptTrace();
            s.Wavelength = t.Wavelength;
            s.Level = Array.ConvertAll(t.Level, v => v + db);
            s.ResolutionNm = t.ResolutionNm;
            return s;
        }

        private static double NdbWidth1(SweptTrace t, int i)
        {
            double l, r;
            NdbEdges(t, i, 3.0, out l, out r);
            return (r - l) / 2.0;
        }

        /// <summary>Where the light is: center and 20 dB width around the highest point (for auto measure).</summary>
        public static ResultAutoMeas AutoMeasure(SweptTrace t)
        {
            ResultAutoMeas r = new ResultAutoMeas();
            int peak = PeakIndex(t);
            double l, rr;
            OuterEdges(t, t.Level[peak] - 20.0, out l, out rr);
            SetWidth(r, l, rr);
            r.DoubleMaxPeakLevel = t.Level[peak];
            r.DoubleMaxPeakWave = t.Wavelength[peak];
            r.bValid = true;
            r.SaveValid = true;
            return r;
        }

        public static ResultPowerMonitor PowerMonitor(SweptTrace t)
        {
            ResultPowerMonitor r = new ResultPowerMonitor();
            r.TraceData = TotalPower(t, double.MinValue) / 1000.0;
            r.TraceDataValid = r.TraceData > 0;
            r.bValid = true;
            r.SaveValid = true;
            return r;
        }
        #endregion
    }
}
