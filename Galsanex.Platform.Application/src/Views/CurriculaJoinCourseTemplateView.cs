/*
 * Configures an admin view of records that join a curriculum, a course template and a credit type,
 * and adds a wizard that generates courses from a curriculum's templates. Each StateConfiguration
 * here pairs with the form whose LayoutCommand string matches its own LayoutCommand. The wizard
 * starts in Generate, which opens GenerateForm. That form embeds two subviews of this same view:
 * ASSESSMENTPERIODS for the chosen term's periods and GENERATECOURSES for the template grid. Its
 * toolbar runs DoGeneration, which reads the posted values of the form and both subviews and
 * passes them to Course.App.CreateFrom. The other parts define the base grid columns, the new and
 * edit forms, and grids scoped to a curriculum, a course template or a credit type, each built by
 * adjusting the base Grid, GridForm, New, NewForm and Delete configurations and rerouting their
 * toolbar and menu entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
	public partial class CurriculaJoinCourseTemplateView : CrudViewBaseSimple<CurriculaJoinCourseTemplate, CurriculaJoinCourseTemplate.Full, CurriculaJoinCourseTemplate.App, Data.tw_CurriculaJoinCourseTemplate, Guid>
	{
        #region GenerateCourses

        /// <summary>
        /// Per-row flag shown as the 100-wide Exists column of GenerateCoursesForm. Its values come
        /// from the GENERATECOURSES data method, not from this view.
        /// </summary>
        [DataField]
        [NiceName("Already Exists")]
        [BoolDisplay("Yes", "No", "No")]
        public bool Exists { get; set; }
        
        /// <summary>
        /// Serves two layouts: it is the 200-wide course column of GenerateCoursesForm and one of
        /// the data fields of GenerateForm.
        /// </summary>
        [DataField]
        [NiceName("Course")]
        [DoNotEncode]
        public string Title { get; set; }

        /// <summary>
        /// Listed as a data field of GenerateCoursesForm but given no grid column, so it travels
        /// with each row without being shown.
        /// </summary>
        [DataField]
        public Guid CourseID { get; set; }

        /// <summary>
        /// The term picklist is filtered by the current CurriculaID through DynamicPropertyName, so
        /// only terms for that curriculum are offered.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(TermsInProgramForCurriculaPickList), DynamicPropertyName = nameof(CurriculaID), Mode = PicklistMode.Required)]
        [NiceName("Term")]
        public Guid TermID { get; set; }

        /// <summary>
        /// Appears in GenerateForm's data fields but has no field in that form's items, so it is
        /// carried with the data and never displayed there.
        /// </summary>
        [DataField]
		public string ProgramTitle { get; set; }

        /// <summary>
        /// Chooses the mode passed to CreateFrom: the radio group posts "false" for adding the
        /// program to existing courses and "true" for creating new courses. DoGeneration reads it
        /// back through GetValueOr&lt;bool?&gt; and stops if it is missing.
        /// </summary>
        [DataField]
        public bool AddOption { get; set; }

        /// <summary>
        /// Fallback teacher handed unchanged to CreateFrom. The picklist is marked Required, but
        /// DoGeneration itself accepts a null value here.
        /// </summary>
        [DataField]
        [NiceName("Teacher to assign to courses missing a teacher in their course template (e.g., Main Lesson courses)")]
        [PicklistField(PicklistName = typeof(ActiveTeacherPickList), Mode = PicklistMode.Required, FinderNewReturnPropertyName = "TeacherID")]
        public Guid? MissingTeacherID { get; set; }

        /// <summary>
        /// Both items of AssessmentPeriodsForm compare this value with true using an Equals
        /// data-awareness rule.
        /// </summary>
        [DataField]
        public bool HasAssessmentPeriods { get; set; }

        /// <summary>
        /// The relabelled periods from the ASSESSMENTPERIODS method, in due-date order. The
        /// checkbox group reads its text from AssessmentPeriodTypeTitle and its values from
        /// AssessmentPeriodID.
        /// </summary>
        [DataField]
        [NiceName("Assessment Periods")]
        public List<AssessmentPeriod.Full> PossibleAssessmentPeriods { get; set; }

        /// <summary>
        /// This holds a JSON object keyed by assessment period ID, as built in AssessmentPeriods
        /// and parsed in DoGeneration.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string AssessmentPeriodsSelections { get; set; }
        
        /// <summary>
        /// Entry state of the wizard. It opens GENERATEFORM and, through the lambda, returns the
        /// incoming parameter dictionary itself with AddOption set, so the form's other values pass
        /// through unchanged.
        /// </summary>
        public StateConfiguration Generate
        {
			get
			{
                StateConfiguration config = new StateConfiguration();
                config.Command = "GENERATE";
                config.LayoutCommand = "GENERATEFORM";
                config.Mask = "Loading...";
                config.Label = LabelConfiguration.TextAndIcon("Proceed to Course Generation", "tw-icon-proceed icon-arrow-circle-right tw-go-to-generate-btn");
                config.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // The generate form opens with "Add Program to existing Course" chosen.
                    // DoGeneration throws if AddOption is absent, so it must always carry a value.
                    p["AddOption"] = false;
                    return p;
                });
                return config;
            }
		}

        /// <summary>
        /// Backs the Courses subview placed in GenerateForm under command GENERATECOURSES; its rows
        /// are rendered by GenerateCoursesForm.
        /// </summary>
        public StateConfiguration GenerateCourses
        {
            get
            {
                StateConfiguration config = new StateConfiguration();
                config.Command = "GENERATECOURSES";
                config.LayoutCommand = "GENERATECOURSESFORM";
                // GetCoursesForGenerate supplies the grid rows: Title, Exists, CourseID and
                // CourseTemplateID. The Include flag is added by the grid's bulk check.
                config.Method = MethodConfiguration.MethodInvoke(typeof(CurriculaJoinCourseTemplate.App), "GetCoursesForGenerate");
                return config;
            }
        }

        /// <summary>
        /// Backs the AssessmentPeriodsInfo subview of GenerateForm. It returns an anonymous object
        /// whose property names match the data fields of AssessmentPeriodsForm, so the form binds
        /// them by name.
        /// </summary>
        public StateConfiguration AssessmentPeriods
        {
            get
            {
                StateConfiguration config = new StateConfiguration();
                config.Command = "ASSESSMENTPERIODS";
                config.LayoutCommand = "ASSESSMENTPERIODSFORM";
                config.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // An absent TermID reads as null, which skips the lookup and falls through to
                    // the false result at the end.
                    var termID = p.GetValueOr<Guid?>("TermID", null);

                    if (termID != null)
                    {
                        // Only PagedData is used from the lookup. A null page and an empty page
                        // both fall through to the false result below.
                        var ps = AssessmentPeriod.App.GetByTermID(termID.Value, null).PagedData;

                        if (ps != null && ps.Count > 0)
                        {
                            // Periods are listed by due date. Each label is the type title plus
                            // the culture-dependent short date, with " - Final" for the final
                            // period, for example "Term 1 (<short date> - Final)".
                            var psf = ps.OrderBy(x => x.AssessmentDueDate).Select(x =>
                            {
                                // The label is written onto a new Full object built from each
                                // period, and the list of these objects is what the form receives.
                                var fx = new AssessmentPeriod.Full(x);
                                fx.AssessmentPeriodTypeTitle = string.Format("{0} ({1}{2})", x.AssessmentPeriodTypeTitle, x.AssessmentDueDate.ToShortDateString(), x.IsFinal ? " - Final" : "");
                                return fx;
                            }).ToList();

                            // Built as the initial checkbox state and serialized with SimpleJSON.
                            // For two periods A and B it becomes an object with the keys A and B,
                            // each mapped to "1", so both boxes start checked.
                            var ops = new ParameterDictionary();

                            foreach (var op in psf)
                            {
                                // Every period starts checked. The key is the period ID as a
                                // string, and DoGeneration parses those same keys back into Guids.
                                // The value "1" is never read there.
                                ops[op.AssessmentPeriodID.ToString()] = "1";
                            }

                            // HasAssessmentPeriods drives the data awareness of both the warning
                            // header and the checkbox group in AssessmentPeriodsForm.
                            return new
                            {
                                PossibleAssessmentPeriods = psf,
                                HasAssessmentPeriods = psf != null && psf.Count > 0,
                                AssessmentPeriodsSelections = Galsanex.Common.Lib.Serialization.SimpleJSON.Serialize(ops)
                            };
                        }
                    }

                    // With no term, or a term that has no periods, only HasAssessmentPeriods is
                    // returned, as false. That hides the header and the checkbox group, and no
                    // selections are posted.
                    return new
                    {
                        HasAssessmentPeriods = false
                    };
                });

                return config;
            }
        }

        /// <summary>
        /// Grid scoped to one curriculum, like ForCurricula. It starts from the adjusted Grid state
        /// and invokes GetByCurriculaIDWithoutInactive as its data method.
        /// </summary>
        public virtual StateConfiguration ForCurriculaWithoutInactive
		{
			get
			{
                // This state reuses the FORCURRICULAFORM layout and changes only the data method
                // it calls.
                var config = this.RunAdjustment(this.Grid);
                config.Command = "FORCURRICULAWITHOUTINACTIVE";
                config.LayoutCommand = "FORCURRICULAFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(CurriculaJoinCourseTemplate.App), "GetByCurriculaIDWithoutInactive");
				// Rows are matched to the parent record through CurriculaID.
				config.OperatingOnTypeMatchPropertyName = nameof(CurriculaID);

				// Each type is added only when it is not already listed, so neither type appears
				// twice in an existing list.
				var types = config.OperatingOnTypes ?? new List<Type>();
				if (!types.Contains(typeof(CourseTemplate))) types.Add(typeof(CourseTemplate));
				if (!types.Contains(typeof(Curricula))) types.Add(typeof(Curricula));

                return config;
			}
		}

        /// <summary>
        /// Final wizard action. It validates the posted values, collects the included template IDs
        /// and the kept assessment period IDs, and returns the result of Course.App.CreateFrom to
        /// the client.
        /// </summary>
        public ActionConfiguration DoGeneration
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "DOGENERATION";
                config.Label = LabelConfiguration.TextAndIcon("Generate Courses", "tw-icon-apply");
                config.Mask = "Generating Courses...";
                // After generation the Courses subview is reloaded so the Exists column reflects
                // the newly created courses.
                config.RefreshSubViewPropertyNames = new List<string>() { "Courses" };
                config.ResetDirty = true;
                config.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // With a null default, a missing AddOption reads as null and triggers the
                    // first exception below.
                    var addOption = p.GetValueOr<bool?>(nameof(AddOption), null);

                    // The parameters are checked in a fixed order: AddOption, then curriculum,
                    // then term, then courses. The first missing value decides which message the
                    // user sees.
                    if (addOption == null)
                        throw new Exception("AddOption was not provided!");

                    // The curriculum comes from the GenerateForm field. Without it, neither the
                    // term default nor the course grid can be loaded.
                    var curriculaID = p.GetValueOr<Guid?>(nameof(CurriculaID), null);

                    if (curriculaID == null)
                        throw new Exception("Something is wrong, CurriculaID was not provided!");

                    // The GetDefaultTerm reaction may fill this value when a curriculum is chosen,
                    // but an empty term still stops generation here.
                    var termID = p.GetValueOr<Guid?>(nameof(TermID), null);

                    if (termID == null)
                        throw new Exception("Please provide a term!");

                    try
                    {
                        // A single selected row can arrive as one dictionary instead of an array,
                        // so it is wrapped in a one-element array here. If reading Courses as a
                        // dictionary fails, the exception is swallowed and the value is left as it
                        // was for the array read below.
                        var c = p.GetValueOr<Dictionary<string, object>>("Courses", null);
                        if (c != null) p["Courses"] = new object[] { c };
                    }
                    catch {  }

                    // After the wrap above, both a single posted row and an array of rows read
                    // here as object[].
                    var courses = p.GetValueOr<object[]>("Courses", null);

                    if (courses == null)
                        throw new Exception("Courses were not present, something is wrong!");

                    if (courses.Length == 0)
                        throw new Exception("Please select at least one course!");

                    // This value is not validated. A null is passed straight through to
                    // CreateFrom.
                    var missingTeacherID = p.GetValueOr<Guid?>(nameof(MissingTeacherID), null);

                    // Template IDs are collected in row order with no deduplication. For example,
                    // rows {Include true, ID X}, {Include false, ID Y} and a row with no Include
                    // key leave chks as [X].
                    var chks = new List<Guid>();

                    // Each element must be a Dictionary<string, object>. The foreach casts each
                    // element, so any other element type throws an InvalidCastException.
                    foreach (Dictionary<string, object> course in courses)
                    {
                        // A row without an Include key counts as not selected. When the key is
                        // present, its value is expected to be a bool, because b.Value is read
                        // straight away.
                        var b = course.ContainsKey("Include") ? course["Include"] as bool? : false;

                        if (b.Value)
                        {
                            // Included rows whose CourseTemplateID does not come out as a Guid are
                            // skipped without an error. They still leave chks empty, so the check
                            // below catches them.
                            var id = Common.Lib.CoerceData.Coerce(typeof(Guid?), course["CourseTemplateID"], "CourseTemplateID") as Guid?;

                            if (id.HasValue)
                                chks.Add(id.Value);
                        }
                    }

                    // Rows may be present but none included, or none may carry a usable template
                    // ID. Either case is rejected here before anything is generated.
                    if (chks.Count == 0)
                        throw new Exception("Please select at least one Course Template!");

                    //get all the assessmentperiodIDs to create for each course
                    var apsi = p.GetValueOr<Dictionary<string, object>>("AssessmentPeriodsInfo", null);

                    // The list starts empty rather than null, so CreateFrom receives a list even
                    // when no periods were posted.
                    var apperiods = new List<Guid>();

                    // AssessmentPeriodsInfo holds the subview's posted data as a nested
                    // dictionary. Its AssessmentPeriodsSelections entry is the JSON string bound
                    // to the checkbox group.
                    if (apsi != null)
                    {
                        // If the assessment-period subview was hidden or nothing was posted,
                        // apperiods stays empty. The form text warns that unchecked periods are
                        // removed from the selected courses.
                        var aps = new ParameterDictionary(apsi).GetValueOr<string>("AssessmentPeriodsSelections", null);

                        if (!string.IsNullOrEmpty(aps))
                        {
                            // The string written by SimpleJSON in AssessmentPeriods is read back
                            // here with JavaScriptSerializer. Both sides must keep the selections
                            // as a flat JSON object keyed by period ID.
                            var m = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<ParameterDictionary>(aps);

                            // Only the keys of the selections object are used; its values are
                            // ignored. Every key must parse as a Guid, or new Guid throws a
                            // FormatException and generation stops before any course is created.
                            apperiods = m.Keys.Select(x => new Guid(x)).ToList();
                        }
                    }

                    // Only the checked template IDs are passed on, together with the chosen mode,
                    // curriculum, term, fallback teacher and kept periods. MissingTeacherID may be
                    // null.
                    var r = Course.App.CreateFrom(chks, addOption.Value, curriculaID.Value, termID.Value, missingTeacherID, apperiods);

                    // Whatever CreateFrom returns is passed back as the action result without
                    // changes.
                    return r;
                });


                // The action is configured to require a selection and to select the first item
                // automatically.
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                return config;
            }
        }

        /// <summary>
        /// Layout for the ASSESSMENTPERIODS subview. It shows a warning header and a checkbox group
        /// that reads its options from PossibleAssessmentPeriods and stores its state in
        /// AssessmentPeriodsSelections.
        /// </summary>
        public LayoutConfiguration AssessmentPeriodsForm
        {
            get
            {
                var form = new FormConfiguration();
                form.LayoutCommand = "ASSESSMENTPERIODSFORM";
                
                form.CssClass = ".tw-course-generation-assessment-periods-wrapper";
                // All three values returned by the ASSESSMENTPERIODS method must be listed here,
                // or the header condition, the options or the initial checks would have nothing to
                // bind to.
                form.DataFields = new List<string>() { nameof(PossibleAssessmentPeriods), nameof(HasAssessmentPeriods), nameof(AssessmentPeriodsSelections) };
                // An HTML non-breaking space is used as the empty-dataset text, so no visible
                // message appears.
                form.EmptyDatasetText = "&nbsp;";

                form.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField("<h4>Assessment Periods</h4><p>Choose when these courses will be assessed.<br /><span class='icon-warning' style='color: red; font-size: 18px'></span> Any periods NOT checked will be <strong>REMOVED</strong> from any courses you select below.</p>")
                        .WithDataAwareness(new DataAwareChangeConfiguration
						{
							PropertyName = nameof(HasAssessmentPeriods),
							Value = true,
							Type = DataAwareChangeTypeEnum.Equals
						})
						,
                    new CheckboxGroupConfiguration()
                    {
                        PropertyName = nameof(AssessmentPeriodsSelections),
                        GetItemsFromPropertyName = nameof(PossibleAssessmentPeriods),
                        GetItemsTextPropertyName = nameof(AssessmentPeriod.Full.AssessmentPeriodTypeTitle),
                        GetItemsValuePropertyName = nameof(AssessmentPeriod.Full.AssessmentPeriodID),
                        DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(HasAssessmentPeriods), Value = true, Type = DataAwareChangeTypeEnum.Equals }
                    }
                };

                return form;
            }
        }

        /// <summary>
        /// Main wizard window. It holds the curriculum and term pickers, the assessment-period
        /// subview, the fallback teacher, the mode radio group and the course grid subview. Its
        /// toolbar runs DoGeneration or closes the window.
        /// </summary>
        public LayoutConfiguration GenerateForm
        {
			get
			{
                var form = new FormConfiguration();
                form.LayoutCommand = "GENERATEFORM";
                form.Size = SizeConfiguration.Box(800, 1000);
                // These names are the values the form carries. AssessmentPeriodsInfo is given as a
                // plain string because it is the subview's property name set below, not a member
                // of this class.
                form.DataFields = new List<string>()
                {
                   nameof(CurriculaID),
                   nameof(TermID),
                   nameof(Title),
                   nameof(ProgramTitle),
                   nameof(AddOption),
                   nameof(MissingTeacherID),
                   "AssessmentPeriodsInfo",
                   nameof(AssessmentPeriodsSelections)
                };
                form.Label = LabelConfiguration.TextOnly("Generate Courses from Curricula");
                // The generate form ignores dirty tracking, so closing it does not ask to save;
                // DoGeneration resets dirty itself.
                form.IgnoreDirty = true;
                form.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action(nameof(DoGeneration)),
                    ToolbarItemConfiguration.Action("Close")
                };

                form.Reactions = new List<ReactionConfiguration>
                {
                    new ReactionConfiguration
                    {
                        // Choosing a curriculum fills TermID with that curriculum's default term.
                        // With no curriculum, the reaction returns null.
                        Trigger = new ReactionTriggerConfiguration(nameof(CurriculaID)),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetDefaultTerm", p =>
                        {
                            var curriculaID = p.GetValueOr<Guid?>(nameof(CurriculaID), null);

                            if (curriculaID.HasValue)
                            {
                                var curr = Curricula.App.GetDefaultTermIDFor(curriculaID.Value);
                                return new { TermID = curr };
                            }
                            else
                                return null;
                        })
                    }
                };

                // The course grid subview depends on both TermID and CurriculaID, written as one
                // comma-separated property name. The assessment subview depends on TermID alone.
                form.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(CurriculaID)),
                    FieldConfiguration.Auto(nameof(TermID))
                        .WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = nameof(CurriculaID),
                            Value = "null",
                            Type = DataAwareChangeTypeEnum.Empty
                        }),

                    SubviewConfiguration.Simple("null", typeof(CurriculaJoinCourseTemplateView), "ASSESSMENTPERIODS")
						.WithPropertyName("AssessmentPeriodsInfo")
                        .WithDataAwareness(new DataAwareChangeConfiguration
						{
							PropertyName = nameof(TermID),
							Type = DataAwareChangeTypeEnum.HasValueOrNotEmpty
						}),

                    FieldConfiguration.Auto(nameof(MissingTeacherID)),

                    FieldConfiguration.RadioGroup(nameof(AddOption), "For Existing Courses", new RadioGroupConfiguration
                    {
                        Items = new List<PickListItem>
                        {
                            new PickListItem("Add Program to existing Course", "false"),
                            new PickListItem("Create new Course and Add to Program", "true")
                        }
                    }),

                    SubviewConfiguration.SimpleAsFit("Courses", typeof(CurriculaJoinCourseTemplateView), "GENERATECOURSES")
						.WithPropertyName("Courses")
						.WithSize(SizeConfiguration.Anchor95AndHeight(500))
                        .WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            Type = DataAwareChangeTypeEnum.HasValueOrNotEmpty,
                            PropertyName = nameof(TermID) + "," + nameof(CurriculaID)
                        })
                };

                return form;
            }
		}

        /// <summary>
        /// Layout for the GENERATECOURSES subview. CourseID and CourseTemplateID are data fields
        /// without grid columns, so each posted row still carries the CourseTemplateID that
        /// DoGeneration reads.
        /// </summary>
        public LayoutConfiguration GenerateCoursesForm
        {
            get
            {
                var form = new FormConfiguration();
                form.LayoutCommand = "GENERATECOURSESFORM";
                form.DataFields = new List<string>()
                {
                   nameof(CourseID),
                   nameof(CourseTemplateID),
                   nameof(Title),
                   nameof(Exists)
                };

                form.Items = new List<LayoutFieldConfiguration>()
                {
                    new GridConfiguration
                    {
                        // The bulk-check column is posted under "Include", which is the key
                        // DoGeneration reads on each row. Both names must change together.
                        IncludeBulkCheckAsPropertyName = "Include",
                        ColumnSetup = new List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple(nameof(Title), 200),
                            GridColumnConfiguration.Simple(nameof(Exists), 100)
                        }
                    }
                };

                return form;
            }
        }
        #endregion
    }

    partial class CurriculaJoinCourseTemplateView
	{
		/// <summary>
		/// Widens the template title column to 240 from the 120 given in GridColumns; other columns
		/// keep their widths.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			return Columns.ChangeWidth(nameof(CourseTemplateTitle), 240);
		}

		public override string GridInitialSortProperty
		{
			get {return nameof(CourseTemplateTitle);}
		}

		/// <summary>
		/// The edit form shows the course template as text through the {CourseTemplateTitle}
		/// template, with the credit type as the only picker.
		/// </summary>
		public override List<LayoutFieldConfiguration> OverrideEditFormItems
		{
			get
			{
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto(nameof(CourseTemplateID))
						.WithTemplate("{CourseTemplateTitle}"),
					FieldConfiguration.Auto(nameof(CreditTypeID))
				};
			}
		}

		/// <summary>
		/// Builds on base.EditForm and changes only its data fields, size and label; everything
		/// else comes from the base form.
		/// </summary>
		public override LayoutConfiguration EditForm
		{
			get
			{
				var form = base.EditForm;
				// CourseTemplateTitle must be loaded for the "{CourseTemplateTitle}" template in
				// OverrideEditFormItems to render.
				form.DataFields.Add(nameof(CourseTemplateTitle));
				form.Size = SizeConfiguration.Box(600, 300);
				form.Label = LabelConfiguration.TextOnly("Course Template in Curricula");
				return form;
			}
		}

		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// The first call puts curriculum and template on one row. The second call gives the
			// credit type a row of its own.
			var r = Fields.MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
			{
				nameof(CurriculaID),
				nameof(CourseTemplateID)
			});

			return r.MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
			{
				nameof(CreditTypeID)
			});
		}

		/// <summary>
		/// Sets the CSS class on the form that is passed in and returns that same instance, so the
		/// caller's form is changed in place.
		/// </summary>
		public LayoutConfiguration ChangeForCurriculaForm(LayoutConfiguration form)
		{
			form.CssClass = "tw-forcurricula-view";
			return form;
		}

		/// <summary>
		/// Primary key of the join record. It is generated for new records and is hidden and
		/// disabled in forms; the grids keep it in a zero-width column.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Generate)]
		[IsRequired]
		[NiceName("Curricula Join Course Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid CurriculaJoinCourseTemplateID {get;set;}

		/// <summary>
		/// Foreign key to Curricula. The ForeignKey attribute ties it to CurriculaTitle, which the
		/// grids display and sort by.
		/// </summary>
		[PicklistField(PicklistName = typeof(Curricula.CurriculaPickList), Mode = PicklistMode.Required)]
		[ForeignKey(typeof(Curricula), nameof(Curricula.Title), nameof(CurriculaTitle), "Curricula")]
		[IsRequired]
		[NiceName("Curricula")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid CurriculaID {get;set;}
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Curricula")]
		public string CurriculaTitle {get;set;}

		/// <summary>
		/// Foreign key to CourseTemplate, shown through CourseTemplateTitle. The edit form displays
		/// it as text instead of a picker.
		/// </summary>
		[PicklistField(PicklistName = typeof(CourseTemplatesNotInCurriculaPickList), Mode = PicklistMode.Required)]
		[ForeignKey(typeof(CourseTemplate), nameof(CourseTemplate.Title), nameof(CourseTemplateTitle), "CourseTemplate")]
		[IsRequired]
		[NiceName("Course Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid CourseTemplateID {get;set;}
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Course Template")]
		public string CourseTemplateTitle {get;set;}

		/// <summary>
		/// Foreign key to CreditType, shown through CreditTypeTitle. EditFormFields removes the
		/// other two keys, leaving this the only key field there.
		/// </summary>
		[PicklistField(PicklistName = typeof(CreditType.CreditTypePickList), Mode = PicklistMode.Required)]
		[NewValue(NewValue.SpecialValue.CurrentUser)]
		[ForeignKey(typeof(CreditType), nameof(CreditType.Title), nameof(CreditTypeTitle), "CreditType")]
		[IsRequired]
		[NiceName("Credit Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid CreditTypeID {get;set;}
		
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Credit Type")]
		public string CreditTypeTitle {get;set;}

		/// <summary>
		/// Audit fields are disabled in forms. EditFormAdditionalDataFields adds all four, so the
		/// edit form loads them.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Long)]
		public virtual DateTime Created {get;set;}
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy {get;set;}

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateTime)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Long)]
		public virtual DateTime Modified {get;set;}
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy {get;set;}
    }

	partial class CurriculaJoinCourseTemplateView
	{
	
		/// <summary>
		/// Grid state used under a curriculum. Rows load through GetByCurriculaID and are matched
		/// to the parent by CurriculaID.
		/// </summary>
		public virtual StateConfiguration ForCurricula
		{
			get
			{
				var config = this.RunAdjustment(this.Grid);
				config.Command = "FORCURRICULA";
				config.LayoutCommand = "FORCURRICULAFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(CurriculaJoinCourseTemplate.App), "GetByCurriculaID");
				config.OperatingOnTypeMatchPropertyName = nameof(CurriculaID);

				var types = config.OperatingOnTypes ?? new List<Type>();
				if (!types.Contains(typeof(CourseTemplate))) types.Add(typeof(CourseTemplate));
				if (!types.Contains(typeof(Curricula))) types.Add(typeof(Curricula));

				return config;
			}
		}

		/// <summary>
		/// Rebuilds the standard grid form for the curriculum context. It drops the curriculum
		/// column, swaps Delete for the scoped Remove action, adds a menu entry and a toolbar
		/// button that open the course template, and points New at NewForCurricula.
		/// </summary>
		public virtual LayoutConfiguration ForCurriculaForm
		{
			get
			{
				var form = base.RunAdjustment(this.GridForm);
				form.LayoutCommand = "FORCURRICULAFORM";
				form.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					// Every row here belongs to the same curriculum, so its title column is
					// dropped.
					grid.ColumnSetup.RemoveBy(nameof(CurriculaTitle));
					// Only the menu item's action name and title change, so it keeps its place in
					// the context menu.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
					{
						x.PropertyName = nameof(DeleteForCurricula);
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = nameof(EditForCurriculaForm);
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
					{
						PropertyName = nameof(EditForCurriculaForm),
						Title = "Edit CourseTemplate"
					});
					// This runs after the InsertAt above, so only the original Edit entry is
					// renamed; the inserted entry has a different PropertyName.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
					{
						x.Title = "Edit Relationship to CourseTemplate";
						return x;
					});
					return grid;
				});
				// The New button keeps its toolbar slot but now opens the scoped state, whose form
				// has no curriculum field.
				form.TopToolbar.ChangePropertyName("New", nameof(NewForCurricula));
				// This fills in the grid sort only when the base form did not set one.
				if (form.InitialSort == null) AdjustGridSort(form);

				// The template editor button is inserted before the existing Edit button, so both
				// editors appear on the toolbar.
				form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(EditForCurriculaForm)));
				form.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForCurricula));
				form.Label = LabelConfiguration.TextOnly("Using this Curricula");
				if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
				// Focus is set after every item change above, so it lands on the first focusable
				// field of the final layout.
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Header for the scoped new form. Title is read inside a {{#with __view}} block, that is,
		/// from the __view context object, not from the record being added.
		/// </summary>
		[TemplateField]
		public string NewForCurriculaTemplate { get { return "<div class='tw-info-header'>Add Course Template to Curricula <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		/// <summary>
		/// Same as New, but it renders NEWFORCURRICULAFORM and shows only an icon because its label
		/// text is null.
		/// </summary>
		public virtual StateConfiguration NewForCurricula
		{
			get
			{
				var config = this.RunAdjustment(this.New);
				config.Command = "NEWFORCURRICULA";
				config.LayoutCommand = "NEWFORCURRICULAFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;
			}
		}

		/// <summary>
		/// The header template is placed first, and the template picker is wrapped in a labelled,
		/// anchored fieldset sized with Anchor95.
		/// </summary>
		public virtual LayoutConfiguration NewForCurriculaForm
		{
			get
			{
				var form = this.RunAdjustment(this.NewForm);
				form.LayoutCommand = "NEWFORCURRICULAFORM";
				// This form is opened within a curriculum, so the curriculum field is not asked
				// for.
				form.Items.RemoveBy(nameof(CurriculaID));
				form.Label.Text = "Add Course Template to Curricula";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForCurriculaTemplate)));
				form.Items.ReplaceBy(x => x.PropertyName == nameof(CourseTemplateID), new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Course Template or create a new one..."),
					Layout = FieldSetLayout.Anchored,
					Items = new List<LayoutFieldConfiguration>
					{
                        FieldConfiguration.Auto(nameof(CourseTemplateID)).WithSize(SizeConfiguration.Anchor95)
					}
				});
				// Enter saves and opens a fresh New form, so several templates can be added in a
				// row.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Starts from this class's Delete, which carries the Removing... mask, and gives it its
		/// own command and a Remove label.
		/// </summary>
		public virtual ActionConfiguration DeleteForCurricula
		{
			get
			{
				var config = this.RunAdjustment(this.Delete);
				config.Command = "DELETEFORCURRICULA";
				config.Label.Text = "Remove";
				return config;
			}
		}

		/// <summary>
		/// Opens CourseTemplateView in EDIT mode in a separate window and requires a selected row.
		/// </summary>
		public virtual ViewLinkConfiguration EditForCurriculaForm
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(CourseTemplateView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Course Template", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		public virtual ViewLinkConfiguration NewCourseTemplateForCurricula
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(CurriculaView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Course Template", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string> { "*" }
				};
			}
		}
	}

	partial class CurriculaJoinCourseTemplateView
	{
	
		/// <summary>
		/// Grid state used under a course template. Rows load through GetByCourseTemplateID and are
		/// matched to the parent by CourseTemplateID.
		/// </summary>
		public virtual StateConfiguration ForCourseTemplate
		{
			get
			{
				var config = this.RunAdjustment(this.Grid);
				config.Command = "FORCOURSETEMPLATE";
				config.LayoutCommand = "FORCOURSETEMPLATEFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(CurriculaJoinCourseTemplate.App), "GetByCourseTemplateID");
				config.OperatingOnTypeMatchPropertyName = nameof(CourseTemplateID);

				var types = config.OperatingOnTypes ?? new List<Type>();
				if (!types.Contains(typeof(CourseTemplate))) types.Add(typeof(CourseTemplate));
				if (!types.Contains(typeof(Curricula))) types.Add(typeof(Curricula));

				return config;
			}
		}

		/// <summary>
		/// Same rewrite as ForCurriculaForm for the course-template context. It drops the template
		/// column and wires the scoped New, Delete and Edit actions of this section.
		/// </summary>
		public virtual LayoutConfiguration ForCourseTemplateForm
		{
			get
			{
				var form = this.RunAdjustment(this.GridForm);
				form.LayoutCommand = "FORCOURSETEMPLATEFORM";
				form.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					// Every row here belongs to the same course template, so its title column is
					// dropped.
					grid.ColumnSetup.RemoveBy(nameof(CourseTemplateTitle));
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
					{
						x.PropertyName = nameof(DeleteForCourseTemplate);
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = nameof(EditForCourseTemplateForm);
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
					{
						PropertyName = nameof(EditForCourseTemplateForm),
						Title = "Edit CourseTemplate"
					});
					// As in ForCurriculaForm, this rename runs after the insert and matches only
					// the entry whose PropertyName is still Edit.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
					{
						x.Title = "Edit Relationship to CourseTemplate";
						return x;
					});
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", nameof(NewForCourseTemplate));
				if (form.InitialSort == null) AdjustGridSort(form);

				form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(EditForCourseTemplateForm)));
				form.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForCourseTemplate));
				form.Label = LabelConfiguration.TextOnly("Belongs to Curriculas");
				if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Header for the scoped new form. The parent's Title comes from the __view context inside
		/// the sentence.
		/// </summary>
		[TemplateField]
		public string NewForCourseTemplateTemplate { get { return "<div class='tw-info-header'>Add Course Template <b>{{#with __view}}{{Title}}{{/with}}</b> to Curricula</div>"; } }

		public virtual StateConfiguration NewForCourseTemplate
		{
			get
			{
				var config = this.RunAdjustment(this.New);
				config.Command = "NEWFORCOURSETEMPLATE";
				config.LayoutCommand = "NEWFORCOURSETEMPLATEFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;
			}
		}

		/// <summary>
		/// The template field is removed, and the curriculum picker is wrapped in an anchored
		/// fieldset so it fills the row.
		/// </summary>
		public virtual LayoutConfiguration NewForCourseTemplateForm
		{
			get
			{
				var form = this.RunAdjustment(this.NewForm);
				form.LayoutCommand = "NEWFORCOURSETEMPLATEFORM";
				// This form is opened within a course template, so the template field is not asked
				// for.
				form.Items.RemoveBy(nameof(CourseTemplateID));
				form.Label.Text = "Add Curricula to Course Template";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForCourseTemplateTemplate)));
				form.Items.ReplaceBy(x => x.PropertyName == nameof(CurriculaID), new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Curricula or create a new one..."),
					Layout = FieldSetLayout.Anchored,
					Items = new List<LayoutFieldConfiguration>
					{
                        FieldConfiguration.Auto(nameof(CurriculaID)).WithSize(SizeConfiguration.Anchor95)
					}
				});
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		public virtual ActionConfiguration DeleteForCourseTemplate
		{
			get
			{
				var config = this.RunAdjustment(this.Delete);
				config.Command = "DELETEFORCOURSETEMPLATE";
				config.Label.Text = "Remove";
				return config;
			}
		}

		/// <summary>
		/// Opens CurriculaView in EDIT mode in a separate window for the selected row.
		/// </summary>
		public virtual ViewLinkConfiguration EditForCourseTemplateForm
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(CurriculaView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Curricula", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		public virtual ViewLinkConfiguration NewCurriculaForCourseTemplate
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(CourseTemplateView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Curricula", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string> { "*" }
				};
			}
		}
	}

	partial class CurriculaJoinCourseTemplateView
	{
	
		/// <summary>
		/// Grid state used under a credit type. Rows load through GetByCreditTypeID and are matched
		/// to the parent by CreditTypeID.
		/// </summary>
		public virtual StateConfiguration ForCreditType
		{
			get
			{
				var config = this.RunAdjustment(this.Grid);
				config.Command = "FORCREDITTYPE";
				config.LayoutCommand = "FORCREDITTYPEFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(CurriculaJoinCourseTemplate.App), "GetByCreditTypeID");
				config.OperatingOnTypeMatchPropertyName = nameof(CreditTypeID);

				var types = config.OperatingOnTypes ?? new List<Type>();
				if (!types.Contains(typeof(CourseTemplate))) types.Add(typeof(CourseTemplate));
				if (!types.Contains(typeof(Curricula))) types.Add(typeof(Curricula));

				return config;
			}
		}

		/// <summary>
		/// Same rewrite as the other scoped grid forms. It drops the credit type column and routes
		/// New, Delete and the extra Edit entry to the credit type actions.
		/// </summary>
		public virtual LayoutConfiguration ForCreditTypeForm
		{
			get
			{
				var form = this.RunAdjustment(this.GridForm);
				form.LayoutCommand = "FORCREDITTYPEFORM";
				form.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					// Every row here shares one credit type, so its title column is dropped.
					grid.ColumnSetup.RemoveBy(nameof(CreditTypeTitle));
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
					{
						x.PropertyName = nameof(DeleteForCreditType);
						x.Title = "Remove";
						return x;
					});
					grid.DoubleClickPropertyName = nameof(EditForCreditTypeForm);
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
					{
						PropertyName = nameof(EditForCreditTypeForm),
						Title = "Edit CourseTemplate"
					});
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
					{
						x.Title = "Edit Relationship to CourseTemplate";
						return x;
					});
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", nameof(NewForCreditType));
				if (form.InitialSort == null) AdjustGridSort(form);

				form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(EditForCreditTypeForm)));
				form.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForCreditType));
				form.Label = LabelConfiguration.TextOnly("Curricula Join Course Templates");
				if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		[TemplateField]
		public string NewForCreditTypeTemplate { get { return "<div class='tw-info-header'>Add Course Template to Curricula <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		public virtual StateConfiguration NewForCreditType
		{
			get
			{
				var config = this.RunAdjustment(this.New);
				config.Command = "NEWFORCREDITTYPE";
				config.LayoutCommand = "NEWFORCREDITTYPEFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;
			}
		}

		public virtual LayoutConfiguration NewForCreditTypeForm
		{
			get
			{
				var form = this.RunAdjustment(this.NewForm);
				form.LayoutCommand = "NEWFORCREDITTYPEFORM";
				// The credit type field is removed before the header is inserted, so the first
				// item of the form is the header template.
				form.Items.RemoveBy(nameof(CreditTypeID));
				form.Label.Text = "Add Course Template to Curricula";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForCreditTypeTemplate)));
				form.Items.ReplaceBy(x => x.PropertyName == nameof(CurriculaJoinCourseTemplateID), new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Curricula Join Course Template or create a new one..."),
					Layout = FieldSetLayout.Anchored,
					Items = new List<LayoutFieldConfiguration>
					{
                        FieldConfiguration.Auto(nameof(CurriculaJoinCourseTemplateID)).WithSize(SizeConfiguration.Anchor95)
					}
				});
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Starts from this class's Delete with its Removing... mask, under its own command and a
		/// Remove label.
		/// </summary>
		public virtual ActionConfiguration DeleteForCreditType
		{
			get
			{
				var config = this.RunAdjustment(this.Delete);
				config.Command = "DELETEFORCREDITTYPE";
				config.Label.Text = "Remove";
				return config;
			}
		}

		public virtual ViewLinkConfiguration EditForCreditTypeForm
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(CurriculaView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Curricula", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		public virtual ViewLinkConfiguration NewCurriculaForCreditType
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(CreditTypeView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New Curricula", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string> { "*" }
				};
			}
		}
	}

	partial class CurriculaJoinCourseTemplateView
    {
        /// <summary>
        /// Column order alternates titles and IDs. Each scoped grid form removes one of the three
        /// 120-wide title columns.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var builder = new FastColumnList();				
				// Zero-width ID columns keep the keys in the row data without showing them.
				builder.Add(nameof(CurriculaJoinCourseTemplateID), 0);
				builder.Add(nameof(CurriculaTitle), 120);
				builder.Add(nameof(CurriculaID), 0);
				builder.Add(nameof(CourseTemplateTitle), 120);
				builder.Add(nameof(CourseTemplateID), 0);
				builder.Add(nameof(CreditTypeTitle), 120);
				builder.Add(nameof(CreditTypeID), 0);

                return builder;
             }
        }

        public override string GridLabelText
        {
            get
            {
                return "Curricula Join Course Templates";
            }
        }
        
        /// <summary>
        /// Ascending by curriculum title. The scoped forms call AdjustGridSort only when their
        /// InitialSort is still null.
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Galsanex.Common.Lib.Linq.SortBy
                {
                    PropertyName = nameof(CurriculaJoinCourseTemplateView.CurriculaTitle),
                    Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending
                };
            }
        }
        
        public override string EditFormTitle
        {
            get
            {
                return "Edit  Course Template to Curricula ";
            }
        }

		/// <summary>
		/// Renders both titles read-only. EditFormAdditionalDataFields makes sure both are loaded
		/// into the edit data.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit
		{
			get
			{
				return "<div style='padding: 10px;'>Course Template :&nbsp;&nbsp;<b>{{CourseTemplateTitle}}</b><br/><br/>Curricula:&nbsp;&nbsp;<b>{{CurriculaTitle}}</b></div>";
			}
		}

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit layout starts from the new-form fields. The header is inserted at 0
                // after the buttons, so it sits above them.
                var fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
				// The buttons name the ViewLink properties by string, so renaming those properties
				// breaks them. EditForCourseTemplateForm opens CurriculaView and
				// EditForCurriculaForm opens CourseTemplateView.
				fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>{
						FieldConfiguration.Button("EditForCourseTemplateForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
						FieldConfiguration.Button("EditForCurriculaForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
					}));

                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // The curriculum and template are shown read-only in the header, leaving only the
                // credit type editable.
                fields.RemoveBy(nameof(CourseTemplateID));
				fields.RemoveBy(nameof(CurriculaID));
                // Appends the modifiable fieldset, which the generic CrudViewBase builds
                // statically for the primary key name.
                fields.Add(CrudViewBase<CurriculaJoinCourseTemplate, CurriculaJoinCourseTemplate.Full, CurriculaJoinCourseTemplate.App, Data.tw_CurriculaJoinCourseTemplate>.GetModifiableFieldset(nameof(CurriculaJoinCourseTemplateID)));

                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Duplicates are skipped, so the titles used by HeaderForEdit are always loaded
                // exactly once.
                var strings = this.NewFormAdditionalDataFields;
                // With NewFormAdditionalDataFields as defined below, the result has eight names:
                // the primary key, the four audit fields and the three titles.
                var list = strings.ToList();
                if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
                if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
                if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
                if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
                if (!list.Contains(nameof(CurriculaTitle))) list.Add(nameof(CurriculaTitle));
                if (!list.Contains(nameof(CourseTemplateTitle))) list.Add(nameof(CourseTemplateTitle));
                if (!list.Contains(nameof(CreditTypeTitle))) list.Add(nameof(CreditTypeTitle));
                strings = list.ToArray();
                return strings;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add  Course Template to Curricula ";
            }
        }
            
        /// <summary>
        /// Base field list. AdjustNewFormItems groups it into rows, and EditFormFields starts from
        /// that grouped result.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
					FieldConfiguration.Auto(nameof(CurriculaID)),
					FieldConfiguration.Auto(nameof(CourseTemplateID)),
					FieldConfiguration.Auto(nameof(CreditTypeID))
                };
            }
        }
        
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The generated primary key must travel with the new form so the record is saved
                // under that ID.
                return new string[] { nameof(CurriculaJoinCourseTemplateID) };
            }
        }

        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }

        /// <summary>
        /// Takes the base Delete action and changes only its mask. The scoped Delete actions above
        /// are built from this one through RunAdjustment.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var action = base.Delete;
                action.Mask = "Removing...";
                return action;
            }
        }
    }
}
