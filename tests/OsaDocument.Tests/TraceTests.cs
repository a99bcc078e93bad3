using System;
using System.Linq;
using Xunit;

namespace OsaDocument.Tests
{
    /// <summary>
    /// Traces (J14-J17), run through the host as a user does.
    /// </summary>
    public class TraceTests
    {
        // sweep 1549..1551 nm in 51 points (0.04 nm apart): the file points fall on the sweep points
        static readonly string[] Sweep = { "STA 1549", "STO 1551", "MPT 51", "SSI" };

        /// <summary>
        /// Peak shape in dB: level minus 3 dB per width squared, never below the floor. At 1550.2
        /// nm with center 1550 and width 0.5, d = 0.4 and the level is -20 - 0.48 = -20.48.
        /// </summary>
        static double Line(double wl, double floor, double center, double level, double width)
        {
            double d = (wl - center) / width;
            return Math.Max(floor, level - 3.0 * d * d);
        }

        // DQ and SCPI readouts end each level with a comma
        static double[] Levels(string answer)
        {
            // Drop the trailing comma first, or the split leaves an empty last field that Num
            // cannot read.
            return answer.TrimEnd(',').Split(',').Select(HostRunner.Num).ToArray();
        }

        static string[] Run(string spectrum, params string[] lines)
        {
            return HostRunner.Run(spectrum, Sweep.Concat(lines).ToArray());
        }

        // J14: active trace, trace type, display, storage mode, erase overlap (native)
        [Fact]
        public void ActiveTraceTypeDisplayStorageAndEraseOverlapAreSetAndQueried()
        {
            string file = HostRunner.Spectrum(1540, 1560, 0.01, -60, 1550, -20, 0.5);
            string[] a = HostRunner.Run(file,
                "TSL B", "TSL?", "TTP B,FIX", "TTP? B", "TMD B,OFF", "TMD? B", "TSL A",
                "STA 1549", "STO 1551", "MPT 51", "SMD A,OVL", "SMD? A", "SSI", "DMA?", "EOV A", "DMA?");
            Assert.Equal(new[] { "B", "B,FIX", "B,OFF", "A,OVL" }, a.Take(4));
            // Set commands answer nothing, so the first four answers are the queries. Then DMA?
            // gives 51 lines, and index 25 is 1550 nm, the peak.
            Assert.Equal(-20.0, HostRunner.Num(a[4 + 25]), 0.02);
            Assert.All(a.Skip(4 + 51), v => Assert.Equal("-999.99", v));
            // Four query answers plus two DMA readouts of 51 lines each.
            Assert.Equal(4 + 51 + 51, a.Length);
        }

        // J14 rules: storage only on a WRITE trace; a CALC trace takes no averaging storage
        [Fact]
        public void StorageAndTraceTypeMustAgree()
        {
            string[] a = HostRunner.Run(null,
                "SMD B,MAX", "SMD? B", "SMD A,AVS", "TTP A,CALC", "TTP? A", "SMD A,OFF", "TTP A,FIX", "SMD A,MIN", "SMD? A");
            // SMD A,AVS is accepted without an answer, so TTP A,CALC is the one refused. A stays
            // WRITE until its storage is set to OFF.
            Assert.StartsWith("ERROR SMD B,MAX: No write trace.", a[0]);
            Assert.Equal("B,OFF", a[1]);
            Assert.StartsWith("ERROR TTP A,CALC:", a[2]);
            Assert.Equal("A,WRITE", a[3]);
            Assert.StartsWith("ERROR SMD A,MIN: No write trace.", a[4]);
            Assert.Equal("A,OFF", a[5]);
        }

        // J14: storage holds across sweeps of two files: MAX the point-wise maximum, then MIN the minimum
        [Fact]
        public void MaxHoldOfTwoSweepsIsThePointwiseMaximum()
        {
            string fileA = HostRunner.Spectrum(1540, 1560, 0.01, -60, 1549.5, -20, 0.5);
            string fileB = HostRunner.Spectrum(1540, 1560, 0.01, -60, 1550.5, -25, 0.5);
            // The expected values assume each SSI sweeps the next file in the list, so each
            // storage mode sees A and then B.
            string[] a = HostRunner.Run(fileA + ";" + fileB + ";" + fileA + ";" + fileB,
                "STA 1549", "STO 1551", "MPT 51", "SMD A,MAX", "SSI", "SSI", "DQA?", "SMD A,MIN", "SSI", "SSI", "DQA?");
            // Only the two DQA? queries answer.
            double[] max = Levels(a[0]);
            double[] min = Levels(a[1]);
            for (int i = 0; i < 51; i++)
            {
                // Point i lies at 1549 + 0.04 i nm, so i = 25 is 1550 nm.
                double wl = 1549 + i * 0.04;
                double la = Line(wl, -60, 1549.5, -20, 0.5), lb = Line(wl, -60, 1550.5, -25, 0.5);
                Assert.Equal(Math.Max(la, lb), max[i], 0.02);
                Assert.Equal(Math.Min(la, lb), min[i], 0.02);
            }
        }

        // J14 rule: AVS averages (linear) over the average count
        [Fact]
        public void AverageStorageIsTheLinearMeanOverTheCount()
        {
            string fileA = HostRunner.Spectrum(1540, 1560, 0.01, -30);
            string fileB = HostRunner.Spectrum(1540, 1560, 0.01, -40);
            // The count is 2 and only two SSI follow, so the third file is never swept.
            string[] a = Run(fileA + ";" + fileB + ";" + fileA,
                "SMD A,AVS", ":CALC:AVER:COUN 2", "SSI", "SSI", "DQA?");
            // (1e-3 + 1e-4) / 2 mW = 5.5e-4 mW, which is about -32.60 dBm, not the -35 dB mean of
            // the two levels.
            double mean = 10 * Math.Log10((Math.Pow(10, -3.0) + Math.Pow(10, -4.0)) / 2);
            Assert.All(Levels(a[0]), v => Assert.Equal(mean, v, 0.02));
        }

        // J15: SCPI trace attribute, state, feed control and per-trace storage
        [Fact]
        public void ScpiTraceAttributeStateFeedAndStorageAreSetAndQueried()
        {
            string[] a = HostRunner.Run(null,
                ":TRAC:ATTR:TRB?", ":TRAC:ATTR:TRB FIX", ":TRAC:ATTR:TRB?", "TTP? B",
                ":TRAC:ATTR:TRA MAX", ":TRAC:ATTR:TRA?", "SMD? A",
                ":TRAC:STAT:TRB OFF", ":TRAC:STAT:TRB?", "TMD? B",
                ":TRAC:ATTR:RAVG:TRA 5", ":TRAC:ATTR:RAVG:TRA?", ":CALC:AVER:COUN 4", ":CALC:AVER:COUN?",
                ":TRAC:FEED:CONT TRC,NEV", ":TRAC:FEED:CONT? TRC",
                ":CALC1:MAX OFF", ":CALC1:MAX?", ":CALC1:AVER ON", ":CALC1:AVER?", "SMD? A",
                "TSL A", ":CALC:MIN ON", ":CALC:MIN?", "SMD? A");
            // There is one answer per query and none per set command. CALC1 acts on A. The
            // unsuffixed :CALC:MIN acts on the active trace, A after TSL A.
            Assert.Equal(new[] { "7", "1", "B,FIX", "2", "A,MAX", "0", "B,OFF", "5", "4", "NEV",
                "0", "1", "A,AVS", "1", "A,MIN" }, a);
        }

        // J15 rule: per-trace storage of a trace that is not WRITE is refused
        [Fact]
        public void ScpiStorageOfATraceThatIsNotWriteIsRefused()
        {
            string[] a = HostRunner.Run(null, ":CALC2:MIN ON", ":CALC2:MIN?", "TTP? B");
            Assert.StartsWith("ERROR :CALC2:MIN ON: No write trace.", a[0]);
            // B is still BLANK, so its storage cannot be set.
            Assert.Equal(new[] { "0", "B,BLANK" }, a.Skip(1));
        }

        // J16: C = A - B from two sweeps of two files (native formula, then the calculated trace); normalize display
        [Fact]
        public void CalculatedTraceIsTheDifferenceOfTwoSweptTraces()
        {
            string fileA = HostRunner.Spectrum(1540, 1560, 0.01, -60, 1550, -20, 0.5);
            string fileB = HostRunner.Spectrum(1540, 1560, 0.01, -40);
            // The shared sweep puts fileA in A, which FIX then holds. The next SSI writes fileB
            // into B.
            string[] a = Run(fileA + ";" + fileB,
                "TTP A,FIX", "TTP B,WRITE", "TSL B", "SSI",
                "FML C,A,-,B", "FML? C", "TTP C,CALC", "TTP? C", "DQC?", "DSP NRM", "DSP?", ":CALC:MATH:TRX:NORM?");
            Assert.Equal(new[] { "C,A,-,B", "C,CALC" }, a.Take(2));
            // a[2] is the DQC? readout.
            Assert.Equal(new[] { "NRM", "NRM" }, a.Skip(3));
            double[] c = Levels(a[2]);
            Assert.Equal(51, c.Length);
            for (int i = 0; i < 51; i++)
            {
                // B is flat at -40 dBm, so A - B is A's shape raised by 40 dB.
                Assert.Equal(Line(1549 + i * 0.04, -60, 1550, -20, 0.5) + 40, c[i], 0.02);
            }
        }

        // J16: a CALC trace reads back in the relative range (+-100 dB), so A - B = +40 dB is not cut at +30
        [Fact]
        public void CalculatedTraceReadsBackAboveThirtyDecibels()
        {
            string fileA = HostRunner.Spectrum(1540, 1560, 0.01, -20);
            string fileB = HostRunner.Spectrum(1540, 1560, 0.01, -60);
            string[] a = Run(fileA + ";" + fileB,
                "TTP A,FIX", "TTP B,WRITE", "TSL B", "SSI", "FML C,A,-,B", "TTP C,CALC", "DQC?", ":TRAC:DATA:Y? TRC");
            // DQC? and :TRAC:DATA:Y? each give 51 points of -20 - (-60) = 40 dB.
            double[] c = Levels(a[0]).Concat(Levels(a[1])).ToArray();
            Assert.Equal(102, c.Length);
            Assert.All(c, v => Assert.Equal(40.0, v, 0.02));
        }

        // J16: SCPI math state switches the trace to CALC (calculated at once) and back to WRITE;
        // the formula of a trace that is not BLANK is refused. The math state makes C the active trace; B is made
        // active again before the readout of C
        [Fact]
        public void ScpiMathStateCalculatesTheTraceAndFormulaNeedsABlankTarget()
        {
            string fileA = HostRunner.Spectrum(1540, 1560, 0.01, -30);
            string fileB = HostRunner.Spectrum(1540, 1560, 0.01, -45);
            string[] a = Run(fileA + ";" + fileB,
                "TTP A,FIX", "TTP B,WRITE", "TSL B", "SSI",
                ":CALC3:MATH TRA-TRB", ":CALC3:MATH?", ":CALC3:MATH:STAT ON", ":CALC3:MATH:STAT?", "TSL B", ":TRAC:Y? TRC",
                "FML C,B,-,A", ":CALC3:MATH:STAT OFF", "TTP? C");
            Assert.Equal(new[] { "TRC,TRA,/,TRB", "1" }, a.Take(2));
            // -30 - (-45) = 15 dB at every point.
            Assert.All(Levels(a[2]), v => Assert.Equal(15.0, v, 0.02));
            // C is now CALC, not BLANK, so FML is refused. Switching the math state OFF then
            // returns C to WRITE.
            Assert.StartsWith("ERROR FML C,B,-,A:", a[3]);
            Assert.Equal("C,WRITE", a[4]);
        }

        // J17: the levels read back are the swept file's levels at the sweep's points (DM, DQ, DC, SCPI)
        [Fact]
        public void TraceDataAreTheFilesLevelsAtTheSweepPoints()
        {
            string file = HostRunner.Spectrum(1540, 1560, 0.01, -60, 1550, -20, 0.5);
            string[] a = Run(file, "DQA?", "DCA?", ":TRAC:DATA:Y:DCA?", ":FORM?", ":TRAC? TRA", "DMA?");
            double[] dq = Levels(a[0]);
            double[] scpi = Levels(a[4]);
            // DMA? answers one line per point, starting after the five single answers.
            double[] dm = a.Skip(5).Select(HostRunner.Num).ToArray();
            Assert.Equal(new[] { "1549.00,1551.00,51", "+1.54900000E+003,+1.55100000E+003,51", "ASC,+0" }, a.Skip(1).Take(3));
            Assert.Equal(51, dm.Length);
            for (int i = 0; i < 51; i++)
            {
                double expected = Line(1549 + i * 0.04, -60, 1550, -20, 0.5);
                Assert.Equal(expected, dq[i], 0.02);
                Assert.Equal(expected, scpi[i], 0.02);
                Assert.Equal(expected, dm[i], 0.02);
            }
        }

        // J17: on a linear scale the readouts give the swept levels in W units (DQ in mW, SCPI in W)
        [Fact]
        public void LinearScaleReadoutsGiveTheLevelsInWattUnits()
        {
            string file = HostRunner.Spectrum(1540, 1560, 0.01, -60, 1550, -20, 0.5);
            // LLV 1MW switches to a linear scale. The expected value is 10^(dBm/10) mW, and SCPI
            // watts times 1000 give mW. The bound allows 0.5 %.
            string[] a = Run(file, "LLV 1MW", "DQA?", ":TRAC? TRA");
            double[] mw = Levels(a[0]);
            double[] w = Levels(a[1]);
            Assert.Equal(51, mw.Length);
            Assert.Equal(51, w.Length);
            for (int i = 0; i < 51; i++)
            {
                double expected = Math.Pow(10, Line(1549 + i * 0.04, -60, 1550, -20, 0.5) / 10);
                Assert.InRange(mw[i] / expected, 0.995, 1.005);
                Assert.InRange(w[i] * 1000 / expected, 0.995, 1.005);
            }
        }

        // J16: the normalize display gives the levels relative to the trace's peak (marker on the peak: 0 dB)
        [Fact]
        public void NormalizeDisplayGivesLevelsRelativeToThePeak()
        {
            string file = HostRunner.Spectrum(1540, 1560, 0.01, -60, 1550, -20, 0.5);
            string[] a = Run(file, "DSP NRM", "TMK 1550", "TMK?", "TMK 1550.2", "TMK?", "DSP NRMZ", "TMK?");
            // At the peak the relative level may print with a minus sign.
            Assert.Matches(@"^1550\.0000,-?0\.00DB$", a[0]);
            // At 1550.2 nm the level is 0.48 dB below the peak. NRMZ shows the same point as the
            // absolute -20.48 dBm.
            Assert.Equal(new[] { "1550.2000,-0.48DB", "1550.2000,-20.48DBM" }, a.Skip(1));
        }

        // J17 rules: REAL,64 answers an IEEE block of 8 bytes per point; a blank trace reads -999.99
        [Fact]
        public void BinaryBlockHoldsEightBytesPerPointAndABlankTraceReadsNoLevel()
        {
            string file = HostRunner.Spectrum(1540, 1560, 0.01, -50);
            string[] a = Run(file, ":FORM REAL,64", ":FORM?", ":TRAC? TRA", ":FORM ASC", "DQB?");
            Assert.Equal("REAL,+64", a[0]);
            // The header is '#', one digit giving the length of the count (3), then 408 = 51
            // points × 8 bytes.
            Assert.StartsWith("#3408", a[1]);
            Assert.Equal(5 + 408, a[1].Length);
            // Each byte of the block travels as one char; casting the char back gives the byte.
            byte[] block = a[1].Substring(5).Select(ch => (byte)ch).ToArray();
            for (int i = 0; i < 51; i++)
            {
                Assert.Equal(-50.0, BitConverter.ToDouble(block, i * 8), 6);
            }
            // B was never swept, and the readout is ASCII again after :FORM ASC.
            Assert.All(a[2].TrimEnd(',').Split(','), v => Assert.Equal("-999.99", v));
        }
    }
}
