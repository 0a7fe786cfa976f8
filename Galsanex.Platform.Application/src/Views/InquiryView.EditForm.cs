/*
 * Builds the edit form for inquiry records and wires its data calls to Inquiry.App. The field
 * layout has four collapsible fieldsets, and several toolbar actions are inserted ahead of Close.
 * A reaction recomputes AgeAtCutoff whenever DateOfBirth or SuperTermID changes. Loading, saving
 * and new records go through Inquiry.App, the new form rearranges the name fields, and three hooks
 * strip or swap toolbar items for other forms. SystemClassID and InquiryID are the form values
 * that the parameter map passes to child subviews, so that each child lists only rows belonging to
 * this inquiry.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	///     InquiryView edit form
	/// </summary>
	public partial class InquiryView : CrudViewBaseSimple<Inquiry, Inquiry.Full, Inquiry.App, tw_Inquiry, Guid>
	{
        /// <summary>
        /// Each read constructs a brand-new list of configuration objects, so a caller that edits
        /// the returned list or its items cannot affect a later read.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideEditFormItems
        {
            get
            {
                // Maps this form's InquiryID to the child view's ParentID and SystemClassID to
                // ParentSystemClassID; the Workflow Tasks grid and the FORPARENT tabs receive it,
                // which scopes them to the current inquiry.
                var r = new ParameterMap("InquiryID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID");
                // Fieldsets in order: Inquiry Information (collapsed), Workflow Tasks (open),
                // Inquiry Questions (collapsed) and Advanced (collapsed). Workflow Tasks has data
                // awareness tied to ParentWorkflowID, and its grid and progress bar use
                // ForceChange on that property. The progress-bar row is also tied to
                // LacksWorkflowTasks being true.
                var fields = new List<LayoutFieldConfiguration>()
                {
                    new FieldSetConfiguration()
                    {
                        // The fieldset and every horizontal row inside it share a label width of
                        // 100, so labels line up across the paired fields; the last two rows use
                        // Anchor100 without that width.
                        Label = LabelConfiguration.TextOnly("Inquiry Information"),
                        LabelWidth = 100,
                        Collapsible = true,
                        Collapsed = true,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Picklist("InquiryStatus"),
                                FieldConfiguration.DatePicker("DateOfInquiry", "Date of Inquiry", new DatePickerConfiguration())
                            }).WithLabelWidth(100),
                            ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("Firstname"), FieldConfiguration.Auto("Lastname")
                            }).WithLabelWidth(100),
                            ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.DatePicker("DateOfBirth", "Date of Birth", new DatePickerConfiguration()),
                                FieldConfiguration.RadioGroup("Gender", "Gender", new RadioGroupConfiguration
                                {
                                    Items = new GenderPickList().GetItems()
                                })
                            }).WithLabelWidth(100),

                            ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("ParentWorkflowID"),
                                FieldConfiguration.Auto("InquiryFor")
                            }).WithLabelWidth(100),
                            ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Picklist("InquiryType"),
                                FieldConfiguration.Auto("InquiryMethod")
                            }).WithLabelWidth(100),
                            ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("ClassOfID"),
                                FieldConfiguration.Auto("HeardAboutDate")
                            }).WithLabelWidth(100),
                            ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("HeardAboutID"),
                                FieldConfiguration.Auto("HeardAboutOther")
                            }).WithLabelWidth(100),
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("SuperTermID"),
                                FieldConfiguration.Auto("AgeAtCutoff").WithTemplate("{{AgeAtCutoff}}").WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    Value = "null", Type = DataAwareChangeTypeEnum.DoNotChange, PropertyName = "AgeAtCutoff"
                                })
                            }),
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("StudentID"),
                                FieldConfiguration.Auto("UseExistingAdmissionID")
                            })
                        }
                    },
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Workflow Tasks"),
                        Collapsed = false,
                        Collapsible = true,
                        Layout = FieldSetLayout.Vertical,
						Size = SizeConfiguration.Anchor95,
                        DataAwareness = new DataAwareChangeConfiguration
                        {
                            PropertyName = "ParentWorkflowID", Type = DataAwareChangeTypeEnum.DoNotChange, Value = null
                        },
                        Items = new List<LayoutFieldConfiguration>
                        {
                            ContainerConfiguration.Horizontal(SizeConfiguration.AnchorAndHeight(99, 35), new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Button("WorkflowStepsReport").Flex(2),
                                SubviewConfiguration.Simple("", typeof(InquiryView), "PROGRESSBAR").WithSize(SizeConfiguration.FlexValue(10))
									.WithDataAwareness(new DataAwareChangeConfiguration {Type = DataAwareChangeTypeEnum.ForceChange, PropertyName = "ParentWorkflowID"})
                            }).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "LacksWorkflowTasks", Value = true, Type = DataAwareChangeTypeEnum.DoNotChange}),
                            SubviewConfiguration.SimpleAsFit(null, typeof(WorkflowStepView), "GRID", r)
                                .WithSize(SizeConfiguration.HeightValue(240)).WithDataAwareness(
                                    new DataAwareChangeConfiguration
                                    {
                                        Type = DataAwareChangeTypeEnum.ForceChange,
                                        PropertyName = "ParentWorkflowID"
                                    })
								
                        }
                    },
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Inquiry Questions"),
                        Collapsed = true,
                        Collapsible = true,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Picklist("MetaDataGroupID").WithLabel(
                                LabelConfiguration.TextOnly("Custom Inquiry Questions")),
                            SubviewConfiguration.Simple("", typeof(MetaDataGroupDynamicForm), "GRID")
                                .WithMap(new string[] {"InquiryID", "ParentID"}).WithPropertyName("MetaData")
								.WithSize(SizeConfiguration.AnchorValue(100)).WithForceLoad()
                                .WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "MetaDataGroupID",
                                    Type = DataAwareChangeTypeEnum.ForceChange
                                })
                        }
                    },
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Advanced"),
                        Collapsed = true,
                        Collapsible = true,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            new TabConfiguration()
                            {
                                // The tab strip is 95 anchored and 300 high and holds ten tabs.
                                // Seven of them receive the map r, and the modifiable tab is keyed
                                // on InquiryID. Related People and Related Inquiries get no
                                // parameter map and rely only on their FORINQUIRY and
                                // RELATEDINQUIRIES modes.
                                Size = SizeConfiguration.Anchor95AndHeight(300),
                                ForceLaunchTarget = false,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    SubviewConfiguration.SimpleAsFit("All Tasks", typeof (TaskView), "FORPARENT",r),
                                    SubviewConfiguration.SimpleAsFit("Workflow Processes", typeof (WorkflowStateView), "FORPARENT",r),
                                    SubviewConfiguration.SimpleAsFit("Related People", typeof (InquiryJoinView), "FORINQUIRY"),
                                    SubviewConfiguration.SimpleAsFit("Related Inquiries", typeof (InquiryView), "RELATEDINQUIRIES"),
                                    SubviewConfiguration.SimpleAsFit("Tags", typeof (TagJoinView), "FORPARENT",r),
                                    SubviewConfiguration.SimpleAsFit("Documents", typeof (DocumentJoinView), "FORPARENT",r),
                                    SubviewConfiguration.SimpleAsFit("Sent Emails and Drafts", typeof (EmailView), "FORPARENT",r),
                                    SubviewConfiguration.SimpleAsFit("Notes", typeof (NoteView), "FORPARENT",r),
                                    SubviewConfiguration.SimpleAsFit("Custom Form Fields", typeof (MetaDataValueView), "FORPARENT",r),
                                    GetModifiableTab("InquiryID")
                                }
                            }
                        }
                    }
                };
                // Returned unchanged; the base edit form is expected to lay out exactly these four
                // fieldsets.
                return fields;
            }
        }

        /// <summary>
        /// Starts from the base edit layout, adds inquiry actions and a heading, and registers the
        /// AgeAtCutoff reaction; it is rebuilt on every read.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                // Resizes the inherited layout to an 800 by 1200 box before the toolbar and label
                // are changed.
                var layout = base.EditForm.WithSize(SizeConfiguration.Box(800,1200));
                // Every insert targets the Close item, so each new action lands just before Close.
                // The order of these calls therefore fixes the final order: EditNice, Complete,
                // EditInquirySendEmailView, QuickView, Admit, ViewAdmission, then Close. EditNice
                // launches inline and needs a selected row, auto-selecting the first.
                layout.TopToolbar.InsertBefore(item => item.PropertyName == "Close", 
                    ToolbarItemConfiguration.Action("EditNice").WithLaunch(LaunchConfiguration.Inline)
						.WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()));
                layout.TopToolbar.InsertBefore(item => item.PropertyName == "Close", ToolbarItemConfiguration.Action("Complete"));
				layout.TopToolbar.InsertBefore(item => item.PropertyName == "Close", ToolbarItemConfiguration.Action("EditInquirySendEmailView"));
				// Like EditNice, QuickView requires a selection and auto-selects the first row
				// when none is chosen.
				layout.TopToolbar.InsertBefore(item => item.PropertyName == "Close", 
					ToolbarItemConfiguration.Action("QuickView").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()));
                // Admit and ViewAdmission are both tied to a null AdmissionID, but with opposite
                // types (HoldChanges here, PreferChanges next), so the two buttons react
                // oppositely to whether an admission exists.
                layout.TopToolbar.InsertBefore(item => item.PropertyName == "Close", 
					ToolbarItemConfiguration.Action("Admit").WithDataAwareness(new DataAwareChangeConfiguration
					{
						PropertyName="AdmissionID",
						Value = null,
						Type = DataAwareChangeTypeEnum.HoldChanges
					}));
                layout.TopToolbar.InsertBefore(item => item.PropertyName == "Close", 
					ToolbarItemConfiguration.Action("ViewAdmission").WithDataAwareness(new DataAwareChangeConfiguration
					{
						PropertyName = "AdmissionID", Value = null, Type = DataAwareChangeTypeEnum.PreferChanges
					}));
				// The {{Firstname}} and {{Lastname}} placeholders are filled from the loaded
				// record. The appended style block shows the advisory span only in a tab title and
				// keeps it hidden inside breadcrumbs, where the span's inline display:none stays
				// in force.
				layout.Label = LabelConfiguration.TextOnly("Inquiry: {{Firstname}} {{Lastname}}"
					+ "<style type='text/css'>.tw-tabs .tw-view-title .tw-inquiries-going-away{display:inline !important;}"
					+ " .tw-tabs .tw-view-title .tw-breadcrumbs .tw-inquiries-going-away{display:none !important;}</style><span class='tw-inquiries-going-away' style='font-size: 14px;font-weight: normal;display: none'><br /><br />"
					+ "<span class='alert alert-danger' style='display: inline-block;line-height: 20px'><i class='icon-warning red'></i> Advisory: This module is being retired on 03/11/2016 and will no longer be available in JalmeVo"
					+ " after that date. It is being replaced by the new, more powerful Leads module. If you are actively using this old inquiry module and have <strong>not</strong> converted your inquiries to leads,"
					+ " you will need to do so before 3/11/2016. If you have not received the Leads training to learn how to use the new Leads module, please schedule it as soon as possible."
					+ " If you have questions about any of this, please contact the JalmeVo support staff.</span></span>");


                // The base layout may leave Reactions null, so it is replaced with an empty list
                // before Add; otherwise the next call would throw.
                layout.Reactions = layout.Reactions ?? new List<ReactionConfiguration>();
                // Fires when either DateOfBirth or SuperTermID changes. Both are read as nullable
                // through GetValueOr, so a cleared field passes null to CalculateAgeAtCutoff
                // instead of failing. The anonymous result's AgeAtCutoff member writes back into
                // the AgeAtCutoff field shown by its template.
                layout.Reactions.Add(new ReactionConfiguration
                {
                    Trigger = new ReactionTriggerConfiguration(new string[0])
                    {
                        PropertyNames = new List<string>() {"DateOfBirth", "SuperTermID"},
                        TriggerOn= ReactionTriggerConfiguration.ReactionTriggerEnum.PropertyChange
                    },
                    ReactionMethod = MethodConfiguration.ReactionLambdaMethod("AgeAtCutoffCalc", p => new { AgeAtCutoff = Inquiry.App.CalculateAgeAtCutoff(p.GetValueOr<DateTime?>("DateOfBirth"), p.GetValueOr<Guid?>("SuperTermID")) })
                });
                // Returns the same layout instance that the base provided, now carrying the
                // additions above.
                return layout;
            }
        }

        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                // Loading is resolved by method name: GetFull on Inquiry.App is invoked to fill
                // the form, and the save lambda also uses it to fetch the current record.
                return MethodConfiguration.MethodInvoke(typeof(Inquiry.App), "GetFull");
            }
        }

        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                // Saving reloads the stored record, overlays the posted values and persists
                // through UpdateWithMetaData. The steps are ordered so that no posted values are
                // applied until the record is fetched.
                return MethodConfiguration.LambdaMethod(p =>
                {
                    var id = p.GetValueOr<Guid?>("InquiryID");
                    // Without a key there is nothing to load or update, so a validation exception
                    // is returned and nothing is written.
                    if (id == null)
                        return Galsanex.Common.Lib.Validation.ValidationResult.Exception("The InquiryID is null so I cannot save this inquiry!");
                    // If GetFull returns null, an empty Inquiry.Full is used, so the posted values
                    // are still applied and handed to UpdateWithMetaData.
                    var item = Inquiry.App.GetFull(id.Value) ?? new Inquiry.Full();
                    // Modifiable entries are removed from p before the copy, so ApplyDictionary
                    // never writes them onto item.
                    p.RemoveModifiables();
                    // Posted values overwrite the matching properties loaded into item; properties
                    // absent from p keep their stored values.
                    item.ApplyDictionary(p);
                    // The result of UpdateWithMetaData is returned as the save result, so its
                    // validation outcome reaches the form.
                    return Inquiry.App.UpdateWithMetaData(item);
                });
            }
        }
        public override MethodConfiguration NewMethodConfiguration
        {
            get
            {
                // New records come from NewFull on Inquiry.App, also invoked by name.
                return MethodConfiguration.MethodInvoke(typeof(Inquiry.App), "NewFull");
            }
        }

        /// <summary>
        /// The new form pulls Firstname and Lastname out of their original positions and re-inserts
        /// them, together with SuperTermID, as one 95-anchored row right after InquiryStatus.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var fields = Fields
                .RemoveBy("Firstname")
                .RemoveBy("Lastname")
                .InsertAfter("InquiryStatus", 
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
				    {
							//firstname, lastname and super term are shown together after the inquiry status
					        FieldConfiguration.Auto("Firstname"),
					        FieldConfiguration.Auto("Lastname"),
						    FieldConfiguration.Auto("SuperTermID"),
				    }));
            // Only the item whose PropertyName is UseExistingAdmissionID is changed; every other
            // field passes through unchanged.
            return fields
                .ChangeBy(x => x.PropertyName == "UseExistingAdmissionID", x =>
                {
                    var f = x as FieldConfiguration;
                    // Ties UseExistingAdmissionID to StudentID being null, using PreferChanges,
                    // and replaces any data awareness the field already had.
                    f.DataAwareness = new DataAwareChangeConfiguration {PropertyName = "StudentID", Value = null, Type = DataAwareChangeTypeEnum.PreferChanges};
                    return f;
                });
        }

        /// <summary>
        /// Removes the NewForProgramForm and NewFromTemplate buttons, then passes the toolbar
        /// through CleanupToolbarList and stores the list that it returns.
        /// </summary>
        public LayoutConfiguration ChangeForProgramForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("NewForProgramForm");
            layout.TopToolbar.RemoveBy("NewFromTemplate");
            layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
            return layout;
        }

        /// <summary>
        /// Removes DeleteForHeardAbout and NewFromTemplate. Unlike the program-form hook, it does
        /// not pass the toolbar through CleanupToolbarList afterwards.
        /// </summary>
        public LayoutConfiguration ChangeForHeardAboutForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("DeleteForHeardAbout");
            layout.TopToolbar.RemoveBy("NewFromTemplate");
            return layout;
        }

        public LayoutConfiguration ChangeForAdmissionForm(LayoutConfiguration layout)
        {
            //replace the inquiry status pick list with one grouped by inquiry status
            layout.TopToolbar.ReplaceBy(x => x.PropertyName == "InquiryStatus",
                ToolbarItemConfiguration.Picklist(typeof(InquiryStatusPickList), "InquiryStatus",
                    PrimitiveType.Numeric, "By Inquiry Status", 150, true, true, false, true));
            // Returns the same layout instance, changed in place.
            return layout;
        }


		/// <summary>
		/// Recomputed from a fresh Inquiry on every read. The empty setter discards any assigned
		/// value, so posted data cannot change it. It supplies ParentSystemClassID through the map
		/// r.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		public int SystemClassID 
		{
			get { return new Inquiry().GetSystemClassId(); }
			set {}
		}

		/// <summary>
		/// Primary key. It is assigned a new ID on new records, and it is hidden and disabled on
		/// the form. The save lambda looks the record up by this key, and r passes it to child
		/// views as ParentID.
		/// </summary>
		[PrimaryKey]
		[NewValue(Common.Lib.Application.NewValue.SpecialValue.NewID)]
		[IsRequired]
		[NiceName("Inquiry")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid InquiryID { get; set; }

		/// <summary>
		/// Metadata setting needed for this table.
		/// </summary>
		[PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.Local)]
		[ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
		[NiceName("Custom Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? MetaDataGroupID { get; set; }
    }
}
#pragma warning restore 1591
