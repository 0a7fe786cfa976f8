/*
 * Configures the admin CRUD view for history log records: the attributed properties declare the
 * data fields, and the overrides shape the grid, the forms and the states. The grid drops New and
 * Delete, adds a Close action and three filter picklists, and shows TableDisplay in place of the
 * raw Table value. Edit is relabelled "View", secured with the VIEW right, and shows each field
 * through a template. Its collapsible fieldset re-enters this same view through the JsonPretty
 * state, whose lambda turns ChangedDataJSON into HTML in JsonList for JsonPrettyForm to render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using static Galsanex.Common.Admin.Views.FieldConfiguration;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Views
{
public class HistoryLogView : CrudViewBaseSimple<HistoryLog, HistoryLog.Full, HistoryLog.App, tw_HistoryLog, System.Guid>
{
    /// <summary>
    /// The key is given a system value on creation, and is both hidden and disabled, so users never
    /// supply or change it.
    /// </summary>
    [NiceName("History Log"), Sortable, DataField, DoNotEncode]
    [NewValue(NewValue.SpecialValue.System), IsRequired, PrimaryKey, Hidden, Disabled]
    public virtual System.Guid HistoryLogID { get; set;}
    [NiceName("User"), Sortable, DataField, DoNotEncode]
    public virtual System.Guid UserID { get; set;}
    [NiceName("User Name"), Sortable, DataField]
    public virtual string UserName { get; set;}
    [NiceName("Change Code"), Sortable, DataField]
    [StringLength(50), IsRequired, Searchable, NewValue("")]
    public virtual string ChangeCode { get; set;}
    [NiceName("Occurred On"), Sortable, DataField, DoNotEncode]
    [NewValue(NewValue.SpecialValue.Now), IsRequired]
    [DatetimeDisplay(Display=DatetimeDisplayEnum.DateOnly)]
    public virtual System.DateTime OccurredOn { get; set;}
    [NiceName("Table"), Sortable, DataField]
    [StringLength(255), IsRequired, Searchable, NewValue("")]
    public virtual string Table { get; set;}
    [NiceName("Primary Key Value"), Sortable, DataField]
    [StringLength(100), IsRequired, Searchable, NewValue("")]
    public virtual string PrimaryKeyValue { get; set;}
    [NiceName("Changed DataJSON"), DataField, Searchable]
    public virtual string ChangedDataJSON { get; set;}
    [NiceName("Item Title"), Sortable, DataField]
    public virtual string ParentID { get; set;}
    [NiceName("IP Address"), Sortable, DataField]
    [StringLength(50), IsRequired, Searchable, NewValue("")]
    public virtual string IPAddress { get; set;}

    [DataField, Sortable]
    public string Username { get; set; }

    [DataField, Sortable]
    public string TableDisplay { get; set; }


    /// <summary>
    /// Filled only by the JsonPretty lambda. DoNotEncode lets the HTML list it holds render as
    /// markup rather than as escaped text.
    /// </summary>
    [DataField, DoNotEncode]
    public string JsonList { get; set; }

    /// <summary>
    /// Needs a selected row and auto-selects the first. The lambda reads ChangedDataJSON from the
    /// incoming values, falling back to null when the key is absent, and returns it flattened to an
    /// HTML list under the JsonList name.
    /// </summary>
    public StateConfiguration JsonPretty =>
        new StateConfiguration
        {
            Command = nameof(JsonPretty),
            LayoutCommand = nameof(JsonPrettyForm),
            Label = LabelConfiguration.EmptyLabel(),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p => new { JsonList = TextHelper.FlattenJsonToHtmlList(p.GetValueOr<string>("ChangedDataJSON", null)) })
        };


    /// <summary>
    /// Runs HistoryLog.App.GetForParent. Its layout command "FORPARENTFORM" must match the one set
    /// in ForParentForm, or the state finds no layout.
    /// </summary>
    public StateConfiguration ForParent =>
    new StateConfiguration
    {
        Command = ActionEnum.FORPARENT.ToString(),
        LayoutCommand = "FORPARENTFORM",
        Method = MethodConfiguration.MethodInvoke(typeof(HistoryLog.App), nameof(HistoryLog.App.GetForParent))
    };

    /// <summary>
    /// Lists JsonList in DataFields so that value is fetched, then renders it with a single
    /// template field.
    /// </summary>
    public LayoutConfiguration JsonPrettyForm =>
        new FormConfiguration
        {
            LayoutCommand = nameof(JsonPrettyForm),
            DataFields = new List<string> { nameof(JsonList) },
            Items =
            new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("{{JsonList}}")
                }
        };


    /// <summary>
    /// Reuses the grid form, changing only its layout command so the ForParent state can address
    /// it.
    /// </summary>
    public LayoutConfiguration ForParentForm => (GridForm as FormConfiguration).With(x =>  x.LayoutCommand = "FORPARENTFORM");

    /// <summary>
    /// The first grid page shows 25 rows, newest OccurredOn first.
    /// </summary>
    public override int GridInitialPageSize => 25;
    public override string GridInitialSortProperty => nameof(OccurredOn);
    public override Galsanex.Common.Lib.Linq.SortDirection GridInitialSortDirection => Galsanex.Common.Lib.Linq.SortDirection.Descending;

    public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
    {
        layout.TopToolbar.RemoveBy("New");
        layout.TopToolbar.RemoveBy("Delete");
        // Close goes in at index 1, after whatever item is first once New and Delete are gone.
        layout.TopToolbar.Insert(1, ToolbarItemConfiguration.Action("Close"));
        // TableDisplay is added to the fetched fields before the grid column is renamed to it, so
        // the renamed column has data to bind to.
        layout.DataFields.Add("TableDisplay");
        layout.Items.GetFirstGrid()?.ColumnSetup.ChangePropertyName("Table", "TableDisplay");


        // Each picklist filters the grid on one property: UserID, ChangeCode or Table.
        layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(HistoryLogUsersPickList), "UserID", PrimitiveType.Int, "By User", 200, true));
        layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(HistoryLogChangeCodesPickList), "ChangeCode", PrimitiveType.Int, "By Change Code", 200, true));
        layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(HistoryLogTablesPickList), "Table", PrimitiveType.Int, "By Table", 200, true));
        // Cleanup runs last so it sees every item added and removed above.
        layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
        return layout;
    }

    public override StateConfiguration Edit
    {
        get
        { 
            var view = base.Edit;
            view.Label = LabelConfiguration.TextAndIcon("View", "tw-icon-edit");
            // Access needs the VIEW right on the HistoryLog securable, which matches the read-only
            // "View" label.
            view.SecureWith = new ViewSecurity(new HistoryLog().SecurableName, "VIEW");
            return view;
        }
    }


    public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
    {
        layout.Label = LabelConfiguration.TextOnly("View History Log");
        // Only Close is left, so this form offers no save or delete action.
        layout.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };
        layout.Items = new List<LayoutFieldConfiguration>()
        {
            Auto("UserName").WithTemplate("{{UserName}}"),
            Auto("ChangeCode").WithTemplate("{{ChangeCode}}"),
            Auto("OccurredOn").WithTemplate("{{date OccurredOn \"d/m/yyyy\"}}"),
            Auto("TableDisplay").WithTemplate("{{TableDisplay}}"),
            Auto("PrimaryKeyValue").WithTemplate("{{PrimaryKeyValue}}"),
            Auto("ChangedDataJSON").WithTemplate("{{ChangedDataJSON}}"),
            new FieldSetConfiguration()
            {
                Collapsed = true,
                Collapsible = true,
                Label = LabelConfiguration.TextOnly("Changed Data Table"),
                Items = new List<LayoutFieldConfiguration>()
                {
                    SubviewConfiguration.SimpleAsFit("", typeof(HistoryLogView), nameof(JsonPretty))
                }
            },
            Auto("IPAddress").WithTemplate("{{IPAddress}}")
        };
        return layout;
    }

    
    public LayoutConfiguration ChangeForParentForm(LayoutConfiguration form)
    {
        // Drops toolbar items whose PropertyName is "Table", so the table filter is not offered in
        // the ForParent layout.
        form.TopToolbar.RemoveBy(x => x.PropertyName == "Table");
        return form;
    }

    public override List<GridColumnConfiguration> GridColumns
    {
        get
        {
            // The second value is the column width. HistoryLogID and ParentID get 0, and
            // ParentTitle gets the widest column at 200.
            var colList = new FastColumnList();
            colList.Add("HistoryLogID",0); 
            colList.Add("UserID",120); 
            colList.Add("UserName",120); 
            colList.Add("ChangeCode",120); 
            colList.Add("OccurredOn",120); 
            colList.Add("Table",120); 
            colList.Add("PrimaryKeyValue",120); 
            colList.Add("ChangedDataJSON",120); 
            colList.Add("ParentID",0); 
            colList.Add("ParentTitle",200); 
            colList.Add("IPAddress",120); 
            return colList;
        }
    }
            
    public override string GridLabelText => "History Logs";
    
    public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort => new Galsanex.Common.Lib.Linq.SortBy {PropertyName="UserName",Direction=Galsanex.Common.Lib.Linq.SortDirection.Ascending};
    public override string EditFormTitle => "Edit History Log";
    /// <summary>
    /// Starts from OverrideNewFormItems when set, else the adjusted NewFormFields, then appends a
    /// tab holding the ActivityLogView subview in its FORHISTORYLOG state.
    /// </summary>
    public override List<LayoutFieldConfiguration> EditFormFields => (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields)).With(form =>
    {
        form.Add(new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400) }
                    .With(tab =>
                    {
                        tab.Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Activity Logs", typeof(ActivityLogView), "FORHISTORYLOG")
                        };
                    }));
    });
    /// <summary>
    /// Carries the same extra fields as the new form, so HistoryLogID also travels with edits.
    /// </summary>
    public override string[] EditFormAdditionalDataFields => NewFormAdditionalDataFields.ToList().ToArray();
    public override string NewFormTitle => "Add History Log";
    public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
    {
        Auto("UserID"), 
        Auto("UserName"), 
        Auto("ChangeCode"), 
        Auto("OccurredOn"), 
        Auto("Table"), 
        Auto("PrimaryKeyValue"), 
        Auto("ChangedDataJSON"), 
        Auto("ParentID"), 
        Auto("IPAddress"), 
    };
    public override string[] NewFormAdditionalDataFields => new string[]
    {
        "HistoryLogID"
    };
}
}
