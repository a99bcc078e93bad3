using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace OsaDocument.Tests
{
    /// <summary>
    /// The test applications: selection, the sweep, and the result the document reads back,
    /// each from a spectrum that suits the test.
    /// </summary>
    public class ApplicationTests
    {
        // DFB laser at 1550 nm (0 dBm) with side modes at 1549.2 nm (-35 dBm) and 1550.8 nm (-40 dBm)
        static string DfbLine()
        {
            return HostRunner.Spectrum(1545, 1555, 0.002, -70, 1550, 0, 0.02, 1549.2, -35, 0.02, 1550.8, -40, 0.02);
        }

        static string[] Fields(string answer)
        {
            return answer.Split(',');
        }

        static double Field(string answer, int index)
        {
            return HostRunner.Num(Fields(answer)[index]);
        }

        // J33: no application, selection by SCPI category and instrument select, result of the sweep, application off
        [Fact]
        public void ApplicationIsSelectedItsResultReadAndSwitchedOff()
        {
            string[] a = HostRunner.Run(DfbLine(), "CNT 1550", "SPN 10", "APR?", ":CALC:CAT FPLD", "APR?",
                ":INST:SEL 'DFB'", ":INST:SEL?", "SSI", "APR?", "AP OFF", "APR?");
            Assert.Equal("***", a[0]);
            Assert.Equal(8, Fields(a[1]).Length);           // the FP-LD result, not measured yet
            Assert.Equal("-1", Fields(a[1])[0]);
            Assert.Equal("DFB", a[2]);
            Assert.Equal(35.0, Field(a[3], 0), 1);          // SMSR
            Assert.Equal(1550.0, Field(a[3], 2), 2);        // peak wavelength
            Assert.Equal(1549.2, Field(a[3], 4), 2);        // side mode wavelength
            Assert.Equal("***", a[4]);
            Assert.Equal(5, a.Length);
        }

        // J33 rule: selecting another application clears the result of the previous one
        [Fact]
        public void SwitchingApplicationClearsThePreviousResult()
        {
            string[] a = HostRunner.Run(DfbLine(), "CNT 1550", "SPN 10", "AP DFB", "SSI", "APR? DFB", "AP FP", "APR? DFB");
            Assert.Equal(35.0, Field(a[0], 0), 1);
            Assert.Equal("-999.99", Fields(a[1])[0]);
            Assert.Equal(2, a.Length);
        }

        // rule: a test parameter out of its range, or a channel number that does not exist, is refused
        [Fact]
        public void TestParameterOutOfRangeIsRefused()
        {
            string[] a = HostRunner.Run(null, "AP AMP,CAL,2", "AP AMP,MSL,PXX", "AP AMP,CAL,1", "AP WDM", "APR? MPK,0");
            Assert.StartsWith("ERROR AP AMP,CAL,2", a[0]);
            Assert.StartsWith("ERROR AP AMP,MSL,PXX", a[1]);
            Assert.StartsWith("ERROR APR? MPK,0", a[2]);
            Assert.Equal(3, a.Length);
        }

        // J34: DFB-LD test with the right side mode, and the ndB width result
        [Fact]
        public void DfbTestMeasuresSideModeSuppressionOfTheChosenSide()
        {
            string[] a = HostRunner.Run(DfbLine(), "CNT 1550", "SPN 10", "AP DFB,RIGHT,3,2.35", "AP? DFB", "SSI", "APR? DFB", "APR? DFBNDW",
                "AP DFB,NDW,20", "SSI", "APR? DFBNDW");
            Assert.Equal("DFB,RIGHT,3.0,2.35", a[0]);
            Assert.Equal(40.0, Field(a[1], 0), 1);          // SMSR against the right side mode
            Assert.Equal(1550.8, Field(a[1], 4), 2);
            Assert.Equal(1.6, Field(a[1], 7), 2);           // stop band
            string[] ndw = Fields(a[2]);
            Assert.Equal("DFBNDW", ndw[0]);
            Assert.Equal(0.04, HostRunner.Num(ndw[ndw.Length - 1]), 2);   // 3 dB width of the main mode
            ndw = Fields(a[3]);
            Assert.Equal(0.103, HostRunner.Num(ndw[ndw.Length - 1]), 3);  // 20 dB width
        }

        // J34 / J40: the ndB width and search resolution of DFB and LD read back as set (native and SCPI)
        [Fact]
        public void WidthSettingsOfDfbAndLdAreReadBack()
        {
            string[] a = HostRunner.Run(null, "AP DFB,NDW,20", "AP? DFB,NDW", "AP DFB,SRES,0.1", ":CALC:PAR:DFBL:SRES?",
                "AP LD,NDW,10", ":CALC:PAR:LD:NDBW?", "AP LD,SRES,0.5", "AP? LD,SRES");
            Assert.Equal(new[] { "DFB,NDW,20.0", "+1.00000000E-001", "+1.00000000E+001", "LD,SRES,0.5" }, a);
        }

        // J35: FP-LD test: the modes within the cut level and their spacing
        [Fact]
        public void FpTestCountsTheModesWithinTheCutLevel()
        {
            double[] comb = Enumerable.Range(-10, 21).SelectMany(k => new double[] { 1300 + k, -5 - 3.0 * k * k / 9.0, 0.05 }).ToArray();
            string fp = HostRunner.Spectrum(1285, 1315, 0.005, -70, comb);
            string[] a = HostRunner.Run(fp, "CNT 1300", "SPN 30", "AP FP", "SSI", "APR?", "AP FP,20", "SSI", "APR?");
            Assert.Equal(7.0, Field(a[0], 4));              // modes within 3 dB
            Assert.Equal(1.0, Field(a[0], 5), 2);           // mode spacing
            Assert.Equal(1300.0, Field(a[0], 1), 2);        // mean wavelength
            Assert.Equal(15.0, Field(a[1], 4));             // modes within 20 dB
        }

        // J36: LED test on a broad spectrum
        [Fact]
        public void LedTestMeasuresTheWidthOfABroadSpectrum()
        {
            string led = HostRunner.Spectrum(1200, 1420, 0.1, -80, 1310, -30, 30);
            string[] a = HostRunner.Run(led, "CNT 1310", "SPN 200", "AP LED", "SSI", "APR?", "AP LED,20,0,2.35", "AP? LED", "SSI", "APR?");
            Assert.Equal(60.0, Field(a[0], 0), 0);          // FWHM
            Assert.Equal(1310.0, Field(a[0], 1), 1);        // mean wavelength
            Assert.Equal(60.0, Field(a[0], 3), 0);          // width at the default 3 dB
            Assert.Equal(-30.0, Field(a[0], 5), 1);         // peak level
            Assert.Equal("LED,20.0,0.00,2.35", a[1]);       // ndB width, power cal, k as set
            Assert.Equal(154.9, Field(a[2], 3), 0);         // width 20 dB down
        }

        // J37: PMD test on the fringes of 5 ps of delay (transmission 1 + cos(2 pi nu tau)), the sweep cutting a fringe at
        // both ends: the peaks inside the sweep give the delay, times the mode coupling factor set
        [Fact]
        public void PmdTestGivesTheDelayTimesTheModeCouplingFactor()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i <= 25000; i++)
            {
                double wl = 1525 + 0.002 * i, t = 0.5 + 0.5 * Math.Cos(2 * Math.PI * 299792.458 / wl * 5.0);
                sb.Append(FormattableString.Invariant($"{wl:0.000},{10 * Math.Log10(t + 0.001) - 10:0.000}\n"));
            }
            string pmd = Path.Combine(Path.GetTempPath(), "OsaHostTests", Guid.NewGuid().ToString("N") + ".csv");
            Directory.CreateDirectory(Path.GetDirectoryName(pmd));
            File.WriteAllText(pmd, sb.ToString());
            string[] a = HostRunner.Run(pmd + ";" + pmd, "CNT 1550", "SPN 40", "MPT 5001", "AP PMD,1.00,0", "SSI", "APR?",
                "AP PMD,0.50,0", "AP? PMD", "SSI", "APR?");
            Assert.Equal(5.0, Field(a[0], 0), 2);           // delay in ps
            Assert.True(Field(a[0], 1) > 1530.5);           // the falling first point is no peak
            Assert.True(Field(a[0], 2) < 1570.0);
            Assert.Equal(25.0, Field(a[0], 3));
            Assert.Equal("PMD,0.50,0,0", a[1]);
            Assert.Equal(2.5, Field(a[2], 0), 2);
        }

        // J38: optical amplifier: the input sweep, then the output sweep (20 dB gain over an ASE floor)
        [Fact]
        public void AmplifierTestGivesGainFromTheInputAndOutputSweeps()
        {
            string input = HostRunner.Spectrum(1540, 1560, 0.002, -70, 1550, -20, 0.02);
            string output = HostRunner.Spectrum(1540, 1560, 0.002, -30, 1550, 0, 0.02);
            string[] a = HostRunner.Run(input + ";" + output, "CNT 1550", "SPN 20", "AP AMP", "SSI", "SSI", "APR?",
                "AP AMP,MSL,POUT", "AP? AMP,MSL", "AP AMP,PIN,B", "AP? AMP,PIN");
            Assert.Equal(20.0, Field(a[0], 0), 1);          // gain
            Assert.True(Field(a[0], 1) > 0);                // noise figure
            Assert.Equal(1550.0, Field(a[0], 2), 2);        // signal wavelength
            Assert.Equal("AMP,MSL,POUT", a[1]);
            Assert.Equal("AMP,PIN,B", a[2]);
        }

        // J38: AP AMP,PRM sets the fitting and masked spans the unit reads the ASE with (output: signal on a broad ASE hump)
        [Fact]
        public void AmplifierParametersReachTheMeasuringUnit()
        {
            string input = HostRunner.Spectrum(1540, 1560, 0.002, -70, 1550, -20, 0.02);
            string output = HostRunner.Spectrum(1540, 1560, 0.002, -60, 1550, 0, 0.02, 1550, -20, 3);
            string[] a = HostRunner.Run(string.Join(";", input, output, input, output), "CNT 1550", "SPN 20", "AP AMP", "SSI", "SSI", "APR?",
                "AP AMP,PRM,0,1,0,20.00,10.00,0.50,0.30,0.100,0.20,1.00,0.10", "AP? AMP,PRM", "SSI", "SSI", "APR?");
            Assert.Equal("AMP,PRM,0,1,0,20.00,10.00,0.50,0.30,0.100,0.20,1.00,0.00", a[1]);   // pol loss only for method 2
            Assert.True(Field(a[2], 3) < Field(a[0], 3) - 0.5);                                 // ASE read farther out on the hump
            Assert.True(Field(a[2], 1) < Field(a[0], 1));                                       // so a lower noise figure
        }

        // J38: the input and output losses and the NF calibration (AP AMP,PRM) correct the levels at the amplifier's ports:
        // gain + (output loss - input loss), NF from the corrected levels + the calibration (ASE read on the floor, one channel)
        [Fact]
        public void AmplifierLossesAndNfCalibrationReachTheResult()
        {
            string io = HostRunner.Spectrum(1540, 1560, 0.002, -70, 1550, -20, 0.02) + ";" + HostRunner.Spectrum(1540, 1560, 0.002, -30, 1550, 0, 0.02);
            string[] a = HostRunner.Run(io + ";" + io, "CNT 1550", "SPN 20", "AP AMP", "AP AMP,PRM,0,1,0,1.00,0.50,0.00,0.00,0.000,0.00,0.00,0.00",
                "SSI", "SSI", "APR?", "AP AMP,PRM,0,1,0,1.00,0.50,1.00,2.00,0.500,0.00,0.00,0.00", "SSI", "SSI", "APR?");
            Assert.Equal(Field(a[0], 0) + 1.0, Field(a[1], 0), 2);     // gain
            Assert.Equal(Field(a[0], 1) + 1.5, Field(a[1], 1), 2);     // noise figure
        }

        // J38 / J39: the fitting and masked spans are taken in nm: with 5.00 / 3.00 the ASE is read clear of the hump
        // around each line (output: input + 20 dB on a -25 dBm ASE floor, -15 dBm at the lines)
        [Fact]
        public void AmplifierSpansAreTakenInNanometres()
        {
            double[] lines = { 1542.5, -20, 0.02, 1547.5, -20, 0.02, 1552.5, -20, 0.02, 1557.5, -20, 0.02 };
            string input = HostRunner.Spectrum(1535, 1565, 0.002, -70, lines);
            string output = HostRunner.Spectrum(1535, 1565, 0.002, -25, lines.Select((v, i) => i % 3 == 1 ? v + 20 : v)
                .Concat(lines.Select((v, i) => i % 3 == 1 ? -15 : i % 3 == 2 ? 0.3 : v)).ToArray());
            string io = input + ";" + output;
            string[] a = HostRunner.Run(io + ";" + io, "CNT 1550", "SPN 30", "AP AMP", "AP AMP,PRM,0,1,0,5.00,3.00,0.50,0.30,0.100,0.20,1.00,0.10",
                "SSI", "SSI", "APR?", "AP AMP2", "AP AMP2,ASE,AREA,5.00,3.00", ":CALC:PAR:NF:MAR?", "SSI", "SSI", "APR?");
            Assert.Equal(-24.7, Field(a[0], 3), 1);         // ASE plus the output loss
            Assert.Equal(13.5, Field(a[0], 1), 1);          // noise figure of the corrected levels plus the NF calibration
            Assert.Equal("+3.00000000E-009", a[1]);
            Assert.Equal(-25.0, Field(a[2], 6), 1);         // ASE of channel 1
        }

        // J39: the slice level (AP AMP2,SLV and :CALC:THR) decides which peaks of the input are channels;
        // the fitting and masked spans (AP AMP2,ASE,AREA) decide where the ASE is read (output: channels on a broad ASE hump)
        [Fact]
        public void MultiChannelAmplifierSettingsReachTheMeasuringUnit()
        {
            string input = HostRunner.Spectrum(1540, 1560, 0.002, -70, 1546, -20, 0.02, 1548, -24, 0.02, 1550, -28, 0.02, 1552, -32, 0.02);
            string output = HostRunner.Spectrum(1540, 1560, 0.002, -60, 1546, 0, 0.02, 1548, -4, 0.02, 1550, -8, 0.02, 1552, -12, 0.02, 1549, -20, 4);
            string io = input + ";" + output;
            string[] a = HostRunner.Run(string.Join(";", io, io, io), "CNT 1550", "SPN 20", "AP AMP2", "SSI", "SSI", "APR?",
                "AP AMP2,SLV,10", "AP? AMP2,SLV", "SSI", "SSI", ":CALC:DATA:NCH?", ":CALC:THR 5DB", ":CALC:THR?",
                "AP AMP2,ASE,AREA,20.00,10.00", ":CALC:PAR:NF:MAR?", "SSI", "SSI", "APR?");
            Assert.Equal("4", Fields(a[0])[0]);
            Assert.Equal(new[] { "AMP2,SLV,10.0", "3", "+5.00000000E+000", "+1.00000000E-008" }, a[1..5]);
            Assert.Equal("2", Fields(a[5])[0]);
            Assert.True(Field(a[5], 6) < Field(a[0], 6) - 0.05);   // ASE of channel 1 read farther out on the hump
        }

        // J39: what AP AMP2 and :CALC:PAR:NF set is what the queries read (ports, ASE point, peak detection, parameters)
        [Fact]
        public void MultiChannelAmplifierSettingsAreReadBack()
        {
            string[] a = HostRunner.Run(null, "AP AMP2", "AP AMP2,PIN,C", "AP? AMP2,PIN", "AP AMP2,ASE,POINT,1.50", "AP? AMP2,ASE,POINT",
                "AP AMP2,WL,THRESHOLD,0.50", "AP? AMP2,WL", "AP AMP2,PRM,1,2,3.00,4.00,0.500,6,OFF", ":CALC:PAR:NF:IOFF 1.5", "AP? AMP2,PRM");
            Assert.Equal(new[] { "AMP2,PIN,C", "AMP2,ASE,POINT,1.50", "AMP2,WL,THRESHOLD,0.50", "AMP2,PRM,1,2,1.50,4.00,0.500,6,OFF" }, a);
        }

        // J39: multi-channel amplifier: one row per channel, and the SCPI channel queries
        [Fact]
        public void MultiChannelAmplifierGivesGainPerChannel()
        {
            double[] chIn = { 1546, -20, 0.02, 1548, -20, 0.02, 1550, -20, 0.02, 1552, -20, 0.02 };
            double[] chOut = { 1546, 0, 0.02, 1548, 0, 0.02, 1550, 0, 0.02, 1552, 0, 0.02 };
            string input = HostRunner.Spectrum(1540, 1560, 0.002, -70, chIn);
            string output = HostRunner.Spectrum(1540, 1560, 0.002, -30, chOut);
            string[] a = HostRunner.Run(input + ";" + output, "CNT 1550", "SPN 20", "AP AMP2", "SSI", "SSI", "APR?",
                ":CALC:DATA:NCH?", ":CALC:DATA:CGA?", ":CALC:DATA:CWAV?", ":CALC:DATA:APR:AMTB? 2");
            Assert.Equal(4.0, Field(a[0], 0));
            Assert.Equal("4", a[1]);
            Assert.All(Fields(a[2]), g => Assert.Equal(20.0, HostRunner.Num(g), 1));
            Assert.Equal(1.546e-6, HostRunner.Num(Fields(a[3])[0]), 9);
            Assert.Equal(1.548e-6, HostRunner.Num(Fields(a[4])[0]), 9);   // channel 2 of the table
            Assert.Equal(20.0, HostRunner.Num(Fields(a[4])[5]), 1);
        }

        // J40: LD test, and a result of another application is not given
        [Fact]
        public void LdTestGivesSideModeAndSignalToNoise()
        {
            string ld = HostRunner.Spectrum(1305, 1315, 0.002, -65, 1310, 3, 0.03, 1309.5, -30, 0.03, 1310.6, -33, 0.03);
            string[] a = HostRunner.Run(ld, "CNT 1310", "SPN 10", "AP LD", "SSI", "APR?", "APR? LDSNR", "APR? DFBNDW",
                "AP LD,SMSR,RIGHT", "AP? LD,SMSR", "SSI", "APR?", "AP DFB", "APR? LDSNR",
                "AP LD,NT,LEFT", "AP? LD,NT", "AP LD,SIGNAL,LV,INTG,0.4", "AP? LD,SIGNAL,LV", "AP LD,SIGNAL,SL,SIG", "AP? LD,SIGNAL,SL",
                "AP LD,SIGNAL,WL,THRESHOLD,3", "AP? LD,SIGNAL,WL", "AP LD,NOISE,AREA,CH,0.4,0.2", "AP? LD,NOISE", "AP? LD,NOISE,AREA,CH",
                "AP LD,NOISE,AREA,USER,1308.2,1308.5,1311.1,1311.5", "AP? LD,NOISE,AREA", "AP? LD,NOISE,AREA,USER",
                "AP LD,NOISE,AREA,FUNC,GAUSS,OFF", "AP? LD,NOISE,AREA,FUNC", "AP LD,NOISE,POINT,RIGHT,0.5", "AP? LD,NOISE,POINT",
                "AP LD,NP,OFF", "AP? LD,NP", "AP LD,NNRMZ,0.2", "AP? LD,NNRMZ");
            Assert.Equal(1309.5, Field(a[0], 2), 2);        // side mode
            Assert.Equal(33.0, Field(a[0], 5), 1);          // SMSR
            Assert.Equal(1310.0, Field(a[0], 6), 2);        // main mode
            Assert.Equal(68.0, Field(a[0], 8), 1);          // signal to noise
            Assert.StartsWith("LDSNR,1310", a[1]);
            Assert.Equal("DFBNDW,***", a[2]);
            Assert.Equal("LD,SMSR,RIGHT", a[3]);
            Assert.Equal(1310.6, Field(a[4], 2), 2);        // the right side mode
            Assert.Equal(36.0, Field(a[4], 5), 1);
            Assert.Equal("LDSNR,***", a[5]);
            Assert.Equal(new[] { "LD,NT,LEFT", "LD,SIGNAL,LV,INTG,0.40", "LD,SIGNAL,SL,SIG", "LD,SIGNAL,WL,THRESHOLD,3.0",  // settings read back
                "LD,NOISE,AREA", "LD,NOISE,AREA,CH,0.40,0.20", "LD,NOISE,AREA,USER", "LD,NOISE,AREA,USER,1308.20,1308.50,1311.10,1311.50",
                "LD,NOISE,AREA,FUNC,GAUSS,OFF", "LD,NOISE,POINT,RIGHT,0.50", "LD,NP,OFF", "LD,NNRMZ,0.2" }, a.Skip(6));
        }

        // J40: the LD noise position moves where the noise is read: the floor falls to the left of the line
        [Fact]
        public void LdNoisePositionMovesTheNoisePoint()
        {
            string ld = HostRunner.Spectrum(1540, 1560, 0.002, -80, 1550, 0, 0.03, 1560, -50, 6);
            string[] a = HostRunner.Run(ld, "CNT 1550", "SPN 20", "AP LD", "AP LD,NP,2.0", "SSI", "APR? LDSNR",
                "AP LD,NP,4.0", "SSI", "APR? LDSNR");
            Assert.Equal(66.3, Field(a[0], 9), 0);          // floor at 1546 nm: -50 - 14^2/12 dBm
            Assert.Equal(77.0, Field(a[1], 9), 0);          // floor at 1542 nm: -50 - 18^2/12 dBm
        }

        // J41: WDM test: one row per channel; the slice level decides which peaks are channels
        [Fact]
        public void WdmTestListsTheChannelsAboveTheSliceLevel()
        {
            double[] comb = Enumerable.Range(0, 8).SelectMany(k => new double[] { 1546 + 0.8 * k, -10 - 0.4 * k, 0.03 })
                .Concat(new double[] { 1552.4, -38, 0.03 }).ToArray();
            string wdm = HostRunner.Spectrum(1544, 1553, 0.002, -45, comb);
            string[] a = HostRunner.Run(wdm, "CNT 1548.5", "SPN 9", "AP WDM", "SSI", "APR?", "APR? MPK,3", ":CALC:DATA:NCH?",
                ":CALC:DATA:APR:WSNR? 2", "AP WDM,SNR", "APR?", "AP WDM,REL,2", "APR?", "AP WDM,SLV,30", "SSI", "APR? MPKC",
                "AP? WDM", "AP? WDM,REL", "AP WDM,PKT,THRESHOLD", "AP? WDM,PKT", "AP WDM,SIGNAL,LV,INTG,0.4", "AP? WDM,SIGNAL,LV",
                "AP WDM,NOISE,AREA,CH,0.4,0.2", "AP? WDM,NOISE", "AP? WDM,NOISE,AREA,CH", "AP WDM,NOISE,AREA,USER,1545.2,1545.5,1546.1,1546.5",
                "AP? WDM,NOISE,AREA", "AP? WDM,NOISE,AREA,USER", "AP WDM,NOISE,AREA,FUNC,GAUSS,OFF", "AP? WDM,NOISE,AREA,FUNC",
                "AP WDM,SIGNAL,WL,THRESHOLD,3", "AP? WDM,SIGNAL,WL");
            string[] rows = Fields(a[0]);
            Assert.Equal("8", rows[0]);                     // the channel 28 dB down is below the 20 dB slice level
            Assert.Equal(17, rows.Length);
            Assert.Equal(1546.0, HostRunner.Num(rows[1]), 2);
            Assert.Equal(-12.8, HostRunner.Num(rows[16]), 1);
            Assert.Equal("MPK,1547.6,-10.8", string.Join(",", Fields(a[1]).Select((f, i) => i == 0 ? f : HostRunner.Num(f).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture))));
            Assert.Equal("8", a[2]);
            Assert.Equal(34.6, Field(a[3], 2), 1);          // SNR of channel 2 against the floor
            string[] snr = Fields(a[4]);                    // display mode SNR: wavelength, level, SNR, method per channel
            Assert.Equal(33, snr.Length);
            Assert.Equal(35.0, HostRunner.Num(snr[3]), 0);
            string[] rel = Fields(a[5]);                    // display mode REL against channel 2
            Assert.Equal("2", rel[1]);
            Assert.Equal(0.0, HostRunner.Num(rel[11]), 2);  // level of channel 2 relative to itself
            Assert.Equal("MPKC,9", a[6]);
            Assert.Equal(new[] { "WDM,REL", "WDM,REL,2", "WDM,PKT,THRESHOLD", "WDM,SIGNAL,LV,INTG,0.40", "WDM,NOISE,AREA",  // settings read back
                "WDM,NOISE,AREA,CH,0.40,0.20", "WDM,NOISE,AREA,USER", "WDM,NOISE,AREA,USER,1545.20,1545.50,1546.10,1546.50",
                "WDM,NOISE,AREA,FUNC,GAUSS,OFF", "WDM,SIGNAL,WL,THRESHOLD,3.0" }, a.Skip(7));
        }

        // J41: the noise point (AP WDM,NOISE,POINT and AP WDM,SNR) decides where the SNR reads the noise, on lines whose
        // skirts fall to the -50 dBm floor 1 nm (the default, half the spacing) from the line; the settings read back
        [Fact]
        public void WdmSnrFollowsTheNoisePoint()
        {
            string wdm = HostRunner.Spectrum(1542, 1556, 0.002, -50, 1546, -20, 0.2, 1548, -20, 0.2, 1550, -20, 0.2, 1552, -20, 0.2);
            string[] a = HostRunner.Run(string.Join(";", wdm, wdm, wdm), "CNT 1549", "SPN 8", "AP WDM", "AP WDM,SNR", "SSI", "APR?",
                "AP WDM,NOISE,POINT,LEFT,0.5", "AP? WDM,NOISE,POINT", "SSI", "APR?", "AP WDM,SNR,AVERAGE,0.3,ON", "AP? WDM,SNR", "SSI", "APR?");
            Assert.Equal(30.0, Field(a[0], 3), 1);          // SNR of channel 1
            Assert.Equal("WDM,NOISE,POINT,LEFT,0.50", a[1]);
            Assert.Equal(18.75, Field(a[2], 3), 1);         // noise 0.5 nm to the left: -20 - 3 (0.5 / 0.2)^2 dBm
            Assert.Equal("LEFT", Fields(a[2])[4]);
            Assert.Equal("WDM,SNR,AVERAGE,0.30,ON", a[3]);
            Assert.Equal(6.75, Field(a[4], 3), 1);
            Assert.Equal("AVERAGE", Fields(a[4])[4]);
        }

        // J42: WDM filter test on a passband with ripple: the search threshold decides what is a channel
        [Fact]
        public void FilterTestMeasuresThePassband()
        {
            double[] ripple = Enumerable.Range(0, 5).SelectMany(k => new double[] { 1549.6 + 0.2 * k, -3 - 0.1 * k, 0.15 }).ToArray();
            string filter = HostRunner.Spectrum(1545, 1555, 0.002, -50, ripple);
            string[] a = HostRunner.Run(filter, "CNT 1550", "SPN 10", "AP WFIL", "SSI", "APR?", "AP WFIL,STHR,3", "AP? WFIL,STHR", "SSI", "APR?",
                "AP WFIL,BWCL,BW,10,20", "AP? WFIL,BWCL", "SSI", "APR?");
            Assert.Equal("5", Fields(a[0])[0]);             // every ripple peak without a search threshold
            Assert.Equal("WFIL,STHR,3.00", a[1]);
            string[] f = Fields(a[2]);
            Assert.Equal("1", f[0]);                        // channels
            Assert.Equal("1", f[1]);                        // channel number
            Assert.Equal(1550.0, HostRunner.Num(f[2]), 1);  // center
            Assert.Equal(1549.6, HostRunner.Num(f[4]), 2);  // peak
            Assert.Equal(1.09, HostRunner.Num(f[6]), 1);    // 3 dB width
            Assert.Equal(-3.0, HostRunner.Num(f[10]), 1);   // peak level
            Assert.Equal("WFIL,BWCL,BW,10.0,20.0", a[3]);
            Assert.Equal(1.342, Field(a[4], 6), 2);         // 10 dB width: 1549.326 to 1550.668

            // with the frequency wave unit (a stored setting) the SCPI table gives each channel's values in Hz; a width is
            // the frequency difference of its edges (3 dB: 1549.45 to 1550.54 nm = 136 GHz)
            string dir = Path.Combine(Path.GetTempPath(), "OsaHostTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "f.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><SaveRecall Application=\"OSA\">"
                + "<HardOption /><Parameters><Param Name=\"OSA_WAVE_LEVEL_UNITTYPE\" Value=\"1\" /></Parameters></SaveRecall>");
            string[] q = Fields(HostRunner.RunIn(dir, filter, "RCPRM \"f.xml\"", "CNT 1550", "SPN 10", "AP WFIL", "AP WFIL,STHR,3", "SSI",
                ":CALC:DATA:APR?")[0]);
            Assert.Equal(12, q.Length);
            Assert.Equal(193.415, HostRunner.Num(q[2]) / 1e12, 2);  // center, THz
            Assert.Equal(136.0, HostRunner.Num(q[6]) / 1e9, 0);     // 3 dB width, GHz
        }
    }
}
