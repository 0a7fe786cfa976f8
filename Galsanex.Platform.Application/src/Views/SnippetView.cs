/*
 * Configures the admin screens for snippet records, which are blocks of HTML stored under a unique
 * code. The attributed properties near the end define each record field: its key, defaults,
 * display and validation. The getters and overrides build the grid, its toolbar, the new and edit
 * forms, and two extra states. Those two states both call Snippet.App.GetOrCreate and differ only
 * in the layout they name: each state's LayoutCommand string matches the LayoutCommand of one form
 * here. The edit form reuses the new form's fields and appends a tab of subviews that list the
 * extended care sessions pointing at this snippet.
 */
namespace Galsanex.Platform.Application.Views 
{
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SnippetView : CrudViewBaseSimple<Snippet, Snippet.Full, Snippet.App, Data.tw_Snippet, Guid>
    {
        /// <summary>
        /// Extra data field with no attributes beyond DataField; the edit-or-create form carries it
        /// so that its template line can show it as {{TitleFromParent}}.
        /// </summary>
        [DataField]
        public String TitleFromParent { get; set; }

        [DataField]
        public String Title
        {
            get
            {
                // Reads the code from the base's transform object, not from the UniqueCode
                // property, so the title follows that object's value.
                var UniqueCode = base.GetFromTransformObject<string>("UniqueCode");
                // A null or empty code is returned unchanged. A code found in SnippetNames becomes
                // its mapped name, and an unknown code such as "ABC" is shown as "ABC".
                if (!string.IsNullOrEmpty(UniqueCode))
                {
                    return Snippet.App.SnippetNames.ContainsKey(UniqueCode) ? Snippet.App.SnippetNames[UniqueCode] : UniqueCode;
                }
                else
                    return UniqueCode;
            }
        }

        public StateConfiguration EditOrCreate
        {
            get
            {
                // Sets the command "EDITORCREATE" and points at the "EDITORCREATEFORM" layout,
                // which EditOrCreateForm defines under the same string.
                var sc = new StateConfiguration();
                sc.Command = "EDITORCREATE";
                sc.LayoutCommand = "EDITORCREATEFORM";
                sc.Method = MethodConfiguration.MethodInvoke(typeof(Snippet.App), nameof(Snippet.App.GetOrCreate));
                return sc;
            }
        }

        public StateConfiguration View
        {
            get
            {
                // Uses the same GetOrCreate call as EditOrCreate, but pairs it with the read-only
                // "VIEWFORM" layout defined in ViewForm.
                var sc = new StateConfiguration();
                sc.Command = "VIEW";
                sc.LayoutCommand = "VIEWFORM";
                sc.Method = MethodConfiguration.MethodInvoke(typeof(Snippet.App), nameof(Snippet.App.GetOrCreate));
                return sc;
            }
        }

        public LayoutConfiguration EditOrCreateForm
        {
            get
            {
                var form = new FormConfiguration();
                form.LayoutCommand = "EDITORCREATEFORM";
                // TitleFromParent must be listed here because the template field below reads it.
                // SnippetID is carried along with the data even though no item displays it.
                form.DataFields = new List<string>() { nameof(SnippetID), nameof(Html), nameof(TitleFromParent) };
                form.Label = LabelConfiguration.TextOnly("Edit Snippet");
                form.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("SaveAndClose"),
                    ToolbarItemConfiguration.Action("Save"),
                    ToolbarItemConfiguration.Action("Close")
                };

                form.Items = new List<LayoutFieldConfiguration>() { 
                    FieldConfiguration.TemplateField("Editing Snippet for {{TitleFromParent}}"),
                    FieldConfiguration.HtmlEditor(nameof(Html), "Snippet Html", HtmlEditorModeEnum.Message)
                };

                return form;
            }
        }

        public LayoutConfiguration ViewForm
        {
            get
            {
                var form = new FormConfiguration();
                form.LayoutCommand = "VIEWFORM";
                // The preview shows Html through a template field rather than an editor, so the
                // stored HTML is placed into the form as content.
                form.DataFields = new List<string>() { nameof(SnippetID), nameof(Html) };
                form.Label = LabelConfiguration.TextOnly("Preview Snippet");
                form.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("Close")
                };

                form.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField("{{Html}}")
                };

                return form;
            }
        }

        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // Ignores the incoming Columns and returns a fixed set. Title is the computed name
            // from the Title getter, not a stored column.
            return new List<GridColumnConfiguration>()
            {
                GridColumnConfiguration.Simple(nameof(Snippet.SnippetID)),
                GridColumnConfiguration.Simple(nameof(Title),300),
                GridColumnConfiguration.Simple(nameof(Snippet.Active),80),
                GridColumnConfiguration.Simple(nameof(Snippet.UniqueCode), 200)
            };
        }

        public override SizeConfiguration OverrideNewFormSize
        {
            get
            {
                return SizeConfiguration.Box(1000, 1200);
            }
        }

        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Only the item whose PropertyName is "Html" is replaced with a copy sized by
            // Anchor95AndHeight(800). Every other new-form item passes through unchanged.
            return Fields.ChangeBy(x => x.PropertyName == "Html", x => (x as FieldConfiguration).WithSize(SizeConfiguration.Anchor95AndHeight(800)));
        }

        /// <summary>
        /// Primary key, filled with a new Guid when a record is created. It is hidden and disabled,
        /// so users never enter it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Snippet/Blurb")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid SnippetID { get; set; }

        /// <summary>
        /// Required, limited to 100 characters and unique across snippets. The picklist accepts
        /// values not already listed. The Title getter uses this code as the lookup key into
        /// SnippetNames.
        /// </summary>
        [IsRequired]
        [NiceName("Unique Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        [UniqueValue]
        [PicklistField(PicklistName = typeof(AvailableSnippetsPickList), AllowNew = true)]
        public virtual String UniqueCode { get; set; }

        [IsRequired]
        [NiceName("Html")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        [IsHtmlEditor(Mode = HtmlEditorModeEnum.Full, Height = 600)]
        public virtual String Html { get; set; }

        /// <summary>
        /// New snippets start active. The grid's Active picklist filter below filters on this flag.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time on a new record, and both are
        /// disabled in forms.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Hides SnippetID by giving it width 0 while keeping it in the column list.
                var columns = new FastColumnList();
                columns.Add(nameof(SnippetID), 0);
                columns.Add(nameof(UniqueCode), 120);
                columns.Add(nameof(Html), 120);
                columns.Add(nameof(Active), 54);
                return columns;
            }
        }

        public override String GridLabelText
        {
            get
            {
                return "Snippets";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = nameof(UniqueCode), Direction = SortDirection.Ascending };
            }
        }

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            // Starts from the base toolbar and places the Active filter picklist after the item of
            // type Search, so that the search item must exist for the insert to have an anchor.
            var toolbar = base.GridTopToolbar();
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.Search,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));
            return toolbar;
        }

        public override String EditFormTitle
        {
            get
            {
                return "Edit Snippet";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is set. Otherwise it takes NewFormFields after
                // AdjustNewFormItems, so the edit form inherits the resized Html editor.
                // NewFormFields builds a new list on each get, so adding the tab on that path does
                // not change the new form.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                var tab = new TabConfiguration();
                tab.Size = SizeConfiguration.Anchor95AndHeight(400);
                // Each subview lists ExtendedCareSessionView rows in "FORSNIPPET" mode. Each one
                // maps this record's SnippetID onto a session column: signup instructions,
                // cancellation instructions or description. GetModifiableTab, keyed by SnippetID,
                // closes the tab.
                tab.Items = new List<LayoutFieldConfiguration>()
                {
                    SubviewConfiguration.SimpleAsFit("Extended Care Sessions using for Signup Instructions Snippet", typeof(ExtendedCareSessionView), "FORSNIPPET").WithMap(new[] { nameof(SnippetID), "SignupInstructionsSnippetID" }),
                    SubviewConfiguration.SimpleAsFit("Extended Care Sessions using for Cancellation Instructions Snippet", typeof(ExtendedCareSessionView), "FORSNIPPET").WithMap(new[] { nameof(SnippetID), "CancellationInstructionsSnippetID" }),
                    SubviewConfiguration.SimpleAsFit("Extended Care Sessions using for Description Snippet", typeof(ExtendedCareSessionView), "FORSNIPPET").WithMap(new[] { nameof(SnippetID), "DescriptionSnippetID" }),
                    SubviewConfiguration.SimpleAsFit("Extended Care Sessions using for Cancellation Instructions Snippet", typeof(ExtendedCareSessionView), "FORSNIPPET").WithMap(new[] { nameof(SnippetID), "CancellationInstructionsSnippetID" }),
                    SubviewConfiguration.SimpleAsFit("Extended Care Sessions using for Signup Instructions Snippet", typeof(ExtendedCareSessionView), "FORSNIPPET").WithMap(new[] { nameof(SnippetID), "SignupInstructionsSnippetID" }),
                    GetModifiableTab(nameof(SnippetID))
                };
                fields.Add(tab);

                return fields;
            }
        }

        public override String[] EditFormAdditionalDataFields
        {
            get
            {
                // Copies the new form's extra fields and adds the four audit fields, checking each
                // first so that none appears twice. For example, ["SnippetID"] becomes
                // ["SnippetID", "Created", "CreatedBy", "Modified", "ModifiedBy"].
                var dataFields = NewFormAdditionalDataFields.ToList();
                if (!dataFields.Contains(nameof(Created))) dataFields.Add(nameof(Created));
                if (!dataFields.Contains(nameof(CreatedBy))) dataFields.Add(nameof(CreatedBy));
                if (!dataFields.Contains(nameof(Modified))) dataFields.Add(nameof(Modified));
                if (!dataFields.Contains(nameof(ModifiedBy))) dataFields.Add(nameof(ModifiedBy));
                return dataFields.ToArray();
            }
        }

        public override String NewFormTitle
        {
            get
            {
                return "Add Snippet";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Only three user-facing fields are listed. The key and audit values come from
                // their NewValue attributes and the additional data fields.
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(UniqueCode)),
                    FieldConfiguration.Auto(nameof(Html)),
                    FieldConfiguration.Auto(nameof(Active))
                };
            }
        }

        public override String[] NewFormAdditionalDataFields
        {
            get
            {
                // SnippetID travels with the new form as data although NewFormFields does not show
                // it.
                return new[] { nameof(SnippetID) };
            }
        }
    }

}
