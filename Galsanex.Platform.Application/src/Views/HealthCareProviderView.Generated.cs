/*
 * Configures the admin CRUD view for health care provider records. The attributed properties
 * describe each data field, and the overrides build the default grid and the new and edit forms.
 * The ForHealthInfo group builds a variant scoped to one HealthInfoID from those defaults. Each
 * state or action sets a Command and a LayoutCommand, and the matching layout property sets the
 * same LayoutCommand string, so each pair must change together. The nested NiceView places the
 * scoped variant inside a wrapper that shows either an add button or a provider subview, with
 * fewer columns and SecureWith cleared on its states and actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	public partial class HealthCareProviderView
		: CrudViewBaseSimple<HealthCareProvider, HealthCareProvider.Full, HealthCareProvider.App, tw_HealthCareProvider, System.Guid>
	{
		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Health Care Provider")]
		[Hidden]
		[Disabled]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[PrimaryKey]
		public virtual System.Guid HealthCareProviderID { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Health Info")]
		[IsRequired]
		[ForeignKey(typeof(Application.HealthInfo), "HealthInsuranceCompany", "HealthInfoTitle", "Health Info")]
		[PicklistField(PicklistName = typeof(Application.HealthInfo.HealthInfoPickList), Mode = PicklistMode.String)]
		public virtual System.Guid HealthInfoID { get; set; }

		/// <summary>
		/// Display text for the linked HealthInfo. Unlike the other fields it is neither virtual
		/// nor required. It is added to the edit form's additional data fields and to the default
		/// grid. ForHealthInfoForm drops it from the scoped grid, whose rows are fetched for a
		/// single HealthInfoID.
		/// </summary>
		[DataField]
		[Sortable]
		[NiceName("Health Info")]
		[Searchable]
		public string HealthInfoTitle { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Type")]
		[IsRequired]
		[StringLength(100)]
		[NewValue("")]
		[HealthCareProviderTypePickList]
		[Searchable]
		public virtual string Type { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Name")]
		[IsRequired]
		[StringLength(100)]
		[NewValue("")]
		[Searchable]
		public virtual string Name { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Company")]
		[StringLength(255)]
		[NewValue("")]
		[Searchable]
		public virtual string Company { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Work Phone Number")]
		[IsRequired]
		[StringLength(50)]
		[NewValue("")]
		[Searchable]
		public virtual string WorkPhoneNumber { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Cell Phone Number")]
		[StringLength(50)]
		[NewValue("")]
		[Searchable]
		public virtual string CellPhoneNumber { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Home Phone Number")]
		[StringLength(50)]
		[NewValue("")]
		[Searchable]
		public virtual string HomePhoneNumber { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Address Line1")]
		[StringLength(50)]
		[NewValue("")]
		[Searchable]
		public virtual string AddressLine1 { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Address Line2")]
		[StringLength(50)]
		[NewValue("")]
		[Searchable]
		public virtual string AddressLine2 { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("City")]
		[StringLength(100)]
		[NewValue("")]
		[Searchable]
		public virtual string City { get; set; }

		/// <summary>
		/// The picklist names CountryCode as its dynamic property, and AllowNew lets a value fall
		/// outside the list. The stored value is still limited to 50 characters.
		/// </summary>
		[PicklistField(PicklistName = typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = nameof(CountryCode), Mode = PicklistMode.String)]
		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Region")]
		[StringLength(50)]
		[NewValue("")]
		[Searchable]
		public virtual string Region { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Postal Code")]
		[StringLength(50)]
		[NewValue("")]
		[Searchable]
		public virtual string PostalCode { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Country Code")]
		[StringLength(10)]
		[NewValue("")]
		[WorldCountryPickList]
		[Searchable]
		public virtual string CountryCode { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Email Address")]
		[StringLength(255)]
		[NewValue("")]
		[Searchable]
		public virtual string EmailAddress { get; set; }

		/// <summary>
		/// Defaults to true for new records; BoolDisplay supplies the text for true, for false and
		/// for an unknown value.
		/// </summary>
		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Contact")]
		[IsRequired]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool ContactInEmergency { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Notes")]
		[StringLength(1000)]
		[NewValue("")]
		[IsTextArea]
		[Searchable]
		public virtual string Notes { get; set; }

		/// <summary>
		/// Required and used by GridInitialSort, which sorts ascending on it, so rows with a lower
		/// Order come first in the default grid.
		/// </summary>
		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Order")]
		[IsRequired]
		[Searchable]
		public virtual int Order { get; set; }

		/// <summary>
		/// Created and Modified both default to the current time and are disabled in forms;
		/// EditFormAdditionalDataFields adds them and their By fields as extra data.
		/// </summary>
		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Created")]
		[IsRequired]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Created By")]
		[Disabled]
		public virtual System.Guid? CreatedBy { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Modified")]
		[IsRequired]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }

		[DoNotEncode]
		[DataField]
		[Sortable]
		[NiceName("Modified By")]
		[Disabled]
		public virtual System.Guid? ModifiedBy { get; set; }

		public virtual StateConfiguration ForHealthInfo
		{
			get
			{
				// Starts from the grid state and retargets it to
				// HealthCareProvider.App.GetByHealthInfoID, matched on HealthInfoID. Its
				// LayoutCommand must equal the one ForHealthInfoForm sets.
				var state = RunAdjustment(Grid);
				state.Command = "FORHEALTHINFO";
				state.LayoutCommand = "FORHEALTHINFOFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(HealthCareProvider.App), nameof(HealthCareProvider.App.GetByHealthInfoID));
				state.OperatingOnTypeMatchPropertyName = nameof(HealthInfoID);
				return state;
			}
		}

		public virtual LayoutConfiguration ForHealthInfoForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				
				// Use special layout command
				form.LayoutCommand = "FORHEALTHINFOFORM";

				// Rewrites each grid item: it drops the HealthInfoTitle column, turns Delete into
				// DeleteForHealthInfo titled Remove, makes double-click open EditForHealthInfo and
				// adds an EditForHealthInfo entry after Edit.
				form.Items.ChangeBy(a => a is GridConfiguration, a => {
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy("HealthInfoTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
					{
						x.PropertyName = nameof(DeleteForHealthInfo);
						x.Title = "Remove";
						return x;
            		});
					grid.DoubleClickPropertyName = nameof(EditForHealthInfo);
					// The inserted entry's PropertyName is EditForHealthInfo, so the Edit rename
					// that follows matches only the original Edit entry and leaves this one
					// untouched.
					grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration
					{
						PropertyName = nameof(EditForHealthInfo),
						Title = "Edit "
					});
					grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x => {
						x.Title = "Edit Relationship to ";
						return x;
					});
					return grid;
				});

				// Handle special cases with the toolbar
				form.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForHealthInfo));
				// AdjustGridSort runs only when the base form brings no initial sort, so an
				// existing sort is kept.
				if (form.InitialSort == null)
					AdjustGridSort(form);

				// Make the delete button take correct action
				form.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForHealthInfo));

				form.Label = LabelConfiguration.TextOnly("Health Care Providers");
				// BottomToolbar may be null here, hence the check before removing the Tree item.
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy(nameof(Tree));

				// Focus is chosen after all item changes, so it reflects the final item list.
				form.FocusPropertyName = FirstFocusableField(form.Items);
				
				return form;
			}
		}

		[TemplateField]
		public string NewForHealthInfoTemplate
		{
			get
			{
				// The HealthInsuranceCompany value is read from the __view context with Handlebars
				// syntax; this header is inserted at the top of NewForHealthInfoForm.
				return @"<div class='tw-info-header'>Add Health Care Provider to Health Info <b>{{#with __view}}{{HealthInsuranceCompany}}{{/with}}</b></div>";
			}
		}

		public virtual StateConfiguration NewForHealthInfo
		{
			get
			{
				// Reuses the New state under scoped command names; the icon-only label passes null
				// text.
				var state = RunAdjustment(New);
				state.Command = "NEWFORHEALTHINFO";
				state.LayoutCommand = "NEWFORHEALTHINFOFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
			}
		}

		public virtual LayoutConfiguration NewForHealthInfoForm
		{
			get
			{				
				// Removes the HealthInfoID field, puts the template header at index 0 and swaps
				// the HealthCareProviderID field for a fieldset that holds an autocomplete on that
				// ID.
				var form = RunAdjustment(NewForm);
				var map = new ParameterMap("HealthCareProviderTitle", "HealthCareProviderTitle");
				
				form.LayoutCommand = "NEWFORHEALTHINFOFORM";
				form.Items.RemoveBy("HealthInfoID");
				form.Label.Text = "Add Health Care Provider to Health Info";
				

				// Insert template
				form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForHealthInfoTemplate)));

				// Replace the ID field with an autocomplete
				form.Items.ReplaceBy(x => x.PropertyName == nameof(HealthCareProviderID),
					new FieldSetConfiguration
					{
						// Change the label
						Label = LabelConfiguration.TextOnly("Find an existing Health Care Provider or create a new one..."),
						Layout = FieldSetLayout.StackedFields,
						Items = new List<LayoutFieldConfiguration>
						{
							// Insert an autocomplete
							FieldConfiguration.Auto(nameof(HealthCareProviderID)).WithSize(SizeConfiguration.Anchor95)
						}
					});

				// Make it so that it's easy to add multiple providers in succession
				form.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
				form.TopToolbar.SetEnter(nameof(SaveNewAndNew));

				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}

		public virtual StateConfiguration EditForHealthInfo
		{
			get
			{
				// Reuses Edit under scoped commands. EditForHealthInfoForm only removes the
				// HealthInfoID field and marks the first focus field.
				var state = RunAdjustment(Edit);
				state.Command = "EDITFORHEALTHINFO";
				state.LayoutCommand = "EDITFORHEALTHINFOFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return state;
			}
		}

		public virtual LayoutConfiguration EditForHealthInfoForm
		{
			get
			{
				var form = RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORHEALTHINFOFORM";
				form.Items.RemoveBy("HealthInfoID");

				// Here the focus is marked on the items themselves, while the other scoped forms
				// assign FocusPropertyName from FirstFocusableField.
				MarkFirstFocusField(form.Items);
				return form;
			}
		}

		public virtual ActionConfiguration DeleteForHealthInfo
		{
			get
			{
				// Reuses the Delete action under DELETEFORHEALTHINFO and relabels it Remove.
				// ForHealthInfoForm points both the context menu and the toolbar delete at this
				// property.
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORHEALTHINFO";
				action.Label.Text = "Remove";
				return action;
			}
		}





		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Columns are listed in display order with their widths: both ID columns get 0,
				// ContactInEmergency gets 162 and the rest get 120.
				var list = new FastColumnList();
				list.Add("HealthCareProviderID", 0);
				list.Add("HealthInfoTitle", 120);
				list.Add("HealthInfoID", 0);
				list.Add("Type", 120);
				list.Add("Name", 120);
				list.Add("Company", 120);
				list.Add("WorkPhoneNumber", 120);
				list.Add("CellPhoneNumber", 120);
				list.Add("HomePhoneNumber", 120);
				list.Add("AddressLine1", 120);
				list.Add("AddressLine2", 120);
				list.Add("City", 120);
				list.Add("Region", 120);
				list.Add("PostalCode", 120);
				list.Add("CountryCode", 120);
				list.Add("EmailAddress", 120);
				list.Add("ContactInEmergency", 162);
				list.Add("Notes", 120);
				list.Add("Order", 120);
				return list;
			}
		}

		public override string GridLabelText => "Health Care Providers";

		public override SortBy GridInitialSort
		{
			get { return new SortBy { PropertyName = "Order", Direction = SortDirection.Ascending }; }
		}

		public override string EditFormTitle
		{
			get { return "Edit Health Care Provider"; }
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get 
			{ 
				// Starts from OverrideNewFormItems when it is set, otherwise from the adjusted
				// NewFormFields, then appends the modifiable fieldset for HealthCareProviderID.
				var list =  OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				list.Add(GetModifiableFieldset("HealthCareProviderID"));
				return list;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{ 
				// Copies NewFormAdditionalDataFields and appends each audit field and
				// HealthInfoTitle only if it is missing, so no name appears twice. For example,
				// HealthCareProviderID alone becomes HealthCareProviderID, Created, CreatedBy,
				// Modified, ModifiedBy, HealthInfoTitle.
				var list = NewFormAdditionalDataFields;
				var x = list.ToList();
				if (!x.Contains("Created")) x.Add("Created");
				if (!x.Contains("CreatedBy")) x.Add("CreatedBy");
				if (!x.Contains("Modified")) x.Add("Modified");
				if (!x.Contains("ModifiedBy")) x.Add("ModifiedBy");
				if (!x.Contains("HealthInfoTitle")) x.Add("HealthInfoTitle");
				list = x.ToArray();
				return list;
			}
		}

		public override string NewFormTitle
		{
			get { return "Add Health Care Provider"; }
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Lists every data field except the ID, title and audit fields, with the
				// HealthInfoID picklist first. AdjustNewForm lays out a smaller, grouped set.
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("HealthInfoID"),
					FieldConfiguration.Auto("Type"),
					FieldConfiguration.Auto("Name"),
					FieldConfiguration.Auto("Company"),
					FieldConfiguration.Auto("WorkPhoneNumber"),
					FieldConfiguration.Auto("CellPhoneNumber"),
					FieldConfiguration.Auto("HomePhoneNumber"),
					FieldConfiguration.Auto("AddressLine1"),
					FieldConfiguration.Auto("AddressLine2"),
					FieldConfiguration.Auto("City"),
					FieldConfiguration.Auto("Region"),
					FieldConfiguration.Auto("PostalCode"),
					FieldConfiguration.Auto("CountryCode"),
					FieldConfiguration.Auto("EmailAddress"),
					FieldConfiguration.Auto("ContactInEmergency"),
					FieldConfiguration.Auto("Notes"),
					FieldConfiguration.Auto("Order"),
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new[] { "HealthCareProviderID" };
			}
		}



		/// <summary>
		/// Variant for embedding under a HealthInfo. It adds HasProviders and FullAddress as data
		/// fields, plus a wrapper state and form. Its overrides remove breadcrumbs, labels and
		/// SecureWith.
		/// </summary>
		public class NiceView : HealthCareProviderView
		{
			[DataField]
			public bool HasProviders { get; set; }

			[DataField]
			[NiceName("Address")]
			public string FullAddress { get; set; }

			public StateConfiguration ForHealthInfoWrapper
			{
				get
				{
					var state = new StateConfiguration();
					state.Command = "FORHEALTHINFOWRAPPER";
					state.LayoutCommand = "FORHEALTHINFOWRAPPERFORM";
					state.OperatingOnTypes = new List<Type> { typeof(HealthCareProvider) };

					state.Method = MethodConfiguration.LambdaMethod(p =>
					{
						// HasProviders stays false when HealthInfoID is missing or null, when the
						// lookup returns null or when it returns no rows; an ID with two providers
						// yields true.
						var hasProviders = false;
						if (p.GetValueOr<Guid?>(nameof(HealthInfoID), null) is Guid id)
						{
							var result = HealthCareProvider.App.GetByHealthInfoID(id, null);
							if (result is object)
							{
								hasProviders = result.Count > 0;
							}
						}

						p[nameof(HasProviders)] = hasProviders;
						return p;
					});
					return state;
				}
			}

			public LayoutConfiguration ForHealthInfoWrapperForm
			{
				get
				{
					var form = new FormConfiguration();
					form.LayoutCommand = "FORHEALTHINFOWRAPPERFORM";
					// The wrapper form carries only HealthInfoID and HasProviders. With data
					// changes listened for, the button shows when HasProviders is false and the
					// FORHEALTHINFO subview shows when it is true, so exactly one is visible.
					form.DataFields = new List<string> { nameof(HealthInfoID), nameof(HasProviders) };
					form.ListenForDataChanges = true;
					form.Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Button(nameof(NewForHealthInfo)).WithDataAwareness(new DataAwareChangeConfiguration
						{
							Type = DataAwareChangeTypeEnum.Visible,
							Value = false,
							PropertyName = nameof(HasProviders)
						}),
						 SubviewConfiguration.Simple("null", typeof(HealthCareProviderView.NiceView), "FORHEALTHINFO")
							.WithDataAwareness(new DataAwareChangeConfiguration
							{
								Type = DataAwareChangeTypeEnum.Visible,
								Value = true,
								PropertyName = nameof(HasProviders)
							}).WithCssClass("tw-view-no-min"),
					};
					return form;
				}
			}

			public override LayoutConfiguration EditForm
			{
				get
				{
					var layout = base.EditForm;
					// Drops the last edit-form item. In the shown field lists that item is the
					// fieldset from GetModifiableFieldset. An empty item list would throw here.
					layout.Items.RemoveAt(layout.Items.Count - 1);
					layout.NoBreadcrumbs = true;
					return layout;
				}
			}

			public override StateConfiguration ForHealthInfo
			{
				get
				{
					// Remove security from subview
					var state = base.ForHealthInfo;
					state.SecureWith = null;
					return state;
				}
			}

			public override LayoutConfiguration ForHealthInfoForm
			{
				get
				{
					var layout = base.ForHealthInfoForm;
					layout.Label = null;
					layout.BottomToolbar = null;
					layout.NoBreadcrumbs = true;

					// FullAddress joins the data fields so the 200-wide Address column below has a
					// value to show.
					layout.DataFields.Add(nameof(FullAddress));

					// Remove add
					layout.TopToolbar.RemoveBy(x => x.Type == ToolbarItemType.NewForParent);

					// Show fewer fields in grid
					var grid = layout.Items.GetFirstGrid();
					grid.HideCheckmarks = true;
					// The replacement column list keeps both IDs at width 0 and shows FullAddress
					// instead of the separate address, email and notes columns.
					grid.ColumnSetup = new FastColumnList
					{
						{ nameof(HealthCareProviderID), 0 },
						{ nameof(HealthInfoID), 0 },
						{ nameof(Type), 120 },
						{ nameof(Name), 120 },
						{ nameof(Company), 120 },
						{ nameof(ContactInEmergency), 162 },
						{ nameof(WorkPhoneNumber), 120 },
						{ nameof(CellPhoneNumber), 120 },
						{ nameof(FullAddress), 200 },
					};
					return layout;
				}
			}

			public override StateConfiguration NewForHealthInfo
			{
				get
				{
					// Remove security
					var state = base.NewForHealthInfo;
					state.SecureWith = null;
					return state;
				}
			}

			public override LayoutConfiguration NewForHealthInfoForm
			{
				get
				{
					var layout = base.NewForHealthInfoForm;
					// The base form put SaveNewAndNew on the toolbar and bound Enter to it; this
					// removes that button and leaves the other save actions, whose SecureWith this
					// class clears.
					layout.TopToolbar.RemoveBy(nameof(SaveNewAndNew));
					layout.NoBreadcrumbs = true;
					return layout;
				}
			}

			public override ActionConfiguration SaveNewAndContinue
			{
				get
				{
					// Remove security
					var action = base.SaveNewAndContinue;
					action.SecureWith = null;
					return action;
				}
			}

			public override ActionConfiguration SaveNewAndClose
			{
				get
				{
					// Remove security
					var action = base.SaveNewAndClose;
					action.SecureWith = null;
					return action;
				}
			}

			public override StateConfiguration Edit
			{
				get
				{
					// Remove security
					var state = base.Edit;
					state.SecureWith = null;
					return state;
				}
			}

			public override ActionConfiguration SaveAndClose
			{
				get
				{
					// Remove security
					var action = base.SaveAndClose;
					action.SecureWith = null;
					return action;
				}
			}

			public override ActionConfiguration Delete
			{
				get
				{
					// Remove security
					var action = base.Delete;
					action.SecureWith = null;
					return action;
				}
			}
		}
	}
}
