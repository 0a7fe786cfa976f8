/*
 * Describes the admin screens for records that join a Program to a LeadEnrollmentConfiguration:
 * the bound fields, the grid columns, the new and edit layouts, and per-parent variants of the
 * list, add, remove and edit commands. Each parent context (success template, application custom
 * form, lead enrollment configuration, lead workflow configuration, program, application
 * multi-page form) has a StateConfiguration. It loads rows through a
 * LeadEnrollmentConfigurationJoinProgram.App lookup and names a LayoutCommand that matches a
 * companion form property. That form then rewires the grid's menus and toolbars to the context's
 * own New, Delete and Edit members. The context members start from the base Grid, GridForm, New,
 * NewForm and Delete through RunAdjustment and then patch the result by property name. Toolbar
 * items, menu entries and templates are found through nameof strings, so renaming a member changes
 * what the screens bind to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Fast = Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// CRUD view for the join entity, keyed by a Guid. The base class gets the domain type, its
	/// Full and App variants and the tw_ data type, and calls the overrides below to build grids
	/// and forms. Public properties marked DataField become bound fields. Properties returning
	/// configuration objects are looked up by name from toolbars, menus and layouts.
	/// </summary>
	public class LeadEnrollmentConfigurationJoinProgramView : CrudViewBaseSimple<LeadEnrollmentConfigurationJoinProgram, LeadEnrollmentConfigurationJoinProgram.Full, LeadEnrollmentConfigurationJoinProgram.App, Data.tw_LeadEnrollmentConfigurationJoinProgram, Guid>
	{
        #region Data Fields		
        /// <summary>
        /// Nullable flag, so a row can hold Yes, No or no value; a null renders as "Unknown"
        /// through the BoolDisplay labels.
        /// </summary>
        [DataField]
        [NiceName("For Re-enrollments")]
        [BoolDisplay("Yes","No","Unknown")]
        [Sortable]
        public bool? TiedToReenrollment { get; set; }

        /// <summary>
        /// Nullable position of the program within its configuration. GridInitialSortProperty names
        /// it, and it is the first visible column in OverrideGridColumns.
        /// </summary>
        [DataField]
		[NiceName("Program Order")]
		[Sortable]
		public int? ProgramOrder { get; set; }

        /// <summary>
        /// Read-only value taken from a fresh LeadEnrollmentConfigurationJoinProgram on every read,
        /// so it does not depend on the row being shown. AdjustEditFormDataFields adds it to the
        /// edit form's data so the Contract Items subview map can pass it on as
        /// ParentSystemClassID.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get
            {
                return new LeadEnrollmentConfigurationJoinProgram().GetSystemClassId();
            }
        }
        #endregion

        #region Commands - BulkAddToConfiguration

        /// <summary>
        /// Link into LeadContractLineItemView that runs the bulk-add command for enrollments. It
        /// shares its label and icon with BulkAddLineItemReenrollments, so only the command string
        /// tells the two buttons apart.
        /// </summary>
        public ViewLinkConfiguration BulkAddLineItemEnrollments
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(LeadContractLineItemView),
                    Command = "BULKADDTOCONFIGFORENROLLMENTS",
                    Label = LabelConfiguration.TextAndIcon("Bulk add contract line items", "tw-icon-quick-add")
                };
            }
        }

        /// <summary>
        /// Re-enrollment counterpart of BulkAddLineItemEnrollments. It targets the same view with
        /// the same label and differs only in the command string that the target view receives.
        /// </summary>
        public ViewLinkConfiguration BulkAddLineItemReenrollments
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(LeadContractLineItemView),
                    Command = "BULKADDTOCONFIGFORREENROLLMENTS",
                    Label = LabelConfiguration.TextAndIcon("Bulk add contract line items", "tw-icon-quick-add")
                };
            }
        }

        #endregion

        /// <summary>
        /// Short column set for this grid. It has two key columns and seven visible ones, with
        /// ProgramOrder placed first to match the initial sort property.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
		{
			get
			{
				FastColumnList columns = new FastColumnList();

                // Both key columns get 0 as the size argument, unlike the visible columns. Their
                // values stay with each row for selection and linking without taking up visible
                // width.
                columns.Add("ProgramID", 0);
                columns.Add("LeadEnrollmentConfigurationJoinProgramID", 0);

                columns.Add("ProgramOrder", 50);
                columns.Add("ProgramTitle", 160);
				columns.Add("LeadWorkflowConfigurationTitle", 160);
				// This column's header is renamed by AdjustGridColumns; the title property's own
				// NiceName reads "Inquiry Meta Data Group".
				columns.Add("InquiryMetaDataGroupTitle", 120);
				columns.Add("ApplicationMultiPartFormTitle", 120);
				columns.Add("ContractMultiPartFormTitle", 120);
                columns.Add("Active", 50);
				
				return columns;
			}
		}
		/// <summary>
		/// Sort key for the grid built from OverrideGridColumns. GridInitialSort, further down,
		/// sorts the full column set by LeadEnrollmentConfigurationTitle instead.
		/// </summary>
		public override string GridInitialSortProperty => "ProgramOrder";

		/// <summary>
		/// Gives the inquiry title column the same wording as the InquiryMetaDataGroupID field's
		/// NiceName ("Inquiry Custom Form"), so the grid and the form use one name.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			return Columns.ChangeTitle("InquiryMetaDataGroupTitle", "Inquiry Custom Form");
		}

        /// <summary>
        /// Adds SystemClassID to the edit form's data fields. Without it, the subview map built in
        /// AdjustEditFormItems would have no value to send as ParentSystemClassID.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo(nameof(SystemClassID));
        }

        /// <summary>
        /// Builds the edit layout from the new-form layout, appends a tab holding the Contract
        /// Items subview and the modifiable tab, and then collapses the fieldsets. The edit screen
        /// therefore opens compact, while the new form keeps its settings expanded.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // AdjustNewFormItems builds a fresh list and ignores its argument, so the incoming
            // Fields list does not change the result here.
            var fields = AdjustNewFormItems(Fields);

            // Pairs the join record's key with ParentID and SystemClassID with
            // ParentSystemClassID. The contract line item subview uses these pairs to scope its
            // FORPARENT listing to this record.
            var subViewMap = new ParameterMap("LeadEnrollmentConfigurationJoinProgramID", "ParentID")
                  .AddTo("SystemClassID", "ParentSystemClassID");

            // The tab is appended last, after the Program Overrides fieldset. GetModifiableTab
            // receives the primary key name so it can tie its content to the current record.
            fields.Add(new TabConfiguration()
            {
                Items = new List<LayoutFieldConfiguration>()
                 {
                     SubviewConfiguration.Simple("Contract Items", typeof(LeadContractLineItemView), "FORPARENT")
                                         .WithMap(subViewMap),
                                         GetModifiableTab(nameof(LeadEnrollmentConfigurationJoinProgramID)),
                 }
            });

            // Forces Collapsed on every top-level FieldSetConfiguration. This overrides the
            // Collapsed = false that AdjustNewFormItems sets on the Inquiry, Application and
            // Contract settings sets. The tab added above is a TabConfiguration, so this test does
            // not touch it.
            foreach (var field in fields)
                if (field is FieldSetConfiguration)
                    (field as FieldSetConfiguration).Collapsed = true;

            return fields;
        }

        /// <summary>
        /// Fixed new-form layout: four loose fields (program, workflow, internal custom form,
        /// active), then collapsible Inquiry, Application and Contract fieldsets, and a collapsed
        /// Program Overrides fieldset. The Fields argument is not read.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// In the Program Overrides rows, the size numbers in each horizontal group add up to
			// 12 (4+4+4 for the three class sizes, 6+6 for each pair of dates), so every row uses
			// the same total width. NonCompetitiveOverride sits below them as a checkbox, not an
			// automatic field.
			return new List<LayoutFieldConfiguration>()
			{
                FieldConfiguration.Auto(nameof(tw_LeadEnrollmentConfigurationJoinProgram.ProgramID)),
				FieldConfiguration.Auto(nameof(tw_LeadEnrollmentConfigurationJoinProgram.LeadWorkflowConfigurationID)),

				FieldConfiguration
					.Auto(nameof(tw_LeadEnrollmentConfigurationJoinProgram.LeadMetaDataGroupID))
					.WithQuickTip($"Use this to add an internal (i.e., private) custom form about the lead that should be available only in the JalmeVo admin and never seen by the public.<br /><br />This is especially useful for storing custom data about the overall lead that does not strictly correspond to a specific part of the lead process like the inquiry or application process. In other words, the custom data stored here can be generic data about the lead.<br /><br />For example, you can add a custom form that includes generic fields such as 'Date of school tour/visit attendance by parents' or 'Scholastic aptitude of the prospective student' etc."),
				FieldConfiguration.Auto(nameof(tw_LeadEnrollmentConfigurationJoinProgram.Active)),

				new FieldSetConfiguration()
				{
					Collapsible = true,
					Collapsed = false,
					Label = LabelConfiguration.TextOnly("Inquiry Settings"),
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration
						    .Auto(nameof(tw_LeadEnrollmentConfigurationJoinProgram.InquiryMetaDataGroupID))
	                        .WithQuickTip($"Use this to add a custom form to the lead <strong style='color: darkmagenta'>inquiry form</strong>. The custom form you add here may contain a mix of public and private fields. However, we recommend limiting the use of private fields here and instead using this to add custom fields you want displayed on the <strong style='color: darkmagenta'>public inquiry form</strong> that is viewable by anyone in the public at large when they fill out your inquiry form. While adding private fields here is certainly possible, it may be best to reserve the <strong style='color: darkmagenta'>private</strong> fields for the <strong style='color: darkmagenta'>internal custom form fields</strong></field> (see above). Examples of <strong style='color: darkmagenta'>inquiry custom form fields</strong> that have been used by other schools here include 'Would you like to receive an information packet?' and 'Are you interested in hearing about our summer camp program?'"),

                        FieldConfiguration.Auto(nameof(tw_LeadEnrollmentConfigurationJoinProgram.SuccessTemplateID))
					}
				},

				new FieldSetConfiguration()
				{
					Collapsible = true,
					Collapsed = false,
					Label = LabelConfiguration.TextOnly("Application Settings"),
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration
						    .Auto(nameof(tw_LeadEnrollmentConfigurationJoinProgram.ApplicationMetaDataGroupID))
	                        .WithQuickTip($"Use this to add a custom form to the lead <strong style='color: darkmagenta'>application form</strong>. The custom form you add here may contain a mix of public and private fields.However, we recommend limiting the use of private fields here and instead using this to add custom fields you want displayed on the <strong style='color: darkmagenta'>public inquiry form</strong> that is viewable by anyone in the public at large when they fill out your application form.<br /><br /><strong style='color: darkmagenta'>Special Note:</strong> In some cases, a prospective student or family may fill out an application without ever filling out an inquiry. If there is custom data you want to store for these prospects, make sure you add custom fields for that data here or in the <strong style='color: darkmagenta'>internal custom form fields</strong> box (see above)."),

                        FieldConfiguration.Auto(nameof(tw_LeadEnrollmentConfigurationJoinProgram.ApplicationMultiPartFormID))
					}
				},

				new FieldSetConfiguration()
				{
					Collapsible = true,
					Collapsed = false,
					Label = LabelConfiguration.TextOnly("Contract Settings"),
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.Auto(nameof(tw_LeadEnrollmentConfigurationJoinProgram.ContractMultiPartFormID))
					}
				},

				new FieldSetConfiguration()
				{
					Collapsible = true,
					Collapsed = true,
					Label = LabelConfiguration.TextOnly("Program Overrides"),
					Items = new List<LayoutFieldConfiguration>()
					{
						new Fast.Horizontal(
                            new Fast.Fields.Horizontal()
                            {
							    { nameof(tw_LeadEnrollmentConfigurationJoinProgram.ClassSizeGuestimate), 4 },
							    { nameof(tw_LeadEnrollmentConfigurationJoinProgram.ClassSizeIdealOverride), 4 },
							    { nameof(tw_LeadEnrollmentConfigurationJoinProgram.ClassSizeMaxOverride), 4 }
						    }
						),

						new Fast.Horizontal(
                            new Fast.Fields.Horizontal()
                            {
							    { nameof(tw_LeadEnrollmentConfigurationJoinProgram.ApplicationDueDateOverride), 6 },
							    { nameof(tw_LeadEnrollmentConfigurationJoinProgram.TuitionInsuranceDueDateOverride), 6 }
						    }
						),

						new Fast.Horizontal(
                            new Fast.Fields.Horizontal()
                            {
							    { nameof(tw_LeadEnrollmentConfigurationJoinProgram.EnrollmentContractDueDateOverride), 6 },
							    { nameof(tw_LeadEnrollmentConfigurationJoinProgram.ReenrollmentContractDueDateOverride), 6 },
						    }
						),

						FieldConfiguration
                            .CheckBox(nameof(tw_LeadEnrollmentConfigurationJoinProgram.NonCompetitiveOverride)),
					}
				}
			};
		}

		/// <summary>
		/// Post-processes a layout produced for the lead enrollment configuration context. It
		/// undoes part of what ForLeadEnrollmentConfigurationForm adds, so the caller must pass a
		/// layout that has already been through that form.
		/// </summary>
		public LayoutConfiguration ChangeForLeadEnrollmentConfigurationForm(LayoutConfiguration layout)
		{
            // Removes the toolbar button that ForLeadEnrollmentConfigurationForm inserts before
            // Edit, which opens the program window.
            layout.TopToolbar.RemoveBy("EditForLeadEnrollmentConfigurationForm");
            // Points the context-specific add button back at the plain New command, so new records
            // are created through the generic form.
            layout.TopToolbar.ChangePropertyName(nameof(NewForLeadEnrollmentConfigurationForm), nameof(New));

            // Takes only the first grid in the layout's items. Any later grids keep their
            // double-click target.
            var grid = layout.Items.GetFirstGrid();

            // Double-click now edits the join record itself and no longer opens the related
            // Program window.
            grid.DoubleClickPropertyName = nameof(Edit);

            return layout;
		}

        #region Program

        #region Fields		

        /// <summary>
        /// Primary key of the join row. Its starting value comes from a constant on the tw_ data
        /// type. It is hidden and disabled, so users never type it, and it is sent as extra form
        /// data instead (see NewFormAdditionalDataFields).
        /// </summary>
        [PrimaryKey]
	    [NewValue(tw_LeadEnrollmentConfigurationJoinProgram.LeadEnrollmentConfigurationJoinProgramID_newValue)]
		[IsRequired]
		[NiceName("Lead Enrollment Configuration Join Program")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid LeadEnrollmentConfigurationJoinProgramID { get; set; }

		/// <summary>
		/// Required link to the parent configuration, chosen from a select picklist. The ForeignKey
		/// attribute names LeadEnrollmentConfiguration.Title as the source of the display text and
		/// LeadEnrollmentConfigurationTitle as the property that holds it.
		/// </summary>
		[PicklistField(
			PicklistName = typeof(LeadEnrollmentConfiguration.LeadEnrollmentConfigurationPickList),
			Mode = PicklistMode.Select
		)]
		[ForeignKey(
			typeof(LeadEnrollmentConfiguration),
			nameof(LeadEnrollmentConfiguration.Title),
			nameof(LeadEnrollmentConfigurationTitle),
			"Lead Enrollment Configuration"
		)]
		[IsRequired]
		[NiceName("Lead Enrollment Configuration")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid LeadEnrollmentConfigurationID { get; set; }

		/// <summary>
		/// Display text for LeadEnrollmentConfigurationID, filled through the ForeignKey mapping.
		/// The full grid sorts on it first (GridInitialSort), and the lead enrollment configuration
		/// context removes its column.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Lead Enrollment Configuration")]
		public string LeadEnrollmentConfigurationTitle { get; set; }

		/// <summary>
		/// Required program link. Unlike the other picklists, the choices come from
		/// ProgramsEligibleForLeadEnrollmentConfigurationPickList rather than a general Program
		/// list.
		/// </summary>
		[PicklistField(
			PicklistName = typeof(ProgramsEligibleForLeadEnrollmentConfigurationPickList),
			Mode = PicklistMode.Select
		)]
		[ForeignKey(
			typeof(Program),
			nameof(Program.Title),
			nameof(ProgramTitle),
			"Program"
		)]
		[IsRequired]
		[NiceName("Program")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid ProgramID { get; set; }

		/// <summary>
		/// Display text for ProgramID. It is shown in HeaderForEdit and the program context grid
		/// drops its column.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Program")]
		public string ProgramTitle { get; set; }

		/// <summary>
		/// Required workflow link. AdjustNewFormItems places it directly under the program field.
		/// </summary>
		[PicklistField(
			PicklistName = typeof(LeadWorkflowConfiguration.LeadWorkflowConfigurationPickList),
			Mode = PicklistMode.Select
		)]
		[ForeignKey(
			typeof(LeadWorkflowConfiguration),
			nameof(LeadWorkflowConfiguration.Title),
			nameof(LeadWorkflowConfigurationTitle),
			"Lead Workflow Configuration"
		)]
		[IsRequired]
		[NiceName("Lead Workflow Configuration")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid LeadWorkflowConfigurationID { get; set; }

		/// <summary>
		/// Display text for LeadWorkflowConfigurationID, removed from the grid in the lead workflow
		/// configuration context.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Lead Workflow Configuration")]
		public string LeadWorkflowConfigurationTitle { get; set; }

		/// <summary>
		/// Optional custom form shown on the inquiry form. It shares MetaDataGroupPickList with the
		/// application and internal custom form fields. FinderNewReturnPropertyName tells the
		/// finder to read MetaDataGroupID from a newly created group to fill this field.
		/// </summary>
		[PicklistField(
			PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList),
			Mode = PicklistMode.Select,
			FinderNewReturnPropertyName = "MetaDataGroupID"
		)]
		[ForeignKey(
			typeof(MetaDataGroup),
			nameof(MetaDataGroup.Title),
			nameof(InquiryMetaDataGroupTitle),
			"Inquiry Meta Data Group"
		)]
		[NiceName("Inquiry Custom Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? InquiryMetaDataGroupID { get; set; }

		/// <summary>
		/// Display text for InquiryMetaDataGroupID. Its NiceName differs from the field's, which is
		/// why AdjustGridColumns renames its column.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Inquiry Meta Data Group")]
		public string InquiryMetaDataGroupTitle { get; set; }

		/// <summary>
		/// Optional custom form for the application stage. The MetaDataGroup context matches rows
		/// on this property, not on the inquiry one.
		/// </summary>
		[PicklistField(
			PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList),
			Mode = PicklistMode.Select,
			FinderNewReturnPropertyName = "MetaDataGroupID"
		)]
		[ForeignKey(
			typeof(MetaDataGroup),
			nameof(MetaDataGroup.Title),
			nameof(ApplicationMetaDataGroupTitle),
			"Application Meta Data Group"
		)]
		[NiceName("Application Custom Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? ApplicationMetaDataGroupID { get; set; }

		/// <summary>
		/// Display text for ApplicationMetaDataGroupID, removed from the grid in the MetaDataGroup
		/// context.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Application Meta Data Group")]
		public string ApplicationMetaDataGroupTitle { get; set; }

		/// <summary>
		/// Optional multi-page application form, limited to MultiPartFormsForApplicationPickList.
		/// The multi-part form context matches rows on this property.
		/// </summary>
		[PicklistField(
			PicklistName = typeof(MultiPartFormsForApplicationPickList),
			Mode = PicklistMode.Select
		)]
		[ForeignKey(
			typeof(MultiPartForm),
			nameof(MultiPartForm.Title),
			nameof(ApplicationMultiPartFormTitle),
			"Application Multi-Page Form"
		)]
		[NiceName("Application Multi-Page Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? ApplicationMultiPartFormID { get; set; }

		/// <summary>
		/// Display text for ApplicationMultiPartFormID, removed from the grid in the multi-part
		/// form context.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Application Multi-Page Form")]
		public string ApplicationMultiPartFormTitle { get; set; }

		/// <summary>
		/// Optional multi-page contract form, drawn from the contract-specific picklist. No context
		/// here filters on it, so it appears in every context grid that has the column.
		/// </summary>
		[PicklistField(
			PicklistName = typeof(MultiPartFormsForContractsPickList),
			Mode = PicklistMode.Select
		)]
		[ForeignKey(
			typeof(MultiPartForm),
			nameof(MultiPartForm.Title),
			nameof(ContractMultiPartFormTitle),
			"Contract Multi-Page Form"
		)]
		[NiceName("Contract Multi-Page Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? ContractMultiPartFormID { get; set; }

		/// <summary>
		/// Display text for ContractMultiPartFormID, listed in both column sets.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Contract Multi-Page Form")]
		public string ContractMultiPartFormTitle { get; set; }

		/// <summary>
		/// The three class-size values are nullable integers. Null means no value is set for this
		/// program row. They share one horizontal row in the Program Overrides fieldset.
		/// </summary>
		[NiceName("Class Size Guestimate")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int? ClassSizeGuestimate { get; set; }

		/// <summary>
		/// Nullable ideal class size for this program row, placed in the middle of the class-size
		/// row.
		/// </summary>
		[NiceName("Class Size Ideal Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int? ClassSizeIdealOverride { get; set; }

		/// <summary>
		/// Nullable maximum class size for this program row, placed last in the class-size row.
		/// </summary>
		[NiceName("Class Size Max Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int? ClassSizeMaxOverride { get; set; }

		/// <summary>
		/// Nullable flag that starts as true on new records. In the grid a null renders as
		/// "unknown", but the form shows it as a checkbox.
		/// </summary>
		[NiceName("Non Competitive Override")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool? NonCompetitiveOverride { get; set; }

		/// <summary>
		/// The date overrides are stored as strings of at most 50 characters, start empty on new
		/// records and carry ManagedDate, which marks them for date handling instead of plain text.
		/// They are also searchable.
		/// </summary>
		[NiceName("Application Due Date Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		public virtual string ApplicationDueDateOverride { get; set; }

		/// <summary>
		/// Per-program enrollment contract due date. The help text in NiceName explains that it
		/// overrides the configuration default and can itself be overridden on an individual
		/// contract.
		/// </summary>
		[NiceName("Enrollment Contract Due Date Override", "The due date set here will apply ONLY to this program (this overrides the program defaults from the Lead Enrollment Configuration). The due date you set here may be overridden for any individual contract when needed (go to a lead's contract, edit it, set a 'Due Date Override'). All contract due dates are purely for informational purpose at this time: where visible, it will merely inform the user that your organization would like the contract to be completed by a certain date. JalmeVo will <strong>not</strong> limit any access to users who fail to complete contracts by the due date, thus manual enforcement of the due date is left up to your organization.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		public virtual string EnrollmentContractDueDateOverride { get; set; }

		/// <summary>
		/// Re-enrollment counterpart of EnrollmentContractDueDateOverride, with the same storage
		/// rules and the same layered override described in its help text.
		/// </summary>
		[NiceName("Re-enrollment Contract Due Date Override", "The due date set here will apply ONLY to this program (this overrides the program defaults from the Lead Enrollment Configuration). The due date you set here may be overridden for any individual contract when needed (go to a re-enrollment lead's contract, edit it, set a 'Due Date Override'). All contract due dates are purely for informational purpose at this time: where visible, it will merely inform the user that your organization would like the contract to be completed by a certain date. JalmeVo will <strong>not</strong> limit any access to users who fail to complete contracts by the due date, thus manual enforcement of the due date is left up to your organization.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		public virtual string ReenrollmentContractDueDateOverride { get; set; }

		/// <summary>
		/// Tuition insurance date override, sharing the application due date's row in Program
		/// Overrides.
		/// </summary>
		[NiceName("Tuition Insurance Due Date Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate]
		public virtual string TuitionInsuranceDueDateOverride { get; set; }

		/// <summary>
		/// Optional success template taken from the inquiries template picklist. The finder can
		/// create or edit a template through the NEWSUCCESS and EDITSUCCESS commands. After a
		/// create, TemplateID is read back. The edit map JSON sends this field's value as
		/// TemplateID to the editor.
		/// </summary>
		[PicklistField(
			PicklistName = typeof(InquiriesTemplatePickList),
			FinderNewCommand = "NEWSUCCESS",
			FinderEditCommand = "EDITSUCCESS",
			Mode = PicklistMode.Select,
			FinderNewReturnPropertyName = nameof(Template.TemplateID),
			FinderEditMapJSON = "{\"SuccessTemplateID\":\"TemplateID\"}"
		)]
		[ForeignKey(
			typeof(Template),
			nameof(Template.Title),
			nameof(SuccessTemplateTitle),
			"Success Template"
		)]
		[NiceName("Success Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? SuccessTemplateID { get; set; }

		/// <summary>
		/// Display text for SuccessTemplateID, removed from the grid in the template context.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Success Template")]
		public string SuccessTemplateTitle { get; set; }

		/// <summary>
		/// Required active flag that starts as true. BoolDisplay renders it as styled HTML spans,
		/// and the grid toolbar's "By Active Status" picklist filters on it.
		/// </summary>
		[IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public virtual bool Active { get; set; }

		/// <summary>
		/// Creation timestamp, defaulted from a constant on the tw_ type and disabled for editing.
		/// EditFormAdditionalDataFields sends it, along with CreatedBy, Modified and ModifiedBy, as
		/// hidden data on edit.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(tw_LeadEnrollmentConfigurationJoinProgram.Created_newValue)]
		public virtual DateTime Created { get; set; }

		/// <summary>
		/// Nullable id of the creating user, read-only on the form.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }

		/// <summary>
		/// Last-change timestamp with its own tw_ default constant, disabled like Created.
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(tw_LeadEnrollmentConfigurationJoinProgram.Modified_newValue)]
		public virtual DateTime Modified { get; set; }

		/// <summary>
		/// Nullable id of the last modifying user, read-only on the form.
		/// </summary>
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Optional internal custom form. Its NiceName reads "Internal Custom Form Fields", which
		/// matches the wording the other quick tips refer to.
		/// </summary>
		[PicklistField(
			PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList),
			Mode = PicklistMode.Select
		)]
		[ForeignKey(
			typeof(MetaDataGroup),
			nameof(MetaDataGroup.Title),
			nameof(LeadMetaDataGroupTitle),
			"Lead Meta Data Group"
		)]
		[NiceName("Internal Custom Form Fields")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? LeadMetaDataGroupID { get; set; }

		/// <summary>
		/// Display text for LeadMetaDataGroupID, listed last in GridColumns.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Lead Meta Data Group")]
		public string LeadMetaDataGroupTitle { get; set; }

		#endregion		


		#region ForTemplate

		/// <summary>
		/// Header for the add form in the template context. The string is verbatim, not
		/// interpolated, so the doubled braces reach the client as a Handlebars-style block that
		/// prints Title from the __view context.
		/// </summary>
		[TemplateField]
		public string NewForTemplateTemplate { get; } = @"<div class='tw-info-header'>Add Program to Lead Enrollment Configuration <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

		/// <summary>
		/// This method shows an overview of Lead Enrollment Configuration Join Programs belonging to a Template
		/// </summary>
		public virtual StateConfiguration ForTemplate
		{
			get
			{
				// Starts from a fresh copy of the base Grid state and repurposes it. Command and
				// LayoutCommand must match the strings used by ForTemplateForm, or the list state
				// and its layout will not pair up.
				StateConfiguration config = RunAdjustment(Grid);
				config.Command = "FORTEMPLATE";
				config.LayoutCommand = "FORTEMPLATEFORM";
				// Rows are loaded through App.GetBySuccessTemplateID, and
				// OperatingOnTypeMatchPropertyName tells the framework which property of the join
				// row holds the parent template's key.
				config.Method = MethodConfiguration.MethodInvoke(typeof(LeadEnrollmentConfigurationJoinProgram.App), nameof(LeadEnrollmentConfigurationJoinProgram.App.GetBySuccessTemplateID));
				config.OperatingOnTypeMatchPropertyName = nameof(LeadEnrollmentConfigurationJoinProgram.SuccessTemplateID);

                // The null fallback only gives the checks below a list to work on. When the base
                // state already has a list, Program and LeadEnrollmentConfiguration are added to
                // it at most once each.
                var types = config.OperatingOnTypes ?? new List<Type>();

                if (!types.Contains(typeof(Program)))
                    types.Add(typeof(Program));

                if (!types.Contains(typeof(LeadEnrollmentConfiguration)))
                    types.Add(typeof(LeadEnrollmentConfiguration));

                return config;
			}
		}

		/// <summary>
		/// This command shows an overview of Lead Enrollment Configuration Join Programs belonging to a Template
		/// </summary>
		public virtual LayoutConfiguration ForTemplateForm
		{
			get
			{
				// Layout for the template context, built from a fresh GridForm. Its LayoutCommand
				// matches the one set in ForTemplate.
				LayoutConfiguration overview = RunAdjustment(GridForm);
				overview.LayoutCommand = "FORTEMPLATEFORM";

				// Applied to each GridConfiguration in the layout's items. Other item types pass
				// through unchanged.
				overview.Items.ChangeBy(item => item is GridConfiguration,
					item =>
					{
						var grid = item as GridConfiguration;

						// Every row here shares one template, so its title column carries no
						// information and is dropped.
						grid.ColumnSetup.RemoveBy("SuccessTemplateTitle");

                        // The context menu's delete entry now runs DeleteForTemplate and reads
                        // "Remove", matching the toolbar change made further down.
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
                        {
                            x.PropertyName = nameof(DeleteForTemplate);
                            x.Title = "Remove";

                            return x;
                        });

                        // Double-clicking a row opens the related configuration window instead of
                        // editing the join row.
                        grid.DoubleClickPropertyName = nameof(EditForTemplateForm);

                        // Inserts the window link next to the existing Edit entry. It must come
                        // before the retitle below, which finds entries by PropertyName; the new
                        // entry has a different PropertyName, so the retitle leaves it alone.
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration() { PropertyName = nameof(EditForTemplateForm), Title = "Edit Program" });

                        // Renames the plain Edit entry so users can tell editing the link apart
                        // from editing the related record.
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
                        {
                            x.Title = "Edit Relationship to Program";

                            return x;
                        });

						return grid;
					}
				);

				// Swaps the generic add button for the template-scoped one, whose form hides the
				// SuccessTemplateID field.
				overview.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForTemplate));

				// Only applies the class's default sort when GridForm gave no initial sort, so an
				// existing sort is kept.
				if (overview.InitialSort == null)
					AdjustGridSort(overview);

				// Places the window-opening action just before the Edit button, which mirrors the
				// context menu order.
				overview.TopToolbar.InsertBefore(
					t => t.PropertyName == nameof(Edit),
					ToolbarItemConfiguration.Action(nameof(EditForTemplateForm))
				);
				// Toolbar delete now runs the scoped removal command, labelled "Remove".
				overview.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForTemplate));

				overview.Label = LabelConfiguration.TextOnly("Lead Enrollment Configuration Join Programs");
				// The bottom toolbar can be missing, so it is checked before the "Tree" item is
				// removed.
				if (overview.BottomToolbar != null) { overview.BottomToolbar.RemoveBy("Tree"); }

				// Focus goes to the first focusable field among the reshaped items.
				overview.FocusPropertyName = FirstFocusableField(overview.Items);

				return overview;
			}
		}

		public virtual StateConfiguration NewForTemplate
		{
			get
			{
				// Copies the base New state under template-scoped command names. The label keeps
				// only the add icon, with no text.
				StateConfiguration command = RunAdjustment(New);
				command.Command = "NEWFORTEMPLATE";
				command.LayoutCommand = "NEWFORTEMPLATEFORM";
				command.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return command;
			}
		}

		public virtual LayoutConfiguration NewForTemplateForm
		{
			get
			{
				// Add form for the template context. The template field is removed because the
				// parent template supplies it.
				LayoutConfiguration newForm = RunAdjustment(NewForm);
                var parameters = new ParameterMap("LeadEnrollmentConfigurationJoinProgramTitle", "LeadEnrollmentConfigurationJoinProgramTitle");

                newForm.LayoutCommand = "NEWFORTEMPLATEFORM";

                // Removes the success template picker; the parent context provides that value.
                newForm.Items.RemoveBy(nameof(LeadEnrollmentConfigurationJoinProgram.SuccessTemplateID));

				newForm.Label.Text = $"Add Program to Lead Enrollment Configuration";

				// Puts the NewForTemplateTemplate header above every other item.
				newForm.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForTemplateTemplate)));

				// Wraps the key field in a wide fieldset with a find-or-create prompt. ReplaceBy
				// only acts if an item with that PropertyName is in the base new form.
				newForm.Items.ReplaceBy(
					x => x.PropertyName == nameof(LeadEnrollmentConfigurationJoinProgramID),
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Lead Enrollment Configuration Join Program or create a new one..."),
						Layout = FieldSetLayout.Anchor95,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration
								.Auto(nameof(LeadEnrollmentConfigurationJoinProgramID))
								.WithSize(SizeConfiguration.Anchor95),
						}
					}
				);

				// Replaces "save and continue" with "save and add another" and binds Enter to it,
				// so several rows can be added in a row without leaving the form.
				newForm.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
				newForm.TopToolbar.SetEnter(nameof(SaveNewAndNew));

				newForm.FocusPropertyName = FirstFocusableField(newForm.Items);

				return newForm;
			}
		}

		public virtual ActionConfiguration DeleteForTemplate
		{
			get
			{
				// Copies the adjusted Delete, which already carries the "Removing..." mask, and
				// gives it a template-scoped command name.
				ActionConfiguration command = RunAdjustment(Delete);
				command.Command = "DELETEFORTEMPLATE";
				command.Label.Text = "Remove";

				return command;
			}
		}

		public virtual ViewLinkConfiguration EditForTemplateForm
		{
			get
			{
				// Opens LeadEnrollmentConfigurationView in its EDIT command in a separate window.
				// A selected row is required, and the button is enabled only while a row is
				// selected.
				ViewLinkConfiguration config = new ViewLinkConfiguration();

				config.ViewName = typeof(LeadEnrollmentConfigurationView);
				config.Command = "EDIT";
				config.Label = LabelConfiguration.TextAndIcon("Edit Lead Enrollment Configuration", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.RequiredAndEnableOn();

				return config;
			}
		}

		public virtual ViewLinkConfiguration NewLeadEnrollmentConfigurationForTemplate
		{
			get
			{
				// Opens TemplateView in its NEW command in a window. The "*" entry in
				// IgnoreParameters tells the link to pass none of the current parameters to the
				// new form.
				ViewLinkConfiguration config = new ViewLinkConfiguration();

                config.ViewName = typeof(TemplateView);
				config.Command = "NEW";
				config.Label = LabelConfiguration.TextAndIcon("Create New Lead Enrollment Configuration", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.IgnoreParameters = new List<string>() { "*" };

				return config;
			}
		}
		#endregion

		#region ForMetaDataGroup

		/// <summary>
		/// This method shows an overview of Lead Enrollment Configuration Join Programs belonging to a MetaDataGroup
		/// </summary>
		public virtual StateConfiguration ForMetaDataGroup
		{
			get
			{
				// MetaDataGroup context. The same Grid-based state as ForTemplate, but rows are
				// matched on ApplicationMetaDataGroupID, not on the inquiry or internal custom
				// form fields.
				StateConfiguration config = RunAdjustment(Grid);
				config.Command = "FORMETADATAGROUP";
				config.LayoutCommand = "FORMETADATAGROUPFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(LeadEnrollmentConfigurationJoinProgram.App), nameof(LeadEnrollmentConfigurationJoinProgram.App.GetByApplicationMetaDataGroupID));
				config.OperatingOnTypeMatchPropertyName = nameof(LeadEnrollmentConfigurationJoinProgram.ApplicationMetaDataGroupID);

                // As in the other contexts, Program and LeadEnrollmentConfiguration are added
                // without duplicates when the base list exists.
                var types = config.OperatingOnTypes ?? new List<Type>();

                if (!types.Contains(typeof(Program)))
                    types.Add(typeof(Program));

                if (!types.Contains(typeof(LeadEnrollmentConfiguration)))
                    types.Add(typeof(LeadEnrollmentConfiguration));

                return config;
			}
		}

		/// <summary>
		/// This command shows an overview of Lead Enrollment Configuration Join Programs belonging to a MetaDataGroup
		/// </summary>
		public virtual LayoutConfiguration ForMetaDataGroupForm
		{
			get
			{
				// Layout paired with ForMetaDataGroup through the FORMETADATAGROUPFORM command
				// string.
				LayoutConfiguration overview = RunAdjustment(GridForm);
				overview.LayoutCommand = "FORMETADATAGROUPFORM";

				overview.Items.ChangeBy(item => item is GridConfiguration,
					item =>
					{
						var grid = item as GridConfiguration;

						// Every row shares one application custom form here, so that title column
						// is dropped.
						grid.ColumnSetup.RemoveBy("ApplicationMetaDataGroupTitle");

						// Delete in the menu becomes the MetaDataGroup-scoped "Remove".
						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
						{
							x.PropertyName = nameof(DeleteForMetaDataGroup);
							x.Title = "Remove";

							return x;
						});

						// Double-click opens the configuration window defined by
						// EditForMetaDataGroupForm.
						grid.DoubleClickPropertyName = nameof(EditForMetaDataGroupForm);

						// The new entry is added beside Edit first, and the retitle after it only
						// changes the entry whose PropertyName is still Edit.
						grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration() { PropertyName = nameof(EditForMetaDataGroupForm), Title = "Edit Program" });

						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
						{
							x.Title = "Edit Relationship to Program";

							return x;
						});

						return grid;
					}
				);

				// Add button now opens the MetaDataGroup-scoped new form.
				overview.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForMetaDataGroup));

				// Default sort applies only when none came from GridForm.
				if (overview.InitialSort == null)
					AdjustGridSort(overview);

				// Window link goes just before Edit on the toolbar.
				overview.TopToolbar.InsertBefore(
					t => t.PropertyName == nameof(Edit),
					ToolbarItemConfiguration.Action(nameof(EditForMetaDataGroupForm))
				);
				overview.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForMetaDataGroup));

				overview.Label = LabelConfiguration.TextOnly("Lead Enrollment Configuration Join Programs");
				// Guards against a layout that has no bottom toolbar.
				if (overview.BottomToolbar != null) { overview.BottomToolbar.RemoveBy("Tree"); }

				overview.FocusPropertyName = FirstFocusableField(overview.Items);

				return overview;
			}
		}

		/// <summary>
		/// Add-form header for the MetaDataGroup context. It is the same literal Handlebars-style
		/// text as the template context, printing Title from __view.
		/// </summary>
		[TemplateField]
		public string NewForMetaDataGroupTemplate { get; } = @"<div class='tw-info-header'>Add Program to Lead Enrollment Configuration <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

		public virtual StateConfiguration NewForMetaDataGroup
		{
			get
			{
				// Copy of New with MetaDataGroup-scoped commands and an icon-only label.
				StateConfiguration command = RunAdjustment(New);
				command.Command = "NEWFORMETADATAGROUP";
				command.LayoutCommand = "NEWFORMETADATAGROUPFORM";
				command.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return command;
			}
		}

		public virtual LayoutConfiguration NewForMetaDataGroupForm
		{
			get
			{
				// Add form for the MetaDataGroup context. It removes the application custom form
				// picker, since the parent fills it.
				LayoutConfiguration newForm = RunAdjustment(NewForm);
                var parameters = new ParameterMap("LeadEnrollmentConfigurationJoinProgramTitle", "LeadEnrollmentConfigurationJoinProgramTitle");

                newForm.LayoutCommand = "NEWFORMETADATAGROUPFORM";

                newForm.Items.RemoveBy(nameof(LeadEnrollmentConfigurationJoinProgram.ApplicationMetaDataGroupID));

				newForm.Label.Text = $"Add Program to Lead Enrollment Configuration";

				// The context header goes first in the form items.
				newForm.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForMetaDataGroupTemplate)));

				// Key field moved into a wide find-or-create fieldset, when present in the base
				// form.
				newForm.Items.ReplaceBy(
					x => x.PropertyName == nameof(LeadEnrollmentConfigurationJoinProgramID),
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Lead Enrollment Configuration Join Program or create a new one..."),
						Layout = FieldSetLayout.Anchor95,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration
								.Auto(nameof(LeadEnrollmentConfigurationJoinProgramID))
								.WithSize(SizeConfiguration.Anchor95),
						}
					}
				);

				// Enter saves and opens a fresh add form.
				newForm.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
				newForm.TopToolbar.SetEnter(nameof(SaveNewAndNew));

				newForm.FocusPropertyName = FirstFocusableField(newForm.Items);

				return newForm;
			}
		}

		public virtual ActionConfiguration DeleteForMetaDataGroup
		{
			get
			{
				// Scoped removal command, inheriting the mask from Delete.
				ActionConfiguration command = RunAdjustment(Delete);
				command.Command = "DELETEFORMETADATAGROUP";
				command.Label.Text = "Remove";

				return command;
			}
		}

		public virtual ViewLinkConfiguration EditForMetaDataGroupForm
		{
			get
			{
				// Opens the configuration editor in a window for the selected row; a selection is
				// required.
				ViewLinkConfiguration config = new ViewLinkConfiguration();

				config.ViewName = typeof(LeadEnrollmentConfigurationView);
				config.Command = "EDIT";
				config.Label = LabelConfiguration.TextAndIcon("Edit Lead Enrollment Configuration", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.RequiredAndEnableOn();

				return config;
			}
		}

		public virtual ViewLinkConfiguration NewLeadEnrollmentConfigurationForMetaDataGroup
		{
			get
			{
				// Opens MetaDataGroupView's NEW command in a window, passing no parameters because
				// of the "*" entry.
				ViewLinkConfiguration config = new ViewLinkConfiguration();

                config.ViewName = typeof(MetaDataGroupView);
				config.Command = "NEW";
				config.Label = LabelConfiguration.TextAndIcon("Create New Lead Enrollment Configuration", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.IgnoreParameters = new List<string>() { "*" };

				return config;
			}
		}
		#endregion

		#region ForLeadEnrollmentConfiguration

		/// <summary>
		/// This method shows an overview of Lead Enrollment Configuration Join Programs belonging to a LeadEnrollmentConfiguration
		/// </summary>
		public virtual StateConfiguration ForLeadEnrollmentConfiguration
		{
			get
			{
				// Lead enrollment configuration context: rows are loaded by
				// LeadEnrollmentConfigurationID through App.GetByLeadEnrollmentConfigurationID.
				StateConfiguration config = RunAdjustment(Grid);
				config.Command = "FORLEADENROLLMENTCONFIGURATION";
				config.LayoutCommand = "FORLEADENROLLMENTCONFIGURATIONFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(LeadEnrollmentConfigurationJoinProgram.App), nameof(LeadEnrollmentConfigurationJoinProgram.App.GetByLeadEnrollmentConfigurationID));
				config.OperatingOnTypeMatchPropertyName = nameof(LeadEnrollmentConfigurationJoinProgram.LeadEnrollmentConfigurationID);

				// Program and LeadEnrollmentConfiguration are added to an existing type list only
				// if absent.
				var types = config.OperatingOnTypes ?? new List<Type>();
				
				if (!types.Contains(typeof(Program)))
					types.Add(typeof(Program));

                if (!types.Contains(typeof(LeadEnrollmentConfiguration)))
                    types.Add(typeof(LeadEnrollmentConfiguration));

                return config;
			}
		}

		/// <summary>
		/// This command shows an overview of Lead Enrollment Configuration Join Programs belonging to a LeadEnrollmentConfiguration
		/// </summary>
		public virtual LayoutConfiguration ForLeadEnrollmentConfigurationForm
		{
			get
			{
				// Layout for the configuration context. The toolbar button it inserts before Edit
				// is the one ChangeForLeadEnrollmentConfigurationForm later removes by name.
				LayoutConfiguration overview = RunAdjustment(GridForm);
				overview.LayoutCommand = "FORLEADENROLLMENTCONFIGURATIONFORM";

				overview.Items.ChangeBy(item => item is GridConfiguration,
					item =>
					{
						var grid = item as GridConfiguration;

						// All rows belong to one configuration, so its title column is dropped.
						grid.ColumnSetup.RemoveBy("LeadEnrollmentConfigurationTitle");

						// Menu delete becomes the configuration-scoped "Remove".
						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
						{
							x.PropertyName = nameof(DeleteForLeadEnrollmentConfiguration);
							x.Title = "Remove";

							return x;
						});

						// Unlike the other contexts, double-click opens the Program window here,
						// because the parent is the configuration.
						grid.DoubleClickPropertyName = nameof(EditForLeadEnrollmentConfigurationForm);

						// Adds "Edit Program" after Edit; the retitle below matches only the
						// original Edit entry.
						grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration() { PropertyName = nameof(EditForLeadEnrollmentConfigurationForm), Title = "Edit Program" });

						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
						{
							x.Title = "Edit Relationship to Program";

							return x;
						});

						return grid;
					}
				);

				// Add button now opens the configuration-scoped form, which asks for a program.
				overview.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForLeadEnrollmentConfiguration));

				// Default sort is used only when GridForm set none.
				if (overview.InitialSort == null)
					AdjustGridSort(overview);

				// Program window action goes before Edit on the toolbar.
				overview.TopToolbar.InsertBefore(
					t => t.PropertyName == nameof(Edit),
					ToolbarItemConfiguration.Action(nameof(EditForLeadEnrollmentConfigurationForm))
				);
				overview.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForLeadEnrollmentConfiguration));

				// The label reads from the configuration's side, listing the programs that use it.
				overview.Label = LabelConfiguration.TextOnly("Using this Lead Enrollment Configuration");
				// The bottom toolbar may be absent.
				if (overview.BottomToolbar != null) { overview.BottomToolbar.RemoveBy("Tree"); }

				overview.FocusPropertyName = FirstFocusableField(overview.Items);

				return overview;
			}
		}

		/// <summary>
		/// Header for adding a program to the current configuration. Handlebars-style placeholders
		/// print the parent view's Title.
		/// </summary>
		[TemplateField]
		public string NewForLeadEnrollmentConfigurationTemplate { get; } = @"<div class='tw-info-header'>Add Program to Lead Enrollment Configuration <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

		public virtual StateConfiguration NewForLeadEnrollmentConfiguration
		{
			get
			{
				// Configuration-scoped copy of New with an icon-only label.
				StateConfiguration command = RunAdjustment(New);
				command.Command = "NEWFORLEADENROLLMENTCONFIGURATION";
				command.LayoutCommand = "NEWFORLEADENROLLMENTCONFIGURATIONFORM";
				command.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return command;
			}
		}

		public virtual LayoutConfiguration NewForLeadEnrollmentConfigurationForm
		{
			get
			{
				// Add form for a configuration parent. LeadEnrollmentConfigurationID is removed
				// and the ProgramID field is wrapped, since the user picks the program.
				LayoutConfiguration newForm = RunAdjustment(NewForm);
                var parameters = new ParameterMap("Title", nameof(ProgramTitle));

                newForm.LayoutCommand = "NEWFORLEADENROLLMENTCONFIGURATIONFORM";

                // The parent configuration supplies this value, so its picker is removed.
                newForm.Items.RemoveBy(nameof(LeadEnrollmentConfigurationJoinProgram.LeadEnrollmentConfigurationID));

				newForm.Label.Text = $"Add Program to Lead Enrollment Configuration";

				// The header goes at position 0, above the program fieldset.
				newForm.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForLeadEnrollmentConfigurationTemplate)));

				// Wraps the program picker in a wide find-or-create fieldset, if the base form has
				// a ProgramID item.
				newForm.Items.ReplaceBy(
					x => x.PropertyName == nameof(ProgramID),
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Program or create a new one..."),
						Layout = FieldSetLayout.Anchor95,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration
								.Auto(nameof(ProgramID))
								.WithSize(SizeConfiguration.Anchor95),
						}
					}
				);

				// Save-and-new replaces save-and-continue and takes the Enter key, so programs can
				// be added one after another.
				newForm.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
				newForm.TopToolbar.SetEnter(nameof(SaveNewAndNew));

				newForm.FocusPropertyName = FirstFocusableField(newForm.Items);

				return newForm;
			}
		}

		public virtual ActionConfiguration DeleteForLeadEnrollmentConfiguration
		{
			get
			{
				// Configuration-scoped removal, inheriting the mask and "Remove" label from
				// Delete.
				ActionConfiguration command = RunAdjustment(Delete);
				command.Command = "DELETEFORLEADENROLLMENTCONFIGURATION";
				command.Label.Text = "Remove";

				return command;
			}
		}

		public virtual ViewLinkConfiguration EditForLeadEnrollmentConfigurationForm
		{
			get
			{
				// Opens ProgramView's EDIT command in a window for the selected row; the button is
				// disabled with nothing selected.
				ViewLinkConfiguration config = new ViewLinkConfiguration();

				config.ViewName = typeof(ProgramView);
				config.Command = "EDIT";
				config.Label = LabelConfiguration.TextAndIcon("Edit Program", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.RequiredAndEnableOn();

				return config;
			}
		}

		public virtual ViewLinkConfiguration NewProgramForLeadEnrollmentConfiguration
		{
			get
			{
				// Opens LeadEnrollmentConfigurationView's NEW command in a window, with "*"
				// telling it to pass no current parameters.
				ViewLinkConfiguration config = new ViewLinkConfiguration();

                config.ViewName = typeof(LeadEnrollmentConfigurationView);
				config.Command = "NEW";
				config.Label = LabelConfiguration.TextAndIcon("Create New Program", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.IgnoreParameters = new List<string>() { "*" };

				return config;
			}
		}
		#endregion

		#region ForLeadWorkflowConfiguration

		/// <summary>
		/// This method shows an overview of Lead Enrollment Configuration Join Programs belonging to a LeadWorkflowConfiguration
		/// </summary>
		public virtual StateConfiguration ForLeadWorkflowConfiguration
		{
			get
			{
				// Lead workflow configuration context, matching rows on
				// LeadWorkflowConfigurationID through App.GetByLeadWorkflowConfigurationID.
				StateConfiguration config = RunAdjustment(Grid);
				config.Command = "FORLEADWORKFLOWCONFIGURATION";
				config.LayoutCommand = "FORLEADWORKFLOWCONFIGURATIONFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(LeadEnrollmentConfigurationJoinProgram.App), nameof(LeadEnrollmentConfigurationJoinProgram.App.GetByLeadWorkflowConfigurationID));
				config.OperatingOnTypeMatchPropertyName = nameof(LeadEnrollmentConfigurationJoinProgram.LeadWorkflowConfigurationID);

                // Both related types are added to an existing list without duplicates.
                var types = config.OperatingOnTypes ?? new List<Type>();
                
                if (!types.Contains(typeof(Program)))
                    types.Add(typeof(Program));

                if (!types.Contains(typeof(LeadEnrollmentConfiguration)))
                    types.Add(typeof(LeadEnrollmentConfiguration));

                return config;
			}
		}

		/// <summary>
		/// This command shows an overview of Lead Enrollment Configuration Join Programs belonging to a LeadWorkflowConfiguration
		/// </summary>
		public virtual LayoutConfiguration ForLeadWorkflowConfigurationForm
		{
			get
			{
				// Layout paired with ForLeadWorkflowConfiguration through the
				// FORLEADWORKFLOWCONFIGURATIONFORM string.
				LayoutConfiguration overview = RunAdjustment(GridForm);
				overview.LayoutCommand = "FORLEADWORKFLOWCONFIGURATIONFORM";

				overview.Items.ChangeBy(item => item is GridConfiguration,
					item =>
					{
						var grid = item as GridConfiguration;

						// All rows share the workflow, so its title column is dropped.
						grid.ColumnSetup.RemoveBy("LeadWorkflowConfigurationTitle");

						// Menu delete now runs the workflow-scoped "Remove".
						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
						{
							x.PropertyName = nameof(DeleteForLeadWorkflowConfiguration);
							x.Title = "Remove";

							return x;
						});

						// Double-click opens the configuration window.
						grid.DoubleClickPropertyName = nameof(EditForLeadWorkflowConfigurationForm);

						// Inserts the window entry after Edit before Edit is retitled, so the two
						// entries stay distinct.
						grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration() { PropertyName = nameof(EditForLeadWorkflowConfigurationForm), Title = "Edit Program" });

						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
						{
							x.Title = "Edit Relationship to Program";

							return x;
						});

						return grid;
					}
				);

				// Add button now opens the workflow-scoped form.
				overview.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForLeadWorkflowConfiguration));

				// Default sort is used only when none is set.
				if (overview.InitialSort == null)
					AdjustGridSort(overview);

				// Window action goes before Edit on the toolbar.
				overview.TopToolbar.InsertBefore(
					t => t.PropertyName == nameof(Edit),
					ToolbarItemConfiguration.Action(nameof(EditForLeadWorkflowConfigurationForm))
				);
				overview.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForLeadWorkflowConfiguration));

				overview.Label = LabelConfiguration.TextOnly("Lead Enrollment Configuration Join Programs");
				// Null check before the "Tree" item is removed.
				if (overview.BottomToolbar != null) { overview.BottomToolbar.RemoveBy("Tree"); }

				overview.FocusPropertyName = FirstFocusableField(overview.Items);

				return overview;
			}
		}

		/// <summary>
		/// Add-form header for the workflow context, using the same Handlebars-style Title lookup
		/// on __view.
		/// </summary>
		[TemplateField]
		public string NewForLeadWorkflowConfigurationTemplate { get; } = @"<div class='tw-info-header'>Add Program to Lead Enrollment Configuration <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

		public virtual StateConfiguration NewForLeadWorkflowConfiguration
		{
			get
			{
				// Workflow-scoped copy of New with an icon-only label.
				StateConfiguration command = RunAdjustment(New);
				command.Command = "NEWFORLEADWORKFLOWCONFIGURATION";
				command.LayoutCommand = "NEWFORLEADWORKFLOWCONFIGURATIONFORM";
				command.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return command;
			}
		}

		public virtual LayoutConfiguration NewForLeadWorkflowConfigurationForm
		{
			get
			{
				// Add form for the workflow context. The workflow picker is removed because the
				// parent provides it.
				LayoutConfiguration newForm = RunAdjustment(NewForm);
                var parameters = new ParameterMap("LeadEnrollmentConfigurationJoinProgramTitle", "LeadEnrollmentConfigurationJoinProgramTitle");

                newForm.LayoutCommand = "NEWFORLEADWORKFLOWCONFIGURATIONFORM";

                newForm.Items.RemoveBy(nameof(LeadEnrollmentConfigurationJoinProgram.LeadWorkflowConfigurationID));

				newForm.Label.Text = $"Add Program to Lead Enrollment Configuration";

				// The header is placed first.
				newForm.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForLeadWorkflowConfigurationTemplate)));

				// Key field wrapped in a wide find-or-create fieldset, when the base form contains
				// it.
				newForm.Items.ReplaceBy(
					x => x.PropertyName == nameof(LeadEnrollmentConfigurationJoinProgramID),
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Lead Enrollment Configuration Join Program or create a new one..."),
						Layout = FieldSetLayout.Anchor95,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration
								.Auto(nameof(LeadEnrollmentConfigurationJoinProgramID))
								.WithSize(SizeConfiguration.Anchor95),
						}
					}
				);

				// Enter saves and starts another add.
				newForm.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
				newForm.TopToolbar.SetEnter(nameof(SaveNewAndNew));

				newForm.FocusPropertyName = FirstFocusableField(newForm.Items);

				return newForm;
			}
		}

		public virtual ActionConfiguration DeleteForLeadWorkflowConfiguration
		{
			get
			{
				// Workflow-scoped removal built from the adjusted Delete.
				ActionConfiguration command = RunAdjustment(Delete);
				command.Command = "DELETEFORLEADWORKFLOWCONFIGURATION";
				command.Label.Text = "Remove";

				return command;
			}
		}

		public virtual ViewLinkConfiguration EditForLeadWorkflowConfigurationForm
		{
			get
			{
				// Windowed configuration editor for the selected row.
				ViewLinkConfiguration config = new ViewLinkConfiguration();

				config.ViewName = typeof(LeadEnrollmentConfigurationView);
				config.Command = "EDIT";
				config.Label = LabelConfiguration.TextAndIcon("Edit Lead Enrollment Configuration", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.RequiredAndEnableOn();

				return config;
			}
		}

		public virtual ViewLinkConfiguration NewLeadEnrollmentConfigurationForLeadWorkflowConfiguration
		{
			get
			{
				// Opens LeadWorkflowConfigurationView's NEW command in a window with no parameters
				// passed.
				ViewLinkConfiguration config = new ViewLinkConfiguration();

                config.ViewName = typeof(LeadWorkflowConfigurationView);
				config.Command = "NEW";
				config.Label = LabelConfiguration.TextAndIcon("Create New Lead Enrollment Configuration", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.IgnoreParameters = new List<string>() { "*" };

				return config;
			}
		}
		#endregion

		#region ForProgram

		/// <summary>
		/// This method shows an overview of Lead Enrollment Configuration Join Programs belonging to a Program
		/// </summary>
		public virtual StateConfiguration ForProgram
		{
			get
			{
				// Program context: rows are loaded by ProgramID through App.GetByProgramID, so the
				// grid lists the configurations that include one program.
				StateConfiguration config = RunAdjustment(Grid);
				config.Command = "FORPROGRAM";
				config.LayoutCommand = "FORPROGRAMFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(LeadEnrollmentConfigurationJoinProgram.App), nameof(LeadEnrollmentConfigurationJoinProgram.App.GetByProgramID));
				config.OperatingOnTypeMatchPropertyName = nameof(LeadEnrollmentConfigurationJoinProgram.ProgramID);

                // Adds Program and LeadEnrollmentConfiguration to an existing list when missing.
                var types = config.OperatingOnTypes ?? new List<Type>();

                if (!types.Contains(typeof(Program)))
                    types.Add(typeof(Program));

                if (!types.Contains(typeof(LeadEnrollmentConfiguration)))
                    types.Add(typeof(LeadEnrollmentConfiguration));

                return config;
			}
		}

		/// <summary>
		/// This command shows an overview of Lead Enrollment Configuration Join Programs belonging to a Program
		/// </summary>
		public virtual LayoutConfiguration ForProgramForm
		{
			get
			{
				// Layout for the program context, matched through FORPROGRAMFORM.
				LayoutConfiguration overview = RunAdjustment(GridForm);
				overview.LayoutCommand = "FORPROGRAMFORM";

				overview.Items.ChangeBy(item => item is GridConfiguration,
					item =>
					{
						var grid = item as GridConfiguration;

						// All rows share the program, so its title column is dropped.
						grid.ColumnSetup.RemoveBy("ProgramTitle");

						// Menu delete runs the program-scoped "Remove", which takes the program
						// out of the selected configuration.
						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
						{
							x.PropertyName = nameof(DeleteForProgram);
							x.Title = "Remove";

							return x;
						});

						// Double-click opens the configuration window for the selected row.
						grid.DoubleClickPropertyName = nameof(EditForProgramForm);

						// The "Edit Program" entry is inserted after Edit, and only the original
						// Edit entry is retitled below.
						grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration() { PropertyName = nameof(EditForProgramForm), Title = "Edit Program" });

						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
						{
							x.Title = "Edit Relationship to Program";

							return x;
						});

						return grid;
					}
				);

				// Add button now opens the program-scoped form, which asks for a configuration.
				overview.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForProgram));

				// Default sort is applied only without an existing one.
				if (overview.InitialSort == null)
					AdjustGridSort(overview);

				// Configuration window action goes before Edit.
				overview.TopToolbar.InsertBefore(
					t => t.PropertyName == nameof(Edit),
					ToolbarItemConfiguration.Action(nameof(EditForProgramForm))
				);
				overview.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForProgram));

				// The label reads from the program's side: the configurations it belongs to.
				overview.Label = LabelConfiguration.TextOnly("Belongs to Lead Enrollment Configurations");
				// The bottom toolbar may be null.
				if (overview.BottomToolbar != null) { overview.BottomToolbar.RemoveBy("Tree"); }

				overview.FocusPropertyName = FirstFocusableField(overview.Items);

				return overview;
			}
		}

		/// <summary>
		/// Unlike the other headers, the parent Title is printed after "Add Program", because here
		/// the parent view is the program itself.
		/// </summary>
		[TemplateField]
		public string NewForProgramTemplate { get; } = @"<div class='tw-info-header'>Add Program <b>{{#with __view}}{{Title}}{{/with}}</b> to Lead Enrollment Configuration</div>";

		public virtual StateConfiguration NewForProgram
		{
			get
			{
				// Program-scoped copy of New with an icon-only label.
				StateConfiguration command = RunAdjustment(New);
				command.Command = "NEWFORPROGRAM";
				command.LayoutCommand = "NEWFORPROGRAMFORM";
				command.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return command;
			}
		}

		public virtual LayoutConfiguration NewForProgramForm
		{
			get
			{
				// Add form for a program parent. ProgramID is removed and the configuration picker
				// is wrapped, mirroring the configuration context.
				LayoutConfiguration newForm = RunAdjustment(NewForm);
                var parameters = new ParameterMap("Title", nameof(LeadEnrollmentConfigurationTitle));

                newForm.LayoutCommand = "NEWFORPROGRAMFORM";

                // The parent program supplies this value, so its picker is removed.
                newForm.Items.RemoveBy(nameof(LeadEnrollmentConfigurationJoinProgram.ProgramID));

				// The title is reversed to describe adding a configuration to the program.
				newForm.Label.Text = $"Add Lead Enrollment Configuration to Program";

				newForm.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForProgramTemplate)));

				// Wraps the configuration picker in a wide find-or-create fieldset, if the base
				// form has that field.
				newForm.Items.ReplaceBy(
					x => x.PropertyName == nameof(LeadEnrollmentConfigurationJoinProgram.LeadEnrollmentConfigurationID),
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Lead Enrollment Configuration or create a new one..."),
						Layout = FieldSetLayout.Anchor95,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration
								.Auto(nameof(LeadEnrollmentConfigurationJoinProgram.LeadEnrollmentConfigurationID))
								.WithSize(SizeConfiguration.Anchor95),
						}
					}
				);

				// Enter saves and reopens a blank add form.
				newForm.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
				newForm.TopToolbar.SetEnter(nameof(SaveNewAndNew));

				newForm.FocusPropertyName = FirstFocusableField(newForm.Items);

				return newForm;
			}
		}

		public virtual ActionConfiguration DeleteForProgram
		{
			get
			{
				// Program-scoped removal command.
				ActionConfiguration command = RunAdjustment(Delete);
				command.Command = "DELETEFORPROGRAM";
				command.Label.Text = "Remove";

				return command;
			}
		}

		public virtual ViewLinkConfiguration EditForProgramForm
		{
			get
			{
				// Windowed configuration editor, requiring a selected row.
				ViewLinkConfiguration config = new ViewLinkConfiguration();

				config.ViewName = typeof(LeadEnrollmentConfigurationView);
				config.Command = "EDIT";
				config.Label = LabelConfiguration.TextAndIcon("Edit Lead Enrollment Configuration", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.RequiredAndEnableOn();

				return config;
			}
		}

		public virtual ViewLinkConfiguration NewLeadEnrollmentConfigurationForProgram
		{
			get
			{
				// Opens ProgramView's NEW command in a window, with "*" telling it to pass no
				// parameters.
				ViewLinkConfiguration config = new ViewLinkConfiguration();

                config.ViewName = typeof(ProgramView);
				config.Command = "NEW";
				config.Label = LabelConfiguration.TextAndIcon("Create New Lead Enrollment Configuration", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.IgnoreParameters = new List<string>() { "*" };

				return config;
			}
		}
		#endregion

		#region ForMultiPartForm

		/// <summary>
		/// This method shows an overview of Lead Enrollment Configuration Join Programs belonging to a ApplicationMultiPartForm
		/// </summary>
		public virtual StateConfiguration ForMultiPartForm
		{
			get
			{
				// Multi-part form context, matching on ApplicationMultiPartFormID only; the
				// contract form field is not used for matching.
				StateConfiguration config = RunAdjustment(Grid);
				config.Command = "FORMULTIPARTFORM";
				config.LayoutCommand = "FORMULTIPARTFORMFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(LeadEnrollmentConfigurationJoinProgram.App), nameof(LeadEnrollmentConfigurationJoinProgram.App.GetByApplicationMultiPartFormID));
				config.OperatingOnTypeMatchPropertyName = nameof(LeadEnrollmentConfigurationJoinProgram.ApplicationMultiPartFormID);

                // Related types are added to an existing list once each.
                var types = config.OperatingOnTypes ?? new List<Type>();

                if (!types.Contains(typeof(Program)))
                    types.Add(typeof(Program));

                if (!types.Contains(typeof(LeadEnrollmentConfiguration)))
                    types.Add(typeof(LeadEnrollmentConfiguration));

                return config;
			}
		}

		/// <summary>
		/// This command shows an overview of Lead Enrollment Configuration Join Programs belonging to a ApplicationMultiPartForm
		/// </summary>
		public virtual LayoutConfiguration ForMultiPartFormForm
		{
			get
			{
				// Layout paired with ForMultiPartForm through the FORMULTIPARTFORMFORM string.
				LayoutConfiguration overview = RunAdjustment(GridForm);
				overview.LayoutCommand = "FORMULTIPARTFORMFORM";

				overview.Items.ChangeBy(item => item is GridConfiguration,
					item =>
					{
						var grid = item as GridConfiguration;

						// All rows share the application form, so its title column is dropped.
						grid.ColumnSetup.RemoveBy("ApplicationMultiPartFormTitle");

						// Menu delete becomes the multi-part-form-scoped "Remove".
						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
						{
							x.PropertyName = nameof(DeleteForMultiPartForm);
							x.Title = "Remove";

							return x;
						});

						// Double-click opens the configuration window.
						grid.DoubleClickPropertyName = nameof(EditForMultiPartFormForm);

						// Adds the window entry beside Edit first; the retitle that follows
						// matches only the original Edit entry.
						grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration() { PropertyName = nameof(EditForMultiPartFormForm), Title = "Edit Program" });

						grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
						{
							x.Title = "Edit Relationship to Program";

							return x;
						});

						return grid;
					}
				);

				// Add button now opens the multi-part-form-scoped form.
				overview.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForMultiPartForm));

				// Default sort is used only when GridForm set none.
				if (overview.InitialSort == null)
					AdjustGridSort(overview);

				// Window action goes just before Edit on the toolbar.
				overview.TopToolbar.InsertBefore(
					t => t.PropertyName == nameof(Edit),
					ToolbarItemConfiguration.Action(nameof(EditForMultiPartFormForm))
				);
				overview.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForMultiPartForm));

				overview.Label = LabelConfiguration.TextOnly("Lead Enrollment Configuration Join Programs");
				// The bottom toolbar may be absent.
				if (overview.BottomToolbar != null) { overview.BottomToolbar.RemoveBy("Tree"); }

				overview.FocusPropertyName = FirstFocusableField(overview.Items);

				return overview;
			}
		}

		/// <summary>
		/// Add-form header for the multi-part form context, printing the parent view's Title
		/// through the Handlebars-style block.
		/// </summary>
		[TemplateField]
		public string NewForMultiPartFormTemplate { get; } = @"<div class='tw-info-header'>Add Program to Lead Enrollment Configuration <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

		public virtual StateConfiguration NewForMultiPartForm
		{
			get
			{
				// Multi-part-form-scoped copy of New with an icon-only label.
				StateConfiguration command = RunAdjustment(New);
				command.Command = "NEWFORMULTIPARTFORM";
				command.LayoutCommand = "NEWFORMULTIPARTFORMFORM";
				command.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return command;
			}
		}

		public virtual LayoutConfiguration NewForMultiPartFormForm
		{
			get
			{
				// Add form for the multi-part form context. The application form picker is removed
				// because the parent fills it.
				LayoutConfiguration newForm = RunAdjustment(NewForm);
                var parameters = new ParameterMap("LeadEnrollmentConfigurationJoinProgramTitle", "LeadEnrollmentConfigurationJoinProgramTitle");

                newForm.LayoutCommand = "NEWFORMULTIPARTFORMFORM";

                newForm.Items.RemoveBy(nameof(LeadEnrollmentConfigurationJoinProgram.ApplicationMultiPartFormID));

				newForm.Label.Text = $"Add Program to Lead Enrollment Configuration";

				// The header goes first.
				newForm.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForMultiPartFormTemplate)));

				// Wraps the key field in a wide find-or-create fieldset, when the base form has
				// that item.
				newForm.Items.ReplaceBy(
					x => x.PropertyName == nameof(LeadEnrollmentConfigurationJoinProgramID),
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Find an existing Lead Enrollment Configuration Join Program or create a new one..."),
						Layout = FieldSetLayout.Anchor95,
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration
								.Auto(nameof(LeadEnrollmentConfigurationJoinProgramID))
								.WithSize(SizeConfiguration.Anchor95),
						}
					}
				);

				// Save-and-new replaces save-and-continue and takes the Enter key.
				newForm.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
				newForm.TopToolbar.SetEnter(nameof(SaveNewAndNew));

				newForm.FocusPropertyName = FirstFocusableField(newForm.Items);

				return newForm;
			}
		}

		public virtual ActionConfiguration DeleteForMultiPartForm
		{
			get
			{
				// Multi-part-form-scoped removal built from the adjusted Delete.
				ActionConfiguration command = RunAdjustment(Delete);
				command.Command = "DELETEFORMULTIPARTFORM";
				command.Label.Text = "Remove";

				return command;
			}
		}

		public virtual ViewLinkConfiguration EditForMultiPartFormForm
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();

				// Opens the configuration editor in a window for the selected row.
				config.ViewName = typeof(LeadEnrollmentConfigurationView);
				config.Command = "EDIT";
				config.Label = LabelConfiguration.TextAndIcon("Edit Lead Enrollment Configuration", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.RequiredAndEnableOn();

				return config;
			}
		}

		public virtual ViewLinkConfiguration NewLeadEnrollmentConfigurationForMultiPartForm
		{
			get
			{
				ViewLinkConfiguration config = new ViewLinkConfiguration();

                // Opens MultiPartFormView's NEW command in a window with no parameters passed.
                config.ViewName = typeof(MultiPartFormView);
				config.Command = "NEW";
				config.Label = LabelConfiguration.TextAndIcon("Create New Lead Enrollment Configuration", "tw-icon-edit");
				config.Launch = LaunchConfiguration.Window;
				config.IgnoreParameters = new List<string>() { "*" };

				return config;
			}
		}
		#endregion
		#endregion

		#region Grid
		/// <summary>
		/// Full column set: each foreign key is listed with its title column followed by its key at
		/// size 0, so the key travels with the row beside the readable text. Columns with no size
		/// argument use FastColumnList's default.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList columns = new FastColumnList();

				columns.Add("LeadEnrollmentConfigurationJoinProgramID", 0);
				columns.Add("LeadEnrollmentConfigurationTitle");
				columns.Add("LeadEnrollmentConfigurationID", 0);
				columns.Add("ProgramTitle");
				columns.Add("ProgramID", 0);
				columns.Add("LeadWorkflowConfigurationTitle");
				columns.Add("LeadWorkflowConfigurationID", 0);
				columns.Add("InquiryMetaDataGroupTitle");
				columns.Add("InquiryMetaDataGroupID", 0);
				columns.Add("ApplicationMetaDataGroupTitle");
				columns.Add("ApplicationMetaDataGroupID", 0);
				columns.Add("ApplicationMultiPartFormTitle");
				columns.Add("ApplicationMultiPartFormID", 0);
				columns.Add("ContractMultiPartFormTitle");
				columns.Add("ContractMultiPartFormID", 0);
				columns.Add("ClassSizeGuestimate");
				columns.Add("ClassSizeIdealOverride");
				columns.Add("ClassSizeMaxOverride");
				// Given a wide fixed size of 198, unlike its neighbours, which take the default.
				columns.Add("NonCompetitiveOverride", 198);
				columns.Add("ApplicationDueDateOverride");
				columns.Add("EnrollmentContractDueDateOverride");
				columns.Add("ReenrollmentContractDueDateOverride");
				columns.Add("TuitionInsuranceDueDateOverride", 120);
				columns.Add("SuccessTemplateTitle");
				columns.Add("SuccessTemplateID", 0);
				columns.Add("Active", 54);
				columns.Add("LeadMetaDataGroupTitle");
				columns.Add("LeadMetaDataGroupID", 0);

				return columns;
			}
		}

		public override string GridLabelText
		{
			get
			{
				return $"Lead Enrollment Configuration Join Programs";
			}
		}
		/// <summary>
		/// Default ordering for the full grid: ascending by configuration title. The context
		/// layouts keep any sort already set and fall back to AdjustGridSort only when none exists.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy()
				{
					PropertyName = nameof(LeadEnrollmentConfigurationTitle),
					Direction = SortDirection.Ascending
				};
			}
		}

		/// <summary>
		/// Takes the base toolbar and adds an active-status filter picklist after the item matched
		/// as a separator. The picklist filters the Active property as a string value using
		/// ActiveColumnFilter's choices.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			List<ToolbarItemConfiguration> config = base.GridTopToolbar();

			config.InsertAfter(
				t => t.Type == ToolbarItemType.Separator,
				
				ToolbarItemConfiguration.Picklist(
					picklistype: typeof(ActiveColumnFilter),
					propertyname: nameof(Active),
					property_type: PrimitiveType.String,
					label: "By Active Status",
					width: 120
				)
			);

			return config;
		}
		#endregion

		#region EditForm

		/// <summary>
		/// Edit window title. The doubled and trailing spaces are part of the returned text.
		/// </summary>
		public override string EditFormTitle
		{
			get
			{
				return $"Edit  Program to Lead Enrollment Configuration ";
			}
		}

		/// <summary>
		/// Header for the edit form. Because the string is interpolated, each quadruple brace
		/// becomes a double brace: "{{{{ProgramTitle}}}}" reaches the client as "{{ProgramTitle}}",
		/// a placeholder filled from the record's data.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit
		{
			get
			{
				return $@"<div style='padding: 10px;'>Program :&nbsp;&nbsp;<b>{{{{ProgramTitle}}}}</b><br/><br/>Lead Enrollment Configuration:&nbsp;&nbsp;<b>{{{{LeadEnrollmentConfigurationTitle}}}}</b></div>";
			}
		}

		/// <summary>
		/// Edit layout built from the new-form layout with a header and navigation buttons on top.
		/// The two key pickers are removed, since their titles are shown in the header.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// An OverrideNewFormItems value wins when set; otherwise the fixed layout from
				// AdjustNewFormItems is used, whatever NewFormFields holds.
				List<LayoutFieldConfiguration> fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// A 70-high row with two buttons that open the Program and
				// LeadEnrollmentConfiguration windows. Each button needs a selection, and the
				// first record is selected automatically so the buttons work on the record being
				// edited.
				fields.InsertAt(0,
					ContainerConfiguration.Horizontal(
						SizeConfiguration.Anchor95AndHeight(70),
						new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.Button(nameof(EditForProgramForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
							FieldConfiguration.Button(nameof(EditForLeadEnrollmentConfigurationForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
						}
					)
				);

				// Inserted at position 0 after the button row, so the final order is header
				// template, button row, then the form fields.
				fields.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));

				// The program and configuration cannot be changed here; the header shows them and
				// the buttons open them.
				fields.RemoveBy(nameof(ProgramID));
				fields.RemoveBy(nameof(LeadEnrollmentConfigurationID));
				// Adds the modifiable fieldset at the end, tied to the primary key.
				fields.Add(GetModifiableFieldset(nameof(LeadEnrollmentConfigurationJoinProgramID)));
				
				return fields;
			}
		}

		/// <summary>
		/// Hidden data sent with the edit form: this class's NewFormAdditionalDataFields, plus the
		/// audit fields and every foreign-key title. Each Contains check stops a name from
		/// appearing twice. Starting from the one primary key entry, the result has 14 names: 1
		/// key, 4 audit fields and 9 titles.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Converted to a list so names can be added; the final array is rebuilt from that
				// list.
				string[] addFields = NewFormAdditionalDataFields;
				var fields = addFields.ToList();

				// Audit fields are sent so the disabled Created, CreatedBy, Modified and
				// ModifiedBy values are present on edit.
				if (!fields.Contains(nameof(Created))) fields.Add(nameof(Created));
				if (!fields.Contains(nameof(CreatedBy))) fields.Add(nameof(CreatedBy));
				if (!fields.Contains(nameof(Modified))) fields.Add(nameof(Modified));
				if (!fields.Contains(nameof(ModifiedBy))) fields.Add(nameof(ModifiedBy));

				// Title fields are sent so the header placeholders and the picklists have display
				// text without a separate lookup.
				if (!fields.Contains(nameof(LeadEnrollmentConfigurationTitle))) fields.Add(nameof(LeadEnrollmentConfigurationTitle));
				if (!fields.Contains(nameof(ProgramTitle))) fields.Add(nameof(ProgramTitle));
				if (!fields.Contains(nameof(LeadWorkflowConfigurationTitle))) fields.Add(nameof(LeadWorkflowConfigurationTitle));
				if (!fields.Contains(nameof(InquiryMetaDataGroupTitle))) fields.Add(nameof(InquiryMetaDataGroupTitle));
				if (!fields.Contains(nameof(ApplicationMetaDataGroupTitle))) fields.Add(nameof(ApplicationMetaDataGroupTitle));
				if (!fields.Contains(nameof(ApplicationMultiPartFormTitle))) fields.Add(nameof(ApplicationMultiPartFormTitle));
				if (!fields.Contains(nameof(ContractMultiPartFormTitle))) fields.Add(nameof(ContractMultiPartFormTitle));
				if (!fields.Contains(nameof(SuccessTemplateTitle))) fields.Add(nameof(SuccessTemplateTitle));
				if (!fields.Contains(nameof(LeadMetaDataGroupTitle))) fields.Add(nameof(LeadMetaDataGroupTitle));

				addFields = fields.ToArray();
				return addFields;
			}
		}
		#endregion

		#region NewForm

		/// <summary>
		/// Add window title, with the same extra spaces as the edit title.
		/// </summary>
		public override string NewFormTitle
		{
			get
			{
				return $"Add  Program to Lead Enrollment Configuration ";
			}
		}

		/// <summary>
		/// Field list for the new form in declaration order. AdjustNewFormItems ignores this list,
		/// so it only matters to code that reads NewFormFields directly.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto(nameof(LeadEnrollmentConfigurationID)),
					FieldConfiguration.Auto(nameof(ProgramID)),
					FieldConfiguration.Auto(nameof(LeadWorkflowConfigurationID)),
					FieldConfiguration.Auto(nameof(InquiryMetaDataGroupID)),
					FieldConfiguration.Auto(nameof(ApplicationMetaDataGroupID)),
					FieldConfiguration.Auto(nameof(ApplicationMultiPartFormID)),
					FieldConfiguration.Auto(nameof(ContractMultiPartFormID)),
					FieldConfiguration.Auto(nameof(ClassSizeGuestimate)),
					FieldConfiguration.Auto(nameof(ClassSizeIdealOverride)),
					FieldConfiguration.Auto(nameof(ClassSizeMaxOverride)),
					FieldConfiguration.Auto(nameof(NonCompetitiveOverride)),
					FieldConfiguration.Auto(nameof(ApplicationDueDateOverride)),
					FieldConfiguration.Auto(nameof(EnrollmentContractDueDateOverride)),
					FieldConfiguration.Auto(nameof(ReenrollmentContractDueDateOverride)),
					FieldConfiguration.Auto(nameof(TuitionInsuranceDueDateOverride)),
					FieldConfiguration.Auto(nameof(SuccessTemplateID)),
					FieldConfiguration.Auto(nameof(Active)),
					FieldConfiguration.Auto(nameof(LeadMetaDataGroupID))
				};
			}
		}

		/// <summary>
		/// Only the primary key is sent as hidden data on a new form; EditFormAdditionalDataFields
		/// extends this array.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[]
				{
					nameof(LeadEnrollmentConfigurationJoinProgramID),
				};
			}
		}
		#endregion

		#region DeleteForm

		/// <summary>
		/// Every delete action shows "Remove" with the remove icon.
		/// </summary>
		public override LabelConfiguration DeleteLabel => LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");

		/// <summary>
		/// Base delete action with a "Removing..." mask while it runs. Each context's Delete copy
		/// is built from this property, so all of them get the mask.
		/// </summary>
		public override ActionConfiguration Delete
		{
			get
			{
				ActionConfiguration action = base.Delete;

				action.Mask = "Removing...";

				return action;
			}
		}

		#endregion
	}
}
