/*
 * Holds one unit test's name, whether it passed, and its message.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class UnitTestShape
    {
        public string TestName { get; set; }
        public bool Passed { get; set; }
        public string Message { get; set; }
    }
}
