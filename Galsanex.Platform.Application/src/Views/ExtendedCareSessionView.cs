/*
 * Configures the admin screens for extended care session records. The configuration properties
 * build state, layout and action objects that are linked by Command and LayoutCommand strings, so
 * a state's LayoutCommand must equal the LayoutCommand of the form it opens. Billing starts at
 * BillingSummary, which seeds BillingSummaryForm. That form's "Billing" subview loads
 * BillingSummarySubView rows, GetBilling refreshes them, and GenerateInvoices reads them back,
 * reloads the summaries and creates invoices. Occurrences go from GenerateOccurrences into
 * ReviewOccurrencesForm and then FinalizeOccurrences. The scoped grids and forms start from the
 * base Grid, New, Edit and Delete configurations through RunAdjustment, while the new and edit
 * forms share SessionFields.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Web;
using System.Data.SqlClient;


using DocumentFormat.OpenXml;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin.Views.Library;
using IsolationLevel = System.Data.IsolationLevel;

#pragma warning disable 1591

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Admin view for extended care sessions. It covers the main grid, new and edit forms, grids
    /// scoped to a multi part form, snippet or super term, occurrence management, and billing with
    /// invoice generation.
    /// </summary>
    public class ExtendedCareSessionView : CrudViewBaseSimple<ExtendedCareSession, ExtendedCareSession.Full, ExtendedCareSession.App,
		                                                           tw_ExtendedCareSession, Guid>
    {

        #region billing
	    
        /// <summary>
        /// The fields in this region belong to the billing summary and invoice generation forms,
        /// not to the stored session record.
        /// </summary>
        [DataField]
        public bool HideZeroTotals { get; set; }
        /// <summary>
        /// Read as the sixth argument of GetAllBillingSummaries, next to HideZeroTotals.
        /// BillingSummary seeds it false, and both readers also fall back to false when it is
        /// missing.
        /// </summary>
        [DataField]
        public bool HideZeroUnInvoiced { get; set; }
        /// <summary>
        /// Read as the seventh argument of GetAllBillingSummaries. Unlike the hide flags, it is
        /// seeded true and both readers fall back to true.
        /// </summary>
        [DataField]
        public bool ShowWholeSessionCharges { get; set; }
        /// <summary>
        /// The eighth and last flag passed to GetAllBillingSummaries, seeded true and falling back
        /// to true, the same as ShowWholeSessionCharges.
        /// </summary>
        [DataField]
        public bool ShowSelectedDayCharges { get; set; }
        /// <summary>
        /// Holds the keys of the sessions chosen in the main grid. It is passed as the session
        /// filter of GetAllBillingSummaries, and both readers use null when it is missing.
        /// </summary>
        [DataField]
        public List<Guid> ExtendedCareSessionIDs { get; set; }


        /// <summary>
        /// A family with an existing extended care plan gets the new invoices on that plan. The
        /// policy is used only to create plans for families that lack one.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PaymentPlanPolicy.PaymentPlanPolicyPickList))]
        [NiceName("Payment Plan Policy", "The payment plan policy to use to generate new payment plans for Families that lack an Extended Care Payment Plan. If a family has an existing plan at time of generation invoices will be added to it.")]
        public Guid? PaymentPlanPolicyID { get; set; }
        /// <summary>
        /// Passed to ProcessBulkGenerateInvoices as the invoice note. BillingSummary seeds it null,
        /// while GenerateInvoices falls back to an empty string when it is missing.
        /// </summary>
        [DataField]
        public string Note { get; set; }
        /// <summary>
        /// Listed among the subview form's data fields but given no column in its grid.
        /// </summary>
        [DataField]
        public string StatusCode { get; set; }
	    
        /// <summary>
        /// The only one of the three decimal money fields that has a column in the billing grid.
        /// Paid and Outstanding travel as data fields only.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money Invoiced}}")]
        public decimal Invoiced { get; set; }

        /// <summary>
        /// Carried in the subview form's data fields, with no grid column.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money Paid}}")]
        public decimal Paid { get; set; }

        /// <summary>
        /// Carried in the subview form's data fields, with no grid column, like Paid.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money Outstanding}}")]
        public decimal Outstanding { get; set; }

        /// <summary>
        /// Seeded as "Due on Receipt" by BillingSummary, and GenerateInvoices uses the same text
        /// when the value is missing.
        /// </summary>
        [DataField]
        [NiceName("Terms for Invoices")]
        public string InvoiceTerms { get; set; }
        /// <summary>
        /// BillingSummary does not seed this field, so unless the user picks a date
        /// GenerateInvoices falls back to DateTime.Now.ToProperString(), the same as the invoice
        /// date fallback.
        /// </summary>
        [DataField]
        [ManagedDate]
        public string DueDate { get; set; }
        
        /// <summary>
        /// Seeded with the current date by BillingSummary and falling back to the current date in
        /// GenerateInvoices.
        /// </summary>
        [DataField]
        [ManagedDate]
        public string InvoiceDate { get; set; }
        
        /// <summary>
        /// The per-charge detail of a summary row. BillingSummarySubView sets it to null on every
        /// row before returning.
        /// </summary>
        [DataField]
        public List<ExtendedCareBillingLineItem> LineItems { get; set; }
        /// <summary>
        /// Shown in the billing grid as a width 0 column, so it is carried with each row but not
        /// visible.
        /// </summary>
        [DataField]
        public Guid PersonID { get; set; }
        
        /// <summary>
        /// Start of the billing range, sent as a string to GetAllBillingSummaries with null as the
        /// fallback. BillingSummary seeds it with today.
        /// </summary>
        [DataField]
        [NiceName("Billing Begin Date")]
        [ManagedDate]
        public string BillingBeginDate { get; set; }
        /// <summary>
        /// End of the billing range. Because BillingSummary seeds both ends with the same current
        /// date, the first load covers a single day until the user widens the range.
        /// </summary>
        [DataField]
        [NiceName("Billing End Date")]
        [ManagedDate]
        public string BillingEndDate { get; set; }

        /// <summary>
        /// The summary totals are doubles, while Invoiced, Paid and Outstanding are decimals. The
        /// money template formats each of them.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money SumTotal}}")]
        [Sortable]
        [NiceName("Total")]
        public double SumTotal { get; set; }
        /// <summary>
        /// Column header "Charges". Like the other doubles here it is Sortable, which lets the
        /// billing grid sort by it.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money TotalCharges}}")]
        [Sortable]
        [NiceName("Charges")]
        public double TotalCharges { get; set; }
        /// <summary>
        /// Column header "Fees", width 100 in the billing grid.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money TotalFees}}")]
        [Sortable]
        [NiceName("Fees")]
        public double TotalFees { get; set; }
        /// <summary>
        /// Column header "Overtime", width 100 in the billing grid.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money TotalOvertimeCharges}}")]
        [Sortable]
        [NiceName("Overtime")]
        public double TotalOvertimeCharges { get; set; }
        /// <summary>
        /// The billing grid gives this column the header "Un-Invoiced", which it passes to
        /// GridColumnConfiguration.Simple in place of the NiceName.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money NotInvoiced}}")]
        [Sortable]
        [NiceName("Amount Not Invoiced")]
        public double NotInvoiced { get; set; }
        
        /// <summary>
        /// Width 80 column in the billing grid, beside the hidden participant key.
        /// </summary>
        [DataField]
        [NiceName("Participant")]
        public string ParticipantName { get; set; }
        
        /// <summary>
        /// Width 120 column in the billing grid, beside the hidden session key.
        /// </summary>
        [DataField]
        [NiceName("Session")]
        public string ExtendedCareSessionTitle { get; set; }
	    
	    /// <summary>
	    /// Returns the incoming parameters unchanged. OccurrencesForm is filled from what the
	    /// caller passed, including ExtendedCareSessionID.
	    /// </summary>
	    public StateConfiguration Occurrences
		{
			get
			{
				var config = new StateConfiguration();
				
				config.Command = "Occurrences";
				// AdjustEditForm hosts this state as the edit form's "Occurrences" tab, mapping
				// ExtendedCareSessionID and SystemClassID into the parameters that this lambda
				// hands to the form.
				config.LayoutCommand = "OccurrencesForm";
				config.Method = MethodConfiguration.LambdaMethod(
					p =>
					{
                         return p;
				    });
				
				return config;
			}
		}


        /// <summary>
        /// Opens the billing summary for one or more selected sessions. It seeds the form with the
        /// selected session IDs and with default dates, terms and policy.
        /// </summary>
        public StateConfiguration BillingSummary
        {
            get
            {
                var config = new StateConfiguration();

                config.Command = "BillingSummary";
                config.LayoutCommand = "BillingSummaryForm";
                // The qtip names the requirement that the SelectionConfiguration on the next line
                // enforces.
                config.Label = LabelConfiguration.TextAndIconAndQtip("Billing Summary", "tw-icon-money", "Select one or more Session to go to Billing");
                // Needs a selection and stays enabled when several rows are selected, so one
                // billing summary can span several sessions.
                config.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                config.Method = MethodConfiguration.LambdaMethod(
                    p =>
                    {
                        // The selected grid rows arrive under the command's own name,
                        // "BillingSummary", as full session objects.
                        var items = p.GetValueAsListOrNullNoArrayList<ExtendedCareSession.Full>("BillingSummary");
                        // One ID per selected session row. It is carried as the
                        // ExtendedCareSessionIDs data field so the subview and GenerateInvoices
                        // can read it back.
                        var ids = items.Select(x => x.ExtendedCareSessionID).ToList();
                        // The anonymous object's property names match BillingSummaryForm's data
                        // fields and the PaymentPlanPolicyID field, which is how the seed values
                        // reach the form. All three dates are the same current date, and the
                        // policy comes from the client's default setting.
                        return new
                        {
                            ExtendedCareSessionIDs = ids,
                            BillingBeginDate = DateTime.Now.ToProperString(),
                            BillingEndDate = DateTime.Now.ToProperString(),
                            InvoiceDate = DateTime.Now.ToProperString(),
                            InvoiceTerms = "Due on Receipt",
                            PaymentPlanPolicyID = ClientSettings.DefaultExtendedCarePaymentPlanPolicy.GetValue(),
                            Note = (string)null,
                            HideZeroTotals = false,
                            HideZeroUnInvoiced = false,
                            ShowWholeSessionCharges = true,
                            ShowSelectedDayCharges = true
                        };
                    });

                return config;
            }
        }



        /// <summary>
        /// Loads the billing grid rows. Participant filter is null, so every participant in the
        /// selected sessions and date range is summarised.
        /// </summary>
        public StateConfiguration BillingSummarySubView
        {
            get
            {
                var config = new StateConfiguration();

                // The returned rows are shown through BillingSummarySubViewForm, which is hosted
                // in BillingSummaryForm under the property name "Billing".
                config.Command = "BillingSummarySubView";
                config.LayoutCommand = "BillingSummarySubViewForm";
                config.Label = LabelConfiguration.EmptyLabel();
                // Needs a selection and picks the first row on its own, so the subview loads
                // without a user click.
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                config.Method = MethodConfiguration.LambdaMethod(
                    p =>
                    {
                        // ExtendedCareSessionIDs is the list seeded by BillingSummary from the
                        // rows selected in the main grid.
                        var sessionIDs = p.GetValueOr<List<Guid>>("ExtendedCareSessionIDs", null);
                        // The third argument is the participant filter. Passing null here
                        // summarises everyone, whereas GenerateInvoices passes the ticked
                        // participant IDs in that position. For example, two sessions and a range
                        // of one week give one row for each participant and session across that
                        // week, filtered by the two hide flags.
                        var result = ExtendedCareSession.App.GetAllBillingSummaries(
                            p.GetValueOr<string>("BillingBeginDate", null), 
                            p.GetValueOr<string>("BillingEndDate", null), 
                            null, 
                            sessionIDs,
                            p.GetValueOr<bool>("HideZeroTotals", false),
                            p.GetValueOr<bool>("HideZeroUnInvoiced", false),
                            p.GetValueOr<bool>("ShowWholeSessionCharges", true),
                            p.GetValueOr<bool>("ShowSelectedDayCharges", true));
                        // LineItems is cleared on each row so the per-charge detail is not sent to
                        // the grid, which shows only totals. A null result is returned unchanged.
                        if (result != null)
                            result.ForEach(x => x.LineItems = null);
                        // The result can be null, and in that case it goes back to the grid
                        // unchanged.
                        return result;
                    });

                return config;
            }
        }



        /// <summary>
        /// Has no method of its own. It only re-runs the subview registered under the property name
        /// "Billing", which recomputes the summaries with the current form values.
        /// </summary>
        public ActionConfiguration GetBilling
        {
            get
            {
                var config = new ActionConfiguration();
                // Has no Method, so pressing it only refreshes the named subview with the current
                // form values.
                config.Command = "GetBilling";
                config.Label = LabelConfiguration.TextAndIcon("Refresh", "tw-icon-refresh");
                // "Billing" must equal the WithPropertyName value on the subview in
                // BillingSummaryForm. Otherwise Refresh would reload nothing.
                config.RefreshSubViewPropertyNames = new List<string> { "Billing" };
                // Uses the same selection mode as the subview state, so a row is already selected
                // when the button is pressed.
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                return config;
            }
        }


        /// <summary>
        /// Generates invoices for the participants ticked in the billing grid, under the chosen
        /// payment plan policy. It reads the grid rows from the "Billing" parameter. That name must
        /// match the subview property name set in BillingSummaryForm and the refresh target in
        /// GetBilling. If no "Billing" rows are posted, it returns success without generating
        /// anything and without checking the policy.
        /// </summary>
        public ActionConfiguration GenerateInvoices
        {
            get
            {
                var config = new ActionConfiguration();
                // BillingSummaryForm puts this action on its top toolbar next to Close.
                config.Command = "GenerateInvoices";
                config.Label = LabelConfiguration.TextAndIcon("Generate Invoices", "tw-icon-inquiries");
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                config.Method = MethodConfiguration.LambdaMethod(
                    p =>
                    {
                        // Starts from the success value. The WasSuccessful check below relies on
                        // AddResult making it unsuccessful.
                        var result = ValidationResultCollection.Success;
                        // The posted grid rows are read as invoice shapes, from which only
                        // Selected and the participant key are used.
                        var invoices = p.GetValueAsListOrNull<ExtendedCareBillingSummaryInvoiceShape>("Billing");
                        if (invoices != null)
                        {
                            // The policy is required for every generation, even though families
                            // that already have a plan get invoices added to that plan.
                            var paymentPlanPolicyID = p.GetValueOr<Guid?>("PaymentPlanPolicyID");
                            // Only a missing policy blocks generation here. Policy validity is not
                            // checked at this point.
                            if (paymentPlanPolicyID == null)
                            {
                                result.AddResult("Payment Plan Policy", "a Payment plan policy is Required to generate extended care invoices");
                            }
                            // Skips all further work once the policy error has been added, so the
                            // error is the only thing returned.
                            if (result.WasSuccessful)
                            {
                                // The same session filter used by the subview, so the reload below
                                // covers the same sessions the grid showed.
                                var sessionIDs = p.GetValueOr<List<Guid>>("ExtendedCareSessionIDs", null);
                                // Only the grid's "Selected" flag and the participant IDs are
                                // taken from the posted rows. The bulk check column in
                                // BillingSummarySubViewForm fills "Selected".
                                var participantIDs = invoices.Where(x => x.Selected).Select(x => x.ExtendedCareParticipantID).ToList();
                                // Zero ticked participants is reported as a form-level error with
                                // an empty field name. It returns before any summaries are
                                // reloaded.
                                if (participantIDs.Count == 0)
                                {
                                    // For example, posting three rows with none ticked gives an
                                    // empty list, and the user sees this message with no field
                                    // attached.
                                    result.AddResult("", "Select participants to generate invoices for");
                                    return result;
                                }
                                // reload the summaries for the selected participants
                                invoices = ExtendedCareSession.App.GetAllBillingSummaries(
                                    p.GetValueOr<string>("BillingBeginDate", null),
                                    p.GetValueOr<string>("BillingEndDate", null),
                                    participantIDs,
                                    sessionIDs,
                                    p.GetValueOr<bool>("HideZeroTotals", false),
                                    p.GetValueOr<bool>("HideZeroUnInvoiced", false),
                                    p.GetValueOr<bool>("ShowWholeSessionCharges", true),
                                    p.GetValueOr<bool>("ShowSelectedDayCharges", true));
                                // because the user selected them
                                invoices.ForEach(x => x.Selected = true);
                                // Whatever ProcessBulkGenerateInvoices reports is merged into the
                                // result. Its errors reach the user alongside any raised here.
                                result += ExtendedCareBillingLineItem.ProcessBulkGenerateInvoices(
                                    invoices,
                                    p.GetValueOr<string>("InvoiceDate", DateTime.Now.ToProperString()),
                                    p.GetValueOr<string>("DueDate", DateTime.Now.ToProperString()),
                                    p.GetValueOr<string>("InvoiceTerms", "Due on Receipt"),
                                    p.GetValueOr<string>("Note", ""),
                                    paymentPlanPolicyID.Value);
                            }
                        }
                        // There are four outcomes here: success when no rows were posted, the
                        // policy error, the no-selection error, or the result merged from invoice
                        // generation.
                        return result;
                    });
                return config;
            }
        }

        public ActionConfiguration CopySession
        {
            get
            {
                // Runs ExtendedCareSession.App.CopySession on the selected row. CausesDataChange
                // on ExtendedCareSession is what the grid picks up, because AdjustGridForm sets it
                // to listen for data changes.
                return new ActionConfiguration
                {
                    Command = "CopySession",
                    Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSession.App), "CopySession"),
                    Label = LabelConfiguration.TextAndIcon("Copy Session", "tw-icon-copy"),
                    Selection = SelectionConfiguration.IsRequired(),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> {typeof (ExtendedCareSession)}
                };
            }
        }

        public ActionConfiguration Refresh
        {
            get
            {
                // Has neither Method nor Selection. Refresh = true only reloads the current view.
                return new ActionConfiguration()
                {
                    Command = "Refresh", 
                    Label = LabelConfiguration.TextAndIcon("Refresh", "tw-icon-refresh"),
                    Refresh = true
                };
            }
        }
	    /// <summary>
	    /// Hosts the occurrences calendar for one session. ExtendedCareSessionID is the only data
	    /// field, and it comes through from the Occurrences state.
	    /// </summary>
	    public LayoutConfiguration OccurrencesForm
	    {
		    get
		    {
			    var form = new FormConfiguration();

			    // Must equal the LayoutCommand of the Occurrences state for that state to open
			    // this form.
			    form.LayoutCommand = "OccurrencesForm";
			    form.DataFields = new List<string>
			    {
				    "ExtendedCareSessionID"
			    };
			    // The button opens GenerateOccurrences, which leads to ReviewOccurrencesForm.
			    form.TopToolbar = new List<ToolbarItemConfiguration>
			    {
				    ToolbarItemConfiguration.Action("GenerateOccurrences")
			    };
			    // The calendar subview uses its "POPULATE" command and receives the
			    // ExtendedCareSessionID data field of this form.
			    form.Items = new List<LayoutFieldConfiguration>
			    {
				    SubviewConfiguration.Simple("null",
				                                typeof (ExtendedCareSessionOccurrencesCalendar), "POPULATE"),

			    };

			    return form;
		    }
	    }

	    /// <summary>
	    /// Quick-add form for recurring occurrences. Its data field list is the same as in
	    /// ReviewOccurrencesForm, and the two must be kept in step.
	    /// </summary>
	    public LayoutConfiguration ReccurrenceLayout
	    {
		    get
		    {
			    var form = new FormConfiguration();

			    // This name has to be unique among this view's layouts. The quick-add form shares
			    // its fields and items with ReviewOccurrencesForm but not its command.
			    form.LayoutCommand = "ReccurrenceLayout";

			    form.Label = LabelConfiguration.TextOnly("Quick Add New Occurrences");
			    // must match the parameter names expected for occurrence recurring generate
			    // AllDayDate is included since a field is needed for IsAllDay
			    form.DataFields = new List<string>
			    {
				    "EventID",
				    "Title",
				    "Description",
				    "BeginDate",
				    "EndDate",
				    "BeginTime",
				    "EndTime",
				    "UntilDateTime",
					"TemplateID",
					"TagFilterID",
				    "Choice",
				    "Frequency",
				    "Interval",
				    "ByDay",
				    "Count",
				    "Link",
					"Calendars",
				    "AllDayDate"
			    };
			    // Generate and Close only. Finalising happens from ReviewOccurrencesForm.
			    form.TopToolbar = new List<ToolbarItemConfiguration>
			    {
					ToolbarItemConfiguration.Action("GenerateOccurrences"), 
					ToolbarItemConfiguration.Action("Close"), 
			    };
			    // The library builds the recurrence inputs. Their property names must be in the
			    // DataFields list above for their values to be posted.
			    form.Items = FormConfigurationLibrary.GetRecurrenceFormItems();
			    return form;
		    }
	    }


	    /// <summary>
	    /// Opens ReviewOccurrencesForm for one session, its Until date taken from the session's End
	    /// Date.
	    /// </summary>
	    public StateConfiguration GenerateOccurrences
	    {
		    get
		    {
			    var config = new StateConfiguration();
			    config.Command = "GenerateOccurrences";
			    // The result of App.GenerateOccurrences is shown in ReviewOccurrencesForm, whose
			    // toolbar offers FinalizeOccurrences.
			    config.LayoutCommand = "ReviewOccurrencesForm";
			    config.Label = LabelConfiguration.TextAndIcon("Generate Occurrences", "tw-icon-calendar");
			    // App.GenerateOccurrences is called by name through reflection-style invocation,
			    // so renaming that method would break this state.
			    config.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSession.App), "GenerateOccurrences");
			    return config;
		    }
	    }

	    /// <summary>
	    /// Saves the reviewed rule on the session, which makes its occurrences, and closes.
	    /// </summary>
	    public ActionConfiguration FinalizeOccurrences
	    {
		    get
		    {
			    return new ActionConfiguration
			    {
				    Command = "FinalizeOccurrences",
				    Label = LabelConfiguration.TextAndIcon("Finalize Occurrences", "tw-icon-saveandclose"),
				    Method = MethodConfiguration.LambdaMethod(
					    p =>
					    {
						    // The session key comes from the posted parameters of
						    // ReviewOccurrencesForm.
						    var sessionID = p.GetValueOr<Guid>("ExtendedCareSessionID");
						    // A new rule is created first, owned by the session and this view's
						    // class ID, because its RecurrenceRuleID is needed in the parameters
						    // that follow.
						    var rule = RecurrenceRule.App.New(sessionID, SystemClassID);
						    // AddTo returns the parameters, so the three keys are chained onto the
						    // same object before it is handed to the update.
						    p.AddTo("RecurrenceRuleID", rule.RecurrenceRuleID).AddTo("ParentID", sessionID).AddTo("ParentSystemClassID", SystemClassID);
						    // The update receives the new rule's key, the enriched parameters and
						    // the session key. Its result becomes the action's result, and Close
						    // then shuts the review form.
						    return RecurrenceRule.App.UpdateForExtendedCare(rule.RecurrenceRuleID, p, sessionID, false);
					    }),
				    Close = true,
				    CausesDataChange = true,
				    OperatingOnTypes = new List<Type> {typeof (Occurrence), typeof (RecurrenceRule)}
			    };
		    }
	    }

	    /// <summary>
	    /// Second step of adding recurring occurrences: the generated dates are reviewed and then
	    /// finalised onto the session.
	    /// </summary>
	    public LayoutConfiguration ReviewOccurrencesForm
	    {
		    get
		    {
			    var form = new FormConfiguration();

			    // Named in GenerateOccurrences as its LayoutCommand, so the two strings must stay
			    // equal.
			    form.LayoutCommand = "ReviewOccurrencesForm";

			    form.Label = LabelConfiguration.TextOnly("Review occurrences to add to Session");
			    // must match the parameter names expected for occurrence recurring generate
			    // AllDayDate is included since a field is needed for IsAllDay
			    form.DataFields = new List<string>
			    {
				    "EventID",
				    "Title",
				    "Description",
				    "BeginDate",
				    "EndDate",
				    "BeginTime",
				    "EndTime",
				    "UntilDateTime",
					"TemplateID",
					"TagFilterID",
				    "Choice",
				    "Frequency",
				    "Interval",
				    "ByDay",
				    "Count",
				    "Link",
					"Calendars",
				    "AllDayDate"
			    };
			    // Finalize replaces Generate here, so the reviewed dates are saved rather than
			    // generated again.
			    form.TopToolbar = new List<ToolbarItemConfiguration>
			    {
					ToolbarItemConfiguration.Action("FinalizeOccurrences"), 
					ToolbarItemConfiguration.Action("Close"), 
			    };
			    // The same item builder as the quick-add form, so both forms show identical
			    // recurrence inputs.
			    form.Items = FormConfigurationLibrary.GetRecurrenceFormItems();
			    return form;
		    }
	    }

        /// <summary>
        /// Layout of the billing summary: date range and filters, the collapsed invoice options,
        /// the Refresh button and the billing grid subview.
        /// </summary>
        public LayoutConfiguration BillingSummaryForm
        {
            get
            {
                var form = new FormConfiguration();

                form.LayoutCommand = "BillingSummaryForm";

                // These names match the properties of the anonymous object returned by
                // BillingSummary. The PaymentPlanPolicyID field is placed in the items below
                // rather than in this list.
                form.DataFields = new List<string>
			    {
				    "BillingBeginDate",
                    "BillingEndDate",
                    "InvoiceDate",
                    "InvoiceTerms",
                    "DueDate",
                    "Note",
                    "ExtendedCareSessionIDs",
                    "HideZeroTotals",
                    "HideZeroUnInvoiced",
                    "ShowWholeSessionCharges",
                    "ShowSelectedDayCharges"
			    };
                form.Label = LabelConfiguration.TextOnly("Extended Care Billing Summary");
                // Close comes before GenerateInvoices, and GenerateInvoices reads this form's
                // values together with the "Billing" rows.
                form.TopToolbar = new List<ToolbarItemConfiguration>
			    {
					ToolbarItemConfiguration.Action("Close"), 
					ToolbarItemConfiguration.Action("GenerateInvoices")
			    };
                // IgnoreDirty lets the form close, and invoices be generated, without a save
                // prompt. None of these fields are stored on a session.
                form.ListenForDataChanges = true;
                // IgnoreDirty avoids a save prompt, and ListenForDataChanges lets the form react
                // to changes.
                form.IgnoreDirty = true;
                // The layout runs top to bottom: the time frame and filter field set, a warning
                // about calculation time, the Refresh button, and the masked billing grid
                // registered as "Billing".
                form.Items = new List<LayoutFieldConfiguration>
			    {
                    new FieldSetConfiguration
                    {
                        // The outer field set is fixed open so the date range is always visible.
                        // Only the invoice options nested inside it start collapsed.
                        Collapsible = false,
                        Collapsed = false,
                        Label = LabelConfiguration.TextOnly("Select Billing Time Frame"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            new FH(new FFH
                            {
                                FieldConfiguration.Auto("BillingBeginDate"),
                                FieldConfiguration.Auto("BillingEndDate")
                            }),
                            new FH(new FFH
                            {
                                FieldConfiguration.CheckBox("HideZeroTotals", "Hide Participants with no Total"),
                                FieldConfiguration.CheckBox("HideZeroUnInvoiced", "Hide Participants who have been invoiced")
                            }),
                            new FieldSetConfiguration()
                            {
                                Collapsed = true,
                                Collapsible = true,
                                Label = LabelConfiguration.TextOnly("Invoice Generation Options"),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.DatePicker("InvoiceDate", "Invoice Date", new DatePickerConfiguration()),
                                    FieldConfiguration.DatePicker("DueDate", "Invoice Due Date", new DatePickerConfiguration()),
                                    FieldConfiguration.Auto("InvoiceTerms"),
                                    FieldConfiguration.TextArea("Note", "Invoice Note"),
                                    FieldConfiguration.Auto("PaymentPlanPolicyID"),
                                }
                            }
                        }
                    },
                    FieldConfiguration.TemplateField("<h2>Please note: Calculating Billing may take a few minutes after selecting a begin and end date or sorting.</h2>"),
				    FieldConfiguration.Button("GetBilling"),
				    SubviewConfiguration.Simple("", typeof(ExtendedCareSessionView), "BillingSummarySubView").WithPropertyName("Billing").WithMasking(),
			    };
                return form;
            }
        }



        /// <summary>
        /// Grid layout for the per-participant summaries. It is shown inside BillingSummaryForm.
        /// </summary>
        public LayoutConfiguration BillingSummarySubViewForm
        {
            get
            {
                var form = new FormConfiguration();
                // Must equal the LayoutCommand set by BillingSummarySubView.
                form.LayoutCommand = "BillingSummarySubViewForm";
                // ExtendedCareSessionIDs is carried on each row as well, alongside the keys of the
                // row's own participant and session.
                form.DataFields = new List<string>
                {
                    "ExtendedCareParticipantID",
                    "ParticipantName",
                    "ExtendedCareSessionID",
                    "ExtendedCareSessionTitle",
                    "TotalCharges",
                    "TotalFees",
                    "TotalOvertimeCharges",
                    "SumTotal",
                    "BillingBeginDate",
                    "BillingEndDate",
                    "PersonID",
                    "NotInvoiced",
                    "Invoiced",
                    "Paid",
                    "Outstanding",
                    "StatusCode",
                    "BillingType",
                    "ExtendedCareSessionIDs",
                };
                // Dirty tracking is ignored here too, so ticking rows does not trigger a save
                // prompt.
                form.ListenForDataChanges = true;
                form.IgnoreDirty = true;
                form.Label = LabelConfiguration.EmptyLabel();
                // An Export field set sits above the grid. The grid's bulk check column writes
                // each row's tick to "Selected", which GenerateInvoices filters on. The keys and
                // PersonID have width 0, so they travel with the row but stay hidden.
                form.Items = new List<LayoutFieldConfiguration>
                {
                    new FieldSetConfiguration
                    {
                        Collapsed = true,
                        Collapsible = true,
                        Label = LabelConfiguration.TextOnly("Export"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Button("ExportBillingSummary"),
                        }
                    },
                    new GridConfiguration
                    {
                        IncludeBulkCheckAsPropertyName = "Selected",
                        ColumnSetup = new List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple("ExtendedCareParticipantID", 0),
                            GridColumnConfiguration.Simple("ParticipantName", 80),
                            GridColumnConfiguration.Simple("ExtendedCareSessionID", 0),
                            GridColumnConfiguration.Simple("ExtendedCareSessionTitle", 120),
                            GridColumnConfiguration.Simple("TotalCharges", 100),
                            GridColumnConfiguration.Simple("TotalFees", 100),
                            GridColumnConfiguration.Simple("TotalOvertimeCharges", 100),
                            GridColumnConfiguration.Simple("SumTotal", 100),
                            GridColumnConfiguration.Simple("NotInvoiced", 100, "Un-Invoiced"),
                            GridColumnConfiguration.Simple("Invoiced", 100),
                            GridColumnConfiguration.Simple("PersonID", 0),
                        }
                    }
                };
                return form;
            }
        }

        
	    
	    /// <summary>
	    /// Opens a new occurrence with this session as its parent. The session ID is sent as
	    /// ParentID and the class ID as ParentSystemClassID, so the occurrence is attached to the
	    /// session.
	    /// </summary>
	    public ViewLinkConfiguration NewOccurrence
	    {
		    get
		    {
			    // Auto-selecting the first row means the mapped ExtendedCareSessionID is available
			    // even before the user clicks a row.
			    return new ViewLinkConfiguration
			    {
				    ViewName = typeof (OccurrenceView),
				    Command = "NEW",
				    Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew"),
				    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
				    ParameterMapping = new ParameterMap
				                       {
					                       {"ExtendedCareSessionID", "ParentID"},
					                       {"SystemClassID", "ParentSystemClassID"}
				                       }
			    };
		    }
	    }



        /// <summary>
        /// The export is keyed by ExtendedCareParticipantID, the same key the grid carries in a
        /// hidden column.
        /// </summary>
        public ViewLinkConfiguration ExportBillingSummary
        {
            get
            {
                // The arguments are the command, the key property, the label, the export name, the
                // list of datasources and a billing summary query.
                return ExportMapView.CreateFor(
                    "ExportBillingSummary",
                    "ExtendedCareParticipantID",
                    LabelConfiguration.TextAndIcon("Export EC Billing", "tw-icon-export"),
                    "ExportECBilling",
                    new List<Datasources.IGalsanexDatasource> { new Datasources.ExtendedCareBillingSummaryQuery() },
                    new Datasources.ExtendedCareBillingSummaryQuery());
            }
        }
	    
	    #endregion
	    

        #region Grid
        
        #region Get Class Info
        /// <summary>
        /// Read-only in practice. Auto-binding may assign it, so the setter exists but discards the
        /// value and the getter always reports the session's class ID.
        /// </summary>
        [DataField]
        public int SystemClassID                                                                 
        {
            get
            {
                // A new entity is built on every read only to ask it for its class ID.
                return new ExtendedCareSession().GetSystemClassId();
            }
            // The setter body is empty on purpose, so any bound value is dropped.
            set
            {
                // view can call SystemClassID as part of its auto binding so we need a complementary setter
                // but we will ignore it
            }
        }
        #endregion
        #region Fields

        /// <summary>
        /// A new record is given a new key through NewValue.SpecialValue.New. The key is hidden and
        /// disabled, so it is never typed in.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.New)]
        [IsRequired]
        [NiceName("Extended Care Session")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ExtendedCareSessionID{get;set;}

        /// <summary>
        /// Required, at most 100 characters, and empty on a new record.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title{get;set;}

        /// <summary>
        /// Required, at most 20 characters, and empty on a new record.
        /// </summary>
        [IsRequired]
        [NiceName("Abbreviation")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Searchable]
        [StringLength(20)]
        [NewValue("")]
        public virtual string Abbreviation{get;set;}


        /// <summary>
        /// A dropdown of snippets. The ForeignKey attribute names DescriptionSnippetTitle as the
        /// property that carries the display text, and both finder return properties are
        /// "SnippetID".
        /// </summary>
        [PicklistField(PicklistName = typeof(Snippet.SnippetPickList), Mode = PicklistMode.Dropdown, FinderNewReturnPropertyName = "SnippetID", FinderEditReturnPropertyName = "SnippetID")]
        [ForeignKey(typeof(Snippet),"UniqueCode","DescriptionSnippetTitle","Description Snippet")]
        [NiceName("Description Snippet")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual Guid? DescriptionSnippetID{get;set;}

        /// <summary>
        /// The display text for DescriptionSnippetID. It is searchable, unlike the key.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Description Snippet")]
        public string DescriptionSnippetTitle{get;set;}


        /// <summary>
        /// Stored as a string but handled as a managed date and shown date only. AdjustGridColumns
        /// widens it to 200.
        /// </summary>
        [IsRequired]
        [NiceName("Begin Date")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [ManagedDate]
        public virtual string BeginDate{get;set;}

        /// <summary>
        /// Same handling as BeginDate and also widened to 200 in the grid.
        /// </summary>
        [IsRequired]
        [NiceName("End Date")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [ManagedDate]
        public virtual string EndDate{get;set;}


        /// <summary>
        /// Required here, and SessionFields marks its field required as well. The scoped super term
        /// forms remove it because the parent supplies the value.
        /// </summary>
        [IsRequired]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(SuperTerm),"Title","SuperTermTitle","Super Term")]
        [NiceName("Super Term")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual Guid? SuperTermID{get;set;}

        /// <summary>
        /// The display text for SuperTermID, searchable and sortable.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Super Term")]
        public string SuperTermTitle{get;set;}


        /// <summary>
        /// Same snippet picker as the description. This key is also the filter for ForSnippet.
        /// </summary>
        [PicklistField(PicklistName = typeof(Snippet.SnippetPickList), Mode = PicklistMode.Dropdown, FinderNewReturnPropertyName = "SnippetID", FinderEditReturnPropertyName = "SnippetID")]
        [ForeignKey(typeof(Snippet),"UniqueCode","SignupInstructionsSnippetTitle","Signup Instructions Snippet")]
        [NiceName("Signup Instructions Snippet")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual Guid? SignupInstructionsSnippetID{get;set;}

        /// <summary>
        /// The display text for SignupInstructionsSnippetID. The ForSnippet grid removes its
        /// column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Signup Instructions Snippet")]
        public string SignupInstructionsSnippetTitle{get;set;}


        /// <summary>
        /// A third snippet picker of the same kind. The scoped snippet forms leave it editable.
        /// </summary>
        [PicklistField(PicklistName = typeof(Snippet.SnippetPickList), Mode = PicklistMode.Dropdown, FinderNewReturnPropertyName = "SnippetID", FinderEditReturnPropertyName = "SnippetID")]
        [ForeignKey(typeof(Snippet),"UniqueCode","CancellationInstructionsSnippetTitle","Cancellation Instructions Snippet")]
        [NiceName("Cancellation Instructions Snippet")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual Guid? CancellationInstructionsSnippetID{get;set;}

        /// <summary>
        /// The display text for CancellationInstructionsSnippetID. AdjustGridColumns removes it
        /// from the main grid.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Cancellation Instructions Snippet")]
        public string CancellationInstructionsSnippetTitle{get;set;}


        /// <summary>
        /// New sessions start with signups enabled. The grid shows the value as Yes or No.
        /// </summary>
        [IsRequired]
        [NiceName("Signups Enabled")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[BoolDisplay("Yes","No", "unknown")]
        [NewValue(true)]
        public virtual bool SignupsEnabled{get;set;}

        /// <summary>
        /// Starts false. SessionFields leaves it out, AdjustNewFormItems removes it and
        /// AdjustGridColumns drops its column, so neither form shows it.
        /// </summary>
        [IsRequired]
        [NiceName("Allow Non Enrolled Students")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[BoolDisplay("Yes","No", "unknown")]
        [NewValue(false)]
        public virtual bool AllowNonEnrolledStudents{get;set;}

        /// <summary>
        /// Starts true. It is on both forms through SessionFields but hidden from the main grid.
        /// </summary>
        [IsRequired]
        [NiceName("Allow Not On List Checkouts")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[BoolDisplay("Yes","No", "unknown")]
        [NewValue(true)]
        public virtual bool AllowNotOnListCheckouts{get;set;}


        /// <summary>
        /// Not on the new or edit forms, which remove it. It is set through the ForMultiPartForm
        /// family of screens, which filter on it.
        /// </summary>
        [PicklistField(PicklistName = typeof(MultiPartForm.MultiPartFormPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(MultiPartForm),"Title","MultiPartFormTitle","Multi Part Form")]
        [NiceName("Multi Part Form")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual Guid? MultiPartFormID{get;set;}

        /// <summary>
        /// The display text for MultiPartFormID. It is removed from the main grid and from the
        /// scoped grid.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Multi Part Form")]
        public string MultiPartFormTitle{get;set;}

        /// <summary>
        /// Starts true. It is edited on the forms but not shown in the main grid.
        /// </summary>
        [IsRequired]
        [NiceName("Auto Approve Signups")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[BoolDisplay("Yes","No", "unknown")]
        [NewValue(true)]
        public virtual bool AutoApproveSignups{get;set;}

        /// <summary>
        /// Rendered as styled HTML spans. The grid's active filter starts on "true", so new
        /// sessions, which default to active, show up at once.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[BoolDisplay(@"<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active{get;set;}

        /// <summary>
        /// Both Created and Modified start as the current time on a new record and are disabled on
        /// the form.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created{get;set;}

        /// <summary>
        /// Disabled on the form. The code here never assigns it.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy{get;set;}

        /// <summary>
        /// Starts as the current time, like Created, and is disabled on the form.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified{get;set;}

        /// <summary>
        /// Disabled on the form, like CreatedBy.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy{get;set;}
        #endregion

        #region Actions

        #region Grid For MultiPartForm
        /// <summary>
        /// Grid of sessions filtered to one multi part form. OperatingOnTypeMatchPropertyName ties
        /// the parent's ID to MultiPartFormID.
        /// </summary>
        public virtual StateConfiguration ForMultiPartForm
        {
            get
            {
				// Starts from the base Grid state and replaces only its commands and its data
				// method.
				var config = RunAdjustment(Grid);
                config.Command = "FORMULTIPARTFORM";
                config.LayoutCommand = "FORMULTIPARTFORMFORM";
				// App.GetByMultiPartFormID is called by name to load the scoped rows.
				config.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSession.App), "GetByMultiPartFormID");
                // The parent record's key is matched to MultiPartFormID, which scopes the grid.
                config.OperatingOnTypeMatchPropertyName = "MultiPartFormID";
                return config;
            }
        }

        #region Grid For MultiPartForm Layout
		public virtual LayoutConfiguration ForMultiPartFormForm
		{
			get
			{
			    // Starts from the base grid layout, then adjusts its grid, toolbars, label and
			    // focus.
			    var config = this.RunAdjustment(GridForm);

				// Must equal the LayoutCommand set by ForMultiPartForm.
				config.LayoutCommand = "FORMULTIPARTFORMFORM";

				// Adjusts the grid's context menu. The generic Delete becomes a "Remove" that
				// points to the scoped delete action. The scoped edit is added right after Edit,
				// and then the original Edit is relabelled. The added item has a different
				// property name, so the relabel touches only the original.
				config.Items.ChangeBy(
					a => a is GridConfiguration, a =>
					{
						var g = a as GridConfiguration;
						// The multi part form title is the same on every row here, so its column
						// is removed.
						g.ColumnSetup.RemoveBy("MultiPartFormTitle");

						g.ContextMenu.ChangeBy(x=>x.PropertyName == "Delete", x =>
						                                {
						                                    x.PropertyName = "DeleteForMultiPartForm";
						                                    x.Title = "Remove";
						                                    return x;
						                                });
						// Double-click opens the scoped edit state instead of the plain Edit.
						g.DoubleClickPropertyName = "EditForMultiPartForm";
						g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration {PropertyName = "EditForMultiPartForm", Title = "Edit "});
						g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => 
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
						
						return g;
					});
                // The toolbar's New and Delete are pointed at the scoped versions, so they act in
                // the multi part form's context.
                config.TopToolbar.ChangePropertyName("New","NewForMultiPartForm");
				// A default sort is applied only when the base layout has not already set one.
				if(config.InitialSort == null)
					AdjustGridSort(config);

                config.TopToolbar.ChangePropertyName("Delete","DeleteForMultiPartForm");
                config.Label = LabelConfiguration.TextOnly("Extended Care Sessions");
                // Some base layouts have no bottom toolbar, so the Tree item is removed only when
                // one exists.
                if (config.BottomToolbar != null)
                    config.BottomToolbar.RemoveBy("Tree");
				// Focus goes to the first focusable item after all the changes above.
				config.FocusPropertyName = FirstFocusableField(config.Items);

				return config;
			}
		}
		#endregion

        #region NewForMultiPartForm
        [TemplateField]
        public string NewForMultiPartFormTemplate
        {
            get
            {
                // The header shows Title read from the __view context, which names the multi part
                // form being added to.
                return "<div class='tw-info-header'>Add Extended Care Session to Multi Part Form <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForMultiPartForm
        {
            get
            {
                // Starts from the base New state and changes only its commands and label. The null
                // text leaves an icon-only button.
                var config = RunAdjustment(New);
                config.Command = "NEWFORMULTIPARTFORM";
                config.LayoutCommand = "NEWFORMULTIPARTFORMFORM";
                config.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-addnew");
                return config;
            }
        }

        public virtual LayoutConfiguration NewForMultiPartFormForm
        {
            get
            {
                var config = RunAdjustment(NewForm);

                var parameterMap = new  ParameterMap("ExtendedCareSessionTitle","ExtendedCareSessionTitle");

                config.LayoutCommand = "NEWFORMULTIPARTFORMFORM";
                // The multi part form field is removed because the parent supplies the record this
                // grid is scoped to.
                config.Items.RemoveBy("MultiPartFormID");
                config.Label.Text = "Add Extended Care Session to Multi Part Form";
                // The header template goes at the top so it appears above the fields.
                config.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForMultiPartFormTemplate"));
                // The key field is wrapped in a titled field set so the user can pick an existing
                // session or create one.
                config.Items.ReplaceBy(x=>x.PropertyName == "ExtendedCareSessionID",
					              new FieldSetConfiguration
					              {
						              Label = LabelConfiguration.TextOnly("Find an existing Extended Care Session or create a new one..."),
						              Layout = FieldSetLayout.FitHorizontalContentOnly,
						              Items = new List<LayoutFieldConfiguration>
						              {
							              FieldConfiguration.Auto("ExtendedCareSessionID").WithSize(SizeConfiguration.Anchor95)
						              }
					              });

				// Enter saves and opens another blank form, so several sessions can be added in a
				// row.
				config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				// Enter runs SaveNewAndNew, the renamed toolbar item.
				config.TopToolbar.SetEnter("SaveNewAndNew");

				config.FocusPropertyName = FirstFocusableField(config.Items);
                return config;
            } 
        }

        #endregion

            #region EditForMultiPartForm
        public virtual StateConfiguration EditForMultiPartForm
        {
            get
            {
                // Starts from the base Edit state. Its LayoutCommand points to the scoped edit
                // form below.
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORMULTIPARTFORM";
                config.LayoutCommand = "EDITFORMULTIPARTFORMFORM";
                config.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-edit");
                return config;
            }
        }

        public virtual LayoutConfiguration EditForMultiPartFormForm
        {
            get
            {
                var config = RunAdjustment(EditForm);
                config.LayoutCommand = "EDITFORMULTIPARTFORMFORM";

                // The multi part form field is removed here as in the new form, so the parent link
                // cannot be edited from this screen.
                config.Items.RemoveBy("MultiPartFormID");
                // Unlike the new form, focus is set by marking the first field rather than by
                // setting FocusPropertyName.
                MarkFirstFocusField(config.Items);
                return config;
            }
        }

        
        #endregion

                #region DeleteForMultiPartForm
        public virtual ActionConfiguration DeleteForMultiPartForm
        {
            get
            {
                // The base Delete action is reused with a new command and a "Remove" label. That
                // label matches the context menu item renamed in the scoped grid.
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORMULTIPARTFORM";
                config.Label.Text = "Remove";
                return config;
            }
        }
        #endregion

        #endregion

        #region Grid For Snippet
        /// <summary>
        /// Scoped by SignupInstructionsSnippetID only. Sessions that use the snippet only as
        /// description or cancellation instructions do not appear here.
        /// </summary>
        public virtual StateConfiguration ForSnippet
        {
            get
            {
				// Same structure as ForMultiPartForm, but it loads rows through
				// App.GetBySignupInstructionsSnippetID.
				var config = RunAdjustment(Grid);
                config.Command = "FORSNIPPET";
                config.LayoutCommand = "FORSNIPPETFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSession.App), "GetBySignupInstructionsSnippetID");
                config.OperatingOnTypeMatchPropertyName = "SignupInstructionsSnippetID";
                return config;
            }
        }

        #region Grid For Snippet Layout
		public virtual LayoutConfiguration ForSnippetForm
		{
			get
			{
			    var config = this.RunAdjustment(GridForm);

				config.LayoutCommand = "FORSNIPPETFORM";

				config.Items.ChangeBy(
					a => a is GridConfiguration, a =>
					{
						var g = a as GridConfiguration;
						// Only the signup instructions title column is removed. The other snippet
						// title columns are already gone through AdjustGridColumns.
						g.ColumnSetup.RemoveBy("SignupInstructionsSnippetTitle");

						// Delete becomes "Remove" and points to DeleteForSnippet. Double-click and
						// the inserted edit item open EditForSnippet.
						g.ContextMenu.ChangeBy(x=>x.PropertyName == "Delete", x =>
						                                {
						                                    x.PropertyName = "DeleteForSnippet";
						                                    x.Title = "Remove";
						                                    return x;
						                                });
						g.DoubleClickPropertyName = "EditForSnippet";
						g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration {PropertyName = "EditForSnippet", Title = "Edit "});
						g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => 
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
						
						return g;
					});
                // New and Delete on the toolbar are pointed at the snippet-scoped states.
                config.TopToolbar.ChangePropertyName("New","NewForSnippet");
				if(config.InitialSort == null)
					AdjustGridSort(config);

                config.TopToolbar.ChangePropertyName("Delete","DeleteForSnippet");
                config.Label = LabelConfiguration.TextOnly("Extended Care Sessions");
                if (config.BottomToolbar != null)
                    config.BottomToolbar.RemoveBy("Tree");
				config.FocusPropertyName = FirstFocusableField(config.Items);

				return config;
			}
		}
		#endregion

        #region NewForSnippet
        [TemplateField]
        public string NewForSnippetTemplate
        {
            get
            {
                // Shows the parent snippet's UniqueCode, where the multi part form and super term
                // headers show Title.
                return "<div class='tw-info-header'>Add Extended Care Session to Snippet <b>{{#with __view}}{{UniqueCode}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForSnippet
        {
            get
            {
                // Starts from the base New state with icon-only labelling, as in the other scoped
                // screens.
                var config = RunAdjustment(New);
                config.Command = "NEWFORSNIPPET";
                config.LayoutCommand = "NEWFORSNIPPETFORM";
                config.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-addnew");
                return config;
            }
        }

        public virtual LayoutConfiguration NewForSnippetForm
        {
            get
            {
                var config = RunAdjustment(NewForm);

                var parameterMap = new  ParameterMap("ExtendedCareSessionTitle","ExtendedCareSessionTitle");

                config.LayoutCommand = "NEWFORSNIPPETFORM";
                // Only the signup instructions field is removed. The description and cancellation
                // snippet pickers stay editable.
                config.Items.RemoveBy("SignupInstructionsSnippetID");
                config.Label.Text = "Add Extended Care Session to Snippet";
                config.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForSnippetTemplate"));
                config.Items.ReplaceBy(x=>x.PropertyName == "ExtendedCareSessionID",
					              new FieldSetConfiguration
					              {
						              Label = LabelConfiguration.TextOnly("Find an existing Extended Care Session or create a new one..."),
						              Layout = FieldSetLayout.FitHorizontalContentOnly,
						              Items = new List<LayoutFieldConfiguration>
						              {
							              FieldConfiguration.Auto("ExtendedCareSessionID").WithSize(SizeConfiguration.Anchor95)
						              }
					              });

				config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				// Enter saves and opens another blank form, as in the multi part form version.
				config.TopToolbar.SetEnter("SaveNewAndNew");

				config.FocusPropertyName = FirstFocusableField(config.Items);
                return config;
            } 
        }

        #endregion

        #region EditForSnippet
        public virtual StateConfiguration EditForSnippet
        {
            get
            {
                // Opens EDITFORSNIPPETFORM, the edit layout below.
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORSNIPPET";
                config.LayoutCommand = "EDITFORSNIPPETFORM";
                config.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-edit");
                return config;
            }
        }

        public virtual LayoutConfiguration EditForSnippetForm
        {
            get
            {
                var config = RunAdjustment(EditForm);
                config.LayoutCommand = "EDITFORSNIPPETFORM";

                // The same single removal as the snippet new form, so the snippet that scopes the
                // grid stays fixed.
                config.Items.RemoveBy("SignupInstructionsSnippetID");
                MarkFirstFocusField(config.Items);
                return config;
            }
        }

        
        #endregion

                #region DeleteForSnippet
        public virtual ActionConfiguration DeleteForSnippet
        {
            get
            {
                // Reuses the base Delete with its own command and the "Remove" label.
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORSNIPPET";
                config.Label.Text = "Remove";
                return config;
            }
        }
        #endregion

        #endregion

        #region Grid For Super Term
        /// <summary>
        /// Grid of sessions filtered to one super term through SuperTermID.
        /// </summary>
        public virtual StateConfiguration ForSuperTerm
        {
            get
            {
				// Same structure as the other scoped grids, loading through App.GetBySuperTermID.
				var config = RunAdjustment(Grid);
                config.Command = "FORSUPERTERM";
                config.LayoutCommand = "FORSUPERTERMFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSession.App), "GetBySuperTermID");
                config.OperatingOnTypeMatchPropertyName = "SuperTermID";
                return config;
            }
        }

        #region Grid For Super Term Layout
		public virtual LayoutConfiguration ForSuperTermForm
		{
			get
			{
			    var config = this.RunAdjustment(GridForm);

				config.LayoutCommand = "FORSUPERTERMFORM";

				config.Items.ChangeBy(
					a => a is GridConfiguration, a =>
					{
						var g = a as GridConfiguration;
						// The super term title column is removed because every row shares the
						// parent's super term.
						g.ColumnSetup.RemoveBy("SuperTermTitle");

						// Delete becomes "Remove" and points to DeleteForSuperTerm. Double-click
						// and the inserted item open EditForSuperTerm.
						g.ContextMenu.ChangeBy(x=>x.PropertyName == "Delete", x =>
						                                {
						                                    x.PropertyName = "DeleteForSuperTerm";
						                                    x.Title = "Remove";
						                                    return x;
						                                });
						g.DoubleClickPropertyName = "EditForSuperTerm";
						g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration {PropertyName = "EditForSuperTerm", Title = "Edit "});
						g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => 
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });
						
						return g;
					});
                // New and Delete on the toolbar are pointed at the super term scoped states.
                config.TopToolbar.ChangePropertyName("New","NewForSuperTerm");
				if(config.InitialSort == null)
					AdjustGridSort(config);

                config.TopToolbar.ChangePropertyName("Delete","DeleteForSuperTerm");
                config.Label = LabelConfiguration.TextOnly("Extended Care Sessions");
                if (config.BottomToolbar != null)
                    config.BottomToolbar.RemoveBy("Tree");
				config.FocusPropertyName = FirstFocusableField(config.Items);

				return config;
			}
		}
		#endregion

        #region NewForSuperTerm
        [TemplateField]
        public string NewForSuperTermTemplate
        {
            get
            {
                // Shows Title read from the __view context, as the multi part form header does.
                return "<div class='tw-info-header'>Add Extended Care Session to Super Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForSuperTerm
        {
            get
            {
                // Starts from the base New state with an icon-only label.
                var config = RunAdjustment(New);
                config.Command = "NEWFORSUPERTERM";
                config.LayoutCommand = "NEWFORSUPERTERMFORM";
                config.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-addnew");
                return config;
            }
        }

        public virtual LayoutConfiguration NewForSuperTermForm
        {
            get
            {
                var config = RunAdjustment(NewForm);

                var parameterMap = new  ParameterMap("ExtendedCareSessionTitle","ExtendedCareSessionTitle");

                config.LayoutCommand = "NEWFORSUPERTERMFORM";
                // The super term comes from the parent, so its required picker is removed from the
                // scoped new form.
                config.Items.RemoveBy("SuperTermID");
                // The label is changed in place on the Label produced by NewForm.
                config.Label.Text = "Add Extended Care Session to Super Term";
                config.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForSuperTermTemplate"));
                config.Items.ReplaceBy(x=>x.PropertyName == "ExtendedCareSessionID",
					              new FieldSetConfiguration
					              {
						              Label = LabelConfiguration.TextOnly("Find an existing Extended Care Session or create a new one..."),
						              Layout = FieldSetLayout.FitHorizontalContentOnly,
						              Items = new List<LayoutFieldConfiguration>
						              {
							              FieldConfiguration.Auto("ExtendedCareSessionID").WithSize(SizeConfiguration.Anchor95)
						              }
					              });

				config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				// Enter runs SaveNewAndNew to allow repeated adds.
				config.TopToolbar.SetEnter("SaveNewAndNew");

				config.FocusPropertyName = FirstFocusableField(config.Items);
                return config;
            } 
        }

        #endregion

        #region EditForSuperTerm
        public virtual StateConfiguration EditForSuperTerm
        {
            get
            {
                // Opens EDITFORSUPERTERMFORM, the edit layout below.
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORSUPERTERM";
                config.LayoutCommand = "EDITFORSUPERTERMFORM";
                config.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-edit");
                return config;
            }
        }

        public virtual LayoutConfiguration EditForSuperTermForm
        {
            get
            {
                var config = RunAdjustment(EditForm);
                config.LayoutCommand = "EDITFORSUPERTERMFORM";

                // The super term picker is removed because the parent fixes it.
                config.Items.RemoveBy("SuperTermID");
                MarkFirstFocusField(config.Items);
                return config;
            }
        }

        
        #endregion

                #region DeleteForSuperTerm
        public virtual ActionConfiguration DeleteForSuperTerm
        {
            get
            {
                // Reuses the base Delete with its own command and the "Remove" label.
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORSUPERTERM";
                config.Label.Text = "Remove";
                return config;
            }
        }
        #endregion

        #endregion

        #region Grid Section

        /// <summary>
        /// Full column set for the session grid. AdjustGridColumns then hides several of these, and
        /// columns with width 0 carry IDs without being shown.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Columns appear in the order added. The width 0 entries are the keys behind the
                // title columns beside them.
                var columns = new FastColumnList();
                columns.Add("Title",240);
                columns.Add("ExtendedCareSessionID",0);
                columns.Add("Abbreviation",120);
                columns.Add("DescriptionSnippetTitle",120);
                columns.Add("DescriptionSnippetID",0);
                columns.Add("BeginDate",120);
                columns.Add("EndDate",120);
                columns.Add("SuperTermTitle",120);
                columns.Add("SuperTermID",0);
                columns.Add("SignupInstructionsSnippetTitle",120);
                columns.Add("SignupInstructionsSnippetID",0);
                columns.Add("CancellationInstructionsSnippetTitle",120);
                columns.Add("CancellationInstructionsSnippetID",0);
                columns.Add("SignupsEnabled",126);
                columns.Add("AllowNonEnrolledStudents",216);
                columns.Add("AllowNotOnListCheckouts",207);
                columns.Add("MultiPartFormTitle",120);
                columns.Add("MultiPartFormID",0);
                columns.Add("AutoApproveSignups",162);
                columns.Add("Active",54);
                return columns;
            }
        }

        /// <summary>
        /// Adds Copy Session, Billing Summary and a super term filter to the grid toolbar.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Both buttons act on selected rows. BillingSummary accepts several rows at once.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("CopySession"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("BillingSummary"));
            // The filter starts on the client's current super term, or with no default when none
            // is set.
            var currentSuperTermID = ClientSettings.CurrentSuperTerm.GetOtherOrValue();
            // For example, a current super term gives its Guid as a string default, and no current
            // term leaves the picklist with no default.
            var defaultSuperTerm = currentSuperTermID.HasValue ? currentSuperTermID.ToString() : null;
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(SuperTerm.SuperTermPickList),
                                                                    "SuperTermID",
                                                                    PrimitiveType.Guid,
                                                                    "By Academic Year", 100, false, false, false, true,
                                                                    defaultSuperTerm));
            // The grid refreshes when data changes elsewhere, for example after a session is
            // copied.
            layout.ListenForDataChanges = true;
            // The same layout object is returned after being changed in place.
            return layout;
        }

		/// <summary>
		/// Trims the grid to the main columns and widens the date columns before the base
		/// adjustment runs.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			// Columns are removed by property name before the base adjustment runs, which leaves
			// title, dates, super term, signups enabled and active visible.
			Columns.RemoveBy("DescriptionSnippetTitle");
			Columns.RemoveBy("SignupInstructionsSnippetTitle");
			Columns.RemoveBy("CancellationInstructionsSnippetTitle");
			Columns.RemoveBy("AllowNonEnrolledStudents");
			Columns.RemoveBy("AllowNotOnListCheckouts");
			Columns.RemoveBy("MultiPartFormTitle");
			Columns.RemoveBy("AutoApproveSignups");
			Columns.RemoveBy("AllowNotOnListCheckouts");
			// The two date columns grow from 120 to 200.
			Columns.ChangeWidth("BeginDate", 200);
			Columns.ChangeWidth("EndDate", 200);
			return base.AdjustGridColumns(Columns);
		}

        public override string GridLabelText
        {
            get { return "Extended Care Sessions"; }
        }

        /// <summary>
        /// Rows start sorted by Title A to Z. The scoped grids call AdjustGridSort only when no
        /// initial sort is already set.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy{PropertyName = "Title", Direction = SortDirection.Ascending};
            }
        }
        #region Grid TopToolbar
        /// <summary>
        /// Adds the active status filter after the search box of the grid's top toolbar.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            // The active filter defaults to "true" on startup, so inactive sessions are hidden
            // until the filter is changed.
            var tb = base.GridTopToolbar();
			//  Add active filter after search
			tb.InsertAfter(t => t.Type == ToolbarItemType.Search,
						   ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter),
															 "Active",
															 PrimitiveType.Bool,
															 "By Active Status", 100, false, false, false, true,
															 "true"));

            // The search item must already be in the base toolbar for the filter to be placed
            // after it.
            return tb;
        }
        #endregion
        #endregion

        #region Edit
        public override string EditFormTitle
        {
            // {{Title}} is filled from the record being edited.
            get { return "Edit Extended Care Session: {{Title}}"; }
        }

        #region Fields

        /// <summary>
        /// Builds the edit fields from the new form fields, with the same removals applied, and
        /// then adds the tab of related subviews.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // An override list replaces the adjusted new-form fields when one is present. The
                // tab below uses different subview commands from the tab in AdjustEditForm.
                var form = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// create the tab container
				form.Add(new TabConfiguration()
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Occurrences",
                                                    typeof(OccurrenceView), "FORPARENT")
                                            .WithMap(new string[]{"ExtendedCareSessionID","ParentID","SystemClassID","ParentSystemClassID"}),
						SubviewConfiguration.SimpleAsFit("Recurrence Rules",
                                                    typeof(RecurrenceRuleView), "FORPARENT")
                                            .WithMap(new string[]{"ExtendedCareSessionID","ParentID","SystemClassID","ParentSystemClassID"}),
                        SubviewConfiguration.SimpleAsFit("Extended Care Session Groups", 
                                                    typeof(ExtendedCareSessionGroupView), "FOREXTENDEDCARESESSION"),
                        SubviewConfiguration.SimpleAsFit("Extended Care Session Signup Configs", 
                                                    typeof(ExtendedCareSessionSignupConfigView), "FOREXTENDEDCARESESSION"),
                        SubviewConfiguration.SimpleAsFit("Belongs to Extended Care Participants", 
                                                    typeof(ExtendedCareParticipantJoinExtendedCareSessionView), "FOREXTENDEDCARESESSION"),
                        SubviewConfiguration.SimpleAsFit("People in this Extended Care Session", 
                                                    typeof(ExtendedCareSessionJoinPersonView), "FOREXTENDEDCARESESSION"),
                        SubviewConfiguration.SimpleAsFit("Extended Care Signups", 
                                                    typeof(ExtendedCareSignupView), "FOREXTENDEDCARESESSION"),
						GetModifiableTab("ExtendedCareSessionID")
					}
				});
				// The list holds the field items followed by a single tab container.
				return form;
            }
        }

        /// <summary>
        /// Ignores the fields passed in and returns the new-form field list, so the edit and new
        /// forms keep the same field set.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // An override list wins when present, the same as in EditFormFields.
            var form = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
            return form;
        }

        /// <summary>
        /// Shared field layout for the new and edit forms. It leaves out MultiPartFormID and
        /// AllowNonEnrolledStudents, matching AdjustNewFormItems.
        /// </summary>
        public static List<LayoutFieldConfiguration> SessionFields()
        {
            // Fields come in pairs per row, with the four yes/no fields grouped in a last row.
            // SuperTermID is marked required on top of its attribute.
            return new List<LayoutFieldConfiguration>
            {
                new FH(new FFH
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Abbreviation")
                }),
                new FH(new FFH
                {
                    FieldConfiguration.Auto("BeginDate"),
                    FieldConfiguration.Auto("EndDate")
                }),
                new FH(new FFH
                {
                    FieldConfiguration.Auto("SuperTermID").WithRequired(),
                    FieldConfiguration.Auto("DescriptionSnippetID")
                }),
                new FH(new FFH
                {
                    FieldConfiguration.Auto("SignupInstructionsSnippetID"),
                    FieldConfiguration.Auto("CancellationInstructionsSnippetID")
                }),
                new FH(new FFH
                {
                    FieldConfiguration.Auto("SignupsEnabled"),
                    FieldConfiguration.Auto("AllowNotOnListCheckouts"),
                    FieldConfiguration.Auto("AutoApproveSignups"),
                    FieldConfiguration.Auto("Active")
                })
            };
        }

        /// <summary>
        /// Replaces whatever items the base built with the session fields plus the tab of related
        /// subviews.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // The field list is replaced entirely, so anything the base placed in Items is
            // dropped.
            layout.Items = SessionFields();
            layout.Items.AddRange(new List<LayoutFieldConfiguration>
            {
                new TabConfiguration
                {
                    // The first tab is this view's own Occurrences state, and the map passes the
                    // session key as ParentID and the class ID as ParentSystemClassID.
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Occurrences",
                                                    typeof(ExtendedCareSessionView), "Occurrences")
                                            .WithMap(new string[]{"ExtendedCareSessionID","ParentID","SystemClassID","ParentSystemClassID"}),
                        SubviewConfiguration.SimpleAsFit("Recurrence Rules",
                                                    typeof(RecurrenceRuleView), "ForExtendedCare")
                                            .WithMap(new string[]{"ExtendedCareSessionID","ParentID","SystemClassID","ParentSystemClassID"}),
                        SubviewConfiguration.SimpleAsFit("Session Group",
                                                    typeof(ExtendedCareSessionGroupView), "FOREXTENDEDCARESESSION"),
                        SubviewConfiguration.SimpleAsFit("Participants for Session",
                                                    typeof(ExtendedCareParticipantJoinExtendedCareSessionView), "ForSession"),
                        SubviewConfiguration.SimpleAsFit("All Session Signups",
                                                    typeof(ExtendedCareSignupView), "GridForExtendedCareSessionView"),
                        SubviewConfiguration.SimpleAsFit("Session Signup Configurations",
                                                    typeof(ExtendedCareSessionSignupConfigView), "ForExtendedCareSessionSubView"),
                        SubviewConfiguration.SimpleAsFit("People Administrating this Session",
                                                    typeof(ExtendedCareSessionJoinPersonView), "FOREXTENDEDCARESESSION"),
                        GetModifiableTab("ExtendedCareSessionID")
                    }
                }
            });
            return layout;
        }

        /// <summary>
        /// Starts from the new-form extra fields and adds the audit fields and the foreign key
        /// titles. Each name is added only if it is not already present, so the list has no
        /// duplicates.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // The new-form list gives three names. Adding the four audit fields and five
                // titles makes twelve, and the Contains checks keep a name already in the list
                // from being added twice.
                var additionalDataFields = NewFormAdditionalDataFields;
	            var fields = additionalDataFields.ToList();
				if(!fields.Contains("Created"))
				    fields.Add("Created");
				if(!fields.Contains("CreatedBy"))
				    fields.Add("CreatedBy");
				if(!fields.Contains("Modified"))
				    fields.Add("Modified");
				if(!fields.Contains("ModifiedBy"))
				    fields.Add("ModifiedBy");

				if(!fields.Contains("DescriptionSnippetTitle"))
				    fields.Add("DescriptionSnippetTitle");
				if(!fields.Contains("SuperTermTitle"))
				    fields.Add("SuperTermTitle");
				if(!fields.Contains("SignupInstructionsSnippetTitle"))
				    fields.Add("SignupInstructionsSnippetTitle");
				if(!fields.Contains("CancellationInstructionsSnippetTitle"))
				    fields.Add("CancellationInstructionsSnippetTitle");
				if(!fields.Contains("MultiPartFormTitle"))
				    fields.Add("MultiPartFormTitle");
	            additionalDataFields = fields.ToArray();
				// A new array is returned on each read, built from the copied list.
				return additionalDataFields;
            }
            
        }
        #endregion
        #endregion

        #region New
        #region Fields
        public override string NewFormTitle
        {
            get { return "Add Extended Care Session"; }
        }

        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // Like AdjustEditForm, this replaces the base items with SessionFields, so the new and
            // edit forms show the same rows.
            layout.Items = SessionFields();
            return layout;
        }

        /// <summary>
        /// Removes the multi part form and non-enrolled fields from both forms, since the edit form
        /// reuses this method.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Both removals act on the list passed in and return the same list.
            Fields.RemoveBy("MultiPartFormID");
            Fields.RemoveBy("AllowNonEnrolledStudents");
            return Fields;
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The flat list of fourteen fields. It is the input to AdjustNewFormItems, which
                // EditFormFields and AdjustEditFormItems use.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Abbreviation"),
                    FieldConfiguration.Auto("DescriptionSnippetID"),
                    FieldConfiguration.Auto("BeginDate"),
                    FieldConfiguration.Auto("EndDate"),
                    FieldConfiguration.Auto("SuperTermID"),
                    FieldConfiguration.Auto("SignupInstructionsSnippetID"),
                    FieldConfiguration.Auto("CancellationInstructionsSnippetID"),
                    FieldConfiguration.Auto("SignupsEnabled"),
                    FieldConfiguration.Auto("AllowNonEnrolledStudents"),
                    FieldConfiguration.Auto("AllowNotOnListCheckouts"),
                    FieldConfiguration.Auto("MultiPartFormID"),
                    FieldConfiguration.Auto("AutoApproveSignups"),
                    FieldConfiguration.Auto("Active"),
                };
            }
        }

        /// <summary>
        /// Extra values the new form posts along with its fields. ParentView and SystemClassID are
        /// sent as hidden data.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // ExtendedCareSessionID and SystemClassID are posted with the form, along with
                // ParentView.
                return new []
                {
                    "ExtendedCareSessionID",
					"ParentView",
					"SystemClassID"
                };
            }
            
        }
        #endregion
        #endregion

        #endregion
        #endregion
    }
 }
