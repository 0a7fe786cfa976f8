/*
 * Configures the staff-facing donation admin view: grid columns, initial sort, top toolbar, the
 * new and edit form layouts, and a nested finder that attaches a donation to a parent record. The
 * edit form is built from the new-form field list, or from OverrideNewFormItems when that is set.
 * The two parent-link fields are then removed, and a tab of related subviews is appended. The edit
 * form's extra data fields likewise start from the new form's extras and add audit and
 * lookup-title names. The finder's OnSelect writes the chosen parent onto a donation and saves it
 * through Donation.App.Update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationView : CrudViewBaseSimple<Donation, Donation.Full, Donation.App, tw_Donation, Guid>
    {
        /// <summary>
        /// Each entry pairs a donation property name with a number, and a new list is built on
        /// every read. The helper properties EditorViewType, MapParentIDToOnEdit and
        /// EditParentCommand sit here with 0, next to the ID columns. EditParentDynamic reads those
        /// same names from the row.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return
                    new FastColumnList()
                    {
                        { "DonationID", 0 },
                        { "DonorProfileTitle", 120 },
                        { "DonorProfileID", 0 },
                        { "SolicitorPersonTitle", 120 },
                        { "SolicitorPersonID", 0 },
                        { "FundTitle", 120 },
                        { "FundID", 0 },
                        { "DonationAppealTitle", 120 },
                        { "DonationAppealID", 0 },
                        { "DonationCampaignTitle", 120 },
                        { "DonationCampaignID", 0 },
                        { "DonationType", 120 },
                        { "ParentID", 0 },
                        { "ParentTitle", 200 },
                        { "EditorViewType", 0 },
                        { "MapParentIDToOnEdit", 0 },
                        { "EditParentCommand", 0 },
                        { "ParentSystemClassID", 0 },
                        { "ParentSystemClassTitle", 100 },
                        { "DonatedOn", 120 },
                        { "Amount", 120 },
                        { "Note", 120 },
                        { "InHonorOf", 120 },
                        { "InMemoryOf", 120 }
                    };
            }
        }

        public override string GridLabelText { get { return "Donations"; } }

        /// <summary>
        /// Rows start ordered A to Z by DonationTemplateTitle. That name is one of the extra data
        /// fields added in EditFormAdditionalDataFields.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = "DonationTemplateTitle",
                    Direction = SortDirection.Ascending
                };
            }
        }

        /// <summary>
        /// Takes the base toolbar, drops the item keyed "New" and then calls Cleanup, so the grid
        /// offers no New button. Donations can still be created through the new-form layout defined
        /// below.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();
            toolbar.RemoveBy("New").Cleanup();
            return toolbar;
        }

        /// <summary>
        /// Reuses the Edit state and retargets it so the editor opened depends on the selected row.
        /// The view name comes from the row's EditorViewType. The row's ParentID is passed as the
        /// parameter named by MapParentIDToOnEdit. The command comes from EditParentCommand. All
        /// four of these properties are listed in GridColumns.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var state = Edit;
                state.Command = "EDITPARENTDYNAMIC";
                state.GetViewNameFromPropertyName = "EditorViewType";
                state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                state.GetCommandFromPropertyName = "EditParentCommand";
                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return state;
            }
        }

        public override string EditFormTitle { get { return "Edit Donation"; } }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Because the edit layout starts from NewFormFields, a field added to the new form
                // also shows up here unless it is removed below.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // ParentID and ParentSystemClassID are taken off the edit layout only. They are
                // still loaded, because EditFormAdditionalDataFields adds both names.
                items.RemoveBy("ParentID");
                items.RemoveBy("ParentSystemClassID");
                // The appended tab holds Notes, Tags and Tasks. These use FORPARENT and map this
                // donation's DonationID to ParentID and its SystemClassID to ParentSystemClassID.
                // It also holds pledge logs and recurring schedules, which use FORDONATION with no
                // map. Last comes the tab from GetModifiableTab keyed on DonationID.
                items.Add(
                    new TabConfiguration()
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT").WithMap("DonationID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Tags", typeof(TagJoinView), "FORPARENT").WithMap("DonationID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Tasks", typeof(TaskView), "FORPARENT").WithMap("DonationID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Donation Pledge Logs", typeof(DonationPledgeLogView), "FORDONATION"),
                            SubviewConfiguration.SimpleAsFit("Donation Recur Template Schedules", typeof(DonationRecurTemplateScheduleView), "FORDONATION"),
                            GetModifiableTab("DonationID")
                        }
                    }
                );
                return items;
            }
        }

        /// <summary>
        /// Copies the new-form extras and appends each audit, parent and lookup-title name only if
        /// it is not already present, so the result has no duplicates. Order is the new-form extras
        /// first, then the names in the order written. With the extras defined in this class, 3
        /// names plus 23 added gives 26 entries: DonationID, ParentView, SystemClassID, Created,
        /// CreatedBy and so on.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var baseAdditionalFields = NewFormAdditionalDataFields;
                var fields = baseAdditionalFields.ToList();
                if (!fields.Contains("Created")) { fields.Add("Created"); }
                if (!fields.Contains("CreatedBy")) { fields.Add("CreatedBy"); }
                if (!fields.Contains("Modified")) { fields.Add("Modified"); }
                if (!fields.Contains("ModifiedBy")) { fields.Add("ModifiedBy"); }
                if (!fields.Contains("ParentID")) { fields.Add("ParentID"); }
                if (!fields.Contains("ParentSystemClassID")) { fields.Add("ParentSystemClassID"); }
                if (!fields.Contains("ParentTitle")) { fields.Add("ParentTitle"); }
                if (!fields.Contains("ParentSystemClassTitle")) { fields.Add("ParentSystemClassTitle"); }
                if (!fields.Contains("DonationTemplateTitle")) { fields.Add("DonationTemplateTitle"); }
                if (!fields.Contains("DonorProfileTitle")) { fields.Add("DonorProfileTitle"); }
                if (!fields.Contains("DonationCampaignTitle")) { fields.Add("DonationCampaignTitle"); }
                if (!fields.Contains("FundTitle")) { fields.Add("FundTitle"); }
                if (!fields.Contains("DonationAppealTitle")) { fields.Add("DonationAppealTitle"); }
                if (!fields.Contains("SolicitorPersonTitle")) { fields.Add("SolicitorPersonTitle"); }
                if (!fields.Contains("InitialThankYouTitle")) { fields.Add("InitialThankYouTitle"); }
                if (!fields.Contains("YearEndThankYouTitle")) { fields.Add("YearEndThankYouTitle"); }
                if (!fields.Contains("PledgeCompleteThankYouTitle")) { fields.Add("PledgeCompleteThankYouTitle"); }
                if (!fields.Contains("MetaDataGroupTitle")) { fields.Add("MetaDataGroupTitle"); }
                if (!fields.Contains("InvoiceTitle")) { fields.Add("InvoiceTitle"); }
                if (!fields.Contains("DonationTemplateGivingLevelTitle")) { fields.Add("DonationTemplateGivingLevelTitle"); }
                if (!fields.Contains("DonationRecurTemplateTitle")) { fields.Add("DonationRecurTemplateTitle"); }

                if (!fields.Contains("MatchingGiftDonationTitle")) { fields.Add("MatchingGiftDonationTitle"); }
                if (!fields.Contains("RecurringGiftThankYouTitle")) { fields.Add("RecurringGiftThankYouTitle"); }
                baseAdditionalFields = fields.ToArray();

                return baseAdditionalFields;
            }
        }

        #region NewLayout Configurations
        public override string NewFormTitle { get { return "Add Donation"; } }
        /// <summary>
        /// Builds a fresh list on every read, with one auto-configured field per Donation property.
        /// Using nameof turns a renamed or removed property into a compile error instead of a
        /// silently broken field name.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(Donation.DonationTemplateID)),
                    FieldConfiguration.Auto(nameof(Donation.DonationType)),
                    FieldConfiguration.Auto(nameof(Donation.ParentID)),
                    FieldConfiguration.Auto(nameof(Donation.ParentSystemClassID)),
                    FieldConfiguration.Auto(nameof(Donation.DonorProfileID)),
                    FieldConfiguration.Auto(nameof(Donation.DonationCampaignID)),
                    FieldConfiguration.Auto(nameof(Donation.FundID)),
                    FieldConfiguration.Auto(nameof(Donation.DonationAppealID)),
                    FieldConfiguration.Auto(nameof(Donation.SolicitorPersonID)),
                    FieldConfiguration.Auto(nameof(Donation.DonatedOn)),
                    FieldConfiguration.Auto(nameof(Donation.Amount)),
                    FieldConfiguration.Auto(nameof(Donation.Note)),
                    FieldConfiguration.Auto(nameof(Donation.DonorsNote)),
                    FieldConfiguration.Auto(nameof(Donation.PersonalizedNote)),
                    FieldConfiguration.Auto(nameof(Donation.GivingName)),
                    FieldConfiguration.Auto(nameof(Donation.SendInitialThankYou)),
                    FieldConfiguration.Auto(nameof(Donation.InitialThankYouID)),
                    FieldConfiguration.Auto(nameof(Donation.SendYearEndThankYou)),
                    FieldConfiguration.Auto(nameof(Donation.YearEndThankYouID)),
                    FieldConfiguration.Auto(nameof(Donation.SendPledgeCompleteThankYou)),
                    FieldConfiguration.Auto(nameof(Donation.PledgeCompleteThankYouID)),
                    FieldConfiguration.Auto(nameof(Donation.InHonorOf)),
                    FieldConfiguration.Auto(nameof(Donation.InMemoryOf)),
                    FieldConfiguration.Auto(nameof(Donation.MetaDataGroupID)),
                    FieldConfiguration.Auto(nameof(Donation.InvoiceID)),
                    FieldConfiguration.Auto(nameof(Donation.InKind)),
                    FieldConfiguration.Auto(nameof(Donation.DonationTemplateGivingLevelID)),
                    FieldConfiguration.Auto(nameof(Donation.Renewable)),
                    FieldConfiguration.Auto(nameof(Donation.RenewedFromDonationID)),
                    FieldConfiguration.Auto(nameof(Donation.DonationRecurTemplateID)),
                    FieldConfiguration.Auto(nameof(Donation.TransactionId)),
                    FieldConfiguration.Auto(nameof(Donation.Anonymous)),
                    FieldConfiguration.Auto(nameof(Donation.GiftMatchingName)),
                    FieldConfiguration.Auto(nameof(Donation.MatchingGiftDonationID)),
                    FieldConfiguration.Auto(nameof(Donation.SendRecurringGiftThankYou)),
                    FieldConfiguration.Auto(nameof(Donation.RecurringGiftThankYouID)),
                    FieldConfiguration.Auto(nameof(Donation.DaysOfMonth)),
                    FieldConfiguration.Auto(nameof(Donation.PledgeEveryCount)),
                    FieldConfiguration.Auto(nameof(Donation.PledgeEveryInterval)),
                    FieldConfiguration.Auto(nameof(Donation.PledgeForCount)),
                    FieldConfiguration.Auto(nameof(Donation.PledgeForInterval)),
                    FieldConfiguration.Auto(nameof(Donation.InKindDescription)),
                    FieldConfiguration.Auto(nameof(Donation.InKindPerceivedValue)),
                    FieldConfiguration.Auto(nameof(Donation.InKindFairMarketValue)),
                    FieldConfiguration.Auto(nameof(Donation.OnlinePaymentType)),
                    FieldConfiguration.Auto(nameof(Donation.eCheckNameOnAccount)),
                    FieldConfiguration.Auto(nameof(Donation.eCheckTypeOfAccount)),
                    FieldConfiguration.Auto(nameof(Donation.CreditCardNameOnCard)),
                    FieldConfiguration.Auto(nameof(Donation.CreditCardLastFour)),
                    FieldConfiguration.Auto(nameof(Donation.ValueReceived)),
                    FieldConfiguration.Auto(nameof(Donation.ValueReceivedDate)),
                    FieldConfiguration.Auto(nameof(Donation.ValueReceivedDescription)),
                    FieldConfiguration.Auto(nameof(Donation.TrackingData))
                };
            }
        }
        /// <summary>
        /// These three names seed EditFormAdditionalDataFields, so any name added here also reaches
        /// the edit form.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new[] { "DonationID", "ParentView", "SystemClassID" }; } }
        #endregion        

        /// <summary>
        /// Finder used to attach an existing donation to a parent record. Its pick-list creator and
        /// its OperatingOnTypes both target Donation.
        /// </summary>
        public class ParentFinderView : ParentFinderView<Donation, Donation>
        {
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get
                    {
                        return typeof(Donation);
                    }
                }
            }

            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // Donation.App.New builds the donation from the incoming parameters. The parent ID
                // and parent class passed to OnSelect are then set over it. The key comes from the
                // "PrimaryKeyID" parameter and falls back to Guid.Empty when that parameter is
                // absent.
                var t = Donation.App.New(Parameters);
                t.ParentID = ParentID;
                t.ParentSystemClassID = ParentSystemClassID;
                t.DonationID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);

                // The validation results from Update are returned as they are, so the caller sees
                // any rule failures from the save.
                return Donation.App.Update(t);
            }

            public override List<Type> OperatingOnTypes => new List<Type>() { typeof(Donation) };
        }
    }
}
