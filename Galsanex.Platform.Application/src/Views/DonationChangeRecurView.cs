/*
 * Builds the declarative setup for an admin form that edits an existing recurring gift: change its
 * amount, change how it is paid, change its schedule, convert it, or cancel it. The data
 * properties carry the gift's current values, and the MAIN state loads them through the template
 * App's GetChangeShape. MainForm lays them out in field sets whose visibility depends on Show*
 * flags and on choice values. Two reactions recompute those flags and the installment figures as
 * the user picks options, and both rely on the private CalculateRecurData. The action properties
 * turn posted form values into a RecurringGiftShape or a call by method name, and each one closes
 * the form once it is done.
 */
#pragma warning disable 1591
#pragma warning disable 1573

using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views {
    
    
    /// <summary>
    /// The state, action and layout members are getters that build their configuration on each
    /// read, with no cached or shared state between reads. Buttons, toolbar items, data-awareness
    /// rules and template refreshes refer to these property names and data keys by string, so
    /// renaming a member here means changing those strings too.
    /// </summary>
    public class DonationChangeRecurView : Galsanex.Common.Admin.Views.ViewConfiguration {
        
        /// <summary>
        /// Key of the template being changed. DoChangePayment and DoSchedAndPayment both throw when
        /// it is absent from the posted values, and it is listed among the form's data fields.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public System.Guid DonationRecurTemplateID {
            get;
            set;
        }

        /// <summary>
        /// Read by the MakeAdjustments reaction and by DoSchedAndPayment. In the reaction, false
        /// makes a Reschedule choice show only the hands-off notice. In DoSchedAndPayment, true
        /// marks the submitted plan as offline and forces the confirmation flag to true.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public bool IsOffline 
        {
            get;
            set;
        }


        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.NiceName("Check this box instead of entering payment information to convert this gift to an External Automatic Payments (installments will be made with a method other than authorize.net).  All Authorize.net Automatic Payments will be canceled!  This action cannot be undone.")]
        public bool ChangeToOffline 
        {
            get;
            set;
        }

        /// <summary>
        /// Substituted into the label of the collapsible donor profile field set through the
        /// {{DonorProfileTitle}} placeholder.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public string DonorProfileTitle {
            get;
            set;
        }

        /// <summary>
        /// Both payment actions copy the change shape's DonorProfileID with .Value. If the posted
        /// data leaves it empty in the shape, they throw InvalidOperationException before any
        /// change is sent.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public System.Guid DonorProfileID {
            get;
            set;
        }

        /// <summary>
        /// Nullable input for the Amount change. The form shows it as a money field that rejects
        /// negative values, and only while ShowNewAmount is true, which MakeAdjustments sets solely
        /// for the "Amount" choice.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public decimal? NewAmount {
            get;
            set;
        }

        /// <summary>
        /// Current installment amount. Both payment actions pass the posted Amount on, through
        /// ChangeRecurringGiftShape, to the RecurringGiftShape they submit.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public decimal Amount {
            get;
            set;
        }

        [Galsanex.Common.Admin.Views.DataField()]
        public decimal? TotalDonated {
            get;
            set;
        }

        /// <summary>
        /// Held as a string and marked as a managed date. Both payment actions forward it through
        /// ChangeRecurringGiftShape.StartDate. CalculateRecurData does not read it; it uses the
        /// PledgeStartDate key instead.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Start Date (Must be today or in the future; The next recurrence date is shown to start)")]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Lib.Application.ManagedDate()]
        public string StartDate {
            get;
            set;
        }

        /// <summary>
        /// Both payment actions copy this value, through the change shape, into the submitted
        /// RecurringGiftShape, together with RecurEveryCount, RecurEveryInterval and DaysOfMonth.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public string RecurType {
            get;
            set;
        }

        /// <summary>
        /// A plain string here. CalculateRecurData parses a comma-separated day list only from the
        /// PledgeDaysOfMonth key, not from this property.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public string DaysOfMonth {
            get;
            set;
        }

        /// <summary>
        /// CalculateRecurData branches on this key when the balance is positive. "Periodic", which
        /// is also the default when the key is missing, counts interval occurrences. "DaysOfMonth"
        /// counts the listed days. Any other value produces null.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public string PledgeScheduleType {
            get;
            set;
        }

        /// <summary>
        /// Nullable and passed unchanged into the submitted gift, so no lower bound is applied to
        /// it here. In CalculateRecurData, PledgeEveryCount is raised to at least 1.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public int? RecurEveryCount {
            get;
            set;
        }

        /// <summary>
        /// A constant string value from the RecurEveryInterval pick list. FIXED, WEEK, MONTH, YEAR
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public string RecurEveryInterval {
            get;
            set;
        }

        /// <summary>
        /// Radio value that drives the form. MakeAdjustments reacts to "Convert", "Amount" and
        /// "Reschedule". The DoChangeAmount and Cancel buttons appear only for "Amount" and
        /// "Cancel" respectively. The radio items come from ChangeRecurringGiftOptionsPickList.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public string ChangeRecurringGiftChoice {
            get;
            set;
        }


        /// <summary>
        /// Bound to the hands-off payment subview. DoChangePayment reads it under the
        /// "PaymentOptions" key when RecurPaymentType is "Auto". DoSchedAndPayment takes it from
        /// the change shape without any branching.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        public PaymentOptionsShape PaymentOptions {
            get;
            set;
        }



        /// <summary>
        /// The &quot;Main&quot; state for a lookup method. Invokes DonationRecurTemplate.App.GetChangeShape
        /// </summary>
        public Galsanex.Common.Admin.Views.StateConfiguration Main 
        { 
            get 
            {
                Galsanex.Common.Admin.Views.StateConfiguration toReturn = new Galsanex.Common.Admin.Views.StateConfiguration();
                        
                // MAIN is the state command. LayoutCommand MAINFORM matches the LayoutCommand that
                // MainForm assigns, which ties this state to that layout.
                toReturn.Command = "MAIN";
                // Access requires EDIT on Donation, not on DonationRecurTemplate, even though the
                // change actions list both types as affected.
                toReturn.SecureWith = new Galsanex.Common.Admin.Views.ViewSecurity(typeof(Donation), "EDIT");
                toReturn.LayoutCommand = "MAINFORM";

                // The loading method is named by a string, so it has to stay in step with the
                // method name on DonationRecurTemplate.App.
                toReturn.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "GetChangeShape");
                // A selected record is required and the first one is picked automatically. Each of
                // the four method-backed actions below repeats this selection rule.
                toReturn.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.IsRequiredAndAutoSelectFirst();
     
                return toReturn;
                }
        }

        /// <summary>
        /// The &quot;Cancel&quot; action for a lookup method. Invokes DonationRecurTemplate.App.Cancel
        /// </summary>
        public Galsanex.Common.Admin.Views.ActionConfiguration Cancel 
        { 
            get 
            {
                Galsanex.Common.Admin.Views.ActionConfiguration toReturn = new Galsanex.Common.Admin.Views.ActionConfiguration();
                        
                // The form shows this action's button only while ChangeRecurringGiftChoice equals
                // "Cancel". The Button entry finds it by this property's name.
                toReturn.Command = "CANCEL";
                // No input is checked in this class; the whole stop-and-cancel step is delegated
                // by name to the template App's Cancel method.
                toReturn.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "Cancel");
                // The <br/> in the label splits the button text over two lines.
                toReturn.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Stop and Cancel<br/>this Recurring Gift","tw-icon-delete");
                toReturn.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                // Lists both the template and Donation as affected types, the same pair used by
                // DoChangeAmount and DoChangePayment.
                toReturn.OperatingOnTypes = new System.Collections.Generic.List<System.Type>()
                                            {
                                                                
                                                typeof(DonationRecurTemplate),
                                                typeof(Donation)};
                
                // Sets the same three flags as every other method-backed action here: data
                // changed, dirty state reset, and form closed after the call.
                toReturn.CausesDataChange = true;
                    toReturn.ResetDirty = true;
                    toReturn.Close = true;

                    return toReturn;
                }
        }

        /// <summary>
        /// The &quot;Change Amount&quot; action for a lookup method. Invokes DonationRecurTemplate.App.ChangeAmount
        /// </summary>
        public Galsanex.Common.Admin.Views.ActionConfiguration DoChangeAmount 
        { 
            get 
            {
                Galsanex.Common.Admin.Views.ActionConfiguration toReturn = new Galsanex.Common.Admin.Views.ActionConfiguration();
                        
                // The button for this action appears only while ChangeRecurringGiftChoice is
                // "Amount". That is the same choice under which MakeAdjustments reveals the
                // NewAmount field set, so the new amount and its submit button show together.
                toReturn.Command = "DOCHANGEAMOUNT";
                // Unlike the two payment actions, no shape is built here. The work is handed whole
                // to ChangeAmount by name, which receives the posted values.
                toReturn.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "ChangeAmount");
                toReturn.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Change Amount","tw-icon-saveandclose");
                toReturn.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                toReturn.CausesDataChange = true;
                
                // The affected types match Cancel and DoChangePayment; DoSchedAndPayment lists
                // SimpleLog instead of Donation.
                toReturn.OperatingOnTypes = new System.Collections.Generic.List<System.Type>()
                                            {
                                                                
                                                typeof(DonationRecurTemplate),
                                                typeof(Donation)};
                toReturn.Close = true;
                    toReturn.ResetDirty = true;

                    return toReturn;
                }
        }


        /// <summary>
        /// Changes the Payment Options.
        /// </summary>
        public Galsanex.Common.Admin.Views.ActionConfiguration DoChangePayment 
        { 
            get 
            {
                Galsanex.Common.Admin.Views.ActionConfiguration toReturn = new Galsanex.Common.Admin.Views.ActionConfiguration();
                        
                // The Change Payment Info button appears only while RecurPaymentType is "Manual".
                // The handler below also has a branch for "Auto" with hands-off options.
                toReturn.Command = "DOCHANGEPAYMENT";
                // The lambda receives the posted values as p. It returns a
                // ValidationResultCollection that holds either the outcome of ChangePayment or a
                // single "Payment method required" result when no hands-on option was picked.
                // Missing IDs, a missing or unknown payment type, and missing options all throw
                // instead of returning results.
                toReturn.Method = Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod((p) => {

                        // Starts from the success value, and the service's own results are
                        // combined into it with += at the end.
                        Galsanex.Common.Lib.Validation.ValidationResultCollection res = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                        // Read as a nullable Guid so that a missing key can be detected. A missing
                        // key makes the action throw rather than return a validation result.
                        System.Guid? DonationRecurTemplateID = p.GetValueOr<System.Guid?>("DonationRecurTemplateID",null);
                        if (!DonationRecurTemplateID.HasValue)
                            throw new System.Exception("DonationRecurTemplateID was not provided to DoChangePayment, please contact tech support.");

                        // Built with the parameterless constructor and filled only from the posted
                        // values. DoSchedAndPayment, by contrast, seeds the shape with the
                        // template ID first.
                        var changeRecurringGift = new ChangeRecurringGiftShape();
                        changeRecurringGift.ApplyDictionary(p);

                        // The gift to submit. The payment branch below fills its payment fields
                        // first, and the schedule and amount fields are copied in after the
                        // branch.
                        RecurringGiftShape recurringGift = new RecurringGiftShape();

                        // "Auto" means hands-off and "Manual" means hands-on, matching the two
                        // RecurPaymentType radio items in MainForm. Any other value, including a
                        // missing one, reaches the final else and throws.
                        string RecurPaymentType = p.GetValueOr<string>("RecurPaymentType", null);
                        if (RecurPaymentType == "Auto")
                        {

                            // These options come from the hands-off subview bound to the
                            // "PaymentOptions" key. A null value throws rather than submitting a
                            // gift without payment details.
                            var paymentOptions = p.GetValueOr<PaymentOptionsShape>("PaymentOptions", null);
                            if (paymentOptions == null)
                                throw new System.Exception("No payment options provided");

                            recurringGift.PaymentOptions = paymentOptions;
                            // Hands-off gifts are marked as not offline. AutomaticExternalPayments
                            // is left untouched in this branch.
                            recurringGift.OfflinePayments = false;
                        }
                        else if(RecurPaymentType == "Manual")
                        { 
                            // Second radio in the hands-on set. "Auto" means every installment
                            // uses identical details. Both the "No" item and the "Not sure" item
                            // post "Manual", so they take the same path.
                            string HandsOnPaymentType = p.GetValueOr<string>("HandsOnPaymentType", null);
                            if(HandsOnPaymentType == "Auto")
                            {
                                // Taken from the hands-on subview's "HandsOnPaymentOptions" key.
                                // The form shows that subview only while HandsOnPaymentType is
                                // "Auto".
                                var paymentOptions = p.GetValueOr<PaymentOptionsShape>("HandsOnPaymentOptions", null);

                                // For Check or Cash, the four per-installment fields are filled
                                // with the fixed text "From Recur Template". Because the condition
                                // tests for null first, a missing object skips this and reaches
                                // the throw just below.
                                if(paymentOptions != null && (paymentOptions.OfflinePaymentType == "Check" || paymentOptions.OfflinePaymentType == "Cash"))
                                {
                                    paymentOptions.CheckNumber = "From Recur Template";
                                    paymentOptions.NameOnCheck = "From Recur Template";
                                    paymentOptions.TakenByName = "From Recur Template";
                                    paymentOptions.GivenByName = "From Recur Template";
                                }
                                if (paymentOptions == null)
                                    throw new System.Exception("No payment options provided");

                                recurringGift.PaymentOptions = paymentOptions;
                                // Identical hands-on details make this an automatic external gift
                                // that keeps the options the user entered.
                                recurringGift.AutomaticExternalPayments = true;
                            }
                            else if (HandsOnPaymentType == "Manual")
                            {
                                // Details vary per installment, so a new options object with an
                                // empty OfflinePaymentType is attached. This also gives the shared
                                // PaymentMode line below a non-null object to write to.
                                recurringGift.PaymentOptions = new PaymentOptionsShape();
                                recurringGift.PaymentOptions.OfflinePaymentType = "";

                                recurringGift.AutomaticExternalPayments = false;
                            }
                            else
                                {
                                    // Neither hands-on choice was made. The action returns this
                                    // validation message without calling the service, so the gift
                                    // is not changed.
                                    res.AddResult("", "Payment method required");
                                    return res;
                                }

                            // Runs after both hands-on sub-branches, so every hands-on gift is
                            // submitted with PaymentMode "Offline" and OfflinePayments true.
                            recurringGift.PaymentOptions.PaymentMode = "Offline"; //Set Payment mode to Offline
                            recurringGift.OfflinePayments = true;
                        }
                        else
                            throw new System.Exception("No payment options provided");

                        // Schedule, amount and donor fields are copied from the change shape after
                        // the payment branch, so they are identical whichever payment type was
                        // chosen.
                        recurringGift.DonationRecurTemplateID = changeRecurringGift.DonationRecurTemplateID;
                        recurringGift.RecurType = changeRecurringGift.RecurType;
                        recurringGift.RecurEveryCount = changeRecurringGift.RecurEveryCount;
                        recurringGift.RecurEveryInterval = changeRecurringGift.RecurEveryInterval;
                        recurringGift.DaysOfMonth = changeRecurringGift.DaysOfMonth;
                        recurringGift.StartDate = changeRecurringGift.StartDate;
                        recurringGift.Amount = changeRecurringGift.Amount;
                        // .Value throws InvalidOperationException when the shape's DonorProfileID
                        // was left empty by the posted data.
                        recurringGift.DonorProfileID = changeRecurringGift.DonorProfileID.Value;

                        // The record is selected by the template ID read at the top, not by the
                        // shape's copy. Confirmed is passed on exactly as posted, and is null when
                        // absent.
                        res += DonationRecurTemplate.App.ChangePayment(DonationRecurTemplateID.Value, recurringGift, p.GetValueOr<bool?>("Confirmed",null));

                        return res;

                    });
                // Button text; the button itself is tied by its property name DoChangePayment.
                toReturn.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Change Payment Info","tw-icon-saveandclose");
                toReturn.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                
                                                toReturn.OperatingOnTypes = new System.Collections.Generic.List<System.Type>()
                                            {
                                                                
                                                typeof(DonationRecurTemplate),
                                                typeof(Donation)};
                toReturn.CausesDataChange = true;
                    toReturn.Close = true;
                    toReturn.ResetDirty = true;

                    return toReturn;
                }
        }

        /// <summary>
        /// Changes the Payment Options and reloads the schedule.
        /// </summary>
        public Galsanex.Common.Admin.Views.ActionConfiguration DoSchedAndPayment 
        { 
            get 
            {
                Galsanex.Common.Admin.Views.ActionConfiguration toReturn = new Galsanex.Common.Admin.Views.ActionConfiguration();
                        
                // This action's Apply these Changes button appears only while
                // ShowDoSchedAndPayment is true, and MakeAdjustments sets that flag only for the
                // "Convert" choice.
                toReturn.Command = "DOSCHEDANDPAYMENT";
                // Sends payment and schedule together and returns the service result directly. It
                // keeps no local validation collection and does not branch on RecurPaymentType.
                toReturn.Method = Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod((p) => {

                        // Required; when it is absent the action throws before any shape is built.
                        System.Guid? DonationRecurTemplateID = p.GetValueOr<System.Guid?>("DonationRecurTemplateID",null);
                        if (!DonationRecurTemplateID.HasValue)
                            throw new System.Exception("DonationRecurTemplateID was not provided to DoChangePayment, please contact tech support.");

                        // This constructor receives the template ID, and the posted values are
                        // then applied on top of it.
                        var changeRecurringGift = new ChangeRecurringGiftShape(DonationRecurTemplateID.Value);
                        changeRecurringGift.ApplyDictionary(p);

                        RecurringGiftShape recurringGift = new RecurringGiftShape();

                        recurringGift.DonationRecurTemplateID = changeRecurringGift.DonationRecurTemplateID;
                        // Payment options come straight from the change shape, with none of the
                        // hands-on or hands-off handling that DoChangePayment applies.
                        recurringGift.PaymentOptions = changeRecurringGift.PaymentOptions;
                        recurringGift.RecurType = changeRecurringGift.RecurType;
                        recurringGift.RecurEveryCount = changeRecurringGift.RecurEveryCount;
                        recurringGift.RecurEveryInterval = changeRecurringGift.RecurEveryInterval;
                        recurringGift.DaysOfMonth = changeRecurringGift.DaysOfMonth;
                        recurringGift.StartDate = changeRecurringGift.StartDate;
                        recurringGift.Amount = changeRecurringGift.Amount;
                        recurringGift.DonorProfileID = changeRecurringGift.DonorProfileID.Value;

                        recurringGift.OfflinePayments = changeRecurringGift.IsOffline;  //Update if this payment plan is an online plan

                        // Offline plans always send true to the service whatever was posted.
                        // Online plans send the posted Confirmed value, or null when it is
                        // missing.
                        bool? confirmed = p.GetValueOr<bool?>("Confirmed", null);
                        if (changeRecurringGift.IsOffline)
                            confirmed = true;

                        return DonationRecurTemplate.App.ChangePaymentAndSchedule(DonationRecurTemplateID.Value, recurringGift, confirmed);

                    });
                toReturn.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextAndIcon("Apply these Changes","tw-icon-saveandclose");
                toReturn.Selection = Galsanex.Common.Admin.Views.SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                
                                                // SimpleLog takes the place of Donation in the
                                                // affected types, unlike the other change actions.
                                                toReturn.OperatingOnTypes = new System.Collections.Generic.List<System.Type>()
                                            {
                                                                
                                                typeof(DonationRecurTemplate),
                                                typeof(SimpleLog)};
                toReturn.CausesDataChange = true;
                    toReturn.Close = true;
                    toReturn.ResetDirty = true;

                    return toReturn;
                }
        }


        /// <summary>
        /// A &quot;Close&quot; action button for a lookup method.
        /// </summary>
        public Galsanex.Common.Admin.Views.ActionConfiguration Close 
        { 
            get 
            {
                // Built by the shared ActionLibrary helper. The MainForm toolbar refers to it
                // through the action name "Close".
                return Galsanex.Common.Admin.Views.ActionLibrary.Close("Close", "Cancel");
                }
        }

        /// <summary>
        /// A template for views. HTML and text with substituion fields.
        /// </summary>
        [Galsanex.Common.Admin.Views.TemplateField()]
        public string NewAmountTemplate {
            // The {{NewAmountPhrase}} placeholder is filled from the NewAmountPhrase value that
            // the reactions return. That value is the amount prompt for the "Amount" choice, an
            // empty string after a successful calculation, or "The amount is too low." when the
            // pledge balance is not positive.
            get {
                return "{{NewAmountPhrase}}";
            }
        }
        

        
        /// <summary>
        /// The &quot;MAINFORM&quot; layout for a lookup method. See the field descriptions to control the presentation.
        /// </summary>
        public Galsanex.Common.Admin.Views.LayoutConfiguration MainForm 
        { 
            get {
                // Builds the whole MAINFORM layout on each read. It contains a header row with the
                // choice and the gift summary, four field sets that show or hide on data values, a
                // 500-high button container, and two reactions that recompute those values.
                Galsanex.Common.Admin.Views.FormConfiguration toReturn = new Galsanex.Common.Admin.Views.FormConfiguration(); 
                // Matches the LayoutCommand set in the Main state, which is how that state picks
                // this layout.
                toReturn.LayoutCommand = "MAINFORM";
                // The data fields the form carries. The Show* names, ShowDoSchedAndPayment,
                // ShowNoScheduleChange and RecurPaymentType are not properties of this class. They
                // exist only as form values that the reactions set and that the visibility rules
                // and actions read.
                toReturn.DataFields = new System.Collections.Generic.List<string>() { 
                                                            
                                                           "DonationRecurTemplateID",
                                                           
                                                            "ChangeRecurringGiftChoice",
                                                            "IsOffline",
                                                            "ShowPayment",
                                                            "ShowSchedule",
                                                            "ShowNewAmount",
                                                            "ShowGoOffline",
                                                            "NewAmount",
                                                            "Amount",
                                                            "TotalDonated",
                                                            "RecurType",
                                                            "RecurEveryCount",
                                                            "RecurEveryInterval",
                                                            "StartDate",
                                                            "DaysOfMonth",
                                                            "DonorProfileTitle",
                                                            "PaymentOptions",
                                                            "DonorProfileID",
                                                            "RecurPaymentType",
                                                            "ShowDoSchedAndPayment",
                                                            "ShowNoScheduleChange"
                                                        };
                // Title text only. The toolbar next to it holds a single entry, the Close action,
                // matched by name.
                toReturn.Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Change Recurring Gift");
                                        toReturn.TopToolbar =  new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>() {
                                                
                                                Galsanex.Common.Admin.Views.ToolbarItemConfiguration.Action("Close")
                                            };
                
                                            // The first item holds the change-type radio group and
                                            // the gift summary box, each sized flex 6. The summary
                                            // box nests a small template summary and a collapsed
                                            // donor profile subview titled with DonorProfileTitle.
                                            toReturn.Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() { 
                                                                new Galsanex.Common.Admin.Views.FH(new Galsanex.Common.Admin.Views.FFH()
                                                                {
                                                                    new Galsanex.Common.Admin.Views.RadioGroupConfiguration() {
                        
                                                                        // ChangeRecurringGiftChoice is one of
                                                                        // MakeAdjustments' trigger names, so picking an item
                                                                        // here reruns that reaction and changes which field
                                                                        // sets and buttons are shown.
                                                                        Vertical = true,
                                                                        Size = Galsanex.Common.Admin.Views.SizeConfiguration.FlexValue(6),
                                                                        PropertyName = "ChangeRecurringGiftChoice",
                                                                        Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Choose the type of change"),
                                                                        Items = new ChangeRecurringGiftOptionsPickList().GetItems(null)
                        
                                                                    },
                                                                    new Galsanex.Common.Admin.Views.BoxFormConfiguration() {
                        
                                                                        Size = Galsanex.Common.Admin.Views.SizeConfiguration.FlexValue(6),
                                                                        Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Recurring Gift Summary"),
                                                                        Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
                                                                                    Galsanex.Common.Admin.Views.SubviewConfiguration.Simple("null", typeof(DonationRecurTemplateView), "SMALLSUMMARY"),
                                                                                    new Galsanex.Common.Admin.Views.FieldSetConfiguration()
                                                                                    {
                                                                       			Collapsed = true,
                                                                        		Collapsible = true,
                                                                                    Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Donor Profile: {{DonorProfileTitle}}"),
                                                                                    Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() { 
                                                                                        Galsanex.Common.Admin.Views.SubviewConfiguration.Simple("null", typeof(DonationAdminEditView), "DONORPROFILEFORRECUR")
                                                                                    }
                                                                    }
                                                                    },
                                                                }}),
                                                                new Galsanex.Common.Admin.Views.FieldSetConfiguration() {
                                                                    
                                                                    Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Hands Off Payments"),
                                                                        Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
                                                                            Galsanex.Common.Admin.Views.FieldConfiguration.TemplateField("Changing the <strong>schedule</strong> for Hands Off payments (i.e., payments process by Authorize.net) requires you to re-enter payment information as well. Please use the option 'Change payment information' above to re-enter payment information and edit the schedule.")
                                                                        },                                                                    DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() 
                                                                                                    { 
                                                                                                        PropertyName = "ShowNoScheduleChange", 
                                                                                                        Value = true, 
                                                                                                        Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Visibility
                                                                                                    }
                                                                    },
                                                                    new Galsanex.Common.Admin.Views.FieldSetConfiguration() {
                                                                    Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Change Amount of Recurring Gift"),
                                                                        Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
                                                                            Galsanex.Common.Admin.Views.FieldConfiguration.TemplateField("NewAmountTemplate"),
                                                                            Galsanex.Common.Admin.Views.FieldConfiguration.MoneyField("NewAmount","null", 
                                                                                                                            new Galsanex.Common.Admin.Views.MoneyFieldConfiguration() {AllowNegative = false})  
                                                                        },DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() 
                                                                                                    { 
                                                                                                        PropertyName = "ShowNewAmount", 
                                                                                                        Value = true, 
                                                                                                        Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Visibility
                                                                                                    }
                                                                    },
                                                                       new Galsanex.Common.Admin.Views.FieldSetConfiguration() {
                                                                    Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Recurring Gift Schedule"),
                                                                        Items = DonationRecurTemplateView.GetTheScheduleFieldSet().Items,
                                                                    DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() 
                                                                                                    { 
                                                                                                        PropertyName = "ShowSchedule", 
                                                                                                        Value = true, 
                                                                                                        Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Visibility
                                                                                                    }
                                                                    },
                                                                    new Galsanex.Common.Admin.Views.FieldSetConfiguration(){
                                                                            Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Choose Recurring Payment Type"), Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() 
                                                                            {
                                                                                new Galsanex.Common.Admin.Views.RadioGroupConfiguration()
                                                                                {
                                                                                    // Picking "Auto" reveals the hands-off options,
                                                                                    // which are the schedule fields plus the payment
                                                                                    // subview bound to PaymentOptions. Picking "Manual"
                                                                                    // reveals the hands-on options and also the Change
                                                                                    // Payment Info button. The whole enclosing field set
                                                                                    // is visible only while ShowPayment is true.
                                                                                    PropertyName = "RecurPaymentType",
                                                                                    Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Choose the type of change" +
                                                                                           "<br /><strong style='color: #666'>Hands-On:</strong> Not processed via Authorize.net, requires you to log payment installments in JalmeVo (e.g., payroll deduction, checks, paypal)." +
                                                                                           "<br /><strong style='color: #666'>Hands-Off:</strong> Processed via Authorize.net, installments are handled by Authorize.net (e.g., online credit card, eCheck)."),
                                                                                    Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem>()
                                                                                    {
                                                                                        new Galsanex.Common.Admin.Views.PickListItem("Hands-On", "Manual"),
                                                                                        new Galsanex.Common.Admin.Views.PickListItem("Hands-Off (Authorize.Net)", "Auto")
                                                                                    }
                                                                                },
                                                                                new Galsanex.Common.Admin.Views.FieldSetConfiguration()
                                                                                {
                                                                                    Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Hands-Off Payment Options"),
                                                                                        Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
                                                                                            DonationRecurTemplateView.GetTheScheduleFieldSet().Items,
                                                                                            Galsanex.Common.Admin.Views.SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView),"PUBLICONLINEONLY", "PUBLICONLINEONLYFORM").WithPropertyName("PaymentOptions")
                                                                                        },DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() 
                                                                                                { 
                                                                                                    PropertyName = "RecurPaymentType", 
                                                                                                    Value = "Auto", 
                                                                                                    Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Visibility
                                                                                                }
                                                                                },
                                                                                new Galsanex.Common.Admin.Views.FieldSetConfiguration() 
                                                                                {
                                                                                    Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Hands-On Payment & Installment Options"),
                                                                                        Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
                                                                                            new Galsanex.Common.Admin.Views.RadioGroupConfiguration()
                                                                                            {
                                                                                                // "Auto" reveals the hands-on payment subview bound
                                                                                                // to HandsOnPaymentOptions, which DoChangePayment
                                                                                                // then requires. "Manual", posted by both the "No"
                                                                                                // and the "Not sure" items, keeps it hidden, and
                                                                                                // DoChangePayment then attaches an empty options
                                                                                                // object instead.
                                                                                                PropertyName = "HandsOnPaymentType",
                                                                                                Label = Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Will <strong>ALL</strong> payment details remain identical for each installment going forward?"),
                                                                                                Vertical=true,
                                                                                                Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem>()
                                                                                                {
                                                                                                    new Galsanex.Common.Admin.Views.PickListItem("Yes, payment is identical for each installment", "Auto"),
                                                                                                    new Galsanex.Common.Admin.Views.PickListItem("No, some details (e.g., check number) will vary for each installment", "Manual"),
                                                                                                    new Galsanex.Common.Admin.Views.PickListItem("Not sure", "Manual")
                                                                                                }
                                                                                            },
                                                                                            new Galsanex.Common.Admin.Views.FieldSetConfiguration()
                                                                                            {
                                                                                                Items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
                                                                                                    Galsanex.Common.Admin.Views.SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView),"ChangePaymentOptionsForManualRecur", "ChangePaymentOptionsForManualRecurForm").WithPropertyName("HandsOnPaymentOptions")
                                                                                                },DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() 
                                                                                                            { 
                                                                                                                PropertyName = "HandsOnPaymentType", 
                                                                                                                Value = "Auto", 
                                                                                                                Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Visibility
                                                                                                            } 
                                                                                            }
                                                                                        },
                                                                                        DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() 
                                                                                                    { 
                                                                                                        PropertyName = "RecurPaymentType", 
                                                                                                        Value = "Manual", 
                                                                                                        Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Visibility
                                                                                                    }
                                                                                }
                                                                                

                                                                            },DataAwareness = new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() 
                                                                                                    { 
                                                                                                        PropertyName = "ShowPayment", 
                                                                                                        Value = true, 
                                                                                                        Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Visibility
                                                                                                    }  
                                                                            
                                                                            },
                                                                Galsanex.Common.Admin.Views.ContainerConfiguration.SimpleContainer(
                                                                Galsanex.Common.Admin.Views.SizeConfiguration.HeightValue(500),
                                                                new System.Collections.Generic.List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
                                                                        Galsanex.Common.Admin.Views.FieldConfiguration.Button("DoChangeAmount").WithDataAwareness(
                                                                                new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() 
                                                                                                    { 
                                                                                                        PropertyName = "ChangeRecurringGiftChoice", 
                                                                                                        Value = "Amount", 
                                                                                                        Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Visibility
                                                                                                    }
                                                                            ),
                                                                        Galsanex.Common.Admin.Views.FieldConfiguration.Button("Cancel").WithDataAwareness(
                                                                            new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() 
                                                                                                    { 
                                                                                                        PropertyName = "ChangeRecurringGiftChoice", 
                                                                                                        Value = "Cancel", 
                                                                                                        Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Visibility
                                                                                                    }
                                                                        ),
                                                                        Galsanex.Common.Admin.Views.FieldConfiguration.Button("DoChangePayment").WithDataAwareness(
                                                                            new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() 
                                                                                                    { 
                                                                                                        PropertyName = "RecurPaymentType", 
                                                                                                        Value = "Manual", 
                                                                                                        Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Visibility
                                                                                                    }
                                                                        ),
                                                                        Galsanex.Common.Admin.Views.FieldConfiguration.Button("DoSchedAndPayment").WithDataAwareness(
                                                                            new Galsanex.Common.Admin.Views.DataAwareChangeConfiguration() 
                                                                                                    { 
                                                                                                        PropertyName = "ShowDoSchedAndPayment", 
                                                                                                        Value = true, 
                                                                                                        Type = Galsanex.Common.Admin.Views.DataAwareChangeTypeEnum.Visibility
                                                                                                    }
                                                                        )
                                                                    })
                                            };
                                            
                                            // There are two reactions. MakeAdjustments recomputes
                                            // the Show* flags when one of its four choice values
                                            // changes. The second recomputes installment figures
                                            // when pledge inputs change. Both can return
                                            // CalculateRecurData's output and both refresh
                                            // PledgePaymentTemplate.
                                            toReturn.Reactions = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ReactionConfiguration>()
                                                                {
                                                                    new Galsanex.Common.Admin.Views.ReactionConfiguration()
                                                                    {
                                                                        // Changing any of these four named values reruns
                                                                        // MakeAdjustments and refreshes NewAmountTemplate
                                                                        // and PledgePaymentTemplate, so the amount prompt
                                                                        // follows the current choice.
                                                                        Trigger = new Galsanex.Common.Admin.Views.ReactionTriggerConfiguration(new string [] 
                                                                        {
                                                                            "ChangePledgeOfflineChoice",
                                                                            "ChangeRecurringGiftChoice",
                                                                            "HandsOnPaymentType",
                                                                            "RecurPaymentType"
                                                                        }),
                                                                        TemplateRefreshes = new System.Collections.Generic.List<string>()
                                                                        {
                                                                            "NewAmountTemplate",
                                                                            "PledgePaymentTemplate",
                                                                        },
                                                                        ReactionMethod = Galsanex.Common.Admin.Views.MethodConfiguration.ReactionLambdaMethod("MakeAdjustments",(p) =>
                                                                        {
                                                                             
                                                                             

                                                                            // IsOffline defaults to false, so a post without it
                                                                            // is treated as an online plan in the Reschedule
                                                                            // branch.
                                                                            bool IsOffline = p.GetValueOr<bool>("IsOffline", false);
                                                                            string ChangeRecurringGiftChoice = p.GetValueOr<string>("ChangeRecurringGiftChoice", null);
                                                                            string RecurPaymentType = p.GetValueOr<string>("RecurPaymentType",null);

                                                                            // An empty or missing choice, and any value other
                                                                            // than the three handled below (for example
                                                                            // "Cancel"), falls through to the default object at
                                                                            // the end, which hides the optional field sets.
                                                                            if(!string.IsNullOrEmpty(ChangeRecurringGiftChoice))
                                                                            {
                                                                                // "Convert" hides the amount, schedule and payment
                                                                                // sets and reveals the Apply these Changes button,
                                                                                // which is DoSchedAndPayment.
                                                                                if(ChangeRecurringGiftChoice == "Convert")
                                                                                {
                                                                                    // ShowGoOffline is true only when hands-off is
                                                                                    // already selected. For example, RecurPaymentType
                                                                                    // "Manual" or a missing value gives false.
                                                                                    bool ShowGoOffline = false;
                                                                                    if(RecurPaymentType == "Auto")
                                                                                        ShowGoOffline = true;

                                                                                    return new
                                                                                    {
                                                                                        ShowNewAmount = false,
                                                                                        ShowSchedule = false,
                                                                                        ShowPayment = false,
                                                                                        ShowGoOffline = ShowGoOffline,
                                                                                        ShowDoSchedAndPayment = true
                                                                                    };
                                                                                }
                                                                                else if(ChangeRecurringGiftChoice == "Amount")
                                                                                {
                                                                                    // "Amount" shows only the NewAmount field set and
                                                                                    // supplies the prompt text that NewAmountTemplate
                                                                                    // displays through its placeholder.
                                                                                    return new
                                                                                    {
                                                                                        ShowNewAmount = true,
                                                                                        ShowSchedule = false,
                                                                                        ShowPayment = false,
                                                                                        ShowGoOffline = false,
                                                                                        ShowDoSchedAndPayment = false,
                                                                                        NewAmountPhrase = "Enter the new recurring Amount.  You will be charged this amount each time."
                                                                                    };
                                                                                }
                                                                                else if(ChangeRecurringGiftChoice == "Reschedule")
                                                                                {
                                                                                    // Computed before the flags are built so that its
                                                                                    // keys can be merged in afterwards. It reads the
                                                                                    // Pledge-prefixed keys from the same posted values.
                                                                                    var result = CalculateRecurData(p);

                                                                                    // Wrapped in a ParameterDictionary, unlike the
                                                                                    // anonymous objects of the other branches, so that
                                                                                    // single flags can be overwritten below by key.
                                                                                    Galsanex.Common.Lib.ParameterDictionary adjustments = new Galsanex.Common.Lib.ParameterDictionary(new
                                                                                    {
                                                                                        ShowNewAmount = false,
                                                                                        ShowSchedule = true,
                                                                                        ShowPayment = true,
                                                                                        ShowGoOffline = false,
                                                                                        ShowDoSchedAndPayment = false
                                                                                    });

                                                                                    // Online plans cannot reschedule from this form. All
                                                                                    // sets are hidden and ShowNoScheduleChange reveals
                                                                                    // the notice that points to the payment change
                                                                                    // option. Offline plans keep the schedule and
                                                                                    // payment sets visible.
                                                                                    if(!IsOffline)
                                                                                    {
                                                                                        adjustments["ShowPayment"] = false;
                                                                                        adjustments["ShowNewAmount"] = false;
                                                                                        adjustments["ShowSchedule"] = false;
                                                                                        adjustments["ShowDoSchedAndPayment"] = false;
                                                                                        adjustments["ShowNoScheduleChange"] = true;
                                                                                    }


                                                                                    // Merged last, so the calculation's RecurTimes,
                                                                                    // RecurAmount, RecurAmountCalc or NewAmountPhrase
                                                                                    // values go back in the same response as the flags.
                                                                                    adjustments.ApplyDictionary(result.AsDictionary());

                                                                                    return adjustments;
                                                                                }
                                                                            }

                                                                             // Default answer for an empty or unhandled choice:
                                                                             // the amount, schedule, payment and go-offline parts
                                                                             // are all hidden.
                                                                             return new
                                                                                {
                                                                                    ShowNewAmount = false,
                                                                                    ShowSchedule = false,
                                                                                    ShowPayment = false,
                                                                                    ShowGoOffline = false
                                                                            };} ) 
                                                                    },
                                                                   new Galsanex.Common.Admin.Views.ReactionConfiguration()
                                                                    {
                                                                        Trigger = new Galsanex.Common.Admin.Views.ReactionTriggerConfiguration(new string [] 
                                                                        {
                                                                        })
                                                                        {
                                                                        // The trigger array is empty, and the names are
                                                                        // supplied through PropertyNames instead. These are
                                                                        // the pledge inputs plus ShowPayment, so revealing
                                                                        // the payment set also reruns the calculation.
                                                                        PropertyNames = new System.Collections.Generic.List<string>()
                                                                        {
                                                                            "OneTimeAmount",
                                                                            "PledgeEveryCount",
                                                                            "PledgeEveryInterval",
                                                                            "PledgeForCount",
                                                                            "PledgeForInterval",
                                                                            "PledgeDaysOfMonth",
                                                                            "ShowPayment"
                                                                        }
                                                                        },
                                                                        TemplateRefreshes = new System.Collections.Generic.List<string>()
                                                                        {
                                                                            "PledgePaymentTemplate",
                                                                        },
                                                                        ReactionMethod = Galsanex.Common.Admin.Views.MethodConfiguration.ReactionLambdaMethod("Pledge Recur Calcs",(p) => {

                                                                            // Returns the calculation unchanged. It may be null
                                                                            // when the inputs cannot produce a count.
                                                                            var result = CalculateRecurData(p);
                                                                            
                                                                            return result;
                                                                        } ) 
                                                                    }
                                                                };

 
                                            return toReturn;
                }
        }

        /// <summary>
        /// Works out how many installments a pledge balance spreads over and the amount of each
        /// one, using the Pledge-prefixed keys in p. It returns one of four things: an object with
        /// RecurTimes, RecurAmount (two decimals), RecurAmountCalc and an empty NewAmountPhrase; an
        /// "Error" object when occurrence generation throws; only a too-low NewAmountPhrase when
        /// the balance is not positive; or null when the inputs cannot produce a count. For
        /// example, OneTimeAmount 1200, AmountPaid 200 and 24 generated occurrences give RecurTimes
        /// "24", RecurAmount "41.67" and RecurAmountCalc 1000.
        /// </summary>
        private static object CalculateRecurData(Galsanex.Common.Lib.ParameterDictionary p)
        {
            
                                                                             // A missing schedule type is treated as "Periodic".
                                                                             string PledgeScheduleType = p.GetValueOr<string>("PledgeScheduleType", "Periodic");

                                                                             // Both amounts default to 0. With neither posted,
                                                                             // the balance is 0 and the too-low notice is
                                                                             // returned.
                                                                             decimal OneTimeAmount = p.GetValueOr<decimal>("OneTimeAmount", 0);
                                                                             decimal AmountPaid = p.GetValueOr<decimal>("AmountPaid", 0);

                                                                             // The balance left to spread, for example 500 - 150
                                                                             // = 350. A payment at or above the total gives zero
                                                                             // or less.
                                                                             decimal BalanceDue = OneTimeAmount - AmountPaid;

                                                                             // Only the PledgeStartDate key is read; the
                                                                             // StartDate string property of this class plays no
                                                                             // part here.
                                                                             System.DateTime? startDate = p.GetValueOr<System.DateTime?>("PledgeStartDate",null);

                                                                            // A zero or negative balance skips all scheduling
                                                                            // and returns only NewAmountPhrase.
                                                                            if(BalanceDue > 0)
                                                                            {
                                                                                if(PledgeScheduleType == "Periodic")
                                                                                {
                                                                                    // When the keys are absent, the defaults describe
                                                                                    // every 1 MONTH for 2 YEAR.
                                                                                    int Count = p.GetValueOr<int>("PledgeEveryCount", 1);
                                                                                    string Interval = p.GetValueOr<string>("PledgeEveryInterval", "MONTH");

                                                                                    int ForCount = p.GetValueOr<int>("PledgeForCount", 2);
                                                                                    string ForInterval = p.GetValueOr<string>("PledgeForInterval", "YEAR");
                                                                                    

                                                                                    // A count of 0 or of -3 is raised to 1, here for
                                                                                    // Count and below for ForCount, so the generator
                                                                                    // only ever receives counts of at least 1.
                                                                                    if(Count < 1) //Nothing less than one!
                                                                                        Count = 1;

                                                                                    if(ForCount < 1)
                                                                                        ForCount = 1;

                                                                                    decimal multiplier = 30;

                                                                                    decimal howManyOccurrencesResult = 0;



                                                                                    // Without a start date or either interval, nothing
                                                                                    // is returned from this branch and the method ends
                                                                                    // with null.
                                                                                    if(startDate.HasValue && ! string.IsNullOrEmpty(Interval) && !string.IsNullOrEmpty(ForInterval))
                                                                                    {
                                                                                       
                                                                                        // Any exception from the generator is caught and
                                                                                        // becomes an "Error" RecurTimes with blank amounts,
                                                                                        // instead of reaching the reaction.
                                                                                        try
                                                                                        {
                                                                                            var occurrences = Donation.App.GeneratePledgeOccurrences(Interval, Count, ForInterval, ForCount, startDate.Value);

                                                                                            howManyOccurrencesResult = occurrences.Count;
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            return new
                                                                                            {
                                                                                                RecurTimes = "Error",
                                                                                                RecurAmount = "",
                                                                                                RecurAmountCalc = ""
                                                                                            };
                                                                                        }
                                                                                        
                                                                                        // An empty occurrence list still counts as one
                                                                                        // installment, so the whole balance goes into a
                                                                                        // single payment and the division below never
                                                                                        // divides by zero.
                                                                                        if(howManyOccurrencesResult <= 0)
                                                                                            howManyOccurrencesResult = 1; //Nothing less than one!

                                                                                        // For example, 350 / 4 = 87.5 is shown as "87.50",
                                                                                        // and 1000 / 3 = 333.333… is shown as "333.33".
                                                                                        var amountResult = BalanceDue / System.Convert.ToDecimal(howManyOccurrencesResult);

                                                                                        // RecurAmountCalc carries the raw balance as a
                                                                                        // decimal, while RecurAmount is the formatted
                                                                                        // per-installment text. NewAmountPhrase is blanked
                                                                                        // so that an earlier too-low notice disappears from
                                                                                        // the template.
                                                                                        return new
                                                                                        {
                                                                                            RecurTimes = string.Format("{0:F0}",howManyOccurrencesResult),
                                                                                            RecurAmount = string.Format("{0:F2}",amountResult),
                                                                                            RecurAmountCalc = BalanceDue,
                                                                                            NewAmountPhrase = ""
                                                                                        };
                                                                                    }
                                                                                }
                                                                                else if(PledgeScheduleType == "DaysOfMonth")
                                                                                {
                                                                                    int totalMonths = 1; //FIXED! Cannot yet modify.

                                                                                    // The day list arrives as a comma-separated string
                                                                                    // such as "1,15".
                                                                                    string DaysOfMonth = p.GetValueOr<string>("PledgeDaysOfMonth",null);

                                                                                    int ForCount = p.GetValueOr<int>("PledgeForCount", 2);
                                                                                    string ForInterval = p.GetValueOr<string>("PledgeForInterval", "YEAR");

                                                                                    // Returns null at once when there are no days or no
                                                                                    // start date.
                                                                                    if(string.IsNullOrEmpty(DaysOfMonth)
                                                                                    || ! startDate.HasValue)
                                                                                        return null;

                                                                                    

                                                                                    if(totalMonths < 1) //Nothing less than one!
                                                                                        totalMonths = 1;

                                                                                    if(ForCount < 1)
                                                                                        ForCount = 1;


                                                                                    if(!startDate.HasValue || string.IsNullOrEmpty(ForInterval))
                                                                                        return null;

                                                                                    // Empty pieces are dropped, so "1,,15," gives "1"
                                                                                    // and "15".
                                                                                    string[] newDaysOfMonth = DaysOfMonth.Split(new string[] { "," }, 
                                                                                        System.StringSplitOptions.RemoveEmptyEntries);

                                                                                    int transDayOfMonth = startDate.Value.Day;

                                                                                    // Distinct days in the order first seen, for example
                                                                                    // "15,1,15" gives 15 then 1.
                                                                                    System.Collections.Generic.List<int> days = new System.Collections.Generic.List<int>();
                                                                                    foreach(string dom in newDaysOfMonth)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            
                                                                                            // Entries that are not whole numbers, or that fall
                                                                                            // outside the Int16 range, throw and are skipped by
                                                                                            // the empty catch. For example, "1,x,15" keeps 1 and
                                                                                            // 15.
                                                                                            short rd = System.Convert.ToInt16(dom);

                                                                                            if(!days.Contains(rd))
                                                                                                days.Add(rd);
                                                                                        }
                                                                                        catch{ }
                                                                                    }

                                                                                    // Held as a double and converted to decimal for the
                                                                                    // division below.
                                                                                    double howManyOccurrencesDaysOfMonth = 0;


                                                                                     try
                                                                                        {
                                                                                            // Generates the occurrences for the listed days over
                                                                                            // ForCount units of ForInterval from the start date.
                                                                                            // Any exception becomes the same error object that
                                                                                            // the periodic branch uses.
                                                                                            var occurrences = Donation.App.GeneratePledgeOccurrencesForDaysOfMonth(days, ForInterval, ForCount, startDate.Value);

                                                                                            howManyOccurrencesDaysOfMonth = occurrences.Count;
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            return new
                                                                                            {
                                                                                                RecurTimes = "Error",
                                                                                                RecurAmount = "",
                                                                                                RecurAmountCalc = ""
                                                                                            };
                                                                                        }

                                                                                    // Zero occurrences are treated as one installment,
                                                                                    // which puts the whole balance into a single
                                                                                    // payment.
                                                                                    if(howManyOccurrencesDaysOfMonth <= 0)
                                                                                            howManyOccurrencesDaysOfMonth = 1; //Nothing less than one!

                                                                                    // Same division and formatting as the periodic
                                                                                    // branch, for example 600 over 12 occurrences gives
                                                                                    // "50.00".
                                                                                    var amountResult2 = BalanceDue / System.Convert.ToDecimal(howManyOccurrencesDaysOfMonth);

                                                                                    // Same keys as the periodic result, so the reactions
                                                                                    // and templates handle both schedule types alike.
                                                                                    return new
                                                                                    {
                                                                                            RecurTimes = string.Format("{0:F0}",howManyOccurrencesDaysOfMonth),
                                                                                            RecurAmount = string.Format("{0:F2}",amountResult2),
                                                                                            RecurAmountCalc = BalanceDue,
                                                                                            NewAmountPhrase = ""
                                                                                        };
                                                                                }

                                                                            }
                                                                            else
                                                                            {
                                                                                // Only NewAmountPhrase is returned, which the
                                                                                // NewAmountTemplate placeholder then shows. No count
                                                                                // or amount keys are set in this case.
                                                                                return new
                                                                                {
                                                                                    NewAmountPhrase = "The amount is too low."
                                                                                };
                                                                            }

            // Reached from the periodic branch when the start date or an interval is missing, and
            // when a positive balance has a PledgeScheduleType other than the two handled ones.
            return null;

                            }

        }
        #pragma warning restore 1591
        #pragma warning restore 1573
    }
