/*
 * Builds the layouts, links and grid setup for the recurring-gift view. It has two summary forms:
 * a status form with action buttons and a read-only small summary. It adds links that open the
 * new-donation and change-recurring-gift views, two donor templates, and the grid's security, data
 * methods, toolbar and columns. Every getter builds a new configuration object when it is read.
 * The forms name their data and actions as strings, so names used in the templates and toolbars
 * must match the properties on this view.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.IO.Compression;
using System.Net.Mail;
using System.Security;
using System.Security.Cryptography;
using System.Transactions;
using System.Web;
using System.Web.Configuration;

using Newtonsoft.Json;

using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationRecurTemplateView : CrudViewBaseSimple<DonationRecurTemplate, DonationRecurTemplate.Full, DonationRecurTemplate.App, Data.tw_DonationRecurTemplate, Guid>
    {
        #region common declarations
        /// <summary>
        /// Every name read by the templates and data-awareness rules in this form is listed in
        /// DataFields, including Now, NextScheduleDate, AutomaticExternalPayments and
        /// ShowSubscriptions. A template that reads a name left out of this list has nothing to
        /// show for it.
        /// </summary>
        public LayoutConfiguration StatusForm
        {
            // The buttons are nested in the template. Change appears only while IsCanceled is
            // false. Attribute, Run/Enter and Skip appear only when OfflinePayments is also true.
            // Example: IsCanceled=false, OfflinePayments=true, AutomaticExternalPayments=false and
            // NextScheduleDate later than Now gives Change, Attribute past gift, Enter payment and
            // Skip. The next date is wrapped in red while it is earlier than Now.
            get
            {
                // STATUSFORM is the LayoutCommand that the Status state sets, so the two strings
                // must stay equal. Each data-action-property-name in the template (ChangeRecur,
                // NewPastDonationFrom, MakePayment, ReviewBeforePayment, SkipNext, Restart) is the
                // name of a property on this view, and renaming one of those properties breaks its
                // button.
                return new FormConfiguration()
                {
                    LayoutCommand = "STATUSFORM",
                    DataFields = new List<string>() { "DonationRecurTemplateID", "StatusDescription", "RecurDescription", "IsCanceled", "Amount", "PaymentDescription", "DonorSearchName", "TotalDonated", "LatestTransactions", "StartDate", "HasStarted", "OfflinePayments", "CalculatedNextRecurDate", "HasDecline", "LatestPaymentHasDecline", "AutomaticExternalPayments", "DonationRecurTemplateScheduleID", "IsOldestOutstandingPayment", "NextScheduleDate", "Now", "PaymentSubscriptions", "ShowSubscriptions" },
                    ListenForDataChanges = true,
                    CssClass = "tw-recurring-gift-status-and-summary-wrapper",
                    Items = new List<LayoutFieldConfiguration>() {
                        new FieldSetConfiguration() {
                            // Two of the blocks in this fieldset are data-aware on IsCanceled with
                            // Equals, and the Latest Payments fieldset below uses the same rule.
                            // The decline notice instead follows LatestPaymentHasDecline as a
                            // Bool.
                            Label = LabelConfiguration.TextOnly("Status and Summary"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Hidden("DonationRecurTemplateScheduleID"),
                                FieldConfiguration.Hidden("IsOldestOutstandingPayment"),
                                FieldConfiguration.TemplateField(@"
                                        <div class=""row"">
                                            <div class=""col-sm-8"">
                                                <h2 style=""margin-top:0"">{{StatusDescription}}</h2>
                                                <h4 style=""maring-top:0""><b>{{money Amount}}</b> given per gift, <b>{{money TotalDonated}}</b> given so far</h4>
                                                {{#lt NextScheduleDate Now}}<font color=""red"">{{/lt}}<span style=""font-weight:bold;"">Next Recurrence Date: {{date NextScheduleDate 'm/d/Y'}}</span></font>{{#lt NextScheduleDate Now}}{{/lt}}
                                                {{#equal IsCanceled true}}
                                                <p>Enter new Payment and Schedule Information to restart this Recurring Gift.</p>
                                                {{/equal}}
                                            </div>
                                            <div class=""col-sm-4"">

                                                {{#equal IsCanceled false}}
                                                <div style=""height:40px;"">
                                                <a class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-success  tw-button-go-right"" 
                                                    data-action-property-name=""ChangeRecur""
                                                    data-parameters='{ ""DonationRecurTemplateID"": ""{{DonationRecurTemplateID}}"" }'>Change this Recurring Gift</a>
                                                </div>
                                                
                                                {{#equal OfflinePayments true}}
                                                {{#gt NextScheduleDate Now}}
                                                <div style=""height:40px;"">
                                                <a class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-primary tw-button-go-right"" data-action-property-name=""NewPastDonationFrom""
                                                data-parameters='{ ""DonationRecurTemplateID"": ""{{DonationRecurTemplateID}}"" }'>Attribute past gift to subscription</a>
                                                </div>
                                                {{/gt}}                                                

                                                {{#equal AutomaticExternalPayments true}}

                                                <div style=""height:40px;"">
                                                <a class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-primary tw-button-go-right"" data-action-property-name=""MakePayment""
                                                data-parameters='{ ""DonationRecurTemplateID"": ""{{DonationRecurTemplateID}}"" }'>Run payment for next installment</a>
                                                </div>

                                                {{/equal}}

                                                {{#equal AutomaticExternalPayments false}}

                                                <div style=""height:40px;"">
                                                <a class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-primary tw-button-go-right"" data-action-property-name=""ReviewBeforePayment""
                                                data-parameters='{ ""DonationRecurTemplateID"": ""{{DonationRecurTemplateID}}"" }'>Enter payment for next installment</a>
                                                </div>

                                                {{/equal}}

                                                <div style=""height:40px;"">
                                                <a class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-primary tw-button-go-right"" data-action-property-name=""SkipNext""
                                                data-parameters='{ ""DonationRecurTemplateID"": ""{{DonationRecurTemplateID}}"" }'>Skip next installment</a>
                                                </div>


                                                {{/equal}}
                                                {{/equal}}

                                                

                                                {{#equal IsCanceled true}}
                                                <div style=""height:40px;"">
                                                <a class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-warning tw-button-go-right"" data-action-property-name=""Restart""
                                                data-parameters='{ ""DonationRecurTemplateID"": ""{{DonationRecurTemplateID}}"" }'>Restart this Gift</a>
                                                </div>
                                                {{/equal}}
                                            </div>
                                        </div>
                                "),
                                FieldConfiguration
                                    .TemplateField(@"
                                                        <h4>Schedule</h4>
                                                        <p>Beginning on {{date StartDate 'm/d/Y'}}, pay {{money Amount}} {{RecurDescription}}<br/></p>
                                                        {{#equal OfflinePayments false}}
                                                        <p>The Recurring Gift's Schedule can be changed, but Payment Information must be re-entered.</p>
                                                        {{/equal}}

                                                        {{#equal OfflinePayments true}}
                                                        <p>You may edit the schedule by clicking on the 'Change this Recurring Gift' button.</p>
                                                        {{/equal}}
                                ")
                                    .WithDataAwareness( new DataAwareChangeConfiguration() { PropertyName = "IsCanceled", Value = true, Type = DataAwareChangeTypeEnum.Equals } )
                                ,
                                FieldConfiguration
                                    .TemplateField(@"
                                    <p style=""color:red; font-style: italics""><strong>Declined Payment</strong><br />Payment information must be changed to restart processing. Click the 'Change this Recurring Gift' button and then select 'Change payment information.'<br /><br />To restart billing with a new credit card or eCheck, you will be required to select a new installment schedule (Authorize.net does not permit processing missed payments for past dates). If you want to enter a one-time payment to make up for the declined payment, you will need to create a new donation and enter it as a one-time gift.</p>
                                ")
                                    .WithDataAwareness( new DataAwareChangeConfiguration() { PropertyName = "LatestPaymentHasDecline", Value = true, Type = DataAwareChangeTypeEnum.Bool } )
                                ,
                                FieldConfiguration
                                    .TemplateField(@"
                                                <div class=""row"">
                                                    <div class=""col-sm-8"">
                                                        <h4>Payment</h4>
                                                        <p>{{PaymentDescription}}</p>
                                                    </div>
                                                    <div class=""col-sm-4"">
                                                        
                                                    </div>
                                                </div>
                                ")
                                .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsCanceled", Value = false, Type = DataAwareChangeTypeEnum.Equals } )
                            }
                        },
                        new FieldSetConfiguration() {
                             Label = LabelConfiguration.TextOnly("Latest Payments")
                             , Collapsed = true
                             , Collapsible = true
                             , CssClass = "tw-recurring-gift-latest-payments"
                             , DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "IsCanceled", Value = true, Type = DataAwareChangeTypeEnum.Equals }
                            , Items = new List<LayoutFieldConfiguration>() {
                                  DonationViewsLibrary.GetLatestPaymentsTableTemplate()
                            } 
                        },
                        new FieldSetConfiguration() {
                             Label = LabelConfiguration.TextOnly("Subscription IDs (For Reference)")
                             , Collapsed = true
                             , Collapsible = true
                             , CssClass = "tw-recurring-gift-latest-payments"
                             , DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "ShowSubscriptions", Value = true, Type = DataAwareChangeTypeEnum.Bool }
                            , Items = new List<LayoutFieldConfiguration>() {
                                  DonationViewsLibrary.GetAllPaymentSubscriptionsTemplate()
                            } 
                        }
                    }
                };
            }
        }

        /// <summary>
        /// This is a read-only summary with no action buttons. It shows CalculatedNextRecurDate
        /// where StatusForm uses NextScheduleDate. Its DataFields do not include NextScheduleDate
        /// or Now, so templates copied from StatusForm need those fields added.
        /// </summary>
        public LayoutConfiguration SmallSummaryForm {
            // A new configuration is returned on every read. SMALLSUMMARYFORM matches the
            // LayoutCommand set by the SmallSummary state.
            get {
                // It has no hidden schedule fields, decline notice or subscriptions fieldset, so
                // its thirteen DataFields cover only what its three templates and the payments
                // table read, against twenty-two in StatusForm.
                return new FormConfiguration()
                {
                    LayoutCommand = "SMALLSUMMARYFORM",
                    DataFields = new List<string>() { "DonationRecurTemplateID", "StatusDescription", "RecurDescription", "IsCanceled", "Amount", "PaymentDescription", "DonorSearchName", "TotalDonated", "LatestTransactions", "StartDate", "HasStarted", "OfflinePayments", "CalculatedNextRecurDate" },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.TemplateField(@"<h2 style=""margin-top:0"">{{StatusDescription}}</h2>
                                                <h4 style=""maring-top:0""><b>{{money Amount}}</b> given per gift, <b>{{money TotalDonated}}</b> given so far</h4>
                                                <span style=""font-weight:bold;"">Next Recurrence Date: {{date CalculatedNextRecurDate 'm/d/Y'}}</span>"),
                        FieldConfiguration
                                    .TemplateField(@"
                                                <h4>Schedule</h4>
                                                <p>Beginning on {{date StartDate 'm/d/Y'}}, pay {{money Amount}} {{RecurDescription}}<br/></p>"),
                        FieldConfiguration
                                    .TemplateField(@"
                                        <div class=""row"">
                                            <div class=""col-sm-8"">
                                                <h4>Payment</h4>
                                                <p>{{PaymentDescription}}</p>
                                            </div>
                                            <div class=""col-sm-4"">
                                                        
                                            </div>
                                        </div>"),
                        new FieldSetConfiguration() {
                             Label = LabelConfiguration.TextOnly("Latest Payments")
                             , Collapsed = true
                             , Collapsible = true
                             , CssClass = "tw-recurring-gift-latest-payments"
                             , DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "IsCanceled", Value = true, Type = DataAwareChangeTypeEnum.Equals }
                            , Items = new List<LayoutFieldConfiguration>() {
                                  DonationViewsLibrary.GetLatestPaymentsTableTemplate()
                            } 
                        }
                    }
                };
            }
        }

        #endregion

        #region card common declarations
        /// <summary>
        /// Needs a selected gift. The first row is auto-selected, and the gift is passed to the
        /// new-donation view with the NEWFROMRECUR command.
        /// </summary>
        public ViewLinkConfiguration NewDonationFrom {
            // This link is not referenced by either form's buttons in this part, so it is reached
            // only by its property name.
            get {
                // The command and the target view are given here as values, so a misspelled
                // command string still compiles.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationAdminNewView),
                    Command = "NEWFROMRECUR",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Make Offline Payment<br/>(as new gift)", "tw-icon-donation"),
                    Launch = LaunchConfiguration.InlineSlide
                };
            }
        }

        /// <summary>
        /// This is the target of the "Attribute past gift to subscription" button in StatusForm. It
        /// opens the same view as NewDonationFrom, with the NewPastFromRecur command.
        /// </summary>
        public ViewLinkConfiguration NewPastDonationFrom {
            // The property name must equal the data-action-property-name in StatusForm. That
            // button shows only for uncanceled offline-payment gifts whose NextScheduleDate is
            // after Now.
            get {
                // The command string NewPastFromRecur is mixed case, unlike the upper-case
                // commands elsewhere in this view, and is passed exactly as written.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationAdminNewView),
                    Command = "NewPastFromRecur",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Make Past Offline Payment<br/>(as new gift)", "tw-icon-donation"),
                    Launch = LaunchConfiguration.InlineSlide
                };
            }
        }

        /// <summary>
        /// The ChangeRecur button in StatusForm opens this view for the selected gift. It is shown
        /// only while the gift is not canceled.
        /// </summary>
        public ViewLinkConfiguration ChangeRecur {
            // Renaming this property also requires changing the data-action-property-name of the
            // Change button in the StatusForm template.
            get {
                // The command MAIN and the selected gift go to DonationChangeRecurView, which
                // opens as an inline slide like the other links in this region.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationChangeRecurView),
                    Command = "MAIN",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.Html("Change Recurring Gift"),
                    Launch = LaunchConfiguration.InlineSlide
                };
            }
        }

        #endregion

        #region flexible declarations

        /// <summary>
        /// No selection is required, so this works from an empty grid. GiveOption=Recur opens the
        /// new-donation view with the recurring option chosen.
        /// </summary>
        public ViewLinkConfiguration NewDonationForAdmin {
            // AdjustGridForm inserts this link by name at the front of the grid toolbar, so the
            // string there must follow any rename.
            get {
                // No Launch or Selection is set, so both keep the defaults of
                // ViewLinkConfiguration. The Parameters dictionary carries GiveOption=Recur into
                // the target view.
                return new ViewLinkConfiguration() {
                    ViewName = typeof(DonationAdminNewView),
                    Command = "MAIN",
                    Label = LabelConfiguration.TextAndIcon("New Donation", "tw-icon-addnew"),
                    Parameters = new ParameterDictionary().AddTo( "GiveOption", "Recur" ),
                };
            }
        }

        /// <summary>
        /// The export name appears twice here. It also matches this property's name and the toolbar
        /// action added in AdjustGridForm, so all of them must change together.
        /// </summary>
        public ViewLinkConfiguration ExportRecurGiftTemplates {
            // Each read calls ExportMapView.CreateFor again, so a new export link is built every
            // time.
            get {
                // Two separate RecurGiftTemplateStandardQuery instances are created, one inside
                // the datasource list and one as the final argument.
                return ExportMapView.CreateFor("ExportRecurGiftTemplates", "DonationRecurTemplateID", LabelConfiguration.TextAndIcon("Export", "tw-icon-export")
                    , "ExportRecurGiftTemplates", new List<Datasources.IGalsanexDatasource>() { new Datasources.RecurGiftTemplateStandardQuery() }, new Datasources.RecurGiftTemplateStandardQuery());
            }
        }

        /// <summary>
        /// The paragraph is written only when DonorProfileSelectionMessage is not empty, so a
        /// missing message leaves no empty element.
        /// </summary>
        [TemplateField]
        public string DonorProfileMessageTemplate {
            // It returns a constant Handlebars-style string that reads
            // DonorProfileSelectionMessage, a DataField on this view.
            get {
                // The message is placed in the markup as given, so it needs no extra formatting
                // before it is set.
                return @"{{#notEmpty DonorProfileSelectionMessage}}<p>{{DonorProfileSelectionMessage}}</p>{{/notEmpty}}";
            }
        }

        /// <summary>
        /// Shows the donor's profile title, address, phone and email as already-formatted titles.
        /// No field in this template can be edited.
        /// </summary>
        [TemplateField]
        public string LoggedInDonorInformationTemplate {
            // AddressTitle, PhoneNumberTitle and EmailAddressTitle are filled from the matching
            // DataField properties on this view, which carry the same nice names as the labels
            // here.
            get {
                // The layout is a Bootstrap-style row with two col-sm-6 halves, so phone and email
                // sit side by side on wider screens.
                return @"<div class=""tw-strong-information-fieldset"">
                            <h4 style=""font-weight:bold;"">{{DonorProfileTitle}}</h4>
                            <label>Mailing Address</label>
                                <h6>{{AddressTitle}}</h6>
                            <div class=""row"">
                                <div class=""col-sm-6"">
                                    <label>Phone Number</label>
                                        <h6>{{PhoneNumberTitle}}</h6>
                                </div>
                                <div class=""col-sm-6"">
                                    <label>Email Address</label>
                                        <h6>{{EmailAddressTitle}}</h6>
                                </div>
                            </div>
                        </div>
                        ";
            }
        }

        /// <summary>
        /// Access to the recurring-gift grid is checked against the Donation type, not
        /// DonationRecurTemplate. Both types are listed as affected, so changes to either one reach
        /// this grid.
        /// </summary>
        public override StateConfiguration Grid {
            // The base grid configuration is taken and changed in place before it is returned.
            get {
                // Fetched again on each read, so these overrides are applied every time the grid
                // is requested.
                var grid = base.Grid;
                // This replaces any security the base configuration set, so the grid's access
                // follows the Donation rules only.
                grid.SecureWith = new ViewSecurity(typeof(Donation));
                // The whole list is replaced, so any types the base grid listed are dropped unless
                // they appear here.
                grid.OperatingOnTypes = new List<Type>() {
                    typeof(Donation),
                    typeof(DonationRecurTemplate)
                };
                // The same object fetched from base.Grid is returned after it is changed.
                return grid; 
            }
        }

        /// <summary>
        /// The grid rows come from SearchFull. The columns set in AdjustGridForm read their values
        /// from the objects it returns.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration {
            get {
                // The method is named by a string, so renaming SearchFull on
                // DonationRecurTemplate.App is not caught by the compiler.
                return MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "SearchFull");
            }
        }

        /// <summary>
        /// The grid opens sorted by CalculatedNextRecurDate in ascending order, so the earliest and
        /// overdue next dates come first.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout) {
            // The sort property is also the first column, so the column users see sorted is the
            // one the grid opens on.
            layout.InitialSort = new SortBy() { PropertyName = "CalculatedNextRecurDate", Direction = SortDirection.Ascending };
            // Set to true here as in both forms of this view.
            layout.ListenForDataChanges = true;
            // This label replaces any label the base layout supplied.
            layout.Label = LabelConfiguration.TextOnly("Recurring Gifts");
            // Insert at index 0 puts New Donation ahead of the toolbar items inherited from the
            // base layout. The actions added after it keep the order of these calls.
            layout.TopToolbar.Insert(0, ToolbarItemConfiguration.Action("NewDonationForAdmin") );
            // These action names are plain strings, so renaming the actions they point to is not
            // caught by the compiler, and the toolbar shows them in this order after any inherited
            // items.
            layout.TopToolbar.Add( ToolbarItemConfiguration.Action("CheckSubscriptions"));
            // It is added after CheckSubscriptions and before the export action, and the toolbar
            // keeps that order.
            layout.TopToolbar.Add( ToolbarItemConfiguration.Action("RecalcNextRecurDates"));
            // This string matches both the ExportRecurGiftTemplates property and the export name
            // passed to CreateFor.
            layout.TopToolbar.Add( ToolbarItemConfiguration.Action("ExportRecurGiftTemplates"));
            // The status picklist gets a final "OPEN" argument that the payment-mode picklist
            // below does not. Otherwise both use width 100 and the same four flags.
            layout.TopToolbar.Add( ToolbarItemConfiguration.Picklist(typeof(RecurringGiftStatusPickList), "Status", PrimitiveType.StringType, "By Status", 100, true, true, true, true, "OPEN") );
            // It filters on PaymentMode with the RecurringGiftFilterByOfflinePickList type, and
            // its label reads By Hands-On/Hands-Off.
            layout.TopToolbar.Add( ToolbarItemConfiguration.Picklist(typeof(RecurringGiftFilterByOfflinePickList), "PaymentMode", PrimitiveType.StringType, "By Hands-On/Hands-Off", 100, true, true, true, true));
            // Status, schedule, donor and total fields are added for display. OfflinePaymentInfo
            // is dropped from the data the grid loads.
            layout.DataFields = layout.DataFields
                .AddTo("StatusDescription")
                .AddTo("RecurDescription")
                .AddTo("DonorSearchName")
                .AddTo("TotalDonated")
                .AddTo("NextRecurDate")
                .RemoveBy(x => x == "OfflinePaymentInfo");
            // The columns list replaces the whole column setup of the first grid in the layout. A
            // field shown here must also appear in DataFields or come from the base data.
            var grid = layout.Items.GetFirstGrid();
            // Column widths add up to 980 (100+100+120+120+60+60+60+200+80+80). ParentTitle and
            // ParentSystemClassTitle get the headers Donor and Donor Type, and NextRecurDate is
            // loaded in DataFields but not shown as a column.
            grid.ColumnSetup = new List<GridColumnConfiguration>() {
                GridColumnConfiguration.Simple("CalculatedNextRecurDate", 100),
                GridColumnConfiguration.Simple("StatusDescription", 100),
                GridColumnConfiguration.Simple("DonorProfileTitle", 120),
                GridColumnConfiguration.Simple("ParentTitle", 120, "Donor"),
                GridColumnConfiguration.Simple("ParentSystemClassTitle", 60, "Donor Type"),
                GridColumnConfiguration.Simple("StartDate", 60),
                GridColumnConfiguration.Simple("Amount", 60),
                GridColumnConfiguration.Simple("RecurDescription", 200),
                GridColumnConfiguration.Simple("TotalDonated", 80),
                GridColumnConfiguration.Simple("OfflinePayments", 80)
            };
            // The layout that was passed in is returned after being changed in place, not a copy.
            return layout;
        }

        /// <summary>
        /// Status and SmallSummary start from Edit but replace its method with
        /// GetFullWithRecentTransactions, so this GetFull binding does not reach them.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration {
            // Edit-based forms expect their DataFields on the object GetFull returns.
            get {
                // GetFull is also bound by name. The edit forms' DataFields, such as
                // LatestTransactions and PaymentSubscriptions, are expected on the object it
                // returns.
                return MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "GetFull");
            }
        }
        #endregion
    }
}
