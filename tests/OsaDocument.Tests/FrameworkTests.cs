using System.Linq;
using Xunit;

namespace OsaDocument.Tests
{
    /// <summary>
    /// The framework jobs: J1 (command line → OnParse → parse table → OnSetup/OnQery → answer),
    /// J3 (boot, preset, remote state, terminate) and J4 (parameters pushed to the measuring unit),
    /// and the rules they rest on.
    /// </summary>
    public class FrameworkTests
    {
        // J1, native: settings and queries in nm, as the native parse branches answer
        [Fact]
        public void NativeLinesSetAndQueryInNanometres()
        {
            string[] answers = HostRunner.Run(null, "CNT 1550", "SPN 10", "STA?", "STO?");
            Assert.Equal(new[] { "1545.00", "1555.00" }, answers);
        }

        // J1, SCPI: a line starting with ':' is SCPI (metres); the next native line is native again
        [Fact]
        public void ScpiLinesAnswerInMetresAndNativeLinesStayNative()
        {
            string[] answers = HostRunner.Run(null, ":SENS:WAV:CENT 1550NM", ":SENS:WAV:SPAN 10NM", ":SENS:WAV:STAR?", "STA?");
            Assert.Equal(new[] { "+1.54500000E-006", "1545.00" }, answers);
        }

        // J3: the first remote line puts the document in the remote state, where an asynchronous
        // command reports its completion in the ESR; end of input terminates the document
        [Fact]
        public void RemoteStateReportsTheCompletionOfAnAsynchronousCommand()
        {
            string spectrum = HostRunner.Spectrum(1500, 1600, 0.05, -70, 1550, -10, 0.2);
            string[] answers = HostRunner.Run(spectrum, "CNT 1550", "SPN 10", "*CLS", "SSI", "*ESR?", "*ESR?");
            Assert.Equal(new[] { "1", "0" }, answers);
        }

        // J4: range and points set through the document reach the measuring unit: the swept trace has
        // the points asked for, with the line of the spectrum at the center
        [Fact]
        public void SweepSettingsReachTheMeasuringUnit()
        {
            string spectrum = HostRunner.Spectrum(1500, 1600, 0.05, -70, 1550, -10, 0.2);
            string[] answers = HostRunner.Run(spectrum, "CNT 1550", "SPN 10", "MPT 51", "SSI", "DMA?");
            double[] levels = answers.Select(HostRunner.Num).ToArray();
            Assert.Equal(51, levels.Length);
            Assert.Equal(25, System.Array.IndexOf(levels, levels.Max()));
            Assert.Equal(-10, levels[25], 1);
        }

        // Language mode: each variant's spelling of the native and SCPI modes picks its own branch
        // (ParseParamVBWFast: ENGLISH_MODE, measappmsg: RENDALOR, trace state: SpecLatter)
        [Fact]
        public void EverySpellingOfTheLanguageModeTakesTheBranchOfTheLine()
        {
            string[] answers = HostRunner.Run(null, "VBW 1KHZ", "VBW?", "TDL?", ":TRIG:DEL?", ":TRACe:STATe:TRA?");
            Assert.Equal(new[] { "1KHZ", "0", "+0.00000000E+000", "1" }, answers);
        }

        // ReturnStatus: PreProcess "continue" goes on to set (DocSa Continue, rsCONTINUE), and the
        // two-parameter setting loops through AfterProcess (rsNO_FURTHER = RET_RECALL_PARAMETER)
        [Fact]
        public void ParseResultsContinueToTheSettingAndTheTwoStepLoop()
        {
            string[] answers = HostRunner.Run(null, ":CALC1:AVER:COUN 5", ":CALC1:AVER:COUN?", "STA 1540", "STA?",
                "WSS 1520,1580", "STA?", "STO?");
            Assert.Equal(new[] { "5", "1540.00", "1520.00", "1580.00" }, answers);
        }

        // DocMsgKind.SA messages reach their handler (MKA: command CommandWaveMarkerA); SCPI keyword arguments
        // reach OnParse as text and are converted after it (:CALC:LMAR:X compares "1"/"2")
        [Fact]
        public void MarkerSetsThroughTheSaKindAndScpiKeywordsReachOnParseAsText()
        {
            string[] answers = HostRunner.Run(null, "MKA 1550.25", "MKA?", ":CALC:LMAR:X 2,1549NM", "MKB?");
            Assert.Equal(new[] { "1550.2500", "1549.0000" }, answers);
        }

        // Errors: a parse class's own error is the one reported, not the exception that aborts the query;
        // *ESR? reads and clears the register (1 complete, 32 SCPI error event)
        [Fact]
        public void ErrorsAreReportedWithTheDocumentsMessageAndInTheEsr()
        {
            string[] answers = HostRunner.Run(null, "HEAD?", "*CLS", "CNT 1550", "*ESR?", "XYZ", "*ESR?", "*ESR?");
            Assert.StartsWith("ERROR HEAD?: ", answers[0]);
            Assert.DoesNotContain("Exception", answers[0]);
            Assert.Equal(new[] { "1", "ERROR XYZ: Command error [XYZ]", "32", "0" }, answers.Skip(1));
        }
    }
}
