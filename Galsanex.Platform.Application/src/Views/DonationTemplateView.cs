/*
 * Configures the admin create, read, update and delete screens for donation template records.
 * Attributed properties describe each stored or displayed column, and the overrides near the end
 * supply the grid columns, form titles and the field lists sent with each record. AdjustNewForm
 * replaces the new form's items with labelled field sets, and AdjustEditForm reuses that adjusted
 * new form, then adds a tab of related subviews and an embed-code block at the top. Six regions
 * repeat one pattern to list donation templates under a related record: a grid state, a grid form
 * that routes New, Edit and Delete to scoped states, and those scoped states with their forms. The
 * states and forms refer to each other by matching Command and LayoutCommand strings and by
 * nameof, so renaming a property or command must be done on both sides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Linq;
using System.Dynamic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib.Linq;
using SortDirection = Galsanex.Common.Lib.Linq.SortDirection;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
	#region DonationTemplateView

	/// <summary>
	/// The last type argument, Guid, is the same type as DonationTemplateID, the property marked
	/// PrimaryKey below. The other type arguments are passed through to the base unchanged.
	/// </summary>
	public class DonationTemplateView : CrudViewBaseSimple<DonationTemplate, DonationTemplate.Full, DonationTemplate.App, Data.tw_DonationTemplate, Guid>
	{
		/// <summary>
		/// Builds the edit form from the adjusted new form, so the edit and new screens show the
		/// same grouped fields. Any items the incoming layout already had are thrown away. A tab of
		/// related subviews is then appended, and a block with a test link and embed code is put in
		/// front of everything else.
		/// </summary>
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			// Takes the new form after its adjustment, so the grouping set up in AdjustNewForm
			// carries over. Only the Items list is copied across; every other setting of the
			// incoming layout is kept.
			LayoutConfiguration innerForm = RunAdjustment(NewForm);
			layout.Items = innerForm.Items;

			// fields and layout.Items are the same list object, so the Add below changes the
			// layout that is returned.
			List<LayoutFieldConfiguration> fields = layout.Items;

			// The Alerts subview maps DonationTemplateID to ParentID and SystemClassID to
			// ParentSystemClassID. AdjustEditFormDataFields adds SystemClassID to the edit data so
			// that this second pair has a value to read. The last entry is the tab produced by
			// GetModifiableTab for the DonationTemplateID key.
			fields.Add(
					new TabConfiguration() 
					{
						Items = new List<LayoutFieldConfiguration>
						{
							SubviewConfiguration.SimpleAsFit("Alerts", typeof(AlertView), "FORPARENT").WithMap("DonationTemplateID", "ParentID", "SystemClassID", "ParentSystemClassID"),
							SubviewConfiguration.SimpleAsFit("Donation Template Giving Levels", typeof(DonationTemplateGivingLevelView), "FORDONATIONTEMPLATE"),
							SubviewConfiguration.SimpleAsFit("Donations", typeof(DonationView), "FORDONATIONTEMPLATE"),
							SubviewConfiguration.SimpleAsFit("Donation Recur Templates", typeof(DonationRecurTemplateView), "FORDONATIONTEMPLATE"),
							GetModifiableTab("DonationTemplateID"),
						},
					}
				);

			// The AdminUrl client setting is the base for both links built below. When it is
			// non-empty, every occurrence of "/admin/" is removed, not only a trailing one. For a
			// value that ends in "/admin/", the suffix is dropped, and "{0}/forms/..." then joins
			// it with a single slash. When the setting is null or empty it is left as is,
			// string.Format writes nothing for it, and the links start at "/forms/".
			var adminUrl = ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.AdminUrl>.GetValue();
			if (!string.IsNullOrEmpty(adminUrl))
				adminUrl = adminUrl.Replace("/admin/", "");

			// The iframe markup is HTML-encoded, so the page shows it as copyable text inside the
			// code element instead of rendering a live frame. "{{Title}}" is passed as a format
			// argument rather than written into the format string. Its braces therefore reach the
			// output unchanged and stay as a template placeholder, the same one EditFormTitle
			// uses.
			var iframeCode = HttpUtility.HtmlEncode(string.Format("<iframe id=\"jalmevo-embedded-form\" class=\"jalmevo-iframe\" src=\"{0}/forms/embed/donation/{1}\" width=\"560\" height=\"2500\" frameborder=\"0\" scrolling=\"no\"></iframe>", adminUrl, "{{Title}}"));
			// Unlike the iframe, this outer markup is not encoded, so its paragraph, link and
			// styling render as HTML. Argument {0} is the trimmed admin URL, {1} is the literal
			// "{{Title}}" placeholder, and {2} is the encoded iframe text from the line above.
			var instructions = string.Format("<p style='float: left; width: 100%; margin-bottom: 10px; font-size: 14px;'><strong>Click here to test the form: </strong><a href='{0}/forms/donation/{1}' target='_blank'>Test Form</a></p><p>Embed code for embedding on your website (<em><span style='color: red'>WARNING</span>: Do not simply embed as is, have your webmaster tweak the iframe until it looks good and correct on your site</em>):<br /><code>{2}</code></p>", adminUrl, "{{Title}}", iframeCode);
			// Inserted at index 0 after the tab was appended, so the instructions come first and
			// the subview tab stays last.
			layout.Items.InsertAt(0, FieldConfiguration.TemplateField(instructions));

			return layout;
		}

        /// <summary>
        /// Adds SystemClassID to the data fields loaded for the edit form by calling AddTo, and
        /// returns AddTo's result. The Alerts subview map in AdjustEditForm and in EditFormFields
        /// reads this value.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("SystemClassID");
        }


		/// <summary>
		/// Replaces the incoming layout's items outright with grouped field sets, so the flat
		/// NewFormFields list does not shape this form. innerForm is only another name for layout,
		/// so the returned object is the one that was passed in. Field names here are string
		/// literals, not nameof, so renaming a property will not cause a compile error here.
		/// </summary>
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{			
			LayoutConfiguration innerForm = layout;
			
			innerForm.Items = new List<LayoutFieldConfiguration>
			{
          		FieldConfiguration.Auto("Title"),
				FieldConfiguration.Auto("Description"),
				FieldConfiguration.Auto("MetaDataGroupID"),

				new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Campaign, Appeal, and Fund"),
					Items = new List<LayoutFieldConfiguration>
					{
						new FFH()
						{
							// Campaign, fund and appeal sit in one FFH row. All three are the
							// optional default pickers declared in the Generic Base region.
							FieldConfiguration.Auto("DonationCampaignID"),
							FieldConfiguration.Auto("FundID"),
							FieldConfiguration.Auto("DonationAppealID"),
						},
					},
				},

				new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Success Page Messages"),
					Items = new List<LayoutFieldConfiguration>
					{
						new FFH()
						{
							// The four success-template pickers are laid out as two FFH rows of
							// two fields each.
							FieldConfiguration.Auto("OneTimeGiftSuccessTemplateID"),
							FieldConfiguration.Auto("PledgeSuccessTemplateID"),
						},

						new FFH()
						{
							FieldConfiguration.Auto("RecurGiftSuccessTemplateID"),
							FieldConfiguration.Auto("PaymentMadeAgainstPledgeSuccessTemplateID"),
						},
					},
				},

				new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Confirmation Emails"),
					Items = new List<LayoutFieldConfiguration>
					{
						new FFH()
						{
							// This field is alone in its FFH. The Bootstrap column class col-sm-6
							// gives it half the row width at small screen sizes and up, matching
							// the paired fields in the two rows below.
							FieldConfiguration.Auto("OneTimeGiftConfirmationEmailTemplateID").WithCssClass("col-sm-6"),
						},

						new FFH()
						{
							FieldConfiguration.Auto("PledgeCreatedConfirmationEmailTemplateID"),
							FieldConfiguration.Auto("PledgePaymentMadeConfirmationEmailTemplateID"),
						},

						new FFH()
						{
							FieldConfiguration.Auto("RecurGiftCreatedConfirmationEmailTemplateID"),
							FieldConfiguration.Auto("RecurGiftPaymentMadeConfirmationEmailTemplateID"),
						},
					},
				},

				
			};

			return layout;
		}



        /// <summary>
        /// Marked DataField, so it travels with the record data that AdjustEditFormDataFields and
        /// NewFormAdditionalDataFields request. The getter creates a new DonationTemplate on every
        /// read and returns its GetSystemClassId result.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get { return new Galsanex.Platform.Application.DonationTemplate().GetSystemClassId(); }
            // The empty setter ignores any incoming value, so a posted SystemClassID cannot change
            // what the getter returns.
            set { }
		}




		#region Generic Base



		/// <summary>
		/// Key of the record. A new record gets a fresh Guid through NewValue, and Hidden plus
		/// Disabled keep the key off the editable fields. AlertView's ParentID and GetModifiableTab
		/// both use this value.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Donation Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid DonationTemplateID { get; set; }

		/// <summary>
		/// Required, unique, at most 100 characters, and an empty string on a new record. Besides
		/// its own field, Title fills the "{{Title}}" placeholders in the embed code, the edit-form
		/// title and the info headers. It is also the default grid sort key.
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		[UniqueValue]
		public virtual string Title { get; set; }

		/// <summary>
		/// Optional long text shown as a text area. It is searchable and appears in the grid at
		/// width 120.
		/// </summary>
		[NiceName("Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		public virtual string Description { get; set; }

		/// <summary>
		/// Nullable link to a DonationCampaign. The ForeignKey attribute names Title on the
		/// campaign and DonationCampaignTitle here as the display companion. Null means no campaign
		/// is pre-selected, as the help text says. ForDonationCampaign and its related states list
		/// templates by this value.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationCampaign.DonationCampaignPickList), Mode = PicklistMode.AutoComplete)]
		[ForeignKey(typeof(DonationCampaign), "Title", "DonationCampaignTitle", "Donation Campaign")]
		[NiceName("Default Campaign", "This is the default, pre-selected campaign that will auto-fill in any form that uses the current donation template. For internal donation forms that use this template, this means that when an administrator enters a new donation, the donation campaign will default to the campaign chosen here. However, an administrator can change the campaign at the time they are filling out the internal form. For donations made on any public forms that use this template, this means that the donation a donor submits will be earmarked for the campaign you select here (unless you let the user select the campaign on their own). Note: You may leave this empty if you don't want a campaign pre-selected by default.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? DonationCampaignID { get; set; }

		/// <summary>
		/// Display-only companion that carries the linked campaign's Title. It is not part of
		/// NewFormFields; EditFormAdditionalDataFields adds it to the edit data, and the grid shows
		/// it while DonationCampaignID gets a zero-width column.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Donation Campaign")]
		public string DonationCampaignTitle { get; set; }

		/// <summary>
		/// Nullable link to a Fund, with FundTitle named as its display companion. Null leaves no
		/// fund pre-selected. ForFund lists templates through GetByFundID using this value.
		/// </summary>
		[PicklistField(PicklistName = typeof(Fund.FundPickList), Mode = PicklistMode.AutoComplete)]
		[ForeignKey(typeof(Fund), "Title", "FundTitle", "Fund")]
		[NiceName("Default Fund", "This is the default, pre-selected fund that will auto-fill in any form that uses the current donation template. For internal donation forms that use this template, this means that when an administrator enters a new donation, the donation fund will default to the fund chosen here. However, an administrator can change the fund at the time they are filling out the internal form. For donations made on any public forms that use this template, this means that the donation a donor submits will be earmarked for the fund you select here (unless you let the user select the fund on their own). Note: You may leave this empty if you don't want a fund pre-selected by default.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? FundID { get; set; }

		/// <summary>
		/// Carries the linked fund's Title for display. It is added to the edit data by
		/// EditFormAdditionalDataFields, and ForFundForm removes its column from the scoped grid.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Fund")]
		public string FundTitle { get; set; }

		/// <summary>
		/// Nullable link to a DonationAppeal, with DonationAppealTitle named as its display
		/// companion. ForDonationAppeal matches parent records on this property.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationAppeal.DonationAppealPickList), Mode = PicklistMode.AutoComplete)]
		[ForeignKey(typeof(DonationAppeal), "Title", "DonationAppealTitle", "Donation Appeal")]
		[NiceName("Default Appeal", "This is the default, pre-selected appeal that will auto-fill in any form that uses the current donation template. For internal donation forms that use this template, this means that when an administrator enters a new donation, the donation appeal will default to the apeal chosen here. However, an administrator can change the appeal at the time they are filling out the internal form. For donations made on any public forms that use this template, this means that the donation a donor submits will be earmarked as originating from the appeal you select here (unless you let the user select the appeal on their own). Note: You may leave this empty if you don't want an appeal pre-selected by default.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? DonationAppealID { get; set; }

		/// <summary>
		/// Display companion for DonationAppealID. ForDonationAppealForm drops it from the scoped
		/// grid.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Donation Appeal")]
		public string DonationAppealTitle { get; set; }

		/// <summary>
		/// The first of four success-template pickers that share DonationsTemplatePickList and
		/// return Template.TemplateID from the finder. They differ only in the property name used
		/// as the key of FinderEditMapJSON, which pairs that property with TemplateID. This is the
		/// only success template that ForTemplate matches on.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationsTemplatePickList), Mode = PicklistMode.AutoComplete, FinderEditReturnPropertyName = nameof(Template.TemplateID), FinderNewReturnPropertyName = nameof(Template.TemplateID), FinderEditMapJSON = "{ \"OneTimeGiftSuccessTemplateID\": \"TemplateID\" }")]
		[ForeignKey(typeof(Template), nameof(Template.Title), nameof(OneTimeGiftSuccessTemplateTitle), "One Time Gift Success Template")]
		[NiceName("One Time Gift Success Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? OneTimeGiftSuccessTemplateID { get; set; }

		/// <summary>
		/// Carries the Title of the template chosen in OneTimeGiftSuccessTemplateID, as named in
		/// that property's ForeignKey attribute.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("One Time Gift Success Template")]
		public string OneTimeGiftSuccessTemplateTitle { get; set; }

		/// <summary>
		/// Same picker setup as OneTimeGiftSuccessTemplateID. The map key here is
		/// PledgeSuccessTemplateID.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationsTemplatePickList), Mode = PicklistMode.AutoComplete, FinderEditReturnPropertyName = nameof(Template.TemplateID), FinderNewReturnPropertyName = nameof(Template.TemplateID), FinderEditMapJSON = "{ \"PledgeSuccessTemplateID\": \"TemplateID\" }")]
		[ForeignKey(typeof(Template), nameof(Template.Title), nameof(PledgeSuccessTemplateTitle), "Pledge Success Template")]
		[NiceName("Pledge Success Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? PledgeSuccessTemplateID { get; set; }

		/// <summary>
		/// Display companion for PledgeSuccessTemplateID, shown in the grid and added to the edit
		/// data.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Pledge Success Template")]
		public string PledgeSuccessTemplateTitle { get; set; }

		/// <summary>
		/// Same picker setup, with RecurGiftSuccessTemplateID as the map key.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationsTemplatePickList), Mode = PicklistMode.AutoComplete, FinderEditReturnPropertyName = nameof(Template.TemplateID), FinderNewReturnPropertyName = nameof(Template.TemplateID), FinderEditMapJSON = "{ \"RecurGiftSuccessTemplateID\": \"TemplateID\" }")]
		[ForeignKey(typeof(Template), nameof(Template.Title), nameof(RecurGiftSuccessTemplateTitle), "Recur Gift Success Template")]
		[NiceName("Recur Gift Success Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? RecurGiftSuccessTemplateID { get; set; }

		/// <summary>
		/// Display companion for RecurGiftSuccessTemplateID.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Recur Gift Success Template")]
		public string RecurGiftSuccessTemplateTitle { get; set; }

		/// <summary>
		/// Same picker setup, with PaymentMadeAgainstPledgeSuccessTemplateID as the map key.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationsTemplatePickList), Mode = PicklistMode.AutoComplete, FinderEditReturnPropertyName = nameof(Template.TemplateID), FinderNewReturnPropertyName = nameof(Template.TemplateID), FinderEditMapJSON = "{ \"PaymentMadeAgainstPledgeSuccessTemplateID\": \"TemplateID\" }")]
		[ForeignKey(typeof(Template), nameof(Template.Title), nameof(PaymentMadeAgainstPledgeSuccessTemplateTitle), "Payment Made Against Pledge Success Template")]
		[NiceName("Payment Made Against Pledge Success Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? PaymentMadeAgainstPledgeSuccessTemplateID { get; set; }

		/// <summary>
		/// Display companion for PaymentMadeAgainstPledgeSuccessTemplateID.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Payment Made Against Pledge Success Template")]
		public string PaymentMadeAgainstPledgeSuccessTemplateTitle { get; set; }

		/// <summary>
		/// The first of five confirmation-email pickers that share
		/// DonationConfirmationEmailsPickList and return
		/// ConfirmationEmailTemplate.ConfirmationEmailTemplateID. Unlike the success-template
		/// pickers, these also set FinderNewCommand to "NEWFORDONATIONTEMPLATE" for creating a
		/// template from the finder. This is the only confirmation field that
		/// ForConfirmationEmailTemplate matches on.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), Mode = PicklistMode.AutoComplete, FinderEditReturnPropertyName = nameof(ConfirmationEmailTemplate.ConfirmationEmailTemplateID), FinderNewReturnPropertyName = nameof(ConfirmationEmailTemplate.ConfirmationEmailTemplateID), FinderEditMapJSON = "{ \"OneTimeGiftConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }", FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
		[ForeignKey(typeof(ConfirmationEmailTemplate), nameof(ConfirmationEmailTemplate.Title), nameof(OneTimeGiftConfirmationEmailTemplateTitle), "One Time Gift Confirmation Email Template")]
		[NiceName("One Time Gift Confirmation Email Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? OneTimeGiftConfirmationEmailTemplateID { get; set; }

		/// <summary>
		/// Carries the Title of the confirmation email template chosen above.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("One Time Gift Confirmation Email Template")]
		public string OneTimeGiftConfirmationEmailTemplateTitle { get; set; }

		/// <summary>
		/// Same picker setup as the one-time gift confirmation field. The map key here is
		/// PledgeCreatedConfirmationEmailTemplateID.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), Mode = PicklistMode.AutoComplete, FinderEditReturnPropertyName = nameof(ConfirmationEmailTemplate.ConfirmationEmailTemplateID), FinderNewReturnPropertyName = nameof(ConfirmationEmailTemplate.ConfirmationEmailTemplateID), FinderEditMapJSON = "{ \"PledgeCreatedConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }", FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
		[ForeignKey(typeof(ConfirmationEmailTemplate), nameof(ConfirmationEmailTemplate.Title), nameof(PledgeCreatedConfirmationEmailTemplateTitle), "Pledge Created Confirmation Email Template")]
		[NiceName("Pledge Created Confirmation Email Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? PledgeCreatedConfirmationEmailTemplateID { get; set; }

		/// <summary>
		/// Display companion for PledgeCreatedConfirmationEmailTemplateID.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Pledge Created Confirmation Email Template")]
		public string PledgeCreatedConfirmationEmailTemplateTitle { get; set; }

		/// <summary>
		/// Same picker setup, with PledgePaymentMadeConfirmationEmailTemplateID as the map key.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), Mode = PicklistMode.AutoComplete, FinderEditReturnPropertyName = nameof(ConfirmationEmailTemplate.ConfirmationEmailTemplateID), FinderNewReturnPropertyName = nameof(ConfirmationEmailTemplate.ConfirmationEmailTemplateID), FinderEditMapJSON = "{ \"PledgePaymentMadeConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }", FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
		[ForeignKey(typeof(ConfirmationEmailTemplate), nameof(ConfirmationEmailTemplate.Title), nameof(PledgePaymentMadeConfirmationEmailTemplateTitle), "Pledge Payment Made Confirmation Email Template")]
		[NiceName("Pledge Payment Made Confirmation Email Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? PledgePaymentMadeConfirmationEmailTemplateID { get; set; }

		/// <summary>
		/// Display companion for PledgePaymentMadeConfirmationEmailTemplateID.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Pledge Payment Made Confirmation Email Template")]
		public string PledgePaymentMadeConfirmationEmailTemplateTitle { get; set; }

		/// <summary>
		/// Same picker setup, with RecurGiftCreatedConfirmationEmailTemplateID as the map key.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), Mode = PicklistMode.AutoComplete, FinderEditReturnPropertyName = nameof(ConfirmationEmailTemplate.ConfirmationEmailTemplateID), FinderNewReturnPropertyName = nameof(ConfirmationEmailTemplate.ConfirmationEmailTemplateID), FinderEditMapJSON = "{ \"RecurGiftCreatedConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }", FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
		[ForeignKey(typeof(ConfirmationEmailTemplate), nameof(ConfirmationEmailTemplate.Title), nameof(RecurGiftCreatedConfirmationEmailTemplateTitle), "Recur Gift Created Confirmation Email Template")]
		[NiceName("Recur Gift Created Confirmation Email Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? RecurGiftCreatedConfirmationEmailTemplateID { get; set; }

		/// <summary>
		/// Display companion for RecurGiftCreatedConfirmationEmailTemplateID.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Recur Gift Created Confirmation Email Template")]
		public string RecurGiftCreatedConfirmationEmailTemplateTitle { get; set; }

		/// <summary>
		/// Same picker setup, with RecurGiftPaymentMadeConfirmationEmailTemplateID as the map key.
		/// </summary>
		[PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), Mode = PicklistMode.AutoComplete, FinderEditReturnPropertyName = nameof(ConfirmationEmailTemplate.ConfirmationEmailTemplateID), FinderNewReturnPropertyName = nameof(ConfirmationEmailTemplate.ConfirmationEmailTemplateID), FinderEditMapJSON = "{ \"RecurGiftPaymentMadeConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }", FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
		[ForeignKey(typeof(ConfirmationEmailTemplate), nameof(ConfirmationEmailTemplate.Title), nameof(RecurGiftPaymentMadeConfirmationEmailTemplateTitle), "Recur Gift Payment Made Confirmation Email Template")]
		[NiceName("Recur Gift Payment Made Confirmation Email Template")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? RecurGiftPaymentMadeConfirmationEmailTemplateID { get; set; }

		/// <summary>
		/// Display companion for RecurGiftPaymentMadeConfirmationEmailTemplateID.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Recur Gift Payment Made Confirmation Email Template")]
		public string RecurGiftPaymentMadeConfirmationEmailTemplateTitle { get; set; }

		/// <summary>
		/// Nullable link to a MetaDataGroup, labelled "Custom Form" in the UI. AdjustNewForm places
		/// it third, right after Description, and ForMetaDataGroup matches parent records on it.
		/// </summary>
		[PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.AutoComplete)]
		[ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
		[NiceName("Custom Form", "Customize your donation form by adding your own custom fields to the form. These will act as additional donation form questions when users fill out your donation form.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? MetaDataGroupID { get; set; }

		/// <summary>
		/// Display companion for MetaDataGroupID, labelled "Custom Form".
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Custom Form")]
		public string MetaDataGroupTitle { get; set; }

		/// <summary>
		/// Audit timestamp. It is required but disabled, so users cannot edit it. A new record
		/// starts with the SqlServerMinDate special value, and the value is displayed in the
		/// timezone form of DatetimeDisplay.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeInTimezone)]
		[NewValue(NewValue.SpecialValue.SqlServerMinDate)]
		public virtual DateTime Created { get; set; }

		/// <summary>
		/// Nullable audit field; disabled in forms. EditFormAdditionalDataFields adds it to the
		/// edit data.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }

		/// <summary>
		/// Same rules as Created: required, disabled, and SqlServerMinDate on a new record.
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeInTimezone)]
		[NewValue(NewValue.SpecialValue.SqlServerMinDate)]
		public virtual DateTime Modified { get; set; }

		/// <summary>
		/// Nullable audit field, disabled, and requested for the edit form in the same way as
		/// CreatedBy.
		/// </summary>
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }
		#endregion

		#region Confirmation Email Templates

		/// <summary>
		/// Grid state that lists donation templates for one confirmation email template. Rows come
		/// from DonationTemplate.App.GetByOneTimeGiftConfirmationEmailTemplateID, so only the
		/// one-time gift field is matched; templates linked only through the other four
		/// confirmation fields do not appear. LayoutCommand must equal the one set in
		/// ForConfirmationEmailTemplateForm for the two to pair.
		/// </summary>
		public virtual StateConfiguration ForConfirmationEmailTemplate
		{ 
            get 
            { 
            	var initial = RunAdjustment(Grid);
               	initial.Command = "FORCONFIRMATIONEMAILTEMPLATE";
				initial.LayoutCommand = "FORCONFIRMATIONEMAILTEMPLATEFORM";
				initial.Method = MethodConfiguration.MethodInvoke(typeof(DonationTemplate.App), "GetByOneTimeGiftConfirmationEmailTemplateID");
				initial.OperatingOnTypeMatchPropertyName = nameof(OneTimeGiftConfirmationEmailTemplateID);

				return initial;

            } 
        }

		/// <summary>
		/// Grid layout for the scoped list. It drops the column that would repeat the parent, and
		/// routes delete, double-click, New and the extra Edit entry to the scoped states of this
		/// region. It also relabels the grid "Donation Templates", removes any Tree button from the
		/// bottom toolbar and sets the first focus field.
		/// </summary>
		public virtual LayoutConfiguration ForConfirmationEmailTemplateForm 
		{ 
			get 
			{
				var initial = RunAdjustment(GridForm);
				initial.LayoutCommand = "FORCONFIRMATIONEMAILTEMPLATEFORM";
				// ChangeBy applies the lambda only to items that are GridConfiguration, so the
				// cast inside cannot fail for the items it receives.
				initial.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						var grid = (GridConfiguration)a;
						// Every row shares one parent, so the parent's title column is removed
						// from the column setup.
						grid.ColumnSetup.RemoveBy(nameof(OneTimeGiftConfirmationEmailTemplateTitle));
						// The stock Delete menu entry is pointed at
						// DeleteForConfirmationEmailTemplate and retitled "Remove".
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Delete",
							x => { x.PropertyName = nameof(DeleteForConfirmationEmailTemplate); x.Title = "Remove"; return x; }
						);
						// Double-click opens the scoped edit state instead of the default one.
						grid.DoubleClickPropertyName = nameof(EditForConfirmationEmailTemplate);
						// Adds a scoped "Edit " entry right after the stock Edit. The next call
						// matches only PropertyName "Edit", so it retitles the stock entry and
						// leaves this new one, whose PropertyName differs, as it is.
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",  new ContextMenuConfiguration {  PropertyName = nameof(EditForConfirmationEmailTemplate), Title = "Edit " });
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Edit",
							x => { x.Title = "Edit Relationship to "; return x; }
						);
						return grid;
					}				
				);

				// The toolbar's New button now opens the scoped new state, and Delete below goes
				// to the scoped delete action.
				initial.TopToolbar.ChangePropertyName("New", nameof(NewForConfirmationEmailTemplate));
				// A default sort is applied only when the grid form has none yet, so an existing
				// sort is kept.
				if (initial.InitialSort == null)
					AdjustGridSort(initial);
				initial.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForConfirmationEmailTemplate));
				initial.Label = LabelConfiguration.TextOnly("Donation Templates");
				// BottomToolbar can be null here; the check avoids calling RemoveBy on it.
				if (initial.BottomToolbar != null)
					initial.BottomToolbar.RemoveBy("Tree");
				initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

			}
		}

		/// <summary>
		/// Header shown at the top of the scoped new form. The Handlebars-style with block reads
		/// Title from __view, so the bold text is that object's Title and not the field being
		/// edited.
		/// </summary>
		[TemplateField]
		 public string NewForConfirmationEmailTemplateTemplate { get { return "<div class='tw-info-header'>Add Donation Template to Confirmation Email Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		/// <summary>
		/// New-record state for this scope. Its label is icon-only, because the text is null and
		/// the icon is tw-icon-addnew, and its LayoutCommand selects
		/// NewForConfirmationEmailTemplateForm.
		/// </summary>
		public virtual StateConfiguration NewForConfirmationEmailTemplate { get { var initial = RunAdjustment(New); initial.Command = "NEWFORCONFIRMATIONEMAILTEMPLATE"; initial.LayoutCommand = "NEWFORCONFIRMATIONEMAILTEMPLATEFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); return initial; } }

		/// <summary>
		/// Starts from the adjusted new form, removes the OneTimeGiftConfirmationEmailTemplateID
		/// item, sets the label text and puts the header template first. An item whose PropertyName
		/// is DonationTemplateID is swapped for a field set holding that field at Anchor95 width.
		/// Setting Label.Text requires the adjusted new form to already carry a Label.
		/// </summary>
		public virtual LayoutConfiguration NewForConfirmationEmailTemplateForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(NewForm);
				var recordMap = new ParameterMap("DonationTemplateTitle", "DonationTemplateTitle");
				initial.LayoutCommand = "NEWFORCONFIRMATIONEMAILTEMPLATEFORM";
				initial.Items.RemoveBy(nameof(OneTimeGiftConfirmationEmailTemplateID));
				initial.Label.Text = "Add Donation Template to Confirmation Email Template";
				initial.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForConfirmationEmailTemplateTemplate"));
				initial.Items.ReplaceBy(x => x.PropertyName == nameof(DonationTemplateID),
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Donation Template or create a new one..."),
						Layout = FieldSetLayout.Simple,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto(nameof(DonationTemplateID)).WithSize(SizeConfiguration.Anchor95),
						},
					}
				);
				// The SaveNewAndContinue toolbar entry is switched to SaveNewAndNew, and the Enter
				// key is bound to that same command.
				initial.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				initial.TopToolbar.SetEnter("SaveNewAndNew");



                // Focus is picked after all insertions and replacements, so the header template
                // and the field set are already in the list it inspects.
                initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

		        } 
		}
		/// <summary>
		/// Edit state for the scoped grid, with the icon-only tw-icon-edit label. It selects the
		/// form below through EDITFORCONFIRMATIONEMAILTEMPLATEFORM.
		/// </summary>
		public virtual StateConfiguration EditForConfirmationEmailTemplate { get { var initial = RunAdjustment(Edit); initial.Command = "EDITFORCONFIRMATIONEMAILTEMPLATE"; initial.LayoutCommand = "EDITFORCONFIRMATIONEMAILTEMPLATEFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"); return initial; } }

		/// <summary>
		/// Reuses the adjusted edit form with the OneTimeGiftConfirmationEmailTemplateID item taken
		/// out. Focus is set with MarkFirstFocusField instead of the FocusPropertyName assignment
		/// the new and grid forms use.
		/// </summary>
		public virtual LayoutConfiguration EditForConfirmationEmailTemplateForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(EditForm);
				initial.LayoutCommand = "EDITFORCONFIRMATIONEMAILTEMPLATEFORM";
				initial.Items.RemoveBy(nameof(OneTimeGiftConfirmationEmailTemplateID));
				MarkFirstFocusField(initial.Items);
				return initial;

			}
		}
		/// <summary>
		/// Scoped delete action. It takes the base Delete, sets its command and changes Label.Text
		/// to "Remove", so the base Delete must already have a Label.
		/// </summary>
		public virtual ActionConfiguration DeleteForConfirmationEmailTemplate { get { var initial = RunAdjustment(Delete); initial.Command = "DELETEFORCONFIRMATIONEMAILTEMPLATE"; initial.Label.Text = "Remove"; return initial; } }

		#endregion

		#region Donation Appeal

		/// <summary>
		/// Same pattern as the confirmation email region, scoped to a donation appeal. Rows come
		/// from GetByDonationAppealID and are matched through DonationAppealID.
		/// </summary>
		public virtual StateConfiguration ForDonationAppeal
		{ 
            get 
            { 
            	var initial = RunAdjustment(Grid);
               	initial.Command = "FORDONATIONAPPEAL";
				initial.LayoutCommand = "FORDONATIONAPPEALFORM";
				initial.Method = MethodConfiguration.MethodInvoke(typeof(DonationTemplate.App), "GetByDonationAppealID");
				initial.OperatingOnTypeMatchPropertyName = nameof(DonationAppealID);

				return initial;

            } 
        }

		/// <summary>
		/// Scoped grid form for appeals. The DonationAppealTitle column is removed, and the menu
		/// and toolbar entries are rerouted to the appeal-scoped states.
		/// </summary>
		public virtual LayoutConfiguration ForDonationAppealForm 
		{ 
			get 
			{
				// Each call builds the grid form again through RunAdjustment and then adjusts the
				// result.
				var initial = RunAdjustment(GridForm);
				initial.LayoutCommand = "FORDONATIONAPPEALFORM";
				initial.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						var grid = (GridConfiguration)a;
						// The appeal title would be the same on every row, so its column is
						// dropped.
						grid.ColumnSetup.RemoveBy(nameof(DonationAppealTitle));
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Delete",
							x => { x.PropertyName = nameof(DeleteForDonationAppeal); x.Title = "Remove"; return x; }
						);
						// Double-click and the added "Edit " entry both open
						// EditForDonationAppeal, and the stock Edit is relabelled "Edit
						// Relationship to ".
						grid.DoubleClickPropertyName = nameof(EditForDonationAppeal);
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",  new ContextMenuConfiguration {  PropertyName = nameof(EditForDonationAppeal), Title = "Edit " });
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Edit",
							x => { x.Title = "Edit Relationship to "; return x; }
						);
						return grid;
					}				
				);

				// New and Delete toolbar buttons move to the appeal-scoped states. The sort
				// fallback only runs when no initial sort is set.
				initial.TopToolbar.ChangePropertyName("New", nameof(NewForDonationAppeal));
				if (initial.InitialSort == null)
					AdjustGridSort(initial);
				initial.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForDonationAppeal));
				initial.Label = LabelConfiguration.TextOnly("Donation Templates");
				if (initial.BottomToolbar != null)
					initial.BottomToolbar.RemoveBy("Tree");
				initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

			}
		}

		/// <summary>
		/// Header for the appeal-scoped new form. The bold part is filled from __view's Title.
		/// </summary>
		[TemplateField]
		 public string NewForDonationAppealTemplate { get { return "<div class='tw-info-header'>Add Donation Template to Donation Appeal <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		/// <summary>
		/// Appeal-scoped new state with the icon-only add-new label.
		/// </summary>
		public virtual StateConfiguration NewForDonationAppeal { get { var initial = RunAdjustment(New); initial.Command = "NEWFORDONATIONAPPEAL"; initial.LayoutCommand = "NEWFORDONATIONAPPEALFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); return initial; } }

		/// <summary>
		/// New form for the appeal scope. It is the adjusted new form without the DonationAppealID
		/// item, with the appeal header first and the DonationTemplateID field set swap.
		/// </summary>
		public virtual LayoutConfiguration NewForDonationAppealForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(NewForm);
				var recordMap = new ParameterMap("DonationTemplateTitle", "DonationTemplateTitle");
				initial.LayoutCommand = "NEWFORDONATIONAPPEALFORM";
				initial.Items.RemoveBy(nameof(DonationAppealID));
				initial.Label.Text = "Add Donation Template to Donation Appeal";
				initial.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDonationAppealTemplate"));
				initial.Items.ReplaceBy(x => x.PropertyName == nameof(DonationTemplateID),
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Donation Template or create a new one..."),
						Layout = FieldSetLayout.Simple,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto(nameof(DonationTemplateID)).WithSize(SizeConfiguration.Anchor95),
						},
					}
				);
				// Enter saves and opens another new record, as in the other scoped new forms.
				initial.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				initial.TopToolbar.SetEnter("SaveNewAndNew");



                initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

		        } 
		}
		/// <summary>
		/// Appeal-scoped edit state, paired with EditForDonationAppealForm through its
		/// LayoutCommand.
		/// </summary>
		public virtual StateConfiguration EditForDonationAppeal { get { var initial = RunAdjustment(Edit); initial.Command = "EDITFORDONATIONAPPEAL"; initial.LayoutCommand = "EDITFORDONATIONAPPEALFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"); return initial; } }

		/// <summary>
		/// Adjusted edit form without the DonationAppealID item, with its first focusable field
		/// marked.
		/// </summary>
		public virtual LayoutConfiguration EditForDonationAppealForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(EditForm);
				initial.LayoutCommand = "EDITFORDONATIONAPPEALFORM";
				initial.Items.RemoveBy(nameof(DonationAppealID));
				MarkFirstFocusField(initial.Items);
				return initial;

			}
		}
		/// <summary>
		/// Appeal-scoped delete action labelled "Remove" under its own command string.
		/// </summary>
		public virtual ActionConfiguration DeleteForDonationAppeal { get { var initial = RunAdjustment(Delete); initial.Command = "DELETEFORDONATIONAPPEAL"; initial.Label.Text = "Remove"; return initial; } }

		#endregion

		#region Donation Campaign

		/// <summary>
		/// Campaign scope of the same pattern. Rows come from GetByDonationCampaignID and are
		/// matched on DonationCampaignID.
		/// </summary>
		public virtual StateConfiguration ForDonationCampaign
		{ 
            get 
            { 
            	var initial = RunAdjustment(Grid);
               	initial.Command = "FORDONATIONCAMPAIGN";
				initial.LayoutCommand = "FORDONATIONCAMPAIGNFORM";
				initial.Method = MethodConfiguration.MethodInvoke(typeof(DonationTemplate.App), "GetByDonationCampaignID");
				initial.OperatingOnTypeMatchPropertyName = nameof(DonationCampaignID);

				return initial;

            } 
        }

		/// <summary>
		/// Campaign-scoped grid form: it removes DonationCampaignTitle and routes Delete,
		/// double-click and the extra Edit entry to the campaign-scoped states.
		/// </summary>
		public virtual LayoutConfiguration ForDonationCampaignForm 
		{ 
			get 
			{
				var initial = RunAdjustment(GridForm);
				initial.LayoutCommand = "FORDONATIONCAMPAIGNFORM";
				initial.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						var grid = (GridConfiguration)a;
						// Column removed because every listed template shares the parent campaign.
						grid.ColumnSetup.RemoveBy(nameof(DonationCampaignTitle));
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Delete",
							x => { x.PropertyName = nameof(DeleteForDonationCampaign); x.Title = "Remove"; return x; }
						);
						// Double-click goes to EditForDonationCampaign. The inserted "Edit " entry
						// is placed after the stock Edit, which is then retitled.
						grid.DoubleClickPropertyName = nameof(EditForDonationCampaign);
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",  new ContextMenuConfiguration {  PropertyName = nameof(EditForDonationCampaign), Title = "Edit " });
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Edit",
							x => { x.Title = "Edit Relationship to "; return x; }
						);
						return grid;
					}				
				);

				// Toolbar New and Delete are renamed to the campaign-scoped members via nameof, so
				// renaming those members keeps the link.
				initial.TopToolbar.ChangePropertyName("New", nameof(NewForDonationCampaign));
				if (initial.InitialSort == null)
					AdjustGridSort(initial);
				initial.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForDonationCampaign));
				initial.Label = LabelConfiguration.TextOnly("Donation Templates");
				if (initial.BottomToolbar != null)
					initial.BottomToolbar.RemoveBy("Tree");
				initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

			}
		}

		/// <summary>
		/// Header template for the campaign-scoped new form.
		/// </summary>
		[TemplateField]
		 public string NewForDonationCampaignTemplate { get { return "<div class='tw-info-header'>Add Donation Template to Donation Campaign <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		/// <summary>
		/// Campaign-scoped new state with the tw-icon-addnew icon and no text.
		/// </summary>
		public virtual StateConfiguration NewForDonationCampaign { get { var initial = RunAdjustment(New); initial.Command = "NEWFORDONATIONCAMPAIGN"; initial.LayoutCommand = "NEWFORDONATIONCAMPAIGNFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); return initial; } }

		/// <summary>
		/// Adjusted new form with the DonationCampaignID item removed, the campaign header inserted
		/// first and the DonationTemplateID field set swap.
		/// </summary>
		public virtual LayoutConfiguration NewForDonationCampaignForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(NewForm);
				var recordMap = new ParameterMap("DonationTemplateTitle", "DonationTemplateTitle");
				initial.LayoutCommand = "NEWFORDONATIONCAMPAIGNFORM";
				initial.Items.RemoveBy(nameof(DonationCampaignID));
				initial.Label.Text = "Add Donation Template to Donation Campaign";
				initial.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDonationCampaignTemplate"));
				initial.Items.ReplaceBy(x => x.PropertyName == nameof(DonationTemplateID),
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Donation Template or create a new one..."),
						Layout = FieldSetLayout.Simple,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto(nameof(DonationTemplateID)).WithSize(SizeConfiguration.Anchor95),
						},
					}
				);
				// Same toolbar change as the other scoped new forms: SaveNewAndNew replaces
				// SaveNewAndContinue and is bound to Enter.
				initial.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				initial.TopToolbar.SetEnter("SaveNewAndNew");



                initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

		        } 
		}
		/// <summary>
		/// Campaign-scoped edit state using the tw-icon-edit icon.
		/// </summary>
		public virtual StateConfiguration EditForDonationCampaign { get { var initial = RunAdjustment(Edit); initial.Command = "EDITFORDONATIONCAMPAIGN"; initial.LayoutCommand = "EDITFORDONATIONCAMPAIGNFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"); return initial; } }

		/// <summary>
		/// Adjusted edit form with the DonationCampaignID item removed, focusing its first field.
		/// </summary>
		public virtual LayoutConfiguration EditForDonationCampaignForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(EditForm);
				initial.LayoutCommand = "EDITFORDONATIONCAMPAIGNFORM";
				initial.Items.RemoveBy(nameof(DonationCampaignID));
				MarkFirstFocusField(initial.Items);
				return initial;

			}
		}
		/// <summary>
		/// Campaign-scoped delete action relabelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForDonationCampaign { get { var initial = RunAdjustment(Delete); initial.Command = "DELETEFORDONATIONCAMPAIGN"; initial.Label.Text = "Remove"; return initial; } }

		#endregion

		#region Fund

		/// <summary>
		/// Fund scope. Rows come from GetByFundID, and FundID is the property matched against the
		/// parent record.
		/// </summary>
		public virtual StateConfiguration ForFund
		{ 
            get 
            { 
            	var initial = RunAdjustment(Grid);
               	initial.Command = "FORFUND";
				initial.LayoutCommand = "FORFUNDFORM";
				initial.Method = MethodConfiguration.MethodInvoke(typeof(DonationTemplate.App), "GetByFundID");
				initial.OperatingOnTypeMatchPropertyName = nameof(FundID);

				return initial;

            } 
        }

		/// <summary>
		/// Fund-scoped grid form. FundTitle is removed and the context menu and toolbar are
		/// rerouted to the fund-scoped states.
		/// </summary>
		public virtual LayoutConfiguration ForFundForm 
		{ 
			get 
			{
				var initial = RunAdjustment(GridForm);
				initial.LayoutCommand = "FORFUNDFORM";
				initial.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						var grid = (GridConfiguration)a;
						// The fund's title is the same on every row here, so that column is
						// dropped.
						grid.ColumnSetup.RemoveBy(nameof(FundTitle));
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Delete",
							x => { x.PropertyName = nameof(DeleteForFund); x.Title = "Remove"; return x; }
						);
						// Double-click opens EditForFund, and the added "Edit " menu entry does
						// the same, after the stock Edit entry.
						grid.DoubleClickPropertyName = nameof(EditForFund);
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",  new ContextMenuConfiguration {  PropertyName = nameof(EditForFund), Title = "Edit " });
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Edit",
							x => { x.Title = "Edit Relationship to "; return x; }
						);
						return grid;
					}				
				);

				// Toolbar New goes to NewForFund and Delete below goes to DeleteForFund.
				initial.TopToolbar.ChangePropertyName("New", nameof(NewForFund));
				if (initial.InitialSort == null)
					AdjustGridSort(initial);
				initial.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForFund));
				initial.Label = LabelConfiguration.TextOnly("Donation Templates");
				if (initial.BottomToolbar != null)
					initial.BottomToolbar.RemoveBy("Tree");
				initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

			}
		}

		/// <summary>
		/// Header template for the fund-scoped new form.
		/// </summary>
		[TemplateField]
		 public string NewForFundTemplate { get { return "<div class='tw-info-header'>Add Donation Template to Fund <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		/// <summary>
		/// Fund-scoped new state with an icon-only add-new label.
		/// </summary>
		public virtual StateConfiguration NewForFund { get { var initial = RunAdjustment(New); initial.Command = "NEWFORFUND"; initial.LayoutCommand = "NEWFORFUNDFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); return initial; } }

		/// <summary>
		/// Adjusted new form without the FundID item, with the fund header first and the
		/// DonationTemplateID field set swap.
		/// </summary>
		public virtual LayoutConfiguration NewForFundForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(NewForm);
				var recordMap = new ParameterMap("DonationTemplateTitle", "DonationTemplateTitle");
				initial.LayoutCommand = "NEWFORFUNDFORM";
				initial.Items.RemoveBy(nameof(FundID));
				initial.Label.Text = "Add Donation Template to Fund";
				initial.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForFundTemplate"));
				initial.Items.ReplaceBy(x => x.PropertyName == nameof(DonationTemplateID),
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Donation Template or create a new one..."),
						Layout = FieldSetLayout.Simple,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto(nameof(DonationTemplateID)).WithSize(SizeConfiguration.Anchor95),
						},
					}
				);
				// Enter is bound to SaveNewAndNew after the toolbar rename.
				initial.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				initial.TopToolbar.SetEnter("SaveNewAndNew");



                initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

		        } 
		}
		/// <summary>
		/// Fund-scoped edit state, paired with EditForFundForm through EDITFORFUNDFORM.
		/// </summary>
		public virtual StateConfiguration EditForFund { get { var initial = RunAdjustment(Edit); initial.Command = "EDITFORFUND"; initial.LayoutCommand = "EDITFORFUNDFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"); return initial; } }

		/// <summary>
		/// Adjusted edit form with the FundID item removed.
		/// </summary>
		public virtual LayoutConfiguration EditForFundForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(EditForm);
				initial.LayoutCommand = "EDITFORFUNDFORM";
				initial.Items.RemoveBy(nameof(FundID));
				MarkFirstFocusField(initial.Items);
				return initial;

			}
		}
		/// <summary>
		/// Fund-scoped delete action labelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForFund { get { var initial = RunAdjustment(Delete); initial.Command = "DELETEFORFUND"; initial.Label.Text = "Remove"; return initial; } }

		#endregion

		#region Meta Data Group

		/// <summary>
		/// Scope for the custom form, the MetaDataGroup record. Rows come from
		/// GetByMetaDataGroupID, matched on MetaDataGroupID.
		/// </summary>
		public virtual StateConfiguration ForMetaDataGroup
		{ 
            get 
            { 
            	var initial = RunAdjustment(Grid);
               	initial.Command = "FORMETADATAGROUP";
				initial.LayoutCommand = "FORMETADATAGROUPFORM";
				initial.Method = MethodConfiguration.MethodInvoke(typeof(DonationTemplate.App), "GetByMetaDataGroupID");
				initial.OperatingOnTypeMatchPropertyName = nameof(MetaDataGroupID);

				return initial;

            } 
        }

		/// <summary>
		/// Custom-form-scoped grid form. MetaDataGroupTitle is removed and the menu and toolbar are
		/// rerouted to the MetaDataGroup-scoped states.
		/// </summary>
		public virtual LayoutConfiguration ForMetaDataGroupForm 
		{ 
			get 
			{
				var initial = RunAdjustment(GridForm);
				initial.LayoutCommand = "FORMETADATAGROUPFORM";
				initial.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						var grid = (GridConfiguration)a;
						// Every row shares the parent custom form, so its title column is removed.
						grid.ColumnSetup.RemoveBy(nameof(MetaDataGroupTitle));
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Delete",
							x => { x.PropertyName = nameof(DeleteForMetaDataGroup); x.Title = "Remove"; return x; }
						);
						// Double-click and the inserted "Edit " entry both open
						// EditForMetaDataGroup.
						grid.DoubleClickPropertyName = nameof(EditForMetaDataGroup);
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",  new ContextMenuConfiguration {  PropertyName = nameof(EditForMetaDataGroup), Title = "Edit " });
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Edit",
							x => { x.Title = "Edit Relationship to "; return x; }
						);
						return grid;
					}				
				);

				// Toolbar New and Delete are redirected to the scoped members.
				initial.TopToolbar.ChangePropertyName("New", nameof(NewForMetaDataGroup));
				if (initial.InitialSort == null)
					AdjustGridSort(initial);
				initial.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForMetaDataGroup));
				initial.Label = LabelConfiguration.TextOnly("Donation Templates");
				if (initial.BottomToolbar != null)
					initial.BottomToolbar.RemoveBy("Tree");
				initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

			}
		}

		/// <summary>
		/// Header template for the MetaDataGroup-scoped new form.
		/// </summary>
		[TemplateField]
		 public string NewForMetaDataGroupTemplate { get { return "<div class='tw-info-header'>Add Donation Template to Meta Data Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		/// <summary>
		/// MetaDataGroup-scoped new state with the icon-only add-new label.
		/// </summary>
		public virtual StateConfiguration NewForMetaDataGroup { get { var initial = RunAdjustment(New); initial.Command = "NEWFORMETADATAGROUP"; initial.LayoutCommand = "NEWFORMETADATAGROUPFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); return initial; } }

		/// <summary>
		/// Adjusted new form without the MetaDataGroupID item, with the header inserted first and
		/// the DonationTemplateID field set swap.
		/// </summary>
		public virtual LayoutConfiguration NewForMetaDataGroupForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(NewForm);
				var recordMap = new ParameterMap("DonationTemplateTitle", "DonationTemplateTitle");
				initial.LayoutCommand = "NEWFORMETADATAGROUPFORM";
				initial.Items.RemoveBy(nameof(MetaDataGroupID));
				initial.Label.Text = "Add Donation Template to Meta Data Group";
				initial.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForMetaDataGroupTemplate"));
				initial.Items.ReplaceBy(x => x.PropertyName == nameof(DonationTemplateID),
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Donation Template or create a new one..."),
						Layout = FieldSetLayout.Simple,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto(nameof(DonationTemplateID)).WithSize(SizeConfiguration.Anchor95),
						},
					}
				);
				// Same SaveNewAndNew toolbar change and Enter binding as the other scoped new
				// forms.
				initial.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				initial.TopToolbar.SetEnter("SaveNewAndNew");



                initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

		        } 
		}
		/// <summary>
		/// MetaDataGroup-scoped edit state with the tw-icon-edit icon.
		/// </summary>
		public virtual StateConfiguration EditForMetaDataGroup { get { var initial = RunAdjustment(Edit); initial.Command = "EDITFORMETADATAGROUP"; initial.LayoutCommand = "EDITFORMETADATAGROUPFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"); return initial; } }

		/// <summary>
		/// Adjusted edit form with the MetaDataGroupID item removed.
		/// </summary>
		public virtual LayoutConfiguration EditForMetaDataGroupForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(EditForm);
				initial.LayoutCommand = "EDITFORMETADATAGROUPFORM";
				initial.Items.RemoveBy(nameof(MetaDataGroupID));
				MarkFirstFocusField(initial.Items);
				return initial;

			}
		}
		/// <summary>
		/// MetaDataGroup-scoped delete action labelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForMetaDataGroup { get { var initial = RunAdjustment(Delete); initial.Command = "DELETEFORMETADATAGROUP"; initial.Label.Text = "Remove"; return initial; } }

		#endregion

		#region Template

		/// <summary>
		/// Template scope. It matches only OneTimeGiftSuccessTemplateID through
		/// GetByOneTimeGiftSuccessTemplateID, so templates that use a Template only in the other
		/// three success slots are not listed.
		/// </summary>
		public virtual StateConfiguration ForTemplate
		{ 
            get 
            { 
            	var initial = RunAdjustment(Grid);
               	initial.Command = "FORTEMPLATE";
				initial.LayoutCommand = "FORTEMPLATEFORM";
				initial.Method = MethodConfiguration.MethodInvoke(typeof(DonationTemplate.App), "GetByOneTimeGiftSuccessTemplateID");
				initial.OperatingOnTypeMatchPropertyName = nameof(OneTimeGiftSuccessTemplateID);

				return initial;

            } 
        }

		/// <summary>
		/// Template-scoped grid form. OneTimeGiftSuccessTemplateTitle is removed and the menu and
		/// toolbar are rerouted to the template-scoped states.
		/// </summary>
		public virtual LayoutConfiguration ForTemplateForm 
		{ 
			get 
			{
				var initial = RunAdjustment(GridForm);
				initial.LayoutCommand = "FORTEMPLATEFORM";
				initial.Items.ChangeBy(
					a => a is GridConfiguration,
					a =>
					{
						var grid = (GridConfiguration)a;
						// The one-time gift success title matches the parent on every row, so its
						// column is removed.
						grid.ColumnSetup.RemoveBy(nameof(OneTimeGiftSuccessTemplateTitle));
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Delete",
							x => { x.PropertyName = nameof(DeleteForTemplate); x.Title = "Remove"; return x; }
						);
						// Double-click and the added "Edit " entry open EditForTemplate, and the
						// stock Edit is retitled.
						grid.DoubleClickPropertyName = nameof(EditForTemplate);
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",  new ContextMenuConfiguration {  PropertyName = nameof(EditForTemplate), Title = "Edit " });
						grid.ContextMenu.ChangeBy(
							x => x.PropertyName == "Edit",
							x => { x.Title = "Edit Relationship to "; return x; }
						);
						return grid;
					}				
				);

				// Toolbar New and Delete go to NewForTemplate and DeleteForTemplate.
				initial.TopToolbar.ChangePropertyName("New", nameof(NewForTemplate));
				if (initial.InitialSort == null)
					AdjustGridSort(initial);
				initial.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForTemplate));
				initial.Label = LabelConfiguration.TextOnly("Donation Templates");
				if (initial.BottomToolbar != null)
					initial.BottomToolbar.RemoveBy("Tree");
				initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

			}
		}

		/// <summary>
		/// Header template for the template-scoped new form.
		/// </summary>
		[TemplateField]
		 public string NewForTemplateTemplate { get { return "<div class='tw-info-header'>Add Donation Template to Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		/// <summary>
		/// Template-scoped new state with the icon-only add-new label.
		/// </summary>
		public virtual StateConfiguration NewForTemplate { get { var initial = RunAdjustment(New); initial.Command = "NEWFORTEMPLATE"; initial.LayoutCommand = "NEWFORTEMPLATEFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); return initial; } }

		/// <summary>
		/// Adjusted new form without the OneTimeGiftSuccessTemplateID item, with the header
		/// inserted first and the DonationTemplateID field set swap.
		/// </summary>
		public virtual LayoutConfiguration NewForTemplateForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(NewForm);
				var recordMap = new ParameterMap("DonationTemplateTitle", "DonationTemplateTitle");
				initial.LayoutCommand = "NEWFORTEMPLATEFORM";
				initial.Items.RemoveBy(nameof(OneTimeGiftSuccessTemplateID));
				initial.Label.Text = "Add Donation Template to Template";
				initial.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTemplateTemplate"));
				initial.Items.ReplaceBy(x => x.PropertyName == nameof(DonationTemplateID),
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Donation Template or create a new one..."),
						Layout = FieldSetLayout.Simple,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto(nameof(DonationTemplateID)).WithSize(SizeConfiguration.Anchor95),
						},
					}
				);
				// Enter triggers SaveNewAndNew after the toolbar rename.
				initial.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				initial.TopToolbar.SetEnter("SaveNewAndNew");



                initial.FocusPropertyName = FirstFocusableField(initial.Items);

				return initial;

		        } 
		}
		/// <summary>
		/// Template-scoped edit state, paired with EditForTemplateForm.
		/// </summary>
		public virtual StateConfiguration EditForTemplate { get { var initial = RunAdjustment(Edit); initial.Command = "EDITFORTEMPLATE"; initial.LayoutCommand = "EDITFORTEMPLATEFORM"; initial.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit"); return initial; } }

		/// <summary>
		/// Adjusted edit form with the OneTimeGiftSuccessTemplateID item removed.
		/// </summary>
		public virtual LayoutConfiguration EditForTemplateForm 
		{ 
            get 
            { 
            	var initial = RunAdjustment(EditForm);
				initial.LayoutCommand = "EDITFORTEMPLATEFORM";
				initial.Items.RemoveBy(nameof(OneTimeGiftSuccessTemplateID));
				MarkFirstFocusField(initial.Items);
				return initial;

			}
		}
		/// <summary>
		/// Template-scoped delete action labelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForTemplate { get { var initial = RunAdjustment(Delete); initial.Command = "DELETEFORTEMPLATE"; initial.Label.Text = "Remove"; return initial; } }

		#endregion


		#region View Configuration
		/// <summary>
		/// Title gets width 240 and each other visible column gets 120. Every ID is added with
		/// width 0 right after its title column, so the key values are part of the grid data
		/// without taking up visible width.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList list = new FastColumnList();
				list.Add(nameof(Title), 240);
				list.Add(nameof(DonationTemplateID), 0);
				list.Add(nameof(Description), 120);
				list.Add(nameof(DonationCampaignTitle), 120);
				list.Add(nameof(DonationCampaignID), 0);
				list.Add(nameof(FundTitle), 120);
				list.Add(nameof(FundID), 0);
				list.Add(nameof(DonationAppealTitle), 120);
				list.Add(nameof(DonationAppealID), 0);
				list.Add(nameof(OneTimeGiftSuccessTemplateTitle), 120);
				list.Add(nameof(OneTimeGiftSuccessTemplateID), 0);
				list.Add(nameof(PledgeSuccessTemplateTitle), 120);
				list.Add(nameof(PledgeSuccessTemplateID), 0);
				list.Add(nameof(RecurGiftSuccessTemplateTitle), 120);
				list.Add(nameof(RecurGiftSuccessTemplateID), 0);
				list.Add(nameof(PaymentMadeAgainstPledgeSuccessTemplateTitle), 120);
				list.Add(nameof(PaymentMadeAgainstPledgeSuccessTemplateID), 0);
				list.Add(nameof(OneTimeGiftConfirmationEmailTemplateTitle), 120);
				list.Add(nameof(OneTimeGiftConfirmationEmailTemplateID), 0);
				list.Add(nameof(PledgeCreatedConfirmationEmailTemplateTitle), 120);
				list.Add(nameof(PledgeCreatedConfirmationEmailTemplateID), 0);
				list.Add(nameof(PledgePaymentMadeConfirmationEmailTemplateTitle), 120);
				list.Add(nameof(PledgePaymentMadeConfirmationEmailTemplateID), 0);
				list.Add(nameof(RecurGiftCreatedConfirmationEmailTemplateTitle), 120);
				list.Add(nameof(RecurGiftCreatedConfirmationEmailTemplateID), 0);
				list.Add(nameof(RecurGiftPaymentMadeConfirmationEmailTemplateTitle), 120);
				list.Add(nameof(RecurGiftPaymentMadeConfirmationEmailTemplateID), 0);
				list.Add(nameof(MetaDataGroupTitle), 120);
				list.Add(nameof(MetaDataGroupID), 0);
				return list;
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Donation Templates";
			}
		}

		 /// <summary>
		 /// Default sort: Title ascending, by nameof so a rename stays in step.
		 /// </summary>
		 public override SortBy GridInitialSort  { get { return new SortBy { PropertyName = nameof(Title), Direction = SortDirection.Ascending }; } }

		/// <summary>
		/// "{{Title}}" is filled from the record's Title, the same placeholder the embed
		/// instructions use.
		/// </summary>
		public override string EditFormTitle { get { return "Edit Donation Template: {{Title}}"; } }

		/// <summary>
		/// Uses OverrideNewFormItems when it is non-null, and otherwise passes the flat
		/// NewFormFields through AdjustNewFormItems. It then appends the same subview tab as
		/// AdjustEditForm, here sized Anchor95 with a height of 400. The Add changes whichever list
		/// was chosen.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				List<LayoutFieldConfiguration> fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				fields.Add(
					new TabConfiguration()
					{
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>
						{
							SubviewConfiguration.SimpleAsFit("Alerts", typeof(AlertView), "FORPARENT").WithMap("DonationTemplateID", "ParentID", "SystemClassID", "ParentSystemClassID"),
							SubviewConfiguration.SimpleAsFit("Donation Template Giving Levels", typeof(DonationTemplateGivingLevelView), "FORDONATIONTEMPLATE"),
							SubviewConfiguration.SimpleAsFit("Donations", typeof(DonationView), "FORDONATIONTEMPLATE"),
							SubviewConfiguration.SimpleAsFit("Donation Recur Templates", typeof(DonationRecurTemplateView), "FORDONATIONTEMPLATE"),
							GetModifiableTab("DonationTemplateID"),
						},
					}
				);
				return fields;
			}
		}

		/// <summary>
		/// Starts from NewFormAdditionalDataFields and appends the four audit fields and all
		/// thirteen Title companions, each only if it is missing, so no name is listed twice. With
		/// this class's three new-form entries the result holds 3 + 4 + 13 = 20 names, in that
		/// order.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var origArray = NewFormAdditionalDataFields;
				var adf = origArray.ToList();
				if (!adf.Contains(nameof(Created))) adf.Add(nameof(Created));
				if (!adf.Contains(nameof(CreatedBy))) adf.Add(nameof(CreatedBy));
				if (!adf.Contains(nameof(Modified))) adf.Add(nameof(Modified));
				if (!adf.Contains(nameof(ModifiedBy))) adf.Add(nameof(ModifiedBy));
				if (!adf.Contains(nameof(DonationCampaignTitle))) adf.Add(nameof(DonationCampaignTitle));
				if (!adf.Contains(nameof(FundTitle))) adf.Add(nameof(FundTitle));
				if (!adf.Contains(nameof(DonationAppealTitle))) adf.Add(nameof(DonationAppealTitle));
				if (!adf.Contains(nameof(OneTimeGiftSuccessTemplateTitle))) adf.Add(nameof(OneTimeGiftSuccessTemplateTitle));
				if (!adf.Contains(nameof(PledgeSuccessTemplateTitle))) adf.Add(nameof(PledgeSuccessTemplateTitle));
				if (!adf.Contains(nameof(RecurGiftSuccessTemplateTitle))) adf.Add(nameof(RecurGiftSuccessTemplateTitle));
				if (!adf.Contains(nameof(PaymentMadeAgainstPledgeSuccessTemplateTitle))) adf.Add(nameof(PaymentMadeAgainstPledgeSuccessTemplateTitle));
				if (!adf.Contains(nameof(OneTimeGiftConfirmationEmailTemplateTitle))) adf.Add(nameof(OneTimeGiftConfirmationEmailTemplateTitle));
				if (!adf.Contains(nameof(PledgeCreatedConfirmationEmailTemplateTitle))) adf.Add(nameof(PledgeCreatedConfirmationEmailTemplateTitle));
				if (!adf.Contains(nameof(PledgePaymentMadeConfirmationEmailTemplateTitle))) adf.Add(nameof(PledgePaymentMadeConfirmationEmailTemplateTitle));
				if (!adf.Contains(nameof(RecurGiftCreatedConfirmationEmailTemplateTitle))) adf.Add(nameof(RecurGiftCreatedConfirmationEmailTemplateTitle));
				if (!adf.Contains(nameof(RecurGiftPaymentMadeConfirmationEmailTemplateTitle))) adf.Add(nameof(RecurGiftPaymentMadeConfirmationEmailTemplateTitle));
				if (!adf.Contains(nameof(MetaDataGroupTitle))) adf.Add(nameof(MetaDataGroupTitle));
				origArray = adf.ToArray();
				return origArray;
			}
		}
		public override string NewFormTitle { get { return "Add Donation Template"; } }

		/// <summary>
		/// Flat list of every editable field in declaration order. AdjustNewForm replaces the
		/// layout items with its grouped version, and EditFormFields runs this list through
		/// AdjustNewFormItems.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>{
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(Description)),
                    FieldConfiguration.Auto(nameof(DonationCampaignID)),
                    FieldConfiguration.Auto(nameof(FundID)),
                    FieldConfiguration.Auto(nameof(DonationAppealID)),
                    FieldConfiguration.Auto(nameof(OneTimeGiftSuccessTemplateID)),
                    FieldConfiguration.Auto(nameof(PledgeSuccessTemplateID)),
                    FieldConfiguration.Auto(nameof(RecurGiftSuccessTemplateID)),
                    FieldConfiguration.Auto(nameof(PaymentMadeAgainstPledgeSuccessTemplateID)),
                    FieldConfiguration.Auto(nameof(OneTimeGiftConfirmationEmailTemplateID)),
                    FieldConfiguration.Auto(nameof(PledgeCreatedConfirmationEmailTemplateID)),
                    FieldConfiguration.Auto(nameof(PledgePaymentMadeConfirmationEmailTemplateID)),
                    FieldConfiguration.Auto(nameof(RecurGiftCreatedConfirmationEmailTemplateID)),
                    FieldConfiguration.Auto(nameof(RecurGiftPaymentMadeConfirmationEmailTemplateID)),
                    FieldConfiguration.Auto(nameof(MetaDataGroupID)),
                }; } }

		/// <summary>
		/// Sent with new records: the key, the literal "ParentView", which has no property in this
		/// class, and SystemClassID. EditFormAdditionalDataFields builds on this array.
		/// </summary>
		public override string[] NewFormAdditionalDataFields { get { return new string[]{  
                    nameof(DonationTemplateID),
                    "ParentView",
                    nameof(SystemClassID),
                }; } }
		#endregion
	}
	#endregion

}
