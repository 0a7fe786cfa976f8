/*
 * Drives a guided utility that moves donation templates, recurring donation templates and
 * donations from an old campaign to a new one, and also moves donations from an old fund to a new
 * one. Each step's form offers the pickers, and its subview calls a companion state. That state
 * renames OldDonationCampaignID to DonationCampaignID, loads the matching rows and copies every
 * page value onto each row. The grid keeps those copied IDs in hidden columns, so the update
 * action reads the old and new values from the selected row and sends only the new ones to the
 * entity's App.Update. Changing a watched picker reloads the grid, and the state placed in each
 * toolbar opens the following step, ending at a closing form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using System.Web.UI;
using System.Dynamic;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// A three-step wizard. Each step has a state, a form and a subview grid, and each step's form
    /// links to the next state in its toolbar. The same old and new campaign properties are used by
    /// all three steps.
    /// </summary>
    public class DonationCampaignUtilityView : ViewConfiguration
    {
        #region Main Info

        /// <summary>
        /// Selects the campaign that rows must currently carry in order to be listed. On step 3 it
        /// may be left empty.
        /// </summary>
        [DataField, NiceName("Old Campaign"), PicklistField(PicklistName = typeof(DonationCampaign.DonationCampaignPickList), Mode = PicklistMode.Static)]
        public Guid OldDonationCampaignID { get; set; }

        /// <summary>
        /// Written to each selected row by the update actions. For donations, leaving it empty
        /// leaves the campaign unchanged.
        /// </summary>
        [DataField, PicklistField(PicklistName = typeof(DonationCampaign.DonationCampaignPickList), Mode = PicklistMode.Static), NiceName("New Campaign")]
        public Guid NewDonationCampaignID { get; set; }

        #endregion

        #region DonationTemplate

        /// <summary>
        /// Not shown as a picker. It receives the old campaign under the entity's own field name,
        /// because each subview state's ParameterMapping renames OldDonationCampaignID to
        /// DonationCampaignID before its lambda reads the parameters. All three subview forms list
        /// it as a data field.
        /// </summary>
        [DataField]
        public Guid DonationCampaignID {get;set;}

        /// <summary>
        /// Shown only in the step 3 donation grid, beside FundTitle, so the user can see each
        /// donation's current campaign before choosing rows to change.
        /// </summary>
        [DataField, NiceName("Donation Campaign")]
        public string DonationCampaignTitle {get;set;}

        /// <summary>
        /// Carried in a zero-width first column of the step 1 grid. UpdateTemplateCampaign reads it
        /// from the selected row and throws "DonationTemplateID Required" when it is missing.
        /// </summary>
        [DataField]
        public Guid DonationTemplateID {get;set;}

        /// <summary>
        /// The template's title, which is the only visible column in the step 1 grid; the other
        /// three columns there have zero width.
        /// </summary>
        [DataField, NiceName("Template Title")]
        public string Title { get; set; }
        #endregion

        #region DonationRecurTemplate

        /// <summary>
        /// Kept as a string and formatted for display by DatetimeDisplay, as StartDate is. It
        /// appears only in the step 2 grid.
        /// </summary>
        [DataField, NiceName("Calculated Next Payment Date"), DatetimeDisplay(Display = DatetimeDisplayEnum.ByFormatting)]
        public string CalculatedNextRecurDate { get; set; }
        
        /// <summary>
        /// Listed in both the step 2 and step 3 grids, so a change to its label or attributes shows
        /// in both.
        /// </summary>
        [DataField, NiceName("Donor Profile")]
        public string DonorProfileTitle { get; set; }
        
        /// <summary>
        /// Labelled "Donor". Like DonorProfileTitle, it is a column in both the step 2 and step 3
        /// grids.
        /// </summary>
        [DataField, NiceName("Donor")]
        public string ParentTitle { get; set; }
        
        /// <summary>
        /// Formatted through DatetimeDisplay and shown only for recurring templates in step 2.
        /// </summary>
        [DataField, NiceName("Start Date"), DatetimeDisplay(Display = DatetimeDisplayEnum.ByFormatting)]
        public string StartDate { get; set; }
        
        /// <summary>
        /// Rendered through the money helper of the column template. Both the step 2 and step 3
        /// grids show this column, so its format applies to recurring amounts and donation amounts
        /// alike.
        /// </summary>
        [DataField, TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public decimal Amount { get; set; }
        
        /// <summary>
        /// Filled only when the row is a DonationRecurTemplate.Full. For any other row it is null,
        /// and the Schedule column is blank.
        /// </summary>
        [DataField, NiceName("Schedule")]
        public string RecurDescription { get { if (TransformObject is DonationRecurTemplate.Full) return DonationRecurTemplate.App.GetRecurDescription((TransformObject as DonationRecurTemplate.Full)); return null; } }
        
        /// <summary>
        /// Also rendered with the money helper, and used as a column of the step 2 grid only.
        /// </summary>
        [DataField, NiceName("Total Given"), TemplateColumnDisplay(TemplateText = "{{money TotalDonated}}")]
        public decimal TotalDonated { get; set; }
        
        /// <summary>
        /// BoolDisplay receives three display strings. The first holds inline HTML, so a true value
        /// appears as red bold text in the step 2 grid rather than as plain text.
        /// </summary>
        [DataField, NiceName("Offline Payments"), BoolDisplay("<span style=\"color:Red;font-weight:bold;\">Yes</span>", "No", "unknown")]
        public bool OfflinePayments { get; set; }
        
        #endregion

        #region Donation

        /// <summary>
        /// Held as a string with no DatetimeDisplay attribute, unlike StartDate and
        /// CalculatedNextRecurDate. It is the first visible column of the step 3 grid.
        /// </summary>
        [DataField, NiceName("Donated On")]
        public string DonatedOn { get; set; }

        /// <summary>
        /// Besides being a step 3 grid column, this is the field that the "By Donation Type"
        /// toolbar picklist on the step 3 subview form is bound to.
        /// </summary>
        [DataField, NiceName("Type"),]
        public string DonationType { get; set; }

        /// <summary>
        /// The percent sign is shown only when a value exists, so a null leaves the cell empty.
        /// </summary>
        [DataField, NiceName("% Complete"), Sortable, TemplateColumnDisplay(TemplateText="{{#exists PercentComplete}}{{PercentComplete}}%{{/exists}}")]
        public Nullable<Int32> PercentComplete { get; set; }

        /// <summary>
        /// Nullable and marked Sortable, like PercentComplete and Overdue. It is displayed with the
        /// money helper in the step 3 grid.
        /// </summary>
        [DataField, NiceName("Amount Due"), Sortable, TemplateColumnDisplay(TemplateText="{{money AmountDue}}")]
        public Nullable<Decimal> AmountDue { get; set; }
        
        /// <summary>
        /// Positive amounts show in red and zero shows plainly. Negative amounts always display as
        /// $0.00.
        /// </summary>
        [DataField, NiceName("Overdue"), Sortable, TemplateColumnDisplay(TemplateText="{{#gt Overdue 0}}<span style=\"Color:Red\">{{money Overdue}}</span>{{/gt}}{{#equal Overdue 0}}{{money Overdue}}{{/equal}}{{#lt Overdue 0}}$0.00{{/lt}}")]
        public Nullable<Decimal> Overdue { get; set; }

        /// <summary>
        /// The donation's current fund title, shown as the last column of the step 3 grid. It lets
        /// the user see which fund each row holds before a New Fund is applied.
        /// </summary>
        [DataField, NiceName("Fund")]
        public string FundTitle { get; set; }

        /// <summary>
        /// Kept as a string and passed straight to the date-range query in
        /// UpdateDonationCampaignSubView.
        /// </summary>
        [DataField, NiceName("Begin Date")]
        [ManagedDate]
        public string FilterBeginDate { get; set; }

        /// <summary>
        /// Also a string, passed unchanged to GetAllByDateRange. The UpdateDonationCampaign state
        /// pre-fills it, and the donation grid stays empty while it is null or empty.
        /// </summary>
        [DataField, NiceName("End Date")]
        [ManagedDate]
        public string FilterEndDate { get; set; }

        /// <summary>
        /// Optional filter on step 3, mapped to FundID for the donation query.
        /// </summary>
        [DataField, NiceName("Old Fund"), PicklistField(PicklistName = typeof(Fund.FundPickList), Mode = PicklistMode.Static)]
        public Guid OldFundID { get; set; }

        /// <summary>
        /// Leaving it empty leaves each donation's fund unchanged.
        /// </summary>
        [DataField, PicklistField(PicklistName = typeof(Fund.FundPickList), Mode = PicklistMode.Static), NiceName("New Fund")]
        public Guid NewFundID { get; set; }

        #endregion

        #region States

        /// <summary>
        /// Step 1 of the utility. Its Method returns only a success flag, because the page's data
        /// is loaded by the subview state below. Used as a toolbar button, this state takes the
        /// user to this step's form.
        /// </summary>
        public StateConfiguration UpdateDonationTemplateCampaign
        {
            // Each read of this property builds a fresh StateConfiguration, so no setting made on
            // one returned instance carries over to the next read.
            get
            {
                // Command names the state, and LayoutCommand names the form property that renders
                // it; that form sets the same string as its own LayoutCommand.
                return new StateConfiguration()
                {
                    Command = "UpdateDonationTemplateCampaign",
                    LayoutCommand = "UpdateDonationTemplateCampaignForm",
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // The parameters are ignored and only a success flag comes back, so
                            // this state supplies no field values to the step 1 form.
                            return new { Success = true };
                        }
                        )
                };
            }
        }

        /// <summary>
        /// Companion state of step 1, which the subview on UpdateDonationTemplateCampaignForm calls
        /// to fill its grid. Its form is UpdateDonationTemplateCampaignSubViewForm, which holds the
        /// Update Campaign action.
        /// </summary>
        public StateConfiguration UpdateDonationTemplateCampaignSubView
        {
            get
            {
                // ParameterMapping renames OldDonationCampaignID to DonationCampaignID, so the
                // lambda reads the template entity's field name. For example, an Old Campaign pick
                // of X arrives in p as DonationCampaignID = X.
                return new StateConfiguration()
                {
                    Command = "UpdateDonationTemplateCampaignSubView",
                    LayoutCommand = "UpdateDonationTemplateCampaignSubViewForm",
                    ParameterMapping = new ParameterMap("OldDonationCampaignID", "DonationCampaignID"),
                    OperatingOnTypes = new List<Type> { typeof(DonationTemplate) },
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // With no old campaign picked, the incoming parameters are returned
                            // instead of a template list. No templates are then loaded for the
                            // grid.
                            var donationCampaignId = p.GetValueOr("DonationCampaignID", (Guid?)null);
                            if (!donationCampaignId.HasValue)
                                return p;
                            // GetQueryModifiers passes the grid request's modifiers to the lookup.
                            // ToList then fixes the result in one list, so the rows changed in the
                            // loop below are the very objects returned.
                            var entities = DonationTemplate.App.GetByDonationCampaignID(donationCampaignId.Value, p.GetQueryModifiers()).ToList();
                            // Runs once per fetched template. An old campaign with no templates
                            // skips the loop, and the grid receives an empty list.
                            foreach (var entity in entities)
                            {
                                // Applying the page parameters to each template puts the picked
                                // old and new campaign IDs on every row. The grid keeps them in
                                // zero-width columns, and UpdateTemplateCampaign throws unless
                                // both arrive with the selected row.
                                entity.ApplyDictionary(p);
                            }
                            // This list, with the page parameters applied to each row, becomes the
                            // data of the step 1 grid.
                            return entities;
                        }
                        )
                };
            }
        }

        /// <summary>
        /// Step 2. It appears as the "next step" button on the step 1 form, which is why its label
        /// speaks of moving on rather than of recurring gifts.
        /// </summary>
        public StateConfiguration UpdateDonationRecurTemplateCampaign
        {
            get
            {
                // Command and LayoutCommand pair this state with
                // UpdateDonationRecurTemplateCampaignForm, whose toolbar in turn holds
                // UpdateDonationCampaign as the button for step 3.
                return new StateConfiguration()
                {
                    Command = "UpdateDonationRecurTemplateCampaign",
                    LayoutCommand = "UpdateDonationRecurTemplateCampaignForm",
                    Label = LabelConfiguration.TextAndIcon("Go to next step<br />(Remember to 'Update Campaign' first)", "tw-icon-next"),
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // As in step 1, only a success flag comes back and the parameters are
                            // not used, so this state pre-fills no field of the step 2 form.
                            return new { Success = true };
                        }
                        )
                };
            }
        }

        /// <summary>
        /// Fills the step 2 grid with recurring templates. It repeats the mapping and flow of the
        /// step 1 subview state, with DonationRecurTemplate in place of DonationTemplate.
        /// </summary>
        public StateConfiguration UpdateDonationRecurTemplateCampaignSubView
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "UpdateDonationRecurTemplateCampaignSubView",
                    LayoutCommand = "UpdateDonationRecurTemplateCampaignSubViewForm",
                    ParameterMapping = new ParameterMap("OldDonationCampaignID", "DonationCampaignID"),
                    OperatingOnTypes = new List<Type> { typeof(DonationRecurTemplate) },
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // Reads the mapped value, since ParameterMapping has already put the
                            // Old Campaign pick under DonationCampaignID.
                            var donationCampaignId = p.GetValueOr("DonationCampaignID", (Guid?)null);
                            // With no old campaign, p is returned in place of a list, so no
                            // recurring templates reach the grid, which matches step 1.
                            if (!donationCampaignId.HasValue)
                                return p;
                            // The request's query modifiers go with the lookup, and ToList fixes
                            // the rows, so the loop below updates the same objects that are
                            // returned.
                            var entities = DonationRecurTemplate.App.GetByDonationCampaignID(donationCampaignId.Value, p.GetQueryModifiers()).ToList();
                            // Skipped when the campaign has no recurring templates, which leaves
                            // an empty list for the grid.
                            foreach (var entity in entities)
                            {
                                // Each recurring template is given the page's old and new campaign
                                // IDs here. UpdateRecurTemplateCampaign requires both, and reads
                                // them from the selected row.
                                entity.ApplyDictionary(p);
                            }
                            return entities;
                        }
                        )
                };
            }
        }

        /// <summary>
        /// Step 3. It appears as the "next step" button on the step 2 form.
        /// </summary>
        public StateConfiguration UpdateDonationCampaign
        {
            get
            {
                // This state's label is the next-step button on the step 2 toolbar. Its form,
                // UpdateDonationCampaignForm, is the only step form whose toolbar also has
                // Refresh.
                return new StateConfiguration()
                {
                    Command = "UpdateDonationCampaign",
                    LayoutCommand = "UpdateDonationCampaignForm",
                    Label = LabelConfiguration.TextAndIcon("Go to next step<br />(Remember to 'Update Campaign' first)", "tw-icon-next"),
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // Opening step 3 pre-fills End Date with today's date. This matches
                            // the usual range the step 3 instructions describe. Begin Date is left
                            // empty, so the donation grid stays empty until the user enters it.
                            return new { FilterEndDate = DateTime.Now.Date.ToProperString() };
                        }
                        )
                };
            }
        }

        /// <summary>
        /// Fills the step 3 grid. Unlike the template states, it maps two parameters and filters by
        /// date range, campaign and fund. When its input is missing, it returns null rather than p.
        /// </summary>
        public StateConfiguration UpdateDonationCampaignSubView
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "UpdateDonationCampaignSubView",
                    LayoutCommand = "UpdateDonationCampaignSubViewForm",
                    OperatingOnTypes = new List<Type> { typeof(Donation) },
                    ParameterMapping = new ParameterMap { { "OldDonationCampaignID", "DonationCampaignID" }, { "OldFundID", "FundID" } },
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // Both dates are required. If either is null or empty, null is
                            // returned and the donation grid shows nothing, whatever campaign or
                            // fund is picked.
                            var filterBegin = p.GetValueOr("FilterBeginDate", (string)null);
                            // IsNullOrEmpty treats only null and the empty string as missing. Any
                            // other text, spaces included, goes on to the query unchanged.
                            if (string.IsNullOrEmpty(filterBegin))
                                return null;
                            // End Date is read only after Begin Date has passed its check. With
                            // Begin Date missing, the method has already returned.
                            var filterEnd = p.GetValueOr("FilterEndDate", (string)null);
                            if (string.IsNullOrEmpty(filterEnd))
                                return null;
                            // The column filters are added to the modifiers that came with the
                            // request, so they combine with whatever paging, sorting or toolbar
                            // filtering those already carry.
                            var qm = p.GetQueryModifiers();
                            // Mapped from OldDonationCampaignID. When it is set, the filter names
                            // its type as typeof(Guid).ToString(), which is "System.Guid", and
                            // gives its value as the Guid's default string form, with hyphens
                            // between the groups.
                            var donationCampaignID = p.GetValueOr("DonationCampaignID", (Guid?)null);
                            // The old campaign is an optional filter. Without it, every donation
                            // in the date range is listed, whatever its campaign, and all of them
                            // can then be selected for the update.
                            if (donationCampaignID.HasValue)
                                qm.AddColumnFilter(new ColumnFilter("DonationCampaignID", typeof(Guid).ToString(), donationCampaignID.Value.ToString()));

                            // Mapped from OldFundID by this state's ParameterMapping. With both a
                            // campaign and a fund set, the query carries two column filters on top
                            // of the request's own modifiers.
                            var fundID = p.GetValueOr("FundID", (Guid?)null);
                            // The old fund filter is independent of the campaign filter. Either,
                            // both or neither may narrow the list.
                            if (fundID.HasValue)
                                qm.AddColumnFilter(new ColumnFilter("FundID", typeof(Guid).ToString(), fundID.Value.ToString()));

                            // The date strings are passed on exactly as the form sent them.
                            var donations = Donation.App.GetAllByDateRange(filterBegin, filterEnd, qm).ToList();

                            // Skipped when no donation matches, so the grid receives an empty
                            // list. When rows match, every one of them gets the page values.
                            foreach (var don in donations)
                            {
                                // Copies the page's old and new campaign and fund IDs onto every
                                // donation row, for the zero-width columns that
                                // UpdateDonationCampaignAction reads.
                                don.ApplyDictionary(p);
                            }
                            // A list here, against null on the two early exits above.
                            return donations;

                        }
                        )
                };
            }
        }

        /// <summary>
        /// The final step. It passes the parameters through unchanged and only shows the closing
        /// message. It is the "next step" button on the step 3 form.
        /// </summary>
        public StateConfiguration YoureDone
        {
            get
            {
                // Labelled as the last next-step button, on the step 3 toolbar, reminding the user
                // to run Update Donations first. Its form is YoureDoneForm.
                return new StateConfiguration()
                {
                    Command = "YoureDone",
                    LayoutCommand = "YoureDoneForm",
                    Label = LabelConfiguration.TextAndIcon("Go to next step<br />(Remember to 'Update Donations' first)", "tw-icon-next"),
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // p goes back unchanged. YoureDoneForm lists no data fields, so none
                            // of these values are shown.
                            return p;
                        }
                        )
                };
            }
        }
        #endregion

        #region Actions

        /// <summary>
        /// Built by ActionLibrary.Close. The three step forms place it in their toolbars by the
        /// literal "Close", the property name, because ViewPropertyNames has no Close constant.
        /// </summary>
        public ActionConfiguration Close { get { return ActionLibrary.Close(); } }

        /// <summary>
        /// Reloads only the subview registered under the Summary property name. All three steps
        /// register their grid under that name, so on each step this reloads that step's list.
        /// </summary>
        public ActionConfiguration Refresh
        {
            get
            {
                // The command string is "REFRESH", while toolbars refer to the property name
                // through ViewPropertyNames.Refresh. Only the step 3 form's toolbar includes it,
                // so the step 1 and step 2 grids reload only through their picker changes.
                return new ActionConfiguration()
                {
                    Command = "REFRESH",
                    RefreshSubViewPropertyNames = new List<string> { ViewPropertyNames.Summary },
                    Label = LabelConfiguration.TextAndIcon("Refresh", "tw-icon-refresh"),
                };
            }
        }

        /// <summary>
        /// The write action of step 1, placed on the toolbar of the step 1 subview form. A
        /// confirmation dialog comes before the call, and CausesDataChange is set because the
        /// action writes to the template.
        /// </summary>
        public ActionConfiguration UpdateTemplateCampaign
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "UpdateTemplateCampaign",
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Confirmation = new ConfirmationConfiguration() { Title = "Update Template?", Message = "Are you sure you want to update these Donation Templates?" },
                    OperatingOnTypes = new List<Type> { typeof(DonationTemplate) },
                    Label = LabelConfiguration.TextAndIcon("Update Campaign", "tw-icon-save"),
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // Read from the selected row's zero-width DonationTemplateID column.
                            // The three checks run in order, so the first missing value names the
                            // error; a row with its ID but no campaigns stops with "Old Donation
                            // Campaign Required".
                            var donationTemplateID = p.GetValueOr("DonationTemplateID", (Guid?)null);
                            if (!donationTemplateID.HasValue)
                                throw new Exception("DonationTemplateID Required");

                            // The old campaign must be present even though only the new campaign
                            // is written. The action refuses to run unless both pickers are
                            // filled.
                            var oldCampaignID = p.GetValueOr("OldDonationCampaignID", (Guid?)null);
                            // Each exception is raised before Update is called, so a failed check
                            // writes nothing to the template.
                            if (!oldCampaignID.HasValue)
                                throw new Exception("Old Donation Campaign Required");

                            var newCampaignID = p.GetValueOr("NewDonationCampaignID", (Guid?)null);
                            // With both campaigns present, no comparison between them is made, so
                            // picking the same campaign as old and new still calls Update.
                            if (!newCampaignID.HasValue)
                                throw new Exception("New Donation Campaign Required");

                            // Only DonationCampaignID is sent, so every other field on the
                            // template is left as it is.
                            var p2 = new ParameterDictionary {
                                { "DonationCampaignID", newCampaignID.Value }
                            };

                            // Handles one template ID per call, taken from the selected row.
                            return DonationTemplate.App.Update(donationTemplateID.Value, p2);
                        }
                        )
                };
            }
        }

        /// <summary>
        /// The write action of step 2. It mirrors UpdateTemplateCampaign, but reads
        /// DonationRecurTemplateID and updates through DonationRecurTemplate.App.
        /// </summary>
        public ActionConfiguration UpdateRecurTemplateCampaign
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "UpdateRecurTemplateCampaign",
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Confirmation = new ConfirmationConfiguration() { Title = "Update Template?", Message = "Are you sure you want to update these Recurring Donation Templates?" },
                    OperatingOnTypes = new List<Type> { typeof(DonationRecurTemplate) },
                    Label = LabelConfiguration.TextAndIcon("Update Campaign", "tw-icon-save"),
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // Taken from the hidden first column of the step 2 grid, which holds
                            // DonationRecurTemplateID.
                            var donationRecurTemplateID = p.GetValueOr("DonationRecurTemplateID", (Guid?)null);
                            if (!donationRecurTemplateID.HasValue)
                                throw new Exception("DonationRecurTemplateID Required");

                            // Required although it is not written, just as in the step 1 action.
                            // The same check order gives the same messages.
                            var oldCampaignID = p.GetValueOr("OldDonationCampaignID", (Guid?)null);
                            if (!oldCampaignID.HasValue)
                                throw new Exception("Old Donation Campaign Required");

                            var newCampaignID = p.GetValueOr("NewDonationCampaignID", (Guid?)null);
                            if (!newCampaignID.HasValue)
                                throw new Exception("New Donation Campaign Required");

                            // Only the campaign is sent, so the schedule, amount and every other
                            // field of the recurring template stay as they are.
                            var p2 = new ParameterDictionary {
                                { "DonationCampaignID", newCampaignID.Value }
                            };

                            // Returns the result of the update for this one recurring template ID.
                            return DonationRecurTemplate.App.Update(donationRecurTemplateID.Value, p2);
                        }
                        )
                };
            }
        }

        /// <summary>
        /// The write action of step 3, on the donation grid. Unlike the template actions, only
        /// DonationID is required; the old and new campaign and fund values are all optional here.
        /// </summary>
        public ActionConfiguration UpdateDonationCampaignAction
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "UpdateDonationCampaignAction",
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Confirmation = new ConfirmationConfiguration() { Title = "Update Donations?", Message = "Are you sure you want to update these Donations?" },
                    OperatingOnTypes = new List<Type> { typeof(Donation) },
                    Label = LabelConfiguration.TextAndIcon("Update Donations", "tw-icon-save"),
                    Method = MethodConfiguration.LambdaMethod(
                        (p) =>
                        {
                            // Read from the zero-width DonationID column of the selected donation
                            // row.
                            var donationID = p.GetValueOr("DonationID", (Guid?)null);
                            if (!donationID.HasValue)
                                throw new Exception("DonationID Required");

                            // Campaign and fund change independently. A missing new value leaves
                            // that field on the donation untouched rather than clearing it. If
                            // neither new value is picked, Update receives an empty parameter set.
                            var p2 = new ParameterDictionary();

                            var oldCampaignID = p.GetValueOr("OldDonationCampaignID", (Guid?)null);
                            // The new campaign was copied onto the row when the grid loaded.
                            // Whether it is present decides on its own whether DonationCampaignID
                            // is written.
                            var newCampaignID = p.GetValueOr("NewDonationCampaignID", (Guid?)null);
                            // Both the campaign and the fund write go through p2, so adding a
                            // field here means adding it to p2 as well.
                            if (newCampaignID.HasValue)
                                p2.Add("DonationCampaignID", newCampaignID.Value);

                            var oldFundID = p.GetValueOr("OldFundID", (Guid?)null);
                            var newFundID = p.GetValueOr("NewFundID", (Guid?)null);
                            // For example, New Fund picked and New Campaign left empty gives p2 =
                            // { FundID: new fund }, so only the fund changes.
                            if (newFundID.HasValue)
                                p2.Add("FundID", newFundID.Value);

                            // Updates one donation per call, identified by the row's DonationID,
                            // with whatever p2 holds, possibly nothing.
                            return Donation.App.Update(donationID.Value, p2);
                        }
                        )
                };
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// A shared introduction, placed at the top of all three step forms through
        /// FieldConfiguration.TemplateField.
        /// </summary>
        [TemplateField]
        public string AllMessage
        {
            get
            {
                // This text lists three parts, A to C, which must stay in line with the three step
                // forms.
                return "<h2>How To Use This Utility (<span style='color: red'>Read First!</span>)</h2>" +
                    "<div style=\"font-size: 14px\">This utility helps you update your donation campaign for the new fiscal year. It will walk you through three things "+
                    "that may need to be updated with the new campaign: <ul><li>(A) donation forms,</li><li>(B) recurring gifts, and</li> <li>(C) donations that may have the wrong campaign.</li></ul></div>";
            }
        }

        /// <summary>
        /// Instructions shown only on the step 1 form, right after AllMessage.
        /// </summary>
        [TemplateField]
        public string DonationTemplateMessage
        {
            get
            {
                // The button name quoted here, "Update Campaign", is the label of
                // UpdateTemplateCampaign, so the text and the label must change together.
                return "<div><strong class='pink' style='font-size: 18px'>STEP 1: Update Donation Forms (i.e., Templates)</strong><br />This step allows you to update your donation forms (also known as donation templates). "+
                       "You want to make sure to update your donation forms so that all <strong class='pink'>new donations</strong> coming from your forms will be assigned to the current fiscal year campaign. "+
                       "First, select the old campaign below. If any of your forms are using the old campaign, they will be displayed. "+
                       "Next, enter the new campaign and then select the forms you wish to update. Finally, click on the \"Update Campaign\" button before proceeding to the next step.<br /><br /></div>";
            }
        }

        /// <summary>
        /// Instructions shown only on the step 2 form, right after AllMessage.
        /// </summary>
        [TemplateField]
        public string DonationRecurTemplateMessage
        {
            get
            {
                // Again refers to the "Update Campaign" label, used here by
                // UpdateRecurTemplateCampaign.
                return "<div><strong class='text-success' style='font-size: 18px'>STEP 2: Update Recurring Gifts</strong><br />This step allows you to update your recurring gifts. "+
                        "When a recurring gift is first created, each installment from that gift will be earmarked for the active campaign at the time the gift was created. "+
                        "It is up to you to update any and all recurring gifts at the beginning of each new fiscal year so that all <strong class='text-success'>subsequent installments</strong> are updated to use the campaign for the new fiscal year. "+
                        "First, select the old campaign below. If any of your recurring gifts are using the old campaign, they will be displayed. "+
                        "Next, enter the new campaign and then select the recurring gifts you wish to update. "+
                        "Finally, click on the \"Update Campaign\" button before proceeding to the next step.<br /><br /></div>";
            }
        }

        /// <summary>
        /// Instructions for the step 3 form. The "Update Donations" button they name is the label
        /// of UpdateDonationCampaignAction.
        /// </summary>
        [TemplateField]
        public string DonationMessage
        {
            get
            {
                // The instructions describe filling dates first. This matches the donation list,
                // which stays empty until both dates are given.
                return "<div><strong class='text-info' style='font-size: 18px'>STEP 3: Update Donations</strong><br />This step may or may not be necessary. You really only need to use it if you <strong class='text-info'>accidentally received donations for the wrong campaign</strong> (i.e., they were intended for this fiscal year's campaign but were accidentally earmarked for last year's campaign instead). (<strong>TIP:</strong> You may also use this tool to ensure all donations between certain dates are assigned to the correct campaign)<br />"+
                    "Here's how to use this tool: "+
                    "<ol>" +
                    "<li>Enter the dates for the donations. Usually this means entering the first date of the new fiscal year in the 'Begin Date' field and the current date (today) in the 'End Date' field.</li>" +
                    "<li>Next, select the old campaign and the new campaign.</li>" +
                    "<li>This will display a list of donations that came in <em>after the start of the new fiscal year</em> that have the old campaign listed on them. Select those donations.</li>" +
                    "<li> Finally, click on the \"Update Donations\" button to update the campaigns listed for those donations.</li>" +
                    "<li>Proceed to the next step when you are done.</li>" +
                    "</ol>" +
                    "<br /><br /></div>";
            }
        }

        /// <summary>
        /// The step 1 form. Its toolbar holds Close and the step 2 state, and its subview calls
        /// UpdateDonationTemplateCampaignSubView under the Summary property name, which Refresh
        /// targets.
        /// </summary>
        public LayoutConfiguration UpdateDonationTemplateCampaignForm
        {
            
            get
            {
                // The data-awareness entry joins into the string
                // "OldDonationCampaignID,NewDonationCampaignID", so changing either picker reloads
                // the grid. The new campaign is included because each row holds a copy of it taken
                // at load time, and the update action reads that copy; a reload keeps the copy in
                // step with the picker.
                return new FormConfiguration
                {
                    LayoutCommand = "UpdateDonationTemplateCampaignForm",
                    DataFields = new List<string> {
                        ViewPropertyNames.OldDonationCampaignID, ViewPropertyNames.NewDonationCampaignID
                    },
                    Label = LabelConfiguration.TextOnly("Donation Template Campaign Utility"),
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action(ViewPropertyNames.UpdateDonationRecurTemplateCampaign),
                    },
                    CssClass = "tw-update-donation-campaign-utility-view-wrapper",
                    Items = new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField(AllMessage),
                        FieldConfiguration.TemplateField(DonationTemplateMessage),
                        FieldConfiguration.Auto(ViewPropertyNames.OldDonationCampaignID),
                        FieldConfiguration.Auto(ViewPropertyNames.NewDonationCampaignID),
                        SubviewConfiguration.Simple("Donation Templates Using Old Campaign", typeof(DonationCampaignUtilityView), ViewPropertyNames.UpdateDonationTemplateCampaignSubView)
                            .WithPropertyName(ViewPropertyNames.Summary)
                            .WithDataAwareness(new DataAwareChangeConfiguration {
                                PropertyName = ViewPropertyNames.OldDonationCampaignID + "," + ViewPropertyNames.NewDonationCampaignID,
                                Type = DataAwareChangeTypeEnum.RefreshSubView
                            })
                            .WithMasking()
                    }
                };
            }
        }

        /// <summary>
        /// The grid form for step 1. Its LayoutCommand uses the constant that matches the subview
        /// state's LayoutCommand string, and its toolbar carries UpdateTemplateCampaign.
        /// </summary>
        public LayoutConfiguration UpdateDonationTemplateCampaignSubViewForm
        {
            
            get
            {
                // DataFields list the hidden IDs as well as Title. The grid puts
                // DonationTemplateID and both campaign IDs in zero-width columns, so the selected
                // row carries them to the action while only Title is visible.
                return new FormConfiguration
                {
                    LayoutCommand = ViewPropertyNames.UpdateDonationTemplateCampaignSubViewForm,
                    DataFields = new List<string> {
                        ViewPropertyNames.DonationCampaignID, ViewPropertyNames.OldDonationCampaignID, 
                        ViewPropertyNames.NewDonationCampaignID, ViewPropertyNames.DonationTemplateID,
                        ViewPropertyNames.Title
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action(ViewPropertyNames.UpdateTemplateCampaign),
                    },
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    CssClass = "tw-update-donation-campaign-utility-subview-wrapper",
                    Items = new List<LayoutFieldConfiguration>{
                        new GridConfiguration { ColumnSetup = new List<GridColumnConfiguration> {
                            GridColumnConfiguration.Simple(ViewPropertyNames.DonationTemplateID, 0),
                            GridColumnConfiguration.Simple(ViewPropertyNames.OldDonationCampaignID, 0),
                            GridColumnConfiguration.Simple(ViewPropertyNames.NewDonationCampaignID, 0),
                            GridColumnConfiguration.Simple(ViewPropertyNames.Title)
                        }} 
                    }
                };
            }
        }

        /// <summary>
        /// The step 2 form, built like the step 1 form. Its next-step toolbar entry is
        /// UpdateDonationCampaign, and the grid reloads when either campaign picker changes.
        /// </summary>
        public LayoutConfiguration UpdateDonationRecurTemplateCampaignForm
        {

            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "UpdateDonationRecurTemplateCampaignForm",
                    DataFields = new List<string> {
                        ViewPropertyNames.OldDonationCampaignID, ViewPropertyNames.NewDonationCampaignID
                    },
                    Label = LabelConfiguration.TextOnly("Donation Recur Template Campaign Utility"),
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action(ViewPropertyNames.UpdateDonationCampaign),
                    },
                    CssClass = "tw-update-donation-campaign-utility-view-wrapper",
                    Items = new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField(AllMessage),
                        FieldConfiguration.TemplateField(DonationRecurTemplateMessage),
                        FieldConfiguration.Auto(ViewPropertyNames.OldDonationCampaignID),
                        FieldConfiguration.Auto(ViewPropertyNames.NewDonationCampaignID),
                        SubviewConfiguration.Simple("Donation Recur Templates Using Old Campaign", typeof(DonationCampaignUtilityView), ViewPropertyNames.UpdateDonationRecurTemplateCampaignSubView)
                            .WithPropertyName(ViewPropertyNames.Summary)
                            .WithDataAwareness(new DataAwareChangeConfiguration {
                                PropertyName = ViewPropertyNames.OldDonationCampaignID + "," + ViewPropertyNames.NewDonationCampaignID,
                                Type = DataAwareChangeTypeEnum.RefreshSubView
                            })
                            .WithMasking()
                    }
                };
            }
        }

        /// <summary>
        /// The grid form for step 2, with UpdateRecurTemplateCampaign on its toolbar.
        /// </summary>
        public LayoutConfiguration UpdateDonationRecurTemplateCampaignSubViewForm
        {
            
            get
            {
                // Three zero-width columns carry DonationRecurTemplateID and both campaign IDs for
                // the action. The visible columns describe each recurring gift, including the
                // computed RecurDescription.
                return new FormConfiguration
                {
                    LayoutCommand = ViewPropertyNames.UpdateDonationRecurTemplateCampaignSubViewForm,
                    DataFields = new List<string> {
                        ViewPropertyNames.DonationCampaignID, ViewPropertyNames.OldDonationCampaignID, 
                        ViewPropertyNames.NewDonationCampaignID, ViewPropertyNames.DonationRecurTemplateID,
                        ViewPropertyNames.CalculatedNextRecurDate,
                        ViewPropertyNames.DonorProfileTitle,
                        ViewPropertyNames.ParentTitle,
                        ViewPropertyNames.StartDate,
                        ViewPropertyNames.Amount,
                        ViewPropertyNames.RecurDescription,
                        ViewPropertyNames.TotalDonated,
                        ViewPropertyNames.OfflinePayments
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action(ViewPropertyNames.UpdateRecurTemplateCampaign),
                    },
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    CssClass = "tw-update-donation-campaign-utility-subview-wrapper",
                    Items = new List<LayoutFieldConfiguration>{
                        new GridConfiguration { ColumnSetup = new List<GridColumnConfiguration> {
                            GridColumnConfiguration.Simple(ViewPropertyNames.DonationRecurTemplateID, 0),
                            GridColumnConfiguration.Simple(ViewPropertyNames.OldDonationCampaignID, 0),
                            GridColumnConfiguration.Simple(ViewPropertyNames.NewDonationCampaignID, 0),
                            GridColumnConfiguration.Simple(ViewPropertyNames.CalculatedNextRecurDate),
                            GridColumnConfiguration.Simple(ViewPropertyNames.DonorProfileTitle),
                            GridColumnConfiguration.Simple(ViewPropertyNames.ParentTitle),
                            GridColumnConfiguration.Simple(ViewPropertyNames.StartDate),
                            GridColumnConfiguration.Simple(ViewPropertyNames.Amount),
                            GridColumnConfiguration.Simple(ViewPropertyNames.RecurDescription),
                            GridColumnConfiguration.Simple(ViewPropertyNames.TotalDonated),
                            GridColumnConfiguration.Simple(ViewPropertyNames.OfflinePayments)
                        }} 
                    }
                };
            }
        }

        /// <summary>
        /// The step 3 form. Besides the campaign pickers it has old and new fund pickers and the
        /// two date fields, and its toolbar holds Close, Refresh and YoureDone.
        /// </summary>
        public LayoutConfiguration UpdateDonationCampaignForm
        {
            
            get
            {
                // All six fields are watched, so editing a date, campaign or fund reloads the
                // donation grid. The watched names join into one comma-separated string in the
                // order old campaign, new campaign, old fund, new fund, begin date, end date.
                return new FormConfiguration
                {
                    LayoutCommand = "UpdateDonationCampaignForm",
                    DataFields = new List<string> {
                        ViewPropertyNames.OldDonationCampaignID, ViewPropertyNames.NewDonationCampaignID,
                        ViewPropertyNames.OldFundID, ViewPropertyNames.NewFundID,
                        ViewPropertyNames.FilterBeginDate, ViewPropertyNames.FilterEndDate
                    },
                    Label = LabelConfiguration.TextOnly("Donation Campaign Update Utility"),
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action(ViewPropertyNames.Refresh),
                        ToolbarItemConfiguration.Action(ViewPropertyNames.YoureDone)
                    },
                    CssClass = "tw-update-donation-campaign-utility-view-wrapper",
                    Items = new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField(AllMessage),
                        FieldConfiguration.TemplateField(DonationMessage),
                        new FH( new FFH{
                            FieldConfiguration.Auto(ViewPropertyNames.FilterBeginDate),
                            FieldConfiguration.Auto(ViewPropertyNames.FilterEndDate),
                        }),
                        new FH( new FFH{
                            FieldConfiguration.Auto(ViewPropertyNames.OldDonationCampaignID),
                            FieldConfiguration.Auto(ViewPropertyNames.NewDonationCampaignID),
                        }),
                        new FH( new FFH{
                            FieldConfiguration.Auto(ViewPropertyNames.OldFundID),
                            FieldConfiguration.Auto(ViewPropertyNames.NewFundID),
                        }),
                        SubviewConfiguration.Simple("Donations Using Old Campaign", typeof(DonationCampaignUtilityView), ViewPropertyNames.UpdateDonationCampaignSubView)
                            .WithPropertyName(ViewPropertyNames.Summary)
                            .WithDataAwareness(new DataAwareChangeConfiguration {
                                PropertyName = ViewPropertyNames.OldDonationCampaignID + "," + ViewPropertyNames.NewDonationCampaignID + "," + ViewPropertyNames.OldFundID + "," + ViewPropertyNames.NewFundID + "," +  ViewPropertyNames.FilterBeginDate + "," + ViewPropertyNames.FilterEndDate,
                                Type = DataAwareChangeTypeEnum.RefreshSubView
                            })
                            .WithMasking()
                    }
                };
            }
        }

        /// <summary>
        /// The grid form for step 3, with UpdateDonationCampaignAction and a donation-type picklist
        /// on its toolbar.
        /// </summary>
        public LayoutConfiguration UpdateDonationCampaignSubViewForm
        {
            
            get
            {
                // Five zero-width columns carry DonationID and the old and new campaign and fund
                // IDs, which UpdateDonationCampaignAction reads from the selected row. The filter
                // dates are listed as data fields but have no grid column.
                return new FormConfiguration
                {
                    LayoutCommand = ViewPropertyNames.UpdateDonationCampaignSubViewForm,
                    DataFields = new List<string> {
                        ViewPropertyNames.DonationCampaignID, ViewPropertyNames.DonationCampaignTitle, ViewPropertyNames.OldDonationCampaignID, 
                        ViewPropertyNames.NewDonationCampaignID, ViewPropertyNames.OldFundID,
                        ViewPropertyNames.NewFundID, ViewPropertyNames.DonationID,
                        ViewPropertyNames.DonatedOn,ViewPropertyNames.DonationType,
                        ViewPropertyNames.Amount,ViewPropertyNames.ParentTitle,
                        ViewPropertyNames.DonorProfileTitle, ViewPropertyNames.PercentComplete,
                        ViewPropertyNames.AmountDue,ViewPropertyNames.Overdue,
                        ViewPropertyNames.FundID, ViewPropertyNames.FundTitle,
                        ViewPropertyNames.FilterBeginDate, ViewPropertyNames.FilterEndDate
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>{
                        ToolbarItemConfiguration.Action(ViewPropertyNames.UpdateDonationCampaignAction),
                        ToolbarItemConfiguration.Picklist(typeof(DonationTypePickList), ViewPropertyNames.DonationType, default(PrimitiveType),
                            "By Donation Type", 100, true, false, false, true)
                    },
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    CssClass = "tw-update-donations-subview-wrapper",
                    Items = new List<LayoutFieldConfiguration>{
                        new GridConfiguration { ColumnSetup = new List<GridColumnConfiguration> {
                            GridColumnConfiguration.Simple(ViewPropertyNames.DonationID, 0),
                            GridColumnConfiguration.Simple(ViewPropertyNames.OldDonationCampaignID, 0),
                            GridColumnConfiguration.Simple(ViewPropertyNames.NewDonationCampaignID, 0),
                            GridColumnConfiguration.Simple(ViewPropertyNames.OldFundID, 0),
                            GridColumnConfiguration.Simple(ViewPropertyNames.NewFundID, 0),
                            GridColumnConfiguration.Simple(ViewPropertyNames.DonatedOn), 
                            GridColumnConfiguration.Simple(ViewPropertyNames.DonationType), 
                            GridColumnConfiguration.Simple(ViewPropertyNames.Amount), 
                            GridColumnConfiguration.Simple(ViewPropertyNames.ParentTitle), 
                            GridColumnConfiguration.Simple(ViewPropertyNames.DonorProfileTitle), 
                            GridColumnConfiguration.Simple(ViewPropertyNames.PercentComplete), 
                            GridColumnConfiguration.Simple(ViewPropertyNames.AmountDue), 
                            GridColumnConfiguration.Simple(ViewPropertyNames.Overdue),
                            GridColumnConfiguration.Simple(ViewPropertyNames.DonationCampaignTitle), 
                            GridColumnConfiguration.Simple(ViewPropertyNames.FundTitle)
                        }} 
                    }  
                };
            }
        }

        /// <summary>
        /// The form of the YoureDone state, reached from the toolbar of step 3.
        /// </summary>
        public LayoutConfiguration YoureDoneForm
        {
            
            get
            {
                // The closing form has no data fields and no actions. It only tells the user the
                // utility is finished.
                return new FormConfiguration
                {
                    LayoutCommand = ViewPropertyNames.YoureDoneForm,
                    Label = LabelConfiguration.TextOnly("You are Done!"),
                    Items = new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField("You have finished the Donation Campaign Update Utility, you may now close this tab.")
                    }
                };
            }
        }

        #endregion Layout

        /// <summary>
        /// The names of this view's properties, states and actions, as the layouts and toolbars refer to them.
        /// </summary>
        public static class ViewPropertyNames
        {
            /// <summary>
            /// Each value equals its member's name, and layouts and toolbars use these strings, so
            /// renaming a property means renaming its constant as well. The forms
            /// UpdateDonationTemplateCampaignForm, UpdateDonationRecurTemplateCampaignForm and
            /// UpdateDonationCampaignForm and the state UpdateDonationTemplateCampaign have no
            /// constant and are named by literals.
            /// </summary>
            public const string
                Amount = "Amount",
                AmountDue = "AmountDue",
                CalculatedNextRecurDate = "CalculatedNextRecurDate",
                DonatedOn = "DonatedOn",
                DonationCampaignID = "DonationCampaignID",
                DonationCampaignTitle = "DonationCampaignTitle",
                DonationID = "DonationID",
                DonationRecurTemplateID = "DonationRecurTemplateID",
                DonationTemplateID = "DonationTemplateID",
                DonationType = "DonationType",
                DonorProfileTitle = "DonorProfileTitle",
                FilterBeginDate = "FilterBeginDate",
                FilterEndDate = "FilterEndDate",
                FundID = "FundID",
                FundTitle = "FundTitle",
                NewDonationCampaignID = "NewDonationCampaignID",
                NewFundID = "NewFundID",
                OfflinePayments = "OfflinePayments",
                OldDonationCampaignID = "OldDonationCampaignID",
                OldFundID = "OldFundID",
                Overdue = "Overdue",
                ParentTitle = "ParentTitle",
                PercentComplete = "PercentComplete",
                RecurDescription = "RecurDescription",
                Refresh = "Refresh",
                StartDate = "StartDate",
                Summary = "Summary",
                Title = "Title",
                TotalDonated = "TotalDonated",
                UpdateDonationCampaign = "UpdateDonationCampaign",
                UpdateDonationCampaignAction = "UpdateDonationCampaignAction",
                UpdateDonationCampaignSubView = "UpdateDonationCampaignSubView",
                UpdateDonationCampaignSubViewForm = "UpdateDonationCampaignSubViewForm",
                UpdateDonationRecurTemplateCampaign = "UpdateDonationRecurTemplateCampaign",
                UpdateDonationRecurTemplateCampaignSubView = "UpdateDonationRecurTemplateCampaignSubView",
                UpdateDonationRecurTemplateCampaignSubViewForm = "UpdateDonationRecurTemplateCampaignSubViewForm",
                UpdateDonationTemplateCampaignSubView = "UpdateDonationTemplateCampaignSubView",
                UpdateDonationTemplateCampaignSubViewForm = "UpdateDonationTemplateCampaignSubViewForm",
                UpdateRecurTemplateCampaign = "UpdateRecurTemplateCampaign",
                UpdateTemplateCampaign = "UpdateTemplateCampaign",
                YoureDone = "YoureDone",
                YoureDoneForm = "YoureDoneForm";
        }
    }
}
