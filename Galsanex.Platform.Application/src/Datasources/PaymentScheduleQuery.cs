/*
 * Builds one reminder row per person from payment schedule records found by the payment plan
 * reminder search. GetRawData opens a data context, runs
 * PaymentSchedule.App.BuildSearchFullForPaymentPlanReminder with the caller's query modifier, can
 * narrow the results to selected person IDs, loads them and groups them by PersonID. Each group
 * becomes one row with a summed amount and the greatest due date. When no sort is given, rows sort
 * by PaymentDueDate.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    public class PaymentScheduleQuery : GalsanexDatasourceBase<PaymentSchedule, PaymentScheduleQuery, PaymentScheduleQuery>
    {
        public string PaymentDueDate { get; set; }
        public Guid ExternalPaymentProfileID { get; set; }
        public decimal AmountDue { get; set; }
        public string EmailAddress { get; set; }
        public Guid FamilyID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }

        public override List<PaymentScheduleQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // The context lives only for this method; ToList runs the query inside the using
            // block, before the context is disposed.
            using (PlatformDataContext cx = new Payment().GetDataContext() as PlatformDataContext)
            {
                var UIDate = Parameters.GetValueOr("Date", DateTime.Now.ToProperString());
                var Query = PaymentSchedule.App.BuildSearchFullForPaymentPlanReminder(cx, modifier);

                // A null or empty selection applies no filter, so every row from the search is
                // kept.
                if (Selected != null && Selected.Count > 0)
                    Query = Query.Where(x => Selected.Contains(x.PersonID));

                List<PaymentSchedule.Full> QueryResult = Query.ToList();

                // Grouping runs in memory on the loaded list. Example: a person with instalments
                // of 50 and 75 gets one row with AmountDue 125 and the greater of the two due
                // dates.
                List<PaymentScheduleQuery> Result = QueryResult
                    .GroupBy(x => x.PersonID, (key, group) =>
                    {
                        // Profile ID, family and names come from the group's first record in load
                        // order. EmailAddress is the first non-empty address in the group, or
                        // null; a null FamilyID becomes Guid.Empty.
                        PaymentSchedule.Full FirstItem = group.First();

                        return new PaymentScheduleQuery()
                        {
                            PaymentDueDate = group.Max(x => x.PaymentDueDate),
                            ExternalPaymentProfileID = FirstItem.ExternalPaymentProfileID,
                            AmountDue = group.Sum(x => x.AmountDue),
                            EmailAddress = group.Where(x => !String.IsNullOrEmpty(x.PersonEmailAddress)).Select(x => x.PersonEmailAddress).FirstOrDefault(),
                            FamilyID = FirstItem.FamilyID ?? Guid.Empty,
                            Firstname = FirstItem.PersonFirstname,
                            Lastname = FirstItem.PersonLastname
                        };
                    }).ToList();

                return Result.ToList();
            }
        }
        public override Guid DatasourceID()
        {
            return new Guid("22B35A69-51F3-4806-8530-2CEEF249DE54");
        }
        public override Type ViewName()
        {
            return typeof(PaymentScheduleView);
        }
        public override string DatasourceTitle()
        {
            return "Payment Schedule Query";
        }
        public override SortBy SortIfNone()
        {
            // Used only when no sort is requested; names the PaymentDueDate property declared
            // above.
            return new SortBy() { PropertyName = "PaymentDueDate" };
        }
        public override string MetaDataParentPropertyName()
        {
            // A row sums a person's instalments, so no one payment schedule is its metadata
            // parent; the payment plan reminder datasources return null here too.
            return null;
        }
    }
}
