using System;
using System.Globalization;
using System.IO;
using System.Text;
using Xunit;

namespace OsaDocument.Tests
{
    /// <summary>
    /// Markers and search (J18-J24) on a spectrum with peaks at 1530 (-10 dBm), 1550 (-5 dBm), 1570 (-20 dBm)
    /// and dips at 1540 (-75 dBm), 1560 (-70 dBm) on a -60 dBm floor, swept 1500-1600 nm in air (1001 points, 0.1 nm).
    /// </summary>
    public class MarkerSearchTests
    {
        private static readonly string[] Sweep = { "WDP AIR", "CNT 1550", "SPN 100", "SSI" };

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

        [Fact]
        public void ZoneMarkerSetsZoomsAndCopiesItsSpanToTheSweep()
        {
            string[] answers = RunAfterSweep("ZMK WL,1530,1550", "ZMK? WL", "ZMK SPN", "CNT?", "SPN?", "ZMK ZOOM,IN", "ZMK? ZOOM");
            Assert.Equal(new[] { "WL,1540.000,20.000", "1540.00", "20.0", "ZOOM,IN" }, answers);
        }

        [Fact]
        public void ZoneAndTraceMarkersAreRefusedInZeroSpan()
        {
            string[] answers = HostRunner.Run(PeaksAndDips(), "SPN 0", "ZMK WL,1530,1550", "ZMK SPN", "TMK 1550");
            Assert.Equal(3, answers.Length);
            Assert.StartsWith("ERROR ZMK WL,1530,1550: Not executable in zero span.", answers[0]);
            Assert.StartsWith("ERROR ZMK SPN: Not executable in zero span.", answers[1]);
            Assert.StartsWith("ERROR TMK 1550:", answers[2]);
        }

        [Fact]
        public void PeakSearchVisitsThePeaksByLevelAndByWavelength()
        {
            string[] answers = RunAfterSweep("PKS?", "PKS PEAK", "TMK?", "PKS NEXT", "TMK?", "PKS NEXT", "TMK?",
                "PKS LEFT", "TMK?", "PKS RIGHT", "TMK?", "PKS?");
            Assert.Equal(new[] { "ERR", "1550.0000,-5.00DBM", "1530.0000,-10.00DBM", "1570.0000,-20.00DBM",
                "1550.0000,-5.00DBM", "1570.0000,-20.00DBM", "RIGHT" }, answers);
        }

        [Fact]
        public void InVacuumTheMarkerHoldsTheCorrectedWavelengthAndReadsThePeakLevel()
        {
            string[] answers = HostRunner.Run(PeaksAndDips(), "CNT 1550", "SPN 100", "SSI", "PKS PEAK", "TMK?");
            string[] marker = answers[0].Split(',');
            Assert.InRange(HostRunner.Num(marker[0]), 1550.3, 1550.5);
            Assert.Equal("-5.00DBM", marker[1]);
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

        [Fact]
        public void PeakToCenterAndPeakToLevelTakeTheNextSweepsPeak()
        {
            string[] answers = HostRunner.Run(PeaksAndDips(), "WDP AIR", "CNT 1540", "SPN 100", "SSI",
                "PKC", "SSI", "CNT?", "PKL", "SSI", "RLV?", "SPN 0", "PKC");
            Assert.Equal(new[] { "1550.00", "-5.0" }, new[] { answers[0], answers[1] });
            Assert.StartsWith("ERROR PKC: Not executable in zero span.", answers[2]);
            Assert.Equal(3, answers.Length);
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

        [Fact]
        public void ManualSearchThresholdLimitsThePeakList()
        {
            string[] answers = HostRunner.Run(PeaksAndDips(), "STHR 45", "STHRS MANUAL", "STHRS?", "STHR 45", "STHR?",
                "WDP AIR", "CNT 1550", "SPN 100", "SSI", "PKS PEAK", "PKS NEXT", "TMK?", "PKS NEXT");
            Assert.StartsWith("ERROR STHR 45:", answers[0]);
            Assert.Equal(new[] { "MANUAL", "45.00", "1530.0000,-10.00DBM" }, new[] { answers[1], answers[2], answers[3] });
            Assert.StartsWith("ERROR PKS NEXT: No peak found.", answers[4]);
            Assert.Equal(5, answers.Length);
        }
    }
}
