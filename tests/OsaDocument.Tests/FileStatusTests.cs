using System;
using System.IO;
using System.Linq;
using Xunit;

namespace OsaDocument.Tests
{
    /// <summary>
    /// CSV store (J46), hard-copy read-back (J47), save/recall (J48), title / header / memory select (J49),
    /// status registers (J2)
    /// </summary>
    public class FileStatusTests
    {
        private static readonly string Line1550 = HostRunner.Spectrum(1500, 1600, 0.01, -70, 1550, -10, 0.2);

        private static string NewUserDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "OsaHostTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void SweptTraceIsStoredAsCsvWithHeaderConditionsAndLevels()
        {
            string dir = NewUserDir();
            string[] answers = HostRunner.RunIn(dir, Line1550, "CNT 1550", "SPN 10", "SSI",
                "SVCSV \"t\"", ":MMEMory:STORe:TRACe \"m\",D,TRA", "SVCSVA \"u\"");
            Assert.Empty(answers);
            string active = File.ReadAllText(Path.Combine(dir, "Csv", "t.csv"));
            Assert.Contains("File,t.csv,", active);
            Assert.Contains("Center Wavelength,1550,nm", active);
            Assert.Contains("Trace,A", active);
            // -10 dBm is 0.1 mW, and the -70 dBm floor is 1E-7 mW.
            Assert.Contains("1550.000000,1.0000E-001", active);   // -10 dBm at the line, in mW
            Assert.Contains("1545.000000,1.0000E-007", active);   // the floor
            Assert.Contains("1550.000000,1.0000E-001", File.ReadAllText(Path.Combine(dir, "Csv", "m.csv")));
            string all = File.ReadAllText(Path.Combine(dir, "Csv", "u.csv"));
            Assert.Contains("Wavelength(A),Level(A)", all);
            Assert.Contains("1550.000000,1.0000E-001", all);
        }

        // J46: a one-trace CSV's header gives the conditions of the trace it saves (the active trace B)
        [Fact]
        public void ActiveTraceCsvHeaderDescribesItsTrace()
        {
            string dir = NewUserDir();
            // Trace A is fixed after the first sweep (1545 to 1555 nm, 51 points), so only B takes
            // the second sweep's conditions.
            HostRunner.RunIn(dir, Line1550 + ";" + Line1550, "STA 1545", "STO 1555", "MPT 51", "SSI", "TTP A,FIX", "TTP B,WRITE",
                "TSL B", "STA 1547", "STO 1553", "MPT 101", "SSI", "SVCSV \"sb\"");
            string csv = File.ReadAllText(Path.Combine(dir, "Csv", "sb.csv"));
            foreach (string row in new[] { "Start Wavelength,1547,nm", "Stop Wavelength,1553,nm", "Sampling Points,101,pt", "Trace Type,WRITE," })
            {
                Assert.Contains(row, csv);
            }
        }

        [Fact]
        public void HardCopyFileIsAnsweredAsABlock()
        {
            // the code reads D:User/CopyFiles/<file>, relative to the host's working directory (inherited here)
            string name = Guid.NewGuid().ToString("N").Substring(0, 8) + ".png";
            string folder = Path.Combine(Directory.GetCurrentDirectory(), "D:User", "CopyFiles");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), "PNGDATA");
            try
            {
                string[] answers = HostRunner.Run(null, "GHC? \"" + name + "\",D", ":MMEMory:STORe:GRAPhics:BINary? \"" + name + "\",D");
                // A definite-length block: # then one digit giving the length's digit count, then
                // the length 7, then the bytes.
                Assert.Equal(new[] { "#17PNGDATA", "#17PNGDATA" }, answers);
            }
            finally
            {
                File.Delete(Path.Combine(folder, name));
            }
        }

        [Fact]
        public void SettingsChangedAfterASaveAreRestoredByTheRecall()
        {
            string dir = NewUserDir();
            string[] answers = HostRunner.RunIn(dir, Line1550, "CNT 1550", "SPN 20", "SSI", "SVPRM \"s1\"",
                "CNT 1560", "SPN 30", "RCPRM \"s1\"", "CNT?", "SPN?");
            Assert.Equal(new[] { "1550.00", "20.0" }, answers);
            // the settings file also holds the swept trace A
            Assert.Contains("<TraceIndex Name=\"A\">", File.ReadAllText(Path.Combine(dir, "s1")));
        }

        // J48: the recall takes the saved trace back in; the readouts, the peak search and the analysis
        // (J22, J25) read it, on its own range, until the next sweep, and once the recall has ended settings take effect
        // again (AVT)
        [Fact]
        public void RecalledTraceIsReadBackUntilTheNextSweep()
        {
            string line = HostRunner.Spectrum(1540, 1560, 0.01, -60, 1550, -20, 0.5);
            string flat = HostRunner.Spectrum(1540, 1560, 0.01, -40);
            string dir = NewUserDir();
            // The first sweep reads the line, over 1549 to 1551 nm in 51 points of 0.04 nm. Both
            // later sweeps read a flat -40 dBm.
            string[] answers = HostRunner.RunIn(dir, line + ";" + flat + ";" + flat, "STA 1549", "STO 1551", "MPT 51", "SSI", "ANA THR,10",
                "SVPRM \"r\"", "TTP B,WRITE", "TSL B", "STO 1557", "SSI", "RCPRM \"r\"", "ANAR?", "PKS PEAK", "TMK?", "ANA THR,10", "ANAR?", "DQA?", "SSI",
                "DQA?", "AVT 10", "AVT?");
            // the analysis right after the recall (also as a run's first command) reads the recalled trace
            Assert.Equal(new[] { "1550,1.825", "1550.0000,-20.00DBM", "1550,1.825" }, answers[0..3]);
            // A separate run whose first command is the recall reads the same saved trace.
            Assert.Equal(new[] { "1550,1.825" }, HostRunner.RunIn(dir, flat, "RCPRM \"r\"", "ANAR?"));
            answers = answers[3..];
            Assert.Equal("10", answers[2]);
            // The trace answers end in a comma, which is trimmed before splitting.
            double[] recalled = answers[0].TrimEnd(',').Split(',').Select(HostRunner.Num).ToArray();
            double[] swept = answers[1].TrimEnd(',').Split(',').Select(HostRunner.Num).ToArray();
            Assert.Equal(51, recalled.Length);
            // Point 0 is 1549 nm, 1 nm from the line: -20 - 3 (1 / 0.5)^2 = -32 dBm. Point 25 is
            // 1550 nm.
            Assert.Equal(-32.0, recalled[0], 0.02);
            Assert.Equal(-20.0, recalled[25], 0.02);
            Assert.All(swept, v => Assert.Equal(-40.0, v, 0.02));
        }

        [Fact]
        public void TitleIsSetReadAndClearedWhileHeaderAndMemorySelectNeedTheirOptions()
        {
            string[] answers = HostRunner.Run(null, ":DISPlay:TEXT:DATA \"HELLO\"", ":DISPlay:TEXT:DATA?", "TER",
                ":DISPlay:TEXT:DATA?", ":DISPlay:TEXT:DATA \"AB\"", ":DISPlay:WINDow:TEXT:CLEar", ":DISPlay:TEXT:DATA?", "HEAD ON", "MSL A");
            // TER and the clear command both leave a single space, not an empty title.
            Assert.Equal(new[] { "HELLO", " ", " " }, answers[0..3]);
            Assert.StartsWith("ERROR HEAD ON:", answers[3]);
            Assert.StartsWith("ERROR MSL A:", answers[4]);
        }

        // J2: the end of a sweep sets the operation-complete bit of the ESR and the measure bit of ESR2:
        // 1 (measure ok) after a good sweep, 2 (measure error) after a sweep without light
        [Fact]
        public void SweepEndSetsTheMeasureOkOrErrorBitOfEsr2()
        {
            string[] good = HostRunner.Run(Line1550, "*CLS", ":STATus:EVENt:CONDition?", "SSI", "*ESR?", ":STATus:EVENt:CONDition?");
            string[] failed = HostRunner.Run(null, "SSI", ":STATus:EVENt:CONDition?");
            Assert.Equal(new[] { "0", "1", "1" }, good);
            // the failed sweep's error line is printed after SSI or after the next line (the error comes from the
            // unit's thread): only the register's answer is checked
            Assert.Contains("2", failed);
        }

        // J2: *CLS clears the extended event registers too: the error bit of a failed sweep does not stay
        [Fact]
        public void ClearStatusClearsTheExtendedEventRegisters()
        {
            string missing = Path.Combine(Path.GetTempPath(), "OsaHostTests", "missing.csv");
            string[] answers = HostRunner.Run(missing + ";" + Line1550, "SSI", ":STATus:EVENt:CONDition?", "*CLS",
                ":STATus:EVENt:CONDition?", "SSI", ":STATus:EVENt:CONDition?");
            // The missing file makes the first sweep fail. Its ERROR line may come at either of
            // two places, so it is filtered out and only the register answers are compared.
            Assert.Equal(new[] { "2", "0", "1" }, answers.Where(a => !a.StartsWith("ERROR")));
        }

        // J48: a failed recall sets the execution-error bit of the ESR
        [Fact]
        public void FailedRecallSetsTheErrorBitOfTheEsr()
        {
            string[] answers = HostRunner.Run(null, "*CLS", "RCPRM \"nofile\"", "*ESR?");
            // Only the error bit is tested, because other bits of the ESR may also be set.
            Assert.Equal(16, int.Parse(answers[1]) & 16);
        }

        // J2: a search and an analysis set the operation-complete bit of the ESR once their result is in
        [Fact]
        public void SearchAndAnalysisSetOperationCompleteWhenTheirResultIsIn()
        {
            string[] answers = HostRunner.Run(Line1550, "CNT 1550", "SPN 10", "SSI", "*CLS", "PKS PEAK", "*ESR?",
                "ANA THR,20", "*ESR?", "ANAR?");
            // The 20 dB width of the 0.2 nm line is 2 x 0.2 x sqrt(20 / 3) = 1.033.
            Assert.Equal(new[] { "1", "1", "1550,1.033" }, answers);
        }

        [Fact]
        public void StatusEnableRegistersAreSetAndReadAndRangeChecked()
        {
            string[] answers = HostRunner.Run(null, ":STATus:EVENt:ENABle 4", ":STATus:EVENt:ENABle?",
                ":STATus:EVENt:ERRor:ENABle 2", ":STATus:EVENt:ERRor:ENABle?", ":STATus:EVENt:CONDition?",
                ":STATus:EVENt:ERRor:CONDition?", ":STATus:EVENt:ENABle 300", ":STATus:EVENt:ENABle?");
            Assert.Equal(new[] { "4", "2", "0", "0" }, answers[0..4]);
            Assert.StartsWith("ERROR :STATus:EVENt:ENABle 300:", answers[4]);
            // The refused value leaves the enable register at 4.
            Assert.Equal("4", answers[5]);
        }

        [Fact]
        public void BadFileNamesAndDrivesAreRefusedAndMissingFilesReported()
        {
            string dir = NewUserDir();
            string[] answers = HostRunner.RunIn(dir, Line1550, "SSI", "SVCSV \"a.csv\"", "SVCSV \"b\",Q",
                ":MMEMory:STORe:TRACe \"m\",Q,TRA", "GHC? \"x.txt\",D", "GHC? \"x.png\",A", "GHC? \"nofile.png\",D", "RCPRM \"nofile\"");
            Assert.Equal(7, answers.Length);
            Assert.StartsWith("ERROR SVCSV \"a.csv\":", answers[0]);
            Assert.StartsWith("ERROR SVCSV \"b\",Q: Value out of range", answers[1]);
            Assert.StartsWith("ERROR :MMEMory:STORe:TRACe \"m\",Q,TRA: Value out of range", answers[2]);
            Assert.StartsWith("ERROR GHC? \"x.txt\",D:", answers[3]);
            Assert.StartsWith("ERROR GHC? \"x.png\",A:", answers[4]);
            Assert.StartsWith("ERROR GHC? \"nofile.png\",D: File not found", answers[5]);
            Assert.StartsWith("ERROR RCPRM \"nofile\": File not found", answers[6]);
            // None of the refused commands may leave a CSV behind.
            Assert.False(Directory.Exists(Path.Combine(dir, "Csv")) && Directory.GetFiles(Path.Combine(dir, "Csv")).Length > 0);
        }
    }
}
