/*
 * Extends the DonorProfile partial class with two system filters, a delete hook and a Full
 * subclass used for display and reporting. Each filter reads its values from a ParameterDictionary
 * with a fallback and returns an IQueryable of donor profile IDs without running it. The delete
 * hook looks up the profile's DonorProfileJoin rows inside a read-committed transaction. When not
 * confirmed it only counts them and builds a warning; when confirmed it deletes each one. Full
 * adds flattened address, contact and name fields plus per-year giving totals on top of the base
 * profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Transactions;
using Galsanex.Common.Lib.Validation;
using System.Security.Principal;

using LTS = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class DonorProfile
        : GalsanexPlatformObject<DonorProfile
                                  , Data.tw_DonorProfile>
        , IEmailable
        , IFilterable
    {

        public partial class SystemFilters
        { 

            /// <summary>
            /// Selects the ParentID of each tag join that carries the requested tag. The join to
            /// tw_DonorProfile drops tag joins whose parent is not a donor profile. There is no
            /// Distinct, so a profile tagged by several matching join rows appears once per row.
            /// </summary>
            [Common.Lib.SystemFilter(typeof(DonorProfile)
                        , TitleMethodType = typeof(Person.App)
                        , TitleMethodName = "SetTaggedTitle"
                        , DescriptionTemplate = "Tagged With {TagID}")]
            [Parameter("TagID", "Guid", Order = 0, PickListType = typeof(Tag.TagPickList))]
            [Parameter("IncludeInactive", "Boolean", Order = 1, IsRequired = false)]
            public static IQueryable<Guid> TaggedWith(DataContext Context, ParameterDictionary Parameters)
            {
                // A missing TagID becomes null, which leads to the null return below rather than
                // to a query.
                Guid? TagID = Parameters.GetValueOr<Guid?>("TagID", null);
                Boolean IncludeInactive = Parameters.GetValueOr<Boolean>("IncludeInactive", false);

                // With no tag the method returns null rather than an empty query, so the filter
                // framework has to handle a null result.
                if (TagID != null)
                {
                    // IncludeInactive defaults to false, so unless it is set only tag joins with
                    // Active == true count.
                    if (IncludeInactive == true)
                    {
                        return from tagjoin in Context.GetTable<LTS.tw_TagJoin>()
                               join p in Context.GetTable<LTS.tw_DonorProfile>() on tagjoin.ParentID equals p.DonorProfileID
                               where tagjoin.TagID == TagID.Value
                               select tagjoin.ParentID;
                    }
                    else
                    {
                        return from tagjoin in Context.GetTable<LTS.tw_TagJoin>()
                               join p in Context.GetTable<LTS.tw_DonorProfile>() on tagjoin.ParentID equals p.DonorProfileID
                               where tagjoin.TagID == TagID.Value && tagjoin.Active == true
                               select tagjoin.ParentID;
                    }

                }
                else
                    return null;

            }


            /// <summary>
            /// Selects donor profiles with nothing due in the period. For each profile, its
            /// donations are joined to payment schedules on InvoiceID, the schedules whose due date
            /// falls in the range are kept, and their AmountDue values are summed. The profile
            /// qualifies when that sum is zero, and also when it has no such schedules at all.
            /// </summary>
            [Common.Lib.SystemFilter(typeof(DonorProfile))]
            [Parameter("StartDate", "DateTime", Order = 2)]
            [Parameter("EndDate", "DateTime", Order = 3)]
            public static IQueryable<Guid> NoDonationsOverTime(DataContext Context, ParameterDictionary Parameters)
            {
                // Each bound falls back to the current UTC time when missing. Both are turned into
                // strings so they can be compared with PaymentDueDate by string ordering, which
                // only matches date order if the stored values use the same format ToProperString
                // produces.
                string StartDate = Parameters.GetValueOr<DateTime>("StartDate", DateTime.UtcNow).ToProperString();
                string EndDate = Parameters.GetValueOr<DateTime>("EndDate", DateTime.UtcNow).ToProperString();

                // The inner sum is a correlated subquery evaluated per profile. Over an empty set
                // it yields null, and the int? cast with ?? 0 turns that into zero, so a profile
                // with no matching schedules counts as having no donations. The range test is
                // inclusive at both ends: StartDate <= due date <= EndDate.
                return Context.GetTable<LTS.tw_DonorProfile>().Where(

                    dp => ((int?)Context.GetTable<LTS.tw_Donation>().Where(d => d.DonorProfileID == dp.DonorProfileID)
                                                          .Join(Context.GetTable<LTS.tw_PaymentSchedule>(),
                                                                  x => x.InvoiceID,
                                                                  x => x.InvoiceID,
                                                                  (d, ps) => ps)
                                                          .Where(ps => StartDate.CompareTo(ps.PaymentDueDate) <= 0 && EndDate.CompareTo(ps.PaymentDueDate) >= 0)
                                                          .Select(ps => ps.AmountDue)
                                                          .Sum() ?? 0) == 0

                                                          )
                    .Select(dp => dp.DonorProfileID);
            }

        }


        //Delete cascade for DonorProfileJoin
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Returns the results the delete pipeline acts on. With Confirmed false nothing is
            /// deleted and a Banner warning lists how many join rows would go. With Confirmed true
            /// each join row is deleted and the combined results are returned.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection validationResultCollection = ValidationResultCollection.Success;
                // Anything that is not a DonorProfile, including null, passes with Success and no
                // checks.
                DonorProfile rec = to_delete as DonorProfile;

                if (rec == null)
                    return validationResultCollection;

                // The scope covers the lookup and any child deletes, so a failed child delete
                // leaves nothing half-removed once the scope is disposed without Complete.
                using (System.Transactions.TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    String Message = "";
                    int RecordCount = 0;

                    // Fetches every DonorProfileJoin row that points at this profile; TotalRecords
                    // decides below whether there is anything to cascade.
                    PagedResult<DonorProfileJoin.Full> DonorProfileJoins = Application.DonorProfileJoin.App.GetByDonorProfileID(rec.DonorProfileID, null);

                    if (DonorProfileJoins != null && DonorProfileJoins.TotalRecords > 0)
                    {
                        // Each child goes through the generic CRUD Delete with its confirm flag
                        // set, and the += merges each child's results into the one collection
                        // returned here.
                        if (Confirmed)
                        {
                            foreach (DonorProfileJoin.Full DonorProfileJoin in DonorProfileJoins)
                                validationResultCollection += Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Application.DonorProfileJoin, LTS.tw_DonorProfileJoin, Application.DonorProfileJoin.Full, Guid, Application.DonorProfileJoin.App>.Delete(DonorProfileJoin.DonorProfileJoinID, true);
                        }
                        else
                        {
                            // Only the count is reported when not confirmed; for example, 3 joins
                            // produce "<b>3</b> Donor Profile Joins will also be deleted.<br/>".
                            RecordCount = (int)DonorProfileJoins.TotalRecords;

                            if (RecordCount > 0)
                                Message += String.Format("<b>{0}</b> Donor Profile Joins will also be deleted.<br/>", RecordCount);
                        }
                    }

                    // The confirmation banner is added only when a count message exists and
                    // nothing has failed. On the confirmed path Message stays empty, so no banner
                    // is added.
                    if (!String.IsNullOrEmpty(Message) && validationResultCollection.WasSuccessful)
                        validationResultCollection.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Banner, Message = "Are you sure you want to delete this record?<br/><br/>" + Message });

                    // Completing only on success means any failed child delete is rolled back when
                    // the using block disposes the scope.
                    if (validationResultCollection.WasSuccessful)
                        scope.Complete();

                    // Returning inside the using block still disposes the scope, which commits if
                    // Complete was called and rolls back otherwise.
                    return validationResultCollection;
                }
            }
        }

        [XmlType("DonorProfileFull", Namespace = "https://www.jalmevo.com/schemas/DonorProfileFull")]
        public partial class Full : DonorProfile
                    ,Galsanex.Common.Lib.Application.IExtend<DonorProfile, Full>
        {
            public Full() { }

            public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(Object[] args) { ApplicationCommon.Apply(this, args); }

            //
            // Summary:
            //     Override Title: OverrideAddressTitle
            //
            // Returns:
            //     System.String
            [Galsanex.Common.Admin.Views.DataField()]
            [Galsanex.Common.Admin.Views.NiceName("Override Address")]
            public string OverrideAddressTitle { get; set; }



            //
            // Summary:
            //     Override Title: OverrideEmailAddressTitle
            //
            // Returns:
            //     System.String
            [Galsanex.Common.Admin.Views.DataField()]
            [Galsanex.Common.Admin.Views.NiceName("Override Email Address")]
            public string OverrideEmailAddressTitle { get; set; }
        
        
            //
            // Summary:
            //     Override Title: OverridePhoneNumberTitle
            //
            // Returns:
            //     System.String
            [Galsanex.Common.Admin.Views.DataField()]
            [Galsanex.Common.Admin.Views.NiceName("Override Phone Number")]
            public string OverridePhoneNumberTitle { get; set; }
        
        
            //
            // Summary:
            //     Access: ActualAddressID
            //
            // Returns:
            //     System.Nullable<System.Guid>
            public System.Nullable<System.Guid> ActualAddressID { get; set; }
        
        
            //
            // Summary:
            //     Access: ActualEmailAddressID
            //
            // Returns:
            //     System.Nullable<System.Guid>
            public System.Nullable<System.Guid> ActualEmailAddressID { get; set; }
        
        
            //
            // Summary:
            //     Access: ActualPhoneNumberID
            //
            // Returns:
            //     System.Nullable<System.Guid>
            public System.Nullable<System.Guid> ActualPhoneNumberID { get; set; }
        
        
            //
            // Summary:
            //     Access: ActualAddressTitle
            //
            // Returns:
            //     System.String
            public System.String ActualAddressTitle { get; set; }
        
        
            //
            // Summary:
            //     Access: ActualEmailAddressTitle
            //
            // Returns:
            //     System.String
            public System.String ActualEmailAddressTitle { get; set; }
        
        
            //
            // Summary:
            //     Access: ActualPhoneNumberTitle
            //
            // Returns:
            //     System.String
            public System.String ActualPhoneNumberTitle { get; set; }
        
        
            //
            // Summary:
            //     Access: SearchName
            //
            // Returns:
            //     System.String
            public System.String SearchName { get; set; }
        
        
            //
            // Summary:
            //     Access: Default
            //
            // Returns:
            //     System.Boolean
            public System.Boolean Default { get; set; }
        
        
            //
            // Summary:
            //     Access: ActualGivingName
            //
            // Returns:
            //     System.String
            public System.String ActualGivingName { get; set; }

            // The profile's title, as the Donor Information forms read it (DonationAdminNewView's and MPFDynamicView's DONORPROFILEINFO): its giving name.
            public System.String DonorProfileTitle { get; set; }
        
        
            //
            // Summary:
            //     Access: ActualGreeting
            //
            // Returns:
            //     System.String
            public System.String ActualGreeting { get; set; }
        
        
            //
            // Summary:
            //     Access: MetaDatas
            //
            // Returns:
            //     Galsanex.Common.Lib.ParameterDictionary
            public Galsanex.Common.Lib.ParameterDictionary MetaDatas { get; set; }


            /// <summary>
            /// Giving totals for the current year and the years before it, read alongside the
            /// matching Fiscal fields below. Being nullable, a year with no value can be told apart
            /// from a year that totals zero.
            /// </summary>
            public System.Nullable<decimal> DonatedYearToDate { get; set; }

            public System.Nullable<decimal> DonatedLastYear { get; set; }

            /// <summary>
            /// Separate from the single-year fields around it; nothing in this class derives it
            /// from them.
            /// </summary>
            public System.Nullable<decimal> DonatedPreviousThreeYears { get; set; }

            public System.Nullable<decimal> DonatedTwoYearsAgo { get; set; }

            public System.Nullable<decimal> DonatedThreeYearsAgo { get; set; }

            public System.Nullable<decimal> DonatedFourYearsAgo { get; set; }

            public System.Nullable<decimal> DonatedFiveYearsAgo { get; set; }


            public System.Nullable<decimal> DonatedSixYearsAgo { get; set; }

            public System.Nullable<decimal> DonatedSevenYearsAgo { get; set; }

            public System.Nullable<decimal> DonatedEightYearsAgo { get; set; }

            public System.Nullable<decimal> DonatedNineYearsAgo { get; set; }


            /// <summary>
            /// Text labels that pair with the Donated fields by name, for example FiscalLastYear
            /// with DonatedLastYear.
            /// </summary>
            public string FiscalYearToDate { get; set; }

            public string FiscalLastYear { get; set; }

            public string FiscalTwoYearsAgo { get; set; }

            public string FiscalThreeYearsAgo { get; set; }

            public string FiscalFourYearsAgo { get; set; }

            public string FiscalFiveYearsAgo { get; set; }


            public string FiscalSixYearsAgo { get; set; }

            public string FiscalSevenYearsAgo { get; set; }

            public string FiscalEightYearsAgo { get; set; }

            public string FiscalNineYearsAgo { get; set; }



            /// <summary>
            /// The resolved address as an object, alongside the flattened Address1 to CountryCode
            /// strings below; this class does not keep the two in step.
            /// </summary>
            public Address ActualAddress { get; set; }

            /// <summary>
            /// The metadata group items attached to the profile, kept apart from the MetaDatas
            /// dictionary above.
            /// </summary>
            public List<MetaDataGroupItem.Full> MetaDataGroupItems { get; set; }
            public string Address1 { get; set; }
            public string Address2 { get; set; }
            public string City { get; set; }
            public string Region { get; set; }
            public string PostalCode { get; set; }
            public string CountryCode { get; set; }


            /// <summary>
            /// Name and salutation parts kept next to ActualGivingName and ActualGreeting; nothing
            /// in this class fills or checks them.
            /// </summary>
            public string Firstname { get; set; }
            public string Lastname { get; set; }
            public string Greeting { get; set; }
            public string SalutationFirstname { get; set; }
            public string SalutationLastname { get; set; }
            public string FamilySalutation { get; set; }


            /// <summary>
            /// Nullable, so a profile loaded without a related donation leaves it empty.
            /// </summary>
            public System.Guid? DonationID { get; set; }
            /// <summary>
            /// Campaigns are held as one string rather than a list.
            /// </summary>
            public string Campaigns { get; set; }


        }

    }
}
