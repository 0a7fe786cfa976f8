// A plain stand-in for the DevExpress charts (DevExpress.XtraCharts): series keep their points; the
// web chart control shows them as a plain HTML table, not a drawn chart.
using System;
using System.Collections.Generic;
using System.Web.UI;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public enum ViewType { Bar }
    public enum ScaleType { Auto, Qualitative }
    public enum SortingMode { None, Ascending }

    public class SeriesPoint
    {
        public SeriesPoint(object argument, double[] values) { Argument = argument; Values = values; }
        public object Argument { get; }
        public double[] Values { get; }
    }

    public class Series
    {
        public Series(string name, ViewType view) { Name = name; View = view; }
        public string Name { get; set; }
        public ViewType View { get; set; }
        public ScaleType ArgumentScaleType { get; set; }
        public List<SeriesPoint> Points { get; } = new List<SeriesPoint>();
    }

    public class Legend
    {
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
    }
}

namespace DevExpress.XtraCharts.Web
{
    public class ChartClientSideEvents
    {
        public string CustomDrawCrosshair { get; set; }
    }

    public class WebChartControl : DevExpress.Web.ASPxWebControl
    {
        public List<Series> Series { get; } = new List<Series>();
        public SortingMode SeriesSorting { get; set; }
        public bool EnableClientSideAPI { get; set; }
        public ChartClientSideEvents ClientSideEvents { get; } = new ChartClientSideEvents();
        public Legend Legend { get; } = new Legend();

        /// <summary>
        /// The control renders as a table with one row a point, where the DevExpress control draws
        /// a chart; sorting, legend, view type and client-side events are kept but don't change the
        /// output.
        /// </summary>
        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Table; } }

        /// <summary>One row a point: series name, argument, values.</summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (var s in Series)
                foreach (var p in s.Points)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    foreach (var cell in new[] { s.Name, Convert.ToString(p.Argument), string.Join(", ", p.Values) })
                    {
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        writer.WriteEncodedText(cell ?? "");
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();
                }
        }
    }
}
