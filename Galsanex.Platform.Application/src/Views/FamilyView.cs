/*
 * This is the hand-written half of the families screen. It adds view fields for the billing
 * summary that Family.App works out on Family.Full, plus the states, actions, layouts and launches
 * that reach Family.App's methods. The grid loads through GridMethodConfiguration, which calls
 * Family.App.SearchFull with the toolbar's filter values. It then adds up the returned families
 * and writes the totals onto the first row, where the summary strip above the grid reads them. A
 * new family is not saved from its own fields: NewFromUIForm asks for a lead and a responsible
 * person, and SaveNewFromUI passes both to GetOrCreateFamilyForLeadWithClaimedContract, which
 * finds or builds the family. Names and greetings are shown only as read-only templates on the
 * edit form, and are changed through UpdateAccountTitleForm or the recalculate actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
	{
    public partial class FamilyView
		{


		/// <summary>
		/// Only NewFromUIForm uses this field. SaveNewFromUI reads it and refuses to go on without
		/// it.
		/// </summary>
		[PicklistField(PicklistName = typeof(LeadsWithPotentialFamilliesPickList), Mode = PicklistMode.Update)]
        [NiceName("Lead")]
        [DataField]
        public Guid LeadID { get; set; }

		/// <summary>
		/// The picklist takes LeadID as its dynamic property, so the people offered depend on the
		/// lead chosen above it.
		/// </summary>
		[PicklistField(PicklistName = typeof(LeadJoinPersonFromLeadPickList), Mode = PicklistMode.Insert, DynamicPropertyName = "LeadID")]
		[NiceName("Responsible Person")]
		[DataField]
		public Guid ResponsiblePersonID { get; set; }

		/// <summary>
		/// Family.App fills this per family through GetUnappliedBalance, in Page for grid rows and
		/// in GetFull for the edit form. It is what the family has paid and not yet applied to
		/// invoices.
		/// </summary>
		[DataField]
		[TemplateColumnDisplay(TemplateText = "{{money UnappliedBalance}}")]
		public decimal UnappliedBalance { get; set; }

		/// <summary>
		/// The toolbar picklist of the same name passes this to SearchFull as a bool?. A null value
		/// leaves the list unfiltered, and a true or false value keeps families whose active heads
		/// of household do, or do not, have an active payment profile.
		/// </summary>
		[DataField]
		public bool ExternalPaymentProfileExists { get; set; }

		/// <summary>
		/// This is not encoded because GridMethodConfiguration wraps Past Due in a red span, which
		/// must render as markup.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string BigStatus { get; set; }

		[DataField]
		public decimal BigBalance { get; set; }

		/// <summary>
		/// The toolbar picklist of the same name carries this. search_full matches its value
		/// against InvoiceCount &gt; 0 after Summarize has counted the invoices.
		/// </summary>
		[DataField]
		public bool HasInvoices { get; set; }

		/// <summary>
		/// Summarize counts the family's non-deleted invoices, but only those of the kind the grid
		/// is showing: the JalmeVo type, or every other type.
		/// </summary>
		[DataField]
        [NiceName("Items")]
        [Sortable()]
		public int InvoiceCount { get; set; }

		/// <summary>
		/// Summarize counts every member row of the family, including inactive members.
		/// </summary>
		[DataField]
        [NiceName("Members")]
        [Sortable()]
		public int FamilyMemberCount { get; set; }

		/// <summary>
		/// This holds the default email of each member, joined with ", ". The grid loads it in a
		/// zero-width column.
		/// </summary>
		[DataField]
		public string FamilyEmails { get; set; }

		/// <summary>
		/// FamilyName and the two greetings below are computed on Family: the override when it is
		/// set, otherwise the calculated value.
		/// </summary>
		[DataField]
        [NiceName("Family Name")]
		public string FamilyName { get; set; }
	
		[DataField]
        [NiceName("Family Greeting All")]
		public string FamilyGreetingAll { get; set; }
	
		[DataField]
        [NiceName("Family Greeting Primary")]
		public string FamilyGreetingPrimary { get; set; }
		
		/// <summary>
		/// In the grid this is the sum of the summarized invoices' amounts. On the edit form,
		/// GetFull resets it over every non-deleted invoice of either kind, and GetFullJalmeVo then
		/// narrows it again to JalmeVo invoices.
		/// </summary>
		[DataField]
		[NiceName("Account Total")]
		[TemplateColumnDisplay(TemplateText = "{{money AccountTotal}}")]
		public decimal AccountTotal { get; set; }

		/// <summary>
		/// In the grid this is what has been applied to the summarized invoices. On the edit form,
		/// GetFull derives it as AccountTotal less Balance.
		/// </summary>
		[DataField]
		[NiceName("Amount Paid")]
		[TemplateColumnDisplay(TemplateText = "{{money AmountPaid}}")]
		public decimal AmountPaid { get; set; }

		/// <summary>
		/// This is the sum of each invoice's CurrentDue as returned by Invoice.App.DuesOf. Any
		/// value above zero sets HasOutstanding.
		/// </summary>
		[DataField]
		[NiceName("Current Due", "Any unpaid payment schedule from 7 days ago until today today")]
		[TemplateColumnDisplay(TemplateText = "{{money CurrentDue}}")]
		public decimal CurrentDue { get; set; }

		/// <summary>
		/// This is summed the same way from each invoice's PastDue, and any value above zero sets
		/// HasPastDue. The template always shows it in red.
		/// </summary>
		[DataField]
		[NiceName("Past Due")]
		[TemplateColumnDisplay(TemplateText = "<span style='color: red;'>{{money PastDue}}</span>")]
		public decimal PastDue { get; set; }

		[DataField]
		[NiceName("Total Due")]
		[TemplateColumnDisplay(TemplateText = "{{money TotalDue}}")]
		public decimal TotalDue { get; set; }

		[DataField]
		[NiceName("Future Due")]
		[TemplateColumnDisplay(TemplateText = "{{money FutureDue}}")]
		public decimal FutureDue { get; set; }

		/// <summary>
		/// This is billed less applied. For example, invoices of 500 and 300 with 200 applied give
		/// 600. A family with invoices and a balance of zero or less counts as paid in full.
		/// </summary>
		[DataField]
		[NiceName("Balance")]
		[TemplateColumnDisplay(TemplateText = "{{money Balance}}")]
		public decimal Balance { get; set; }

		/// <summary>
		/// Summarize adds up the amounts falling on each family's earliest next due date. For
		/// example, 100 and 50 both due on the same earliest date make 150, and an amount due later
		/// is left out. The value shows in red while the family has anything past due.
		/// </summary>
		[DataField]
		[NiceName("Next Amount")]
		[TemplateColumnDisplay(TemplateText = "{{#if HasPastDue}}<span style='color: red;'>{{/if}}{{money NextAmount}}{{#if HasPastDue}}</span>{{/if}}")]
		public decimal? NextAmount { get; set; }

		/// <summary>
		/// Summarize supplies this as a formatted date string, and the template shows it as m/d/Y.
		/// It turns red under the same rule as NextAmount.
		/// </summary>
		[DataField]
		[NiceName("Next Date")]
		[ManagedDate]
		[TemplateColumnDisplay(TemplateText = "{{#if HasPastDue}}<span style='color: red;'>{{/if}}{{date NextDue \"m/d/Y\"}}{{#if HasPastDue}}</span>{{/if}}")]
		public DateTime? NextDue { get; set; }

		[DataField]
		[TemplateColumnDisplay(TemplateText = "{{money TotalPaid}}")]
		public decimal TotalPaid { get; set; }

		/// <summary>
		/// On Family.Full this is true when Status is Paid in Full.
		/// </summary>
		[DataField]
		public string IsGreenStatus { get; set; }

		/// <summary>
		/// On Family.Full this follows HasPastDue. The edit form's Status and Past Due templates
		/// colour their text red on it.
		/// </summary>
		[DataField]
		public string IsRedStatus { get; set; }

		/// <summary>
		/// The blocks apply the same order as Family.App.StatusOf: Past Due, then Outstanding, then
		/// Current, then Paid in Full, else No Billing. Each block requires every flag above it to
		/// be false, so exactly one span renders. For example, a family with HasPastDue and
		/// HasCurrent both set shows only Past Due.
		/// </summary>
		[DataField]
		[DoNotEncode]
		[TemplateColumnDisplay(TemplateText = @"

{{#equal HasPaidInFull false}}
{{#equal HasCurrent false}}
{{#equal HasOutstanding false}}
{{#equal HasPastDue false}}
<span>No Billing</span>
{{/equal}}
{{/equal}}
{{/equal}}
{{/equal}}

{{#if HasPaidInFull}}
{{#equal HasCurrent false}}
{{#equal HasOutstanding false}}
{{#equal HasPastDue false}}
<span style='color: green;'>Paid in Full</span>
{{/equal}}
{{/equal}}
{{/equal}}
{{/if}}

{{#if HasCurrent}}
{{#equal HasOutstanding false}}
{{#equal HasPastDue false}}
<span>Current</span>
{{/equal}}
{{/equal}}
{{/if}}

{{#if HasOutstanding}}
{{#equal HasPastDue false}}
<span>Outstanding</span>
{{/equal}}
{{/if}}

{{#if HasPastDue}}
<span style='color: red;'>Past Due</span>
{{/if}}

")]
		public string Status { get; set; }

        #region Customizations

        /// <summary>
        /// This state returns an unsaved Family.App.New() only so the form has a record to bind.
        /// Saving goes through SaveNewFromUI, which never saves this object.
        /// </summary>
        public StateConfiguration NewFromUI 
            {
            get {
                var state = new StateConfiguration();
                state.Command = "NewFromUI";
                state.LayoutCommand = "NewFromUIForm";
                state.Label = LabelConfiguration.TextAndIconAndQtip("New", "tw-icon-addnew", "Create a new Family");
                state.Method = MethodConfiguration.LambdaMethod((p) => Family.App.New());

                return state;
                }
            }

        /// <summary>
        /// This is reached from the JalmeVo grid's Edit, context menu and double-click. It needs a
        /// selected row.
        /// </summary>
        public StateConfiguration JalmeVoEdit
            {
            get {
                var state = new StateConfiguration();

                state.Command = "JalmeVoEdit";
                state.LayoutCommand = "JalmeVoEditForm";
                state.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                state.Selection = SelectionConfiguration.RequiredAndEnableOn();
                state.Method = MethodConfiguration.LambdaMethod((p) =>
                        {                            
                        Guid? familyID = p.GetValueOr<Guid?>("FamilyID");
                        if (!familyID.HasValue) throw new Exception("Unable to find Family Record");

                        // GetFullJalmeVo loads the full family and then reruns Summarize over
                        // JalmeVo invoices alone. As a result, the edit form's billing figures
                        // cover only that kind of invoice.
                        return Family.App.GetFullJalmeVo(familyID.Value);
                        });
                return state;
                }
            }

        /// <summary>
        /// This matches the grid method further down except that it calls SearchFullJalmeVo, which
        /// summarizes only JalmeVo invoices.
        /// </summary>
        public StateConfiguration JalmeVoGrid
            {
            get {
                var state = new StateConfiguration();

                state.Command = "JalmeVoGrid";
                state.LayoutCommand = "JalmeVoGridForm";
                state.Label = LabelConfiguration.TextAndIcon("Families (JalmeVo Invoices)", "tw-icon-person");
                state.Method = MethodConfiguration.LambdaMethod((p) => {
                    var retval = Family.App.SearchFullJalmeVo(p.GetValueOr<string>("FamilyStatusFilter"), p.GetValueOr<string>("PaymentPlanStatusFilter"), p.GetValueOr<bool?>("ExternalPaymentProfileExists"), p.GetQueryModifiers());

                    // The summary is skipped when nothing matches, and the strip's {{#empty}}
                    // blocks then show $0.
                    if (retval.TotalRecords > 0)
                        {
                        // Any row with a flag decides the status, checked in the Status template's
                        // order. For example, one Current row and one Paid in Full row give
                        // Current.
                        var status = retval.Where(x => x.HasPastDue).Count() > 0 ? "Past Due" : retval.Where(x => x.HasOutstanding).Count() > 0 ? "Outstanding" : retval.Where(x => x.HasCurrent).Count() > 0 ? "Current" : retval.Where(x => x.HasPaidInFull).Count() > 0 ? "Paid in Full" : "No Billing";
                        // A null Balance, CurrentDue or PastDue counts as 0 in these sums.
                        var balance = retval.Sum(x => x.Balance ?? 0);
                        var currentDue = retval.Sum(x => x.CurrentDue ?? 0);
                        var pastDue = retval.Sum(x => x.PastDue ?? 0);
                        // This takes the first non-empty NextDue string in sort order across the
                        // returned rows.
                        var next_due = retval.Where(x => x.NextDue != null && x.NextDue != "").OrderBy(x => x.NextDue).Select(x => x.NextDue).FirstOrDefault();
                        // The amounts of every row with that same NextDue string are added
                        // together. For example, 100 and 50 on that date make 150.
                        var nextAmount = retval.Where(x => x.NextDue == next_due).Sum(x => x.NextAmount ?? 0);
                        // The strip's templates bind to the first record, so the totals are
                        // written onto that one row only.
                        var summary = retval.First();
                        // Only Past Due is wrapped in red. BigStatus is marked DoNotEncode so the
                        // span renders.
                        summary.BigStatus = status == "Past Due" ? "<span style='color: red;'>" + status + "</span>" : status;
                        summary.BigBalance = balance;
                        summary.BigCurrentDue = currentDue;
                        summary.BigPastDue = pastDue;
                        summary.BigNextDue = next_due;
                        summary.BigNextAmount = nextAmount;
                        }

                    return retval;
                    });
                return state;
                }
            }

        /// <summary>
        /// This loads the plain family through Family.App.Get, without the billing summary, because
        /// the form shows only names, overrides, the account title and Active.
        /// </summary>
        public StateConfiguration UpdateAccountTitle
            {
            get {
                var state = new StateConfiguration();

                state.Command = "UpdateAccountTitle";
                state.LayoutCommand = "UpdateAccountTitleForm";
                state.Label = LabelConfiguration.TextAndIcon("Update Overrides & Account Title", "tw-icon-user-plus");
                state.Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Family.App), "Get");
                return state;
            }
        }

        /// <summary>
        /// GetForPerson returns the person's earliest-created family. When the person belongs to
        /// none, it returns an empty Full with NoFamily set, and ForPersonForm switches its
        /// contents on that flag.
        /// </summary>
        public StateConfiguration ForPerson {
            get {
                var retval = new StateConfiguration();

                retval.Command = "ForPerson";
                retval.LayoutCommand = "ForPersonForm";
                retval.Label = LabelConfiguration.TextAndIcon("Person's Family", "tw-icon-person");
                retval.Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Family.App), "GetForPerson");

                return retval;
                }
            }

        #endregion

        #region Actions

        /// <summary>
        /// This validates both IDs, calls Family.App to find or build the family, and returns the
        /// result collection to the form.
        /// </summary>
        new public ActionConfiguration SaveNewFromUI {
            get {
                    var retval = new ActionConfiguration();
                    retval.Command = "SaveNewFromUI";
                    retval.Label = LabelConfiguration.TextAndIconAndQtip("Save and Back", "tw-icon-saveandclose", "Save the new record and return to the previous View");
                    retval.Close = true;
                    retval.CausesDataChange = true;
                    retval.OperatingOnTypes = new List<Type> { typeof(Family) };
                    // With auto-select-first, the action has a record to work on even though the
                    // form's record is never saved.
                    retval.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                    retval.ResetDirty = true;
                    retval.Method = MethodConfiguration.LambdaMethod(
                        (p) => {
                            var retstuff = ValidationResultCollection.Success;

                                // Each missing ID adds its own message, so both can show at once.
                                // Family.App is called only when neither was missing.
                                Guid? leadID = p.GetValueOr<Guid?>("LeadID");
                                if (!leadID.HasValue) retstuff.AddResult("", "Select a Lead");

                                Guid? responsiblePersonID = p.GetValueOr<Guid?>("ResponsiblePersonID");
                                if (!responsiblePersonID.HasValue) retstuff.AddResult("", "Select a Person");

                                if (retstuff.WasSuccessful)
                                    {
                                    try
                                        {
                                        var retval2 = Family.App.GetOrCreateFamilyForLeadWithClaimedContract(leadID.Value, responsiblePersonID.Value);

                                        if (retval2.FamilyWasCreated == true)
                                            {
                                            retstuff.Message = "Family Already Existes, no new one was created.";
                                            }

                                        retstuff.Data = retval2;
                                        }
                                    catch (Exception ex)
                                        {
                                        // Family.App throws when the lead or person is not found
                                        // or a member cannot be added. Catching the exception here
                                        // turns it into a result entry the form can show.
                                        retstuff.Add(ex);
                                        }
                                    }

                            return retstuff;
                            }

                        );
                
                    return retval;
                }
            }

            /// <summary>
            /// This variant differs only in staying open and moving to EDIT on success. The Data
            /// returned by SaveNewFromUI carries the family, whose FamilyID that move opens.
            /// </summary>
            new public ActionConfiguration SaveNewFromUIAndContinue {
            get {
                    // The SaveNewFromUI getter builds a new configuration on each read, so
                    // changing this copy leaves the Save and Back action as it was.
                    var retval = SaveNewFromUI;
                    retval.Command = "SaveNewFromUIAndContinue";
                    retval.Label = LabelConfiguration.TextAndIconAndQtip("Save and Continue", "tw-icon-saveandcontinue", "Save the new record and move to the edit View");
                    retval.OnSuccessChangeToCommand = "EDIT";
                    retval.ApplyParametersOnReturn = new List<string> { "FamilyID" };
                    retval.Close = false;

                    return retval;
                }
            }

		/// <summary>
		/// This is base SaveAndClose, additionally marked as changing Family data. The edit form
		/// sets ListenForDataChanges, so it reloads after UpdateAccountTitleForm saves.
		/// </summary>
		new public ActionConfiguration SaveAndCloseAndRefresh {
			get {
				var retval = base.SaveAndClose;
				retval.Command = "SaveAndCloseAndRefresh";
				retval.CausesDataChange = true;
				retval.OperatingOnTypes = new List<Type> { typeof(Family) };

				return retval;
				}
			}

		/// <summary>
		/// This runs Family.App.PayBalance for the family. It spreads the unapplied payments over
		/// outstanding invoices, earliest due first. For example, 250 unapplied against 100 and
		/// then 200 still due applies 100 and 150. The action is declared as operating on Invoice
		/// because it changes invoices.
		/// </summary>
		public ActionConfiguration PayBalance {
			get {
					var retval = new ActionConfiguration();
					retval.Command = "PayBalance";
					retval.Label = LabelConfiguration.TextAndIcon("Pay Balance", "tw-icon-saveandclose");
					retval.Close = true;
					retval.OperatingOnTypes = new List<Type> { typeof(Invoice) };
					retval.CausesDataChange = true;
					retval.Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Family.App), "PayBalance");

					return retval;
				}
            }

        /// <summary>
        /// This runs SetCalculatedNameAndGreetingsByID. A family with no active heads of household
        /// or financially responsible members keeps its names. Refresh reloads the edit form so the
        /// new calculated values show.
        /// </summary>
        public ActionConfiguration CalculateGreetings
			{
			get {
				var retval = new ActionConfiguration();
                retval.Command = "CalculateGreetings";
				retval.Label = LabelConfiguration.TextAndIcon("Recalculate Family", "tw-icon-refresh");
				retval.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				retval.Refresh = true;
                retval.OperatingOnTypes = new List<Type> { typeof(Family) };
                retval.Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Family.App), "SetCalculatedNameAndGreetingsByID");

				return retval;
				}
			}

		/// <summary>
		/// The grid variant allows several selected families and skips the refresh, since the grid
		/// has no name fields to redraw.
		/// </summary>
		public ActionConfiguration CalculateGreetingsGrid {
			get {
				var retval = CalculateGreetings;
				retval.Command = "CalculateGreetingsGrid";
				retval.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
				retval.Refresh = false;
				return retval;
				}
			}

		/// <summary>
		/// This keeps base Delete's selection and setup but calls Deactivate, which only sets
		/// Active to false. The confirmation text speaks of several families because the grid
		/// allows multi-select.
		/// </summary>
		new public ActionConfiguration DeactivateFamily
			{
			get {
				var retval = base.Delete;
				retval.Command = "DeactivateFamily";
				retval.Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Family.App), "Deactivate");
				retval.Label = LabelConfiguration.TextAndIcon("Deactivate", "tw-icon-delete");
				retval.Confirmation = new ConfirmationConfiguration
					{
					Message = "Are you sure you want to deactivate these Families?",
					Title = "Bulk Deactivate",
					Type = ConfirmationType.YesNo,
					};

				return retval;
				}        
			}

            #endregion

            #region Layouts

            /// <summary>
            /// FamilyID is among the data fields so that SaveNewFromUIAndContinue can carry the
            /// saved family's ID into EDIT.
            /// </summary>
            public LayoutConfiguration NewFromUIForm
            {
            get {
                var retval = new FormConfiguration();
                retval.LayoutCommand = "NewFromUIForm";
                retval.Label = LabelConfiguration.TextOnly("Create New Family");

                retval.DataFields = new List<string> {
                    "FamilyID",
                    "LeadID",
                    "ResponsiblePersonID"
                    };

                retval.TopToolbar = new List<ToolbarItemConfiguration>
                    {
                    ToolbarItemConfiguration.Action("SaveNewFromUI"),
                    ToolbarItemConfiguration.Action("SaveNewFromUIAndContinue"),
                    ToolbarItemConfiguration.Action("Close")
                    };

                // The person field watches LeadID for null. This ties it to a lead having been
                // chosen, because its picklist is built from that lead.
                retval.Items = new List<LayoutFieldConfiguration> {
                    new FH(new FFH {
                        FieldConfiguration.Auto("LeadID"),
                        FieldConfiguration.Auto("ResponsiblePersonID").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "LeadID", Value = null, Type = default(DataAwareChangeTypeEnum) })
                        })
                    };
				return retval;
				}
			}


        /// <summary>
        /// This is the standard edit form under another command. JalmeVoEdit fills it from
        /// GetFullJalmeVo, so the same templates show figures for JalmeVo invoices.
        /// </summary>
        public LayoutConfiguration JalmeVoEditForm
			{
			get {
				var retval = base.EditForm;
				retval.LayoutCommand = "JalmeVoEditForm";
				retval.Label = LabelConfiguration.TextOnly("<em>Edit</em>");

				return retval;
				}
			}

		public LayoutConfiguration JalmeVoGridForm
			{
			get {
				var retval = GridForm;
				retval.LayoutCommand = "JalmeVoGridForm";
				retval.Label = LabelConfiguration.TextOnly("<em>Families (JalmeVo)</em>");
				// Edit is renamed in the toolbar, the context menu and the double-click target.
				// Every entry point from this grid then opens JalmeVoEdit instead of the plain
				// edit.
				retval.TopToolbar.ChangePropertyName("Edit", "JalmeVoEdit");
				var grid = retval.Items.GetFirstGrid();
				if (grid != null)
					{
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.PropertyName = "JalmeVoEdit"; x.Title = "Edit (JalmeVo)"; return x; });
					grid.DoubleClickPropertyName = "JalmeVoEdit";
					}

				return retval;
                }
            }

        /// <summary>
        /// The calculated values appear as templates and cannot be edited. The overrides below them
        /// can be. An empty override falls back to the calculated value in FamilyName and the
        /// greetings.
        /// </summary>
        public LayoutConfiguration UpdateAccountTitleForm
            {
            get {
                var retval = new FormConfiguration();
                retval.LayoutCommand = "UpdateAccountTitleForm";
                retval.TopToolbar = new List<ToolbarItemConfiguration>
                    {
                    ToolbarItemConfiguration.Action("SaveAndCloseAndRefresh"),            // Our Save and Close Action
                    ToolbarItemConfiguration.Action("Close")
                    };
                    retval.DataFields = new List<string> { 
                        "FamilyID",
                        "AccountTitle",
                        "FamilyNameCalculated",
                        "FamilyGreetingPrimaryCalculated",
                        "FamilyGreetingAllCalculated",
                        "FamilyNameOverride",
                        "FamilyGreetingPrimaryOverride",
                        "FamilyGreetingAllOverride",
                    };
                retval.Label = LabelConfiguration.TextOnly("Update Account Title");
                retval.Items = new List<LayoutFieldConfiguration> 
                {
                        new FH(new FFH {
                        FieldConfiguration.TemplateField("<p>Family Name Calculated</p><p>{{FamilyNameCalculated}}</p>"),
                        FieldConfiguration.TemplateField("<p>Family Greeting Primary Calculated</p><p>{{FamilyGreetingPrimaryCalculated}}</p>"),
                        FieldConfiguration.TemplateField("<p>Family Greeting All Calculated</p><p>{{FamilyGreetingAllCalculated}}</p>")
                            }),

                        new FH(new FFH {
                        FieldConfiguration.Auto("FamilyNameOverride"),
                        FieldConfiguration.Auto("FamilyGreetingPrimaryOverride"),
                        FieldConfiguration.Auto("FamilyGreetingAllOverride")
                            }),
                        FieldConfiguration.Auto("AccountTitle"),
                        FieldConfiguration.Auto("Active")
            };

                return retval;
                }
            }

        /// <summary>
        /// Both items watch NoFamily, the button for true and the message for false, so they swap
        /// according to what GetForPerson returned.
        /// </summary>
        public LayoutConfiguration ForPersonForm
            {
            get {
                var retval = new FormConfiguration();
                retval.LayoutCommand = "ForPersonForm";

                retval.DataFields = new List<string> {
                        "FamilyID",
                        "NoFamily",
                    };

                retval.Items = new List<LayoutFieldConfiguration>
                    {
                    FieldConfiguration.Button("ViewFamily").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "NoFamily", Value = true, Type = default(DataAwareChangeTypeEnum) }),
                    FieldConfiguration.TemplateField("This Person does not belong to a family (Family Creation tool coming soon)").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "NoFamily", Value = false, Type = default(DataAwareChangeTypeEnum) })
                    };

                return retval;
                }
            }

            #endregion

        #region Launches
	
		/// <summary>
		/// This opens PaymentView's ApplyToFamily command in a window for the family open in the
		/// edit form.
		/// </summary>
		public ViewLinkConfiguration ApplyToFamily
			{
			get {
				var retval = new ViewLinkConfiguration();
				retval.Command = "ApplyToFamily";
				retval.ViewName = typeof(PaymentView);
				retval.Label = LabelConfiguration.TextAndIcon("Apply Credit", "tw-icon-apply");
				retval.Launch = LaunchConfiguration.Window;
				retval.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

				return retval;
				}
			}

		/// <summary>
		/// FamilyMailMerge builds the launch, keyed by FamilyID.
		/// </summary>
		public ViewLinkConfiguration MailMerge
			{
			get {
				return new FamilyMailMerge().CreateFor("MailMerge", "FamilyID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));
				}
			}

		/// <summary>
		/// Several families can be selected, and the send-email view opens for all of them.
		/// </summary>
		public ViewLinkConfiguration FamilySendEmailView
			{
			get {
				var retval = new ViewLinkConfiguration();
				retval.Command = "MAIN";
				retval.ViewName = typeof(FamilySendEmailView);
				retval.Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail");
				retval.Launch = LaunchConfiguration.Window;
				retval.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();

				return retval;
				}
			}

        /// <summary>
        /// FamilyStandardQuery serves both as the only datasource offered and as the default one.
        /// </summary>
        public ViewLinkConfiguration ExportFamily
			{
			get {
                return ExportMapView.CreateFor("ExportFamily", "FamilyID", LabelConfiguration.TextAndIcon("Export Families", "tw-icon-export"),
                    "Export Families", new List<IGalsanexDatasource>() { new FamilyStandardQuery() }, new FamilyStandardQuery()
                    );
				}
			}

		/// <summary>
		/// ForPersonForm's button uses this to open the family in this view's EDIT state.
		/// </summary>
		public ViewLinkConfiguration ViewFamily
			{
			get {
				var retval = new ViewLinkConfiguration();
				retval.Command = "EDIT";
				retval.ViewName = typeof(FamilyView);
				retval.Label = LabelConfiguration.TextAndIcon("View", "tw-icon-person");
				retval.Launch = LaunchConfiguration.Window;
				retval.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

				return retval;
				}
			}

		/// <summary>
		/// This opens the payment-reminder email view for one or more selected families.
		/// </summary>
		public ViewLinkConfiguration PaymentReminderSendEmailFamilyView
			{
			get {
				var retval = new ViewLinkConfiguration();
				retval.Command = "MAIN";
				retval.ViewName = typeof(PaymentReminderSendEmailFamilyView);
				retval.Label = LabelConfiguration.TextAndIcon("Send Payment Reminder Email", "tw-icon-sendnewemail");
				retval.Launch = LaunchConfiguration.Window;
				retval.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();

				return retval;
				}
			}

        #endregion

        /// <summary>
        /// This is the same summary logic as JalmeVoGrid, but over SearchFull instead of
        /// SearchFullJalmeVo. A change to one is meant to go into the other.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration
            {
            get {
                return MethodConfiguration.LambdaMethod((p) => {
                    // The three filters come from the toolbar picklists that AdjustGridForm adds,
                    // read by their property names. Has Invoices reaches SearchFull inside the
                    // query modifiers.
                    var retval = Family.App.SearchFull(p.GetValueOr<string>("FamilyStatusFilter"), p.GetValueOr<string>("PaymentPlanStatusFilter"), p.GetValueOr<bool?>("ExternalPaymentProfileExists"), p.GetQueryModifiers());

                    if (retval.TotalRecords > 0)
                        {
                        // Same precedence as the JalmeVo grid summary and the Status template. Keep
                        // all three in step.
                        var status = retval.Where(x => x.HasPastDue).Count() > 0 ? "Past Due" : retval.Where(x => x.HasOutstanding).Count() > 0 ? "Outstanding" : retval.Where(x => x.HasCurrent).Count() > 0 ? "Current" : retval.Where(x => x.HasPaidInFull).Count() > 0 ? "Paid in Full" : "No Billing";
                        // From here the summing follows JalmeVoGrid line for line, with null
                        // amounts counted as 0 and the earliest NextDue string deciding which
                        // amounts add into BigNextAmount.
                        var balance = retval.Sum(x => x.Balance ?? 0);
                        var currentDue = retval.Sum(x => x.CurrentDue ?? 0);
                        var pastDue = retval.Sum(x => x.PastDue ?? 0);
                        var next_due = retval.Where(x => x.NextDue != null && x.NextDue != "").OrderBy(x => x.NextDue).Select(x => x.NextDue).FirstOrDefault();
                        var nextAmount = retval.Where(x => x.NextDue == next_due).Sum(x => x.NextAmount ?? 0);
                        // The totals are written onto the first row because the summary strip
                        // inserted in AdjustGridForm reads Big* from it.
                        var summary = retval.First();
                        summary.BigStatus = status == "Past Due" ? "<span style='color: red;'>" + status + "</span>" : status;
                        summary.BigBalance = balance;
                        summary.BigCurrentDue = currentDue;
                        summary.BigPastDue = pastDue;
                        summary.BigNextDue = next_due;
                        summary.BigNextAmount = nextAmount;
                        }

                    return retval;
                    });
            }
        }

        public override StateConfiguration Grid
            {
            get {
                var retval = RunAdjustment(base.Grid);
                // Adding Invoice makes the grid one of the views affected by actions that change
                // invoices, such as PayBalance.
                retval.OperatingOnTypes.Add(typeof(Invoice));

                return retval;
                }
            }

        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
			{
			// This replaces the incoming columns with its own list. Width-0 columns are loaded but
			// given no width, and the remaining columns keep the default width.
			Columns = new List<GridColumnConfiguration>
				{
				GridColumnConfiguration.Simple("FamilyID", 0),
                GridColumnConfiguration.Simple("FamilyName", 0),
                GridColumnConfiguration.Simple("AccountTitle"),
                GridColumnConfiguration.Simple("Status"),
                GridColumnConfiguration.Simple("AccountTotal"),
                GridColumnConfiguration.Simple("Balance"),
                GridColumnConfiguration.Simple("NextDue"),
                GridColumnConfiguration.Simple("NextAmount"),
				GridColumnConfiguration.Simple("InvoiceCount", 40),
				GridColumnConfiguration.Simple("FamilyMemberCount", 40),
                GridColumnConfiguration.Simple("FamilyNameCalculated", 0),
                GridColumnConfiguration.Simple("FamilyGreetingPrimaryCalculated", 0),
                GridColumnConfiguration.Simple("FamilyGreetingAllCalculated", 0),
                GridColumnConfiguration.Simple("FamilyNameOverride", 0),
                GridColumnConfiguration.Simple("FamilyGreetingPrimaryOverride", 0),
                GridColumnConfiguration.Simple("FamilyGreetingAllOverride", 0),
                GridColumnConfiguration.Simple("FamilyEmails", 0),
				GridColumnConfiguration.Simple("UnappliedBalance"),
				};
			return Columns;
			}

		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
			{
			// These data fields are for the grid's templates. Status needs the four Has* flags,
			// and the summary strip needs the Big* values.
			layout.DataFields.Add("FamilyName");
			layout.DataFields.Add("FamilyGreetingPrimary");
			layout.DataFields.Add("FamilyGreetingAll");
			layout.DataFields.Add("IsGreenStatus");
			layout.DataFields.Add("IsRedStatus");
			layout.DataFields.Add("FamilyEmails");
			layout.DataFields.Add("HasPaidInFull");
			layout.DataFields.Add("HasCurrent");
			layout.DataFields.Add("HasOutstanding");
			layout.DataFields.Add("HasPastDue");
			layout.DataFields.Add("InvoiceCount");
			layout.DataFields.Add("FamilyMemberCount");
			layout.DataFields.Add("HasInvoices");

			layout.DataFields.Add("BigStatus");
			layout.DataFields.Add("BigBalance");
			layout.DataFields.Add("BigCurrentDue");
			layout.DataFields.Add("BigPastDue");
			layout.DataFields.Add("BigNextDue");
			layout.DataFields.Add("BigNextAmount");
			layout.DataFields.Add("ExternalPaymentProfileExists");
			layout.DataFields.Add("UnappliedBalance");
			// New is swapped for NewFromUI so that a family is always created from a lead and a
			// responsible person.
			layout.TopToolbar.RemoveBy("New");
			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewFromUI"));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("CalculateGreetingsGrid"));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("PaymentReminderSendEmailFamilyView"));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ExportFamily"));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("FamilySendEmailView"));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("MailMerge"));
			// Each picklist is inserted after the one before it, giving this order: account
			// status, has invoices, payment plan status, payment profile.
			layout.TopToolbar.InsertAfter(p => p.Type == ToolbarItemType.Toolbar, ToolbarItemConfiguration.Picklist(typeof(FamilyStatusPickList), "FamilyStatusFilter", PrimitiveType.String, "By Account Status", 100, false, true, true, true));
			layout.TopToolbar.InsertAfter(p => p.PropertyName == "FamilyStatusFilter", ToolbarItemConfiguration.Picklist(typeof(YesNoPickList), "HasInvoices", PrimitiveType.Bool, "By Has Invoices", 100, true, true, false, true));
			layout.TopToolbar.InsertAfter(p => p.PropertyName == "HasInvoices", ToolbarItemConfiguration.Picklist(typeof(PaymentPlanStatusPickList), "PaymentPlanStatusFilter", PrimitiveType.String, "Payment Plans have Payment Methods", 100, false, true, true, true));
			layout.TopToolbar.InsertAfter(p => p.PropertyName == "PaymentPlanStatusFilter", ToolbarItemConfiguration.Picklist(typeof(YesNoPickList), "ExternalPaymentProfileExists", PrimitiveType.Bool, "At least one Head of Household has Payment", 100, true, true, true, true));
			// DeactivateFamily is inserted before Delete is removed, so it takes Delete's place in
			// the toolbar.
			layout.TopToolbar.InsertBefore(x => x.PropertyName == "Delete", ToolbarItemConfiguration.Action("DeactivateFamily"));
			layout.TopToolbar.RemoveBy("Delete");
			layout.InitialSort = new SortBy
				{
				PropertyName = "AccountTitle",
				Direction = SortDirection.Ascending
				};

			var grid = layout.Items.GetFirstGrid();
			if(grid != null)
				{
				// Select-all stays available so several families can be deactivated or emailed
				// together.
				grid.DontAllowSelectAll = false;
				grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeactivateFamily"; x.Title = "Deactivate"; return x; });
				}
			// The summary strip goes above the grid. {{#empty}} shows $0 while no summary has been
			// written.
			layout.Items.InsertAt(0, new FH(new FFH
				{
				FieldConfiguration.TemplateField("<h4>Status</h4><p>{{BigStatus}}</p>"),
				FieldConfiguration.TemplateField("<h4>Balance</h4><p>{{money BigBalance}}{{#empty BigBalance}}$0{{/empty}}</p>"),
				FieldConfiguration.TemplateField("<h4>Current Due</h4><p>{{money BigCurrentDue}}{{#empty BigCurrentDue}}$0{{/empty}}</p>"),
				FieldConfiguration.TemplateField("<h4>Past Due</h4><p>{{money BigPastDue}}{{#empty BigPastDue}}$0{{/empty}}</p>"),
				FieldConfiguration.TemplateField("<h4>Next Due</h4><p>{{BigNextDue}}</p>"),
				FieldConfiguration.TemplateField("<h4>Next Amount</h4><p>{{money BigNextAmount}}{{#empty BigNextAmount}}$0{{/empty}}</p>")
				}));
			return layout;
			}

		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
			{
			// The recalculate, name-override and apply-credit actions are added here because the
			// name fields are removed below and shown only as templates.
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("CalculateGreetings"));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("UpdateAccountTitle"));
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ApplyToFamily"));
			layout.DataFields.Add("AccountTotal");
			layout.DataFields.Add("CurrentDue");
			layout.DataFields.Add("PastDue");
			layout.DataFields.Add("TotalDue");
			layout.DataFields.Add("FutureDue");
			layout.DataFields.Add("Balance");
			layout.DataFields.Add("AmountPaid");
			layout.DataFields.Add("NextDue");
			layout.DataFields.Add("NextAmount");
			layout.DataFields.Add("Status");
			layout.DataFields.Add("IsRedStatus");
			layout.DataFields.Add("FamilyName");
			layout.DataFields.Add("FamilyGreetingPrimary");
			layout.DataFields.Add("FamilyGreetingAll");
			layout.DataFields.Add("UnappliedBalance");
			// The raw name, override, account, Active and IsClient inputs are removed. Their
			// values show read-only in the header, and they are edited through
			// UpdateAccountTitleForm.
			layout.Items.RemoveBy("FamilyNameCalculated");
			layout.Items.RemoveBy("FamilyGreetingPrimaryCalculated");
			layout.Items.RemoveBy("FamilyGreetingAllCalculated");
			layout.Items.RemoveBy("FamilyNameOverride");
			layout.Items.RemoveBy("FamilyGreetingPrimaryOverride");
			layout.Items.RemoveBy("FamilyGreetingAllOverride");
			layout.Items.RemoveBy("AccountTitle");
			layout.Items.RemoveBy("Active");
			layout.Items.RemoveBy("IsClient");
			layout.Items.InsertAt(0, new FH(new FFH
				{
				FieldConfiguration.TemplateField("<h4>Family Name</h4><p>{{FamilyName}}</p>"),
				FieldConfiguration.TemplateField("<h4>Family Greeting Primary</h4><p>{{FamilyGreetingPrimary}}</p>"),
				FieldConfiguration.TemplateField("<h4>Family Greeting All</h4><p>{{FamilyGreetingAll}}</p>"),
				FieldConfiguration.TemplateField("<h4>Account Title</h4><p>{{AccountTitle}}</p>"),
				FieldConfiguration.TemplateField("<h4>Status</h4><p>{{#if IsRedStatus}}<font color=\"red\">{{/if}}{{Status}}{{#if IsRedStatus}}</font>{{/if}}</p>"),
				FieldConfiguration.TemplateField("<h4>Balance</h4><p>{{money Balance}}</p>")
				}));
			layout.Items.InsertAt(1, new FH(new FFH
				{
				FieldConfiguration.TemplateField("<h4>Total</h4><p>{{money AccountTotal}}</p>"),
				FieldConfiguration.TemplateField("<h4>Paid</h4><p>{{money AmountPaid}}</p>"),
				FieldConfiguration.TemplateField("<h4>Current Due</h4><p>{{money CurrentDue}}{{#empty CurrentDue}}$0{{/empty}}</p>"),
				FieldConfiguration.TemplateField("<h4>Past Due</h4><p>{{#if IsRedStatus}}<font color=\"red\">{{/if}}{{money PastDue}}{{#if IsRedStatus}}</font>{{/if}}{{#empty PastDue}}$0{{/empty}}</p>"),
				FieldConfiguration.TemplateField("<h4>Next Due</h4><p>{{NextDue}}</p>"),
				FieldConfiguration.TemplateField("<h4>Next Amount</h4><p>{{money NextAmount}}</p>")
				}));
			layout.Items.InsertAt(2, new FH(new FFH
				{
				FieldConfiguration.TemplateField("<h4>Un-Applied Balance</h4><p>{{money UnappliedBalance}}</p>")
				}));
			// If the swaps exchange the tabs' places, they turn Members, Plans, Invoices into
			// Invoices, Members, Plans. The fixed indexes below depend on that order.
			layout.Items.SwapTabs(typeof(FamilyMemberView), typeof(PaymentPlanView));
			layout.Items.SwapTabs(typeof(PaymentPlanView), typeof(InvoiceView));
			var tabs = layout.Items.GetFirstTabs();
			if(tabs != null)
				{
				// Both are inserted at index 1, so Payments ends up before Unassigned Payments.
				// Following the trace above, this gives Invoices, Payments, Unassigned, Members
				// and then Plans.
				tabs.Items.InsertAt(1,SubviewConfiguration.SimpleAsFit("Unassigned Payments", typeof(PaymentView), "UnappliedForFamily"));
				tabs.Items.InsertAt(1,SubviewConfiguration.SimpleAsFit("Payments", typeof(PaymentView), "ForFamily"));
				// The email subview is filtered by ParentID, which the map fills with this
				// family's ID.
				tabs.Items.InsertAt(4,SubviewConfiguration.SimpleAsFit("Sent Emails and Drafts", typeof(EmailView), "FORPARENT").WithMap("FamilyID","ParentID"));
				tabs.Items.InsertAt(5, SubviewConfiguration.SimpleAsFit("Payment Methods", typeof(ExternalPaymentProfileView), "ForFamily"));
				if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
					{ 
					// Count - 1 places the integration tab just before the last tab, the
					// modifiable tab. It is shown only to JalmeVo admins.
					tabs.Items.InsertAt(tabs.Items.Count - 1, SubviewConfiguration.SimpleAsFit("<em>Integration Map</em>", typeof(IntegrationMappingView), "FORPARENT").WithMap("FamilyID","ParentID"));
					}
				}
			// This reloads the form when an action marked as changing data runs, such as
			// SaveAndCloseAndRefresh or Pay Balance.
			layout.ListenForDataChanges = true;
			return layout;
			}
        }
    }
