/*
 * Defines the admin screens for multi-page form records: the list grid, the "add" form and the
 * edit form, with a copy action and a grid filter by system class. The base class builds each
 * layout from the field, column and tab properties declared here, and the Adjust overrides then
 * reshape those layouts. Before the edit form opens, EditMethodConfiguration counts the form's
 * existing instances and builds a warning text. That text and a flag are stored as data fields,
 * and AdjustEditForm places the text in a container that reacts to the flag. AdjustEditForm also
 * takes the tab group built by EditFormFields, edits it, and keeps it as the last item of the
 * rebuilt layout.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Platform.Application.ClientSettings;
using Lib = Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie this view to the MultiPartForm entity, its Full and App types, the
    /// tw_MultiPartForm data row and a Guid key, which matches the MultiPartFormID primary key
    /// below.
    /// </summary>
    public class MultiPartFormView : CrudViewBaseSimple<MultiPartForm, MultiPartForm.Full, MultiPartForm.App, Data.tw_MultiPartForm, Guid>
    {
        /// <summary>The MultiPartForm records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.MultiPartForm.App), "GetBySystemClassID"));

        /// <summary>
        /// Each read creates a new MultiPartForm just to call GetSystemClassId. The value is sent
        /// to the edit form through the DataFields list in AdjustEditForm.
        /// </summary>
        [DataField]
        public int MultiPartFormSystemClassID
        {
            get
            {
                return new MultiPartForm().GetSystemClassId();
            }
        }

        /// <summary>
        /// Configures a "COPY" command that runs MultiPartForm.App.Copy and operates on
        /// MultiPartForm rows. A selected row is required before it is enabled. AdjustGridForm adds
        /// it to the toolbar under the name "Copy", which is this property's name.
        /// </summary>
        public ActionConfiguration Copy
        {
            get
            {
                var action = new ActionConfiguration
                {
                    Command = "COPY",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.MethodInvoke(typeof(MultiPartForm.App), "Copy"),
                    Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(MultiPartForm) }
                };

                return action;
            }
        }

        /// <summary>
        /// Holds the warning text built in EditMethodConfiguration. An empty string means the form
        /// has no instances yet.
        /// </summary>
        [DataField]
        public string WarningMessageForEditForm { get; set; }

        /// <summary>
        /// Set from the warning text on each edit load. The edit layout's warning container watches
        /// this property through its data-aware configuration.
        /// </summary>
        [DataField]
        public bool HasWarningMessage { get; set; }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // The toolbar items appear in the order they are added: the copy action first, then
            // the filter picklist.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Copy"));

            // Adds a 200-wide picklist that filters the grid by the integer SystemClassID column.
            // Its choices come from MultiPartFormSystemClassesPickList, the same picklist
            // attribute that SystemClassID carries.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(MultiPartFormSystemClassesPickList), "SystemClassID", PrimitiveType.Int, "By Form For", 200));

            layout.Label = LabelConfiguration.TextOnly("Multi-Page Forms");

            return layout;
        }

        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod((p) =>
                {
                    // A missing or null "MultiPartFormID" falls back to Guid.Empty, so .Value does
                    // not run on an empty nullable.
                    var id = p.GetValueOr<Guid?>("MultiPartFormID", Guid.Empty).Value;
                    var instances = MultiPartFormInstance.App.GetByMultiPartFormID(id).ToList();
                    var warningMsg = "";
                    // Reads this view's SystemClassID property and looks up its nice name.
                    // GetNiceName is called twice, and an empty or null result falls back to
                    // "Multi-Page Form".
                    var formTypeText = !string.IsNullOrEmpty(SystemClass.App.GetNiceName(SystemClassID)) ? SystemClass.App.GetNiceName(SystemClassID) : "Multi-Page Form";

                    // With no instances the warning stays empty, and HasWarningMessage becomes
                    // false below.
                    if (instances.Count > 0)
                    {
                        // Counts rest on string fields. Started means StartedOn is non-empty,
                        // completed means CompletedOn is non-empty, and incomplete means started
                        // with neither CompletedOn nor CanceledOn set.
                        var started = instances.Where((x) => !string.IsNullOrEmpty(x.StartedOn));
                        var completed = instances.Where((x) => !string.IsNullOrEmpty(x.CompletedOn));
                        var incomplete = started.Where((x) => string.IsNullOrEmpty(x.CompletedOn) && string.IsNullOrEmpty(x.CanceledOn));

                        var startedCount = started.Count();
                        var completedCount = completed.Count();

                        // Takes the latest CompletedOn string in descending order and converts it
                        // with ToDateTime. It is only printed when there is no incomplete instance
                        // but at least one completed one.
                        var mostRecentSubmission = completed.OrderByDescending((x) => x.CompletedOn).Select((x) => x.CompletedOn).FirstOrDefault().ToDateTime();
                        // Takes the Modified value of the most recently changed incomplete
                        // instance and passes it through NormalizeToClientTimezone before it is
                        // formatted with date and time.
                        var mostRecentWorkedOn = incomplete.OrderByDescending((x) => x.Modified).Select((x) => x.Modified).FirstOrDefault().NormalizeToClientTimezone();

                        // Worked example: 5 instances, 3 started, 2 of those completed, none
                        // canceled. Counts give 5 "people", "2 have completed it" and 3 − 2 = 1
                        // "others have begun". The single incomplete instance selects the "worked
                        // on" sentence over the submission date. With one instance the word is
                        // "person". The started and completed clauses are left out when their
                        // counts are zero.
                        warningMsg = $"BE CAREFUL!!!\r\nThis {formTypeText} has been sent to approximately {instances.Count} {(instances.Count == 1 ? "person" : "people")}{(completedCount > 0 ? ", " + completedCount + " have completed it" : "")}{(startedCount > 0 ? ", " + (startedCount - completedCount) + " others have begun to fill it out but have not completed it" : "")}.\r\n\r\nIf you make changes to it now, everyone who has not completed it will be affected and will now see an edited {formTypeText}.{(incomplete.Count() > 0 ? "\r\nThe most recent form this will affect was worked on by a user on:\r\n" + mostRecentWorkedOn.ToString("MMMM, d, yyyy h:mm tt") + "." : (completed.Count() > 0 ? "\r\nThe most recent submission was made on:\r\n" + mostRecentSubmission.ToString("MMMM, d, yyyy") + "." : ""))}\r\n\r\nWe strongly advise contacting support@helpdesk.example before making changes.";
                    }
                    // The text is also added when empty, so the template field always has a value
                    // to render.
                    p.Add("WarningMessageForEditForm", warningMsg);
                    // The assignment sets the view's own HasWarningMessage property and also
                    // stores the same boolean in the parameters.
                    p.Add("HasWarningMessage", HasWarningMessage = !string.IsNullOrEmpty(warningMsg));
                    // Supplies the value that the Alerts subview map in AdjustEditForm forwards as
                    // ParentSystemClassID.
                    p["MultiPartFormSystemClassID"] = new MultiPartForm().GetSystemClassId();

                    // The returned parameters are the data the edit form loads with.
                    return p;
                });
            }
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // These three values are computed rather than columns. Listing them as data fields
            // carries them to the client for the warning template, its visibility switch and the
            // Alerts subview map.
            layout.DataFields.AddRange(new string[] { "WarningMessageForEditForm", "HasWarningMessage", "MultiPartFormSystemClassID" });
            // Removes the join-program tab that EditFormFields adds.
            layout.Items.RemoveTab(typeof(LeadEnrollmentConfigurationJoinProgramView));
            // GetIndexBy returns a nullable index, so the "Extended Care Sessions" item is removed
            // only when it is found.
            var extendedCareIndex = layout.Items.GetFirstTabs().Items.GetIndexBy(x => x.Label.Text == "Extended Care Sessions");
            if (extendedCareIndex != null) layout.Items.GetFirstTabs().Items.RemoveAt(extendedCareIndex.Value);
            // Renames the subview tabs that EditFormFields adds under longer labels.
            layout.Items.ChangeTabTitle(typeof(MultiPartFormPageView), "Pages");
            layout.Items.ChangeTabTitle(typeof(MultiPartFormRequestBatchView), "Request Batches");
            layout.Items.ChangeTabTitle(typeof(MultiPartFormInstanceView), "Submissions");

            layout.Label = LabelConfiguration.TextOnly("Edit Multi-Page Form");
            var firstTab = layout.Items.GetFirstTabs();
            // Inserts Alerts as the second tab in the group, run with command "FORPARENT". The
            // form's key is mapped to ParentID and its system class to ParentSystemClassID. This
            // must happen before Items is replaced, because firstTab is taken from the old item
            // list.
            firstTab.Items.InsertAt(1, SubviewConfiguration.Simple("Alerts", typeof(AlertView), "FORPARENT").WithMap(new ParameterMap("MultiPartFormID", "ParentID").AddTo("MultiPartFormSystemClassID", "ParentSystemClassID")));

            // Replaces the whole field list. Any field from EditFormFields outside the tab group
            // is dropped. The edited tab group survives only because firstTab is added back as the
            // last item.
            layout.Items = new List<LayoutFieldConfiguration>
                {
                    new Horizontal
                    {
                        // Renders the warning text through a template. The data-aware setting
                        // applies a container change when HasWarningMessage is false, which ties
                        // the box to an empty warning.
                        FieldConfiguration.TemplateField("{{WarningMessageForEditForm}}").WithCssClass("tw-warning-message-wrapper")
                    }.WithDataAwareness(new DataAwareChangeConfiguration {  PropertyName = "HasWarningMessage", Value = false, Type = DataAwareChangeTypeEnum.Container }),
                    new Horizontal
                    {
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("SystemClassID").WithTemplate("{{SystemClassTitle}}")
                    },
                    FieldConfiguration.CheckBox("RequireSignature").WithLabel(LabelConfiguration.TextOnly("Require Signature<br />(Note: specific signature requirements in each Lead Contract may override this setting)")),
                    new Horizontal
                    {
                        FieldConfiguration.Auto("SignaturesAllowed"),
                        FieldConfiguration.Auto("PaymentsAllowed")
                    },
                    FieldConfiguration.RadioGroup("ShowLogo", null, new RadioGroupConfiguration { Items = new MPFReportShowChoicesPickList().GetItems(null) }),
                    FieldConfiguration.RadioGroup("ShowAddress", null, new RadioGroupConfiguration { Items = new MPFReportShowChoicesPickList().GetItems(null) }),
                    new Horizontal
                    {
                        FieldConfiguration.Auto("ShowPageNumbers"),
                        FieldConfiguration.Auto("IncludeWatermark")
                    },
                	new Horizontal
                	{
                		FieldConfiguration.Auto("ShowHelpUsCoverCosts")
                	},
                    firstTab
                };

            return layout;
        }

        /// <summary>
        /// Builds the add layout without the warning row, the computed fields or any tabs, since a
        /// new record has no instances or related rows. SystemClassID keeps its default display
        /// here, not the title template.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.Label = LabelConfiguration.TextOnly("Add Multi-Page Form");

            layout.Items = new List<LayoutFieldConfiguration>
                {
                    new Horizontal
                    {
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("SystemClassID")
                    },
 					FieldConfiguration.CheckBox("RequireSignature").WithLabel(LabelConfiguration.TextOnly("Require Signature<br />(Note: specific signature requirements in each Lead Contract may override this setting)")),
					new Horizontal
					{
						FieldConfiguration.Auto("SignaturesAllowed"),
						FieldConfiguration.Auto("PaymentsAllowed")
					},
					FieldConfiguration.RadioGroup("ShowLogo", null, new RadioGroupConfiguration { Items = new MPFReportShowChoicesPickList().GetItems(null) }),
					FieldConfiguration.RadioGroup("ShowAddress", null, new RadioGroupConfiguration { Items = new MPFReportShowChoicesPickList().GetItems(null) }),
					new Horizontal
					{
					    FieldConfiguration.Auto("ShowPageNumbers"),
					    FieldConfiguration.Auto("IncludeWatermark")
					},
					new Horizontal
					{
					    FieldConfiguration.Auto("ShowHelpUsCoverCosts")
					}
				};

            return layout;
        }

        /// <summary>
        /// A new UUID is generated as the key when the record is created. The field is hidden and
        /// disabled, so users never enter or change it.
        /// </summary>
        [Lib.Application.PrimaryKey]
        [Lib.Application.NewValue(Lib.Application.NewValue.SpecialValue.UUID)]
        [Lib.Application.IsRequired]
        [NiceName("Multi-Page Form")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid MultiPartFormID { get; set; }

        [Lib.Application.IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [Lib.Application.StringLength(100)]
        [Lib.Application.NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Stores the integer key of a SystemClass row. The foreign-key attribute names that row's
        /// Title as the display text and SystemClassTitle as the property that carries it.
        /// </summary>
        [MultiPartFormSystemClassesPickList]
        [Lib.Application.ForeignKey(typeof(SystemClass), "Title", "SystemClassTitle", "Form Used For")]
        [Lib.Application.IsRequired]
        [NiceName("Form Used For", "<ul> <li><strong>Enrollments:</strong> Collects data about a <em>student enrolled in the school</em>. Primarily used to send to parents of students to provide information about their child. Sample information collected by this form: a student's emergency contacts, a student's health records, documents to be stored in a student's record. If you intend to collect information about a student, select 'Enrollments' as your MPF form.</li><li><strong>People:</strong> Collects data about a <em>person</em> themself. Primarily used to send directly to parents, volunteers, students, donors and others to provide information about <em>themselves</em>. This form is <em>NOT</em> meant to be sent to a person to fill out information about someone else (e.g., their child). Sample information collected by this form: a person's contact information (address, email, phone, etc.), a person's health records, a person's volunteering preferences, etc. If you intend to collect information about a person themself, select 'People' as your MPF form.</li><li><strong>Lead Applications:</strong> Used for online applications. It can be filled out by the parent of a student or by the student self-applicant themself during the admissions process.</li><li><strong>Lead Contracts:</strong> Used for online enrollment contracts. It can be filled out by the parent of a student or by the student self-applicant themself during the enrollment process. Contract forms may contain fees and tuition costs that can be collected online .</li></ul>")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int SystemClassID { get; set; }

        /// <summary>
        /// Carries the display text named by the foreign-key attribute on SystemClassID. The edit
        /// form receives it through EditFormAdditionalDataFields and shows it in the SystemClassID
        /// template.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Form Used For")]
        public string SystemClassTitle { get; set; }

        /// <summary>
        /// New forms start with a signature required.
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Require Signature")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [Lib.Application.NewValue(true)]
        public virtual bool RequireSignature { get; set; }

        /// <summary>
        /// Stored as text of up to 50 characters, limited by its picklist, and defaults to "Any".
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Signatures Allowed", "Check the box next to 'Require Signature' if you wish to require a signature for submission of the form. Then, in the drop-down field labeled 'Signatures Allowed' select the type of signature you allow: (A) the 'eSignature' option will require an electronic signature where the user types in their name into a field at the end of the form, (B) the 'Offline' option will require that the user print out the form, physically sign it and then mail it with their signature(s) to your institution (don't worry, you'll still have the digital version of the form so you won't have to re-enter any data that the user already entered), (C) the 'Any' option allows either form of signature to fulfill the signature requirement.<br /><br />NOTE: When a user submits an electronic signature, the following message will appear above the signature box (this message cannot be edited):<br />\"By my signature below, I certify the information I provided on and in connection with this form is true, accurate and complete. I also certify that I have reviewed all policies set forth in this form and agree to them.\"")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [Lib.Application.StringLength(50)]
        [Lib.Application.NewValue("Any")]
        [MultiPartFormsSignaturesAllowedPickList]
        public virtual string SignaturesAllowed { get; set; }

        /// <summary>
        /// Same shape as SignaturesAllowed: up to 50 characters, picklist-limited, default "Any".
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Payments Allowed", "If you will not require any payment for any reason upon submission of the form, you may ignore the 'Payments Allowed' field. If you will be requiring some kind of payment upon submission of this form (e.g., application fee, field trip fee, tuition deposit, etc.) then you may select the type of payment allowed. Some payment options (Credit Card and eCheck) require an Authorize.net payment gateway account. If you would like to accept such kinds of payments and have not set up an account with Authorize.net, contact support@helpdesk.example for further assistance.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [Lib.Application.StringLength(50)]
        [Lib.Application.NewValue("Any")]
        [MultiPartFormsPaymentsAllowedPickList]
        public virtual string PaymentsAllowed { get; set; }

        /// <summary>
        /// Set to the current time when the record is created. It is disabled, so the forms show it
        /// but users cannot edit it.
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Lib.Application.NewValue(Lib.Application.NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Has the same new-record default as Created; both are shown read-only.
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [Lib.Application.NewValue(Lib.Application.NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Defaults to "None". Both form layouts render it as a radio group whose items come from
        /// MPFReportShowChoicesPickList.
        /// </summary>
        [NiceName("Show Logo")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [Lib.Application.StringLength(50)]
        [Lib.Application.NewValue("None")]
        public virtual string ShowLogo { get; set; }

        /// <summary>
        /// Uses the same default and the same radio-group choices as ShowLogo.
        /// </summary>
        [NiceName("Show Address")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [Lib.Application.StringLength(50)]
        [Lib.Application.NewValue("None")]
        public virtual string ShowAddress { get; set; }

        [Lib.Application.IsRequired]
        [NiceName("Show Page Numbers")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [Lib.Application.NewValue(false)]
        public virtual bool ShowPageNumbers { get; set; }

        [Lib.Application.IsRequired]
        [NiceName("Include Watermark")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [Lib.Application.NewValue(false)]
        public virtual bool IncludeWatermark { get; set; }

        /// <summary>
        /// Defaults to off for new forms.
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Enable 'Help Us Cover Costs' Option", "When you accept online payments, your nonprofit pays a small fee to Authorize.net to process that transaction (typically, between 0.75% for ACH/eCheck and 2.9% + $0.30/transaction for credit cards). By enabling 'Help Us Cover Costs,' you can offer the payer the option of covering the minor added fee of processing their online payment in the form of a small one-time donation to your organization that is added to their subtotal. You can easily adjust the percentage added from your JalmeVo 'Client Settings > Multi-Page Forms' tab or turn the feature off altogether by leaving this box unchecked. This benefits both you and the payer: your organization recoups processing costs while the payer is assured that 100% of their intended payment goes to a cause they support. (Note: these small one-time additional payments to cover fees will be treated like any other actual donations to your organization and will use the donation template settings you select in 'Client Settings > Donations' to determine the campaign of the donation, the confirmation emails the donor receives, etc.)")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [Lib.Application.NewValue(false)]
        public virtual bool ShowHelpUsCoverCosts { get; set; }

        /// <summary>
        /// Columns appear in the order added. The two key columns are listed with width 0, so their
        /// values stay in the grid data next to their display columns.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var l = new FastColumnList();
                l.Add("Title", 240);
                l.Add("MultiPartFormID", 0);
                l.Add("SystemClassTitle", 120);
                l.Add("SystemClassID", 0);
                l.Add("RequireSignature", 144);
                l.Add("SignaturesAllowed", 120);
                l.Add("PaymentsAllowed", 120);
                l.Add("ShowLogo", 120);
                l.Add("ShowAddress", 120);
                l.Add("ShowPageNumbers", 135);
                l.Add("IncludeWatermark", 144);
                l.Add("ShowHelpUsCoverCosts", 180);
                return l;
            }
        }
        public override string GridLabelText { get { return "Multi Part Forms"; } }
        /// <summary>
        /// The grid opens sorted by Title in ascending order.
        /// </summary>
        public override Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Lib.Linq.SortBy { PropertyName = "Title", Direction = Lib.Linq.SortDirection.Ascending };
            }
        }
	    public override string EditFormTitle { get { return "Edit Multi Part Form: {{Title}}"; } }
	    /// <summary>
	    /// Starts from OverrideNewFormItems when it is set, otherwise from the adjusted
	    /// NewFormFields. It then appends one tab group of related subviews, each run with the
	    /// "FORMULTIPARTFORM" command. AdjustEditForm later renames, removes and inserts tabs in
	    /// this group.
	    /// </summary>
	    public override List<LayoutFieldConfiguration> EditFormFields
	    {
	   		get 
	    	{
				var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// The two join-program subviews differ only in how MultiPartFormID is mapped: one
				// to ApplicationMultiPartFormID and the other to ContractMultiPartFormID.
				items.Add
				(
					new TabConfiguration
					{
					    Size = SizeConfiguration.Anchor95AndHeight(400),
					    Items = new List<LayoutFieldConfiguration>
					    {
					        SubviewConfiguration.SimpleAsFit("Multi Part Form Pages", typeof(MultiPartFormPageView), "FORMULTIPARTFORM"),
					        SubviewConfiguration.SimpleAsFit("Multi Part Form Request Batchs", typeof(MultiPartFormRequestBatchView), "FORMULTIPARTFORM"),
					        SubviewConfiguration.SimpleAsFit("Multi Part Form Instances", typeof(MultiPartFormInstanceView), "FORMULTIPARTFORM"),
					        SubviewConfiguration.SimpleAsFit("Lead Enrollment Configuration Join Programs", typeof(LeadEnrollmentConfigurationJoinProgramView), "FORMULTIPARTFORM").WithMap("MultiPartFormID", "ApplicationMultiPartFormID"),
					        SubviewConfiguration.SimpleAsFit("Lead Enrollment Configuration Join Programs", typeof(LeadEnrollmentConfigurationJoinProgramView), "FORMULTIPARTFORM").WithMap("MultiPartFormID", "ContractMultiPartFormID"),
					        SubviewConfiguration.SimpleAsFit("Extended Care Sessions", typeof(ExtendedCareSessionView), "FORMULTIPARTFORM"),
					        GetModifiableTab("MultiPartFormID")
					    }
					}
				);

				return items;
			}
		}
		/// <summary>
		/// Copies NewFormAdditionalDataFields and appends the audit fields and SystemClassTitle
		/// only when they are absent, so there are no duplicates. For example, ["MultiPartFormID"]
		/// becomes six entries with the key first.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var data = NewFormAdditionalDataFields;
				var include = data.ToList();

				if(!include.Contains("Created")) include.Add("Created");
				if(!include.Contains("CreatedBy")) include.Add("CreatedBy");
				if(!include.Contains("Modified")) include.Add("Modified");
				if(!include.Contains("ModifiedBy")) include.Add("ModifiedBy");
				if(!include.Contains("SystemClassTitle")) include.Add("SystemClassTitle");

				data = include.ToArray();

				return data;
			}
		}
		public override string NewFormTitle { get { return "Add Multi Part Form"; } }
		/// <summary>
		/// A flat list of every editable field. AdjustNewForm replaces it with a grouped layout,
		/// and EditFormFields uses it as the base before adding tabs.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("SystemClassID"),
					FieldConfiguration.Auto("RequireSignature"),
					FieldConfiguration.Auto("SignaturesAllowed"),
					FieldConfiguration.Auto("PaymentsAllowed"),
					FieldConfiguration.Auto("ShowLogo"),
					FieldConfiguration.Auto("ShowAddress"),
					FieldConfiguration.Auto("ShowPageNumbers"),
					FieldConfiguration.Auto("IncludeWatermark"),
					FieldConfiguration.Auto("ShowHelpUsCoverCosts")
				};
			}
		}
		/// <summary>
		/// Only the key travels as extra data on the add form. EditFormAdditionalDataFields builds
		/// on this list.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[] {"MultiPartFormID"};
			}
		}
    }
}
