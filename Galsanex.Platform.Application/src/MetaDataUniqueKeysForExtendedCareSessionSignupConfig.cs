/*
 * Names the meta data keys for an extended care session signup configuration and offers them as a
 * fixed pick list. Each constant's string equals its own identifier. GetItems pairs all
 * twenty-four with readable labels, in declaration order. IsPublic always returns true and its
 * setter discards the value, so assigning it has no effect.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;


namespace Galsanex.Platform.Application
{
    public class MetaDataUniqueKeysForExtendedCareSessionSignupConfig : PickList
    {
        /// <summary>
        /// Keys are matched as exact strings. If a value here changes, a lookup by the new string
        /// will not find entries saved under the old one.
        /// </summary>
        public const string DAY_OF_WEEK = "DAY_OF_WEEK";
        /// <summary>
        /// RATE_PER_TYPE and RATE_PER_VALUE go together. The three OVERTIME_ keys near the end
        /// repeat this pair, plus CHECKOUT_ROUNDING_MINUTES, under an OVERTIME_ prefix.
        /// </summary>
        public const string RATE_PER_TYPE = "RATE_PER_TYPE";
        public const string RATE_PER_VALUE = "RATE_PER_VALUE";
        public const string CHECKOUT_ROUNDING_MINUTES = "CHECKOUT_ROUNDING_MINUTES";
        /// <summary>
        /// The three BILLING_ keys sit together both in the declarations and in the list.
        /// </summary>
        public const string BILLING_BEGIN_TIME = "BILLING_BEGIN_TIME";
        public const string BILLING_END_TIME = "BILLING_END_TIME";
        public const string BILLING_MINIMUM_MINUTES_PER_SESSION = "BILLING_MINIMUM_MINUTES_PER_SESSION";
        public const string AUTO_CHECK_IN_AT_OCCURRENCE_BEGIN_TIME = "AUTO_CHECK_IN_AT_OCCURRENCE_BEGIN_TIME";
        public const string AUTO_CHECK_OUT_AT_OCCURRENCE_END_TIME = "AUTO_CHECK_OUT_AT_OCCURRENCE_END_TIME";
        public const string ALLOW_ON_SITE_SIGNUP = "ALLOW_ON_SITE_SIGNUP";
        public const string ALLOW_END_USER_SIGNUP = "ALLOW_END_USER_SIGNUP";
        public const string MINIMUM_OCCURRENCES_REQUIRED = "MINIMUM_OCCURRENCES_REQUIRED";
        /// <summary>
        /// From here on, each fee key except NO_SHOW_FEE is followed by a matching cut-off-minutes
        /// key.
        /// </summary>
        public const string OPT_OUT_FEE = "OPT_OUT_FEE";
        public const string OPT_OUT_CUT_OFF_MINUTES = "OPT_OUT_CUT_OFF_MINUTES";
        public const string EARLY_CANCELLATION_FEE = "EARLY_CANCELLATION_FEE";
        public const string EARLY_CANCELLATION_CUT_OFF_MINUTES = "EARLY_CANCELLATION_CUT_OFF_MINUTES";
        public const string LAST_MINUTE_CANCELLATION_FEE = "LAST_MINUTE_CANCELLATION_FEE";
        public const string LAST_MINUTE_CANCELLATION_CUT_OFF_MINUTES = "LAST_MINUTE_CANCELLATION_CUT_OFF_MINUTES";
        public const string NO_SHOW_FEE = "NO_SHOW_FEE";
        /// <summary>
        /// Spelled CUTOFF with no underscore, unlike the CUT_OFF keys above, and its label also
        /// reads "Cutoff". A lookup must use this exact form.
        /// </summary>
        public const string SIGNUP_CUTOFF_MINUTES = "SIGNUP_CUTOFF_MINUTES";
        public const string BY_DAY = "BY_DAY";
        public const string OVERTIME_RATE_PER_TYPE = "OVERTIME_RATE_PER_TYPE";
        public const string OVERTIME_RATE_PER_VALUE = "OVERTIME_RATE_PER_VALUE";
        public const string OVERTIME_CHECKOUT_ROUNDING_MINUTES = "OVERTIME_CHECKOUT_ROUNDING_MINUTES";

        public override List<PickListItem> GetItems(object key)
        {
            // Labels are title-cased forms of the keys with small wording changes, such as "Day of
            // the Week" and "Auto Check in". The second argument carries the key.
            return new List<PickListItem>
            {
                new PickListItem("Day of the Week", DAY_OF_WEEK),
                new PickListItem("Rate Per Type", RATE_PER_TYPE),
                new PickListItem("Rate Per Value", RATE_PER_VALUE),
                new PickListItem("Checkout Rounding Minutes", CHECKOUT_ROUNDING_MINUTES),
                new PickListItem("Billing Begin Time", BILLING_BEGIN_TIME),
                new PickListItem("Billing End Time", BILLING_END_TIME),
                new PickListItem("Billing Minimum Minutes Per Session", BILLING_MINIMUM_MINUTES_PER_SESSION),
                new PickListItem("Auto Check in at Occurrence Begin Time", AUTO_CHECK_IN_AT_OCCURRENCE_BEGIN_TIME),
                new PickListItem("Auto Check out at Occurrence End Time", AUTO_CHECK_OUT_AT_OCCURRENCE_END_TIME),
                new PickListItem("Allow On Site Signup", ALLOW_ON_SITE_SIGNUP),
                new PickListItem("Allow End User Signup", ALLOW_END_USER_SIGNUP),
                new PickListItem("Minimum Occurrences Required", MINIMUM_OCCURRENCES_REQUIRED),
                new PickListItem("Opt Out Fee", OPT_OUT_FEE),
                new PickListItem("Opt Out Cut Off Minutes", OPT_OUT_CUT_OFF_MINUTES),
                new PickListItem("Early Cancellation Fee", EARLY_CANCELLATION_FEE),
                new PickListItem("Early Cancellation Cut Off Minutes", EARLY_CANCELLATION_CUT_OFF_MINUTES),
                new PickListItem("Last Minute Cancellation Fee", LAST_MINUTE_CANCELLATION_FEE),
                new PickListItem("Last Minute Cancellation Cut Off Minutes", LAST_MINUTE_CANCELLATION_CUT_OFF_MINUTES),
                new PickListItem("No Show Fee", NO_SHOW_FEE),
                new PickListItem("Signup Cutoff Minutes", SIGNUP_CUTOFF_MINUTES),
                new PickListItem("By Day", BY_DAY),
                new PickListItem("Overtime Rate Per Type", OVERTIME_RATE_PER_TYPE),
                new PickListItem("Overtime Rate Per Value", OVERTIME_RATE_PER_VALUE),
                new PickListItem("Overtime Checkout Rounding Minutes", OVERTIME_CHECKOUT_ROUNDING_MINUTES),
            };
        }

        /// <summary>
        /// Defines how this picklist logic deals with global/school scope
        /// </summary>
        /// <returns>True if this picklist is visible to all schools, false if it is not</returns>
        public override bool IsPublic { get => true; set { } }
    }
}
