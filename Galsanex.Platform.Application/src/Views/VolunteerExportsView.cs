/*
 * Defines an admin view for exporting volunteer work-log hours as CSV downloads. The data-field
 * properties hold the filters: optional work-log dates, a term, academic-year or date choice, a
 * program choice, enrollment-outcome checkboxes and student/guardian include flags. The Main state
 * shows a landing form whose two buttons carry the names of the two report states. Each report
 * state seeds the filters with one default row, and the volunteer report form binds those fields
 * and puts Close and Download in its toolbar. The download actions fill an
 * EnrollmentQueryParameterShape from the submitted parameter dictionary, ask VolunteerExports for
 * CSV text and return the first string of the result as a file.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.ClientSettings;
using Fast = Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    public class VolunteerExportsView : ViewConfiguration
    {
        #region VIEW PROPERTIES

        /// <summary>
        /// Always reports the signed-in user's name from PermissionHelper. The setter is empty, so
        /// any value bound back from a form is discarded and can never change it.
        /// </summary>
        [DataField]
        public string Username { get { return PermissionHelper.CurrentUserName; } set { } }

        /// <summary>
        /// Kept as a string, not a DateTime. The download actions read it from the parameter
        /// dictionary under the literal key "StartDate", with null as the fallback when the key is
        /// absent. Because the key is a literal, renaming this property would stop the value from
        /// arriving, and the compiler would not catch it.
        /// </summary>
        [DataField, ManagedDate, NiceName("Work Logs Starting (Optional)")]
        public string StartDate { get; set; }
        
        /// <summary>
        /// Read under the literal key "EndDate" in the same way as StartDate; when the key is
        /// absent, null is passed on to VolunteerExports.
        /// </summary>
        [DataField, ManagedDate, NiceName("Work Logs Ending (Optional)")]
        public string EndDate { get; set; }
        
        #region STUDENT ENROLLMENT COMMON FILTERS

        /// <summary>
        /// This and the next two flags form the green academic-year group on the volunteer form,
        /// and the following two form the red group. Their container's visibility is tied to
        /// ChooseTermType being "By Academic Year". The report states seed this flag and the other
        /// green-group flags as true.
        /// </summary>
        [DataField, NiceName("were active in the academic year and advanced (or are on path to advance) to year after*")]
        public bool StudentswhoCompletedAcademicYearandContinuedOn { get; set; }

        [DataField, NiceName("graduated in the academic year")]
        public bool StudentswhoGraduatedatendofTermOrAcademicYear { get; set; }

        [DataField, NiceName("withdrew/left after completing the academic year (didn't advance or graduate)")]
        public bool StudentleftafterCompletingAcademicSchoolYearDidntGraduate { get; set; }

        /// <summary>
        /// Red-group flag of the academic-year group. It and the next flag are left out of the
        /// report states' default row. The asterisk in its label refers to the note under the group
        /// about future attrition dates.
        /// </summary>
        [DataField, NiceName("withdrew/left in the middle of a term (e.g., didn't complete fall or spring term)*")]
        public bool Inmiddleofaterm { get; set; }

        [DataField, NiceName("completed a term (e.g., fall term) but didn't finish academic year (e.g., incomplete spring term)*")]
        public bool Attheendofatermbutnotinnextterminacademic { get; set; }

        /// <summary>
        /// Term group: this and the next two flags are the green group, and InmiddleoftheTerm is
        /// the only red one. Their container's visibility is tied to ChooseTermType being "By
        /// Term".
        /// </summary>
        [DataField, NiceName("were active in the term and advanced (or are on path to advance) to term immediately following")]
        public bool StudentswhoCompletedTermandContinuedOn { get; set; }

        [DataField, NiceName("graduated in the term")]
        public bool StudentswhoGraduatedatendofTerm { get; set; }

        [DataField, NiceName("withdrew/left after completing the term (didn't advance or graduate)")]
        public bool StudentleftaftercompletingTermDidntGraduate { get; set; }

        [DataField, NiceName("withdrew/left in the middle of the term*")]
        public bool InmiddleoftheTerm { get; set; }

        /// <summary>
        /// Holds the value of the "Gather:" radio group, whose items come from
        /// TermChoiceWithDatePickList. The volunteer form's data-aware rules compare it with the
        /// literals "By Term", "By Academic Year" and "By Date". The report states seed it as "By
        /// Academic Year".
        /// </summary>
        [DataField]
        public string ChooseTermType { get; set; }

        /// <summary>
        /// Value of the "Filter:" radio group built from ProgramChoicePickList. It is compared with
        /// "By Range", "By Program" and "By Program Group" by the data-aware rules, and the report
        /// states seed it as "By Program".
        /// </summary>
        [DataField]
        public string ChooseProgramType { get; set; }

        #endregion

        #region ACADEMIC YEAR FILTERS

        /// <summary>
        /// Goes with the "By Date" choice of ChooseTermType. Like the other non-date filters, it
        /// reaches the export only through the whole parameter dictionary handed to
        /// EnrollmentQueryParameterShape.ApplyDictionary.
        /// </summary>
        [DataField, ManagedDate, NiceName("Active Enrollment Date",
          "The date you enter here will be used to return all students who have an active enrollment on that date. If a student is enrolled in a term and does not have an attrition (e.g., the student is not withdrawn, left, expelled, etc.) on the date selected, then the student will show up in the table after you run this filter.")]
        public string Date { get; set; }

        /// <summary>
        /// Nullable, so the field can hold no term at all. The report states seed it with
        /// WorkingTerm.GetOtherOrValue(), and its visibility rule is keyed to "By Term".
        /// </summary>
        [DataField, NiceName("Term"),
         PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.SelectList,
                         DisableFinder = true)]
        public Guid? TermID { get; set; }

        /// <summary>
        /// Seeded with CurrentSuperTerm.GetOtherOrValue() by the report states; its visibility rule
        /// is keyed to "By Academic Year".
        /// </summary>
        [DataField, NiceName("Academic Year"),
         PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.SelectList,
                         DisableFinder = true)]
        public Guid? SuperTermID { get; set; }

        #endregion

        #region PROGRAM FILTERS

        /// <summary>
        /// ProgramID, StartProgramID and EndProgramID all draw on the same program pick list.
        /// ProgramID's visibility rule is keyed to "By Program", while StartProgramID and
        /// EndProgramID are both keyed to "By Range", so they appear or hide together.
        /// </summary>
        [DataField, NiceName("Program"),
         PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.SelectList,
                         DisableFinder = true)]
        public Guid? ProgramID { get; set; }

        [DataField, NiceName("Start Program"),
         PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.SelectList,
                         DisableFinder = true)]
        public Guid? StartProgramID { get; set; }

        [DataField, NiceName("End Program"),
         PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.SelectList,
                         DisableFinder = true)]
        public Guid? EndProgramID { get; set; }

        /// <summary>
        /// Uses its own group pick list, and its visibility rule is keyed to the "By Program Group"
        /// choice.
        /// </summary>
        [DataField, NiceName("Program Group")]
        [PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.SelectList,
                         DisableFinder = true)]
        public Guid? ProgramGroupID { get; set; }

        #endregion

        #region INCLUDE FILTERS

        /// <summary>
        /// The per-volunteer download reads this and IncludeGuardians under literal keys, falling
        /// back to false when a key is absent, although the report states seed both as true. The
        /// per-student download does not read either flag directly.
        /// </summary>
        [DataField, NiceName("Include Students")]
        public bool IncludeStudents { get; set; }

        [DataField, NiceName("Include Guardians")]
        public bool IncludeGuardians { get; set; }

        #endregion

        #endregion

        #region CONFIGURATIONS

        /// <summary>
        /// Landing state. Its LayoutCommand literal matches the one declared by MainForm, so the
        /// two have to change together. Its method returns the incoming parameters unchanged.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod(p => p)
                };
            }
        }

        /// <summary>
        /// Report state for hours per volunteer; its LayoutCommand literal matches
        /// HoursLoggedByVolunteersForm. The method ignores its parameter and returns a one-element
        /// list whose anonymous object supplies the starting filter values by property name.
        /// </summary>
        public StateConfiguration HoursLoggedByVolunteers
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "HOURSLOGGEDBYVOLUNTEERS",
                    LayoutCommand = "HOURSLOGGEDBYVOLUNTEERSFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    new List<object>()
                    {
                        new 
                        { 
                            // The compiler does not check these names against the view's
                            // properties, so each one is kept identical to its data-field name by
                            // hand. Defaults: academic-year gathering, single-program filter, both
                            // include flags on, the working term and current academic year, and
                            // all six green-group outcome flags on. The three red-group flags are
                            // left out.
                            ChooseTermType = "By Academic Year",
                            ChooseProgramType = "By Program", 
                            IncludeStudents = true, 
                            IncludeGuardians = true, 
                            TermID = WorkingTerm.GetOtherOrValue(), 
                            SuperTermID = CurrentSuperTerm.GetOtherOrValue(),
                            StudentswhoCompletedAcademicYearandContinuedOn = true,
                            StudentswhoGraduatedatendofTermOrAcademicYear = true,
                            StudentleftafterCompletingAcademicSchoolYearDidntGraduate = true,
                            StudentswhoCompletedTermandContinuedOn = true,
                            StudentswhoGraduatedatendofTerm = true,
                            StudentleftaftercompletingTermDidntGraduate = true
                        }
                    })
                };
            }
        }

        /// <summary>
        /// Guardian report state. It seeds the same default row as HoursLoggedByVolunteers, and its
        /// LayoutCommand literal matches HoursLoggedByGuardiansForm.
        /// </summary>
        public StateConfiguration HoursLoggedByGuardians
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "HOURSLOGGEDBYGUARDIANS",
                    LayoutCommand = "HOURSLOGGEDBYGUARDIANSFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    new List<object>()
                    {
                        new 
                        { 
                            // These values repeat the volunteer state's default row; the two rows
                            // are separate literals, so editing one leaves the other unchanged.
                            ChooseTermType = "By Academic Year", 
                            ChooseProgramType = "By Program",
                            IncludeStudents = true, 
                            IncludeGuardians = true, 
                            TermID = WorkingTerm.GetOtherOrValue(), 
                            SuperTermID = CurrentSuperTerm.GetOtherOrValue(),
                            StudentswhoCompletedAcademicYearandContinuedOn = true,
                            StudentswhoGraduatedatendofTermOrAcademicYear = true,
                            StudentleftafterCompletingAcademicSchoolYearDidntGraduate = true,
                            StudentswhoCompletedTermandContinuedOn = true,
                            StudentswhoGraduatedatendofTerm = true,
                            StudentleftaftercompletingTermDidntGraduate = true
                        }
                    })
                };
            }
        }

        /// <summary>
        /// Download action for the per-volunteer CSV. The volunteer form's toolbar refers to it by
        /// property name, and it requires a selection, with the first row auto-selected.
        /// </summary>
        public ActionConfiguration DownloadHoursLoggedPerVolunteer
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DOWNLOADFORVOLUNTEER",
                    Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // ApplyDictionary receives the whole dictionary p. The term, program and
                        // outcome filters are not read one by one here, so the shape is their only
                        // route to the export.
                        var shape = new EnrollmentQueryParameterShape();
                        shape.ApplyDictionary(p);

                        // A missing key yields null for either date; both labels mark the dates as
                        // optional.
                        var begin = p.GetValueOr<string>("StartDate", null);
                        var end = p.GetValueOr<string>("EndDate", null);

                        // Both flags fall back to false when their key is absent, even though the
                        // report states seed them as true.
                        var includeS = p.GetValueOr<bool>("IncludeStudents", false);
                        var includeG = p.GetValueOr<bool>("IncludeGuardians", false);

                        // Returns the export result; GetDownloadData below pulls the CSV text out
                        // of it.
                        return VolunteerExports.HoursLoggedPerVolunteerAsCSV(begin, end, includeS, includeG, shape);
                    }),
                    Mask = "Downloading",
                    GetDownloadData = (result) => {
                        // Only a List<string> with at least one element produces a download; any
                        // other result type, or an empty list, returns null. Only the first string
                        // is used, and any further strings are ignored.
                        if (result.List is List<string> list && list.Count > 0)
                        {
                            var str = list.First();
                            // The CSV text goes through WebHelper.EncodeForWeb before it is served
                            // as a file under DownloadFilename.
                            return WebHelper.EncodeForWeb(str);
                        }
                        return null;
                    },
                    DownloadMimeType = null,
                    IsFileDownload = true,
                    DownloadFilename = "DownloadHoursLoggedPerVolunteer.csv",
                };
            }
        }

        /// <summary>
        /// Per-student CSV download, built like the per-volunteer action. It calls
        /// HoursLoggedPerStudentAsCSV and does not pass the include flags as separate arguments.
        /// </summary>
        public ActionConfiguration DownloadHoursLoggedPerStudent
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DOWNLOADFORSTUDENT",
                    Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // As in the volunteer download, every non-date filter reaches the export
                        // only through the shape filled from p.
                        var shape = new EnrollmentQueryParameterShape();
                        shape.ApplyDictionary(p);

                        var begin = p.GetValueOr<string>("StartDate", null);
                        var end = p.GetValueOr<string>("EndDate", null);
                        
                        return VolunteerExports.HoursLoggedPerStudentAsCSV(begin, end, shape);
                    }),
                    Mask = "Downloading",
                    GetDownloadData = (result) => {
                        // Same extraction as the volunteer download: the first string of a
                        // non-empty List<string>, web-encoded, or null otherwise.
                        if (result.List is List<string> list && list.Count > 0)
                        {
                            var str = list.First();
                            return WebHelper.EncodeForWeb(str);
                        }
                        return null;
                    },
                    DownloadMimeType = null,
                    IsFileDownload = true,
                    DownloadFilename = "DownloadHoursLoggedPerStudent.csv",
                };
            }
        }

        /// <summary>
        /// Standard close action from ActionLibrary, placed by name in the volunteer form's
        /// toolbar.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close();
            }
        }
        #endregion

        #region VIEW LAYOUT

        /// <summary>
        /// Landing layout. It binds only Username and shows two boxes, one per report, each with
        /// template text and a button.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>
                    {
                        nameof(this.Username),
                    },
                    IgnoreDirty = true,
                    Label = LabelConfiguration.TextOnly("Volunteer Export Utilities"),
                    Items = new List<LayoutFieldConfiguration>
                      {
                          new FH(x =>
                          {
                                x.Add(new BoxFormConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Hours Logged Per Volunteer"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.TemplateField("<p>Explain what this export does.</p>"),
                                        new FH(y =>
                                        {
                                            // The button name is the literal name of the
                                            // HoursLoggedByVolunteers state property rather than a
                                            // nameof expression, so the compiler would not catch a
                                            // rename of that property.
                                            y.Add(FieldConfiguration.Button("HoursLoggedByVolunteers").WithLabel(LabelConfiguration.Html("<span class=\"btn btn-primary\">Go to report</span>")));
                                        })
                                    }
                                });
                                x.Add(new BoxFormConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Hours Logged By Guardians of Student Households"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.TemplateField("<p>Explain what this export does.</p>"),
                                        new FH(y =>
                                        {
                                            // The same literal-name coupling applies here, this
                                            // time to the HoursLoggedByGuardians state.
                                            y.Add(FieldConfiguration.Button("HoursLoggedByGuardians").WithLabel(LabelConfiguration.Html("<span class=\"btn btn-primary\">Go to report</span>")));
                                        })
                                    }
                                });
                          })
                      }
                };
            }
        }

        /// <summary>
        /// Filter form for the per-volunteer report; its LayoutCommand literal matches the
        /// HoursLoggedByVolunteers state.
        /// </summary>
        public LayoutConfiguration HoursLoggedByVolunteersForm
        {
            get
            {
                // DataFields names every filter property. The download actions read StartDate,
                // EndDate and the include flags under these same names, and the shape receives the
                // rest. Below, each picklist and outcome container has a data-aware Hide rule
                // keyed to one literal value of ChooseTermType or ChooseProgramType. Those
                // literals, the report states' defaults and the pick-list item values have to
                // agree for the right fields to show. The include checkboxes end the form in a
                // horizontal row tagged with the injection token "IncludeSection".
                return new FormConfiguration
                {
                    LayoutCommand = "HOURSLOGGEDBYVOLUNTEERSFORM",
                    Label = LabelConfiguration.TextOnly("Hours Logged Per Volunteer"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action(nameof(this.Close)),
                        ToolbarItemConfiguration.Action(nameof(this.DownloadHoursLoggedPerVolunteer)),
                    },
                    IgnoreDirty = true,
                    DataFields = new List<string>
                    {
                        nameof(this.StartDate),
                        nameof(this.EndDate),
                        nameof(this.SuperTermID),
                        nameof(this.TermID),
                        nameof(this.ChooseTermType),
                        nameof(this.ProgramID),
                        nameof(this.StartProgramID),
                        nameof(this.EndProgramID),
                        nameof(this.ProgramGroupID),
                        nameof(this.Date),
                        nameof(this.ChooseProgramType),
                        nameof(this.IncludeStudents),
                        nameof(this.IncludeGuardians),
                        nameof(this.StudentswhoCompletedAcademicYearandContinuedOn),
                        nameof(this.StudentswhoGraduatedatendofTermOrAcademicYear),
                        nameof(this.StudentleftafterCompletingAcademicSchoolYearDidntGraduate),
                        nameof(this.Inmiddleofaterm),
                        nameof(this.Attheendofatermbutnotinnextterminacademic),
                        nameof(this.StudentswhoCompletedTermandContinuedOn),
                        nameof(this.StudentswhoGraduatedatendofTerm),
                        nameof(this.StudentleftaftercompletingTermDidntGraduate),
                        nameof(this.InmiddleoftheTerm)
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new FH(x =>
                        {
                            // The optional start and end dates sit side by side in one horizontal
                            // row above the gathering choices.
                            x.Add(FieldConfiguration.Auto(nameof(this.StartDate)));
                            x.Add(FieldConfiguration.Auto(nameof(this.EndDate)));
                        }),
                        FieldConfiguration.RadioGroup(nameof(this.ChooseTermType), "Gather:", new RadioGroupConfiguration
                        {
                            Items = new TermChoiceWithDatePickList().GetItems(null)
                        }).WithCssClass("tw-rtp-person-system-filter-radio-group-wrapper tw-rtp-person-system-filter-gather-choices"),
                        FieldConfiguration.Picklist(nameof(this.TermID)).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = nameof(this.ChooseTermType),
                            Value = "By Term",
                            Type = DataAwareChangeTypeEnum.Hide
                        }),
                        FieldConfiguration.Picklist(nameof(this.SuperTermID)).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = nameof(this.ChooseTermType),
                            Value = "By Academic Year",
                            Type = DataAwareChangeTypeEnum.Hide
                        }),
                        FieldConfiguration.Auto(nameof(this.Date)).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = nameof(this.ChooseTermType),
                            Value = "By Date",
                            Type = DataAwareChangeTypeEnum.Hide
                        }),
                        FieldConfiguration.RadioGroup(nameof(this.ChooseProgramType), "Filter:", new RadioGroupConfiguration
                        {
                            Items = new ProgramChoicePickList().GetItems(null)
                        }).WithCssClass("tw-rtp-person-system-filter-radio-group-wrapper tw-rtp-person-system-filter-program-choices"),
                        FieldConfiguration.Picklist(nameof(this.StartProgramID)).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = nameof(this.ChooseProgramType),
                            Value = "By Range",
                            Type = DataAwareChangeTypeEnum.Hide
                        }),
                        FieldConfiguration.Picklist(nameof(this.EndProgramID)).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = nameof(this.ChooseProgramType),
                            Value = "By Range",
                            Type = DataAwareChangeTypeEnum.Hide
                        }),
                        FieldConfiguration.Picklist(nameof(this.ProgramID)).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = nameof(this.ChooseProgramType),
                            Value = "By Program",
                            Type = DataAwareChangeTypeEnum.Hide
                        }),
                        FieldConfiguration.Picklist(nameof(this.ProgramGroupID)).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = nameof(this.ChooseProgramType),
                            Value = "By Program Group",
                            Type = DataAwareChangeTypeEnum.Hide
                        }),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                            FieldConfiguration.TemplateField(
@"<div style='float: left; width: 100%; margin-bottom: 5px'><span style='display: inline-block; float: right;'>Key: <span style='display: inline-block; width: 11px; height: 11px; background-color: #dff0d8; border: 1px solid #d5d5d5'></span> Completed/Completing Year <span style='display: inline-block; width: 11px; height: 11px; background-color: #f2dede; border: 1px solid #d5d5d5; margin-left: 10px'></span> Didn't Complete Year</span><span style='display: inline-block'>Return records of students who:</span></div>"),
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                                FieldConfiguration.CheckBox(nameof(this.StudentswhoCompletedAcademicYearandContinuedOn)),
                                FieldConfiguration.CheckBox(nameof(this.StudentswhoGraduatedatendofTermOrAcademicYear)),
                                FieldConfiguration.CheckBox(nameof(this.StudentleftafterCompletingAcademicSchoolYearDidntGraduate))
                            }).WithCssClass("tw-person-system-filter-students-in-good-standing-wrapper alert-success"),
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                                FieldConfiguration.CheckBox(nameof(this.Inmiddleofaterm)),
                                FieldConfiguration.CheckBox(nameof(this.Attheendofatermbutnotinnextterminacademic)),
                            }).WithCssClass("tw-person-system-filter-students-in-bad-standing-wrapper alert-danger"),
                            FieldConfiguration.TemplateField("<div>* These options include students with an attrition date in the future but who are active today</div>")
                        })?.WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = nameof(this.ChooseTermType),
                            Value = "By Academic Year",
                            Type = DataAwareChangeTypeEnum.Hide
                        })?.WithCssClass("tw-rtp-person-system-filter-better-styles"),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                            FieldConfiguration.TemplateField(
@"<div style='float: left; width: 100%; margin-bottom: 5px;'><span style='display: inline-block; float: right;'>Key: <span style='display: inline-block; width: 11px; height: 11px; background-color: #dff0d8; border: 1px solid #d5d5d5'></span> Completed/Completing Term <span style='display: inline-block; width: 11px; height: 11px; background-color: #f2dede; border: 1px solid #d5d5d5; margin-left: 10px'></span> Did Not Complete Term</span><span style='display: inline-block'>Return records of students who:</span></div>"),
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                                FieldConfiguration.CheckBox(nameof(this.StudentswhoCompletedTermandContinuedOn)),
                                FieldConfiguration.CheckBox(nameof(this.StudentswhoGraduatedatendofTerm)),
                                FieldConfiguration.CheckBox(nameof(this.StudentleftaftercompletingTermDidntGraduate))
                            }).WithCssClass("tw-person-system-filter-students-in-good-standing-wrapper alert-success"),
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
                                FieldConfiguration.CheckBox(nameof(this.InmiddleoftheTerm))
                            }).WithCssClass("tw-person-system-filter-students-in-bad-standing-wrapper alert-danger"),
                            FieldConfiguration.TemplateField("<div>* These options include students with an attrition date in the future but who are active today</div>")
                        })?.WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = nameof(this.ChooseTermType),
                            Value = "By Term",
                            Type = DataAwareChangeTypeEnum.Hide
                        })?.WithCssClass("tw-rtp-person-system-filter-better-styles"),
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            FieldConfiguration.CheckBox(nameof(this.IncludeStudents)),
                            FieldConfiguration.CheckBox(nameof(this.IncludeGuardians))
                        }).WithCssClass("tw-no-control-label tw-rtp-person-system-filter-student-guardian-includes-wrapper").WithInjectionToken("IncludeSection")
                    },
                };
            }
        }

        /// <summary>
        /// Layout for the guardian report state. It declares only its LayoutCommand literal, which
        /// matches HoursLoggedByGuardians, and IgnoreDirty.
        /// </summary>
        public LayoutConfiguration HoursLoggedByGuardiansForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "HOURSLOGGEDBYGUARDIANSFORM",
                    IgnoreDirty = true
                };
            }
        }

        #endregion
    }
}
