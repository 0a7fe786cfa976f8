/*
 * Adds a state listing one system class's export maps, and a NiceView subclass that keeps the
 * wizard's start form but replaces its toolbar and its items. CreateForPortal points its link at
 * NiceView, so that path opens the reduced form: a column picker and one CSV export button, with
 * no template loading or datasource picker.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Helpers;
using Fast = Galsanex.Common.Admin.Views.Fast;
using Fields = Galsanex.Common.Admin.Views.Fast.Fields;

namespace Galsanex.Platform.Application.Views
{
    public partial class ExportMapView
    {
		/// <summary>The ExportMap records of one system class: a tab of System Class's edit form.</summary>
		public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
		    .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.ExportMap.App), "GetBySystemClassID"));

		/// <summary>
		/// Inherits every state, action and form of ExportMapView; only StartForm is overridden.
		/// </summary>
		public class NiceView : ExportMapView
		{
			public override LayoutConfiguration StartForm
			{
				get
				{
					// The base form is built first so its LayoutCommand, label, data fields and
					// IgnoreDirty setting carry over. Replacing TopToolbar then drops the base
					// form's Grid button and any ViewHelp button.
					var layout = base.StartForm;
					layout.TopToolbar = new List<ToolbarItemConfiguration>()
					{
						ToolbarItemConfiguration.Action("Close")
					};
					// This layout has no DatasourceID field. The column subview and the button
					// therefore react to the DatasourceID already held in the form's data, such as
					// the one passed by CreateFor's parameters.
					layout.Items = new List<LayoutFieldConfiguration> {
						SubviewConfiguration.Simple("Select Columns to Export", typeof(ExportMapColumnView), "AVAILABLEFORDATASOURCE")
							.WithDataAwareness(new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.IsChanged, PropertyName = "DatasourceID" })
							.WithPropertyName("Columns"),
						new Fast.Horizontal(new Fields.Horizontal {
							FieldConfiguration.Button("ExportArbitrary")
							.WithDataAwareness(new DataAwareChangeConfiguration
							{
								PropertyName = "DatasourceID",
								Value = "null",
								Type = DataAwareChangeTypeEnum.IsNotIn
							})
						})
					};

					return layout;
				}
			}
		}

    }
}
