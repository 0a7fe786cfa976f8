using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// The Admin and Scripts tests stand up System.Web, after which Mono reads AppSettings through the
// web configuration and no longer from the tests' App.config: the tests that read App.config
// (MailChimp, Platform.Settings) run first, one collection at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Galsanex.Tests.AppConfigReadersFirst", "Galsanex.Tests")]

namespace Galsanex.Tests
{
    public class AppConfigReadersFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName.Contains("MailChimp") || c.DisplayName.Contains("Platform.Settings") ? 0 : 1);
        }
    }
}
