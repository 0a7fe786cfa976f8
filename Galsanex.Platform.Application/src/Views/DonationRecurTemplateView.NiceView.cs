/*
 * Defines the nested NiceView of DonationRecurTemplateView, a CRUD view model over
 * DonationRecurTemplate records keyed by Guid. Its attribute-tagged properties describe form and
 * grid fields with display labels, sort and search flags, length limits and values for new
 * records. The untagged properties after them carry extra screen data such as recent transactions,
 * totals, decline flags and payment subscriptions. The overrides at the end point the grid at
 * DonationRecurTemplate.App.SearchComposites and give the base class its create and update
 * delegates and its UI strings. Most of those overrides have empty setters, so anything assigned
 * to them is dropped and the getter's fixed value stands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /*<ProtectedSource>*/

    #region [Supporting Types]

    #endregion [Supporting Types]

    #region [Constructor]

    #endregion [Constructor]

    public partial class DonationRecurTemplateView
    {
        /*</ProtectedSource>*/
        public partial class NiceView
            : NiceOpenJoinCrudViewBase<
            DonationRecurTemplate, DonationRecurTemplate.Full,
            DonationRecurTemplate.App,
            tw_DonationRecurTemplate, Guid,
            DonationRecurTemplate, DonationRecurTemplate.Composite, Guid, NiceView>
        {
            /*<ProtectedSource>*/
            /*</ProtectedSource>*/
            #region Extra Properties
            /*<ProtectedSource>*/

            #region [Header]
            /*</ProtectedSource>*/
            /*<ProtectedSource>*/

            #endregion [Header]

            #region [Data]

            //  CARD
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NiceName("Name On Card")]
            [StringLength(100)]
            public virtual string NameOnCard { get; set; }

            //  BANK ACCOUNT
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NiceName("Name On Account")]
            [StringLength(100)]
            public virtual string NameOnAccount { get; set; }
            /// <summary>
            /// Free-text account type capped at 100 characters; nothing here limits it to a fixed
            /// list of values.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NiceName("Type Of Account")]
            [StringLength(100)]
            public virtual string TypeOfAccount { get; set; }
            /// <summary>
            /// Bank name for the account fields above, also searchable and capped at 100
            /// characters.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NiceName("Bank Name")]
            [StringLength(100)]
            public virtual string BankName { get; set; }

            /// <summary>
            /// Dates in this group are typed as string, not DateTime, and carry ManagedDate instead
            /// of a StringLength limit.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NiceName("Canceled Date")]
            [ManagedDate]
            public virtual string CanceledDate { get; set; }

            /// <summary>
            /// Same string-typed managed date as CanceledDate, recorded for insufficient funds.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NiceName("Insufficient Funds Date")]
            [ManagedDate]
            public virtual string InsufficientFundsDate { get; set; }

            /// <summary>
            /// Same string-typed managed date as CanceledDate, recorded for expiry.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NiceName("Expired Date")]
            [ManagedDate]
            public virtual string ExpiredDate { get; set; }

            /// <summary>
            /// Labelled "Hands-On Payments" though the property is OfflinePayments, so search the
            /// code by property name, not label. Its Yes value is rendered as bold red HTML, and
            /// new records start at true.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("<span style=\"color:Red;font-weight:bold;\">Yes</span>", "No", "unknown")]
            [NiceName("Hands-On Payments")]
            [IsRequired]
            [NewValue(true)]
            public virtual bool OfflinePayments { get; set; }

            /// <summary>
            /// Labelled "External Payment Info" and edited as a text area; new records start with
            /// an empty string, and no StringLength caps it.
            /// </summary>
            [DataField]
            [DoNotEncode]
            [Searchable]
            [IsTextArea]
            [NiceName("External Payment Info")]
            [NewValue("")]
            public virtual string OfflinePaymentInfo { get; set; }

            //  CALCULATED NEXT RECUR DATE
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnlyShortUTC)]
            [NiceName("Calculated Next Recur Date")]
            [StringLength(50)]
            public virtual string CalculatedNextRecurDate { get; set; }

            /// <summary>
            /// Defaults to true, like OfflinePayments.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NiceName("Automatic External Payments")]
            [IsRequired]
            [NewValue(true)]
            public virtual bool AutomaticExternalPayments { get; set; }

            #region [Audit Fields]

            /// <summary>
            /// Starts false on new records; the second NiceName argument is text about gifts
            /// created from this recurring gift.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NiceName("Donate Anonymously", "Gifts created from this Recurring Gift will be marked as Anonymous")]
            [IsRequired]
            [NewValue(false)]
            public virtual bool DonateAnonymously { get; set; }

            /// <summary>
            /// Starts as an empty string and is capped at 100 characters.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NiceName("Gift Matching Name")]
            [StringLength(100)]
            [NewValue("")]
            public virtual string GiftMatchingName { get; set; }

            /// <summary>
            /// Created and Modified are disabled in the form and required, and both are filled with
            /// the current UTC time on new records.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NiceName("Created")]
            [IsRequired]
            [NewValue(NewValue.SpecialValue.SystemTimeUtcNow)]
            public virtual DateTime Created { get; set; }

            /// <summary>
            /// Nullable, so a record may have no creator ID; it has no new-record value, unlike
            /// Created.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NiceName("Created By")]
            public virtual Guid? CreatedBy { get; set; }

            /// <summary>
            /// Same default as Created; nothing in this class refreshes it on later saves.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NiceName("Modified")]
            [IsRequired]
            [NewValue(NewValue.SpecialValue.SystemTimeUtcNow)]
            public virtual DateTime Modified { get; set; }

            /// <summary>
            /// Nullable like CreatedBy, with no new-record value.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NiceName("Modified By")]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// Longest string field here, capped at 1000 characters, starting empty.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NiceName("Tracking Data")]
            [StringLength(1000)]
            [NewValue("")]
            public virtual string TrackingData { get; set; }

            #endregion [Audit Fields]

            //  NEW ASSOCIATIONS

            [DataField]
            [NiceName("Donation Appeal")]
            public string DonationAppealTitle { get; set; }
            /// <summary>
            /// These Title properties are data fields with labels only, with no Sortable or
            /// Searchable attributes, unlike the fields above.
            /// </summary>
            [DataField]
            [NiceName("Donation Campaign")]
            public string DonationCampaignTitle { get; set; }
            [DataField]
            [NiceName("Donation Template")]
            public string DonationTemplateTitle { get; set; }
            [DataField]
            [NiceName("Donor Profile")]
            public string DonorProfileTitle { get; set; }
            [DataField]
            [NiceName("Fund")]
            public string FundTitle { get; set; }
            [DataField]
            [NiceName("Meta Data Group")]
            public string MetaDataGroupTitle { get; set; }
            [DataField]
            [NiceName("Solicitor Person")]
            public string SolicitorPersonTitle { get; set; }
            [DataField]
            [NiceName("Parent System Class")]
            public string ParentSystemClassTitle { get; set; }
            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>
            /// From here down the properties carry no attributes, so they are plain values on the
            /// view and are not declared as data fields.
            /// </summary>
            public string PaymentDescriptionDecline { get; set; }

            public string AddressTitle { get; set; }
            public string EmailAddressTitle { get; set; }
            public string PhoneNumberTitle { get; set; }

            public bool HasStarted { get; set; }
            /// <summary>
            /// Holds RecentRecurDonation entries; nothing in this class fills it.
            /// </summary>
            public List<RecentRecurDonation> LatestTransactions { get; set; }
           
            public string DonorSearchName { get; set; }

            /// <summary>
            /// Nullable, so a missing total stays null instead of reading as zero.
            /// </summary>
            public decimal? TotalDonated { get; set; }

            public PaymentOptionsShape PaymentOptions { get; set; }

            /// <summary>
            /// Old and new campaign IDs are kept side by side as non-nullable Guids, so an unset
            /// one reads as Guid.Empty.
            /// </summary>
            public Guid OldDonationCampaignID { get; set; }
            public Guid NewDonationCampaignID { get; set; }

            /// <summary>
            /// HasDecline and LatestPaymentHasDecline are separate flags, so one can be set while
            /// the other is not.
            /// </summary>
            public bool HasDecline { get; set; }
            public bool LatestPaymentHasDecline { get; set; }

            /// <summary>
            /// Both are strings, like the managed date fields above, not DateTime.
            /// </summary>
            public string NextScheduleDate { get; set; }
            public string Now { get; set; }

            public List<PaymentSubscription.Full> PaymentSubscriptions { get; set; }

            #endregion [Data]
           
            /*<ProtectedSource>*/
            #endregion Extra Properties

            #region StateConfiguration



            public override StateConfiguration Grid
            {
                // Builds on the base grid configuration and adds DonationRecurTemplate to the
                // types it operates on before returning it.
                get
                {
                    var ret = base.Grid;
                    ret.OperatingOnTypes.Add(typeof(DonationRecurTemplate));
                    return ret;
                }
            }

            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // An OverrideGridMethodConfiguration that has been set wins. Otherwise the
                    // grid is fed by reflection on the SearchComposites overload taking (Guid,
                    // QueryModifier). Renaming that method or changing its parameters makes
                    // GetMethod return null, with no compile error.
                    return this.OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(
                        typeof(DonationRecurTemplate.App).GetMethod("SearchComposites",
                        new Type[] { typeof(Guid), typeof(QueryModifier) }
                     ));
                }
            }

            //  ASSOCIATIONS

            public override Type MainViewType { get { return typeof(DonationRecurTemplateView); } set { } }
            /// <summary>
            /// The join concern view is the same outer view as MainViewType, and its title is read
            /// through the property name string "DonationRecurTemplateTitle".
            /// </summary>
            public override Type JoinConcernViewType { get { return typeof(DonationRecurTemplateView); } set { } }
            public override string JoinConcernTitlePropertyName { get { return "DonationRecurTemplateTitle"; } set { } }

            /// <summary>
            /// Fixed UI strings for quick add and save; the empty setters drop any assignment.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a Donation Recur Template!"; } set { } }
            public override string QuickSaveMask { get { return "Saving Donation Recur Template"; } set { } }

            public override string AddLinkText { get { return "[+] Add Donation Recur Template..."; } set { } }

            /// <summary>
            /// New join objects come from DonationRecurTemplate.App.New, which takes a Guid and an
            /// int.
            /// </summary>
            public override Func<Guid, int, DonationRecurTemplate> MethodForNewJoinObject { get { return DonationRecurTemplate.App.New; } set { } }
            public override Func<DonationRecurTemplate, ValidationResultCollection> MethodForUpdateJoinObject
            {
                // Updates of join objects go through the generic
                // GalsanexCrudApplicationLogic.Update with this entity's types, not through a
                // method on DonationRecurTemplate.App.
                get { return GalsanexCrudApplicationLogic<DonationRecurTemplate, tw_DonationRecurTemplate, DonationRecurTemplate.Full, Guid, DonationRecurTemplate.App>.Update; }
                set { }
            }
            /// <summary>
            /// Composite create and update use the App's NewComposite and UpdateComposite;
            /// NewComposite takes a Guid, an int and a string.
            /// </summary>
            public override Func<Guid, int, string, DonationRecurTemplate.Composite> MethodForNewComposite { get { return DonationRecurTemplate.App.NewComposite; } set { } }
            public override Func<DonationRecurTemplate.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get { return DonationRecurTemplate.App.UpdateComposite; }
                set { }
            }

            /// <summary>
            /// Adds no setup of its own; all state comes from the base constructor and property
            /// defaults.
            /// </summary>
            public NiceView() : base() { }

            #endregion
        }

        #region [Methods]

        #endregion [Methods]
         /*</ProtectedSource>*/
    }
}
