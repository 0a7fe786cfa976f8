// A plain stand-in for the DevExpress renderer: the report bands of DevExpress.XtraReports.UI,
// keeping what the code sets.
using System;
using System.Collections.Generic;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public enum PageBreak { None, BeforeBand, BeforeBandExceptFirstEntry, AfterBand, AfterBandExceptLastEntry }
    public enum GroupUnion { None, WholePage, WithFirstDetail }
    public enum GroupFooterUnion { None, WithLastDetail }
    public enum MultiColumnMode { None, UseColumnCount, UseColumnWidth }

    public class MultiColumn
    {
        public MultiColumnMode Mode { get; set; }
        public int ColumnCount { get; set; }
        public float ColumnSpacing { get; set; }
        public float ColumnWidth { get; set; }
        public ColumnLayout Layout { get; set; }
    }

    public class Band : XRControl
    {
        public Band() { SubBands = new BandCollection(this); }
        public PageBreak PageBreak { get; set; }
        public int Level { get; set; }
        public bool Expanded { get; set; }
        public BandCollection SubBands { get; }

        internal override void WriteText(List<string> lines)
        {
            base.WriteText(lines);
            if (!Visible) return;
            foreach (Band b in SubBands) b.WriteText(lines);
        }
    }

    public class BandCollection : List<Band>
    {
        private readonly XRControl owner;
        public BandCollection(XRControl owner) { this.owner = owner; }
        public new void Add(Band item) { item.Parent = owner; base.Add(item); }
        public void AddRange(Band[] items) { foreach (var i in items) Add(i); }

        /// <summary>The first band of that kind, or null.</summary>
        public Band this[BandKind kind] { get { return kind == BandKind.Detail ? Find(b => b is DetailBand) : null; } }
    }

    public enum BandKind { Detail }

    public class DetailBand : Band
    {
        public MultiColumn MultiColumn { get; } = new MultiColumn();
        public GroupFieldCollection SortFields { get; } = new GroupFieldCollection();
        public bool KeepTogetherWithDetailReports { get; set; }
    }

    public class GroupBand : Band { }

    public class GroupHeaderBand : GroupBand
    {
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        public GroupUnion GroupUnion { get; set; }
    }

    public class GroupFooterBand : GroupBand
    {
        public bool PrintAtBottom { get; set; }
        public GroupFooterUnion GroupUnion { get; set; }
    }

    public class SubBand : Band { }
    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }
    public class ReportHeaderBand : Band { }
    public class ReportFooterBand : Band
    {
        public bool PrintAtBottom { get; set; }
    }
    public class PageHeaderBand : Band { }
    public class PageFooterBand : Band { }
}
