/*
 * Defines the admin screen for configuring portal tabs as a tree. The screen loads through the
 * MAIN state, and each tab's own data-bound fields drive its form, labels and show/hide rules. The
 * snippet actions change one snippet's Active flag and send the new ActiveSnippet value back so
 * the buttons toggle without a reload. Save and Refresh are tied together by the dirty flag.
 * Buttons and toolbar items point to actions by property name, so renaming a property means
 * updating every string that refers to it.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Fast = Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Each public property is either a data field of one tab row, or a state, action, link or
    /// layout that the view framework looks up by name or by the command string it carries.
    /// </summary>
    public class PortalSetupView : ViewConfiguration
    {
        /// <summary>
        /// Key of the tab; it is the first entry in MainForm's DataFields, so it travels with every
        /// row the form shows and saves.
        /// </summary>
        [DataField]
        public Guid PortalTabID { get; set; }

        /// <summary>
        /// Marked DoNotEncode, so the value goes out without encoding, and NiceName supplies the
        /// field label. It is edited through the Title text box at every nesting level.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("Display Title in Portal")]
        public string Title { get; set; }

        /// <summary>
        /// Drives the tab's header colour and "(inactive)" marker through the {{#if Active}} and
        /// {{#unless Active}} template blocks, and is edited by the Active check box.
        /// </summary>
        [DataField]
        [NiceName("Show In Portal")]
        public bool Active { get; set; }

        /// <summary>
        /// Text shown inside each tab's "Please Note!" alert. The alert's data-awareness rule hides
        /// it when this property matches the value "null".
        /// </summary>
        [DataField]
        public string ShowNote { get; set; }

        /// <summary>
        /// Marked DoNotEncode like Title. It is not among MainForm's DataFields.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string Snippet { get; set; }

        /// <summary>
        /// Key used to find the snippet that belongs to the tab. The snippet actions read it from
        /// the parameters, and the view links pass it on as UniqueCode. The snippet fieldset is
        /// hidden when it matches "null", so a tab with no code shows no snippet buttons.
        /// </summary>
        [DataField]
        public string SnippetCode { get; set; }

        /// <summary>
        /// Decides which snippet buttons are visible: View, Edit and Deactivate show when true, and
        /// Activate shows when false. The two snippet actions list it in ApplyParametersOnReturn
        /// and return its new value in their Data.
        /// </summary>
        [DataField]
        public bool ActiveSnippet { get; set; }

        /// <summary>
        /// Text shown in each tab's collapsible header label.
        /// </summary>
        [DataField]
        public string DisplayForEditor { get; set; }

        /// <summary>
        /// Sub-tabs of this tab. Each nested InlineListConfiguration with PropertyName "Children"
        /// renders them one level deeper. Every row-level action lists Children in
        /// IgnoreParameters, so the subtree is not sent with a single tab's action.
        /// </summary>
        [DataField]
        public List<PortalTab.Full> Children { get; set; }



        /// <summary>
        /// Entry state of the view. Its LayoutCommand "MAINFORM" must match MainForm's
        /// LayoutCommand, or the state has no layout to render.
        /// </summary>
        public StateConfiguration Main
        {
            // A new configuration object is built on each read, so nothing is shared between
            // calls.
            get
            {
                // The data comes from Portal.App.GetFullPortalTabShape, which is found by type and
                // method-name string. Renaming that method breaks this lookup without a compile
                // error. OperatingOnTypes ties the state to PortalTab, the same type Refresh
                // declares.
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Portal.App), "GetFullPortalTabShape"),
                    OperatingOnTypes = new List<Type> { typeof(PortalTab) }
                };
            }
        }

        /// <summary>
        /// Turns on the snippet of the selected tab. A row must be selected, because the action
        /// reads that row's SnippetCode.
        /// </summary>
        public ActionConfiguration ActivateSnippet
        {
            // Built fresh on every read, like the other configuration properties.
            get
            {
                // ApplyParametersOnReturn names ActiveSnippet, and the lambda returns that same
                // name in its Data. On success the row's button visibility flips from Activate to
                // View, Edit and Deactivate.
                return new ActionConfiguration()
                {
                    Command = "ACTIVATESNIPPET",
                    Label = LabelConfiguration.TextAndIcon("Activate Snippet", "tw-icon-toggle-on"),
                    Selection = SelectionConfiguration.IsRequired(),
                    ApplyParametersOnReturn = new List<string>() { "ActiveSnippet" },
                    IgnoreParameters = new List<string>() { "Children"},
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Starts as success, so when no snippet is found the action returns
                        // success with no Data, and the row's ActiveSnippet stays as it was.
                        var vrc = ValidationResultCollection.Success;
                        // Reads SnippetCode from the posted row parameters through GetValueOr,
                        // typed as string.
                        var code = p.GetValueOr<string>("SnippetCode");
                        // Uses GetOrCreate, unlike DeactivateSnippet, which uses Get. Activating a
                        // code with no stored snippet goes through GetOrCreate rather than simply
                        // finding nothing.
                        var snippet = Galsanex.Platform.Application.Snippet.App.GetOrCreate(code);
                        // Both the update and the returned Data depend on a snippet being
                        // returned.
                        if (snippet != null)
                        {
                            // The flag is set in memory first. Update then saves it.
                            snippet.Active = true;
                            // The update's result is merged with += into the collection. Any
                            // validation messages from Update come back to the caller alongside
                            // the initial success.
                            vrc += Galsanex.Platform.Application.Snippet.App.Update(snippet);
                            // Data is set after the update whatever Update reported. It carries
                            // ActiveSnippet = true for the returned parameters, plus an Item2
                            // member with the same value.
                            vrc.Data = new { ActiveSnippet = true, Item2 = true };
                        }
                        // Returns the merged collection: plain success when no snippet was found,
                        // or success combined with Update's result and the new Data.
                        return vrc;
                    })
                };
            }
        }

        /// <summary>
        /// Bulk action with no Selection requirement, so it runs without a chosen row. It is placed
        /// as a button on the form's top row by the name "ActivateAll".
        /// </summary>
        public ActionConfiguration ActivateAll
        {
            // Built fresh on every read.
            get
            {
                // Unlike the per-row actions, it sets no IgnoreParameters or
                // ApplyParametersOnReturn. Its result is whatever PortalTab.App returns.
                return new ActionConfiguration()
                {
                    Command = "ACTIVATEALL",
                    Label = LabelConfiguration.TextAndIcon("Activate All Not-Yet-Set Tabs", "tw-icon-toggle-on"),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // The actual work happens in PortalTab.App.ActivateAllNotSet, and its
                        // result is returned unchanged as the action result.
                        return Galsanex.Platform.Application.PortalTab.App.ActivateAllNotSet();
                    })
                };
            }
        }

        /// <summary>
        /// Mirror of ActivateSnippet that sets the snippet's Active flag to false. It shows only
        /// while ActiveSnippet is true.
        /// </summary>
        public ActionConfiguration DeactivateSnippet
        {
            // Built fresh on every read.
            get
            {
                // Has the same Selection, ApplyParametersOnReturn and IgnoreParameters as
                // ActivateSnippet, so the returned ActiveSnippet = false flips the row back to
                // showing only Activate.
                return new ActionConfiguration()
                {
                    Command = "DEACTIVATESNIPPET",
                    Label = LabelConfiguration.TextAndIcon("Deactivate Snippet", "tw-icon-toggle-off"),
                    Selection = SelectionConfiguration.IsRequired(),
                    ApplyParametersOnReturn = new List<string>() { "ActiveSnippet" },
                    IgnoreParameters = new List<string>() { "Children" },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Starts as success, so a missing snippet gives success with no Data and
                        // no change to the row.
                        var vrc = ValidationResultCollection.Success;
                        // Same SnippetCode lookup from the row parameters as in ActivateSnippet.
                        var code = p.GetValueOr<string>("SnippetCode");
                        // Uses Get rather than GetOrCreate, so a code with no stored snippet
                        // returns null here and the branch below is skipped.
                        var snippet = Galsanex.Platform.Application.Snippet.App.Get(code);
                        // Both the update and the returned Data depend on the snippet existing.
                        if (snippet != null)
                        {
                            // The flag is set in memory before Update saves it.
                            snippet.Active = false;
                            // Update's validation result is merged into the collection with +=.
                            vrc += Galsanex.Platform.Application.Snippet.App.Update(snippet);
                            // Data is set after the update whatever Update reported, with
                            // ActiveSnippet = false and an Item2 member with the same value.
                            vrc.Data = new { ActiveSnippet = false, Item2 = false };
                        }
                        // Returns the merged collection.
                        return vrc;
                    })
                };
            }
        }

        /// <summary>
        /// Saves the selected tab through PortalTab.App.UpdateOrCreate, which is found by
        /// method-name string like Main's loader.
        /// </summary>
        public ActionConfiguration SavePortalTab
        {
            // Built fresh on every read.
            get
            {
                // Children is ignored, so only the one tab's own fields are posted. ResetDirty
                // clears the form's unsaved-changes state after the save, so a following Refresh
                // does not ask for confirmation.
                return new ActionConfiguration()
                {
                    Command = "SAVEPORTALTAB",
                    Selection = SelectionConfiguration.IsRequired(),
                    IgnoreParameters = new List<string>() { "Children" },
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save"),
                    Method = MethodConfiguration.MethodInvoke(typeof(PortalTab.App), "UpdateOrCreate"),
                    ResetDirty = true
                };
            }
        }

        /// <summary>
        /// Toolbar action that reloads the PortalTab data. It has no Method of its own, and its
        /// effect comes from CausesDataChange together with MainForm's ListenForDataChanges.
        /// </summary>
        public ActionConfiguration Refresh
        {
            // Built fresh on every read.
            get
            {
                // OperatingOnTypes matches Main's PortalTab type. Dirty.Confirmation asks for
                // confirmation before reloading while there are unsaved edits. The form's first
                // alert tells users to click it only once and wait.
                return new ActionConfiguration()
                {
                    Command = "REFRESH",
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(PortalTab) },
                    Label = LabelConfiguration.TextAndIcon("Refresh", "tw-icon-refresh"),
                    Dirty = new DirtyConfiguration()
                    {
                        Confirmation = new ConfirmationConfiguration()
                        {
                            Message = "There are unsaved changes!  Are you sure?"
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Opens SnippetView with the EDITORCREATE command for the selected row. It shows only
        /// while ActiveSnippet is true.
        /// </summary>
        public ViewLinkConfiguration EditSnippet
        {
            // Built fresh on every read.
            get
            {
                // ParameterMap copies this row's SnippetCode into SnippetView's UniqueCode
                // parameter. If SnippetCode is missing, the surrounding fieldset is hidden and the
                // link cannot be clicked.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(SnippetView),
                    Command = "EDITORCREATE",
                    Label = LabelConfiguration.TextAndIcon("Edit Snippet", "tw-icon-edit"),
                    Selection = SelectionConfiguration.IsRequired(),
                    ParameterMapping = new ParameterMap("SnippetCode", "UniqueCode")
                };
            }
        }

        /// <summary>
        /// Same target and parameter mapping as EditSnippet, but it opens SnippetView with the VIEW
        /// command.
        /// </summary>
        public ViewLinkConfiguration ViewSnippet
        {
            // Built fresh on every read.
            get
            {
                // Selection is required because the mapped SnippetCode comes from the chosen row.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(SnippetView),
                    Command = "VIEW",
                    Label = LabelConfiguration.TextAndIcon("Preview Snippet", "tw-icon-search"),
                    Selection = SelectionConfiguration.IsRequired(),
                    ParameterMapping = new ParameterMap("SnippetCode", "UniqueCode")
                };
            }
        }

        /// <summary>
        /// Layout that Main reaches through LayoutCommand "MAINFORM". It renders the tab tree as
        /// nested collapsible boxes down to four levels, level 0 to level 3.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            // Built fresh on every read, so editing the nested literal changes the layout for the
            // next request.
            get
            {
                // DataFields lists the row properties bound to the form. The top toolbar holds
                // Refresh, named by property name. The first row pairs an empty template of width
                // 10 with the ActivateAll button of width 2, which puts the button at the right.
                // The two dismissable alerts that follow explain Refresh and Save.
                return new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>()
                    {
                        "PortalTabID",
                        "Title",
                        "Active",
                        "ShowNote",
                        "Children",
                        "DisplayForEditor",
                        "SnippetCode",
                        "ActiveSnippet"
                    },
                    ListenForDataChanges = true,
                    CssClass = "tw-portal-setup-outer-wrapper",
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Refresh")
                    },
                    Label = LabelConfiguration.TextOnly("Portal Setup"),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new Fast.Horizontal(new Fast.Fields.Horizontal()
                        {
                            {
                                FieldConfiguration.TemplateField("<div></div>"), 10
                            },
                            {
                                FieldConfiguration.Button("ActivateAll"), 2
                            }
                        }),
                        FieldConfiguration.TemplateField("<div class=\"alert alert-warning\"><button type=\"button\" class=\"close\" data-dismiss=\"alert\"><i class=\"ace-icon icon-times\"></i></button><strong>Please Note!</strong>&nbsp;After hitting the refresh button, give the page a few seconds to reload. You only need to click the button once.</div>").WithCssClass("tw-general-info-warning"),

                        FieldConfiguration.TemplateField("<div class=\"alert alert-warning\"><button type=\"button\" class=\"close\" data-dismiss=\"alert\"><i class=\"ace-icon icon-times\"></i></button><strong>Please Note!</strong>&nbsp;Click on a tab below to edit the settings of that tab in the portal. If you make changes to a tab, be sure and click <a class=\"btn btn-app btn-xs btn-success tw-btn-save tw-icon-save\"><i class=\"icon-check\"></i><span>Save</span></a> to save your changes!<br></div>").WithCssClass("tw-general-info-warning"),
                        new InlineListConfiguration()
                        {
                            CssClass = "tw-portal-setup-inner-wrapper",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                new BoxFormConfiguration()
                                {
                                    // One box per top-level tab. Its label colours the whole
                                    // header green or red from Active. It shows a 6/6 split with
                                    // the editable fields on the left and the snippet fieldset on
                                    // the right, followed by a Children list that repeats the
                                    // layout one level down.
                                    CssClass = "tw-portal-setup-level-0",
                                    Label = LabelConfiguration.TextOnly("<span style=\"color: {{#if Active}}Green{{/if}}{{#unless Active}}Red{{/unless}};\">{{DisplayForEditor}} - Portal Tab [+/-]{{#unless Active}}&nbsp;(inactive){{/unless}}</span>"),
                                    Collapsed = true,
                                    Collapsible = true,
                                    Items = new List<LayoutFieldConfiguration>()
                                    {
                                        new Fast.Horizontal(new Fast.Fields.Horizontal()
                                        {
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>()
                                            {
                                                FieldConfiguration.TemplateField("<div class=\"alert alert-warning\" style=\"margin-bottom: 5px;\"><button type=\"button\" class=\"close\" data-dismiss=\"alert\"><i class=\"ace-icon icon-times\"></i></button><strong>Please Note!</strong>&nbsp;{{ShowNote}}</div>").WithDataAwareness(new DataAwareChangeConfiguration()
                                                {
                                                    PropertyName = "ShowNote",
                                                    Value = "null",
                                                    Type = DataAwareChangeTypeEnum.Hide
                                                }),
                                                FieldConfiguration.CheckBox("Active"),
                                                FieldConfiguration.TextBox("Title"),
                                                FieldConfiguration.Button("SavePortalTab")
                                            }),
                                            new FieldSetConfiguration
                                            {
                                                Size = SizeConfiguration.FlexValue(6),
                                                Label = LabelConfiguration.TextOnly("Manage this tab's Snippet Text ({{SnippetCode}})"),
                                                DataAwareness = new DataAwareChangeConfiguration()
                                                {
                                                    PropertyName = "SnippetCode",
                                                    Value = "null",
                                                    Type = DataAwareChangeTypeEnum.Hide
                                                },
                                                CssClass = "tw-portal-setup-snippet-buttons",
                                                Items = new List<LayoutFieldConfiguration>()
                                                {
                                                    FieldConfiguration.Button("ViewSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                                    FieldConfiguration.Button("EditSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                                    FieldConfiguration.Button("DeactivateSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                                    FieldConfiguration.Button("ActivateSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = false, Type = DataAwareChangeTypeEnum.Show })
                                                }
                                            }
                                        }),
                                        new InlineListConfiguration()
                                        {
                                            PropertyName = "Children",
                                            ShowHeaderWhenEmpty = false,
                                            HeaderTemplate = "<fieldset class='tw-fieldset  tw-fieldset-collapsible fieldset-expanded' style='margin-top: 10px;'><legend>Sub-tabs</legend></fieldset>",
                                            Items = new List<LayoutFieldConfiguration>()
                                            {
                                                new BoxFormConfiguration()
                                                {
                                                    // Second level. The header shows DisplayForEditor,
                                                    // and "(inactive)" is added only when Active is
                                                    // false. Because the coloured span sits inside
                                                    // {{#unless Active}}, its colour always resolves to
                                                    // Red. Otherwise it repeats the level 0 body and its
                                                    // Children list.
                                                    CssClass = "tw-portal-setup-level-1",
                                                    Label = LabelConfiguration.TextOnly("<span>{{DisplayForEditor}}{{#unless Active}}&nbsp;(<span style=\"color: {{#if Active}}Green{{/if}}{{#unless Active}}Red{{/unless}};\">inactive</span>){{/unless}}</span>"),
                                                    Collapsed = true,
                                                    Collapsible = true,
                                                    Items = new List<LayoutFieldConfiguration>()
                                                    {
                                                        new Fast.Horizontal(new Fast.Fields.Horizontal()
                                                        {
                                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>()
                                                            {
                                                                FieldConfiguration.TemplateField("<div class=\"alert alert-warning\" style=\"margin-bottom: 5px;\" ><button type=\"button\" class=\"close\" data-dismiss=\"alert\"><i class=\"ace-icon icon-times\"></i></button><strong>Please Note!</strong>&nbsp;{{ShowNote}}</div>").WithDataAwareness(new DataAwareChangeConfiguration()
                                                                {
                                                                    PropertyName = "ShowNote",
                                                                    Value = "null",
                                                                    Type = DataAwareChangeTypeEnum.Hide
                                                                }),
                                                                FieldConfiguration.CheckBox("Active"),
                                                                FieldConfiguration.TextBox("Title"),
                                                                FieldConfiguration.Button("SavePortalTab")
                                                            }),
                                                            new FieldSetConfiguration
                                                            {
                                                                Size = SizeConfiguration.FlexValue(6),
                                                                Label = LabelConfiguration.TextOnly("Manage this tab's Snippet Text ({{SnippetCode}})"),
                                                                DataAwareness = new DataAwareChangeConfiguration()
                                                                {
                                                                    PropertyName = "SnippetCode",
                                                                    Value = "null",
                                                                    Type = DataAwareChangeTypeEnum.Hide
                                                                },
                                                                CssClass = "tw-portal-setup-snippet-buttons",
                                                                Items = new List<LayoutFieldConfiguration>()
                                                                {
                                                                    FieldConfiguration.Button("ViewSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                                                    FieldConfiguration.Button("EditSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                                                    FieldConfiguration.Button("DeactivateSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                                                    FieldConfiguration.Button("ActivateSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = false, Type = DataAwareChangeTypeEnum.Show })
                                                                }
                                                            }
                                                        }),
                                                        new InlineListConfiguration()
                                                        {
                                                            PropertyName = "Children",
                                                            ShowHeaderWhenEmpty = false,
                                                            HeaderTemplate = "<fieldset class='tw-fieldset  tw-fieldset-collapsible fieldset-expanded' style='margin-top: 10px;'><legend>Sub-tabs</legend></fieldset>",
                                                            Items = new List<LayoutFieldConfiguration>()
                                                            {
                                                                new BoxFormConfiguration()
                                                                {
                                                                    // Third level. It matches level 1, with one extra
                                                                    // red note inside the snippet fieldset, shown while
                                                                    // ActiveSnippet is false, that prompts the user to
                                                                    // activate the snippet.
                                                                    CssClass = "tw-portal-setup-level-2",
                                                                    Label = LabelConfiguration.TextOnly("<span>{{DisplayForEditor}}{{#unless Active}}&nbsp;(<span style=\"color: {{#if Active}}Green{{/if}}{{#unless Active}}Red{{/unless}};\">inactive</span>){{/unless}}</span>"),
                                                                    Collapsed = true,
                                                                    Collapsible = true,
                                                                    Items = new List<LayoutFieldConfiguration>()
                                                                    {
                                                                        new Fast.Horizontal(new Fast.Fields.Horizontal()
                                                                        {
                                                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>()
                                                                            {
                                                                                FieldConfiguration.TemplateField("<div class=\"alert alert-warning\"><button type=\"button\" class=\"close\" data-dismiss=\"alert\"><i class=\"ace-icon icon-times\"></i></button><strong>Please Note!</strong>&nbsp;{{ShowNote}}</div>").WithDataAwareness(new DataAwareChangeConfiguration()
                                                                                {
                                                                                    PropertyName = "ShowNote",
                                                                                    Value = "null",
                                                                                    Type = DataAwareChangeTypeEnum.Hide
                                                                                }),
                                                                                FieldConfiguration.CheckBox("Active"),
                                                                                FieldConfiguration.TextBox("Title"),
                                                                                FieldConfiguration.Button("SavePortalTab")
                                                                            }),
                                                                            new FieldSetConfiguration
                                                                            {
                                                                                Size = SizeConfiguration.FlexValue(6),
                                                                                Label = LabelConfiguration.TextOnly("Manage this tab's Snippet Text ({{SnippetCode}})"),
                                                                                DataAwareness = new DataAwareChangeConfiguration()
                                                                                {
                                                                                    PropertyName = "SnippetCode",
                                                                                    Value = "null",
                                                                                    Type = DataAwareChangeTypeEnum.Hide
                                                                                },
                                                                                CssClass = "tw-portal-setup-snippet-buttons",
                                                                                Items = new List<LayoutFieldConfiguration>()
                                                                                {
                                                                                    FieldConfiguration.Button("ViewSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                                                                    FieldConfiguration.Button("EditSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                                                                    FieldConfiguration.Button("DeactivateSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                                                                                    FieldConfiguration.TemplateField("<div style=\"color:red;\">This snippet is currently INACTIVE. Click the button below to activate the snippet</div>").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = false, Type = DataAwareChangeTypeEnum.Show }),
                                                                                    FieldConfiguration.Button("ActivateSnippet").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "ActiveSnippet", Value = false, Type = DataAwareChangeTypeEnum.Show })
                                                                                }
                                                                            }
                                                                        }),
                                                                        new InlineListConfiguration()
                                                                        {
                                                                            PropertyName = "Children",
                                                                            ShowHeaderWhenEmpty = false,
                                                                            HeaderTemplate = "<fieldset class='tw-fieldset  tw-fieldset-collapsible fieldset-expanded' style='margin-top: 10px;'><legend>Sub-tabs</legend></fieldset>",
                                                                            Items = new List<LayoutFieldConfiguration>()
                                                                            {
                                                                                new BoxFormConfiguration()
                                                                                {
                                                                                    // Deepest level. Its body has only the note, Active,
                                                                                    // Title and Save, with no snippet fieldset and no
                                                                                    // Children list, so tabs nested below this level are
                                                                                    // not shown in this form.
                                                                                    CssClass = "tw-portal-setup-level-3",
                                                                                    Label = LabelConfiguration.TextOnly("<span>{{DisplayForEditor}}{{#unless Active}}&nbsp;(<span style=\"color: {{#if Active}}Green{{/if}}{{#unless Active}}Red{{/unless}};\">inactive</span>){{/unless}}</span>"),
                                                                                    Collapsed = true,
                                                                                    Collapsible = true,
                                                                                    Items = new List<LayoutFieldConfiguration>()
                                                                                    {
                                                                                        FieldConfiguration.TemplateField("<div class=\"alert alert-warning\"><button type=\"button\" class=\"close\" data-dismiss=\"alert\"><i class=\"ace-icon icon-times\"></i></button><strong>Please Note!</strong>&nbsp;{{ShowNote}}</div>").WithDataAwareness(new DataAwareChangeConfiguration()
                                                                                        {
                                                                                            PropertyName = "ShowNote",
                                                                                            Value = "null",
                                                                                            Type = DataAwareChangeTypeEnum.Hide
                                                                                        }),
                                                                                        FieldConfiguration.CheckBox("Active"),
                                                                                        FieldConfiguration.TextBox("Title"),
                                                                                        FieldConfiguration.Button("SavePortalTab")
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                };
            }
        }
    }
}
