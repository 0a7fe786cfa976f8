/*
 * Base settings for a layout or view: name, label, size, data fields, toolbars, reactions and the
 * list of field items, with each subclass supplying the abstract Type. HideField and RemoveField
 * edit Items by matching PropertyName, ChangeInitialPageSize updates paging entries in both
 * toolbars, and the With… methods set one value and return the instance so a layout can be
 * configured in a single chained expression.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
namespace Galsanex.Common.Admin.Views
{
    public abstract class LayoutConfiguration
    {
        public abstract LayoutType Type { get; }

        public String PropertyName { get; set; }
        public LabelConfiguration Label { get; set; }
        public bool ForceTitleWhenInTabs { get; set; }
        public String LayoutCommand { get; set; }
        public bool ListenForDataChanges { get; set; }
        public bool ForceTemplateReactionsToTop { get; set; }
        public bool IsTransactional { get; set; }
        public SizeConfiguration Size { get; set; }
        public List<string> DataFields { get; set; }
        public String FocusPropertyName { get; set; }
        public bool? SendCloseToParent { get; set; }
        public bool NoPolling { get; set; }
        public bool DontFilterDataFields { get; set; }
        public bool ForceMask { get; set; }
        public List<String> IgnoreDirtyOn { get; set; }
        public String CssClass { get; set; }
        public bool NoBorder { get; set; }
        public bool UseForceListForSubViewProperties { get; set; }
        public String SendDataGroupPropertyName { get; set; }
        public bool AutoScroll { get; set; }
        public bool Unstyled { get; set; }
        public bool HideWhenNoData { get; set; }
        public string FireActionWhenDirtyAndRefresh { get; set; }
        public DirtyConfiguration Dirty { get; set; }
        public bool TakeDataWhenRefreshing { get; set; }
        public bool IsUserAware { get; set; }
        public bool IsSimpleView { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public String TabClass { get; set; }
        public virtual List<string> OverrideSearchFields { get; set; }


        /// <summary>
        /// ScriptIgnore keeps Menu out of JavaScriptSerializer output, so menu entries are not part
        /// of the serialized layout.
        /// </summary>
        [ScriptIgnore]
        public List<ActionableConfiguration> Menu { get; set; }

        public List<ReactionConfiguration> Reactions { get; set; }
        /// <summary>
        /// HideField and RemoveField find entries in this list by their PropertyName.
        /// </summary>
        public List<LayoutFieldConfiguration> Items { get; set; }
        public List<ToolbarItemConfiguration> TopToolbar { get; set; }
        public List<ToolbarItemConfiguration> BottomToolbar { get; set; }
        public bool ReportMode { get; set; }
        public bool IgnoreDirty { get; set; }
        public bool ShowInPrintMode { get; set; }
        public bool SemiModal { get; set; }
        public ParameterMap QueryModifierMap { get; set; }
        public ParameterMap ParameterMap { get; set; }
        public Galsanex.Common.Lib.Linq.SortBy InitialSort { get; set; }
        public bool? DisablePicklistFinders { get; set; }
        public bool NoBreadcrumbs { get; set; }
        public ValidationPositionEnum ValidationPosition { get; set; }


        /// <summary>
        /// The transform casts with as, so an item that is not a FieldConfiguration becomes null
        /// and setting FieldType on it throws NullReferenceException. Only FieldType changes; the
        /// entry stays in Items.
        /// </summary>
        public void HideField(string propertyname)
        {
            Items.ChangeBy(a => a.PropertyName == propertyname,
                (a) => { var c = a as FieldConfiguration; c.FieldType = FieldType.Hidden; return c; });
        }

        /// <summary>
        /// Builds a new list of the entries whose PropertyName differs and assigns it, so every
        /// entry with that name is removed by a case-sensitive comparison, and another reference to
        /// the old list still holds them. Items must not be null, since ForEach is called on it.
        /// </summary>
        public void RemoveField(string propertyname)
        {

            List<LayoutFieldConfiguration> new_items = new List<LayoutFieldConfiguration>();
            Items.ForEach((item)=>
            {
                if (item.PropertyName != propertyname) new_items.Add(item);
            });
            Items = new_items;
        }

        /// <summary>
        /// Either toolbar may be null, which ?. skips; in each one, the entries picked by the
        /// PagingConfiguration test get the new InitialPageSize, so ChangeInitialPageSize(50) sets
        /// 50 on paging at top and bottom alike.
        /// </summary>
        public LayoutConfiguration ChangeInitialPageSize(int pagesize)
        {
            TopToolbar?.ChangeBy(a => a is PagingConfiguration,
                (item) => { PagingConfiguration p = item as PagingConfiguration; p.InitialPageSize = pagesize; return p; });
            BottomToolbar?.ChangeBy(a => a is PagingConfiguration,
                (item) => { PagingConfiguration p = item as PagingConfiguration; p.InitialPageSize = pagesize; return p; });
            return this;
        }
        public LayoutConfiguration WithSize(SizeConfiguration size)
        {
            this.Size = size; return this;
        }

        public LayoutConfiguration WithRemoveField(string propertyname)
        {
            this.RemoveField(propertyname);
            return this;
        }

        /// <summary>
        /// Forwards to WithLayoutCommand; both set LayoutCommand.
        /// </summary>
        public LayoutConfiguration SetFormCommand(string layout_command) => WithLayoutCommand(layout_command);

        public LayoutConfiguration WithLayoutCommand(string layout_command)
        {
            this.LayoutCommand = layout_command;
            return this;
        }

        /// <summary>
        /// These list setters copy the params array into a new List, so later edits to the array do
        /// not change the layout; calling with no arguments gives an empty list, while passing a
        /// null array throws ArgumentNullException.
        /// </summary>
        public LayoutConfiguration WithDataFields(params string[] fields) { this.DataFields = new List<string>(fields); return this; }
        public LayoutConfiguration WithListenForDataChanges(bool listen) { this.ListenForDataChanges = listen; return this; }
        public LayoutConfiguration WithTopToolbar(params ToolbarItemConfiguration[] items) { this.TopToolbar = new List<ToolbarItemConfiguration>(items); return this; }
        public LayoutConfiguration WithCssClass(string cssClass) { this.CssClass = cssClass; return this; }
        public LayoutConfiguration WithLabel(LabelConfiguration label) { this.Label = label; return this; }
        /// <summary>
        /// Replaces Items as a whole instead of appending to it.
        /// </summary>
        public LayoutConfiguration WithItems(params LayoutFieldConfiguration[] items) { this.Items = new List<LayoutFieldConfiguration>(items); return this; }
        public LayoutConfiguration WithReactions(params ReactionConfiguration[] reactions) { this.Reactions = new List<ReactionConfiguration>(reactions); return this; }

        public LayoutConfiguration WithUnstyled()
        {
            this.Unstyled = true;
            return this;
        }
    }
}
