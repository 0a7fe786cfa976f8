/*
 * Base trait whose virtual Expand returns an empty ParameterDictionary for any From, for
 * subclasses to override.
 */
namespace Galsanex.Common.Lib.Application
{
    public class ExpandsTrait : TraitAttribute
    {
        public virtual ParameterDictionary Expand(string From)
        {
            return new ParameterDictionary();
        }
    }
}
