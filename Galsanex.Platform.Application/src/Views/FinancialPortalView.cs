using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views {

    /// <summary>
    /// Portal page listing an account summary for each family the logged-in person belongs to, with
    /// financial tabs below. The data depends on who is logged in, and the view is marked not to be
    /// cached.
    /// </summary>
    [DoNotCacheView]
    public class FinancialPortalView : PortalViewBase {

        [DataField]
        public Guid PersonID { get; set; }

        [DataField]
        public string Firstname { get; set; }
        [DataField]
        public string Lastname { get; set; }

        [DataField]
        public List<Family.Full> FamilySummaries { get; set; }

        [DataField]
        [NiceName("Account Total")]
        [TemplateColumnDisplay(TemplateText = "{{money AccountTotal}}")]
        public decimal AccountTotal { get; set; }

        [DataField]
        [NiceName("Amount Paid")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountPaid}}")]
        public decimal AmountPaid { get; set; }

        [DataField]
        [NiceName("Current Due", "Any unpaid payment schedule from 7 days ago until today today")]
        [TemplateColumnDisplay(TemplateText = "{{money CurrentDue}}")]
        public decimal CurrentDue { get; set; }

        [DataField]
        [NiceName("Past Due")]
        [TemplateColumnDisplay(TemplateText = "{{money PastDue}}")]
        public decimal PastDue { get; set; }

        [DataField]
        [NiceName("Total Due")]
        [TemplateColumnDisplay(TemplateText = "{{money TotalDue}}")]
        public decimal TotalDue { get; set; }

        [DataField]
        [NiceName("Future Due")]
        [TemplateColumnDisplay(TemplateText = "{{money FutureDue}}")]
        public decimal FutureDue { get; set; }

        [DataField]
        [NiceName("Balance")]
        [TemplateColumnDisplay(TemplateText = "{{money Balance}}")]
        public decimal Balance { get; set; }



        /// <summary>
        /// The getter always returns this fixed code. A value assigned is passed to the base but
        /// never read back here.
        /// </summary>
        public override string IntroSnippetCode {
            get { return "portal.financial.info"; }
            set {
                base.IntroSnippetCode = value;
            }
        }
        public override bool ForceLaunchTarget {
            get {
                return true;
            }
        }



        /*
         * Top Tabs
         */
        public override List<PortalItem> TopTabs
        {
            get
            {
                // List order is tab order. Invoices and Past Invoices share InvoiceView and differ
                // only by the mode string.
                return new List<PortalItem>()
                {
                    new PortalItem(new Guid("EFA4EA45-159D-46A3-A7A1-A3BF01CE8688"), "Invoices", typeof(InvoiceView), "PortalGrid"), 
                    new PortalItem(new Guid("C040A96F-6640-4162-8903-1EEE6F3745F5"), "Past Invoices", typeof(InvoiceView), "PortalArchiveGrid"), 
                    new PortalItem(new Guid("A4D8117A-D1CB-449A-AEDD-395DF843257E"), "Payments", typeof(PaymentView), "PortalGrid"), 
                    new PortalItem(new Guid("93F1A62E-B46D-42FF-8AEB-36F6195379ED"), "Payment Plans", typeof(PaymentPlanView), "PortalGrid"),
                    new PortalItem(new Guid("1212C75E-4108-4063-9427-518882837202"), "Payment Methods", typeof(ExternalPaymentProfileView), "ForPersonPortal")
                };
            }
        }


        /// <summary>
        /// Which data fields should be present in the return value of "MainItemMethod"?  (Optional)
        /// If this returns null, then we assume any field is ok.
        /// </summary>
        public override List<string> DataFields
        {
            get
            {
                // FamilyName has no property on this view. The inline summary template reads it
                // from each family summary.
                return new List<string>()
                {
                    "PersonID", "Firstname", "Lastname", "FamilySummaries", "FamilyName"
                };
            }
        }


        /// <summary>
        /// A method or lambda that returns a ParameterDictionary.  This will be used if we are rendering
        /// this view in the context of a MethodTemplateView, to deliver the views main item.  It can be 
        /// either a method (containing arguments and the full name of the class and method), or a direct
        /// lambda function which must return a ParameterDictionary.
        /// </summary>
        public override MethodConfiguration MainItemMethod
        {
            get
            {
                return MethodConfiguration.LambdaMethod(p => {
                    // The person comes from the login, not from p. The families shown below are
                    // limited to this person's families.
                    var person_id = Person.App.GetLoggedInPerson().PersonID;

                    // Materialized before the query runs. A person with no families gives an empty
                    // list, so no summaries appear.
                    var family_ids = Family.App.GetByPersonID(person_id).Select(x => x.FamilyID).ToList();

                    using (var dc = new Platform.Application.Data.PlatformDataContext(Data.Connection.GetConnectionString()))
                    {
                        // Filters and query modifiers come from p, but the Where clause always
                        // narrows to this person's families. ToList runs the query before the
                        // using block disposes dc.
                        var families = Family.App.search_full(dc, p.GetValueOr<string>("FamilyStatusFilter"), p.GetValueOr<string>("PaymentPlanStatusFilter"), p.GetValueOr<bool?>("ExternalPaymentProfileExists"), p.GetQueryModifiers()).Where(x => family_ids.Contains(x.FamilyID)).ToList();
                        p["FamilySummaries"] = families;

                        p["PersonID"] = person_id;
                        return p;
                    }
                });
            }
        }


        /// <summary>
        /// Adjust the final items to insert inline lists or anything else you need for this portal
        /// </summary>
        /// <param name="Items"></param>
        /// <returns></returns>
        public override List<LayoutFieldConfiguration> AdjustFinalItems(List<LayoutFieldConfiguration> Items) {

            // Index 1 needs at least one existing item, or Insert throws. The account summary
            // lands after the first item. The insert at index 0 below then shifts it: [A, B]
            // becomes [A, Summary, B], then [Errors, A, Summary, B]. Swapping the two inserts
            // changes where the summary appears.
            Items.Insert(1, new InlineListConfiguration()
            {
                PropertyName = "FamilySummaries",
                Items = new List<LayoutFieldConfiguration> { 
                    FieldConfiguration.TemplateField("<h4>Account Summary for {{FamilyName}}</h4>"), 
                    new FH(new FFH() { 

                        FieldConfiguration.TemplateField("<h4>Balance</h4><p>{{money Balance}}{{#empty Balance}}$0{{/empty}}</p>"),
                        FieldConfiguration.TemplateField("<h4>Current Due</h4><p>{{money CurrentDue}}{{#empty CurrentDue}}$0{{/empty}}</p>"), 
                        FieldConfiguration.TemplateField("<h4>Past Due</h4><p>{{#if IsRedStatus}}<font color=\"red\">{{/if}}{{money PastDue}}{{#if IsRedStatus}}</font>{{/if}}{{#empty PastDue}}$0{{/empty}}</p>"), 
                    }) 
                }
            });

            // Payment profile errors go first, above everything else on the page.
            Items.Insert(0, SubviewConfiguration.SimpleAsFit("", typeof(ExternalPaymentProfileView), "ProfileErrors", "ProfileErrorsNoGridForm"));
            return Items;
        }
    

        /// <summary>
        /// Top Template (for single person portal view)
        /// </summary>
        public override string TopTemplate {
            get {
                return "";
            }
        }


        
        /// <summary>
        /// Which application role is required to access this view?
        /// </summary>
        public override string SecureWithApplicationRole
        {
            get
            {
                return null;
            }
        }


        /// <summary>
        /// Which subscription role is required to access this view?  (must have one)
        /// </summary>
        public override string MustHaveRole
        {
            get
            {
                return null;
            }
        }
    }
}
