/*
 * Configures the grid, the add form and the edit form for gradebook student progress items. The
 * add form lists the editable fields. The edit form reuses those fields and appends a tab holding
 * an entries subview and a modifiable tab. The edit form's extra data fields start from the add
 * form's list and gain the audit and title fields. Because of this, changes to NewFormFields or
 * NewFormAdditionalDataFields also reach the edit form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public partial class GradebookStudentProgressItemView
    {

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Key columns are listed with width 0 and the others with 120. Every column here
                // must match a data field declared on the view.
                return new FastColumnList
                {
                    {"GradebookStudentProgressItemID",0},
                    {"GradebookStudentProgressTitle",120},
                    {"GradebookStudentProgressID",0},
                    {"RegistrationTitle",120},
                    {"RegistrationID",0},
                    {"TotalPossiblePoints",120},
                    {"CalculatedGrade",120},
                    {"CalculatedPoints",120},
                    {"CalculatedPercentage",120},
                    {"OverrideGrade",120},
                    {"OverridePoints",120},
                    {"OverridePercentage",120},
                };
            }
        }

        public override string GridLabelText
        {
            get { return "Gradebook Student Progress Items"; }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                // The grid starts sorted by progress title, A to Z.
                return new SortBy() { PropertyName = "GradebookStudentProgressTitle", Direction = SortDirection.Ascending };
            }
        }

        public override string EditFormTitle
        {
            get { return "Edit Gradebook Student Progress Item"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // A non-null OverrideNewFormItems replaces the adjusted add-form fields. Otherwise
                // the edit form begins from the same fields as the add form.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The tab is appended after the shared fields. It holds the entries subview,
                // filtered by the FORGRADEBOOKSTUDENTPROGRESSITEM command, and the modifiable tab
                // keyed on the item ID.
                fields.Add(new TabConfiguration
					{
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>
						{
							SubviewConfiguration.SimpleAsFit("Gradebook Student Progress Item Entries",typeof(GradebookStudentProgressItemEntryView),"FORGRADEBOOKSTUDENTPROGRESSITEM"),
							GetModifiableTab("GradebookStudentProgressItemID"),
						}
					});
                return fields;
            }
        }

		public override string[] EditFormAdditionalDataFields
        {
			get
			{
				// Starts from the add form's list, which holds only the primary key.
				string[] newArray = NewFormAdditionalDataFields;
				List<string> list = newArray.ToList();

				// Each Contains check keeps the name from being added twice if the add-form list
				// already has it. With the current add-form list, the result has seven entries:
				// the ID, Created, CreatedBy, Modified, ModifiedBy, GradebookStudentProgressTitle
				// and RegistrationTitle.
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				if (!list.Contains("GradebookStudentProgressTitle")) list.Add("GradebookStudentProgressTitle");
				if (!list.Contains("RegistrationTitle")) list.Add("RegistrationTitle");
				// A new array is built, so the array from NewFormAdditionalDataFields is never
				// modified.
				newArray = list.ToArray();
				return newArray;
			}
        }

		public override string NewFormTitle
        {
            get { return "Add Gradebook Student Progress Item"; }
        }

		public override List<LayoutFieldConfiguration> NewFormFields
        {
            get { return new List<LayoutFieldConfiguration>
                             {
                                    FieldConfiguration.Auto("GradebookStudentProgressID"),
                                    FieldConfiguration.Auto("RegistrationID"),
                                    FieldConfiguration.Auto("TotalPossiblePoints"),
                                    FieldConfiguration.Auto("CalculatedGrade"),
                                    FieldConfiguration.Auto("CalculatedPoints"),
                                    FieldConfiguration.Auto("CalculatedPercentage"),
                                    FieldConfiguration.Auto("OverrideGrade"),
                                    FieldConfiguration.Auto("OverridePoints"),
                                    FieldConfiguration.Auto("OverridePercentage"),
                             }; }
        }

		public override string[] NewFormAdditionalDataFields
        {
            get
            {
					// Only the key is carried as hidden data on add. The edit form extends this
					// list.
					return new[] { "GradebookStudentProgressItemID", };
            }
        }
    }
}
