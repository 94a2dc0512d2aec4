using static bootStrapExample.Tests.Site;

namespace bootStrapExample.Tests
{
    public class HomeTests
    {
        [Fact]
        public async Task MainPageLinksTheDegreesFromTheDatabase()
        {
            var page = await Visitor().GetStringAsync("/");
            Assert.Contains("Sign up", page);
            Assert.Contains("href=\"/Home/SearchDegree?Degree=Computer%20Science\"", page);
            Assert.Contains("href=\"/Home/SearchDegree?Degree=Engineering\"", page);
        }
    }
}
