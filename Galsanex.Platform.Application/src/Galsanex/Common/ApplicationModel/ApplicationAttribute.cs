using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.ApplicationModel
{
}
