/*
 * Base for a compact nested list view over one row type: a list of titles with hover edit and
 * delete buttons, plus a quick-add bar that saves a row from a single typed string. The NICE state
 * shows NICEFORM, which embeds this same view type's GRID and NEW states as subviews. Most grid,
 * edit, new, save and delete settings are forwarded to a main view instance created from
 * MainViewType, while the quick Save action, the grid form and the new form are built here. The
 * ShowQuickAdd value decides which quick-add row the new form shows.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Admin.Views
{
    public abstract class NiceCrudViewBase<T, TFull, Tapplogic, Tdata, TPrimaryKey, Tthis> : CrudViewBase<T, TFull, Tapplogic, Tdata>
        where T : GalsanexLinqObject<T, Tdata>
        where TFull : class, IGalsanexLinqObject
        where Tapplogic : GalsanexCrudApplicationLogic<T, Tdata, TFull, TPrimaryKey, Tapplogic>
        where Tdata : class
        where Tthis : NiceCrudViewBase<T, TFull, Tapplogic, Tdata, TPrimaryKey, Tthis>
    {
        /// <summary>
        /// Caches for PrimaryKeyName and MainViewObject, filled on first successful use.
        /// </summary>
        private string _primarykey_name = null;
        private CrudViewBaseSimple<T, TFull, Tapplogic, Tdata, TPrimaryKey> _main_view = null;

        /// <summary>
        /// Name of the text property the quick-add box edits; Save, NewForm and
        /// SetFocusToOnQuickAdd all follow it, so overriding it redirects the whole quick-add path
        /// away from FastString.
        /// </summary>
        public virtual string UseInsteadOfFastString
        {
            get { return "FastString"; }
        }

        [DataField]
        public string FastString { get; set; }

        /// <summary>
        /// Listed among the new form's data fields together with ParentSystemClassID; nothing in
        /// this class reads either value.
        /// </summary>
        [DataField]
        public object ParentID { get; set; }

        [DataField]
        public int ParentSystemClassID { get; set; }

        /// <summary>
        /// Where focus goes after a quick save and when the add button opens the bar; it defaults
        /// to the quick-add field, and the setter discards values.
        /// </summary>
        public virtual string SetFocusToOnQuickAdd {
            get { return UseInsteadOfFastString; }
            set { }
        }

        /// <summary>
        /// The getter always returns Off, so the new form starts with the add button showing;
        /// quick-set buttons and ESC set it to On or Off, and data-aware settings show or hide the
        /// rows by that value. The setter ignores input.
        /// </summary>
        [DataField]
        public string ShowQuickAdd
        {
            get { return "Off"; }
            set { }
        }

        /// <summary>
        /// Wraps the title property in a list-item div, emitted only when that property is
        /// non-empty; e.g. TitlePropertyName "Name" gives {{#notEmpty Name}}&lt;div
        /// ...&gt;{{Name}}&lt;/div&gt;{{/notEmpty}}.
        /// </summary>
        [TemplateField]
        public virtual string NiceListTemplate
        {
            get { return "{{#notEmpty " + TitlePropertyName + "}}" + "<div class=\"tw-nice-list-item\">{{" + TitlePropertyName + "}}</div>" + "{{/notEmpty}}"; }
        }

        /// <summary>
        /// Reuses the main view's New method, so the full new form posts through the same logic as
        /// the main view.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration
        {
            get { return MainViewObject.New.Method; }
        }

        /// <summary>
        /// Entry state for the nested list; its layout command NICEFORM selects NiceForm.
        /// </summary>
        public StateConfiguration Nice
        {
            get { return new StateConfiguration() { Command = "NICE", LayoutCommand = "NICEFORM" }; }
        }

        /// <summary>
        /// Quick-save action: it needs a selection, shows QuickSaveMask while running, refreshes
        /// with selection data and resets dirty state, then moves focus to SetFocusToOnQuickAdd.
        /// </summary>
        public override ActionConfiguration Save
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SAVE",
                    Label = LabelConfiguration.IconOnly("tw-icon-saveandnew"),
                    CausesDataChange = true,
                    Refresh = true,
                    IncludeSelectionDataOnRefresh = true,
                    Selection = SelectionConfiguration.IsRequired(),
                    OperatingOnTypes = new List<System.Type>() { typeof(T) },
                    Mask = QuickSaveMask,
                    SetFocusToOnSuccess = SetFocusToOnQuickAdd,
                    ResetDirty = true,
                    Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                    {
                        // Reads the quick-add text under the current UseInsteadOfFastString name;
                        // a missing value becomes "" and whitespace is trimmed, so "   " throws
                        // QuickAddEmptyStringErrorMessage.
                        string val = (p.GetValueOr(this.UseInsteadOfFastString, null as string) ?? "").Trim();
                        if (string.IsNullOrEmpty(val))
                            throw new System.Exception(QuickAddEmptyStringErrorMessage);
                        var result = ValidationResultCollection.Success;

                        // When T carries an ExpandsTrait, it expands the text into parameters that
                        // are applied to p; otherwise the whole text goes to
                        // FastStringMapsToPropertyName, or nowhere when that name is empty.
                        var expands = TraitAttribute.CreateOn<ExpandsTrait, T>(default(T));
                        if (expands != null)
                        {
                            ParameterDictionary parameters = expands.Expand(val);
                            parameters.ApplyTo(p);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(FastStringMapsToPropertyName))
                                p[FastStringMapsToPropertyName] = val;
                        }

                        // Looks up Update(TPrimaryKey, ParameterDictionary) on the app logic and
                        // invokes it with a null target, so the method must be static; when it is
                        // not found, the exception names the app logic type.
                        MethodInfo update = this.GetAppLogicMethod("Update", new System.Type[] { typeof(TPrimaryKey), typeof(ParameterDictionary) });
                        if (update == null)
                            throw new System.Exception("Using CrudViewBase requires that " + typeof(Tapplogic).FullName + " have an Update method which takes a PrimaryKey and ParameterDictionary.");

                        // The key comes from the posted parameters; when absent it is
                        // default(TPrimaryKey), e.g. 0 for int.
                        TPrimaryKey id = p.GetValueOr(PrimaryKeyName, default(TPrimaryKey));
                        result += update.Invoke(null, new object[] { id, p }) as ValidationResultCollection;
                        // Set after the update result is added, so the response data is always {
                        // On = "On" } whatever Update returned.
                        result.Data = new { On = "On" };
                        return result;
                    })
                };
            }
        }

        /// <summary>
        /// Outer layout: a masked GRID subview above a NEW subview, both taken from Tthis, so a
        /// subclass's own grid and new states are what gets embedded.
        /// </summary>
        public LayoutConfiguration NiceForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "NICEFORM",
                    Unstyled = true,
                    Size = SizeConfiguration.AutoHeighted(),
                    Label = GridLabel,
                    NoBreadcrumbs = true,
                    HeaderCssClass = "tw-nice-section-header",
                    AutoScroll = true,
                    DataFields = new List<string>() { "Title" },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                            SubviewConfiguration.Simple("", typeof(Tthis), "GRID").WithSize(SizeConfiguration.AutoHeighted()).WithMasking(),
                            SubviewConfiguration.Simple("", typeof(Tthis), "NEW").WithSize(NiceListNewFormSize)
                    }
                };
            }
        }

        public override LayoutConfiguration GridForm
        {
            get
            {
                // OverrideGridForm wins outright; otherwise the built form goes through
                // AdjustGridForm. Only the key and title are fetched unless overridden or
                // adjusted, and the list is sorted by title. Each row is a horizontal container
                // with the template at flex 80 and edit and delete buttons at flex 8 each, shown
                // on mouse-over, with AdjustNiceListItems able to change that row.
                LayoutConfiguration g = OverrideGridForm() ?? this.AdjustGridForm(new FormConfiguration()
                {
                    LayoutCommand = "GRIDFORM",
                    NoBreadcrumbs = true,
                    DataFields = OverrideGridDataFields ?? AdjustGridDataFields(new List<string>() { PrimaryKeyName, TitlePropertyName }),
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    AutoScroll = true,
                    Unstyled = true,
                    Size = new SizeConfiguration() { AutoHeight = true },
                    InitialSort = new SortBy() { PropertyName = TitlePropertyName },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        (new InlineListConfiguration()
                        {
                            MouseOverListItemCssClass = "tw-form-item-nice-list",
                            DontAttachDefaultStyles = true,
                            EmptyTemplate = "<div style=\"color: #666; height: 26px; font-size: 12px; padding: 5px 0 0 10px;\">None.</div>",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                ContainerConfiguration.Horizontal(
                                    SizeConfiguration.Anchor100,
                                    AdjustNiceListItems(new List<LayoutFieldConfiguration>() {
                                        FieldConfiguration.TemplateField("NiceListTemplate").Flex(80),
                                        FieldConfiguration.Button("EditThing").Flex(8).WithSelection(SelectionConfiguration.IsRequired()).WithHideShow(HideShowConfiguration.ShowOnFormMouseOver).WithLabel(NiceListEditLabel).WithCssClass("tw-nice-button btn-minier"),
                                        FieldConfiguration.Button("Delete").Flex(8).WithSelection(SelectionConfiguration.IsRequired()).WithHideShow(HideShowConfiguration.ShowOnFormMouseOver).WithLabel(NiceListDeleteLabel).WithCssClass("tw-nice-button btn-minier")
                                    }))
                            }
                        })
                    }
                });

                // Applied after the override or adjust step, so paging is added to whichever form
                // was chosen.
                if (UsePagingOnNiceList)
                    g.BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn };

                return g;
            }
        }

        /// <summary>
        /// Size of the NEW subview inside NiceForm.
        /// </summary>
        public virtual SizeConfiguration NiceListNewFormSize { get { return SizeConfiguration.AutoHeighted(); } }

        /// <summary>
        /// Hook over each list row's template, edit and delete items; by default it returns the
        /// list unchanged.
        /// </summary>
        public virtual List<LayoutFieldConfiguration> AdjustNiceListItems(List<LayoutFieldConfiguration> Items)
        {
            return Items;
        }

        /// <summary>
        /// Gives a container or field a Show-when-ShowQuickAdd-is-On setting and returns that same
        /// object; any other layout type comes back untouched.
        /// </summary>
        public LayoutFieldConfiguration MakeFieldSuitableForNewFormOutsideHorizontal(LayoutFieldConfiguration field)
        {
            DataAwareChangeConfiguration config = new DataAwareChangeConfiguration()
            {
                PropertyName = "ShowQuickAdd",
                Value = "On",
                Type = DataAwareChangeTypeEnum.Show
            };

            ContainerConfiguration container = field as ContainerConfiguration;

            if (container != null)
            {
                container.WithDataAwareness(config);
                return container;
            }

            FieldConfiguration fc = field as FieldConfiguration;

            if (fc != null)
            {
                fc.WithDataAwareness(config);
                return fc;
            }

            return field;
        }

        /// <summary>
        /// ENTER fires Save and ESC sets ShowQuickAdd to Off, closing the bar; a null Flex leaves
        /// sizing alone.
        /// </summary>
        public FieldConfiguration MakeFieldSuitableForNewFormInsideHorizontal(FieldConfiguration field, int? Flex)
        {
            field.WithFireActionOnENTER("Save").WithOnESCDoQuickSet(new ParameterDictionary().AddTo("ShowQuickAdd", "Off"));

            if (Flex != null)
                field.Flex((int)Flex);

            return field;
        }

        /// <summary>
        /// These four helpers wrap the given HTML in a div carrying a fixed CSS class and return
        /// the string.
        /// </summary>
        public string MakeViewHeaderTemplateString(string InnerHtmlTemplate)
        {
            return "<div class=\"tw-nice-view-header\">" + InnerHtmlTemplate + "</div>";
        }

        public string MakeTextHeaderString(string InnerHtmlTemplate)
        {
            return "<div class=\"tw-nice-text-header\">" + InnerHtmlTemplate + "</div>";
        }

        public string MakeIndentedTextString(string InnerHtmlTemplate)
        {
            return "<div class=\"tw-nice-indented-template\">" + InnerHtmlTemplate + "</div>";
        }

        public string MakeRegularTextString(string InnerHtmlTemplate)
        {
            return "<div class=\"tw-nice-text\">" + InnerHtmlTemplate + "</div>";
        }

        /// <summary>
        /// Builds a quick-add row: each plain field gets ENTER and ESC handling with flex 1, other
        /// items pass through as they are, and the whole row shows only while ShowQuickAdd is On;
        /// e.g. two fields split the width evenly.
        /// </summary>
        public ContainerConfiguration MakeEditingHorizontal(SizeConfiguration Size, List<LayoutFieldConfiguration> Items)
        {
            List<LayoutFieldConfiguration> ret = new List<LayoutFieldConfiguration>();

            foreach (LayoutFieldConfiguration i in Items)
            {
                FieldConfiguration fi = i as FieldConfiguration;

                if (fi != null)
                    ret.Add(MakeFieldSuitableForNewFormInsideHorizontal(fi, 1));
                else
                    ret.Add(i);
            }

            return MakeFieldSuitableForNewFormOutsideHorizontal(ContainerConfiguration.Horizontal(Size, ret)) as ContainerConfiguration;
        }

        /// <summary>
        /// The override replaces the form outright; otherwise the built form goes through
        /// AdjustNewForm. Two rows keyed on ShowQuickAdd alternate: the add-link row hides when the
        /// value is On, and the text box row with Save, NewThing and cancel shows when it is On.
        /// NewThing's return action runs Save only when the primary key is not equal to null.
        /// Validation messages reset whenever ShowQuickAdd returns to Off.
        /// </summary>
        public override LayoutConfiguration NewForm
        {
            get
            {
                LayoutConfiguration l = OverrideNewForm() ?? AdjustNewForm(new FormConfiguration()
                {
                    LayoutCommand = "NEWFORM",
                    Unstyled = true,
                    DataFields = OverrideNewFormDataFields ?? AdjustNewFormDataFields(new List<string>() { "ShowQuickAdd", PrimaryKeyName, UseInsteadOfFastString, "ParentID", "ParentSystemClassID" }),
                    PaddingBottom = 20,
                    Size = SizeConfiguration.AutoHeighted(),
                    IgnoreDirty = true,
                    LabelAlign = LabelAlign.Inner,
                    NoBreadcrumbs = true,
                    ResetValidationsWhen = new DataAwareChangeConfiguration()
                    {
                        PropertyName = "ShowQuickAdd",
                        Value = "Off"
                    },
                    Items = OverrideNewFormItems ?? AdjustNewFormItems(new List<LayoutFieldConfiguration>()
                    {
                        ContainerConfiguration.Horizontal(
                            SizeConfiguration.Anchor100,
                            new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.QuickSetButton("ShowQuickAdd", "On", LabelConfiguration.Html(AddLinkText)).WithSize(SizeConfiguration.WidthValue(200)).WithQuickSetFocusOn(this.SetFocusToOnQuickAdd).WithCssClass("tw-light-button")
                            }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ShowQuickAdd", Value = "On", Type = DataAwareChangeTypeEnum.Hide }),
                        ContainerConfiguration.Horizontal(
                            SizeConfiguration.Anchor100.WithAutoHeight(),
                            new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Auto(UseInsteadOfFastString, this.QuickAddFieldLabelText)
                                    .Flex(90)
                                    .WithFireActionOnENTER("Save")
                                    .WithOnESCDoQuickSet(new ParameterDictionary().AddTo("ShowQuickAdd", "Off")),
                                FieldConfiguration.Button("Save")
                                    .Flex(10)
                                    .WithCssClass("tw-nice-button btn-minier"),
                                FieldConfiguration.Button("NewThing")
                                    .Flex(10)
                                    .WithCssClass("tw-nice-button btn-minier").WithReturnAction(new ReturnActionConfiguration() { ActionPropertyName = "Save", OnlyIfCondition = ReturnActionConditionEnum.NotEqual, OnlyIfPropertyName = PrimaryKeyName, OnlyIfValue = null }),
                                FieldConfiguration.QuickSetButton("ShowQuickAdd", "Off", LabelConfiguration.IconOnly("tw-icon-cancel")).Flex(10).WithCssClass("tw-nice-button btn-minier")
                            }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ShowQuickAdd", Value = "On", Type = DataAwareChangeTypeEnum.Show })
                    })
                });

                return l;
            }
        }

        /// <summary>
        /// Opens the main view's NEW state in a window; IgnoreParameters "*" drops every current
        /// parameter.
        /// </summary>
        public ViewLinkConfiguration NewThing
        {
            get { return new ViewLinkConfiguration() { ViewName = MainViewType, Command = "NEW", Label = LabelConfiguration.IconOnly("tw-icon-advanced"), Launch = LaunchConfiguration.Window, IgnoreParameters = new List<string>() { "*" } }; }
        }

        /// <summary>
        /// Opens the main view's EDIT state for the selected row in a window.
        /// </summary>
        public ViewLinkConfiguration EditThing
        {
            get { return new ViewLinkConfiguration() { ViewName = MainViewType, Command = "EDIT", Label = LabelConfiguration.IconAndQtip("tw-icon-edit", "Edit"), Launch = LaunchConfiguration.Window, Selection = SelectionConfiguration.IsRequired() }; }
        }

        /// <summary>
        /// Subclass hooks: the error text for an empty quick add, the mask shown while saving, and
        /// the HTML of the add-link button.
        /// </summary>
        public abstract string QuickAddEmptyStringErrorMessage { get; }
        public abstract string QuickSaveMask { get; }
        public abstract string AddLinkText { get; }
        /// <summary>
        /// When true, GridForm gets the default paging bottom toolbar.
        /// </summary>
        public virtual bool UsePagingOnNiceList { get { return false; } }
        public virtual string QuickAddFieldLabelText { get { return "Quick Add"; } }

        public virtual LabelConfiguration NiceListEditLabel { get { return LabelConfiguration.IconAndQtip("tw-icon-edit", "Edit"); } }

        public virtual LabelConfiguration NiceListDeleteLabel { get { return LabelConfiguration.IconAndQtip("tw-icon-delete", "Delete"); } }

        /// <summary>
        /// Takes the first of T's PrimaryKeyNames from a fresh instance, so T needs a public
        /// parameterless constructor, and with composite keys only the first name is used. When no
        /// name is found, the cache stays null and the lookup repeats on every access.
        /// </summary>
        public string PrimaryKeyName
        {
            get
            {
                if (_primarykey_name == null)
                {
                    IGalsanexLinqObject implies = Activator.CreateInstance(typeof(T)) as IGalsanexLinqObject;
                    if (implies != null)
                    {
                        string[] pks = implies.PrimaryKeyNames;
                        if ((pks != null) && (pks.Length != 0))
                            _primarykey_name = pks[0];
                    }
                }

                return _primarykey_name;
            }
        }

        /// <summary>
        /// FastStringMapsToPropertyName receives the whole quick-add text when T has no
        /// ExpandsTrait; TitlePropertyName drives the list template, the grid sort and the grid
        /// data fields.
        /// </summary>
        public abstract string FastStringMapsToPropertyName { get; }
        public abstract string TitlePropertyName { get; }

        /// <summary>
        /// Lazily creates one main view per instance. MainViewType must have a parameterless
        /// constructor and derive from CrudViewBaseSimple with the same type arguments, or an
        /// exception naming the type is thrown.
        /// </summary>
        protected CrudViewBaseSimple<T, TFull, Tapplogic, Tdata, TPrimaryKey> MainViewObject
        {
            get
            {
                if (_main_view == null)
                {
                    _main_view = Activator.CreateInstance(MainViewType) as CrudViewBaseSimple<T, TFull, Tapplogic, Tdata, TPrimaryKey>;
                    if (_main_view == null)
                        throw new System.Exception("The MainViewType provided is not a ViewConfiguration: " + MainViewType.FullName);
                }

                return _main_view;
            }
        }

        public abstract System.Type MainViewType { get; }

        /// <summary>
        /// This and the following overrides forward to the main view, so grid columns, edit and new
        /// forms, save, delete and modification links match the full view.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get { return MainViewObject.GridColumns; }
        }

        public override string GridLabelText
        {
            get { return MainViewObject.GridLabelText; }
        }

        public override SortBy GridInitialSort
        {
            get { return MainViewObject.GridInitialSort; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get { return MainViewObject.EditFormFields; }
        }

        public override string EditFormTitle
        {
            get { return MainViewObject.EditFormTitle; }
        }

        public override MethodConfiguration EditMethodConfiguration
        {
            get { return MainViewObject.EditMethodConfiguration; }
        }

        public override StateConfiguration Edit
        {
            get { return MainViewObject.Edit; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get { return MainViewObject.NewFormFields; }
        }

        public override string NewFormTitle
        {
            get { return MainViewObject.NewFormTitle; }
        }

        public override MethodConfiguration SaveMethodConfiguration
        {
            get { return MainViewObject.SaveMethodConfiguration; }
        }

        public override MethodConfiguration SaveNewMethodConfiguration
        {
            get { return MainViewObject.SaveNewMethodConfiguration; }
        }

        public override MethodConfiguration DeleteMethodConfiguration
        {
            get { return MainViewObject.DeleteMethodConfiguration; }
        }

        public override ActionConfiguration Delete
        {
            get { return MainViewObject.Delete; }
        }

        public override ViewLinkConfiguration ViewModificationData
        {
            get { return MainViewObject.ViewModificationData; }
        }
    }
}
