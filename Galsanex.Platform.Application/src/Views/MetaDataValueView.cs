/*
 * Configures the admin screens for MetaDataValue records: attributed properties describe how each
 * field is shown, and the StateConfiguration, ActionConfiguration, ViewLinkConfiguration and
 * LayoutConfiguration getters describe commands, forms and toolbars that refer to one another by
 * property-name strings. Two editing paths sit side by side. The managed path (ManagedNew,
 * ManagedNewForm, the SaveManagedNew actions and the overridden edit and save methods) loads and
 * stores typed values through MetaDataValue.App's GetForManaged and UpdateForManaged. The
 * for-parent path (ForParent, NewForParent, EditForParent, DeleteForParent) reuses base states
 * retargeted at a list scoped to one parent. Grid rows carry computed properties that
 * EditParentDynamic reads to open the parent record's own editor; nested ParentFinderView and
 * NiceView cover attaching to a chosen parent and inline join editing.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application.Views
{
    //attributes are primarily used to change the appearance of properties on the web page...and also to hook into additional admin automation

    [Serializable]
    public class MetaDataValueView : CrudViewBaseSimple<MetaDataValue, MetaDataValue.Full, MetaDataValue.App, tw_MetaDataValue, Guid>
    {
        /// <summary>The MetaDataValue records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.MetaDataValue.App), "GetByParentSystemClassID"));

        /// <summary>The MetaDataValue.App methods this view's states invoke by name.</summary>
        enum DataMethod { GetForManaged, UpdateForManaged, GetByParentID }


        /// <summary>
        /// Read-only display name for the numeric Type: the integer is read from the transform
        /// object, matched against MetaDataValueTypePickList, and the name is turned into a
        /// readable label by TextHelper. When the picklist has no match, GetEquivalent's null falls
        /// back to "Unknown". The empty setter discards any value written back by binding, so the
        /// property always reflects Type.
        /// </summary>
        [DataField]
        [NiceName("Type")]
        public string TypeDisplay
        {
            get
            {
                var value = GetFromTransformObject<int>("Type");

                return TextHelper.GetNicePropertyName(MetaDataValueTypePickList.GetEquivalent(value) ?? "Unknown");
            }
            set
            {

            }
        }


        /// <summary>
        /// Title typed on the CREATEMETADATAGROUPFORM layout, where it is the focused field.
        /// </summary>
        [DataField]
        [NiceName("Custom Form Title")]
        public string MetaDataGroupTitle { get; set; }

        /// <summary>
        /// Holds the rows selected for a new custom form; CreateMetaDataGroup fills it through an
        /// anonymous object with a property of the same name.
        /// </summary>
        [DataField]
        public List<MetaDataValue> MetaDataItems { get; set; }

        /// <summary>
        /// Typed value shown when Type is text; DoNotEncode leaves it unencoded like the other
        /// raw-value fields.
        /// </summary>
        [DataField]
        [NiceName("Text Value")]
        [DoNotEncode]
        public string TextValue { get; set; }

        [DataField]
        [NiceName("Whole Number Value")]
        public int? IntegerValue { get; set; }

        /// <summary>
        /// Date value kept as a string and marked ManagedDate; the managed forms show it only for
        /// Type 2.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Date Value")]
        public string DateTimeValue  {  get; set; }

        [DataField]
        [NiceName("Yes or No Value")]
        public bool BooleanValue { get; set; }

        [DataField]
        [NiceName("Decimal Value")]
        public decimal? DecimalValue { get; set; }

        /// <summary>
        /// Key picker used only by the extended-care form in place of the free-text Key, with its
        /// choices supplied by the extended-care config attribute.
        /// </summary>
        [DataField]
        [NiceName("Config Values")]
        [MetaDataUniqueKeysForExtendedCareSessionSignupConfig]
        public int ExtendedCareKey { get; set; }

        /// <summary>
        /// Opens MANAGEDNEWFORM with a record built by NewForParent's method, so any change to
        /// NewForParent.Method also changes the record this state starts from.
        /// </summary>
        public StateConfiguration ManagedNew
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MANAGEDNEW",
                    LayoutCommand = "MANAGEDNEWFORM",                    
                    Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The as-cast relies on NewForParent's method producing a MetaDataValue.
                        var meta = NewForParent.Method.Invoke(p) as MetaDataValue;

                        // Zero means no parent class was set; the SystemClassID parameter is used
                        // then, and it too defaults to 0 when absent, leaving the record
                        // unchanged.
                        if (meta.ParentSystemClassID == 0)
                        {
                            var systemclassid = p.GetValueOr("SystemClassID", default(int));
                            meta.ParentSystemClassID = systemclassid;
                        }

                        return meta;
                    })
                };
            }
        }

        /// <summary>
        /// Same record-building steps as ManagedNew, but its layout command points at
        /// MANAGEDNEWFORMEXTENDEDCARE, whose key field is ExtendedCareKey.
        /// </summary>
        public StateConfiguration ManagedNewExtendedCare
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MANAGEDNEWEXTENDEDCARE",
                    LayoutCommand = "MANAGEDNEWFORMEXTENDEDCARE",
                    Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var meta = NewForParent.Method.Invoke(p) as MetaDataValue;

                        if (meta.ParentSystemClassID == 0)
                        {
                            var systemclassid = p.GetValueOr("SystemClassID", default(int));
                            meta.ParentSystemClassID = systemclassid;
                        }

                        return meta;
                    })
                };
            }
        }

        /// <summary>
        /// Grid-toolbar state (added in AdjustGridForm) that turns one or more selected grid rows
        /// into the data for CREATEMETADATAGROUPFORM.
        /// </summary>
        public StateConfiguration CreateMetaDataGroup
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "CREATEMETADATAGROUP",
                    LayoutCommand = "CREATEMETADATAGROUPFORM",
       
                    Label = LabelConfiguration.TextAndIcon("Create Custom Form", "tw-icon-addnew"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The selected rows arrive as the CreateMetaDataGroup parameter; the
                        // default is a null list when absent.
                        var meta = p.GetValueOr("CreateMetaDataGroup", default(List<MetaDataValue>));

                        // Null and empty selections are both rejected with a message shown to the
                        // user, so the form never opens with no items.
                        if (meta == null || meta.Count == 0) throw new Exception("Please choose at least one custom form field!");

                        // One anonymous row is returned whose MetaDataItems matches the form's
                        // DataFields entry, so the selection travels with the form to the
                        // CreateFrom action.
                        return new List<object> { new { MetaDataItems = meta } };
                    })
                };
            }
        }

        /// <summary>
        /// Both save actions call UpdateForManaged and reset the dirty flag; this one closes the
        /// window, while SaveManagedNewAndNew refreshes instead.
        /// </summary>
        public ActionConfiguration SaveManagedNewAndClose
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVEMANAGEDNEWANDCLOSE",                    
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close","tw-icon-saveandclose"),
                    Method = MethodConfiguration.MethodInvoke(typeof(MetaDataValue.App), DataMethod.UpdateForManaged.ToString()),
                    ResetDirty = true,
                    Close = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(MetaDataValue) },
                };
            }
        }

        /// <summary>
        /// Refresh rather than Close keeps the window open for another entry after saving.
        /// </summary>
        public ActionConfiguration SaveManagedNewAndNew
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVEMANAGEDNEWANDNEW",                    
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and New", "tw-icon-saveandnew"),
                    Method = MethodConfiguration.MethodInvoke(typeof(MetaDataValue.App), DataMethod.UpdateForManaged.ToString()),
                    ResetDirty = true,
                    Refresh = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(MetaDataValue) },
                };
            }
        }

        /// <summary>
        /// Toolbar action on CREATEMETADATAGROUPFORM: it hands the form data to
        /// MetaDataGroup.App.CreateFrom and declares MetaDataGroup, not MetaDataValue, as the
        /// changed type.
        /// </summary>
        public ActionConfiguration CreateFrom
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "CREATEFROM",    
                    ResetDirty = true,
                    Close = true,
                    Label = LabelConfiguration.TextAndIcon("Create", "tw-icon-saveandclose"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof(MetaDataGroup.App), "CreateFrom"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(MetaDataGroup) },
                };
            }
        }

        /// <summary>
        /// Form behind the CREATEMETADATAGROUP state; MetaDataItems is in DataFields so it is
        /// carried with the data, but only the title field is laid out for editing.
        /// </summary>
        public LayoutConfiguration CreateMetaDataGroupForm
        {
            get
            {
                var form = new FormConfiguration
                {
                    LayoutCommand = "CREATEMETADATAGROUPFORM",
                    Label = LabelConfiguration.TextOnly("Create New Custom Form from Custom Form Fields"),
                    DataFields = new List<string>
                    {
                       "MetaDataGroupTitle",
                       "MetaDataItems"
                    },
                                       
                    FocusPropertyName = "MetaDataGroupTitle",
                    
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("CreateFrom"),
                        ToolbarItemConfiguration.Action("Close")
                    },

                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("MetaDataGroupTitle")
                    }
                };

                return form;
            }
        }

        /// <summary>
        /// Managed add form: Key and Type come first, then one editor per value kind, each shown
        /// only while Type holds its number. For example, picking Type 3 shows DecimalValue, which
        /// accepts negatives and three decimal places, and hides the other four. A new
        /// FormConfiguration is built on every get, so callers such as AdjustEditForm can change
        /// the lists they receive.
        /// </summary>
        public LayoutConfiguration ManagedNewForm
        {
            get
            {
                var form = new FormConfiguration
                {
                    LayoutCommand = "MANAGEDNEWFORM",
                    DataFields = new List<string>
                    {
                        "MetaDataValueID",
                        "ParentID",
                        "ParentSystemClassID",
                        "Type",
                        "Key",
                        "TextValue",
                        "DecimalValue",
                        "DateTimeValue",
                        "IntegerValue",
                        "BooleanValue"
                    },
                    Label = LabelConfiguration.TextOnly("Add New Custom Form Field Value"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("SaveManagedNewAndClose"),
                        ToolbarItemConfiguration.Action("SaveManagedNewAndNew"),
                        ToolbarItemConfiguration.Action("Close")
                    },

                    FocusPropertyName = "Key",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("Key"),          
                        FieldConfiguration.Auto("Type"),  
                        
                        FieldConfiguration.TextBox("TextValue").WithDataAwareness(
                                new DataAwareChangeConfiguration
                                {
                                    PropertyName = "Type",     
                                    Value = 1, //Text
                                    Type = DataAwareChangeTypeEnum.Show
                                }),

                        FieldConfiguration.NumberField("DecimalValue", "Decimal Value", new NumberFieldConfiguration {AllowDecimals = true, AllowNegatives = true, DecimalPrecision = 3 }).WithDataAwareness(
                                new DataAwareChangeConfiguration
                                {
                                    PropertyName = "Type",
                                    Value = 3, //Decimal
                                    Type = DataAwareChangeTypeEnum.Show
                                }),
                        FieldConfiguration.Auto("DateTimeValue").WithDataAwareness(
                                new DataAwareChangeConfiguration
                                {
                                    PropertyName = "Type",
                                    Value = 2, //DateTime
                                    Type = DataAwareChangeTypeEnum.Show
                                }),

                        FieldConfiguration.NumberField("IntegerValue", "Whole Number Value", new NumberFieldConfiguration {AllowDecimals = false}).WithDataAwareness(
                                new DataAwareChangeConfiguration
                                {
                                    PropertyName = "Type",
                                    Value = 4, //Whole Number
                                    Type = DataAwareChangeTypeEnum.Show
                                }),                    
                        FieldConfiguration.RadioGroup( "BooleanValue", "Yes or No Value", new RadioGroupConfiguration
                            {
                                Items = new List<PickListItem>{
                                    new PickListItem("Yes","true"),
                                    new PickListItem("No","false")
                                }
                            }).WithDataAwareness(
                                new DataAwareChangeConfiguration
                                {
                                    PropertyName = "Type",
                                    Value = 5, //Boolean
                                    Type = DataAwareChangeTypeEnum.Show
                                })
                    }
                };

                return form;
            }
        }

        /// <summary>
        /// Same layout as ManagedNewForm except that ExtendedCareKey replaces Key in the data
        /// fields, first item and focus; edits to one value editor belong in both forms.
        /// </summary>
        public LayoutConfiguration ManagedNewFormExtendedCare
        {
            get
            {
                var form = new FormConfiguration
                {
                    LayoutCommand = "MANAGEDNEWFORMEXTENDEDCARE",
                    DataFields = new List<string>
                    {
                        "MetaDataValueID",
                        "ParentID",
                        "ParentSystemClassID",
                        "Type",
                        "ExtendedCareKey",
                        "TextValue",
                        "DecimalValue",
                        "DateTimeValue",
                        "IntegerValue",
                        "BooleanValue"
                    },
                    Label = LabelConfiguration.TextOnly("Add New Custom Form Field Value"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("SaveManagedNewAndClose"),
                        ToolbarItemConfiguration.Action("SaveManagedNewAndNew"),
                        ToolbarItemConfiguration.Action("Close")
                    },

                    FocusPropertyName = "ExtendedCareKey",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("ExtendedCareKey"),
                        FieldConfiguration.Auto("Type"),

                        FieldConfiguration.TextBox("TextValue").WithDataAwareness(
                                new DataAwareChangeConfiguration
                                {
                                    PropertyName = "Type",
                                    Value = 1, //Text
                                    Type = DataAwareChangeTypeEnum.Show
                                }),

                        FieldConfiguration.NumberField("DecimalValue", "Decimal Value", new NumberFieldConfiguration { AllowDecimals = true, AllowNegatives = true, DecimalPrecision = 3 }).WithDataAwareness(
                                new DataAwareChangeConfiguration
                                {
                                    PropertyName = "Type",
                                    Value = 3, //Decimal
                                    Type = DataAwareChangeTypeEnum.Show
                                }),
                        FieldConfiguration.Auto("DateTimeValue").WithDataAwareness(
                                new DataAwareChangeConfiguration
                                {
                                    PropertyName = "Type",
                                    Value = 2, //DateTime
                                    Type = DataAwareChangeTypeEnum.Show
                                }),

                        FieldConfiguration.NumberField("IntegerValue", "Whole Number Value", new NumberFieldConfiguration { AllowDecimals = false }).WithDataAwareness(
                                new DataAwareChangeConfiguration
                                {
                                    PropertyName = "Type",
                                    Value = 4, //Whole Number
                                    Type = DataAwareChangeTypeEnum.Show
                                }),
                        FieldConfiguration.RadioGroup( "BooleanValue", "Yes or No Value", new RadioGroupConfiguration
                            {
                                Items = new List<PickListItem>{
                                    new PickListItem("Yes","true"),
                                    new PickListItem("No","false")
                                }
                            }).WithDataAwareness(
                                new DataAwareChangeConfiguration
                                {
                                    PropertyName = "Type",
                                    Value = 5, //Boolean
                                    Type = DataAwareChangeTypeEnum.Show
                                })
                    }
                };

                return form;
            }
        }

        /// <summary>
        /// Adds the Create Custom Form button to the grid toolbar so rows can be selected and
        /// grouped.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("CreateMetaDataGroup"));

            return layout;
        }

        /// <summary>
        /// Edit loads through GetForManaged and saves through UpdateForManaged, the same method the
        /// managed new forms save with.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(MetaDataValue.App), DataMethod.GetForManaged.ToString());
            }
        }

        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(MetaDataValue.App), DataMethod.UpdateForManaged.ToString());
            }
        }

        /// <summary>
        /// Builds the edit form from ManagedNewForm so edit and add show the same typed editors.
        /// TypeDisplay is added to the data fields because the Type field's template then renders
        /// {{TypeDisplay}}, giving the picklist name instead of the raw number.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            var newform = ManagedNewForm;

            //shared config
            layout.DataFields = newform.DataFields;
            // Safe to add to: ManagedNewForm returned a new list on this get.
            layout.DataFields.Add("TypeDisplay");

            layout.Items = newform.Items;
            layout.Items.ChangeBy("Type", x => (x as FieldConfiguration).WithTemplate("{{TypeDisplay}}"));


            var grid = layout.Items.GetFirstGrid();
            if (grid != null) { grid.DoubleClickPropertyName = "Edit"; }

            return layout;
        }

        /// <summary>
        /// Adjusts a parent-scoped list layout: the generic new and edit buttons are swapped for
        /// ManagedNew and Edit, the separate EditMetaDataValue button is dropped, and the grid's
        /// Type column is replaced by TypeDisplay, which is why TypeDisplay must also be added to
        /// the data fields.
        /// </summary>
        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.ChangePropertyName("NewForParent", "ManagedNew");
            layout.TopToolbar.ChangePropertyName("EditForParent", "Edit");             
            layout.TopToolbar.RemoveBy("EditMetaDataValue");


            layout.DataFields.Add("TypeDisplay");

            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.ColumnSetup.ChangePropertyName("Type", "TypeDisplay");
            }

            return layout;
        }



        #region  MetaDataValue ItemView

        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Editor view type for the parent, resolved from ParentSystemClassID; EditParentDynamic
        /// names this property as the source of the view to open.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get
            {
                return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
            }
            set { }
        }

        /// <summary>
        /// Command sent to the parent's editor by EditParentDynamic, which reads it through
        /// GetCommandFromPropertyName.
        /// </summary>
        [DataField]
        public string EditParentCommand
        {
            get
            {
                return "EDIT";
            }
        }

        /// <summary>
        /// Name of the first primary key of the parent's type, read by creating an instance just to
        /// get PrimaryKeyNames. It is null when ParentSystemClassID is missing, when the system
        /// class has no type, when the type is not an IGalsanexLinqObject, or when it lists no keys.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            // Worked example: if the class in ParentSystemClassID maps to a type whose
            // PrimaryKeyNames is { "OrderID", "LineID" }, the result is "OrderID", and
            // EditParentDynamic passes ParentID under that name.
            get
            {
                var system = GetFromTransformObject<int?>("ParentSystemClassID");

                if (system != null)
                {
                   var type = SystemClass.App.GetType(system.Value);
                   if (type != null)
                   {
                       // Activator.CreateInstance needs a public parameterless constructor on the
                       // type; without one it throws instead of returning null.
                       var obj = Activator.CreateInstance(type) as IGalsanexLinqObject;
                       if (obj != null)
                       { 
                            string[] keys = obj.PrimaryKeyNames;
                            if (keys.Length > 0) return keys[0];
                       }
                   }
                }

                return null;
            }
            set { }
        }

        /// <summary>
        /// Key of the record; new records get a fresh id from NewValue. It is hidden and disabled
        /// on forms, and ParentFinderView fills it from PrimaryKeyID.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewID)]
        [IsRequired]
        [NiceName("Meta Data Value")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid MetaDataValueID { get; set; }

        /// <summary>
        /// Id of the record this value belongs to; only a Guid, so ParentSystemClassID is needed to
        /// know which table it points into.
        /// </summary>
        [IsRequired]
        [NiceName("Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ParentID { get; set; }

        /// <summary>
        /// Class of the parent record, chosen from a remote SystemClass picklist; the ForeignKey
        /// attribute pairs it with SystemClass's Title shown as ParentSystemClassTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
        [IsRequired]
        [NiceName("Type of Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        /// <summary>
        /// Key of the value, limited to 512 characters and starting empty on new records.
        /// </summary>
        [IsRequired]
        [NiceName("Key")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(512)]
        [NewValue("")]
        public virtual string Key { get; set; }

        /// <summary>
        /// General string value shown as a text area; the managed forms use the typed value fields
        /// instead and leave this out.
        /// </summary>
        [IsRequired]
        [NiceName("Value")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string Value { get; set; }

        /// <summary>
        /// Numeric kind of the value; the managed forms use 1 text, 2 date, 3 decimal, 4 whole
        /// number and 5 yes or no to decide which editor to show.
        /// </summary>
        [IsRequired]
        [NiceName("Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [MetaDataValueTypePickList]
        public virtual int Type { get; set; }

        /// <summary>
        /// Audit fields: dates start as the creation time through NewValue, and all four are
        /// disabled on forms; EditFormAdditionalDataFields makes sure they load on edit.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewDate)]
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
        [NewValue(NewValue.SpecialValue.NewDate)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        /// <summary>
        /// Sets the state's operating-on types to MetaDataValue followed by every type TraitHelper
        /// reports for MetaDataValue; a null trait list leaves MetaDataValue alone.
        /// </summary>
        public StateConfiguration ChangeForMetaDataValue(StateConfiguration state)
        {
            var list = new List<Type>() { typeof(MetaDataValue) };
            var traits = TraitHelper.GetOperatingOnTypesFor<MetaDataValue>();
            if (traits != null)
            {
                foreach (var item in traits) list.AddTo(item);
            }

            state.OperatingOnTypes = list;

            return state;
        }

        /// <summary>
        /// Reworks a layout for choosing parents: Add Existing goes first, New is removed, and the
        /// edit button becomes EditParentDynamic, which opens the parent's own editor.
        /// </summary>
        public LayoutConfiguration ChangeForMetaDataValueForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForMetaDataValueForm", "EditParentDynamic");

            return layout;
        }

        /// <summary>
        /// Opens a window whose view name comes from the selected row's ViewName property; on
        /// return, every parameter ("*") is passed to SaveParentFinderNew.
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName = "ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration
                    {
                        ActionPropertyName = "SaveParentFinderNew",
                        ReturnParameters = new List<string> { "*" }
                    })
                };
            }
        }

        /// <summary>
        /// Saves a value against the parent just created. The class id is read as SystemClassID,
        /// then as SystemClassId if the first is missing. Either id missing returns success without
        /// saving anything. For example, SystemClassID 12 with PrimaryKeyID g builds a record from
        /// the parameters, sets ParentSystemClassID 12 and ParentID g, and returns Update's result.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var systemId = p.GetValueOr("SystemClassID",default(Int32?)) ?? p.GetValueOr("SystemClassId",default(Int32?));
                        var id = p.GetValueOr("PrimaryKeyID", default(Guid?));

                        if (!systemId.HasValue) return ValidationResult.Successful;
                        if (!id.HasValue) return ValidationResult.Successful;

                        var data = MetaDataValue.App.New(p);
                        data.ParentID = id.Value;
                        data.ParentSystemClassID = systemId.Value;

                        return MetaDataValue.App.Update(data);
                    })
                };
            }
        }

        /// <summary>
        /// Add Existing: opens ParentFinderView in a window, passing the current MetaDataValueID
        /// under the parameter name ParentID.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(MetaDataValueView.ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("MetaDataValueID", "ParentID")
                };
            }
        }

        //For Modal views used in parent finders
        public virtual StateConfiguration ForParent
        {
            // Retargets the base Grid state's command and layout, and swaps its data method to
            // GetByParentID so rows come from one parent only.
            get
            {
                var state = Grid;
                state.Command = "FORPARENT";
                state.LayoutCommand = "FORPARENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(MetaDataValue.App), DataMethod.GetByParentID.ToString());

                return state;
            }
        }

        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                // Starts from the base grid layout and removes parent columns and data fields,
                // which would repeat the same parent on every row.
                var layout = GridForm;
                layout.LayoutCommand = "FORPARENTFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ParentID");
                    grid.ColumnSetup.RemoveBy("ParentTitle");
                    grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");

                    grid.DoubleClickPropertyName = "EditMetaDataValue";
                    // Adds a context-menu entry that edits the value itself, and retitles Edit,
                    // which here edits the relationship.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditMetaDataValue",
                        Title = "Edit Meta Data Value"
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Meta Data Value"; return x; });
                    return grid;
                });

                // Sort is adjusted after the grid columns are removed.
                AdjustGridSort(layout);

                var df = layout.DataFields;
                df.Remove("ParentID");
                df.Remove("ParentTitle");
                df.Remove("ParentSystemClassTitle");

                // Must run before Edit is renamed to EditForParent below, as the insert position
                // is found by the name Edit.
                layout.TopToolbar.InsertBefore(p => p.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditMetaDataValue"));

                layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");

                // Ends with the new button first and EditParentDynamic removed, then
                // CleanupToolbarList tidies the resulting list.
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                layout.TopToolbar.RemoveBy("EditParentDynamic");

                layout.Label = LabelConfiguration.TextOnly("Meta Data Values");

                layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);

                // Only a bottom toolbar that exists loses its Tree item.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");

                return layout;
            }
        }

        public virtual StateConfiguration NewForParent
        {
            get
            {
                // The base New state retargeted at NEWFORPARENTFORM, with an icon-only label;
                // ManagedNew calls this state's method to build its record.
                var state = New;
                state.Command = "NEWFORPARENT";
                state.LayoutCommand = "NEWFORPARENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                // Based on the base new form: parent fields are dropped as they come from context,
                // and MetaDataValueID is wrapped in a fieldset so an existing value can be picked
                // or a new one made.
                var layout = NewForm;
                var map = new ParameterMap("MetaDataValueTitle", "MetaDataValueTitle");

                layout.LayoutCommand = "NEWFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");
                layout.Items.ReplaceBy(x => x.PropertyName == "MetaDataValueID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Meta Data Value or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        Galsanex.Common.Admin.Views.FieldConfiguration.Auto("MetaDataValueID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                layout.FocusPropertyName = "MetaDataValueID";

                return layout;
            }
        }
        public virtual StateConfiguration EditForParent
        {
            get
            {
                // Base Edit state retargeted at EDITFORPARENTFORM with the relation icon.
                var state = Edit;
                state.Command = "EDITFORPARENT";
                state.LayoutCommand = "EDITFORPARENTFORM";
                state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return state;
            }
        }
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                // Base edit form without the parent fields; the focus is set again since the
                // earlier first field may have been removed.
                var layout = EditForm;
                layout.LayoutCommand = "EDITFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");

                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }

        /// <summary>
        /// Uses the same relation icon as EditForParent for the edit button.
        /// </summary>
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.IconOnly("tw-icon-edit-relation");
            }
        }

        /// <summary>
        /// Opens this view's own EDIT command in a window for the one selected row, as opposed to
        /// editing the relationship.
        /// </summary>
        public virtual ViewLinkConfiguration EditMetaDataValue
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(MetaDataValueView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Meta Data Value", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }
        /// <summary>
        /// Opens a blank new form: IgnoreParameters "*" keeps the caller's parameters out.
        /// </summary>
        public virtual ViewLinkConfiguration NewMetaDataValue
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(MetaDataValueView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New MetaDataValue", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" },
                };
            }
        }

        public ActionConfiguration DeleteForParent
        {
            get
            {
                //because the remove operation is dynamically named
                var state = Delete;
                // Clears the label text, leaving the rest of the base Delete configuration as it
                // was.
                state.Command = "DELETEFORPARENT";
                state.Label.Text = null;

                return state;
            }
        }


        #region -- Trait Settings --

        /// <summary>
        /// Column order and widths for the grid. The zero-width entries include EditorViewType,
        /// MapParentIDToOnEdit and EditParentCommand, which EditParentDynamic reads from the
        /// selected row, so removing them here would leave that button without its values.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var cols = new FastColumnList();
                cols.Add("MetaDataValueID", 0);
                cols.Add("ParentID", 0);
                cols.Add("ParentTitle", 200);
                cols.Add("EditorViewType", 0);
                cols.Add("MapParentIDToOnEdit", 0);
                cols.Add("EditParentCommand", 0);
                cols.Add("ParentSystemClassID", 0);
                cols.Add("ParentSystemClassTitle", 100);
                cols.Add("Key", 120);
                cols.Add("Value", 120);
                cols.Add("Type", 120);

                return cols;
            }
        }

        public override string GridLabelText { get { return "Meta Data Values"; } }

        public override SortBy GridInitialSort
        {
            get
            {
                // Initial order is by parent class id, grouping values of the same kind of parent.
                return new SortBy { PropertyName = "ParentSystemClassID", Direction = SortDirection.ASC };
            }
        }

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            // New is removed from the default toolbar and the list cleaned up, so the grid offers
            // no plain New.
            var tlbr = base.GridTopToolbar();
            tlbr.RemoveBy("New").Cleanup();

            return tlbr;
        }

        /// <summary>
        /// Edit state that opens the parent record rather than the value: the view comes from the
        /// row's EditorViewType, the command from EditParentCommand, and ParentID is passed under
        /// the name in MapParentIDToOnEdit.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var state = Edit;
                state.Command = "EDITPARENTDYNAMIC";
                state.GetViewNameFromPropertyName = "EditorViewType";
                state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                state.GetCommandFromPropertyName = "EditParentCommand";
                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");

                return state;
            }
        }

        public override string EditFormTitle { get { return "Edit Meta Data Value"; } }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // An override list wins; otherwise the new-form fields go through
                // AdjustNewFormItems, after which parent fields are dropped and a modifiable
                // fieldset for MetaDataValueID is appended.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                items.RemoveBy("ParentID");
                items.RemoveBy("ParentSystemClassID");

                items.Add(GetModifiableFieldset("MetaDataValueID"));

                return items;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new-form extras and adds the four audit fields, skipping any
                // already present. For example, { "MetaDataValueID" } becomes five names with
                // MetaDataValueID first.
                var props = NewFormAdditionalDataFields;

                var list = props.ToList();

                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");

                props = list.ToArray();

                return props;
            }
        }
        public override string NewFormTitle { get { return "Add Meta Data Value"; } }
        /// <summary>
        /// Base new form fields: parent id and class, then key, value and type; the edit and
        /// for-parent forms remove the parent pair again.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID"),

                    FieldConfiguration.Auto("Key"),
                    FieldConfiguration.Auto("Value"),
                    FieldConfiguration.Auto("Type")
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The id is loaded though not listed as a field, so saves can match the record.
                return new string[] { "MetaDataValueID" };
            }
        }

        #endregion

        /// <summary>
        /// Finder used by Add Existing: after a parent is picked, a value record is built from the
        /// parameters and linked to it.
        /// </summary>
        [Serializable]
        public class ParentFinderView : ParentFinderView<MetaDataValue, MetaDataValue>
        {
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // Builds a record from the parameters, sets the chosen parent and takes
                // MetaDataValueID from PrimaryKeyID, using Guid.Empty when it is missing; Update's
                // validation result is returned.
                var po = MetaDataValue.App.New(Parameters);

                po.ParentID = ParentID;
                po.ParentSystemClassID = ParentSystemClassID;
                po.MetaDataValueID = Parameters.GetValueOr("PrimaryKeyID", Guid.Empty);

                return MetaDataValue.App.Update(po);
            }

            /// <summary>
            /// Only MetaDataValue is declared as changed by this finder.
            /// </summary>
            public override List<Type> OperatingOnTypes
            {
                get
                {
                    return new List<Type> { typeof(MetaDataValue) };
                }
            }

            /// <summary>
            /// Picklist creation helper whose target type is MetaDataValue.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get
                    {
                        return typeof(MetaDataValue);
                    }
                }
            }
        }

        /// <summary>
        /// Inline join editor for values, with MetaDataValueView as both the main and the
        /// join-concern view, and new records, composites and saves delegated to MetaDataValue.App.
        /// </summary>
        [Serializable]
        public class NiceView : NiceOpenJoinCrudViewBase<MetaDataValue, MetaDataValue.Full, MetaDataValue.App, tw_MetaDataValue, Guid, MetaDataValue, MetaDataValue.Composite, Guid, MetaDataValueView.NiceView>
        {
            /// <summary>
            /// Same key and audit fields as the outer view, repeated because this nested type has
            /// its own base class.
            /// </summary>
            [PrimaryKey]
            [Sortable]
            [NewValue(NewValue.SpecialValue.NewID)]
            [DataField]//operations to get api json
            [DoNotEncode]//do not html encode on api get
            [Hidden]
            [Disabled]
            [IsRequired]
            [NiceName("Meta Data Value")]
            public virtual Guid MetaDataValueID { get; set; }

            [DataField]
            [Sortable]
            [Searchable]
            [DoNotEncode]
            [StringLength(512)]
            [IsRequired]
            [NewValue("")]
            [NiceName("Key")]
            public virtual string Key { get; set; }

            [DataField]
            [Searchable]
            [DoNotEncode]
            [IsTextArea]
            [IsRequired]
            [NewValue("")]
            [NiceName("Value")]
            public virtual string Value { get; set; }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [IsRequired]
            [MetaDataValueTypePickList]
            [NiceName("Type")]
            public virtual int Type
            {
                get;
                set;
            }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [Disabled]
            [IsRequired]
            [NewValue(NewValue.SpecialValue.NewDate)]
            [NiceName("Created")]
            public virtual DateTime Created { get; set; }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [Disabled]
            [NiceName("Created By")]
            public virtual Guid? CreatedBy { get; set; }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.NewDate)]
            [IsRequired]
            [NiceName("Modified")]
            public virtual DateTime Modified { get; set; }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [Disabled]
            [NiceName("Modified By")]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// Titles of the parent class and record, shown as columns; they have no foreign-key
            /// attribute here.
            /// </summary>
            [DataField]
            [NiceName("Parent System Class")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            #region ### INJECTED ###

            /// <summary>
            /// Typed value properties with no attributes, so none of them is marked as a data
            /// field.
            /// </summary>
            public string DisplayValue { get; set; }
            public string Title { get; set; }
            public string TextValue { get; set; }
            public int? IntegerValue { get; set; }
            public string DateTimeValue {get;set;}
            public bool BooleanValue { get; set; }
            public decimal? DecimalValue { get; set; }
            public Guid? GuidValue { get; set; }

            #endregion

            /// <summary>
            /// The base Grid state with MetaDataValue added to the types it declares as changed.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    var state = base.Grid;
                    state.OperatingOnTypes.Add(typeof(MetaDataValue));

                    return state;
                }
            }
            /// <summary>
            /// An override wins; otherwise SearchComposites is looked up by reflection with the
            /// exact (Guid, QueryModifier) signature, and Type.GetMethod returns null if no
            /// overload has it.
            /// </summary>
            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(MetaDataValue.App). //this is for MetaData Dynamic Query purposes
                        GetMethod("SearchComposites", new Type[] {
                                    typeof(Guid),
                                    typeof(QueryModifier)
                        }));
                }
            }
            /// <summary>
            /// These overrides return fixed values and have empty setters, so assignments to them
            /// are ignored.
            /// </summary>
            public override Type MainViewType { get { return typeof(MetaDataValueView); } set { } }
            public override Type JoinConcernViewType { get { return typeof(MetaDataValueView); } set { } }
            public override string JoinConcernTitlePropertyName { get { return "MetaDataValueTitle"; } set { } } //the JoinConcernView needs to be fully defined for this to work
            public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a Meta Data Value!"; } set { } }
            public override string QuickSaveMask { get { return "Saving Meta Data Value"; } set { } } //nice quick save mask        
            public override string AddLinkText { get { return "[+] Add Meta Data Value..."; } set { } }
            /// <summary>
            /// New join objects, composites and their saves all go through MetaDataValue.App, so
            /// rules in those methods apply to inline edits too.
            /// </summary>
            public override Func<Guid, int, MetaDataValue> MethodForNewJoinObject { get { return MetaDataValue.App.New; } set { } } //use app logic
            public override Func<MetaDataValue, ValidationResultCollection> MethodForUpdateJoinObject { get { return MetaDataValue.App.Update; } set { } }
            public override Func<Guid, int, string, MetaDataValue.Composite> MethodForNewComposite { get { return MetaDataValue.App.NewComposite; } set { } }//use app logic
            public override Func<MetaDataValue.Composite, ValidationResultCollection> MethodForUpdateComposite { get { return MetaDataValue.App.UpdateComposite; } set { } }

        }

    }
}
