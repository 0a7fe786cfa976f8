/*
 * Lists the assessment periods in a super term, ordered by due date. Each label joins the period
 * type title, the term title, the short due date, a final marker and the release-to-parents flag.
 * Type and term titles are matched in memory against unfiltered searches of all period types and
 * all terms, fetched once per call.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public class AssessmentPeriodsInSuperTermPickList : PickList
    {
        public override List<PickListItem> GetItems(dynamic key)
        {
            ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();
            Guid? supertermid = dict.GetValueOr<Guid?>("SuperTermID", null);

            if (supertermid != null)
            {
                var aps = AssessmentPeriod.App.GetBySuperTermID(supertermid ?? Guid.Empty).OrderBy(x=>x.AssessmentDueDate);

                if (aps != null)
                {

                    var aptypes = AssessmentPeriodType.App.Search().PagedData;
                    var terms = Term.App.Search().PagedData;

                    // If no term matches a period's TermID, term is null and building the label
                    // throws. A missing period type only leaves that part of the label blank,
                    // since FirstOrDefault on titles gives null.
                    return (from ap in aps
                            let term = terms.Where(y => y.TermID == ap.TermID).FirstOrDefault()
                            select new PickListItem($"{aptypes.Where(x=>x.AssessmentPeriodTypeID == ap.AssessmentPeriodTypeID).Select(x=>x.Title).FirstOrDefault()} - {term.Title} due {ap.AssessmentDueDate:d}{(ap.IsFinal ? " (final)" : "")} (Released to Parents: {(ap.ReleaseToParents ? "Yes" : "No")})",
                                ap.AssessmentPeriodID.ToString())).ToList();
                }

            }
            // Reached when SuperTermID is absent, including when the key is not a
            // ParameterDictionary.
            return null;
        }

        /// <summary>
        /// Sets selectable mode on the supplied configuration and returns that same instance.
        /// </summary>
        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            config.Mode = PicklistMode.Selectable;
            return config;
        }

        /// <summary>
        /// The getter always reports AssessmentPeriod, whatever is assigned through the setter.
        /// </summary>
        public override Type OperatingOnType
        {
            get
            {
                return typeof(AssessmentPeriod);
            }
            set
            {
                base.OperatingOnType = value;
            }
        }
    }
}
