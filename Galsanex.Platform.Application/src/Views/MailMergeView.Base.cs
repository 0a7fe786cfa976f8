using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Allows the definition of a saved mail merge associated with
    /// a MailMergeBase
    /// </summary>
    public partial class MailMergeView
    {


		#region Properties

        /// <summary>
        /// This is the primary key for this lookup
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Mail Merge")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid MailMergeID { get; set; }


        /// <summary>
        /// The Mail Merge Base ID
        ///
        /// Used to reference a specific mail merge markers,
        /// complete with customization scripts and calculation
        /// fields.
        /// </summary>
        [IsRequired]
        [NiceName("Mail Merge Base")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public virtual string MailMergeBaseID { get; set; }

        /// <summary>
        /// The title of the MailMerge
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        [UniqueValue]
        public virtual string Title { get; set; }


        /// <summary>
        /// The Filename Template
        ///
        /// By default, is something like Title-(Modified).Suffix
        /// </summary>
        [NiceName("Filename Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public virtual string FilenameTemplate { get; set; }


        /// <summary>
        /// This is docx or rtf, doc is free, rtf gets upgraded
        /// </summary>
        [IsRequired]
        [NiceName("Doc Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string DocType { get; set; }


        /// <summary>
        /// The Text
        /// </summary>
        [IsRequired]
        [NiceName("Text")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string Text { get; set; }


        /// <summary>
        /// By default, we don't limit MailMerges to users. To do so,
        /// set this to false or allow MailMerges for User Picklist
        /// </summary>
        [IsRequired]
        [NiceName("Is Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IsPublic { get; set; }


        /// <summary>
        /// This is the User who can edit this MailMerge
        /// </summary>
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Picklist)]
        [ForeignKey(typeof(User),nameof(User.UserName), nameof(OwnerUserTitle), "Owner User")]
        [IsRequired]
        [NiceName("Owner User")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid OwnerUserID { get; set; }


        /// <summary>
        /// This value usually comes from a join, and populates the
        /// OwnerUserTitle for use in the grid.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Owner User")]
        public string OwnerUserTitle { get; set; }

        /// <summary>
        ///     Created - Date of creation
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Date)]
        public virtual System.DateTime Created { get; set; }


        /// <summary>
        /// User ID responsible or taking action for creation
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? CreatedBy { get; set; }


        /// <summary>
        /// Modified Date - Date of last database update
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Date)]
        public virtual System.DateTime Modified { get; set; }


        /// <summary>
        /// User ID responsible or taking action for last modification
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }

        #endregion

        #region Grid

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Other layouts match these columns by name: ForLoggedInForm removes
                // FilenameTemplate, DocType and Text and replaces MailMergeBaseID, and ForUserForm
                // removes OwnerUserTitle. Renaming a column breaks those adjustments.
                var columns = new FastColumnList();
                columns.Add(nameof(Title), 240);
                // Zero width keeps the key on each row without giving it visible space.
                columns.Add(nameof(MailMergeID), 0);
                columns.Add(nameof(MailMergeBaseID), 120);
                columns.Add(nameof(FilenameTemplate), 120);
                columns.Add(nameof(DocType), 120);
                columns.Add(nameof(Text), 120);
                columns.Add(nameof(IsPublic), 72);
                columns.Add(nameof(OwnerUserTitle), 120);
                columns.Add(nameof(OwnerUserID), 0);
                return columns;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Mail Merges";
            }
        }

        /// <summary>
        /// Ascending by Title. ForUserForm relies on AdjustGridSort only when no sort is set.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = nameof(Title),
                    Direction = SortDirection.Ascending
                };
            }
        }

        #endregion

        #region Edit

        public override string EditFormTitle
        {
            get
            {
                return "Edit Mail Merge: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Edit reuses the New fields in the same order. AdjustEditForm then removes
                // FilenameTemplate and DocType and rebuilds the Text item, so those fields must
                // stay in NewFormFields.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Keyed on MailMergeID, which is carried as data rather than shown as a field.
                fields.Add(GetModifiableFieldset(nameof(MailMergeID)));
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // The Contains checks keep each name once, even if the New list already has it.
                // With New returning only MailMergeID, the result is MailMergeID, Created,
                // CreatedBy, Modified, ModifiedBy and OwnerUserTitle.
                var dataFields = NewFormAdditionalDataFields.ToList();
                if (!dataFields.Contains(nameof(Created)))
                    dataFields.Add(nameof(Created));
                if (!dataFields.Contains(nameof(CreatedBy)))
                    dataFields.Add(nameof(CreatedBy));
                if (!dataFields.Contains(nameof(Modified)))
                    dataFields.Add(nameof(Modified));
                if (!dataFields.Contains(nameof(ModifiedBy)))
                    dataFields.Add(nameof(ModifiedBy));
                if (!dataFields.Contains(nameof(OwnerUserTitle)))
                    dataFields.Add(nameof(OwnerUserTitle));
                return dataFields.ToArray();
            }
        }

        #endregion

        #region New

        public override string NewFormTitle
        {
            get
            {
                return "Add Mail Merge";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Field order here is the form order for both New and Edit.
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(MailMergeBaseID)),
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(FilenameTemplate)),
                    FieldConfiguration.Auto(nameof(DocType)),
                    FieldConfiguration.Auto(nameof(Text)),
                    FieldConfiguration.Auto(nameof(IsPublic)),
                    FieldConfiguration.Auto(nameof(OwnerUserID))
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // MailMergeID is not an input but must travel with the form, because the EditText
                // iframe URL and the modifiable fieldset both depend on it.
                return new string[] { nameof(MailMergeID) };
            }
        }

        #endregion

    }
}
