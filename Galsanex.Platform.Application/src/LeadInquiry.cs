/*
 * Models a lead inquiry stored in tw_LeadInquiry and groups its operations in App. Reconcile finds
 * or creates the inquiry used for a lead, while Update and UpdateAndEnter save edits together with
 * custom form values and lead status entries inside read-committed transactions.
 * GetNewOnlineInquiry assembles a prefilled OnlineLeadInquiry from the lead's people, addresses,
 * phones, stored form values and client settings. The lead-derived Full columns, including the
 * custom form group, come from AdditionalSelections; FullSearch and the custom form SystemFilters
 * narrow searches on them or on form data. Static code gets data contexts from NewDataContext and
 * disposes them itself.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Linq;
using System.Data.Linq;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using System.Web;


namespace Galsanex.Platform.Application
{
    [DocumentsTrait]
    [NotesTrait]
    [LeadInquiry.CascadingDelete]
    public partial class LeadInquiry :
        GalsanexPlatformObject<LeadInquiry, tw_LeadInquiry>, IFilterable
    {
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Lead Inquiry")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid LeadInquiryID { get; set; }

        /// <summary>
        /// Links the inquiry to its lead; the ForeignKey attribute names LeadTitle, which the Full
        /// view also declares.
        /// </summary>
        [PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.Finder)]
        [ForeignKey(typeof(Lead), null, "LeadTitle", "Lead")]
        [IsRequired]
        [NiceName("Lead")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid LeadID { get; set; }

        /// <summary>
        /// Kept as a string of at most 50 characters rather than a DateTime; Reconcile writes it
        /// from the current time in the client's timezone.
        /// </summary>
        [IsRequired]
        [NiceName("Date Of Inquiry")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string DateOfInquiry { get; set; }

        [NiceName("Override Custom Form")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? OverrideMetaDataGroupID { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        public LeadInquiry()
        {
        }

        public LeadInquiry(tw_LeadInquiry obj) : base(obj)
        {
        }

        public override DataContext GetDataContext()
        {
            // Each call builds a new context with CommandTimeout 36000, which DataContext counts
            // in seconds, so long-running queries are not cut off at the default timeout.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway LeadInquiry only to reach the instance GetDataContext from static
        /// code; every read returns a new context that the caller owns and must dispose, as the
        /// using blocks below do.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get 
            {
                return new LeadInquiry().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// The same view type is the pick list's FinderType.
        /// </summary>
        public override Type GetEditorViewType()
        {
            return typeof(Views.LeadInquiryView);
        }

        /// <summary>
        /// Counts inquiries for a saved filter or filter condition: the ID goes into a fresh
        /// modifier, search_query builds the Full query, and Apply adds the modifier's handling
        /// before the result is counted.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier mod = new QueryModifier();
            mod.FilterID = FilterIDOrFilterConditionID;
            using (PlatformDataContext ctx = NewDataContext)
            {
                IQueryable<Full> q = App.search_query(ctx, mod);
                int count = q.Apply(ctx, mod).Count();
                return count;
            }
        }

        /// <summary>
        /// Returns a fixed class ID; Update passes it, with the inquiry's ID, to the custom form
        /// validation.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 6001;
        }

        public override string SecurableName
        {
            get { return "LeadInquiry"; }
        }

		/// <summary>
		/// Static operations on lead inquiries; the generic base supplies the Search, New, Get,
		/// GetFull, Update and search_query calls used here.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<LeadInquiry, tw_LeadInquiry, Full, Guid, App>
        {
            public static PagedResult<Full> GetByLeadID(Guid LeadID, QueryModifier modifier = null)
            {
                // A caller-supplied modifier is changed in place, so the LeadID column filter
                // stays on it after this call.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("LeadID", typeof(Guid).ToString(), LeadID.ToString()));
                // Goes through App.Search, so any sorting or paging already set on the modifier
                // still applies.
                return App.Search(modifier);
            }

            public static LeadInquiry NewWithLeadID(Guid LeadID)
            {
                // Creates an inquiry with LeadID preset through the parameter dictionary;
                // Reconcile then passes it to Update to store it.
                LeadInquiry ret = App.New(new ParameterDictionary().AddTo("LeadID", LeadID));
                return ret;
            }

            /// <summary>
            /// Extra Full columns computed inside the query from the related tw_Lead row; each key
            /// must match a Full property name.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_LeadInquiry, object>>> AdditionalSelections
                (DataContext Context)
            {
                Dictionary<string, Expression<Func<tw_LeadInquiry, object>>> ret =
                    new Dictionary<string, Expression<Func<tw_LeadInquiry, object>>>();

              
                ret.Add("GridName", x => x.tw_Lead.Lastname + ", " + x.tw_Lead.Firstname);

                // The custom form for an inquiry is the InquiryMetaDataGroupID of the first
                // program join row whose program, re-enrollment flag and super term all equal the
                // lead's; with no matching row the value is null. DeriveMetaDataGroupForNew
                // applies the same three conditions, so the two must be changed together.
                ret.Add("MetaDataGroupID", (x) => Context.GetTable<tw_LeadEnrollmentConfigurationJoinProgram>().Where(
                    (lecp) => lecp.ProgramID == x.tw_Lead.ProgramID
                        && lecp.tw_LeadWorkflowConfiguration.IsReenrollment == x.tw_Lead.IsReenrollment
                        && lecp.tw_LeadEnrollmentConfiguration.SuperTermID == x.tw_Lead.SuperTermID
                    ).Select(lecp => lecp.InquiryMetaDataGroupID).FirstOrDefault());
                ret.Add("SuperTermID", x => x.tw_Lead.SuperTermID);
                ret.Add("ProgramID", x => x.tw_Lead.ProgramID);
                ret.Add("IsReenrollment", x => x.tw_Lead.IsReenrollment);

                return ret;
            }

            /// <summary>
            /// Same lookup as the MetaDataGroupID selection, for a lead without an inquiry yet: it
            /// loads the lead first, then queries the join table with that lead's values and
            /// returns null when no configuration row matches.
            /// </summary>
            public static Guid? DeriveMetaDataGroupForNew(Guid LeadID)
            {
                Lead lead = Lead.App.Get(LeadID);
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var q = ctx.tw_LeadEnrollmentConfigurationJoinPrograms.Where(
                        (lecp) => lecp.ProgramID == lead.ProgramID
                            && lecp.tw_LeadWorkflowConfiguration.IsReenrollment == lead.IsReenrollment
                            && lecp.tw_LeadEnrollmentConfiguration.SuperTermID == lead.SuperTermID
                        ).Select(lecp => lecp.InquiryMetaDataGroupID);
                    return q.FirstOrDefault();
                }
            }
       
			/// <summary>
			/// Runs the standard Full search and narrows it by the lead's program, super term and
			/// enrollment kind before Apply produces the page; a null or empty argument adds no
			/// condition.
			/// </summary>
			public static PagedResult<Full> FullSearch(QueryModifier modifier, Guid? ProgramID, Guid? SuperTermID, string IsReenrollment)
			{
				using (PlatformDataContext ctx= NewDataContext)
				{
					var q = search_query(ctx, modifier);
					if(ProgramID.HasValue)
						q = q.Where(x => x.ProgramID == ProgramID);
					if(SuperTermID.HasValue)
						q = q.Where(x => x.SuperTermID == SuperTermID);
					if(!string.IsNullOrEmpty(IsReenrollment))
					{
						// Only these two exact labels filter; any other non-empty text leaves both
						// initial and re-enrollment leads in the result.
						if(IsReenrollment == "Initial Enrollment Leads")
							q = q.Where(x => x.IsReenrollment == false);
						else if(IsReenrollment == "Re-enrollment Leads")
							q = q.Where(x => x.IsReenrollment == true);
					}
					return q.Apply(ctx, modifier);
				}
			}

            /// <summary>
            /// Returns the first inquiry for the lead in the search's order, or null when the lead
            /// has none.
            /// </summary>
            public static Full GetSingleForLead(Guid LeadID)
            {
                
                var dp = GetByLeadID(LeadID, null);
                return dp.FirstOrDefault();
            }

			/// <summary>
			/// Wraps Reconcile so callers receive a result collection instead of an exception; the
			/// caught exception is added to the collection that is returned.
			/// </summary>
			public static ValidationResultCollection TryReconcile(Guid LeadID)
			{
				try
				{
					Reconcile(LeadID);
					return ValidationResultCollection.Success; 
				}
				catch(System.Exception ex)
				{
					ValidationResultCollection ret = ValidationResultCollection.Success;
					ret.Add(ex);
					return ret;
				}
			}

            /// <summary>
            /// Makes sure a lead has an inquiry and returns its Full view: the first existing one
            /// is reused, otherwise a new one is created with today's client-timezone date.
            /// Everything runs in one read-committed transaction that is completed only after the
            /// Full view has been read.
            /// </summary>
            public static Full Reconcile(Guid LeadID)
            {
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    var ret = ValidationResultCollection.Success;
					PagedResult<Full> dp = GetByLeadID(LeadID, null);
					LeadInquiry obj = dp.FirstOrDefault();

					if(obj == null) //not found.  create.
					{
						obj = LeadInquiry.App.NewWithLeadID(LeadID);
						//set inquiry date to current day in the client's timezone
						obj.DateOfInquiry = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString();
						ret += LeadInquiry.App.Update(obj);
						if(!ret.WasSuccessful)
						{
							// Throwing leaves the scope uncompleted, so disposing it rolls back
							// the new inquiry; the message carries only the first error.
							throw new Exception("Unable to create Lead Inquiry: " + ret.ExceptionsWarningsAndFatals[0].Message);
						}
					}

					if(ret.WasSuccessful)
                    {
                        // Re-read as Full so the lead-derived columns are filled before the
                        // transaction is completed.
                        Full full = LeadInquiry.App.GetFull(obj.LeadInquiryID);
                        scope.Complete();
                        return full;
                    }
                }
                return null;
            }

            public static ValidationResultCollection CopyMPFTo(Guid FromLeadInquiryID, Guid ToLeadInquiryID)
            {
                var ret = ValidationResultCollection.Success;

                return ret;
            }

            public static ValidationResultCollection SaveNewOnlineInquiry(OnlineLeadInquiry obj)
            {
                return obj.SaveNew();
            }

            /// <summary>
            /// Saves inquiry changes and moves the lead into its inquiry statuses in one
            /// transaction. Each status is entered only if the lead's status log lacks its code, so
            /// repeated calls add no duplicates; the skipped-initial-contact status comes first and
            /// only when SkipInitialContact is set.
            /// </summary>
            public static ValidationResultCollection UpdateAndEnter(Guid LeadInquiryID, Guid LeadID, Galsanex.Common.Lib.ParameterDictionary Changes, bool SkipInitialContact)
            {
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
 
                    // This class's Update, so custom form values are validated too; it runs inside
                    // this outer scope, which is completed only when every step succeeds.
                    ValidationResultCollection rc = Update(LeadInquiryID, Changes);
                    InitialContactSkippedLeadStatus initial_skip = new InitialContactSkippedLeadStatus();
                    InquirySubmittedLeadStatus inquiry_started_status = new InquirySubmittedLeadStatus();
                    // A null page of logs counts as an empty log, so both statuses become
                    // eligible.
                    List<LeadStatusLog.Full> logs = LeadStatusLog.App.GetByLeadID(LeadID, null).PagedData ?? new List<LeadStatusLog.Full>();
                    if (rc.WasSuccessful & SkipInitialContact && logs.Where(x => x.LeadStatusCode == initial_skip.UniqueCode).Count() == 0)
                        rc += initial_skip.Enter(LeadID);
                    if (rc.WasSuccessful && logs.Where(x => x.LeadStatusCode == inquiry_started_status.UniqueCode).Count() == 0)
                        rc += inquiry_started_status.Enter(LeadID);
                    if (rc.WasSuccessful) scope.Complete();
                    return rc;
                }
            }

            /// <summary>
            /// Same as GetNewOnlineInquiry, plus the resolved person's name, gender and date of
            /// birth copied onto the applicant fields Firstname, Lastname, Gender and DateOfBirth;
            /// if the person record cannot be loaded those keep what GetNewOnlineInquiry set.
            /// </summary>
            public static OnlineLeadInquiry GetNewOnlineInquiryForSelfApplicant(Guid? LeadID)
            {
                OnlineLeadInquiry obj = LeadInquiry.App.GetNewOnlineInquiry(LeadID);
                if(obj.PersonID.HasValue)
                {
                    Person p = Person.App.Get(obj.PersonID.Value);
                    if(p != null)
                    {
                        obj.Firstname = p.Firstname;
                        obj.Lastname = p.Lastname;
                        obj.Gender = p.Gender;
                        obj.DateOfBirth = p.DateOfBirth;
                    }
                }

                return obj;
            }

            /// <summary>
            /// Builds a prefilled OnlineLeadInquiry. With a lead ID, the lead's first linked person
            /// is the applicant and the second is the other person, each with their first address
            /// and phone, plus the lead's stored custom form values. Without a lead ID or linked
            /// person, the logged-in person is used. Missing address, phone or email come from the
            /// person's defaults, and client settings supply the intro text, country and default
            /// relative type.
            /// </summary>
            public static OnlineLeadInquiry GetNewOnlineInquiry(Guid? LeadID)
            {
                Guid? template_id = ClientSettings.PublicInquiryIntroTextTemplateID.GetValue();
                Template template = template_id == null ? null : Template.App.Get(template_id.Value);
                string country_code = ClientSettings.CompanyCountry.GetValue();
                if (string.IsNullOrEmpty(country_code))
                    country_code = "US";

                Person person = null;
                Address address = null;
                PhoneNumber p = null;
                EmailAddress e = null;

                Person other_person = null;
                Address other_address = null;
                PhoneNumber other_p = null;
                EmailAddress other_e = null;


                ParameterDictionary MetaDataSubmission = null;

                Guid? relation_type_id = null;
                Guid? other_relation_type_id = null;

                if (LeadID != null)
                {
                    var persons = LeadJoinPerson.App.GetByLeadID(LeadID.Value, null).PagedData;
                    // Only the first two linked persons are used; any further ones are ignored.
                    if (persons.Count > 0)
                    {
                        LeadJoinPerson.Full p1 = persons[0];
                        person = Person.App.Get(p1.PersonID);
                        relation_type_id = p1.RelativeTypeID;

                        LeadJoinPerson.Full o = persons.Skip(1).FirstOrDefault();
                        if (o != null)
                        {
                            other_person = Person.App.Get(o.PersonID);
                            other_relation_type_id = o.RelativeTypeID;
                        }
                    }

                    if (person != null)
                    {
                        Guid pid = person.PersonID;
                        var ajs = AddressJoin.App.GetByParentID(pid, null);
                        if (ajs != null && ajs.PagedData != null && ajs.PagedData.Count > 0)
                            address = Address.App.Get(ajs.PagedData[0].AddressID);

                        var pjs = PhoneNumberJoin.App.GetByParentID(pid, null);
                        if (pjs != null && pjs.PagedData != null && pjs.PagedData.Count > 0)
                            p = PhoneNumber.App.Get(pjs.PagedData[0].PhoneNumberID);
                    }

                    if (other_person != null)
                    {
                        Guid pid = other_person.PersonID;
                        var ajs = AddressJoin.App.GetByParentID(pid, null);
                        if (ajs != null && ajs.PagedData != null && ajs.PagedData.Count > 0)
                            other_address = Address.App.Get(ajs.PagedData[0].AddressID);

                        var pjs = PhoneNumberJoin.App.GetByParentID(pid, null);
                        if (pjs != null && pjs.PagedData != null && pjs.PagedData.Count > 0)
                            other_p = PhoneNumber.App.Get(pjs.PagedData[0].PhoneNumberID);
                    }

                    MetaDataSubmission = new ParameterDictionary(MetaDataValue.App.GetByParentIDAsDictionary(LeadID.Value));
                }

                // Also reached when LeadID is null; the logged-in person may be null too, which
                // leaves the person fields empty and PersonChoice "New".
                if (person == null)
                {
                    person = Person.App.GetLoggedInPerson();
                }

                if(person != null)
                {
                    // Email is never loaded from a join above, so e is still null here and this
                    // default lookup runs for every resolved person; an address or phone already
                    // found is kept and only gaps are filled.
                    if (address == null || p == null || e == null)
                    {
                        Address da; EmailAddress de; PhoneNumber dp; Address dob;
                        Person.App.GetDefaults(person.PersonID, out da, out de, out dp, out dob);
                        if(address == null) address = da;
                        if(p == null) p = dp;
                        if(e == null) e = de;
                    }
                }

                if(other_person != null)
                {
                    if (other_address == null || other_p == null || other_e == null)
                    {
                        Address da; EmailAddress de; PhoneNumber dp; Address dob;
                        Person.App.GetDefaults(other_person.PersonID, out da, out de, out dp, out dob);
                        if(other_address == null) other_address = da;
                        if(other_p == null) other_p = dp;
                        if(other_e == null) other_e = de;
                    }
                }


                // Flags the form as needing more data when a client setting requires an address or
                // email and none with Address1 or Email was found; for example, a required address
                // with a default address whose Address1 is null sets the flag.
                bool information_required = false;
                if (ClientSettings.OnlineInquiryRequireAddress.GetValue()
						&& (address == null || address.Address1 == null))
                    information_required = true;

                if (ClientSettings.InquiryRequireEmailAddress.GetValue()
						&& (e == null || e.Email == null))
                    information_required = true;

                OnlineLeadInquiry ret = new OnlineLeadInquiry()
                {
                    LeadID = Guid.NewGuid(),
                    MetaDataGroupID = null,
                    IntroductionTemplate = template == null ? "" : template.TemplateText,

                    CountryCode = country_code,

                    PersonFirstname = person == null ? "" : person.Firstname,
                    PersonLastname = person == null ? "" : person.Lastname,
                    PersonGender = person == null ? "" : person.Gender,

                    Address1 = address == null ? "" : address.Address1,
                    Address2 = address == null ? "" : address.Address2,
                    City = address == null ? "" : address.City,
                    Region = address == null ? "" : address.Region,
                    PostalCode = address == null ? "" : address.PostalCode,

                    

                    EmailAddress = e == null ? "" : e.Email,
                    PhoneNumber = p == null ? "" : p.Number,

                    AddressID = address == null ? (Guid?)null : address.AddressID,
                    PhoneNumberID = p == null ? (Guid?)null : p.PhoneNumberID,
                    RelativeTypeID = relation_type_id ?? Guid.Empty,

                    PersonID = person == null ? (Guid?)null : person.PersonID,



                    OtherPersonFirstname = other_person == null ? "" : other_person.Firstname,
                    OtherPersonLastname = other_person == null ? "" : other_person.Lastname,
                    OtherPersonGender = other_person == null ? "" : other_person.Gender,

                    OtherAddress1 = other_address == null ? "" : other_address.Address1,
                    OtherAddress2 = other_address == null ? "" : other_address.Address2,
                    OtherCity = other_address == null ? "" : other_address.City,
                    OtherRegion = other_address == null ? "" : other_address.Region,
                    OtherPostalCode = other_address == null ? "" : other_address.PostalCode,

                    OtherEmailAddress = other_e == null ? "" : other_e.Email,
                    OtherPhoneNumber = other_p == null ? "" : other_p.Number,

                    OtherAddressID = other_address == null ? (Guid?)null : other_address.AddressID,
                    OtherPhoneNumberID = other_p == null ? (Guid?)null : other_p.PhoneNumberID,
                    OtherRelativeTypeID = other_relation_type_id ?? Guid.Empty,

                    OtherPersonID = other_person == null ? (Guid?)null : other_person.PersonID,

                    UseAddressForOther = true,

                    InformationRequired = information_required,

                    MetaDatas = MetaDataSubmission,
                };

				// Guid.Empty marks an unknown relation above; a configured default relative type
				// replaces it for the applicant and the other person separately, while a known
				// relation is kept.
				var default_relative_type = ClientSettings.InquiryDefaultRelativeTypeID.GetValue();
				if(default_relative_type != null)
				{
					if(ret.RelativeTypeID == System.Guid.Empty) ret.RelativeTypeID = default_relative_type.Value;
					if(ret.OtherRelativeTypeID == System.Guid.Empty) ret.OtherRelativeTypeID = default_relative_type.Value;
				}

				// PersonChoice is "Me" whenever a person was resolved, whether from the lead or
				// the logged-in user.
				if(person != null)
					ret.PersonChoice = "Me";
				else
					ret.PersonChoice = "New";

                return ret;
            }

            /// <summary>
            /// Hides the base Update with the same signature; the base is named explicitly because
            /// an unqualified call here would resolve to this method and recurse. After a
            /// successful save it reloads the Full view for the lead-derived MetaDataGroupID and,
            /// when Changes carries a "MetaDatas" dictionary and a form group exists, validates and
            /// stores the custom form values in the same transaction.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection rc = ValidationResultCollection.Success;
                    
                    rc += GalsanexCrudApplicationLogic<LeadInquiry, tw_LeadInquiry, Full, Guid, App>.Update(PrimaryKeyID, Changes);
                    if (rc.WasSuccessful)
                    {
						LeadInquiry.Full obj = LeadInquiry.App.GetFull(PrimaryKeyID);
                        var new_metadata = Changes.GetValueOr<Dictionary<string, object>>("MetaDatas", null);
                        if(new_metadata != null && obj.MetaDataGroupID.HasValue)
                        {
                            // Only the presence of the PublicOnly key counts; its value, even
                            // false, is not read.
                            bool public_only = Changes.ContainsKey("PublicOnly");
                            rc += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, obj.GetSystemClassId(), obj, obj.MetaDataGroupID.Value, new ParameterDictionary(new_metadata), public_only);
                        }
                    }

                    // Left uncompleted on any failure, so a failed form validation also rolls back
                    // the base update.
                    if (rc.WasSuccessful)
                        scope.Complete();
                    return rc;
                }
            }
        }

        #region SystemFilters
        /// <summary>
        /// Custom form filters offered for lead inquiries; each passes its parameters unchanged to
        /// the matching MetaDataValue filter and returns the resulting query of IDs, with the
        /// Parameter attributes declaring the inputs and their order.
        /// </summary>
        public class SystemFilters
        {

			#region Custom Form Filters
			[SystemFilter(typeof(LeadInquiry), Title="Custom Form Data: Filter if Field is Filled In (i.e., Field is Not Empty)")]
			[Parameter("MetaDataKey", "string", PickListType = typeof(MetaDataUniqueKeysForLeadInquiryPickList), Order=0, Title="'Key' for the field that should be filled in")]
			public static IQueryable<Guid> CustomFormHasKey(DataContext Context, ParameterDictionary Parameters)
			{
				var q = MetaDataValue.SystemFilters.HasKey(Context, Parameters);
				return q;
			}

			[SystemFilter(typeof(LeadInquiry), Title="Custom Form Data: Filter by Checkbox Values")]
			[Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadInquiryPickList), Order=0, Title="'Key' for the field you're filtering")]
			[Parameter("Value", "Boolean", Order=3, Title="Check this box if field should be Checked, uncheck if the field should be Unchecked")]
			public static IQueryable<Guid> CustomFormFilterCheckmarkValues(DataContext Context, ParameterDictionary Parameters)
			{
				var q = MetaDataValue.SystemFilters.FilterCheckmarkValues(Context, Parameters);
				return q;
			}

			[SystemFilter(typeof(LeadInquiry), Title="Custom Form Data: Filter by Textbox, Radio Group, or Drop-Down Values")]
			[Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadInquiryPickList), Order=0, Title="'Key' for the field you're filtering")]
			[Parameter("Operator", "string", typeof(StringConditionOperatorPickList), Order=1)]
			[Parameter("Value", "String", Order=3)]
			public static IQueryable<Guid> CustomFormFilterTextValues(DataContext Context, ParameterDictionary Parameters)
			{
				var q = MetaDataValue.SystemFilters.FilterTextValues(Context, Parameters);
				return q;
			}

			[SystemFilter(typeof(LeadInquiry), Title="Custom Form Data: Filter by Whole Number Input Box Values")]			
			[Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadInquiryPickList), Order=0, Title="'Key' for the field you're filtering")]
			[Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order=1)]
			[Parameter("Value", "int", Order=3)]
			public static IQueryable<Guid> CustomFormFilterIntegerValues(DataContext Context, ParameterDictionary Parameters)
			{
				var q = MetaDataValue.SystemFilters.FilterIntegerValues(Context, Parameters);
				return q;
			}

			[SystemFilter(typeof(LeadInquiry), Title="Custom Form Data: Filter by Decimal Input Box Values")]
			[Parameter("MetaDataKey", "String", typeof(MetaDataUniqueKeysForLeadInquiryPickList), Order=0, Title="'Key' for the field you're filtering")]
			[Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order=1)]
			[Parameter("Value", "decimal", Order=3)]
			public static IQueryable<Guid> CustomFormFilterFloatingPointValues(DataContext Context, ParameterDictionary Parameters)
			{
				var q = MetaDataValue.SystemFilters.FilterFloatingPointValues(Context, Parameters);
				return q;
			}

			/// <summary>
			/// Dates use the number operator pick list as well.
			/// </summary>
			[SystemFilter(typeof(LeadInquiry), Title="Custom Form Data: Filter by Date Input Box Values")]
			[Parameter("MetaDataKey", "String", PickListType = typeof(MetaDataUniqueKeysForLeadInquiryPickList), Order=0, Title="'Key' for the field you're filtering")]
			[Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order=1)]
			[Parameter("Value", "DateTime", Order=3)]
			public static IQueryable<Guid> CustomFormFilterDateTimeValues(DataContext Context, ParameterDictionary Parameters)
			{
				var q = MetaDataValue.SystemFilters.FilterDateTimeValues(Context, Parameters);
				return q;
			}
			#endregion
        }
        #endregion


        #region CascadingDelete

        /// <summary>
        /// Runs before a lead inquiry is deleted; an object that is not a LeadInquiry passes with a
        /// success result.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var ret = ValidationResultCollection.Success;
                LeadInquiry obj = to_delete as LeadInquiry;
                if (obj == null) return ret;

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    string extra_message = "";

                    if(!string.IsNullOrEmpty(extra_message) && ret.WasSuccessful)
                        ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ShowQuestion, Message = "Are you sure you want to delete this record?<br/><br/>" + extra_message, });

                    if (ret.WasSuccessful) scope.Complete();
                    return ret;
                }
            }
        }

        #endregion
    }
}
