/*
 * Lists the assessment periods of one term, sorted by due date. The term comes from a TermID in a
 * ParameterDictionary key, and SetDefaults switches the pick list to straight-list mode.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class AssessmentPeriodsInTermPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// The getter always reports AssessmentPeriod. A value given to the setter goes to the
        /// base, but this getter does not return it.
        /// </summary>
        public override Type OperatingOnType
        {
            get
            {
                return typeof(Galsanex.Platform.Application.AssessmentPeriod);
            }
            set
            {
                base.OperatingOnType = value;
            }
        }
        public override List<PickListItem> GetItems(object key)
        {

            var p = key as ParameterDictionary ?? new ParameterDictionary();

            if (p == null)
                return null;

            // A key that is not a ParameterDictionary becomes an empty one, so a missing TermID
            // gives a null result, not an empty list.
            var TermID = p.GetValueOr<Guid?>("TermID", null);

            if (TermID == null)
                return null;

            var coursesPeriods = from c in AssessmentPeriod.App.GetByTermID(TermID.Value) orderby c.AssessmentDueDate select c;

            if (coursesPeriods == null)
                return null;

            var RetType = new List<PickListItem>();

            // The label holds the type title, "due" and the short-form date, then " (final)" for
            // final periods, then Yes or No for whether the period is released to parents.
            foreach (var i in coursesPeriods)
                RetType.Add(new PickListItem(string.Format("{0} due {1:d}{2} (Released to Parents: {3})", i.AssessmentPeriodTypeTitle, i.AssessmentDueDate, i.IsFinal ? " (final)" : "", i.ReleaseToParents ? "Yes" : "No"), i.AssessmentPeriodID.ToString()));

            return RetType;

        }

        /// <summary>
        /// Sets Mode to StraightList on the configuration passed in and returns that same object.
        /// </summary>
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.Mode = PicklistMode.StraightList;
            return config;
        }
    }
}
