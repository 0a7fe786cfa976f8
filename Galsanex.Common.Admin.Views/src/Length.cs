/*
 * Field attribute carrying minimum and maximum lengths and an empty flag, and turning the bounds
 * into a LengthRule on the property's rule path.
 */
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Admin.Views
{
    public class Length : FieldConfigurationAttribute
    {
        private int? _min = null;
        private int? _max = null;
        private bool _can_be_empty = true;

        /// <summary>
        /// Defaults span 0 to int.MaxValue, so Length(max: 50) bounds the value to 0..50 and leaves
        /// can_be_empty true.
        /// </summary>
        public Length(int min = 0, int max = int.MaxValue, bool can_be_empty = true)
        {
            _min = min;
            _max = max;
            _can_be_empty = can_be_empty;
        }

        public int? Min
        {
            get { return _min; }
        }

        public int? Max
        {
            get { return _max; }
        }

        public bool CanBeEmpty
        {
            get { return _can_be_empty; }
        }

        public override RulePath CreateRulePathFrom(string propertyname, object appliesto)
        {
            // The constructor always assigns both bounds, so this branch builds RulePath plus
            // LengthRule(Min, Max); CanBeEmpty does not enter the rule.
            if ((Min != null) && (Max != null))
            {
                return RulePath.FromPropertyName(propertyname, appliesto) + new LengthRule((int)Min, (int)Max);
            }
            else
                return null;
        }
    }
}
