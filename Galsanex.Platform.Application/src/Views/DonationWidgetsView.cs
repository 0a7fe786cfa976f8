using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Charts;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// One view holding the dashboard widgets for declines, returned eChecks and donation charts.
    /// Each state's LayoutCommand must equal, character for character, the LayoutCommand of one
    /// layout below. Subviews and buttons also refer to these commands and property names by
    /// string, so renaming any of them must be done everywhere at once.
    /// </summary>
    public class DonationWidgetsView : ViewConfiguration
    {
        #region DataFields
        [DataField]
        public bool HasUnresolved { get; set; }

        [DataField]
        public Guid PaymentID { get; set; }

        [DataField]
        public Guid PrimaryKeyID { get; set; }

        [DataField]
        public string EditCommand { get; set; }

        [DataField]
        public string EditViewName { get; set; }

        [DataField]
        public Guid DonationID { get; set; }

        /// <summary>
        /// The strings "Campaign", "Fund" and "Appeal" are compared exactly in the states and in
        /// the data-aware rules. A picklist value spelled any other way shows no selector and no
        /// data.
        /// </summary>
        [DataField]
        [DonationWidgetShowByPickList]
        public string ShowBy { get; set; }

        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public decimal Amount { get; set; }

        /// <summary>
        /// The current and previous campaign IDs use the same picklist without an "any" entry, so
        /// one specific campaign is always chosen.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(DonationCampaignsNoANYPickList), DisableFinder = true)]
        public Guid? DonationCampaignID { get; set; }

        [DataField]
        [PicklistField(PicklistName = typeof(DonationCampaignsNoANYPickList), DisableFinder = true)]
        public Guid? PreviousDonationCampaignID { get; set; }

        [DataField]
        [PicklistField(PicklistName = typeof(Fund.FundPickList), DisableFinder = true)]
        public Guid? DonationFundID { get; set; }

        /// <summary>
        /// Unlike the campaign and fund IDs, this one is not nullable. When no appeal is picked it
        /// holds Guid.Empty, which is also what the states fall back to.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(DonationAppeal.DonationAppealPickList), DisableFinder = true)]
        public Guid DonationAppealID { get; set; }

        [DataField]
        [NiceName("Tied To")]
        public string ParentTitle { get; set; }

        [DataField]
        public List<PieChartData> Data { get; set; }

        [DataField]
        public string[] Categories { get; set; }

        [DataField]
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.TemplateDateOnly)]
        public string PaymentDate { get; set; }

        [DataField]
        [NiceName("TransactionId from Authnet")]
        public string TransactionId { get; set; }

        [DataField]
        [NiceName("InvoiceNumber in JalmeVo")]
        public string InvoiceNumber { get; set; }

        [DataField]
        public string PaymentType { get; set; }

        [DataField]
        public string otid { get; set; }

        [DataField]
        public string DonationCampaignTitle { get; set; }

        [DataField]
        public string PreviousDonationCampaignTitle { get; set; }

        /// <summary>
        /// These chart settings are set only by the bar chart states. The breakdown and
        /// recent-donation forms do not list them.
        /// </summary>
        [DataField]
        public bool IsDashboardWidget { get; set; }

        [DataField]
        public string BarChartWidgetType { get; set; }

        [DataField]
        public int ChartWidth { get; set; }

        [DataField]
        public int ChartHeight { get; set; }

        [DataField]
        public int ChartTooltipFontSize { get; set; }
        #endregion

        #region States
        /// <summary>
        /// Builds the declined-payments box and tells the layout whether any unresolved declines
        /// exist. With a single SecureWith, the "at least one must pass" behaviour means that VIEW
        /// check must pass.
        /// </summary>
        public StateConfiguration Wrapper
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "WRAPPER",
                    LayoutCommand = "WRAPPERFORM",
                    SecureWith = new ViewSecurity(typeof(DeclinedPayment), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.RequiresAtLeastOneSecurityCheckMustPass },
                    Method = MethodConfiguration.LambdaMethod((p) => 
                        {
                            // Only whether any unresolved declines exist matters here. A null page
                            // counts the same as an empty one, and HasUnresolved stays false.
                            List<DeclinedPayment.Full> declines = DeclinedPayment.App.GetUnresolvedDeclines(null).PagedData;
                            return new { HasUnresolved = (declines != null && declines.Count > 0)};
                        })
                };
            }
        }

        public StateConfiguration Declines
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DECLINES",
                    LayoutCommand = "DECLINESFORM",
                    SecureWith = new ViewSecurity(typeof(DeclinedPayment), "VIEW"),
                    OperatingOnTypes = new List<Type> { typeof(Payment), typeof(DeclinedPayment) },
                    Method = MethodConfiguration.LambdaMethod((p) => 
                        {
                            // Returns the whole result from GetUnresolvedDeclines, while the
                            // Wrapper state reads only its PagedData. Both pass null for the same
                            // argument, so the banner and the grid are fed from the same call.
                            return DeclinedPayment.App.GetUnresolvedDeclines(null);
                        }),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.RequiresAtLeastOneSecurityCheckMustPass }
                };
            }
        }

        /// <summary>
        /// Opens the breakdown widget with ShowBy set to "Campaign", so the campaign selector is
        /// the one shown first.
        /// </summary>
        public StateConfiguration CampaignFundAppeal
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CAMPAIGNFUNDAPPEAL",
                    LayoutCommand = "CAMPAIGNFUNDAPPEALFORM",
                    SecureWith = new ViewSecurity(typeof(Donation), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.RequiresAtLeastOneSecurityCheckMustPass },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                        {
                            // The campaign client setting wins. The default donation template's
                            // campaign is used only when that setting is empty. If both are
                            // missing, or the template is not found, DonationCampaignID stays
                            // null.
                            Guid? currentCampaignID  = ClientSettings.DefaultCampaignForDonationWidgets.GetValue();

                            if (!currentCampaignID.HasValue)
                            {
                                var template = ClientSettings.DefaultDonationTemplateID.GetValue();

                                if (template.HasValue)
                                {
                                    // A template ID that no longer resolves leaves dT null. The
                                    // campaign then stays unset instead of throwing.
                                    DonationTemplate dT = DonationTemplate.App.Get(template.Value);

                                    if (dT != null) currentCampaignID = dT.DonationCampaignID;
                                }
                            }

                            return new { ShowBy = "Campaign", DonationCampaignID = currentCampaignID };
                        })
                };
            }
        }

        /// <summary>
        /// The month-by-month chart uses one campaign only, from client settings. When none is set,
        /// the title explains that in place of a campaign name.
        /// </summary>
        public StateConfiguration DashboardWidgetForDonationMonthByMonth
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DASHBOARDWIDGETFORDONATIONSMONTHBYMONTH",
                    LayoutCommand = "DASHBOARDWIDGETFORDONATIONSMONTHBYMONTHFORM",
                    SecureWith = new ViewSecurity(typeof(Donation), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.RequiresAtLeastOneSecurityCheckMustPass },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        Guid? currentCampaignID = ClientSettings.DefaultCampaignForDonationWidgets.GetValue();
                        string currentCampaignTitle = "No campaign selected in client settings.";

                        if (currentCampaignID.HasValue)
                        {
                            currentCampaignTitle = DonationCampaign.App.Get(currentCampaignID.Value).Title;
                        }

                        // The chart size and tooltip values (400 by 192, font 8) are the same as
                        // those in the year-over-year state. Keep the two in step if the widget
                        // boxes share a layout.
                        return new { DonationCampaignTitle = currentCampaignTitle, DonationCampaignID = currentCampaignID, IsDashboardWidget = true, BarChartWidgetType = "MonthByMonth", ChartWidth = 400, ChartHeight = 192, ChartTooltipFontSize = 8 };
                    })
                };
            }
        }

        /// <summary>
        /// Compares the configured current campaign with the configured previous-year campaign.
        /// Both come from client settings, not from the user's picks in the widget.
        /// </summary>
        public StateConfiguration DashboardWidgetForDonationsYearOverYear
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DASHBOARDWIDGETFORDONATIONSYEAROVERYEAR",
                    LayoutCommand = "DASHBOARDWIDGETFORDONATIONSYEAROVERYEARFORM",
                    SecureWith = new ViewSecurity(typeof(Donation), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.RequiresAtLeastOneSecurityCheckMustPass },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        Guid? currentCampaignID = ClientSettings.DefaultCampaignForDonationWidgets.GetValue();
                        Guid? previousCampaignID = ClientSettings.PreviousYearCampaignForDonationWidgets.GetValue();
                        string currentCampaignTitle = "No campaign selected in client settings.";
                        string previousCampaignTitle = "No campaign selected in client settings.";

                        if (currentCampaignID.HasValue)
                        {
                            currentCampaignTitle = DonationCampaign.App.Get(currentCampaignID.Value).Title;
                        }

                        if (previousCampaignID.HasValue)
                        {
                            previousCampaignTitle = DonationCampaign.App.Get(previousCampaignID.Value).Title;
                        }

                        // Guid? equality treats two unset settings as equal. When neither campaign
                        // is configured, the widget takes the "same campaign" branch and shows the
                        // warning, not an empty chart. When only one is set, the values differ and
                        // the chart branch runs with a null ID.
                        if (currentCampaignID != previousCampaignID)
                        {
                            return new {
                                DonationCampaignTitle = currentCampaignTitle,
                                DonationCampaignID = currentCampaignID,
                                PreviousDonationCampaignTitle = previousCampaignTitle,
                                PreviousDonationCampaignID = previousCampaignID,
                                IsDashboardWidget = true,
                                BarChartWidgetType = "YearOverYear",
                                ChartWidth = 400,
                                ChartHeight = 192,
                                ChartTooltipFontSize = 8
                            };
                        }
                        else
                        {
                            // This branch leaves out the IDs, BarChartWidgetType and chart sizes.
                            // IsSameCampaign = true hides the chart container and shows the "must
                            // select two different campaigns" message in the year-over-year form.
                            return new
                            {
                                DonationCampaignTitle = currentCampaignTitle,
                                PreviousDonationCampaignTitle = previousCampaignTitle,
                                IsDashboardWidget = true,
                                IsSameCampaign = true
                            };
                        }
                    })
                };
            }
        }

        /// <summary>
        /// Starts the recent-donations widget grouped by campaign, with the campaign from client
        /// settings. That campaign may be null.
        /// </summary>
        public StateConfiguration CampaignFundAppealForRecentDonations
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CAMPAIGNFUNDAPPEALFORRECENTDONATIONS",
                    LayoutCommand = "CAMPAIGNFUNDAPPEALFORRECENTDONATIONSFORM",
                    SecureWith = new ViewSecurity(typeof(Donation), "VIEW"),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.RequiresAtLeastOneSecurityCheckMustPass },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                        {
                            // This state reads only the campaign client setting and has no
                            // fallback to the default donation template, unlike
                            // CampaignFundAppeal.
                            Guid? currentCampaignID = ClientSettings.DefaultCampaignForDonationWidgets.GetValue();
                            return new { ShowBy = "Campaign", DonationCampaignID = currentCampaignID };
                        })
                };
            }
        }

        public StateConfiguration CampaignFundAppealPieChart
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CAMPAIGNFUNDAPPEALPIECHART",
                    LayoutCommand = "CAMPAIGNFUNDAPPEALPIECHARTFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                        {
                            // ShowBy defaults to "Campaign" when the parameter is absent. The
                            // comparisons below are exact and case-sensitive, so any other value
                            // leaves data null and the state returns null instead of a chart.
                            string showBy = p.GetValueOr("ShowBy", "Campaign");
                            List<PieChartData> data = null;

                            // When no ID was posted for the chosen grouping, Guid.Empty is passed
                            // to the breakdown call.
                            if (showBy == "Campaign")
                                data = DonationWidget.App.GetDonationCampaignBreakdown(p.GetValueOr("DonationCampaignID", Guid.Empty));
                            else if (showBy == "Fund")
                                data = DonationWidget.App.GetDonationFundBreakdown(p.GetValueOr("DonationFundID", Guid.Empty));
                            else if (showBy == "Appeal")
                                data = DonationWidget.App.GetDonationAppealBreakdown(p.GetValueOr("DonationAppealID", Guid.Empty));

                            if (data != null)
                            {
                                // Each total below is the largest value of that field across the
                                // breakdown rows (sort descending, take the first), not a sum.
                                // With rows whose TotalPaid values are 120 and 80, TotalPaid is
                                // 120. An empty list gives 0, false or null for each total.
                                return new { 
                                    Data = data, 
                                    Categories = new string[] { "Gifts", "Pledges" },
                                    TotalPaid = data.OrderByDescending(x=>x.TotalPaid).Select(x=>x.TotalPaid).FirstOrDefault(),
                                    TotalUnpaid = data.OrderByDescending(x=>x.TotalUnPaid).Select(x=>x.TotalUnPaid).FirstOrDefault(),
                                    TotalRaised = data.OrderByDescending(x=>x.TotalRaised).Select(x=>x.TotalRaised).FirstOrDefault(),
                                    TotalExceededPaid = data.OrderByDescending(x=>x.TotalExceededPaid).Select(x=>x.TotalExceededPaid).FirstOrDefault(),
                                    Goal = data.OrderByDescending(x=>x.Goal).Select(x=>x.Goal).FirstOrDefault(),
                                    GoalMet = data.OrderByDescending(x=>x.GoalMet).Select(x=>x.GoalMet).FirstOrDefault(),
                                    PercentComplete = data.OrderByDescending(x=>x.PercentComplete).Select(x=>x.PercentComplete).FirstOrDefault(),
                                    SpecialNote = data.OrderByDescending(x=>x.SpecialNote).Select(x=>x.SpecialNote).FirstOrDefault()
                                };
                            }
                            else
                            {
                                return null;
                            }
                        })
                };
            }
        }

        /// <summary>
        /// The newest five donations for the chosen campaign, fund or appeal. The grid double-click
        /// uses the selected row to open the donation.
        /// </summary>
        public StateConfiguration RecentDonationsList
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "RECENTDONATIONSLIST",
                    LayoutCommand = "RECENTDONATIONSLISTFORM",
                    SecureWith = new ViewSecurity(typeof(Donation), "VIEW"),
                    OperatingOnTypes = new List<Type>() { typeof(Donation) },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Unlike the pie chart state, an unrecognised ShowBy here returns an empty
                        // list, not null, so the grid shows its EmptyDatasetText.
                        string showBy = p.GetValueOr("ShowBy", "Campaign");
                        List<Donation.Full> recent = new List<Donation.Full>();

                        // The full set for the campaign, fund or appeal is fetched, then sorted
                        // newest-first by DonatedOn, and the first five are kept. A tie on
                        // DonatedOn has no defined order.
                        if (showBy == "Campaign")
                            recent = Donation.App.GetByDonationCampaignID(p.GetValueOr("DonationCampaignID", Guid.Empty), null).OrderByDescending(X => X.DonatedOn).Take(5).ToList();
                        else if (showBy == "Fund")
                            recent = Donation.App.GetByFundID(p.GetValueOr("DonationFundID", Guid.Empty), null).OrderByDescending(X => X.DonatedOn).Take(5).ToList();
                        else if (showBy == "Appeal")
                            recent = Donation.App.GetByDonationAppealID(p.GetValueOr("DonationAppealID", Guid.Empty), null).OrderByDescending(X => X.DonatedOn).Take(5).ToList();

                        return recent;
                    }),
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.RequiresAtLeastOneSecurityCheckMustPass }
                };
            }
        }
        #endregion

        #region ActionableStates
        /// <summary>
        /// The method is bound by its name as a string. Renaming GetReturnedEChecks breaks this
        /// state at run time, not at compile time.
        /// </summary>
        public StateConfiguration ReturnedEChecks
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ReturnedEChecks",
                    SecurityBehavior = new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.RequiresAtLeastOneSecurityCheckMustPass },
                    LayoutCommand = "ReturnedEChecksForm",
                    Method = MethodConfiguration.MethodInvoke(typeof(DeclinedPayment.App), "GetReturnedEChecks"),
                    SecureWith = new ViewSecurity(typeof(DeclinedPayment), "VIEW"),
                };
            }
        }

        /// <summary>
        /// Needs a selected returned-check row, which is passed to
        /// GetPaymentsForReturnedECheckInvoice, also bound by name. The grid opens it on
        /// double-click and from its Action column.
        /// </summary>
        public StateConfiguration ReconcileReturnedECheck
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ReconcileReturnedECheck",
                    LayoutCommand = "ReconcileReturnedECheckForm",
                    Label = LabelConfiguration.TextOnly("Resolve"),
                    Method = MethodConfiguration.MethodInvoke(typeof(DeclinedPayment.App), "GetPaymentsForReturnedECheckInvoice"),
                    SecureWith = new ViewSecurity(typeof(DeclinedPayment), "VIEW"),
                    Selection = SelectionConfiguration.IsRequired()
                };
            }
        }

        /// <summary>
        /// The target command and view come from each row's EditCommand and EditViewName, and
        /// PrimaryKeyID is mapped to MapParentIDToOnEdit. A decline row without those values has
        /// nowhere to open. Declines can belong to different kinds of item, so the target varies
        /// per row.
        /// </summary>
        public ViewLinkConfiguration ViewThing
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    GetCommandFromPropertyName = "EditCommand",
                    GetViewNameFromPropertyName = "EditViewName",
                    GetViewNameParameterMap = new ParameterMap("PrimaryKeyID", "MapParentIDToOnEdit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("View Item<br />(e.g., Donation, Application, etc.) Tied to Payment", "tw-icon-export-square"),
                };
            }
        }

        /// <summary>
        /// Same link as ViewThing with a short label, so it fits the grid's Action column. The two
        /// must keep the same property names and parameter map.
        /// </summary>
        public ViewLinkConfiguration ViewThingDashboard
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    GetCommandFromPropertyName = "EditCommand",
                    GetViewNameFromPropertyName = "EditViewName",
                    GetViewNameParameterMap = new ParameterMap("PrimaryKeyID", "MapParentIDToOnEdit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextOnly("View"),
                };
            }
        }

        /// <summary>
        /// Sends a signal to open the UNRESOLVED command of DeclinedPaymentsView instead of opening
        /// a window. It is used as the button above the declines grid.
        /// </summary>
        public ViewLinkConfiguration UnresolvedGrid
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(DeclinedPaymentsView),
                    Command = "UNRESOLVED",
                    Label = LabelConfiguration.Html("<span class=\"tw-pointer btn btn-app tw-nice-button btn-minier btn-danger\">Go to Payment Resolution Table</span>"),
                    Launch = LaunchConfiguration.Signal,
                };
            }
        }

        /// <summary>
        /// Opens the donation edit view's MAIN command for the selected row.
        /// </summary>
        public ViewLinkConfiguration ViewDonation
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationAdminEditView),
                    Command = "MAIN",
                    Label = LabelConfiguration.TextAndIcon("View", "tw-icon-edit"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }
        #endregion

        #region Layouts
        /// <summary>
        /// HasUnresolved drives two opposite rules below. When it is true, the DECLINES subview is
        /// shown and the "no unresolved declined payments" note is hidden. When it is false, the
        /// reverse happens. Both rules must keep the same property and value.
        /// </summary>
        public LayoutConfiguration WrapperForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "WRAPPERFORM",
                    DataFields = new List<string> { "HasUnresolved", },
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-declined-payments-widget-outermost-container tw-dashboard-widget-outermost-container",
                    Items = new List<LayoutFieldConfiguration> 
                    {
                        new BoxFormConfiguration {
                            Label = LabelConfiguration.TextOnly("<i class='icon-exclamation-triangle' style='color: red'></i> Declined Payments"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("<p>Listed below are payments that were declined when we attempted to process them.</p> <button class='btn btn-white btn-warning btn-bold' style='margin-bottom: 10px' data-toggle='collapse' data-target='#dopaymentdeclinehelp'> <span class='icon-question-circle orange'></span> Click Here For Instructions [+/-] <span class='icon-caret-down'></span></button><div class='tw-assessment-note alert alert-info collapse' id='dopaymentdeclinehelp' style='height: auto; margin: 0px 0px 15px 15px; font-style: normal; float: left;'> <p>Use the table below to <strong>View</strong> the item (e.g., Donation, Application, Contract, etc.) that contains the declined payment. Usually, payments are declined because (A) the payer had issues with their payment method (e.g., insufficient funds) or (B) there is an issue with your Authorize.net account.</p><p>If the payer is at fault (this is by far the most common reason for declined payments), click on <strong>View</strong> to the view the item with the declined payment.<p><ul><li>For any declined payment, it is always prudent to go into your Authorize.net account and look up the transaction in question for clues about what may have gone wrong. Tips: be sure to look in both settled transactions (for payments older than a day or two) and unsettled transactions (for new payments in the last day or two) to locate the transaction in Authorize.net (<a href='https://assets.example/Help/step1-transaction-search.png' target='_blank'>Example <i class='icon-external-link'></i></a>). After locating it (<a href='https://assets.example/Help/step2-locate-decline.png' target='_blank'>Example <i class='icon-external-link'></i></a></a>), open it up to view the details and read the <strong>Transaction Status</strong> (<a href='https://assets.example/Help/step3-read-transaction-status.png' target='_blank'>Example <i class='icon-external-link'></i></a></a>) which usually contains more details about the reason for the decline. This may help you narrow down the potential issues and figure out if it has to do with the user's payment method, your Authorize.net account, or even an issue in JalmeVo (if everything else otherwise looks fine in Authorize.net for that transaction). This should be your first step.</il><li>If the issue is due to a <strong>credit card</strong> problem, then cancel future Authorize.net credit card payments for that item and convert to offline payments logged manually. Then, ask the payer to remit future payments offline (e.g., check) so you can log it manually into JalmeVo OR if the payer chooses to give you a new credit card, you may convert the item back to Authorize.net payments once again with the new information for re-processing.</li><li>If the issue is due to a <strong>returned/bounced eCheck</strong>, then instead use the 'Unresolved Returned eChecks' widget on the JalmeVo dashboard to resolve the issue.<br /></il></ul><p>Once the issue is resolved, go to the <strong>Payment Resolution Table</strong> and mark the item resolved so that JalmeVo no longer notifies you about the issue with that item.</p><p>If, on the other hand, the issue is not with the payer but with your Authorize.net account, you must check your Authorize.net configuration to ensure everything is correctly set up. Be sure to reference the 'Help' button in the Donations table for help setting up your Authorize.net account properly.</p></div>")
                                .WithCssClass("col-lg-10 col-md-10 col-xs-10"),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("Refresh"),
                                })
                                .WithCssClass("col-lg-2 col-md-2 col-xs-2"),
                                SubviewConfiguration.Simple("null", typeof(DonationWidgetsView), "DECLINES")
                                .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasUnresolved", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField("<div style='width: 100%; clear: left;'>There are no unresolved declined payments.</div>")
                                })
                                .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HasUnresolved", Value = true, Type = DataAwareChangeTypeEnum.Hide })
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Rows come from the Declines state. The names listed in DataFields include those that the
        /// grid columns and the ViewThing links read from each row (EditCommand, EditViewName,
        /// PrimaryKeyID).
        /// </summary>
        public LayoutConfiguration DeclinesForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DECLINESFORM",
                    DataFields = new List<string> { "PaymentDate", "Amount", "PaymentDescription", "ParentTitle", "PaymentID", "PrimaryKeyID", "DonationID", "EditCommand", "EditViewName" },
                    EmptyDatasetText = "There are no unresolved declines.",
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Button("UnresolvedGrid"),
                        new GridConfiguration
                        {
                            DoubleClickPropertyName = "ViewThing",
                            DontAllowSelectAll = true,
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("PaymentDate", 50, "Date"),
                                GridColumnConfiguration.Simple("Amount", 50),
                                GridColumnConfiguration.Simple("PaymentDescription", 140, "Description"),
                                GridColumnConfiguration.Simple("ParentTitle", 140),
                                GridColumnConfiguration.Simple("ViewThingDashboard", 50, "Action")
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// The ShowBy picklist decides which single selector is visible. Each selector's data-aware
        /// value must match one of the strings the pie chart state tests ("Campaign", "Fund",
        /// "Appeal").
        /// </summary>
        public LayoutConfiguration CampaignFundAppealForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "CAMPAIGNFUNDAPPEALFORM",
                    DataFields = new List<string> { "ShowBy", "DonationCampaignID", "DonationFundID", "DonationAppealID", "Data", "Categories" },
                    IgnoreDirty = true,
                    CssClass = "tw-piechart-entire-widget-outermost-container tw-donations-breakdown-outermost-container tw-dashboard-widget-outermost-container",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("<i class='icon-pie-chart'></i> Donation Breakdown"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal 
                                {
                                    // The refresh rule on the subview below lists four properties
                                    // in one comma-separated string. A change to any of them
                                    // reloads the pie chart with the current selections.
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    { 
                                        FieldConfiguration.Auto("ShowBy", "null")
                                        .WithCssClass("tw-piechart-donations-breakdown-showby-selector tw-piechart-picklist")
                                    })
                                    .WithCssClass("col-lg-5 col-md-12 col-xs-12"),
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("DonationCampaignID")
                                        .WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ShowBy", Value = "Campaign", Type = DataAwareChangeTypeEnum.Show})
                                        .WithCssClass("tw-donations-breakdown-widget-campaign-selector tw-piechart-picklist"),
                                        FieldConfiguration.Auto("DonationFundID")
                                        .WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ShowBy", Value = "Fund", Type = DataAwareChangeTypeEnum.Show})
                                        .WithCssClass("tw-donations-breakdown-widget-fund-selector tw-piechart-picklist "),
                                        FieldConfiguration.Auto("DonationAppealID")
                                        .WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ShowBy", Value = "Appeal", Type = DataAwareChangeTypeEnum.Show})
                                        .WithCssClass("tw-donations-breakdown-widget-appeal-selector tw-piechart-picklist")
                                    })
                                    .WithCssClass("col-lg-5 col-md-12 col-xs-12").WithHideLabels(),
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Button("Refresh"),
                                    })
                                    .WithCssClass("col-lg-2 col-md-12 col-xs-12")
                                },
                                SubviewConfiguration.Simple("null", typeof(DonationWidgetsView), "CAMPAIGNFUNDAPPEALPIECHART")
                                .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "DonationCampaignID,DonationFundID,ShowBy,DonationAppealID", Type = DataAwareChangeTypeEnum.RefreshAndWaitAny })
                                .WithCssClass("tw-dashboard-piechart-actual-chart-container-outer-wrapper"),
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// The chart is drawn in a ticketed iframe. The values listed in DataFields, including the
        /// chart type and sizes from the state, travel with this form's data.
        /// </summary>
        public LayoutConfiguration DashboardWidgetForDonationMonthByMonthForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DASHBOARDWIDGETFORDONATIONSMONTHBYMONTHFORM",
                    DataFields = new List<string> { "DonationCampaignTitle", "DonationCampaignID", "Data", "Categories", "IsDashboardWidget", "BarChartWidgetType", "ChartWidth", "ChartHeight", "ChartTooltipFontSize" },
                    IgnoreDirty = true,
                    CssClass = "tw-barchart-format-widget-outermost-container tw-donations-month-by-month-widget-outermost-container tw-dashboard-widget-outermost-container",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("<i class='icon-bar-chart'></i> Month By Month Donations"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField("Showing data for: {{DonationCampaignTitle}}"),
                                })
                                .WithCssClass("col-lg-10 col-md-10 col-xs-10"),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("Refresh"),
                                })
                                .WithCssClass("col-lg-2 col-md-2 col-xs-2"),
                                IFrameConfiguration.Simple("/admin/reports/charts/Default.aspx")
                                .WithTickets()
                                .WithLoadingHtml("<div>Loading Report, Please Wait.</div><img src=\"https://assets.example/themes/images/loading.gif\"/>"),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField("<span style='font-size: 11px;'>* Widget displays one-time gifts + recur installments <em>paid</em> + total pledged each month. Future projections for recur gifts are <b>not</b> included.<br />** To change campaign, go to System > Settings > Client Settings > Dashboard</span>"),
                                })
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// IsSameCampaign is not a property of this class. It comes only from the same-campaign
        /// branch of the state, and here it toggles the chart container against the warning text.
        /// </summary>
        public LayoutConfiguration DashboardWidgetForDonationsYearOverYearForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DASHBOARDWIDGETFORDONATIONSYEAROVERYEARFORM",
                    DataFields = new List<string> { "DonationCampaignTitle", "DonationCampaignID", "PreviousDonationCampaignTitle", "PreviousDonationCampaignID", "Data", "Categories", "IsDashboardWidget", "BarChartWidgetType", "ChartWidth", "ChartHeight", "ChartTooltipFontSize", "IsSameCampaign" },
                    IgnoreDirty = true,
                    CssClass = "tw-barchart-format-widget-outermost-container tw-donations-year-over-year-widget-outermost-container tw-dashboard-widget-outermost-container",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            // The heading below stamps the server's current date at the moment
                            // this layout is built, formatted "MMMM dd" (for example "March 05").
                            // It is not taken from either campaign's dates.
                            Label = LabelConfiguration.TextOnly("<i class='icon-bar-chart'></i> Year Over Year Donations"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField("{{PreviousDonationCampaignTitle}} vs {{DonationCampaignTitle}} as of " + DateTime.Now.ToString("MMMM dd")),
                                })
                                .WithCssClass("col-lg-10 col-md-10 col-xs-10"),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.Button("Refresh"),
                                })
                                .WithCssClass("col-lg-2 col-md-2 col-xs-2"),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    IFrameConfiguration.Simple("/admin/reports/charts/Default.aspx")
                                    .WithTickets()
                                    .WithLoadingHtml("<div>Loading Report, Please Wait.</div><img src=\"https://assets.example/themes/images/loading.gif\"/>"),
                                })
                                .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "IsSameCampaign", Value = true, Type = DataAwareChangeTypeEnum.Hide }),
                                FieldConfiguration.TemplateField("<p style='font-weight: bold'><br />Current Campaign cannot be the same as Previous Campaign, you must select two different campaigns for this widget to work. Go to System > Settings > Client Settings > Dashboard to adjust one of the campaigns.</p>")
                                .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "IsSameCampaign", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField("<span style='font-size: 11px;'>* Widget displays total pledged or donated, <strong>not</strong> amounts paid.<br />** Dates compared are based on begin and end dates of <em>current</em> campaign.<br />*** To change campaigns, go to System > Settings > Client Settings > Dashboard</span>"),
                                })
                            }
                        }
                    }
                };
            }
        }

        public LayoutConfiguration CampaignFundAppealForRecentDonationsForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "CAMPAIGNFUNDAPPEALFORRECENTDONATIONSFORM",
                    DataFields = new List<string> { "ShowBy", "DonationCampaignID", "DonationFundID", "DonationAppealID" },
                    IgnoreDirty = true,
                    CssClass = "tw-dashboard-piechart-actual-chart-container-inner-wrapper tw-dashboard-recent-donations-actual-chart-container-inner-wrapper",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("<i class='icon-free-code-camp'></i> Recent Donations"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal 
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    { 
                                        FieldConfiguration.Auto("ShowBy", "null")
                                        .WithCssClass("tw-piechart-donations-null tw-piechart-picklist")
                                    })
                                    .WithCssClass("col-lg-5 col-md-12 col-xs-12"),
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("DonationCampaignID")
                                        .WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ShowBy", Value = "Campaign", Type = DataAwareChangeTypeEnum.Show})
                                        .WithCssClass("tw-piechart-donations-campaign tw-piechart-picklist"),
                                        FieldConfiguration.Auto("DonationFundID")
                                        .WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ShowBy", Value = "Fund", Type = DataAwareChangeTypeEnum.Show})
                                        .WithCssClass("tw-piechart-donations-fund tw-piechart-picklist "),
                                        FieldConfiguration.Auto("DonationAppealID")
                                        .WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "ShowBy", Value = "Appeal", Type = DataAwareChangeTypeEnum.Show})
                                        .WithCssClass("tw-piechart-donations-appeal tw-piechart-picklist")
                                    })
                                    .WithCssClass("col-lg-5 col-md-12 col-xs-12").WithHideLabels(),
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Button("Refresh"),
                                    })
                                    .WithCssClass("col-lg-2 col-md-12 col-xs-12")
                                },
                                SubviewConfiguration.Simple("null", typeof(DonationWidgetsView), "RECENTDONATIONSLIST")
                                .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "DonationCampaignID,DonationFundID,ShowBy,DonationAppealID", Type = DataAwareChangeTypeEnum.RefreshAndWaitAny }),
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// The template below relies on GoalMet. When it is true, the "exceeded by" line and the
        /// congratulations note appear. When it is false, the percent to goal appears instead. The
        /// goal block is shown only when Goal is not empty.
        /// </summary>
        public LayoutConfiguration CampaignFundAppealPieChartForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "CAMPAIGNFUNDAPPEALPIECHARTFORM",
                    IgnoreDirty = true,
                    CssClass = "tw-dashboard-piechart-actual-chart-container-inner-wrapper tw-dashboard-donations-breakdown-actual-chart-container-inner-wrapper",
                    DataFields = new List<string> { "Data", "Categories", "TotalPaid", "TotalUnpaid", "TotalRaised", "TotalExceededPaid", "Goal", "GoalMet", "PercentComplete", "SpecialNote" },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.PieChart("Data", "Categories"),
                        FieldConfiguration.TemplateField(@"
                        <div class='tw-donation-breakdown-totals-outer-wrapper' style='font-size: 11px; text-align: right; margin-top: -20px;'>
                            <div style='text-align: right; border-top: 1px solid #585858; float: right; width: 225px;'>
							    <strong>Total Paid:</strong> <span style='color:#052'>{{TotalPaid}}</span><br />
                                <strong>Total Unpaid:</strong> <span style='color: #811'>{{TotalUnpaid}}</span>
                            </div>
                            <div style='text-align: right; border-top: 1px solid #585858; float: right; width: 225px; clear: both'>
                                <strong>Total Raised (Paid + Unpaid):</strong> <span style='color: #052'>{{TotalRaised}}</span><br />
                                {{#if GoalMet}}<strong>Goal Exceeded By:</strong> <span style='color: #438eb9; letter-spacing: .5px; font-weight: bold'>{{TotalExceededPaid}}</span><br />{{/if}}
                            </div>
                            {{#notEmpty Goal}}
                            <div style='font-size: 13px; font-weight: bold; margin-top: 5px; clear: both;'>Goal: <span style='color: #438eb9'>{{Goal}}</span>{{#if GoalMet}} <span style='font-style: italic; color: #ff6600;'>Goal Met! Congrats from the JalmeVo team! :)</span>{{/if}}</div>
                            {{#unless GoalMet}}<div style='clear: both; font-style: italic; font-size: 12px;'><strong>Percent to Goal:</strong> {{PercentComplete}}</div>{{/unless}}
                            {{/notEmpty}}
						</div>
                        {{#notEmpty SpecialNote}}<div style='clear: both; font-size: 11px;'>{{SpecialNote}}</div>{{/notEmpty}}
					    ")
                    }
                };
            }
        }

        /// <summary>
        /// Reloads when its data changes. The Date, Amount, Type and Donor(s) columns read their
        /// values from the Donation rows returned by the RecentDonationsList state.
        /// </summary>
        public LayoutConfiguration RecentDonationsListForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "RECENTDONATIONSLISTFORM",
                    IgnoreDirty = true,
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-recent-donations-outermost-container tw-dashboard-widget-outermost-container",
                    ListenForDataChanges = true,
                    EmptyDatasetText = "There are no recent donations.",
                    DataFields = new List<string> { "DonatedOn", "DonationType", "Amount", "ParentTitle", "DonorProfileTitle", "DonationID" },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Opens the donation edit view for the row, which requires a
                            // selection.
                            DoubleClickPropertyName = "ViewDonation",
                            DontAllowSelectAll = true,
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("DonatedOn", 50, "Date"),
                                GridColumnConfiguration.Simple("Amount", 50),
                                GridColumnConfiguration.Simple("DonationType", 120, "Type"),
                                GridColumnConfiguration.Simple("DonorProfileTitle", 160, "Donor(s)"),
                                GridColumnConfiguration.Simple("ViewDonation", 50, "Action")
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Rows come from GetReturnedEChecks. Double-clicking a row or using its Action column
        /// opens the reconcile form for that returned check.
        /// </summary>
        public LayoutConfiguration ReturnedEChecksForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "ReturnedEChecksForm",
                    EmptyDatasetText = "There are no unresolved returned eChecks.",
                    IgnoreDirty = true,
                    CssClass = "tw-grid-format-entire-widget-outermost-container tw-returned-echecks-widget-outermost-container tw-dashboard-widget-outermost-container",
                    DataFields = new List<string> { "InvoiceNumber", "DeclinedPaymentID", "Amount" },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new BoxFormConfiguration {
                            Label = LabelConfiguration.TextOnly("<i class='icon-exclamation-triangle' style='color: red'></i> Unresolved Returned eChecks"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                new GridConfiguration
                                {
                                    // A double-click runs the same state as the Action column
                                    // button, so both need a row selected.
                                    DoubleClickPropertyName = "ReconcileReturnedECheck",
                                    DontAllowSelectAll = true,
                                    HideCheckmarks = true,
                                    ColumnSetup = new List<GridColumnConfiguration>
                                    {
                                        GridColumnConfiguration.Simple("InvoiceNumber", 80, "Invoice Number"),
                                        GridColumnConfiguration.Simple("Amount", 80),
                                        GridColumnConfiguration.Simple("ReconcileReturnedECheck", 40, "Action")
                                    }
                                }
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Lists every transaction on the returned check's invoice, and each transaction has its
        /// own "Choose This One" button. Amount is prefixed with a literal dollar sign here rather
        /// than using the money template.
        /// </summary>
        public LayoutConfiguration ReconcileReturnedECheckForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "ReconcileReturnedECheckForm",
                    IgnoreDirty = true,
                    DataFields = new List<string> { "PaymentID", "PaymentType", "PaymentDate", "Amount", "InvoiceID", "DeclinedPaymentID", "InvoiceNumber", "otid" },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close").WithESC()
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<h2>Transaction(s) for Invoice {{InvoiceNumber}}</h2><p>Listed below are all the transactions (i.e., payments) that have been made on Invoice {{InvoiceNumber}}. If you see <strong>one single transaction</strong> listed, great! Your job is easy, just click the button to select that transaction and it will be removed from JalmeVo so that JalmeVo no longer thinks you received that payment. You will be able to go back to the original item (e.g., enrollment contract, donation, etc.) that had a bounced eCheck and ask the payer to remit the payment again.</p><p>If you see <strong>more than one transaction</strong> listed, you will need to do a little more digging to know which is the correct one to select. JalmeVo is unable to know which ones, specifically, need to be canceled because Authorize.net does not send us that information. So, you (or an admin at your school) must go into your Authorize.net account, click on the 'Reports' tab and then click on 'Returns' in the left menu. Locate the returned eCheck and take note of the Transaction ID listed there. Locate that very same ID with one of the transactions listed below and select that one. Once that is completed, you will be able to go back to the original item (e.g., enrollment contract, donation, etc.) that had a bounced eCheck and ask the payer to remit the payment again.</p><hr>"),
                        new InlineListConfiguration {
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("Original TransactionId: {{otid}}"),
                                FieldConfiguration.TemplateField("Original Payment Date: {{PaymentDate}}"),
                                FieldConfiguration.TemplateField("Amount: ${{Amount}}"),
                                FieldConfiguration.Button("ReconcileThisOne"),
                                FieldConfiguration.TemplateField("<hr>")
                            }
                        }
                    }
                };
            }
        }
        #endregion
    

        #region Actions
        /// <summary>
        /// Invokes ReconcileDeclinedECheck by name on the transaction row whose button was pressed.
        /// When an invoice lists several transactions, staff choose the one that matches the
        /// returned check. The form text tells them to match the Transaction ID shown in
        /// Authorize.net.
        /// </summary>
        public ActionConfiguration ReconcileThisOne
        {
            get
            {
                return new ActionConfiguration
                {
                        Command = "ReconcileThisOne",
                        Method = MethodConfiguration.MethodInvoke(typeof(DeclinedPayment.App), "ReconcileDeclinedECheck"),
                        Label = LabelConfiguration.Html("<span class=\"tw-pointer btn btn-app tw-nice-button btn-minier btn-primary\">Choose This One</span>"),   
                        Selection = SelectionConfiguration.IsRequired()
                };
            }
        }

        /// <summary>
        /// The Cancel label applies when the form is dirty. The reconcile form sets IgnoreDirty, so
        /// that case does not arise there.
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return new ActionConfiguration
                {
                    PropertyName = "Close",
                    Command = "CLOSE",
                    Close = true,
                    Label = LabelConfiguration.TextAndIcon("Close", "tw-icon-close"),
                    Dirty = new DirtyConfiguration { Label = LabelConfiguration.TextAndIcon("Cancel", "tw-icon-cancel") }
                };
            }
        }

        /// <summary>
        /// Shared by the declines, breakdown, recent-donations and bar chart widgets, each through
        /// FieldConfiguration.Button("Refresh").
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
        #endregion
    }
}
