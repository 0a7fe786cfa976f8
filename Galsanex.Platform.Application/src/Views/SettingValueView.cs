/*
 * Describes how the admin screens show and edit setting value records. Attributed properties
 * declare each stored field: the key, the owning setting and its display title, the parent id and
 * type, the value, and the audit stamps. Overrides build the grid and the new and edit forms. A
 * GET action returns the signed-in user's value for a requested key. The "ForSetting" members take
 * the base grid, new, edit and delete configurations as returned by RunAdjustment and give them
 * new command names. The ForSetting grid's toolbar, context menu and double click then lead to
 * NewForSetting, EditForSetting and DeleteForSetting instead of the generic actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public partial class SettingValueView : CrudViewBaseSimple<SettingValue, SettingValue.Full, SettingValue.App, tw_SettingValue, Guid>
    {
        #region Primary Key

        /// <summary>
        /// Record key. It is hidden and disabled, so users never type it, and the NewValue
        /// attribute seeds a new Guid for each new record.
        /// </summary>
        [PrimaryKey]
        [DataField]
        [Sortable]
        [NiceName("Setting Value")]
        [Hidden]
        [Disabled]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        public virtual Guid SettingValueID { get; set; }

        #endregion

        #region Foriegn Fields

        /// <summary>
        /// Points at a Setting chosen through a remote picklist. The ForeignKey attribute names
        /// Title and SettingTitle, which links this id to the display-only SettingTitle property
        /// below.
        /// </summary>
        [DataField]
        [Sortable]
        [DoNotEncode]
        [ForeignKey(typeof(Setting), "Title", "SettingTitle", "Setting")]
        [NiceName("Setting")]
        [IsRequired]
        [PicklistField(PicklistName = typeof(Setting.SettingPickList), Mode = PicklistMode.Remote)]
        public virtual Guid SettingID { get; set; }

        /// <summary>
        /// Display-only title of the owning setting. It carries no IsRequired, and it is added to
        /// the grid data fields and the edit additional data fields so it is fetched for display.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Setting")]
        public string SettingTitle { get; set; }



        #endregion


        #region Properties



        /// <summary>
        /// Labelled "Item Title" in the UI. ParentID and ParentType start as empty strings on a new
        /// record but are required, so the user must fill them in before saving. They are capped at
        /// 100 and 50 characters.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Title")]
        [StringLength(100)]
        [DoNotEncode]
        [NewValue("")]
        [IsRequired]
        virtual public string ParentID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        [StringLength(50)]
        [DoNotEncode]
        [NewValue("")]
        [IsRequired]
        virtual public string ParentType { get; set; }

        /// <summary>
        /// The stored setting value, up to 255 characters. It is the only data field returned by
        /// the GetValue action.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Value")]
        [StringLength(255)]
        [DoNotEncode]
        [NewValue("")]
        [IsRequired]
        virtual public string Value { get; set; }



        #endregion




        #region Created/Modified

        /// <summary>
        /// Audit timestamp, seeded with the current date and time on a new record and disabled on
        /// forms. The edit form fetches it through EditFormAdditionalDataFields.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Created")]
        [Disabled]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.NewDateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [IsRequired]
        virtual public DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so a record can exist without a recorded creator.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Created By")]
        [Disabled]
        [DoNotEncode]
        virtual public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Seeded like Created on a new record and likewise read-only on forms.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Modified")]
        [Disabled]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.NewDateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [IsRequired]
        virtual public DateTime Modified { get; set; }

        [DataField]
        [Sortable]
        [NiceName("Modified By")]
        [Disabled]
        [DoNotEncode]
        virtual public Guid? ModifiedBy { get; set; }

        #endregion

        #region Special Views

        /// <summary>
        /// GET action that answers with only the Value field.
        /// </summary>
        public ActionConfiguration GetValue
        {
            get
            {
                var action = new ActionConfiguration();
                action.Command = "GET";
                action.DataFields = new List<string>
                {
                    "Value"
                };
                action.Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A missing "Key" parameter becomes null and is passed through to
                        // GetSettingValue unchanged.
                        string key = p.GetValueOr<string>("Key", null);
                        var user = PermissionHelper.GetUser();

                        if (user != null)
                        {

                            // The cast requires ProviderUserKey to hold a Guid; any other boxed
                            // type throws InvalidCastException.
                            var userKey = (Guid)user.ProviderUserKey;

                            // Looks up the value using the user's Guid as a string plus the
                            // requested key, and wraps the result in a one-item list.
                            return new List<SettingValue>
                            {
                                SettingValue.App.GetSettingValue(userKey.ToString(), key)
                            };
                        }
                        else
                            return null;
                    });
                return action;
            }
        }

        #endregion




        #region Special Views

        /// <summary>
        /// Fixed grid layout with widths in the column order shown.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration>
                {
                    GridColumnConfiguration.Simple("ParentID", 200),
                    GridColumnConfiguration.Simple("ParentType", 150),
                    GridColumnConfiguration.Simple("SettingTitle", 200),
                    GridColumnConfiguration.Simple("Value", 300),
    
                };
            }
        }

        /// <summary>
        /// Makes sure SettingTitle is requested with the grid data, so the SettingTitle column has
        /// something to show.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("SettingTitle");
        }

        #endregion


        /// <summary>
        /// Puts SettingID and ParentType side by side in one horizontal row, then gives Value its
        /// own row. EditFormFields reuses this layout when OverrideNewFormItems is null.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var after = Fields.MoveIntoHorizontal(new Horizontal { "SettingID", "ParentType" });

            return after.MoveIntoHorizontal(new Horizontal { "Value" });
        }


        #region Views for 'ForSetting'


        /// <summary>
        /// Grid state scoped to one setting. Rows come from SettingValue.App.GetBySettingID, and
        /// the state is matched through the SettingID property.
        /// </summary>
        public virtual StateConfiguration ForSetting
        {
            get
            {
                var action = RunAdjustment(Grid);
                action.Command = "FORSETTING";
                // This must equal the LayoutCommand set in ForSettingForm for the state and layout
                // to pair up.
                action.LayoutCommand = "FORSETTINGFORM";
                action.Method = MethodConfiguration.MethodInvoke(typeof(SettingValue.App), "GetBySettingID");
                action.OperatingOnTypeMatchPropertyName = "SettingID";


                return action;
            }
        }
        public virtual LayoutConfiguration ForSettingForm
        {
            get
            {
                // Starts from the base grid form and rewires its commands to the ForSetting
                // variants.
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORSETTINGFORM";
                // remove setting setup
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    // The cast is guaranteed by the predicate above, which only passes
                    // GridConfiguration items.
                    var grid = a as GridConfiguration;
                    // Every row in this grid belongs to the same setting, so the setting title
                    // column is dropped.
                    grid.ColumnSetup.RemoveBy("SettingTitle");

                    // The Delete menu entry is retargeted to DeleteForSetting and relabelled
                    // "Remove", matching the DeleteForSetting action below.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForSetting";
                            x.Title = "Remove";
                            return x;
                        });

                    grid.DoubleClickPropertyName = "EditForSetting";

                    // The new entry is located by the PropertyName "Edit". The rename that follows
                    // only changes the Title, so the original Edit entry stays in place alongside
                    // the new one.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForSetting", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        });

                    return grid;
                });


                form.TopToolbar.ChangePropertyName("New", "NewForSetting");
                // The default sort is applied only when the base form has none, so an explicit
                // sort is kept.
                if (form.InitialSort == null)
                    AdjustGridSort(form);

                form.TopToolbar.ChangePropertyName("Delete", "DeleteForSetting");

                form.Label = LabelConfiguration.TextOnly("Setting Values");

                // Some base forms have no bottom toolbar, hence the null check before removing the
                // Tree button.
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Mustache-style header placed first in NewForSettingForm. It reads Title from the __view
        /// context object to name the setting being added to.
        /// </summary>
        [TemplateField]
        public string NewForSettingTemplate
        {
            get
            {

                return "<div class='tw-info-header'>Add Setting Value to Setting <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }


        public virtual StateConfiguration NewForSetting
        {
            get
            {
                // New-record state renamed so it pairs with NewForSettingForm.
                var action = RunAdjustment(New);
                action.Command = "NEWFORSETTING";
                action.LayoutCommand = "NEWFORSETTINGFORM";
                action.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return action;
            }
        }

        public virtual LayoutConfiguration NewForSettingForm
        {
            get
            {
                var form = RunAdjustment(NewForm);

                var remap = new ParameterMap("SettingValueTitle", "SettingValueTitle");

                form.LayoutCommand = "NEWFORSETTINGFORM";
                // The SettingID field is taken out of this form.
                form.Items.RemoveBy("SettingID");
                form.Label.Text = "Add Setting Value to Setting";

                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForSettingTemplate"));
                form.Items.ReplaceBy(x => x.PropertyName == "SettingValueID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Setting Value or create a new one..."),
                    Layout = FieldSetLayout.Row,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("SettingValueID").WithSize(SizeConfiguration.Anchor95),

                    }
                });

                // Replaces the continue button with SaveNewAndNew and binds the Enter key to it,
                // so saving opens a fresh form.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        public virtual StateConfiguration EditForSetting
        {
            get
            {
                // Edit state renamed so it pairs with EditForSettingForm; the grid's double click
                // and its new context menu entry point here.
                var action = RunAdjustment(Edit);
                action.Command = "EDITFORSETTING";
                action.LayoutCommand = "EDITFORSETTINGFORM";
                action.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return action;
            }
        }

        public virtual LayoutConfiguration EditForSettingForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORSETTINGFORM";
                // As in the new form, SettingID is removed before the focus field is marked.
                form.Items.RemoveBy("SettingID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForSetting
        {
            get
            {
                // Same delete action under a command name that the ForSetting grid and toolbar
                // reference.
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORSETTING";
                action.Label.Text = "Remove";
                return action;
            }
        }
        #endregion

        #region Description Overrides



        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {




                // Id columns are listed with width 0, while titles, type and value get visible
                // widths.
                var after = new FastColumnList();

                after.Add("SettingValueID", 0);
                after.Add("SettingTitle", 120);
                after.Add("SettingID", 0);

                after.Add("ParentID", 0);
                after.Add("ParentTitle", 200);
                after.Add("ParentType", 120);
                after.Add("Value", 120);

                return after;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Setting Values";
            }
        }

        /// <summary>
        /// Rows start sorted A to Z by setting title.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "SettingTitle",
                    Direction = SortDirection.Ascending
                };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Setting Value";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form uses the same layout as the new form, plus a fieldset for
                // SettingValueID.
                var after = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                after.Add(GetModifiableFieldset("SettingValueID"));
                return after;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {

                // Starts from the new form's extra fields. Each field below is added only if
                // absent, so the result has no duplicates. For example, {"SettingValueID"} becomes
                // six entries: SettingValueID, Created, CreatedBy, Modified, ModifiedBy,
                // SettingTitle.
                var fields = NewFormAdditionalDataFields;

                var after = fields.ToList();

                if (!after.Contains("Created"))
                    after.Add("Created");
                if (!after.Contains("CreatedBy"))
                    after.Add("CreatedBy");
                if (!after.Contains("Modified"))
                    after.Add("Modified");
                if (!after.Contains("ModifiedBy"))
                    after.Add("ModifiedBy");

                if (!after.Contains("SettingTitle"))
                    after.Add("SettingTitle");

                fields = after.ToArray();

                return fields;

            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Setting Value";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // A new list is built on every call, so EditFormFields can append to its own copy.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("SettingID")
                    ,
                    FieldConfiguration.Auto("ParentID")
                    ,
                    FieldConfiguration.Auto("ParentType")
                    ,
                    FieldConfiguration.Auto("Value")

                    ,







                };
            }
        }

        /// <summary>
        /// The key is fetched with the new form even though the form does not show it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[]
                {
                    "SettingValueID"
                };
            }
        }

        #endregion


    }
}
