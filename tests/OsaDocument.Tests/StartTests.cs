using Xunit;

namespace OsaDocument.Tests
{
    public class StartTests
    {
        [Fact]
        public void HostBootsTheDocumentAndRunsACommandLine()
        {
            string[] answers = HostRunner.Run(null, "CNT 1550", "CNT?");
            Assert.Equal(new[] { "1550.00" }, answers);
        }

        [Fact]
        public void OutOfRangeValueIsLimitedOnceThenRefusedWithTheDocumentsError()
        {
            // The first CNT 3000 is cut to the 1800 nm limit without an answer; the repeat is
            // refused and the value stays at 1800.
            string[] answers = HostRunner.Run(null, "CNT 3000", "CNT?", "CNT 3000", "CNT?");
            Assert.Equal("1800.00", answers[0]);
            Assert.StartsWith("ERROR CNT 3000: Parameter error.", answers[1]);
            Assert.Equal("1800.00", answers[2]);
        }
    }
}
