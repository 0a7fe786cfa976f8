/*
 * Extends the Donation CRUD view with parallel sets of states, layouts and actions that show
 * donations scoped to a parent record: a donation appeal, campaign, template or template giving
 * level. Each set starts from a base configuration (Grid, GridForm, New, NewForm, Edit, EditForm
 * or Delete) and passes it through RunAdjustment. It then overwrites the command strings and
 * removes or retargets whatever refers to the parent. A state and its form are linked by an
 * identical LayoutCommand string, and the grid's Delete entries are renamed to the matching
 * parent-scoped delete action. The giving-level set here defines only its grid state.
 */
using System;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
namespace Galsanex.Platform.Application.Views
{
public partial class DonationView: CrudViewBaseSimple<Donation, Donation.Full, Donation.App, tw_Donation, Guid>
{
	/// <summary>
	/// Grid state listing the donations of one donation appeal; rows come from
	/// Donation.App.GetByDonationAppealID, and OperatingOnTypeMatchPropertyName names
	/// DonationAppealID as the property matched to the parent.
	/// </summary>
	public virtual StateConfiguration ForDonationAppeal
	{
		get
		{
			// RunAdjustment runs before the assignments below, so these command, layout and method
			// values override anything it set on the base grid state.
			StateConfiguration state = RunAdjustment(base.Grid);
			
			state.Command = "FORDONATIONAPPEAL";
			// This string is the same one ForDonationAppealForm assigns to its LayoutCommand,
			// which is what pairs this state with that form; renaming one side without the other
			// breaks the pairing.
			state.LayoutCommand = "FORDONATIONAPPEALFORM";
			state.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByDonationAppealID");
			state.OperatingOnTypeMatchPropertyName = "DonationAppealID";
			return state;
		}
	}
    
	public virtual LayoutConfiguration ForDonationAppealForm
	{
		get
		{
			LayoutConfiguration grid = RunAdjustment(base.GridForm);
            grid.LayoutCommand = "FORDONATIONAPPEALFORM";
            // The predicate only passes GridConfiguration items, so the as-cast below never yields
            // null inside this lambda.
            grid.Items.ChangeBy(a => a is GridConfiguration, a =>
            {
                GridConfiguration grid2 = a as GridConfiguration;
                grid2.ColumnSetup.RemoveBy("DonationAppealTitle");
                // The context-menu Delete entry and the top-toolbar Delete item both point to
                // DeleteForDonationAppeal. This way both routes run the same "Remove" action
                // defined further down in this file.
                grid2.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                {
                    x.PropertyName = "DeleteForDonationAppeal";
                    x.Title = "Remove"; 
                    return x;
                });
                // Double-clicking a row runs EditParentDynamic instead of the grid's default
                // double-click action.
                grid2.DoubleClickPropertyName = "EditParentDynamic";				
				return grid2;
			});
			// A default sort is applied only when the adjusted base form has none, so an existing
			// InitialSort is kept.
			if (grid.InitialSort == null) AdjustGridSort(grid);
            grid.TopToolbar.ChangePropertyName("Delete", "DeleteForDonationAppeal");
            grid.Label = LabelConfiguration.TextOnly("Donations");
            // The bottom toolbar can be absent, so the Tree item is removed only when one exists.
            if (grid.BottomToolbar != null) grid.BottomToolbar.RemoveBy("Tree");
            // The focus field is computed after the grid item is changed, so it reflects the final
            // item list.
            grid.FocusPropertyName = FirstFocusableField(grid.Items);
			return grid;
		}
	}
    /// <summary>
    /// Handlebars header for the new-donation form, showing the Title of __view in bold;
    /// NewForDonationAppealForm refers to this property by its exact name.
    /// </summary>
    [TemplateField]
    public string NewForDonationAppealTemplate{ get {return @"<div class='tw-info-header'>Add Donation to Donation Appeal <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

	/// <summary>
	/// Create state for adding a donation under an appeal; it has an icon-only label and opens the
	/// NEWFORDONATIONAPPEALFORM layout.
	/// </summary>
	public virtual StateConfiguration NewForDonationAppeal
	{
		get
		{
			StateConfiguration state = RunAdjustment(base.New);
			
			state.Command = "NEWFORDONATIONAPPEAL";
			state.LayoutCommand = "NEWFORDONATIONAPPEALFORM";
			state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); 
			return state;
		}
	}


	public virtual LayoutConfiguration NewForDonationAppealForm
	{
		get
		{
			LayoutConfiguration layout = RunAdjustment(base.NewForm);

            layout.LayoutCommand = "NEWFORDONATIONAPPEALFORM";
            // The appeal ID field is removed from the form, so the user cannot enter it on this
            // form.
            layout.Items.RemoveBy("DonationAppealID");
            layout.Label.Text = "Add Donation to Donation Appeal";
            // The header template is inserted at index 0, so it sits above every other field.
            layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDonationAppealTemplate"));
            // The plain DonationID field is swapped for a two-column fieldset that holds an auto
            // field for the same DonationID, sized Anchor95 and labelled as find-or-create.
            layout.Items.ReplaceBy(x => x.PropertyName == "DonationID", new FieldSetConfiguration()
            {
                Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),
                Layout = FieldSetLayout.Column2,
                Items = new System.Collections.Generic.List<LayoutFieldConfiguration>()
               		{		
                    FieldConfiguration.Auto("DonationID").WithSize(SizeConfiguration.Anchor95)
                }
            });
            // The save-and-continue button becomes save-and-new, and Enter is bound to it, so
            // pressing Enter saves and opens a fresh form for the next donation.
            layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
            layout.TopToolbar.SetEnter("SaveNewAndNew");
            // Focus is worked out last, after the removal, insertion and replacement, so it points
            // at the first focusable field of the final list.
            layout.FocusPropertyName = FirstFocusableField(layout.Items);

			return layout;
		}
	}
	/// <summary>
	/// Edit state for a donation opened from an appeal; it has an icon-only edit label and opens
	/// EDITFORDONATIONAPPEALFORM.
	/// </summary>
	public virtual StateConfiguration EditForDonationAppeal
	{
		get
		{
			StateConfiguration state = RunAdjustment(base.Edit);

			state.Command = "EDITFORDONATIONAPPEAL";
			state.LayoutCommand = "EDITFORDONATIONAPPEALFORM";
			state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
			return state;
		}
	}
	/// <summary>
	/// Edit form with the appeal ID removed. Unlike the new form, it marks the first focus field in
	/// place through MarkFirstFocusField instead of assigning FocusPropertyName.
	/// </summary>
	public virtual LayoutConfiguration EditForDonationAppealForm
	{
		get
		{
			LayoutConfiguration layout = RunAdjustment(base.EditForm);
            layout.LayoutCommand = "EDITFORDONATIONAPPEALFORM";
            layout.Items.RemoveBy("DonationAppealID");
            MarkFirstFocusField(layout.Items);

			return layout;
		}
	}
    
	/// <summary>
	/// Delete action reached from the appeal grid's context menu and top toolbar; it keeps the base
	/// delete behaviour after RunAdjustment but uses its own command and a "Remove" label.
	/// </summary>
	public virtual ActionConfiguration DeleteForDonationAppeal
	{
		get
		{
			ActionConfiguration action = RunAdjustment(base.Delete);
            action.Command = "DELETEFORDONATIONAPPEAL";
            action.Label.Text = "Remove";
            return action;
		}
	}


	/// <summary>
	/// Campaign set follows the same steps as the appeal set, with DonationCampaign in every name,
	/// ID, column and command; the LayoutCommand strings here must stay equal to those set in
	/// ForDonationCampaignForm.
	/// </summary>
	public virtual StateConfiguration ForDonationCampaign
	{
		get
		{
			StateConfiguration state = RunAdjustment(base.Grid);
			
			state.Command = "FORDONATIONCAMPAIGN";
			state.LayoutCommand = "FORDONATIONCAMPAIGNFORM";
			state.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByDonationCampaignID");
			state.OperatingOnTypeMatchPropertyName = "DonationCampaignID";
			return state;
		}
	}
    
	public virtual LayoutConfiguration ForDonationCampaignForm
	{
		get
		{
			// The grid drops the DonationCampaignTitle column and sends Delete from both the
			// context menu and the top toolbar to DeleteForDonationCampaign.
			LayoutConfiguration grid = RunAdjustment(base.GridForm);
            grid.LayoutCommand = "FORDONATIONCAMPAIGNFORM";
            grid.Items.ChangeBy(a => a is GridConfiguration, a =>
            {
                GridConfiguration grid2 = a as GridConfiguration;
                grid2.ColumnSetup.RemoveBy("DonationCampaignTitle");
                grid2.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                {
                    x.PropertyName = "DeleteForDonationCampaign";
                    x.Title = "Remove"; 
                    return x;
                });
                grid2.DoubleClickPropertyName = "EditParentDynamic";				
				return grid2;
			});
			if (grid.InitialSort == null) AdjustGridSort(grid);
            grid.TopToolbar.ChangePropertyName("Delete", "DeleteForDonationCampaign");
            grid.Label = LabelConfiguration.TextOnly("Donations");
            if (grid.BottomToolbar != null) grid.BottomToolbar.RemoveBy("Tree");
            grid.FocusPropertyName = FirstFocusableField(grid.Items);
			return grid;
		}
	}
    /// <summary>
    /// Header template for the campaign new form; its property name must match the string passed to
    /// TemplateField in NewForDonationCampaignForm.
    /// </summary>
    [TemplateField]
    public string NewForDonationCampaignTemplate{ get {return @"<div class='tw-info-header'>Add Donation to Donation Campaign <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

	public virtual StateConfiguration NewForDonationCampaign
	{
		get
		{
			StateConfiguration state = RunAdjustment(base.New);
			
			state.Command = "NEWFORDONATIONCAMPAIGN";
			state.LayoutCommand = "NEWFORDONATIONCAMPAIGNFORM";
			state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); 
			return state;
		}
	}


	public virtual LayoutConfiguration NewForDonationCampaignForm
	{
		get
		{
			LayoutConfiguration layout = RunAdjustment(base.NewForm);

            layout.LayoutCommand = "NEWFORDONATIONCAMPAIGNFORM";
            // DonationCampaignID is removed before the header is inserted and DonationID is
            // replaced, matching the order used for appeals.
            layout.Items.RemoveBy("DonationCampaignID");
            layout.Label.Text = "Add Donation to Donation Campaign";
            layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDonationCampaignTemplate"));
            layout.Items.ReplaceBy(x => x.PropertyName == "DonationID", new FieldSetConfiguration()
            {
                Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),
                Layout = FieldSetLayout.Column2,
                Items = new System.Collections.Generic.List<LayoutFieldConfiguration>()
               		{		
                    FieldConfiguration.Auto("DonationID").WithSize(SizeConfiguration.Anchor95)
                }
            });
            layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
            layout.TopToolbar.SetEnter("SaveNewAndNew");
            layout.FocusPropertyName = FirstFocusableField(layout.Items);

			return layout;
		}
	}
	public virtual StateConfiguration EditForDonationCampaign
	{
		get
		{
			StateConfiguration state = RunAdjustment(base.Edit);

			state.Command = "EDITFORDONATIONCAMPAIGN";
			state.LayoutCommand = "EDITFORDONATIONCAMPAIGNFORM";
			state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
			return state;
		}
	}
	public virtual LayoutConfiguration EditForDonationCampaignForm
	{
		get
		{
			LayoutConfiguration layout = RunAdjustment(base.EditForm);
            layout.LayoutCommand = "EDITFORDONATIONCAMPAIGNFORM";
            layout.Items.RemoveBy("DonationCampaignID");
            MarkFirstFocusField(layout.Items);

			return layout;
		}
	}
    
	/// <summary>
	/// The campaign delete keeps the base delete behaviour under its own command, labelled
	/// "Remove".
	/// </summary>
	public virtual ActionConfiguration DeleteForDonationCampaign
	{
		get
		{
			ActionConfiguration action = RunAdjustment(base.Delete);
            action.Command = "DELETEFORDONATIONCAMPAIGN";
            action.Label.Text = "Remove";
            return action;
		}
	}


	/// <summary>
	/// Template set repeats the same pattern keyed on DonationTemplateID, with rows fetched through
	/// Donation.App.GetByDonationTemplateID.
	/// </summary>
	public virtual StateConfiguration ForDonationTemplate
	{
		get
		{
			StateConfiguration state = RunAdjustment(base.Grid);
			
			state.Command = "FORDONATIONTEMPLATE";
			state.LayoutCommand = "FORDONATIONTEMPLATEFORM";
			state.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByDonationTemplateID");
			state.OperatingOnTypeMatchPropertyName = "DonationTemplateID";
			return state;
		}
	}
    
	public virtual LayoutConfiguration ForDonationTemplateForm
	{
		get
		{
			// As in the other grid forms, the DonationTemplateTitle column is dropped and both
			// Delete entries are sent to DeleteForDonationTemplate.
			LayoutConfiguration grid = RunAdjustment(base.GridForm);
            grid.LayoutCommand = "FORDONATIONTEMPLATEFORM";
            grid.Items.ChangeBy(a => a is GridConfiguration, a =>
            {
                GridConfiguration grid2 = a as GridConfiguration;
                grid2.ColumnSetup.RemoveBy("DonationTemplateTitle");
                grid2.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                {
                    x.PropertyName = "DeleteForDonationTemplate";
                    x.Title = "Remove"; 
                    return x;
                });
                grid2.DoubleClickPropertyName = "EditParentDynamic";				
				return grid2;
			});
			if (grid.InitialSort == null) AdjustGridSort(grid);
            grid.TopToolbar.ChangePropertyName("Delete", "DeleteForDonationTemplate");
            grid.Label = LabelConfiguration.TextOnly("Donations");
            if (grid.BottomToolbar != null) grid.BottomToolbar.RemoveBy("Tree");
            grid.FocusPropertyName = FirstFocusableField(grid.Items);
			return grid;
		}
	}
    [TemplateField]
    public string NewForDonationTemplateTemplate{ get {return @"<div class='tw-info-header'>Add Donation to Donation Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

	public virtual StateConfiguration NewForDonationTemplate
	{
		get
		{
			StateConfiguration state = RunAdjustment(base.New);
			
			state.Command = "NEWFORDONATIONTEMPLATE";
			state.LayoutCommand = "NEWFORDONATIONTEMPLATEFORM";
			state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); 
			return state;
		}
	}


	/// <summary>
	/// The template new form removes DonationTemplateID, puts the template header first, wraps
	/// DonationID in the find-or-create fieldset and binds Enter to save-and-new.
	/// </summary>
	public virtual LayoutConfiguration NewForDonationTemplateForm
	{
		get
		{
			LayoutConfiguration layout = RunAdjustment(base.NewForm);

            layout.LayoutCommand = "NEWFORDONATIONTEMPLATEFORM";
            layout.Items.RemoveBy("DonationTemplateID");
            layout.Label.Text = "Add Donation to Donation Template";
            layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDonationTemplateTemplate"));
            layout.Items.ReplaceBy(x => x.PropertyName == "DonationID", new FieldSetConfiguration()
            {
                Label = LabelConfiguration.TextOnly("Find an existing Donation or create a new one..."),
                Layout = FieldSetLayout.Column2,
                Items = new System.Collections.Generic.List<LayoutFieldConfiguration>()
               		{		
                    FieldConfiguration.Auto("DonationID").WithSize(SizeConfiguration.Anchor95)
                }
            });
            layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
            layout.TopToolbar.SetEnter("SaveNewAndNew");
            layout.FocusPropertyName = FirstFocusableField(layout.Items);

			return layout;
		}
	}
	public virtual StateConfiguration EditForDonationTemplate
	{
		get
		{
			StateConfiguration state = RunAdjustment(base.Edit);

			state.Command = "EDITFORDONATIONTEMPLATE";
			state.LayoutCommand = "EDITFORDONATIONTEMPLATEFORM";
			state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
			return state;
		}
	}
	public virtual LayoutConfiguration EditForDonationTemplateForm
	{
		get
		{
			LayoutConfiguration layout = RunAdjustment(base.EditForm);
            layout.LayoutCommand = "EDITFORDONATIONTEMPLATEFORM";
            layout.Items.RemoveBy("DonationTemplateID");
            MarkFirstFocusField(layout.Items);

			return layout;
		}
	}
    
	/// <summary>
	/// The template delete keeps the base delete behaviour under its own command, labelled
	/// "Remove".
	/// </summary>
	public virtual ActionConfiguration DeleteForDonationTemplate
	{
		get
		{
			ActionConfiguration action = RunAdjustment(base.Delete);
            action.Command = "DELETEFORDONATIONTEMPLATE";
            action.Label.Text = "Remove";
            return action;
		}
	}


	/// <summary>
	/// Grid state for donations under a template giving level; rows come from
	/// Donation.App.GetByDonationTemplateGivingLevelID, matched on DonationTemplateGivingLevelID,
	/// and it points to the FORDONATIONTEMPLATEGIVINGLEVELFORM layout.
	/// </summary>
	public virtual StateConfiguration ForDonationTemplateGivingLevel
	{
		get
		{
			StateConfiguration state = RunAdjustment(base.Grid);
			
			state.Command = "FORDONATIONTEMPLATEGIVINGLEVEL";
			state.LayoutCommand = "FORDONATIONTEMPLATEGIVINGLEVELFORM";
			state.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByDonationTemplateGivingLevelID");
			state.OperatingOnTypeMatchPropertyName = "DonationTemplateGivingLevelID";
			return state;
		}
	}

}
} // Galsanex.Platform.Application.Views
