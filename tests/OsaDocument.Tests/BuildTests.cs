using Xunit;

namespace OsaDocument.Tests
{
    public class BuildTests
    {
        [Fact]
        public void DocumentAssemblyLoads()
        {
            Assert.Equal("OsaDocument", System.Reflection.Assembly.Load("OsaDocument").GetName().Name);
        }
    }
}
