/*
 * Declares a TraitAttribute subclass with an empty body and no overrides.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class RegistrantsTrait : TraitAttribute
    {
    }
}
