/*
 * Configures the screens and actions for document template joins, which link a document template
 * to a parent record identified by ParentID plus ParentSystemClassID. One group of members targets
 * courses: a form state presets TermID, its layout embeds a subview whose state lists courses or
 * course assessment periods that lack the chosen template, and an attach action sends the checked
 * rows to the App bulk methods. A second group adapts the inherited grid, new, edit and delete
 * states for use under a parent record or under a document template. Each state names its layout
 * through LayoutCommand, and that string must match the LayoutCommand of a layout property below.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    #region NewWay


    #region Custom
        /// <summary>
        /// View class for DocumentTemplateJoin rows keyed by Guid. Properties marked DataField
        /// describe the fields the view exposes. Each StateConfiguration, ActionConfiguration or
        /// ViewLinkConfiguration property publishes one command. Layouts are found by the
        /// LayoutCommand string, so renaming a command string without renaming its partner breaks
        /// the link between a state and its form.
        /// </summary>
        public class DocumentTemplateJoinView : CrudViewBaseSimple<DocumentTemplateJoin, DocumentTemplateJoin.Full, DocumentTemplateJoin.App, tw_DocumentTemplateJoin, System.Guid>
        {
            #region Fields

            /// <summary>
            /// Required term selector; the AssessmentPeriodID and ProgramID picklists below name
            /// TermID as their DynamicPropertyName, so their choices are filtered by this value.
            /// </summary>
            [DataField]
            [IsRequired]
            [NiceName("Term")]
            [Term.TermPickList]
            public Guid TermID { get; set; }

            /// <summary>
            /// Required assessment period, offered through a picklist filtered by the current
            /// TermID; both subview states return an empty list while this is unset.
            /// </summary>
            [PicklistField(PicklistName = typeof(AssessmentPeriodsInTermPickList), Mode = PicklistMode.AutoComplete, DynamicPropertyName = "TermID")]
            [IsRequired]
            [NiceName("Assessment Period")]
            [DataField]
            public Guid AssessmentPeriodID { get; set; }

            /// <summary>
            /// Optional program; unlike term, period and template, a null value is passed straight
            /// through to the App queries rather than stopping them.
            /// </summary>
            [DataField]
            [PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.AutoComplete, DynamicPropertyName = "TermID")]
            [NiceName("Program")]
            public Guid? ProgramID { get; set; }

            /// <summary>
            /// Course title column shown in the courses subview grid under the name Title.
            /// </summary>
            [DataField]
            [Sortable]
            [NiceName("Course Name")]
            public string Title { get; set; }

            /// <summary>
            /// Program title shown in both subview grids.
            /// </summary>
            [DataField]
            [Sortable]
            [NiceName("Program")]
            public string ProgramTitle { get; set; }

            /// <summary>
            /// Course selector with no DynamicPropertyName, so its picklist is not filtered by
            /// term. ForCourse and SaveNewCourse read this value, and NewForCourseForm puts it in
            /// place of ParentID.
            /// </summary>
            [DataField]
            [NiceName("Course")]
            [PicklistField(PicklistName = typeof(Course.CoursePickList), Mode = PicklistMode.AutoComplete)]
            public Guid CourseID { get; set; }

            #endregion

            #region States

            /// <summary>
            /// Opening state for the course assessment period form. The lambda keeps any TermID
            /// already passed in and otherwise fills it from WorkingTerm.GetValue(), then returns
            /// the same parameters. For example, a call with no TermID opens the form with the
            /// working term preselected, which lets the subview load at once.
            /// </summary>
            public StateConfiguration AddDocumentRequirementsForCourseJoinAssessmentPeriods => new StateConfiguration
            {
                Command = "AddDocumentRequirementsForCourseJoinAssessmentPeriods",
                LayoutCommand = "AddDocumentRequirementsForCourseJoinAssessmentPeriodsForm",
                Label = LabelConfiguration.TextOnly("Add Document Requirements For Courses"),
                Method = MethodConfiguration.LambdaMethod(p => { p["TermID"] = p.GetValueOr<Guid?>("TermID", WorkingTerm.GetValue()); return p; })


            };

            /// <summary>
            /// Data source for the subview embedded in
            /// AddDocumentRequirementsForCourseJoinAssessmentPeriodsForm. It returns course
            /// assessment periods that do not yet carry the chosen template, and the result fills
            /// the grid whose rows later reach AttachCourseJoinAssessmentPeriod.
            /// </summary>
            public StateConfiguration AddDocumentRequirementsForCourseJoinAssessmentPeriodsSubView => new StateConfiguration
            {
                Command = "AddDocumentRequirementsForCourseJoinAssessmentPeriodsSubView",
                LayoutCommand = "AddDocumentRequirementsForCourseJoinAssessmentPeriodsSubViewForm",
                OperatingOnTypes = new List<Type> { typeof(DocumentTemplate), typeof(DocumentTemplateJoin) },
                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Starts with an empty list so each missing filter below can return it, giving
                    // an empty grid instead of an error while the user is still filling in the
                    // form.
                    var Result = new List<CourseJoinAssessmentPeriod.Full>();
                    Guid? TermID = p.GetValueOr<Guid?>("TermID", null);
                    if (TermID == null)
                        return Result;

                    Guid? AssessmentPeriodID = p.GetValueOr<Guid?>("AssessmentPeriodID", null);
                    if (AssessmentPeriodID == null)
                        return Result;

                    // ProgramID is read but never checked, so only term, assessment period and
                    // template are required.
                    Guid? ProgramID = p.GetValueOr<Guid?>("ProgramID", null);

                    // Without a template there is nothing to compare against, so the empty list is
                    // returned.
                    Guid? DocumentTemplateID = p.GetValueOr<Guid?>("DocumentTemplateID", null);
                    if (DocumentTemplateID == null)
                        return Result;

                    // Query modifiers from the incoming parameters are forwarded so the grid's own
                    // options reach the App query.
                    Result = CourseJoinAssessmentPeriod.App.GetWithoutDocumentTemplate(TermID.Value,AssessmentPeriodID.Value, ProgramID, DocumentTemplateID.Value, p.GetQueryModifiers());

                    return Result;

                })
            };

            /// <summary>
            /// Opening state for the courses form; it presets TermID in the same way as
            /// AddDocumentRequirementsForCourseJoinAssessmentPeriods.
            /// </summary>
            public StateConfiguration AddDocumentRequirementsForCourses => new StateConfiguration
            {
                Command = "AddDocumentRequirementsForCourses",
                LayoutCommand = "AddDocumentRequirementsForCoursesForm",
                Method = MethodConfiguration.LambdaMethod(p => { p["TermID"] = p.GetValueOr<Guid?>("TermID", WorkingTerm.GetValue()); return p; })


            };

            /// <summary>
            /// Data source for the subview in AddDocumentRequirementsForCoursesForm. It runs the
            /// same checks as the course assessment period variant but returns Course.Full rows
            /// from Course.App.GetCoursesWithoutDocumentTemplate.
            /// </summary>
            public StateConfiguration AddDocumentRequirementsForCoursesSubView => new StateConfiguration
            {
                Command = "AddDocumentRequirementsForCoursesSubView",
                LayoutCommand = "AddDocumentRequirementsForCoursesSubViewForm",
                OperatingOnTypes = new List<Type> { typeof(DocumentTemplate), typeof(DocumentTemplateJoin) },
                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // An empty list is the result whenever term, period or template is missing.
                    var Result = new List<Course.Full>();
                    Guid? TermID = p.GetValueOr<Guid?>("TermID", null);
                    if (TermID == null)
                        return Result;

                    Guid? AssessmentPeriodID = p.GetValueOr<Guid?>("AssessmentPeriodID", null);
                    if (AssessmentPeriodID == null)
                        return Result;

                    Guid? ProgramID = p.GetValueOr<Guid?>("ProgramID", null);

                    Guid? DocumentTemplateID = p.GetValueOr<Guid?>("DocumentTemplateID", null);
                    if (DocumentTemplateID == null)
                        return Result;

                    // ProgramID may be null here; the other three values are known to be set
                    // because of the early returns above.
                    Result = Course.App.GetCoursesWithoutDocumentTemplate(TermID.Value, AssessmentPeriodID.Value, ProgramID, DocumentTemplateID.Value, p.GetQueryModifiers());

                    return Result;
                })
            };

            /// <summary>
            /// Lists the joins for one course. Unlike the subview states, which quietly return an
            /// empty list, this one throws when CourseID is absent.
            /// </summary>
            public StateConfiguration ForCourse => new StateConfiguration
            {
                Command = "ForCourse",
                LayoutCommand = "ForCourseForm",
                OperatingOnTypes = new List<Type> { typeof(DocumentTemplate), typeof(DocumentTemplateJoin) },
                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    Guid? CourseID = p.GetValueOr<Guid?>("CourseID", null);
                    if (CourseID == null)
                        throw new Exception("No CourseID found");

                    // Reads joins by course through the App, using the query modifiers from the
                    // parameters.
                    var Result = DocumentTemplateJoin.App.GetByCourseID(CourseID.Value, p.GetQueryModifiers());

                    return Result;
                })
            };

            /// <summary>
            /// The App method is found by its name string, so renaming
            /// GetCoursesByDocumentTemplateID on DocumentTemplateJoin.App silently breaks this
            /// state.
            /// </summary>
            public StateConfiguration ForCourseDocumentTemplate => new StateConfiguration
            {
                Command = "ForCourseDocumentTemplate",
                LayoutCommand = "ForCourseDocumentTemplateForm",
                OperatingOnTypes = new List<Type> { typeof(DocumentTemplate), typeof(DocumentTemplateJoin) },
                Method = MethodConfiguration.MethodInvoke(typeof(DocumentTemplateJoin.App), "GetCoursesByDocumentTemplateID")
            };

            /// <summary>
            /// Reuses the inherited New state and changes only the two commands, so its method and
            /// label stay the same as New; the layout it points to is NewForCourseForm below.
            /// </summary>
            public StateConfiguration NewForCourse
            {
                get
                {
                    var Result = New;
                    Result.Command = "NewForCourse";
                    Result.LayoutCommand = "NewForCourseForm";
                    return Result;
                }
            }

            /// <summary>
            /// Same pattern as ForCourseDocumentTemplate, with the method named by the string
            /// GetCourseJoinAssessmentPeriodsByDocumentTemplateID.
            /// </summary>
            public StateConfiguration ForCourseJoinAssessmentPeriodDocumentTemplate => new StateConfiguration
            {
                Command = "ForCourseJoinAssessmentPeriodDocumentTemplate",
                LayoutCommand = "ForCourseJoinAssessmentPeriodDocumentTemplateForm",
                OperatingOnTypes = new List<Type> { typeof(DocumentTemplate), typeof(DocumentTemplateJoin) },
                Method = MethodConfiguration.MethodInvoke(typeof(DocumentTemplateJoin.App), "GetCourseJoinAssessmentPeriodsByDocumentTemplateID")
            };

            /// <summary>
            /// Save action used by NewForCourseForm. It starts from the inherited SaveAndClose,
            /// keeping its other settings, and replaces the command and method. The method refuses
            /// to attach a template that the course already has.
            /// </summary>
            public ActionConfiguration SaveNewCourse
            {
                get
                {
                    var Action = SaveAndClose;
                    Action.Command = "SaveNewCourse";
                    Action.Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Results are collected in one collection, so a duplicate warning and any
                        // Update errors reach the caller the same way.
                        var Result = ValidationResultCollection.Success;

                        Guid? CourseID = p.GetValueOr<Guid?>("CourseID", null);
                        Guid? DocumentTemplateID = p.GetValueOr<Guid?>("DocumentTemplateID", null);

                        // A missing template is an exception here, not a validation message as in
                        // Attach.
                        if (DocumentTemplateID == null)
                            throw new Exception("No Document Template Found");

                        // The column filter restricts GetByParentID to rows whose
                        // DocumentTemplateID equals the chosen template, with the id passed as a
                        // string under the type name System.Guid.
                        QueryModifier queryModifier = new QueryModifier();
                        queryModifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("DocumentTemplateID", "System.Guid", DocumentTemplateID.Value.ToString()));

                        // Looks up joins for this course and template; any row found means the
                        // pair already exists.
                        var CheckExisting = DocumentTemplateJoin.App.GetByParentID(CourseID.Value, queryModifier).FirstOrDefault();

                        // On a duplicate, the message is keyed to Course and nothing is saved.
                        if (CheckExisting != null)
                            Result.AddResult("Course", "Selected Course already has this template attached");
                        else
                        {
                            // The new join is created already bound to the chosen template and
                            // then takes the form values from the parameters.
                            var New = DocumentTemplateJoin.App.NewWithDocumentTemplateID(DocumentTemplateID.Value);
                            New.ApplyDictionary(p);
                            // ParentID and ParentSystemClassID are set after ApplyDictionary so
                            // that any values of the same name in the parameters cannot replace
                            // the course link.
                            New.ParentID = CourseID.Value;
                            // The class id comes from a new Course instance, so the join always
                            // records its parent as a course.
                            New.ParentSystemClassID = new Course().GetSystemClassId();
                            // The += merges Update's validation results into the collection
                            // returned to the caller.
                            Result += DocumentTemplateJoin.App.Update(New);
                        }

                        return Result;

                    });
                    return Action;
                }
            }

            /// <summary>
            /// Bulk attach from AddDocumentRequirementsForCoursesForm. It reads the Courses key,
            /// which is the property name given to that form's subview, so the subview's rows
            /// arrive here as DocumentTemplateBulkAttach items. A missing template yields a
            /// validation message; otherwise the list and template id go to
            /// ProcessBulkAttachCourses.
            /// </summary>
            public ActionConfiguration Attach => new ActionConfiguration()
            {
                Command = "Attach",
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                Label = LabelConfiguration.TextAndIcon("Attach Template To Courses", "tw-icon-save"),
                CausesDataChange = true,
                OperatingOnTypes = new List<Type> { typeof(DocumentTemplate), typeof(DocumentTemplateJoin) },
                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var Result = ValidationResultCollection.Success;

                    // The list may be null when the key is absent; it is passed on unchanged.
                    List<DocumentTemplateBulkAttach> Courses = p.GetValueAsListOrNull<DocumentTemplateBulkAttach>("Courses");
                    Guid? DocumentTemplateID = p.GetValueOr<Guid?>("DocumentTemplateID", null);

                    if (DocumentTemplateID == null)
                        Result.AddResult("Document Template", "Please select a Document Template");
                    else
                        Result += DocumentTemplateJoin.App.ProcessBulkAttachCourses(Courses, DocumentTemplateID.Value);

                    return Result;
                })
            };

            /// <summary>
            /// Bulk attach from AddDocumentRequirementsForCourseJoinAssessmentPeriodsForm, reading
            /// the CourseJoinAssessmentPeriods key that the subview in that form uses as its
            /// property name.
            /// </summary>
            public ActionConfiguration AttachCourseJoinAssessmentPeriod => new ActionConfiguration()
            {
                Command = "AttachCourseJoinAssessmentPeriod",
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                Label = LabelConfiguration.TextAndIcon("Attach Template To Course", "tw-icon-save"),
                CausesDataChange = true,
                OperatingOnTypes = new List<Type> { typeof(DocumentTemplate), typeof(DocumentTemplateJoin) },
                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var Result = ValidationResultCollection.Success;

                    List<DocumentTemplateBulkAttach> CourseJoinAssessmentPeriods = p.GetValueAsListOrNull<DocumentTemplateBulkAttach>("CourseJoinAssessmentPeriods");

                    // When the key gives an empty, non-null list, the same key is read again as a
                    // single ParameterDictionary. If that works its values fill one
                    // DocumentTemplateBulkAttach, and either way the list ends up holding exactly
                    // one entry. A null list skips this block.
                    if (CourseJoinAssessmentPeriods != null && CourseJoinAssessmentPeriods.Count == 0)
                    {
                        var CourseJoinAssessmentPeriod = new DocumentTemplateBulkAttach();
                        // Same key as the list read above, tried here as a single object.
                        ParameterDictionary pd = p.GetValueOr<ParameterDictionary>("CourseJoinAssessmentPeriods", null);
                        if(pd != null)
                            CourseJoinAssessmentPeriod.ApplyDictionary(pd);

                        CourseJoinAssessmentPeriods.Add(CourseJoinAssessmentPeriod);
                    }

                    // Checked after the list is built, so the list is prepared even when the
                    // template is missing.
                    Guid? DocumentTemplateID = p.GetValueOr<Guid?>("DocumentTemplateID", null);

                    if (DocumentTemplateID == null)
                        Result.AddResult("Document Template", "Please select a Document Template");
                    else
                        Result += DocumentTemplateJoin.App.ProcessBulkAttachCourseJoinAssessmentPeriod(CourseJoinAssessmentPeriods, DocumentTemplateID.Value);

                    return Result;
                })
            };

            #endregion

            #region Layouts

            /// <summary>
            /// Host form for attaching a template to course assessment periods. The four selectors
            /// feed the subview, whose DataAwareChangeConfiguration lists the same four names with
            /// GetNewData, tying the subview's data to those fields. The subview runs
            /// AddDocumentRequirementsForCourseJoinAssessmentPeriodsSubView and is named
            /// CourseJoinAssessmentPeriods, the key AttachCourseJoinAssessmentPeriod reads.
            /// IgnoreDirty is set on this form only.
            /// </summary>
            public LayoutConfiguration AddDocumentRequirementsForCourseJoinAssessmentPeriodsForm => new FormConfiguration()
            {
                LayoutCommand = "AddDocumentRequirementsForCourseJoinAssessmentPeriodsForm",
                DataFields = new List<string>() { "TermID", "AssessmentPeriodID", "ProgramID", "DocumentTemplateID" },
                Label = LabelConfiguration.TextOnly("Add Document Requirements For Courses"),
                IgnoreDirty = true,
                TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("Close")
                    },
                ListenForDataChanges = true,
                Items = new List<LayoutFieldConfiguration>()
                    {

                        FieldConfiguration.Auto("TermID"),
                        FieldConfiguration.Auto("AssessmentPeriodID"),
                        FieldConfiguration.Auto("ProgramID"),
                        FieldConfiguration.Auto("DocumentTemplateID"),
                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Select Courses to Add this template to"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Button("AttachCourseJoinAssessmentPeriod")
                            }
                        },
                        SubviewConfiguration.Simple((string)null, typeof(DocumentTemplateJoinView), "AddDocumentRequirementsForCourseJoinAssessmentPeriodsSubView")
                            .WithPropertyName("CourseJoinAssessmentPeriods")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = "TermID,AssessmentPeriodID,ProgramID,DocumentTemplateID",
                                Type = DataAwareChangeTypeEnum.GetNewData
                            })
                            .WithMasking()
                    }
            };

            /// <summary>
            /// Layout for the subview's grid. The DataFields list names every value a row carries,
            /// including the ids the bulk attach needs even though they are not shown with a width.
            /// </summary>
            public LayoutConfiguration AddDocumentRequirementsForCourseJoinAssessmentPeriodsSubViewForm => new FormConfiguration()
            {
                LayoutCommand = "AddDocumentRequirementsForCourseJoinAssessmentPeriodsSubViewForm",
                DataFields = new List<string>() { "AssessmentPeriodID", "CourseJoinAssessmentPeriodID", "ProgramID", "DocumentTemplateID", "CourseID", "Title", "CourseTitle", "AssessmentPeriodTitle", "ProgramTitle" },
                ListenForDataChanges = true,
                Items = new List<LayoutFieldConfiguration>()
                    {
                        new FieldSetConfiguration()
                        {
                            // The label matches what the subview state returns: only items that
                            // lack the chosen template.
                            Label = LabelConfiguration.TextOnly("Courses without Chosen Template"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                new GridConfiguration()
                                {
                                    // The two id columns have no width, and the three title
                                    // columns get 100 each.
                                    ColumnSetup = new List<GridColumnConfiguration>
                                    {
                                        GridColumnConfiguration.Simple("CourseJoinAssessmentPeriodID"),
                                        GridColumnConfiguration.Simple("CourseID"),
                                        GridColumnConfiguration.Simple("CourseTitle", 100),
                                        GridColumnConfiguration.Simple("AssessmentPeriodTitle", 100),
                                        GridColumnConfiguration.Simple("ProgramTitle", 100),
                                    },
                                    IncludeBulkCheckAsPropertyName = "Include"
                                }
                            }
                        }
                    }
            };

            /// <summary>
            /// Host form for attaching a template to courses. It mirrors the course assessment
            /// period form but uses the Attach button and a subview named Courses running
            /// AddDocumentRequirementsForCoursesSubView. Unlike that form, it sets no Label,
            /// IgnoreDirty or ListenForDataChanges.
            /// </summary>
            public LayoutConfiguration AddDocumentRequirementsForCoursesForm => new FormConfiguration()
            {
                LayoutCommand = "AddDocumentRequirementsForCoursesForm",
                DataFields = new List<string>() { "TermID", "AssessmentPeriodID", "ProgramID", "DocumentTemplateID" },
                TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("Close")
                    },
                Items = new List<LayoutFieldConfiguration>()
                    {

                        FieldConfiguration.Auto("TermID"),
                        FieldConfiguration.Auto("AssessmentPeriodID"),
                        FieldConfiguration.Auto("ProgramID"),
                        FieldConfiguration.Auto("DocumentTemplateID"),
                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Select Courses to Add this template to"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Button("Attach")
                            }
                        },
                        SubviewConfiguration.Simple((string)null, typeof(DocumentTemplateJoinView), "AddDocumentRequirementsForCoursesSubView")
                            .WithPropertyName("Courses")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                PropertyName = "TermID,AssessmentPeriodID,ProgramID,DocumentTemplateID",
                                Type = DataAwareChangeTypeEnum.GetNewData
                            })
                            .WithMasking()
                    }
            };

            /// <summary>
            /// Grid layout for the courses subview, listing course id, title and program title,
            /// with checkable rows.
            /// </summary>
            public LayoutConfiguration AddDocumentRequirementsForCoursesSubViewForm => new FormConfiguration()
            {
                LayoutCommand = "AddDocumentRequirementsForCoursesSubViewForm",
                DataFields = new List<string>() { "TermID", "AssessmentPeriodID", "ProgramID", "DocumentTemplateID", "CourseID", "Title", "ProgramTitle" },
                ListenForDataChanges = true,
                Items = new List<LayoutFieldConfiguration>()
                    {
                        new FieldSetConfiguration()
                        {
                            // The fieldset label is shared with the course assessment period
                            // subview.
                            Label = LabelConfiguration.TextOnly("Courses without Chosen Template"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                new GridConfiguration()
                                {
                                    // CourseID has no width; both titles get 100.
                                    ColumnSetup = new List<GridColumnConfiguration>
                                    {
                                        GridColumnConfiguration.Simple("CourseID"),
                                        GridColumnConfiguration.Simple("Title", 100),
                                        GridColumnConfiguration.Simple("ProgramTitle", 100),
                                    },
                                    IncludeBulkCheckAsPropertyName = "Include"
                                }
                            }
                        }
                    }
            };

            /// <summary>
            /// Grid of joins for one course, filled by ForCourse. The toolbar offers NewForCourse,
            /// DeleteForParent, EditCourse and Edit, and a double click runs EditCourse, opening
            /// the course rather than the join.
            /// </summary>
            public LayoutConfiguration ForCourseForm => new FormConfiguration()
            {
                LayoutCommand = "ForCourseForm",
                DataFields = new List<string>() { "DocumentTemplateJoinID", "CourseID", "ParentID", "DocumentTemplateTitle", "Internal", "IsRequired", "Order", "Active" },
                ListenForDataChanges = true,
                TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("NewForCourse"),
                        ToolbarItemConfiguration.Action("DeleteForParent"),
                        ToolbarItemConfiguration.Action("EditCourse"),
                        ToolbarItemConfiguration.Action("Edit"),
                        ToolbarItemConfiguration.Search
                    },
                Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // Ids are listed without widths; Order and Active are narrower at 50.
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("CourseID"),
                                GridColumnConfiguration.Simple("ParentID"),
                                GridColumnConfiguration.Simple("DocumentTemplateJoinID"),
                                GridColumnConfiguration.Simple("DocumentTemplateTitle",100),
                                GridColumnConfiguration.Simple("Internal", 100),
                                GridColumnConfiguration.Simple("IsRequired", 100),
                                GridColumnConfiguration.Simple("Order",50),
                                GridColumnConfiguration.Simple("Active",50)
                            },
                            DoubleClickPropertyName = "EditCourse"
                        }
                    }
            };

            /// <summary>
            /// Same grid as ForCourseForm but for rows from GetCoursesByDocumentTemplateID, so it
            /// shows CourseTitle in place of DocumentTemplateTitle.
            /// </summary>
            public LayoutConfiguration ForCourseDocumentTemplateForm => new FormConfiguration()
            {
                LayoutCommand = "ForCourseDocumentTemplateForm",
                DataFields = new List<string>() { "DocumentTemplateJoinID", "CourseID", "ParentID", "CourseTitle", "Internal", "IsRequired", "Order", "Active" },
                ListenForDataChanges = true,
                TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("NewForCourse"),
                        ToolbarItemConfiguration.Action("DeleteForParent"),
                        ToolbarItemConfiguration.Action("EditCourse"),
                        ToolbarItemConfiguration.Action("Edit"),
                        ToolbarItemConfiguration.Search
                    },
                Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // Column order matches ForCourseForm, with CourseTitle in the title
                            // slot.
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("CourseID"),
                                GridColumnConfiguration.Simple("ParentID"),
                                GridColumnConfiguration.Simple("DocumentTemplateJoinID"),
                                GridColumnConfiguration.Simple("CourseTitle",100),
                                GridColumnConfiguration.Simple("Internal", 100),
                                GridColumnConfiguration.Simple("IsRequired", 100),
                                GridColumnConfiguration.Simple("Order",50),
                                GridColumnConfiguration.Simple("Active",50)
                            },
                            DoubleClickPropertyName = "EditCourse"
                        }
                    },
            };

            /// <summary>
            /// Built from the inherited NewForm. ParentID is swapped for a CourseID picker and
            /// ParentSystemClassID is removed, because SaveNewCourse sets both. SaveNewAndClose is
            /// removed and SaveNewCourse is inserted at the front of the toolbar so the course
            /// duplicate check runs on save.
            /// </summary>
            public LayoutConfiguration NewForCourseForm
            {
                get
                {
                    var Result = NewForm;
                    Result.LayoutCommand = "NewForCourseForm";
                    Result.Items.ReplaceBy("ParentID", FieldConfiguration.Auto("CourseID"));
                    Result.Items.RemoveBy("ParentSystemClassID");
                    Result.TopToolbar.RemoveBy("SaveNewAndClose");
                    Result.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveNewCourse"));
                    return Result;
                }
            }
            #endregion

            #region Actions

            /// <summary>
            /// Opens the selected row's course in CourseView with command EDIT and layout EDITFORM
            /// as an inline slide; a row must be selected.
            /// </summary>
            public ViewLinkConfiguration EditCourse => new ViewLinkConfiguration()
            {
                ViewName = typeof(CourseView),
                Command = "EDIT",
                LayoutCommand = "EDITFORM",
                Label = LabelConfiguration.TextAndIcon("View Course", "tw-icon-edit"),
                Selection = SelectionConfiguration.RequiredAndEnableOn(),
                Launch = LaunchConfiguration.InlineSlide
            };

            #endregion

        #region old stuff

        /// <summary>
        /// Title of the parent record for a join, shown in grids and in the HeaderForEdit template.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        /// <summary>
        /// Type name of the parent record, shown beside ParentTitle in HeaderForEdit.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }


        /// <summary>
        /// Editor view for the parent, worked out from the ParentSystemClassID in the transform
        /// object through TraitHelper. The setter discards values, so the field is computed only.
        /// EditParentDynamic reads it by name to pick the view to open.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get => TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
            set { }
        }

        /// <summary>
        /// Always EDIT; EditParentDynamic reads it through GetCommandFromPropertyName.
        /// </summary>
        [DataField]
        public string EditParentCommand
        {
            get => "EDIT";
        }

        /// <summary>
        /// This gives the first primary key name of the parent's type, which EditParentDynamic uses
        /// to pass ParentID. It returns null when ParentSystemClassID is absent, when the type is
        /// unknown, when the type is not an IGalsanexLinqObject, or when it has no key names.
        /// Activator.CreateInstance needs a public parameterless constructor and throws without
        /// one.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                // Example: if the class id resolves to a type whose PrimaryKeyNames is
                // {"CourseID"}, the result is "CourseID", and EditParentDynamic then passes the
                // row's ParentID under that name.
                var SystemClassID = GetFromTransformObject<int?>("ParentSystemClassID");

                if (SystemClassID.HasValue)
                {
                    Type T = SystemClass.App.GetType(SystemClassID.Value);

                    if (T != null)
                    {
                        var LinqTypeParent = Activator.CreateInstance(T) as IGalsanexLinqObject;
                        if (LinqTypeParent != null)
                            if (LinqTypeParent.PrimaryKeyNames.Length > 0)
                                return LinqTypeParent.PrimaryKeyNames[0];
                    }
                }

                return null;
            }
            // The empty setter lets the property sit in a settable data field list while its value
            // stays computed.
            set { }
        }

        /// <summary>
        /// Primary key, given a new Guid for new rows and kept hidden and disabled on forms.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuidID), IsRequired]
        [NiceName("Document Template Join"), Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid DocumentTemplateJoinID { get; set; }

        /// <summary>
        /// Chosen template. The ForeignKey attribute names DocumentTemplateTitle, which the next
        /// property holds for display.
        /// </summary>
        [PicklistField(PicklistName=typeof(DocumentTemplate.DocumentTemplatePickList), Mode=PicklistMode.AutoComplete)]
        [ForeignKey(typeof(DocumentTemplate), "UploadPrompt", "DocumentTemplateTitle", "Document Template"), IsRequired]
        [NiceName("Document Template"), Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid DocumentTemplateID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Document Template")]
        public string DocumentTemplateTitle { get; set; }
        /// <summary>
        /// ParentID and ParentSystemClassID together point to the parent of any class. Every
        /// creation path in this view sets both: SaveNewCourse, SaveParentFinderNew and
        /// ParentFinderView.OnSelect.
        /// </summary>
        [IsRequired]
        [NiceName("Parent"), Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ParentID { get; set; }
        /// <summary>
        /// Integer class id of the parent, used by EditorViewType and MapParentIDToOnEdit to
        /// resolve the parent's type.
        /// </summary>
        [IsRequired]
        [NiceName("Type of Parent"), Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }
        /// <summary>
        /// Required flag that defaults to true for new joins.
        /// </summary>
        [IsRequired]
        [NiceName("Internal"), Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public virtual bool Internal { get; set; }
        

        /// <summary>
        /// Required flag that defaults to true for new joins, shown as Yes or No.
        /// </summary>
        [IsRequired]
        [NiceName("Is Required"), Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public virtual bool IsRequired { get; set; }

        /// <summary>
        /// Sort position within a parent's list; GridInitialSort orders the grid by this value
        /// ascending.
        /// </summary>
        [IsRequired]
        [NiceName("Order"), Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }
        /// <summary>
        /// Defaults to true; its display strings are span markup, and GridTopToolbar adds an Active
        /// status filter.
        /// </summary>
        [IsRequired]
        [NiceName("Active"), Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
        [NewValue(true)]
        public virtual bool Active { get; set; }
        
        /// <summary>
        /// Audit fields: Created and Modified default to the current time, all four are disabled on
        /// forms, and EditFormAdditionalDataFields makes sure they are loaded on edit.
        /// </summary>
        [IsRequired]
        [NiceName("Created"), Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }
        [NiceName("Created By"), Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }
        [IsRequired]
        [NiceName("Modified"), Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #region enhancements
        /// <summary>
        /// Picker view that attaches a document template to a chosen parent. When the user selects
        /// a parent, OnSelect builds and saves the join from that selection.
        /// </summary>
        public class ParentFinderView : ParentFinderView<DocumentTemplateJoin, DocumentTemplate>
        {
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // The join starts from the parameters, then the selected parent and its class id
                // replace whatever those held.
                DocumentTemplateJoin New = DocumentTemplateJoin.App.New(Parameters);
                New.ParentID = ParentID;
                New.ParentSystemClassID = ParentSystemClassID;
                // The template id comes from the PrimaryKeyID parameter and falls back to
                // Guid.Empty when absent.
                New.DocumentTemplateID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                return DocumentTemplateJoin.App.Update(New);
            }

            /// <summary>
            /// A new list holding only DocumentTemplateJoin is built on each read.
            /// </summary>
            public override List<Type> OperatingOnTypes
            {
                get
                {
                    var Result = new List<Type>();
                    Result.Add(typeof(DocumentTemplateJoin));
                    return Result;
                }
            }

            /// <summary>
            /// Create-by-picklist helper whose only change is to target DocumentTemplateJoin.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get { return typeof(DocumentTemplateJoin); }
                }
            }
        } //Parent Finder

        /// <summary>
        /// Join-editing view that pairs DocumentTemplateJoin with DocumentTemplate through the
        /// Composite type. It exposes template fields such as DocumentTypeID, UploadPrompt and
        /// DefaultTitle beside the join's own fields. New and update work goes to
        /// DocumentTemplateJoin.App through the delegate properties at the end.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<
            DocumentTemplateJoin, DocumentTemplateJoin.Full, DocumentTemplateJoin.App, tw_DocumentTemplateJoin, Guid,
            DocumentTemplate, DocumentTemplateJoin.Composite, Guid, NiceView>
        {
            #region Fields

            [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuidID), IsRequired]
            [NiceName("Document Template Join"), Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid DocumentTemplateJoinID { get; set; }

            [PicklistField(PicklistName = typeof(DocumentTemplate.DocumentTemplatePickList), Mode = PicklistMode.AutoComplete)]
            [ForeignKey(typeof(DocumentTemplate), "UploadPrompt", "DocumentTemplateTitle", "Document Template"), IsRequired]
            [NiceName("Document Template"), Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid DocumentTemplateID { get; set; }

            [IsRequired]
            [NiceName("Internal"), Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No")]
            [NewValue(true)]
            public virtual bool Internal { get; set; }

            [IsRequired]
            [NiceName("Is Required"), Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No")]
            [NewValue(true)]
            public virtual bool IsRequired { get; set; }

            [IsRequired]
            [NiceName("Order"), Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            public virtual int Order { get; set; }

            [IsRequired]
            [NiceName("Active"), Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
            [NewValue(true)]
            public virtual bool Active { get; set; }

            [IsRequired]
            [NiceName("Created"), Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            public virtual DateTime Created { get; set; }
            [NiceName("Created By"), Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? CreatedBy { get; set; }
            [IsRequired]
            [NiceName("Modified"), Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            public virtual DateTime Modified { get; set; }
            [NiceName("Modified By"), Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// Plain property with no attributes; the ForeignKey on DocumentTypeID names it as its
            /// title property.
            /// </summary>
            public string DocumentTypeTitle { get; set; }

            /// <summary>
            /// Required document type, chosen through the DocumentType picklist.
            /// </summary>
            [IsRequired]
            [NiceName("Document Type"), Sortable]
            [DataField]
            [DoNotEncode]
            [PicklistField(PicklistName = typeof(DocumentType.DocumentTypePickList), Mode = PicklistMode.AutoComplete)]
            [ForeignKey(typeof(DocumentType), "Title", "DocumentTypeTitle", "Document Type")]
            public virtual Guid DocumentTypeID { get; set; }

            /// <summary>
            /// Optional text area up to 500 characters, empty by default.
            /// </summary>
            [NiceName("Upload Prompt"), Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(500)]
            [NewValue("")]
            [IsTextArea]
            public virtual string UploadPrompt { get; set; }

            /// <summary>
            /// Required title up to 1024 characters, empty by default.
            /// </summary>
            [IsRequired]
            [NiceName("Default Title"), Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(1024)]
            [NewValue("")]
            public virtual string DefaultTitle { get; set; }

            /// <summary>
            /// Defaults to true and is shown as Yes or No.
            /// </summary>
            [IsRequired]
            [NiceName("Title Is Editable"), Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No")]
            [NewValue(true)]
            public virtual bool TitleIsEditable { get; set; }

            /// <summary>
            /// Optional override up to 100 characters, empty by default.
            /// </summary>
            [NiceName("Filename Override"), Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(100)]
            [NewValue("")]
            public virtual string FilenameOverride { get; set; }

            #endregion

            #region Joined Sets
            /// <summary>
            /// Adds DocumentTemplate to the operating types of the inherited grid state.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    var Result = base.Grid;

                    Result.OperatingOnTypes.Add(typeof(DocumentTemplate));

                    return Result;
                }
            }

            /// <summary>
            /// An override configuration wins; otherwise SearchComposites is found by reflection
            /// with the exact signature (Guid, QueryModifier). Changing that signature makes
            /// GetMethod return null.
            /// </summary>
            public override MethodConfiguration GridMethodConfiguration
            {
                get { return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(DocumentTemplateJoin.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) })); }
            }

            /// <summary>
            /// These metadata properties return fixed values, and their setters discard input.
            /// </summary>
            public override Type MainViewType { get { return typeof(DocumentTemplateJoinView); } set { } }
            public override Type JoinConcernViewType { get { return typeof(DocumentTemplateView); } set { } }
            /// <summary>
            /// The title of a joined template is read from DocumentTemplateTitle.
            /// </summary>
            public override String JoinConcernTitlePropertyName { get { return "DocumentTemplateTitle"; } set { } }

            /// <summary>
            /// Fixed texts for the quick-add flow: the empty-input error, the save mask and the add
            /// link.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a Document Template!"; } set { } }
            public override string QuickSaveMask { get { return "Saving Document Template"; } set { } }
            public override string AddLinkText { get { return "[+] Add Document Template..."; } set { } }

            /// <summary>
            /// Method groups from DocumentTemplateJoin.App bound to the Func types the base class
            /// expects, so a change to an App method signature breaks these lines at compile time.
            /// </summary>
            public override Func<Guid, int, DocumentTemplateJoin> MethodForNewJoinObject { get { return DocumentTemplateJoin.App.New; } set { } }
            public override Func<DocumentTemplateJoin, ValidationResultCollection> MethodForUpdateJoinObject { get { return DocumentTemplateJoin.App.Update; } set { } }

            /// <summary>
            /// Composite counterparts for creating and saving a join along with template data.
            /// </summary>
            public override Func<Guid, int, string, DocumentTemplateJoin.Composite> MethodForNewComposite { get { return DocumentTemplateJoin.App.NewComposite; } set { } }
            public override Func<DocumentTemplateJoin.Composite, ValidationResultCollection> MethodForUpdateComposite { get { return DocumentTemplateJoin.App.UpdateComposite; } set { } }
            #endregion
        }

        #endregion

        #endregion

        #region States

        #region StatesDocumentTemplate

        /// <summary>
        /// Gives a state a new OperatingOnTypes list that starts with DocumentTemplateJoin and then
        /// adds each type TraitHelper reports for it, if any. Any types the state had before are
        /// replaced.
        /// </summary>
        public StateConfiguration ChangeForDocumentTemplate(StateConfiguration state)
        {
            var Types = new List<Type>() { typeof(DocumentTemplateJoin) };
            var TraitTypes = TraitHelper.GetOperatingOnTypesFor<DocumentTemplateJoin>();
            if (TraitTypes != null)
            {
                foreach (Type T in TraitTypes)
                    Types.AddTo(T);
            }
            state.OperatingOnTypes = Types;

            return state;
        }

        /// <summary>
        /// Layout change for use under a template: ParentFinder goes first in the toolbar, New is
        /// removed, and the EditForDocumentTemplateForm entry is renamed to EditParentDynamic.
        /// </summary>
        public LayoutConfiguration ChangeForDocumentTemplateForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");

            layout.TopToolbar.ChangePropertyName("EditForDocumentTemplateForm", "EditParentDynamic");
            return layout;
        }
        #endregion

        #region from trait handler

        /// <summary>
        /// Opens a new-record view whose name is read from each row's ViewName property. When that
        /// window returns, SaveParentFinderNew runs with every returned parameter, as the "*" list
        /// requests.
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew => new ViewLinkConfiguration()
        {
            Command = "NEW",
            GetViewNameFromPropertyName = "ViewName",
            Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
            Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration() { ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<string>() { "*" } }),
        };

        /// <summary>
        /// Runs after a new parent is created from the parent finder and attaches a join to it. If
        /// either the class id or the new record's id is missing, it returns success without
        /// saving.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew => new ActionConfiguration()
        {
            Command = "PARENTFINDERSAVENEW",
            CausesDataChange = true,
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // Both spellings of the class id key are accepted, with SystemClassID checked
                // first.
                int? SystemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                Guid? ParentID = p.GetValueOr<Guid?>("PrimaryKeyID", null);

                if (SystemClassID == null)
                    return ValidationResult.Successful;

                if (ParentID == null)
                    return ValidationResult.Successful;

                // The join takes the returned parameters, then ParentID and the class id are set
                // from the new record.
                DocumentTemplateJoin New = DocumentTemplateJoin.App.New(p);
                New.ParentID = ParentID.Value;
                New.ParentSystemClassID = SystemClassID.Value;
                return DocumentTemplateJoin.App.Update(New);
            })
        };

        /// <summary>
        /// Opens ParentFinderView with command FIND in a window, passing a parameter map between
        /// DocumentTemplateID and ParentID.
        /// </summary>
        public ViewLinkConfiguration ParentFinder => new ViewLinkConfiguration()
        {
            ViewName = typeof(ParentFinderView),
            Command = "FIND",
            Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
            Launch = LaunchConfiguration.Window,
            ParameterMapping = new ParameterMap("DocumentTemplateID", "ParentID")
        };

        /// <summary>
        /// Grid of joins for one template. It starts from the adjusted inherited Grid and loads
        /// through GetByDocumentTemplateID. It matches the operating object by DocumentTemplateID,
        /// so the grid follows the template currently in view.
        /// </summary>
        public virtual StateConfiguration ForDocumentTemplate
        {
            get
            {
                var Result = RunAdjustment(Grid);
                Result.Command = "FORDOCUMENTTEMPLATE";
                Result.LayoutCommand = "FORDOCUMENTTEMPLATEFORM";
                Result.Method = MethodConfiguration.MethodInvoke(typeof(DocumentTemplateJoin.App), "GetByDocumentTemplateID");
                Result.OperatingOnTypeMatchPropertyName = "DocumentTemplateID";
                var Types = Result.OperatingOnTypes ?? new List<Type>();
                // The Contains check keeps DocumentTemplate from being listed twice when the
                // adjusted grid already includes it.
                if (!Types.Contains(typeof(DocumentTemplate)))
                    Types.Add(typeof(DocumentTemplate));
                return Result;
            }
        }

        /// <summary>
        /// Adjusts the inherited grid form for rows that share one template, changing the grid,
        /// toolbar and label to suit that context.
        /// </summary>
        public virtual LayoutConfiguration ForDocumentTemplateForm
        {
            get
            {
                var Result = RunAdjustment(GridForm);
                Result.LayoutCommand = "FORDOCUMENTTEMPLATEFORM";
                // Every row shares the template, so its title column is dropped. The context
                // menu's Delete becomes DeleteForDocumentTemplate titled Remove, and a double
                // click edits the parent through EditParentDynamic.
                Result.Items.ChangeBy(a => a is GridConfiguration, (a) =>
                {
                    GridConfiguration temp = a as GridConfiguration;
                    temp.ColumnSetup.RemoveBy("DocumentTemplateTitle");
                    temp.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForDocumentTemplate"; x.Title = "Remove"; return x; });
                    temp.DoubleClickPropertyName = "EditParentDynamic";
                    return temp;
                });
                // A default grid sort is applied only when the adjusted form has none.
                if (Result.InitialSort == null)
                    CrudViewBase<DocumentTemplateJoin, DocumentTemplateJoin.Full, DocumentTemplateJoin.App, tw_DocumentTemplateJoin>.AdjustGridSort(Result);
                // EditForDocumentTemplateForm is placed just before Edit, and the toolbar Delete
                // is swapped for the template-scoped delete.
                Result.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForDocumentTemplateForm"));
                Result.TopToolbar.ChangePropertyName("Delete", "DeleteForDocumentTemplate");
                Result.Label = LabelConfiguration.TextOnly("Using this Document Template");
                if (Result.BottomToolbar != null) Result.BottomToolbar.RemoveBy("Tree");
                // Focus goes to the first focusable field of the adjusted items.
                Result.FocusPropertyName = FirstFocusableField(Result.Items);
                return Result;
            }
        }

        [TemplateField]
        public string NewForDocumentTemplateTemplate
        {
            // Handlebars-style header that shows UploadPrompt from the __view context in bold.
            get { return "<div class='tw-info-header'> <b>{{#with __view}}{{UploadPrompt}}{{/with}}</b></div>"; }
        }

        /// <summary>
        /// New-join state for a template. It reuses the adjusted New state with its own commands
        /// and an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForDocumentTemplate
        {
            get
            {
                var Result = RunAdjustment(New);
                Result.Command = "NEWFORDOCUMENTTEMPLATE";
                Result.LayoutCommand = "NEWFORDOCUMENTTEMPLATEFORM";
                Result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return Result;
            }
        }

        /// <summary>
        /// New-join form under a template. The template picker is removed because the template
        /// comes from context, and the UploadPrompt header is inserted first. The label text
        /// becomes "Add {0} to {1}", and DocumentTemplateJoinID is wrapped in an inline-title
        /// fieldset. SaveNewAndContinue becomes SaveNewAndNew and is bound to Enter.
        /// </summary>
        public virtual LayoutConfiguration NewForDocumentTemplateForm
        {
            get
            {
                var Result = RunAdjustment(NewForm);
                Result.LayoutCommand = "NEWFORDOCUMENTTEMPLATEFORM";
                Result.Items.RemoveBy("DocumentTemplateID");
                Result.Label.Text = "Add {0} to {1}";
                Result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDocumentTemplateTemplate"));
                Result.Items.ReplaceBy(x => x.PropertyName == "DocumentTemplateJoinID",
                new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Document Template Join or create a new one..."),
                    Layout = FieldSetLayout.InlineTitle,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("DocumentTemplateJoinID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                Result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                Result.TopToolbar.SetEnter("SaveNewAndNew");
                Result.FocusPropertyName = FirstFocusableField(Result.Items);
                return Result;
            }
        }

        /// <summary>
        /// Adjusted Delete with its own command and the label Remove; Delete here is the override
        /// below that adds the Removing... mask.
        /// </summary>
        public virtual ActionConfiguration DeleteForDocumentTemplate
        {
            get
            {
                var Result = RunAdjustment(Delete);
                Result.Command = "DELETEFORDOCUMENTTEMPLATE";
                Result.Label.Text = "Remove";
                return Result;
            }
        }

        /// <summary>
        /// Opens the selected row's template in DocumentTemplateView for editing in a window.
        /// </summary>
        public virtual ViewLinkConfiguration EditForDocumentTemplateForm => new ViewLinkConfiguration()
        {
            ViewName = typeof(DocumentTemplateView),
            Command = "EDIT",
            Label = LabelConfiguration.TextAndIcon("Edit Document Template", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };

        /// <summary>
        /// Opens DocumentTemplateView to create a template; IgnoreParameters "*" sends none of the
        /// current context.
        /// </summary>
        public virtual ViewLinkConfiguration NewDocumentTemplateForDocumentTemplate => new ViewLinkConfiguration()
        {
            ViewName = typeof(DocumentTemplateView),
            Command = "NEW",
            Label = LabelConfiguration.TextAndIcon("Create New Document Template", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            IgnoreParameters = new List<string>() { "*" }
        };
        #endregion

        #region StatesParent
        /// <summary>
        /// Grid of joins for one parent, loaded through GetByParentID. It uses the inherited Grid
        /// directly, without RunAdjustment.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                var Result = Grid;
                Result.Command = "FORPARENT";
                Result.LayoutCommand = "FORPARENTFORM";
                Result.Method = MethodConfiguration.MethodInvoke(typeof(DocumentTemplateJoin.App), "GetByParentID");
                return Result;
            }
        }

        /// <summary>
        /// Grid form for joins under one parent. The parent columns and data fields are dropped
        /// because every row shares them. A double click and a new context menu entry open the
        /// template, and the old Edit entry is relabelled. The toolbar is renamed to the
        /// parent-scoped commands, NewForParent goes first, and CleanupToolbarList runs last.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                var Result = GridForm;
                Result.LayoutCommand = "FORPARENTFORM";
                Result.Items.ChangeBy(a => a is GridConfiguration, (a) =>
                {
                    GridConfiguration temp = a as GridConfiguration;

                    temp.ColumnSetup.RemoveBy("ParentID");
                    temp.ColumnSetup.RemoveBy("ParentTitle");
                    temp.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                    temp.DoubleClickPropertyName = "EditDocumentTemplate";

                    temp.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditDocumentTemplate", Title = "Edit Document Template" });
                    temp.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Document Template"; return x; });

                    return temp;
                });
                CrudViewBase<DocumentTemplateJoin, DocumentTemplateJoin.Full, DocumentTemplateJoin.App, tw_DocumentTemplateJoin>.AdjustGridSort(Result);
                // list refers to the form's own DataFields, so these removals change the layout
                // that is returned.
                var list = Result.DataFields;
                list.Remove("ParentID");
                list.Remove("ParentTitle");
                list.Remove("ParentSystemClassTitle");
                Result.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditDocumentTemplate"));
                Result.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                Result.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                Result.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                Result.TopToolbar.RemoveBy("EditParentDynamic");
                Result.Label = LabelConfiguration.TextOnly("Document Template Joins");
                // Cleanup runs after every toolbar insert, rename and removal above.
                Result.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(Result.TopToolbar);
                if (Result.BottomToolbar != null) Result.BottomToolbar.RemoveBy("Tree");
                return Result;
            }
        }

        /// <summary>
        /// New-join state used under a parent, with its own commands and an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                var Result = New;
                Result.Command = "NEWFORPARENT";
                Result.LayoutCommand = "NEWFORPARENTFORM";
                Result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return Result;
            }
        }

        /// <summary>
        /// The parent fields are removed because the parent comes from context, and the template
        /// picker is wrapped in an inline-title fieldset. Focus is set to DocumentTemplateID
        /// because it is now the first thing to fill in.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var Result = NewForm;
                Result.LayoutCommand = "NEWFORPARENTFORM";
                Result.Items.RemoveBy("ParentID");
                Result.Items.RemoveBy("ParentSystemClassID");
                Result.Items.ReplaceBy(x => x.PropertyName == "DocumentTemplateID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Document Template or create a new one..."),
                        Layout = FieldSetLayout.InlineTitle,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("DocumentTemplateID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                Result.FocusPropertyName = "DocumentTemplateID";
                return Result;
            }
        }

        /// <summary>
        /// Edit state under a parent, labelled for editing the join's Active and Order values.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                var Result = Edit;
                Result.Command = "EDITFORPARENT";
                Result.LayoutCommand = "EDITFORPARENTFORM";
                Result.Label = LabelConfiguration.TextAndIcon("Edit Active/Order", "tw-icon-edit-relation");
                return Result;
            }
        }

        /// <summary>
        /// Hides the parent fields on the edit form, then marks the first focusable field.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var Result = EditForm;
                Result.LayoutCommand = "EDITFORPARENTFORM";
                Result.Items.RemoveBy("ParentID");
                Result.Items.RemoveBy("ParentSystemClassID");
                MarkFirstFocusField(Result.Items);
                return Result;
            }
        }

        /// <summary>
        /// Same label as EditForParent, so the inherited edit button shows Edit Active/Order.
        /// </summary>
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Edit Active/Order", "tw-icon-edit-relation");
            }
        }

        /// <summary>
        /// Same target as EditForDocumentTemplateForm; ForParentForm uses it for double click and
        /// as a context menu entry.
        /// </summary>
        public virtual ViewLinkConfiguration EditDocumentTemplate => new ViewLinkConfiguration()
        {
            ViewName = typeof(DocumentTemplateView),
            Command = "EDIT",
            Label = LabelConfiguration.TextAndIcon("Edit Document Template", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };

        /// <summary>
        /// Opens DocumentTemplateView to create a template, dropping all current parameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewDocumentTemplate => new ViewLinkConfiguration()
        {
            ViewName = typeof(DocumentTemplateView),
            Command = "NEW",
            Label = LabelConfiguration.TextAndIcon("Create New DocumentTemplate", "tw-icon-addnew"),
            Launch = LaunchConfiguration.Window,
            IgnoreParameters = new List<string>() { "*" }
        };
        /// <summary>
        /// Inherited Delete with its own command and the label Remove; this is the DeleteForParent
        /// that ForCourseForm and ForParentForm put on their toolbars.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var Result = Delete;
                Result.Command = "DELETEFORPARENT";
                Result.Label.Text = "Remove";
                return Result;
            }
        }

        /// <summary>
        /// Default grid columns. EditorViewType, MapParentIDToOnEdit and EditParentCommand, the
        /// properties EditParentDynamic reads by name, are listed here with width 0, as are the id
        /// columns.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var Columns = new FastColumnList();
                Columns.Add("DocumentTemplateJoinID", 0);
                Columns.Add("DocumentTemplateTitle", 200);
                Columns.Add("DocumentTemplateID", 0);
                Columns.Add("ParentID", 0);
                Columns.Add("ParentTitle", 200);
                Columns.Add("EditorViewType", 0);
                Columns.Add("MapParentIDToOnEdit", 0);
                Columns.Add("EditParentCommand", 0);
                Columns.Add("ParentSystemClassID", 0);
                Columns.Add("ParentSystemClassTitle", 100);
                Columns.Add("Internal", 72);
                Columns.Add("IsRequired", 90);
                Columns.Add("Order", 120);
                Columns.Add("Active", 54);
                return (List<GridColumnConfiguration>)Columns;
            }
        }

        #region enhancements
        public override String GridLabelText
        {
            get { return "Document Template Joins"; }
        }

        /// <summary>
        /// Grids open sorted by Order ascending.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "Order", Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// Takes the base toolbar, adds an Active status picklist right after Search with "true" as
        /// its last argument, and removes New, so rows are added only through the parent or
        /// template flows.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var x = base.GridTopToolbar();
            x.InsertAfter(t => t.Type == ToolbarItemType.Search, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.STRING, "By Active Status", 120, false, true, false, true, "true"));
            x.RemoveBy("New").Cleanup();
            return x;
        }

        /// <summary>
        /// Opens the parent of the selected join. The view comes from the row's EditorViewType, the
        /// command from EditParentCommand, and ParentID is passed under the name in
        /// MapParentIDToOnEdit. Example: for a course parent whose key is CourseID, the editor
        /// opens with EDIT and CourseID set to the row's ParentID.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var Result = Edit;
                Result.Command = "EDITPARENTDYNAMIC";
                Result.GetViewNameFromPropertyName = "EditorViewType";
                Result.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                Result.GetCommandFromPropertyName = "EditParentCommand";
                Result.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return Result;
            }
        }

        #endregion

        #endregion

        #region Fiends

        #region FormAdjustments

        #region forParent edit

        public override string EditFormTitle
        {
            get
            {
                return "Edit relationship with Document Template ";
            }
        }

        [TemplateField]
        public string HeaderForEdit
        {
            // Header showing the parent's type and title and the template title; the fields it
            // uses are loaded through EditFormAdditionalDataFields.
            get { return "<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{ParentTitle}}</b><br/><br/>Document Template:&nbsp;&nbsp;<b>{{DocumentTemplateTitle}}</b></div>"; }
        }

        /// <summary>
        /// Builds the edit fields from the new form fields. The button container is inserted at 0
        /// and then the header at 0, so the header is first and the button second. The fixed link
        /// fields are removed, and a modifiable fieldset for DocumentTemplateJoinID is added at the
        /// end.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var Form = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                Form.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Button("EditForDocumentTemplateForm")
                        .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
				}));
                Form.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                Form.RemoveBy("DocumentTemplateID");
                Form.RemoveBy("ParentID");
                Form.RemoveBy("ParentSystemClassID");
                Form.Add(GetModifiableFieldset("DocumentTemplateJoinID"));
                return Form;
            }
        }

        /// <summary>
        /// Extends the new form's data fields with audit, parent and template title fields,
        /// skipping any already present. From the single DocumentTemplateJoinID that
        /// NewFormAdditionalDataFields gives, the result has 10 names.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var Result = NewFormAdditionalDataFields;
                var list = Result.ToList();

                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("ParentID")) list.Add("ParentID");
                if (!list.Contains("ParentSystemClassID")) list.Add("ParentSystemClassID");
                if (!list.Contains("ParentTitle")) list.Add("ParentTitle");
                if (!list.Contains("ParentSystemClassTitle")) list.Add("ParentSystemClassTitle");
                if (!list.Contains("DocumentTemplateTitle")) list.Add("DocumentTemplateTitle");

                Result = list.ToArray();

                return Result;
            }
        }
        #endregion

        #region forDocumentTemplate NewForm
        public override string NewFormTitle
        {
            get
            {
                return "Add relationship with Document Template ";
            }
        }

        /// <summary>
        /// The seven default new-form fields. NewForParentForm and NewForDocumentTemplateForm
        /// remove the ones their context supplies, and EditFormFields removes the three link
        /// fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("DocumentTemplateID"),
                    FieldConfiguration.Auto("ParentID"),
					FieldConfiguration.Auto("ParentSystemClassID"),
					FieldConfiguration.Auto("Internal"),
					FieldConfiguration.Auto("IsRequired"),
					FieldConfiguration.Auto("Order"),
					FieldConfiguration.Auto("Active"),
				};

            }
        }

        /// <summary>
        /// Only the primary key is added, so new rows carry their generated id.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new[] { "DocumentTemplateJoinID" };
            }
        }
        #endregion

        #region forDocumentTemplate delete form
        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }

        /// <summary>
        /// Inherited Delete with the mask text Removing... added; DeleteForParent and
        /// DeleteForDocumentTemplate build on this override.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var Result = base.Delete;
                Result.Mask = "Removing...";
                return Result;
            }
        }
        #endregion

        #endregion

        #endregion

        #endregion
    }
        #endregion 
    #endregion
}
