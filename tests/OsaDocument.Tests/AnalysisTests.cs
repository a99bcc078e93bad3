using Xunit;

namespace OsaDocument.Tests
{
    /// <summary>
    /// The spectrum analyses (J25-J32): selection, parameters, the result of a sweep read back
    /// natively (ANAR?) and by SCPI, from a laser line with side modes and from a broad LED-like spectrum.
    /// </summary>
    public class AnalysisTests
    {
        // laser at 1550 nm (0 dBm, 3 dB half width 0.03 nm), side modes at 1549.2 nm (-35 dBm) and 1550.8 nm (-30 dBm)
        static string Laser()
        {
            // Arguments: start, stop and step in nm, then the floor level in dBm, then the centre,
            // level and 3 dB half width of each line.
            return HostRunner.Spectrum(1545, 1555, 0.005, -70, 1550, 0, 0.03, 1549.2, -35, 0.03, 1550.8, -30, 0.03);
        }

        // LED-like spectrum at 1550 nm (-30 dBm, 3 dB half width 15 nm), swept at 0.1 nm steps (= resolution)
        static string Led()
        {
            return HostRunner.Spectrum(1450, 1650, 0.1, -80, 1550, -30, 15);
        }

        static double Field(string answer, int index)
        {
            return HostRunner.Num(answer.Split(',')[index]);
        }

        // J25: no analysis, then threshold selected, swept and read back without naming it, then switched off
        [Fact]
        public void AnalysisIsSelectedItsResultReadAndSwitchedOff()
        {
            // Only queries and refused commands give a line, so these seven queries give seven
            // answers. "***" means no analysis is selected, and "-1,-1" means a selected analysis
            // that has not been swept yet.
            string[] a = HostRunner.Run(Laser(), "CNT 1550", "SPN 4", "ANA?", "ANAR?", "ANA THR,20", "ANA?", "ANAR?", "SSI", "ANAR?",
                "ANA OFF", "ANA?", "ANAR?");
            Assert.Equal(new[] { "OFF", "***", "THR,20.0", "-1,-1", "1550,0.155", "OFF", "***" }, a);
        }

        // J25/J27 by SCPI: category and parameter, :CALC:DATA? after the sweep
        [Fact]
        public void ScpiCategoryParameterAndData()
        {
            string[] a = HostRunner.Run(Laser(), ":SENS:WAV:CENT 1550nm", ":SENS:WAV:SPAN 4nm", ":CALC:CAT?", ":CALC:CAT SWTH", ":CALC:CAT?",
                ":CALC:PAR:NDB 20", ":CALC:CAT?", ":CALC:PAR:NDB?", ":INIT", ":CALC:DATA?");
            Assert.Equal(new[] { "OFF", "0", "20" }, a[0..3]);
            Assert.Equal(20.0, HostRunner.Num(a[3]), 6);
            Assert.Equal(1550e-9, Field(a[4], 0), 12);
            Assert.Equal(0.155e-9, Field(a[4], 1), 12);
            // The third field counts modes above 20 dB. The side modes at -30 and -35 dBm lie
            // below that level, so only the main mode counts.
            Assert.Equal("1", a[4].Split(',')[2]);
            Assert.Equal(5, a.Length);
        }

        // J26: width at 20 dB below the peak; wavelength markers A/B at its edges
        [Fact]
        public void ThresholdGivesCenterWidthAndSetsMarkers()
        {
            string[] a = HostRunner.Run(Laser(), "CNT 1550", "SPN 4", "ANA THR,20", "SSI", "ANAR? THR", "MKA?", "MKB?");
            // The dB level falls with the square of the distance, so the 20 dB half width is 0.03
            // x sqrt(20 / 3) = 0.0775 nm, and the full width is 0.155 nm.
            Assert.Equal("1550,0.155", a[0]);
            // The tolerance is below the 0.005 nm sampling step, so the markers must sit on the
            // edges found by the analysis.
            Assert.Equal(1550 - 0.155 / 2, HostRunner.Num(a[1]), 0.001);
            Assert.Equal(1550 + 0.155 / 2, HostRunner.Num(a[2]), 0.001);
        }

        // J27: ndB loss: width at n dB and the number of modes above that level; no width (nor THR width) where the
        // trace never falls that far below the peak (the LED's ends lie 33 dB below it)
        [Fact]
        public void NdbLossCountsTheModesAboveTheLevel()
        {
            string[] a = HostRunner.Run(Laser(), "CNT 1550", "SPN 4", "ANA NDB,20", "SSI", "ANAR?", "ANA NDB,40", "SSI", "ANAR?");
            Assert.Equal("1550,0.155,1", a[0]);
            // At 40 dB both side modes (-35 and -30 dBm) lie above the level, so the count is 3.
            Assert.Equal("3", a[1].Split(',')[2]);
            // SPN 100 ends 50 nm from the peak: 3 x (50 / 15)^2 = 33 dB, short of 40. The analysis
            // is chosen after the sweep and still reads that trace.
            string[] b = HostRunner.Run(Led(), "CNT 1550", "SPN 100", "SSI", "ANA NDB,40", "ANAR?", "ANA THR,40", "ANAR?");
            Assert.Equal(new[] { "-1,-1,-1", "-1,-1" }, b);
        }

        // J28: SMSR against the highest side mode, or the left one
        [Fact]
        public void SmsrOfTheHighestAndOfTheLeftSideMode()
        {
            string[] a = HostRunner.Run(Laser(), "CNT 1550", "SPN 4", "ANA SMSR", "SSI", "ANAR?", "ANA SMSR,LEFT", "SSI", "ANAR?");
            // The first field is the side mode's distance from the peak (0.8 nm either side). The
            // second is the level difference: 30 dB for the higher right mode, 35 dB for the left
            // one.
            Assert.Equal(new[] { "0.8,30.00", "0.8,35.00" }, a);
        }

        // J29: the envelope joins the mode peaks: it crosses 20 dB below the peak between the main and the side modes
        [Fact]
        public void EnvelopeCrossesBetweenTheModePeaks()
        {
            string[] a = HostRunner.Run(Laser(), "CNT 1550", "SPN 4", "ANA ENV,20", "SSI", "ANAR?");
            // The envelope runs straight in dB from -35 at 1549.2 to 0 at 1550, and reaches -20 dB
            // 15/35 of the way. On the right it falls from 0 to -30 over 0.8 nm, and reaches -20
            // dB 20/30 of the way.
            double left = 1549.2 + 0.8 * 15.0 / 35.0, right = 1550 + 0.8 * 20.0 / 30.0;
            Assert.Equal((left + right) / 2, Field(a[0], 0), 3);
            Assert.Equal(right - left, Field(a[0], 1), 2);
        }

        // J30: RMS width: K times the power-weighted standard deviation above the slice level
        [Fact]
        public void RmsWidthIsKTimesSigma()
        {
            // K = 2.35 turns a Gaussian's sigma into about its 3 dB width: 2.35 x 12.76 = 30 nm.
            string[] a = HostRunner.Run(Led(), "CNT 1550", "SPN 100", "ANA RMS,2.35,20", "SSI", "ANAR?");
            double sigma = Field(a[0], 2);
            Assert.Equal(1550.0, Field(a[0], 0), 2);
            Assert.Equal(2.35 * sigma, Field(a[0], 1), 0.01);
            Assert.InRange(sigma, 12.0, 12.8);            // 15 nm / sqrt(0.6 ln 10) = 12.76 nm, less the tails below 20 dB
        }

        // J28-J30 by SCPI: SMSR side, envelope cut level, RMS K and slice level (each also selects its analysis)
        [Fact]
        public void ScpiAnalysisParameters()
        {
            string[] a = HostRunner.Run(null, ":CALC:PAR:SMSR LEFT", ":CALC:CAT?", ":CALC:PAR:SMSR?", ":CALC:PAR:SWEN:TH1 5", ":CALC:CAT?",
                ":CALC:PAR:SWEN:TH1?", ":CALC:PAR:SWPK 2.5,15", ":CALC:CAT?", ":CALC:PAR:SWPK?");
            Assert.Equal(new[] { "21", "LEFT", "1", "+5.00000000E+000", "3", "+2.50000000E+000,+1.50000000E+001" }, a);
        }

        // J30 by SCPI: :SWPK:TH sets the RMS slice level alone, K (2.35 from the preset) stays
        [Fact]
        public void ScpiRmsThresholdSetsTheSliceLevelAndLeavesK()
        {
            string[] a = HostRunner.Run(null, ":CALC:PAR:SWPK:TH 10DB", ":CALC:PAR:SWPK?", ":CALC:PAR:SWPK:TH?");
            Assert.Equal(new[] { "+2.35000000E+000,+1.00000000E+001", "+1.00000000E+001" }, a);
        }

        // J31: total power of the trace: -30 dBm x 15 nm x sqrt(pi / (0.3 ln 10)) per 0.1 nm = -4.95 dBm; it follows
        // the actual resolution (ARED?, computed from the start), not the sampling points: 1 nm gives 10 dB less
        [Fact]
        public void SpectrumPowerIsTheTotalPower()
        {
            string[] a = HostRunner.Run(Led(), "ARED?", "CNT 1550", "SPN 100", "ANA PWR", "SSI", "ANAR?",
                "MPT 2001", "SSI", "ANAR?", "RES 1.0", "ARED?", "SSI", "ANAR?");
            // The actual resolution answers 0.1 nm before any sweep or setting.
            Assert.Equal("0.100", a[0]);
            // The Gaussian's integral is 12.76 nm x sqrt(2 pi) = 32.0 nm, which is 320 widths of
            // 0.1 nm. That adds 25.05 dB to -30 dBm.
            Assert.Equal(-4.95, Field(a[1], 0), 0.1);
            Assert.Equal(1550.0, Field(a[1], 1), 2);
            // With 2001 points the step changes but the resolution does not, so the total stays at
            // -4.95 dBm.
            Assert.Equal(-4.95, Field(a[2], 0), 0.1);
            Assert.Equal("1.000", a[3]);
            // At 1 nm resolution the total spans 32 widths instead of 320, giving 10 dB less.
            Assert.Equal(-14.95, Field(a[4], 0), 0.1);
        }

        // J31: a resolution changed after power analysis was chosen on a swept trace reaches the unit: 1 nm gives 10 dB less
        [Fact]
        public void SpectrumPowerFollowsALaterResolutionChange()
        {
            string[] a = HostRunner.Run(Led(), "CNT 1550", "SPN 100", "SSI", "ANA PWR", "ANAR?", "RES 1.0", "SSI", "ANAR?");
            Assert.Equal(-4.95, Field(a[0], 0), 0.1);
            Assert.Equal(-14.95, Field(a[1], 0), 0.1);
        }

        // J21/J26: with the zone marker set the analysis reads the trace inside it (the side mode at 1548.8 nm, -38 dBm);
        // after ZMK ERS the whole trace again
        [Fact]
        public void AnalysisReadsTheTraceInsideTheZoneMarker()
        {
            string line = HostRunner.Spectrum(1545, 1555, 0.005, -65, 1550, 0, 0.02, 1548.8, -38, 0.02);
            string[] a = HostRunner.Run(line, "CNT 1550", "SPN 10", "SSI", "ZMK WL,1548.8,1", "ANA THR,3", "ANAR?", "ZMK ERS",
                "ANA THR,3", "ANAR?");
            // Both lines have a 3 dB half width of 0.02 nm, so THR 3 gives 0.04 nm. Only the
            // centre tells which line was read.
            Assert.Equal(new[] { "1548.8,0.04", "1550,0.04" }, a);
        }

        // J32: FWHM and TPOW states select the analysis; CENT state and SOUR:TEST the LED test, whose data :CALC:SOUR? reads
        [Fact]
        public void ScpiCalculateStatesAndSourceData()
        {
            string[] a = HostRunner.Run(Led(), ":CALC:FWHM:STAT ON", ":CALC:CAT?", ":CALC:PAR:SWTH:TH?", ":CALC:TPOW:STAT ON", ":CALC:CAT?",
                ":CALC:TPOW:STAT OFF", ":CALC:CAT?", ":CALC:CENT:STAT ON", ":CALC:CAT?", ":CALC:CENT:STAT OFF", ":CALC:SOUR:TEST LED", ":CALC:CAT?",
                ":SENS:WAV:CENT 1550nm", ":SENS:WAV:SPAN 100nm", ":INIT", ":CALC:SOUR?", ":CALC2:SOUR:TEST OFF", ":CALC:CAT?");
            Assert.Equal(new[] { "0", "+3.00000000E+000", "9", "OFF", "7", "7" }, a[0..6]);
            Assert.Equal(8, a[6].Split(',').Length);
            Assert.Equal(30e-9, Field(a[6], 0), 11);       // 3 dB width of the LED
            Assert.Equal(1550e-9, Field(a[6], 1), 10);
            Assert.Equal("OFF", a[7]);
            Assert.Equal(8, a.Length);
        }

        // J32: the FWHM, TPOW and CENT states and the source test read back what their sets wrote
        [Fact]
        public void ScpiCalculateStateQueriesAnswerTheirSets()
        {
            string[] a = HostRunner.Run(null, ":CALC:FWHM:STAT ON", ":CALC:FWHM:STAT?", ":CALC:TPOW:STAT?", ":CALC:TPOW:STAT ON",
                ":CALC:TPOW:STAT?", ":CALC:FWHM:STAT?", ":CALC:CENT:STAT ON", ":CALC:CENT:STAT?", ":CALC:CENT:STAT OFF", ":CALC:CENT:STAT?",
                ":CALC:SOUR:TEST?", ":CALC:SOUR:TEST LED", ":CALC:SOUR:TEST?");
            Assert.Equal(new[] { "1", "0", "1", "0", "1", "0", "OFF", "LED" }, a);
        }

        // J32: the FWHM and TPOW data queries switch the analysis to THR 3 dB / PWR and answer its result, CENT and SIGM the
        // LED test's centre and RMS width (SIGM switches the test off again), all in metres, from the trace just swept
        [Fact]
        public void ScpiCalculateDataQueriesAnswerFromTheSweptTrace()
        {
            string line = HostRunner.Spectrum(1545, 1555, 0.005, -70, 1550, 0, 0.02);
            string[] a = HostRunner.Run(line, ":SENS:WAV:CENT 1550nm", ":SENS:WAV:SPAN 10nm", ":INIT", ":CALC:FWHM?", "ANA?",
                ":CALC:TPOW?", "ANA?", ":CALC:CENT?", ":CALC:SIGM?", "AP?");
            // 4e-11 m is the 0.04 nm 3 dB width of the line swept before.
            Assert.Equal(new[] { "+4.00000000E-011", "THR,3.0" }, a[0..2]);
            // The integral is 0.02 / sqrt(0.6 ln 10) x sqrt(2 pi) = 0.0427 nm, over the 0.1 nm
            // resolution, which gives -3.70 dBm.
            Assert.Equal(-3.70, HostRunner.Num(a[2]), 0.01);
            Assert.Equal(new[] { "PWR", "+1.55000000E-006" }, a[3..5]);
            Assert.Equal(0.0124e-9, HostRunner.Num(a[5]), 13);
            Assert.Equal(new[] { "OFF" }, a[6..]);
        }

        // rules: an unknown or non-numeric analysis parameter, RMSA (no branch in this variant) and an unknown
        // result type are refused; the last valid parameter stays
        [Fact]
        public void InvalidAnalysisParameterIsRefused()
        {
            string[] a = HostRunner.Run(Laser(), "CNT 1550", "SPN 4", "ANA THR,5", "ANA SMSR,UP", "ANA THR,abc", "ANA RMSA,2,20",
                "SSI", "ANAR?", "ANAR? XYZ");
            Assert.StartsWith("ERROR ANA SMSR,UP", a[0]);
            Assert.StartsWith("ERROR ANA THR,abc", a[1]);
            Assert.StartsWith("ERROR ANA RMSA,2,20", a[2]);
            // This result comes from THR,5, the last valid parameter: 2 x 0.03 x sqrt(5 / 3) =
            // 0.077 nm.
            Assert.Equal("1550,0.077", a[3]);
            Assert.StartsWith("ERROR ANAR? XYZ", a[4]);
            Assert.Equal(5, a.Length);
        }

        // rule: a threshold outside 0.1-50 dB is limited to the range (ParameterRangeCheck's correction of a command
        // class's PARAM_RANGE check), and the analysis runs at the limit
        [Fact]
        public void OutOfRangeThresholdIsLimitedToItsRange()
        {
            string[] a = HostRunner.Run(Laser(), "CNT 1550", "SPN 4", "ANA THR,0", "ANA?", "ANA THR,99", "ANA?", "SSI", "ANAR?",
                "ANA THR,50", "SSI", "ANAR?");
            Assert.Equal(new[] { "THR,0.1", "THR,50.0" }, a[0..2]);
            // THR,99 counts as limited only if its result differs from the 20 dB width and equals
            // the result of an explicit THR,50.
            Assert.NotEqual("1550,0.155", a[2]);
            Assert.Equal(a[3], a[2]);
            Assert.Equal(4, a.Length);
        }

        // rule: blanking the active trace clears the analysis result (ClearAnalysisResult)
        [Fact]
        public void BlankingTheTraceClearsTheResult()
        {
            string[] a = HostRunner.Run(Laser(), "CNT 1550", "SPN 4", "ANA THR,20", "SSI", "ANAR?", ":TRAC:ATTR:TRA BLANK", "ANAR?");
            Assert.Equal(new[] { "1550,0.155", "-1,-1" }, a);
        }

        // rule: results read before any sweep answer the defaults of each analysis
        [Fact]
        public void ResultsBeforeAnySweepAreTheDefaults()
        {
            string[] a = HostRunner.Run(Laser(), "ANA NDB,3", "ANAR?", "ANAR? SMSR", "ANAR? RMS", "ANAR? PWR");
            // Widths and wavelengths default to -1, and levels default to -999.99 (dB or dBm).
            Assert.Equal(new[] { "-1,-1,-1", "-1,-999.99", "-1,-1,-1", "-999.99,-1" }, a);
        }

        // rule (J6): the marker on the line and the analysis center agree: the file's wavelength in vacuum (the
        // default), 1550 / n in air, where the unit sweeps the range as air wavelengths
        [Fact]
        public void MarkerAndAnalysisReadTheSameWavelengthInVacuumAndInAir()
        {
            string[] a = HostRunner.Run(Laser(), "CNT 1550", "SPN 4", "ANA THR,20", "SSI", "PKS PEAK", "TMK?", "ANAR?",
                "WDP AIR", "CNT 1549.58", "SSI", "PKS PEAK", "TMK?", "ANAR?");
            Assert.Equal(4, a.Length);
            for (int i = 0; i < 4; i++)
            {
                // 1550 / 1549.5765 implies a refractive index of about 1.000273. CNT 1549.58
                // centres the air sweep on the same line.
                Assert.Equal(i < 2 ? 1550.0 : 1549.5765, Field(a[i], 0), 0.002);
            }
        }
    }
}
