/*
 * Shows one recurring gift in the donor portal, with its status, schedule, payment and latest
 * payments, next to the donor's profile. The MAIN state loads the data by invoking
 * GetActiveDonationRecurTemplate on DonorPortal.App and points at the MAINFORM layout built by
 * MainForm. The form's DataFields list names the values the templates read as {{Name}}
 * placeholders. IsCanceled and StatusDescription are computed from the CanceledDate value on each
 * read, and the form uses IsCanceled to pick template branches and to hide sections of a canceled
 * gift. A button inside the status template opens the ChangeRecur link by its property name.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;


namespace Galsanex.Platform.Application.Views.Portals.Donor
{
    /// <summary>
    /// A view configuration whose data fields are filled from the loaded recurring gift template
    /// and whose layout renders them through template fields.
    /// </summary>
    public class ActiveRecurringGiftView : ViewConfiguration
    {
        /// <summary>
        /// Sent to the change view through the data-parameters of the "Change or Cancel this Gift"
        /// button in the status template.
        /// </summary>
        [DataField]
        public Guid? DonationRecurTemplateID { get; set; }

        /// <summary>
        /// Rendered with the date helper in m/d/Y form, and only in the not-canceled branch of the
        /// status template.
        /// </summary>
        [DataField]
        [ManagedDate]
        public string CalculatedNextRecurDate { get; set; }

        [DataField]
        public Guid? DonorProfileID { get; set; }

        /// <summary>
        /// Listed in the form's DataFields; the Latest Payments fieldset renders the table template
        /// that DonationViewsLibrary supplies.
        /// </summary>
        [DataField]
        public List<RecentRecurDonation> LatestTransactions { get; set; }

        [DataField]
        public string DonorSearchName { get; set; }

        /// <summary>
        /// Shown through the money template helper under the name "Total Given", in both the open
        /// and the canceled branch of the status template.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money TotalDonated}}")]
        [NiceName("Total Given")]
        public decimal? TotalDonated { get; set; }

        [DataField]
        [ManagedDate]
        public string StartDate { get; set; }

        [DataField]
        public decimal? Amount { get; set; }

        /// <summary>
        /// Marked DoNotEncode like StatusDescription, and placed as is into the Payment section,
        /// which is hidden once the gift is canceled.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string PaymentDescription { get; set; }

        /// <summary>
        /// Picks one of two schedule notes: false asks the donor to re-enter payment information to
        /// change the schedule, true points to the change button.
        /// </summary>
        [DataField]
        public bool OfflinePayments { get; set; }

        /// <summary>
        /// Null or empty means the gift is still open. Any other text is read as the cancel date by
        /// IsCanceled and StatusDescription.
        /// </summary>
        [DataField]
        [ManagedDate]
        public string CanceledDate { get; set; }

        [DataField]
        public bool IsCanceled
        {
            get
            {
                // Reads the CanceledDate value through GetFromTransformObject rather than through
                // the CanceledDate property.
                var date = GetFromTransformObject<string>("CanceledDate");
                // Null and "" both give false. Any non-empty text gives true, whether or not it
                // parses as a date.
                return string.IsNullOrEmpty(date) ? false : true;
            }
        }

        [DataField]
        [NiceName("Status")]
        [DoNotEncode]
        public string StatusDescription
        {
            get
            {
                // Uses the same lookup as IsCanceled, so the status text and the IsCanceled
                // branches in the templates agree.
                var date = GetFromTransformObject<string>("CanceledDate");
                if (string.IsNullOrEmpty(date))
                {

                        // Returns raw HTML; the DoNotEncode mark on this property keeps the span
                        // markup in the output.
                        return "<span style=\"color:Green;\">Open</span>";
                    
                }
                else
                {
                  
                        // Convert.ToDateTime parses the text with the current culture and {0:d}
                        // prints the short date. Text that does not parse throws a FormatException
                        // here.
                        return string.Format("<span style=\"color:Red;\">Canceled on {0:d}</span>",Convert.ToDateTime(date));
                    
                }
            }
        }

        /// <summary>
        /// Fills the phrase "pay {{money Amount}} {{RecurDescription}}", so its text follows
        /// directly after the amount in the schedule sentence.
        /// </summary>
        [DataField]
        [NiceName("Schedule")]
        [DoNotEncode]
        public string RecurDescription { get; set; }


        /// <summary>
        /// Loads the gift by invoking GetActiveDonationRecurTemplate on DonorPortal.App, operating
        /// on DonationRecurTemplate. LayoutCommand "MAINFORM" must match the layout command of
        /// MainForm.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(DonorPortal.App), "GetActiveDonationRecurTemplate"),
                    OperatingOnTypes = new List<Type>() { typeof(DonationRecurTemplate) }
                };
            }
        }

        /// <summary>
        /// The top toolbar refers to this action by the name "Close".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }
        /// <summary>
        /// Opens PublicDonationChangeRecurView in its MAIN state as an inline slide. A selection is
        /// required and the first row is chosen automatically.
        /// </summary>
        public ViewLinkConfiguration ChangeRecur
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(PublicDonationChangeRecurView),
                    Command = "MAIN",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.Html("Change Recurring Gift"),
                    Launch = LaunchConfiguration.InlineSlide,
                };
            }
        }
        /// <summary>
        /// A form 800 high that listens for data changes. Its label fills Amount and GivingName
        /// from the loaded data.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>() 
                    { 
                        "DonationRecurTemplateID",
                        "StatusDescription",
                        "RecurDescription",
                        "IsCanceled",
                        "CanceledDate", 
                        "Amount",  
                        "PaymentDescription",  
                        "DonorSearchName",
                        "TotalDonated",
                        "LatestTransactions",
                        "StartDate",
                        "HasStarted",
                        "OfflinePayments",
                        "GivingName",

                        "TotalDonated",
                        "CalculatedNextRecurDate",
                        "StartDate",
                        "RecurDescription",
                        "OfflinePayments"
                    }, 
                    Size = SizeConfiguration.HeightValue(800),
                  ListenForDataChanges = true,
                    Label = LabelConfiguration.TextOnly("Recurring Gift for {{money Amount}} given by {{GivingName}}"),
                    
                    TopToolbar = new List<ToolbarItemConfiguration>() 
                    {
                        ToolbarItemConfiguration.Action("Close")
                        
                    },
                    Items = new List<LayoutFieldConfiguration>() 
                    {
                        new FH(new FFH()
                        {
                        
                            new BoxFormConfiguration()
                            {
                                // The first template switches on IsCanceled: an open gift shows
                                // the per-gift amount, the total, the next date and the change
                                // button, and a canceled gift shows only the total. The sections
                                // after it are hidden when IsCanceled is true.
                                Label = LabelConfiguration.TextOnly("Status and Summary"),
                                Items = new List<LayoutFieldConfiguration>()
                                 {
                                  FieldConfiguration.TemplateField(@"
                                            <div class=""row"">
                                                <div class=""col-sm-8"">
                                                    <h2 style=""margin-top:0"">{{StatusDescription}}</h2>
                                                    {{#equal IsCanceled false}}
                                                        <h4><b>{{money Amount}}</b> given per gift<br/><b>{{money TotalDonated}}</b> given so far</h4>
                                                        <span style=""font-weight:bold;"">Next Recurrence Date: {{date CalculatedNextRecurDate 'm/d/Y'}}</span>
                                                    {{/equal}}
                                                    {{#equal IsCanceled true}}
                                                        <h4><b>{{money TotalDonated}}</b> total given.</h4>
                                                    {{/equal}}
                                                </div>
                                                <div class=""col-sm-4"">
                                                    {{#equal IsCanceled false}}
                                                        <div style=""height:40px;"">
                                                        <a class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-success tw-button-go-right"" data-action-property-name=""ChangeRecur""
                                                        data-parameters='{ ""DonationRecurTemplateID"": ""{{DonationRecurTemplateID}}"" }'>Change or Cancel this Gift</a>  
                                                        </div>
                                                    {{/equal}}
                                                </div>
                                            </div>
                                    "),
                                      FieldConfiguration.TemplateField(@"
                                                        <h4>Schedule</h4>
                                                        <p>Beginning on {{date StartDate 'm/d/Y'}}, pay {{money Amount}} {{RecurDescription}}<br/></p>"),
                                      FieldConfiguration.TemplateField(@"
                                                        <div>
                                                            {{#equal OfflinePayments false}}
                                                            <p>This recurring gift's schedule can be changed, but it will require you to re-enter payment information.</p>
                                                            {{/equal}}

                                                            {{#equal OfflinePayments true}}
                                                            <p>You may edit the schedule by clicking on the 'Change this Recurring Gift' button.</p>
                                                            {{/equal}}
                                                        </div>
                                    ").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "IsCanceled", Type = DataAwareChangeTypeEnum.Hide, Value=true}),    
                                          FieldConfiguration.TemplateField(@"
                                                            <h4>Payment</h4>
                                                            <p>{{PaymentDescription}}</p>
                                    ").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "IsCanceled", Type = DataAwareChangeTypeEnum.Hide, Value=true}),
                                      new FieldSetConfiguration()
                                      {
                                          Label = LabelConfiguration.TextOnly("Latest Payments"),
                                            Collapsed = true,
                                            Collapsible = true,
                                            CssClass = "tw-recurring-gift-latest-payments",
                                            DataAwareness = new DataAwareChangeConfiguration(){PropertyName = "IsCanceled", Type = DataAwareChangeTypeEnum.Hide, Value=true},
                                            Items = new List<LayoutFieldConfiguration>()
                                            {
                                           DonationViewsLibrary.GetLatestPaymentsTableTemplate()
                                           }
                                      }

                                 }
                            },
                            new BoxFormConfiguration()
                            {
                                Label = LabelConfiguration.TextOnly("Donor Profile Information"),
                                Items = new List<LayoutFieldConfiguration>(){
                                   SubviewConfiguration.Simple("null",typeof(ActiveDonationView),"DONORPROFILEFORRECUR")
                                }
                            }

                        })
                    }
                };
            }
        }


    }


}
