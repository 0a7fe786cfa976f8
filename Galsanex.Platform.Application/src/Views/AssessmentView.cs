/*
 * Configures the admin screens for assessment records: grid columns, toolbar and sort, the new and
 * edit forms, and the data properties whose attributes set labels, help text, defaults and
 * lengths. AdjustNewForm builds the new-form layout, and AdjustEditFormItems reuses it, so a
 * change there reaches both forms. A second set of states and layouts, named ForAssessmentGroup,
 * starts from the plain Grid, New, Edit and Delete configurations through RunAdjustment and then
 * rewires commands, menus and toolbars. Each such state's LayoutCommand string must equal the
 * LayoutCommand of its matching layout, so the two strings change together.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Binds the view to the Assessment model types, the tw_Assessment data type and a Guid key;
	/// the properties below carry the attributes that drive grid and form fields.
	/// </summary>
	public class AssessmentView : CrudViewBaseSimple<Assessment, Assessment.Full, Assessment.App, Data.tw_Assessment, System.Guid>
	{
		/// <summary>
		/// Both columns are removed before the title column is added back, so it appears once at
		/// index 3 and nowhere else. If Columns is the GridColumns list below, the result reads
		/// Title, AssessmentID, Abbreviation, AssessmentGroupTitle, Value, PercentAtLeast, and so
		/// on, with IsSystem gone.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
			=> Columns.RemoveBy("IsSystem")
				.RemoveBy("AssessmentGroupTitle")
				.InsertAt(3, GridColumnConfiguration.Simple("AssessmentGroupTitle", 100));


		/// <summary>
		/// Builds the edit items from the adjusted new-form layout, so edit and new forms share the
		/// arrangement from AdjustNewForm, plus one appended tab.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// RunAdjustment on NewForm yields the layout after AdjustNewForm has replaced its
			// items, not the flat NewFormFields list.
			var adjustedLayout = this.RunAdjustment(this.NewForm);
			var items = adjustedLayout.Items;

			// The appended tab holds the modifiable tab keyed on AssessmentID and sits after every
			// field from the new form.
			items.Add(new TabConfiguration
			{
				Items = new List<LayoutFieldConfiguration>
				{
					GetModifiableTab("AssessmentID")
				}
			});
			return items;
		}

		/// <summary>
		/// Replaces the toolbar and the whole item list, so any items the layout held on entry are
		/// dropped.
		/// </summary>
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{
			// Only these three actions remain, in this order; any other toolbar item from the
			// incoming layout is lost.
			layout.TopToolbar = new List<ToolbarItemConfiguration>
			{
				ToolbarItemConfiguration.Action("SaveNewAndClose"),
				ToolbarItemConfiguration.Action("SaveNewAndNew"),
				ToolbarItemConfiguration.Action("Close")
			};

			// Order, EarnedCredit and Active share one group with flex weights 6, 3 and 3, so
			// Order takes half the width and each checkbox a quarter. Every number field here
			// allows four decimals, so a value such as 3.3333 keeps all its digits.
			layout.Items = new List<LayoutFieldConfiguration>
			{
				new FH(new FFH() {
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Abbreviation")
				}),
				new FH(new FFH() {
					FieldConfiguration.Auto("Order").Flex(6),
					FieldConfiguration.Auto("EarnedCredit").Flex(3),
					FieldConfiguration.Auto("Active").Flex(3)
				}),
				new FH(new FFH() {
					FieldConfiguration.NumberField("PercentWhenLetterGrade", "Percent When Letter Grade Entered", new NumberFieldConfiguration
					{
						AllowDecimals = true,
						DecimalPrecision = 4
					}),
					FieldConfiguration.NumberField("PercentAtLeast", "Percent At Least", new NumberFieldConfiguration
					{
						AllowDecimals = true,
						DecimalPrecision = 4
					}),
				}),
				FieldConfiguration.Auto("AssessmentGroupID"),

				new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("GPA"),
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("InGPA"),
						new FH(new FFH{
							FieldConfiguration.NumberField("Value", "Unweighted Value for GPA (Academic and Non-Academic Courses) - e.g. A = 4.0", new NumberFieldConfiguration
							{
								AllowDecimals = true,
								DecimalPrecision = 4
							}),
							FieldConfiguration.NumberField("HonorsValue", "Weighted Value for GPA (Academic and Non-Academic Courses) - often used for honors/AP, e.g., A = 5.0", new NumberFieldConfiguration
							{
								AllowDecimals = true,
								DecimalPrecision = 4
							}),
						})
					}
				},

				new FieldSetConfiguration
				{
					Label = LabelConfiguration.TextOnly("College Admission GPA"),
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("InCollegeAdmissionGPA"),
						new FH(new FFH{
							FieldConfiguration.NumberField("CollegeAdmissionValue", "Unweighted Value for College Admission GPA (Academic Courses Only) - e.g. A = 4.0", new NumberFieldConfiguration
							{
								AllowDecimals = true,
								DecimalPrecision = 4
							}),
							FieldConfiguration.NumberField("CollegeAdmissionHonorsValue", "Weighted Value for College Admission GPA (Academic Courses Only) - often used for honors/AP, e.g., A = 5.0", new NumberFieldConfiguration
							{
								AllowDecimals = true,
								DecimalPrecision = 4
							}),
						})
					}
				}
			};

			return layout;
		}

		/// <summary>
		/// Primary key filled with a new Guid when a record is created; it is hidden and disabled,
		/// so users never type it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Assessment")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid AssessmentID { get; set; }

		/// <summary>
		/// Required, searchable and capped at 100 characters; per its help text it is for internal
		/// screens only.
		/// </summary>
		[IsRequired]
		[NiceName("Title", "This is the full title that appears in the Admin and teacher/associate portals <em>only</em>. This title does not appear on official reports such as the assessment and transcript reports. It also does not appear anywhere on the parent portal. Think of this title as having internal purposes only.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual string Title { get; set; }

		/// <summary>
		/// Capped at 50 characters, half of Title's limit; per its help text this is the label
		/// printed on reports.
		/// </summary>
		[IsRequired]
		[NiceName("Abbreviation", "This is the designation for the assessment that is shown on official reports that parents and colleges see when you generate reports and transcripts for them.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public virtual string Abbreviation { get; set; }

		/// <summary>
		/// Required and non-nullable, unlike HonorsValue and both college admission values, which
		/// may be left empty.
		/// </summary>
		[IsRequired]
		[NiceName("Unweighted Value for GPA (Academic and Non-Academic Courses) - e.g. A = 4.0", "<p>This is how much the assessment is worth for standard courses. Most\u00A0high schools\u00A0and nearly all\u00A0colleges\u00A0in the\u00A0United States\u00A0use a four-point system. Under this system, the maximum grade point average is 4.0, which is equivalent to receiving an A in every course.</p><p>Numerical values are applied to grades as follows:</p><ul> <li>A=4</li><li>B=3</li><li>C=2</li><li>D=1</li><li>F=0</li></ul><p>This allows grades to be easily averaged. Additionally, many schools add .33 for a + grade and subtract .33 for a − grade. Thus, a B+ yields a 3.33 whereas an A– yields a 3.67.\u00A0A+s, if given, are usually assigned a value of 4.0 (equivalent to an A) due to the common assumption that a 4.00 is the best possible grade-point average, although 4.33 is awarded at some institutions. In some places, .25 or .3 instead of .33 is added for a + grade and subtracted for a − grade. Other institutions maintain a mid grade and award .5 for the grade. For example, an AB would receive a 3.5 grade point and a BC would receive a 2.5 grade point.</p>")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal Value { get; set; }

		/// <summary>
		/// Nullable, so an assessment may have no weighted value at all.
		/// </summary>
		[NiceName("Weighted Value for GPA (Academic and Non-Academic Courses) - often used for honors/AP, e.g., A = 5.0", "<p>Some schools, to reflect the higher skill required for higher level courses and to discourage students from selecting courses that are considered a source of easy 'A's, will give higher numerical grades for difficult or advanced courses; this is what we refer to as <strong>weighted value</strong>. For example, two common conversion systems used in honors and\u00A0advanced placement\u00A0courses are:</p><ul> <li>A=5.0 or 4.5</li><li>B=4 or 3.5</li><li>C=3 or 2.5</li><li>D=2 or 1.5</li><li>E/F=0</li></ul><p>Another policy commonly used by 4.0-scale schools is to add a .33 (one third of a letter grade) to an honors or advanced placement class. (For example, a B in a regular class would be a 3.0, but in an honors or AP class it would become a B+, or 3.33).</p>")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal? HonorsValue { get; set; }

		/// <summary>
		/// Starts checked on new records.
		/// </summary>
		[IsRequired]
		[NewValue(true)]
		[NiceName("Earned Credit", "<p>If this box is checked, students who receive this assessment will earn credits for the course. Students who fail to earn credit for a course may have to retake it depending on the institution's policies for the number of credits required for graduation.<br /><br />For example, a student who receives a failing grade (e.g., an 'F' letter grade) may not earn any credit for the course. A student who receives a passing grade (e.g., a 'C-' letter grade or a Pass on a Pass/Fail system) may earn credit for the course.</p>")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		public virtual bool EarnedCredit { get; set; }

		/// <summary>
		/// Starts checked on new records; its field leads the GPA field set in AdjustNewForm.
		/// </summary>
		[IsRequired]
		[NewValue(true)]
		[NiceName("Count Toward GPA (Academic and Non-Academic Courses)", "If this option is checked, this assessment type will be calculated (based on either the unweighted or weighted values for academic AND non-academic courses you enter below) into a student's GPA if the student earns this assessment. Additionally, if this option is checked, the abbreviation for this assessment will appear in the transcript key that is printed in the footer of transcript reports.<br /><br />When this option is checked, a student who receives a failing grade (e.g., an 'F' letter grade with a transcript value of 0) will see a significant drop in their GPA.<br /><br />If your instution uses a Pass/Fail system, then you may want to leave this option unchecked. In such a system, a student may earn credit but the 'Pass/Fail' assessment will not affect the student's GPA either way.</p>")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		public virtual bool InGPA { get; set; }

		/// <summary>
		/// Starts unchecked; AdjustGridColumns removes it from the grid even though GridColumns
		/// lists it.
		/// </summary>
		[IsRequired]
		[NewValue(false)]
		[NiceName("Is System", "This option is not really implemented. It was designed to make certain types of assessments uneditable, meaning only the system developers could edit them. It is unlikely this will ever be implemented so you may simply ignore this.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		public virtual bool IsSystem { get; set; }

		/// <summary>
		/// GridInitialSort orders rows by this value ascending.
		/// </summary>
		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual int Order { get; set; }

		/// <summary>
		/// Starts active; the grid toolbar picklist in GridTopToolbar filters on this property.
		/// </summary>
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public virtual bool Active { get; set; }

		/// <summary>
		/// Nullable, so an assessment may carry no threshold.
		/// </summary>
		[NiceName("Percent At Least", "This is the percentage that a student must earn on an assignment or course in order to receive this assessment.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal? PercentAtLeast { get; set; }

		/// <summary>
		/// Set by the database on insert and shown disabled, so forms never write it.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DatabaseAssigned)]
		[DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateAlpha)]
		public virtual System.DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DatabaseAssigned)]
		[DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateAlpha)]
		public virtual System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Starts checked; its field leads the College Admission GPA field set in AdjustNewForm.
		/// </summary>
		[IsRequired]
		[NiceName("Count Towards College Admission GPA (Academic Courses Only)", "Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool InCollegeAdmissionGPA { get; set; }
		
		/// <summary>
		/// Nullable, unlike Value, so this unweighted value may stay empty.
		/// </summary>
		[NiceName("Unweighted Value for College Admission GPA (Academic Courses Only) - e.g. A = 4.0", "<p>This is how much the assessment is worth for standard courses. Most\u00A0high schools\u00A0and nearly all\u00A0colleges\u00A0in the\u00A0United States\u00A0use a four-point system. Under this system, the maximum grade point average is 4.0, which is equivalent to receiving an A in every course.</p><p>Numerical values are applied to grades as follows:</p><ul> <li>A=4</li><li>B=3</li><li>C=2</li><li>D=1</li><li>F=0</li></ul><p>This allows grades to be easily averaged. Additionally, many schools add .33 for a + grade and subtract .33 for a − grade. Thus, a B+ yields a 3.33 whereas an A– yields a 3.67.\u00A0A+s, if given, are usually assigned a value of 4.0 (equivalent to an A) due to the common assumption that a 4.00 is the best possible grade-point average, although 4.33 is awarded at some institutions. In some places, .25 or .3 instead of .33 is added for a + grade and subtracted for a − grade. Other institutions maintain a mid grade and award .5 for the grade. For example, an AB would receive a 3.5 grade point and a BC would receive a 2.5 grade point.</p>")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal? CollegeAdmissionValue { get; set; }

		[NiceName("Weighted Value for College Admission GPA (Academic Courses Only) - often used for honors/AP, e.g., A = 5.0", "<p>Some schools, to reflect the higher skill required for higher level courses and to discourage students from selecting courses that are considered a source of easy 'A's, will give higher numerical grades for difficult or advanced courses; this is what we refer to as <strong>weighted value</strong>. For example, two common conversion systems used in honors and\u00A0advanced placement\u00A0courses are:</p><ul> <li>A=5.0 or 4.5</li><li>B=4 or 3.5</li><li>C=3 or 2.5</li><li>D=2 or 1.5</li><li>E/F=0</li></ul><p>Another policy commonly used by 4.0-scale schools is to add a .33 (one third of a letter grade) to an honors or advanced placement class. (For example, a B in a regular class would be a 3.0, but in an honors or AP class it would become a B+, or 3.33).</p>")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal? CollegeAdmissionHonorsValue { get; set; }

		/// <summary>
		/// The new form labels this field "Percent When Letter Grade Entered", which differs from
		/// the label given here.
		/// </summary>
		[NiceName("Percent When Grade Entered", "This is the percentage that a student earns on an assignment or course when this assessment is entered.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal? PercentWhenLetterGrade { get; set; }

		/// <summary>
		/// Picked from the AssessmentGroup picklist; the ForeignKey attribute names
		/// AssessmentGroupTitle as the property that carries the group's Title.
		/// </summary>
		[PicklistField(PicklistName = typeof(AssessmentGroup.AssessmentGroupPickList), Mode = PicklistMode.Immutable)]
		[ForeignKey(typeof(AssessmentGroup), "Title", "AssessmentGroupTitle", "Assessment Group")]
		[NiceName("Assessment Group")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid? AssessmentGroupID { get; set; }

		/// <summary>
		/// Display column for the group Title named by the ForeignKey attribute above;
		/// EditFormAdditionalDataFields adds it to the edit data.
		/// </summary>
		[DataField][Sortable][Searchable]
		[NiceName("Assessment Group")]
		public string AssessmentGroupTitle { get; set; }


		#region 'States'

		/// <summary>
		/// Grid state that loads rows through Assessment.App's GetByAssessmentGroupID instead of
		/// the plain grid's method.
		/// </summary>
		public virtual StateConfiguration ForAssessmentGroup
		{
			get
			{
				// Starts from a copy of the adjusted grid state, so columns, sort and toolbars
				// follow the plain grid except where changed below.
				var state = RunAdjustment(this.Grid);
				state.Command = "FORASSESSMENTGROUP";
				state.LayoutCommand = "FORASSESSMENTGROUPFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(Assessment.App), "GetByAssessmentGroupID");

				// Names AssessmentGroupID as the property matched against the record the state
				// operates on.
				state.OperatingOnTypeMatchPropertyName = "AssessmentGroupID";

				return state;
			}
		}

		/// <summary>
		/// Layout paired with ForAssessmentGroup through the FORASSESSMENTGROUPFORM command.
		/// </summary>
		public virtual LayoutConfiguration ForAssessmentGroupForm
		{
			get
			{
				var layout = RunAdjustment(this.GridForm);
				layout.LayoutCommand = "FORASSESSMENTGROUPFORM";

				// Each grid item in the layout is rewired; items that are not grids pass through
				// unchanged.
				layout.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					// The grid drops the group title column.
					grid.ColumnSetup.RemoveBy("AssessmentGroupTitle");
					// Delete in the context menu becomes DeleteForAssessmentGroup titled Remove,
					// matching the DeleteForAssessmentGroup action below.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
						x.PropertyName = "DeleteForAssessmentGroup";
						x.Title = "Remove";
						return x;
					});
					// Double-click opens the EditForAssessmentGroup state instead of the plain
					// edit.
					grid.DoubleClickPropertyName = "EditForAssessmentGroup";

					// The insert runs before the retitle on the next line; its PropertyName
					// differs from Edit, so the retitle leaves it alone. The menu then shows "Edit
					// Relationship to " for Edit followed by "Edit " for EditForAssessmentGroup.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForAssessmentGroup", Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });

					return grid;
				});

				// Toolbar New and Delete are pointed at the group-specific states defined in this
				// class.
				layout.TopToolbar.ChangePropertyName("New", "NewForAssessmentGroup");
				// Falls back to AdjustGridSort only when the copied layout has no initial sort.
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForAssessmentGroup");
				layout.Label = LabelConfiguration.TextOnly("Assessments");
				// The bottom toolbar may be null, hence the check before removing its Tree item.
				if(layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

				layout.FocusPropertyName = FirstFocusableField(layout.Items);

				return layout;
			}
		}



		/// <summary>
		/// Template whose header pulls Title from the __view context inside the mustache-style with
		/// block.
		/// </summary>
		[TemplateField()]
		public string NewForAssessmentGroupTemplate
		{
			get
			{
				return @"<div class='tw-info-header'>Add Assessment to Assessment Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// New state paired with NewForAssessmentGroupForm through NEWFORASSESSMENTGROUPFORM,
		/// labelled with the add-new icon and no text.
		/// </summary>
		public virtual StateConfiguration NewForAssessmentGroup
		{
			get
			{
				var state = RunAdjustment(this.New);
				state.Command = "NEWFORASSESSMENTGROUP";
				state.LayoutCommand = "NEWFORASSESSMENTGROUPFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

				return state;
			}
		}

		/// <summary>
		/// Starts from the adjusted new form, so it carries the layout and toolbar built in
		/// AdjustNewForm.
		/// </summary>
		public virtual LayoutConfiguration NewForAssessmentGroupForm
		{
			get
			{
				var layout = RunAdjustment(this.NewForm);

				var findOutcome = new ParameterMap("AssessmentTitle", "AssessmentTitle");

				layout.LayoutCommand = "NEWFORASSESSMENTGROUPFORM";
				// The group picker is removed from this form.
				layout.Items.RemoveBy("AssessmentGroupID");
				layout.Label.Text = @"Add Assessment to Assessment Group";
				// The template header goes first, above every other field.
				layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAssessmentGroupTemplate"));

				// An AssessmentID field, where present, is wrapped in a borderless field set
				// labelled for finding an assessment, at Anchor95 size.
				layout.Items.ReplaceBy(x => x.PropertyName == "AssessmentID", new FieldSetConfiguration {
					Label = LabelConfiguration.TextOnly("Find an existing Assessment or create a new one..."),
					Layout = FieldSetLayout.NoBorder,
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("AssessmentID").WithSize(SizeConfiguration.Anchor95),
					}
				});

				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				// Enter triggers SaveNewAndNew, one of the actions AdjustNewForm puts on the
				// toolbar.
				layout.TopToolbar.SetEnter("SaveNewAndNew");

				layout.FocusPropertyName = FirstFocusableField(layout.Items);

				return layout;
			}
		}

		#endregion

		#region 'Operations'

		/// <summary>
		/// Edit state paired with EditForAssessmentGroupForm through EDITFORASSESSMENTGROUPFORM,
		/// labelled with the edit icon and no text.
		/// </summary>
		public virtual StateConfiguration EditForAssessmentGroup
		{
			get
			{
				var state = RunAdjustment(this.Edit);
				state.Command = "EDITFORASSESSMENTGROUP";
				state.LayoutCommand = "EDITFORASSESSMENTGROUPFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

				return state;
			}
		}

		public virtual LayoutConfiguration EditForAssessmentGroupForm
		{
			get
			{
				var layout = RunAdjustment(this.EditForm);
				layout.LayoutCommand = "EDITFORASSESSMENTGROUPFORM";
				// As on the new form, the group picker is removed.
				layout.Items.RemoveBy("AssessmentGroupID");

				// Uses MarkFirstFocusField on the items, where the other group layouts set
				// FocusPropertyName from FirstFocusableField.
				MarkFirstFocusField(layout.Items);

				return layout;
			}
		}

		/// <summary>
		/// Delete action used by the group grid's menu and toolbar; its command differs from the
		/// plain delete.
		/// </summary>
		public virtual ActionConfiguration DeleteForAssessmentGroup
		{
			get
			{
				var state = RunAdjustment(this.Delete);
				state.Command = "DELETEFORASSESSMENTGROUP";
				// Requires the copied Delete action to have a non-null Label, since only its Text
				// is changed.
				state.Label.Text = "Remove";

				return state;
			}
		}
		#endregion

		#region 'Views'

		/// <summary>
		/// Base column set, widths in the units FastColumnList takes; AdjustGridColumns later
		/// removes IsSystem and places AssessmentGroupTitle.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var columns = new FastColumnList();
				columns.Add("Title", 240);
				// Width 0 keeps the key among the columns while giving it no width.
				columns.Add("AssessmentID", 0);
				columns.Add("Abbreviation", 120);
				columns.Add("Value", 120);
				columns.Add("PercentAtLeast", 120);
				columns.Add("EarnedCredit", 108);
				columns.Add("InGPA", 45);
				columns.Add("IsSystem", 72);
				columns.Add("Order", 120);
				columns.Add("Active", 54);
				return columns;
			}
		}
		public override string GridLabelText
		{
			get
			{
				return @"Assessments";
			}
		}
		/// <summary>
		/// Rows start sorted by Order ascending, smallest first.
		/// </summary>
		public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
		{
			get
			{
				return new Galsanex.Common.Lib.Linq.SortBy
				{
					PropertyName = "Order",
					Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending,
				};

			}
		}
		/// <summary>
		/// Extends the base toolbar rather than replacing it.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var items = base.GridTopToolbar();

			// Adds an Active status picklist after the first action item; it binds to Active and
			// passes "true" as its final argument.
			items.InsertAfter(t => t.Type == ToolbarItemType.Action, ToolbarItemConfiguration.Picklist(
				typeof(ActiveColumnFilter),
				"Active",
				PrimitiveType.PreJsonString,
				"By Active Status",
				120,
				true,
				false,
				false,
				true,
				"true"
			));
			return items;
		}
		public override string EditFormTitle
		{
			get
			{
				return @"Edit Assessment: {{Title}}";
			}
		}
		/// <summary>
		/// Built from OverrideNewFormItems when set, otherwise from the adjusted NewFormFields, so
		/// edit fields mirror the new form.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// The appended tab is 400 high and holds the RegistrationJoinAssessmentPeriodView
				// subview in FORASSESSMENT mode, then the modifiable tab keyed on AssessmentID.
				items.Add(new TabConfiguration
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Registration Join Assessment Periods", typeof(RegistrationJoinAssessmentPeriodView), "FORASSESSMENT"),
						GetModifiableTab("AssessmentID"),
					}
				});
				return items;
			}
		}

		/// <summary>
		/// Starts from the new form's extra fields and adds the audit fields and group title.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var additional = NewFormAdditionalDataFields;
				var list = additional.ToList();

				// Each Contains check keeps a name from appearing twice. From the new form's list
				// the result is AssessmentID, Created, CreatedBy, Modified, ModifiedBy,
				// AssessmentGroupTitle.
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("AssessmentGroupTitle")) list.Add("AssessmentGroupTitle");

				additional = list.ToArray();
				return additional;

			}
		}
		public override string NewFormTitle
		{
			get
			{
				return @"Add Assessment";
			}
		}
		/// <summary>
		/// Flat field list with no layout; AdjustNewForm replaces it with grouped rows and field
		/// sets, and AssessmentID is absent from both.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Abbreviation"),
					FieldConfiguration.Auto("Value"),
					FieldConfiguration.Auto("HonorsValue"),
					FieldConfiguration.Auto("EarnedCredit"),
					FieldConfiguration.Auto("InGPA"),
					FieldConfiguration.Auto("IsSystem"),
					FieldConfiguration.Auto("Order"),
					FieldConfiguration.Auto("Active"),
					FieldConfiguration.Auto("PercentAtLeast"),
					FieldConfiguration.Auto("InCollegeAdmissionGPA"),
		            FieldConfiguration.Auto("CollegeAdmissionValue"),
		            FieldConfiguration.Auto("CollegeAdmissionHonorsValue"),
					FieldConfiguration.Auto("PercentWhenLetterGrade"),

					FieldConfiguration.Auto("AssessmentGroupID"),
				};
			}
		}



		/// <summary>
		/// AssessmentID is not a form field, so it is listed here to travel with the form data; the
		/// edit form's list builds on this one.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new[] { "AssessmentID" };
			}
		}
		#endregion
	}

}
