/*
 * Defines extra actions and layouts for the course view. The actions save quick assessment edits
 * or a new quick-course shape. The forms let users pick assessment periods, mass-add courses to a
 * master course, list courses missing a master course or an assessment period, and use a bare
 * selection grid. Each property getter builds a new configuration object on every read, so the
 * derived actions (AndBack, AndContinue, AndNew) can take a base action and overwrite a few
 * members without touching it. The save lambdas read the posted parameter dictionary p, turn
 * nested objects into entity or shape instances through ApplyDictionary, and return the result of
 * the App-level update method. Several forms start from GridForm and keep only its filter, label
 * and search toolbar items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Web.Script.Serialization;

namespace Galsanex.Platform.Application.Views
{
    public partial class CourseView : CrudViewBaseSimple<Course, Course.Full, Course.App, Galsanex.Platform.Application.Data.tw_Course, Guid>
    {
        /// <summary>
        /// Action that submits assessment edits for several courses in one request. Selection uses
        /// UseSelectAll on the Assessments property, and OperatingOnTypes lists both
        /// RegistrationJoinAssessmentPeriod and Registration as the types the change touches.
        /// </summary>
        public ActionConfiguration SaveQuickAssessment
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVEQUICKASSESSMENT",
                    Selection = SelectionConfiguration.UseSelectAll("Assessments"),
                    Label = LabelConfiguration.TextAndIcon("Save Assessments", "tw-icon-save"),
                    ResetDirty = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(RegistrationJoinAssessmentPeriod), typeof(Registration) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Flat list of every quick-assessment entry from every course. It is
                        // filled completely before the single UpdateQuickAssessments call.
                        List<RegistrationJoinAssessmentPeriod> delta = new List<RegistrationJoinAssessmentPeriod>();
                        var assessments = p.GetValueOr<object[]>("Assessments", null);
                        // When Assessments is missing or has no elements, the lambda skips the
                        // update entirely and falls through to return Success.
                        if (assessments != null && assessments.Length > 0)
                        {
                            foreach (var course in assessments)
                            {
                                // Each element is wrapped in a ParameterDictionary so its nested
                                // QuickAssessments array can be read. A course whose array is
                                // missing is skipped rather than treated as an error.
                                var courseParams = new ParameterDictionary(course);
                                var assessmentPeriodsParam = courseParams.GetValueOr<object[]>("QuickAssessments", null);
                                if (assessmentPeriodsParam != null)
                                {
                                    foreach (var assessmentDelta in assessmentPeriodsParam)
                                    {
                                        // One new RegistrationJoinAssessmentPeriod is created per
                                        // entry and populated from that entry's dictionary through
                                        // ApplyDictionary.
                                        var rjap = new RegistrationJoinAssessmentPeriod();
                                        var assessmentPeriodParams = new ParameterDictionary(assessmentDelta);
                                        rjap.ApplyDictionary(assessmentPeriodParams);
                                        delta.Add(rjap);
                                    }
                                }
                            }

                            // This call is reached whenever Assessments has at least one element,
                            // even if no course carried QuickAssessments. For example, two courses
                            // with 3 and 0 entries give a delta of 3, while two courses with none
                            // pass an empty delta.
                            return RegistrationJoinAssessmentPeriod.App.UpdateQuickAssessments(delta);
                        }

                        return ValidationResultCollection.Success;
                    })
                };
            }
        }

        public ActionConfiguration SaveQuickAssessmentAndBack
        {
            get
            {
                // Reading SaveQuickAssessment builds a new ActionConfiguration, so changing
                // Command, Label and Close here leaves the base action unchanged. The copy keeps
                // its Method, Selection, ResetDirty and type settings, so the save logic is
                // identical and only closing afterwards differs.
                var action = SaveQuickAssessment;
                action.Command = "SAVEQUICKASSESSMENTANDBACK";
                action.Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose");
                action.Close = true;
                return action;
            }
        }

        /// <summary>
        /// Saves a course entered on the quick form and closes the view. The derived Continue and
        /// New actions reuse this whole configuration, lambda included.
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
                    OperatingOnTypes = new List<Type>() { typeof(Course) },
                    ForceToList = new List<string>() { "AssessmentPeriodsForBlocks" },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var shape = new Course.App.QuickShape();

                        // AssessmentPeriodsInfo is read as a nested dictionary whose
                        // AssessmentPeriodsSelections entry is a JSON string. That is the same
                        // property name the checkbox group in AssessmentPeriodsForm binds, with
                        // AssessmentPeriodID as the item value.
                        var assessmentPeriodsInfo = p.GetValueOr<Dictionary<string, object>>("AssessmentPeriodsInfo", null);
                        // Starts as an empty list, so the key written below is present even when
                        // no info or no selections arrived.
                        var assessmentPeriodIdsForNonBlocks = new List<Guid>();
                        if (assessmentPeriodsInfo != null)
                        {
                            var assessmentPeriodsSelections = new ParameterDictionary(assessmentPeriodsInfo).GetValueOr<string>("AssessmentPeriodsSelections", null);
                            if (!string.IsNullOrEmpty(assessmentPeriodsSelections))
                            {
                                var j = new JavaScriptSerializer();
                                var deserialized = j.Deserialize<ParameterDictionary>(assessmentPeriodsSelections);
                                // Only the keys of the deserialized object are used, each parsed
                                // as a Guid, and the values are ignored. For example, an object
                                // with two GUID-string keys yields a list of two Guids. A key not
                                // in GUID format makes the Guid constructor throw FormatException,
                                // which nothing here catches.
                                assessmentPeriodIdsForNonBlocks = deserialized.Keys.Select(x => new Guid(x)).ToList();
                            }
                        }

                        // The list goes into p before ApplyDictionary runs, so the shape receives
                        // it together with the other posted fields. Adding it afterwards would
                        // leave the shape without it.
                        p["AssessmentPeriodIDsForNonBlocks"] = assessmentPeriodIdsForNonBlocks;

                        shape.ApplyDictionary(p);
                        // The result of UpdateNewQuickShape is returned unchanged as the action's
                        // result.
                        return Course.App.UpdateNewQuickShape(shape);
                    })
                };
            }
        }

        public ActionConfiguration SaveQuickNewAndContinue
        {
            get
            {
                // Works on a new copy of SaveQuickNewAndClose with the same lambda and settings,
                // but the view stays open. After success the command changes to EDIT.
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
                // Same save as SaveQuickNewAndClose on a new copy. Refresh is set and Close is
                // cleared, so the form stays open for another entry.
                var action = SaveQuickNewAndClose;
                action.Command = "SAVEQUICKNEWANDNEW";
                action.Refresh = true;
                action.Close = false;
                action.Label = LabelConfiguration.TextAndIcon("Save and New", "tw-icon-saveandnew");
                return action;
            }
        }

        public LayoutConfiguration AssessmentPeriodsForm
        {
            get
            {
                // The header text and the checkbox group share the same data-aware rule: both are
                // shown only while HasAssessmentPeriods is true, so when it is false neither
                // appears. The selected values land in AssessmentPeriodsSelections, which
                // SaveQuickNewAndClose later reads.
                return new FormConfiguration
                {
                    LayoutCommand = "ASSESSMENTPERIODSFORM",
                    CssClass = ".tw-course-generation-assessment-periods-wrapper",
                    DataFields = new List<string>
                    {
                        "PossibleAssessmentPeriods",
                        "HasAssessmentPeriods",
                        "AssessmentPeriodsSelections"
                    },
                    EmptyDatasetText = "&nbsp;",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<h4>Assessment Periods for Full Term/Non-Block Courses</h4><p>If this is a <strong>Full Term/Non-Block Course</strong> choose when this course will be assessed. If this is a Block course, ignore this section.</p>")
                            .WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName = "HasAssessmentPeriods",
                                Value = true,
                                Type = DataAwareChangeTypeEnum.Show
                            }),
                        new CheckboxGroupConfiguration
                        {
                            PropertyName = "AssessmentPeriodsSelections",
                            GetItemsFromPropertyName = "PossibleAssessmentPeriods",
                            GetItemsTextPropertyName = "AssessmentPeriodTypeTitle",
                            GetItemsValuePropertyName = "AssessmentPeriodID",
                            DataAwareness = new DataAwareChangeConfiguration
                            {
                                PropertyName = "HasAssessmentPeriods",
                                Value = true,
                                Type = DataAwareChangeTypeEnum.Show
                            }
                        }
                    }
                };
            }
        }

        public LayoutConfiguration MassAddToMasterCourseForm
        {
            get
            {
                // Starts from GridForm and keeps only its Filters, TextLabel and Search toolbar
                // items, dropping any other actions that toolbar carries.
                var grid = GridForm;

                var toolbar = grid.TopToolbar
                    .Where(x => x.Type == ToolbarItemType.Filters || x.Type == ToolbarItemType.TextLabel || x.Type == ToolbarItemType.Search)
                    .ToList();

                // Both actions are inserted at index 0, with Close inserted second. The toolbar
                // therefore reads Close, DoMassAdd, then the kept filter, label and search items.
                toolbar.InsertAt(0, ToolbarItemConfiguration.Action("DoMassAdd"));
                toolbar.InsertAt(0, ToolbarItemConfiguration.Action("Close"));

                // MasterCourseTitle is listed in DataFields even though no grid column shows it.
                // The label refers to it through the {{MasterCourseTitle}} placeholder.
                return new FormConfiguration
                {
                    LayoutCommand = "MassAddToMasterCourseForm",
                    Label = LabelConfiguration.TextOnly("Add Courses to {{MasterCourseTitle}}"),
                    DataFields = new List<string> { "CourseID", "MasterCourseID", "Title", "TermTitle", "TermID", "Department", "TeacherTitle", "TeacherID", "DepartmentID", "DepartmentTitle", "MasterCourseTitle" },
                    TopToolbar = toolbar,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                            {
                                // CourseID is given width 0 while the visible columns get 100. The
                                // grid and paging are set up here and are not copied from
                                // GridForm.
                                DoubleClickPropertyName = "Edit",
                                ColumnSetup = new List<GridColumnConfiguration>
                                {
                                    GridColumnConfiguration.Simple("CourseID",0),
                                    GridColumnConfiguration.Simple("Title",100),
                                    GridColumnConfiguration.Simple("TermTitle",100),
                                    GridColumnConfiguration.Simple("DepartmentTitle",100),
                                    GridColumnConfiguration.Simple("TeacherTitle",100)
                                }
                            },
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration> { 
                        PagingConfiguration.DefaultOn
                    },
                };  
            }
        }

        public LayoutConfiguration CoursesWithoutMasterCoursesForm
        {
            get
            {
                // Lists courses that have no master course. Each picklist filters on a property
                // also named in DataFields, and CountTowardGPAPickList is reused as the boolean
                // list for college-admission GPA, honors and weighted as well as InGPA. IsBlock
                // can be filtered on but has no grid column.
                return new FormConfiguration
                {
                    LayoutCommand = "CoursesWithoutMasterCoursesForm",
                    DataFields = new List<string> { "CourseID", "Title", "TermID", "TermTitle", "IsBlock", "InGPA", "InCollegeAdmissionGPA", "IsHonors", "IsWeighted" },
                    Label = LabelConfiguration.TextOnly("Courses With No Master Course"),
                    TopToolbar = new List<ToolbarItemConfiguration> { 
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("Edit"),
                        ToolbarItemConfiguration.Picklist(
                            typeof(TermWithWorkingAndCurrentAtTopPickList), "TermID", PrimitiveType.List, "By Term", 300,
                            true, false, false, true, null),
                        ToolbarItemConfiguration.Picklist(
                            typeof(CourseHasBlockSchedulePickList), "IsBlock", PrimitiveType.Boolean, "By Block Schedule", 300,
                            true, false, false, true),
                        ToolbarItemConfiguration.Picklist(
                            typeof(CountTowardGPAPickList), "InGPA", PrimitiveType.Boolean, "Count Towards GPA", 300,
                            true, false, false, true),
                        ToolbarItemConfiguration.Picklist(
                            typeof(CountTowardGPAPickList), "InCollegeAdmissionGPA", PrimitiveType.Boolean, "Count Towards College Admission GPA", 300,
                            true, false, false, true),
                        ToolbarItemConfiguration.Picklist(
                            typeof(CountTowardGPAPickList), "IsHonors", PrimitiveType.Boolean, "Honors Course", 300,
                            true, false, false, true),
                        ToolbarItemConfiguration.Picklist(
                            typeof(CountTowardGPAPickList), "IsWeighted", PrimitiveType.Boolean, "Weighted Course", 300,
                            true, false, false, true),
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // TermID, like CourseID, is carried at width 0 next to the width-100
                            // display columns.
                            DoubleClickPropertyName = "Edit",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("CourseID",0),
                                GridColumnConfiguration.Simple("Title",100),
                                GridColumnConfiguration.Simple("TermID",0),
                                GridColumnConfiguration.Simple("TermTitle",100),
                                GridColumnConfiguration.Simple("InGPA",100),
                                GridColumnConfiguration.Simple("InCollegeAdmissionGPA",100),
                                GridColumnConfiguration.Simple("IsHonors",100),
                                GridColumnConfiguration.Simple("IsWeighted",100)
                            }
                        },
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration> { 
                        PagingConfiguration.DefaultOn
                    },
                };  
            }
        }

        public LayoutConfiguration CoursesWithoutAssessmentPeriodsForm
        {
            get
            {
                // Same toolbar, fields and columns as CoursesWithoutMasterCoursesForm; only
                // LayoutCommand and the label differ. A change to filters or columns in one form
                // is not reflected in the other.
                return new FormConfiguration
                {
                    LayoutCommand = "CoursesWithoutAssessmentPeriodsForm",
                    DataFields = new List<string> { "CourseID", "Title", "TermID", "TermTitle", "IsBlock", "InGPA", "InCollegeAdmissionGPA", "IsHonors", "IsWeighted" },
                    Label = LabelConfiguration.TextOnly("Courses With No Assessment Period"),
                    TopToolbar = new List<ToolbarItemConfiguration> { 
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("Edit"),
                        ToolbarItemConfiguration.Picklist(
                            typeof(TermWithWorkingAndCurrentAtTopPickList), "TermID", PrimitiveType.List, "By Term", 300,
                            true, false, false, true, null),
                        ToolbarItemConfiguration.Picklist(
                            typeof(CourseHasBlockSchedulePickList), "IsBlock", PrimitiveType.Boolean, "By Block Schedule", 300,
                            true, false, false, true),
                        ToolbarItemConfiguration.Picklist(
                            typeof(CountTowardGPAPickList), "InGPA", PrimitiveType.Boolean, "Count Towards GPA", 300,
                            true, false, false, true),
                        ToolbarItemConfiguration.Picklist(
                            typeof(CountTowardGPAPickList), "InCollegeAdmissionGPA", PrimitiveType.Boolean, "Count Towards College Admission GPA", 300,
                            true, false, false, true),
                        ToolbarItemConfiguration.Picklist(
                            typeof(CountTowardGPAPickList), "IsHonors", PrimitiveType.Boolean, "Honors Course", 300,
                            true, false, false, true),
                        ToolbarItemConfiguration.Picklist(
                            typeof(CountTowardGPAPickList), "IsWeighted", PrimitiveType.Boolean, "Weighted Course", 300,
                            true, false, false, true),
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            DoubleClickPropertyName = "Edit",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("CourseID",0),
                                GridColumnConfiguration.Simple("Title",100),
                                GridColumnConfiguration.Simple("TermID",0),
                                GridColumnConfiguration.Simple("TermTitle",100),
                                GridColumnConfiguration.Simple("InGPA",100),
                                GridColumnConfiguration.Simple("InCollegeAdmissionGPA",100),
                                GridColumnConfiguration.Simple("IsHonors",100),
                                GridColumnConfiguration.Simple("IsWeighted",100)
                            }
                        },
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration> { 
                        PagingConfiguration.DefaultOn
                    },
                };
            }
        }

        // Used specifically for context dependent selection grids.
        public LayoutConfiguration BareGridForm
        {
            get
            {
                // RunAdjustment is applied to GridForm first. Despite its name, the toolbar
                // variable holds the whole adjusted form, not a toolbar list.
                var toolbar = RunAdjustment(GridForm);

                // Clearing InitialValue on every top toolbar item removes any preset value, so the
                // selection grid starts without defaults applied.
                foreach (var item in toolbar.TopToolbar)
                    item.InitialValue = null;
                toolbar.TopToolbar.Add(ToolbarItemConfiguration.Search);
                // Search and a Course Filters item are added before the type filter below, so both
                // pass it and appear in the final toolbar.
                toolbar.TopToolbar.Add(ToolbarItemConfiguration.Filters(typeof(Course)));

                // The grid inside the adjusted Items is changed in place, and that same Items list
                // is returned below, so these settings carry into the result. Select-all is
                // disabled, and each row gets a bulk check bound to the Include property.
                var grid = toolbar.Items.GetFirstGrid();
                grid.DontAllowSelectAll = true;
                grid.IncludeBulkCheckAsPropertyName = "Include";

                // Only Filters, TextLabel and Search items are kept. Any other item types from the
                // adjusted top toolbar are dropped here, after their initial values were cleared.
                var mainToolbar = toolbar
                    .TopToolbar
                    .Where(x => x.Type == ToolbarItemType.Filters || x.Type == ToolbarItemType.TextLabel || x.Type == ToolbarItemType.Search)
                    .ToList();

                // Returns a new form that reuses the adjusted DataFields, Items and BottomToolbar.
                // ListenForDataChanges, IgnoreDirty and UseForceListForSubViewProperties are set
                // on this form only.
                return new FormConfiguration
                {
                    LayoutCommand = "BAREGRIDFORM",
                    DataFields = toolbar.DataFields,
                    TopToolbar = mainToolbar,
                    Items = toolbar.Items,
                    BottomToolbar = toolbar.BottomToolbar,
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    UseForceListForSubViewProperties = true
                };
            }
        }
    }
}
