/*
 * Configures how admissions appear in the admin UI: a merge form, links that open the student, the
 * lead, the detail view and several transcript reports, HTML templates for the graduate, left,
 * re-admit, header and deferment panels, and changes to the generated grid, edit and new forms.
 * Each transcript report has two links: the plain one uses the RequiredAndEnableOn selection rule
 * and is placed in the grid toolbar by AdjustGridForm. Its FromEdit partner reads the plain one,
 * switches to the auto-select-first rule, and is placed in the edit toolbar by EditForm. Both
 * toolbars add the custom transcript only when the report bridge supplies a client-specific
 * transcript type, which is the same test ViewCustomTranscript uses to pick its report.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Platform.Application.Reporting;
    using Galsanex.Platform.Application.Reporting.ReportNew.Transcripts;

    public partial class AdmissionView : CrudViewBaseSimple<Admission, Admission.Full, Admission.App, Data.tw_Admission, Guid>
    {
        /// <summary>
        /// Form behind the MERGEFORM command. Every placeholder in the heading template
        /// (StudentTitle, AdmittedTermTitle, AdmittedProgramTitle) is listed in DataFields, as are
        /// the two editable fields and AdmissionID. Renaming any of them means changing both lists.
        /// </summary>
        public LayoutConfiguration MergeForm
        {
            get
            {
                // The form is rebuilt on each read of the property. The only action is the DoMerge
                // button, and IgnoreDirty is set on the form as a whole.
                return new FormConfiguration
                {
                    LayoutCommand = "MERGEFORM",
                    Label = LabelConfiguration.TextOnly("Merge Admissions"),
                    IgnoreDirty = true,
                    DataFields = new List<string>
                    {
                        "AdmissionID",
                        "MergeAdmissionID",
                        "StudentTitle",
                        "AdmittedTermTitle",
                        "AdmittedProgramTitle",
                        "DontKeepLogs",
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<h3>Merge Admissions, keeping {{AdmittedTermTitle}} - {{AdmittedProgramTitle}} for {{StudentTitle}}</h3>"),
                        FieldConfiguration.Auto("MergeAdmissionID"),
                        FieldConfiguration.Auto("DontKeepLogs"),
                        FieldConfiguration.Button("DoMerge"),
                    }
                };
            }
        }

        /// <summary>
        /// Opens StudentView in EDIT mode in a new window for the selected row, with the first row
        /// chosen automatically. The Active parameter is listed in IgnoreParameters so it is kept
        /// out of the launch.
        /// </summary>
        public ViewLinkConfiguration EditStudent => new ViewLinkConfiguration
        {
            ViewName = typeof(StudentView),
            Command = "EDIT",
            Launch = LaunchConfiguration.Window,
            Label = LabelConfiguration.TextAndIcon("View Student Information", "tw-icon-child"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            IgnoreParameters = new List<string> { "Active" },
        };

        /// <summary>
        /// Same pattern as EditStudent but for LeadView, and with no ignored parameters. EditForm
        /// only enables it when LeadID is set.
        /// </summary>
        public ViewLinkConfiguration EditLead => new ViewLinkConfiguration
        {
            ViewName = typeof(LeadView),
            Command = "EDIT",
            Launch = LaunchConfiguration.Window,
            Label = LabelConfiguration.TextAndIcon("View Lead", "tw-icon-child"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
        };

        /// <summary>
        /// Edit-form variant of ViewTranscript. It takes the whole report setup from ViewTranscript
        /// and only swaps the selection rule, so the report type, title and icon are kept in one
        /// place.
        /// </summary>
        public ViewLinkConfiguration ViewTranscriptFromEdit
        {
            get
            {
                var config = ViewTranscript;
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                return config;
            }
        }

        /// <summary>
        /// Launches the standard transcript report. It uses TranscriptReportType when that is
        /// non-null and otherwise falls back to TranscriptsReport, so a subclass or other part of
        /// the view can substitute its own report type without adding a link.
        /// </summary>
        public ViewLinkConfiguration ViewTranscript
        {
            get
            {
                var config = ReportActionLibrary.LaunchReport("ViewTranscript", TranscriptReportType ?? typeof(TranscriptsReport), "View Transcript", "tw-icon-calculator", null, false);
                // Grid variant: a selection is required and the action is enabled on it, unlike
                // the FromEdit variants, which pick the first row themselves.
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return config;
            }
        }

        /// <summary>
        /// Edit-form variant of ViewTranscriptWeighted. It keeps that link's report and changes
        /// only the selection rule.
        /// </summary>
        public ViewLinkConfiguration ViewTranscriptWeightedFromEdit
        {
            get
            {
                var config = ViewTranscriptWeighted;
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                return config;
            }
        }

        /// <summary>
        /// Honors-weighted GPA transcript. The report type is fixed here and, unlike
        /// ViewTranscript, has no overridable type.
        /// </summary>
        public ViewLinkConfiguration ViewTranscriptWeighted
        {
            get
            {
                var config = ReportActionLibrary.LaunchReport("ViewTranscriptWeighted", typeof(TranscriptsHonorsWeightedReport), "View Transcript w/ Weighted GPA", "tw-icon-calculator", null, false);
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return config;
            }
        }

        /// <summary>
        /// Edit-form variant of ViewSummaryTranscript. It reuses that link's setup and changes only
        /// the selection rule.
        /// </summary>
        public ViewLinkConfiguration ViewSummaryTranscriptFromEdit
        {
            get
            {
                var config = ViewSummaryTranscript;
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                return config;
            }
        }

        /// <summary>
        /// Summary transcript report, which uses the tw-print-report icon instead of the calculator
        /// icon used by the full transcripts.
        /// </summary>
        public ViewLinkConfiguration ViewSummaryTranscript
        {
            get
            {
                var config = ReportActionLibrary.LaunchReport("ViewSummaryTranscript", typeof(SummaryTranscriptsReport), "View Transcript Summary", "tw-print-report", null, false);
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return config;
            }
        }

        /// <summary>
        /// Edit-form variant of ViewSummaryTranscriptWeighted. It reuses that link's setup and
        /// changes only the selection rule.
        /// </summary>
        public ViewLinkConfiguration ViewSummaryTranscriptWeightedFromEdit
        {
            get
            {
                var config = ViewSummaryTranscriptWeighted;
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                return config;
            }
        }

        /// <summary>
        /// Summary transcript with honors-weighted GPA, launched with the same selection rule as
        /// the other grid-side transcript links.
        /// </summary>
        public ViewLinkConfiguration ViewSummaryTranscriptWeighted
        {
            get
            {
                var config = ReportActionLibrary.LaunchReport("ViewSummaryTranscriptWeighted", typeof(SummaryTranscriptsHonorsWeightedReport), "View Transcript Summary w/ Weighted GPA", "tw-print-report", null, false);
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return config;
            }
        }

        /// <summary>
        /// Picks the report type and title from the report bridge, falling back to
        /// TranscriptsReport and "Custom Transcript". The two are overridden separately. For
        /// example, if the bridge has no ClientSpecificTranscript but a title of "School
        /// Transcript", the link launches TranscriptsReport under "School Transcript". A null
        /// bridge keeps both defaults.
        /// </summary>
        public ViewLinkConfiguration ViewCustomTranscript
        {
            get
            {
                var type = typeof(TranscriptsReport);
                var title = "Custom Transcript";
                var bridge = CommonReportHelper.GetReportBridgeObject();
                // The bridge is fetched on every read of the property, so a change in the bridge
                // takes effect the next time the link is built.
                if (bridge != null)
                {
                    var tempType = bridge.ClientSpecificTranscript;
                    if (tempType != null)
                    {
                        type = tempType;
                    }

                    var tempTitle = bridge.ClientSpecificTranscriptTitle;
                    // An empty title counts as missing, so the label is never blank.
                    if (!string.IsNullOrEmpty(tempTitle))
                    {
                        title = tempTitle;
                    }
                }
                var config = ReportActionLibrary.LaunchReport("ViewCustomTranscript", type, title, "tw-print-report", null, false);
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return config;
            }
        }

        /// <summary>
        /// Edit-form variant of ViewCustomTranscript. EditForm lists it only when the bridge has a
        /// client-specific transcript type.
        /// </summary>
        public ViewLinkConfiguration ViewCustomTranscriptFromEdit
        {
            get
            {
                var config = ViewCustomTranscript;
                if (config != null)
                {
                    config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                }

                return config;
            }
        }

        /// <summary>
        /// Opens AdmissionDetailView with the LEFT command in a window to record that the student
        /// has left. The link sets no selection rule.
        /// </summary>
        public ViewLinkConfiguration Left
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AdmissionDetailView),
                    Command = "LEFT",
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextOnly("Mark as Left"),
                };
            }
        }

        /// <summary>
        /// Body of the graduate panel. When BadDate is true, only the prompt for a valid graduation
        /// date is shown. Otherwise it lists SuperTerms by Title, Terms by Title and Code, and
        /// FutureEnrollments by TermTitle and ProgramTitle. Each list prints "None." through the
        /// empty helper when it has no items, and the advisory box appears only through notEmpty
        /// when future enrollments exist.
        /// </summary>
        [TemplateField]
        public string GraduateTemplate =>@"The student will be marked as <strong>graduated</strong> for the following Academic Year and Term(s):<br/>
                                                                {{#if BadDate}}Enter a valid Graduation Date{{/if}}
                                                                {{#unless BadDate}}
                                                                    <div style='float: left; width: 100%; margin-top: 10px;'>
                                                                        <div style='float: left; width: auto; margin-right: 25px;'>
                                                                            <strong>Academic Year:</strong>  {{#empty SuperTerms}}None.{{/empty}}
                                                                            <ul>                                                                        
                                                                            {{#each SuperTerms}}
                                                                                <li>{{Title}}</li>
                                                                            {{/each}}
                                                                            </ul>
                                                                        </div>
                                                                        <div style='float: left; width: auto; margin-right: 25px;'>
                                                                            <strong>Term(s):</strong>  {{#empty Terms}}None.{{/empty}}
                                                                            <ul>
                                                                            {{#each Terms}}
                                                                                <li>{{Title}} ({{Code}})</li>
                                                                            {{/each}}
                                                                            </ul>
                                                                        </div>
                                                                        <div style='float: left; width: auto'>
                                                                            <strong>Future Enrollment(s):</strong>  {{#empty FutureEnrollments}}None.{{/empty}}
                                                                            {{#notEmpty FutureEnrollments}}
                                                                                <div class='tw-assessment-note alert alert-info'><span class='text-danger' style='color: red; font-weight: bold'><i class='icon-exclamation-triangle bigger-130' style='color: red !important'></i> ADVISORY:</span> This student is enrolled in the future term(s) listed below. It is <em>highly</em> advisable to go unenroll this student from any future enrollment(s), otherwise the student will appear on school lists (e.g., directories) in the future term(s).</div>
                                                                            {{/notEmpty}}
                                                                            <ul>
                                                                            {{#each FutureEnrollments}}
                                                                                <li>{{TermTitle}} - {{ProgramTitle}}</li>
                                                                            {{/each}}
                                                                            </ul>
                                                                        </div>
                                                                    </div>
                                                                {{/unless}}
                                                              ";

        /// <summary>
        /// Same structure and data names as GraduateTemplate, with the wording changed to the left
        /// date. The outer block also clears floats on the right. Changes to the list markup
        /// usually need to be made in both templates.
        /// </summary>
        [TemplateField]
        public string AttritionTemplate => @"The student will be marked as indicated below for the following Academic Year and Term(s):<br/>
                                                                {{#if BadDate}}Enter a valid Left Date{{/if}}
                                                                {{#unless BadDate}}
                                                                <div style='clear: right; float: left; width: 100%; margin-top: 10px;'>
                                                                    <div style='float: left; width: auto; margin-right: 25px;'>
                                                                        <strong>Academic Year:</strong>  {{#empty SuperTerms}}None.{{/empty}}
                                                                        <ul>                                                                        
                                                                        {{#each SuperTerms}}
                                                                            <li>{{Title}}</li>
                                                                        {{/each}}
                                                                        </ul>
                                                                    </div>
                                                                    <div style='float: left; width: auto; margin-right: 25px;'>
                                                                        <strong>Term(s):</strong>  {{#empty Terms}}None.{{/empty}}
                                                                        <ul>
                                                                        {{#each Terms}}
                                                                            <li>{{Title}} ({{Code}})</li>
                                                                        {{/each}}
                                                                        </ul>
                                                                    </div>
                                                                    <div style='float: left; width: auto'>
                                                                        <strong>Future Enrollment(s):</strong>  {{#empty FutureEnrollments}}None.{{/empty}}
                                                                        {{#notEmpty FutureEnrollments}}
                                                                            <div class='tw-assessment-note alert alert-info'><span class='text-danger' style='color: red; font-weight: bold'><i class='icon-exclamation-triangle bigger-130' style='color: red !important'></i> ADVISORY:</span> This student is enrolled in the future term(s) listed below. It is <em>highly</em> advisable to go unenroll this student from any future enrollment(s), otherwise the student will appear on school lists (e.g., directories) in the future term(s).</div>
                                                                        {{/notEmpty}}
                                                                        <ul>
                                                                        {{#each FutureEnrollments}}
                                                                            <li>{{TermTitle}} - {{ProgramTitle}}</li>
                                                                        {{/each}}
                                                                        </ul>
                                                                    </div>
                                                                </div>
                                                                {{/unless}}
                                                              ";

        /// <summary>
        /// Re-admit panel. It uses the same BadDate switch and SuperTerms/Terms lists as the
        /// graduate and left templates but has no future-enrollment section. Its two blocks take
        /// the full width, so they stack instead of sitting side by side.
        /// </summary>
        [TemplateField]
        public string ReadmitTemplate => @"The student's following academic year and term(s) will have their status set to the admission/re-admission type selected above:<br/>
                                                                {{#if BadDate}}Enter a valid Re-admit Date{{/if}}
                                                                {{#unless BadDate}}
                                                                <div>
                                                                    <div style='float: left; width: 100%; margin-top: 10px;'>
                                                                        <strong>Academic Year:</strong>  {{#empty SuperTerms}}None.{{/empty}}
                                                                        <ul>                                                                        
                                                                        {{#each SuperTerms}}
                                                                            <li>{{Title}}</li>
                                                                        {{/each}}
                                                                        </ul>
                                                                    </div>
                                                                    <div style='float: left; width: 100%;'>
                                                                        <strong>Term(s):</strong>  {{#empty Terms}}None.{{/empty}}
                                                                        <ul>
                                                                        {{#each Terms}}
                                                                            <li>{{Title}} ({{Code}})</li>
                                                                        {{/each}}
                                                                        </ul>
                                                                    </div>
                                                                </div>
                                                                {{/unless}}
                                                              ";

        /// <summary>
        /// Header line for the edit form, filled from StudentTitle, AdmittedProgramTitle and
        /// AdmittedTermTitle. The " to …" and " for …" parts are wrapped in notEmpty, so a missing
        /// program or term drops the whole phrase and leaves "Admitted &lt;student&gt;".
        /// AdjustEditFormItems places it by name.
        /// </summary>
        [TemplateField]
        public string StudentTemplate => @"<div style=""height:30px; font-size:14px"">Admitted <b>{{StudentTitle}}</b>{{#notEmpty AdmittedProgramTitle}} to <b>{{AdmittedProgramTitle}}</b>{{/notEmpty}}{{#notEmpty AdmittedTermTitle}} for <b>{{AdmittedTermTitle}}</b>{{/notEmpty}}</div>";

        /// <summary>
        /// Fixed guidance text with no placeholders, explaining how the Defer Until date and the
        /// future-term enrollment option combine into three deferment cases.
        /// </summary>
        [TemplateField]
        public string DeferredTemplate => @"<h5>Deferment Options:</h5><ol><li>If you are <strong>unsure when the student is returning</strong>, then<br />(A)<em> do not specify a ""Defer Until"" date (leave it blank)</em> and also<br />(B)<em> uncheck the option to ""Enroll this student in a future term.""</em> <br />Instead, just hit the form completion button (depending on the page you're on it may be ""Save and Back,"" ""Set Status,"" or something similar located up at the top of the screen) after you are done. You may change the student's status later when you become aware of his/her return.</li><li>If you <strong>know when the student is returning (e.g., next year) BUT you are uncertain in which term they will enroll (e.g.,  fall or spring)</strong>, then<br />(A)<em> enter a ""Defer Until"" date</em> BUT<br />(B)<em> uncheck the option to ""Enroll this student in a future term.""</em><br />The student will be re-activated on the date you select in the ""Defer Until"" field but will not be enrolled in a term (you can specify this at a later time).</li><li>If you <strong>know when the student is returning (e.g., next year) AND you know in which term they will enroll</strong>, then<br />(A)<em> enter a ""Defer Until"" date</em> AND<br />(B)<em> check the option to ""Enroll this student in a future term.""</em><br />You will be prompted to fill in a few details about the re-enrollment term. The student will be re-activated on the date you select in the ""Defer Until"" field and will be enrolled in the term and program you specify. </li></ol>";

        /// <summary>
        /// Adjusts the generated list form. Column changes apply only when a GridConfiguration is
        /// among the layout items; the data-field and toolbar changes run either way.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            var grid = layout.Items.Find(x => x is GridConfiguration) as GridConfiguration;
            if (grid != null)
            {
                // The status column is inserted before the moves. Each later MoveTo and
                // ChangeWidth works on the column list as left by the step before it, so changing
                // the insert or the order of the moves changes the final column positions.
                grid.ColumnSetup.InsertAt(1, GridColumnConfiguration.Simple("MatriculationStatusTitle", 120));
                grid.ColumnSetup
                    .MoveTo("AdmittedDate", 0)
                    .MoveTo("PersonTitle", 2)
                    .MoveTo("AdmittedTermTitle", 3)
                    .MoveTo("AdmittedProgramTitle", 4)
                    .ChangeWidth("AdmittedDate", 100)
                    .ChangeWidth("PersonTitle", 200)
                    .RemoveBy("IncludeInRankings");
            }

            // SearchName is added as a data field only, not as a visible column.
            layout.DataFields.Add("SearchName");
            // The toolbar's New action is removed from the grid.
            layout.TopToolbar
                .RemoveBy("New");
            // These names must match the grid-side transcript link properties above. The FromEdit
            // names are kept for the edit form.
            var transcripts = new List<string>
            {
                "ViewTranscript",
                "ViewTranscriptWeighted",
                "ViewSummaryTranscript",
                "ViewSummaryTranscriptWeighted",
            };
            var bridge = CommonReportHelper.GetReportBridgeObject();
            // Same test as ViewCustomTranscript's type override. The custom transcript is offered,
            // first in the group, only when a client-specific report type exists, even though the
            // link itself would fall back to TranscriptsReport.
            if (bridge != null && bridge.ClientSpecificTranscript != null)
            {
                transcripts.InsertAt(0, "ViewCustomTranscript");
            }

            // The grouped Transcripts menu goes immediately before the Delete action, found by
            // PropertyName.
            layout
                .TopToolbar
                .InsertBefore(item => item.PropertyName == "Delete", ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Transcripts", "tw-icon-calculator"), transcripts.ToArray()));

            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ExportAdmissions"));
            // Supplies the value behind the MatriculationStatusTitle column inserted above.
            layout.DataFields.Add("MatriculationStatusTitle");

            // Runs last so the cleanup sees every insert and removal made above. Its result
            // replaces the toolbar list rather than changing it in place.
            layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
            return layout;
        }

        /// <summary>
        /// Together with GridInitialSortProperty, the grid first opens sorted by AdmittedDate with
        /// the newest admissions first.
        /// </summary>
        public override Common.Lib.Linq.SortDirection GridInitialSortDirection => Common.Lib.Linq.SortDirection.descending;
        public override string GridInitialSortProperty => "AdmittedDate";

        /// <summary>
        /// Uses the base edit state but marks it as operating on AdmissionDetail as well as the
        /// admission.
        /// </summary>
        public override StateConfiguration Edit
        {
            get
            {
                var config = base.Edit;
                config.OperatingOnTypes = new List<Type> { typeof(AdmissionDetail) };
                // The original method is copied into a local before Method is reassigned. If the
                // lambda read config.Method instead, it would get the lambda itself and call
                // itself without end.
                var method = config.Method;
                config.Method = MethodConfiguration.LambdaMethod(p => method.Invoke(p));
                return config;
            }
        }

        /// <summary>
        /// Reshapes the generated edit fields. The first field is replaced by a 30-pixel-high row,
        /// so the list must not be empty: List.RemoveAt(0) throws ArgumentOutOfRangeException on an
        /// empty list.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            Fields.RemoveAt(0);
            // The header row splits evenly (flex 6 and 6) between StudentTemplate and this view's
            // STATUS subview.
            Fields.Insert(0, ContainerConfiguration.Horizontal(
                SizeConfiguration.Anchor95AndHeight(30),
                new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("StudentTemplate").Flex(6),
                    SubviewConfiguration.Simple("null", typeof(AdmissionView), "STATUS").WithSize(SizeConfiguration.FlexValue(6)),
                }
            ));
            // These three fields are removed by name from the edit form.
            Fields.RemoveBy("MatriculationStatusID");
            Fields.RemoveBy("NewChoice");
            Fields.RemoveBy("DeferredNote");
            // When the form has no tab container, the tab reordering and subview changes below are
            // skipped.
            var tabs = Fields.GetFirstTabs();
            if (tabs != null)
            {
                // Puts the enrollment, admission-detail and note tabs in that order, as
                // GetReorderedTabs arranges them.
                tabs.Items = tabs.Items.GetReorderedTabs(typeof(EnrollmentView), typeof(AdmissionDetailView), typeof(NoteView));

                // The Admission Logs LIST subview is inserted first and the FORADMISSION log
                // subview is removed after. The removal matches only the FORADMISSION command, so
                // the new LIST tab at index 1 stays.
                tabs.Items.InsertAt(1, SubviewConfiguration.Simple("Admission Logs", typeof(AdmissionLogView), "LIST"));
                tabs.Items.RemoveBy(x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(AdmissionLogView) && (x as SubviewConfiguration).StateCommand == "FORADMISSION");

                // The inquiry subview opened with FORADMISSION is removed from the tabs.
                tabs.Items.RemoveBy(x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(InquiryView) && (x as SubviewConfiguration).StateCommand == "FORADMISSION");
            }

            return Fields;
        }

        /// <summary>
        /// Adds CurrentlyLeft and the student, inquiry and lead IDs to the edit form's data.
        /// EditForm's EditLead button reads LeadID through its data-awareness rule.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields
                .AddTo("CurrentlyLeft")
                .AddTo("StudentID")
                .AddTo("InquiryID")
                .AddTo("LeadID")
                ;
        }

        /// <summary>
        /// Builds on the base edit form: focus goes to TranscriptNotes, the size is fixed at 1000
        /// by 700, and student, lead and transcript actions are added.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                var config = base.EditForm;
                config.FocusPropertyName = "TranscriptNotes";
                config.Size = SizeConfiguration.Box(1000, 700);
                // EditStudent must be inserted first, because the next step finds its position by
                // looking for EditStudent. The resulting order is EditLead, EditStudent, Close.
                config.TopToolbar.InsertBefore(item => item.PropertyName == "Close", ToolbarItemConfiguration.Action("EditStudent").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()));
                // EditLead changes with the data: it is tied to LeadID not equalling the string
                // "null", so the lead button follows whether the admission has a lead.
                config.TopToolbar.InsertBefore(item => item.PropertyName == "EditStudent", ToolbarItemConfiguration.Action("EditLead").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()).WithDataAwareness(new DataAwareChangeConfiguration
                {
                    PropertyName = "LeadID",
                    Value = "null",
                    Type = DataAwareChangeTypeEnum.DoesNotEqual,
                }));

                // Makes the form track data changes so data-aware rules such as the one on
                // EditLead can respond.
                config.ListenForDataChanges = true;

                // Uses the FromEdit links so the reports auto-select the record being edited
                // instead of the grid's RequiredAndEnableOn rule.
                var transcripts = new List<string>
                {
                    "ViewTranscriptFromEdit",
                    "ViewTranscriptWeightedFromEdit",
                    "ViewSummaryTranscriptFromEdit",
                    "ViewSummaryTranscriptWeightedFromEdit",
                };
                var bridge = CommonReportHelper.GetReportBridgeObject();
                // Same bridge test as in AdjustGridForm, so the custom transcript shows in both
                // toolbars or in neither.
                if (bridge != null && bridge.ClientSpecificTranscript != null)
                {
                    transcripts.InsertAt(0, "ViewCustomTranscriptFromEdit");
                }

                // Unlike the grid, the edit toolbar gets the Transcripts group appended at the end
                // rather than placed before a named action.
                config
                .TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Transcripts", "tw-icon-calculator"), transcripts.ToArray()));
                return config;
            }
        }

        /// <summary>
        /// New records are created by calling NewFull on Admission.App, named as a string, so
        /// renaming that method breaks this link.
        /// </summary>
        public override Common.Admin.Views.MethodConfiguration NewMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(Admission.App), "NewFull");

        /// <summary>
        /// The new form uses a label width of 120 and puts the cursor on StudentID.
        /// </summary>
        public override int NewFormLabelWidth => 120;

        public override string NewFormFocusPropertyName => "StudentID";
    }
}
