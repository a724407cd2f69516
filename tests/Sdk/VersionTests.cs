using DortaTor.A2bSdk.Api.SingleMain;
using Xunit;

namespace DortaTor.Tests.Sdk
{
    public class VersionTests
    {
        [Fact]
        public void TheVersionIsTheSdkAssemblysOwn()
        {
            var client = new A2bSdkClient();

            Assert.Equal(typeof(A2bSdkClient).Assembly.GetName().Version.ToString(), client.A2bGetVersionInfo());
        }
    }
}
