/*
 * Adjusts the layouts defined in ProgramGroupView.Generated.cs, which hooks only
 * AdjustNewFormItems into its own EditFormFields. The other overrides reshape the grid, the edit
 * form's subview tabs and the size of both forms.
 */
namespace Galsanex.Platform.Application.Views
{
	using System;
	using System.Collections.Generic;
	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Linq;
	using d = Galsanex.Platform.Application.Data;
	
	public partial class ProgramGroupView : CrudViewBaseSimple<ProgramGroup, ProgramGroup.Full, ProgramGroup.App, d.tw_ProgramGroup, Guid>
	{
		#region Support Dynamic Views

		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			// Appends to the list it receives and returns that same list rather than a copy.
			Columns.Add(GridColumnConfiguration.Simple("ShowInAttendance", 50));
			return Columns;
		}

		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			var tabs = layout.Items.GetFirstTabs();
			// Drops only the core requirement subview whose state command is FORPROGRAMGROUP,
			// leaving any other CoreRequirementJoinView entries in place.
			tabs.Items.RemoveBy(x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(CoreRequirementJoinView) && (x as SubviewConfiguration).StateCommand == "FORPROGRAMGROUP");
			// Index 0 makes this subview the first entry in the tab set returned by GetFirstTabs.
			tabs.Items.InsertAt(0, SubviewConfiguration.Simple("Programs in Group", typeof(ProgramGroupJoinProgramView), "FORPROGRAMGROUP"));
			layout.Size = SizeConfiguration.Box(900,1200);
			return layout;
		}
		
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{
			layout.Size = SizeConfiguration.Box(900, 1200);
			return layout;
		}

		/// <summary>
		/// The edit form runs through this method too, via EditFormFields, so the layout built here
		/// applies to both forms.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			//move some fields around for a better look
			Fields.MoveTo("Title", 0);
			Fields.MoveTo("Description", 1);
			Fields.MoveIntoHorizontal(new Fast.Fields.Horizontal() { "Abbreviation", "Order" });
			// The report fields and the attendance flag are removed here and added back below, the
			// flag as a checkbox and the report fields inside a collapsed field set.
			Fields.RemoveBy("ReportDueDate");
			Fields.RemoveBy("ReportGracePeriod");
			Fields.RemoveBy("ReportMessage");
			Fields.RemoveBy("ShowInAttendance");
			Fields.InsertAfter("Order", FieldConfiguration.CheckBox("ShowInAttendance"));
			Fields.Add(new FieldSetConfiguration()
			{
				Label = LabelConfiguration.TextOnly("Teacher Report Information"),
				Collapsed = true,
				Collapsible = true,
				Items = new List<LayoutFieldConfiguration>() {
				ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>() {
					FieldConfiguration.Auto("ReportDueDate"),
					FieldConfiguration.Auto("ReportGracePeriod")
				}),
				FieldConfiguration.Auto("ReportMessage")}
			});
			return Fields;
		}

		#endregion
	}
}
