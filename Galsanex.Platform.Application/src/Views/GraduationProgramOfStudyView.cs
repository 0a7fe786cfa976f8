/*
 * Defines the admin create, read, update and delete screen for graduation programs of study.
 * Attributes on each property set its label, whether it is required, its default on new records,
 * and whether it is sortable, searchable, hidden or read-only. The grid, new form and edit form
 * overrides then pick and arrange those properties. Edit members are built from the new-form
 * members, so changes to NewFormFields or NewFormAdditionalDataFields also change the edit form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class GraduationProgramOfStudyView : CrudViewBaseSimple<GraduationProgramOfStudy, GraduationProgramOfStudy.Full,
        GraduationProgramOfStudy.App, Data.tw_GraduationProgramOfStudy, Guid>
    {
        /// <summary>
        /// The key is generated automatically for new records, and is hidden and disabled so users
        /// never type or change it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.AUTO)]
        [IsRequired]
        [NiceName("Graduation Program Of Study/Academic Major")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid GraduationProgramOfStudyID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }

        [IsRequired]
        [NiceName("Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(10)]
        [NewValue("")]
        public virtual string Code { get; set; }

        [IsRequired]
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        /// <summary>
        /// Unlike the other required fields, Order has no NewValue attribute. It also drives the
        /// grid's initial sort.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time on new records. Being disabled,
        /// all four audit fields can be shown but not edited.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NOW)]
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
        [NewValue(NewValue.SpecialValue.NOW)]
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
                FastColumnList fast = new FastColumnList();

                fast.Add("Title", 240);
                // The ID is listed with width 0, consistent with its Hidden attribute.
                fast.Add("GraduationProgramOfStudyID", 0);
                fast.Add("Code", 120);
                fast.Add("Default", 63);
                fast.Add("Order", 120);

                return fast;
            }
        }

        public override string GridLabelText
        {
            get { return "Graduation Program Of Studies"; }
        }

        public override Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                // Rows start in ascending Order, so lower Order values appear first.
                return new Common.Lib.Linq.SortBy()
                {
                    PropertyName = nameof(Order),
                    Direction = Common.Lib.Linq.SortDirection.Ascending
                };
            }
        }

        public override string EditFormTitle
        {
            // Builds the text "Edit Graduation Program Of Study: {{Title}}", with the property
            // name placed inside the double braces.
            get { return "Edit Graduation Program Of Study: {{" + nameof(Title) + "}}"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get 
            { 
                // A non-null OverrideNewFormItems takes precedence; otherwise the new-form fields
                // are passed through AdjustNewFormItems. The edit form therefore holds the same
                // fields as the new form, followed by the tab added below.
                var list = this.OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields);

                list.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>(){
                        SubviewConfiguration.SimpleAsFit("Admissions", typeof(AdmissionView), "FORGRADUATIONPROGRAMOFSTUDY"),
                        GetModifiableTab(nameof(GraduationProgramOfStudyID))
                    }
                });

                return list;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields, which hold only the ID. The Contains
                // checks skip any audit field already in that list, so the result is ID, Created,
                // CreatedBy, Modified, ModifiedBy, with no duplicates.
                string[] retVal = this.NewFormAdditionalDataFields;

                var extraFields = retVal.ToList();

                if (!extraFields.Contains(nameof(Created))) extraFields.Add(nameof(Created));
                if (!extraFields.Contains(nameof(CreatedBy))) extraFields.Add(nameof(CreatedBy));
                if (!extraFields.Contains(nameof(Modified))) extraFields.Add(nameof(Modified));
                if (!extraFields.Contains(nameof(ModifiedBy))) extraFields.Add(nameof(ModifiedBy));

                retVal = extraFields.ToArray();

                return retVal;
            }
        }

        public override string NewFormTitle
        {
            get { return "Add Graduation Program Of Study"; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get 
            { 
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(Code)),
                    FieldConfiguration.Auto(nameof(Default)),
                    FieldConfiguration.Auto(nameof(Order))
                }; 
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            // The ID is carried as extra data because it is not among the four visible new-form
            // fields.
            get { return new string[] { nameof(GraduationProgramOfStudyID) }; }
        }
    }
}
