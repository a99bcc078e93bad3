using Xunit;

namespace OsaDocument.Tests
{
    public class StartTests
    {
        [Fact]
        public void HostBootsTheDocumentAndRunsNativeAndScpiLines()
        {
            string[] answers = HostRunner.Run(null, "CNT 1550", "CNT?", ":SENSe:WAVelength:CENTer 1552nm", ":SENSe:WAVelength:CENTer?");
            Assert.Equal(new[] { "1550.00", "+1.55200000E+003" }, answers);
        }

        [Fact]
        public void OutOfRangeValueIsLimitedOnceThenRefusedWithTheDocumentsError()
        {
            string[] answers = HostRunner.Run(null, "CNT 3000", "CNT?", "CNT 3000", "CNT?");
            Assert.Equal("1800.00", answers[0]);
            Assert.StartsWith("ERROR CNT 3000: Parameter error.", answers[1]);
            Assert.Equal("1800.00", answers[2]);
        }

        [Fact]
        public void UnknownCommandIsRefusedWithAnErrorLine()
        {
            string[] answers = HostRunner.Run(null, "XYZ 1");
            Assert.Single(answers);
            Assert.StartsWith("ERROR XYZ 1", answers[0]);
        }
    }
}
