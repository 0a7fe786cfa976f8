/*
 * Defines how course records are laid out, labelled, validated and given starting values in the
 * admin view. One property builds the field tree for the new-course form: a top row, an editor,
 * collapsible fieldsets and two subviews that refresh when the term changes. A set of ChangeFor
 * methods each take a layout or state object, change it in place for one context (term, template,
 * department, master course) and return the same instance. The remaining properties are the bound
 * data fields. Their attributes drive pickers, foreign-key title pairing, sorting, searching,
 * required checks, length limits and the values given to a new record.
 */
using System;
using System.Web;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

using Galsanex.Common.Lib.Application;
using System.Transactions;
using System.Text.RegularExpressions;
using Full = Galsanex.Platform.Application.Course.Full;

namespace Galsanex.Platform.Application.Views
{
	public partial class CourseView : CrudViewBaseSimple<Course, Course.Full, Course.App, tw_Course, Guid>
	{
        /// <summary>
        /// Builds a new list on every read, so a caller can modify the result without affecting
        /// later reads.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                var defaults = new Galsanex.Common.Lib.ParameterMap("CourseID", "ParentID");

                // Top-level order is the form order: title and program group side by side, the
                // HTML description, term, an assessment-period fieldset, assessment group, then
                // three collapsed fieldsets. Both subviews carry a ValueChanged rule on TermID, so
                // they are re-evaluated when the term changes. Their containers carry Enabled and
                // Disabled rules keyed to IsBlock equal to true. Number fields cap decimals at 4
                // for credits and at 2 for hours, and hours reject negatives. Fast.Horizontal and
                // FH take either prebuilt configurations or bare property names.
                return new List<LayoutFieldConfiguration>
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto(Course.Full.Props.Title),
                        FieldConfiguration.Auto(Course.Full.Props.ProgramGroupID),                  
                    }),

                    FieldConfiguration.HtmlEditor(Course.Full.Props.Description, "Description"),

                    FieldConfiguration.Auto(Course.Full.Props.TermID),                    

                    new FieldSetConfiguration
                    {
                        InjectionToken = "ASSESSMENTPERIODCONTAINER",
                        Label = null,
                        Collapsed = false,
                        Collapsible = false,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                            {
                                SubviewConfiguration.Simple("null", typeof(CourseView), "ASSESSMENTPERIODS").WithPropertyName(Full.Props.AssessmentPeriodsInfo)
                                    .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = Course.Full.Props.TermID, Type = DataAwareChangeTypeEnum.ValueChanged })
                            })
                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = Full.Props.IsBlock, Value = true, Type = DataAwareChangeTypeEnum.Enabled })
                        }
                    },

                    FieldConfiguration.Auto(Full.Props.AssessmentGroupID),
                    
                    new FieldSetConfiguration{
                        Label  = LabelConfiguration.TextOnly("Additional Course Options"),
                        Collapsed = true,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(Full.Props.AutoRegister).WithQuickTip("When this option is enabled, then every student " +
                            "in the program(s) (i.e., grade levels) that this course is intended for will be registered for this course whenever " +
                            "the 'Auto_Registration' tool is run. FOr example, if this course is intended for the 8th grade, then when the " +
                            "'Auto-Registration' tool is run, every student enrolled in the 8th grade for the selected term (e.g., Fall 2018) " +
                            "will be registered as a student taking this course."),

                            new FH(
                                new FFH
                                {
                                    FieldConfiguration.NumberField(Full.Props.Credits, "Credits", new NumberFieldConfiguration
                                    {
                                        AllowDecimals = true,
                                        DecimalPrecision = 4
                                    }),
                                    FieldConfiguration.Auto(Full.Props.AssessmentEntryType)
                                }
                            ),
                   
                            new Fast.Horizontal(new Fast.Fields.Horizontal { Full.Props.DepartmentID, Full.Props.CourseNumber }),

                            new Fast.Horizontal(new Fast.Fields.Horizontal
                            {
                                nameof(MasterCourseID)
                            }),

                            new Fast.Horizontal(new Fast.Fields.Horizontal { nameof(HideGradebook) }),

                            new Fast.Horizontal(new Fast.Fields.Horizontal { nameof(CourseProgramOfStudyID), nameof(IsCollegePrep) }),

                            new Fast.Horizontal(new Fast.Fields.Horizontal
                            {
                                FieldConfiguration.NumberField(Full.Props.HoursOfInstruction, "Hours of Instruction", 
                                    new NumberFieldConfiguration{ AllowDecimals = true, AllowNegatives = false, DecimalPrecision = 2 })
                            }),
                        }
                    },

                    new FieldSetConfiguration { 
                        InjectionToken = "COURSEREGISTRATIONOPTIONSINFO",
                        Label  = LabelConfiguration.TextOnly("Course Registration Options for Transcripts"),
                        Collapsed = true,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            new Fast.Horizontal(new Fast.Fields.Horizontal
                            {
                                FieldConfiguration.Auto(Full.Props.InGPA).WithQuickTip("Check this box if the course should count " +
                                "toward the standard GPA. The standard GPA includes courses that are academic and non-academic. To mark a course for " +
                                "the academic GPA, check the box next to 'Count Toward College Admission GPA' as well."),
                                Full.Props.InCollegeAdmissionGPA
                            }),
                      
                            new Fast.Horizontal(new Fast.Fields.Horizontal { Full.Props.IsHonors, Full.Props.IsWeighted }),    
                            new FH(
                                new FFH
                                {
                                    Full.Props.OnTranscript,
                                    Full.Props.OnReport
                                })
                        }
                    },
                    
                    new FieldSetConfiguration
                    {
                        InjectionToken = "BLOCKINFO",
                        Label  = LabelConfiguration.TextOnly("Block Information"),
                        Collapsed = true,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(Full.Props.IsBlock),
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                            {
                                 new FH(new FFH
                                {
                                     FieldConfiguration.Auto(Full.Props.BlockBeginDate),
                                     FieldConfiguration.Auto(Full.Props.BlockEndDate)
                                }),
                                FieldConfiguration.TemplateField("<h4>Include Block Course in these Assessment Periods:</h4>"),
                                SubviewConfiguration.Simple("null", typeof(AssessmentPeriodView), "FORBLOCKCOURSE").WithPropertyName(Full.Props.AssessmentPeriodsForBlocks)
                                    .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = Course.Full.Props.TermID, Type = DataAwareChangeTypeEnum.ValueChanged })
                            })
                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = Full.Props.IsBlock, Value = true, Type = DataAwareChangeTypeEnum.Disabled })
                        }
                    }
                };
            }
        }
        /// <summary>
        /// Returns one constant absolute image address, the same for every record, so changing it
        /// only swaps the icon.
        /// </summary>
        public override string IconUrlForTrees
        {
            get
            {
                return "https://s3.amazonaws.com/galsanex/themes/default/objects/course.png";
            }
        }
        /// <summary>
        /// Adapts a grid layout for listing courses by term: it applies a toolbar CSS class, drops
        /// separator items from the top toolbar and adds a program column. The same layout instance
        /// is changed and returned, so a caller holding the original sees the changes.
        /// </summary>
        public LayoutConfiguration ChangeForTermForm(LayoutConfiguration layout)
        {
            layout.CssClass = "tw-top-toolbar-medium-buttons";
            // The column inserted below displays ProgramTitle, so the field is also listed among
            // the layout's data fields.
            layout.DataFields.Add(Full.Props.ProgramTitle);
            // Separators are matched by item type rather than by position.
            layout.TopToolbar.RemoveBy(m => m.Type == ToolbarItemType.Sep);

            // The grid is used without a null check, so this method expects the layout to contain
            // at least one grid.
            var gridConfig = layout.Items.GetFirstGrid();
            // The 100-wide program column is placed directly after the column whose property name
            // is TeacherTitle, so the anchor is found by name, not by index.
            gridConfig.ColumnSetup.InsertAfter(m => m.PropertyName == Full.Props.TeacherTitle, GridColumnConfiguration.Simple(Full.Props.ProgramTitle, 100));

            return layout;
        }
        /// <summary>
        /// Removes two top-toolbar entries for the course-template context and returns the same
        /// layout.
        /// </summary>
        public LayoutConfiguration ChangeForCourseTemplateForm(LayoutConfiguration layout)
        {
            // Removal by name happens before removal by position, so RemoveAt(0) then hits
            // whatever is first once AddFromTemplate is gone. If AddFromTemplate were item 0,
            // swapping these two lines would remove it and then a second item as well.
            layout.TopToolbar.RemoveBy("AddFromTemplate");
            layout.TopToolbar.RemoveAt(0);

            return layout;
        }

        /// <summary>
        /// Adjusts the layout for a department context. It drops the first toolbar item, renames
        /// EditForDepartment to Edit and wires grid double-click to that name.
        /// </summary>
        public LayoutConfiguration ChangeForDepartmentForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveAt(0);
            // After the rename the toolbar entry answers to Edit, which is the name the
            // double-click setting below refers to.
            layout.TopToolbar.ChangePropertyName("EditForDepartment", "Edit");

            var gridConfig = layout.Items.GetFirstGrid();
            // Unlike the term and master-course variants, a layout with no grid is accepted here,
            // and then only the toolbar is changed.
            if (gridConfig != null)
            {
                gridConfig.DoubleClickPropertyName = "Edit";
            }

            return layout;
        }
        /// <summary>
        /// Adds CourseJoinTeacher to the types this state operates on and returns the same state
        /// object.
        /// </summary>
        public StateConfiguration ChangeForMasterCourse(StateConfiguration state)
        {
            state.OperatingOnTypes.Add(typeof(CourseJoinTeacher));
            return state;
        }
        /// <summary>
        /// Reshapes a layout for master-course management. The toolbar and grid columns are
        /// replaced rather than amended, so anything set on them before this call is discarded.
        /// </summary>
        public LayoutConfiguration ChangeForMasterCourseForm(LayoutConfiguration layout)
        {
            // DepartmentTitle and TeacherTitle are shown by the replacement columns below, so they
            // are appended to the existing data fields.
            layout.DataFields.AddRange(new[] { Full.Props.DepartmentTitle, Full.Props.TeacherTitle });
            // The toolbar becomes exactly four entries in this order: three named actions followed
            // by the search box.
            layout.TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("MassAddToMasterCourse"),
                ToolbarItemConfiguration.Action("Edit"),
                ToolbarItemConfiguration.Action("RemoveMasterCourse"),
                ToolbarItemConfiguration.Search
            };

            // As in the term variant, a grid must be present. Its columns are reset to five fixed
            // 120-wide columns, ending with the master course title.
            var gridConfig = layout.Items.GetFirstGrid();
            gridConfig.ColumnSetup = new List<GridColumnConfiguration>
            {
                GridColumnConfiguration.Simple(Course.Full.Props.Title, 120),
                GridColumnConfiguration.Simple(Course.Full.Props.TermTitle, 120),
                GridColumnConfiguration.Simple(Course.Full.Props.DepartmentTitle, 120),
                GridColumnConfiguration.Simple(Course.Full.Props.TeacherTitle, 120),
                GridColumnConfiguration.Simple(Course.Full.Props.MasterCourseTitle, 120)
            };
            // Clears the grid's context menu for this context.
            gridConfig.ContextMenu = null;

            return layout;
        }
		/// <summary>
		/// Computed on every read by creating a new Course and asking it for its system class id.
		/// The empty setter discards any assigned value, so bound writes have no effect.
		/// </summary>
		[DataField]
		public int SystemClassID { get {return new Course().GetSystemClassId();} set {}}
	
		/// <summary>
		/// Primary key of the record. A new record gets a fresh Guid, and the field is marked
		/// hidden and disabled. The ForeignKey attribute pairs it with CourseTitle, filled from the
		/// course's Title.
		/// </summary>
		[PicklistField(PicklistName= typeof(Course.CoursePickList), Mode = PicklistMode.ReadOnly)]
		[ForeignKey (typeof(Course), "Title", "CourseTitle", "Course")]
		[PrimaryKey]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName ("Course")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Hidden]
        [Disabled]
		public virtual System.Guid CourseID { get; set; }
		
		/// <summary>
		/// Display companion for CourseID, named in its ForeignKey attribute. Unlike the id, it is
		/// searchable.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName ("Course")]
		public string CourseTitle { get; set; }

		/// <summary>
		/// Optional link that is null when no template is set; CourseTemplateTitle below holds the
		/// matching title.
		/// </summary>
		[PicklistField(PicklistName= typeof(CourseTemplate.CourseTemplatePickList), Mode = PicklistMode.ReadOnly)]
		[ForeignKey (typeof(CourseTemplate), "Title", "CourseTemplateTitle", "CourseTemplate")]
		[NiceName ("Course Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid? CourseTemplateID { get; set; }
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName ("Course Template")]
		public string CourseTemplateTitle { get; set; }

		/// <summary>
		/// Nullable like the other lookups. The new-course layout places it on its own row, and
		/// both subviews there listen for changes to its value.
		/// </summary>
		[PicklistField(PicklistName= typeof(Term.TermPickList), Mode = PicklistMode.ReadOnly)]
		[ForeignKey (typeof(Term), "Title", "TermTitle", "Term")]
		[NiceName ("Term")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid? TermID { get; set; }
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName ("Term")]
		public string TermTitle { get; set; }

		/// <summary>
		/// Optional program group shown beside Title in the first row of the new-course layout,
		/// paired with ProgramGroupTitle for display.
		/// </summary>
		[PicklistField(PicklistName= typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.ReadOnly)]
		[ForeignKey (typeof(ProgramGroup), "Title", "ProgramGroupTitle", "ProgramGroup")]
		[NiceName ("Program Group")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid? ProgramGroupID { get; set; }
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName ("Program Group")]
		public string ProgramGroupTitle { get; set; }
		
		/// <summary>
		/// Required and capped at 100 characters. A new record starts with an empty string.
		/// </summary>
		[IsRequired]
		[NiceName ("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual string Title { get; set; }
		
		/// <summary>
		/// Flagged as a text area, but the new-course layout renders it with an explicit HTML
		/// editor instead.
		/// </summary>
		[NiceName ("Description")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[NewValue("")]
        [IsTextArea]
		public virtual string Description { get; set; }

		/// <summary>
		/// Optional department, placed beside CourseNumber in the Additional Course Options
		/// fieldset; DepartmentTitle carries its title.
		/// </summary>
		[PicklistField(PicklistName= typeof(Department.DepartmentPickList), Mode = PicklistMode.ReadOnly)]
		[ForeignKey (typeof(Department), "Title", "DepartmentTitle", "Department")]
		[NiceName ("Department")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid? DepartmentID { get; set; }
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName ("Department")]
		public string DepartmentTitle { get; set; }
		
		/// <summary>
		/// Capped at 50 characters and starts empty on a new record.
		/// </summary>
		[NiceName ("Course Number")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public virtual string CourseNumber { get; set; }
		
		/// <summary>
		/// Starts at 0 on a new record. The layout's number field allows up to 4 decimal places,
		/// for example 0.3333.
		/// </summary>
		[NiceName ("Credits")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(0)]
		public virtual decimal Credits { get; set; }
		
		/// <summary>
		/// Defaults to true for new records. The quick tip in the layout describes its effect when
		/// auto-registration runs.
		/// </summary>
		[NiceName ("Auto Register")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool AutoRegister { get; set; }
		
		/// <summary>
		/// Defaults to true and is shown beside OnReport, which also defaults to true, in the
		/// transcript options fieldset.
		/// </summary>
		[NiceName ("Show on Transcript")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool OnTranscript { get; set; }
		
		/// <summary>
		/// Defaults to true. The layout pairs it with InCollegeAdmissionGPA, which its quick tip
		/// says must also be checked for the academic GPA.
		/// </summary>
		[NiceName ("Count Toward GPA")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool InGPA { get; set; }
		
		/// <summary>
		/// The second NiceName argument is the help text. The flag defaults to false, and per that
		/// text it does not change weighting on its own; IsWeighted does that.
		/// </summary>
		[NiceName ("Honors Course", "Courses marked as 'Honors' do not alter "
            + "the calculation of the weighted GPA (i.e., by default, Honors courses "
            + "will use the same unweighted value for their grades). The 'Honors' "
            + "option is merely used to add a special notation to the course on "
            + "assessment reports to denote that the course is an Honors course. "
            + "If you would like to assign a weighted grading scheme to the course "
            + "so that it is incldued in the weighted GPA, you must also check the "
            + "box next to the 'Is Weighted' option in the Course settings.")]
        [Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool IsHonors { get; set; }
		
		/// <summary>
		/// Defaults to true and sits in the same row as OnTranscript in the new-course layout.
		/// </summary>
		[NiceName ("Show on Report")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool OnReport { get; set; }
		
		/// <summary>
		/// Required and defaulting to true, yet it is not placed anywhere in the new-course layout
		/// above.
		/// </summary>
		[IsRequired]
		[NiceName ("Ignore On Schedules")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool IgnoreOnSchedules { get; set; }
		
		/// <summary>
		/// Required, with a default of true. The layout refers to it through nameof, so renaming
		/// the property keeps that reference in step.
		/// </summary>
		[IsRequired]
		[NiceName ("Hide Gradebook")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool HideGradebook { get; set; }
		
		/// <summary>
		/// Nullable and given no NewValue, so unlike Credits it has no declared starting value. The
		/// layout limits input to non-negative values with up to 2 decimals, for example 42.5.
		/// </summary>
		[NiceName ("Hours Of Instruction")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal? HoursOfInstruction { get; set; }
	}
}
