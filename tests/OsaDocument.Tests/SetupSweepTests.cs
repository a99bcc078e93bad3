using System;
using System.IO;
using System.Linq;
using Xunit;

namespace OsaDocument.Tests
{
    /// <summary>
    /// Measurement setup and sweep (J5-J13), run through the host as a user does.
    /// </summary>
    public class SetupSweepTests
    {
        // J5: start, stop, span and center follow each other whichever is set
        [Fact]
        public void SweepRangeStaysConsistentWhicheverValueIsSet()
        {
            string[] a = HostRunner.Run(null,
                "CNT 1550", "SPN 20", "STA?", "STO?",
                "STA 1545", "CNT?", "SPN?",
                "WSS 1500,1600", "CNT?", "SPN?",
                ":SENS:WAV:SPAN:FULL", ":SENS:WAV:STAR?", ":SENS:WAV:STOP?");
            Assert.Equal(new[] { "1540.00", "1560.00", "1552.50", "15.0", "1550.00", "100.0",
                "+6.00000000E-007", "+1.75000000E-006" }, a);
        }

        // J5 rules: start/stop pair outside the range, reversed, or narrower than 0.2 nm; wrong argument count
        [Fact]
        public void StartStopPairOutsideItsRulesIsRefused()
        {
            string[] a = HostRunner.Run(null,
                "WSS 1500,1600", "WSS 500,1600", "WSS 1600,1500", "WSS 1500,1500.1", "SPN 1,2", "STA?", "STO?");
            Assert.StartsWith("ERROR WSS 500,1600: Invalid wavelength.", a[0]);
            Assert.StartsWith("ERROR WSS 1600,1500:", a[1]);
            Assert.StartsWith("ERROR WSS 1500,1500.1:", a[2]);
            Assert.StartsWith("ERROR SPN 1,2: Wrong number of parameters", a[3]);
            Assert.Equal(new[] { "1500.00", "1600.00" }, a.Skip(4));
        }

        // J6: air/vacuum, wavelength offset, level offset
        [Fact]
        public void MediumAndOffsetsAreSetAndQueried()
        {
            string[] a = HostRunner.Run(null,
                "WDP AIR", "WDP?", "WOFS 0.5", "WOFS?", "LOFS 3.2", "LOFS?",
                ":SENS:CORR:RVEL:MED VAC", ":SENS:CORR:RVEL:MED?");
            Assert.Equal(new[] { "AIR", "0.50", "3.20", "VAC" }, a);
        }

        // J6: the wavelength and level offsets shift the trace, the marker and the CSV once
        [Fact]
        public void OffsetsShiftTraceMarkerAndCsvOnce()
        {
            string dir = Path.Combine(Path.GetTempPath(), "OsaHostTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string spectrum = HostRunner.Spectrum(1500, 1600, 0.01, -70, 1550, 0, 0.05);
            string[] a = HostRunner.RunIn(dir, spectrum, "WOFS 0.5", "LOFS 3.5", "CNT 1550", "SPN 10", "SSI", "PKS PEAK", "TMK?",
                "DMA?", "SVCSV \"o\"");
            Assert.Equal("1550.5000,3.50DBM", a[0]);
            double[] levels = a.Skip(1).Select(HostRunner.Num).ToArray();
            Assert.Equal(550, Array.IndexOf(levels, levels.Max()));
            Assert.Equal(3.5, levels.Max(), 2);
            Assert.Contains("1550.500000,2.2387E000", File.ReadAllText(Path.Combine(dir, "Csv", "o.csv")));
        }

        // J7: log scale and reference level
        [Fact]
        public void LogScaleAndReferenceLevelAreSetAndQueried()
        {
            string[] a = HostRunner.Run(null, "LOG 5", "LOG?", "RLV -20", "RLV?", "LVS?");
            Assert.Equal(new[] { "5.0", "-20.0", "LOG" }, a);
        }

        // J7: linear scale and back; the reference level is converted log -> linear -> log by the document
        [Fact]
        public void LinearScaleAndBackKeepTheReferenceLevel()
        {
            string[] a = HostRunner.Run(null, "RLV -10", "LLV 1MW", "LVS?", "LLV?", "LOG 2", "LVS?", "LOG?", "RLV?",
                ":DISP:TRAC:Y1:SPAC LIN", ":DISP:TRAC:Y1:SPAC?", ":DISP:TRAC:Y1:BLEV?",
                ":DISP:TRAC:Y:PDIV 5DB", ":DISP:TRAC:Y1:SPAC?", ":DISP:TRAC:Y:PDIV?");
            Assert.Equal(new[] { "LIN", "1.0MW", "LOG", "2.0", "0.0", "1", "+1.00000000E-003",
                "0", "+5.00000000E+000" }, a);
        }

        // J7: the linear level LLV sets is the one the switch back to log converts
        [Fact]
        public void LinearLevelBecomesTheLogReferenceLevel()
        {
            string[] a = HostRunner.Run(null, "LLV 2MW", "LOG 10", "RLV?", ":DISP:TRAC:Y1:RLEV?");
            Assert.Equal(new[] { "3.0", "+3.00000000E+000" }, a);
        }

        // J7 rules: linear level outside 0.1 to 999.9 of its unit, wrong argument count
        [Fact]
        public void LinearLevelOutsideItsRangeIsRefused()
        {
            string[] a = HostRunner.Run(null, "LLV 500UW", "LLV 1000MW", "LLV 1MW,2", "LLV?");
            Assert.StartsWith("ERROR LLV 1000MW: Value out of range. Max limit = 999.9", a[0]);
            Assert.StartsWith("Min limit = 0.1", a[1]);
            Assert.StartsWith("ERROR LLV 1MW,2: Wrong number of parameters", a[2]);
            Assert.Equal(new[] { "500.0UW" }, a[3..]);
        }

        // J8: resolution, VBW, smoothing, sampling points, dynamic range
        [Fact]
        public void ResolutionVbwSmoothingPointsAndDynamicRangeAreSetAndQueried()
        {
            string[] a = HostRunner.Run(null,
                "RES 0.2", "RES?", "VBW 100HZ", "VBW?", "SMT 5", "SMT?", "MPT 501", "MPT?", "DRG HIGH", "DRG?");
            Assert.Equal(new[] { "0.2", "100HZ", "5", "501", "HIGH" }, a);
        }

        // J5 and J8: SCPI numbers answer in metres, so an answer sent back keeps the value; sweep points and
        // chopper answer their own setting
        [Fact]
        public void ScpiAnswersGoBackAsTheyCame()
        {
            string[] a = HostRunner.Run(null, "CNT 1550", ":SENS:WAV:CENT?", ":SENS:WAV:CENT +1.55000000E-006", "CNT?",
                "MPT 501", "DRG HIGH", ":SENS:SWE:POIN?", ":SENS:CHOP?");
            Assert.Equal(new[] { "+1.55000000E-006", "1550.00", "501", "1" }, a);
        }

        // J9: each single sweep reads the next spectrum file into trace A
        [Fact]
        public void SingleSweepPutsTheFilesSpectrumIntoTraceA()
        {
            string first = HostRunner.Spectrum(1500, 1600, 0.01, -70, 1530, -20, 0.5, 1550.2, -10, 0.5);
            string second = HostRunner.Spectrum(1500, 1600, 0.01, -70, 1540, -20, 0.5);
            string[] a = HostRunner.Run(first + ";" + second, "CNT 1550.2", "SPN 40", "MPT 51", "SSI", "DMA?", "SSI", "DMA?");
            Assert.Equal(102, a.Length);
            double[] sweep1 = a.Take(51).Select(HostRunner.Num).ToArray();
            double[] sweep2 = a.Skip(51).Select(HostRunner.Num).ToArray();
            Assert.Equal(-10.0, sweep1.Max(), 2);
            Assert.Equal(25, System.Array.IndexOf(sweep1, sweep1.Max()));
            Assert.Equal(-20.48, sweep2.Max(), 2);
            Assert.Equal(-70.0, sweep2[25], 2);
        }

        // J9: SCPI single sweep, repeat mode kept by the remote, stop
        [Fact]
        public void ScpiSweepModeIsKeptAndInitiateSweeps()
        {
            string spectrum = HostRunner.Spectrum(1500, 1600, 0.01, -70, 1550.2, -10, 0.5);
            string[] a = HostRunner.Run(spectrum,
                ":INIT:SMOD?", ":INIT:SMOD REP", ":INIT:SMOD?", ":INIT:SMOD SING",
                "CNT 1550.2", "SPN 40", "MPT 51", ":INIT", "DMA?", ":ABOR");
            Assert.Equal(new[] { "1", "2" }, a.Take(2));
            Assert.Equal(53, a.Length);
            Assert.Equal(-10.0, a.Skip(2).Select(HostRunner.Num).Max(), 2);
        }

        // J9: :INIT:IMM:SEQ1 sweeps once as :INIT does and leaves the application as it was
        [Fact]
        public void InitiateImmediateSequenceSweepsOnce()
        {
            string spectrum = HostRunner.Spectrum(1500, 1600, 0.01, -70, 1550.2, -10, 0.5);
            string[] a = HostRunner.Run(spectrum, "CNT 1550.2", "SPN 10", ":INIT:IMM:SEQ1", "PKS PEAK", "TMK?", "AP?");
            Assert.Equal(new[] { "1550.2000,-10.00DBM", "OFF" }, a);
        }

        // J9 and J12: a repeat sweep runs until SST and MOD? answers repeat meanwhile; stop after it, as after
        // a single sweep has ended
        [Fact]
        public void RepeatSweepRunsUntilStopAndMeasureModeFollows()
        {
            string spectrum = HostRunner.Spectrum(1500, 1600, 0.01, -70, 1550.2, -10, 0.5);
            string[] a = HostRunner.Run(spectrum, "MOD?", "SRT", "MOD?", "SST", "MOD?", "*ESR?", "SSI", "MOD?");
            Assert.Equal(new[] { "0", "2", "0", "1", "0" }, a);
        }

        // J9: no trace file is written while a sweep runs; once it is stopped it is
        [Fact]
        public void TraceFileIsRefusedWhileSweeping()
        {
            string spectrum = HostRunner.Spectrum(1500, 1600, 0.01, -70, 1550.2, -10, 0.5);
            string[] a = HostRunner.Run(spectrum, "SRT", "SVCSV \"w1\"", "SST", "SVCSV \"w2\"");
            Assert.Single(a);
            Assert.StartsWith("ERROR SVCSV \"w1\":", a[0]);
        }

        // J9: with no spectrum the sweep ends in the document's error
        [Fact]
        public void SweepWithoutSpectrumEndsInTheDocumentsError()
        {
            string[] a = HostRunner.Run(null, "SSI", "SST");
            Assert.Contains(a, l => l.Contains("General function"));
        }

        // J10: interval time, trigger mode and external trigger delay
        [Fact]
        public void IntervalTriggerModeAndDelayAreSetAndQueried()
        {
            string[] a = HostRunner.Run(null, "ITM 5", "ITM?", "MDM TRIGGER", "MDM?", ":TRIG:SOUR?",
                ":TRIG:SOUR INTERNAL", "MDM?", "TDL 100", "TDL?", ":TRIG:DEL?");
            Assert.Equal(new[] { "5SEC", "TRIGGER", "EXT", "NORMAL", "100", "+1.00000000E-004" }, a);
        }

        // J10: SCPI keyword arguments in their short form as in their long form; a partial keyword refused
        [Fact]
        public void TriggerSourceTakesTheShortAndLongKeyword()
        {
            string[] a = HostRunner.Run(null, ":TRIG:SOUR EXT", ":TRIG:SOUR?", "MDM?", ":TRIG:SOUR INT", "MDM?",
                ":TRIG:SOUR EXTERNAL", ":TRIG:STAT?", ":TRIG:SOUR EXTE");
            Assert.Equal(new[] { "EXT", "TRIGGER", "NORMAL", "1" }, a.Take(4));
            Assert.StartsWith("ERROR :TRIG:SOUR EXTE: Illegal parameter value", a[4]);
            Assert.Equal(5, a.Length);
        }

        // J12: PWR starts the power monitor on the file's total power, SPC ends it; MOD? follows; a wavelength
        // outside the list is refused, and so is a sweep setting while the power monitor runs
        [Fact]
        public void PowerMonitorReadsTheTotalPowerUntilSpectrumModeReturns()
        {
            // flat -40 dBm, 1001 points at 0.1 nm step and resolution: 1001 x 0.1 uW = 0.1001 mW
            string spectrum = HostRunner.Spectrum(1500, 1600, 0.01, -40);
            string[] a = HostRunner.Run(spectrum, "WSS 1500,1600", "MPT 1001", "RES 0.1", "MOD?", "PWRR?",
                "PWR 1000", "PWR 1300", "PWR?", "MOD?", "PWRR?", ":INIT:POW:DATA?", "CNT 1540",
                "SPC", "MOD?", "PWRR?", "CNT 1540", "CNT?");
            Assert.Equal(new[] { "0", "***" }, a.Take(2));
            Assert.StartsWith("ERROR PWR 1000: Illegal parameter value", a[2]);
            Assert.Equal(new[] { "1300.0", "3", "-10", "-1.00000000E+001" }, a.Skip(3).Take(4));
            Assert.StartsWith("ERROR CNT 1540: Not executable during power monitor.", a[7]);
            Assert.Equal(new[] { "0", "***", "1540.00" }, a.Skip(8));
        }

        // J12: one light gives one reading, as ANA PWR on a fine sweep: at the preset range (whose points would miss a
        // 0.02 nm line) and at a 10 nm span, before and after the first sweep (whose actual resolution is 0 until then)
        [Fact]
        public void PowerMonitorReadsOneLightAlikeAtAnyRangeAndHistory()
        {
            string spectrum = HostRunner.Spectrum(1540, 1560, 0.001, -90, 1550, 0, 0.02);
            string[] a = HostRunner.Run(spectrum, "PWR 1550", "PWRR?", "SPC", "CNT 1550", "SPN 10", "PWR 1550", "PWRR?",
                "SPC", "SSI", "ANA PWR", "ANAR?", "PWR 1550", "PWRR?", "SPC", "STA 600", "STO 1750", "SSI", "PWR 1550", "PWRR?");
            Assert.Equal(5, a.Length);
            Assert.All(a, r => Assert.InRange(HostRunner.Num(r), -3.75, -3.65));
        }

        // J11: auto measure (native, and SCPI :INIT in AUTO mode) narrows span and center onto the file's signal
        [Fact]
        public void AutoMeasureCentersOnTheSignal()
        {
            string spectrum = HostRunner.Spectrum(1500, 1600, 0.01, -70, 1540, -20, 0.5);
            string[] a = HostRunner.Run(spectrum, "AUT", "CNT?", "SPN?",
                "WSS 1500,1600", ":INIT:SMOD AUTO", ":INIT", ":SENS:WAV:CENT?", ":SENS:WAV:SPAN?");
            Assert.Equal(new[] { "1540.00", "10.0", "+1.54000000E-006", "+1.00000000E-008" }, a);
            // without light: a retry, then the error stop, its error in the ESR and its bit (8) in ESR2
            string[] failed = HostRunner.Run(null, "*CLS", "AUT", "*ESR?", ":STATus:EVENt:CONDition?");
            Assert.StartsWith("ERROR AUT: Auto measure failed", failed[0]);
            Assert.Equal(new[] { "17", "8" }, failed.Skip(1));
        }

        // J12 and J13: multi-marker mode and the front-end switches
        [Fact]
        public void SwitchesAreSetAndQueried()
        {
            string[] a = HostRunner.Run(null,
                "MMM ON", "MMM?", "ATT ON", "ATT?", "AOFS OFF", "AOFS?", "ACAL ON", "ACAL?",
                ":SOUR:STAT 'EELED1550',ON", "OPT?", ":SOUR:STAT 'XX',ON", "ATT 0", "ATT?", "AOFS 1", "AOFS?");
            Assert.Equal(new[] { "ON", "ON", "OFF", "ON", "ON" }, a.Take(5));
            Assert.StartsWith("ERROR :SOUR:STAT 'XX',ON:", a[5]);
            Assert.Equal(new[] { "OFF", "ON" }, a.Skip(6));   // 0 and 1 switch as OFF and ON do
        }
    }
}
