/*
 * Defines an admin CRUD view over records that link a tag group to a tag. Each record has its own
 * Guid key, the two foreign keys with their display titles, and created and modified stamps. On
 * top of the base class's Grid, New, NewForm, GridForm and Delete configurations, it adds two
 * mirrored sets of states, layouts and actions. The FORTAG set loads rows through GetByTagID and
 * matches on TagID, and the FORTAGGROUP set loads them through GetByTagGroupID and matches on
 * TagGroupID. Each set starts from a base configuration passed through RunAdjustment and changes
 * it in a Then callback. Toolbar and menu entries are repointed, by property-name string, at the
 * side-specific members declared here, so a renamed member must be renamed in those strings too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public class TagGroupJoinTagView : CrudViewBaseSimple<TagGroupJoinTag, TagGroupJoinTag.Full, TagGroupJoinTag.App, tw_TagGroupJoinTag, Guid>
    {
        [DataField, Sortable(), Searchable]
        public string TagName { get; set; }

        /// <summary>
        /// Puts the two pickers side by side in one horizontal row. EditFormFields calls this when
        /// OverrideNewFormItems is null, so the edit form starts from the same row.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields.MoveIntoHorizontal(new Common.Admin.Views.Fast.Fields.Horizontal {"TagGroupID","TagID"});
        }

        /// <summary>
        /// Gets a fresh Guid on new records and is hidden and disabled, so the user never types it.
        /// NewFormAdditionalDataFields sends it with the new form.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.Guid), IsRequired, NiceName("Tag Group Join Tag"), Sortable(), DataField(), DoNotEncode(), Hidden(), Disabled()]
        public virtual Guid TagGroupJoinTagID { get; set; }

        /// <summary>
        /// The ForeignKey attribute names the group's Title as the source of TagGroupTitle. The
        /// dynamic picklist supplies the choices.
        /// </summary>
        [PicklistField(PicklistName = typeof(TagGroup.TagGroupPickList), Mode = PicklistMode.Dynamic), ForeignKey(typeof(TagGroup), "Title", "TagGroupTitle", "TagGroup"), IsRequired, NiceName("Tag Group"), Sortable(), DataField(), DoNotEncode()]
        public virtual Guid TagGroupID { get; set; }

        [DataField, Sortable(), Searchable, NiceName("Tag Group")]
        public string TagGroupTitle { get; set; }

        /// <summary>
        /// Mirrors TagGroupID, except that the tag's Name, not a Title, feeds TagTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Tag.TagPickList), Mode = PicklistMode.Dynamic), ForeignKey(typeof(Tag), "Name", "TagTitle", "Tag"), IsRequired, NiceName("Tag"), Sortable(), DataField(), DoNotEncode()]
        public virtual Guid TagID { get; set; }

        [DataField, Sortable(), Searchable, NiceName("Tag")]
        public string TagTitle { get; set; }

        /// <summary>
        /// Set to the current time on a new record and shown in local time. Like the other stamps
        /// it is disabled, and it reaches the edit form through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable(), DataField(), DoNotEncode(), Disabled(), NewValue(NewValue.SpecialValue.DateTimeNow), DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime_Local)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable(), DataField(), DoNotEncode(), Disabled()]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable(), DataField(), DoNotEncode(), Disabled(), NewValue(NewValue.SpecialValue.DateTimeNow), DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime_Local)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable(), DataField(), DoNotEncode(), Disabled()]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Grid state for the links of one tag. Its LayoutCommand must equal the one set in
        /// ForTagForm, or the grid opens with the wrong layout.
        /// </summary>
        public virtual StateConfiguration ForTag => RunAdjustment(Grid).Then(x => {
            x.Command = "FORTAG";
            x.LayoutCommand = "FORTAGFORM";
            x.Method = MethodConfiguration.MethodInvoke(typeof(TagGroupJoinTag.App), "GetByTagID");
            x.OperatingOnTypeMatchPropertyName = "TagID";
            var types = x.OperatingOnTypes ?? new List<Type>();
            // The Contains checks stop a type from being added twice when the base configuration
            // already lists it.
            if (!types.Contains(typeof(Tag))) types.Add(typeof(Tag));
            if (!types.Contains(typeof(TagGroup))) types.Add(typeof(TagGroup));
        });

        public virtual LayoutConfiguration ForTagForm => RunAdjustment(GridForm).Then(x => {
            x.LayoutCommand = "FORTAGFORM";

            // Changes only items that are grids. Removing the TagTitle column and renaming the
            // menu Delete to DeleteForTag makes the row menu run DELETEFORTAG instead of the plain
            // delete.
            x.Items.ChangeBy(a => a is GridConfiguration, a => ((GridConfiguration)a).Then(c => {
                c.ColumnSetup.RemoveBy("TagTitle");
                c.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m => {
                    m.PropertyName = "DeleteForTag";
                    m.Title = "Remove";
                    return m;
                    });
                    // Double-click and the new menu entry open the linked tag group, not this link
                    // record. The link itself stays reachable through the retitled Edit entry.
                    c.DoubleClickPropertyName = "EditForTagForm";
                    c.ContextMenu.InsertAfter(m => m.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForTagForm", Title = "Edit Tag Group" });
                    c.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m => { m.Title = "Edit Relationship to Tag"; return m; });
                    }));

            // Renaming New to NewForTag makes the toolbar open the NEWFORTAG state, whose form
            // hides TagID.
            x.TopToolbar.ChangePropertyName("New", "NewForTag");
                    // Applies the grid sort only when none is set, so a sort already on the layout
                    // is kept.
                    if (x.InitialSort == null) AdjustGridSort(x);
                    x.TopToolbar.InsertBefore(t => t.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForTagForm"));
                    x.TopToolbar.ChangePropertyName("Delete", "DeleteForTag");
                    x.Label = LabelConfiguration.TextOnly("Belongs to Tag Groups");
                    if (x.BottomToolbar != null)
                    x.BottomToolbar.RemoveBy("Tree");

                    // Runs last, so the first focusable field is chosen from the items as they
                    // stand after every change above.
                    x.FocusPropertyName = FirstFocusableField(x.Items);
                    });

        [TemplateField]
        public string NewForTagTemplate => "<div class='tw-info-header'>Add Tag <b>{{#with __view}}{{Name}}{{/with}}</b> to Tag Group</div>";
        /// <summary>
        /// A null text leaves only the add icon on the button. LayoutCommand must match
        /// NewForTagForm.
        /// </summary>
        public virtual StateConfiguration NewForTag => RunAdjustment(New).Then(x => {
            x.Command = "NEWFORTAG";
            x.LayoutCommand = "NEWFORTAGFORM";
            x.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        });
        public virtual LayoutConfiguration NewForTagForm => RunAdjustment(NewForm).Then(x => {
            var titleMap = new ParameterMap("Title", "TagGroupTitle");
            x.LayoutCommand = "NEWFORTAGFORM";
                // TagID is removed here, so the saved record must get its tag from elsewhere. This
                // form never asks the user for it.
                x.Items.RemoveBy("TagID");
                x.Label.Text = "Add Tag Group to Tag";
                x.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTagTemplate"));
                // Wraps the group picker in a labelled horizontal field set sized to Anchor95, in
                // the slot the plain field held.
                x.Items.ReplaceBy(f => f.PropertyName == "TagGroupID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Tag Group or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("TagGroupID").WithSize(SizeConfiguration.Anchor95)
                        }
                    });

            // Renames the save-and-continue button to SaveNewAndNew and binds Enter to it, so
            // Enter saves and opens a fresh form.
            x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                x.TopToolbar.SetEnter("SaveNewAndNew");

                x.FocusPropertyName = FirstFocusableField(x.Items);
            });
        /// <summary>
        /// Starts from this class's Delete override, so it keeps the "Removing..." mask and changes
        /// only the command and label.
        /// </summary>
        public virtual ActionConfiguration DeleteForTag => RunAdjustment(Delete).Then(x => {
            x.Command = "DELETEFORTAG";
            x.Label.Text = "Remove";
            });

        /// <summary>
        /// Opens the tag group on the other side of the selected link in TagGroupView's EDIT
        /// command, in a window. The button is enabled only when a row is selected.
        /// </summary>
        public virtual ViewLinkConfiguration EditForTagForm => new ViewLinkConfiguration
        {
            ViewName = typeof(TagGroupView),
            Command = "EDIT",
            Label = LabelConfiguration.TextAndIcon("Edit Tag Group", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };
        /// <summary>
        /// The ignore list holds the single entry "*", whereas the edit link instead requires a
        /// selection.
        /// </summary>
        public virtual ViewLinkConfiguration NewTagGroupForTag => new ViewLinkConfiguration
        {
            ViewName = typeof(TagGroupView),
            Command = "NEW",
            Label = LabelConfiguration.TextAndIcon("Create New Tag Group", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            IgnoreParameters = new List<string>() { "*" }
        };
        /// <summary>
        /// Mirror of ForTag for one tag group, loaded by GetByTagGroupID and matched on TagGroupID.
        /// </summary>
        public virtual StateConfiguration ForTagGroup => RunAdjustment(Grid).Then(x => {
            x.Command = "FORTAGGROUP";
            x.LayoutCommand = "FORTAGGROUPFORM";
            x.Method = MethodConfiguration.MethodInvoke(typeof(TagGroupJoinTag.App), "GetByTagGroupID");
            x.OperatingOnTypeMatchPropertyName = "TagGroupID";
            var types = x.OperatingOnTypes ?? new List<Type>();
            if (!types.Contains(typeof(Tag))) types.Add(typeof(Tag));
            if (!types.Contains(typeof(TagGroup))) types.Add(typeof(TagGroup));
        });

        public virtual LayoutConfiguration ForTagGroupForm => RunAdjustment(GridForm).Then(x => {
            x.LayoutCommand = "FORTAGGROUPFORM";

            // Same rewrite as the tag side, with TagGroupTitle dropped and the menu wired to
            // DeleteForTagGroup and EditForTagGroupForm.
            x.Items.ChangeBy(a => a is GridConfiguration, a => ((GridConfiguration)a).Then(c => {
                c.ColumnSetup.RemoveBy("TagGroupTitle");
                c.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m => {
                    m.PropertyName = "DeleteForTagGroup";
                    m.Title = "Remove";
                    return m;
                    });
                    c.DoubleClickPropertyName = "EditForTagGroupForm";
                    c.ContextMenu.InsertAfter(m => m.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForTagGroupForm", Title = "Edit Tag" });
                    c.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m => { m.Title = "Edit Relationship to Tag"; return m; });
                    }));

            // New now opens NEWFORTAGGROUP, whose form hides TagGroupID.
            x.TopToolbar.ChangePropertyName("New", "NewForTagGroup");
                    if (x.InitialSort == null) AdjustGridSort(x);
                    x.TopToolbar.InsertBefore(t => t.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForTagGroupForm"));
                    x.TopToolbar.ChangePropertyName("Delete", "DeleteForTagGroup");
                    x.Label = LabelConfiguration.TextOnly("Using this Tag Group");
                    if (x.BottomToolbar != null)
                    x.BottomToolbar.RemoveBy("Tree");

                    x.FocusPropertyName = FirstFocusableField(x.Items);
                    });

        [TemplateField]
        public string NewForTagGroupTemplate => "<div class='tw-info-header'>Add Tag to Tag Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
        public virtual StateConfiguration NewForTagGroup => RunAdjustment(New).Then(x => {
            x.Command = "NEWFORTAGGROUP";
            x.LayoutCommand = "NEWFORTAGGROUPFORM";
            x.Label = Common.Admin.Views.LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
        });
        public virtual LayoutConfiguration NewForTagGroupForm => RunAdjustment(NewForm).Then(x => {
            var titleMap = new ParameterMap("Name", "TagTitle");
            x.LayoutCommand = "NEWFORTAGGROUPFORM";
                // Hides the group picker, leaving only the tag to choose.
                x.Items.RemoveBy("TagGroupID");
                x.Label.Text = "Add Tag to Tag Group";
                x.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTagGroupTemplate"));
                // Same field-set wrapping as NewForTagForm, applied to the tag picker.
                x.Items.ReplaceBy(f => f.PropertyName == "TagID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Tag or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("TagID").WithSize(SizeConfiguration.Anchor95)
                        }
                    });

            x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                x.TopToolbar.SetEnter("SaveNewAndNew");

                x.FocusPropertyName = FirstFocusableField(x.Items);
            });
        public virtual ActionConfiguration DeleteForTagGroup => RunAdjustment(Delete).Then(x => {
            x.Command = "DELETEFORTAGGROUP";
            x.Label.Text = "Remove";
            });

        /// <summary>
        /// Opens the tag on the other side of the selected link in TagView's EDIT command.
        /// </summary>
        public virtual ViewLinkConfiguration EditForTagGroupForm => new ViewLinkConfiguration
        {
            ViewName = typeof(TagView),
            Command = "EDIT",
            Label = LabelConfiguration.TextAndIcon("Edit Tag", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };
        public virtual ViewLinkConfiguration NewTagForTagGroup => new ViewLinkConfiguration
        {
            ViewName = typeof(TagView),
            Command = "NEW",
            Label = LabelConfiguration.TextAndIcon("Create New Tag", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            IgnoreParameters = new List<string>() { "*" }
        };
        /// <summary>
        /// The key and both foreign IDs are listed with 0, and the two titles with 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new FastColumnList() {
            { nameof(TagGroupJoinTagID), 000 },
            { nameof(TagGroupTitle), 120 },
            { nameof(TagGroupID), 000 },
            { nameof(TagTitle), 120 },
            { nameof(TagID), 000 }
        };
        public override string GridLabelText => "Tag Group Join Tags";
        /// <summary>
        /// Rows start in ascending order of tag group title, so links of one group appear together.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy
        {
            PropertyName = nameof(TagGroupTitle),
            Direction = SortDirection.Ascending
        };
        public override string EditFormTitle => "Edit  Tag to Tag Group ";
        [TemplateField]
        public string HeaderForEdit => "<div style='padding: 10px;'>Tag :&nbsp;&nbsp;<b>{{TagTitle}}</b><br/><br/>Tag Group:&nbsp;&nbsp;<b>{{TagGroupTitle}}</b></div>";

        /// <summary>
        /// Starts from the new form's extra fields, currently just the key, and appends the stamps
        /// and both titles, each only if absent. With the current list the result is
        /// TagGroupJoinTagID, Created, CreatedBy, Modified, ModifiedBy, TagGroupTitle, TagTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var adds = NewFormAdditionalDataFields.ToList();
                if (! adds.Contains(nameof(TagGroupJoinTag.Created))) adds.Add(nameof(TagGroupJoinTag.Created));
                if (! adds.Contains(nameof(TagGroupJoinTag.CreatedBy))) adds.Add(nameof(TagGroupJoinTag.CreatedBy));
                if (! adds.Contains(nameof(TagGroupJoinTag.Modified))) adds.Add(nameof(TagGroupJoinTag.Modified));
                if (! adds.Contains(nameof(TagGroupJoinTag.ModifiedBy))) adds.Add(nameof(TagGroupJoinTag.ModifiedBy));
                if (! adds.Contains(nameof(TagGroupJoinTag.Full.TagGroupTitle))) adds.Add(nameof(TagGroupJoinTag.Full.TagGroupTitle));
                if (! adds.Contains(nameof(TagGroupJoinTag.Full.TagTitle))) adds.Add(nameof(TagGroupJoinTag.Full.TagTitle));
                return adds.ToArray();
            }
        }
        public override string NewFormTitle => "Add  Tag to Tag Group ";
        /// <summary>
        /// Both inserts go to index 0, so the header, inserted second, ends up above the button
        /// row. The form then reads header, buttons, the remaining fields, and the modifiable field
        /// set for the key appended at the end.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields => (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields)).Then(x => {
            x.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
            { 
                FieldConfiguration.Button("EditForTagForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                FieldConfiguration.Button("EditForTagGroupForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
          }));
          x.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
          x.RemoveBy("TagID"); x.RemoveBy("TagGroupID");            x.Add(GetModifiableFieldset(nameof(TagGroupJoinTagID)));
        });

        /// <summary>
        /// The new form shows only the two pickers. The key and stamps come from attribute defaults
        /// and the additional data fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
        {
            FieldConfiguration.Auto(nameof(TagGroupID)),
            FieldConfiguration.Auto(nameof(TagID))
        };

        public override string[] NewFormAdditionalDataFields => new string[]
        {
            nameof(TagGroupJoinTag.TagGroupJoinTagID)
        };

        public override LabelConfiguration DeleteLabel => LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");

        /// <summary>
        /// DeleteForTag and DeleteForTagGroup pass this override to RunAdjustment, so they also
        /// show this mask.
        /// </summary>
        public override ActionConfiguration Delete => base.Delete.Then(x =>
        {
            x.Mask = "Removing...";
        });
    }
}
