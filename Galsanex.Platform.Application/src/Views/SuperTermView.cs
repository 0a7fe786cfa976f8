/*
 * Configures the admin screens for academic year (SuperTerm) records by returning state, action
 * and layout objects that the view framework looks up by command string. Each state names a
 * LayoutCommand that must match the LayoutCommand of one of the form properties: CHANGEDATES opens
 * CHANGEDATESFORM, STATUS and STATUSNOBUTTONS open STATUSFORM, DEEPCOPY opens DEEPCOPYFORM and
 * DEEPCOPYTERMS opens DEEPCOPYTERMSFORM. The status template's buttons refer to the ChangeDates,
 * GenerateMissingDays and GenerateAllAttendance members by property name, so renaming those
 * members breaks the buttons. Deep copy runs in three steps: the DeepCopy state loads the selected
 * year, DeepCopyForm embeds this same view in DEEPCOPYTERMS state to list the year's terms under
 * the "Terms" property, and SaveDeepCopy reads those rows back and passes everything to
 * App.SaveDeepCopy. The lower region declares the record's fields and the default grid, new and
 * edit layouts, which the Adjust overrides then reshape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using static Galsanex.Common.Admin.Views.Fast;
using Horizontal = Galsanex.Common.Admin.Views.Fast.Fields.Horizontal;
using FastHorizontal = Galsanex.Common.Admin.Views.Fast.Horizontal;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using static Galsanex.Platform.Application.SuperTerm;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Admin view for SuperTerm records, keyed by Guid; the generic arguments tie it to the
    /// SuperTerm, SuperTerm.Full and SuperTerm.App types and to the tw_SuperTerm data type.
    /// </summary>
    public class SuperTermView : CrudViewBaseSimple<SuperTerm, SuperTerm.Full, SuperTerm.App, tw_SuperTerm, Guid>
    {
        /// <summary>
        /// Chooses between the two work year branches of the status template: when true it shows
        /// the work begin and end dates, otherwise it shows "Work Year dates are not set."
        /// </summary>
        [DataField]
        public bool WorkDatesExist { get; set; }
        /// <summary>
        /// Prose inserted into the status template through {{AttendanceStatus}}; marked DoNotEncode
        /// like SchoolDaysStatus below.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string AttendanceStatus { get; set; }
        [DataField]
        [DoNotEncode]
        public string SchoolDaysStatus { get; set; }
        /// <summary>
        /// The three Show flags gate the Change Dates, Pre-generate Attendance and Generate Missing
        /// Days buttons in StatusForm through {{#equal ... true}} blocks; StatusNoButtons forces
        /// all three to false.
        /// </summary>
        [DataField]
        public bool ShowChangeDates { get; set; }
        [DataField]
        public bool ShowGenerateAttendance { get; set; }
        [DataField]
        public bool ShowGenerateDays { get; set; }

        /// <summary>
        /// Read-only value with no setter; each read builds a new Occurrence instance and asks it
        /// for its system class id.
        /// </summary>
        [DataField]
        public int? OccurrenceSystemClassId
        {
            get
            {
                return new Occurrence().GetSystemClassId();
            }
        }

        /// <summary>
        /// Heading text for the deep copy forms, rendered by the {{OriginalTitleForDeepCopy}}
        /// placeholders.
        /// </summary>
        [DataField]
        public string OriginalTitleForDeepCopy { get; set; }

        /// <summary>
        /// The getter always returns true and the setter discards the value, so the deep copy
        /// checkbox starts checked. SaveDeepCopy reads the submitted "CopyAssessmentPeriods"
        /// parameter instead of this property and falls back to false when it is missing.
        /// </summary>
        [DataField]
        [NiceName("Copy Assessment Periods For Terms")]
        public bool CopyAssessmentPeriods
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// State opened by the status template's Change Dates button, which passes the record id as
        /// PrimaryKeyID; it loads the record through App.Get and renders CHANGEDATESFORM.
        /// </summary>
        public StateConfiguration ChangeDates
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CHANGEDATES",
                    LayoutCommand = "CHANGEDATESFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(App), nameof(App.Get))
                };
            }
        }

        /// <summary>
        /// State that fills the edit form's "Date-Related" box (see AdjustEditForm). It loads data
        /// through App.GetFullWithStatusIntact, and OperatingOnTypes links it to SuperTerm,
        /// SchoolDay and Attendance changes, which StatusForm listens for.
        /// </summary>
        public StateConfiguration Status
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "STATUS",
                    LayoutCommand = "STATUSFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(App), nameof(App.GetFullWithStatusIntact)),
                    OperatingOnTypes = new List<Type> { typeof(SuperTerm), typeof(SchoolDay), typeof(Attendance) }
                };
            }
        }

        /// <summary>
        /// Same STATUSFORM layout as Status, but built by a lambda so the data can be changed after
        /// loading; the form then shows the status text with every action button hidden.
        /// </summary>
        public StateConfiguration StatusNoButtons
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "STATUSNOBUTTONS",
                    LayoutCommand = "STATUSFORM",
                    Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                    {
                        // A missing or null SuperTermID parameter is treated as a caller error and
                        // raises a plain Exception, not a field-level ValidationException.
                        Guid? superTermId = p.GetValueOr("SuperTermID", (Guid?)null);
                        if (!superTermId.HasValue) throw new Exception("The SuperTermID was not provided.");
                        // The three flags are set after loading so they override whatever
                        // GetFullWithStatusIntact computed for them.
                        var full = App.GetFullWithStatusIntact(superTermId.Value);
                        full.ShowGenerateDays = false;
                        full.ShowGenerateAttendance = false;
                        full.ShowChangeDates = false;
                        return full;
                    }),
                    OperatingOnTypes = new List<Type>() { typeof(SuperTerm), typeof(SchoolDay), typeof(Attendance) }
                };
            }
        }

        /// <summary>
        /// Grid toolbar state (AdjustGridForm places its button after "New") that opens a window,
        /// needs a selected row, and loads the source year through App.GetFullForDeepCopy. The
        /// ParameterMap pairs the SuperTermID and PrimaryKeyID parameters.
        /// </summary>
        public StateConfiguration DeepCopy
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DEEPCOPY",
                    LayoutCommand = "DEEPCOPYFORM",
                    Label = LabelConfiguration.TextOnly("Deep Copy"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Method = MethodConfiguration.MethodInvoke(typeof(App), nameof(App.GetFullForDeepCopy)),
                    ParameterMapping = new ParameterMap("SuperTermID", "PrimaryKeyID")
                };
            }
        }

        /// <summary>
        /// State used by the "Terms to Copy" subview inside DeepCopyForm; it loads the source
        /// year's terms through Term.App.GetBySuperTermIDForDeepCopy and shows them with
        /// DEEPCOPYTERMSFORM.
        /// </summary>
        public StateConfiguration DeepCopyTerms
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DEEPCOPYTERMS",
                    LayoutCommand = "DEEPCOPYTERMSFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Term.App), nameof(Term.App.GetBySuperTermIDForDeepCopy))
                };
            }
        }

        /// <summary>
        /// Runs App's GenerateAllAttendanceFor method, shows a wait mask during the call, and is
        /// started from the status template's Pre-generate Attendance button with SuperTermID. The
        /// method is named by a string literal rather than nameof, so renaming the method will not
        /// be caught at compile time.
        /// </summary>
        public ActionConfiguration GenerateAllAttendance
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "GENERATEALLATTENDANCE",
                    Method = MethodConfiguration.MethodInvoke(typeof(App), "GenerateAllAttendanceFor"),
                    Label = LabelConfiguration.TextAndIcon("Pre-Generate Attendance Records", "tw-icon-advanced"),
                    Mask = "Generating, Please Wait this can take a few minutes..."
                };
            }
        }

        /// <summary>
        /// Started by the Generate Missing Days button. It calls SchoolDay.App.ReconcileDaysFor
        /// with SuperTermID passed as ParentID and SystemClassID passed as ParentSystemClassID, the
        /// same pairs the School Days tab uses, and marks SchoolDay data as changed.
        /// </summary>
        public ActionConfiguration GenerateMissingDays
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "RECONCILEFORPARENT",
                    Method = MethodConfiguration.MethodInvoke(typeof(SchoolDay.App), nameof(SchoolDay.App.ReconcileDaysFor)),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(SchoolDay) },
                    ParameterMapping = new ParameterMap("SuperTermID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID")
                };
            }
        }

        /// <summary>
        /// Toolbar action of DeepCopyForm that collects the edited year and term rows, creates the
        /// copy, then closes the window and clears the dirty state. It requires a selection and
        /// auto-selects the first row.
        /// </summary>
        public ActionConfiguration SaveDeepCopy
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVEDEEPCOPY",
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                    Mask = "Copying...",
                    ResetDirty = true,
                    OperatingOnTypes = new List<Type>() { typeof(SuperTerm) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                    {
                        // The Terms subview can submit its rows either as an array or as a single
                        // object, so the array form is tried first.
                        object[] baseTerms = p.GetValueOr("Terms", (object[])null);
                        // When no array arrives, the value is read again as one dictionary and
                        // wrapped into a one-element array; any exception during that read is
                        // swallowed and baseTerms keeps its earlier value. For example, one term
                        // submitted as an object becomes one Term below.
                        if ( baseTerms == null || baseTerms.Length == 0 )
                        {
                            try
                            {
                                var dict = p.GetValueOr<Dictionary<string, object>>("Terms", null);
                                baseTerms = dict != null ? new Dictionary<string, object>[] { dict } : new object[0];
                            }
                            catch { }
                        }
                        // Each raw row is wrapped in a ParameterDictionary and copied into a new
                        // Term. A missing TermID becomes Guid.Empty, missing text fields stay
                        // null, and the nullable dates are turned into strings with ToProperString
                        // because Term stores them as strings.
                        var terms = new List<Term>();
                        foreach ( var rt in baseTerms )
                        {
                            var t = new ParameterDictionary(rt);
                            terms.Add(new Term { TermID = t.GetValueOr("TermID", Guid.Empty),
                                                 BeginDate = t.GetValueOr("BeginDate", (DateTime?)null).ToProperString(),
                                                 EndDate = t.GetValueOr("EndDate", (DateTime?)null).ToProperString(),
                                                 Title = t.GetValueOr("Title", (string)null),
                                                 Description = t.GetValueOr("Description", (string)null),
                                                 Code = t.GetValueOr("Code", (string)null)
                            });
                        }
                        // The id of the year being copied is required; when it is missing, a plain
                        // Exception is raised before any date checks run.
                        Guid? superTermId = p.GetValueOr("SuperTermID", (Guid?)null);
                        if ( !superTermId.HasValue ) throw new Exception("The old SuperTermID was not provided!");
                        var superTermTitle = p.GetValueOr("Title", (string)null);
                        var superTermDescription = p.GetValueOr("Description", (string)null);
                        var superTermCode = p.GetValueOr("Code", (string)null);
                        var beginDate = p.GetValueOr("BeginDate", (DateTime?)null);
                        var endDate = p.GetValueOr("EndDate", (DateTime?)null);
                        var workBeginDate = p.GetValueOr("WorkBeginDate", (DateTime?)null);
                        var workEndDate = p.GetValueOr("WorkEndDate", (DateTime?)null);
                        // Missing begin or end dates raise ValidationException tagged with the
                        // field name so the form can point at that field; work dates stay optional
                        // and are passed through as nullable values.
                        if ( !beginDate.HasValue ) throw new ValidationException("BeginDate", "Please provide a begin date for the new Academic Year!");
                        if ( !endDate.HasValue ) throw new ValidationException("EndDate", "Please provide an end date for the new Academic Year!");
                        var copyAssessmentPeriods = p.GetValueOr("CopyAssessmentPeriods", false);
                        // App.SaveDeepCopy receives the source id, the new header values, the
                        // rebuilt term list and the assessment flag; its result is returned to the
                        // client as the action result.
                        var resultId = App.SaveDeepCopy(superTermId.Value,
                                                        superTermTitle,
                                                        superTermDescription,
                                                        superTermCode,
                                                        beginDate.Value,
                                                        endDate.Value,
                                                        workBeginDate,
                                                        workEndDate,
                                                        terms,
                                                        copyAssessmentPeriods);
                        return resultId;
                    })
                };
            }
        }

        /// <summary>
        /// Edit form for the year's dates; Title and Code are rendered through templates as display
        /// text, while the four date fields are editable inputs below a warning about School Days
        /// and Attendance falling out of sync.
        /// </summary>
        public LayoutConfiguration ChangeDatesForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "CHANGEDATESFORM",
                    DataFields = new List<string> { nameof(SuperTerm.SuperTermID), nameof(SuperTerm.Title), nameof(SuperTerm.Code), nameof(SuperTerm.BeginDate), nameof(SuperTerm.EndDate), nameof(SuperTerm.WorkBeginDate), nameof(SuperTerm.WorkEndDate) },
                    Label = LabelConfiguration.TextOnly("Change Academic Year Dates"),
                    TopToolbar = new List<ToolbarItemConfiguration> {
                        ToolbarItemConfiguration.Action("SaveAndClose"),
                        ToolbarItemConfiguration.Action("Close")
                     },
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.TemplateField("<p class=\"alert alert-info\"><span class=\"text-danger\">Warning:</span>  Changing Academic Year Begin and End Dates can cause School Days and Attendance records to become out of sync.  After changing dates, please perform any actions suggested back on the Academic Year form if School Days or Attendance records do get out of sync.</p>"),
                        new FastHorizontal  (new Horizontal() { FieldConfiguration.Auto(nameof(SuperTerm.Title)).WithTemplate("{{Title}}"),
                                                                FieldConfiguration.Auto(nameof(SuperTerm.Code)).WithTemplate("{{Code}}") }),
                        new FastHorizontal  (new Horizontal() { nameof(SuperTerm.BeginDate), nameof(SuperTerm.EndDate) }),
                        new FastHorizontal  (new Horizontal() { nameof(SuperTerm.WorkBeginDate), nameof(SuperTerm.WorkEndDate) })
                    }
                };
            }
        }

        /// <summary>
        /// One template renders the whole status panel. Every value the template reads must appear
        /// in DataFields; SystemClassID is included so the record carries the value that
        /// GenerateMissingDays maps to ParentSystemClassID. ListenForDataChanges lets the panel
        /// respond to the data changes that its actions signal.
        /// </summary>
        public LayoutConfiguration StatusForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "STATUSFORM",
                    DataFields = new List<string> { nameof(SuperTerm.SuperTermID), nameof(SuperTerm.BeginDate),
                                                    nameof(SuperTerm.EndDate), nameof(SuperTerm.WorkBeginDate),
                                                    nameof(SuperTerm.WorkEndDate),
                                                    nameof(WorkDatesExist),
                                                    nameof(AttendanceStatus),
                                                    nameof(ShowGenerateAttendance),
                                                    nameof(ShowChangeDates),
                                                    nameof(SchoolDaysStatus),
                                                    nameof(ShowGenerateDays),
                                                    nameof(SystemClassID) },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                         FieldConfiguration.TemplateField(@"
                            <div style=""font-size:larger"">
                                <div class=""row"">
                                    <h4 class=""col-sm-7""><strong>Begin and End Dates</strong></h4>
                                    <div class=""col-sm-5"">{{#equal ShowChangeDates true}}
                                        <span style=""padding:3px;"" class=""btn-app btn-success"" data-action-property-name=""ChangeDates"" data-parameters='{ ""PrimaryKeyID"": ""{{SuperTermID}}""}'>Change Dates</span>
                                        {{/equal}}
                                    </div>
                                </div>
                                <h4></h4>
                                <p>
                                    Academic Year begins <strong>{{date BeginDate ""m/d/Y""}}</strong> and ends on <strong>{{date EndDate ""m/d/Y""}}</strong>
                                </p>
                                <p>
                                {{#equal WorkDatesExist true}}
                                    Work Year begins <strong>{{date WorkBeginDate ""m/d/Y""}}</strong> and ends on <strong>{{date WorkEndDate ""m/d/Y""}}</strong>
                                {{/equal}}
                                {{#notEqual WorkDatesExist true}}
                                    Work Year dates are not set.
                                {{/notEqual}}
                                </p>

                                <div class=""row"">
                                    <h4 class=""col-sm-7""><strong>School Days Status</strong></h4>
                                    <div class=""col-sm-5"">{{#equal ShowGenerateDays true}}
                                        <span style=""padding:3px;"" class=""btn-app btn-success"" data-action-property-name=""GenerateMissingDays"" data-parameters='{ ""SuperTermID"": ""{{SuperTermID}}""}'>Generate Missing Days</span>
                                        {{/equal}}
                                    </div>
                                </div>
                                <p>{{SchoolDaysStatus}}</p>

                                <div class=""row"">
                                    <h4 class=""col-sm-7""><strong>Attendance Status</strong></h4>
                                    <div class=""col-sm-5"">{{#equal ShowGenerateAttendance true}}
                                        <span style=""padding:3px;"" class=""btn-app btn-success"" data-action-property-name=""GenerateAllAttendance"" data-parameters='{ ""SuperTermID"": ""{{SuperTermID}}""}'>Pre-generate Attendance</span>
                                        {{/equal}}
                                    </div>
                                </div>
                                <p>{{AttendanceStatus}}</p>
                            </div>
                        ")
                    }
                };
            }
        }

        /// <summary>
        /// Window form for the deep copy. The header fields are pre-filled from the source year and
        /// relabeled "New ...", and the embedded subview is named "Terms", which is the parameter
        /// key SaveDeepCopy reads the term rows from.
        /// nameof(SuperTerm.Full.OriginalTitleForDeepCopy) produces just
        /// "OriginalTitleForDeepCopy".
        /// </summary>
        public LayoutConfiguration DeepCopyForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DEEPCOPYFORM",
                    Label = LabelConfiguration.TextAndIcon("Deep Copy", "tw-icon-copy"),
                    Size = SizeConfiguration.Box(800, 1000),
                    DataFields = new List<string> { nameof(SuperTerm.SuperTermID), nameof(SuperTerm.Title), nameof(SuperTerm.Description), nameof(SuperTerm.Code), nameof(SuperTerm.BeginDate), nameof(SuperTerm.EndDate), nameof(SuperTerm.WorkBeginDate), nameof(SuperTerm.WorkEndDate), nameof(SuperTerm.Full.OriginalTitleForDeepCopy), nameof(SuperTerm.OriginalCodeForDeepCopy), nameof(CopyAssessmentPeriods) },
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("SaveDeepCopy"), ToolbarItemConfiguration.Action("Close") },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(@"<div style=""font-size:12pt"">Copy {{OriginalTitleForDeepCopy}} and its Terms</div><p>Make a copy of this Academic Year.  Replace the titles and dates below and then click save."),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(SuperTerm.Title), "New Title"), FieldConfiguration.Auto(nameof(SuperTerm.Code), "New Code") }),
                        FieldConfiguration.Auto(nameof(SuperTerm.Description), "New Description"),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(SuperTerm.BeginDate), "New Begin Date"), FieldConfiguration.Auto(nameof(SuperTerm.EndDate), "New End Date") }),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(SuperTerm.WorkBeginDate), "New Work Begin Date"), FieldConfiguration.Auto(nameof(SuperTerm.WorkEndDate), "New Work End Date") }),
                        FieldConfiguration.TemplateField(@"<div style=""font-size:12pt; height: 30px"">Terms to copy:</div>"),
                        FieldConfiguration.CheckBox(nameof(CopyAssessmentPeriods)),
                        SubviewConfiguration.Simple("Terms to Copy", typeof(SuperTermView), "DEEPCOPYTERMS").WithPropertyName("Terms").WithCssClass("tw-hide-page-header")
                    }
                };
            }
        }

        /// <summary>
        /// Row layout for the Terms subview: an inline list where each row shows the old term title
        /// and editable new title, code and dates. DataFields lists the keys SaveDeepCopy reads
        /// from each row (TermID, Title, Description, Code, BeginDate, EndDate), so Description is
        /// carried along even though it has no input here.
        /// </summary>
        public LayoutConfiguration DeepCopyTermsForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DEEPCOPYTERMSFORM",
                    Label = LabelConfiguration.TextAndIcon("Deep Copy", "tw-icon-copy"),
                    Size = SizeConfiguration.Box(800, 1000),
                    DataFields = new List<string> { nameof(SuperTerm.SuperTermID), "TermID", nameof(Term.Title), nameof(Term.Description), nameof(Term.Code), nameof(Term.BeginDate), nameof(Term.EndDate), nameof(SuperTerm.Full.OriginalTitleForDeepCopy) },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new InlineListConfiguration
                        {
                            DontAttachDefaultStyles = true,
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("<div style='font-size: 14px'>Term Title (From Previous Year): <strong>{{OriginalTitleForDeepCopy}}</strong></div>"),
                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(Term.Title), "New Title"), FieldConfiguration.Auto(nameof(Term.Code), "New Code"), FieldConfiguration.Auto(nameof(Term.BeginDate), "New Begin Date").WithQuickTip("This date determines when the term begins. This affects many areas in JalmeVo. For instance, attendance for the term cannot be taken prior to this date, also teachers will not see their current courses for this term prior to this date. If you wish to take attendance or display current courses in the teacher portal, you must change this to an earlier date."), FieldConfiguration.Auto(nameof(Term.EndDate), "New End Date") })
                            }
                        }
                    }
                };
            }
        }

        #region Grid

        // grid
        public override LabelConfiguration GridLabel
        {
            // The grid label is "Academic Years", while GridLabelText further down returns "Super
            // Terms".
            get
            {
                return LabelConfiguration.TextOnly("Academic Years");
            }
        }


        /// <summary>
        /// Initial grid sort by BeginDate, newest first per the descending direction below; the
        /// interpolated string is just "BeginDate". GridInitialSort below separately declares Title
        /// ascending.
        /// </summary>
        public override string GridInitialSortProperty
        {
            get
            {
                return $"{nameof(BeginDate)}";
            }
        }

        public override SortDirection GridInitialSortDirection
        {
            get
            {
                return SortDirection.Descending;
            }
        }

        /// <summary>
        /// Inserts the DeepCopy state's button into the grid toolbar after the item whose
        /// PropertyName is "New", so the button appears next to the create button.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAfter(x => x.PropertyName == "New", ToolbarItemConfiguration.Action("DeepCopy"));
            return layout;
        }

        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // Sets the Title column width to 200 in the list passed in; GridColumns declares 240
            // for the same column.
            return Columns.ChangeWidth(nameof(Title), 200);
        }

        #endregion Grid

        # region Edit

        /// <summary>
        /// Replaces the edit layout with a two-part top row (basic fields, plus a "Date-Related"
        /// box holding this view in STATUS state) followed by the first tab container found. Items
        /// other than those tabs, such as the fields built in EditFormFields, are dropped here.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {

            layout.Label = LabelConfiguration.TextOnly("Edit Academic Year");
            // GetFirstTabs finds the first tab container in the existing items; EditFormFields
            // appends a TabConfiguration of this kind.
            var tt = layout.Items.GetFirstTabs();
            if ( tt != null)
            {
                // Finds the School Days subview by its view type and adds a BeginDate to StartDate
                // pair to its map. The map is created first when null, because the existing
                // entries (SuperTermID to ParentID and SystemClassID to ParentSystemClassID) must
                // be kept.
                tt.Items.ChangeBy(x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(SchoolDayView),
                                  x => { var stub = x as SubviewConfiguration;
                                          stub.Map = stub.Map ?? new ParameterMap();
                                          stub.Map.Add(nameof(BeginDate), nameof(SchoolDay.StartDate));
                                          return stub;
                                });
                
                // Reorders the tabs using the TermView and SchoolDayView view types.
                tt.Items = tt.Items.GetReorderedTabs(typeof(TermView), typeof(SchoolDayView));
            }

            // The new item list is built after the tab changes so the changed tt object is the one
            // placed in the layout.
            layout.Items = new List<LayoutFieldConfiguration>
            {
                new FastHorizontal(new Horizontal  {   new ContainerConfiguration { Items = new List<LayoutFieldConfiguration> {   FieldConfiguration.Auto(nameof(Title)),
                                                                                                                FieldConfiguration.Auto(nameof(Code)),
                                                                                                                FieldConfiguration.TextArea(nameof(Description)) }
                                                                },
                                    new BoxFormConfiguration {  Label = LabelConfiguration.TextOnly("Date-Related"),
                                                                Items = new List<LayoutFieldConfiguration> { SubviewConfiguration.Simple("null", typeof(SuperTermView), "STATUS") }
                                    }
                }),
                tt
            };
            return layout;
        }

        public override LabelConfiguration NewFormLabel
        {
            get
            {
                return LabelConfiguration.TextOnly("New Academic Year");
            }
        }

        /// <summary>
        /// Puts the deep copy advice note at index 0 and then moves Title, Description and Code to
        /// positions 1 to 3, directly after the note. The MoveIntoHorizontal calls then pair
        /// begin/end dates, work begin/end dates and Title/Code into side-by-side rows.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields.InsertAt(0, FieldConfiguration.TemplateField("<p class='tw-assessment-note alert alert-info'><span class='text-danger'>Important:</span> If you are setting up a new academic year that is similar to a previous academic year, then <strong>do not use this form</strong>! Instead, back out of this form and use the \"Deep Copy\" on the previous page. The deep copy feature makes setting up new academic years a breeze. You can copy the setup of a previous academic year and then just make minor adjustments to the setup to reflect the new academic year (e.g., titles and dates). This will save you a lot of time. To use the deep copy feature, first click the back button above to go to the previous page that contains a list of previous academic years. Then, select the most recent academic year. Finally, click on the \"Deep Copy\" button.</p>"))
                              .MoveTo(nameof(Title), 1)
                              .MoveTo(nameof(Description), 2)
                              .MoveTo(nameof(Code), 3)
                              .MoveIntoHorizontal(new Horizontal { nameof(BeginDate), nameof(EndDate) })
                              .MoveIntoHorizontal(new Horizontal { nameof(WorkBeginDate), nameof(WorkEndDate) })
                              .MoveIntoHorizontal(new Horizontal { nameof(Title), nameof(Code) });
        }

        #endregion

        #region Trees

        /// <summary>
        /// Fixed image location used for this type's nodes in trees.
        /// </summary>
        public override string IconUrlForTrees
        {
            get
            {
                return "https://s3.amazonaws.com/galsanex/themes/default/objects/super-term.png";
            }
        }


        /// <summary>
        /// Returns null instead of a folder list; child nodes come from TreeSubItemsViewName and
        /// TreeSubItemsStateCommand below.
        /// </summary>
        public override List<TreeNode> TreeItemSubFolders(ParameterDictionary Parameters)
        {
            return null;
        }


        /// <summary>
        /// Child nodes under an academic year in the tree are shown by TermView in its FORSUPERTERM
        /// state.
        /// </summary>
        public override Type TreeSubItemsViewName
        {
            get
            {
                return typeof(TermView);
            }
        }

        public override string TreeSubItemsStateCommand
        {
            get
            {
                return "FORSUPERTERM";
            }
        }

        #endregion Trees

        #region tw_SuperTerm

        /// <summary>
        /// Computed on each read from a new SuperTerm instance, and the setter ignores its value.
        /// The field is listed in NewFormAdditionalDataFields and StatusForm so the parent class id
        /// travels with the record.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get { return new SuperTerm().GetSystemClassId(); }
            set { }
        }
        /// <summary>
        /// Type : uniqueidentifier
        /// </summary>
        [PrimaryKey, NewValue((Galsanex.Common.Lib.Application.NewValue.SpecialValue)(-666666)), IsRequired]
        [NiceName("Academic Year")]
        [Sortable]
        [DataField, DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid SuperTermID { get; set; }

        /// <summary>
        /// Type : nvarchar(100)
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField, DoNotEncode]
        [Galsanex.Common.Lib.Application.StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Type : nvarchar(1000)
        /// </summary>
        [NiceName("Description")]
        [Sortable]
        [DataField, DoNotEncode]
        [Galsanex.Common.Lib.Application.StringLength(1000)]
        [Searchable]
        [NewValue("")]
        [IsTextArea]
        public virtual string Description { get; set; }

        /// <summary>
        /// Type : nvarchar(50)
        /// </summary>
        [IsRequired]
        [NiceName("Code")]
        [Sortable]
        [DataField, DoNotEncode]
        [Galsanex.Common.Lib.Application.StringLength(50)]
        [Galsanex.Common.Admin.Views.Searchable]
        [NewValue("")]
        public virtual string Code { get; set; }

        /// <summary>
        /// Type : datetime
        /// </summary>
        [IsRequired]
        [NiceName("Begin Date", "This date determines when the term begins. This affects many areas in the system. For instance, attendance for the term cannot be taken prior to this date, also teachers will not see their current courses for this term prior to this date. If you wish to take attendance or display current courses in the teacher portal, you must change this to an earlier date.")]
        [Sortable]
        [DataField, DoNotEncode]
        [NewValue((Galsanex.Common.Lib.Application.NewValue.SpecialValue)(-666665))]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.M_D_Y)]
        [Galsanex.Common.Lib.Application.ManagedDate]
        public virtual string BeginDate { get; set; }

        /// <summary>
        /// Type : datetime
        /// </summary>
        [IsRequired]
        [NiceName("End Date")]
        [Sortable]
        [DataField, DoNotEncode]
        [NewValue((Galsanex.Common.Lib.Application.NewValue.SpecialValue)(-666665))]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.M_D_Y)]
        [Galsanex.Common.Lib.Application.ManagedDate]
        public virtual string EndDate { get; set; }

        /// <summary>
        /// Type : nvarchar(50)
        /// </summary>
        [NiceName("Work Begin Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable, Galsanex.Common.Lib.Application.StringLength(50)]
        [NewValue("")]
        [Galsanex.Common.Lib.Application.ManagedDate]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.M_D_Y)]
        [Galsanex.Common.Lib.Application.IsRequired]
        public virtual string WorkBeginDate { get; set; }

        /// <summary>
        /// Type : nvarchar(50)
        /// </summary>
        [NiceName("Work End Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable, Galsanex.Common.Lib.Application.StringLength(50)]
        [NewValue("")]
        [Galsanex.Common.Lib.Application.ManagedDate]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.M_D_Y)]
        [Galsanex.Common.Lib.Application.IsRequired]
        public virtual string WorkEndDate { get; set; }

        /// <summary>
        /// Read-only audit timestamp (Disabled); it is not in NewFormFields and reaches the edit
        /// form through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [Disabled]
        [DoNotEncode]
        [NewValue((Galsanex.Common.Lib.Application.NewValue.SpecialValue)(-666665))]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.M_D_Y)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Read-only id of the user who created the record; nullable, so it may be empty.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [Disabled]
        [DoNotEncode]
        // Guid
        public virtual Guid? CreatedBy
        {
            get; set;
        }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [Disabled]
        [DoNotEncode]
        [Galsanex.Common.Lib.Application.NewValue((Galsanex.Common.Lib.Application.NewValue.SpecialValue)(-666665))]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.M_D_Y)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Read-only id of the user who last modified the record; nullable like CreatedBy.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [Disabled]
        [DoNotEncode]
        // Guid
        public virtual Guid? ModifiedBy
        {
            get; set;
        }

        /// <summary>
        /// Default grid column set with widths. SuperTermID is added at width 0 so the key is
        /// present in the grid while taking no visible width.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add(nameof(Title), 240);
                columns.Add(nameof(SuperTermID), 0);
                columns.Add(nameof(Description), 120);
                columns.Add(nameof(Code), 120);
                columns.Add(nameof(BeginDate), 120);
                columns.Add(nameof(EndDate), 120);
                return columns;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Super Terms";
            }
        }

        /// <summary>
        /// Default sort of Title ascending, separate from the GridInitialSortProperty and
        /// GridInitialSortDirection pair above.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = nameof(Title), Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// {{Title}} is a template placeholder filled from the record's data.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit Super Term: {{Title}}";
            }
        }

        /// <summary>
        /// Starts from OverrideNewFormItems when it is set, otherwise from the adjusted new form
        /// fields, and appends a tab strip with one subview per related view. Most tabs open in
        /// FORSUPERTERM state; School Days opens in FORPARENT state with SuperTermID and
        /// SystemClassID paired to ParentID and ParentSystemClassID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Reusing the new form fields keeps the new and edit forms showing the same basic
                // inputs.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("School Days", typeof(SchoolDayView), "FORPARENT").WithMap(new string[] { "SuperTermID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
                        SubviewConfiguration.SimpleAsFit("Volunteer Work Requirements", typeof(VolunteerWorkRequirementView), "FORSUPERTERM"),
                        SubviewConfiguration.SimpleAsFit("Chart Date Ranges", typeof(ChartDateRangeView), "FORSUPERTERM"),
                        SubviewConfiguration.SimpleAsFit("Lead Enrollment Configurations", typeof(LeadEnrollmentConfigurationView), "FORSUPERTERM"),
                        SubviewConfiguration.SimpleAsFit("Terms", typeof(TermView), "FORSUPERTERM"),
                        SubviewConfiguration.SimpleAsFit("Extended Care Sessions", typeof(ExtendedCareSessionView), "FORSUPERTERM"),
                        SubviewConfiguration.SimpleAsFit("Outside Super Terms", typeof(OutsideSuperTermView), "FORSUPERTERM"),
                        SubviewConfiguration.SimpleAsFit("Inquiries", typeof(InquiryView), "FORSUPERTERM"),
                        SubviewConfiguration.SimpleAsFit("Leads", typeof(LeadView), "FORSUPERTERM"),
                        SubviewConfiguration.SimpleAsFit("Lead Contract Payment Schedules", typeof(LeadContractPaymentScheduleView), "FORSUPERTERM"),
                        GetModifiableTab(nameof(SuperTermID))
                    }
                });
                return fields;
            }
        }

        /// <summary>
        /// Extends the new form's extra data fields with the four audit fields, adding each only
        /// when it is absent so there are no duplicates. For example, the three new form names
        /// become seven.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields.ToList();
                if (!fields.Contains(nameof(Created))) fields.Add(nameof(Created));
                if (!fields.Contains(nameof(CreatedBy))) fields.Add(nameof(CreatedBy));
                if (!fields.Contains(nameof(Modified))) fields.Add(nameof(Modified));
                if (!fields.Contains(nameof(ModifiedBy))) fields.Add(nameof(ModifiedBy));
                return fields.ToArray();
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Super Term";
            }
        }

        /// <summary>
        /// Seven plain inputs in declaration order; AdjustNewFormItems rearranges them and
        /// EditFormFields reuses them.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(Description)),
                    FieldConfiguration.Auto(nameof(Code)),
                    FieldConfiguration.Auto(nameof(BeginDate)),
                    FieldConfiguration.Auto(nameof(EndDate)),
                    FieldConfiguration.Auto(nameof(WorkBeginDate)),
                    FieldConfiguration.Auto(nameof(WorkEndDate))
                };
            }
        }

        /// <summary>
        /// Extra values carried with a new record that have no input: the key, the literal
        /// "ParentView" and SystemClassID.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { nameof(SuperTermID), "ParentView", nameof(SystemClassID) };
            }
        }

        #endregion tw_SuperTerm
    }
}
