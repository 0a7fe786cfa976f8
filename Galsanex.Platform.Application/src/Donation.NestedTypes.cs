/*
 * Nested types that plug donations into shared application machinery. Two system filters turn
 * picker parameters into queries of donation IDs. Composite and Full carry display titles of
 * related records. A cascading-delete handler and a validation hook are also included. Before a
 * delete, an unconfirmed call only reads data and collects warnings into a Confirm result. A
 * confirmed call removes import maps and pledge logs and clears links from recurrence schedules
 * and matching gifts, all inside one transaction. After the delete, the attached invoice is
 * removed.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using System.Transactions;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public partial class Donation : GalsanexPlatformObject<Donation, tw_Donation>, IDonation, IFilterable, IUserAware<Donation.Full>
    {
#region Filters
        /// <summary>
        /// Each method takes a data context and a parameter dictionary and returns an unexecuted
        /// IQueryable of donation IDs. When its key parameter is absent it returns null rather than
        /// an empty query.
        /// </summary>
        public class SystemFilters
        {
            [SystemFilter(typeof(Donation))]
            [Parameter("AddressFilter", "guid", typeof(AddressFilterPickList), Order = 0)]
            public static IQueryable<Guid> DonationsWithAddress(DataContext Context, ParameterDictionary Parameters)
            {

                // A missing AddressFilter resolves to null through the default argument, which
                // sends control to the final null return.
                var addressFilter = Parameters.GetValueOr<Guid?>("AddressFilter", null);
                if (addressFilter != null)
                {
                    // Projects addresses into Address objects so that PrepareQuery can apply the
                    // saved filter named by FilterID. Only AddressID is read from the result, so
                    // this remains a composable query and is not a loaded list.
                    var addresses = Context.GetTable<tw_Address>().Select(x => new Address(x) { AddressID = x.AddressID, Address1 = x.Address1, Address2 = x.Address2, City=x.City, Region = x.Region, CountryCode = x.CountryCode, County = x.County, Latitude = x.Latitude, Longitude = x.Longitude}).PrepareQuery(Context, new QueryModifier
                    {
                        FilterID = addressFilter
                    });

                    // A donation matches when any donor profile returned by search_query has the
                    // donation's DonorProfileID and an ActualAddressID inside the filtered address
                    // set. AddressID is cast to Guid? so Contains can compare it with the nullable
                    // ActualAddressID.
                    var donations = from df in Context.GetTable<tw_Donation>()
                                    where (from dp in DonorProfile.App.search_query(Context, null)
                                           where dp.DonorProfileID == df.DonorProfileID && addresses.Select(x => (Guid?)x.AddressID).Contains(dp.ActualAddressID)
                                           select dp).Count() > 0
                                    select df.DonationID;



                    // Returned without being enumerated, so the caller's provider translates the
                    // whole nested query at once.
                    return donations;
                }
                return null;
            }

            [SystemFilter(typeof(Donation),
                    TitleMethodType = typeof(Person.App), TitleMethodName = "SetTaggedTitle",
                    DescriptionTemplate = "Tagged With {TagID}")]
            [Parameter("TagID", "Guid", Order = 0, PickListType = typeof(Tag.TagPickList))]
            [Parameter("IncludeInactive", "Boolean", Order = 1, IsRequired = false)]
            public static IQueryable<Guid> TaggedWith(DataContext Context, ParameterDictionary Parameters)
            {
                // TagID stays nullable so that a missing tag can be told apart from a real one.
                var TagID = Parameters.GetValueOr<Guid?>("TagID", null);
                // IncludeInactive is optional and defaults to false, which limits matches to
                // active tag joins.
                var IncludeInactive = Parameters.GetValueOr<bool>("IncludeInactive", false);

                if (TagID != null)
                {
                    if (IncludeInactive)
                    {
                        // The join against donations keeps only tag joins whose ParentID is an
                        // existing donation. A donation appears once for each matching tag-join
                        // row.
                        return from tagjoin in Context.GetTable<tw_TagJoin>()
                               join p in Context.GetTable<tw_Donation>() on tagjoin.ParentID equals p.DonationID
                               where tagjoin.TagID == TagID.Value
                               select tagjoin.ParentID;
                    }
                    else
                    {
                        // Same query as above with tagjoin.Active == true added, so deactivated
                        // tag assignments are excluded.
                        return from tagjoin in Context.GetTable<tw_TagJoin>()
                               join p in Context.GetTable<tw_Donation>() on tagjoin.ParentID equals p.DonationID
                               where tagjoin.TagID == TagID.Value && tagjoin.Active == true
                               select tagjoin.ParentID;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

#endregion

        /// <summary>
        /// Pairs a Target donation with a Join donation and adds title fields for more related
        /// records than Full carries, such as thank-yous, recurrence template and invoice.
        /// </summary>
        [XmlType("DonationComposite", Namespace = "https://www.vendor.example/schemas/DonationComposite")]
        public class Composite : Full, IComposite<Donation, Donation>
        {
            public Composite() { }


            /// <summary>
            /// Hands both raw rows to ApplicationCommon.Apply, then wraps each row in a new
            /// Donation for Target and Join.
            /// </summary>
            public Composite(tw_Donation obj, tw_Donation join)
                : base()
            {
                ApplicationCommon.Apply(this, obj,join);
                this.Target = new Donation(obj);
                this.Join = new Donation(join);
            }

            /// <summary>
            /// Stores the given Donation instances themselves as Target and Join instead of
            /// wrapping new ones.
            /// </summary>
            public Composite(Donation obj, Donation join)
                : base()
            {
                ApplicationCommon.Apply(this, obj,join);
                this.Target = obj;
                this.Join = join;
            }


            public Donation Target { get; set; }
            public Donation Join { get; set; }

            public string MatchingGiftDonationTitle { get; set; }

            public string DonationAppealTitle { get; set; }

            public string DonationCampaignTitle { get; set; }

            public string DonationTemplateTitle { get; set; }

            public string DonationTemplateGivingLevelTitle { get; set; }

            public string DonorProfileTitle { get; set; }

            public string FundTitle { get; set; }

            public string MetaDataGroupTitle { get; set; }

            public string SolicitorPersonTitle { get; set; }

            public string ParentSystemClassTitle { get; set; }

            public string InitialThankYouTitle { get; set; }

            public string PledgeCompleteThankYouTitle { get; set; }

            public string YearEndThankYouTitle { get; set; }

            public string RecurringGiftThankYouTitle { get; set; }

            public string DonationRecurTemplateTitle { get; set; }

            public string InvoiceTitle { get; set; }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs after the donation is gone. If it had an InvoiceID and that invoice still
            /// exists, the invoice is deleted with the second argument true and its result is
            /// merged. Any object that is not a Donation returns Success untouched.
            /// </summary>
            public override Common.Lib.Validation.ValidationResultCollection OnAfterDelete(object object_deleted)
            {
                var output = ValidationResultCollection.Success;

                if (object_deleted is Donation)
                {
                    var donation = (Donation)object_deleted;

                    if (donation.InvoiceID.HasValue)
                    {
                        var invoice = Invoice.App.Get(donation.InvoiceID.Value);

                        if (invoice != null)
                        {
                            output += Invoice.App.Delete(invoice, true);
                        }
                    }

                }

                return output;
            }

            /// <summary>
            /// Runs in two passes. With Confirmed false it only reads and gathers warning text.
            /// With Confirmed true it performs the cascades. The first failure in the schedule or
            /// pledge-log loops returns at once.
            /// </summary>
            public override Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var output = ValidationResultCollection.Success;

                if (!(to_delete is Donation)) return output;

                var donation = (Donation)to_delete;

                // Early returns leave this scope without Complete, so disposing it rolls back the
                // ambient transaction along with anything already changed inside it.
                using (TransactionScope tx = TransactionHelper.NewReadCommitted())
                {
                    var warnings = "";
                    // The invoice itself is not touched here. It is only announced as a warning,
                    // and OnAfterDelete deletes it.
                    if (donation.InvoiceID != null)
                    {
                        var invoice = Invoice.App.Get(donation.InvoiceID.Value);
                        if (invoice != null)
                        {
                            if (!Confirmed)
                            {
                                warnings += "An attached invoice will be deleted</br>";
                            }
                        }
                    }

                    if (output.WasSuccessful && Confirmed)
                    {
                        //Delete Imports
                        var results = ImportLogMap.App.GetExistingForOurID(donation.DonationID);

                        if (results != null && results.PagedData != null && results.PagedData.Count > 0)
                        {
                            foreach (var i in results.PagedData)
                            {
                                output += ImportLogMap.App.Delete(i, true);
                                // A failed import-map delete stops this loop only and processing
                                // moves on. The failed result later keeps tx.Complete from
                                // running.
                                if (!output.WasSuccessful) break;
                            }
                        }
                    }    

                    // Schedule entries are unlinked rather than deleted. No warning is raised for
                    // them on the unconfirmed pass.
                    var recurInstances = DonationRecurTemplateSchedule.App.GetByDonationID(donation.DonationID);
                    if (recurInstances != null && recurInstances.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var r in recurInstances)
                            {
                                ///Cascade merge, does not actually delete DRT Schedule instances.
                                r.DonationID = null;
                                // Each schedule entry is saved with its DonationID cleared, and
                                // the first failed update returns at once.
                                output += DonationRecurTemplateSchedule.App.Update(r);
                                if (!output.WasSuccessful)
                                    return output;
                            }       
                        }
                    }


                    if (Confirmed)
                    {
                        //Cascade merge, does not actually delete matching gift donations.
                        var q = QueryModifier.SingleColumnFilter("MatchingGiftDonationID", donation.DonationID);
                        // Every donation whose MatchingGiftDonationID points here has the link
                        // cleared. Failures are merged into output but do not stop the loop.
                        var relatedMatchingGifts = Donation.App.Search(q);
                        foreach (var m in relatedMatchingGifts)
                        {
                            m.SetValue("MatchingGiftDonationID", (Guid?)null);
                            output += Donation.App.Update(m);
                        }
                    }

                    int pledgeLogCount = 0;
                    var donationPledgeLogs = DonationPledgeLog.App.GetByDonationID(donation.DonationID);
                    if (donationPledgeLogs != null && donationPledgeLogs.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var d in donationPledgeLogs)
                            {
                                // Each pledge log is deleted by its ID with the second argument
                                // true, and the first failure returns at once.
                                output += Galsanex.Platform.Application.DonationPledgeLog.App.Delete(d.DonationPledgeLogID, true);
                                if (!output.WasSuccessful)
                                    return output;
                            }    
                        }
                        else
                        {
                            // A null TotalRecords counts as 0. For example, 3 logs add "<b>3</b>
                            // Pledge Logs will also be deleted.<br/>".
                            pledgeLogCount = donationPledgeLogs.TotalRecords.GetValueOrDefault();
                            if (pledgeLogCount > 0)
                                warnings += string.Format("<b>{0}</b> Pledge Logs will also be deleted.<br/>", pledgeLogCount);
                        }
                    }

                    // Warnings are only added when Confirmed is false, so only the first pass gets
                    // this Confirm prompt. For example, an existing invoice plus 2 pledge logs
                    // yields the question followed by both lines.
                    if (!string.IsNullOrEmpty(warnings) && output.WasSuccessful)
                        output.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + warnings
                        });

                    // Commits only when every merged result succeeded. Otherwise disposal at the
                    // end of the using block rolls the changes back.
                    if (output.WasSuccessful)
                        tx.Complete();

                    return output;
                }
            }
        }

        /// <summary>
        /// Adds no donation-specific checks and returns the base validation result unchanged.
        /// </summary>
        public class Validations : Common.Lib.Application.Validates
        {
            public override Common.Lib.Validation.ValidationResultCollection Validate()
            {
                var output = base.Validate();

                return output;
            }
        }


        [XmlType("DonationFull", Namespace = "https://www.vendor.example/schemas/DonationFull")]
        public partial class Full : Donation, IExtend<Donation, Donation.Full>
        {
            public Full() { }

            /// <summary>
            /// Fills the new instance from one arbitrary object through ApplicationCommon.Apply.
            /// The next constructor does the same from an argument array.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }


            /// <summary>
            /// Each title field is marked DataField, and NiceName gives its display label.
            /// MetaDataGroupTitle, for example, is labelled "Custom Form".
            /// </summary>
            [DataField]
            [NiceName("Matching Gift Donation")]
            public string MatchingGiftDonationTitle { get; set; }

            [DataField]
            [NiceName("Donation Appeal")]
            public string DonationAppealTitle { get; set; }

            [DataField]
            [NiceName("Donation Campaign")]
            public string DonationCampaignTitle { get; set; }

            [DataField]
            [NiceName("Donation Template")]
            public string DonationTemplateTitle { get; set; }

            [DataField]
            [NiceName("Donation Template Giving Level")]
            public string DonationTemplateGivingLevelTitle { get; set; }

            [DataField]
            [NiceName("Donor Profile")]
            public string DonorProfileTitle { get; set; }

            [DataField]
            [NiceName("Fund")]
            public string FundTitle { get; set; }
           
            [DataField]
            [NiceName("Custom Form")]
            public string MetaDataGroupTitle { get; set; }

            [DataField]
            [NiceName("Solicitor Person")]
            public string SolicitorPersonTitle { get; set; }
        }
    }
}
