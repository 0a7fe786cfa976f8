/*
 * Describes one filter condition: a property, a comparison string and a value, or a nested
 * subgroup, or a system filter identifier, joined to earlier conditions by a group operator.
 * WhereConditionGroup reads these fields to build expression trees, and may rewrite Operator and
 * IsAnyOverride while building. The static helpers parse operator names and turn a conditional
 * into readable text.
 */
using System;
using System.Linq;
using System.Data.Linq;

namespace Galsanex.Common.Lib.Linq
{
    public class WhereCondition
    {
        public string PropertyName { get; set; }

        public string Conditional { get; set; }

        public string Value { get; set; }

        public WhereGroupOperator Operator { get; set; }

        public WhereConditionGroup Subgroup { get; set; }

        public System.Type AppliesTo { get; set; }

        public Func<object, bool> WherePredicate { get; set; }

        public string SystemFilterID { get; set; }
        public Guid? FilterConditionID { get; set; }

        public RuntimeFilterParameter[] OverrideParameters { get; set; }

        public ParameterDictionary RuntimeSystemFilterParameters { get; set; }

        public bool IgnoreAndAnyAutomaticConversion { get; set; }
        public bool IsAnyOverride { get; set; }

        public bool IsAny
        {
            // True for the four Any operators, the Not variants included, so AndAnyNotLike counts
            // as Any.
            get { return this.Operator == WhereGroupOperator.AndAnyLike || this.Operator == WhereGroupOperator.OrAnyLike|| this.Operator == WhereGroupOperator.AndAnyNotLike|| this.Operator == WhereGroupOperator.OrAnyNotLike; }
        }

        public static WhereGroupOperator GetWhereOperator(string op)
        {
            if (string.IsNullOrEmpty(op)) throw new Exception("An empty operator was provided to GetWhereOperator.");

            // Matching is case-insensitive after ToLower; "anylike" and "anynotlike" map to the
            // And forms with no "and" prefix, while the Or forms need "or".
            op = op.ToLower();

            if (op == "and") return WhereGroupOperator.And;
            else if (op == "or") return WhereGroupOperator.Or;
            else if (op == "anylike") return WhereGroupOperator.AndAnyLike;
            else if (op == "oranylike") return WhereGroupOperator.OrAnyLike;
            else if (op == "andnot") return WhereGroupOperator.AndNot;
            else if (op == "ornot") return WhereGroupOperator.OrNot;
            else if (op == "anynotlike") return WhereGroupOperator.AndAnyNotLike;
            else if (op == "oranynotlike") return WhereGroupOperator.OrAnyNotLike;
            else throw new Exception("Unknown Operator given to GetWhereOperator.  (" + op + ")");
        }

        public static string GetNiceConditional(string conditional)
        {
            if (string.IsNullOrEmpty(conditional)) return "";

            // Every "!" is removed and, if one was present, "does not " is prefixed: "!like"
            // becomes "does not like".
            var s = conditional.Replace("!", "");

            if (conditional.Contains("!")) s = "does not " + s;

            return s;
        }

    }
}
