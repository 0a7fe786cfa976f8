/*
 * Pairs a property name with a search value; the one-argument constructor sets the property name
 * to "ALL", while the parameterless one leaves both null.
 */
namespace Galsanex.Common.Lib.Linq
{
    public class SearchTerm
    {
        public SearchTerm() { }

        public SearchTerm(string value)
        {
            this.PropertyName = "ALL";
            this.Value = value;
        }

        public SearchTerm(string propertyname, string value)
        {
            this.PropertyName = propertyname;
            this.Value = value;
        }

        public string PropertyName { get; set; }
        public string Value { get; set; }
    }
}
