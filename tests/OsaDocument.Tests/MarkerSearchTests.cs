using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace OsaDocument.Tests
{
    /// <summary>
    /// Markers and search (J18-J24) on a spectrum with peaks at 1530 (-10 dBm), 1550 (-5 dBm), 1570 (-20 dBm)
    /// and dips at 1540 (-75 dBm), 1560 (-70 dBm) on a -60 dBm floor, swept 1500-1600 nm (1001 points, 0.1 nm).
    /// </summary>
    public class MarkerSearchTests
    {
        private static readonly string[] Sweep = { "CNT 1550", "SPN 100", "SSI" };

        private static string PeaksAndDips()
        {
            StringBuilder sb = new StringBuilder("# peaks 1530/1550/1570, dips 1540/1560\n");
            for (int i = 0; i <= 5000; i++)
            {
                double wl = 1500.0 + i * 0.02;
                double lv = -60.0;
                foreach (double[] p in new[] { new[] { 1530.0, -10.0 }, new[] { 1550.0, -5.0 }, new[] { 1570.0, -20.0 } })
                {
                    double d = (wl - p[0]) / 0.5;
                    lv = Math.Max(lv, p[1] - 3.0 * d * d);
                }
                foreach (double[] p in new[] { new[] { 1540.0, -75.0 }, new[] { 1560.0, -70.0 } })
                {
                    double d = (wl - p[0]) / 0.5;
                    lv = Math.Min(lv, p[1] + 3.0 * d * d);
                }
                sb.Append(wl.ToString("0.000", CultureInfo.InvariantCulture)).Append(',')
                  .Append(lv.ToString("0.000", CultureInfo.InvariantCulture)).Append('\n');
            }
            string file = Path.Combine(Path.GetTempPath(), "OsaHostTests", Guid.NewGuid().ToString("N") + ".csv");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, sb.ToString());
            return file;
        }

        private static string[] RunAfterSweep(params string[] lines)
        {
            string[] all = new string[Sweep.Length + lines.Length];
            Sweep.CopyTo(all, 0);
            lines.CopyTo(all, Sweep.Length);
            return HostRunner.Run(PeaksAndDips(), all);
        }

        [Fact]
        public void TraceMarkerSnapsToASamplePointAndReadsItsLevel()
        {
            // a new sweep without a peak/dip search leaves the marker where it was set
            string[] answers = RunAfterSweep("TMK 1530.04", "TMK?", "SSI", "TMK?",
                ":CALC:MARK:X 1550.02NM", ":CALC:MARK:X?", ":CALC:MARK:Y?");
            Assert.Equal(new[] { "1530.0000,-10.00DBM", "1530.0000,-10.00DBM", "+1.55000000E-006", "-5.00000000E+000" }, answers);
        }

        [Fact]
        public void DeltaMarkerGivesWavelengthAndLevelDifferenceToTheTraceMarker()
        {
            string[] answers = RunAfterSweep("TMK 1550", "DMK 1530.04", "DMK?",
                ":CALC:MARK:FUNC:DELT:X:OFFS?", ":CALC:MARK:FUNC:DELT:Y:OFFS?");
            Assert.Equal(new[] { "-20.0000,-5.00DB", "-2.00000000E-008", "-5.00000000E+000" }, answers);
        }

        [Fact]
        public void WavelengthMarkersAAndBFollowTheMarkerUnit()
        {
            string[] answers = RunAfterSweep("MKA 1530", "MKB 1570.5", "MKA?", "MKB?",
                ":CALC:LMAR:X 2,1560NM", ":CALC:LMAR:X? 2", "MKV FREQ", "MKV?", "MKA?");
            Assert.Equal(new[] { "1530.0000", "1570.5000", "+1.56000000E-006", "FREQ", "195.94278" }, answers);
        }

        // J20: in frequency unit MKA/MKB take THz (CommandWaveMarkerA/B set the frequency marker, the wavelength follows)
        [Fact]
        public void WavelengthMarkersTakeFrequenciesInFrequencyUnit()
        {
            string[] answers = HostRunner.Run(null, "MKV FREQ", "MKA 195", "MKA?", ":CALC:LMAR:X 2,194THZ", "MKB?",
                "MKV WL", "MKA?", "MKB?");
            Assert.Equal(new[] { "195.00000", "194.00000", "1537.3972", "1545.3219" }, answers);
        }

        // J20: level markers C/D in dBm on log scale, in W on linear scale; the unit must fit the scale
        [Fact]
        public void LevelMarkersCAndDFollowTheLevelScale()
        {
            string[] answers = HostRunner.Run(null, "MKC -10DBM", "MKD -30DBM", "MKC?", "MKD?",
                ":CALC:LMAR:Y 4,-35", ":CALC:LMAR:Y? 4", "LLV 1MW", "MKC 0.5MW", "MKC?", ":CALC:LMAR:Y? 3", "MKC -10DBM");
            Assert.Equal(new[] { "-10.000DBM", "-30.000DBM", "-3.50000000E+001", "500.000UW", "+5.00000000E-004" },
                answers[..5]);
            Assert.StartsWith("ERROR MKC -10DBM:", answers[5]);
            Assert.Equal(6, answers.Length);
        }

        // J20: erase markers (EMK, :CALC:MARK:AOFF) turns the trace and delta markers off (MarkerParamMgr); no query
        // reads the switches, the document keeps them in its last parameters
        [Fact]
        public void EraseMarkersTurnsTheMarkersOff()
        {
            foreach (string erase in new[] { "EMK", ":CALC:MARK:AOFF" })
            {
                string dir = Path.Combine(Path.GetTempPath(), "OsaHostTests", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                Assert.Empty(HostRunner.RunIn(dir, PeaksAndDips(), "TMK 1550", "DMK 1530", erase));
                string last = File.ReadAllText(Path.Combine(dir, "OSA_LastParam.xml"));
                // a parameter is saved under one of its spellings (the one Enum.GetName gives)
                Assert.Contains("\"" + Enum.GetName(typeof(OsaClassLibrary.ParamDef), OsaClassLibrary.ParamDef.TRC_MARKER_ON) + "\" Value=\"0\"", last);
                Assert.Contains("\"" + Enum.GetName(typeof(OsaClassLibrary.ParamDef), OsaClassLibrary.ParamDef.SET477_MKR_DELTA) + "\" Value=\"0\"", last);
            }
        }

        // J21: ZMK WL takes center and width; with zoom in, the span copied to the sweep is still the zone's width
        [Fact]
        public void ZoneMarkerSetsZoomsAndCopiesItsSpanToTheSweep()
        {
            string[] answers = RunAfterSweep("ZMK WL,1540,20", "ZMK? WL", "ZMK ZOOM,IN", "ZMK? ZOOM", "ZMK SPN", "CNT?", "SPN?");
            Assert.Equal(new[] { "WL,1540.000,20.000", "ZOOM,IN", "1540.00", "20.0" }, answers);
        }

        // rule: a trace marker outside its range (600-1750 nm) is limited to it; outside the sweep but within
        // that range it stays where it is set (BeforeChangeTDMarker moves it onto the sweep only for test automation)
        [Fact]
        public void TraceMarkerOutsideItsRangeIsLimitedToIt()
        {
            string[] answers = RunAfterSweep("TMK 500", "TMK?", "TMK 1700", "TMK?");
            Assert.Equal(2, answers.Length);
            Assert.StartsWith("600.0000,", answers[0]);
            Assert.StartsWith("1700.0000,", answers[1]);
        }

        [Fact]
        public void ZoneTraceMarkerAndPeakToCenterAreRefusedInZeroSpan()
        {
            string[] answers = HostRunner.Run(PeaksAndDips(), "SPN 0", "ZMK WL,1530,1550", "ZMK SPN", "TMK 1550", "PKC");
            Assert.Equal(4, answers.Length);
            Assert.StartsWith("ERROR ZMK WL,1530,1550: Not executable in zero span.", answers[0]);
            Assert.StartsWith("ERROR ZMK SPN: Not executable in zero span.", answers[1]);
            Assert.StartsWith("ERROR TMK 1550:", answers[2]);
            Assert.StartsWith("ERROR PKC: Not executable in zero span.", answers[3]);
        }

        [Fact]
        public void PeakSearchVisitsThePeaksByLevelAndByWavelength()
        {
            string[] answers = RunAfterSweep("PKS?", "PKS PEAK", "TMK?", "PKS NEXT", "TMK?", "PKS NEXT", "TMK?",
                "PKS LEFT", "TMK?", "PKS RIGHT", "TMK?", "PKS?");
            Assert.Equal(new[] { "ERR", "1550.0000,-5.00DBM", "1530.0000,-10.00DBM", "1570.0000,-20.00DBM",
                "1550.0000,-5.00DBM", "1570.0000,-20.00DBM", "RIGHT" }, answers);
        }

        // J5/J6: the file's wavelengths are in vacuum: in vacuum (the default) the line at 1550 nm is the centre point of
        // the trace (DCA?/DMA?), the marker after the peak search and the centre after PKC; in air it sits at 1550 / n
        [Fact]
        public void InVacuumOneLineReadsOneWavelengthOnMarkerTraceAndCenter()
        {
            string[] a = HostRunner.Run(PeaksAndDips(), "CNT 1550", "SPN 10", "SSI", "PKS PEAK", "TMK?", "DCA?", "DMA?",
                "CNT 1549", "PKC", "CNT?", "WDP AIR", "SSI", "PKS PEAK", "TMK?");
            Assert.Equal("1550.0000,-5.00DBM", a[0]);
            Assert.Equal("1545.00,1555.00,1001", a[1]);
            double[] levels = a.Skip(2).Take(1001).Select(HostRunner.Num).ToArray();
            Assert.InRange(Array.IndexOf(levels, levels.Max()), 499, 501);
            Assert.Equal("1550.00", a[1003]);
            Assert.Equal(1549.5765, HostRunner.Num(a[1004]), 0.01);
        }

        // J6 with J18/J20/J25: a frequency does not depend on the medium: in air the marker and the analysis read c
        // over the vacuum wavelength, and a marker set to the line's frequency reads the line's air wavelength
        [Fact]
        public void InAirFrequenciesAreTheVacuumOnes()
        {
            string[] a = HostRunner.Run(PeaksAndDips(), "WDP AIR", "CNT 1550", "SPN 10", "ANA THR,20", "SSI", "PKS PEAK",
                "MKV FREQ", "TMK?", "ANAR?", "MKA 193.41449", "MKV WL", "MKA?");
            Assert.Equal(193.4141, HostRunner.Num(a[0]), 0.001);
            Assert.Equal(193.4145, HostRunner.Num(a[1]), 0.001);
            Assert.Equal(1549.5765, HostRunner.Num(a[2]), 0.001);
        }

        // J22: a best peak / best dip search sent again is searched again and brings the marker back to the best one
        [Fact]
        public void RepeatedBestPeakOrDipSearchMovesTheMarkerBack()
        {
            string[] answers = RunAfterSweep("PKS PEAK", "PKS NEXT", "PKS PEAK", "TMK?", "DPS DIP", "DPS RIGHT",
                ":CALC:MARK:MIN", "TMK?");
            Assert.Equal(new[] { "1550.0000,-5.00DBM", "1540.0000,-75.00DBM" }, answers);
        }

        [Fact]
        public void SearchBeyondTheLastPeakOrDipIsRefusedAndTheMarkerStays()
        {
            string[] answers = RunAfterSweep("PKS PEAK", "PKS NEXT", "PKS NEXT", "PKS NEXT", "TMK?", "PKS RIGHT",
                "DPS DIP", "DPS LAST", "TMK?");
            Assert.StartsWith("ERROR PKS NEXT: No peak found.", answers[0]);
            Assert.Equal("1570.0000,-20.00DBM", answers[1]);
            Assert.StartsWith("ERROR PKS RIGHT: No peak found.", answers[2]);
            Assert.StartsWith("ERROR DPS LAST: No dip found.", answers[3]);
            Assert.Equal("1540.0000,-75.00DBM", answers[4]);
        }

        [Fact]
        public void DipSearchVisitsTheDipsAndEndsThePeakSearch()
        {
            string[] answers = RunAfterSweep("PKS PEAK", "DPS DIP", "TMK?", "DPS NEXT", "TMK?", "DPS?", "PKS?",
                ":CALC:MARK:MAX", ":CALC:MARK:MAX:NEXT", ":CALC:MARK:X?", ":CALC:MARK:MIN", ":CALC:MARK:MIN:NEXT", ":CALC:MARK:X?");
            Assert.Equal(new[] { "1540.0000,-75.00DBM", "1560.0000,-70.00DBM", "NEXT", "ERR",
                "+1.53000000E-006", "+1.56000000E-006" }, answers);
        }

        // J23: PKC / PKL apply at once to the swept trace's peak; in SCPI auto mode after the next sweep
        [Fact]
        public void PeakToCenterAndLevelApplyAtOnceAndInAutoModeAfterTheSweep()
        {
            string second = HostRunner.Spectrum(1500, 1600, 0.01, -60, 1520, -12, 0.5);
            string third = HostRunner.Spectrum(1500, 1600, 0.01, -60, 1580, -8, 0.5);
            string[] answers = HostRunner.Run(PeaksAndDips() + ";" + second + ";" + third,
                "CNT 1540", "SPN 100", "SSI", "PKC", "CNT?", "PKL", "RLV?",
                ":CALC:MARK:MAX:SRL:AUTO ON", "SSI", "RLV?", ":CALC:MARK:MAX:SRL:AUTO OFF",
                ":CALC:MARK:MAX:SCEN:AUTO ON", "SPN 100", "SSI", "CNT?");
            Assert.Equal(new[] { "1550.00", "-5.0", "-12.0", "1580.00" }, answers);
        }

        [Fact]
        public void ScpiAutoPeakToCenterAndLevelAreSetAndQueried()
        {
            string[] answers = HostRunner.Run(null, ":CALC:MARK:MAX:SCEN:AUTO?", ":CALC:MARK:MAX:SCEN:AUTO ON",
                ":CALC:MARK:MAX:SCEN:AUTO?", ":CALC:MARK:MAX:SRL:AUTO 1", ":CALC:MARK:MAX:SRL:AUTO?", ":CALC:MARK:MAX:SRL:AUTO X");
            Assert.Equal(new[] { "0", "1", "1" }, new[] { answers[0], answers[1], answers[2] });
            Assert.StartsWith("ERROR :CALC:MARK:MAX:SRL:AUTO X:", answers[3]);
        }

        [Fact]
        public void PeakToPeakMarkerReadsTheTraceSwing()
        {
            string[] answers = RunAfterSweep("PPMK?", "PPC ON", "PPC?", "PPMK?", ":CALC:MARK:PP:DATA?");
            Assert.Equal(new[] { "-999.99", "ON", "70.00DB", "+7.00000000E+001" }, answers);
        }

        // J18/J22/J25: marker, search and analysis act on the active trace B (WDM, 1545-1553 nm), swept before A
        // (a DFB line on 1544-1554 nm)
        [Fact]
        public void MarkerSearchAndAnalysisReadTheActiveTraceOnItsOwnRange()
        {
            string wdm = HostRunner.Spectrum(1540, 1560, 0.002, -45, 1546, -5, 0.2, 1548, -3, 0.2, 1550, -4, 0.2, 1552, -6, 0.2);
            string dfb = HostRunner.Spectrum(1540, 1560, 0.002, -60, 1550, 0, 0.1);
            string[] answers = HostRunner.Run(wdm + ";" + dfb, "TTP B,WRITE", "TSL B", ":TRAC:STAT:TRB ON", "CNT 1549", "SPN 8", "SSI",
                "TTP B,FIX", "TSL A", "CNT 1549", "SPN 10", "SSI", "TSL B", "TMK 1550", "TMK?", "PKS PEAK", "TMK?",
                "ANA THR,20", "ANAR?");
            Assert.Equal(new[] { "1550.0000,-4.00DBM", "1548.0000,-3.00DBM", "1548.993,6.966" }, answers);
        }

        [Fact]
        public void ManualSearchThresholdLimitsThePeakList()
        {
            string[] answers = HostRunner.Run(PeaksAndDips(), "STHR 45", "STHRS MANUAL", "STHRS?", "STHR 45", "STHR?",
                "CNT 1550", "SPN 100", "SSI", "PKS PEAK", "PKS NEXT", "TMK?", "PKS NEXT");
            Assert.StartsWith("ERROR STHR 45:", answers[0]);
            Assert.Equal(new[] { "MANUAL", "45.00", "1530.0000,-10.00DBM" }, new[] { answers[1], answers[2], answers[3] });
            Assert.StartsWith("ERROR PKS NEXT: No peak found.", answers[4]);
            Assert.Equal(5, answers.Length);
        }
    }
}
