/*
 * Defines the admin screens for donor giving level records: a grid, an add form and an edit form.
 * Each record has a GUID key, a title, an amount, an active flag and audit stamps. The attributed
 * properties set each field's validation, defaults and display, and the grid and form members
 * choose which of those fields appear. The edit form is built from the add form's field list, so
 * both screens share one set of fields. The key and the audit stamps travel with the form data
 * without being shown as inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Linq.SqlClient;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

using Galsanex.Common;
namespace Galsanex.Platform.Application.Views
{
    public class DonorGivingLevelView
        : CrudViewBaseSimple<DonorGivingLevel,
                             DonorGivingLevel.Full,
                             DonorGivingLevel.App,
                             Data.tw_DonorGivingLevel,
                             System.Guid>
    {

		//Grid Screen Configuration
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            //Set initial sort for view screen
            layout.InitialSort = new SortBy() { PropertyName = "Amount" };
            // Only the sort property is set here, so the direction is whatever SortBy defaults to.
            return layout;
        }

        //Edit Screen Configuration
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            //Copy new screen version for edit screen
            layout.Items =  this.RunAdjustment(this.NewForm).Items;

            // The edit layout's items are replaced by the adjusted add layout's items, so any
            // change to AdjustNewForm also changes the edit screen. The rest of the passed-in edit
            // layout is kept.
            return layout;
        }


        //Add Screen Configuration
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // The add layout lists Title and Amount, and the amount field does not accept negative
            // values.
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.MoneyField("Amount","Giving Level Amount",new MoneyFieldConfiguration() { AllowNegative = false })
            };

            //Configure the buttons for Save and create new
            layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

            // The toolbar item named SaveNewAndContinue is renamed to SaveNewAndNew before the
            // layout is returned.
            return layout;
        }
		//Data to pull from view to update record
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.PrimaryKey)]
        [IsRequired]
        [NiceName("Donor Giving Level")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid DonorGivingLevelID { get; set; }
        /// <summary>
        /// Title is required, searchable, limited to 100 characters and must be unique. New records
        /// start with a blank title, so the user has to supply one.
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
        public virtual System.String Title { get; set; }
        /// <summary>
        /// Amount must also be unique, so no two giving levels can share an amount. In the grid it
        /// is rendered through the money template.
        /// </summary>
        [IsRequired]
        [NiceName("Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [UniqueValue]
        [IsMoney]
        [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public virtual System.Decimal Amount { get; set; }
        /// <summary>
        /// New records default to active. The three strings give the markup for true, false and an
        /// unknown value.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual System.Boolean Active { get; set; }
        /// <summary>
        /// Set to the current time on creation and disabled, so it cannot be edited on the form.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }
        /// <summary>
        /// Nullable with no default value, and disabled on the form.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? CreatedBy { get; set; }
        /// <summary>
        /// Like Created, it is stamped with the current time when a record is created.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }

		//Table Columns to show
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {  
                var tCols = new FastColumnList();
				
								// The second argument of each Add call is the column width, and
								// the key column is given a width of 0.
								tCols.Add("Title", 240); tCols.Add("DonorGivingLevelID", 0); tCols.Add("Amount", 120); tCols.Add("Active", 54);
                return tCols;
            }
        }
		//Header on Grid
        public override string GridLabelText
        {
            get
            {
                return "Donor Giving Levels";
            }
        }
		
		//Grid Toolbar Configuration
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar= base.GridTopToolbar();

            // The filter picklist is inserted directly after the toolbar item whose type is New.
            // It filters on the boolean Active column and is 120 wide.
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.New, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));
            return toolbar;
        }
		//Initial sort order of grid
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending };

            }
        }


        //Title for the edit form
        public override string EditFormTitle
        {
            get
            {
                return "Edit Donor Giving Level: {{Title}}";
            }
        }
		//Fields/Controls to display on Edit form
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // A non-null OverrideNewFormItems takes precedence. Otherwise the adjusted
                // add-form fields are used, and a fieldset for the key is then appended.
                var tCols = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields); // pull from the new form fields, results in a single form for new and edit
				//Add back the fields that do not show on new page
				tCols.Add(GetModifiableFieldset("DonorGivingLevelID"));
                return tCols;
            }

        }
        //Hidden Fields on Edit Form
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the add form's extra fields, which hold only the key. Each audit
                // field is added only if it is absent, so there are no duplicates. The result is
                // DonorGivingLevelID, Created, CreatedBy, Modified, ModifiedBy.
                var tCols = this.NewFormAdditionalDataFields; // these are the additional fields on new,
                var tList = tCols.ToList();                     // and on edit, we may need some more
                if (!tList.Contains("Created")) tList.Add("Created");
				if (!tList.Contains("CreatedBy")) tList.Add("CreatedBy");
				if (!tList.Contains("Modified")) tList.Add("Modified");
				if (!tList.Contains("ModifiedBy")) tList.Add("ModifiedBy");
                tCols = tList.ToArray();
                return tCols;
            }
        }


        //Title for the add form
        public override string NewFormTitle
        {
            get
            {
                return "Add Donor Giving Level";
            }
        }
		//Fields/Controls to display on Add form
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Title, Amount and Active appear in this order, each built with
                // FieldConfiguration.Auto from its property name.
                return new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.Auto("Title"),
						FieldConfiguration.Auto("Amount"),
						FieldConfiguration.Auto("Active")
					};
            }

        }
        //Additional fields sent to controller, but not the view.
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The key is not a visible field but is sent with the form data.
                var tCols = new string[] { "DonorGivingLevelID" };
                return tCols;
            }
        }

    }

}
