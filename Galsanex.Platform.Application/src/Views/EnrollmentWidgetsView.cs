/*
 * Builds three dashboard widgets: enrollment counts per program, outstanding multi-part forms by
 * batch, and outstanding contracts. Each widget has two states. The selection state fills default
 * filter values from client settings when it runs. The grid state reads those values back from its
 * parameters and queries EnrollmentWidgets.App for the rows. Each widget form shows the filter
 * fields and a Refresh button, and embeds its grid state as a subview set to react to value
 * changes of the named filter properties. The Commands constants link every state to its layout: a
 * state's LayoutCommand equals the matching form's LayoutCommand.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using LabelConfiguration = Galsanex.Common.Admin.Views.LabelConfiguration;
using System.Linq;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Charts;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The properties below are data fields bound by name. The strings in each form's DataFields
    /// list, the property names of the anonymous objects the selection lambdas return, and the
    /// parameter keys the grid lambdas read must all spell these names exactly. Renaming a property
    /// without updating those strings breaks the binding without any compile error.
    /// </summary>
    public class EnrollmentWidgetsView : ViewConfiguration
    {

        /// <summary>
        /// Academic year filter shared by the enrollment counts widget and the contracts widget.
        /// The counts selection fills it from the current super term. The contracts selection
        /// prefers the contract-specific default and falls back to the current super term.
        /// </summary>
        [DataField,
        PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), DisableFinder = true),
        NiceName("Academic Year")]
        public Guid? SuperTermID { get; set; }
        [DataField,
        PicklistField(PicklistName = typeof(FutureSuperTermsPickList), DisableFinder = true),
        NiceName("Academic Year")]
        public Guid? FutureSuperTermID { get; set; }
        /// <summary>
        /// When this is left empty, the counts grid runs its whole-academic-year query instead of
        /// the per-term query. The selection lambda clears it whenever the configured default term
        /// is not part of the current academic year.
        /// </summary>
        [DataField,
        PicklistField(PicklistName = typeof(TermsInCurrentSuperTermPickList), DisableFinder = true),
        NiceName("Term")]
        public Guid? TermID { get; set; }
        /// <summary>
        /// Chosen form for the outstanding forms widget. Its default comes from a client setting.
        /// The grid state reads it with Guid.Empty as the fallback, so the grid query always
        /// receives a Guid? that has a value.
        /// </summary>
        [DataField,
        PicklistField(PicklistName = typeof(MultiPartFormsAnyWithRequestPickList), DisableFinder = true),
        NiceName("MPF Form")]
        public Guid? MultiPartFormID { get; set; }
        [DataField,
        PicklistField(PicklistName = typeof(MultiPartFormsForContractsPickList), Mode = PicklistMode.DisplayOnly),
        DoNotEncode,
        NiceName("Contract Form")]
        public Guid? ContractMultiPartFormID { get; set; }
        /// <summary>
        /// Number of days past the due date to look back over. The MPF selection fills it from a
        /// client setting clamped at zero. The MPF grid falls back to 30 when the parameter is
        /// absent.
        /// </summary>
        [DataField]
        public int ExpirationDays { get; set; }
        [DataField]
        public List<PieChartData> PieChartData { get; set; }
        [DataField]
        public string[] Categories { get; set; }
        [DataField]
        public string SuperTermTitle { get; set; }
        [DataField]
        public Guid ChartID { get; set; }
        [DataField]
        public string ChartTitle { get; set; }
        [DataField]
        public int ChartWidth { get; set; }
        [DataField]
        public int ChartHeight { get; set; }
        [DataField]
        public int ChartTooltipFontSize { get; set; }
        [DataField]
        public Guid ShowLegend { get; set; }
        [DataField,
        DoNotEncode]
        public string GridDisplayHtml { get; set; }
        /// <summary>
        /// New-or-reenrollment filter for the contracts widget. The selection defaults it to "Both"
        /// when the client setting is null or empty. The grid passes it through as read, with "" as
        /// the fallback.
        /// </summary>
        [DataField,
        PicklistField(PicklistName = typeof(NewOrReenrollmentLeadsPickList), DisableFinder = true)]
        public string EnrollmentType { get; set; }
        [DataField]
        public List<OutstandingFormsItem> OutstandingFormsData { get; set; }
        /// <summary>
        /// Optional program group for the contracts widget. It may stay null, and the grid passes
        /// it to the query unchanged, null included.
        /// </summary>
        [DataField,
        PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), DisableFinder = true),
        NiceName("Program Group")]
        public Guid? ProgramGroupID { get; set; }


        /// <summary>
        /// Selection state for the enrollment counts widget. Its lambda ignores its parameter and
        /// only produces the initial SuperTermID and TermID for EnrollmentCountsWidgetForm. The
        /// form then hands them to the counts grid subview.
        /// </summary>
        public StateConfiguration EnrollmentTermSelection
        {
            get
            {
                return new StateConfiguration
                {
                    Command = Commands.ENROLLMENTCOUNTSWIDGET.ToString(),
                    LayoutCommand = Commands.ENROLLMENTCOUNTSWIDGETFORM.ToString(),
                    SecureWith = new ViewSecurity(typeof (Student), ViewSecurity.VIEW),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.Normal
                    },
                    Method = MethodConfiguration.LambdaMethod(x =>
                           {
                               // Both settings are read on every call, so a settings change shows
                               // up the next time the widget loads, with no cached copy to
                               // refresh.
                               Guid? superTermID = Platform.Application.ClientSettings.CurrentSuperTerm.GetValue();
                               Guid? termID = Platform.Application.ClientSettings.DefaultTermForEnrollmentCountsWidget.GetValue();
                               // With no current academic year there is nothing to check the
                               // default term against. termList stays null, foundTerm stays false,
                               // and TermID ends up null.
                               var termList = superTermID.HasValue ? Term.App.GetBySuperTermID(superTermID.Value).ToList() : null;
                               var foundTerm = false;
                               // Keeps the default term only if it belongs to the current academic
                               // year. Example: the setting names a term from last year's academic
                               // year. That term is not in termList, so foundTerm stays false and
                               // TermID is cleared. The grid then shows counts for the whole
                               // current year instead of an empty result for an unrelated term.
                               if (termList != null)
                               {
                                   // The loop has no early exit. A match anywhere in the list sets
                                   // the flag, and later terms cannot reset it, so order and
                                   // duplicates do not change the outcome.
                                   foreach (var term in termList)
                                   {
                                       if (termID == term.TermID)
                                           foundTerm = true;
                                   }
                               }
                               if (!foundTerm)
                                   termID = null;

                               // The property names must match the SuperTermID and TermID data
                               // fields listed by EnrollmentCountsWidgetForm.
                               return new { SuperTermID = superTermID, TermID = termID };
                               
                           })
                };
            }
        }


        /// <summary>
        /// Grid state behind the counts subview. Its lambda receives the widget's filter values as
        /// parameters p and returns one EnrollmentCountsItem per row. The rows' property names must
        /// match the DataFields of EnrollmentCountsPerProgramGridForm.
        /// </summary>
        public StateConfiguration EnrollmentCountsPerProgramGrid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = Commands.ENROLLMENTCOUNTSPERPROGRAMGRID.ToString(),
                    LayoutCommand = Commands.ENROLLMENTCOUNTSPERPROGRAMGRIDFORM.ToString(),
                    SecureWith = new ViewSecurity(typeof (Student), ViewSecurity.VIEW),
                    OperatingOnTypes = new List<Type> { typeof(Enrollment) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Guid.Empty stands in for an absent TermID, which selects the
                        // per-academic-year branch below.
                        var termID = p.GetValueOr("TermID", Guid.Empty);
                        var superTermID = p.GetValueOr("SuperTermID", Guid.Empty);

                        List<EnrollmentCountsItem> dataItems = null;
                        // Picks the query by how specific the filter is. Example: TermID absent
                        // and SuperTermID set gives GetEnrollmentsBySuperTerm over the whole year.
                        // A TermID of any non-empty value gives GetEnrollmentsByTerm, and
                        // SuperTermID is then not used. If both are absent, the super-term query
                        // is called with Guid.Empty.
                        if (termID == Guid.Empty)
                            dataItems = EnrollmentWidgets.App.GetEnrollmentsBySuperTerm(superTermID).ToList();
                        else
                            dataItems = EnrollmentWidgets.App.GetEnrollmentsByTerm(termID).ToList();

                        // Both branches materialize the query with ToList before returning it, so
                        // the rows are fetched inside this lambda rather than when the grid reads
                        // them.
                        return dataItems;
                    }),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.Normal
                    }
                };
            }
        }

        /// <summary>
        /// Selection state for the outstanding MPF forms widget. It supplies the default form, the
        /// look-back days, and the due date string for OutstandingMPFFormsWidgetForm.
        /// </summary>
        public StateConfiguration OutstandingMPFFormsSelection
        {
            get
            {
                return new StateConfiguration
                {
                    Command = Commands.OUTSTANDINGMPFFORMSWIDGET.ToString(),
                    LayoutCommand = Commands.OUTSTANDINGMPFFORMSWIDGETFORM.ToString(),
                    SecureWith = new ViewSecurity(typeof(Enrollment), ViewSecurity.VIEW),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.Normal
                    },
                    Method = MethodConfiguration.LambdaMethod(x =>
                    {
                        // May be null when no default form is configured. The MPF grid then reads
                        // the form id with Guid.Empty as its fallback.
                        Guid? mpfID = Platform.Application.ClientSettings.DefaultMultiPartFormIDForOutstandingFormsWidget.GetValue();
                        // Negative settings are clamped to zero before the value is converted to
                        // double for AddDays. Example: a setting of -5 gives 0, and 14 gives 14.0.
                        // The setting is read twice, once for the test and once for the value.
                        double expirationDays = Convert.ToDouble(Platform.Application.ClientSettings.NumberOfDaysAfterDueDateToHideMPFForm.GetValue() >= 0 ? Platform.Application.ClientSettings.NumberOfDaysAfterDueDateToHideMPFForm.GetValue() : 0);
                        // Counts back from today's date, not from the current time. Example: with
                        // 14 days, DueDate is the date two weeks before today. ToShortDateString
                        // formats it with the current culture's short date pattern.
                        var dueDate = DateTime.Today.AddDays(-expirationDays).ToShortDateString();

                        // ExpirationDays is returned here as a double, while the data field and
                        // the grid's fallback of 30 are int.
                        return new { MultiPartFormID = mpfID, DueDate = dueDate, ExpirationDays = expirationDays };
                    })
                };
            }
        }
        /// <summary>
        /// Grid state behind the MPF subview. It turns the selected form and day window into one
        /// OutstandingFormsItem per row for OutstandingMPFFormsGridForm.
        /// </summary>
        public StateConfiguration OutstandingMPFFormsGrid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = Commands.OUTSTANDINGMPFFORMSGRID.ToString(),
                    LayoutCommand = Commands.OUTSTANDINGMPFFORMSGRIDFORM.ToString(),
                    SecureWith = new ViewSecurity(typeof (Student), ViewSecurity.VIEW),
                    OperatingOnTypes = new List<Type> { typeof(Enrollment) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The Guid? wrapper always has a value, either the parameter or
                        // Guid.Empty, so the query never receives null from here.
                        Guid? selectedMPFID = new Guid?(p.GetValueOr("MultiPartFormID", Guid.Empty));
                        // 30 days is the window used when the parameter is absent. The selection
                        // state normally supplies the clamped client setting instead.
                        var selectedExpirationDays = p.GetValueOr("ExpirationDays", 30);

                        List<OutstandingFormsItem> dataItems = null;
                        // dataItems is assigned right away. Unlike the contracts grid, this state
                        // always runs its query, even for Guid.Empty.
                        dataItems = EnrollmentWidgets.App.OutstandingMPFFormsDataByForm(selectedMPFID, selectedExpirationDays).ToList();

                        return dataItems;
                    }),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.Normal
                    }
                };
            }
        }

        /// <summary>
        /// Selection state for the outstanding contracts widget. It supplies the academic year,
        /// program group, and enrollment type defaults for OutstandingContractFormsWidgetForm.
        /// </summary>
        public StateConfiguration OutstandingContractFormSelection
        {
            get
            {
                return new StateConfiguration
                {
                    Command = Commands.OUTSTANDINGCONTRACTFORMSWIDGET.ToString(),
                    LayoutCommand = Commands.OUTSTANDINGCONTRACTFORMSWIDGETFORM.ToString(),
                    SecureWith = new ViewSecurity(typeof(LeadContract), ViewSecurity.VIEW),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.Normal
                    },
                    Method = MethodConfiguration.LambdaMethod(x =>
                    {
                        // The contract-specific default academic year wins. The current academic
                        // year is used only when that default is null, and SuperTermID can still
                        // be null if both settings are empty.
                        Guid? superTermID = Platform.Application.ClientSettings.DefaultContractFormsSuperTermID.GetValue() ?? Platform.Application.ClientSettings.CurrentSuperTerm.GetValue();
                        Guid? programGroupID = Platform.Application.ClientSettings.DefaultOutstandingContractsFormProgramGroupID.GetValue();
                        // Any null or empty setting becomes "Both". A non-empty value passes
                        // through unchanged and is read twice.
                        string enrollmentType = !string.IsNullOrEmpty(Platform.Application.ClientSettings.DefaultNewOrReenrollmentForContracts.GetValue()) ? Platform.Application.ClientSettings.DefaultNewOrReenrollmentForContracts.GetValue() : "Both";

                        // The property names must match the SuperTermID, ProgramGroupID and
                        // EnrollmentType data fields of the contracts widget form.
                        return new { SuperTermID = superTermID, ProgramGroupID = programGroupID, EnrollmentType = enrollmentType };
                    })
                };
            }
        }
        /// <summary>
        /// Grid state behind the contracts subview. It produces one OutstandingFormsItem per
        /// program row for OutstandingContractFormsGridForm.
        /// </summary>
        public StateConfiguration OutstandingContractFormsGrid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = Commands.OUTSTANDINGCONTRACTFORMSGRID.ToString(),
                    LayoutCommand = Commands.OUTSTANDINGCONTRACTFORMSGRIDFORM.ToString(),
                    SecureWith = new ViewSecurity(typeof(LeadContract), ViewSecurity.VIEW),
                    OperatingOnTypes = new List<Type> { typeof(Enrollment) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Nullable reads keep "not chosen" distinct from any id, unlike the
                        // Guid.Empty fallbacks the other two grids use.
                        Guid? selectedSuperTermID = p.GetValueOr<Guid?>("SuperTermID", null);
                        Guid? selectedProgramGroupID = p.GetValueOr<Guid?>("ProgramGroupID", null);
                        string selectedEnrollmentType = p.GetValueOr<string>("EnrollmentType", "");

                        List<OutstandingFormsItem> dataItems = null;
                        // No query runs without an academic year. The lambda then returns null
                        // instead of an empty list. A null program group or an empty enrollment
                        // type does not block the query.
                        if (selectedSuperTermID.HasValue)
                            dataItems = EnrollmentWidgets.App.OutstandingContractFormsDataByForm(selectedSuperTermID, selectedProgramGroupID, selectedEnrollmentType).ToList();
                        return dataItems;
                    }),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.Normal
                    }
                };
            }
        }

        /// <summary>
        /// Row-level link that opens LeadView in its EDIT command. RequiredAndEnableOn ties it to a
        /// selected row.
        /// </summary>
        public ViewLinkConfiguration ViewLead
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("View", "tw-icon-edit"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Link that the MPF widget form shows as a button through the name "ViewSubmittedMPFs". It
        /// is launched as a signal and targets the GRID command of MultiPartFormRequestView.
        /// </summary>
        public ViewLinkConfiguration ViewSubmittedMPFs
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(MultiPartFormRequestView),
                    Command = "GRID",
                    Launch = LaunchConfiguration.Signal,
                    Label = LabelConfiguration.TextOnly("Go to Pending Forms")
                };
            }
        }

        /// <summary>
        /// Same pattern as ViewSubmittedMPFs. The contracts widget form uses it through the name
        /// "ViewSubmittedContracts" to reach the GRID command of LeadContractView.
        /// </summary>
        public ViewLinkConfiguration ViewSubmittedContracts
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadContractView),
                    Command = "GRID",
                    Launch = LaunchConfiguration.Signal,
                    Label = LabelConfiguration.TextOnly("Go to Pending Contracts")
                };
            }
        }

        /// <summary>
        /// Standard close action from ActionLibrary, labelled with the Strings constants.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close(Strings.Close, Strings.Cancel);
            }
        }
        /// <summary>
        /// Refresh action with command "REFRESH" and Refresh set. The widget forms place their
        /// refresh buttons through Commands.Refresh, which holds "Refresh".
        /// </summary>
        public ActionConfiguration Refresh
        {
            get
            {
                return new ActionConfiguration {
                    Command = "REFRESH",
                    Refresh = true,
                    Label = LabelConfiguration.TextAndIcon("Refresh", "tw-dashboard-refresh icon-refresh")
                };
            }
        }

        /// <summary>
        /// Layout for the counts widget. The term picker and the refresh button share one
        /// horizontal row, with the counts grid subview below them.
        /// </summary>
        public LayoutConfiguration EnrollmentCountsWidgetForm
        {
            get
            {
                // SuperTermID is listed although no visible field shows it. The counts grid lambda
                // needs that value whenever TermID is empty.
                return new FormConfiguration
                {
                    LayoutCommand = Commands.ENROLLMENTCOUNTSWIDGETFORM.ToString(),
                    DataFields = new List<string>
                    {
                        "SuperTermID",
                        "TermID"
                    },
                    IgnoreDirty = true,
                    CssClass =
                        "tw-grid-format-entire-widget-outermost-container tw-enrollment-counts-widget-outermost-container tw-dashboard-widget-outermost-container",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            // The label text carries raw HTML for the icon, so it is rendered as
                            // markup rather than plain text.
                            Label = LabelConfiguration.TextOnly("<i class='icon-users'></i> Enrollment Counts for Current Academic Year"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                               new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal()
                               {
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("TermID")
                                    }).WithCssClass("col-lg-6 col-md-10 col-xs-10").WithHideLabels(),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Button(Commands.Refresh)
                                    }).WithCssClass("col-lg-6 col-md-2 col-xs-2")
                               }),

                                SubviewConfiguration.Simple("null", typeof(EnrollmentWidgetsView), Commands.ENROLLMENTCOUNTSPERPROGRAMGRID.ToString())
                                    .WithDataAwareness(new DataAwareChangeConfiguration
                                    {
                                        PropertyName = "TermID",
                                        Type = DataAwareChangeTypeEnum.Value
                                    })
                                    .WithCssClass("tw-dashboard-piechart-actual-chart-container-outer-wrapper")
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Grid layout for the counts rows. Its DataFields must match the EnrollmentCountsItem
        /// property names returned by the grid state.
        /// </summary>
        public LayoutConfiguration EnrollmentCountsPerProgramGridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = Commands.ENROLLMENTCOUNTSPERPROGRAMGRIDFORM.ToString(),
                    IgnoreDirty = true,
                    DataFields = new List<string>
                    {
                        "SuperTermID",
                        "TermID",
                        "ProgramDisplayTitle",
                        "TermDisplayTitle",
                        "EnrollmentCount",
                        "ClassMaxSize",
                        "ClassIdealSize",
                        "EnrolledLeftCount"
                    },
                    ListenForDataChanges = true,
                    EmptyDatasetText = "There are no enrollments yet for this selection OR you haven't set a current Academic Year in System > Settings > Client Settings > Academic Year & Term Settings.",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Rows are display-only: select-all and checkmarks are turned off. The
                            // numbers passed to each column are their width values, so the program
                            // column is the widest at 50.
                            DontAllowSelectAll = true,
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("ProgramDisplayTitle", 50, Strings.Program),
                                GridColumnConfiguration.Simple("TermDisplayTitle", 30, Strings.Term),
                                GridColumnConfiguration.Simple("EnrollmentCount", 25, Strings.Enrolled),
                                GridColumnConfiguration.Simple("EnrolledLeftCount", 25, Strings.Attritions),
                                GridColumnConfiguration.Simple("ClassIdealSize", 15, Strings.Ideal),
                                GridColumnConfiguration.Simple("ClassMaxSize", 15, Strings.Max)
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Layout for the MPF widget. The form picker and the days field share one row with the
        /// refresh button. A link button to pending forms comes next, then the batch grid subview,
        /// which reacts to changes of both MultiPartFormID and ExpirationDays.
        /// </summary>
        public LayoutConfiguration OutstandingMPFFormsWidgetForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = Commands.OUTSTANDINGMPFFORMSWIDGETFORM.ToString(),
                    DataFields = new List<string>
                    {
                        "MultiPartFormID",
                        "ViewSubmittedMPFs",
                        "ExpirationDays",
                        "DueDate"
                    },
                    IgnoreDirty = true,
                    CssClass =
                        "tw-grid-format-entire-widget-outermost-container tw-enrollment-counts-widget-outermost-container tw-dashboard-widget-outermost-container",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            // The label contains raw HTML for the icon, like the other widget
                            // titles.
                            Label = LabelConfiguration.TextOnly("<i class='icon-file-text'></i> Outstanding MPF Forms By Batch"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                               new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal()
                               {
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("MultiPartFormID").WithCssClass("col-lg-6 col-md-6 col-xs-12 tw-select-outstanding-mpf-form"),
                                        FieldConfiguration.Auto("ExpirationDays").WithCssClass("col-lg-6 col-md-6 col-xs-12 tw-days-since-due")
                                    }).WithCssClass("col-lg-10 col-md-10 col-xs-10").WithHideLabels(),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Button(Commands.Refresh)
                                    }).WithCssClass("col-lg-2 col-md-2 col-xs-2")
                               }),

                               ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Button("ViewSubmittedMPFs").WithCssClass("tw-simple-link-button tw-make-viewlink-nice-and-right-align tw-float-image-right tw-overdue-forms-description-right")
                                    }),
                               SubviewConfiguration.Simple("null", typeof(EnrollmentWidgetsView), Commands.OUTSTANDINGMPFFORMSGRID.ToString())
                                    .WithDataAwareness(new DataAwareChangeConfiguration
                                    {
                                        PropertyName = "MultiPartFormID, ExpirationDays",
                                        Type = DataAwareChangeTypeEnum.Value
                                    })
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Grid layout for the MPF batch rows. FormDueDateString is shown as text, so its format is
        /// whatever the row data supplies.
        /// </summary>
        public LayoutConfiguration OutstandingMPFFormsGridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = Commands.OUTSTANDINGMPFFORMSGRIDFORM.ToString(),
                    IgnoreDirty = true,
                    DataFields = new List<string>
                    {
                        "MultiPartFormTitle",
                        "MultiPartFormRequestBatchTitle",
                        "IsRequired",
                        "FormsSentCount",
                        "FormsNotStartedCount",
                        "FormsStartedCount",
                        "FormsNotCompletedCount",
                        "FormsCompletedCount",
                        "FormDueDateString"
                    },
                    ListenForDataChanges = true,
                    EmptyDatasetText = "There are no outstanding forms.",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Read-only grid with seven columns. Batch is the widest at 90.
                            // IsRequired and MultiPartFormTitle are listed as data fields but have
                            // no column.
                            DontAllowSelectAll = true,
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("MultiPartFormRequestBatchTitle", 90, "Batch"),
                                GridColumnConfiguration.Simple("FormDueDateString", 40, "Due"),
                                GridColumnConfiguration.Simple("FormsSentCount", 25, "Sent"),
                                GridColumnConfiguration.Simple("FormsNotStartedCount", 30, "Unstarted"),
                                GridColumnConfiguration.Simple("FormsStartedCount", 30, "Started"),
                                GridColumnConfiguration.Simple("FormsNotCompletedCount", 40, "Incomplete"),
                                GridColumnConfiguration.Simple("FormsCompletedCount", 40, "Completed"),
                            }
                        }
                    }
                };
            }
        }


        /// <summary>
        /// Layout for the contracts widget. Academic year, program group, and enrollment type share
        /// a row with the refresh button. Next come an explanatory note and a link to pending
        /// contracts, then the grid subview, which reacts to changes of all three filters.
        /// </summary>
        public LayoutConfiguration OutstandingContractFormsWidgetForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = Commands.OUTSTANDINGCONTRACTFORMSWIDGETFORM.ToString(),
                    DataFields = new List<string>
                    {
                        "SuperTermID",
                        "ProgramGroupID",
                        "EnrollmentType",
                        "ViewSubmittedContracts",
                        "DueDate"
                    },
                    IgnoreDirty = true,
                    CssClass =
                        "tw-grid-format-entire-widget-outermost-container tw-enrollment-counts-widget-outermost-container tw-dashboard-widget-outermost-container",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            // The label contains raw HTML for the icon, like the other widget
                            // titles.
                            Label = LabelConfiguration.TextOnly("<i class='icon-file-text'></i> Outstanding Contracts"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                               new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal()
                               {
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("SuperTermID").WithCssClass("col-lg-4 col-md-4 col-xs-4"),
                                        FieldConfiguration.Auto("ProgramGroupID").WithCssClass("col-lg-4 col-md-4 col-xs-4"),
                                        FieldConfiguration.Auto("EnrollmentType").WithCssClass("col-lg-4 col-md-4 col-xs-4")
                                    }).WithCssClass("col-lg-10 col-md-10 col-xs-10").WithHideLabels(),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Button(Commands.Refresh)
                                    }).WithCssClass("col-lg-2 col-md-2 col-xs-2")
                               }),

                               ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                   new List<LayoutFieldConfiguration>
                                   {
                                       FieldConfiguration.TemplateField("<span style='font-size: 11px;'>Contracts are considered 'Sent' when they have been released to parents/applicants.<br />Split contracts count as 2 contracts in the counts below.</span>").WithCssClass("tw-make-viewlink-nice-and-left-align tw-overdue-forms-description-left"),
                                       FieldConfiguration.Button("ViewSubmittedContracts").WithCssClass("tw-simple-link-button tw-make-viewlink-nice-and-right-align tw-float-image-right tw-overdue-forms-description-right")
                                   }),
                               SubviewConfiguration.Simple("null", typeof(EnrollmentWidgetsView), Commands.OUTSTANDINGCONTRACTFORMSGRID.ToString())
                                    .WithDataAwareness(new DataAwareChangeConfiguration
                                    {
                                        PropertyName = "SuperTermID, ProgramGroupID, EnrollmentType",
                                        Type = DataAwareChangeTypeEnum.Value
                                    })
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Grid layout for the contract rows, one per program and lead type. EligibleForForm is
        /// headed "Unsent" in the grid.
        /// </summary>
        public LayoutConfiguration OutstandingContractFormsGridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = Commands.OUTSTANDINGCONTRACTFORMSGRIDFORM.ToString(),
                    IgnoreDirty = true,
                    DataFields = new List<string>
                    {
                        "SuperTermID",
                        "FormLeadType",
                        "ProgramTitle",
                        "FormsSentCount",
                        "FormsNotStartedCount",
                        "FormsStartedCount",
                        "FormsNotCompletedCount",
                        "FormsCompletedCount",
                        "EligibleForForm"
                    },
                    ListenForDataChanges = true,
                    EmptyDatasetText = "There are no outstanding forms.",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // The last two column headers embed HTML spans that color incomplete
                            // counts red and completed counts green. Keep the markup intact when
                            // editing them.
                            DontAllowSelectAll = true,
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("ProgramTitle", 90, Strings.Program),
                                GridColumnConfiguration.Simple("FormLeadType", 50, "Type"),
                                GridColumnConfiguration.Simple("EligibleForForm", 30, "Unsent"),
                                GridColumnConfiguration.Simple("FormsSentCount", 30, "Sent"),
                                GridColumnConfiguration.Simple("FormsNotStartedCount", 40, "(Sent) Unstarted"),
                                GridColumnConfiguration.Simple("FormsStartedCount", 40, "(Sent) Started"),
                                GridColumnConfiguration.Simple("FormsNotCompletedCount", 45, "<span style='color: #ff3f34; font-weight: bold'>(Sent) Incomplete</span>"),
                                GridColumnConfiguration.Simple("FormsCompletedCount", 45, "<span style='color: #007F00; font-weight: bold'>(Sent) Completed</span>")
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// The state and layout commands and the action names of the three widgets.
        /// </summary>
        public static class Commands
        {
            /// <summary>
            /// Each value equals its name, and calling ToString on a string constant returns the
            /// same text. Every widget uses four of these: a WIDGET and a GRID state, each paired
            /// with a name ending in FORM. A state finds its layout by matching its LayoutCommand
            /// with the form's LayoutCommand, and each subview names its grid state by the GRID
            /// value.
            /// </summary>
            public const string
                ENROLLMENTCOUNTSPERPROGRAMGRID = "ENROLLMENTCOUNTSPERPROGRAMGRID",
                ENROLLMENTCOUNTSPERPROGRAMGRIDFORM = "ENROLLMENTCOUNTSPERPROGRAMGRIDFORM",
                ENROLLMENTCOUNTSWIDGET = "ENROLLMENTCOUNTSWIDGET",
                ENROLLMENTCOUNTSWIDGETFORM = "ENROLLMENTCOUNTSWIDGETFORM",
                OUTSTANDINGCONTRACTFORMSGRID = "OUTSTANDINGCONTRACTFORMSGRID",
                OUTSTANDINGCONTRACTFORMSGRIDFORM = "OUTSTANDINGCONTRACTFORMSGRIDFORM",
                OUTSTANDINGCONTRACTFORMSWIDGET = "OUTSTANDINGCONTRACTFORMSWIDGET",
                OUTSTANDINGCONTRACTFORMSWIDGETFORM = "OUTSTANDINGCONTRACTFORMSWIDGETFORM",
                OUTSTANDINGMPFFORMSGRID = "OUTSTANDINGMPFFORMSGRID",
                OUTSTANDINGMPFFORMSGRIDFORM = "OUTSTANDINGMPFFORMSGRIDFORM",
                OUTSTANDINGMPFFORMSWIDGET = "OUTSTANDINGMPFFORMSWIDGET",
                OUTSTANDINGMPFFORMSWIDGETFORM = "OUTSTANDINGMPFFORMSWIDGETFORM",
                Refresh = "Refresh";
        }

        /// <summary>
        /// Labels shown on the widgets' buttons and grid columns.
        /// </summary>
        public static class Strings
        {
            /// <summary>
            /// Shared text for the close action and for the counts and contracts grid column
            /// headers. The MPF grid and some contract columns use inline literals instead.
            /// </summary>
            public const string
                Attritions = "Attritions",
                Cancel = "Cancel",
                Close = "Close",
                Enrolled = "Enrolled",
                Ideal = "Ideal",
                Max = "Max",
                Program = "Program",
                Term = "Term";
        }
    }
}
