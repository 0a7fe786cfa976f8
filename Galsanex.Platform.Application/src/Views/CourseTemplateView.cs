/*
 * Defines the admin screen setup for course templates. Attributed properties describe each data
 * field. State, action, layout and view-link properties describe grids, forms and toolbars.
 * Layouts refer to actions and templates by strings that match property names declared here, and
 * layout commands such as "QUICKNEWFORM" or "BAREGRIDFORM" match layout property names. Row
 * actions either invoke a named CourseTemplate.App method or run a lambda that checks IDs from the
 * parameter dictionary and calls the generic CRUD Update. Private helpers build
 * For/New/Edit/Delete setups for five parent entities from the base configurations, and
 * EditFormFields reuses the new-form field layout before appending a tab panel of subviews.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The five type arguments are the same types passed to GalsanexCrudApplicationLogic inside the
    /// lambdas below, in a different order. CourseTemplate.App is also the type whose methods the
    /// MethodInvoke configurations name.
    /// </summary>
    public class CourseTemplateView : CrudViewBaseSimple<CourseTemplate, CourseTemplate.Full, CourseTemplate.App, tw_CourseTemplate, Guid>
    {
        /// <summary>
        /// In this view only QuickNewForm lists this field, and the quick-save actions copy it into
        /// a QuickShape. For both the edit and the new finder, the chosen Teacher's TeacherID
        /// becomes the value and its PersonTitle becomes the shown text.
        /// </summary>
        [DataField]
        [NiceName("Default Teacher")]
        [PicklistField(PicklistName = typeof (ActiveTeacherPickList),
            Mode = PicklistMode.AlwaysQuery, OperatingOnType = typeof (Teacher),
            FinderEditReturnPropertyName="TeacherID", FinderEditReturnTitlePropertyName="PersonTitle",
FinderNewReturnPropertyName="TeacherID", FinderNewReturnTitlePropertyName="PersonTitle")]
        public Guid? DefaultTeacherID { get; set; }

        /// <summary>
        /// Same picklist and finder mapping as DefaultTeacherID. The quick-new form shows both
        /// fields together in its Teachers field set.
        /// </summary>
        [DataField]
        [NiceName("Second Teacher")]
        [PicklistField(PicklistName = typeof(ActiveTeacherPickList), OperatingOnType = typeof(Teacher),
            Mode = PicklistMode.AlwaysQuery,
    FinderEditReturnPropertyName="TeacherID", FinderEditReturnTitlePropertyName="PersonTitle",
FinderNewReturnPropertyName="TeacherID", FinderNewReturnTitlePropertyName="PersonTitle")]
        public Guid? SecondaryTeacherID { get; set; }

        /// <summary>
        /// Unlike the teacher fields, the finder maps back only CurriculaID and names no title
        /// property. Curricula1ID and Curricula2ID appear only in the quick-new form's Curricula
        /// field set.
        /// </summary>
        [DataField]
        [NiceName("Curriculum #1")]
        [PicklistField(PicklistName = typeof (Curricula.CurriculaPickList),
             OperatingOnType = typeof (Curricula), Mode = PicklistMode.AlwaysQuery,
             FinderNewReturnPropertyName = "CurriculaID", FinderEditReturnPropertyName = "CurriculaID")]
        public Guid? Curricula1ID { get; set; }

        [DataField]
        [NiceName("Curriculum #2")]
        [PicklistField(PicklistName = typeof (Curricula.CurriculaPickList),
             OperatingOnType = typeof (Curricula), Mode = PicklistMode.AlwaysQuery,
             FinderNewReturnPropertyName="CurriculaID", FinderEditReturnPropertyName="CurriculaID")]
        public Guid? Curricula2ID { get; set; }

        /// <summary>
        /// AdjustGridColumns inserts this as a 120-wide column after DepartmentTitle. The mass-add
        /// grid and the master-course grid show it as well.
        /// </summary>
        [DataField]
        [Searchable, Sortable]
        [NiceName("Teacher")]
        public string TeacherTitle { get; set; }

        /// <summary>
        /// AdjustGridForm adds TeacherID to the grid's data fields so the "By Teacher" toolbar
        /// picklist, which filters on TeacherID, has a field to match. The mass-add form lists it
        /// too.
        /// </summary>
        [DataField]
        public Guid? TeacherID { get; set; }

        /// <summary>
        /// Selection state for a core requirement area. Its rows come from
        /// CourseTemplate.App.SearchNotInCoreRequirementArea, and its layout command names
        /// BareGridForm, whose grid marks chosen rows through the "Include" bulk checkbox. The
        /// single operating type ties the state to CoreRequirementAreaJoinCourseTemplate records.
        /// </summary>
        public StateConfiguration ForCoreRequirementAreaSelect
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "FORCOREREQUIREMENTAREASELECT",
                    LayoutCommand = "BAREGRIDFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(CourseTemplate.App), "SearchNotInCoreRequirementArea"),
                    OperatingOnTypes = new List<Type>()
                    {
                        typeof(CoreRequirementAreaJoinCourseTemplate),
                       
                    }
                };
            }
        }

        /// <summary>
        /// ChangeForMasterCourseForm puts this state first on the master-course toolbar. It loads
        /// rows through CourseTemplate.App.GetWithoutMasterCourse and shows them in
        /// MassAddToMasterCourseTemplateForm, where DoMassAdd links the selected rows.
        /// </summary>
        public StateConfiguration MassAddToMasterCourseTemplate
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MassAddToMasterCourseTemplate",
                    LayoutCommand = "MassAddToMasterCourseTemplateForm",
                    Label = LabelConfiguration.TextAndIcon("Mass Add", "tw-icon-addnew"),
                    Method = MethodConfiguration.MethodInvoke(typeof(CourseTemplate.App), "GetWithoutMasterCourse")
                };
            }
        }

        /// <summary>
        /// AdjustGridForm puts this state at the front of the main grid toolbar, and
        /// ChangeForDepartmentForm removes it again in the department context. It loads a blank
        /// shape from CourseTemplate.App.GetNewQuickShape into QuickNewForm.
        /// </summary>
        public StateConfiguration QuickNew
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "QUICKNEW",
                    LayoutCommand = "QUICKNEWFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(CourseTemplate.App), "GetNewQuickShape"),
                    Label = LabelConfiguration.TextAndIcon("Quick Add New Template", "tw-icon-quick-add")
                };
            }
        }
        /// <summary>
        /// Unlinks selected templates from their master course by updating MasterCourseID to null.
        /// The template itself is not deleted. It is used on the toolbar that
        /// ChangeForMasterCourseForm builds, and the selection allows several rows.
        /// </summary>
        public ActionConfiguration RemoveMasterCourse
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "RemoveMasterCourse",
                    Label = LabelConfiguration.TextAndIcon("Remove", "tw-icon-delete"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(CourseTemplate) },
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Validation outcomes collect here. A missing ID adds a "MissingID"
                        // result, and otherwise the results of Update are merged in with +=, so
                        // its messages reach the caller.
                        ValidationResultCollection results = ValidationResultCollection.Success;
                        // The ID is read twice. .Value is taken only in the else branch, after
                        // this check has shown the value is not null.
                        if (p.GetValueOr<Guid?>("CourseTemplateID") == null)
                            results.AddResult("MissingID", "Missing a course template id");
                        else
                        {
                            // The dictionary carries a single entry, MasterCourseID set to null,
                            // which is what clears the link. No other column is named in the
                            // update.
                            results += GalsanexCrudApplicationLogic<CourseTemplate, tw_CourseTemplate, CourseTemplate.Full, Guid, CourseTemplate.App>
                                .Update(p.GetValueOr<Guid?>("CourseTemplateID").Value , new ParameterDictionary
                                {
                                    {"MasterCourseID", null }
                                });
                        }
                        return results;
                    })
                };
            }
        }

        /// <summary>
        /// The "Add and Back" button on MassAddToMasterCourseTemplateForm. For a selected row it
        /// sets MasterCourseID to the master course in context. Close is set, and selection allows
        /// multiple rows.
        /// </summary>
        public ActionConfiguration DoMassAdd
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DoMassAdd",
                    Label = LabelConfiguration.TextAndIcon("Add and Back", "tw-icon-saveandclose"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Close = true,
                    OperatingOnTypes = new List<Type> { typeof(CourseTemplate) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        ValidationResultCollection results = ValidationResultCollection.Success;
                        // MasterCourseID is read from the same parameter dictionary as the row's
                        // ID. MassAddToMasterCourseTemplateForm lists MasterCourseID among its
                        // data fields.
                        var masterCourseId = p.GetValueOr<Guid?>("MasterCourseID");
                        var courseTemplateId = p.GetValueOr<Guid?>("CourseTemplateID");
                        // If either ID is null, one "MissingID" result is added and Update is not
                        // called. Otherwise the master course ID is passed in its string form from
                        // ToString, where RemoveMasterCourse passes null.
                        if (masterCourseId == null || courseTemplateId == null)
                            results.AddResult("MissingID", "Missing a course template or master course id");
                        else
                            results += GalsanexCrudApplicationLogic<CourseTemplate, tw_CourseTemplate, CourseTemplate.Full, Guid, CourseTemplate.App>
                                .Update(courseTemplateId.Value, new ParameterDictionary
                                {
                                    { "MasterCourseID" ,masterCourseId.ToString()}
                                });
                        
                        return results;
                    })
                };
            }
        }
        /// <summary>
        /// View link to an export built by ExportMapView.CreateFor and keyed on CourseTemplateID. A
        /// CourseTemplateStandardQuery is passed both as the only entry in the datasource list and
        /// as a separate argument. AdjustGridForm appends this link to the main grid toolbar.
        /// </summary>
        public ViewLinkConfiguration ExportCourseTemplates
        {
            get
            {
                return ExportMapView.CreateFor("ExportCourseTemplates", "CourseTemplateID", 
                    LabelConfiguration.TextAndIcon("Export Course Templates", "tw-icon-export"), "ExportCourseTemplates",
                    new List<Datasources.IGalsanexDatasource>
                    {
                        new Datasources.CourseTemplateStandardQuery()
                    }, new Datasources.CourseTemplateStandardQuery());
            }
        }

        /// <summary>
        /// Uses single selection (RequiredAndEnableOn), where RemoveMasterCourse and DoMassAdd use
        /// the multi variant. The method is named with nameof, so renaming CourseTemplate.App.Copy
        /// breaks the build here instead of failing at run time. AdjustGridForm places it after
        /// Delete.
        /// </summary>
        public ActionConfiguration Copy
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "COPY",
                    Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.MethodInvoke(typeof( CourseTemplate.App), nameof(CourseTemplate.App.Copy)),
                    OperatingOnTypes = new List<Type> { typeof( CourseTemplate) },
                    CausesDataChange = true
                };
            }
        }

        /// <summary>
        /// Base of the three quick-save buttons in QuickNewForm. Each read of this property builds
        /// a new ActionConfiguration, which is what lets SaveQuickNewAndContinue and
        /// SaveQuickNewAndNew change their own copy. The selection auto-selects the first record,
        /// and ResetDirty and Close are set.
        /// </summary>
        public ActionConfiguration SaveQuickNewAndClose
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVEQUICKNEWANDCLOSE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                    CausesDataChange = true,
                    ResetDirty = true,
                    Close = true,
                    OperatingOnTypes = new List<Type> { typeof( CourseTemplate) },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // The posted values, which are the fields QuickNewForm lists, including
                        // teachers and curricula, fill a fresh QuickShape through ApplyDictionary.
                        // UpdateNewQuickShape's result is returned as the action's result.
                        CourseTemplate.App.QuickShape newQuick = new  CourseTemplate.App.QuickShape();
                        newQuick.ApplyDictionary(p);
                        return  CourseTemplate.App.UpdateNewQuickShape(newQuick);
                    })
                };
            }
        }

        public ActionConfiguration SaveQuickNewAndContinue
        {
            get
            {
                // This copy keeps the lambda, selection, ResetDirty and CausesDataChange of the
                // close variant. It changes only the command, the label and the close behaviour,
                // and on success it switches to the "EDIT" command.
                var action = SaveQuickNewAndClose;
                action.Command = "SAVEQUICKNEWANDCONTINUE";
                action.OnSuccessChangeToCommand = "EDIT";
                action.Label = LabelConfiguration.TextAndIcon("Save and Continue", "tw-icon-saveandcontinue");
                action.Close = false;
                return action;
            }
        }

        public ActionConfiguration SaveQuickNewAndNew
        {
            get
            {
                // Another fresh copy of the close variant, with Refresh set and Close cleared
                // instead of switching to edit.
                var action = SaveQuickNewAndClose;
                action.Command = "SAVEQUICKNEWANDNEW";
                action.Refresh = true;
                action.Close = false;
                action.Label = LabelConfiguration.TextAndIcon("Save and New", "tw-icon-saveandnew");
                return action;
            }
        }

        /// <summary>
        /// The layout that ForCoreRequirementAreaSelect names. It keeps only the search and filter
        /// parts of the adjusted grid form and turns the grid into a bulk-check picker.
        /// </summary>
        public LayoutConfiguration BareGridForm
        {
            get
            {
                // Each item's InitialValue is cleared, so no toolbar filter starts with a preset
                // value. One example is the default passed to the "By Active Status" picklist in
                // GridTopToolbar.
                var baseForm = this.RunAdjustment(GridForm);
                foreach (var item in baseForm.TopToolbar)
                    item.InitialValue = null;

                // The Filters item is added before the Where below. Afterwards only TextSearch,
                // ViewFilters and Filter items remain, so buttons such as QuickNew, Copy, MassTag
                // and the export link are dropped.
                baseForm.TopToolbar.Add(ToolbarItemConfiguration.Filters(typeof(CourseTemplate)));
                var grids = baseForm.Items.GetFirstGrid();
                // Select-all is turned off, and each row's checkbox is bound to the "Include"
                // property name.
                grids.DontAllowSelectAll = true;
                grids.IncludeBulkCheckAsPropertyName = "Include";
                // The new form reuses baseForm's DataFields, Items and BottomToolbar objects
                // rather than building its own. It listens for data changes and ignores the dirty
                // state.
                var layout = new FormConfiguration
                {
                    LayoutCommand = "BAREGRIDFORM",
                    DataFields = baseForm.DataFields,
                    TopToolbar = baseForm.TopToolbar.Where(x => x.Type == ToolbarItemType.TextSearch ||
                    x.Type == ToolbarItemType.ViewFilters || x.Type == ToolbarItemType.Filter).ToList(),
                    Items = baseForm.Items,
                    BottomToolbar = baseForm.BottomToolbar,
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    UseForceListForSubViewProperties = true
                };

                return layout;
            }
        }

        /// <summary>
        /// Reads GridForm directly, without RunAdjustment, and keeps only its text search, view
        /// filter and filter items.
        /// </summary>
        public LayoutConfiguration MassAddToMasterCourseTemplateForm
        {
            get
            {
                var baseForm = this.GridForm;
                var parentToolbar = baseForm.TopToolbar.Where(x => x.Type == ToolbarItemType.TextSearch ||
                    x.Type == ToolbarItemType.ViewFilters || x.Type == ToolbarItemType.Filter).ToList();
                // Both inserts go to index 0, so the toolbar ends up as Close, then DoMassAdd,
                // then the kept search and filter items. DoMassAdd is named with nameof.
                parentToolbar.InsertAt(0, ToolbarItemConfiguration.Action(nameof(DoMassAdd)));
                parentToolbar.InsertAt(0, ToolbarItemConfiguration.Action("Close"));
                // The label's {{MasterCourseTitle}} placeholder is filled from the data, and
                // MasterCourseTitle is in the field list for that purpose. The grid has four
                // columns, with CourseTemplateID at width 0. A double-click uses "Edit", and
                // paging sits in the bottom toolbar.
                var layout = new FormConfiguration
                {
                    LayoutCommand = "MassAddToMasterCourseTemplateForm",
                    Label = LabelConfiguration.TextOnly("Course Templates to add to {{MasterCourseTitle}}"),
                    DataFields = new List<string> { "CourseTemplateID",
        "MasterCourseID",
        "Title",
        "TeacherTitle",
        "TeacherID",
        "DepartmentID",
        "DepartmentTitle",
        "MasterCourseTitle",
        "ProgramGroupID",
        "Title",
        "Description",
        "DepartmentID",
        "DefaultCourseNumber",
        "Credits",
        "AutoRegister",
        "OnTranscript",
        "InGPA",
        "IsHonors",
        "OnReport",
        "HoursOfInstruction",
        "HideGradebook",
        "Active",
        "InCollegeAdmissionGPA",
        "MasterCourseID",
        "AssessmentEntryType",
        "AssessmentGroupID",
        "IsWeighted",
        "IsCollegePrep",
        "CourseProgramOfStudyID"},
                    TopToolbar = parentToolbar,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration{  DoubleClickPropertyName="Edit", ColumnSetup = new List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple("CourseTemplateID", 0),
                            GridColumnConfiguration.Simple("Title", 100),
                            GridColumnConfiguration.Simple("DepartmentTitle", 100),
                              GridColumnConfiguration.Simple("TeacherTitle", 100)
                        }}
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.DefaultOn }

                };

                return layout;
            }
        }
        /// <summary>
        /// The layout for the QuickNew state. Its data fields match the values the quick-save
        /// lambda applies to a QuickShape. Focus starts on Title, and the toolbar offers the three
        /// quick-save variants and Close.
        /// </summary>
        public LayoutConfiguration QuickNewForm
        {
            get
            {
                // Credits here accepts up to 4 decimal places and no negatives. The full new form
                // in AdjustNewFormItems allows 3 decimal places.
                var layout = new FormConfiguration
                {
                    LayoutCommand = "QUICKNEWFORM",
                    DataFields = new List<string>
                    {
                        "CourseTemplateID",
                        "Title",
                        "Description",
                        "DepartmentID",
                        "ProgramGroupID",
                        "MasterCourseID",
                        "DefaultCourseNumber",
                        "AssessmentEntryType",
                        "Credits",

                        "DefaultTeacherID",
                        "SecondaryTeacherID",
                        "Curricula1ID",
                        "Curricula2ID"
                    },
                    Label = LabelConfiguration.TextOnly("Quick Add New Course Template"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("SaveQuickNewAndClose"),
                        ToolbarItemConfiguration.Action("SaveQuickNewAndContinue"),
                        ToolbarItemConfiguration.Action("SaveQuickNewAndNew"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    FocusPropertyName = "Title",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("Description"),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                        FieldConfiguration.NumberField("Credits", "Credits", new NumberFieldConfiguration
                        {
                            DecimalPrecision = 4,
                            AllowDecimals = true,
                            AllowNegatives = false
                        }), FieldConfiguration.Auto("AssessmentEntryType")),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                        FieldConfiguration.Auto("DepartmentID"), FieldConfiguration.Auto("DefaultCourseNumber")),
                        FieldConfiguration.Auto("MasterCourseID"),
                        FieldConfiguration.Auto("ProgramGroupID"),
        new FieldSetConfiguration{  Label = LabelConfiguration.TextOnly("Teachers"),
                            Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("DefaultTeacherID"),
                            FieldConfiguration.Auto("SecondaryTeacherID")
                        }},
                        new FieldSetConfiguration{  Label = LabelConfiguration.TextOnly("Curricula"),
                            Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("Curricula1ID"),
                            FieldConfiguration.Auto("Curricula2ID")
                        }}
                    }
                };

                return layout;
            }
        }


        /// <summary>
        /// Opens MassTagView in its MASSTAGFORM layout. It passes ParentSystemClassID from a new
        /// CourseTemplate's GetSystemClassId, the same value the SystemClassID property returns.
        /// Select-all is accepted, and AdjustGridForm appends this link to the main toolbar.
        /// </summary>
        public ViewLinkConfiguration MassTag
        {
            get
            {
                var config = new ViewLinkConfiguration
                {
                    ViewName = typeof(MassTagView),
                    Command = "MASSTAG",
                    LayoutCommand = "MASSTAGFORM",
                    Parameters = new ParameterDictionary("ParentSystemClassID", new CourseTemplate().GetSystemClassId()),
                    Label = LabelConfiguration.TextAndIcon("Mass Tag", "tw-icon-mass-tag"),
                    CanAcceptSelectAll = true
                };
                return config;
            }
        }

        /// <summary>
        /// With GridColumns as input, Description is removed and Title is set to 240. A 120-wide
        /// TeacherTitle is inserted after DepartmentTitle, so the order runs Title,
        /// CourseTemplateID, ProgramGroupTitle, ProgramGroupID, DepartmentTitle, TeacherTitle,
        /// DepartmentID, and then the rest.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return Columns.RemoveBy("Description")
                .ChangeWidth("Title", 240).InsertAfter(x => x.PropertyName == "DepartmentTitle",
                 GridColumnConfiguration.Simple("TeacherTitle",120));
        }
        /// <summary>
        /// Mutates the layout it receives and returns it. TeacherID is added so the teacher filter
        /// has a field. Copy goes after Delete, QuickNew goes to the front, and MassTag and the
        /// export link are appended at the end.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("TeacherID");
           layout.TopToolbar.InsertAfter("Delete",ToolbarItemConfiguration.Action( "Copy"));
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("QuickNew"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("MassTag"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ExportCourseTemplates"));
            // Each picklist below is inserted right after the text search box, so the one added
            // last sits nearest to it. The resulting order after search is: By Department,
            // Weighted Course, Honors Course, Count Towards College Admission GPA, Count Towards
            // GPA, By Teacher, By Program Group.
            layout.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.TextSearch,
                    ToolbarItemConfiguration.Picklist(typeof(ProgramGroup.ProgramGroupPickList), "ProgramGroupID",
                    PrimitiveType.String, "By Program Group", 300, true, false, false, true));

            layout.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.TextSearch,
                    ToolbarItemConfiguration.Picklist(typeof(TeachersForCourseTemplatePickList), "TeacherID",
                    PrimitiveType.Guid, "By Teacher", 300, true, false, false, true));

            // The four yes/no filters on InGPA, InCollegeAdmissionGPA, IsHonors and IsWeighted all
            // reuse CountTowardGPAPickList and use String rather than Guid. Only the teacher
            // filter uses PrimitiveType.Guid.
            layout.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.TextSearch,
                ToolbarItemConfiguration.Picklist(typeof(CountTowardGPAPickList), "InGPA",
                PrimitiveType.String, "Count Towards GPA", 300, true, false, false, true));

            layout.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.TextSearch,
                ToolbarItemConfiguration.Picklist(typeof(CountTowardGPAPickList), "InCollegeAdmissionGPA",
                PrimitiveType.String, "Count Towards College Admission GPA", 300, true, false, false, true));

            layout.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.TextSearch,
                ToolbarItemConfiguration.Picklist(typeof(CountTowardGPAPickList), "IsHonors",
                PrimitiveType.String, "Honors Course", 300, true, false, false, true));

            layout.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.TextSearch,
                ToolbarItemConfiguration.Picklist(typeof(CountTowardGPAPickList), "IsWeighted",
                PrimitiveType.String, "Weighted Course", 300, true, false, false, true));

            layout.TopToolbar.InsertAfter(item => item.Type == ToolbarItemType.TextSearch,
                ToolbarItemConfiguration.Picklist(typeof(Department.DepartmentPickList), "DepartmentID",
                PrimitiveType.String, "By Department", 300, true, false, false, true));
            return layout;
        }

        /// <summary>
        /// Tabs are moved by view type after renaming. Starting from EditFormFields' order (Tags,
        /// Evaluation Matrix, Curricula, Teachers, Core Requirement Areas, Courses, then the
        /// modifiable tab), moving Teachers to 0 and then Tags to 3 gives: Teachers, Evaluation
        /// Matrix, Curricula, Tags, Core Requirement Areas, Courses.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Items.ChangeTabTitle(typeof(CourseView), "Courses Created From");
            layout.Items.ChangeTabTitle(typeof (CourseTemplateJoinTeacherView), "Teachers");
            layout.Items = layout.Items.MoveTabTo(typeof(CourseTemplateJoinTeacherView), 0);
            layout.Items = layout.Items.MoveTabTo(typeof(TagJoinView), 3);
            return layout;
        }

        /// <summary>
        /// The incoming Fields list is not read. A new list is built and returned each call, and
        /// EditFormFields appends its tab panel to that list. The horizontal groups take both field
        /// configurations and plain property-name strings, such as "AssessmentEntryType", as
        /// entries.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Description uses an HTML editor here instead of the text area its attribute
            // describes. Credits allows 3 decimal places, HoursOfInstruction 2, and neither allows
            // negatives. The transcript and GPA flags sit in one field set with LabelWidth 60.
            List<LayoutFieldConfiguration> layout = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto("Title"),
                FieldConfiguration.HtmlEditor("Description", "Description"),
                FieldConfiguration.Auto("AssessmentGroupID"),
                new Fast.Horizontal(

            new Fast.Fields.Horizontal
            {
                FieldConfiguration.Auto("AutoRegister").WithQuickTip("When this option is enabled, then every student in the program(s) (i.e., grade levels) that this course is intended for will be registered for this course whenever the 'Auto_Registration' tool is run. FOr example, if this course is intended for the 8th grade, then when the 'Auto-Registration' tool is run, every student enrolled in the 8th grade for the selected term (e.g., Fall 2018) will be registered as a student taking this course."),
                FieldConfiguration.Auto("Active")

            }),
                new Fast.Horizontal(
                    new Fast.Fields.Horizontal
                    {
                        FieldConfiguration.NumberField("Credits", "Credits", new NumberFieldConfiguration
                        {
                            AllowDecimals = true,
                            AllowNegatives = false,
                            DecimalPrecision = 3
                        }),
                        "AssessmentEntryType"
                    }),
                new Fast.Horizontal(
                    new Fast.Fields.Horizontal
                    {
                        "DepartmentID",
                        "DefaultCourseNumber"
                    }),
                new FH(
                    new FFH
                    {
                        FieldConfiguration.Auto("MasterCourseID"),
                        FieldConfiguration.Auto("ProgramGroupID")
                    }
                    ),
                new FH
                (
                    new FFH
                    {
                        FieldConfiguration.Auto("HideGradebook")
                    }
                    ),
                new FH
                (
                    new FFH
                    {
                        FieldConfiguration.Auto("CourseProgramOfStudyID"),
                        "IsCollegePrep"
                    }
                    ),
                 new FH
                (
                    new FFH
                    {
                        FieldConfiguration.NumberField("HoursOfInstruction", "Hours of Instruction", new NumberFieldConfiguration
                        {
                            AllowDecimals = true,
                            AllowNegatives = false,
                            DecimalPrecision = 2
                        })
                    }
                    ),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Course Registration Options for Transcripts"),
                        LabelWidth = 60,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            new Fast.Horizontal(
                                new Fast.Fields.Horizontal
                                {
                                    FieldConfiguration.Auto("InGPA").WithQuickTip("Check this box if the course should count toward the standard GPA. The standard GPA includes courses that are academic and non-academic. To mark a course for the academic GPA, check the box next to 'Count Toward College Admission GPA' as well."),
                                    "InCollegeAdmissionGPA"
                                }

                                ),
                                new Fast.Horizontal(
                                new Fast.Fields.Horizontal
                                {
                                    "IsHonors", "IsWeighted"
                                }

                                ),
                                new Fast.Horizontal(
                                new Fast.Fields.Horizontal
                                {
                                    "OnTranscript", "OnReport"
                                }

                                )
                        }
                    }
            };
            return layout;
        }

        /// <summary>
        /// Mutates the given layout by removing the NewForDepartment and QuickNew toolbar entries,
        /// then returns the same object.
        /// </summary>
        public LayoutConfiguration ChangeForDepartmentForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("NewForDepartment");
            layout.TopToolbar.RemoveBy("QuickNew");
            return layout;
        }
        /// <summary>
        /// Adds CourseJoinTeacher to the state's operating types in place and returns the same
        /// state.
        /// </summary>
        public StateConfiguration ChangeForMasterCourse(StateConfiguration state)
        {
            state.OperatingOnTypes.Add(typeof(CourseJoinTeacher));
            return state;
        }
        /// <summary>
        /// Replaces the whole toolbar with mass add, edit, unlink and search, so templates are
        /// linked and unlinked here rather than created. The first grid gets three 200-wide
        /// columns, and its context menu is set to null.
        /// </summary>
        public LayoutConfiguration ChangeForMasterCourseForm(LayoutConfiguration layout)
        {
            layout.TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("MassAddToMasterCourseTemplate"),
                ToolbarItemConfiguration.Action("Edit"),
                ToolbarItemConfiguration.Action("RemoveMasterCourse"),
                ToolbarItemConfiguration.Search
            };
            var grid = layout.Items.GetFirstGrid();
            grid.ColumnSetup = new List<GridColumnConfiguration>
            {
                GridColumnConfiguration.Simple("Title", 200),
                GridColumnConfiguration.Simple("DepartmentTitle", 200),
                GridColumnConfiguration.Simple("TeacherTitle", 200)
            };
            grid.ContextMenu = null;
            return layout;
        }

        /// <summary>
        /// The getter builds a new CourseTemplate and reads its system class ID on every access,
        /// and the empty setter discards posted values. The Tags and Evaluation Matrix subviews map
        /// it to ParentSystemClassID, and NewFormAdditionalDataFields lists it.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get { return new CourseTemplate().GetSystemClassId(); }
            set { }
        }

        /// <summary>
        /// A new record gets a new Guid. The field is hidden and disabled, is a 0-width grid
        /// column, and NewForParentForm wraps it in a "find an existing" field set.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Course Template")]
        [Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid CourseTemplateID { get; set; }

        /// <summary>
        /// The ForeignKey names ProgramGroup's Title as the source for ProgramGroupTitle.
        /// ForParentForm relies on this "{parent}Title" naming when it drops the parent's title
        /// column, for example ProgramGroupTitle under ForProgramGroup.
        /// </summary>
        [PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.AlwaysQuery)]
        [ForeignKey(typeof(ProgramGroup), "Title", "ProgramGroupTitle", "ProgramGroup")]
        [NiceName("Program Group")]
        [Sortable, DataField, DoNotEncode]
        public virtual Guid? ProgramGroupID { get; set; }

        /// <summary>
        /// Filled through the ForeignKey on ProgramGroupID and added to the edit form's data fields
        /// by EditFormAdditionalDataFields.
        /// </summary>
        [DataField, Sortable, Searchable]
        [NiceName("Program Group")]
        public string ProgramGroupTitle { get; set; }

        /// <summary>
        /// Required, with a maximum of 100 characters, and it starts as an empty string on new
        /// records. It is the default sort column, and the quick-new form focuses it first.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable, DataField, DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// AdjustGridColumns removes this column from the grid, while it stays searchable.
        /// </summary>
        [NiceName("Description")]
        [DataField, DoNotEncode, Searchable]
        [NewValue("")]
        [IsTextArea]
        public virtual string Description { get; set; }

        /// <summary>
        /// Backs the "By Department" toolbar filter. Under ForDepartment the DepartmentTitle column
        /// is removed, and under NewForDepartment this field is removed from the form.
        /// </summary>
        [PicklistField(PicklistName = typeof(Department.DepartmentPickList), Mode = PicklistMode.AlwaysQuery)]
        [ForeignKey(typeof(Department), "Title", "DepartmentTitle", "Department")]
        [NiceName("Department")]
        [Sortable, DataField, DoNotEncode]
        public virtual Guid? DepartmentID { get; set; }

        [DataField, Sortable, Searchable]
        [NiceName("Department")]
        public string DepartmentTitle { get; set; }

        /// <summary>
        /// Limited to 50 characters and starts empty.
        /// </summary>
        [NiceName("Default Course Number")]
        [Sortable, DataField, DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public virtual string DefaultCourseNumber { get; set; }

        /// <summary>
        /// Required. No form in this view allows negative values, but the precision differs: 4
        /// decimal places in QuickNewForm and 3 in the full new form.
        /// </summary>
        [IsRequired]
        [NiceName("Credits")]
        [Sortable, DataField, DoNotEncode]
        public virtual decimal Credits { get; set; }

        /// <summary>
        /// AutoRegister, OnTranscript, InGPA, OnReport, HideGradebook, Active and
        /// InCollegeAdmissionGPA start as true on new records. IsHonors, IsWeighted and
        /// IsCollegePrep start as false.
        /// </summary>
        [NiceName("Auto Register")]
        [Sortable, DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool AutoRegister { get; set; }

        [NiceName("Show on Transcript")]
        [Sortable, DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool OnTranscript { get; set; }

        [NiceName("Count Toward GPA")]
        [Sortable, DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool InGPA { get; set; }

        [NiceName("Honors Course", "Courses marked as 'Honors' do not alter the calculation of the weighted GPA (i.e., by default, Honors courses will use the same unweighted value for their grades). The 'Honors' option is merely used to add a special notation to the course on assessment reports to denote that the course is an Honors course. If you would like to assign a weighted grading scheme to the course so that it is incldued in the weighted GPA, you must also check the box next to the 'Is Weighted' option in the Course settings.")]
        [Sortable, DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool IsHonors { get; set; }

        [NiceName("Show on Report")]
        [Sortable, DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool OnReport { get; set; }

        /// <summary>
        /// Nullable with no NewValue, so a new record has no hours until entered. The full new form
        /// accepts up to 2 decimal places.
        /// </summary>
        [NiceName("Hours Of Instruction")]
        [Sortable, DataField, DoNotEncode]
        public virtual decimal? HoursOfInstruction { get; set; }

        [IsRequired]
        [NiceName("Hide Gradebook")]
        [Sortable, DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool HideGradebook { get; set; }

        /// <summary>
        /// The BoolDisplay strings are HTML spans with status classes. GridTopToolbar adds the "By
        /// Active Status" picklist on this property.
        /// </summary>
        [NiceName("Active")]
        [Sortable, DataField, DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Set to the current time on new records and disabled for editing.
        /// EditFormAdditionalDataFields adds it and the other three audit fields to the edit form's
        /// data, while the new form does not list them.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Required, and starts as true. AdjustGridForm adds a toolbar filter on it.
        /// </summary>
        [IsRequired]
        [NiceName("Count Toward College Admission GPA", "Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs.")]
        [Sortable, DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool InCollegeAdmissionGPA { get; set; }

        /// <summary>
        /// DoMassAdd sets this to a chosen master course and RemoveMasterCourse clears it to null.
        /// Both use the generic Update.
        /// </summary>
        [PicklistField(PicklistName = typeof(MasterCourse.MasterCoursePickList), Mode = PicklistMode.AlwaysQuery)]
        [ForeignKey(typeof(MasterCourse), "Title", "MasterCourseTitle", "Master Course")]
        [NiceName("Master Course", "This field is used only if you have a year-long course that is split into two or more distinct semester courses (e.g., math fall semester, math spring semester) but which you prefer to represent as one single year-long course on transcripts (e.g., Math 9th grade), with or without their grades averaged together. Master courses allow your year-long courses to be displayed under one single label on transcripts. By default, when you don't use a master course, courses are listed on transcripts one line at a time for each term they are offered, along with the respective grade earned during that term. Here's an example:<br /><br /><table border='1px' cellpadding='2'><tr><th>Title</th><th>Fall<br />Grade</th><th>Spring<br />Grade</th></tr><tr><td>Math</td><td align='center'>A</td><td align='center'>&nbsp;</td></tr><tr><td>Math</td><td align='center'>&nbsp;</td><td align='center'>B</td></tr></table><br /><br />If, instead, you would like to list courses that span mutliple terms on the same line, then you must create a 'Master Course' list the relevant courses for each term under the same master course. For example, you may create a master course titled 'Math 9th Grade' (or perhaps just 'Math') and then list the Fall math course and the Spring math course under the same master course and this will yield the following on the transcript:<br /><br /><table border='1px' cellpadding='2'><tr><th>Title</th><th>Fall<br />Grade</th><th>Spring<br />Grade</th><th>Average</th></tr><tr><td>Math 9th Grade</td><td align='center'>A</td><td align='center'>B</td><td align='center'>A-</td></tr></table>")]
        [Sortable, DataField, DoNotEncode]
        public virtual Guid? MasterCourseID { get; set; }

        [DataField, Sortable, Searchable]
        [NiceName("Master Course")]
        public string MasterCourseTitle { get; set; }

        /// <summary>
        /// Required, at most 50 characters, and "LetterGrade" on new records.
        /// </summary>
        [IsRequired]
        [NiceName("Assessment Entry Type")]
        [Sortable, DataField, DoNotEncode, Searchable]
        [StringLength(50)]
        [NewValue("LetterGrade")]
        [AssessmentEntryTypePickList]
        public virtual string AssessmentEntryType { get; set; }

        /// <summary>
        /// The AssessmentGroup parent family below filters and edits on this ID.
        /// </summary>
        [PicklistField(PicklistName = typeof(AssessmentGroup.AssessmentGroupPickList), Mode = PicklistMode.AlwaysQuery)]
        [ForeignKey(typeof(AssessmentGroup), "Title", "AssessmentGroupTitle", "Assessment Group")]
        [NiceName("Assessment Group")]
        [Sortable, DataField, DoNotEncode]
        public virtual Guid? AssessmentGroupID { get; set; }

        [DataField, Sortable, Searchable]
        [NiceName("Assessment Group")]
        public string AssessmentGroupTitle { get; set; }

        [IsRequired]
        [NiceName("Is Weighted", "When this option is checked, the course will used the weighted value (usually on a 5.0 scale, but can vary depending on your school's custom settings) for any grades awarded to students taking this course when calculating the student's 'weighted GPA.'")]
        [Sortable, DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool IsWeighted { get; set; }

        [IsRequired]
        [NiceName("Is College Prep", "This option is currently used exclusively on the XAP transcript for schools in the state of Georgia. It currently serves no other purpose. If your school is not subimtting a XAP transcript to the state of Georgia, you may ignore the 'Is College Prep' checkbox altogether. Leaving it checked or unchecked will have no effect on anything except the XAP transcript.<br /><br />NOTE: DO NOT USE this option to designate a course as an 'academic course' to distinguish it from non-academic courses like PE. Use the 'Count Toward College Admission GPA' option for purpose of designating a course as an academic course instead.")]
        [Sortable, DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool IsCollegePrep { get; set; }

        /// <summary>
        /// Explicitly starts as null on new records.
        /// </summary>
        [PicklistField(PicklistName = typeof(CourseProgramOfStudy.CourseProgramOfStudyPickList), Mode = PicklistMode.AlwaysQuery)]
        [ForeignKey(typeof(CourseProgramOfStudy), "Title", "CourseProgramOfStudyTitle", "Course Program Of Study")]
        [NiceName("Course Program Of Study", "This option is currently used exclusively on the XAP transcript for schools in the state of Georgia. It currently serves no other purpose. If your school is not subimtting a XAP transcript to the state of Georgia, you may ignore this field.")]
        [Sortable, DataField, DoNotEncode]
        [NewValue(NewValue.SpecialValue.Null)]
        public virtual Guid? CourseProgramOfStudyID { get; set; }

        [DataField, Sortable, Searchable]
        [NiceName("Course Program Of Study")]
        public string CourseProgramOfStudyTitle { get; set; }

        /// <summary>
        /// The Department family. Each property delegates to a private helper with the parent name
        /// "Department", and the helper builds command strings such as "FORDEPARTMENT" and
        /// "DELETEFORDEPARTMENT".
        /// </summary>
        public virtual StateConfiguration ForDepartment
        {
            get { return ForParentState("Department"); }
        }

        public virtual LayoutConfiguration ForDepartmentForm
        {
            get { return ForParentForm("Department"); }
        }

        /// <summary>
        /// NewForParentForm inserts a template field named "NewFor" + parent + "Template", which
        /// resolves to this property for "Department". The {{#with __view}} block reads Title from
        /// the __view context.
        /// </summary>
        [TemplateField]
        public string NewForDepartmentTemplate
        {
            get { return "<div class='tw-info-header'>Add Course Template to Department <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }

        public virtual StateConfiguration NewForDepartment
        {
            get { return NewForParentState("Department"); }
        }

        public virtual LayoutConfiguration NewForDepartmentForm
        {
            get { return NewForParentForm("Department", "Department"); }
        }

        public virtual StateConfiguration EditForDepartment
        {
            get { return EditForParentState("Department"); }
        }

        public virtual LayoutConfiguration EditForDepartmentForm
        {
            get { return EditForParentForm("Department"); }
        }

        public virtual ActionConfiguration DeleteForDepartment
        {
            get { return DeleteForParentAction("Department"); }
        }

        /// <summary>
        /// The MasterCourse family. ChangeForMasterCourse and ChangeForMasterCourseForm take
        /// configurations of these kinds and reshape them.
        /// </summary>
        public virtual StateConfiguration ForMasterCourse
        {
            get { return ForParentState("MasterCourse"); }
        }

        public virtual LayoutConfiguration ForMasterCourseForm
        {
            get { return ForParentForm("MasterCourse"); }
        }

        [TemplateField]
        public string NewForMasterCourseTemplate
        {
            get { return "<div class='tw-info-header'>Add Course Template to Master Course <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }

        public virtual StateConfiguration NewForMasterCourse
        {
            get { return NewForParentState("MasterCourse"); }
        }

        public virtual LayoutConfiguration NewForMasterCourseForm
        {
            // The second argument carries a spaced title for the form label: "Add Course Template
            // to Master Course".
            get { return NewForParentForm("MasterCourse", "Master Course"); }
        }

        public virtual StateConfiguration EditForMasterCourse
        {
            get { return EditForParentState("MasterCourse"); }
        }

        public virtual LayoutConfiguration EditForMasterCourseForm
        {
            get { return EditForParentForm("MasterCourse"); }
        }

        public virtual ActionConfiguration DeleteForMasterCourse
        {
            get { return DeleteForParentAction("MasterCourse"); }
        }

        /// <summary>
        /// The CourseProgramOfStudy family, built by the same helpers as the others.
        /// </summary>
        public virtual StateConfiguration ForCourseProgramOfStudy
        {
            get { return ForParentState("CourseProgramOfStudy"); }
        }

        public virtual LayoutConfiguration ForCourseProgramOfStudyForm
        {
            get { return ForParentForm("CourseProgramOfStudy"); }
        }

        [TemplateField]
        public string NewForCourseProgramOfStudyTemplate
        {
            get { return "<div class='tw-info-header'>Add Course Template to Course Program Of Study <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }

        public virtual StateConfiguration NewForCourseProgramOfStudy
        {
            get { return NewForParentState("CourseProgramOfStudy"); }
        }

        public virtual LayoutConfiguration NewForCourseProgramOfStudyForm
        {
            get { return NewForParentForm("CourseProgramOfStudy", "Course Program Of Study"); }
        }

        public virtual StateConfiguration EditForCourseProgramOfStudy
        {
            get { return EditForParentState("CourseProgramOfStudy"); }
        }

        public virtual LayoutConfiguration EditForCourseProgramOfStudyForm
        {
            get { return EditForParentForm("CourseProgramOfStudy"); }
        }

        public virtual ActionConfiguration DeleteForCourseProgramOfStudy
        {
            get { return DeleteForParentAction("CourseProgramOfStudy"); }
        }

        /// <summary>
        /// The AssessmentGroup family, built by the same helpers as the others.
        /// </summary>
        public virtual StateConfiguration ForAssessmentGroup
        {
            get { return ForParentState("AssessmentGroup"); }
        }

        public virtual LayoutConfiguration ForAssessmentGroupForm
        {
            get { return ForParentForm("AssessmentGroup"); }
        }

        [TemplateField]
        public string NewForAssessmentGroupTemplate
        {
            get { return "<div class='tw-info-header'>Add Course Template to Assessment Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }

        public virtual StateConfiguration NewForAssessmentGroup
        {
            get { return NewForParentState("AssessmentGroup"); }
        }

        public virtual LayoutConfiguration NewForAssessmentGroupForm
        {
            get { return NewForParentForm("AssessmentGroup", "Assessment Group"); }
        }

        public virtual StateConfiguration EditForAssessmentGroup
        {
            get { return EditForParentState("AssessmentGroup"); }
        }

        public virtual LayoutConfiguration EditForAssessmentGroupForm
        {
            get { return EditForParentForm("AssessmentGroup"); }
        }

        public virtual ActionConfiguration DeleteForAssessmentGroup
        {
            get { return DeleteForParentAction("AssessmentGroup"); }
        }

        /// <summary>
        /// The ProgramGroup family, built by the same helpers as the others.
        /// </summary>
        public virtual StateConfiguration ForProgramGroup
        {
            get { return ForParentState("ProgramGroup"); }
        }

        public virtual LayoutConfiguration ForProgramGroupForm
        {
            get { return ForParentForm("ProgramGroup"); }
        }

        [TemplateField]
        public string NewForProgramGroupTemplate
        {
            get { return "<div class='tw-info-header'>Add Course Template to Program Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }

        public virtual StateConfiguration NewForProgramGroup
        {
            get { return NewForParentState("ProgramGroup"); }
        }

        public virtual LayoutConfiguration NewForProgramGroupForm
        {
            get { return NewForParentForm("ProgramGroup", "Program Group"); }
        }

        public virtual StateConfiguration EditForProgramGroup
        {
            get { return EditForParentState("ProgramGroup"); }
        }

        public virtual LayoutConfiguration EditForProgramGroupForm
        {
            get { return EditForParentForm("ProgramGroup"); }
        }

        public virtual ActionConfiguration DeleteForProgramGroup
        {
            get { return DeleteForParentAction("ProgramGroup"); }
        }

        /// <summary>
        /// For parent "ProgramGroup" this gives Command "FORPROGRAMGROUP" and LayoutCommand
        /// "FORPROGRAMGROUPFORM". Rows load through CourseTemplate.App.GetByProgramGroupID and
        /// match on ProgramGroupID. ToUpperInvariant keeps the casing independent of the server
        /// culture.
        /// </summary>
        private StateConfiguration ForParentState(string parent)
        {
            var state = RunAdjustment(Grid);
            state.Command = "FOR" + parent.ToUpperInvariant();
            state.LayoutCommand = "FOR" + parent.ToUpperInvariant() + "FORM";
            state.Method = MethodConfiguration.MethodInvoke(typeof(CourseTemplate.App), "GetBy" + parent + "ID");
            state.OperatingOnTypeMatchPropertyName = parent + "ID";
            return state;
        }

        /// <summary>
        /// Starts from the adjusted grid form and rewires it for a parent: commands, menus and
        /// toolbar entries are renamed to their For{parent} forms.
        /// </summary>
        private LayoutConfiguration ForParentForm(string parent)
        {
            var layout = RunAdjustment(GridForm);
            layout.LayoutCommand = "FOR" + parent.ToUpperInvariant() + "FORM";
            // Only grid items are changed. The parent's title column is removed, since every row
            // shares that parent.
            layout.Items.ChangeBy(item => item is GridConfiguration, item =>
            {
                var grid = item as GridConfiguration;
                grid.ColumnSetup.RemoveBy(parent + "Title");
                // The context-menu Delete becomes DeleteFor{parent}, titled "Remove", and a
                // double-click opens EditFor{parent}.
                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                {
                    x.PropertyName = "DeleteFor" + parent;
                    x.Title = "Remove";
                    return x;
                });
                grid.DoubleClickPropertyName = "EditFor" + parent;
                // The new EditFor{parent} entry is inserted first. The retitle below matches
                // PropertyName "Edit" exactly, so it changes only the original entry and not the
                // inserted one.
                grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                    new ContextMenuConfiguration { PropertyName = "EditFor" + parent, Title = "Edit " });
                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                {
                    x.Title = "Edit Relationship to ";
                    return x;
                });
                return grid;
            });
            // Toolbar New and Delete are renamed to their parent-specific commands.
            layout.TopToolbar.ChangePropertyName("New", "NewFor" + parent);
            // AdjustGridSort is applied only when the adjusted layout has no initial sort.
            if (layout.InitialSort == null)
                AdjustGridSort(layout);
            layout.TopToolbar.ChangePropertyName("Delete", "DeleteFor" + parent);
            layout.Label = LabelConfiguration.TextOnly("Course Templates");
            // The bottom toolbar may be null, hence the check before removing any "Tree" item.
            if (layout.BottomToolbar != null)
                layout.BottomToolbar.RemoveBy("Tree");
            layout.FocusPropertyName = FirstFocusableField(layout.Items);
            return layout;
        }

        /// <summary>
        /// For "Department" this gives Command "NEWFORDEPARTMENT". The label is an icon with null
        /// text.
        /// </summary>
        private StateConfiguration NewForParentState(string parent)
        {
            var state = RunAdjustment(New);
            state.Command = "NEWFOR" + parent.ToUpperInvariant();
            state.LayoutCommand = "NEWFOR" + parent.ToUpperInvariant() + "FORM";
            state.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-addnew");
            return state;
        }

        /// <summary>
        /// Starts from the adjusted new form. The parent's ID field is removed, and the label uses
        /// parentTitle, which carries spaces such as "Program Group", rather than the code name.
        /// </summary>
        private LayoutConfiguration NewForParentForm(string parent, string parentTitle)
        {
            var layout = RunAdjustment(NewForm);
            layout.LayoutCommand = "NEWFOR" + parent.ToUpperInvariant() + "FORM";
            layout.Items.RemoveBy(parent + "ID");
            layout.Label.Text = "Add Course Template to " + parentTitle;
            // The header template is inserted at index 0, so it sits above all other fields. Its
            // name must match one of the [TemplateField] properties.
            layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewFor" + parent + "Template"));
            // The CourseTemplateID field is replaced by a field set holding the same field at
            // anchor 95, labelled as a finder for an existing template.
            layout.Items.ReplaceBy(x => x.PropertyName == "CourseTemplateID", new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Find an existing Course Template or create a new one..."),
                Layout = FieldSetLayout.Anchor,
                Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("CourseTemplateID").WithSize(SizeConfiguration.Anchor95)
                }
            });
            // SaveNewAndContinue is renamed to SaveNewAndNew, and Enter is bound to it.
            layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
            layout.TopToolbar.SetEnter("SaveNewAndNew");
            layout.FocusPropertyName = FirstFocusableField(layout.Items);
            return layout;
        }

        /// <summary>
        /// For "MasterCourse" this gives Command "EDITFORMASTERCOURSE". The label is an edit icon
        /// with null text.
        /// </summary>
        private StateConfiguration EditForParentState(string parent)
        {
            var state = RunAdjustment(Edit);
            state.Command = "EDITFOR" + parent.ToUpperInvariant();
            state.LayoutCommand = "EDITFOR" + parent.ToUpperInvariant() + "FORM";
            state.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-edit");
            return state;
        }

        /// <summary>
        /// Starts from the adjusted edit form and removes the parent's ID field. Focus is set
        /// through MarkFirstFocusField, where the other helpers assign FirstFocusableField to
        /// FocusPropertyName.
        /// </summary>
        private LayoutConfiguration EditForParentForm(string parent)
        {
            var layout = RunAdjustment(EditForm);
            layout.LayoutCommand = "EDITFOR" + parent.ToUpperInvariant() + "FORM";
            layout.Items.RemoveBy(parent + "ID");
            MarkFirstFocusField(layout.Items);
            return layout;
        }

        /// <summary>
        /// Reuses the adjusted Delete action under a DELETEFOR{PARENT} command and relabels its
        /// text "Remove".
        /// </summary>
        private ActionConfiguration DeleteForParentAction(string parent)
        {
            var action = RunAdjustment(Delete);
            action.Command = "DELETEFOR" + parent.ToUpperInvariant();
            action.Label.Text = "Remove";
            return action;
        }

        /// <summary>
        /// ID columns have width 0, so their values are carried in the grid without taking visible
        /// space. AdjustGridColumns then removes Description and adds TeacherTitle.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("CourseTemplateID", 0);
                columns.Add("ProgramGroupTitle", 120);
                columns.Add("ProgramGroupID", 0);
                columns.Add("Description", 120);
                columns.Add("DepartmentTitle", 120);
                columns.Add("DepartmentID", 0);
                columns.Add("DefaultCourseNumber", 120);
                columns.Add("Credits", 120);
                columns.Add("AutoRegister", 108);
                columns.Add("OnTranscript", 108);
                columns.Add("InGPA", 45);
                columns.Add("OnReport", 72);
                return columns;
            }
        }

        public override string GridLabelText
        {
            get { return "Course Templates"; }
        }

        /// <summary>
        /// Title ascending is the default. ForParentForm calls AdjustGridSort only when the layout
        /// has no initial sort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; }
        }

        /// <summary>
        /// Adds the "By Active Status" picklist on Active right after the text search box, 120
        /// wide, with "true" as its last argument. BareGridForm clears such initial values.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.TextSearch,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active",
                PrimitiveType.String, "By Active Status", 120, false, true, false, true, "true"));
            return toolbar;
        }

        /// <summary>
        /// {{Title}} is filled from the record being edited.
        /// </summary>
        public override string EditFormTitle
        {
            get { return "Edit Course Template: {{Title}}"; }
        }

        /// <summary>
        /// Takes OverrideNewFormItems when it is set, otherwise the list from AdjustNewFormItems.
        /// Because that method builds a new list each call, adding the tab panel does not alter the
        /// new form. The Tags and Evaluation Matrix maps pair CourseTemplateID with ParentID and
        /// SystemClassID with ParentSystemClassID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Tags", typeof(TagJoinView), "FORPARENT")
                            .WithMap(new[] { "CourseTemplateID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
                        SubviewConfiguration.SimpleAsFit("Evaluation Matrix", typeof(EvaluationMatrixJoinView), "FORPARENT")
                            .WithMap(new[] { "CourseTemplateID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
                        SubviewConfiguration.SimpleAsFit("Belongs to Curriculas", typeof(CurriculaJoinCourseTemplateView), "FORCOURSETEMPLATE"),
                        SubviewConfiguration.SimpleAsFit("Teachers in this Course Template", typeof(CourseTemplateJoinTeacherView), "FORCOURSETEMPLATE"),
                        SubviewConfiguration.SimpleAsFit("Belongs to Core Requirement Areas", typeof(CoreRequirementAreaJoinCourseTemplateView), "FORCOURSETEMPLATE"),
                        SubviewConfiguration.SimpleAsFit("Courses", typeof(CourseView), "FORCOURSETEMPLATE"),
                        GetModifiableTab("CourseTemplateID")
                    }
                });
                return fields;
            }
        }

        /// <summary>
        /// Copies the new-form extras and appends the audit and lookup-title fields, skipping any
        /// already present. From NewFormAdditionalDataFields' three names this yields twelve:
        /// CourseTemplateID, ParentView, SystemClassID, then Created through
        /// CourseProgramOfStudyTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields.ToList();
                foreach (var name in new[] { "Created", "CreatedBy", "Modified", "ModifiedBy", "ProgramGroupTitle",
                    "DepartmentTitle", "MasterCourseTitle", "AssessmentGroupTitle", "CourseProgramOfStudyTitle" })
                {
                    if (!fields.Contains(name))
                        fields.Add(name);
                }
                return fields.ToArray();
            }
        }

        public override string NewFormTitle
        {
            get { return "Add Course Template"; }
        }

        /// <summary>
        /// A flat list of every editable field. It is passed into AdjustNewFormItems, which builds
        /// its own arrangement without reading it.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ProgramGroupID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("DepartmentID"),
                    FieldConfiguration.Auto("DefaultCourseNumber"),
                    FieldConfiguration.Auto("Credits"),
                    FieldConfiguration.Auto("AutoRegister"),
                    FieldConfiguration.Auto("OnTranscript"),
                    FieldConfiguration.Auto("InGPA"),
                    FieldConfiguration.Auto("IsHonors"),
                    FieldConfiguration.Auto("OnReport"),
                    FieldConfiguration.Auto("HoursOfInstruction"),
                    FieldConfiguration.Auto("HideGradebook"),
                    FieldConfiguration.Auto("Active"),
                    FieldConfiguration.Auto("InCollegeAdmissionGPA"),
                    FieldConfiguration.Auto("MasterCourseID"),
                    FieldConfiguration.Auto("AssessmentEntryType"),
                    FieldConfiguration.Auto("AssessmentGroupID"),
                    FieldConfiguration.Auto("IsWeighted"),
                    FieldConfiguration.Auto("IsCollegePrep"),
                    FieldConfiguration.Auto("CourseProgramOfStudyID")
                };
            }
        }

        /// <summary>
        /// SystemClassID is listed so the computed value travels with the form data.
        /// EditFormAdditionalDataFields builds on this list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get { return new[] { "CourseTemplateID", "ParentView", "SystemClassID" }; }
        }
    }
}
