/*
 * Configures the admin CRUD view for curricula: grid columns, new and edit forms, a deep-copy
 * action, and a family of "ForProgram" states that list and edit curricula within one program. The
 * attributed properties in the fields region declare each data field's key, required flag,
 * new-record default, display and program lookup. Each ForProgram member starts from the matching
 * base state or layout passed through RunAdjustment, then sets paired command names: FORPROGRAM
 * with FORPROGRAMFORM, NEWFORPROGRAM with NEWFORPROGRAMFORM, EDITFORPROGRAM with
 * EDITFORPROGRAMFORM. The scoped grid layout points its toolbar, context menu and double-click at
 * those members by their property names, such as NewForProgram, EditForProgram and
 * DeleteForProgram.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class CurriculaView : CrudViewBaseSimple<Curricula, Curricula.Full, Curricula.App, tw_Curricula, Guid>
    {
        /// <summary>
        /// Toolbar action that calls DeepCopy on Curricula.App, named by string, for the selected
        /// row. A selection is required, and the action is flagged as changing data. AdjustGridForm
        /// places it on the grid toolbar through the string "DeepCopy", which matches this
        /// property's name.
        /// </summary>
        public ActionConfiguration DeepCopy
        {
            get
            {
                var result = new ActionConfiguration
                {
                    Command = "DEEPCOPY",
                    Method = MethodConfiguration.MethodInvoke(typeof(Curricula.App), "DeepCopy"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Deep Copy", "tw-icon-copy"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Curricula) },
                };
                return result;
            }
        }

        /// <summary>
        /// Changes only the Title column's width, to 300. Every other column keeps the width it
        /// arrived with.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return Columns.ChangeWidth("Title", 300);
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.Label = LabelConfiguration.TextOnly("Curricula");
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("DeepCopy"));
            return layout;
        }

        /// <summary>
        /// Drops any existing tab holding the course-template subview, then adds one tab of its
        /// own. That tab loads the subview with the FORCURRICULAWITHOUTINACTIVE command, while
        /// EditFormFields uses FORCURRICULA.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> fields)
        {
            fields.RemoveTab(typeof(CurriculaJoinCourseTemplateView));

            fields.Add(new TabConfiguration()
            {
                Size = SizeConfiguration.Anchor95AndHeight(400),
                Items = new List<LayoutFieldConfiguration>()
                {
                    SubviewConfiguration.SimpleAsFit("Course Templates in this Curriculum", typeof(CurriculaJoinCourseTemplateView), "FORCURRICULAWITHOUTINACTIVE"),
                    GetModifiableTab("CurriculaID"),
                }
            });

            return fields;
        }

        /// <summary>
        /// Title and ProgramID sit side by side in one full-width row. This getter never returns
        /// null, so the ?? in EditFormFields always takes this list and never falls back to
        /// NewFormFields. Each call builds a new list, so the tab that EditFormFields appends does
        /// not carry over to later callers.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("ProgramID"),
                    }),
                };
            }
        }

        #region fields

        /// <summary>
        /// Primary key. Each new record gets a fresh Guid, and the field is hidden and disabled in
        /// forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Curricula")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid CurriculaID { get; set; }

        /// <summary>
        /// Required link to a Program, chosen from the program picklist in NewOnly mode. The
        /// ForeignKey attribute pairs it with the program's Title and the ProgramTitle property
        /// below.
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.NewOnly)]
        [ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program")]
        [IsRequired]
        [NiceName("Program")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ProgramID { get; set; }

        /// <summary>
        /// Program title shown beside the id. It is searchable, unlike ProgramID. The ForProgram
        /// grid drops its column, and EditFormAdditionalDataFields requests it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Program")]
        public string ProgramTitle { get; set; }

        /// <summary>
        /// Required title of at most 100 characters, searchable and sortable.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Set to today on new records, shown with both date and time, and read-only in forms. It
        /// reaches the edit form only through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Today)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Both)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable and read-only. It is requested by EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Same defaults and display as Created.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Today)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Both)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Nullable and read-only, like CreatedBy.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        #region ViewForProgram

        /// <summary>
        /// Grid state scoped to one program. It copies the adjusted Grid state, loads rows through
        /// Curricula.App.GetByProgramID, and sets ProgramID as the match property.
        /// </summary>
        public virtual StateConfiguration ForProgram
        {
            get
            {
                var result = RunAdjustment(Grid);
                result.Command = "FORPROGRAM";
                result.LayoutCommand = "FORPROGRAMFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(Curricula.App), "GetByProgramID");
                result.OperatingOnTypeMatchPropertyName = "ProgramID";
                return result;
            }
        }
        


        public virtual LayoutConfiguration ForProgramForm
        {
            get
            {
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORPROGRAMFORM";


                // Rewrites each grid item: it drops the ProgramTitle column, turns Delete into a
                // "Remove" entry bound to DeleteForProgram, and routes double-click to
                // EditForProgram. The new "Edit " entry is inserted after Edit before Edit is
                // retitled. Because the new entry is named EditForProgram, the retitle step that
                // matches on "Edit" changes only the original entry.
                result.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var gr = a as GridConfiguration;
                        gr.ColumnSetup.RemoveBy("ProgramTitle");
                        gr.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForProgram";
                                x.Title = "Remove";
                                return x;
                            });
                        gr.DoubleClickPropertyName = "EditForProgram";
                        gr.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration()
                            {
                                PropertyName = "EditForProgram",
                                Title = "Edit ",
                            });
                        gr.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                            x =>
                            {
                                x.Title = "Edit Relationship to ";
                                return x;
                            });
                        return gr;
                    }
                    );
                // Swaps the toolbar's New button to the scoped NewForProgram state.
                result.TopToolbar.ChangePropertyName("New", "NewForProgram");
                // Applies the default sort only when the copied layout has no sort of its own.
                if (result.InitialSort == null) AdjustGridSort(result);
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForProgram");
                result.Label = LabelConfiguration.TextOnly("Curriculas");
                // The bottom toolbar can be null here, so the Tree button is removed only when the
                // toolbar exists.
                if (result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Handlebars-style header. The with block reads Title from the __view context, so the
        /// header names the program the curricula is being added to.
        /// </summary>
        [TemplateField]
        public string NewForProgramTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Curricula to Program <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New-record state for the program scope. It pairs with NEWFORPROGRAMFORM and shows an
        /// icon with no text.
        /// </summary>
        public virtual StateConfiguration NewForProgram
        {
            get
            {
                var result = RunAdjustment(New);
                result.Command = "NEWFORPROGRAM";
                result.LayoutCommand = "NEWFORPROGRAMFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }

        public virtual LayoutConfiguration NewForProgramForm
        {
            get
            {
                var result = RunAdjustment(NewForm);
                ParameterMap map = new ParameterMap("CurriculaTitle", "CurriculaTitle");
                result.LayoutCommand = "NEWFORPROGRAMFORM";
                // Removes the ProgramID picker from the form, then adds the header template as the
                // first item.
                result.Items.RemoveBy("ProgramID");
                result.Label.Text = "Add Curricula to Program";
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForProgramTemplate"));
                // Any CurriculaID item is replaced by a labelled vertical field set that holds the
                // same field at 95% width.
                result.Items.ReplaceBy(x => x.PropertyName == "CurriculaID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Curricula or create a new one..."),
                    Layout = FieldSetLayout.Vertical,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("CurriculaID").WithSize(SizeConfiguration.Anchor95),
                    },
                });
                // Replaces save-and-continue with save-and-new and binds Enter to it, so several
                // curricula can be added in a row.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Edit state for the program scope, shown as an icon only and paired with
        /// EDITFORPROGRAMFORM.
        /// </summary>
        public virtual StateConfiguration EditForProgram
        {
            get
            {
                var result = RunAdjustment(Edit);
                result.Command = "EDITFORPROGRAM";
                result.LayoutCommand = "EDITFORPROGRAMFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return result;
            }
        }

        public virtual LayoutConfiguration EditForProgramForm
        {
            get
            {
                var result = RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFORPROGRAMFORM";
                // Removes the ProgramID field from the edit form, then marks the first focusable
                // field.
                result.Items.RemoveBy("ProgramID");
                MarkFirstFocusField(result.Items);
                return result;
            }
        }

        /// <summary>
        /// Delete action reissued under the DELETEFORPROGRAM command and labelled "Remove". The
        /// scoped grid's toolbar and context menu both point to it.
        /// </summary>
        public virtual ActionConfiguration DeleteForProgram
        {
            get
            {
                var result = RunAdjustment(Delete);
                result.Command = "DELETEFORPROGRAM";
                result.Label.Text = "Remove";
                return result;
            }
        }
        #endregion ViewForProgram

        #region GeneralOverrides
        /// <summary>
        /// Title at 240 and ProgramTitle at 120 are visible widths. The two id columns are listed
        /// with a width of 0.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList result = new FastColumnList();
                result.Add("Title", 240);
                result.Add("CurriculaID", 0);
                result.Add("ProgramTitle", 120);
                result.Add("ProgramID", 0);
                return result;
            }
        }
        public override string GridLabelText { get { return "Curriculas"; } }
        public override SortBy GridInitialSort { get { return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending }; } }
        public override string EditFormTitle { get { return "Edit Curricula: {{Title}}"; } }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Takes the OverrideNewFormItems list, which is never null, and appends a
                // course-template tab loaded with the FORCURRICULA command.
                var form = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                form.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                SubviewConfiguration.SimpleAsFit("Course Templates in this Curricula", typeof(CurriculaJoinCourseTemplateView), "FORCURRICULA"),
                GetModifiableTab("CurriculaID"),
                    }
                });
                return form;
            }
        }
        /// <summary>
        /// Starts from NewFormAdditionalDataFields, which is { "CurriculaID" }, and appends each
        /// audit name and ProgramTitle only when missing. The result is six names: CurriculaID,
        /// Created, CreatedBy, Modified, ModifiedBy, ProgramTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var result = NewFormAdditionalDataFields;
                List<string> resultList = result.ToList();
                if (!resultList.Contains("Created")) resultList.Add("Created");
                if (!resultList.Contains("CreatedBy")) resultList.Add("CreatedBy");
                if (!resultList.Contains("Modified")) resultList.Add("Modified");
                if (!resultList.Contains("ModifiedBy")) resultList.Add("ModifiedBy");
                if (!resultList.Contains("ProgramTitle")) resultList.Add("ProgramTitle");
                result = resultList.ToArray();
                return result;
            }
        }
        public override string NewFormTitle { get { return "Add Curricula"; } }
        /// <summary>
        /// Lists ProgramID before Title. EditFormFields never reaches this list, because
        /// OverrideNewFormItems is never null.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.Auto("ProgramID"),
                FieldConfiguration.Auto("Title"),
            };
            }
        }
        /// <summary>
        /// CurriculaID is sent with the new form even though no visible field holds it.
        /// EditFormAdditionalDataFields builds on this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { "CurriculaID" }; } }
        #endregion GeneralOverrides
    }
}
