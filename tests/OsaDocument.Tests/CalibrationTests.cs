/*
 * Tests calibration and FRAM/protocol commands by running command lists through HostRunner.Run and
 * comparing the printed answers. Each test passes either the shared Line1550 spectrum or null, and
 * a run with null makes the calibration sweep fail.
 */
using Xunit;

namespace OsaDocument.Tests
{
    /// <summary>
    /// Calibrations (J43, J44) and the FRAM / protocol pass-through (J45)
    /// </summary>
    public class CalibrationTests
    {
        private static readonly string Line1550 = HostRunner.Spectrum(1500, 1600, 0.01, -70, 1550, -10, 0.2);

        [Fact]
        public void WavelengthCalibrationAndAutoAlignmentEndAndSetTheirStatusBits()
        {
            // The answer to the first *ESR? is skipped, so the expected values start at the ESR
            // read after WCAL. The final condition value is 80, which is the calibration bit 64
            // plus the alignment bit 16.
            string[] answers = HostRunner.Run(Line1550, "*ESR?", "WCAL 1", "*ESR?", "WCAL?",
                ":CALibration:WAVelength:STATe?", ":STATus:EVENt:CONDition?", "ALIN 1", "ALIN?", ":STATus:EVENt:CONDition?");
            // the ESR of WCAL is set when the calibration ends; the states are "not running" again;
            // ESR2 holds the calibration bit (64), then also the alignment bit (16)
            Assert.Equal(new[] { "1", "0", "0", "64", "0", "80" }, answers[1..]);
        }

        [Fact]
        public void ResolutionZeroAndRefreshCalibrationsEndAndVideoAmpOffsetIsTaken()
        {
            string[] answers = HostRunner.Run(Line1550, "ZCAL 1", ":STATus:EVENt:CONDition?", "ZCAL?",
                "RCAL 1", "RCAL?", "*ESR?", "REFRESH", "*ESR?", "REFRESH?", "VOFS", "VOFS?");
            // The answers are taken by position: the condition after ZCAL, then ZCAL?, then RCAL?.
            // The *ESR? answer at index 3 is not checked.
            Assert.Equal(new[] { "64", "0", "2" }, answers[0..3]);
            // REFRESH's own ESR (complete) comes with the end of the refresh calibration
            Assert.Equal(new[] { "1", "0", "0" }, answers[4..]);
        }

        [Fact]
        public void FramAndProtocolDataAreWrittenToTheUnitAndReadBack()
        {
            string[] answers = HostRunner.Run(null, "ARDBG_FRAM 0,10,4,11223344", "ARDBG_FRAM? 0,12,2", "ARDBG_FRAM? 1,10,4",
                "QCNT #H000000120000000400000001AABBCCDD", "QCNT?");
            // Four bytes are written at offset 10, so reading two bytes at offset 12 returns their
            // second half, 3344. The same read with a first argument of 1 returns zeros.
            Assert.Equal(new[] { "3344", "00000000", "#H000000120000000400000001AABBCCDD" }, answers);
        }

        [Fact]
        public void FailedCalibrationSetsTheErrorBitsAndItsStatus()
        {
            // no spectrum: the calibration sweep fails
            string[] answers = HostRunner.Run(null, "*ESR?", "WCAL 1", "*ESR?", "WCAL?", ":STATus:EVENt:CONDition?");
            // The answers are the ESR error bit 16, the WCAL? state 3 and the ESR2 condition 128.
            Assert.Equal(new[] { "16", "3", "128" }, answers[1..]);
        }

        [Fact]
        public void CalibrationsThatNeedAnOptionOrABadValueAreRefused()
        {
            string[] answers = HostRunner.Run(Line1550, "WCAL 2", "WADJ 1550", "WCAL 5", "ZCAL 3",
                "ARDBG_FRAM 0,10,4,1122", "ARDBG_FRAM 5,10,4,11223344", "QCNT #H0102", "WCAL?", "ARDBG_FRAM X,10,4,11223344");
            Assert.StartsWith("ERROR WCAL 2: Option not installed", answers[0]);
            Assert.StartsWith("ERROR WADJ 1550: Option not installed", answers[1]);
            Assert.StartsWith("ERROR WCAL 5:", answers[2]);
            Assert.StartsWith("ERROR ZCAL 3:", answers[3]);
            Assert.StartsWith("ERROR ARDBG_FRAM 0,10,4,1122:", answers[4]);
            Assert.StartsWith("ERROR ARDBG_FRAM 5,10,4,11223344:", answers[5]);
            Assert.StartsWith("ERROR QCNT #H0102:", answers[6]);
            // None of the refused commands before this query changes WCAL?, so it still answers 0.
            Assert.Equal("0", answers[7]);
            Assert.StartsWith("ERROR ARDBG_FRAM X,10,4,11223344: 2byte reg data", answers[8]);
        }
    }
}
