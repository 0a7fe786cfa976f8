namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using static Galsanex.Common.Lib.Extension;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Platform.Application.Data;
    
    /// <summary>
    ///  All generated Code in this file should not be edited.
    /// </summary>
    public partial class CoreRequirementAreaJoinCourseTemplateView
    {
        #region Modifiable - Primary Keys/Properties of When Wrapped With: If from View: CoreRequirementAreaJoinCourseTemplate | If From Table: tw_CoreRequirementAreaJoinCourseTemplate
        /// <summary>
        /// Like all properties on an app model that are backed by columns in the database that cannot be enumerated (i.e., those that are "free form" like strings, dates, doubles) the
        /// display text is configured using attributes.
        /// </summary>
        #region Required By Primary Key and Primary Key: CoreRequirementAreaJoinCourseTemplateID
        [IsRequired]
        [NiceName("Core Requirement Area Join Course Template")]
        [DoNotEncode]
        [DataField]
        [Disabled]
        [Hidden]
        [Sortable]
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid)]
        public virtual Guid CoreRequirementAreaJoinCourseTemplateID { get; set; }
        #endregion

        /// <summary>
        /// Like all properties on an app model that are backed by columns in the database that cannot be enumerated (i.e., those that are "free form" like strings, dates, doubles) the
        /// display text is configured using attributes.
        /// </summary>
        #region Required By Foreign Key and Foreign Key: CoreRequirementAreaID
        [PicklistField(PicklistName = typeof(CoreRequirementAreasForCoreRequirementJoinPickList), Mode = PicklistMode.Dependent, DynamicPropertyName = "CoreRequirementJoinID")]
        [NiceName("Core Requirement Area")]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [IsRequired]
        [UniqueValue(UniqueOnPropertyName = nameof(CourseTemplateID))]
        [ForeignKey(typeof(CoreRequirementArea), "Title", "CoreRequirementAreaTitle", "Core Requirement Area")]
        public virtual Guid CoreRequirementAreaID { get; set; }

        /// <summary>
        /// The ForeignKey attribute on CoreRequirementAreaID names this property as the display
        /// column for the area's Title.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Core Requirement Area")]
        public string CoreRequirementAreaTitle { get; set; }
        #endregion

        /// <summary>
        /// Like all properties on an app model that are backed by columns in the database that cannot be enumerated (i.e., those that are "free form" like strings, dates, doubles) the
        /// display text is configured using attributes.
        /// </summary>
        #region Required By Foreign Key and Foreign Key: CourseTemplateID
        [PicklistField(PicklistName = typeof(CourseTemplate.CourseTemplatePickList), Mode = PicklistMode.Dependent)]
        [NiceName("Course Template")]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [IsRequired]
        [ForeignKey(typeof(CourseTemplate), "Title", "CourseTemplateTitle", "Course Template")]
        public virtual Guid CourseTemplateID { get; set; }

        /// <summary>
        /// The ForeignKey attribute on CourseTemplateID names this property as the display column
        /// for the template's Title.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Course Template")]
        public string CourseTemplateTitle { get; set; }
        #endregion

        /// <summary>
        /// Like all properties on an app model that are backed by columns in the database that cannot be enumerated (i.e., those that are "free form" like strings, dates, doubles) the
        /// display text is configured using attributes.
        /// </summary>
        #region Required By Wrapped Property: Created
        [Disabled]
        [NiceName("Created")]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        public virtual DateTime Created { get; set; }
        #endregion

        /// <summary>
        /// Like all properties on an app model that are backed by columns in the database that cannot be enumerated (i.e., those that are "free form" like strings, dates, doubles) the
        /// display text is configured using attributes.
        /// </summary>
        #region CreatedBy
        [Disabled]
        [NiceName("Created By")]
        [DoNotEncode]
        [DataField]
        [Sortable]
        public virtual Guid? CreatedBy { get; set; }
        #endregion

        /// <summary>
        /// Like all properties on an app model that are backed by columns in the database that cannot be enumerated (i.e., those that are "free form" like strings, dates, doubles) the
        /// display text is configured using attributes.
        /// </summary>
        #region Required By Wrapped Property: Modified
        [Disabled]
        [NiceName("Modified")]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        public virtual DateTime Modified { get; set; }
        #endregion

        /// <summary>
        /// Like all properties on an app model that are backed by columns in the database that cannot be enumerated (i.e., those that are "free form" like strings, dates, doubles) the
        /// display text is configured using attributes.
        /// </summary>
        #region ModifiedBy
        [Disabled]
        [NiceName("Modified By")]
        [DoNotEncode]
        [DataField]
        [Sortable]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion

        #endregion
        #region State and Layout Registration for: ForCoreRequirementArea
        /// <summary>
        /// The grid of join rows for one area, loaded by GetByCoreRequirementAreaID.
        /// OperatingOnTypeMatchPropertyName ties the area being viewed to CoreRequirementAreaID.
        /// </summary>
        public virtual StateConfiguration ForCoreRequirementArea
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORCOREREQUIREMENTAREA";
                state.LayoutCommand = "FORCOREREQUIREMENTAREAFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(CoreRequirementAreaJoinCourseTemplate.App), nameof(CoreRequirementAreaJoinCourseTemplate.App.GetByCoreRequirementAreaID));
                state.OperatingOnTypeMatchPropertyName = nameof(CoreRequirementAreaID);
                var types = state.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof(CourseTemplate))) types.Add(typeof(CourseTemplate));
                if (!types.Contains(typeof(CoreRequirementArea))) types.Add(typeof(CoreRequirementArea));
                return state;
            }
        }

        public virtual LayoutConfiguration ForCoreRequirementAreaForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORCOREREQUIREMENTAREAFORM";
                layout.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var gridConfig = a as GridConfiguration;
                        // Every row here shares the same area, so its title column is dropped. The
                        // name must match the entry in GridColumns.
                        gridConfig.ColumnSetup.RemoveBy("CoreRequirementAreaTitle");
                        // Delete becomes DeleteForCoreRequirementArea, titled Remove. That action
                        // is built from this view's Delete, so it works on join rows.
                        gridConfig.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForCoreRequirementArea";
                                x.Title = "Remove";
                                return x;
                            });
                        // A double-click opens the course template through the view link, not the
                        // join row. The plain Edit entry stays for the relationship itself.
                        gridConfig.DoubleClickPropertyName = "EditForCoreRequirementAreaForm";
                        // Both the insert and the retitle below match on PropertyName, not on
                        // Title, so changing the title does not affect the match.
                        gridConfig.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForCoreRequirementAreaForm", Title = "Edit CourseTemplate" });
                        gridConfig.ContextMenu.ChangeBy(
                           x => x.PropertyName == "Edit",
                           x =>
                           {
                               x.Title = "Edit Relationship to CourseTemplate";
                               return x;
                           });
                        return gridConfig;
                    });

                // ChangeForCoreRequirementAreaForm finds this entry by the name
                // NewForCoreRequirementArea and turns it into MassAdd, so the two names have to
                // stay in step.
                layout.TopToolbar.ChangePropertyName("New", "NewForCoreRequirementArea");
                // The sort is only adjusted when the layout has no initial sort yet.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForCoreRequirementAreaForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForCoreRequirementArea");
                layout.Label = LabelConfiguration.TextOnly("Using this Core Requirement Area");
                // A layout may have no bottom toolbar, so it is checked before the Tree entry is
                // removed.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        [TemplateField]
        public string NewForCoreRequirementAreaTemplate
        {
            get
            {
                // Title comes from __view, the record the form was opened for, not from the new
                // join row.
                return "<div class='tw-info-header'>Add Course Template to Core Requirement Area <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }


        public virtual StateConfiguration NewForCoreRequirementArea
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORCOREREQUIREMENTAREA";
                state.LayoutCommand = "NEWFORCOREREQUIREMENTAREAFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        public virtual LayoutConfiguration NewForCoreRequirementAreaForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var parameterMap = new ParameterMap("Title", "CourseTemplateTitle");
                layout.LayoutCommand = "NEWFORCOREREQUIREMENTAREAFORM";
                // This form is reached from one area's list, so the area picker is removed and
                // only the course template is chosen.
                layout.Items.RemoveBy("CoreRequirementAreaID");
                layout.Label.Text = "Add Course Template to Core Requirement Area";
                // The header goes in at position 0, above every other item.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCoreRequirementAreaTemplate"));
                // The picker is wrapped in a fieldset with a label. The inner field keeps the
                // property name CourseTemplateID, so data binding is unchanged.
                layout.Items.ReplaceBy(
                    x => x.PropertyName == "CourseTemplateID",  
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Course Template or create a new one..."),
                        Layout = FieldSetLayout.FlowHorizontal,
                        Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("CourseTemplateID").WithSize(SizeConfiguration.Anchor95)
                            }
                    });

                // SaveNewAndContinue is renamed first, so SetEnter finds an entry named
                // SaveNewAndNew to bind the Enter key to.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForCoreRequirementArea
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORCOREREQUIREMENTAREA";
                action.Label.Text = "Remove";

                return action;
            }
        }

        /// <summary>
        /// Opens the course template of the selected row in its own window. The Edit buttons on the
        /// edit form also need a selection.
        /// </summary>
        public virtual ViewLinkConfiguration EditForCoreRequirementAreaForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(CourseTemplateView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Course Template", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }
        public virtual ViewLinkConfiguration NewCourseTemplateForCoreRequirementArea
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(CourseTemplateView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Course Template", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
            }
        }
        #endregion
        #region State and Layout Registration for: ForCourseTemplate
        /// <summary>
        /// Mirror of ForCoreRequirementArea, loaded by GetByCourseTemplateID and matched on
        /// CourseTemplateID.
        /// </summary>
        public virtual StateConfiguration ForCourseTemplate
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORCOURSETEMPLATE";
                state.LayoutCommand = "FORCOURSETEMPLATEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(CoreRequirementAreaJoinCourseTemplate.App), nameof(CoreRequirementAreaJoinCourseTemplate.App.GetByCourseTemplateID));
                state.OperatingOnTypeMatchPropertyName = nameof(CourseTemplateID);
                var types = state.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof(CourseTemplate))) types.Add(typeof(CourseTemplate));
                if (!types.Contains(typeof(CoreRequirementArea))) types.Add(typeof(CoreRequirementArea));
                return state;
            }
        }

        public virtual LayoutConfiguration ForCourseTemplateForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORCOURSETEMPLATEFORM";
                layout.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var gridConfig = a as GridConfiguration;
                        // Every row shares the same course template, so its title column is
                        // dropped. The name must match the entry in GridColumns.
                        gridConfig.ColumnSetup.RemoveBy("CourseTemplateTitle");
                        gridConfig.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForCourseTemplate";
                                x.Title = "Remove";
                                return x;
                            });
                        // A double-click opens the core requirement area through the view link,
                        // not the join row.
                        gridConfig.DoubleClickPropertyName = "EditForCourseTemplateForm";
                        gridConfig.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForCourseTemplateForm", Title = "Edit CourseTemplate" });
                        gridConfig.ContextMenu.ChangeBy(
                           x => x.PropertyName == "Edit",
                           x =>
                           {
                               x.Title = "Edit Relationship to CourseTemplate";
                               return x;
                           });
                        return gridConfig;
                    });

                // The New button becomes NewForCourseTemplate, whose layout is
                // NEWFORCOURSETEMPLATEFORM below.
                layout.TopToolbar.ChangePropertyName("New", "NewForCourseTemplate");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForCourseTemplateForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForCourseTemplate");
                layout.Label = LabelConfiguration.TextOnly("Belongs to Core Requirement Areas");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        [TemplateField]
        public string NewForCourseTemplateTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Course Template <b>{{#with __view}}{{Title}}{{/with}}</b> to Core Requirement Area</div>";
            }
        }


        public virtual StateConfiguration NewForCourseTemplate
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORCOURSETEMPLATE";
                state.LayoutCommand = "NEWFORCOURSETEMPLATEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        public virtual LayoutConfiguration NewForCourseTemplateForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var parameterMap = new ParameterMap("Title", "CoreRequirementAreaTitle");
                layout.LayoutCommand = "NEWFORCOURSETEMPLATEFORM";
                // This form is reached from one course template's list, so the template picker is
                // removed and only the area is chosen.
                layout.Items.RemoveBy("CourseTemplateID");
                layout.Label.Text = "Add Core Requirement Area to Course Template";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCourseTemplateTemplate"));
                layout.Items.ReplaceBy(
                    x => x.PropertyName == "CoreRequirementAreaID",  
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Core Requirement Area or create a new one..."),
                        Layout = FieldSetLayout.FlowHorizontal,
                        Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("CoreRequirementAreaID").WithSize(SizeConfiguration.Anchor95)
                            }
                    });

                // Renamed first, so SetEnter finds SaveNewAndNew.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForCourseTemplate
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORCOURSETEMPLATE";
                action.Label.Text = "Remove";

                return action;
            }
        }

        /// <summary>
        /// Opens the area of the selected row in its own window.
        /// </summary>
        public virtual ViewLinkConfiguration EditForCourseTemplateForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(CoreRequirementAreaView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Core Requirement Area", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }
        public virtual ViewLinkConfiguration NewCoreRequirementAreaForCourseTemplate
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(CoreRequirementAreaView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Core Requirement Area", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
            }
        }
        #endregion
        
        #region Properties Related to the Grid: Only used if view/forms are going to actually show a grid will those descriptions be.
        /// <summary>
        /// Indicates the columns that should be shown on the grid for this type, the columns should be stored in the order that
        /// there are to be shown, higher priority columns should be first.  You should override this property when you presentable
        /// columns that are different then can be inferred by the cross section of the tables on this form. Default implementation
        /// gathers a column set from all columns found on the tables enumerated in DataSourceType.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The key columns have width 0. ForCoreRequirementAreaForm and
                // ForCourseTemplateForm remove the title columns by these names, so renaming an
                // entry here breaks those removals.
                return new FastColumnList
                {
                    { "CoreRequirementAreaJoinCourseTemplateID", 0 },
                    { "CoreRequirementAreaTitle", 120 },
                    { "CoreRequirementAreaID", 0 },
                    { "CourseTemplateTitle", 120 },
                    { "CourseTemplateID", 0 },

                };
            }
        }

        /// <summary>
        /// Indicates the label for all grids produced from this type.
        /// </summary>
        public override string GridLabelText
        {
            get
            {
                return "Core Requirement Area Join Course Templates";
            }
        }

        /// <summary>
        /// Indicates the initial sort requested by the admin when this object's grid comes up.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                // Sorts on the area title, a column that ForCoreRequirementAreaForm removes from
                // its own grid.
                return new SortBy { PropertyName = "CoreRequirementAreaTitle", Direction = SortDirection.Ascending };
            }
        }
        #endregion
        #region Properties Related To Edit Forms: Editing a single Core Requirement Area for Course Template object
        /// <summary>
        /// Gets the title of the Edit Form for this view, this is the form shown to the user when editing a single instance of an
        /// object on the view that is editable.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit  Course Template to Core Requirement Area ";
            }
        }

        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                return "<div style='padding: 10px;'>Course Template :&nbsp;&nbsp;<b>{{CourseTemplateTitle}}</b><br/><br/>Core Requirement Area:&nbsp;&nbsp;<b>{{CoreRequirementAreaTitle}}</b></div>";
            }
        }


        /// <summary>
        /// A default edit form generated from the set of OverrideNewFormItems and those form fields indicated by NewFormFields.  These
        /// LayoutFieldConfigurations will be wrapped in a FormCongiguration that is one or two columns depending on how long the input fields appear.  Mark
        /// your property with the HalfWidthInputAttribute to make it appear with twice as much room or, if it is a picklist, make it Multiple
        /// and that will cause it to render the input and associated button.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from the new-form fields and then reshapes them for editing. Both
                // InsertAt(0) calls put items on top, so the header inserted last ends up first
                // and the button row second.
                var fields = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));
                fields.InsertAt(0, ContainerConfiguration.Horizontal(
                    SizeConfiguration.Anchor95AndHeight(70),
                    new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Button("EditForCourseTemplateForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                        FieldConfiguration.Button("EditForCoreRequirementAreaForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    }));
                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // The two keys are removed so neither end of a link can be changed while editing.
                // The header shows both titles read-only instead.
                fields.RemoveBy("CourseTemplateID");
                fields.RemoveBy("CoreRequirementAreaID");

                // The fieldset keyed on the primary key is appended after all other fields.
                fields.Add(GetModifiableFieldset("CoreRequirementAreaJoinCourseTemplateID"));
                return fields;
            }
        }

        /// <summary>
        /// A set of data fields that should be sent to the client along with the Edit Form.  The Edit Form already begins with the
        /// fields specified in NewFormAdditionalDataFields so it is not necessary to enumerate those again.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Adds the audit fields and the two titles once each on top of the new-form
                // fields. HeaderForEdit needs the titles. The result is
                // {"CoreRequirementAreaJoinCourseTemplateID", "Created", "CreatedBy", "Modified",
                // "ModifiedBy", "CoreRequirementAreaTitle", "CourseTemplateTitle"}.
                var props = NewFormAdditionalDataFields;
                var newFields = props.ToList();
                if (!newFields.Contains("Created"))
                    newFields.Add("Created");
                if (!newFields.Contains("CreatedBy"))
                    newFields.Add("CreatedBy");
                if (!newFields.Contains("Modified"))
                    newFields.Add("Modified");
                if (!newFields.Contains("ModifiedBy"))
                    newFields.Add("ModifiedBy");
                if (!newFields.Contains("CoreRequirementAreaTitle"))
                    newFields.Add("CoreRequirementAreaTitle");
                if (!newFields.Contains("CourseTemplateTitle"))
                    newFields.Add("CourseTemplateTitle");
                props = newFields.ToArray();
                return props;
            }
        }
        #endregion
        #region Properties Related To New Forms: Adding a single Core Requirement Area to a Course Template object
        /// <summary>
        /// Gets the title of the New Form for this view, this is the form shown to the user to allow them enter new records.
        /// </summary>
        public override string NewFormTitle
        {
            get
            {
                return "Add  Course Template to Core Requirement Area ";
            }
        }

        /// <summary>
        /// A default new form for this object.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // EditFormFields and both NewFor forms remove or replace these entries by property
                // name, so the names have to stay as they are.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("CoreRequirementAreaID"),
                    FieldConfiguration.Auto("CourseTemplateID")
                };
            }
        }

        /// <summary>
        /// A set of data fields that should be sent to the client along with the New Form.  The New Form already begins with the
        /// fields specified in NewFormFields so it is not necessary to enumerate those again.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The primary key travels with the form even though the field is hidden and
                // disabled.
                return new string[] { "CoreRequirementAreaJoinCourseTemplateID" };
            }
        }

        #endregion
        #region Properties Related To Deleting CourseTemplate Associated With Core Requirement Area
        /// <summary>
        /// Gets a label configuration that should be used for the text and icon of the delete button by default.
        /// </summary>
        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }

        /// <summary>
        /// An action that deletes one or more records identified by their key for the view that enumerates it.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                // DeleteForCoreRequirementArea and DeleteForCourseTemplate start from this action,
                // so the mask set here also applies to them.
                var action = base.Delete;
                action.Mask = "Removing...";
                return action;
            }
        }
        #endregion
    }
}
