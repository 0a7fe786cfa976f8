/*
 * Describes how inquiry templates are shown and edited in the admin interface. Attributed
 * properties declare each data field, and overridden members build the grid, new form and edit
 * form from the base CrudViewBaseSimple configuration. Four relationship sections (intro template,
 * initial workflow, meta data group, default task template) each derive a grid state, grid form,
 * new state and form, edit state and form, and delete action from the base Grid, GridForm, New,
 * NewForm, Edit, EditForm and Delete. Each renames the commands and removes the column or field
 * for the key it is matched on. States and forms are paired by matching LayoutCommand strings, and
 * toolbar and menu items point at other members by property name, so those strings must stay in
 * step with the member names. The edit form reuses the new form's field list and data fields, then
 * adds an alerts tab and audit fields.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The generic arguments bind the view to InquiryTemplate, its Full and App types, the
	/// tw_InquiryTemplate table type and a Guid key, which matches the Guid InquiryTemplateID
	/// marked as primary key below.
	/// </summary>
	public class InquiryTemplateView : CrudViewBaseSimple<InquiryTemplate, InquiryTemplate.Full, InquiryTemplate.App, tw_InquiryTemplate, System.Guid> {
        /// <summary>
        /// Exposes the system class id of Inquiry by constructing a new Inquiry on every read;
        /// assigned values are not stored. AdjustNewForm and AdjustEditForm add this name to their
        /// data fields so both forms carry the value.
        /// </summary>
        [DataField]
        public int InquirySystemClassID
        {
            get
            {
                return new Inquiry().GetSystemClassId();
            }
            set
            {
            }
        }

        /// <summary>
        /// Copy action for the grid toolbar: it invokes the Copy method on InquiryTemplate.App for
        /// a selected InquiryTemplate, asks for confirmation first, shows a mask while it runs and
        /// is flagged as changing data. GridForm refers to it by the string "Copy", which has to
        /// match this property's name.
        /// </summary>
        public ActionConfiguration Copy {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "COPY",
                    Method = MethodConfiguration.MethodInvoke(typeof(InquiryTemplate.App), "Copy"),
                    OperatingOnTypes = new List<Type>() { typeof(InquiryTemplate) },
                    Label = LabelConfiguration.TextAndIcon("Copy Inquiry Template", "tw-icon-copy"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Confirmation = new ConfirmationConfiguration()
                    {
                        Title = "Copy Inquiry Template?",
                        Message = "Are you sure you want to copy this Inquiry Template?",
                        Type = default(ConfirmationType)
                    },
                    Mask = "Copying..",
                    CausesDataChange = true
                };
            }
        }

        /// <summary>
        /// Starts from the base grid layout and adds the Copy action to the top toolbar. The four
        /// relationship grid forms start from this property, so they receive the inserted Copy item
        /// as well.
        /// </summary>
        public override LayoutConfiguration GridForm
        {
            get
            {
                var r = base.GridForm;

                // Copy is placed right after the toolbar item whose PropertyName is "Edit", so its
                // position depends on the base toolbar containing an item with that name.
                r.TopToolbar.InsertAfter((item) => item.PropertyName == "Edit", ToolbarItemConfiguration.Action("Copy"));
                return r;
             }
        }

        /// <summary>
        /// The edit form loads InquirySystemClassID and InquiryMethod as extra data fields on top
        /// of whatever the base layout lists; the new form adds only InquirySystemClassID.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("InquirySystemClassID");
            layout.DataFields.Add("InquiryMethod");
            return layout;
        }

        /// <summary>
        /// Edit form labels use the new form's width, so both forms line up the same way; they also
        /// share their field list through EditFormFields.
        /// </summary>
        public override int EditFormLabelWidth
        {
            get
            {
                return NewFormLabelWidth;
            }
        }

        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("InquirySystemClassID");
            return layout;
        }

        /// <summary>
        /// Reorders the incoming fields and pairs some side by side. Each helper returns the list
        /// the next call works on, so the steps run in order: three fixed positions first, then two
        /// horizontal groups.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // With NewFormFields as listed, MetaDataGroupID, Title and Description already sit at
            // 0, 1 and 2, so these moves leave them in place; they pin that order when the
            // incoming list differs.
            var w = Fields.MoveTo("MetaDataGroupID", 0);
            w = w.MoveTo("Title", 1);
            w = w.MoveTo("Description", 2);
            // DefaultTaskTemplateID and InitialWorkflowID are gathered into one horizontal row,
            // then InquiryMethod and SuccessTemplateID into another; IntroTemplateID is left out
            // of both groups.
            var x = w.MoveIntoHorizontal(new Common.Admin.Views.Fast.Fields.Horizontal { "DefaultTaskTemplateID", "InitialWorkflowID" });
            return x.MoveIntoHorizontal(new Common.Admin.Views.Fast.Fields.Horizontal { "InquiryMethod", "SuccessTemplateID" });

        }
        #region Scaffolded
        /// <summary>
        /// Same pattern as InquirySystemClassID, but for InquiryTemplate itself. It is listed in
        /// NewFormAdditionalDataFields and mapped into the alerts subview of the edit form.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get
            {
                return new InquiryTemplate().GetSystemClassId();
            }
            set
            {
            }
        }
        /// <summary>
        /// Guid primary key. A new record gets a fresh value through the New special value, and the
        /// field is marked hidden and disabled. The relationship new forms replace its form item
        /// with a labelled find-or-create row.
        /// </summary>
        [Galsanex.Common.Lib.Application.PrimaryKey]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.New)]
        [Galsanex.Common.Lib.Application.IsRequired()]
        [NiceName("Inquiry Template")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public virtual System.Guid InquiryTemplateID { get; set; }
        /// <summary>
        /// Optional link to a meta data group, chosen through a finder-only picklist. The
        /// ForeignKey attribute pairs it with MetaDataGroupTitle, the display property that the
        /// edit form loads alongside it.
        /// </summary>
        [PicklistField(PicklistName=typeof(MetaDataGroup.MetaDataGroupPickList), Mode=PicklistMode.FinderOnly)]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Meta Data Group")]
        [NiceName("Custom Form", "Customize your inquiry form by adding your own custom fields to the form. These will act as additional inquiry questions when users fill out your inquiry form.")]
        public virtual System.Nullable<System.Guid> MetaDataGroupID { get; set; }
        [DataField()]
        [Sortable()]
        [Searchable()]
        [NiceName("Meta Data Group")]
        public string MetaDataGroupTitle { get; set; }
        /// <summary>
        /// Required title, limited to 100 characters and empty on new records. It is also the
        /// grid's initial sort column and its widest column, at 240.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [NiceName("Title")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Galsanex.Common.Lib.Application.StringLength(100)]
        [Searchable()]
        [Galsanex.Common.Lib.Application.NewValue("")]
        public virtual string Title { get; set; }
        [NiceName("Description")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Galsanex.Common.Lib.Application.StringLength(1000)]
        [Searchable()]
        [Galsanex.Common.Lib.Application.NewValue("")]
        [IsTextArea()]
        public virtual string Description { get; set; }
        [PicklistField(PicklistName=typeof(TaskTemplate.TaskTemplatePickList), Mode=PicklistMode.FinderOnly)]
        [NiceName("Default Task Template")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [ForeignKey(typeof(TaskTemplate), "Title", "DefaultTaskTemplateTitle", "DefaultTaskTemplate")]
        public virtual System.Nullable<System.Guid> DefaultTaskTemplateID { get; set; }
        [DataField()]
        [Sortable()]
        [Searchable()]
        [NiceName("Default Task Template")]
        public string DefaultTaskTemplateTitle { get; set; }
        /// <summary>
        /// The workflow finder sends SystemClassID 1000 as an additional JSON parameter with its
        /// picklist request.
        /// </summary>
        [PicklistField(PicklistName=typeof(Workflow.WorkflowPickList), Mode=PicklistMode.FinderOnly, AdditionalJSONParameters="{\"SystemClassID\": 1000 }")]
        [NiceName("Initial Workflow")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [ForeignKey(typeof(Workflow), "Title", "InitialWorkflowTitle", "InitialWorkflow")]
        public virtual System.Nullable<System.Guid> InitialWorkflowID { get; set; }
        [DataField()]
        [Sortable()]
        [Searchable()]
        [NiceName("Initial Workflow")]
        public string InitialWorkflowTitle { get; set; }
        /// <summary>
        /// Required and limited to 50 characters. Because its picklist allows new entries, the
        /// value can be a name the user types instead of one taken from
        /// InquiryTemplateMethodPickList.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [NiceName("Source of Inquiry")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Galsanex.Common.Lib.Application.StringLength(50)]
        [Searchable()]
        [Galsanex.Common.Lib.Application.NewValue("")]
        [PicklistField(PicklistName=typeof(InquiryTemplateMethodPickList), AllowNew=true, Mode=PicklistMode.FinderOnly, EmptyText="Select from list or Type a new name and hit 'Enter'", Tooltip="List of Inquiry Sources")]
        public virtual string InquiryMethod { get; set; }
        /// <summary>
        /// Intro text template picked from InquiriesTemplatePickList. The finder's new and edit
        /// commands are NEWINTRO and EDITINTRO, a newly created template is read back through
        /// TemplateID, and on edit IntroTemplateID is mapped to TemplateID. SuccessTemplateID below
        /// uses the same list with its own commands and map.
        /// </summary>
        [PicklistField(PicklistName=typeof(InquiriesTemplatePickList), FinderNewCommand="NEWINTRO", FinderEditCommand="EDITINTRO", Mode=PicklistMode.FinderOnly, FinderNewReturnPropertyName="TemplateID", FinderEditMapJSON="{\"IntroTemplateID\":\"TemplateID\"}")]
        [NiceName("Inquiry Introduction Text")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [ForeignKey(typeof(Template), "Title", "IntroTemplateTitle", "Intro Template")]
        public virtual System.Nullable<System.Guid> IntroTemplateID { get; set; }
        [DataField()]
        [Sortable()]
        [Searchable()]
        [NiceName("Intro Template")]
        public string IntroTemplateTitle { get; set; }
        [PicklistField(PicklistName=typeof(InquiriesTemplatePickList), FinderNewCommand="NEWSUCCESS", FinderEditCommand="EDITSUCCESS", Mode=PicklistMode.FinderOnly, FinderNewReturnPropertyName="TemplateID", FinderEditMapJSON="{\"SuccessTemplateID\":\"TemplateID\"}")]
        [NiceName("Successful Inquiry Text")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [ForeignKey(typeof(Template), "Title", "SuccessTemplateTitle", "Successful Inquiry Text")]
        public virtual System.Nullable<System.Guid> SuccessTemplateID { get; set; }
        [DataField()]
        [Sortable()]
        [Searchable()]
        [NiceName("Successful Inquiry Text")]
        public string SuccessTemplateTitle { get; set; }
        /// <summary>
        /// Created and Modified start at the current time on new records, are required and
        /// disabled, and display both date and time. EditFormAdditionalDataFields loads them
        /// together with CreatedBy and ModifiedBy.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.Both)]
        public virtual System.DateTime Created { get; set; }
        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
        [Galsanex.Common.Lib.Application.IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.Both)]
        public virtual System.DateTime Modified { get; set; }
        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }
        #endregion
        #region Relationships - ForTemplate
        /// <summary>
        /// Grid state listing the inquiry templates related to one template. Data comes from
        /// InquiryTemplate.App.GetByIntroTemplateID, and IntroTemplateID is the match property. Its
        /// LayoutCommand is the same string ForTemplateForm sets, which pairs this state with that
        /// layout.
        /// </summary>
        public virtual StateConfiguration ForTemplate
        {
            get
            {
                // The base Grid state goes through RunAdjustment and is then given
                // relationship-specific commands and a data method; each relationship section
                // repeats this sequence.
                var r = RunAdjustment(Grid);
                r.Command = "FORTEMPLATE";
                r.LayoutCommand = "FORTEMPLATEFORM";
                r.Method = MethodConfiguration.MethodInvoke(typeof(InquiryTemplate.App), "GetByIntroTemplateID");
                r.OperatingOnTypeMatchPropertyName = "IntroTemplateID";
                return r;
            }
        }

        /// <summary>
        /// Grid layout for the template relationship. Inside the grid item, the intro template
        /// title column is removed and delete becomes a Remove entry. Double-click and a new menu
        /// entry open EditForTemplate, while the original Edit entry is retitled.
        /// </summary>
        public virtual LayoutConfiguration ForTemplateForm
        {
            get
            {
                var r = RunAdjustment(GridForm);

                r.LayoutCommand = "FORTEMPLATEFORM";
                // ChangeBy targets only items that are GridConfiguration, so the cast below yields
                // a non-null grid for every item this callback receives.
                r.Items.ChangeBy((a) => a is GridConfiguration, (a) =>
                {
                    var b = a as GridConfiguration;

                    b.ColumnSetup.RemoveBy("IntroTemplateTitle");

                    // The Delete context menu entry is pointed at DeleteForTemplate and titled
                    // Remove, matching the top toolbar change further down.
                    b.ContextMenu.ChangeBy((x) => x.PropertyName == "Delete", (x) =>
                    {
                        x.PropertyName = "DeleteForTemplate";
                        x.Title = "Remove";
                        return x;
                    });

                    b.DoubleClickPropertyName = "EditForTemplate";
                    // The new EditForTemplate entry goes after Edit. Because its PropertyName is
                    // not "Edit", the retitling on the next line leaves its "Edit " title alone,
                    // and only the original entry becomes "Edit Relationship to ".
                    b.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForTemplate", Title = "Edit " });
                    b.ContextMenu.ChangeBy((x) => x.PropertyName == "Edit", (x) => { x.Title = "Edit Relationship to "; return x; });

                    return b;
                });

                // New and Delete on the top toolbar are redirected by name, so these strings must
                // match the NewForTemplate and DeleteForTemplate properties.
                r.TopToolbar.ChangePropertyName("New", "NewForTemplate");

                // A default sort is applied only when the layout has no initial sort yet, so a
                // sort that is already set is kept.
                if (r.InitialSort == null) AdjustGridSort(r);

                r.TopToolbar.ChangePropertyName("Delete", "DeleteForTemplate");
                r.Label = LabelConfiguration.TextOnly("Inquiry Templates");

                // The bottom toolbar may be absent, so it is checked for null before the Tree item
                // is removed.
                if (r.BottomToolbar != null)
                    r.BottomToolbar.RemoveBy("Tree");

                // Focus is computed after all item changes, so it reflects the final item list.
                r.FocusPropertyName = FirstFocusableField(r.Items);

                return r;
            }
        }
		
        /// <summary>
        /// Header placed at the top of the template relationship's new form; the {{#with __view}}
        /// block takes Title from the __view object.
        /// </summary>
        [TemplateField()]
        public string NewForTemplateTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Inquiry Template to Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New state for the template relationship. Its LayoutCommand matches NewForTemplateForm,
        /// and its label has only the add-new icon and no text.
        /// </summary>
        public virtual StateConfiguration NewForTemplate
        {
            get
            {
                var r = RunAdjustment(New);
                r.Command = "NEWFORTEMPLATE";
                r.LayoutCommand = "NEWFORTEMPLATEFORM";
                r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return r;
            }
        }

        public virtual LayoutConfiguration NewForTemplateForm
        {
            get
            {
                // Built from NewForm, then restricted to the relationship: the link field is
                // removed, a header is added and the key gets a find-or-create row.
                var r = RunAdjustment(NewForm);

                var ap = new ParameterMap("InquiryTemplateTitle", "InquiryTemplateTitle");

                r.LayoutCommand = "NEWFORTEMPLATEFORM";
                // IntroTemplateID, the property ForTemplate matches on, is taken off the form. The
                // header template field then goes in at index 0, ahead of every other item.
                r.Items.RemoveBy("IntroTemplateID");
                r.Label.Text = "Add Inquiry Template to Template";
                r.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTemplateTemplate"));
				                // The item whose PropertyName is InquiryTemplateID is replaced by
				                // a horizontal field set under a find-or-create label. The set
				                // holds that same field at Anchor95 size.
				                r.Items.ReplaceBy((x) => x.PropertyName == "InquiryTemplateID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Inquiry Template or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("InquiryTemplateID").WithSize(SizeConfiguration.Anchor95)
                            
                        }
                    });
                // The save-and-continue button is renamed to save-and-new, and Enter is bound to
                // the same name, so both point at SaveNewAndNew.
                r.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                r.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is chosen after the header and field set are in place, so it is computed
                // over the final items.
                r.FocusPropertyName = FirstFocusableField(r.Items);
                return r;
            }
        }

        /// <summary>
        /// Edit state for the template relationship, paired with EditForTemplateForm through
        /// EDITFORTEMPLATEFORM. The grid's double-click and the added menu entry reach it by name.
        /// </summary>
        public virtual StateConfiguration EditForTemplate
        {
            get
            {
                var r = RunAdjustment(Edit);
                r.Command = "EDITFORTEMPLATE";
                r.LayoutCommand = "EDITFORTEMPLATEFORM";
                r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return r;
            }
        }

        /// <summary>
        /// Edit form built from EditForm with IntroTemplateID removed; the first focusable field is
        /// marked after the removal, so it comes from the remaining items.
        /// </summary>
        public virtual LayoutConfiguration EditForTemplateForm
        {
            get
            {
                var r = RunAdjustment(EditForm);
                r.LayoutCommand = "EDITFORTEMPLATEFORM";
                r.Items.RemoveBy("IntroTemplateID");
                MarkFirstFocusField(r.Items);
                return r;
            }
        }

        /// <summary>
        /// Delete action for the template relationship, labelled Remove. The grid form's toolbar
        /// and context menu refer to it by the name DeleteForTemplate.
        /// </summary>
        public virtual ActionConfiguration DeleteForTemplate
        {
            get
            {
                var r = RunAdjustment(Delete);
                r.Command = "DELETEFORTEMPLATE";
                r.Label.Text = "Remove";
                return r;
            }
        }

        #endregion
        #region Relationships - ForWorkflow
        /// <summary>
        /// Workflow relationship grid: it is built the same way as ForTemplate, but uses
        /// GetByInitialWorkflowID as the data method and InitialWorkflowID as the match property.
        /// </summary>
        public virtual StateConfiguration ForWorkflow
        {
            get
            {
                var r = RunAdjustment(Grid);
                r.Command = "FORWORKFLOW";
                r.LayoutCommand = "FORWORKFLOWFORM";
                r.Method = MethodConfiguration.MethodInvoke(typeof(InquiryTemplate.App), "GetByInitialWorkflowID");
                r.OperatingOnTypeMatchPropertyName = "InitialWorkflowID";
                return r;
            }
        }

        /// <summary>
        /// Removes the InitialWorkflowTitle column and routes delete, edit and new to the
        /// ForWorkflow members by name, with the same menu ordering as the template section.
        /// </summary>
        public virtual LayoutConfiguration ForWorkflowForm
        {
            get
            {
                var r = RunAdjustment(GridForm);

                r.LayoutCommand = "FORWORKFLOWFORM";
                r.Items.ChangeBy((a) => a is GridConfiguration, (a) =>
                {
                    var b = a as GridConfiguration;

                    b.ColumnSetup.RemoveBy("InitialWorkflowTitle");

                    b.ContextMenu.ChangeBy((x) => x.PropertyName == "Delete", (x) =>
                    {
                        x.PropertyName = "DeleteForWorkflow";
                        x.Title = "Remove";
                        return x;
                    });

                    b.DoubleClickPropertyName = "EditForWorkflow";
                    b.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForWorkflow", Title = "Edit " });
                    b.ContextMenu.ChangeBy((x) => x.PropertyName == "Edit", (x) => { x.Title = "Edit Relationship to "; return x; });

                    return b;
                });

                r.TopToolbar.ChangePropertyName("New", "NewForWorkflow");

                if (r.InitialSort == null) AdjustGridSort(r);

                r.TopToolbar.ChangePropertyName("Delete", "DeleteForWorkflow");
                r.Label = LabelConfiguration.TextOnly("Inquiry Templates");

                if (r.BottomToolbar != null)
                    r.BottomToolbar.RemoveBy("Tree");

                r.FocusPropertyName = FirstFocusableField(r.Items);

                return r;
            }
        }
		
        /// <summary>
        /// Header for the workflow relationship's new form, reading Title from __view.
        /// </summary>
        [TemplateField()]
        public string NewForWorkflowTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Inquiry Template to Workflow <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New state paired with NewForWorkflowForm through the NEWFORWORKFLOWFORM layout command.
        /// </summary>
        public virtual StateConfiguration NewForWorkflow
        {
            get
            {
                var r = RunAdjustment(New);
                r.Command = "NEWFORWORKFLOW";
                r.LayoutCommand = "NEWFORWORKFLOWFORM";
                r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return r;
            }
        }

        /// <summary>
        /// Removes InitialWorkflowID, the workflow match property, then adds the workflow header at
        /// index 0 and the find-or-create row for InquiryTemplateID.
        /// </summary>
        public virtual LayoutConfiguration NewForWorkflowForm
        {
            get
            {
                var r = RunAdjustment(NewForm);

                var ap = new ParameterMap("InquiryTemplateTitle", "InquiryTemplateTitle");

                r.LayoutCommand = "NEWFORWORKFLOWFORM";
                r.Items.RemoveBy("InitialWorkflowID");
                r.Label.Text = "Add Inquiry Template to Workflow";
                r.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForWorkflowTemplate"));
				                r.Items.ReplaceBy((x) => x.PropertyName == "InquiryTemplateID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Inquiry Template or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("InquiryTemplateID").WithSize(SizeConfiguration.Anchor95)
                            
                        }
                    });
                r.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                r.TopToolbar.SetEnter("SaveNewAndNew");
                r.FocusPropertyName = FirstFocusableField(r.Items);
                return r;
            }
        }

        /// <summary>
        /// Edit state paired with EditForWorkflowForm through the EDITFORWORKFLOWFORM layout
        /// command; the workflow grid opens it by name.
        /// </summary>
        public virtual StateConfiguration EditForWorkflow
        {
            get
            {
                var r = RunAdjustment(Edit);
                r.Command = "EDITFORWORKFLOW";
                r.LayoutCommand = "EDITFORWORKFLOWFORM";
                r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return r;
            }
        }

        /// <summary>
        /// Edit form with InitialWorkflowID removed before the first focusable field is marked.
        /// </summary>
        public virtual LayoutConfiguration EditForWorkflowForm
        {
            get
            {
                var r = RunAdjustment(EditForm);
                r.LayoutCommand = "EDITFORWORKFLOWFORM";
                r.Items.RemoveBy("InitialWorkflowID");
                MarkFirstFocusField(r.Items);
                return r;
            }
        }

        /// <summary>
        /// Remove action that the workflow grid's toolbar and context menu call by name.
        /// </summary>
        public virtual ActionConfiguration DeleteForWorkflow
        {
            get
            {
                var r = RunAdjustment(Delete);
                r.Command = "DELETEFORWORKFLOW";
                r.Label.Text = "Remove";
                return r;
            }
        }

        #endregion
        #region Relationships - ForMetaDataGroup
        /// <summary>
        /// Meta data group relationship grid: rows come from GetByMetaDataGroupID, and
        /// MetaDataGroupID is the match property.
        /// </summary>
        public virtual StateConfiguration ForMetaDataGroup
        {
            get
            {
                var r = RunAdjustment(Grid);
                r.Command = "FORMETADATAGROUP";
                r.LayoutCommand = "FORMETADATAGROUPFORM";
                r.Method = MethodConfiguration.MethodInvoke(typeof(InquiryTemplate.App), "GetByMetaDataGroupID");
                r.OperatingOnTypeMatchPropertyName = "MetaDataGroupID";
                return r;
            }
        }

        /// <summary>
        /// Removes the MetaDataGroupTitle column and renames delete, edit and new to the
        /// ForMetaDataGroup members, following the same steps as the other relationship grids.
        /// </summary>
        public virtual LayoutConfiguration ForMetaDataGroupForm
        {
            get
            {
                var r = RunAdjustment(GridForm);

                r.LayoutCommand = "FORMETADATAGROUPFORM";
                r.Items.ChangeBy((a) => a is GridConfiguration, (a) =>
                {
                    var b = a as GridConfiguration;

                    b.ColumnSetup.RemoveBy("MetaDataGroupTitle");

                    b.ContextMenu.ChangeBy((x) => x.PropertyName == "Delete", (x) =>
                    {
                        x.PropertyName = "DeleteForMetaDataGroup";
                        x.Title = "Remove";
                        return x;
                    });

                    b.DoubleClickPropertyName = "EditForMetaDataGroup";
                    b.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForMetaDataGroup", Title = "Edit " });
                    b.ContextMenu.ChangeBy((x) => x.PropertyName == "Edit", (x) => { x.Title = "Edit Relationship to "; return x; });

                    return b;
                });

                r.TopToolbar.ChangePropertyName("New", "NewForMetaDataGroup");

                if (r.InitialSort == null) AdjustGridSort(r);

                r.TopToolbar.ChangePropertyName("Delete", "DeleteForMetaDataGroup");
                r.Label = LabelConfiguration.TextOnly("Inquiry Templates");

                if (r.BottomToolbar != null)
                    r.BottomToolbar.RemoveBy("Tree");

                r.FocusPropertyName = FirstFocusableField(r.Items);

                return r;
            }
        }
		
        /// <summary>
        /// Header for the meta data group relationship's new form.
        /// </summary>
        [TemplateField()]
        public string NewForMetaDataGroupTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Inquiry Template to Meta Data Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New state paired with NewForMetaDataGroupForm through its layout command.
        /// </summary>
        public virtual StateConfiguration NewForMetaDataGroup
        {
            get
            {
                var r = RunAdjustment(New);
                r.Command = "NEWFORMETADATAGROUP";
                r.LayoutCommand = "NEWFORMETADATAGROUPFORM";
                r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return r;
            }
        }

        /// <summary>
        /// Removes MetaDataGroupID, the match property, before adding the header and the
        /// InquiryTemplateID find-or-create row.
        /// </summary>
        public virtual LayoutConfiguration NewForMetaDataGroupForm
        {
            get
            {
                var r = RunAdjustment(NewForm);

                var ap = new ParameterMap("InquiryTemplateTitle", "InquiryTemplateTitle");

                r.LayoutCommand = "NEWFORMETADATAGROUPFORM";
                r.Items.RemoveBy("MetaDataGroupID");
                r.Label.Text = "Add Inquiry Template to Meta Data Group";
                r.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMetaDataGroupTemplate"));
				                r.Items.ReplaceBy((x) => x.PropertyName == "InquiryTemplateID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Inquiry Template or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("InquiryTemplateID").WithSize(SizeConfiguration.Anchor95)
                            
                        }
                    });
                r.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                r.TopToolbar.SetEnter("SaveNewAndNew");
                r.FocusPropertyName = FirstFocusableField(r.Items);
                return r;
            }
        }

        /// <summary>
        /// Edit state paired with EditForMetaDataGroupForm; the grid's double-click targets it by
        /// name.
        /// </summary>
        public virtual StateConfiguration EditForMetaDataGroup
        {
            get
            {
                var r = RunAdjustment(Edit);
                r.Command = "EDITFORMETADATAGROUP";
                r.LayoutCommand = "EDITFORMETADATAGROUPFORM";
                r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return r;
            }
        }

        /// <summary>
        /// Edit form with MetaDataGroupID removed before focus is marked.
        /// </summary>
        public virtual LayoutConfiguration EditForMetaDataGroupForm
        {
            get
            {
                var r = RunAdjustment(EditForm);
                r.LayoutCommand = "EDITFORMETADATAGROUPFORM";
                r.Items.RemoveBy("MetaDataGroupID");
                MarkFirstFocusField(r.Items);
                return r;
            }
        }

        /// <summary>
        /// Remove action that the meta data group grid refers to by name.
        /// </summary>
        public virtual ActionConfiguration DeleteForMetaDataGroup
        {
            get
            {
                var r = RunAdjustment(Delete);
                r.Command = "DELETEFORMETADATAGROUP";
                r.Label.Text = "Remove";
                return r;
            }
        }

        #endregion
        #region Relationships - ForTaskTemplate
        /// <summary>
        /// Task template relationship grid: rows come from GetByDefaultTaskTemplateID, and
        /// DefaultTaskTemplateID is the match property.
        /// </summary>
        public virtual StateConfiguration ForTaskTemplate
        {
            get
            {
                var r = RunAdjustment(Grid);
                r.Command = "FORTASKTEMPLATE";
                r.LayoutCommand = "FORTASKTEMPLATEFORM";
                r.Method = MethodConfiguration.MethodInvoke(typeof(InquiryTemplate.App), "GetByDefaultTaskTemplateID");
                r.OperatingOnTypeMatchPropertyName = "DefaultTaskTemplateID";
                return r;
            }
        }

        /// <summary>
        /// Removes the DefaultTaskTemplateTitle column and routes delete, edit and new to the
        /// ForTaskTemplate members.
        /// </summary>
        public virtual LayoutConfiguration ForTaskTemplateForm
        {
            get
            {
                var r = RunAdjustment(GridForm);

                r.LayoutCommand = "FORTASKTEMPLATEFORM";
                r.Items.ChangeBy((a) => a is GridConfiguration, (a) =>
                {
                    var b = a as GridConfiguration;

                    b.ColumnSetup.RemoveBy("DefaultTaskTemplateTitle");

                    b.ContextMenu.ChangeBy((x) => x.PropertyName == "Delete", (x) =>
                    {
                        x.PropertyName = "DeleteForTaskTemplate";
                        x.Title = "Remove";
                        return x;
                    });

                    b.DoubleClickPropertyName = "EditForTaskTemplate";
                    b.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForTaskTemplate", Title = "Edit " });
                    b.ContextMenu.ChangeBy((x) => x.PropertyName == "Edit", (x) => { x.Title = "Edit Relationship to "; return x; });

                    return b;
                });

                r.TopToolbar.ChangePropertyName("New", "NewForTaskTemplate");

                if (r.InitialSort == null) AdjustGridSort(r);

                r.TopToolbar.ChangePropertyName("Delete", "DeleteForTaskTemplate");
                r.Label = LabelConfiguration.TextOnly("Inquiry Templates");

                if (r.BottomToolbar != null)
                    r.BottomToolbar.RemoveBy("Tree");

                r.FocusPropertyName = FirstFocusableField(r.Items);

                return r;
            }
        }
		
        /// <summary>
        /// Header for the task template relationship's new form.
        /// </summary>
        [TemplateField()]
        public string NewForTaskTemplateTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Inquiry Template to Task Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New state paired with NewForTaskTemplateForm through its layout command.
        /// </summary>
        public virtual StateConfiguration NewForTaskTemplate
        {
            get
            {
                var r = RunAdjustment(New);
                r.Command = "NEWFORTASKTEMPLATE";
                r.LayoutCommand = "NEWFORTASKTEMPLATEFORM";
                r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return r;
            }
        }

        /// <summary>
        /// Removes DefaultTaskTemplateID, the match property, then adds the header and the
        /// InquiryTemplateID find-or-create row.
        /// </summary>
        public virtual LayoutConfiguration NewForTaskTemplateForm
        {
            get
            {
                var r = RunAdjustment(NewForm);

                var ap = new ParameterMap("InquiryTemplateTitle", "InquiryTemplateTitle");

                r.LayoutCommand = "NEWFORTASKTEMPLATEFORM";
                r.Items.RemoveBy("DefaultTaskTemplateID");
                r.Label.Text = "Add Inquiry Template to Task Template";
                r.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTaskTemplateTemplate"));
				                r.Items.ReplaceBy((x) => x.PropertyName == "InquiryTemplateID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Inquiry Template or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("InquiryTemplateID").WithSize(SizeConfiguration.Anchor95)
                            
                        }
                    });
                r.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                r.TopToolbar.SetEnter("SaveNewAndNew");
                r.FocusPropertyName = FirstFocusableField(r.Items);
                return r;
            }
        }

        /// <summary>
        /// Edit state paired with EditForTaskTemplateForm; the task template grid opens it by name.
        /// </summary>
        public virtual StateConfiguration EditForTaskTemplate
        {
            get
            {
                var r = RunAdjustment(Edit);
                r.Command = "EDITFORTASKTEMPLATE";
                r.LayoutCommand = "EDITFORTASKTEMPLATEFORM";
                r.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return r;
            }
        }

        /// <summary>
        /// Edit form with DefaultTaskTemplateID removed before focus is marked.
        /// </summary>
        public virtual LayoutConfiguration EditForTaskTemplateForm
        {
            get
            {
                var r = RunAdjustment(EditForm);
                r.LayoutCommand = "EDITFORTASKTEMPLATEFORM";
                r.Items.RemoveBy("DefaultTaskTemplateID");
                MarkFirstFocusField(r.Items);
                return r;
            }
        }

        /// <summary>
        /// Remove action that the task template grid refers to by name.
        /// </summary>
        public virtual ActionConfiguration DeleteForTaskTemplate
        {
            get
            {
                var r = RunAdjustment(Delete);
                r.Command = "DELETEFORTASKTEMPLATE";
                r.Label.Text = "Remove";
                return r;
            }
        }

        #endregion
        #region Grid
        /// <summary>
        /// Column names with widths. Title, DefaultTaskTemplateTitle, InitialWorkflowTitle and
        /// SuccessTemplateTitle are each followed by their matching ID column at width 0, while
        /// Description and InquiryMethod have no ID column.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
				return new FastColumnList() {
					{"Title", 240},
					{"InquiryTemplateID", 0},
					{"Description", 120},
					{"DefaultTaskTemplateTitle", 120},
					{"DefaultTaskTemplateID", 0},
					{"InitialWorkflowTitle", 120},
					{"InitialWorkflowID", 0},
					{"InquiryMethod", 120},
					{"SuccessTemplateTitle", 120},
					{"SuccessTemplateID", 0},

				};
            }
        }
        public override string GridLabelText
        {
            get
            {
                return "Inquiry Templates";
            }
        }
        /// <summary>
        /// The grid opens sorted by Title in ascending order.
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get {
                return new Galsanex.Common.Lib.Linq.SortBy() {PropertyName="Title", Direction=Galsanex.Common.Lib.Linq.SortDirection.Ascending};
            }
        }
        #endregion
        #region Edit Form
        /// <summary>
        /// Uses a {{Title}} placeholder, the same template syntax as the relationship headers.
        /// </summary>
        public override string EditFormTitle
		{
            get
            {
                return "Edit Inquiry Template: {{Title}}";
            }
        }

        /// <summary>
        /// Edit form fields reuse the new form's list and append one tab that holds the alerts
        /// subview and the modifiable tab.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
		{
            get
            {
                // OverrideNewFormItems is used when it is set; otherwise NewFormFields goes
                // through AdjustNewFormItems, so the edit form gets the same order and horizontal
                // rows as the new form.
                var r = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The tab is sized Anchor95 with a height of 400. The alerts subview opens
                // AlertView with FORPARENT and maps InquiryTemplateID and SystemClassID together
                // with ParentID and ParentSystemClassID, so both source values must be loaded,
                // which NewFormAdditionalDataFields does.
                r.Add(new TabConfiguration() { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>() {
                    SubviewConfiguration.SimpleAsFit("Alerts", typeof(AlertView), "FORPARENT").WithMap(new [] { "InquiryTemplateID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
                    GetModifiableTab("InquiryTemplateID")
                }});

                return r;
            }
		}

        /// <summary>
        /// Starts from NewFormAdditionalDataFields and adds the four audit fields and five
        /// foreign-key titles. Each name is added only if it is missing, so none appear twice; with
        /// the three names listed there, the result has 3 + 9 = 12 entries.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var r = NewFormAdditionalDataFields;
                // The array is copied into a list so names can be appended, and the result is
                // returned as a new array.
                var l = r.ToList();
                if (!l.Contains("Created")) l.Add("Created");
                if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
                if (!l.Contains("Modified")) l.Add("Modified");
                if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");
                if (!l.Contains("MetaDataGroupTitle")) l.Add("MetaDataGroupTitle");
                if (!l.Contains("DefaultTaskTemplateTitle")) l.Add("DefaultTaskTemplateTitle");
                if (!l.Contains("InitialWorkflowTitle")) l.Add("InitialWorkflowTitle");
                if (!l.Contains("IntroTemplateTitle")) l.Add("IntroTemplateTitle");
                if (!l.Contains("SuccessTemplateTitle")) l.Add("SuccessTemplateTitle");
                r = l.ToArray();
                return r;
            }
        }
        #endregion
        #region New Form
        public override string NewFormTitle
        {
            get
            {
                return "Add Inquiry Template";
            }
        }

        /// <summary>
        /// Base field order for the new form; AdjustNewFormItems reorders and groups it, and
        /// EditFormFields reuses the adjusted list.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>() {
                FieldConfiguration.Auto("MetaDataGroupID"),
                FieldConfiguration.Auto("Title"),
                FieldConfiguration.Auto("Description"),
                FieldConfiguration.Auto("DefaultTaskTemplateID"),
                FieldConfiguration.Auto("InitialWorkflowID"),
                FieldConfiguration.Auto("InquiryMethod"),
                FieldConfiguration.Auto("IntroTemplateID"),
                FieldConfiguration.Auto("SuccessTemplateID"),

                };
            }
        }

        /// <summary>
        /// Values loaded with the new form besides its visible fields: the key, ParentView and
        /// SystemClassID. EditFormAdditionalDataFields builds on this list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new[] { "InquiryTemplateID", "ParentView", "SystemClassID" };
            }
        }
        #endregion

    }
}
