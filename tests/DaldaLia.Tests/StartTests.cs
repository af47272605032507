using Xunit;

namespace DaldaLia.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadingPrintsTheNotice()
        {
            Assert.Contains("SoltaTec's Tools werden geladen ...", Cad.Run(null));
        }
    }
}
