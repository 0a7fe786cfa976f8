/*
 * Defines the donor-facing donation views. Each state pairs a command with a layout command and
 * with a method on Donation.App, PaymentSchedule.App or PaymentAppliedToInvoice.App.
 * FORLOGGEDINDONOR loads donations through GetForLoggedIn into the FORLOGGEDINDONORFORM grid. A
 * double-click there triggers the View state, which loads one donation with GetFull into VIEWFORM.
 * That form embeds the payment schedule and applied payments for the donation. The extra
 * data-field properties carry the payment-schedule values (ID, status, due date and payment date)
 * that these nested views display.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationView
    {
        public partial class NiceView : NiceOpenJoinCrudViewBase<Donation, Donation.Full, Donation.App, tw_Donation, Guid, Donation, Donation.Composite, Guid, NiceView>
        {            
            [DataField]
            public Guid PaymentScheduleID { get; set; }

            /// <summary>
            /// Status is one of the data fields requested by ViewForm, which also makes it sortable
            /// in any grid that shows it.
            /// </summary>
            [DataField]
            [Sortable]
            public string Status { get; set; }

            /// <summary>
            /// PaymentDueDate and PaymentDate are nullable, so a schedule row without a date holds
            /// null rather than a default date. Both are set to the date display mode and marked
            /// sortable.
            /// </summary>
            [DataField]
            [NiceName("Payment Due On")]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            [Sortable]
            public DateTime? PaymentDueDate { get; set; }

            [DataField]
            [NiceName("Payment Date")]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            [Sortable]
            public DateTime? PaymentDate { get; set; }

            /// <summary>
            /// Sets no label or selection, so it acts as the listing entry point. GetForLoggedIn
            /// chooses the rows, and the FORLOGGEDINDONORFORM layout below renders them.
            /// </summary>
            public StateConfiguration ForLoggedInDonor
            {
                get
                {
                    return new StateConfiguration()
                    {
                        Command = "FORLOGGEDINDONOR",
                        LayoutCommand = "FORLOGGEDINDONORFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetForLoggedIn"),
                    };
                }
            }

            /// <summary>
            /// A row must be selected first. The row's DonationID is passed as PrimaryKeyID to
            /// GetFull, and the result opens in a separate window using the VIEWFORM layout.
            /// </summary>
            public StateConfiguration View
            {
                get
                {
                    return new StateConfiguration()
                    {
                        Command = "VIEW",
                        LayoutCommand = "VIEWFORM",
                        Label = LabelConfiguration.TextOnly("View"),
                        Launch = LaunchConfiguration.Window,
                        Selection = SelectionConfiguration.RequiredAndEnableOn(),
                        Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetFull"),
                        ParameterMapping = new ParameterMap("DonationID", "PrimaryKeyID")
                    };
                }
            }

            /// <summary>
            /// ViewForm embeds this state as a subview through the PAYMENTSCHEDULE command. The
            /// loading method is GetByInvoiceIDWithStatusIntact, and InvoiceID is among ViewForm's
            /// data fields.
            /// </summary>
            public StateConfiguration PaymentSchedule
            {
                get
                {
                    return new StateConfiguration()
                    {
                        Command = "PAYMENTSCHEDULE",
                        LayoutCommand = "PAYMENTSCHEDULEFORM",
                        OperatingOnTypes = new List<Type>() { typeof(PaymentSchedule) },
                        Method = MethodConfiguration.MethodInvoke(typeof(PaymentSchedule.App), "GetByInvoiceIDWithStatusIntact")
                    };
                }
            }

            /// <summary>
            /// Payments are read through PaymentAppliedToInvoice.App.GetByInvoiceID, while the
            /// declared operating type is Payment.
            /// </summary>
            public StateConfiguration AppliedPayments
            {
                get
                {
                    return new StateConfiguration()
                    {
                        Command = "APPLIEDPAYMENTS",
                        LayoutCommand = "APPLIEDPAYMENTSFORM",
                        Method = MethodConfiguration.MethodInvoke
                        (
                            typeof(PaymentAppliedToInvoice.App),
                            "GetByInvoiceID"
                        ),
                        OperatingOnTypes = new List<Type>() { typeof(Payment) }
                    };
                }
            }

     
            /// <summary>
            /// The data fields include DonationID and InvoiceID even though no column shows them,
            /// so row actions such as View have the key to map. Rows sort by DonatedOn in
            /// descending order, so the most recent donation comes first.
            /// </summary>
            public LayoutConfiguration ForLoggedInDonorForm
            {
                get
                {
                    return new FormConfiguration
                    {
                        LayoutCommand = "FORLOGGEDINDONORFORM",
                        DataFields = new List<string>
                        {
                            "DonationID",
                            "DonationType",
                            "Amount",
                            "AmountDue",
                            "DonatedOn",
                            "Outstanding",
                            "NextDueDate",
                            "InvoiceID"
                        },
                        InitialSort = new SortBy()
                        {
                            PropertyName = "DonatedOn",
                            Direction = SortDirection.Descending
                        },
                        Items = new List<LayoutFieldConfiguration>
                        {
                            new GridConfiguration
                            {                                
                                // nameof(View) gives "View". It names both the double-click action
                                // and the first column, so a double-click runs the View state on
                                // that row.
                                DoubleClickPropertyName = nameof(View),
                                ColumnSetup = new List<GridColumnConfiguration>
                                {
                                    GridColumnConfiguration.Simple(nameof(View), 200),
                                    GridColumnConfiguration.Simple(nameof(Donation.DonatedOn), 200),
                                    GridColumnConfiguration.Simple(nameof(Donation.DonationType), 150),
                                    GridColumnConfiguration.Simple(nameof(Donation.Amount), 200),
                                    GridColumnConfiguration.Simple(nameof(Donation.Full.AmountDue), 200),
                                    GridColumnConfiguration.Simple(nameof(Donation.Full.Outstanding), 200),
                                    GridColumnConfiguration.Simple(nameof(Donation.Full.NextDueDate), 200)
                                }
                            }
                        }
                    };

                }
            }

            /// <summary>
            /// The heading template prints "given" when DonationType equals 'Gift' and "pledged"
            /// for any other value. It formats Amount as money and DonatedOn with the "m/d/Y"
            /// pattern. The Payment Schedule subview is set to disable when DonationType is "Gift",
            /// so only non-gift donations use it. Payments appear next to it in the same horizontal
            /// row. Because the property is virtual, a subclass can replace the whole layout.
            /// </summary>
            public virtual LayoutConfiguration ViewForm
            {
                get
                {
                    return new FormConfiguration
                    {
                        LayoutCommand = "VIEWFORM",
                        DataFields = new List<string>
                        {
                            "DonationID", "DonationType", "DonatedOn", "Amount", "InvoiceID", "Status"
                        },
                        Label = LabelConfiguration.TextOnly("View Donation"),
                        TopToolbar = new List<ToolbarItemConfiguration>()
                        {
                            ToolbarItemConfiguration.Action("Close")
                        },
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<h3>{{DonationType}} of <b>{{money Amount}}</b> {{#equal DonationType 'Gift'}}given{{/equal}}{{#notEqual DonationType 'Gift'}}pledged{{/notEqual}} on <b>{{date DonatedOn \"m/d/Y\"}}</b>.</h3>"),
                            new Galsanex.Common.Admin.Views.Fast.Horizontal(new Horizontal()
                            {
                                SubviewConfiguration.SimpleAsFit("Payment Schedule", typeof(DonationView.NiceView), "PAYMENTSCHEDULE").WithDataAwareness(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "DonationType",
                                    Value = "Gift",
                                    Type = DataAwareChangeTypeEnum.Disable
                                }),
                                SubviewConfiguration.SimpleAsFit("Payments", typeof(MyAccountPaymentAppliedToInvoiceView), "FORINVOICE")
                            })
                        }
                    };
                }
            }
        }
    }
}
