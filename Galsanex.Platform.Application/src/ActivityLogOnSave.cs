using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
}
