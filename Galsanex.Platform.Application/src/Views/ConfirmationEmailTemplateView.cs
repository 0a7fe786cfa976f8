/*
 * Drives the admin screens for confirmation email templates: the attributed properties describe
 * each stored field, and the overrides build the grid, its toolbar and the new and edit forms.
 * Both forms load their data through methods on ConfirmationEmailTemplate.App, looked up by name,
 * and both take their layout items from the adjusted new form. That layout shows the raw
 * DatasourceAvailableMarkers data next to the HTML editor. Two extra entry states reuse the base
 * New state but preset the datasource before the original new method runs. The edit form adds a
 * tab listing donation templates that point at this template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Constants = Galsanex.Common.Lib.Application.NewValue.SpecialValue;

namespace Galsanex.Platform.Application.Views
{
    public class ConfirmationEmailTemplateView : CrudViewBaseSimple<ConfirmationEmailTemplate, ConfirmationEmailTemplate.Full, ConfirmationEmailTemplate.App, tw_ConfirmationEmailTemplate, Guid>
    {
        /// <summary>
        /// Not a stored column, but it is added as a data field to both forms and rendered inside
        /// DatasourceMarkersTemplate through its {{DatasourceAvailableMarkers}} placeholder, so its
        /// value is shown as HTML.
        /// </summary>
        [DataField, DoNotEncode]
        public string DatasourceAvailableMarkers { get; set; }
        
		/// <summary>
		/// Entry state for creating a template from the donation template screen; the datasource is
		/// fixed to the successful-donation query rather than chosen by the user.
		/// </summary>
		public StateConfiguration NewForDonationTemplate
		{
            get
			{
                // Works on the adjusted New state, so the new method and form come from the same
                // settings as a plain New.
                var c = RunAdjustment(New);
                // The original method is captured before c.Method is replaced; if the lambda read
                // c.Method at call time it would call itself.
                var m = c.Method;
                c.Command = "NEWFORDONATIONTEMPLATE";
			    c.Method = MethodConfiguration.LambdaMethod(p =>
			    {
			        // DatasourceID is written into the parameters before delegating, so the
			        // original new method receives it.
			        p["DatasourceID"] = new Datasources.SuccessfulDonationQuery().DatasourceID();
			        return m.Invoke(p);
			    });
			    return c;
			}
		}
        /// <summary>
        /// Same pattern as NewForDonationTemplate, but presets the payment plan reminder query as
        /// the datasource.
        /// </summary>
        public StateConfiguration NewForPaymentPlan
		{
            get
			{
                var c = RunAdjustment(New);
                var m = c.Method;
                c.Command = "NewForPaymentPlan";
                c.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    p["DatasourceID"] = new Datasources.PaymentPlanEndUserReminderByPersonQuery().DatasourceID();
                    return m.Invoke(p);
                });
                return c;
			}
		}
        /// <summary>
        /// Static HTML wrapper that places the markers list under a heading; it is laid out beside
        /// the editor in AdjustNewForm.
        /// </summary>
        [TemplateField]
        public String DatasourceMarkersTemplate { get { return  "<div class='tw-markers-wrapper'><span class='tw-markers-wrapper-title'>Markers available from this Datasource:</span><br/>{{DatasourceAvailableMarkers}}</div>";}}
        /// <summary>
        /// The App method is named by string, so renaming GetFullWithMarkers won't be caught by the
        /// compiler and only fails when the edit form loads.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration { get { return MethodConfiguration.MethodInvoke(typeof(ConfirmationEmailTemplate.App), "GetFullWithMarkers"); } }
        /// <summary>
        /// The edit form takes its items from the adjusted new form, so layout changes belong in
        /// AdjustNewForm; it adds the markers data field itself because it keeps its own DataFields
        /// list.
        /// </summary>
        public override  LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {

            layout.DataFields.Add("DatasourceAvailableMarkers");
            layout.Items = RunAdjustment(NewForm).Items;
            return layout;
        }
        /// <summary>
        /// Like the edit method, NewFull is resolved by name on ConfirmationEmailTemplate.App.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration { get { return MethodConfiguration.MethodInvoke(typeof(ConfirmationEmailTemplate.App), "NewFull"); } }
        /// <summary>
        /// Builds three rows: Title beside Active, then Subject, then the markers panel (size 4)
        /// beside a flex-8 container holding a 600-high HTML editor for TemplateText.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.FocusPropertyName = "Title";
            layout.DataFields.Add("DatasourceAvailableMarkers");
            layout.Items =  new List<LayoutFieldConfiguration>
            {
                new FH(new FFH { FieldConfiguration.Auto("Title"), FieldConfiguration.CheckBox("Active") }),
                FieldConfiguration.Auto("Subject"),
                new FH(new FFH
                {
                    { FieldConfiguration.TemplateField("DatasourceMarkersTemplate"), 4 },
                    ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(8), new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.HtmlEditor("TemplateText", "Email Text", HtmlEditorModeEnum.HtmlHtmlHideHtmlPreview).WithSize(SizeConfiguration.HeightValue(600))
                    })
                })
            };
            return layout;
        }

        //properties

        [PrimaryKey, NewValue(Constants.NewGuid)]
        [IsRequired, NiceName("Confirmation Email Template"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid ConfirmationEmailTemplateID { get; set; }
        
        [IsRequired, NiceName("Datasource"), Sortable, DataField, DoNotEncode, Searchable, StringLength(255)]
        public virtual Guid DatasourceID { get; set; }
        
        [IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        public virtual String Title { get; set; }
        
        [IsRequired, NiceName("Subject"), Sortable, DataField, DoNotEncode, Searchable, StringLength(200), NewValue("")]
        public virtual String Subject { get; set; }
        
        [IsRequired, NiceName("Template Text"), DataField, DoNotEncode, Searchable, IsTextArea, NewValue("")]
        public virtual String TemplateText { get; set; }
        
        /// <summary>
        /// The three strings are the displays for true, false and an unknown value, in that order.
        /// </summary>
        [IsRequired, NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
        public virtual Boolean Active { get; set; }
        
        /// <summary>
        /// Created and Modified both default to the current time on a new record and are disabled,
        /// so users can't edit them.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(Constants.Now)]
        public virtual DateTime Created { get; set; }
        
        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }
        
        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(Constants.Now)]
        public virtual DateTime Modified { get; set; }
        
        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }


        //grid
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Columns show in the order they are added; the ID column gets width 0 while still
                // being part of the grid.
                var columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("ConfirmationEmailTemplateID", 0);
                columns.Add("DatasourceID", 120);
                columns.Add("Subject", 120);
                columns.Add("TemplateText", 120);
                columns.Add("Active", 54);
                

                return (List<GridColumnConfiguration>)columns;
            }
        }
        public override string GridLabelText { get { return "Confirmation Email Templates"; } }
        /// <summary>
        /// The grid opens sorted by Title A to Z.
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; } }


        /// <summary>
        /// Starts from the base toolbar and inserts an Active status picklist right after the
        /// default find item, so the filter sits next to the standard search.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.DefaultFinds,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.TBoolean, "By Active Status", 120, false, true, false, true, "true")
                );
            return toolbar;

        }

        //form
        public override string EditFormTitle { get { return "Edit Confirmation Email Template: {{Title}}"; } }

        /// <summary>
        /// Starts from OverrideNewFormItems when set, otherwise from the adjusted NewFormFields,
        /// then appends one tab. Each of the five DonationTemplateView subviews maps this
        /// template's ID onto a different donation template column, e.g.
        /// ConfirmationEmailTemplateID to PledgeCreatedConfirmationEmailTemplateID. The tab ends
        /// with the standard modifiable tab.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                items.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Donation Templates using for One Time Gift Confirmation Email Template", typeof(DonationTemplateView), "FORCONFIRMATIONEMAILTEMPLATE")
                            .WithMap(new string[]{ "ConfirmationEmailTemplateID", "OneTimeGiftConfirmationEmailTemplateID"}),
                        SubviewConfiguration.SimpleAsFit("Donation Templates using for Pledge Created Confirmation Email Template", typeof(DonationTemplateView), "FORCONFIRMATIONEMAILTEMPLATE")
                            .WithMap(new string[]{ "ConfirmationEmailTemplateID", "PledgeCreatedConfirmationEmailTemplateID"}),
                        SubviewConfiguration.SimpleAsFit("Donation Templates using for Pledge Payment Made Confirmation Email Template", typeof(DonationTemplateView), "FORCONFIRMATIONEMAILTEMPLATE")
                            .WithMap(new string[]{ "ConfirmationEmailTemplateID", "PledgePaymentMadeConfirmationEmailTemplateID"}),
                        SubviewConfiguration.SimpleAsFit("Donation Templates using for Recur Gift Created Confirmation Email Template", typeof(DonationTemplateView), "FORCONFIRMATIONEMAILTEMPLATE")
                            .WithMap(new string[]{ "ConfirmationEmailTemplateID", "RecurGiftCreatedConfirmationEmailTemplateID"}),
                        SubviewConfiguration.SimpleAsFit("Donation Templates using for Recur Gift Payment Made Confirmation Email Template", typeof(DonationTemplateView), "FORCONFIRMATIONEMAILTEMPLATE")
                            .WithMap(new string[]{ "ConfirmationEmailTemplateID", "RecurGiftPaymentMadeConfirmationEmailTemplateID"}),
                        GetModifiableTab("ConfirmationEmailTemplateID")

                    }
                });
                return items;
            }
        }
        /// <summary>
        /// Copies the new form's extra fields and appends the four audit fields only when absent,
        /// so nothing is duplicated. For example, {"ConfirmationEmailTemplateID"} becomes five
        /// entries ending with ModifiedBy.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var l = NewFormAdditionalDataFields.ToList();
                if (!l.Contains("Created")) l.Add("Created");
                if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
                if (!l.Contains("Modified")) l.Add("Modified");
                if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");
                return l.ToArray();
            }
        }
        
        public override string NewFormTitle { get { return "Add Confirmation Email Template"; } }
        
        /// <summary>
        /// Every field is placed with Auto, so each control comes from the attributes on the
        /// matching property.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("DatasourceID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Subject"),
                    FieldConfiguration.Auto("TemplateText"),
                    FieldConfiguration.Auto("Active")
                };
            }
        }
        /// <summary>
        /// Keeps the primary key in the new form's data although it is hidden and disabled, so it
        /// travels with the record.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { "ConfirmationEmailTemplateID"}; } }



    }

}
