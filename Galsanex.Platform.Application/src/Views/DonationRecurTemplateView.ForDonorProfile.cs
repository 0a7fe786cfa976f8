/*
 * Builds parent-scoped variants of the view's base grid, new, edit and delete configurations so
 * that donation recur templates can be listed and managed under a donation template, donor
 * profile, fund or meta data group. Each getter takes a base configuration through RunAdjustment
 * and then overrides its command names, labels and fields. A state and its form are tied by a
 * shared LayoutCommand string: for example, ForDonorProfile sets "FORDONORPROFILEFORM", and the
 * ForDonorProfileForm getter sets the same value. The grid's context menu and top toolbar entries
 * are renamed to the matching Delete... action property names, so the delete action that runs is
 * the parent-scoped one labelled Remove.
 */
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	public partial class DonationRecurTemplateView
	{
		/// <summary>
		/// Edit state whose LayoutCommand matches the form getter below; the label has a null text
		/// and only the edit icon.
		/// </summary>
		public virtual StateConfiguration EditForDonationTemplate {
			get {
				var edit = RunAdjustment(base.Edit);
				edit.Command = "EDITFORDONATIONTEMPLATE";
				edit.LayoutCommand = "EDITFORDONATIONTEMPLATEFORM";
				edit.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return edit;
			}
		}
		public virtual LayoutConfiguration EditForDonationTemplateForm {
			get {
				var editForm = RunAdjustment(base.EditForm);
				editForm.LayoutCommand = "EDITFORDONATIONTEMPLATEFORM";
				// The DonationTemplateID field is dropped from the edit form's items, so this form
				// does not show that key.
				editForm.Items.RemoveBy("DonationTemplateID");

				// Runs after the removal, so the focus mark can only land on a field that is still
				// in the list.
				MarkFirstFocusField(editForm.Items);
				return editForm;
			}
		}

		public virtual ActionConfiguration DeleteForDonationTemplate {
			get {
				var delete = RunAdjustment(base.Delete);
				delete.Command = "DELETEFORDONATIONTEMPLATE";
				// Only the text of the existing label is changed, so this relies on base.Delete
				// having a non-null Label.
				delete.Label.Text = "Remove";
				return delete;
			}
		}

		public virtual StateConfiguration ForDonorProfile {
			get {
				var grid = RunAdjustment(base.Grid);
				grid.Command = "FORDONORPROFILE";
				grid.LayoutCommand = "FORDONORPROFILEFORM";
				// Grid rows come from invoking GetByDonorProfileID on DonationRecurTemplate.App,
				// and OperatingOnTypeMatchPropertyName names DonorProfileID as the property
				// matched for this state.
				grid.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "GetByDonorProfileID");
				grid.OperatingOnTypeMatchPropertyName = "DonorProfileID";
				return grid;
			}
		}
		public virtual LayoutConfiguration ForDonorProfileForm {
			get {
				var gridForm = RunAdjustment(base.GridForm);
				gridForm.LayoutCommand = "FORDONORPROFILEFORM";
				// The predicate passes only GridConfiguration items to the change lambda, so the
				// as-cast inside it cannot yield null.
				gridForm.Items.ChangeBy(
					a => a is GridConfiguration,
					a => {
						var grid = a as GridConfiguration;
						// Removes the DonorProfileTitle column from this grid's column setup.
						grid.ColumnSetup.RemoveBy("DonorProfileTitle");
						// Retargets the context menu's Delete entry to the DeleteForDonorProfile
						// action defined below and renames it Remove; other menu entries pass
						// through unchanged.
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
							x.PropertyName = "DeleteForDonorProfile";
							x.Title = "Remove";
							return x;
						});
						// Double-clicking a row opens EditParentDynamic instead of the grid's
						// default double-click target.
						grid.DoubleClickPropertyName = "EditParentDynamic";
						return grid;
					});

				// A sort already set on the base form is kept; AdjustGridSort runs only when
				// InitialSort is null.
				if(gridForm.InitialSort == null) AdjustGridSort(gridForm);

				// The toolbar's Delete entry is renamed to the same action as the context menu, so
				// both trigger DeleteForDonorProfile.
				gridForm.TopToolbar.ChangePropertyName("Delete", "DeleteForDonorProfile");
				gridForm.Label = LabelConfiguration.TextOnly("Donation Recur Templates");
				// BottomToolbar may be null and is checked before its Tree entry is removed;
				// TopToolbar is used without a check.
				if(gridForm.BottomToolbar != null) gridForm.BottomToolbar.RemoveBy("Tree");
				// The focus field is computed from the grid form's item list after the grid
				// changes above.
				gridForm.FocusPropertyName = FirstFocusableField(gridForm.Items);
				return gridForm;
			}
		}

		/// <summary>
		/// Header markup for the new form; {{#with __view}} reads CalculatedGivingName from the
		/// view context, so the header shows the donor profile's name.
		/// </summary>
		[TemplateField]
		public string NewForDonorProfileTemplate { get { return "<div class='tw-info-header'>Add Donation Recur Template to Donor Profile <b>{{#with __view}}{{CalculatedGivingName}}{{/with}}</b></div>"; } }

		public virtual StateConfiguration NewForDonorProfile {
			get {
				var @new = RunAdjustment(base.New);
				@new.Command = "NEWFORDONORPROFILE";
				@new.LayoutCommand = "NEWFORDONORPROFILEFORM";
				@new.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return @new;
			}
		}
		public virtual LayoutConfiguration NewForDonorProfileForm {
			get {
				var newForm = RunAdjustment(base.NewForm);
				var parameterMap = new ParameterMap("RecurType", "DonationRecurTemplateTitle");
				newForm.LayoutCommand = "NEWFORDONORPROFILEFORM";
				newForm.Items.RemoveBy("DonorProfileID");
				newForm.Label.Text = "Add Donation Recur Template to Donor Profile";
				// Inserted at index 0, so the header sits above every other field of the new form.
				newForm.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDonorProfileTemplate"));
				// The plain DonationRecurTemplateID field is replaced by a vertically filling
				// field set that holds an Auto field for the same property at Anchor95 size, under
				// a find-or-create label.
				newForm.Items.ReplaceBy(
					x => x.PropertyName == "DonationRecurTemplateID",
					new FieldSetConfiguration {
						Label = LabelConfiguration.TextOnly("Find an existing Donation Recur Template or create a new one..."),
						Layout = FieldSetLayout.FillVertical,
						Items = new List<LayoutFieldConfiguration> {
							FieldConfiguration.Auto("DonationRecurTemplateID").WithSize(SizeConfiguration.Anchor95)
						}
					});
				// SaveNewAndContinue becomes SaveNewAndNew, and Enter is bound to it, so pressing
				// Enter saves and opens a fresh new form.
				newForm.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				newForm.TopToolbar.SetEnter("SaveNewAndNew");
				// Computed last, from the final item list that includes the inserted header and
				// the field set.
				newForm.FocusPropertyName = FirstFocusableField(newForm.Items);
				return newForm;
			}
		}

		public virtual StateConfiguration EditForDonorProfile {
			get {
				var edit = RunAdjustment(base.Edit);
				edit.Command = "EDITFORDONORPROFILE";
				edit.LayoutCommand = "EDITFORDONORPROFILEFORM";
				edit.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return edit;
			}
		}
		public virtual LayoutConfiguration EditForDonorProfileForm {
			get {
				var editForm = RunAdjustment(base.EditForm);
				editForm.LayoutCommand = "EDITFORDONORPROFILEFORM";
				// Same as the donation template edit form, but the DonorProfileID field is
				// removed.
				editForm.Items.RemoveBy("DonorProfileID");

				MarkFirstFocusField(editForm.Items);
				return editForm;
			}
		}

		public virtual ActionConfiguration DeleteForDonorProfile {
			get {
				var delete = RunAdjustment(base.Delete);
				delete.Command = "DELETEFORDONORPROFILE";
				delete.Label.Text = "Remove";
				return delete;
			}
		}

		/// <summary>
		/// Fund-scoped grid state: rows come from GetByFundID, and FundID is the match property.
		/// </summary>
		public virtual StateConfiguration ForFund {
			get {
				var grid = RunAdjustment(base.Grid);
				grid.Command = "FORFUND";
				grid.LayoutCommand = "FORFUNDFORM";
				grid.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "GetByFundID");
				grid.OperatingOnTypeMatchPropertyName = "FundID";
				return grid;
			}
		}
		public virtual LayoutConfiguration ForFundForm {
			get {
				var gridForm = RunAdjustment(base.GridForm);
				gridForm.LayoutCommand = "FORFUNDFORM";
				gridForm.Items.ChangeBy(
					a => a is GridConfiguration,
					a => {
						var grid = a as GridConfiguration;
						// The FundTitle column is removed, and delete and double-click are
						// rerouted exactly as in the donor profile grid.
						grid.ColumnSetup.RemoveBy("FundTitle");
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
							x.PropertyName = "DeleteForFund";
							x.Title = "Remove";
							return x;
						});
						grid.DoubleClickPropertyName = "EditParentDynamic";
						return grid;
					});

				if(gridForm.InitialSort == null) AdjustGridSort(gridForm);

				gridForm.TopToolbar.ChangePropertyName("Delete", "DeleteForFund");
				gridForm.Label = LabelConfiguration.TextOnly("Donation Recur Templates");
				if(gridForm.BottomToolbar != null) gridForm.BottomToolbar.RemoveBy("Tree");
				gridForm.FocusPropertyName = FirstFocusableField(gridForm.Items);
				return gridForm;
			}
		}

		/// <summary>
		/// Header for the fund new form; it renders the Title of the view context.
		/// </summary>
		[TemplateField]
		public string NewForFundTemplate { get { return "<div class='tw-info-header'>Add Donation Recur Template to Fund <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		public virtual StateConfiguration NewForFund {
			get {
				var @new = RunAdjustment(base.New);
				@new.Command = "NEWFORFUND";
				@new.LayoutCommand = "NEWFORFUNDFORM";
				@new.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return @new;
			}
		}
		public virtual LayoutConfiguration NewForFundForm {
			get {
				var newForm = RunAdjustment(base.NewForm);
				var parameterMap = new ParameterMap("RecurType", "DonationRecurTemplateTitle");
				newForm.LayoutCommand = "NEWFORFUNDFORM";
				// The FundID field is removed before the header is inserted and the lookup field
				// set is swapped in.
				newForm.Items.RemoveBy("FundID");
				newForm.Label.Text = "Add Donation Recur Template to Fund";
				newForm.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForFundTemplate"));
				newForm.Items.ReplaceBy(
					x => x.PropertyName == "DonationRecurTemplateID",
					new FieldSetConfiguration {
						Label = LabelConfiguration.TextOnly("Find an existing Donation Recur Template or create a new one..."),
						Layout = FieldSetLayout.FillVertical,
						Items = new List<LayoutFieldConfiguration> {
							FieldConfiguration.Auto("DonationRecurTemplateID").WithSize(SizeConfiguration.Anchor95)
						}
					});
				newForm.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				newForm.TopToolbar.SetEnter("SaveNewAndNew");
				newForm.FocusPropertyName = FirstFocusableField(newForm.Items);
				return newForm;
			}
		}

		public virtual StateConfiguration EditForFund {
			get {
				var edit = RunAdjustment(base.Edit);
				edit.Command = "EDITFORFUND";
				edit.LayoutCommand = "EDITFORFUNDFORM";
				edit.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return edit;
			}
		}
		public virtual LayoutConfiguration EditForFundForm {
			get {
				var editForm = RunAdjustment(base.EditForm);
				editForm.LayoutCommand = "EDITFORFUNDFORM";
				// The FundID field is removed before focus is marked, as in the other edit forms.
				editForm.Items.RemoveBy("FundID");

				MarkFirstFocusField(editForm.Items);
				return editForm;
			}
		}

		public virtual ActionConfiguration DeleteForFund {
			get {
				var delete = RunAdjustment(base.Delete);
				delete.Command = "DELETEFORFUND";
				delete.Label.Text = "Remove";
				return delete;
			}
		}

		/// <summary>
		/// Meta-data-group-scoped grid state: rows come from GetByMetaDataGroupID, and
		/// MetaDataGroupID is the match property.
		/// </summary>
		public virtual StateConfiguration ForMetaDataGroup {
			get {
				var grid = RunAdjustment(base.Grid);
				grid.Command = "FORMETADATAGROUP";
				grid.LayoutCommand = "FORMETADATAGROUPFORM";
				grid.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "GetByMetaDataGroupID");
				grid.OperatingOnTypeMatchPropertyName = "MetaDataGroupID";
				return grid;
			}
		}
		public virtual LayoutConfiguration ForMetaDataGroupForm {
			get {
				var gridForm = RunAdjustment(base.GridForm);
				gridForm.LayoutCommand = "FORMETADATAGROUPFORM";
				gridForm.Items.ChangeBy(
					a => a is GridConfiguration,
					a => {
						var grid = a as GridConfiguration;
						// The MetaDataGroupTitle column is removed, and the context menu Delete
						// entry is pointed at DeleteForMetaDataGroup.
						grid.ColumnSetup.RemoveBy("MetaDataGroupTitle");
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
							x.PropertyName = "DeleteForMetaDataGroup";
							x.Title = "Remove";
							return x;
						});
						grid.DoubleClickPropertyName = "EditParentDynamic";
						return grid;
					});

				if(gridForm.InitialSort == null) AdjustGridSort(gridForm);

				// The toolbar Delete entry is renamed to DeleteForMetaDataGroup to match the
				// context menu.
				gridForm.TopToolbar.ChangePropertyName("Delete", "DeleteForMetaDataGroup");
				gridForm.Label = LabelConfiguration.TextOnly("Donation Recur Templates");
				if(gridForm.BottomToolbar != null) gridForm.BottomToolbar.RemoveBy("Tree");
				gridForm.FocusPropertyName = FirstFocusableField(gridForm.Items);
				return gridForm;
			}
		}

		/// <summary>
		/// Header for the meta data group new form; like the fund header, it renders Title from the
		/// view context.
		/// </summary>
		[TemplateField]
		public string NewForMetaDataGroupTemplate { get { return "<div class='tw-info-header'>Add Donation Recur Template to Meta Data Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

		/// <summary>
		/// New state for the meta data group; its LayoutCommand names NEWFORMETADATAGROUPFORM as
		/// the form it opens.
		/// </summary>
		public virtual StateConfiguration NewForMetaDataGroup {
			get {
				var @new = RunAdjustment(base.New);
				@new.Command = "NEWFORMETADATAGROUP";
				@new.LayoutCommand = "NEWFORMETADATAGROUPFORM";
				@new.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return @new;
			}
		}
	}
}
