/*
 * Reshapes the health care provider forms. A PersonTitle data field feeds the form labels,
 * AdjustNewForm groups fields into horizontal rows, and AdjustEditForm reuses those adjusted
 * new-form items plus the modifiable fieldset.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;


namespace Galsanex.Platform.Application.Views
{
	public partial class HealthCareProviderView 
	{
		[DataField]
		public string PersonTitle
		{
			get; set;
		}

		public override LayoutConfiguration AdjustEditForm ( LayoutConfiguration layout )
		{
			// PersonTitle fills the {{PersonTitle}} placeholder in the label; HealthConditionID is
			// added to the data fields without a form item.
			layout.DataFields.Add("PersonTitle");
			layout.DataFields.Add("HealthConditionID");

			layout.Label = LabelConfiguration.TextOnly("Health Care Provider for {{PersonTitle}}");
			// Items come from the adjusted NewForm, so the edit and new forms share one layout,
			// with the modifiable fieldset appended last.
			var baseCall = RunAdjustment(NewForm);
			layout.Items = baseCall.Items;
			layout.Items.Add(GetModifiableFieldset("HealthCareProviderID"));
			return layout;
		}

		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{
			// Replaces the items entirely: Name and Company, the three phone numbers, the two
			// address lines, and City, Region and PostalCode each share a horizontal row.
			// HealthInfoID, ContactInEmergency, Notes and Order are left out.
			layout.Items = new List<LayoutFieldConfiguration>
			{
				FieldConfiguration.Auto("Type"),
				{
					new Fast.Horizontal(new Fast.Fields.Horizontal
					{
						"Name", "Company"
					})
				},
				{ new Fast.Horizontal(new Fast.Fields.Horizontal {
					"WorkPhoneNumber", "CellPhoneNumber", "HomePhoneNumber"
					})
                },
                FieldConfiguration.Auto("EmailAddress"),
				 FieldConfiguration.Auto("CountryCode"),
				{ new Fast.Horizontal(new Fast.Fields.Horizontal {
					"AddressLine1", "AddressLine2" })
				},
				{ new Fast.Horizontal(new Fast.Fields.Horizontal {
					"City", "Region", "PostalCode"
					})
				},
			};
			return layout;
		}

		public StateConfiguration ChangeNewForHealthInfo(StateConfiguration state)
		{
			// Points the state at HealthCareProvider.App.NewWithPersonIntact and gives it a New
			// label with the add icon.
			state.Method = MethodConfiguration.MethodInvoke(typeof(HealthCareProvider.App), nameof(HealthCareProvider.App.NewWithPersonIntact));
			state.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");

			return state;
		}

		public LayoutConfiguration ChangeNewForHealthInfoForm(LayoutConfiguration layout)
		{
			layout.DataFields.Add("PersonTitle");
			layout.Items = RunAdjustment(NewForm).Items;
			layout.Label = LabelConfiguration.TextOnly("Add Healthcare Provider for {{PersonTitle}}");
			return layout;
		}

		public LayoutConfiguration ChangeForHealthInfoForm(LayoutConfiguration layout)
		{
			// Removes the EditForHealthInfoForm toolbar item and sends grid double-clicks to Edit
			// instead of the EditForHealthInfo set by ForHealthInfoForm.
			layout.TopToolbar.RemoveBy("EditForHealthInfoForm");
			
			var grid = layout.Items.GetFirstGrid();
			grid.DoubleClickPropertyName = nameof(Edit);
			
			return layout;
		}
	}
}
