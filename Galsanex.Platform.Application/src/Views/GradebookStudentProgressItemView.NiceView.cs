/*
 * NiceView subclass that changes several inherited configurations. It clears SecureWith on the
 * parent grid, Edit and Save. It labels the parent edit button and replaces that edit form with
 * display-only fields plus an editable OverrideGrade. It turns the parent grid into an edit-only
 * list sorted by registration, with a View Details button column.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
	public partial class GradebookStudentProgressItemView
	{

        public class NiceView
            : GradebookStudentProgressItemView
        {
            public override StateConfiguration ForGradebookStudentProgress
            {
                get
                {
                    var state = base.ForGradebookStudentProgress;
                    // SecureWith is cleared after the base state is built, so any value set by the
                    // base is discarded.
                    state.SecureWith = null;
                    return state;
                }
            }

            public override StateConfiguration Edit
            {
                get
                {
                    var state = base.Edit;
                    state.SecureWith = null;
                    return state;
                }
            }

            public override StateConfiguration EditForGradebookStudentProgress
            {
                get
                {
                    var state = base.EditForGradebookStudentProgress;
                    // Unlike the base, which shows only the icon, this button shows the text
                    // "Edit" beside the icon.
                    state.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                    return state;
                }
            }

            public override ActionConfiguration Save
            {
                get
                {
                    var action = base.Save;
                    action.SecureWith = null;
                    return action;
                }
            }



            /// <summary>
            /// Button target that needs a selected row and opens the STUDENTSNAPSHOTDETAIL command
            /// of GradebookStudentProgressView.NiceView. The grid column added below refers to it
            /// by the name ViewDetails.
            /// </summary>
            public ViewLinkConfiguration ViewDetails
            {
                get
                {
                    return new ViewLinkConfiguration
                    {
                        ViewName = typeof(GradebookStudentProgressView.NiceView),
                        Command = "STUDENTSNAPSHOTDETAIL",
                        Selection = SelectionConfiguration.IsRequired(),
                        Label = LabelConfiguration.TextOnly("View Details")
                    };
                }
            }

		public override LayoutConfiguration EditForGradebookStudentProgressForm
		{
			get
			{
                var layout = base.EditForGradebookStudentProgressForm;

                // Replaces the base item list entirely, so the base's field removal and focus mark
                // are lost. Fields given a template render as text; only OverrideGrade stays an
                // ordinary auto field.
                layout.Items = new List<LayoutFieldConfiguration>
                {
		            new Horizontal()
		            {
		              FieldConfiguration.Auto("RegistrationTitle").WithTemplate("{{RegistrationTitle}}"),
		              FieldConfiguration.Auto("TotalPossiblePoints").WithTemplate("{{TotalPossiblePoints}}"),
		            },
		            new Horizontal()
		            {
		              FieldConfiguration.Auto("CalculatedGrade").WithTemplate("{{CalculatedGrade}}"),
		              FieldConfiguration.Auto("CalculatedPoints").WithTemplate("{{CalculatedPoints}}"),
		            },
		            new Horizontal()
		            {
		              FieldConfiguration.Auto("OverrideGrade"),
		            }
                };
                return layout;

			}
		} 

        public override LayoutConfiguration ForGradebookStudentProgressForm
        {
            get
            {
                var layout = base.ForGradebookStudentProgressForm;
                // New and Delete are removed, and the toolbar Edit button is pointed at the
                // parent-specific edit.
                layout.TopToolbar.RemoveBy("NewForGradebookStudentProgress");
                layout.TopToolbar.RemoveBy("DeleteForGradebookStudentProgress");
                layout.TopToolbar.ChangePropertyName("Edit", "EditForGradebookStudentProgress");
                // Set after the base layout has run, so any sort chosen by the base, including one
                // from AdjustGridSort, is replaced by RegistrationTitle.
                layout.InitialSort = new SortBy {PropertyName = "RegistrationTitle"};

                var snapshotGrid = layout.Items.GetFirstGrid();
                // Inserting at index 1 makes the 80-wide ViewDetails button the grid's second
                // column.
                snapshotGrid.ColumnSetup.Insert(1, GridColumnConfiguration.Button("ViewDetails", 80));

                return layout;
            }
        }



        }

    }

}
