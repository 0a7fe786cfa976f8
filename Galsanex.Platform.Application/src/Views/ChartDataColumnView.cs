/*
 * Adds a computed DataColumnTitle field and a form hook that shows that title, alongside
 * OverrideTitle, as the only columns of the form's first grid.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;


namespace Galsanex.Platform.Application.Views
{
    public partial class ChartDataColumnView : CrudViewBaseSimple<ChartDataColumn, ChartDataColumn.Full, ChartDataColumn.App, tw_ChartDataColumn, Guid>
    {
        public ChartDataColumnView() { }

        [DataField, NiceName("Data Column Title")]
        public string DataColumnTitle
        {
            get
            {
                // A null or empty DataColumnID yields "" without calling ChartDataColumnHelper.
                // The setter ignores any assigned value.
                var id = GetFromTransformObject<string>("DataColumnID");
                if (!String.IsNullOrEmpty(id))
                {
                    return ChartDataColumnHelper.GetTitle(id);
                }
                return "";
            }
            set
            { }
        }

        public LayoutConfiguration ChangeForChartForm(LayoutConfiguration form)
        {
            // DataColumnTitle is added to the form's data fields so the grid column below has a
            // value. The grid's whole existing ColumnSetup is replaced.
            form.DataFields.Add("DataColumnTitle");
            var grid = form.Items.GetFirstGrid();
            grid.ColumnSetup = new List<GridColumnConfiguration>()
            {
               GridColumnConfiguration.Simple("DataColumnTitle", 200, "Data Column Title"),
               GridColumnConfiguration.Simple("OverrideTitle", 200)
            };
            return form;
        }
    }

}
