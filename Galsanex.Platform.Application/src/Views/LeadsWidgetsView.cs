/*
 * Builds the leads and enrollment dashboard widgets as a single view configuration. Each widget
 * pairs a StateConfiguration, whose lambda gathers data, with a LayoutConfiguration whose
 * LayoutCommand string matches the state's. Several widgets use two states. A selection state
 * seeds picklist fields such as EnrollmentSuperTermID, TermID or StalledDays from client settings.
 * Its form embeds a subview that runs a grid or chart state and reruns it whenever the listed
 * fields change. Grid states read those fields back from the parameter bag p through GetValueOr,
 * so a field name, the DataAwareness PropertyName and the GetValueOr key must all agree. Leads,
 * tasks and charts come from the App services, and ordering, sizes and default years come from
 * ClientSettingBase values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Data.Linq;
using System.Transactions;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Charts;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using DevExpress.XtraReports.UI;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Every [DataField] property below is a named value shared by the states and forms. Selection
    /// states return anonymous objects whose property names match these fields, and the forms list
    /// the same names in DataFields. Renaming a property therefore means renaming the matching
    /// strings in the lambdas, in the DataFields lists and in the DataAwareness PropertyName
    /// values.
    /// </summary>
    [Serializable]
    public class LeadsWidgetsView : ViewConfiguration
    {
        /// <summary>
        /// Set by the selection states from the EnrollmentYearForLeadsWidgets client setting, then
        /// read back as "EnrollmentSuperTermID" by the pie chart, enrollment count, stalled, issues
        /// and funnel states. Those states read a missing value as Guid.Empty or null. Depending on
        /// the state, they then return null, fall back to another year, or pass the empty ID on
        /// unchanged.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), DisableFinder = true)]
        [NiceName("Enrollment Academic Year (i.e., usually the upcoming AY)")]
        public Guid? EnrollmentSuperTermID { get; set; }

        [DataField]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), DisableFinder = true)]
        [NiceName("Current Academic Year")]
        public Guid? CurrentSuperTermID { get; set; }

        [DataField]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), DisableFinder = true)]
        [NiceName("Previous Academic Year")]
        public Guid? PreviousSuperTermID { get; set; }
        
        /// <summary>
        /// The picklist is limited by TermsInCurrentSuperTermPickList. The enrollment count
        /// selection states seed it with the WorkingTerm setting only when that term belongs to the
        /// CurrentSuperTerm year. Both count grids return null while it is empty.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(TermsInCurrentSuperTermPickList), DisableFinder = true)]
        [NiceName("Term")]
        public Guid? TermID { get; set; }

        /// <summary>
        /// Optional filter for the stalled leads grid. Null or Guid.Empty keeps leads of every
        /// program; any other value keeps only leads whose ProgramID equals it.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), DisableFinder = true)]
        [NiceName("Program")]
        public Guid? ProgramID { get; set; }

        /// <summary>
        /// Filled by LeadsTerminalStatusesPieChart from LeadsWidgets.App.GetLeadsTerminalStatuses
        /// and drawn by the pie chart field together with "Categories".
        /// </summary>
        [DataField]
        public List<PieChartData> PieChartData { get; set; }

        [DataField]
        public List<EnrollmentCountsItem> EnrollmentCountData { get; set; }

        /// <summary>
        /// Inserted into the box labels through {{EnrollmentSuperTermTitle}}. The selection states
        /// put either the year's title here or an instruction text when no enrollment year is
        /// configured.
        /// </summary>
        [DataField]
        public string EnrollmentSuperTermTitle { get; set; }

        [DataField]
        public string CurrentSuperTermTitle { get; set; }

        [DataField]
        public string PreviousSuperTermTitle { get; set; }

        /// <summary>
        /// Filled from the per-slot client setting by the custom report states. The View Data
        /// button passes it on as "ChartID", which ViewTabledData requires.
        /// </summary>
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

        /// <summary>
        /// Holds the chart grid markup from GetFullWithGridForDisplay, rendered through the
        /// {{GridDisplayHtml}} template. [DoNotEncode] keeps it as markup rather than showing the
        /// tags as text.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string GridDisplayHtml { get; set; }

        /// <summary>
        /// Per-phase funnel rows from GetEnrollmentFunnelItemsBySuperTerm. The funnel form's inline
        /// list repeats LeadEnrollmentFunnelTemplate once for each item.
        /// </summary>
        [DataField]
        public List<LeadEnrollmentFunnelItem> LeadEnrollmentFunnelItems { get; set; }

        /// <summary>
        /// The counts and percentages from here down to LeadsNumberOfAccepted are filled by
        /// LeadEnrollmentFunnelData from the first funnel item only, then shown by the totals
        /// template.
        /// </summary>
        [DataField]
        public int? LeadWaitlistCount { get; set; }

        [DataField]
        public int? LeadOnHoldCount { get; set; }

        [DataField]
        public int? TotalLeadsCount { get; set; }

        [DataField]
        public int? LeadsNumberOfFailedAfterAcceptance { get; set; }

        /// <summary>
        /// Percentages travel as preformatted strings. When they are absent, the totals state shows
        /// "N/A%" in their place.
        /// </summary>
        [DataField]
        public string LeadsPercentOfFailedAfterAcceptance { get; set; }

        [DataField]
        public int? LeadsNumberOfDeferredAfterAcceptance { get; set; }

        [DataField]
        public string LeadsPercentOfDeferredAfterAcceptance { get; set; }

        [DataField]
        public int? LeadsNumberOfEnrolledAfterAcceptance { get; set; }

        [DataField]
        public string LeadsPercentOfEnrolledAfterAcceptance { get; set; }

        [DataField]
        public string LeadsPercentOfEnrolledOfAllLeads { get; set; }

        [DataField]
        public int? LeadsNumberOfAccepted { get; set; }

        /// <summary>
        /// Narrows the terminal status pie chart. Its selection state starts it at "New Leads
        /// Only", and the pie chart state passes an empty string when it is missing.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(NewOrReenrollmentLeadsPickList), DisableFinder = true)]
        [NiceName("Lead Type")]
        public string LeadType { get; set; }

        /// <summary>
        /// Days without activity before a lead counts as stalled. The selection state uses the
        /// NumberOfDaysForStalledLeads setting when it is above zero and 60 otherwise. The grid
        /// also uses 60 when the field is missing.
        /// </summary>
        [DataField]
        public int StalledDays { get; set; }

        /// <summary>
        /// First of four configurable chart slots; the slots differ only in the setting marker
        /// types they read and in their command names. All four share CUSTOMLEADSREPORTWIDGETFORM,
        /// so the returned ChartID and title alone decide what each slot shows.
        /// </summary>
        public StateConfiguration CustomLeadsReportWidget1
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CUSTOMLEADSREPORTWIDGET1",
                    LayoutCommand = "CUSTOMLEADSREPORTWIDGETFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The chart is chosen per slot through the CustomLeadsReportWidget1
                        // setting type. Null means no chart has been picked for this slot.
                        Guid? chartID = ClientSettingBase<Guid?, CustomLeadsReportWidget1>.GetValue();
                        // Default title returned while no chart is configured; the box label shows
                        // this hint and ChartID stays null.
                        string chartTitle = "No campaign selected in client settings.";
                        if (chartID != null)
                        {
                            // Chart.App.Get is reached only with a non-null ID. The label then
                            // shows the chart's own title.
                            chartTitle = Chart.App.Get(chartID.Value).Title;
                        }

                        // Width 400, height 192 and tooltip font size 8 are fixed for every slot,
                        // while the title, ID and legend flag vary per slot. These property names
                        // must match the form's DataFields entries for the values to bind.
                        return new
                        {
                            ChartTitle = chartTitle,
                            ChartID = chartID,
                            ChartWidth = 400,
                            ChartHeight = 192,
                            ChartTooltipFontSize = 8,
                            ShowLegend = ClientSettingBase<bool, ShowLegendForCustomLeadsReportWidget1>.GetValue()
                        };
                    })
                };
            }
        }

        /// <summary>
        /// Same as CustomLeadsReportWidget1 but reads the CustomLeadsReportWidget2 and
        /// ShowLegendForCustomLeadsReportWidget2 settings. A change to the shared sizes has to be
        /// repeated in all four slot states to keep them alike.
        /// </summary>
        public StateConfiguration CustomLeadsReportWidget2
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CUSTOMLEADSREPORTWIDGET2",
                    LayoutCommand = "CUSTOMLEADSREPORTWIDGETFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The slot's own setting type selects the chart; a null result keeps the
                        // placeholder title.
                        Guid? chartID = ClientSettingBase<Guid?, CustomLeadsReportWidget2>.GetValue();
                        string chartTitle = "No campaign selected in client settings.";
                        if (chartID != null)
                        {
                            chartTitle = Chart.App.Get(chartID.Value).Title;
                        }

                        return new
                        {
                            ChartTitle = chartTitle,
                            ChartID = chartID,
                            ChartWidth = 400,
                            ChartHeight = 192,
                            ChartTooltipFontSize = 8,
                            ShowLegend = ClientSettingBase<bool, ShowLegendForCustomLeadsReportWidget2>.GetValue()
                        };
                    })
                };
            }
        }

        /// <summary>
        /// Third chart slot, identical in logic to the first two apart from its setting types and
        /// command name.
        /// </summary>
        public StateConfiguration CustomLeadsReportWidget3
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CUSTOMLEADSREPORTWIDGET3",
                    LayoutCommand = "CUSTOMLEADSREPORTWIDGETFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? chartID = ClientSettingBase<Guid?, CustomLeadsReportWidget3>.GetValue();
                        string chartTitle = "No campaign selected in client settings.";
                        if (chartID != null)
                        {
                            chartTitle = Chart.App.Get(chartID.Value).Title;
                        }

                        return new
                        {
                            ChartTitle = chartTitle,
                            ChartID = chartID,
                            ChartWidth = 400,
                            ChartHeight = 192,
                            ChartTooltipFontSize = 8,
                            ShowLegend = ClientSettingBase<bool, ShowLegendForCustomLeadsReportWidget3>.GetValue()
                        };
                    })
                };
            }
        }

        /// <summary>
        /// Fourth chart slot. Its setting types CustomLeadsReportWidget4 and
        /// ShowLegendForCustomLeadsReportWidget4 are the only difference from the other three.
        /// </summary>
        public StateConfiguration CustomLeadsReportWidget4
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CUSTOMLEADSREPORTWIDGET4",
                    LayoutCommand = "CUSTOMLEADSREPORTWIDGETFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? chartID = ClientSettingBase<Guid?, CustomLeadsReportWidget4>.GetValue();
                        string chartTitle = "No campaign selected in client settings.";
                        if (chartID != null)
                        {
                            chartTitle = Chart.App.Get(chartID.Value).Title;
                        }

                        return new
                        {
                            ChartTitle = chartTitle,
                            ChartID = chartID,
                            ChartWidth = 400,
                            ChartHeight = 192,
                            ChartTooltipFontSize = 8,
                            ShowLegend = ClientSettingBase<bool, ShowLegendForCustomLeadsReportWidget4>.GetValue()
                        };
                    })
                };
            }
        }

        /// <summary>
        /// Opened by the View Data button of a custom chart slot. Selection is required and the
        /// first item is auto-selected. The state reads ChartID from its parameters and returns the
        /// chart with its data grid for the VIEWTABLEDDATAFORM popup.
        /// </summary>
        public StateConfiguration ViewTabledData
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "VIEWTABLEDDATA",
                    LayoutCommand = "VIEWTABLEDDATAFORM",
                    Label = LabelConfiguration.TextOnly("View Data"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Reading ChartID as Guid? with a null default keeps a missing ID apart
                        // from a real one, instead of turning it into Guid.Empty.
                        var chartID = p.GetValueOr<Guid?>("ChartID", null);

                        // Without an ID no chart can be loaded, so the state stops with an
                        // exception rather than opening an empty popup.
                        if (chartID == null) throw new Exception("A ChartID was not provided so I cannot continue!");

                        // GetFullWithGridForDisplay returns the chart including its rendered grid,
                        // which reaches the popup form as GridDisplayHtml.
                        Chart.Full chart = Chart.App.GetFullWithGridForDisplay(chartID.Value);

                        // Wrapped in a one-item list, so the popup binds to the single chart
                        // record.
                        return new List<Object> { chart };
                    })
                };
            }
        }

        /// <summary>
        /// Lists the five newest leads across the CurrentSuperTerm year and the
        /// EnrollmentYearForLeadsWidgets year, merging both years and dropping duplicates.
        /// </summary>
        public StateConfiguration RecentLeadsList
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "RECENTLEADSLIST",
                    LayoutCommand = "RECENTLEADSLISTFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    OperatingOnTypes = new List<Type>() { typeof(Lead) },
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Both years come from client settings rather than from the form, so the
                        // list changes only when those settings or the lead data change.
                        Guid? enrollmentYearIDForWidget = ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue();
                        Guid? currentYearID = ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue();

                        // Returns null only when the enrollment year is unset and the current year
                        // is exactly Guid.Empty. A null current year compares unequal to
                        // Guid.Empty and so continues. With both years unset, the two lists stay
                        // empty and an empty list comes back, which shows EmptyDatasetText.
                        if ((enrollmentYearIDForWidget == null || enrollmentYearIDForWidget == Guid.Empty) && currentYearID == Guid.Empty) { return null; }
                        else 
                        {
                            List<Lead.Full> currentYearLeadsList = new List<Lead.Full>();
                            List<Lead.Full> enrollmentYearLeadsList = new List<Lead.Full>();

                            // Each year is fetched only when it is set; otherwise its list stays
                            // empty, so the Concat below still works.
                            if (currentYearID != null && currentYearID != Guid.Empty)
                            {
                                // Taking five per year before merging still yields the five newest
                                // overall, ties on DateOfLead aside. Any lead in the merged top
                                // five has at most four newer leads in its own year, so it is also
                                // in that year's top five.
                                currentYearLeadsList = Lead.App.GetBySuperTermID(currentYearID.Value).OrderByDescending(X => X.DateOfLead).Take(5).ToList();
                            }
                            if (enrollmentYearIDForWidget != null && enrollmentYearIDForWidget != Guid.Empty)
                            {
                                enrollmentYearLeadsList = Lead.App.GetBySuperTermID(enrollmentYearIDForWidget.Value).OrderByDescending(X => X.DateOfLead).Take(5).ToList();
                            }

                            // Merge trace: the current year gives A, B, C, D, E and the enrollment
                            // year gives C, F, G, H, I. GroupBy on LeadID keeps only the first
                            // copy of C, the current-year one, leaving nine leads. These are
                            // re-sorted by DateOfLead and cut to five.
                            return currentYearLeadsList.Concat(enrollmentYearLeadsList).GroupBy(X => X.LeadID).Select(X => X.First()).OrderByDescending(X => X.DateOfLead).Take(5).ToList();
                        }
                    })
                };
            }
        }

        /// <summary>
        /// Shows the current user's open tasks whose due date lies before today, in the order and
        /// number set by client settings.
        /// </summary>
        public StateConfiguration LeadTasksOverdueList
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LEADTASKSOVERDUELIST",
                    LayoutCommand = "LEADTASKSOVERDUELISTFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    OperatingOnTypes = new List<Type>() { typeof(Lead) },
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        List<Task.Full> taskslist = new List<Task.Full>();

                        // Only the exact value "MostRecentFirst" sorts the latest due dates first;
                        // any other value, or a missing one, sorts the oldest first.
                        if (ClientSettingBase<String, LeadsTasksOverdueWidgetOrder>.GetValue() == "MostRecentFirst")
                        {
                            // DueDateTime < DateTime.Today compares against midnight at the start
                            // of today. A task due earlier today is therefore not overdue and
                            // appears in the due-today list instead.
                            // LeadsTasksOverdueWidgetMaxSize feeds Take, so zero or a negative
                            // value yields no rows.
                            taskslist = Task.App.GetOpenForCurrentUser().OrderByDescending(x => x.DueDateTime).Where(x => (!x.IsClosed && x.DueDateTime < DateTime.Today)).Take(ClientSettingBase<int, LeadsTasksOverdueWidgetMaxSize>.GetValue()).ToList();
                        }
                        else
                        {
                            taskslist = Task.App.GetOpenForCurrentUser().OrderBy(x => x.DueDateTime).Where(x => (!x.IsClosed && x.DueDateTime < DateTime.Today)).Take(ClientSettingBase<int, LeadsTasksOverdueWidgetMaxSize>.GetValue()).ToList();
                        }

                        // Each task is copied into a fresh Task.Full that holds only the grid's
                        // fields, plus DueDateTimeString formatted as yyyy-MM-dd, which the Due
                        // column displays. The copy's other properties keep their defaults.
                        List<Task.Full> newTaskList = new List<Task.Full>();

                        foreach (Task.Full item in taskslist)
                        {
                            newTaskList.Add(new Task.Full
                            {
                                DueDateTime = item.DueDateTime,
                                DueDateTimeString = item.DueDateTime.ToString("yyyy-MM-dd"),
                                Title = item.Title,
                                AssignedUserTitle = item.AssignedUserTitle,
                                ParentTitle = item.ParentTitle,
                                TaskID = item.TaskID
                            });
                        }

                        return newTaskList;
                    })
                };
            }
        }

        /// <summary>
        /// Shows the current user's open tasks due on today's calendar date, ordered and limited by
        /// their own pair of client settings.
        /// </summary>
        public StateConfiguration LeadTasksDueTodayList
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LEADTASKSDUETODAYLIST",
                    LayoutCommand = "LEADTASKSDUETODAYLISTFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    OperatingOnTypes = new List<Type>() { typeof(Lead) },
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        List<Task.Full> taskslist = new List<Task.Full>();

                        // As in the overdue list, any value other than "MostRecentFirst" means
                        // ascending due dates.
                        if (ClientSettingBase<String, LeadsTasksDueTodayWidgetOrder>.GetValue() == "MostRecentFirst")
                        {
                            // Both dates are formatted as yyyyddMM and the strings compared, which
                            // matches tasks whose year, day and month all equal today's; the field
                            // order inside the format does not affect equality. The time of day is
                            // dropped, so a task due today at 23:30 matches and one due tomorrow
                            // at 00:10 does not.
                            taskslist = Task.App.GetOpenForCurrentUser().OrderByDescending(x => x.DueDateTime).Where(x => (!x.IsClosed && x.DueDateTime.ToString("yyyyddMM") == DateTime.Now.ToString("yyyyddMM"))).Take(ClientSettingBase<int, LeadsTasksDueTodayWidgetMaxSize>.GetValue()).ToList();
                        }
                        else
                        {
                            taskslist = Task.App.GetOpenForCurrentUser().OrderBy(x => x.DueDateTime).Where(x => (!x.IsClosed && x.DueDateTime.ToString("yyyyddMM") == DateTime.Now.ToString("yyyyddMM"))).Take(ClientSettingBase<int, LeadsTasksDueTodayWidgetMaxSize>.GetValue()).ToList();
                        }

                        // Same field projection as the overdue list, so both task grid forms bind
                        // to identical DataFields.
                        List<Task.Full> newTaskList = new List<Task.Full>();

                        foreach (Task.Full item in taskslist)
                        {
                            newTaskList.Add(new Task.Full
                            {
                                DueDateTime = item.DueDateTime,
                                DueDateTimeString = item.DueDateTime.ToString("yyyy-MM-dd"),
                                Title = item.Title,
                                AssignedUserTitle = item.AssignedUserTitle,
                                ParentTitle = item.ParentTitle,
                                TaskID = item.TaskID
                            });
                        }

                        return newTaskList;
                    })
                };
            }
        }

        /// <summary>
        /// Seeds the terminal status widget: its picklists start at the enrollment year setting and
        /// at lead type "New Leads Only". The embedded subview then draws the pie chart from those
        /// two values.
        /// </summary>
        public StateConfiguration LeadsTerminalStatusesEnrollmentYearSelection
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LEADSTERMINALSTATUSESWIDGET",
                    LayoutCommand = "LEADSTERMINALSTATUSESWIDGETFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A null setting leaves the year picklist empty, and the pie chart state
                        // then receives Guid.Empty.
                        Guid? enrollmentYearID = ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue();
                        // The starting lead type is fixed here rather than read from a setting.
                        // Changing it in the LeadType picklist refreshes the chart.
                        string leadType = "New Leads Only";

                        return new
                        {
                            EnrollmentSuperTermID = enrollmentYearID,
                            LeadType = leadType
                        };
                    }),
                    
                };
            }
        }

        /// <summary>
        /// Runs inside the pie chart subview, which reruns whenever EnrollmentSuperTermID or
        /// LeadType changes in the parent form.
        /// </summary>
        public StateConfiguration LeadsTerminalStatusesPieChart
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LEADSTERMINALSTATUSESPIECHART",
                    LayoutCommand = "LEADSTERMINALSTATUSESPIECHARTFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        List<PieChartData> pieChartData = null;
                        // A missing year arrives as Guid.Empty and a missing lead type as an empty
                        // string. Both are handed to GetLeadsTerminalStatuses unchanged.
                        Guid superTermID = p.GetValueOr("EnrollmentSuperTermID", Guid.Empty);
                        String leadType = p.GetValueOr("LeadType", "");

                        pieChartData = LeadsWidgets.App.GetLeadsTerminalStatuses(superTermID, leadType);

                        return new
                        {
                            PieChartData = pieChartData
                        };
                    })
                };
            }
        }

        /// <summary>
        /// Seeds the projected enrollment count widget. The year and its title come from the
        /// enrollment year setting; the term comes from the WorkingTerm setting, checked against
        /// the current year's terms.
        /// </summary>
        public StateConfiguration LeadEnrollmentCountsCurrentTermSelection
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "UPCOMINGSTUDENTENROLLMENTCOUNTSWIDGET",
                    LayoutCommand = "UPCOMINGSTUDENTENROLLMENTCOUNTSWIDGETFORM",
                    SecureWith = new ViewSecurity(typeof(Student), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? enrollmentYearID = ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue();
                        Guid? currentYearID = ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue();
                        Guid? workingTermID = ClientSettingBase<Guid?, WorkingTerm>.GetValue();
                        // With no current year set, the term list is empty, which makes the
                        // membership check below fail.
                        List<Term.Full> termsInSuperTerm = currentYearID != null ? Term.App.GetBySuperTermID(currentYearID.Value).ToList() : new List<Term.Full>();
                        bool confirmTermsBelongToSuperTerm = false;

                        // Scans every term of the current year for the working term. A null
                        // working term never equals a TermID, so it leaves the flag false.
                        if (termsInSuperTerm != null) { foreach (var item in termsInSuperTerm) { if (workingTermID == item.TermID) { confirmTermsBelongToSuperTerm = true; } } }

                        // A working term outside the current year is dropped, leaving TermID null.
                        // Example: WorkingTerm points at a term of last year while
                        // CurrentSuperTerm holds this year, so no TermID matches. The picklist
                        // then starts empty and the grid returns null until a term is picked.
                        if (!confirmTermsBelongToSuperTerm) { workingTermID = null; }

                        // GetFull is called only for a set year; otherwise the label shows the
                        // instruction text in place of a year title.
                        string preSelectedTermsTitle = enrollmentYearID != null ? SuperTerm.App.GetFull(enrollmentYearID.Value).Title : "Selected Term (To set default Enrollment Year go to Client Settings > Dashboard)";

                        return new
                        {
                            EnrollmentSuperTermTitle = preSelectedTermsTitle,
                            EnrollmentSuperTermID = enrollmentYearID,
                            TermID = workingTermID
                        };
                    }),

                };
            }
        }

        /// <summary>
        /// Computes projected enrollment counts per program from the chosen term onto the target
        /// year. It reruns each time TermID changes in the parent widget.
        /// </summary>
        public StateConfiguration UpcomingStudentEnrollmentCountsGrid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "UPCOMINGSTUDENTENROLLMENTCOUNTSGRID",
                    LayoutCommand = "UPCOMINGSTUDENTENROLLMENTCOUNTSGRIDFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Both values come from the parent form, and missing ones read as
                        // Guid.Empty.
                        Guid termID = p.GetValueOr("TermID", Guid.Empty);
                        Guid preloadTermForStudentEnrollmentCountsWidget = p.GetValueOr("EnrollmentSuperTermID", Guid.Empty);
                        Guid? currentSuperTerm = ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue();
                        List<EnrollmentCountsItem> recordsList = null;

                        // Without a term there is nothing to project from. Null is returned, and
                        // the form shows its EmptyDatasetText instructions.
                        if (termID == Guid.Empty) { return null; }
                        else
                        { 
                            // The year from the form takes priority, and the CurrentSuperTerm
                            // setting serves only when it is empty. If that setting is also null,
                            // reading .Value throws InvalidOperationException.
                            if (preloadTermForStudentEnrollmentCountsWidget != Guid.Empty) { recordsList = LeadsWidgets.App.GetEnrollmentCountProjectionsByCurrentTermAndUpcomingSuperTerm(termID, preloadTermForStudentEnrollmentCountsWidget).ToList(); }
                            else { recordsList = LeadsWidgets.App.GetEnrollmentCountProjectionsByCurrentTermAndUpcomingSuperTerm(termID, currentSuperTerm.Value).ToList(); }

                            return recordsList;
                        }
                    }),
                };
            }
        }

        /// <summary>
        /// Extended twin of LeadEnrollmentCountsCurrentTermSelection: the lambda is the same, and
        /// only the command and layout names differ. The extended form therefore starts with the
        /// same year, title and validated term.
        /// </summary>
        public StateConfiguration LeadEnrollmentCountsCurrentTermSelectionExtendedVersion
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "UPCOMINGSTUDENTENROLLMENTCOUNTSWIDGETEXTENDED",
                    LayoutCommand = "UPCOMINGSTUDENTENROLLMENTCOUNTSWIDGETFORMEXTENDEDVERSION",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? enrollmentYearID = ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue();
                        Guid? currentYearID = ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue();
                        // Validated the same way as in the basic selection state: the term is kept
                        // only if it belongs to the current year.
                        Guid? workingTermID = ClientSettingBase<Guid?, WorkingTerm>.GetValue();
                        List<Term.Full> termsInSuperTerm = currentYearID != null ? Term.App.GetBySuperTermID(currentYearID.Value).ToList() : new List<Term.Full>();
                        bool confirmTermsBelongToSuperTerm = false;

                        if (termsInSuperTerm != null) { foreach (var item in termsInSuperTerm) { if (workingTermID == item.TermID) { confirmTermsBelongToSuperTerm = true; } } }

                        if (!confirmTermsBelongToSuperTerm) { workingTermID = null; }

                        string preSelectedTermsTitle = enrollmentYearID != null ? SuperTerm.App.GetFull(enrollmentYearID.Value).Title : "Selected Term (To set default Enrollment Year go to Client Settings > Dashboard)";

                        return new
                        {
                            EnrollmentSuperTermTitle = preSelectedTermsTitle,
                            EnrollmentSuperTermID = enrollmentYearID,
                            TermID = workingTermID
                        };
                    }),

                };
            }
        }

        /// <summary>
        /// Extended grid returning the same service rows as UpcomingStudentEnrollmentCountsGrid,
        /// shown with more columns, plus one extra guard on the target year.
        /// </summary>
        public StateConfiguration UpcomingStudentEnrollmentCountsGridExtendedVersion
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "UPCOMINGSTUDENTENROLLMENTCOUNTSGRIDEXTENDEDVERSION",
                    LayoutCommand = "UPCOMINGSTUDENTENROLLMENTCOUNTSGRIDFORMEXTENDEDVERSION",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid termID = p.GetValueOr("TermID", Guid.Empty);
                        Guid preloadTermForStudentEnrollmentCountsWidget = p.GetValueOr("EnrollmentSuperTermID", Guid.Empty);
                        Guid? currentSuperTerm = ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue();
                        List<EnrollmentCountsItem> recordsList = null;

                        // Returns null when no term is chosen. It also returns null when the
                        // form's year equals the CurrentSuperTerm setting, so the extended grid
                        // only projects into a different year. The form's EmptyDatasetText tells
                        // the user that the enrollment year must differ from the current academic
                        // year.
                        if (termID == Guid.Empty) { return null; }
                        else if (preloadTermForStudentEnrollmentCountsWidget == currentSuperTerm) { return null; }
                        else
                        {
                            // Same fallback as the basic grid: the form's year first, then the
                            // CurrentSuperTerm setting when the form's year is Guid.Empty.
                            if (preloadTermForStudentEnrollmentCountsWidget != Guid.Empty) { recordsList = LeadsWidgets.App.GetEnrollmentCountProjectionsByCurrentTermAndUpcomingSuperTerm(termID, preloadTermForStudentEnrollmentCountsWidget).ToList(); }
                            else { recordsList = LeadsWidgets.App.GetEnrollmentCountProjectionsByCurrentTermAndUpcomingSuperTerm(termID, currentSuperTerm.Value).ToList(); }

                            return recordsList;
                        }
                    }),
                };
            }
        }

        /// <summary>
        /// Lists leads whose last status type equals one fixed ID, taken from both configured
        /// years, with order and size set by client settings.
        /// </summary>
        public StateConfiguration WaitlistedLeadsGrid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "WAITLISTEDLEADSGRID",
                    LayoutCommand = "WAITLISTEDLEADSGRIDFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? enrollmentYearIDForWidget = ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue();
                        Guid? currentYearID = ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue();

                        // Same early exit as RecentLeadsList: null only when the enrollment year
                        // is unset and the current year is exactly Guid.Empty.
                        if ((enrollmentYearIDForWidget == null || enrollmentYearIDForWidget == Guid.Empty) && currentYearID == Guid.Empty) { return null; }
                        else
                        {
                            List<Lead.Full> currentYearLeadsList = new List<Lead.Full>();
                            List<Lead.Full> enrollmentYearLeadsList = new List<Lead.Full>();
                            // The ordering must be one of four exact strings tested at the end.
                            // Any other value, including null, makes the state return null, and
                            // the grid shows its empty text.
                            string orderingOption = ClientSettingBase<String, WaitlistedLeadsWidgetOrdering>.GetValue();
                            // Maximum row count, used as is: zero or a negative value returns no
                            // rows.
                            int widgetMaxSize = ClientSettingBase<int, WaitlistedLeadsWidgetMaxSize>.GetValue();
                            List<Lead.Full> waitlistedLeads = new List<Lead.Full>();
                            List<Lead.Full> waitlistedLeadsCurrentYear = new List<Lead.Full>();

                            // All leads of the year are loaded and filtered in memory by comparing
                            // LastStatusTypeID with the fixed GUID, which Guid.Parse converts for
                            // each lead.
                            if (currentYearID != null && currentYearID != Guid.Empty)
                            {
                                currentYearLeadsList = Lead.App.GetBySuperTermID(currentYearID.Value).ToList();
                                waitlistedLeadsCurrentYear = currentYearLeadsList.Where(x => x.LastStatusTypeID == Guid.Parse("b923243a-ebac-4b77-983b-55348394f52a")).ToList();
                            }
                            if (enrollmentYearIDForWidget != null && enrollmentYearIDForWidget != Guid.Empty)
                            {
                                enrollmentYearLeadsList = Lead.App.GetBySuperTermID(enrollmentYearIDForWidget.Value).ToList();
                                waitlistedLeads = enrollmentYearLeadsList.Where(x => x.LastStatusTypeID == Guid.Parse("b923243a-ebac-4b77-983b-55348394f52a")).ToList();
                            }

                            // Current-year matches come first, so GroupBy keeps the current-year
                            // copy of a lead found in both years.
                            List<Lead.Full> recordsList = waitlistedLeadsCurrentYear.Concat(waitlistedLeads).GroupBy(x => x.LeadID).Select(x => x.First()).ToList();

                            List<Lead.Full> finalRecordsList = new List<Lead.Full>();

                            foreach (var item in recordsList)
                            {
                                // The copy carries only the grid's fields.
                                // LastStatusCreatedDateString becomes yyyy-MM-dd, or an empty
                                // string when the status date is null.
                                finalRecordsList.Add(new Lead.Full
                                {
                                    LastStatusCreatedDate = item.LastStatusCreatedDate,
                                    LastStatusCreatedDateString = item.LastStatusCreatedDate != null ? item.LastStatusCreatedDate.Value.ToString("yyyy-MM-dd") : "",
                                    DateOfLead = item.DateOfLead,
                                    GridName = item.GridName,
                                    ProgramTitle = item.ProgramTitle,
                                    SuperTermCode = item.SuperTermCode,
                                    LeadID = item.LeadID
                                });
                            }

                            // With the default comparer, a null LastStatusCreatedDate sorts before
                            // any real date. Such leads lead the oldest-first order and trail the
                            // newest-first order before Take cuts the list.
                            if (orderingOption == "By Oldest Waitlisted Date") { return finalRecordsList.OrderBy(x => x.LastStatusCreatedDate).Take(widgetMaxSize).ToList(); }
                            else if (orderingOption == "By Newest Waitlisted Date") { return finalRecordsList.OrderByDescending(x => x.LastStatusCreatedDate).Take(widgetMaxSize).ToList(); }
                            else if (orderingOption == "By Oldest Lead Creation Date") { return finalRecordsList.OrderBy(x => x.DateOfLead).Take(widgetMaxSize).ToList(); }
                            else if (orderingOption == "By Newest Lead Creation Date") { return finalRecordsList.OrderByDescending(x => x.DateOfLead).Take(widgetMaxSize).ToList(); }
                            else { return null; }
                        }
                    })
                };
            }
        }

        /// <summary>
        /// Same pipeline as WaitlistedLeadsGrid, with three differences: it matches a different
        /// fixed LastStatusTypeID, reads the OnHold ordering and size settings, and also carries
        /// LastStatusPhaseTitle for the Phase column. The local lists keep their waitlisted names.
        /// </summary>
        public StateConfiguration OnHoldLeadsGrid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ONHOLDLEADSGRID",
                    LayoutCommand = "ONHOLDLEADSGRIDFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? enrollmentYearIDForWidget = ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue();
                        Guid? currentYearID = ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue();

                        if ((enrollmentYearIDForWidget == null || enrollmentYearIDForWidget == Guid.Empty) && currentYearID == Guid.Empty) { return null; }
                        else
                        {
                            List<Lead.Full> currentYearLeadsList = new List<Lead.Full>();
                            List<Lead.Full> enrollmentYearLeadsList = new List<Lead.Full>();
                            // Accepted values are "By Oldest On Hold Date", "By Newest On Hold
                            // Date" and the two lead creation date orders; anything else yields
                            // null.
                            string orderingOption = ClientSettingBase<String, OnHoldLeadsWidgetOrdering>.GetValue();
                            int widgetMaxSize = ClientSettingBase<int, OnHoldLeadsWidgetMaxSize>.GetValue();
                            List<Lead.Full> waitlistedLeads = new List<Lead.Full>();
                            List<Lead.Full> waitlistedLeadsCurrentYear = new List<Lead.Full>();

                            if (currentYearID != null && currentYearID != Guid.Empty)
                            {
                                currentYearLeadsList = Lead.App.GetBySuperTermID(currentYearID.Value).ToList();
                                // Only leads whose latest status type equals this fixed ID are
                                // kept, from either year.
                                waitlistedLeadsCurrentYear = currentYearLeadsList.Where(x => x.LastStatusTypeID == Guid.Parse("6dc8c6df-a9df-415b-8e2b-6640eddb2c7e")).ToList();
                            }
                            if (enrollmentYearIDForWidget != null && enrollmentYearIDForWidget != Guid.Empty)
                            {
                                enrollmentYearLeadsList = Lead.App.GetBySuperTermID(enrollmentYearIDForWidget.Value).ToList();
                                waitlistedLeads = enrollmentYearLeadsList.Where(x => x.LastStatusTypeID == Guid.Parse("6dc8c6df-a9df-415b-8e2b-6640eddb2c7e")).ToList();
                            }

                            List<Lead.Full> recordsList = waitlistedLeadsCurrentYear.Concat(waitlistedLeads).GroupBy(x => x.LeadID).Select(x => x.First()).ToList();

                            List<Lead.Full> finalRecordsList = new List<Lead.Full>();

                            foreach (var item in recordsList)
                            {
                                // Because only leads whose last status matches are kept,
                                // LastStatusCreatedDate is when that status was set, and the On
                                // Hold Date column shows it.
                                finalRecordsList.Add(new Lead.Full
                                {
                                    LastStatusCreatedDate = item.LastStatusCreatedDate,
                                    LastStatusCreatedDateString = item.LastStatusCreatedDate != null ? item.LastStatusCreatedDate.Value.ToString("yyyy-MM-dd") : "",
                                    DateOfLead = item.DateOfLead,
                                    GridName = item.GridName,
                                    ProgramTitle = item.ProgramTitle,
                                    SuperTermCode = item.SuperTermCode,
                                    LeadID = item.LeadID,
                                    LastStatusPhaseTitle = item.LastStatusPhaseTitle
                                });
                            }

                            if (orderingOption == "By Oldest On Hold Date") { return finalRecordsList.OrderBy(x => x.LastStatusCreatedDate).Take(widgetMaxSize).ToList(); }
                            else if (orderingOption == "By Newest On Hold Date") { return finalRecordsList.OrderByDescending(x => x.LastStatusCreatedDate).Take(widgetMaxSize).ToList(); }
                            else if (orderingOption == "By Oldest Lead Creation Date") { return finalRecordsList.OrderBy(x => x.DateOfLead).Take(widgetMaxSize).ToList(); }
                            else if (orderingOption == "By Newest Lead Creation Date") { return finalRecordsList.OrderByDescending(x => x.DateOfLead).Take(widgetMaxSize).ToList(); }
                            else { return null; }
                        }
                    })
                };
            }
        }

        /// <summary>
        /// Seeds the stalled leads widget with the enrollment year setting and the stalled day
        /// count. ProgramID starts unset, so the first grid load covers all programs.
        /// </summary>
        public StateConfiguration StalledLeadsSuperTermAndProgramSelection
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "STALLEDLEADSWIDGET",
                    LayoutCommand = "STALLEDLEADSWIDGETFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? enrollmentYearID = ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue();
                        // Reads the setting twice and keeps it only when positive; zero or a
                        // negative value becomes 60 days.
                        int stalledDays = ClientSettingBase<int, NumberOfDaysForStalledLeads>.GetValue() > 0 ? ClientSettingBase<int, NumberOfDaysForStalledLeads>.GetValue() : 60;

                        return new
                        {
                            EnrollmentSuperTermID = enrollmentYearID,
                            StalledDays = stalledDays
                        };
                    }),
                };
            }
        }

        /// <summary>
        /// Finds leads with no recorded activity for StalledDays days, works out each lead's most
        /// recent action, and returns them ordered by that date.
        /// </summary>
        public StateConfiguration StalledLeadsGrid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "STALLEDLEADSGRID",
                    LayoutCommand = "STALLEDLEADSGRIDFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Program and year are read as Guid? with null defaults. In the checks
                        // below, both null and Guid.Empty mean "not chosen".
                        Guid? programid = p.GetValueOr<Guid?>("ProgramID", null);
                        Guid? enrollmentYearID = p.GetValueOr<Guid?>("EnrollmentSuperTermID", null);
                        // 60 days applies when the form sends no StalledDays. An explicit zero is
                        // kept, which puts stalledDate at the current moment.
                        int stalledDays = p.GetValueOr("StalledDays", 60);
                        Guid? enrollmentYearIDForWidget = ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue();
                        Guid? currentYearID = ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue();

                        // This early exit tests the form's year rather than the setting. It
                        // returns null only when no year is chosen in the form and
                        // CurrentSuperTerm is exactly Guid.Empty.
                        if ((enrollmentYearID == null || enrollmentYearID == Guid.Empty) && currentYearID == Guid.Empty) { return null; }
                        else
                        {
                            List<Lead.Full> enrollmentYearLeadsList = new List<Lead.Full>();
                            List<Lead.Full> currentYearLeadsList = new List<Lead.Full>();
                            // Only "OldestFirst" and "MostRecentFirst" are recognised at the end;
                            // any other value returns null.
                            string orderingDirection = ClientSettingBase<string, OrderingForStalledLeads>.GetValue();
                            DateTime serverDate = DateTime.Now;
                            // Cut-off instant. With StalledDays 60, a lead touched 59 days ago
                            // fails the "< stalledDate" tests and is not stalled, while one last
                            // touched 61 days ago passes them.
                            DateTime stalledDate = DateTime.Now.AddDays(-(stalledDays));
                            // Maximum rows: the StalledLeadsMaxNumber setting when above zero,
                            // else 5.
                            int maximumStalledNumberOfLeads = ClientSettingBase<Int32, StalledLeadsMaxNumber>.GetValue() > 0 ? ClientSettingBase<Int32, StalledLeadsMaxNumber>.GetValue() : 5;
                            List<Lead.Full> stalledLeads = new List<Lead.Full>();

                            // With no year chosen in the form, both configured years are searched.
                            // Once a year is chosen, only that year is searched and
                            // currentYearLeadsList stays empty.
                            if (enrollmentYearID == null || enrollmentYearID == Guid.Empty)
                            {
                                if (programid == null || programid == Guid.Empty)
                                {
                                    if (enrollmentYearIDForWidget != null && enrollmentYearIDForWidget != Guid.Empty)
                                    {
                                        // A lead is stalled when all of these hold: it is not a
                                        // re-enrollment; its last status code is neither
                                        // enrollment.skipped nor enrollment.completed; its last
                                        // status type is neither of two fixed IDs; and Modified,
                                        // the last status date, the last completed task and the
                                        // last email all lie before stalledDate. The nullable
                                        // dates need explicit null checks, because a lifted <
                                        // comparison with null is false and would drop a lead that
                                        // has, say, no email yet.
                                        enrollmentYearLeadsList = Lead.App.GetBySuperTermID(enrollmentYearIDForWidget.Value).Where(x => 
                                            x.IsReenrollment == false 
                                            && x.LastStatusCode != "enrollment.skipped" 
                                            && x.LastStatusCode != "enrollment.completed" 
                                            && x.LastStatusTypeID != Guid.Parse("ef5d039a-3236-4e80-bbb9-8464602547b2") 
                                            && x.LastStatusTypeID != Guid.Parse("2a699abf-b2ce-448c-b664-91e80d4566d1")
                                            && x.Modified < stalledDate
                                            && (x.LastStatusCreatedDate < stalledDate || x.LastStatusCreatedDate == null)
                                            && (x.LastTaskCompletedDateTime < stalledDate || x.LastTaskCompletedDateTime == null)
                                            && (x.LastEmailCommunicationDate < stalledDate || x.LastEmailCommunicationDate == null)).ToList();
                                    }
                                    // Same filter applied to the current year's leads. The filter
                                    // blocks differ only in source year and in the optional
                                    // ProgramID test, so a rule change must be repeated in each
                                    // block.
                                    if (currentYearID != null && currentYearID != Guid.Empty)
                                    {
                                        currentYearLeadsList = Lead.App.GetBySuperTermID(currentYearID.Value).Where(x =>
                                            x.IsReenrollment == false
                                            && x.LastStatusCode != "enrollment.skipped"
                                            && x.LastStatusCode != "enrollment.completed"
                                            && x.LastStatusTypeID != Guid.Parse("ef5d039a-3236-4e80-bbb9-8464602547b2")
                                            && x.LastStatusTypeID != Guid.Parse("2a699abf-b2ce-448c-b664-91e80d4566d1")
                                            && x.Modified < stalledDate
                                            && (x.LastStatusCreatedDate < stalledDate || x.LastStatusCreatedDate == null)
                                            && (x.LastTaskCompletedDateTime < stalledDate || x.LastTaskCompletedDateTime == null)
                                            && (x.LastEmailCommunicationDate < stalledDate || x.LastEmailCommunicationDate == null)).ToList();
                                    }
                                }
                                else
                                {
                                    // Program branch: the same filter plus x.ProgramID ==
                                    // programid, where both sides are nullable Guids compared by
                                    // value.
                                    if (enrollmentYearIDForWidget != null && enrollmentYearIDForWidget != Guid.Empty)
                                    {
                                        enrollmentYearLeadsList = Lead.App.GetBySuperTermID(enrollmentYearIDForWidget.Value).Where(x =>
                                            x.IsReenrollment == false
                                            && x.ProgramID == programid
                                            && x.LastStatusCode != "enrollment.skipped"
                                            && x.LastStatusCode != "enrollment.completed"
                                            && x.LastStatusTypeID != Guid.Parse("ef5d039a-3236-4e80-bbb9-8464602547b2")
                                            && x.LastStatusTypeID != Guid.Parse("2a699abf-b2ce-448c-b664-91e80d4566d1")
                                            && x.Modified < stalledDate
                                            && (x.LastStatusCreatedDate < stalledDate || x.LastStatusCreatedDate == null)
                                            && (x.LastTaskCompletedDateTime < stalledDate || x.LastTaskCompletedDateTime == null)
                                            && (x.LastEmailCommunicationDate < stalledDate || x.LastEmailCommunicationDate == null)).ToList();
                                    }
                                    if (currentYearID != null && currentYearID != Guid.Empty)
                                    {
                                        currentYearLeadsList = Lead.App.GetBySuperTermID(currentYearID.Value).Where(x =>
                                            x.IsReenrollment == false
                                            && x.ProgramID == programid
                                            && x.LastStatusCode != "enrollment.skipped"
                                            && x.LastStatusCode != "enrollment.completed"
                                            && x.LastStatusTypeID != Guid.Parse("ef5d039a-3236-4e80-bbb9-8464602547b2")
                                            && x.LastStatusTypeID != Guid.Parse("2a699abf-b2ce-448c-b664-91e80d4566d1")
                                            && x.Modified < stalledDate
                                            && (x.LastStatusCreatedDate < stalledDate || x.LastStatusCreatedDate == null)
                                            && (x.LastTaskCompletedDateTime < stalledDate || x.LastTaskCompletedDateTime == null)
                                            && (x.LastEmailCommunicationDate < stalledDate || x.LastEmailCommunicationDate == null)).ToList();
                                    }
                                }
                            }
                            else
                            {
                                // Form-year branch: the year chosen in the form replaces both
                                // configured years, with or without the program test.
                                if (programid == null || programid == Guid.Empty)
                                {
                                    if (enrollmentYearID != null && enrollmentYearID != Guid.Empty)
                                    {
                                        enrollmentYearLeadsList = Lead.App.GetBySuperTermID(enrollmentYearID.Value).Where(x =>
                                        x.IsReenrollment == false
                                        && x.LastStatusCode != "enrollment.skipped"
                                        && x.LastStatusCode != "enrollment.completed"
                                        && x.LastStatusTypeID != Guid.Parse("ef5d039a-3236-4e80-bbb9-8464602547b2")
                                        && x.LastStatusTypeID != Guid.Parse("2a699abf-b2ce-448c-b664-91e80d4566d1")
                                        && x.Modified < stalledDate
                                        && (x.LastStatusCreatedDate < stalledDate || x.LastStatusCreatedDate == null)
                                        && (x.LastTaskCompletedDateTime < stalledDate || x.LastTaskCompletedDateTime == null)
                                        && (x.LastEmailCommunicationDate < stalledDate || x.LastEmailCommunicationDate == null)).ToList();
                                    }

                                }
                                else
                                {
                                    if (enrollmentYearID != null && enrollmentYearID != Guid.Empty)
                                    {
                                        enrollmentYearLeadsList = Lead.App.GetBySuperTermID(enrollmentYearID.Value).Where(x =>
                                        x.IsReenrollment == false
                                        && x.ProgramID == programid
                                        && x.LastStatusCode != "enrollment.skipped"
                                        && x.LastStatusCode != "enrollment.completed"
                                        && x.LastStatusTypeID != Guid.Parse("ef5d039a-3236-4e80-bbb9-8464602547b2")
                                        && x.LastStatusTypeID != Guid.Parse("2a699abf-b2ce-448c-b664-91e80d4566d1")
                                        && x.Modified < stalledDate
                                        && (x.LastStatusCreatedDate < stalledDate || x.LastStatusCreatedDate == null)
                                        && (x.LastTaskCompletedDateTime < stalledDate || x.LastTaskCompletedDateTime == null)
                                        && (x.LastEmailCommunicationDate < stalledDate || x.LastEmailCommunicationDate == null)).ToList();
                                    }

                                }
                            }

                            // Concatenates and removes duplicates by LeadID, keeping the first
                            // copy. In the form-year branch currentYearLeadsList is empty, so this
                            // step just passes the chosen year's leads on.
                            List<Lead.Full> recordsList = currentYearLeadsList.Concat(enrollmentYearLeadsList).GroupBy(x => x.LeadID).Select(x => x.First()).ToList();

                            List<Lead.Full> finalRecordsList = new List<Lead.Full>();

                            foreach (var item in recordsList)
                            {
                                // Each lead gets its latest activity among four dates, plus a
                                // label and a day count. GetValueOrDefault turns missing dates
                                // into DateTime.MinValue, so they never beat a real date.
                                DateTime maximumDate = new DateTime();
                                String dateString = String.Empty;
                                String lastActionTitle = String.Empty;
                                // The comparison tree always ends at the latest of the status,
                                // task, Modified and email dates. On ties, status beats task,
                                // either of them beats Modified, and all three beat email.
                                // Example: status 80 days ago, no task, Modified 90 days ago,
                                // email 70 days ago. Status wins over the empty task and over
                                // Modified but loses to the email, so the row shows "Sent Email".
                                if (DateTime.Compare(item.LastStatusCreatedDate.GetValueOrDefault(), item.LastTaskCompletedDateTime.GetValueOrDefault()) >= 0)
                                {
                                    // Here the status date is at least as new as the task date. It
                                    // is compared with Modified next, and the winner with the
                                    // email date.
                                    if (DateTime.Compare(item.LastStatusCreatedDate.GetValueOrDefault(), item.Modified) >= 0)
                                    {
                                        if (DateTime.Compare(item.LastStatusCreatedDate.GetValueOrDefault(), item.LastEmailCommunicationDate.GetValueOrDefault()) >= 0)
                                        {
                                            maximumDate = item.LastStatusCreatedDate.GetValueOrDefault();
                                            dateString = item.LastStatusCreatedDate.GetValueOrDefault().ToString("yyyy-MM-dd");
                                            lastActionTitle = "Status Changed";
                                        }
                                        else
                                        {
                                            maximumDate = item.LastEmailCommunicationDate.GetValueOrDefault();
                                            dateString = item.LastEmailCommunicationDate.GetValueOrDefault().ToString("yyyy-MM-dd");
                                            lastActionTitle = "Sent Email";
                                        }
                                    }
                                    else
                                    {
                                        // Modified is newer than the status and task dates, so
                                        // only the email date can still beat it; a tie keeps
                                        // Modified.
                                        if (DateTime.Compare(item.Modified, item.LastEmailCommunicationDate.GetValueOrDefault()) >= 0)
                                        {
                                            maximumDate = item.Modified;
                                            dateString = item.Modified.ToString("yyyy-MM-dd");
                                            lastActionTitle = "Lead Modified";
                                        }
                                        else
                                        {
                                            maximumDate = item.LastEmailCommunicationDate.GetValueOrDefault();
                                            dateString = item.LastEmailCommunicationDate.GetValueOrDefault().ToString("yyyy-MM-dd");
                                            lastActionTitle = "Sent Email";
                                        }
                                    }
                                }
                                else
                                {
                                    // Here the task date is newer than the status date. The same
                                    // two comparisons follow, with the task date in place of the
                                    // status date.
                                    if (DateTime.Compare(item.LastTaskCompletedDateTime.GetValueOrDefault(), item.Modified) >= 0)
                                    {
                                        if (DateTime.Compare(item.LastTaskCompletedDateTime.GetValueOrDefault(), item.LastEmailCommunicationDate.GetValueOrDefault()) >= 0)
                                        {
                                            maximumDate = item.LastTaskCompletedDateTime.GetValueOrDefault();
                                            dateString = item.LastTaskCompletedDateTime.GetValueOrDefault().ToString("yyyy-MM-dd");
                                            lastActionTitle = "Task Completed";
                                        }
                                        else
                                        {
                                            maximumDate = item.LastEmailCommunicationDate.GetValueOrDefault();
                                            dateString = item.LastEmailCommunicationDate.GetValueOrDefault().ToString("yyyy-MM-dd");
                                            lastActionTitle = "Sent Email";
                                        }
                                    }
                                    else
                                    {
                                        if (DateTime.Compare(item.Modified, item.LastEmailCommunicationDate.GetValueOrDefault()) >= 0)
                                        {
                                            maximumDate = item.Modified;
                                            dateString = item.Modified.ToString("yyyy-MM-dd");
                                            lastActionTitle = "Lead Modified";
                                        }
                                        else
                                        {
                                            maximumDate = item.LastEmailCommunicationDate.GetValueOrDefault();
                                            dateString = item.LastEmailCommunicationDate.GetValueOrDefault().ToString("yyyy-MM-dd");
                                            lastActionTitle = "Sent Email";
                                        }
                                    }
                                }

                                // Subtracting gives a TimeSpan, and Days keeps whole days only: a
                                // last action 70 days and 5 hours ago shows as 70.
                                TimeSpan? difference = DateTime.Now - maximumDate;
                                int daysSinceLastAction = difference.Value.Days;

                                // The new record carries only the grid's fields. LastActionDate
                                // holds the chosen date as a yyyy-MM-dd string.
                                finalRecordsList.Add(new Lead.Full
                                {
                                    GridName = item.GridName,
                                    DateOfLead = item.DateOfLead,
                                    ProgramTitle = item.ProgramTitle,
                                    SuperTermCode = item.SuperTermCode,
                                    LastStatusPhaseTitle = item.LastStatusPhaseTitle,
                                    DaysSinceLastAction = daysSinceLastAction,
                                    LastActionDate = dateString,
                                    LastActionTitle = lastActionTitle,
                                    LeadID = item.LeadID
                                });
                            }

                            // Sorting uses the LastActionDate string. For yyyy-MM-dd text,
                            // alphabetical order matches date order, so OldestFirst lists the
                            // longest-stalled leads first before Take applies the row limit.
                            if (orderingDirection == "OldestFirst") { return finalRecordsList.OrderBy(x => x.LastActionDate).Take(maximumStalledNumberOfLeads).ToList(); }
                            else if (orderingDirection == "MostRecentFirst") { return finalRecordsList.OrderByDescending(x => x.LastActionDate).Take(maximumStalledNumberOfLeads).ToList(); }
                            else { return null; }
                        }
                    })
                };
            }
        }

        /// <summary>
        /// Seeds the leads-with-issues widget with the enrollment year setting. When that setting
        /// is null, the grid below receives no year and returns null.
        /// </summary>
        public StateConfiguration LeadsWithIssuesSuperTermSelection
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LEADSWITHISSUESWIDGET",
                    LayoutCommand = "LEADSWITHISSUESWIDGETFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // GetFull is only called for a set year; otherwise the title carries an
                        // error hint.
                        Guid? enrollmentYearID = ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue();

                        return new
                        {
                            EnrollmentSuperTermID = enrollmentYearID,
                            EnrollmentSuperTermTitle = enrollmentYearID != null ? SuperTerm.App.GetFull(enrollmentYearID.Value).Title : "Error! Select a Lead Enrollment Year."
                        };
                    }),
                };
            }
        }

        /// <summary>
        /// Loads the leads that GetLeadsWithIssuesBySuperTerm reports for the chosen year, and
        /// reruns when the year picklist changes.
        /// </summary>
        public StateConfiguration LeadsWithIssuesGrid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LEADSWITHISSUESGRID",
                    LayoutCommand = "LEADSWITHISSUESGRIDFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A missing year reads as Guid.Empty, which makes the state return null so
                        // the form shows its empty text.
                        Guid enrollmentYearID = p.GetValueOr("EnrollmentSuperTermID", Guid.Empty);
                        List<Lead.Full> recordsList = null;

                        if (enrollmentYearID == Guid.Empty) { return null; }
                        else
                        {  recordsList = LeadsWidgets.App.GetLeadsWithIssuesBySuperTerm(enrollmentYearID).ToList(); return recordsList; }
                    }),
                };
            }
        }




        /// <summary>
        /// Seeds the funnel widget's year picklist and its box title from the enrollment year
        /// setting, with an error hint as the title when none is set.
        /// </summary>
        public StateConfiguration LeadEnrollmentFunnelSuperTermSelection
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LEADENROLLMENTFUNNELWIDGET",
                    LayoutCommand = "LEADENROLLMENTFUNNELWIDGETFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        Guid? enrollmentYearID = ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue();

                        return new
                        {
                            EnrollmentSuperTermID = enrollmentYearID,
                            EnrollmentSuperTermTitle = enrollmentYearID != null ? SuperTerm.App.GetFull(enrollmentYearID.Value).Title : "Error! Select a Lead Enrollment Year."
                        };
                    }),
                };
            }
        }

        /// <summary>
        /// Loads the funnel phases for the chosen year and copies the summary totals onto the
        /// parameter bag. It returns the bag itself, so the form receives the funnel list and the
        /// totals together.
        /// </summary>
        public StateConfiguration LeadEnrollmentFunnelData
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LEADENROLLMENTFUNNELDATA",
                    LayoutCommand = "LEADENROLLMENTFUNNELDATAFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A missing year reads as Guid.Empty and produces null, so the form's
                        // EmptyDatasetText appears.
                        Guid enrollmentYearID = p.GetValueOr("EnrollmentSuperTermID", Guid.Empty);
                        List<LeadEnrollmentFunnelItem> recordsList = null;

                        if (enrollmentYearID == Guid.Empty) { return null; }
                        else
                        {
                            // Each item describes one funnel phase. The list is stored under
                            // "LeadEnrollmentFunnelItems", the property the inline list repeats
                            // over.
                            recordsList = LeadsWidgets.App.GetEnrollmentFunnelItemsBySuperTerm(enrollmentYearID).ToList();
                            p["LeadEnrollmentFunnelItems"] = recordsList;

                            // Totals are copied only when at least one phase exists. With an empty
                            // list the keys stay unset, and the totals state shows 0 and "N/A%".
                            if (recordsList.Count > 0)
                            {
                                // The year-wide totals are read from the first phase item. The
                                // first three counts use .Value, which throws when that item
                                // carries a null count; the other fields are copied as they are.
                                p["LeadWaitlistCount"] = recordsList[0].LeadWaitlistCount.Value;
                                p["LeadOnHoldCount"] = recordsList[0].LeadOnHoldCount.Value;
                                p["TotalLeadsCount"] = recordsList[0].TotalLeadsCount.Value;
                                p["LeadsNumberOfFailedAfterAcceptance"] = recordsList[0].LeadsNumberOfFailedAfterAcceptance;
                                p["LeadsPercentOfFailedAfterAcceptance"] = recordsList[0].LeadsPercentOfFailedAfterAcceptance;
                                p["LeadsNumberOfDeferredAfterAcceptance"] = recordsList[0].LeadsNumberOfDeferredAfterAcceptance;
                                p["LeadsPercentOfDeferredAfterAcceptance"] = recordsList[0].LeadsPercentOfDeferredAfterAcceptance;
                                p["LeadsNumberOfEnrolledAfterAcceptance"] = recordsList[0].LeadsNumberOfEnrolledAfterAcceptance;
                                p["LeadsPercentOfEnrolledAfterAcceptance"] = recordsList[0].LeadsPercentOfEnrolledAfterAcceptance;
                                p["LeadsPercentOfEnrolledOfAllLeads"] = recordsList[0].LeadsPercentOfEnrolledOfAllLeads;
                                p["LeadsNumberOfAccepted"] = recordsList[0].LeadsNumberOfAccepted;
                            }

                            // Returning p rather than a new object passes every incoming value on
                            // together with the keys added above.
                            return p;
                        }
                    }),
                };
            }
        }

        /// <summary>
        /// Runs as a nested subview of the funnel data form and reads the totals from its
        /// parameters. Missing counts become 0 and missing percentages "N/A%", which is what shows
        /// when no funnel item was found.
        /// </summary>
        public StateConfiguration LeadEnrollmentFunnelDataTotals
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LEADENROLLMENTFUNNELDATATOTALS",
                    LayoutCommand = "LEADENROLLMENTFUNNELDATATOTALSFORM",
                    SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration
                    {
                        Type = SecurityBehaviorType.DenyIfUnauthorized
                    },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return new
                        {
                            LeadWaitlistCount = p.GetValueOr<int>("LeadWaitlistCount", 0),
                            LeadOnHoldCount = p.GetValueOr<int>("LeadOnHoldCount", 0),
                            TotalLeadsCount = p.GetValueOr<int>("TotalLeadsCount", 0),
                            LeadsNumberOfFailedAfterAcceptance = p.GetValueOr<int>("LeadsNumberOfFailedAfterAcceptance", 0),
                            LeadsPercentOfFailedAfterAcceptance = p.GetValueOr<string>("LeadsPercentOfFailedAfterAcceptance", "N/A%"),
                            LeadsNumberOfDeferredAfterAcceptance = p.GetValueOr<int>("LeadsNumberOfDeferredAfterAcceptance", 0),
                            LeadsPercentOfDeferredAfterAcceptance = p.GetValueOr<string>("LeadsPercentOfDeferredAfterAcceptance", "N/A%"),
                            LeadsNumberOfEnrolledAfterAcceptance = p.GetValueOr<int>("LeadsNumberOfEnrolledAfterAcceptance", 0),
                            LeadsPercentOfEnrolledAfterAcceptance = p.GetValueOr<string>("LeadsPercentOfEnrolledAfterAcceptance", "N/A%"),
                            LeadsPercentOfEnrolledOfAllLeads = p.GetValueOr<string>("LeadsPercentOfEnrolledOfAllLeads", "N/A%"),
                            LeadsNumberOfAccepted = p.GetValueOr<string>("LeadsNumberOfAccepted", "N/A%")
                        };
                    }),
                };
            }
        }

        /// <summary>
        /// Link used by the lead grids through DoubleClickPropertyName and the "ViewLead" Action
        /// column. It opens LeadView with the EDIT command for the selected row; each projected
        /// lead record keeps LeadID for this.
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
        /// Task counterpart of ViewLead: it opens TaskView with EDIT for rows of the two task
        /// grids, whose projected records keep TaskID.
        /// </summary>
        public ViewLinkConfiguration ViewTask
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(TaskView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("View", "tw-icon-edit"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Marked [TemplateField] and named by string in the funnel form's TemplateField call, so
        /// the property name must stay in step with that string.
        /// </summary>
        [TemplateField]
        public String LeadEnrollmentFunnelTemplate
        {
            get
            {
                // Filled once per funnel item: the {{...}} placeholders bind to that item's
                // properties. #each adds a table cell for each status type in the phase, and
                // #empty prints "None to display." when that collection is empty.
                return @"
                        <div class='tw-funnel-cone-section'>
                            <div class='tw-funnel-con-section-inner-wrapper'>
							    <h1>{{LeadPhaseTitle}} {{LeadsInPhaseAsPercentOfPreviousPhase}}</h1>
                                <div class='tw-leads-in-phase' style='font-size: 14px;'>Leads in Phase: {{LeadsInPhaseCount}}</div>
								<table>
                                    <tr>
                                        {{#each LeadStatusTypesInPhase}}
									    <td>{{LeadStatusTypeTitle}}: {{NumberOfLeadsInStatusType}} ({{PercentOfLeadsInStatusType}})</td>
								        {{/each}}
                                    </tr>
                                </table>
								{{#empty LeadStatusTypesInPhase}}
									None to display.
								{{/empty}}
                            </div>
						</div>
					";
            }
        }

        /// <summary>
        /// Close action used by the chart data popup's toolbar; ActionLibrary.Close receives the
        /// labels "Close" and "Cancel".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Refresh = true reloads the widget. Each outer widget form below places a Refresh button
        /// bound to this action.
        /// </summary>
        public ActionConfiguration Refresh
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "REFRESH",
                    Refresh = true,
                    Label = LabelConfiguration.TextAndIcon("Refresh", "tw-dashboard-refresh icon-refresh")
                };
            }
        }

        /// <summary>
        /// Shared by all four custom chart slot states. It shows the chart title in the box header,
        /// a Refresh button, an iframe loading the charts report page with tickets, and the View
        /// Data button that opens ViewTabledData.
        /// </summary>
        public LayoutConfiguration CustomLeadsReportWidgetForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "CUSTOMLEADSREPORTWIDGETFORM",
                    DataFields = new List<String>
                    {
                        "ChartTitle", "ChartID", "ChartWidth", "ChartHeight", "ChartTooltipFontSize", "ShowLegend", "ViewTabledData"
                    },
                    IgnoreDirty = true,
                    CssClass = "tw-barchart-format-widget-outermost-container tw-custom-leads-report-widget-outermost-container tw-dashboard-widget-outermost-container",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            // {{ChartTitle}} is filled from the slot state's result, so
                            // unconfigured slots show the placeholder text here.
                            Label= LabelConfiguration.TextOnly("<i class='icon-bar-chart'></i> {{ChartTitle}}"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                //view buttons
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("Refresh")
                                })
                                .WithCssClass("tw-dashboard-widget-refresh-absolute-right-10"),

                                IFrameConfiguration.Simple("/admin/reports/charts/Default.aspx")
                                .WithTickets()
                                .WithLoadingHtml("<div>Loading Report, Please Wait.</div><img src=\"https://s3.amazonaws.com/galsanex/themes/images/loading.gif\"/>"),

                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("ViewTabledData").WithCssClass("tw-simple-link-button"),
                                    FieldConfiguration.TemplateField("<span style='font-size: 11px;'>* To change leads chart displayed here, go to System > Settings > Client Settings > Dashboard</span>")
                                })
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Popup for ViewTabledData: the template field inserts GridDisplayHtml, and the toolbar's
        /// Close action dismisses it.
        /// </summary>
        public LayoutConfiguration ViewTabledDataForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "VIEWTABLEDDATAFORM",
                    DataFields = new List<String>
                    {
                        "GridDisplayHtml"
                    },
                    Label = LabelConfiguration.TextOnly("Chart Data"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("{{GridDisplayHtml}}")
                    }
                };
            }

        }

        /// <summary>
        /// Grid for RecentLeadsList. ListenForDataChanges lets it refresh on data changes, and a
        /// double-click on a row follows ViewLead.
        /// </summary>
        public LayoutConfiguration RecentLeadsListForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "RECENTLEADSLISTFORM",
                    IgnoreDirty = true,
                    DataFields = new List<String>
                    {
                        "DateOfLead", "Firstname", "Lastname", "SuperTermTitle", "ProgramTitle", "LeadID"
                    },
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-recent-leads-widget-outermost-container tw-dashboard-widget-outermost-container",
                    ListenForDataChanges = true,
                    EmptyDatasetText = "There are no recent leads OR you haven't set a current Enrollment Year in System > Settings > Client Settings > Dashboard.",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label= LabelConfiguration.TextOnly("<i class='icon-free-code-camp'></i> Recent Leads"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                //view buttons
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("Refresh")
                                })
                                .WithCssClass("tw-gridform-refresh-button-wrapper"),

                                new GridConfiguration
                                {
                                    DoubleClickPropertyName = "ViewLead",
                                    DontAllowSelectAll = true,
                                    HideCheckmarks = true,
                                    ColumnSetup = new List<GridColumnConfiguration>
                                    {
                                        GridColumnConfiguration.Simple("DateOfLead", 50, "Date"),
                                        GridColumnConfiguration.Simple("Lastname", 60, "Last Name"),
                                        GridColumnConfiguration.Simple("Firstname", 60, "First Name"),
                                        GridColumnConfiguration.Simple("ProgramTitle", 60, "Program"),
                                        GridColumnConfiguration.Simple("SuperTermTitle", 120, "Year"),
                                        GridColumnConfiguration.Simple("ViewLead", 50, "Action")
                                    }
                                },
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Grid for the overdue task list. The Due column shows the preformatted DueDateTimeString
        /// rather than DueDateTime.
        /// </summary>
        public LayoutConfiguration LeadTasksOverdueListForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "LEADTASKSOVERDUELISTFORM",
                    IgnoreDirty = true,
                    DataFields = new List<String>
                    {
                        "Title", "AssignedUserTitle", "DueDateTime", "DueDateTimeString", "ParentTitle", "TaskID"
                    },
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-lead-tasks-overdue-outermost-container tw-dashboard-widget-outermost-container",
                    ListenForDataChanges = true,
                    EmptyDatasetText = "There are no overdue lead tasks.",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label= LabelConfiguration.TextOnly("<i class='icon-exclamation-triangle' style='color: red'></i> Your Overdue Lead Tasks"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                //view buttons
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("Refresh")
                                })
                                .WithCssClass("tw-gridform-refresh-button-wrapper"),

                                new GridConfiguration
                                {
                                    DoubleClickPropertyName = "ViewTask",
                                    DontAllowSelectAll = true,
                                    HideCheckmarks = true,
                                    ColumnSetup = new List<GridColumnConfiguration>
                                    {
                                        GridColumnConfiguration.Simple("DueDateTimeString", 50, "Due"),
                                        GridColumnConfiguration.Simple("ParentTitle", 60, "Lead"),
                                        GridColumnConfiguration.Simple("Title", 150, "Task"),
                                        GridColumnConfiguration.Simple("AssignedUserTitle", 60, "Assigned To"),
                                        GridColumnConfiguration.Simple("ViewTask", 40, "Action")
                                    }
                                },
                            }
                        }
                    }
                };
            }

        }

        /// <summary>
        /// Same layout as the overdue list, bound to the records of LEADTASKSDUETODAYLIST.
        /// </summary>
        public LayoutConfiguration LeadTasksDueTodayListForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "LEADTASKSDUETODAYLISTFORM",
                    IgnoreDirty = true,
                    DataFields = new List<String>
                    {
                        "Title", "AssignedUserTitle", "DueDateTime", "DueDateTimeString", "ParentTitle", "TaskID"
                    },
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-lead-tasks-due-today-outermost-container tw-dashboard-widget-outermost-container",
                    ListenForDataChanges = true,
                    EmptyDatasetText = "There are no lead tasks due today.",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label= LabelConfiguration.TextOnly("<i class='icon-thumb-tack'></i> Your Lead Tasks Due Today"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                //view buttons
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("Refresh")
                                })
                                .WithCssClass("tw-gridform-refresh-button-wrapper"),

                                new GridConfiguration
                                {
                                    DoubleClickPropertyName = "ViewTask",
                                    DontAllowSelectAll = true,
                                    HideCheckmarks = true,
                                    ColumnSetup = new List<GridColumnConfiguration>
                                    {
                                        GridColumnConfiguration.Simple("DueDateTimeString", 50, "Due"),
                                        GridColumnConfiguration.Simple("ParentTitle", 60, "Lead"),
                                        GridColumnConfiguration.Simple("Title", 150, "Task"),
                                        GridColumnConfiguration.Simple("AssignedUserTitle", 60, "Assigned To"),
                                        GridColumnConfiguration.Simple("ViewTask", 40, "Action")
                                    }
                                },
                            }
                        }
                    }
                };
            }

        }

        /// <summary>
        /// Outer terminal status widget. The year and lead type picklists sit above a subview
        /// running LEADSTERMINALSTATUSESPIECHART. The DataAwareness PropertyName lists both fields,
        /// so changing either one refreshes the chart.
        /// </summary>
        public LayoutConfiguration LeadsTerminalStatusesForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "LEADSTERMINALSTATUSESWIDGETFORM",
                    DataFields = new List<String>
                    {
                        "EnrollmentSuperTermID", "LeadType", "PieChartData", "Categories"
                    },
                    IgnoreDirty = true,
                    CssClass = "tw-piechart-entire-widget-outermost-container tw-leads-terminal-statuses-outermost-container tw-dashboard-widget-outermost-container",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label= LabelConfiguration.TextOnly("<i class='icon-pie-chart'></i> Current Status Counts of Leads"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                new Horizontal
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        //upper buttons
                                        FieldConfiguration.Auto("EnrollmentSuperTermID").WithCssClass("tw-piechart-picklist"),
                                        FieldConfiguration.Auto("LeadType").WithCssClass("tw-piechart-picklist"),
                                        FieldConfiguration.Button("Refresh").WithCssClass("tw-float-image-left")
                                    })
                                    .WithCssClass("col-lg-4 col-md-4 col-xs-4")
                                    .WithHideLabels()
                                },
                                SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "LEADSTERMINALSTATUSESPIECHART")
                                .WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "EnrollmentSuperTermID, LeadType",
                                    Type = DataAwareChangeTypeEnum.RefreshConnectedView
                                })
                                .WithCssClass("tw-dashboard-piechart-actual-chart-container-outer-wrapper")
                            }
                        }
                    },

                }; ;
            }
        }

        /// <summary>
        /// Inner form rendered inside the terminal status subview; its only item is the pie chart
        /// field bound to PieChartData.
        /// </summary>
        public LayoutConfiguration LeadsTerminalStatusesPieChartForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "LEADSTERMINALSTATUSESPIECHARTFORM",
                    IgnoreDirty = true,
                    DataFields = new List<String>
                    {
                        "PieChartData", "Categories"
                    },
                    CssClass = "tw-dashboard-piechart-actual-chart-container-inner-wrapper tw-dashboard-lead-terminal-statuses-actual-chart-container-inner-wrapper",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.PieChart("PieChartData", "Categories")
                    },
                };
            }
        }

        /// <summary>
        /// Outer projected counts widget. The box title uses EnrollmentSuperTermTitle, the TermID
        /// picklist sits beside Refresh, and the subview running
        /// UPCOMINGSTUDENTENROLLMENTCOUNTSGRID refreshes when TermID changes.
        /// </summary>
        public LayoutConfiguration UpcomingStudentEnrollmentCountsWidgetForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "UPCOMINGSTUDENTENROLLMENTCOUNTSWIDGETFORM",
                    DataFields = new List<String>
                    {
                        "EnrollmentSuperTermTitle", "EnrollmentSuperTermID", "TermID"
                    },
                    IgnoreDirty = true,
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-lead-enrollment-counts-widget-outermost-container tw-dashboard-widget-outermost-container",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label= LabelConfiguration.TextOnly("<i class='icon-thermometer-3'></i> Projected Enrollment Counts for {{EnrollmentSuperTermTitle}}"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                new Horizontal
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        //upper buttons
                                        FieldConfiguration.Auto("TermID").WithLabel(LabelConfiguration.TextOnly("Select term to base projections on")).WithCssClass("tw-piechart-picklist")
                                    })
                                    .WithCssClass("col-lg-6 col-md-10 col-xs-10"),

                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        //upper buttons
                                        FieldConfiguration.Button("Refresh")
                                    })
                                    .WithCssClass("col-lg-6 col-md-2 col-xs-2")
                                },
                                SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "UPCOMINGSTUDENTENROLLMENTCOUNTSGRID")
                                .WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "TermID",
                                    Type = DataAwareChangeTypeEnum.RefreshConnectedView
                                })
                            }
                        }
                    },

                }; ;
            }
        }

        /// <summary>
        /// Grid of projection rows. Its EmptyDatasetText lists the setup steps, since the grid
        /// state returns null when no term is chosen and the rows come back empty without
        /// enrollments.
        /// </summary>
        public LayoutConfiguration UpcomingStudentEnrollmentCountsGridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "UPCOMINGSTUDENTENROLLMENTCOUNTSGRIDFORM",
                    IgnoreDirty = true,
                    DataFields = new List<String>
                    {
                        "EnrollmentSuperTermID", "CurrentSuperTermID", "TermID", "ProgramDisplayTitle", 
                        "TermDisplayTitle", "EnrollmentCount", "ClassMaxSize", "ClassIdealSize", "ClassGuesstimateSize",
                        "EnrolledLeftCount", "LeadWithdrawnCount" , "LeadFailedCount" , "LeadWaitlistCount" , 
                        "LeadOnHoldCount" , "LeadContractReturnedCount" , "LeadEnrollmentInProgressCount" , 
                        "LeadEnrollmentSkippedCount" , "LeadEnrollmentCompletedCount"
                    },
                    ListenForDataChanges = true,
                    EmptyDatasetText = "<storng>Oops! Something went wrong. See below for tips on how to fix the problem.</strong>" + 
                                        "<br />For this widget to work properly, make sure you: " + 
                                        "<br />(1) select an 'Enrollment Year For Leads Widgets' in System > Settings > Client Settings > Dashboard. The 'Enrollment Year' must be different than your Current Academic Year (e.g., typically, the enrollment year should be your next upcoming academic year) and " + 
                                        "<br />(2) select a 'Term' in the dropdown field above OR set a default 'Working Term' in System > Settings > Client Settings > Academic Year & Term Settings and " + 
                                        "<br />(3) make sure the 'Term' you select above has some enrollments already",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration()
                        {
                            // Seven columns: program, projected enrollments, waitlisted and on
                            // hold counts, and the ideal, maximum and guessed class sizes.
                            DontAllowSelectAll = true,
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("ProgramDisplayTitle", 50, "Program"),
                                GridColumnConfiguration.Simple("EnrollmentCount", 25, "Enrollments (proj.)"),
                                GridColumnConfiguration.Simple("LeadWaitlistCount", 25, "Waitlisted"),
                                GridColumnConfiguration.Simple("LeadOnHoldCount", 25, "On Hold"), 
                                GridColumnConfiguration.Simple("ClassIdealSize", 15, "Ideal"),
                                GridColumnConfiguration.Simple("ClassMaxSize", 15, "Max"),
                                GridColumnConfiguration.Simple("ClassGuesstimateSize", 15, "Guess")
                            }
                        }
                    }
                };
            }
        }


        /// <summary>
        /// Extended counts widget with the same layout as the basic one; its subview runs the
        /// extended grid state.
        /// </summary>
        public LayoutConfiguration UpcomingStudentEnrollmentCountsWidgetFormExtendedVersion
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "UPCOMINGSTUDENTENROLLMENTCOUNTSWIDGETFORMEXTENDEDVERSION",
                    DataFields = new List<String>
                    {
                        "EnrollmentSuperTermTitle", "EnrollmentSuperTermID", "TermID"
                    },
                    IgnoreDirty = true,
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-lead-enrollment-counts-widget-outermost-container-extended-version tw-dashboard-widget-outermost-container",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label= LabelConfiguration.TextOnly("<i class='icon-thermometer-3'></i> Projected Enrollment Counts for {{EnrollmentSuperTermTitle}}"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                new Horizontal
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        //upper buttons
                                        FieldConfiguration.Auto("TermID").WithLabel(LabelConfiguration.TextOnly("Select term to base projections on")).WithCssClass("tw-piechart-picklist")
                                    })
                                    .WithCssClass("col-lg-6 col-md-10 col-xs-10"),

                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        //upper buttons
                                        FieldConfiguration.Button("Refresh")
                                    })
                                    .WithCssClass("col-lg-6 col-md-2 col-xs-2")
                                },
                                SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "UPCOMINGSTUDENTENROLLMENTCOUNTSGRIDEXTENDEDVERSION")
                                .WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "TermID",
                                    Type = DataAwareChangeTypeEnum.RefreshConnectedView
                                })
                            }
                        }
                    },

                }; ;
            }
        }

        /// <summary>
        /// Extended grid with thirteen columns. The footnote states that the † columns are included
        /// in "All Enrolls (proj.)" and that missing class sizes show up as negative "Spots Left"
        /// values.
        /// </summary>
        public LayoutConfiguration UpcomingStudentEnrollmentCountsGridFormExtendedVersion
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "UPCOMINGSTUDENTENROLLMENTCOUNTSGRIDFORMEXTENDEDVERSION",
                    IgnoreDirty = true,
                    DataFields = new List<String>
                    {
                        "EnrollmentSuperTermID", "CurrentSuperTermID", "TermID", "ProgramDisplayTitle", 
                        "TermDisplayTitle", "NextSuperTermTitle", "EnrollmentCount", "ReEnrollmentCount", "ClassMaxSize", 
                        "ClassIdealSize", "ClassGuesstimateSize", "SpotsLeft", "EnrolledLeftCount", "LeadWaitlistCount", 
                        "LeadOnHoldCount", "LeadContractReturnedCount" , "LeadEnrollmentInProgressCount" , 
                        "LeadEnrollmentSkippedCount" , "LeadEnrollmentCompletedCount", "OtherLeadsCount"
                    },
                    ListenForDataChanges = true,
                    EmptyDatasetText = "<storng>Oops! Something went wrong. See below for tips on how to fix the problem.</strong>" + 
                                        "<br />For this widget to work properly, make sure you: " + 
                                        "<br />(1) select an 'Enrollment Year For Leads Widgets' in System > Settings > Client Settings > Dashboard. The 'Enrollment Year' must be different than your Current Academic Year (e.g., typically, the enrollment year should be your next upcoming academic year) and " + 
                                        "<br />(2) select a 'Term' in the dropdown field above OR set a default 'Working Term' in System > Settings > Client Settings > Academic Year & Term Settings and " + 
                                        "<br />(3) make sure the 'Term' you select above has some enrollments already",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration()
                        {
                            DontAllowSelectAll = true,
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("ProgramDisplayTitle", 30, "Program"),
                                GridColumnConfiguration.Simple("NextSuperTermTitle", 25, "Academic Year"),
                                GridColumnConfiguration.Simple("EnrollmentCount", 25, "<span style='color: green'>All Enrolls (proj.)</span>"),
                                GridColumnConfiguration.Simple("SpotsLeft", 20, "Spots Left (proj.)"),
                                GridColumnConfiguration.Simple("ReEnrollmentCount", 25, "Re-enrolls (proj.)†"),
                                GridColumnConfiguration.Simple("LeadEnrollmentCompletedCount", 25, "New Students†"),
                                GridColumnConfiguration.Simple("LeadContractReturnedCount", 30, "Leads in 'Contracts Returned'†"),
                                GridColumnConfiguration.Simple("LeadEnrollmentInProgressCount", 35, "Leads in 'Enrollments In Progress'†"),
                                GridColumnConfiguration.Simple("LeadWaitlistCount", 25, "Leads Waitlisted"),
                                GridColumnConfiguration.Simple("LeadOnHoldCount", 25, "Leads On Hold"), 
                                GridColumnConfiguration.Simple("OtherLeadsCount", 20, "Other Active Leads"),  
                                GridColumnConfiguration.Simple("ClassIdealSize", 15, "Ideal"),
                                GridColumnConfiguration.Simple("ClassMaxSize", 15, "Max")
                            }
                        },
                        FieldConfiguration.TemplateField("<span style='font-size: 11px;'>† Columns with this symbol are included in 'All Enrolls (proj.)'<br />* If you are seeing negative numbers in the 'Spots Left' column you need to provide class size numbers in your Lead Enrollment Configuration for the enrollment year (go to Admissions/Leads > Enrollment & Inquiries Setup > Lead Enrollment Configuration).")
                    }
                };
            }

        }

        /// <summary>
        /// Waitlist grid. The first column shows LastStatusCreatedDateString, the date the matching
        /// status was recorded, and a double-click opens the lead.
        /// </summary>
        public LayoutConfiguration WaitlistedLeadsGridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "WAITLISTEDLEADSGRIDFORM",
                    IgnoreDirty = true,
                    DataFields = new List<String>
                    {
                        "DateOfLead", "GridName", "ProgramTitle", "LeadID", "LastStatusCreatedDateString", "SuperTermCode"
                    },
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-waitlisted-leads-widget-outermost-container tw-dashboard-widget-outermost-container",
                    ListenForDataChanges = true,
                    EmptyDatasetText = "There are no waitlisted leads OR you haven't set a current Enrollment Year in System > Settings > Client Settings > Dashboard.",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label= LabelConfiguration.TextOnly("<i class='icon-clock-o'></i> Leads Waitlist"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                //upper buttons
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("Refresh")
                                })
                                .WithCssClass("tw-gridform-refresh-button-wrapper"),

                                new GridConfiguration
                                {
                                    DoubleClickPropertyName = "ViewLead",
                                    DontAllowSelectAll = true,
                                    HideCheckmarks = true,
                                    ColumnSetup = new List<GridColumnConfiguration>
                                    {
                                        GridColumnConfiguration.Simple("LastStatusCreatedDateString", 50, "Waitlist Date"),
                                        GridColumnConfiguration.Simple("DateOfLead", 50, "Date of Lead"),
                                        GridColumnConfiguration.Simple("GridName", 60, "Name"),
                                        GridColumnConfiguration.Simple("ProgramTitle", 60, "Program"),
                                        GridColumnConfiguration.Simple("SuperTermCode", 50, "Year"),
                                        GridColumnConfiguration.Simple("ViewLead", 40, "Action")
                                    }
                                },
                            }
                        }
                    }
                };
            }

        }

        /// <summary>
        /// On hold grid: the waitlist layout plus a Phase column from LastStatusPhaseTitle, which
        /// only OnHoldLeadsGrid copies into its records.
        /// </summary>
        public LayoutConfiguration OnHoldLeadsGridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "ONHOLDLEADSGRIDFORM",
                    IgnoreDirty = true,
                    DataFields = new List<String>
                    {
                        "DateOfLead", "ProgramTitle", "LeadID", "LastStatusCreatedDateString", "SuperTermCode", "LastStatusPhaseTitle", "GridName"
                    },
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-onhold-leads-widget-outermost-container tw-dashboard-widget-outermost-container",
                    ListenForDataChanges = true,
                    EmptyDatasetText = "There are no leads On Hold OR you haven't set a current Enrollment Year in System > Settings > Client Settings > Dashboard.",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label= LabelConfiguration.TextOnly("<i class='icon-hourglass-start'></i> Leads On Hold"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                //upper buttons
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("Refresh")
                                })
                                .WithCssClass("tw-gridform-refresh-button-wrapper"),

                                new GridConfiguration
                                {
                                    DoubleClickPropertyName = "ViewLead",
                                    DontAllowSelectAll = true,
                                    HideCheckmarks = true,
                                    ColumnSetup = new List<GridColumnConfiguration>
                                    {
                                        GridColumnConfiguration.Simple("LastStatusCreatedDateString", 50, "On Hold Date"),
                                        GridColumnConfiguration.Simple("DateOfLead", 50, "Date of Lead"),
                                        GridColumnConfiguration.Simple("GridName", 60, "Name"),
                                        GridColumnConfiguration.Simple("ProgramTitle", 50, "Program"),
                                        GridColumnConfiguration.Simple("SuperTermCode", 50, "Year"),
                                        GridColumnConfiguration.Simple("LastStatusPhaseTitle", 60, "Phase"),
                                        GridColumnConfiguration.Simple("ViewLead", 40, "Action")
                                    }
                                },
                            }
                        }
                    }
                };
            }

        }

        /// <summary>
        /// Outer stalled leads widget: year, program and day-count fields in one row, and a subview
        /// running STALLEDLEADSGRID. The subview refreshes when any of the three changes, and the
        /// grid reads each of them from its parameters.
        /// </summary>
        public LayoutConfiguration StalledLeadsWidgetForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "STALLEDLEADSWIDGETFORM",
                    DataFields = new List<String>
                    {
                        "EnrollmentSuperTermID", "ProgramID", "ViewTableData", "StalledDays"
                    },
                    IgnoreDirty = true,
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-lead-stalled-leads-widget-outermost-container tw-dashboard-widget-outermost-container",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label= LabelConfiguration.TextOnly("<i class='icon-exclamation-triangle' style='color: red'></i> Stalled Leads"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                new Horizontal
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        //upper buttons
                                        FieldConfiguration.Auto("EnrollmentSuperTermID").WithLabel(LabelConfiguration.TextOnly("Academic Year"))
                                    })
                                    .WithCssClass("col-lg-4 col-md-6 col-xs-12"),

                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        //upper buttons
                                        FieldConfiguration.Auto("ProgramID")
                                    })
                                    .WithCssClass("col-lg-4 col-md-6 col-xs-12"),

                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        //upper buttons
                                        FieldConfiguration.Auto("StalledDays").WithLabel(LabelConfiguration.TextOnly("Days"))
                                    })
                                    .WithCssClass("col-lg-2 col-md-6 col-xs-6"),

                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        //upper buttons
                                        FieldConfiguration.Button("Refresh")
                                    })
                                    .WithCssClass("col-lg-2 col-md-6 col-xs-6"),
                                },

                                SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "STALLEDLEADSGRID")
                                .WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "EnrollmentSuperTermID, ProgramID, StalledDays",
                                    Type = DataAwareChangeTypeEnum.RefreshConnectedView
                                })
                            }
                        }
                    },

                }; ;
            }
        }

        /// <summary>
        /// Stalled grid bound to the records built in StalledLeadsGrid. LastActionDate,
        /// LastActionTitle and DaysSinceLastAction come from the latest-activity comparison there.
        /// </summary>
        public LayoutConfiguration StalledLeadsGridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "STALLEDLEADSGRIDFORM",
                    IgnoreDirty = true,
                    DataFields = new List<String>
                    {
                        "GridName", "DateOfLead", "ProgramTitle", "SuperTermCode", "LastStatusPhaseTitle", 
                        "LastActionDate", "LastActionTitle", "DaysSinceLastAction", "LeadID"
                    },
                    ListenForDataChanges = true,
                    EmptyDatasetText = "There are no stalled leads OR you haven't set a current Enrollment Year in System > Settings > Client Settings > Dashboard.",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration()
                        {
                            DoubleClickPropertyName = "ViewLead",
                            DontAllowSelectAll = true,
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("LastActionDate", 50, "Last Action Date"),
                                GridColumnConfiguration.Simple("DaysSinceLastAction", 30, "Days Since"),
                                GridColumnConfiguration.Simple("LastActionTitle", 50, "Last Action"),
                                GridColumnConfiguration.Simple("DateOfLead", 50, "Lead Start Date"),
                                GridColumnConfiguration.Simple("GridName", 60, "Name"),
                                GridColumnConfiguration.Simple("ProgramTitle", 50, "Program"),
                                GridColumnConfiguration.Simple("SuperTermCode", 50, "Year"),
                                GridColumnConfiguration.Simple("LastStatusPhaseTitle", 50, "Phase"),
                                GridColumnConfiguration.Simple("ViewLead", 35, "Action")
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Outer funnel widget: a year picklist plus Refresh, and a subview for
        /// LEADENROLLMENTFUNNELDATA that refreshes when EnrollmentSuperTermID changes.
        /// </summary>
        public LayoutConfiguration LeadEnrollmentFunnelWidgetForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "LEADENROLLMENTFUNNELWIDGETFORM",
                    DataFields = new List<String>
                    {
                        "EnrollmentSuperTermTitle", "EnrollmentSuperTermID"
                    },
                    IgnoreDirty = true,
                    CssClass = "tw-template-format-entire-widget-outermost-container tw-lead-enrollment-funnel-widget-outermost-container tw-dashboard-widget-outermost-container",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label= LabelConfiguration.TextOnly("<i class='icon-sort-amount-asc'></i> Enrollment Funnel for {{EnrollmentSuperTermTitle}}"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                //upper buttons
                                new Horizontal
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Auto("EnrollmentSuperTermID").WithLabel(LabelConfiguration.TextOnly("Lead Enrollment Year")).WithCssClass("tw-piechart-picklist")
                                })
                                .WithCssClass("col-lg-10 col-md-10 col-xs-10"),

                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("Refresh")
                                })
                                .WithCssClass("col-lg-2 col-md-2 col-xs-2"),
                                },

                                SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "LEADENROLLMENTFUNNELDATA")
                                .WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "EnrollmentSuperTermID",
                                    Type = DataAwareChangeTypeEnum.RefreshConnectedView
                                })
                            }
                        }
                    },

                }; ;
            }
        }

        /// <summary>
        /// Funnel display. An inline list renders LeadEnrollmentFunnelTemplate for each item in
        /// LeadEnrollmentFunnelItems, followed by a nested subview for the totals state.
        /// </summary>
        public LayoutConfiguration LeadEnrollmentFunnelDataDisplayForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "LEADENROLLMENTFUNNELDATAFORM",
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    EmptyDatasetText = "For this widget to work properly, make sure you select an 'Enrollment Year For Leads Widgets' in System > Settings > Client Settings > Dashboard",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        //funnel widget
                        new InlineListConfiguration
                        {
                            // Names the list that LeadEnrollmentFunnelData places on the parameter
                            // bag.
                            PropertyName="LeadEnrollmentFunnelItems",
                            CssClass = "tw-lead-enrollment-funnel-template-wrapper",

                            Items = new List<LayoutFieldConfiguration>
                            {
                                new FieldSetConfiguration
                                {
                                    Collapsible=false,
                                    Collapsed=false,

                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.TemplateField("LeadEnrollmentFunnelTemplate")
                                    }
                                }
                            },

                        },

                        SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "LEADENROLLMENTFUNNELDATATOTALS"),
                    }
                }; ;
            }
        }

        /// <summary>
        /// Totals panel. The template fills two boxes, declined/withdrawn and deferred against
        /// enrolled and waitlisted, with counts and percentage strings. Below them it prints total
        /// leads and the overall enrollment percentage.
        /// </summary>
        public LayoutConfiguration LeadEnrollmentFunnelDataTotalsDisplayForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "LEADENROLLMENTFUNNELDATATOTALSFORM",
                    IgnoreDirty = true,
                    DataFields = new List<String>
                    {
                        "LeadWaitlistCount", "LeadOnHoldCount", "TotalLeadsCount", "LeadsNumberOfFailedAfterAcceptance", "LeadsPercentOfFailedAfterAcceptance", 
                        "LeadsNumberOfDeferredAfterAcceptance", "LeadsPercentOfDeferredAfterAcceptance", "LeadsNumberOfEnrolledAfterAcceptance", "LeadsPercentOfEnrolledAfterAcceptance", 
                        "LeadsPercentOfEnrolledOfAllLeads", "LeadsNumberOfAccepted"
                    },

                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(@"
                        <div style='margin-top: 20px; font-weight: bold'>
                            <p style='float: left; width: 100%; font-size: 16px; text-align: center'>After Accepted? ({{LeadsNumberOfAccepted}} Accepted)</p>
                            <div style='float: left; width: 100%'>
                                <div class='tw-enrollment-data-totals-left' style='float: left; width: 45%; border-radius: 25px; background: #FF9999; padding: 20px; min-height: 100px;'>
                                    <div style='float: left; width: 75%; text-align: left;'>
                                        <p>Declined/Withdrawn: {{LeadsNumberOfFailedAfterAcceptance}} ({{LeadsPercentOfFailedAfterAcceptance}})</p>
                                        <p>Deferred: {{LeadsNumberOfDeferredAfterAcceptance}} ({{LeadsPercentOfDeferredAfterAcceptance}})</p>
                                    </div>
                                    <div style='float: right; width: 15%'>
                                        <i class='icon-frown-o' style='color: red; font-size: 40px; font-weight: bold'></i>
                                    </div>
                                </div>
                                <div class='tw-enrollment-data-totals-right' style='float: right; width: 45%; border-radius: 25px; background: #abd7e5; padding: 20px; min-height: 100px;'>
                                    <div style='float: left; width: 15%'>
                                        <i class='icon-smile-o' style='color: green; font-size: 40px; font-weight: bold'></i>
                                    </div>
                                    <div style='float: right; width: 75%; text-align: right;'>
                                        <p>Enrolled: {{LeadsNumberOfEnrolledAfterAcceptance}} ({{LeadsPercentOfEnrolledAfterAcceptance}})</p>
                                        <p>Waitlisted: {{LeadWaitlistCount}}</p>
                                    </div>
                                </div>
                            </div>
                            <hr>
                            <p style='text-align: right; font-style: italic; font-weight: normal'>Total Leads: {{TotalLeadsCount}}, Enrollment: {{LeadsPercentOfEnrolledOfAllLeads}} </p>
                        </div>")
                    }
                }; ;
            }
        }

        /// <summary>
        /// Outer leads-with-issues widget; its subview runs LEADSWITHISSUESGRID and reruns when
        /// EnrollmentSuperTermID changes.
        /// </summary>
        public LayoutConfiguration LeadsWitIssuesWidgetForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "LEADSWITHISSUESWIDGETFORM",
                    DataFields = new List<String>
                    {
                        "EnrollmentSuperTermID"
                    },
                    IgnoreDirty = true,
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-lead-leads-with-issues-widget-outermost-container tw-dashboard-widget-outermost-container",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label= LabelConfiguration.TextOnly("<i class='icon-exclamation-triangle' style='color: red'></i> Leads With Issues"),

                            Items = new List<LayoutFieldConfiguration>
                            {
                                new Horizontal
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        //upper buttons
                                        FieldConfiguration.Auto("EnrollmentSuperTermID").WithLabel(LabelConfiguration.TextOnly("Academic Year"))
                                    })
                                    .WithCssClass("col-lg-4 col-md-6 col-xs-12"),

                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        //upper buttons
                                        FieldConfiguration.Button("Refresh")
                                    })
                                    .WithCssClass("col-lg-2 col-md-6 col-xs-6"),
                                },

                                SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "LEADSWITHISSUESGRID")
                                .WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "EnrollmentSuperTermID",
                                    Type = DataAwareChangeTypeEnum.RefreshConnectedView
                                })
                            }
                        }
                    },

                }; ;
            }
        }

        /// <summary>
        /// Issues grid. The "Highest Phase" column shows LastActionTitle and "Latest Phase" shows
        /// LastStatusPhaseTitle, both as supplied by GetLeadsWithIssuesBySuperTerm.
        /// </summary>
        public LayoutConfiguration LeadsWitIssuesGridForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "LEADSWITHISSUESGRIDFORM",
                    IgnoreDirty = true,
                    DataFields = new List<String>
                    {
                        "Firstname", "Lastname", "DateOfLead", "ProgramTitle", "LastStatusPhaseTitle", "LastActionTitle", "LeadID"
                    },
                    ListenForDataChanges = true,
                    EmptyDatasetText = "There are no leads with issues OR you haven't set a current Enrollment Year in System > Settings > Client Settings > Dashboard.",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration()
                        {
                            DoubleClickPropertyName = "ViewLead",
                            DontAllowSelectAll = true,
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("DateOfLead", 50, "Lead Start Date"),
                                GridColumnConfiguration.Simple("Lastname", 50, "Last"),
                                GridColumnConfiguration.Simple("Firstname", 50, "First"),
                                GridColumnConfiguration.Simple("ProgramTitle", 50, "Program"),
                                GridColumnConfiguration.Simple("LastActionTitle", 60, "Highest Phase"),
                                GridColumnConfiguration.Simple("LastStatusPhaseTitle", 60, "Latest Phase"),
                                GridColumnConfiguration.Simple("ViewLead", 35, "Action")
                            }
                        }
                    }
                };
            }
        }
    }
}
