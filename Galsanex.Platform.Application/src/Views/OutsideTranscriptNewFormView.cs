/*
 * Configures a form for entering one outside transcript: a school, an academic year, GPA values,
 * up to six terms, and a grid of courses with one assessment per term. The MAIN state loads the
 * starting shape from OutsideSuperTerm.App. MAINFORM then embeds this same class twice as
 * subviews, under the TERMLIST and COURSELIST states, bound to the Terms and Courses properties.
 * Both subviews refresh whenever NumberOfTerms changes, so their lambdas rebuild the row lists to
 * match the new term count and keep the values already typed. The SAVE action turns the submitted
 * values into a NewOutsideTranscriptShape and hands it to SaveNewOutsideTranscript.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.ActionLibrary;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// One class serves three forms: the transcript header fields, the term row fields used by
	/// TERMLISTFORM, and the course row fields used by COURSELISTFORM. The MAINFORM, TERMLISTFORM
	/// and COURSELISTFORM layouts each list in DataFields which of these properties they take.
	/// </summary>
	public class OutsideTranscriptNewFormView : ViewConfiguration
	{
		#region DataFields

		#region OutsideTranscript

        [DataField][IsRequired]
        [NiceName("School Name")]
        public string SchoolName { get; set; }

        [DataField]
        [NiceName("School Year Abbreviation")]
        public string SchoolYearAbbreviation { get; set; }

        /// <summary>
        /// A flag stored with the transcript. The help text says unchecked values are still shown
        /// but left out of the overall GPA.
        /// </summary>
        [DataField]
        [NiceName("Include in Transcript GPA Calculations",
            "If this is unchecked, any values you enter on this page will still be displayed on the transcript BUT they will not be calculated into the student's " +
            "overall GPA.")]
        public Boolean IncludeInGPACalculations { get; set; }

        /// <summary>
        /// Nullable so that an empty picklist selection stays null, while IsRequired still demands
        /// a program.
        /// </summary>
        [DataField][IsRequired]
        [NiceName("Program taken for")]
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Simple)]
        public Guid? ProgramID { get; set; }

        /// <summary>
        /// Chosen from the SuperTerm picklist, in the same way ProgramID is chosen from its
        /// picklist.
        /// </summary>
        [DataField][IsRequired]
        [NiceName("Academic Year taken during")]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Simple)]
        public Guid? SuperTermID { get; set; }

        /// <summary>
        /// The four GPA fields are edited in MAINFORM as non-negative numbers with up to four
        /// decimal places.
        /// </summary>
        [DataField]
        [NiceName("GPA")]
        public decimal GPA { get; set; }

        [DataField]
        [NiceName("College Admission GPA")]
        public decimal CollegeAdmissionsGPA { get; set; }

        [DataField]
        [NiceName("WeightedGPA")]
        public decimal WeightedGPA { get; set; }

        [DataField]
        [NiceName("College Admission Weighted GPA")]
        public decimal CollegeAdmissionsWeightedGPA { get; set; }

		#endregion
		#region Terms

        /// <summary>
        /// Read by both list states, which fall back to 2 when no value is present. The MAINFORM
        /// radio group offers only 0 to 6.
        /// </summary>
        [DataField]
        [NiceName("Number of Semesters or Terms (Up to 6 Are Supported)")]
        public int NumberOfTerms { get; set; }

        /// <summary>
        /// Rebuilt by the TERMLIST state, which holds exactly NumberOfTerms entries.
        /// </summary>
        [DataField]
        public List<NewOutsideTerm> Terms { get; set; }

		#endregion
		#region Courses

		/// <summary>
		/// Rebuilt by the COURSELIST state, which always holds 40 rows.
		/// </summary>
		[DataField]
		public List<NewOutsideCourseRow> Courses { get; set; }

		/// <summary>
		/// Used for course rows. IsRequired applies to each course title.
		/// </summary>
		[DataField][IsRequired]
		public String Title { get; set; }

		/// <summary>
		/// Used for term rows and filled from the previous term list when TERMLIST rebuilds it.
		/// </summary>
		[DataField]
		public String Abbreviation { get; set; }

        /// <summary>
        /// Term dates. The TERMLIST rebuild resets both dates to empty strings.
        /// </summary>
        [DataField][ManagedDate]
		public String BeginDate { get; set; }

		[DataField][ManagedDate]
		public String EndDate { get; set; }

		/// <summary>
		/// One-based row index set by both list states and shown through the {{RowNumber}}
		/// templates.
		/// </summary>
		[DataField]
		public int RowNumber { get; set; }

		/// <summary>
		/// Used by assessment rows. The COURSELIST rebuild carries this value over by term
		/// position.
		/// </summary>
		[DataField]
		public String AssessmentDisplay { get; set; }

		[DataField]
		public String CourseNumber { get; set; }

		[DataField]
		public String ProgramAbbreviation { get; set; }

		/// <summary>
		/// Entered per course in the grid, where it is labelled as credits earned per term.
		/// </summary>
		[DataField]
		public Decimal TotalCredits { get; set; }

		/// <summary>
		/// One assessment per term for a course row, always sized to NumberOfTerms by COURSELIST.
		/// </summary>
		[DataField]
		public List<NewOutsideAssessment> Assessments { get; set; }

        /// <summary>
        /// Optional department for a course row, picked from the department picklist.
        /// </summary>
        [NiceName("Department")]
        [PicklistField(PicklistName = typeof(Department.DepartmentPickList), Mode = PicklistMode.Simple)]
        [Sortable]
        [DataField, DoNotEncode]
        public Guid? DepartmentID { get; set; }

        [PicklistField(PicklistName = typeof(CoreRequirement.CoreRequirementPickList), Mode = PicklistMode.Simple)]
        [ForeignKey(typeof(CoreRequirement), "Title", "CoreRequirementTitle", "Core Requirement")]
        [NiceName("Core Requirement")]
        [Sortable]
        [DataField, DoNotEncode]
        public Guid CoreRequirementID { get; set; }

        /// <summary>
        /// The picklist is filtered by the value of CoreRequirementID, named in
        /// DynamicPropertyName. The course grid hides and clears this field while CoreRequirementID
        /// is null.
        /// </summary>
        [PicklistField(PicklistName = typeof(CoreRequirementJoinsForCoreRequirementPickList), Mode = PicklistMode.Simple, DynamicPropertyName = "CoreRequirementID")]
        [ForeignKey(typeof(CoreRequirementJoin), "CaptureType", "CoreRequirementJoinTitle", "Core Requirement Join")]
        [NiceName("Core Requirement Program/Program Group")]
        [Sortable]
        [DataField, DoNotEncode]
        public virtual Guid CoreRequirementJoinID { get; set; }

        /// <summary>
        /// Filtered by CoreRequirementJoinID. In the course grid it is hidden and cleared while
        /// that join is null, so the core requirement, join and area fields work as a three-step
        /// cascade.
        /// </summary>
        [PicklistField(PicklistName = typeof(CoreRequirementAreasForCoreRequirementJoinPickList), Mode = PicklistMode.Simple, DynamicPropertyName = "CoreRequirementJoinID")]
        [ForeignKey(typeof(CoreRequirementArea), "Title", "CoreRequirementAreaTitle", "Core Requirement Area")]
        [NiceName("Core Requirement Area")]
        [Sortable]
        [DataField, DoNotEncode]
        [UniqueValue(UniqueOnPropertyName = "CourseTemplateID")]
        public virtual Guid CoreRequirementAreaID { get; set; }

        /// <summary>
        /// The three core requirement area fields are shown to the user only with the names and
        /// hints below.
        /// </summary>
        [DataField]
        [NiceName("Total Credits to Display on Summary Transcript")]
        public decimal CoreRequirementAreaJoinOutsideCourseCreditsWorth { get; set; }

        [DataField]
        [NiceName("Abbreviation For Term on Summary Transcript")]
        public string CoreRequirementAreaJoinOutsideCourseTermAbbreviation { get; set; }

        [DataField]
        [NiceName("Term Order (e.g., Fall = 1, Spring = 2)")]
        public int CoreRequirementAreaJoinOutsideCourseTermNumber { get; set; }

		#endregion

		#endregion
		#region States

		/// <summary>
		/// Entry state: the MAIN command renders MAINFORM, and its data comes from
		/// GetNewOutsideTranscriptShape on OutsideSuperTerm.App.
		/// </summary>
		public StateConfiguration Main
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "MAIN"
				,
					LayoutCommand = "MAINFORM"
            	,
					Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.OutsideSuperTerm.App), "GetNewOutsideTranscriptShape")
			};
			}
		}

        /// <summary>
        /// Rebuilds the term rows whenever the TERMLIST subview is loaded or refreshed after a
        /// NumberOfTerms change.
        /// </summary>
        public StateConfiguration TermList
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "TERMLIST",
                    LayoutCommand = "TERMLISTFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Missing value falls back to 2. A zero or negative count leaves the loop
                        // without a pass and returns an empty list.
                        var NumberOfTerms = p.GetValueOr<int>("NumberOfTerms", 2);
                        // Terms already on the form, or null on the first load.
                        var Terms = p.GetValueOr<List<NewOutsideTerm>>("Terms", null);
                        var Terms2 = new List<NewOutsideTerm>();
                        // Example: NumberOfTerms 3 with previous abbreviations "F" and "S" yields
                        // rows 1 to 3 with "F", "S" and null. Lowering the count from 4 to 2 drops
                        // rows 3 and 4.
                        for (int i = 0; i < NumberOfTerms; i++)
                        {
                            // Matches old and new terms by position only. The index guard prevents
                            // an out-of-range read when the count has grown.
                            var t1 = Terms != null && Terms.Count > i ? Terms[i] : null;
                            // Only the abbreviation is kept. Begin and end dates are always reset
                            // to empty strings on each rebuild.
                            Terms2.Add(new NewOutsideTerm
                            {
                                RowNumber = (i + 1),
                                Abbreviation = t1 == null ? null : t1.Abbreviation,
                                BeginDate = "",
                                EndDate = ""
                            });
                        }
                        return Terms2;
                    })
                };
            }
        }

        /// <summary>
        /// Rebuilds the course grid whenever the COURSELIST subview is loaded or refreshed after a
        /// NumberOfTerms change.
        /// </summary>
        public StateConfiguration CourseList
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "COURSELIST",
                    LayoutCommand = "COURSELISTFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var NumberOfTerms = p.GetValueOr<int>("NumberOfTerms", 2);
                        var Terms = p.GetValueOr<List<NewOutsideTerm>>("Terms", null);
                        var Courses = p.GetValueOr<List<NewOutsideCourseRow>>("Courses", null);
                        var Courses2 = new List<NewOutsideCourseRow>();
                        // Always produces exactly 40 course rows. Incoming courses past index 39
                        // are not copied, and missing ones become blank rows.
                        for (int i = 0; i < 40; i++)
                        {
                            var c1 = Courses != null && Courses.Count > i ? Courses[i] : null;
                            // A new or blank course row has no assessments, so each inner lookup
                            // below yields null.
                            var Assessments1 = c1 == null ? null : c1.Assessments;
                            var Assessments2 = new List<NewOutsideAssessment>();
                            // Each course gets one assessment per term, so changing NumberOfTerms
                            // adds or removes assessment columns in every row.
                            for (int j = 0; j < NumberOfTerms; j++)
                            {
                                // Earlier assessment text is kept by term position, so it stays
                                // with the same term number after a resize.
                                var a1 = Assessments1 != null && Assessments1.Count > j ? Assessments1[j] : null;
                                var a1_AssessmentDisplay = a1 == null ? null : a1.AssessmentDisplay;
                                // Default label used when the term has no abbreviation.
                                var tabbrev = "Term #" + (j + 1);
                                var t = Terms != null && Terms.Count > j ? Terms[j] : null;
                                // Example: with two terms, "Fall" and an empty abbreviation, the
                                // labels are "Assessment for Fall" and "Assessment for Term #2".
                                if (t != null && !string.IsNullOrEmpty(t.Abbreviation))
                                    tabbrev = t.Abbreviation;
                                Assessments2.Add(new NewOutsideAssessment
                                {
                                    AssessmentDisplay = a1_AssessmentDisplay,
                                    TermAbbreviation = "Assessment for " + tabbrev
                                });
                            }
                            // Only Title, CourseNumber, ProgramAbbreviation, TotalCredits and the
                            // assessments are copied from the previous row. The other course row
                            // fields are not set here.
                            Courses2.Add(new NewOutsideCourseRow
                            {
                                Assessments = Assessments2,
                                TotalCredits = c1 == null ? 0 : c1.TotalCredits,
                                Title = c1 == null ? null : c1.Title,
                                CourseNumber = c1 == null ? null : c1.CourseNumber,
                                ProgramAbbreviation = c1 == null ? null : c1.ProgramAbbreviation,
                                RowNumber = i + 1
                            });
                        }
                        return Courses2;
                    })
                };
            }
        }

		#endregion
		#region Actions

		/// <summary>
		/// Saves the entered transcript and closes the form. It is marked as resetting the dirty
		/// state and changing OutsideSuperTerm data.
		/// </summary>
		public ActionConfiguration Save
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = "SAVE"
                ,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose")
                ,
					ResetDirty = true,
					Close = true,
					CausesDataChange = true,
					OperatingOnTypes = new List<Type>() { typeof(OutsideSuperTerm) }
                ,
					Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // The whole form's submitted values are applied onto a fresh shape,
                        // including the Terms and Courses lists from the subviews, and the save
                        // result is returned.
                        var temp = new NewOutsideTranscriptShape();
                        temp.ApplyDictionary(p);
                        return Galsanex.Platform.Application.OutsideSuperTerm.App.SaveNewOutsideTranscript(temp);
                    })
				};
			}
		}
		
		/// <summary>
		/// Target of the "Close" toolbar item in MAINFORM, built from the library's close action
		/// with the labels "Close" and "Cancel".
		/// </summary>
		public ActionConfiguration Close
		{
			get { return ActionLibrary.Close("Close", "Cancel"); }
		}
		
		#endregion
        #region Layouts
        
		/// <summary>
		/// Top-level form. UseForceListForSubViewProperties is set on this form and on both subview
		/// forms, which bind to the Terms and Courses lists.
		/// </summary>
		public LayoutConfiguration MainForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = "MAINFORM"
				,
					DataFields = new List<string>() { "SchoolName", "SchoolYearAbbreviation", "IncludeInGPACalculations", "ProgramID", "SuperTermID", "GPA", "CollegeAdmissionsGPA", "WeightedGPA", "CollegeAdmissionsWeightedGPA", "NumberOfTerms", "Terms", "Courses" }
				,
					TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action("Save")
						,
						ToolbarItemConfiguration.Action("Close")
					}
				,
					UseForceListForSubViewProperties = true
				,
					FocusPropertyName = "SchoolName"
				,
					Items = new List<LayoutFieldConfiguration>
					{
					
						new FieldSetConfiguration()
						{
							// Groups the school, year, picklists, GPA flag and the four GPA number
							// fields.
							Label = LabelConfiguration.TextOnly("School and School Year")
						,
							Items = new List<LayoutFieldConfiguration>
							{
								
								new FH(new FFH{FieldConfiguration.Auto("SchoolName"), FieldConfiguration.Auto("SchoolYearAbbreviation")}), 
								
								new FH(new FFH{FieldConfiguration.Auto("SuperTermID"), FieldConfiguration.Auto("ProgramID")}),
								
								new FH(new FFH{
									FieldConfiguration.CheckBox("IncludeInGPACalculations").Flex(6),
									FieldConfiguration.NumberField("GPA", "GPA", new NumberFieldConfiguration {AllowDecimals = true, DecimalPrecision = 4, AllowNegatives = false}).Flex(3),
									FieldConfiguration.NumberField("CollegeAdmissionsGPA", "College Admission GPA", new NumberFieldConfiguration {AllowDecimals = true, DecimalPrecision = 4, AllowNegatives = false})
										.Flex(3).WithQuickTip("Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs."),
									FieldConfiguration.NumberField("WeightedGPA", "Weighted GPA", new NumberFieldConfiguration {AllowDecimals = true, DecimalPrecision = 4, AllowNegatives = false}).Flex(3),
									FieldConfiguration.NumberField("CollegeAdmissionsWeightedGPA", "College Admission Weighted GPA", new NumberFieldConfiguration {AllowDecimals = true, DecimalPrecision = 4, AllowNegatives = false}).Flex(3)
								})
							}
						},
						
						new FieldSetConfiguration()
						{
							Label = LabelConfiguration.TextOnly("Terms")
						,
							Items = new List<LayoutFieldConfiguration>
							{
								new RadioGroupConfiguration 
                                {
                                    // Its options set the range 0 to 6 for NumberOfTerms. Both
                                    // subviews watch this property and refresh when it changes.
                                    PropertyName = "NumberOfTerms",
                                    Items = new List<PickListItem>
                                    {
                                        new PickListItem("0", "0"),
                                        new PickListItem("1", "1"),
                                        new PickListItem("2", "2"),
                                        new PickListItem("3", "3"),
                                        new PickListItem("4", "4"),
                                        new PickListItem("5", "5"),
                                        new PickListItem("6", "6")
                                    }
                                },
								SubviewConfiguration.Simple("null", typeof(OutsideTranscriptNewFormView), "TERMLIST")
									.WithPropertyName("Terms")
									.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "NumberOfTerms" , Type = DataAwareChangeTypeEnum.Refresh } )   
							}
						},
						
						new FieldSetConfiguration()
						{
							Label = LabelConfiguration.TextOnly("Courses and Assessments")
						,
							Items = new List<LayoutFieldConfiguration>
							{
								SubviewConfiguration.Simple("null", typeof(OutsideTranscriptNewFormView), "COURSELIST")
									.WithPropertyName("Courses")
									.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "NumberOfTerms" , Type = DataAwareChangeTypeEnum.Refresh } )  
							}
						}
					}
				};
			}
		}
		
		/// <summary>
		/// Layout for each term row produced by TERMLIST. IgnoreDirty is set so edits here are
		/// treated as not making the form dirty.
		/// </summary>
		public LayoutConfiguration TermListForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = "TERMLISTFORM"
				,
					DataFields = new List<string>() { "Abbreviation", "RowNumber", "BeginDate", "EndDate" }
				,
					IgnoreDirty = true,
					UseForceListForSubViewProperties = true
				,
					Items = new List<LayoutFieldConfiguration>()
					{
						new InlineListConfiguration()
						{
							// Each inline row shows its one-based number, then the abbreviation
							// and the two date pickers.
							Items = new List<LayoutFieldConfiguration>()
							{
								
								FieldConfiguration.TemplateField("Term #{{RowNumber}} <span class='tw-required-star'>*</span>"),
								
								new FH(new FFH{
									FieldConfiguration.TextBox("Abbreviation", "Abbreviation"),
									FieldConfiguration.DatePicker("BeginDate", "Began Date", new DatePickerConfiguration()),
									FieldConfiguration.DatePicker("EndDate", "Ended Date", new DatePickerConfiguration())
								})
							}
						}
					}
				};
			}
		}
		
		/// <summary>
		/// Layout for each of the 40 course rows from COURSELIST, with a nested inline list for the
		/// per-term assessments.
		/// </summary>
		public LayoutConfiguration CourseListForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = "COURSELISTFORM"
				,
					DataFields = new List<string>() { "Title", "CourseNumber", "ProgramAbbreviation", "TotalCredits", "Assessments", "RowNumber", "DepartmentID" }
				,
					UseForceListForSubViewProperties = true,
					IgnoreDirty = true
				,
					Items = new List<LayoutFieldConfiguration>()
					{
						new InlineListConfiguration()
						{
							// Row layout: header and main course fields, then department, then the
							// optional core requirement cascade, then one assessment input per
							// term, then a rule.
							Items = new List<LayoutFieldConfiguration>()
							{
								
								new FH(new FFH{FieldConfiguration.TemplateField("<h4>Course #{{RowNumber}}:</h4>").Flex(2), FieldConfiguration.TextBox("ProgramAbbreviation", "Program Abbreviation").Flex(2), FieldConfiguration.TextBox("CourseNumber", "Course Number").Flex(2), FieldConfiguration.TextBox("Title", "Course Title").Flex(4), FieldConfiguration.NumberField("TotalCredits", "Credits Earned Per Term",  
                                    new NumberFieldConfiguration {AllowNegatives = false, AllowDecimals = true, DecimalPrecision = 4}).Flex(2)}),
								
								new FH(new FFH{
									FieldConfiguration.TemplateField("").Flex(2), FieldConfiguration.Auto("DepartmentID").Flex(4), FieldConfiguration.TemplateField("").Flex(6)
								}),
								
								new FH(new FFH{
									FieldConfiguration.TemplateField("").Flex(2), FieldConfiguration.TemplateField("Core Requirement Settings For This Course<br /><span style='font-size: 11px'>(Optional, used on Summary Transcript only)</span><br /><br />").Flex(9)
								}),
								
								new FH(new FFH{
									FieldConfiguration.TemplateField("").Flex(2), FieldConfiguration.Auto("CoreRequirementID").Flex(3),
									FieldConfiguration.Auto("CoreRequirementJoinID").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "CoreRequirementID", Value = "null", Type = DataAwareChangeTypeEnum.HideAndClear}).Flex(3),
									FieldConfiguration.Auto("CoreRequirementAreaID").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "CoreRequirementJoinID", Value = "null", Type = DataAwareChangeTypeEnum.HideAndClear}).Flex(3)
								}),
								
								new InlineListConfiguration { PropertyName = "Assessments", Items = 
									new List<LayoutFieldConfiguration> 
									{
										new FH(new FFH
										{
											FieldConfiguration.TemplateField("{{TermAbbreviation}}:").Flex(2),
											FieldConfiguration.TextBox("AssessmentDisplay", "null").Flex(2),
											FieldConfiguration.TemplateField("<b></b>").Flex(8)
										}).WithHideLabels()
									}},
								FieldConfiguration.TemplateField("<hr/>")
							}
						}
					}
				};
			}
		}
        
		#endregion
	}
}
