/*
 * Describes a qualifier list screen. The properties declare the fields each row carries. Two
 * states each name a FilterQualifier method that loads the rows, and both use the "GRID" layout
 * command, so both render through the form built in GridForm. Each getter builds a new
 * configuration object on every read.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views
{
    public class FilterQualifiersView : ViewConfiguration
    {
        [DataField]
        [Hidden]
        public Guid QualifierID { get; set; }

        [Hidden]
        public string MapQualifierIDTo { get; set; }

        [DataField]
        [Sortable]
        [NiceName("Qualifier Title")]
        public string Title { get; set; }

        [Hidden]
        public string EditorViewType { get; set; }

        [DataField]
        [NiceName("Type of Qualifier")]
        public string TypeDescription { get; set; }

        /// <summary>
        /// Default state. Its LayoutCommand matches GridForm's LayoutCommand, which ties this state
        /// to that form.
        /// </summary>
        public StateConfiguration Grid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "GRID",
                    LayoutCommand = "GRID",
                    Method = MethodConfiguration.MethodInvoke(typeof(FilterQualifier), nameof(FilterQualifier.GetList)),
                };
            }
        }

        /// <summary>
        /// Uses the same layout as Grid; only the data method differs, so rows here come from
        /// GetListForWorkflow.
        /// </summary>
        public StateConfiguration WorkflowList
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "WORKFLOWLIST",
                    LayoutCommand = "GRID",
                    Method = MethodConfiguration.MethodInvoke(typeof(FilterQualifier), nameof(FilterQualifier.GetListForWorkflow)),
                };
            }
        }

        public LayoutConfiguration GridForm
		{
			// QualifierID is listed as a data field so each row carries it, though only Title and
			// TypeDescription get grid columns.
			get
			{return new FormConfiguration
 { LayoutCommand = "GRID", DataFields = new List<string> { nameof(QualifierID), nameof(Title), nameof(TypeDescription) }, 
     Label = LabelConfiguration.TextOnly("Qualifiers"),
    Items = new List<LayoutFieldConfiguration> 
    { new GridConfiguration
    {
        // The grid has a fixed height of 600, and its two columns are 300 and 160 wide. The bottom
        // toolbar adds paging.
        Size = SizeConfiguration.HeightValue(600), 
             ColumnSetup = new ColumnSetup() 
                {
                    GridColumnConfiguration.Simple(nameof(Title), 300), 
                    GridColumnConfiguration.Simple(nameof(TypeDescription), 160)

                }
    }  
    }, 
  BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.DefaultOn } };
			}
		}
    }
}
