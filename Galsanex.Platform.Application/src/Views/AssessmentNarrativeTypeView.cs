/*
 * Defines the admin CRUD view for assessment narrative types. Attributes on each property describe
 * the property to the view: its key, required status, sorting, search and the value a new record
 * starts with. Overridden properties set up the grid, the add form and the edit form. The edit
 * form starts from the add form's fields and appends a tab of related subviews. Its extra data
 * fields are the add form's extra data fields plus the four audit fields.
 */
namespace Galsanex.Platform.Application.Views {

    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Dynamic;
    using System.Linq;
    using System.Linq.Expressions;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Platform.Application.Data;

    public class AssessmentNarrativeTypeView : CrudViewBaseSimple<AssessmentNarrativeType, AssessmentNarrativeType.Full, AssessmentNarrativeType.App, tw_AssessmentNarrativeType, Guid> {

        /// <summary>
        /// The ID is hidden and disabled and gets a new Guid on creation, so users never type it.
        /// It reaches the forms only through the additional data fields.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Assessment Narrative Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid AssessmentNarrativeTypeID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Code is required, starts empty and is marked unique, so two types should not share a
        /// code.
        /// </summary>
        [IsRequired]
        [NiceName("Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        [UniqueValue]
        public virtual string Code { get; set; }

        /// <summary>
        /// Shown as Yes/No in the grid; new records start as No.
        /// </summary>
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        /// <summary>
        /// Order has no new-value attribute, unlike the other required fields. It is the column the
        /// grid initially sorts on.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// Created and Modified are disabled and start at the current date and time. The edit form
        /// carries them as additional data rather than as visible fields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Both)]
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
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Both)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        public override List<GridColumnConfiguration> GridColumns {

            get {
                // Each entry pairs a property name with a column width. The ID column is listed
                // with width 0.
                return new FastColumnList() {
                    { "Title", 240 }, 
                    { "AssessmentNarrativeTypeID", 0 },
                    { "Code", 120 },
                    { "Default", 63 },
                    { "Order", 120 },
                };
            }
        }

        public override string GridLabelText {

            get {
                return "Assessment Narrative Types";
            }
        }

        public override SortBy GridInitialSort {

            get {
                return new SortBy() {
                    PropertyName = "Order",
                    Direction = SortDirection.Ascending
                };
            }
        }

        public override string EditFormTitle {

            get {
                // The {{Title}} token refers to the Title of the record being edited.
                return "Edit Assessment Narrative Type: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields {

            get {
                // If OverrideNewFormItems is set, it replaces the adjusted NewFormFields. The tab
                // below is appended to whichever list is chosen.
                var newForm = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
                // The tab is anchored at 95% with a height of 400. Both subviews receive the
                // "FORASSESSMENTNARRATIVETYPE" key, and the modifiable tab is keyed on
                // AssessmentNarrativeTypeID.
                newForm.Add(new TabConfiguration() {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>() {
                        SubviewConfiguration.SimpleAsFit("Assessment Narrative Templates", typeof(AssessmentNarrativeTemplateView), "FORASSESSMENTNARRATIVETYPE"),
                        SubviewConfiguration.SimpleAsFit("Assessment Narratives", typeof(AssessmentNarrativeView), "FORASSESSMENTNARRATIVETYPE"),
                        GetModifiableTab("AssessmentNarrativeTypeID"),
                    },
                });
                return newForm;
            }
        }
        
        public override string[] EditFormAdditionalDataFields {

            get {
                var additionalDataFields = this.NewFormAdditionalDataFields;
                // The array is copied to a list so that fields can be appended. Each audit field
                // is added only if it is absent, which keeps names from repeating. Example: {
                // "AssessmentNarrativeTypeID" } becomes { "AssessmentNarrativeTypeID", "Created",
                // "CreatedBy", "Modified", "ModifiedBy" }.
                var additionalDataFieldslist = additionalDataFields.ToList();
                if (!additionalDataFieldslist.Contains("Created")) additionalDataFieldslist.Add("Created");
                if (!additionalDataFieldslist.Contains("CreatedBy")) additionalDataFieldslist.Add("CreatedBy");
                if (!additionalDataFieldslist.Contains("Modified")) additionalDataFieldslist.Add("Modified");
                if (!additionalDataFieldslist.Contains("ModifiedBy")) additionalDataFieldslist.Add("ModifiedBy");
                additionalDataFields = additionalDataFieldslist.ToArray();
                return additionalDataFields;
            }
        }

        public override string NewFormTitle {

            get {
                return "Add Assessment Narrative Type";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields {

            get {
                // A new list is built on each call. The ID and the audit fields are left out
                // because they are generated, not entered.
                return new List<LayoutFieldConfiguration>() {
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Code"),
					FieldConfiguration.Auto("Default"),
					FieldConfiguration.Auto("Order"),
                };
            }
        }

        public override string[] NewFormAdditionalDataFields {

            get {
                // The generated ID goes with the add form as data even though no field displays
                // it.
                return new string[] { "AssessmentNarrativeTypeID" };
            }
        }

    } // end public class AssessmentNarrativeTypeView
} // end namespace Galsanex.Platform.Application.Views
