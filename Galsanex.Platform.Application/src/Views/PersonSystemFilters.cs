/*
 * Describes several person filter screens as data: typed filter values marked [DataField], plus
 * pairs of StateConfiguration and FormConfiguration properties that give each filter its command,
 * its starting values and its form layout. Most state properties name a LayoutCommand whose text
 * equals the LayoutCommand of one of the form properties below. Each state's Method lambda either
 * reapplies parameters passed in under "ExistingParameters" or returns one anonymous object of
 * starting values. The forms show or hide pickers by comparing the TermChoice and ProgramChoice
 * radio values, and a TermChoice reaction returns values to blank when the choice changes. Every
 * getter builds a new object on each read, and the ForStudent, ForEnrollment and
 * ForRegistrationJoinAssessmentPeriod variants rely on that when they take the base enrollment
 * deep search objects and alter them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Its public properties are the filter values bound through [DataField]. Property names also
    /// appear as plain strings in DataFields lists, field configurations, reaction triggers and
    /// default objects below, so renaming a property leaves those strings pointing at the old name.
    /// </summary>
    public class PersonSystemFilters : ViewConfiguration
    {
		/// <summary>
		/// Role filter that only TeacherFilterForm lists; there it has the label "Teacher Role" and
		/// no show/hide condition, so it stays visible whatever TermChoice or ProgramChoice hold.
		/// </summary>
		[DataField]
		[TeacherApplicationRoleTypePicklist]
		public System.Guid? TeacherApplicationRoleTypeID { get; set; }

        /// <summary>
        /// First of five academic-year outcome flags. Together they are the checkboxes in the
        /// container that EnrollmentDeepSearchForm shows when TermChoice is "By Academic Year". A
        /// trailing * in a caption points to the footnote under that container about students with
        /// a future attrition date who are active today.
        /// </summary>
        [DataField]
        [NiceName("were active in the academic year and advanced (or are on path to advance) to year after*")]
        public bool StudentswhoCompletedAcademicYearandContinuedOn { get; set; }

        /// <summary>
        /// Sits in the green (alert-success) academic-year group and is set to true by the
        /// EnrollmentDeepSearch defaults.
        /// </summary>
        [DataField]
        [NiceName("graduated in the academic year")]
        public bool StudentswhoGraduatedatendofTermOrAcademicYear { get; set; }

        /// <summary>
        /// Third green academic-year flag; unlike the other two in its group, the
        /// EnrollmentDeepSearch defaults do not set it.
        /// </summary>
        [DataField]
        [NiceName("withdrew/left after completing the academic year (didn't advance or graduate)")]
        public bool StudentleftafterCompletingAcademicSchoolYearDidntGraduate { get; set; }

        /// <summary>
        /// This flag and the next one make up the red (alert-danger) academic-year group; the
        /// EnrollmentDeepSearch defaults set both to true.
        /// </summary>
        [DataField]
        [NiceName("withdrew/left in the middle of a term (e.g., didn't complete fall or spring term)*")]
        public bool Inmiddleofaterm { get; set; }

        [DataField]
        [NiceName("completed a term (e.g., fall term) but didn't finish academic year (e.g., incomplete spring term)*")]
        public bool Attheendofatermbutnotinnextterminacademic { get; set; }

        /// <summary>
        /// First of four term outcome flags, shown in the container for TermChoice "By Term". Three
        /// sit in the green group; InmiddleoftheTerm is alone in the red one.
        /// </summary>
        [DataField]
        [NiceName("were active in the term and advanced (or are on path to advance) to term immediately following*")]
        public bool StudentswhoCompletedTermandContinuedOn { get; set; }

        [DataField]
        [NiceName("graduated in the term")]
        public bool StudentswhoGraduatedatendofTerm { get; set; }

        /// <summary>
        /// Term flag that the EnrollmentDeepSearch defaults do not set, unlike the two green term
        /// flags above it.
        /// </summary>
        [DataField]
        [NiceName("withdrew/left after completing the term (didn't advance or graduate)")]
        public bool StudentleftaftercompletingTermDidntGraduate { get; set; }

        /// <summary>
        /// The only red term flag; it is also not set by the EnrollmentDeepSearch defaults.
        /// </summary>
        [DataField]
        [NiceName("withdrew/left in the middle of the term*")]
        public bool InmiddleoftheTerm { get; set; }

        /// <summary>
        /// Radio value that decides which period picker is shown: "By Term" shows TermID, "By
        /// Academic Year" shows SuperTermID, and "By Date" shows Date on the forms that have a Date
        /// field. Its items come from TermChoiceWithDatePickList or TermChoicePickList, depending
        /// on the form.
        /// </summary>
        [DataField]
        public string TermChoice { get; set; }

        /// <summary>
        /// Radio value for the program filter. "By Range" shows StartProgramID and EndProgramID,
        /// "By Program" shows ProgramID, and "By Program Group" shows ProgramGroupID, on the forms
        /// that carry those pickers.
        /// </summary>
        [DataField]
        public string ProgramChoice { get; set; }

        /// <summary>
        /// Held as a string and marked [ManagedDate]. It appears only on forms whose TermChoice
        /// radio offers "By Date", and only while that choice is selected.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Active Enrollment Date", "The date you enter here will be used to return all students who have an active enrollment on that date. If a student is enrolled in a term and does not have an attrition (e.g., the student is not withdrawn, left, expelled, etc.) on the date selected, then the student will show up in the table after you run this filter.")]
        public string Date { get; set; }

        /// <summary>
        /// Term and academic-year pickers are dropdowns with the finder disabled. The
        /// EnrollmentDeepSearch defaults seed both from client settings.
        /// </summary>
        [DataField]
        [NiceName("Term")]
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Dropdown, DisableFinder = true)]
        public System.Guid? TermID { get; set; }

        [DataField]
        [NiceName("Academic Year")]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Dropdown, DisableFinder = true)]
        public System.Guid? SuperTermID { get; set; }

        /// <summary>
        /// ProgramID, StartProgramID and EndProgramID all read from the same Program picklist.
        /// Which of them a form shows depends on ProgramChoice.
        /// </summary>
        [DataField]
        [NiceName("Program")]
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Dropdown, DisableFinder = true)]
        public System.Guid? ProgramID { get; set; }

        [DataField]
        [NiceName("Start Program")]
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Dropdown, DisableFinder = true)]
        public System.Guid? StartProgramID { get; set; }

        [DataField]
        [NiceName("End Program")]
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Dropdown, DisableFinder = true)]
        public System.Guid? EndProgramID { get; set; }

        /// <summary>
        /// Shown when ProgramChoice is "By Program Group", on the forms that list it.
        /// </summary>
        [DataField]
        [NiceName("Program Group")]
        [PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.Dropdown, DisableFinder = true)]
        public System.Guid? ProgramGroupID { get; set; }

        /// <summary>
        /// The two include flags appear side by side on NewFamiliesAsOfForm and
        /// EnrollmentDeepSearchForm. The enrollment deep search forms for student and for
        /// enrollment take them out again.
        /// </summary>
        [DataField]
        [NiceName("Include Students")]
        public bool IncludeStudents { get; set; }

        [DataField]
        [NiceName("Include Guardians")]
        public bool IncludeGuardians { get; set; }

        /// <summary>
        /// State for the guardians-of-enrolled-students filter; its LayoutCommand is the same text
        /// as the one GuardiansOfStudentsEnrolledInForm uses.
        /// </summary>
        public StateConfiguration GuardiansOfStudentsEnrolledIn
        {
            get
            {
                // A new StateConfiguration is built on each read, so callers can change the
                // returned object without affecting later reads.
                return new StateConfiguration()
                {
                    Command = "GUARDIANSOFSTUDENTSENROLLEDIN",
                    LayoutCommand = "GUARDIANSOFSTUDENTSENROLLEDINFORM",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // "ExistingParameters" is read with a null fallback, so a call without it
                        // falls through to the defaults instead of failing.
                        ParameterDictionary existingParameters = p.GetValueOr<ParameterDictionary>("ExistingParameters", null);
                        // When parameters are handed back in, they win over the defaults.
                        // Otherwise a one-item list holds an anonymous object that starts the form
                        // gathering by academic year and filtering by program.
                        if (existingParameters != null)
                        {
                            // Copies the existing values onto p and returns p itself rather than
                            // the default list.
                            p.ApplyDictionary(existingParameters);
                            return p;
                        }
                        else
                            return new List<object>() { new { TermChoice = "By Academic Year", ProgramChoice = "By Program" } };
                    })
                };
            }
        }

        /// <summary>
        /// Same reapply-or-default pattern. Its defaults gather by academic year with
        /// IncludeStudents and IncludeGuardians both true and no ProgramChoice, which
        /// NewFamiliesAsOfForm does not list among its DataFields.
        /// </summary>
        public StateConfiguration NewFamiliesAsOf
        {
            get
            {
                var h = new StateConfiguration()
                {
                    Command = "NEWFAMILIESASOF",
                    LayoutCommand = "NEWFAMILIESASOFFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        ParameterDictionary existingParameters = p.GetValueOr<ParameterDictionary>("ExistingParameters", null);
                        if (existingParameters != null)
                        {
                            p.ApplyDictionary(existingParameters);
                            return p;
                        }
                        else
                            return new List<object>() { new { TermChoice = "By Academic Year", IncludeStudents = true, IncludeGuardians = true } };
                    })
                };

                return h;
            }
        }

        /// <summary>
        /// Same reapply-or-default pattern. Its defaults set only TermChoice to "By Academic Year",
        /// so ProgramChoice starts without a value and the program pickers on TeacherFilterForm,
        /// which are shown by ProgramChoice, start without a matching choice.
        /// </summary>
        public StateConfiguration TeacherFilter
        {
            get
            {
                var h = new StateConfiguration()
                {
                    Command = "TEACHERFILTER",
                    LayoutCommand = "TEACHERFILTERFORM",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        ParameterDictionary existingParameters = p.GetValueOr<ParameterDictionary>("ExistingParameters", null);
                        if (existingParameters != null)
                        {
                            p.ApplyDictionary(existingParameters);
                            return p;
                        }
                        else
                            return new List<object>() { new { TermChoice = "By Academic Year" } };
                    })
                };

                return h;
            }
        }
        /// <summary>
        /// Takes a fresh EnrollmentDeepSearch and appends FORSTUDENT. That gives the Command
        /// "ENROLLMENTDEEPSEARCHFORSTUDENT" and the LayoutCommand
        /// "ENROLLMENTDEEPSEARCHFORMFORSTUDENT", the same text EnrollmentDeepSearchFormForStudent
        /// produces. It keeps the base Method, so it starts with the academic-year defaults.
        /// </summary>
        public StateConfiguration EnrollmentDeepSearchForStudent
        {
            get
            {
                // Each read of EnrollmentDeepSearch constructs a new StateConfiguration, so the +=
                // below changes only this instance. If that getter ever returned a shared object,
                // the suffixes would pile up with every read.
                var h = this.EnrollmentDeepSearch;
                h.Command += "FORSTUDENT";
                h.LayoutCommand += "FORSTUDENT";

                return h;
            }
        }

        /// <summary>
        /// Appending FORENROLLMENT gives the LayoutCommand "ENROLLMENTDEEPSEARCHFORMFORENROLLMENT",
        /// which matches EnrollmentDeepSearchFormForEnrollment.
        /// </summary>
        public StateConfiguration EnrollmentDeepSearchForEnrollment
        {
            get
            {
                var h = this.EnrollmentDeepSearch;
				h.Command += "FORENROLLMENT";
				h.LayoutCommand += "FORENROLLMENT";
				// Replaces the base Method so the defaults gather by term. TermChoice is "By
				// Term", TermID comes from the WorkingTerm client setting, ProgramChoice is "By
				// Program", and IncludeStudents, IncludeGuardians and IncludeTeachers are true. No
				// SuperTermID or outcome flags are set.
				h.Method = MethodConfiguration.LambdaMethod(p =>
				{
					ParameterDictionary existingParameters = p.GetValueOr<ParameterDictionary>("ExistingParameters", null);
					if (existingParameters != null)
					{
						p.ApplyDictionary(existingParameters);
						return p;
					}
					else
						return new List<object>() { new { TermChoice = "By Term", TermID = ClientSettingBase<Guid?, WorkingTerm>.GetOtherOrValue(), ProgramChoice = "By Program", IncludeStudents = true, IncludeGuardians = true, IncludeTeachers = true } };
				});
				return h;
            }
        }

		/// <summary>
		/// Built the same way as the for-enrollment variant with its own suffix, giving the Command
		/// "ENROLLMENTDEEPSEARCHFORREGISTRATIONJOINASSESSMENTPERIOD". Its replacement Method
		/// supplies the same by-term defaults.
		/// </summary>
		public StateConfiguration EnrollmentDeepSearchForRegistrationJoinAssessmentPeriod
		{
			get
			{
				var h = this.EnrollmentDeepSearch;
				h.Command += "FORREGISTRATIONJOINASSESSMENTPERIOD";
				h.LayoutCommand += "FORREGISTRATIONJOINASSESSMENTPERIOD";
				h.Method = MethodConfiguration.LambdaMethod(p =>
				{
					ParameterDictionary existingParameters = p.GetValueOr<ParameterDictionary>("ExistingParameters", null);
					if (existingParameters != null)
					{
						p.ApplyDictionary(existingParameters);
						return p;
					}
					else
						return new List<object>() { new { TermChoice = "By Term", TermID = ClientSettingBase<Guid?, WorkingTerm>.GetOtherOrValue(), ProgramChoice = "By Program", IncludeStudents = true, IncludeGuardians = true, IncludeTeachers = true } };
				});
				return h;
			}
		}

		/// <summary>
		/// Base state that the three variants above read and alter. Building a new
		/// StateConfiguration on every get keeps one variant's suffixes and Method replacement from
		/// reaching the others.
		/// </summary>
		public StateConfiguration EnrollmentDeepSearch
        {
            get
            {
                var h = new StateConfiguration()
                {
                    Command = "ENROLLMENTDEEPSEARCH",
                    LayoutCommand = "ENROLLMENTDEEPSEARCHFORM",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        ParameterDictionary existingParameters = p.GetValueOr<ParameterDictionary>("ExistingParameters", null);
                        if (existingParameters != null)
                        {
                            p.ApplyDictionary(existingParameters);
                            return p;
                        }
                        else
                            return new List<object>() {
                               new {
                                // Seeds TermID from the WorkingTerm client setting and SuperTermID
                                // from the CurrentSuperTerm client setting. Six of the nine
                                // outcome flags start true; the two "withdrew/left after
                                // completing" flags and InmiddleoftheTerm are not set.
                                TermChoice = "By Academic Year",
                                ProgramChoice = "By Program",
                                IncludeStudents = true,
                                IncludeGuardians = true,
                                TermID = ClientSettingBase<Guid?, WorkingTerm>.GetOtherOrValue(),
                                SuperTermID = ClientSettingBase<Guid?, CurrentSuperTerm>.GetOtherOrValue(),
                                StudentswhoCompletedAcademicYearandContinuedOn  = true,
                                StudentswhoGraduatedatendofTermOrAcademicYear = true,
                                Inmiddleofaterm = true,
                                Attheendofatermbutnotinnextterminacademic = true,
                                StudentswhoCompletedTermandContinuedOn = true,
                                StudentswhoGraduatedatendofTerm = true
                            }};
                    }),
                };

                return h;
            }
        }

        /// <summary>
        /// Guardians filter form. It has a "Gather By" radio fed by TermChoiceWithDatePickList, and
        /// the TermID, SuperTermID and Date fields, of which the selected TermChoice shows one.
        /// </summary>
        public LayoutConfiguration GuardiansOfStudentsEnrolledInForm
        {
            get
            {
                var h = new FormConfiguration()
                {
                    LayoutCommand = "GUARDIANSOFSTUDENTSENROLLEDINFORM",
                    DataFields = new List<string>{ 
                        "SuperTermID", 
                        "TermID", 
                        "TermChoice", 
                        "ProgramID", 
                        "ProgramGroupID", 
                        "Date",
                        "ProgramChoice"},

                    Reactions = new List<ReactionConfiguration>()
                {
                    new ReactionConfiguration
                    {
                        // When TermChoice changes, the EraseOldValuesOnTermChoice reaction returns
                        // an anonymous object whose listed properties are all null. For example,
                        // choosing "By Date" yields ProgramID and SuperTermID as null. A null,
                        // empty or unlisted choice makes the lambda return null.
                        Trigger = new ReactionTriggerConfiguration("TermChoice"),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("EraseOldValuesOnTermChoice", p =>
                        {
                            // Read with a null fallback, so a missing TermChoice reaches the empty
                            // check and never reaches the switch.
                            var termChoice = p.GetValueOr<string>("TermChoice", null);
                            if (!string.IsNullOrEmpty(termChoice))
                            {
                                switch (termChoice)
                                {
                                    case "By Term":
                                        return new { TermID = default(Guid?), ProgramID = default(string) };
                                    case "By Academic Year":
                                        return new { ProgramID = default(Guid?), TermID = default(string) };
                                    case "By Date":
                                        return new { ProgramID = default(Guid?), SuperTermID = default(Guid?) };
                                    default:
                                        break;
                                }
                            }
                            return null;
                        })
                    }
                },
                    Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.RadioGroup("TermChoice", "Gather By",
                    new RadioGroupConfiguration()
                    {
                        Items = new TermChoiceWithDatePickList().GetItems(null)
                    }),

                    FieldConfiguration
                    .Picklist("TermID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Term",
                    }),

                    FieldConfiguration
                    .Picklist("SuperTermID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Academic Year",
                    }),

                    FieldConfiguration
                    .Auto("Date")
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Date"
                    })
                }
                };

                return h;
            }
        }

        /// <summary>
        /// New-families form. Unlike the guardians form, its radio uses TermChoicePickList and it
        /// has no Date field. The include flags are placed in a Fast.Horizontal by name rather than
        /// as CheckBox fields.
        /// </summary>
        public LayoutConfiguration NewFamiliesAsOfForm
        {
            get
            {
                var h = new FormConfiguration()
                {
                    LayoutCommand = "NEWFAMILIESASOFFORM",
                    DataFields = new List<string>
                    { 
                        "SuperTermID", 
                        "TermID", 
                        "TermChoice", 
                        "IncludeStudents", 
                        "IncludeGuardians"
                    },

                    Reactions = new List<ReactionConfiguration>()
                {
                    new ReactionConfiguration
                    {
                        // Same EraseOldValuesOnTermChoice reaction as the guardians form, with the
                        // same mapping from choice to nulled properties.
                        Trigger = new ReactionTriggerConfiguration("TermChoice"),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("EraseOldValuesOnTermChoice", p =>
                        {
                            var termChoice = p.GetValueOr<string>("TermChoice", null);
                            if (!string.IsNullOrEmpty(termChoice))
                            {
                                switch (termChoice)
                                {
                                    case "By Term":
                                        return new { TermID = default(Guid?), ProgramID = default(string) };
                                    case "By Academic Year":
                                        return new { ProgramID = default(Guid?), TermID = default(string) };
                                    case "By Date":
                                        return new { ProgramID = default(Guid?), SuperTermID = default(Guid?) };
                                    default:
                                        break;
                                }
                            }
                            return null;
                        })
                    }
                },
                    Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.RadioGroup("TermChoice", "Gather By",
                    new RadioGroupConfiguration()
                    {
                        Items = new TermChoicePickList().GetItems(null)
                    }),

                    FieldConfiguration
                    .Picklist("TermID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Term",
                    }),

                    FieldConfiguration
                    .Picklist("SuperTermID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Academic Year",
                    }),

                    new Fast.Horizontal(new Fast.Fields.Horizontal
                    {
                        "IncludeStudents", 
                        "IncludeGuardians" 
                    })
                }
                };

                return h;
            }
        }

        /// <summary>
        /// Teacher filter form. It adds the ProgramChoice radio and the four program pickers that
        /// radio controls, plus the Teacher Role picker. Its TermChoice radio uses
        /// TermChoicePickList, so the form has no "By Date" option and shows no Date field.
        /// </summary>
        public LayoutConfiguration TeacherFilterForm
        {
            get
            {
                var h = new FormConfiguration()
                {
                    LayoutCommand = "TEACHERFILTERFORM",
                    DataFields = new List<string>{ 
                        "SuperTermID", 
                        "TermID", 
                        "TermChoice", 
                        "ProgramID", 
                        "ProgramGroupID", 
                        "Date",
                        "ProgramChoice",
						"StartProgramID",
						"EndProgramID",
						"TeacherApplicationRoleTypeID" },

                    Reactions = new List<ReactionConfiguration>()
                {
                    new ReactionConfiguration
                    {
                        // Same EraseOldValuesOnTermChoice reaction as the other forms.
                        Trigger = new ReactionTriggerConfiguration("TermChoice"),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("EraseOldValuesOnTermChoice", p =>
                        {
                            var termChoice = p.GetValueOr<string>("TermChoice", null);
                            if (!string.IsNullOrEmpty(termChoice))
                            {
                                switch (termChoice)
                                {
                                    case "By Term":
                                        return new { TermID = default(Guid?), ProgramID = default(string) };
                                    case "By Academic Year":
                                        return new { ProgramID = default(Guid?), TermID = default(string) };
                                    case "By Date":
                                        return new { ProgramID = default(Guid?), SuperTermID = default(Guid?) };
                                    default:
                                        break;
                                }
                            }
                            return null;
                        })
                    }
                },
                    Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.RadioGroup("TermChoice", "Gather By",
                    new RadioGroupConfiguration()
                    {
                        Items = new TermChoicePickList().GetItems(null)
                    }),

                    FieldConfiguration
                    .Picklist("TermID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Term",
                    }),

                    FieldConfiguration
                    .Picklist("SuperTermID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Academic Year",
                    }),

                    FieldConfiguration.RadioGroup("ProgramChoice", "Filter:", new RadioGroupConfiguration { Items = new ProgramChoicePickList().GetItems(null) })
                    .WithCssClass("tw-rtp-person-system-filter-radio-group-wrapper tw-rtp-person-system-filter-program-choices"),

                    FieldConfiguration
                    .Picklist("StartProgramID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "ProgramChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Range",
                    }),

                    FieldConfiguration
                    .Picklist("EndProgramID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "ProgramChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Range",
                    }),

                    FieldConfiguration
                    .Picklist("ProgramID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "ProgramChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Program",
                    }),

                    FieldConfiguration
                    .Picklist("ProgramGroupID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "ProgramChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Program Group",
                    }),

					FieldConfiguration
					.Picklist("TeacherApplicationRoleTypeID", "Teacher Role")
                }
                };

                return h;
            }
        }

        /// <summary>
        /// Starts from a new EnrollmentDeepSearchForm, appends FORSTUDENT to match the
        /// LayoutCommand of EnrollmentDeepSearchForStudent, and strips out the include checkboxes.
        /// </summary>
        public LayoutConfiguration EnrollmentDeepSearchFormForStudent
        {
            get
            {
                var h = this.EnrollmentDeepSearchForm;
                h.LayoutCommand += "FORSTUDENT";
                // List.Remove drops only the first matching name and returns false when the name
                // is absent, so these lines have no effect if the base list stops naming the
                // fields.
                h.DataFields.Remove("IncludeGuardians");
                h.DataFields.Remove("IncludeStudents");
                // The include checkboxes are found by the "IncludeSection" injection token set on
                // the Fast.Horizontal at the end of EnrollmentDeepSearchForm. If that token
                // changes there, the checkboxes stay on this form.
                h.Items.RemoveBy(x => x.InjectionToken == "IncludeSection");

                return h;
            }
        }

        /// <summary>
        /// Makes the same removals as the for-student form, then takes away the period controls.
        /// That leaves no control for changing TermChoice, so the value comes from the state's
        /// Method, which defaults to "By Term".
        /// </summary>
        public LayoutConfiguration EnrollmentDeepSearchFormForEnrollment
        {
            get
            {
                var h = this.EnrollmentDeepSearchForm;
                h.LayoutCommand += "FORENROLLMENT";
                h.DataFields.Remove("IncludeGuardians");
                h.DataFields.Remove("IncludeStudents");
                h.Items.RemoveBy(x => x.InjectionToken == "IncludeSection");
				// RemoveBy is given the field names TermChoice, SuperTermID and Date. TermChoice
				// is still in DataFields, so its value still decides what is shown; with the "By
				// Term" default, that is the TermID picker and the term outcome container.
				h.Items.RemoveBy("TermChoice");
				h.Items.RemoveBy("SuperTermID");
				h.Items.RemoveBy("Date");
				// With no TermChoice radio left on this form, nothing here changes TermChoice to
				// trigger EraseOldValuesOnTermChoice.
				h.Reactions = null; // remove reactions

				return h;
            }
        }

        /// <summary>
        /// Full enrollment deep search form, and the base that the for-student and for-enrollment
        /// forms rebuild and trim. It holds the gather radio with a date option, the period
        /// pickers, the program radio and pickers, and one outcome-flag container per period mode.
        /// It ends with the include checkbox row tagged "IncludeSection".
        /// </summary>
        public LayoutConfiguration EnrollmentDeepSearchForm
        {
            get
            {
                // IgnoreDirty and the wrapper CssClass are set on this base form only, and the
                // derived forms inherit them. The academic-year container holds three green and
                // two red flags and is shown for "By Academic Year". The term container holds
                // three green flags and one red flag and is shown for "By Term". Each container
                // starts with a static colour key and ends with the asterisk footnote.
                var h = new FormConfiguration()
                {
                    LayoutCommand = "ENROLLMENTDEEPSEARCHFORM",
                    DataFields = new List<string>{ 
                        "SuperTermID", 
                        "TermID", 
                        "TermChoice", 
                        "ProgramID", 
                        "StartProgramID", 
                        "EndProgramID", 
                        "ProgramGroupID", 
                        "Date",
                        "ProgramChoice",
                        "IncludeStudents", 
                        "IncludeGuardians",
						"IncludeTeachers",
                        "StudentswhoCompletedAcademicYearandContinuedOn",
                        "StudentswhoGraduatedatendofTermOrAcademicYear",
                        "StudentleftafterCompletingAcademicSchoolYearDidntGraduate",
                        "Inmiddleofaterm",
                        "Attheendofatermbutnotinnextterminacademic",
                        "StudentswhoCompletedTermandContinuedOn",
                        "StudentswhoGraduatedatendofTerm",
                        "StudentleftaftercompletingTermDidntGraduate",
                        "InmiddleoftheTerm"
                    },

                    IgnoreDirty = true,

                    CssClass = "tw-person-system-filter-parameter-wrapper",

                    Reactions = new List<ReactionConfiguration>()
                {
                    new ReactionConfiguration
                    {
                        // Same EraseOldValuesOnTermChoice reaction as the other forms.
                        // EnrollmentDeepSearchFormForEnrollment removes it by setting Reactions to
                        // null.
                        Trigger = new ReactionTriggerConfiguration("TermChoice"),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("EraseOldValuesOnTermChoice", p =>
                        {
                            var termChoice = p.GetValueOr<string>("TermChoice", null);
                            if (!string.IsNullOrEmpty(termChoice))
                            {
                                switch (termChoice)
                                {
                                    case "By Term":
                                        return new { TermID = default(Guid?), ProgramID = default(string) };
                                    case "By Academic Year":
                                        return new { ProgramID = default(Guid?), TermID = default(string) };
                                    case "By Date":
                                        return new { ProgramID = default(Guid?), SuperTermID = default(Guid?) };
                                    default:
                                        break;
                                }
                            }
                            return null;
                        })
                    }
                },
                    Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.RadioGroup("TermChoice", "Gather:", new RadioGroupConfiguration{ Items = new TermChoiceWithDatePickList().GetItems(null) })
                        .WithCssClass("tw-rtp-person-system-filter-radio-group-wrapper tw-rtp-person-system-filter-gather-choices"),

                    FieldConfiguration
                    .Picklist("TermID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Term"
                    }),

                    FieldConfiguration
                    .Picklist("SuperTermID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Academic Year"
                    }),

                    FieldConfiguration
                    .Auto("Date")
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Date"
                    }),

                    FieldConfiguration.RadioGroup("ProgramChoice", "Filter:", new RadioGroupConfiguration{ Items = new ProgramChoicePickList().GetItems(null) })
                        .WithCssClass("tw-rtp-person-system-filter-radio-group-wrapper tw-rtp-person-system-filter-program-choices"),

                    FieldConfiguration
                    .Picklist("StartProgramID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "ProgramChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Range"
                    }),

                    FieldConfiguration
                    .Picklist("EndProgramID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "ProgramChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Range"
                    }),

                    FieldConfiguration
                    .Picklist("ProgramID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "ProgramChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Program"
                    }),

                    FieldConfiguration
                    .Picklist("ProgramGroupID")
                    .WithDataAwareness(new DataAwareChangeConfiguration()
                    {
                        PropertyName = "ProgramChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Program Group"
                    }),

                    ContainerConfiguration.SimpleContainer(
                        SizeConfiguration.Anchor100, 
                        new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration
                                .TemplateField(
                                    "<div style='float: left; width: 100%; margin-bottom: 5px'>" +
                                    "<span style='display: inline-block; float: right;'>" +
                                    "Key: <span style='display: inline-block; width: 11px; height: 11px; " +
                                    "background-color: #dff0d8; border: 1px solid #d5d5d5'></span> " +
                                    "Completed/Completing Year <span style='display: inline-block; width: 11px; " +
                                    "height: 11px; background-color: #f2dede; border: 1px solid #d5d5d5; margin-left: 10px'>" +
                                    "</span> Didn't Complete Year</span>" +
                                    "<span style='display: inline-block'>Return records of students who:</span>" +
                                    "</div>"),
                        
                            ContainerConfiguration.SimpleContainer(
                                SizeConfiguration.Anchor100,
                                new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.CheckBox("StudentswhoCompletedAcademicYearandContinuedOn"),
                                    FieldConfiguration.CheckBox("StudentswhoGraduatedatendofTermOrAcademicYear"),
                                    FieldConfiguration.CheckBox("StudentleftafterCompletingAcademicSchoolYearDidntGraduate"),
                                })
                            .WithCssClass("tw-person-system-filter-students-in-good-standing-wrapper alert-success"),

                            ContainerConfiguration.SimpleContainer(
                                SizeConfiguration.Anchor100,
                                new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.CheckBox("Inmiddleofaterm"),
                                    FieldConfiguration.CheckBox("Attheendofatermbutnotinnextterminacademic"),
                                })
                            .WithCssClass("tw-person-system-filter-students-in-bad-standing-wrapper alert-danger"),

                            FieldConfiguration
                                .TemplateField("<div>* These options include students " + 
                                               "with an attrition date in the future " + 
                                               "but who are active today</div>")
                        })
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Academic Year"
                    })
                    .WithCssClass("tw-rtp-person-system-filter-better-styles"),

                    ContainerConfiguration.SimpleContainer(
                        SizeConfiguration.Anchor100,
                        new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration
                                .TemplateField(
                                    "<div style='float: left; width: 100%; margin-bottom: 5px;'>" +
                                    "<span style='display: inline-block; float: right;'>" +
                                    "Key: <span style='display: inline-block; width: 11px; height: 11px; " +
                                    "background-color: #dff0d8; border: 1px solid #d5d5d5'></span> " +
                                    "Completed/Completing Term <span style='display: inline-block; width: 11px; " +
                                    "height: 11px; background-color: #f2dede; border: 1px solid #d5d5d5; margin-left: 10px'>" +
                                    "</span> Did Not Complete Term</span>" +
                                    "<span style='display: inline-block'>Return records of students who:</span>" +
                                    "</div>"),
                        
                            ContainerConfiguration.SimpleContainer(
                                SizeConfiguration.Anchor100,
                                new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.CheckBox("StudentswhoCompletedTermandContinuedOn"),
                                    FieldConfiguration.CheckBox("StudentswhoGraduatedatendofTerm"),
                                    FieldConfiguration.CheckBox("StudentleftaftercompletingTermDidntGraduate"),
                                })
                            .WithCssClass("tw-person-system-filter-students-in-good-standing-wrapper alert-success"),

                            ContainerConfiguration.SimpleContainer(
                                SizeConfiguration.Anchor100,
                                new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.CheckBox("InmiddleoftheTerm"),
                                })
                            .WithCssClass("tw-person-system-filter-students-in-bad-standing-wrapper alert-danger"),

                            FieldConfiguration
                                .TemplateField("<div>* These options include students " + 
                                               "with an attrition date in the future " + 
                                               "but who are active today</div>")
                        })
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "TermChoice",
                        Type = DataAwareChangeTypeEnum.Show,
                        Value = "By Term"
                    })
                    .WithCssClass("tw-rtp-person-system-filter-better-styles"),

                    new Fast.Horizontal(new Fast.Fields.Horizontal
                    {
                        FieldConfiguration.CheckBox("IncludeStudents"), 
                        FieldConfiguration.CheckBox("IncludeGuardians") 
                    })
                    .WithCssClass("tw-no-control-label tw-rtp-person-system-filter-student-guardian-includes-wrapper")
                    .WithInjectionToken("IncludeSection")
                }
                };

                // Each read returns a new FormConfiguration, which the derived forms rely on when
                // they remove items and append to LayoutCommand.
                return h;
            }
        }
    }
}
