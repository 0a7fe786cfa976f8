/*
 * Sets up the admin CRUD view for evaluation matrix items. The attributed properties define each
 * column's key, picklist, default, label and display format. The overrides shape the grid,
 * toolbar, sort and the new and edit forms. A second group of states and layouts (the
 * ForEvaluationMatrix, NewForEvaluationMatrix, EditForEvaluationMatrix and
 * DeleteForEvaluationMatrix members) each start from the matching generic Grid, New, Edit or
 * Delete member and rename its command. Apart from the delete action, they also drop the matrix
 * field, so items can be listed and changed inside one matrix. A state reaches its form by a
 * LayoutCommand string that must equal the form's LayoutCommand, so the two literals have to
 * change together.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Excel.Lib;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    public class EvaluationMatrixItemView : CrudViewBaseSimple<EvaluationMatrixItem, EvaluationMatrixItem.Full, EvaluationMatrixItem.App, tw_EvaluationMatrixItem, Guid>
    {
        /// <summary>
        /// Removes every TabConfiguration from the given layout and then appends the modifiable
        /// fieldset for EvaluationMatrixItemID. A layout that carries the tab built in
        /// EditFormFields therefore loses it, including the registrations subview, and gets the
        /// fieldset at the end instead.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Items.RemoveBy(x => x is TabConfiguration);
            layout.Items.Add(GetModifiableFieldset("EvaluationMatrixItemID"));

            return layout;
        }

        /// <summary>
        /// Builds a new list on every read, so callers may mutate it, as EditFormFields does.
        /// Title, group, description and order sit in one horizontal container at 95% anchor width,
        /// and the checkboxes follow below it. EvaluationMatrixID is not included, unlike in
        /// NewFormFields.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                return new List<LayoutFieldConfiguration> {
                    ContainerConfiguration.Horizontal(
                        SizeConfiguration.Anchor95,
                        new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Auto("Title")
                            .WithLabel(LabelConfiguration.TextOnly("Matrix Item Label"))
                            .WithQuickTip("This is the label for the matrix item (e.g., Reading Skill, Writing Skill, etc.) that teachers will evaluate and will appear in the portal as well as all reports."),
                        FieldConfiguration.Auto("ParentEvaluationMatrixItemID")
                            .WithLabel(LabelConfiguration.TextOnly("Group (i.e., Parent Evaluation Matrix Item)"))
                            .WithQuickTip("This is used for grouping purposes. Evaluation matrix items can be ungrouped or grouped. If you decide to group matrix items, you must first create a matrix item that will serve as a group title (i.e., parent matrix item), then create further matrix items to act as group members (i.e., child matrix items). See below for examples:<br /><br /><ul> <li><strong>Ungrouped</strong><br/> Grade 8 Language Arts (<em>Matrix Title</em>)<br/> <ul> <li>Reading Skills (<em>Matrix Item Label</em>)</li><li>Writing Skills (<em>Matrix Item Label</em>)</li></ul> </li><li><strong>Grouped</strong><br/> Grade 8 Language Arts (<em>Matrix Title</em>)<br/> <ul> <li> Reading Skills (<em>Group (i.e., Parent Evaluation Matrix Item)</em>) <ul> <li>Comprehension (<em>Matrix Item Label</em>)</li><li>Fluency (<em>Matrix Item Label</em>)</li><li>Vocabulary (<em>Matrix Item Label</em>)</li></ul> </li><li> Writing Skills (<em>Group (i.e., Parent Evaluation Matrix Item)</em>) <ul> <li>Organization(<em>Matrix Item Label</em>)</li><li>Content (<em>Matrix Item Label</em>)</li><li>Polish (<em>Matrix Item Label</em>)</li></ul> </li></ul> </li></ul>"),
                        FieldConfiguration.Auto("Description"),
                        FieldConfiguration.Auto("Order")
                            .WithQuickTip("This is the order in which the evaluation matrix items will be displayed in the portal when teachers are evaluating students as well as on reports. The item with the lowest order number will be displayed first, at the top; the item with the highest order number will be displayed last, at the bottom.")
                        }
                    ),
                    FieldConfiguration.Auto("UseScale")
                        .WithQuickTip("Checking this box will allow this matrix item to use the evaluation matrix scale you selected on the previous page (see illustration below).<br /><img src='https://demo.example/images/help/evaluation_matrix_item_help.png' />"),
                    FieldConfiguration.Auto("UseNarrative"),
                    FieldConfiguration.Auto("UseDescription"),
                    FieldConfiguration.Auto("Active")
                        .WithQuickTip("Keep this option checked if you want to allow this matrix item to be evaluated. If you uncheck this option, teachers will no longer be able to evaluate this matrix item.")
                };
            }
        }

        /// <summary>
        /// Receives a new Guid when a record is created. Because it is hidden and disabled, users
        /// never type it, yet it is still sent through NewFormAdditionalDataFields and kept as a
        /// zero-width grid column.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
        [NiceName("Evaluation Matrix Item"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid EvaluationMatrixItemID { get; set; }



        /// <summary>
        /// The ForeignKey attribute pairs this key with the matrix Title shown as
        /// EvaluationMatrixTitle. The picklist is read-only, so the matrix is chosen from existing
        /// ones.
        /// </summary>
        [PicklistField(PicklistName = typeof(EvaluationMatrix.EvaluationMatrixPickList), Mode = PicklistMode.ReadOnly)]
        [ForeignKey(typeof(EvaluationMatrix), "Title", "EvaluationMatrixTitle", "Evaluation Matrix")]
        [IsRequired]
        [NiceName("Evaluation Matrix"), Sortable, DataField, DoNotEncode]
        public virtual Guid EvaluationMatrixID { get; set; }

        /// <summary>
        /// Display text for the matrix key above. The matrix-scoped grid removes this column
        /// because the matrix is already fixed there.
        /// </summary>
        [DataField, Sortable, Searchable]
        [NiceName("Evaluation Matrix")]
        public string EvaluationMatrixTitle { get; set; }


        /// <summary>
        /// Null means the item is ungrouped; a value points to the item acting as its group. The
        /// ForeignKey attribute maps it to ParentEvaluationMatrixItemTitle for display.
        /// </summary>
        [PicklistField(PicklistName = typeof(EvaluationMatrixItemNoParentPickList), Mode = PicklistMode.ReadOnly)]
        [ForeignKey(typeof(EvaluationMatrixItem), "Title", "ParentEvaluationMatrixItemTitle", "Parent Evaluation Matrix Item")]
        [NiceName("Parent Evaluation Matrix Item"), Sortable, DataField, DoNotEncode]
        public virtual Guid? ParentEvaluationMatrixItemID { get; set; }

        [DataField, Sortable, Searchable]
        [NiceName("Parent Evaluation Matrix Item")]
        public string ParentEvaluationMatrixItemTitle { get; set; }



        /// <summary>
        /// Required and limited to 500 characters; it is the label shown in the grid's widest
        /// column and in the edit form title.
        /// </summary>
        [IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable, StringLength(500), NewValue("")]
        public virtual string Title { get; set; }


        [NiceName("Description For Teacher/Advisor Portal", "Any content entered in this description box will be displayed on the teacher and advisor portals to explain how the matrix item should be assessed. The content will not, however, be published on the reports sent to parents.")]
        [Sortable, DataField, DoNotEncode, Searchable, IsTextArea]
        public virtual string Description { get; set; }


        /// <summary>
        /// Checked by default on new items, unlike the two narrative flags, which start unchecked.
        /// </summary>
        [NiceName("Include Scale"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public virtual bool UseScale { get; set; }


        /// <summary>
        /// The label describes narrative on published reports, while the property is named
        /// UseDescription. UseNarrative below controls the portal narrative box, so check the
        /// labels before swapping the two.
        /// </summary>
        [NiceName("Display Narrative on Published Reports", "Checking this box will display on the final published report, the teacher's or advisor's narrative about the student's performance on this matrix item (e.g., the written assessment about the student's performance on this particular skill). If you prefer not to display this on the report sent to parents, then leave this unchecked.")]
        [Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool UseDescription { get; set; }


        /// <summary>
        /// Items with a lower number come first, which matches the ascending GridInitialSort on
        /// this field.
        /// </summary>
        [IsRequired, NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
        public virtual int Order { get; set; }


        /// <summary>
        /// The BoolDisplay strings are HTML spans, so the grid shows styled Active or Inactive text
        /// rather than Yes or No.
        /// </summary>
        [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
        public virtual bool Active { get; set; }


        /// <summary>
        /// Filled with the client's current time on new records and disabled in forms. Modified
        /// below follows the same rule.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.LongDatetime), NewValue(NewValue.SpecialValue.NowOnClient)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }


        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.LongDatetime), NewValue(NewValue.SpecialValue.NowOnClient)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        [IsRequired, NiceName("Include Narrative Box in Teacher/Advisor Portals", "Enabling this option will allow teachers and advisors to see an additional comment box in their portals where they can provide input about the student's performance on the skill evaluated by this matrix item."), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool UseNarrative { get; set; }

        /// <summary>
        /// Derives the matrix-scoped grid state from the adjusted Grid. Rows are loaded by invoking
        /// GetByEvaluationMatrixID on EvaluationMatrixItem.App, with EvaluationMatrixID named as
        /// the property to match against.
        /// </summary>
        public virtual StateConfiguration ForEvaluationMatrix
        {
            get
            {
                var state = this.RunAdjustment(Grid);
                state.Command = "FOREVALUATIONMATRIX";
                state.LayoutCommand = "FOREVALUATIONMATRIXFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(EvaluationMatrixItem.App), "GetByEvaluationMatrixID");
                state.OperatingOnTypeMatchPropertyName = "EvaluationMatrixID";
                return state;
            }
        }
        /// <summary>
        /// Layout paired with ForEvaluationMatrix through the FOREVALUATIONMATRIXFORM command, and
        /// it reroutes the grid's actions to the scoped members.
        /// </summary>
        public virtual LayoutConfiguration ForEvaluationMatrixForm {
            get
            {
                var layout = this.RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FOREVALUATIONMATRIXFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var g = a as GridConfiguration;
                    g.ColumnSetup.RemoveBy("EvaluationMatrixTitle");
                    // Repoints Delete at DeleteForEvaluationMatrix, whose action is also labelled
                    // Remove.
                    g.ContextMenu.ChangeBy(
                        x => x.PropertyName == "Delete",
                        x =>
                        {
                            x.PropertyName = "DeleteForEvaluationMatrix";
                            x.Title = "Remove";
                            return x;
                        });
                    g.DoubleClickPropertyName = "EditForEvaluationMatrix";
                    // Inserts the new EditForEvaluationMatrix entry before retitling the original
                    // Edit. The retitle matches only PropertyName Edit, so the inserted entry
                    // keeps its own title.
                    g.ContextMenu.InsertAfter(
                        x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration
                        {
                            PropertyName = "EditForEvaluationMatrix",
                            Title = "Edit ",
                        });

                    g.ContextMenu.ChangeBy(
                        x => x.PropertyName == "Edit",
                        x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
                    return g;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForEvaluationMatrix");
                // Applies the grid's default sort only when the copied layout has none, so an
                // existing InitialSort is kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForEvaluationMatrix");
                layout.Label = LabelConfiguration.TextOnly("Evaluation Matrix Items");
                // The bottom toolbar can be null here, so Tree is removed only when a toolbar
                // exists.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header template for the scoped new form. It reads Title from the __view object in the
        /// template data and shows it in bold.
        /// </summary>
        [TemplateField]
        public string NewForEvaluationMatrixTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Evaluation Matrix Item to Evaluation Matrix <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForEvaluationMatrix
        {
            get
            {
                // The label has null text and only the add-new icon, so this state appears as an
                // icon button.
                var state = this.RunAdjustment(this.New);
                state.Command = "NEWFOREVALUATIONMATRIX";
                state.LayoutCommand = "NEWFOREVALUATIONMATRIXFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
        public virtual LayoutConfiguration NewForEvaluationMatrixForm
        {
            get
            {
                // Shapes the scoped new form: the matrix comes from context, so its field is
                // removed, and the header template is placed first.
                var layout = this.RunAdjustment(this.NewForm);
                var paramx = new ParameterMap("EvaluationMatrixItemTitle", "EvaluationMatrixItemTitle");
                layout.LayoutCommand = "NEWFOREVALUATIONMATRIXFORM";
                layout.Items.RemoveBy("EvaluationMatrixID");
                layout.Label.Text = "Add Evaluation Matrix Item to Evaluation Matrix";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForEvaluationMatrixTemplate"));
                // Replaces the item whose PropertyName is EvaluationMatrixItemID with a vertical
                // inline fieldset. The fieldset holds that same field at 95% width under a
                // find-or-create label.
                layout.Items.ReplaceBy(
                    x => x.PropertyName == "EvaluationMatrixItemID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Evaluation Matrix Item or create a new one..."),
                        Layout = FieldSetLayout.VerticalInline,
                        Items = new List<LayoutFieldConfiguration> {
                            FieldConfiguration.Auto("EvaluationMatrixItemID")
                                .WithSize(SizeConfiguration.Anchor95),
                        }
                    });
                // Swaps save-and-continue for save-and-new and binds Enter to it, so pressing
                // Enter saves and opens a fresh form for the next item.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        public virtual StateConfiguration EditForEvaluationMatrix
        {
            get
            {
                // Icon-only edit state whose LayoutCommand leads to EditForEvaluationMatrixForm.
                var state = this.RunAdjustment(this.Edit);
                state.Command = "EDITFOREVALUATIONMATRIX";
                state.LayoutCommand = "EDITFOREVALUATIONMATRIXFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }
        public virtual LayoutConfiguration EditForEvaluationMatrixForm
        {
            get
            {
                // Removes EvaluationMatrixID so the matrix of an existing item is not edited from
                // inside the scoped view. Focus is set by MarkFirstFocusField here, not by
                // assigning FocusPropertyName.
                var layout = this.RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFOREVALUATIONMATRIXFORM";
                layout.Items.RemoveBy("EvaluationMatrixID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }
        public virtual ActionConfiguration DeleteForEvaluationMatrix
        {
            get
            {
                // Only the command and label change, and the label Remove matches the retitled
                // context-menu entry.
                var action = this.RunAdjustment(this.Delete);
                action.Command = "DELETEFOREVALUATIONMATRIX";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// Columns appear in insertion order with the given pixel widths. The zero-width key
        /// columns stay in each row, as the inline notes say, while taking no visible space.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var c = new FastColumnList();
                c.Add("Title", 240);
                c.Add("EvaluationMatrixItemID", 0); //need this for keys
                c.Add("EvaluationMatrixTitle", 120);
                c.Add("EvaluationMatrixID", 0); //need this for keys
                c.Add("ParentEvaluationMatrixItemTitle", 120);
                c.Add("ParentEvaluationMatrixItemID", 0); //need this for keys
                c.Add("Description", 120);
                c.Add("UseScale", 72);
                c.Add("UseDescription", 126);
                c.Add("Order", 120);
                c.Add("Active", 54);
                c.Add("UseNarrative", 108);
                return c;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Evaluation Matrix Items";
            }
        }

        /// <summary>
        /// Ascending by Order, so the lowest Order value is listed first.
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "Order", Direction = SortDirection.Ascending }; } }

        /// <summary>
        /// Places an Active-status picklist filter backed by ActiveColumnFilter directly after the
        /// Search item of the base toolbar.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var t = base.GridTopToolbar();
            t.InsertAfter(
                x => x.Type == ToolbarItemType.Search,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120, false, true, false, true, "true")
                );
            return t;
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Evaluation Matrix Item: {{Title}}";
            }
        }

        /// <summary>
        /// OverrideNewFormItems never returns null here, so AdjustNewFormItems(NewFormFields) is
        /// never reached. The edit form is the new-form layout plus one 400-pixel tab holding the
        /// registrations subview and the modifiable tab.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                items.Add(
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration> {
                            SubviewConfiguration.SimpleAsFit("Registrations in this Evaluation Matrix Item", typeof(EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriodView), "FOREVALUATIONMATRIXITEM"),
                            GetModifiableTab("EvaluationMatrixItemID")
                        }
                    }
                );
                return items;
            }
        }
        /// <summary>
        /// Starts from NewFormAdditionalDataFields and appends audit and title fields, using
        /// Contains to skip duplicates. From the current base, the result has seven entries in this
        /// order: EvaluationMatrixItemID, Created, CreatedBy, Modified, ModifiedBy,
        /// EvaluationMatrixTitle, ParentEvaluationMatrixItemTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                string[] baseFields = NewFormAdditionalDataFields;
                List<string> additionalDataFields = baseFields.ToList();

                if (!additionalDataFields.Contains("Created")) additionalDataFields.Add("Created");
                if (!additionalDataFields.Contains("CreatedBy")) additionalDataFields.Add("CreatedBy");
                if (!additionalDataFields.Contains("Modified")) additionalDataFields.Add("Modified");
                if (!additionalDataFields.Contains("ModifiedBy")) additionalDataFields.Add("ModifiedBy");
                if (!additionalDataFields.Contains("EvaluationMatrixTitle")) additionalDataFields.Add("EvaluationMatrixTitle");
                if (!additionalDataFields.Contains("ParentEvaluationMatrixItemTitle")) additionalDataFields.Add("ParentEvaluationMatrixItemTitle");
                baseFields = additionalDataFields.ToArray();

                return baseFields;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Evaluation Matrix Item";
            }
        }

        /// <summary>
        /// A flat field list that includes EvaluationMatrixID. In this class it is read only as the
        /// unused fallback in EditFormFields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto("EvaluationMatrixID"),
                    FieldConfiguration.Auto("ParentEvaluationMatrixItemID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("UseScale"),
                    FieldConfiguration.Auto("UseDescription"),
                    FieldConfiguration.Auto("Order"),
                    FieldConfiguration.Auto("Active"),
                    FieldConfiguration.Auto("UseNarrative")
                };

            }
        }
        /// <summary>
        /// The key travels with new-form data even though no visible field shows it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] {
                    "EvaluationMatrixItemID"
                };
            }
        }
    }
}
