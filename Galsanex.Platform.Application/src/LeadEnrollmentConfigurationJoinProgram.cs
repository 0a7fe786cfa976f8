/*
 * Maps one row of tw_LeadEnrollmentConfigurationJoinProgram to an object that links a lead
 * enrollment configuration, a program and a lead workflow configuration, and stores optional
 * forms, a success template, class size values and due-date overrides for that pairing. The nested
 * App class adds the lookups: per-column GetBy and NewWith helpers that add one filter or key and
 * call the base Search or New, plus queries that split rows by the linked workflow's
 * IsReenrollment flag. Validates calls App.Get with the configuration, the program and that flag
 * to refuse a second link for the same combination. App.Get filters on Full.TiedToReenrollment,
 * the property that AdditionalSelections fills from the workflow under the same name. Each query
 * opens its own PlatformDataContext through NewDataContext and disposes it when its using block
 * ends.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
	using System;
	using System.Collections.Generic;
	using System.Data.Linq;
	using System.Linq;
	using System.Linq.Expressions;
	using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Platform.Application.Data;
	using Galsanex.Platform.Application.Views;

    /// <summary>
    /// Validates and CascadingDelete are named through this class, so the attributes point at the
    /// nested classes declared further down: the duplicate check and the delete hook.
    /// </summary>
    [LeadEnrollmentConfigurationJoinProgram.Validates]
    [LeadContractLineItemsTrait]
    [LeadEnrollmentConfigurationJoinProgram.CascadingDelete]
    public class LeadEnrollmentConfigurationJoinProgram : GalsanexPlatformObject<LeadEnrollmentConfigurationJoinProgram,tw_LeadEnrollmentConfigurationJoinProgram>, ITitleExpression<tw_LeadEnrollmentConfigurationJoinProgram>
    {	

        /// <summary>
        /// Primary key of the join row. Validates compares it with the ID of the matching row it
        /// finds, so a record being edited is not reported as a duplicate of itself.
        /// </summary>
        [PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
		[NiceName("Lead Enrollment Configuration Join Program")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Hidden]
		[Disabled]
        public System.Guid LeadEnrollmentConfigurationJoinProgramID 
		{
			get;
			set; 
		}
			        
        /// <summary>
        /// Required. This key, ProgramID and the IsReenrollment flag of the linked workflow
        /// configuration together form the combination that Validates keeps unique.
        /// </summary>
        [ForeignKey(typeof(LeadEnrollmentConfiguration), "Title", "LeadEnrollmentConfigurationTitle", "Lead Enrollment Configuration")]
		[IsRequired]
        [PicklistField(
            PicklistName = typeof(LeadEnrollmentConfiguration.LeadEnrollmentConfigurationPickList),
            Mode = PicklistMode.Finder
        )]
		[NiceName("Lead Enrollment Configuration")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public System.Guid LeadEnrollmentConfigurationID 
		{
			get;
			set; 
		}
			        
        /// <summary>
        /// Unlike the other keys, the picklist here is
        /// ProgramsEligibleForLeadEnrollmentConfigurationPickList rather than one nested in
        /// Program. Validates attaches its duplicate error to this field.
        /// </summary>
        [ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program")]
		[IsRequired]
        [PicklistField(
            PicklistName = typeof(ProgramsEligibleForLeadEnrollmentConfigurationPickList),
            Mode = PicklistMode.Finder
        )]
		[NiceName("Program")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public System.Guid ProgramID 
		{
			get;
			set; 
		}
			        
        /// <summary>
        /// Required. The IsReenrollment flag of this workflow decides whether the row serves
        /// initial leads or re-enrollments. The EnrollmentsOnly and ReenrollmentsOnly queries,
        /// GetFor and Validates all branch on it. Validates skips its check while this is
        /// Guid.Empty.
        /// </summary>
        [ForeignKey(typeof(LeadWorkflowConfiguration), "Title", "LeadWorkflowConfigurationTitle", "Lead Workflow Configuration")]
		[IsRequired]
        [PicklistField(
            PicklistName = typeof(LeadWorkflowConfiguration.LeadWorkflowConfigurationPickList),
            Mode = PicklistMode.Finder
        )]
		[NiceName("Lead Workflow Configuration")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public System.Guid LeadWorkflowConfigurationID 
		{
			get;
			set; 
		}
			        
        /// <summary>
        /// Optional, since it is nullable and has no IsRequired. Three fields refer to
        /// MetaDataGroup: this one, ApplicationMetaDataGroupID and LeadMetaDataGroupID. Each gives
        /// a different title column name, so Full can carry all three titles side by side.
        /// </summary>
        [ForeignKey(typeof(MetaDataGroup), "Title", "InquiryMetaDataGroupTitle", "Inquiry Meta Data Group")]
        [PicklistField(
            PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList),
            Mode = PicklistMode.Finder,
            FinderNewReturnPropertyName = "MetaDataGroupID"
        )]
		[NiceName("Inquiry Custom Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public System.Guid? InquiryMetaDataGroupID 
		{
			get;
			set; 
		}
			        
        /// <summary>
        /// Shares the MetaDataGroup picklist with the inquiry form field. Only the key and its
        /// title column name tell the two apart.
        /// </summary>
        [ForeignKey(typeof(MetaDataGroup), "Title", "ApplicationMetaDataGroupTitle", "Application Meta Data Group")]
        [PicklistField(
            PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList),
            Mode = PicklistMode.Finder,
            FinderNewReturnPropertyName = "MetaDataGroupID"
        )]
		[NiceName("Application Custom Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public System.Guid? ApplicationMetaDataGroupID 
		{
			get;
			set; 
		}
			        
        /// <summary>
        /// Points at MultiPartForm like ContractMultiPartFormID, but draws on a separate
        /// application picklist, so the two fields may offer different sets of forms.
        /// </summary>
        [ForeignKey(typeof(MultiPartForm), "Title", "ApplicationMultiPartFormTitle", "Application Multi-Page Form")]
        [PicklistField(
            PicklistName = typeof(MultiPartFormsForApplicationPickList),
            Mode = PicklistMode.Finder
        )]
		[NiceName("Application Multi-Page Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public System.Guid? ApplicationMultiPartFormID 
		{
			get;
			set; 
		}
			        
        [ForeignKey(typeof(MultiPartForm), "Title", "ContractMultiPartFormTitle", "Contract Multi-Page Form")]
        [PicklistField(
            PicklistName = typeof(MultiPartFormsForContractsPickList),
            Mode = PicklistMode.Finder
        )]
		[NiceName("Contract Multi-Page Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public System.Guid? ContractMultiPartFormID 
		{
			get;
			set; 
		}
			        
		/// <summary>
		/// Nullable with no IsRequired, so a record may leave the guess empty. The same applies to
		/// the two override counts below.
		/// </summary>
		[NiceName("Class Size Guestimate")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public int? ClassSizeGuestimate 
		{
			get;
			set; 
		}
			        
		[NiceName("Class Size Ideal Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public int? ClassSizeIdealOverride 
		{
			get;
			set; 
		}
			        
		[NiceName("Class Size Max Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public int? ClassSizeMaxOverride 
		{
			get;
			set; 
		}
			        
		/// <summary>
		/// Nullable flag. The third BoolDisplay label is the text shown when the value is null.
		/// </summary>
		[NiceName("Non Competitive Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
        public bool? NonCompetitiveOverride 
		{
			get;
			set; 
		}
			        
		/// <summary>
		/// The date is kept as a string of at most 50 characters and is tagged ManagedDate. A new
		/// record starts with an empty string rather than null.
		/// </summary>
		[NiceName("Application Due Date Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string ApplicationDueDateOverride 
		{
			get;
			set; 
		}
			        
		/// <summary>
		/// The second NiceName argument is help text. It says the value applies to this program
		/// only, can itself be overridden per contract, and is informational, with no access limit
		/// tied to it.
		/// </summary>
		[NiceName("Enrollment Contract Due Date Override", 
            "The due date set here will apply ONLY to this program (this overrides the program defaults from the Lead Enrollment Configuration). The due date you set here may be overridden for any individual contract when needed " +
            @"(go to a lead's contract, edit it, set a 'Due Date Override')."+
            @" All contract due dates are purely for informational purpose at this time: where visible, it will merely inform the user that your organization would like the contract to be completed by a certain date."+
            @" JalmeVo will <strong>not</strong> limit any access to users who fail to complete contracts by the due date, thus manual enforcement of the due date is left up to your organization.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string EnrollmentContractDueDateOverride 
		{
			get;
			set; 
		}
			        
		/// <summary>
		/// Same rules as the enrollment contract override, but the help text points at
		/// re-enrollment leads' contracts.
		/// </summary>
		[NiceName("Re-enrollment Contract Due Date Override",
            "The due date set here will apply ONLY to this program (this overrides the program defaults from the Lead Enrollment Configuration). The due date you set here may be overridden for any individual contract when needed " +
            @"(go to a re-enrollment lead's contract, edit it, set a 'Due Date Override')."+
            @" All contract due dates are purely for informational purpose at this time: where visible, it will merely inform the user that your organization would like the contract to be completed by a certain date."+
            @" JalmeVo will <strong>not</strong> limit any access to users who fail to complete contracts by the due date, thus manual enforcement of the due date is left up to your organization.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string ReenrollmentContractDueDateOverride 
		{
			get;
			set; 
		}

        /// <summary>
        /// Stored like the other due-date overrides: a string of up to 50 characters, starting
        /// empty. This one carries no help text.
        /// </summary>
        [NiceName("Tuition Insurance Due Date Override")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string TuitionInsuranceDueDateOverride
        {
            get;
            set;
        }
			        
        /// <summary>
        /// The picklist for this field sets its own NEWSUCCESS and EDITSUCCESS commands. Its JSON
        /// map pairs this record's SuccessTemplateID with the template's TemplateID.
        /// </summary>
        [ForeignKey(typeof(Template), "Title", "SuccessTemplateTitle", "Success Template")]
        [PicklistField(
            PicklistName = typeof(InquiriesTemplatePickList),
            Mode = PicklistMode.Finder,
            FinderNewReturnPropertyName = "TemplateID",
            FinderNewCommand="NEWSUCCESS",
            FinderEditCommand="EDITSUCCESS",
            FinderEditMapJSON="{\"SuccessTemplateID\":\"TemplateID\"}"
        )]
		[NiceName("Success Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public System.Guid? SuccessTemplateID 
		{
			get;
			set; 
		}
			        
	    /// <summary>
	    /// Required and non-nullable. The BoolDisplay labels are HTML spans with tw-active and
	    /// tw-inactive classes, which is why DoNotEncode sits beside them.
	    /// </summary>
	    [IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
        public bool Active 
		{
			get;
			set; 
		}
			        
        /// <summary>
        /// Audit fields: Created and Modified are required, non-nullable and get Now as their new
        /// value. CreatedBy and ModifiedBy are nullable Guids. All four are Disabled.
        /// </summary>
        [IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Created 
		{
			get;
			set; 
		}
			        
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        public System.Guid? CreatedBy 
		{
			get;
			set; 
		}
			        
        [IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Modified 
		{
			get;
			set; 
		}
			        
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        public System.Guid? ModifiedBy 
		{
			get;
			set; 
		}
			        
        /// <summary>
        /// Labelled "Internal Custom Form Fields" here, while Full labels its title "Lead Meta Data
        /// Group".
        /// </summary>
        [ForeignKey(typeof(MetaDataGroup), "Title", "LeadMetaDataGroupTitle", "Lead Meta Data Group")]
        [PicklistField(
            PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList),
            Mode = PicklistMode.Finder
        )]
		[NiceName("Internal Custom Form Fields")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public System.Guid? LeadMetaDataGroupID 
		{
			get;
			set; 
		}
					
		/// <summary>
		/// Needed by NewDataContext, which builds a throwaway instance only to reach
		/// GetDataContext.
		/// </summary>
		public LeadEnrollmentConfigurationJoinProgram()
        {}

		/// <summary>
		/// Wraps a row from the data context. GetFor uses it to project query results into
		/// entities.
		/// </summary>
		public LeadEnrollmentConfigurationJoinProgram(tw_LeadEnrollmentConfigurationJoinProgram obj)
			: base(obj)
		{}
		
		/// <summary>
		/// Returns a new context on every call, and the caller owns its disposal. CommandTimeout is
		/// in seconds, so 36000 lets one command run for up to ten hours.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout=36000 };
		}	

		/// <summary>
		/// Each read creates a fresh context, so every caller wraps it in using. The as-cast cannot
		/// yield null here, because GetDataContext always builds a PlatformDataContext.
		/// </summary>
		protected static PlatformDataContext NewDataContext 
		{ 
			get { return new LeadEnrollmentConfigurationJoinProgram().GetDataContext() as PlatformDataContext; }
		}

        /// <summary>
        /// Returned as an expression, so it can be translated into the query. A configuration
        /// titled "Fall" linked to a program titled "Grade 9" yields "Fall - Grade 9".
        /// </summary>
        Expression<Func<tw_LeadEnrollmentConfigurationJoinProgram, string>> ITitleExpression<tw_LeadEnrollmentConfigurationJoinProgram>.GetTitleExpression(System.Data.Linq.DataContext ctx)
		{ 
			const string divider = " - ";
			
			return l => l.tw_LeadEnrollmentConfiguration.Title + divider + l.tw_Program.Title;
		}
		
		public override int GetSystemClassId()
		{
			return 6006;
		}
		
		public override string SecurableName
		{
			get
			{
				return "LeadEnrollmentConfigurationJoinProgram";
			}
		} 

		/// <summary>
        /// Implements application logic relevant to LeadEnrollmentConfigurationJoinProgram.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<LeadEnrollmentConfigurationJoinProgram, tw_LeadEnrollmentConfigurationJoinProgram, Full, System.Guid, App>
		{
			/// <summary>
			/// A null modifier is replaced by a new one. Otherwise the caller's modifier gets the
			/// column filter added to it, so reusing it for another call carries this filter along.
			/// The Guid is passed as a string with the type name "System.Guid".
			/// </summary>
			public static PagedResult<Full> GetBySuccessTemplateID(System.Guid SuccessTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();

				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("SuccessTemplateID", "System.Guid", SuccessTemplateID.ToString()));
				
				return Search(modifier);
			}
			
			/// <summary>
			/// Calls the base New with a single named value. The other NewWith methods below follow
			/// the same shape for their own column.
			/// </summary>
			public static LeadEnrollmentConfigurationJoinProgram NewWithSuccessTemplateID(System.Guid SuccessTemplateID)
			{
				return New(new ParameterDictionary().AddTo("SuccessTemplateID", SuccessTemplateID));
			}

			public static PagedResult<Full> GetByApplicationMetaDataGroupID(System.Guid ApplicationMetaDataGroupID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();

				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ApplicationMetaDataGroupID", "System.Guid", ApplicationMetaDataGroupID.ToString()));

				return Search(modifier);
			}

			public static LeadEnrollmentConfigurationJoinProgram NewWithApplicationMetaDataGroupID(System.Guid ApplicationMetaDataGroupID)
			{
				return New(new ParameterDictionary().AddTo("ApplicationMetaDataGroupID", ApplicationMetaDataGroupID));
			}

			/// <summary>
			/// Same pattern as GetBySuccessTemplateID, filtering on the inquiry form key.
			/// </summary>
			public static PagedResult<Full> GetByInquiryMetaDataGroupID(System.Guid InquiryMetaDataGroupID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();

				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("InquiryMetaDataGroupID", "System.Guid", InquiryMetaDataGroupID.ToString()));

				return Search(modifier);
			}

			public static LeadEnrollmentConfigurationJoinProgram NewWithInquiryMetaDataGroupID(System.Guid InquiryMetaDataGroupID)
			{
				return New(new ParameterDictionary().AddTo("InquiryMetaDataGroupID", InquiryMetaDataGroupID));
			}

			public static PagedResult<Full> GetByLeadMetaDataGroupID(System.Guid LeadMetaDataGroupID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();

				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("LeadMetaDataGroupID", "System.Guid", LeadMetaDataGroupID.ToString()));

				return Search(modifier);
			}

			public static LeadEnrollmentConfigurationJoinProgram NewWithLeadMetaDataGroupID(System.Guid LeadMetaDataGroupID)
			{
				return New(new ParameterDictionary().AddTo("LeadMetaDataGroupID", LeadMetaDataGroupID));
			}

			/// <summary>
			/// Returns every join row of one configuration, both enrollment and re-enrollment. The
			/// two methods further down restrict it to one kind.
			/// </summary>
			public static PagedResult<Full> GetByLeadEnrollmentConfigurationID(System.Guid LeadEnrollmentConfigurationID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();

				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("LeadEnrollmentConfigurationID", "System.Guid", LeadEnrollmentConfigurationID.ToString()));

				return Search(modifier);
			}

			public static LeadEnrollmentConfigurationJoinProgram NewWithLeadEnrollmentConfigurationID(System.Guid LeadEnrollmentConfigurationID)
			{
				return New(new ParameterDictionary().AddTo("LeadEnrollmentConfigurationID", LeadEnrollmentConfigurationID));
			}

			public static PagedResult<Full> GetByLeadWorkflowConfigurationID(System.Guid LeadWorkflowConfigurationID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();

				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("LeadWorkflowConfigurationID", "System.Guid", LeadWorkflowConfigurationID.ToString()));

				return Search(modifier);
			}

			public static LeadEnrollmentConfigurationJoinProgram NewWithLeadWorkflowConfigurationID(System.Guid LeadWorkflowConfigurationID)
			{
				return New(new ParameterDictionary().AddTo("LeadWorkflowConfigurationID", LeadWorkflowConfigurationID));
			}

			/// <summary>
			/// Filters on the program only, so rows from every configuration and both workflow
			/// kinds come back.
			/// </summary>
			public static PagedResult<Full> GetByProgramID(System.Guid ProgramID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();

				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ProgramID", "System.Guid", ProgramID.ToString()));

				return Search(modifier);
			}

			public static LeadEnrollmentConfigurationJoinProgram NewWithProgramID(System.Guid ProgramID)
			{
				return New(new ParameterDictionary().AddTo("ProgramID", ProgramID));
			}

			public static PagedResult<Full> GetByApplicationMultiPartFormID(System.Guid ApplicationMultiPartFormID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();

				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ApplicationMultiPartFormID", "System.Guid", ApplicationMultiPartFormID.ToString()));

				return Search(modifier);
			}

			public static LeadEnrollmentConfigurationJoinProgram NewWithApplicationMultiPartFormID(System.Guid ApplicationMultiPartFormID)
			{
				return New(new ParameterDictionary().AddTo("ApplicationMultiPartFormID", ApplicationMultiPartFormID));
			}

			public static PagedResult<Full> GetByContractMultiPartFormID(System.Guid ContractMultiPartFormID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();

				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ContractMultiPartFormID", "System.Guid", ContractMultiPartFormID.ToString()));

				return Search(modifier);
			}

			public static LeadEnrollmentConfigurationJoinProgram NewWithContractMultiPartFormID(System.Guid ContractMultiPartFormID)
			{
				return New(new ParameterDictionary().AddTo("ContractMultiPartFormID", ContractMultiPartFormID));
			}

            /// <summary>
            /// Adds two computed columns read through the navigation properties. Their keys match
            /// Full's TiedToReenrollment and ProgramOrder properties, and App.Get filters on the
            /// first of them.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_LeadEnrollmentConfigurationJoinProgram, object>>> AdditionalSelections(DataContext Context)
            {
                var additionalSelections = new Dictionary<string, Expression<Func<tw_LeadEnrollmentConfigurationJoinProgram, object>>>();
                additionalSelections.Add("TiedToReenrollment", l => l.tw_LeadWorkflowConfiguration.IsReenrollment);
                additionalSelections.Add("ProgramOrder", l => l.tw_Program.Order);
                return additionalSelections;
            }


            /// <summary>
            /// Starts from search_query with the caller's modifier, then joins to the workflow
            /// configurations and keeps rows for this configuration whose workflow is not
            /// re-enrollment. Because it is an inner join, a row whose workflow ID matches no
            /// workflow row drops out.
            /// </summary>
            public static PagedResult<Full> GetByLeadEnrollmentConfigurationForEnrollmentsOnly(System.Guid LeadEnrollmentConfigurationID, QueryModifier modifier = null)
            {
                using (var context = NewDataContext)
                {
                    var query1 = search_query(context, modifier);

                    var query2 = context.tw_LeadWorkflowConfigurations;

                    var query =
                        from j in query1
                            join lwc in query2 on j.LeadWorkflowConfigurationID equals lwc.LeadWorkflowConfigurationID
                            where lwc.IsReenrollment == false && j.LeadEnrollmentConfigurationID == LeadEnrollmentConfigurationID
                        select j;

                    // Returning from inside the using block means Apply runs before the context is
                    // disposed. The same modifier is handed to Apply as was given to search_query.
                    return query.Apply(context, modifier);
                }
            }

            /// <summary>
            /// Mirror of the enrollments-only query; the only change is IsReenrollment == true.
            /// </summary>
            public static PagedResult<Full> GetByLeadEnrollmentConfigurationForReenrollmentsOnly(System.Guid LeadEnrollmentConfigurationID, QueryModifier modifier = null)
            {
                using (var context = NewDataContext)
                {
                    var query1 = search_query(context, modifier);

                    var query2 = context.tw_LeadWorkflowConfigurations;

                    var query =
                        from j in query1
                        join lwc in query2 on j.LeadWorkflowConfigurationID equals lwc.LeadWorkflowConfigurationID
                            where lwc.IsReenrollment == true && j.LeadEnrollmentConfigurationID == LeadEnrollmentConfigurationID
                            select j;

                    return query.Apply(context, modifier);
                }
            }

            /// <summary>
            /// Returns the first match, or null when there is none. With no ordering, which row
            /// comes back is not fixed if several match. A row whose TiedToReenrollment is null
            /// matches neither true nor false.
            /// </summary>
            public static Full Get(Guid LeadEnrollmentConfigurationID, Guid ProgramID, bool ForReenrollment)
            {
                using (var context = NewDataContext)
                {
                    var q = search_query(context, null).Where(x =>
                        x.LeadEnrollmentConfigurationID == LeadEnrollmentConfigurationID &&
                        x.ProgramID == ProgramID && x.TiedToReenrollment == ForReenrollment);
                    return q.FirstOrDefault();
                }
            }

            /// <summary>
            /// Matches on the configuration's SuperTermID instead of a configuration ID. It queries
            /// the raw table, not search_query, and projects through the row constructor, so the
            /// result is the plain entity without Full's extra columns.
            /// </summary>
            public static LeadEnrollmentConfigurationJoinProgram GetFor(Guid SuperTermID, Guid ProgramID, bool Reenroll)
            {
                using (var context = NewDataContext)
                {
                    var q = from lp in context.tw_LeadEnrollmentConfigurationJoinPrograms
                            where lp.ProgramID == ProgramID && 
                                  lp.tw_LeadEnrollmentConfiguration.SuperTermID == SuperTermID &&
                                  lp.tw_LeadWorkflowConfiguration.IsReenrollment == Reenroll
                            select new LeadEnrollmentConfigurationJoinProgram(lp);
                    return q.FirstOrDefault();
                }
            }

            /// <summary>
            /// Loads the lead through the generic base Get and returns null if no lead exists.
            /// Otherwise it passes the lead's SuperTermID, ProgramID and IsReenrollment to GetFor,
            /// which opens a second context.
            /// </summary>
            public static LeadEnrollmentConfigurationJoinProgram GetForLead(Guid LeadID) {
                Lead lead = GalsanexCrudApplicationLogic<Lead, tw_Lead, Lead.Full, Guid, Lead.App>.Get(LeadID);
                if (lead == null) return null;
                return GetFor(lead.SuperTermID, lead.ProgramID, lead.IsReenrollment);
            }
        }

		public class LeadEnrollmentConfigurationJoinProgramPickList : Galsanex.Common.Admin.Views.PickList
        {    
			/// <summary>
			/// Builds picklist items sorted by ApplicationDueDateOverride. That sort column is also
			/// the text of every item.
			/// </summary>
			public override System.Collections.Generic.List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();

				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "ApplicationDueDateOverride");

				PagedResult<LeadEnrollmentConfigurationJoinProgram.Full> search_results = null;

				var Match = true;

				// A key that is null or not a ParameterDictionary is treated as an empty set of
				// keys, so the search runs unfiltered.
				ParameterDictionary managed_keys = key as ParameterDictionary ?? new ParameterDictionary();

                if (managed_keys != null && managed_keys.ContainsKey("EnrollmentConfigurationJoinProgramID"))
				{
					object mgd_pkey = managed_keys["EnrollmentConfigurationJoinProgramID"];
						
					// Filters by EnrollmentConfigurationJoinProgramID only when that key is
					// present and its value is not null. The value is passed in string form.
					if (mgd_pkey != null) modifier.AddSearch("EnrollmentConfigurationJoinProgramID", mgd_pkey.ToString());
				}								
			  
				if (Match) search_results = LeadEnrollmentConfigurationJoinProgram.App.Search(modifier);

				// An empty or missing result gives a single "None to display" item whose value is
				// null, not an empty list.
				if (search_results == null || search_results.TotalRecords == 0)
				{
					return new List<PickListItem>
                    {
                        new PickListItem("None to display", (string)null)
                    };
				}
				else
				{
					// Convert.ToString turns a null due date into an empty label. The value of
					// each item is the join row's ID as a string.
					foreach (var result in search_results) items.Add(new PickListItem(Convert.ToString(result.ApplicationDueDateOverride), Convert.ToString(result.LeadEnrollmentConfigurationJoinProgramID)));

					return items;
				}							
			}

			public override Type OperatingOnType
			{
				get { return typeof(LeadEnrollmentConfigurationJoinProgram); }
				// Assignments are ignored; the type is fixed.
				set { }
			}

			public override Type FinderType
			{
				get { return typeof(LeadEnrollmentConfigurationJoinProgramView); }
			}
		}

        public class SystemFilters
        {
        }

		public class Validates : Galsanex.Common.Lib.Application.Validates 
		{
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection Validate() 
			{
				var returnValue = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                // The record under validation comes from This, cast to this class.
                var CurrentRecord = this.This as LeadEnrollmentConfigurationJoinProgram;

                if (CurrentRecord.LeadWorkflowConfigurationID != System.Guid.Empty)
                {
                    LeadWorkflowConfiguration wkflow = LeadWorkflowConfiguration.App.Get(CurrentRecord.LeadWorkflowConfigurationID);
                    // Example: row A links configuration C and program P for initial leads. Saving
                    // a new row B with C, P and a non-re-enrollment workflow finds A, and the
                    // differing IDs add the error ending "Initial Leads". Re-saving A finds A
                    // itself and passes. B with a re-enrollment workflow passes too.
                    LeadEnrollmentConfigurationJoinProgram.Full existing = LeadEnrollmentConfigurationJoinProgram.App.Get(CurrentRecord.LeadEnrollmentConfigurationID, CurrentRecord.ProgramID, wkflow.IsReenrollment);
                    if (existing != null && existing.LeadEnrollmentConfigurationJoinProgramID != CurrentRecord.LeadEnrollmentConfigurationJoinProgramID)
                    {
                        returnValue.AddResult("ProgramID", String.Format("The Lead Enrollment Configuration already has this Program added to it for {0}.", wkflow.IsReenrollment ? "Re-enrollment Prospects" : "Initial Leads"));
                    }
                }

                return returnValue;  
			}
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var returnValue = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

				// Anything that is not this entity type returns success at once, before a
				// transaction is opened.
				var typed_delete = to_delete as LeadEnrollmentConfigurationJoinProgram;

				if (typed_delete == null) return returnValue;
				
                using (var tran = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
				{
					string strDeps = "";
					
					// A confirmation warning is added only when strDeps has text and the result is
					// still successful. The dependency text is appended after the question.
					if (!String.IsNullOrEmpty(strDeps) && returnValue.WasSuccessful) returnValue.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() {ResultWarningLevel=Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Warning, Message="Are you sure you want to delete this record?<br/><br/>" + strDeps});
					
					// The read-committed transaction is completed only when the result is
					// successful.
					if (returnValue.WasSuccessful) tran.Complete();
				
					return returnValue;
				}					
			}
		}

	    /// <summary>
	    /// Extends the entity with title strings of the referenced rows and the two
	    /// AdditionalSelections values. XmlType gives it its own type name and namespace when
	    /// serialized to XML.
	    /// </summary>
	    [System.Xml.Serialization.XmlType("LeadEnrollmentConfigurationJoinProgramFull", Namespace="https://www.vendor.example/schemas/LeadEnrollmentConfigurationJoinProgramFull")]
		public class Full : LeadEnrollmentConfigurationJoinProgram, IExtend<LeadEnrollmentConfigurationJoinProgram, LeadEnrollmentConfigurationJoinProgram.Full>
		{
			public Full()
			{}
			
			/// <summary>
			/// Hands the source object to ApplicationCommon.Apply to fill this instance. The array
			/// overload below does the same with a list of values.
			/// </summary>
			public Full(object obj)
			{
                ApplicationCommon.Apply(this, obj); 
	        }

			public Full(object[] args)
			{
                ApplicationCommon.Apply(this, args); 
	        }
			
			#region Extended Fields
				        
			/// <summary>
			/// Each title property name equals the third argument of the matching ForeignKey
			/// attribute on the base class.
			/// </summary>
			[DataField]
			[NiceName("Success Template")]
			public string SuccessTemplateTitle
			{
				get;
				set;
			}
			
				        
			[DataField]
			[NiceName("Application Custom Form")]
			public string ApplicationMetaDataGroupTitle
			{
				get;
				set;
			}
			
				        
			[DataField]
			[NiceName("Inquiry Custom Form")]
			public string InquiryMetaDataGroupTitle
			{
				get;
				set;
			}
			
				        
			[DataField]
			[NiceName("Lead Meta Data Group")]
			public string LeadMetaDataGroupTitle
			{
				get;
				set;
			}
			
				        
			[DataField]
			[NiceName("Lead Enrollment Configuration")]
			public string LeadEnrollmentConfigurationTitle
			{
				get;
				set;
			}
			
				        
			[DataField]
			[NiceName("Lead Workflow Configuration")]
			public string LeadWorkflowConfigurationTitle
			{
				get;
				set;
			}
			
				        
			[DataField]
			[NiceName("Program")]
			public string ProgramTitle
			{
				get;
				set;
			}
			
				        
			[DataField]
			[NiceName("Application Multi-Page Form")]
			public string ApplicationMultiPartFormTitle
			{
				get;
				set;
			}
			
				        
			[DataField]
			[NiceName("Contract Multi-Page Form")]
			public string ContractMultiPartFormTitle
			{
				get;
				set;
			}
			
            /// <summary>
            /// Filled from the AdditionalSelections entry of the same name, which is the linked
            /// workflow's IsReenrollment. Nullable, so it can be empty when not selected.
            /// </summary>
            public bool? TiedToReenrollment
            {
                get;
                set;
            }

            /// <summary>
            /// The linked program's Order, taken from the ProgramOrder entry in
            /// AdditionalSelections.
            /// </summary>
            public int? ProgramOrder
            {
                get;
                set;
            }
            #endregion
		}
			}

}
