/*
 * Builds the payment plan choices for a pick list, each item valued by plan id and labelled with
 * the plan title. GetItems reads an optional ParameterDictionary: a PersonID narrows the list to
 * plans of that person's families, a NewFamilyID narrows it to one family, and otherwise every
 * plan returned by Search is offered. Inactive plans stay in the list with " (Inactive)" appended,
 * and an empty result is replaced by one placeholder item.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public partial class PaymentPlan
    {
        public class PaymentPlanPickList : PickList
        {
            /// <summary>
            /// A key that is not a ParameterDictionary leaves data null, so the call falls through
            /// to the unfiltered Search branch. When both keys are present, PersonID wins over
            /// NewFamilyID.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                ParameterDictionary data = key as ParameterDictionary;
                var ret = new List<PickListItem>();

                Guid? PersonID = data?.GetValueOr<Guid?>("PersonID", null );
                if (PersonID.HasValue) //use person id to limit the list to only plans associated with his family records
                {
                    var plans = PaymentPlan.App.GetByPersonID(PersonID.Value, null);
                    foreach (var obj in plans)
                    {
                        if (!obj.Active)
                            ret.Add(new PickListItem(string.Format("{0} (Inactive)", obj.Title), obj.PaymentPlanID.ToString()));
                        else
                            ret.Add(new PickListItem(obj.Title, obj.PaymentPlanID.ToString()));
                    }
                }
                else if(data != null && data.ContainsKey("NewFamilyID"))
                {
                    Guid? famid = data.GetValueOr<Guid?>("NewFamilyID", null);
                    // A NewFamilyID key that holds no Guid value adds nothing, so the list ends as
                    // the placeholder alone.
                    if (famid.HasValue)
                    {
                        var plans = PaymentPlan.App.GetByFamilyID(famid.Value, null).PagedData;
                        foreach (var obj in plans)
                        {
                            ret.Add(new PickListItem(obj.Active ? obj.Title : obj.Title + " (Inactive)", obj.PaymentPlanID.ToString()));
                        }
                    }
                }
                else
                {
                    var plans = PaymentPlan.App.Search(null);
                    foreach (var obj in plans)
                    {
                        if (!obj.Active)
                            ret.Add(new PickListItem(string.Format("{0} (Inactive)", obj.Title), obj.PaymentPlanID.ToString()));
                        else
                            ret.Add(new PickListItem(obj.Title, obj.PaymentPlanID.ToString()));
                    }
                }

                // Example: a family whose only plan is inactive and titled Tuition yields one
                // item, "Tuition (Inactive)". With no plans at all the caller gets the single "No
                // Payment Plans Found" entry, whose value is null instead of a plan id.
                if (ret.Count == 0)
                    ret.Add(new PickListItem("No Payment Plans Found", null));
                return ret;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(PaymentPlan);
                }
                // Assignments are ignored, so the pick list always reports PaymentPlan.
                set
                {
                }
            }

            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.PaymentPlanView);
                }
            }
        }
    }
}
