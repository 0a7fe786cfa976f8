/*
 * Configures the grids, forms, states and actions for records that link a health permission to a
 * health info, each carrying an Agree flag, an Answer and a Signature. Two families of
 * master/detail screens list these links filtered either by health info (ForHealthInfo…) or by
 * health permission (ForHealthPermission…). Each screen pairs a state with a layout through
 * matching Command and LayoutCommand strings, and renames the inherited New, Delete and Edit
 * entries to the filtered variants. A separate checkmarks flow runs in four steps. Checkmarks
 * loads the permissions of one health info and groups them by type, CheckmarksForm shows them
 * read-only, and CheckmarksEditForm makes them editable. ReconcileCheckmarks then writes each
 * edited entry back through the App layer and creates links that do not exist yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// HealthPermissionJoinHealthInfoView is the view model for viewing and editing HealthPermissionJoinHealthInfos
    /// </summary>
    public class HealthPermissionJoinHealthInfoView : CrudViewBaseSimple<HealthPermissionJoinHealthInfo, HealthPermissionJoinHealthInfo.Full, HealthPermissionJoinHealthInfo.App, tw_HealthPermissionJoinHealthInfo, Guid>
    {

        #region Health Info permission stuff

        /// <summary>
        /// Variant of this view that reuses both checkmark layouts but hides breadcrumbs. Each
        /// getter takes the layout built by the base getter, sets NoBreadcrumbs on it and returns
        /// it.
        /// </summary>
        public class NiceView : HealthPermissionJoinHealthInfoView
        {
            public override LayoutConfiguration CheckmarksEditForm
            {
                get
                {
                    // The base getter builds a new FormConfiguration on every call, so setting the
                    // flag here does not change layouts handed out by the parent view.
                    var layout = base.CheckmarksEditForm;
                    layout.NoBreadcrumbs = true;
                    return layout;
                }
            }

            public override LayoutConfiguration CheckmarksForm
            {
                get
                {
                    // Same pattern as the edit form above: a fresh base layout is taken and only
                    // its breadcrumbs are switched off.
                    var layout = base.CheckmarksForm;
                    layout.NoBreadcrumbs = true;
                    return layout;
                }
            }
        }

        /// <summary>
        /// Person name shown in the grid's Person column and in the {{PersonTitle}} labels of the
        /// edit and add forms. The shown code never assigns it, so it must arrive with the loaded
        /// data.
        /// </summary>
        [DataField]
        public string PersonTitle { get; set; }

        /// <summary>
        /// One question set returned by the Checkmarks state: a header Title and the permissions of
        /// one type. Its two property names match the Title and Joins data fields that both
        /// checkmark layouts request.
        /// </summary>
        public class PermissionCheckmark
        {
            public string Title { get; set; }

            public List<HealthPermission.Full> Joins { get; set; }
        }

        /// <summary>
        /// Header of a question set, bound by the {{Title}} templates of the checkmark layouts.
        /// </summary>
        [DataField]
        public string Title { get; set; }

        /// <summary>
        /// Permissions of one question set. The inline lists of both checkmark layouts iterate over
        /// it, and ReconcileCheckmarks reads it back from each posted form.
        /// </summary>
        [DataField]
        public List<HealthPermission.Full> Joins { get; set; }

        /// <summary>
        /// Editable twin of Checkmarks. It keeps the same loading method, so the edit form receives
        /// the same question sets, but it switches to its own command and to the editable layout.
        /// The read-only form's toolbar button points here.
        /// </summary>
        public StateConfiguration CheckmarksEdit
        {
            get
            {
                // Starts from the Checkmarks state, passed through RunAdjustment, so that only the
                // label and the two command strings below differ.
                var state = this.RunAdjustment(Checkmarks);

                state.Label = LabelConfiguration.TextAndIcon("Edit Permissions and Releases", "tw-icon-edit");
                state.Command = "CHECKMARKSEDIT";
                state.LayoutCommand = "CHECKMARKSEDITFORM";

                return state;
            }
        }

        /// <summary>
        /// State that loads the permissions of one health info, grouped into question sets for the
        /// two checkmark layouts.
        /// </summary>
        public StateConfiguration Checkmarks
        {
            get
            {
                var state = new StateConfiguration();

                state.Command = "CHECKMARKS";
                state.LayoutCommand = "CHECKMARKSFORM";
                // Declares that this state works on HealthPermissionJoinHealthInfo, the same type
                // that ReconcileCheckmarks names as the type it changes.
                state.OperatingOnTypes = new List<Type>() { typeof(HealthPermissionJoinHealthInfo) };

                state.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    // The caller must pass a HealthInfoID parameter. A missing or non-Guid value
                    // becomes null here.
                    var id = p.GetValueOr<Guid?>("HealthInfoID", null);

                    // Without an id there is nothing to load, so the call fails with an exception
                    // instead of returning an empty list.
                    if (id.HasValue == false)
                    {
                        throw new Exception("HealthInfoID is required!");
                    }

                    // Each returned HealthPermission.Full carries its Type and Order, which the
                    // grouping below uses. The entries also carry the Join, RequiredToAgree,
                    // RequiredToAnswer and RequireSignature values that the layout templates read.
                    var joins = HealthPermissionJoinHealthInfo.App.GetWithAnswers(id.Value);

                    // Grouping uses three fixed Type strings, and each group is sorted by Order.
                    // An entry whose Type matches none of them lands in no group and is never
                    // shown or saved by this flow.
                    var emergencyform = new PermissionCheckmark()
                    {
                        Title = "Emergency Care",
                        Joins = joins.Where(x => x.Type == "Emergency Care").OrderBy(x => x.Order).ToList()
                    };
                    var medsform = new PermissionCheckmark()
                    {
                        Title = "Medications",
                        Joins = joins.Where(x => x.Type == "Medications").OrderBy(x => x.Order).ToList()
                    };
                    var otherform = new PermissionCheckmark()
                    {
                        Title = "Other",
                        Joins = joins.Where(x => x.Type == "Other").OrderBy(x => x.Order).ToList()
                    };


                    // Sets are added in the fixed order Emergency Care, Medications, Other, and
                    // empty ones are skipped. For example, two Medications entries and one Other
                    // entry with no Emergency Care entries yield a list of two sets: Medications,
                    // then Other.
                    var questionsets = new List<PermissionCheckmark>();

                    if (emergencyform.Joins != null && emergencyform.Joins.Count > 0)
                        questionsets.Add(emergencyform);
                    if (medsform.Joins != null && medsform.Joins.Count > 0)
                        questionsets.Add(medsform);
                    if (otherform.Joins != null && otherform.Joins.Count > 0)
                        questionsets.Add(otherform);

                    return questionsets;
                });

                return state;
            }
        }

        /// <summary>
        /// Save-and-close action for the editable checkmark form. It writes every posted entry back
        /// as a link record and returns the combined validation result.
        /// </summary>
        public ActionConfiguration ReconcileCheckmarks
        {
            get
            {
                var action = new ActionConfiguration();

                action.Command = "RECONCILECHECKMARKS";
                // Gathers all question sets on the form into the single AllCheckmarks parameter
                // that the method below reads as an object array.
                action.Selection = SelectionConfiguration.UseSelectAll("AllCheckmarks");
                action.Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose");
                // After a save, the form's dirty flag is cleared and the window closes.
                action.ResetDirty = true;
                action.Close = true;
                action.OperatingOnTypes = new List<Type>() { typeof(HealthPermissionJoinHealthInfo) };

                // Marked as changing data for HealthPermissionJoinHealthInfo. CheckmarksForm sets
                // ListenForDataChanges and its state operates on the same type.
                action.CausesDataChange = true;

                action.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    // Starts from success. Each Update result is added with +=, so failures from
                    // any entry accumulate into one collection instead of stopping the loop.
                    var result = ValidationResultCollection.Success;

                    var checkmarks = p.GetValueOr<object[]>("AllCheckmarks", null);

                    foreach (var form in checkmarks)
                    {
                        // Wraps each posted question set so that its Joins list can be read by
                        // name.
                        var map = new ParameterDictionary(form);

                        // A set without Joins is skipped rather than treated as an error.
                        var joins = map.GetValueOr<List<HealthPermission.Full>>("Joins", null);

                        if (joins != null)
                        {
                            foreach (var join in joins)
                            {
                                // An existing link is looked up only when the entry carries a
                                // non-empty link id. An entry with a null or empty id goes
                                // straight to creation.
                                HealthPermissionJoinHealthInfo dbjoin = null;
                                if (join.HealthPermissionJoinHealthInfoID != Guid.Empty &&
                                    join.HealthPermissionJoinHealthInfoID.HasValue)
                                    dbjoin = HealthPermissionJoinHealthInfo.App.Get(join.HealthPermissionJoinHealthInfoID.Value);

                                // Covers both an entry with no link id and an id that App.Get does
                                // not resolve. A new link gets both foreign keys from the entry,
                                // and HealthInfoID.Value requires the entry to carry a health info
                                // id.
                                if (dbjoin == null)
                                {
                                    dbjoin = HealthPermissionJoinHealthInfo.App.New();
                                    dbjoin.HealthPermissionID = join.HealthPermissionID;
                                    dbjoin.HealthInfoID = join.HealthInfoID.Value;
                                }

                                // Only the three answer fields are copied. For an existing link,
                                // the stored HealthPermissionID and HealthInfoID stay as they are.
                                dbjoin.Agree = join.Agree;
                                dbjoin.Answer = join.Answer;
                                dbjoin.Signature = join.Signature;
                                // Update is called for new and existing links alike, and its
                                // validation result is added to the running total.
                                result += HealthPermissionJoinHealthInfo.App.Update(dbjoin);
                            }
                        }
                    }

                    return result;
                });

                return action;
            }
        }

        /// <summary>
        /// Read-only layout of the question sets, opened by the Checkmarks state through the
        /// CHECKMARKSFORM command. It is virtual, and NiceView overrides it.
        /// </summary>
        public virtual LayoutConfiguration CheckmarksForm
        {
            get
            {
                var layout = new FormConfiguration();

                layout.LayoutCommand = "CHECKMARKSFORM";
                // Requests exactly the two fields of a PermissionCheckmark, so each item of the
                // outer list is one question set.
                layout.DataFields = new List<string>() { "Title", "Joins" };
                layout.CssClass = "tw-mpf-health-permissions-checkmarks-edit-view-wrapper";

                // Listens for data changes. ReconcileCheckmarks is the action in this view that
                // declares a data change on HealthPermissionJoinHealthInfo.
                layout.ListenForDataChanges = true;

                // The only toolbar button switches to the editable CheckmarksEdit state.
                layout.TopToolbar = new List<ToolbarItemConfiguration>()
                                {
                                    ToolbarItemConfiguration.Action("CheckmarksEdit"),
                                };

                // The outer inline list repeats once per question set, and the inner list repeats
                // once per entry in its Joins.
                layout.Items = new List<LayoutFieldConfiguration>()
                {
                    new InlineListConfiguration()
                    {
                        // The set header appears only when Joins is not empty. Each entry shows
                        // "Not Answered" when it has no Join. Otherwise it shows Agreed, Answer
                        // and Signed lines, each only when the matching Required or
                        // RequireSignature flag is set, coloured green for Yes, agreed or signed
                        // and red for No, not agreed or unsigned.
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("{{#notEmpty Joins}}<h2 class='tw-mpf-permission-form-question-set-title'>{{Title}}</h2>{{/notEmpty}}"),
                            new InlineListConfiguration()
                            {
                                PropertyName = "Joins",
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.TemplateField(@"
                                            <div class='tw-mpf-health-permission-form-result'><span style='font-weight: bold'>{{Title}}</span>
                                            {{#notEmpty Description}}<br />{{Description}}<br />{{/notEmpty}}
                                                {{#unless Join}}
                                                    Not Answered
                                                {{/unless}}
                                                {{#if Join}}
                                                    {{#if RequiredToAgree}}
                                                        <br />Agreed: {{#equal Join.Agree true}} <span style='color: green'>Yes</span> {{/equal}} {{#equal Join.Agree false}} <span style='color: red'>No</span> {{/equal}}  </span>
                                                    {{/if}}
                                                    {{#if RequiredToAnswer}}
                                                        <br />Answer: <span {{#equal Join.Answer 'Yes'}} style='color: green' {{/equal}} {{#equal Join.Answer 'No'}} style='color: red' {{/equal}}> {{Join.Answer}} </span>
                                                    {{/if}}
                                                    {{#if RequireSignature}}
                                                        <br />Signed:
                                                            {{#empty Join.Signature}}
                                                                <span style='color: red'>*not signed*</span>
                                                            {{/empty}}
                                                            {{#notEmpty Join.Signature}}
                                                                <span style='font-style: italic; color: green'>{{Join.Signature}}</span>
                                                            {{/notEmpty}}
                                                    {{/if}}
                                                {{/if}}
                                            </div>
                                        ")
                                }
                            }
                        }
                    }
                };

                return layout;
            }
        }

        /// <summary>
        /// Editable layout of the same question sets, opened by CheckmarksEdit through the
        /// CHECKMARKSEDITFORM command. Its inputs are named Answer, Agree and Signature, the fields
        /// that ReconcileCheckmarks copies into each link.
        /// </summary>
        public virtual LayoutConfiguration CheckmarksEditForm
        {
            get
            {
                var layout = new FormConfiguration();

                layout.LayoutCommand = "CHECKMARKSEDITFORM";
                layout.DataFields = new List<string>() { "Title", "Joins" };

                // Offers Save and Close through ReconcileCheckmarks, or Close without saving.
                layout.TopToolbar = new List<ToolbarItemConfiguration>()
                                {
                                    ToolbarItemConfiguration.Action("ReconcileCheckmarks"),
                                    ToolbarItemConfiguration.Action("Close")
                                };

                // Each entry renders as a horizontal row with its title and description, a Yes/No
                // radio group for Answer, an Agree checkbox and a Signature input. Each input
                // becomes visible only when the entry's RequiredToAnswer, RequiredToAgree or
                // RequireSignature value equals "true", so an entry with none of these flags shows
                // only its text.
                layout.Items = new List<LayoutFieldConfiguration>()
                {
                    new InlineListConfiguration()
                    {
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<h2 class='tw-mpf-permission-form-question-set-title'>{{Title}}</h2>"),
                            new InlineListConfiguration()
                            {
                                PropertyName = "Joins",
                                CssClass = "tw-mpf-permission-form-answers-outer-wrapper",
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    new Fast.Horizontal(new Fast.Fields.Horizontal()
                                        {
                                            FieldConfiguration.TemplateField("{{Title}}").WithCssClass("col-xs-12 tw-mpf-permission-form-question-title"),
                                            FieldConfiguration.TemplateField("{{Description}}"),
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(2), new List<LayoutFieldConfiguration>()
                                                {
                                                    FieldConfiguration.RadioGroup("Answer", "null", new RadioGroupConfiguration()
                                                            {
                                                                Items = new List<PickListItem>()
                                                                {
                                                                    new PickListItem("Yes", "Yes"),
                                                                    new PickListItem("No", "No")
                                                                }
                                                            }).WithDataAwareness(new DataAwareChangeConfiguration()
                                                                {
                                                                    PropertyName = "RequiredToAnswer",
                                                                    Type = DataAwareChangeTypeEnum.Visible,
                                                                    Value = "true"
                                                                }).WithCssClass("tw-mpf-permission-form-yes-no"),
                                                    FieldConfiguration.CheckBox("Agree").WithDataAwareness(new DataAwareChangeConfiguration()
                                                        {
                                                            PropertyName = "RequiredToAgree",
                                                            Type = DataAwareChangeTypeEnum.Visible,
                                                            Value = "true"
                                                        }).WithCssClass("tw-mpf-permission-form-agree")
                                                }).WithCssClass("col-xs-12 tw-mpf-permission-form-questions"),
                                            FieldConfiguration.Auto("Signature").WithDataAwareness(new DataAwareChangeConfiguration()
                                                {
                                                    PropertyName = "RequireSignature",
                                                    Type = DataAwareChangeTypeEnum.Visible,
                                                    Value = "true"
                                                }).WithLabel(LabelConfiguration.TextOnly("Signature Required (please type your full legal name)")).WithCssClass("col-xs-12 col-sm-6 col-md-3 tw-mpf-permission-form-signature")
                                        }).WithCssClass("tw-mpf-permission-form-answers-inner-wrapper")
                                }
                            }
                        }
                    }
                };

                return layout;
            }
        }

        /// <summary>
        /// Adjust the grid to provide people
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // Puts a Person column in the place of the health info title. For example, columns
            // [HealthPermissionTitle, HealthInfoTitle, Agree] become [HealthPermissionTitle,
            // PersonTitle, Agree]. PersonTitle is inserted first, because the insert position is
            // found by the HealthInfoTitle column that is then removed.
            return Columns
                .InsertBefore(x => x.PropertyName == "HealthInfoTitle", GridColumnConfiguration.Simple("PersonTitle", 100, "Person"))
                .RemoveBy("HealthInfoTitle");
        }

        /// <summary>
        /// Adjust the form layout
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // PersonTitle must be requested for the {{PersonTitle}} label below to render.
            // HealthPermissionID is requested for the picker inserted at the top.
            layout.DataFields.Add("PersonTitle");
            layout.DataFields.Add("HealthPermissionID");

            layout.Label = LabelConfiguration.TextOnly("Health Permission for {{PersonTitle}}");

            // The two RemoveAt(0) calls are positional, so they remove whichever two items the
            // incoming layout has first. They assume that order, which EditFormFields produces as
            // the header template followed by the button container.
            layout.Items.RemoveAt(0);
            layout.Items.RemoveAt(0);

            // After the removals, a plain HealthPermissionID picker becomes the first item, so the
            // permission can be chosen on this form.
            layout.Items.InsertAt(0, FieldConfiguration.Auto("HealthPermissionID"));

            // Drops every tab container from the item list, then appends the fieldset for the
            // record id.
            layout.Items.RemoveBy(x => x is TabConfiguration);

            layout.Items.Add(GetModifiableFieldset("HealthPermissionJoinHealthInfoID"));

            return layout;
        }

        /// <summary>
        /// Changes the given New state in place so that it creates records through
        /// App.NewWithPersonIntact, and returns the same object with an icon label.
        /// </summary>
        public StateConfiguration ChangeNewForHealthInfo(StateConfiguration state)
        {
            state.Method = MethodConfiguration.MethodInvoke(typeof(HealthPermissionJoinHealthInfo.App), "NewWithPersonIntact");
            state.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");

            return state;
        }

        /// <summary>
        /// Changes the given add form in place: it requests PersonTitle for the label, drops the
        /// first two items by position and puts a plain HealthPermissionID picker first. The result
        /// depends on the order of items the incoming layout already has.
        /// </summary>
        public LayoutConfiguration ChangeNewForHealthInfoForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("PersonTitle");

            layout.Label = LabelConfiguration.TextOnly("Add Health Permission for {{PersonTitle}}");

            layout.Items.RemoveAt(0);
            layout.Items.RemoveAt(0);

            layout.Items.InsertAt(0, FieldConfiguration.Auto("HealthPermissionID"));

            return layout;
        }

        public LayoutConfiguration ChangeForHealthInfoForm(LayoutConfiguration layout)
        {
            // Removes the toolbar button that opens the health permission edit window, and makes a
            // double-click on the first grid run Edit instead.
            layout.TopToolbar.RemoveBy("EditForHealthInfoForm");

            var grid = layout.Items.GetFirstGrid();
            grid.DoubleClickPropertyName = "Edit";

            return layout;
        }

        /// <summary>
        /// Primary key of the link record. It is generated as an auto-number on new records, and it
        /// is hidden and disabled on forms.
        /// </summary>
        [DataField]
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.AutoNumber)]
        [IsRequired]
        [NiceName("Health Permission Join Health Info")]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        [Hidden]
        public virtual Guid HealthPermissionJoinHealthInfoID { get; set; }
        /// <summary>
        /// Foreign key to HealthPermission, picked from an editable picklist. Its Title is shown
        /// through HealthPermissionTitle.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(HealthPermission.HealthPermissionPickList), Mode = PicklistMode.Editable)]
        [ForeignKey(typeof(HealthPermission), "Title", "HealthPermissionTitle", "Health Permission")]
        [IsRequired]
        [NiceName("Health Permission")]
        [Sortable]
        [DoNotEncode]
        public virtual Guid HealthPermissionID { get; set; }
        /// <summary>
        /// Display text filled from the HealthPermission foreign key. It is the default sort column
        /// of the grid, and ForHealthPermissionForm removes it because that grid lists a single
        /// permission.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Health Permission")]
        public string HealthPermissionTitle { get; set; }
        /// <summary>
        /// Foreign key to HealthInfo, picked from an editable picklist. The HealthInsuranceCompany
        /// value of the health info is shown through HealthInfoTitle.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(HealthInfo.HealthInfoPickList), Mode = PicklistMode.Editable)]
        [ForeignKey(typeof(HealthInfo), "HealthInsuranceCompany", "HealthInfoTitle", "Health Info")]
        [IsRequired]
        [NiceName("Health Info")]
        [Sortable]
        [DoNotEncode]
        public virtual Guid HealthInfoID { get; set; }
        /// <summary>
        /// Display text filled from the HealthInfo foreign key. ForHealthInfoForm removes it from
        /// its grid, and AdjustGridColumns replaces it with the Person column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Health Info")]
        public string HealthInfoTitle { get; set; }
        /// <summary>
        /// Nullable, so the display has a third "unknown" state for null. New records start as
        /// true.
        /// </summary>
        [DataField]
        [BoolDisplay("Yes", "No", "unknown")]
        [NiceName("Agree")]
        [Sortable]
        [DoNotEncode]
        [NewValue(true)]
        public virtual bool? Agree { get; set; }
        /// <summary>
        /// Typed name of at most 100 characters. It starts empty on new records, and the read-only
        /// checkmark template treats an empty value as not signed.
        /// </summary>
        [DataField]
        [Searchable]
        [StringLength(100)]
        [NiceName("Signature")]
        [Sortable]
        [DoNotEncode]
        [NewValue("")]
        public virtual string Signature { get; set; }
        /// <summary>
        /// At most 100 characters and empty on new records. The checkmark forms store "Yes" or "No"
        /// here and colour those two values.
        /// </summary>
        [DataField]
        [Searchable]
        [StringLength(100)]
        [NiceName("Answer")]
        [Sortable]
        [DoNotEncode]
        [NewValue("")]
        public virtual string Answer { get; set; }
        /// <summary>
        /// Audit timestamp set to the current time on new records and disabled on forms.
        /// EditFormAdditionalDataFields requests it together with the other three audit fields.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        public virtual DateTime Created { get; set; }
        /// <summary>
        /// Nullable id of the creator. No shown code assigns it.
        /// </summary>
        [DataField]
        [NiceName("Created By")]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }
        /// <summary>
        /// Set to the current time on new records like Created. The shown code never updates it on
        /// save.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        public virtual DateTime Modified { get; set; }
        /// <summary>
        /// Nullable id of the last editor, requested for the edit form like the other audit fields.
        /// </summary>
        [DataField]
        [NiceName("Modified By")]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Grid that is filtered by a HealthInfo
        /// </summary>
        public virtual StateConfiguration ForHealthInfo
        {
            // Grid state restricted to the links of one health info. It loads them through
            // App.GetByHealthInfoID and matches the HealthInfoID property of the operating type.
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORHEALTHINFO";
                state.LayoutCommand = "FORHEALTHINFOFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(HealthPermissionJoinHealthInfo.App), "GetByHealthInfoID");
                state.OperatingOnTypeMatchPropertyName = "HealthInfoID";
                
                List<Type> additionalTypes = state.OperatingOnTypes ?? new List<Type>();

                // Both related types are added only when they are not already listed, so a type is
                // never present twice in the list.
                if (!additionalTypes.Contains(typeof(HealthInfo))) additionalTypes.Add(typeof(HealthInfo));                
				if (!additionalTypes.Contains(typeof(HealthPermission))) additionalTypes.Add(typeof(HealthPermission));                

                return state;
            }
        }

        /// <summary>
        /// Master/Detail Form
        /// </summary>
        public virtual LayoutConfiguration ForHealthInfoForm
        {
            get
            {
                // Starts from the standard grid layout and rewires it for links of one health
                // info.
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORHEALTHINFOFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var c = a as GridConfiguration;
                    // The health info title column is dropped, because every row in this grid
                    // shares the same health info.
                    c.ColumnSetup.RemoveBy("HealthInfoTitle");
                    // Context menu Delete is redirected to DeleteForHealthInfo and relabelled
                    // Remove.
                    c.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForHealthInfo";
                        x.Title = "Remove";
                        return x;
                    });
					
					// A double-click opens the EditForHealthInfoForm link, and the same link is
					// added to the context menu directly after Edit. The Edit item then gets a new
					// title.
					c.DoubleClickPropertyName = "EditForHealthInfoForm";
                    c.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = "EditForHealthInfoForm",
                        Title = "Edit HealthInfo"
                    });
                    c.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {

                        x.Title = "Edit Relationship to HealthInfo";
                        return x;
                    });

                    return c;
                });

                // The inherited New button becomes the filtered NewForHealthInfo state.
                layout.TopToolbar.ChangePropertyName("New", "NewForHealthInfo");


                // The default grid sort is applied only when the layout does not already have one.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                // The edit link is inserted before Edit, so it sits left of the inherited Edit
                // button.
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit",
                    ToolbarItemConfiguration.Action("EditForHealthInfoForm"));

                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForHealthInfo");

                layout.Label = LabelConfiguration.TextOnly("Belongs to Health Permissions");

                // BottomToolbar can be null here, and only an existing one has its Tree item
                // removed.
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");

                // Focus goes to the first focusable field, computed after all the changes above.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;

            }
        }

        /// <summary>
        /// This template is displayed above the new record when creating a single object
        /// </summary>
        [TemplateField]
        public string NewForHealthInfoTemplate
        {
            get
            {
                // Header template of the add form. The {{#with __view}} block reads
                // HealthInsuranceCompany from the __view object rather than from the new record.
                return "<div class='tw-info-header'>Add Health Info <b>{{#with __view}}{{HealthInsuranceCompany}}{{/with}}</b> to Health Permission</div>";
            }
        }

        /// <summary>
        /// New Form
        /// </summary>
        public virtual StateConfiguration NewForHealthInfo
        {
            get
            {
                // Copy of the New state with its own command pair. The null text leaves only the
                // add icon on the button.
                var state = RunAdjustment(New);
                state.Command = "NEWFORHEALTHINFO";
                state.LayoutCommand = "NEWFORHEALTHINFOFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        /// <summary>
        /// New Form
        /// </summary>
        public virtual LayoutConfiguration NewForHealthInfoForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORHEALTHINFOFORM";

                // The health info field is removed, so the only link field left to choose is the
                // health permission.
                layout.Items.RemoveBy("HealthInfoID");

                // Sets the text on the label inherited from NewForm, which must not be null here.
                layout.Label.Text = "Add Health Permission to Health Info";

                // The template field named NewForHealthInfoTemplate renders the header defined
                // above and becomes the first item.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForHealthInfoTemplate"));

                // The permission picker is wrapped in a labelled column fieldset at the same
                // position.
                layout.Items.ReplaceBy(x => x.PropertyName == "HealthPermissionID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Health Permission or create a new one..."),
                    Layout = FieldSetLayout.Column,
                    Items = new List<LayoutFieldConfiguration>() 
                    {
                        FieldConfiguration.Auto("HealthPermissionID").WithSize(SizeConfiguration.Anchor95),
                    }
                });

                // Saving continues with a fresh add form rather than closing, and the Enter key
                // triggers that same button.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

                layout.TopToolbar.SetEnter("SaveNewAndNew");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;

            }
        }

        /// <summary>
        /// Quick delete
        /// </summary>
        public virtual ActionConfiguration DeleteForHealthInfo
        {
            get
            {
                // Starts from the overridden Delete, so it also carries the "Removing..." mask.
                // Only the command and the button text differ.
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORHEALTHINFO";
                action.Label.Text = "Remove";

                return action;
            }
        }

        public virtual ViewLinkConfiguration EditForHealthInfoForm
        {
            get
            {
                // Link that opens HealthPermissionView in its EDIT state in a separate window. The
                // button is enabled only when a row is selected.
                var action = new ViewLinkConfiguration();

                action.ViewName = typeof(HealthPermissionView);

                action.Command = "EDIT";

                action.Label = LabelConfiguration.TextAndIcon("Edit Health Permission", "tw-icon-edit");

                action.Launch = LaunchConfiguration.Window;

                action.Selection = SelectionConfiguration.RequiredAndEnableOn();

                return action;
            }
        }

        public virtual ViewLinkConfiguration NewHealthPermissionForHealthInfo
        {
            get
            {
                // Link that opens HealthInfoView in its NEW state in a window. It lists the
                // wildcard "*" as its only ignored parameter and sets no selection requirement.
                var action = new ViewLinkConfiguration();

                action.ViewName = typeof(HealthInfoView);

                action.Command = "NEW";

                action.Label = LabelConfiguration.TextAndIcon("Create New Health Permission", "tw-icon-edit");

                action.Launch = LaunchConfiguration.Window;

                action.IgnoreParameters = new List<string>() { "*" };

                return action;
            }
        }

        public virtual StateConfiguration ForHealthPermission
        {
            get
            {
                // Mirror of ForHealthInfo for one health permission. It loads links through
                // App.GetByHealthPermissionID and matches on the HealthPermissionID property.
                var state = RunAdjustment(Grid);
                state.Command = "FORHEALTHPERMISSION";
                state.LayoutCommand = "FORHEALTHPERMISSIONFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(HealthPermissionJoinHealthInfo.App), "GetByHealthPermissionID");
                state.OperatingOnTypeMatchPropertyName = "HealthPermissionID";

                List<Type> additionalTypes = state.OperatingOnTypes ?? new List<Type>();

                if (!additionalTypes.Contains(typeof(HealthInfo))) additionalTypes.Add(typeof(HealthInfo));
                // As in ForHealthInfo, a related type is added only when it is not already listed.
                if (!additionalTypes.Contains(typeof(HealthPermission))) additionalTypes.Add(typeof(HealthPermission));

                return state;
            }
        }

        /// <summary>
        /// Master/Detail Form
        /// </summary>
        public virtual LayoutConfiguration ForHealthPermissionForm
        {
            get
            {
                // Mirror of ForHealthInfoForm: the standard grid layout rewired for the links of
                // one health permission.
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORHEALTHPERMISSIONFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var c = a as GridConfiguration;
                    // The permission title column is dropped, because every row here shares the
                    // same health permission.
                    c.ColumnSetup.RemoveBy("HealthPermissionTitle");
                    c.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForHealthPermission";
                        x.Title = "Remove";
                        return x;
                    });
					
					// A double-click opens EditForHealthPermissionForm, which is also added to the
					// context menu directly after Edit.
					c.DoubleClickPropertyName = "EditForHealthPermissionForm";
                    c.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = "EditForHealthPermissionForm",
                        Title = "Edit HealthInfo"
                    });
                    c.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {

                        x.Title = "Edit Relationship to HealthInfo";
                        return x;
                    });

                    return c;
                });

                // New and Delete on the toolbar are renamed to the permission-filtered variants,
                // and the default sort is applied only when none is set.
                layout.TopToolbar.ChangePropertyName("New", "NewForHealthPermission");


                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit",
                    ToolbarItemConfiguration.Action("EditForHealthPermissionForm"));

                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForHealthPermission");

                layout.Label = LabelConfiguration.TextOnly("Using this Health Permission");

                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;

            }
        }

        /// <summary>
        /// This template is displayed above the new record when creating a single object
        /// </summary>
        [TemplateField]
        public string NewForHealthPermissionTemplate
        {
            get
            {
                // Header of the add form. It reads the Title from the __view object.
                return "<div class='tw-info-header'>Add Health Info to Health Permission <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New Form
        /// </summary>
        public virtual StateConfiguration NewForHealthPermission
        {
            get
            {
                // Copy of the New state with its own command pair and an icon-only label.
                var state = RunAdjustment(New);
                state.Command = "NEWFORHEALTHPERMISSION";
                state.LayoutCommand = "NEWFORHEALTHPERMISSIONFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        /// <summary>
        /// New Form
        /// </summary>
        public virtual LayoutConfiguration NewForHealthPermissionForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORHEALTHPERMISSIONFORM";

                // The health permission field is removed, so the health info is the link field
                // left to choose.
                layout.Items.RemoveBy("HealthPermissionID");

                layout.Label.Text = "Add Health Info to Health Permission";

                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForHealthPermissionTemplate"));

                // The health info picker is wrapped in a labelled column fieldset at the same
                // position.
                layout.Items.ReplaceBy(x => x.PropertyName == "HealthInfoID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Health Info or create a new one..."),
                    Layout = FieldSetLayout.Column,
                    Items = new List<LayoutFieldConfiguration>() 
                    {
                        FieldConfiguration.Auto("HealthInfoID").WithSize(SizeConfiguration.Anchor95),
                    }
                });

                // Saving continues with a fresh add form, and the Enter key triggers that button.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

                layout.TopToolbar.SetEnter("SaveNewAndNew");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;

            }
        }

        /// <summary>
        /// Quick delete
        /// </summary>
        public virtual ActionConfiguration DeleteForHealthPermission
        {
            get
            {
                // Starts from the overridden Delete, so it keeps the "Removing..." mask. Only the
                // command and the text change.
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORHEALTHPERMISSION";
                action.Label.Text = "Remove";

                return action;
            }
        }

        public virtual ViewLinkConfiguration EditForHealthPermissionForm
        {
            get
            {
                // Link that opens HealthInfoView in its EDIT state in a window, enabled only when
                // a row is selected.
                var action = new ViewLinkConfiguration();

                action.ViewName = typeof(HealthInfoView);

                action.Command = "EDIT";

                action.Label = LabelConfiguration.TextAndIcon("Edit Health Info", "tw-icon-edit");

                action.Launch = LaunchConfiguration.Window;

                action.Selection = SelectionConfiguration.RequiredAndEnableOn();

                return action;
            }
        }

        public virtual ViewLinkConfiguration NewHealthInfoForHealthPermission
        {
            get
            {
                // Link that opens HealthPermissionView in its NEW state in a window, with the
                // wildcard "*" as its only ignored parameter.
                var action = new ViewLinkConfiguration();

                action.ViewName = typeof(HealthPermissionView);

                action.Command = "NEW";

                action.Label = LabelConfiguration.TextAndIcon("Create New Health Info", "tw-icon-edit");

                action.Launch = LaunchConfiguration.Window;

                action.IgnoreParameters = new List<string>() { "*" };

                return action;
            }
        }

        #endregion


        #region Default Stuff

        /// <summary>
        /// The columns to show on the listing and search pages
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Each title column is followed by its id column. The three id columns get width
                // 0, the titles, Signature and Answer get 120, and Agree gets 45.
                var list = new FastColumnList();
                list.Add("HealthPermissionJoinHealthInfoID", 0);
                list.Add("HealthPermissionTitle", 120);
                list.Add("HealthPermissionID", 0);
                list.Add("HealthInfoTitle", 120);
                list.Add("HealthInfoID", 0);
                list.Add("Agree", 45);
                list.Add("Signature", 120);
                list.Add("Answer", 120);

                return list;
            }
        }

        /// <summary>
        /// The label to show for the grid page
        /// </summary>
        public override string GridLabelText
        {
            get
            {
                return "Health Permission Join Health Infos";
            }
        }

        /// <summary>
        /// The initial sort
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                // Default sort by permission title ascending. The filtered grid layouts apply it
                // through AdjustGridSort only when no initial sort exists.
                return new SortBy() { PropertyName = "HealthPermissionTitle", Direction = SortDirection.Ascending };
            }
        }

        #region Edit

        /// <summary>
        /// The title to show on the edit form
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit  Health Info to Health Permission ";
            }
        }

        /// <summary>
        /// This template is displayed above the  record when editing an object
        /// </summary>
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                // Shows both related titles. These titles are available because
                // EditFormAdditionalDataFields requests HealthInfoTitle and HealthPermissionTitle.
                return "<div style='padding: 10px;'>Health Info :&nbsp;&nbsp;<b>{{HealthInfoTitle}}</b><br/><br/>Health Permission:&nbsp;&nbsp;<b>{{HealthPermissionTitle}}</b></div>";
            }
        }

        /// <summary>
        /// The fields to display on the edit form
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from the override list if one is set, otherwise from the adjusted
                // new-form fields, so the edit form shares the new form's inputs.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // Both inserts go to index 0, so the header template inserted after the buttons
                // ends up first and the button row second. AdjustEditForm removes these two items
                // by position.
                fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>() 
                {
                    FieldConfiguration.Button("EditForHealthInfoForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForHealthPermissionForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                }));

                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));

                // The two foreign key pickers are removed, so the relationship cannot be changed
                // here. Both related records are shown in the header and can be opened with the
                // buttons.
                fields.RemoveBy("HealthInfoID");
                fields.RemoveBy("HealthPermissionID");

                fields.Add(GetModifiableFieldset("HealthPermissionJoinHealthInfoID"));

                return fields;
            }
        }

        /// <summary>
        /// The fields to request when edting an object
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new-form list and adds each audit and title field only if it is
                // missing. With the current new-form list the result has seven entries:
                // HealthPermissionJoinHealthInfoID, Created, CreatedBy, Modified, ModifiedBy,
                // HealthPermissionTitle and HealthInfoTitle.
                var values = this.NewFormAdditionalDataFields;
                List<string> list = values.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("HealthPermissionTitle")) list.Add("HealthPermissionTitle");
                if (!list.Contains("HealthInfoTitle")) list.Add("HealthInfoTitle");
                values = list.ToArray();
                return values;
            }
        }
        #endregion

        #region New

        /// <summary>
        /// The title to show on the new form
        /// </summary>
        public override string NewFormTitle
        {
            get
            {
                return "Add  Health Info to Health Permission ";
            }
        }

        /// <summary>
        /// The fields to display on the new form
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // A new list is returned on each call, and EditFormFields and the filtered add
                // forms change it. Its order matters to the positional RemoveAt calls elsewhere in
                // this view.
                return new List<LayoutFieldConfiguration>() 
                { 
                    FieldConfiguration.Auto("HealthPermissionID"),
                    FieldConfiguration.Auto("HealthInfoID"),
                    FieldConfiguration.Auto("Agree"),
                    FieldConfiguration.Auto("Signature"),
                    FieldConfiguration.Auto("Answer"),
                };
            }
        }

        /// <summary>
        /// The fields to request when creating a new object
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Only the record id is requested beyond the listed fields, and
                // EditFormAdditionalDataFields builds on this array.
                return new string[] { "HealthPermissionJoinHealthInfoID" };
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// The label for the delete button
        /// </summary>
        public override LabelConfiguration DeleteLabel
        {
            get
            {
                // The delete button is labelled Remove with a remove icon. The filtered delete
                // actions override only their text.
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }

        /// <summary>
        /// The action to delete
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                // Adds a "Removing..." mask to the base delete action. DeleteForHealthInfo and
                // DeleteForHealthPermission start from this property, so they inherit the mask.
                var action = base.Delete;
                action.Mask = "Removing...";

                return action;
            }
        }
        #endregion

        #endregion
    }
}
