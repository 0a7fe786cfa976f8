/*
 * Configures the admin CRUD view for multi-part form instance records. Attributed properties map
 * columns of tw_MultiPartFormInstance into grid and form fields, and overrides supply the default
 * grid columns, sort, new form and edit form. Extra state and layout pairs adapt the grid and
 * forms for use under a parent multi-page form. Each state sets a Command and a LayoutCommand, and
 * it pairs with the layout whose LayoutCommand string matches, so the two strings must change
 * together. A nested NiceView subclass adds guardian-facing states that list outstanding instances
 * and open one in a dynamic form runner.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web.UI;


using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

using DA = Galsanex.Platform.Application.Data;
using BL = Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
    #region I. Main Class

    /// <summary>
    /// Typed on the business class, its Full and App variants, the tw_MultiPartFormInstance data
    /// row and a Guid key. Most behaviour comes from CrudViewBaseSimple. This class only overrides
    /// the configuration properties and adds the "For…" state and layout properties that the base
    /// states are adjusted into.
    /// </summary>
    public class MultiPartFormInstanceView
        :
        CrudViewBaseSimple<MultiPartFormInstance, MultiPartFormInstance.Full, MultiPartFormInstance.App, DA.tw_MultiPartFormInstance, Guid>
    {

        #region 0. Infrastructure

        #region 1. Fields

        #region 0. Fields

        #endregion

        #region 1. Work Fields

        #endregion

        #endregion

        #region 2. Constructors
        #endregion

        #region 3. Templates

        /// <summary>
        /// Returns the same fixed header markup whatever tpl holds. The {{#with
        /// __view}}{{Title}}{{/with}} block is a Handlebars-style expression that switches the
        /// context to __view and prints its Title. That places the hosting view's title in bold
        /// after the caption.
        /// </summary>
        public String ChangeNewForMultiPartFormInstanceTemplate(String tpl)
            {
                return "<div class='tw-info-header tw-changed-info-header'>Add MPF Instance to Multi Page Form " +
                       "<b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }

		#endregion

		#endregion
		
		#region 0. Data Membership
		// This section includes all columns that come back from the database
		// on the default (Master) data contract of the record and are not
		// simple transformations of columns that will also be returned.
		#region Grid Column Members
        [NiceName("Multi-Page Form Instance")]
        [Sortable(Default = true)]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "MultiPartFormInstanceID")]
        [DoNotEncode]
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NoValue)]
        [Hidden]
        [IsRequired]
        [Disabled]
        public virtual Guid MultiPartFormInstanceID { get; set; }
        
        /// <summary>
        /// Holds the key of the parent multi-page form, chosen through the MultiPartForm picklist
        /// in Find mode. The ForeignKey attribute ties MultiPartForm's Title to this view's
        /// MultiPartFormTitle property, which the grid and search use instead of the raw Guid.
        /// </summary>
        [PicklistField(PicklistName = typeof(MultiPartForm.MultiPartFormPickList),
                        Mode = PicklistMode.Find)]
        [ForeignKey(typeof(MultiPartForm), "Title", "MultiPartFormTitle", "Multi-Page Form")]
        [NiceName("Multi-Page Form")]
        [Sortable(Default = false)]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "MultiPartFormID")]
        [DoNotEncode]
        [IsRequired]
        public virtual Guid MultiPartFormID { get; set; }

        /// <summary>
        /// Display-only companion of MultiPartFormID, named in the ForeignKey attribute above.
        /// Unlike the other members it is not virtual and its DataField gives no table or column.
        /// The edit form still requests it through EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Multi-Page Form"), Sortable]
        [DataField]
        [Searchable]
        public String MultiPartFormTitle { get; set; }
        
        /// <summary>
        /// Required free text of up to 1000 characters, shown as a text area and starting as an
        /// empty string on a new record.
        /// </summary>
        [NiceName("Description"), Sortable(Default = false)]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "Description")]
        [StringLength(1000), NewValue("")]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
		[IsRequired]
        public virtual String Description { get; set; }
        
        /// <summary>
        /// Dates in this view are held as strings limited to 50 characters rather than DateTime
        /// values. DueDate starts empty on new records.
        /// </summary>
        [NiceName("Due Date"), Sortable(Default = false)]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "DueDate")]
        [StringLength(50), NewValue("")]
        [DoNotEncode]
        [Searchable]
        public virtual String DueDate { get; set; }
        
        /// <summary>
        /// StartedOn and CompletedOn carry ManagedDate and no NewValue. CanceledOn and
        /// SignatureDate are plain strings that start empty.
        /// </summary>
        [NiceName("Started On"), Sortable(Default = false)]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "StartedOn")]
        [StringLength(50)]
        [DoNotEncode]
        [Searchable]
        [ManagedDate]
        public virtual String StartedOn { get; set; }
        
        [NiceName("Completed On"), Sortable(Default = false)]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "CompletedOn")]
        [StringLength(50)]
        [DoNotEncode]
        [Searchable]
        [ManagedDate]
        public virtual String CompletedOn { get; set; }
		
        [NiceName("Canceled On"), Sortable(Default = false)]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "CanceledOn")]
        [StringLength(50), NewValue("")]
        [DoNotEncode]
        [Searchable]
        public virtual String CanceledOn { get; set; }
        
        /// <summary>
        /// Signature text allows up to 1000 characters, the same limit as Description.
        /// </summary>
        [NiceName("Signature"), Sortable(Default = false)]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "Signature")]
        [StringLength(1000), NewValue("")]
        [DoNotEncode]
        [Searchable]
        public virtual String Signature { get; set; }
        
        [NiceName("Signature Date"), Sortable(Default = false)]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "SignatureDate")]
        [StringLength(50), NewValue("")]
        [DoNotEncode]
        [Searchable]
        public virtual String SignatureDate { get; set; }

		
        /// <summary>
        /// Audit columns are Disabled in forms, so users cannot edit them. Created and Modified
        /// start as DbNull on a new record. They are not in NewFormFields and reach the edit form
        /// only through EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Created"), Sortable]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "Created")]
        [NewValue(NewValue.SpecialValue.DbNull)]
        [DoNotEncode]
        [Disabled]
        [IsRequired]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "CreatedBy")]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [NiceName("Modified"), Sortable]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "Modified")]
        [NewValue(NewValue.SpecialValue.DbNull)]
        [DoNotEncode]
        [Disabled]
        [IsRequired]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable]
        [DataField(FromTable = "tw_MultiPartFormInstance", DataMember = "ModifiedBy")]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

		#endregion

		#endregion

		#region A. State Configurations

        #region ForMultiPartForm
        /// <summary>
        /// Grid state used when instances are listed under a parent multi-page form. It starts from
        /// the base Grid state and swaps in GetByMultiPartFormID as the loading method.
        /// OperatingOnTypeMatchPropertyName names MultiPartFormID as the property matched against
        /// the parent.
        /// </summary>
        public virtual StateConfiguration ForMultiPartForm
        {
            get
            {
                var state = RunAdjustment(Grid); 
                state.Command = "FORMULTIPARTFORM";
                // Concatenation gives "FORMULTIPARTFORMFORM", the same literal that
                // ForMultiPartFormForm assigns, which links this state to that layout.
                state.LayoutCommand = state.Command + "FORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstance.App), "GetByMultiPartFormID");
                state.OperatingOnTypeMatchPropertyName = "MultiPartFormID";
                return state;

            }
        }
        /// <summary>
        /// Grid layout for the parent-scoped list. Every GridConfiguration item is rewired so that
        /// double-click, delete and the extra edit entry go to the ForMultiPartForm variants
        /// instead of the base commands. The toolbar's New and Delete are redirected to match.
        /// </summary>
        public virtual LayoutConfiguration ForMultiPartFormForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORMULTIPARTFORMFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a => 
                {

                    var grid = (a as GridConfiguration);
                    // Drops the title column from this grid. The parent form is already named in
                    // the surrounding view's header template.
                    grid.ColumnSetup.RemoveBy("MultiPartFormTitle");
                    // The base Delete menu entry keeps its position but now calls the
                    // DeleteForMultiPartForm action and reads "Remove".
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForMultiPartForm";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForMultiPartForm";
                    // Inserts a second edit entry after the existing "Edit" one. Its PropertyName
                    // is EditForMultiPartForm, so the next ChangeBy, which matches on "Edit",
                    // retitles only the original entry. With both edits present, the menu offers
                    // editing the relationship and editing the instance.
                    grid.ContextMenu.InsertAfter(
                        x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration { PropertyName = "EditForMultiPartForm", Title = "Edit " });
                    
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForMultiPartForm");
                // AdjustGridSort runs only when the adjusted layout has no initial sort yet, so a
                // sort inherited from GridForm is kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForMultiPartForm");

                layout.Label = LabelConfiguration.TextOnly("Multi Part Form Instances");
                // BottomToolbar may be null here, so the Tree item is removed only when a toolbar
                // exists.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
         
        }

        #endregion


        /// <summary>
        /// Template property read by name through
        /// FieldConfiguration.TemplateField("NewForMultiPartFormTemplate") in
        /// NewForMultiPartFormForm. Renaming it breaks that reference.
        /// </summary>
        [TemplateField]
        public String NewForMultiPartFormTemplate
            {
                get
                {
                    return "<div class='tw-info-header'>Add Multi Part Form Instance to Multi Part Form " +
                           "<b>{{#with __view}}{{Title}}{{/with}}</b></div>";
                }
            }
        #region NewForMultiPartForm
        /// <summary>
        /// New state for the parent-scoped list. It is the target of the toolbar's New after
        /// ForMultiPartFormForm renames that button. Its label has only an icon and no text.
        /// </summary>
        public virtual StateConfiguration NewForMultiPartForm
        {
            get
            {
                var state = RunAdjustment(New); 
                state.Command = "NEWFORMULTIPARTFORM";
                // Gives "NEWFORMULTIPARTFORMFORM", which must equal the LayoutCommand set in
                // NewForMultiPartFormForm.
                state.LayoutCommand = state.Command + "FORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
            return state;
            }
        }

        /// <summary>
        /// New form shown under a parent multi-page form. It starts from the base NewForm layout,
        /// removes the MultiPartFormID picker and puts the header template first. It then wraps the
        /// instance key in a collapsible field set.
        /// </summary>
        public virtual LayoutConfiguration NewForMultiPartFormForm
            {
                get
                {
                    var layout = RunAdjustment(NewForm);
                    var mapDetected = new ParameterMap("MultiPartFormInstanceTitle", "MultiPartFormInstanceTitle");
                    layout.LayoutCommand = "NEWFORMULTIPARTFORMFORM";
                    // The parent form is not picked by the user in this form. In this scope,
                    // MultiPartFormID is the property named as the parent match on
                    // ForMultiPartForm.
                    layout.Items.RemoveBy("MultiPartFormID");
                    layout.Label.Text = "Add Multi Part Form Instance to Multi Part Form";
                    // Index 0 puts the template header above every other item, including the field
                    // set inserted next.
                    layout.Items.InsertAt(
                        0,
                        FieldConfiguration.TemplateField("NewForMultiPartFormTemplate")
                        );
                    // Replaces the MultiPartFormInstanceID item with a horizontal collapsible
                    // field set. The set holds the same field, auto-configured and sized with
                    // Anchor95.
                    layout.Items.ReplaceBy(
                        x => x.PropertyName == "MultiPartFormInstanceID",
                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Find an existing Multi Part Form Instance or create a new one..."),
                            Layout = FieldSetLayout.HzCollapsibleForm,
                            Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto("MultiPartFormInstanceID").
                                                WithSize(SizeConfiguration.Anchor95)
                                        }
                        }
                        );
                    // Renames the SaveNewAndContinue button to SaveNewAndNew and binds Enter to
                    // it, so pressing Enter saves and opens another blank form.
                    layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    layout.TopToolbar.SetEnter("SaveNewAndNew");
                    layout.FocusPropertyName = FirstFocusableField(layout.Items);
                    return layout;
                }
            }
        #endregion

        #region EditForMultiPartForm
        /// <summary>
        /// Edit state for the parent-scoped list. Both the grid's double-click and the inserted
        /// context menu entry named EditForMultiPartForm point to it.
        /// </summary>
        public virtual StateConfiguration EditForMultiPartForm
        {
            get
            {
                var state = RunAdjustment(Edit); 
                state.Command = "EDITFORMULTIPARTFORM";
                state.LayoutCommand = state.Command + "FORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Edit form for the parent-scoped list: the base EditForm with the MultiPartFormID field
        /// removed. Focus is set by MarkFirstFocusField on the items, while the grid and new
        /// layouts assign FocusPropertyName from FirstFocusableField.
        /// </summary>
        public virtual LayoutConfiguration EditForMultiPartFormForm
            {
                get
                {
                    var layout = RunAdjustment(EditForm);
                    layout.LayoutCommand = "EDITFORMULTIPARTFORMFORM";
                    layout.Items.RemoveBy("MultiPartFormID");
                    MarkFirstFocusField(layout.Items);
                    return layout;
                }
            }
        #endregion

        #region DeleteForMultiPartForm
        /// <summary>
        /// Delete action behind the renamed context menu entry and the toolbar's Delete button. It
        /// keeps the base Delete behaviour but uses its own command and reads "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForMultiPartForm
        {
            get
            {
                var action = RunAdjustment(Delete); 
                action.Command = "DELETEFORMULTIPARTFORM";
                action.Label.Text = "Remove";
                return action;
            }
        }
        #endregion


		#endregion
		
        #region B. Grid Columns
        /// <summary>
        /// Default grid columns in display order. The two Guid key columns get width 0, and each
        /// text and date column gets 120. A column removed here also needs removing from any layout
        /// that refers to it by name, such as the RemoveBy in ForMultiPartFormForm.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList columns = new FastColumnList();

                columns.Add("MultiPartFormInstanceID", 0);
                columns.Add("MultiPartFormTitle", 120);
                columns.Add("MultiPartFormID", 0);
                columns.Add("Description", 120);
                columns.Add("DueDate", 120);
                columns.Add("StartedOn", 120);
                columns.Add("CompletedOn", 120);
                columns.Add("CanceledOn", 120);
                columns.Add("Signature", 120);
                columns.Add("SignatureDate", 120);
                return columns;
            }
        }
        #endregion

        #region C. Grid Properties
        public override string GridLabelText { get { return "Multi Part Form Instances"; } }
        /// <summary>
        /// The default grid opens sorted by parent form title, A to Z. The parent-scoped layout
        /// removes that column and only falls back to AdjustGridSort when no sort is set.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "MultiPartFormTitle", Direction = SortDirection.Ascending }; }
        }
        #endregion

		#region D. Default Form Details
        public override string EditFormTitle { get { return "Edit Multi Part Form Instance"; } }
        /// <summary>
        /// Builds the edit form from OverrideNewFormItems when it is not null, otherwise from
        /// AdjustNewFormItems over NewFormFields. A single tab 400 units high is appended. Its six
        /// sub-views are each opened with the FORMULTIPARTFORMINSTANCE command, so each related
        /// view must define that state. A final tab from GetModifiableTab is keyed on
        /// MultiPartFormInstanceID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var layout = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                layout.Add(
                    new TabConfiguration
                        {
                            Size = SizeConfiguration.Anchor95AndHeight(400),
                            Items = new List<LayoutFieldConfiguration>
                                        {

                                            SubviewConfiguration.SimpleAsFit(
                                                "Multi Part Form Instance Datas", typeof (MultiPartFormInstanceDataView), "FORMULTIPARTFORMINSTANCE"),
                                            SubviewConfiguration.SimpleAsFit(
                                                "Multi Part Form Requests", typeof (MultiPartFormRequestView), "FORMULTIPARTFORMINSTANCE"),
                                            SubviewConfiguration.SimpleAsFit(
                                                "Lead Applications", typeof (LeadApplicationView), "FORMULTIPARTFORMINSTANCE"),
                                            SubviewConfiguration.SimpleAsFit(
                                                "Lead Contracts", typeof (LeadContractView), "FORMULTIPARTFORMINSTANCE"),
                                            SubviewConfiguration.SimpleAsFit(
                                                "Extended Care Participant Join Extended Care Sessions", typeof (ExtendedCareParticipantJoinExtendedCareSessionView), "FORMULTIPARTFORMINSTANCE"),
                                            SubviewConfiguration.SimpleAsFit(
                                                "People in this Multi Part Form Instance", typeof (MultiPartFormInstanceJoinPersonView), "FORMULTIPARTFORMINSTANCE"),
                                            GetModifiableTab("MultiPartFormInstanceID")
                                        }
                        });
                return layout;
            }
        }
        #endregion

		#region E. Additional Data Fields
        /// <summary>
        /// Extends the new form's preset fields with the audit columns and the parent title,
        /// skipping any already present, so no name appears twice. Worked through:
        /// ["MultiPartFormInstanceID"] becomes
        /// ["MultiPartFormInstanceID","Created","CreatedBy","Modified","ModifiedBy","MultiPartFormTitle"].
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                string[] baseFields = NewFormAdditionalDataFields;

                var fields = baseFields.ToList();
                if (!fields.Contains("Created")) fields.Add("Created");
                if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                if (!fields.Contains("Modified")) fields.Add("Modified");
                if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                if (!fields.Contains("MultiPartFormTitle")) fields.Add("MultiPartFormTitle");

                baseFields = fields.ToArray();
                return baseFields;
            }
        }
        #endregion

		#region F. New Form Details
        public override string NewFormTitle { get { return "Add Multi Part Form Instance"; } }
        /// <summary>
        /// Eight user-entered fields shared by the new form and, through AdjustNewFormItems, by the
        /// edit form. The key and audit columns are left out and reach the edit form as additional
        /// data fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("MultiPartFormID"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("DueDate"),
                    FieldConfiguration.Auto("StartedOn"),
                    FieldConfiguration.Auto("CompletedOn"),
                    FieldConfiguration.Auto("CanceledOn"),
                    FieldConfiguration.Auto("Signature"),
                    FieldConfiguration.Auto("SignatureDate"),
				};
			}
		}
		#endregion

		#region G. New Form Preset Members
        /// <summary>
        /// The only preset member on new records is the primary key. EditFormAdditionalDataFields
        /// uses this array as its starting list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new[] { "MultiPartFormInstanceID" }; } }
        #endregion

        #region FFF. ViewExtras
        #region I. MultiPartFormInstanceViewExtras

        #region 0. Infrastructure

        #region 1. Fields

        #region 0. Fields

        #endregion 0. Fields

        #region 1. Work Fields

        #endregion

        #endregion

        #region 2. Constructors
        #endregion

        #region 3. Templates
        #endregion

        #region 4. Data Membership

        #endregion

        #region 5. View Adjustments

        #endregion

        #endregion

        #endregion I. MultiPartFormInstanceViewExtras

        #region II. MultiPartFormInstanceViewExtras
        /// <summary>
        /// Subclass that inherits every configuration above and adds guardian-facing states. These
        /// are built from new StateConfiguration and FormConfiguration objects rather than adjusted
        /// from the base states.
        /// </summary>
        public class NiceView : MultiPartFormInstanceView
        {
            #region 0. Infrastructure

            #region 1. Fields

            #region 0. Fields

            #endregion 0. Fields

            #region 1. Work Fields

            #endregion

            #endregion

            #region 2. Constructors
            #endregion

            #region 3. Templates
            #endregion

            #region 4. Data Membership

            #endregion

            #region 5. View Adjustments

            #endregion

            #endregion

            #region Grid Properties
            #endregion

            #region 1. Sub-view Adjustments
            #region ForGuardian
            /// <summary>
            /// Lists instances through GetOutstandingForLoggedInGuardian. Its LayoutCommand
            /// "FORGUARDIANFORM" matches ForGuardianForm.
            /// </summary>
            public StateConfiguration ForGuardian
            {
                get
                {
                    var state = new StateConfiguration { Command = "FORGUARDIAN", LayoutCommand = "FORGUARDIANFORM" };

                    state.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstance.App), "GetOutstandingForLoggedInGuardian");
                    
                    return state;
                }
            }

            /// <summary>
            /// Opens one instance for filling in. It needs a selected row and enables only when one
            /// exists. It loads the record with the App Get method, passing the row's
            /// MultiPartFormInstanceID as the PrimaryKeyID parameter.
            /// </summary>
            public StateConfiguration EditForGuardian
            {
                get
                {
                    var state = new StateConfiguration { Command = "EDITFORGUARDIAN", LayoutCommand = "EDITFORGUARDIANFORM" };

                    state.Label = LabelConfiguration.TextAndIcon("Fill out Form", "tw-icon-edit");
                    state.Selection = SelectionConfiguration.RequiredAndEnableOn();

                    state.Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstance.App), "Get");
                    state.ParameterMapping = new ParameterMap("MultiPartFormInstanceID", "PrimaryKeyID");

                    return state;
                }
            }

            /// <summary>
            /// Guardian list with Description (200) and DueDate (100) columns and paging on. Both
            /// the toolbar action and row double-click call EditForGuardian. When no rows come
            /// back, "None to display" is shown.
            /// </summary>
            public LayoutConfiguration ForGuardianForm
            {
                get
                {
                    var layout = new FormConfiguration
                        {
                            LayoutCommand = "FORGUARDIANFORM",
                            DataFields = new List<string>
                                             {
                                                 "MultiPartFormInstanceID",
                                                 "Description",
                                                 "ResponsiblePersonTitle",
                                                 "DueDate"
                                             },
                            EmptyDatasetText = "None to display",
                            TopToolbar = new List<ToolbarItemConfiguration>
                                             {
                                                 ToolbarItemConfiguration.Action("EditForGuardian")
                                             },
                            Label = LabelConfiguration.TextOnly("Fill out Form: {{Description}}"),
                            Items = new List<LayoutFieldConfiguration>
                                        {
                                            new GridConfiguration
                                                {
                                                    // This name must match the EditForGuardian property,
                                                    // like the toolbar action above.
                                                    DoubleClickPropertyName = "EditForGuardian",
                                                    ColumnSetup = new List<GridColumnConfiguration>
                                                                      {
                                                                          GridColumnConfiguration.Simple(
                                                                              "Description", 200),
                                                                          GridColumnConfiguration.Simple(
                                                                              "DueDate", 100),
                                                                      }
                                                }
                                        },
                            BottomToolbar = new List<ToolbarItemConfiguration>
                                                {
                                                    PagingConfiguration.DefaultOn
                                                }
                        };
                    return layout;
                }
            }

            /// <summary>
            /// Form opened by EditForGuardian. The label fills {{Description}} from the loaded
            /// record. The body is a full-width container hosting MPFDynamicView with the RUNTIME
            /// command, forced to its launch target. The Close button is relabelled as a "finish
            /// later" link.
            /// </summary>
            public LayoutConfiguration EditForGuardianForm
            {
                get
                {
                    var layout = new FormConfiguration
                        {
                            LayoutCommand = "EDITFORGUARDIANFORM",
                            DataFields = new List<string>
                                             {
                                                 "MultiPartFormInstanceID",
                                                 "Description"
                                             },
                            Label = LabelConfiguration.TextOnly("Fill out Form: {{Description}}"),
                            TopToolbar = new List<ToolbarItemConfiguration>
                                             {
                                                 ToolbarItemConfiguration.Action("Close").WithLabel(
                                                     LabelConfiguration.Html("Go back, I'll finish this form later"))
                                             },
                            Items = new List<LayoutFieldConfiguration>
                                        {
                                            ContainerConfiguration.SimpleContainer(
                                                SizeConfiguration.Anchor100,
                                                new List<LayoutFieldConfiguration>
                                                    {
                                                        SubviewConfiguration.Simple(
                                                            "null", typeof (MPFDynamicView), "RUNTIME"
                                                            ).WithForceLaunchTarget()
                                                    })
                                        }
                        };
                    return layout;
                }
            }
            #endregion
            #endregion
        }
        #endregion II. MultiPartFormInstanceViewExtras
        #endregion FFF. ViewExtras
    }
    #endregion
    #region II. Fake Classes
    #endregion
}
