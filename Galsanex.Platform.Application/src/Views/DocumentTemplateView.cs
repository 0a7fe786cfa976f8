/*
 * Defines the admin CRUD view for document templates. Attributes on each property describe its
 * key, required, picklist, default and display behaviour, and the overridden members build the
 * grid, its toolbar, and the new and edit forms. The edit form starts from the new-form field list
 * and appends a tab holding a subview of DocumentTemplateJoinView records for this template, plus
 * a modifiable tab keyed on DocumentTemplateID. Saves also cover DocumentTemplateJoin. The edit
 * form adds the audit fields and DocumentTypeTitle as extra data on top of the new form's key
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class DocumentTemplateView : CrudViewBaseSimple<DocumentTemplate, DocumentTemplate.Full, DocumentTemplate.App, tw_DocumentTemplate, Guid>
    {
        /// <summary>
        /// Unlike GridColumns below, this list adds DocumentTypeTitle at width 120 and gives
        /// DocumentTypeID width 0. In both lists, DocumentTemplateID has width 0.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns { get => new FastColumnList {{"DocumentTemplateID", 0}, {"DocumentTypeID", 0}, {"DocumentTypeTitle", 120}, {"UploadPrompt", 120}, {"DefaultTitle", 120}, {"TitleIsEditable", 135}, {"FilenameOverride", 120}, {"Active", 54}}; }
        /// <summary>
        /// The Fields argument is not read. The result is built the same way as EditFormFields,
        /// except that the subview here is given the string "ForCourseDocumentTemplate".
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // A non-null OverrideNewFormItems is used as is. Otherwise NewFormFields, which
            // returns a new list on every access, is passed through AdjustNewFormItems.
            var SuperDuperFields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
            SuperDuperFields.Add(new TabConfiguration
            {
                Size = SizeConfiguration.Anchor95AndHeight(400),
                Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Using this Document Template", typeof(DocumentTemplateJoinView), "ForCourseDocumentTemplate"),
                        GetModifiableTab("DocumentTemplateID")
                    }
            }); return SuperDuperFields;
        }

        /// <summary>
        /// A new record's key comes from the next omni key. The field is hidden and disabled, so
        /// users never type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.UseNextOmniKey)]
        [IsRequired]
        [NiceName("Document Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid DocumentTemplateID { get; set; }

        /// <summary>
        /// The user can only pick a value from the DocumentType picklist. The ForeignKey attribute
        /// ties this ID to DocumentType's Title, which is exposed as DocumentTypeTitle.
        /// </summary>
        [IsRequired]
        [NiceName("Document Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(DocumentType.DocumentTypePickList), Mode = PicklistMode.SelectOnly)]
        [ForeignKey(typeof(DocumentType), "Title", "DocumentTypeTitle", "Document Type")]
        public virtual Guid DocumentTypeID { get; set; }

        /// <summary>
        /// This property is not virtual and not required. It is the grid's initial sort column and
        /// is sent as extra data on the edit form.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Document Type")]
        public string DocumentTypeTitle { get; set; }

        [NiceName("Upload Prompt")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(500)]
        [NewValue("")]
        [IsTextArea]
        public virtual string UploadPrompt { get; set; }

        [IsRequired]
        [NiceName("Default Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1024)]
        [NewValue("")]
        public virtual string DefaultTitle { get; set; }

        [IsRequired]
        [NiceName("Title Is Editable")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool TitleIsEditable { get; set; }

        [NiceName("Filename Override")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string FilenameOverride { get; set; }

        /// <summary>
        /// The Yes and No texts are HTML spans with tw-active and tw-inactive classes. DoNotEncode
        /// is applied to this field.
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
        /// Created and Modified default to the current date and time on new records and are
        /// disabled in forms. CreatedBy and ModifiedBy have no default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UseCurrentDateTime)]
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
        [NewValue(NewValue.SpecialValue.UseCurrentDateTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        public override List<GridColumnConfiguration> GridColumns { get => new FastColumnList { { "DocumentTemplateID", 0 }, { "DocumentTypeID", 120 }, { "UploadPrompt", 120 }, { "DefaultTitle", 120 }, { "TitleIsEditable", 135 }, { "FilenameOverride", 120 }, { "Active", 54 } }; }
        public override string GridLabelText => "Document Templates";
        public override SortBy GridInitialSort => new SortBy { PropertyName = "DocumentTypeTitle", Direction = SortDirection.Ascending };
        /// <summary>
        /// Starts from the base toolbar and adds one Active-status picklist filter.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var superDuperToolbar = base.GridTopToolbar();
            // The ActiveColumnFilter picklist on the Active field goes in after the toolbar item
            // whose Type is Column, and it is passed "true" as its final argument.
            superDuperToolbar.InsertAfter(t => t.Type == ToolbarItemType.Column, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.XBoolType, "By Active Status", 120, false, true, false, true, "true"));
            return superDuperToolbar;
        }

        /// <summary>
        /// Saving a template also operates on DocumentTemplateJoin, the type behind the subview
        /// tab.
        /// </summary>
        public override List<Type> AdditionalSaveOperatingOnTypes => new List<Type> { typeof(DocumentTemplateJoin) };
        public override string EditFormTitle => "Edit Document Template";
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // This is the same construction as AdjustEditFormItems, but here the subview is
                // given the string "FORDOCUMENTTEMPLATE".
                var SuperDuperFields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                SuperDuperFields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Using this Document Template", typeof(DocumentTemplateJoinView), "FORDOCUMENTTEMPLATE"),
                            GetModifiableTab("DocumentTemplateID")
                        }
                }); return SuperDuperFields;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copies the new-form list and then appends the audit and title fields, skipping
                // any already present. For example, ["DocumentTemplateID"] becomes six entries,
                // with DocumentTypeTitle last.
                var fields = this.NewFormAdditionalDataFields.ToList();
                foreach (var @field in new[] { "Created", "CreatedBy", "Modified", "ModifiedBy", "DocumentTypeTitle" })
                    if (!fields.Contains(@field)) fields.Add(@field);
                return fields.ToArray();
            }
        }
        public override string NewFormTitle => "Add Document Template";
        /// <summary>
        /// Each access returns a new list, so the edit form's Add calls do not change the new
        /// form's layout. Created and the other audit fields are not in this list.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
        {
            FieldConfiguration.Auto("DocumentTypeID"),
            FieldConfiguration.Auto("UploadPrompt"),
            FieldConfiguration.Auto("DefaultTitle"),
            FieldConfiguration.Auto("TitleIsEditable"),
            FieldConfiguration.Auto("FilenameOverride"),
            FieldConfiguration.Auto("Active")
        };
        /// <summary>
        /// Only the key is sent as extra data on the new form.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new string[] { "DocumentTemplateID" };
    }
}
