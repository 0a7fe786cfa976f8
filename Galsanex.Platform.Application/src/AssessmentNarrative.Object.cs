/*
 * Defines the assessment narrative business object over the tw_AssessmentNarrative row. Attributes
 * on each property set its key, defaults, required status and editor. The class also creates the
 * data contexts it uses, counts records that match a saved filter through the App search query,
 * and reports the name that security checks use.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq.Expressions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    [GenerateOrder(new string[] { "AssessmentNarrativeID", "RegistrationID", "AssessmentNarrativeTypeID", "NarrativeText" })]
    [AssessmentNarrative.CascadingDelete]
    public partial class AssessmentNarrative : GalsanexPlatformObject<AssessmentNarrative, tw_AssessmentNarrative>, IFilterable
    {
        // Primary key; a new Guid is assigned on creation, and editors hide and disable the field.
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Assessment Narrative")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid AssessmentNarrativeID { get; set; }

        // Required link to a registration's assessment period; its display title column is
        // RegistrationJoinAssessmentPeriodTitle, which Full declares.
        [PicklistField(PicklistName = typeof(Registration.RegistrationPickList), Mode=PicklistMode.Editable)]
        [ForeignKey(typeof(Registration), "RegistrationID", "RegistrationJoinAssessmentPeriodTitle", "Registration Join Assessment Period")]
        [IsRequired]
        [NiceName("Registration Join Assessment Period")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid RegistrationJoinAssessmentPeriodID { get; set; }

        // New records start with an empty string, which suits the NOT NULL text column; spacing
        // from the HTML editor is kept as entered.
        [NiceName("Narrative Text")]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [Searchable]
        [NewValue("")]
        [DoNotRemoveSpaces]
        [IsHtmlEditor]
        public string NarrativeText { get; set; }

        // Starts as the empty Guid yet is required, so a real type must be set before saving;
        // GetNewOrExistingForStudentInCourse sets it for new narratives.
        [NewValue(NewValue.SpecialValue.EmptyGuid)]
        [PicklistField(PicklistName = typeof(AssessmentNarrativeType.AssessmentNarrativeTypePickList), Mode = PicklistMode.Editable)]
        [ForeignKey(typeof(AssessmentNarrativeType), "Title", "AssessmentNarrativeTypeTitle", "Assessment Narrative Type")]
        [IsRequired]
        [NiceName("Assessment Narrative Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid AssessmentNarrativeTypeID { get; set; }

        // Stamped with the system time on creation and not editable.
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.SystemDateTime)]
        [DatetimeDisplay(Display=DatetimeDisplayEnum.BothDate)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        // Also stamped on creation; GetNewOrExistingForStudentInCourse orders by it to pick the
        // newest narrative.
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.SystemDateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.BothDate)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        public AssessmentNarrative()
            : base()
        { }

        public AssessmentNarrative(tw_AssessmentNarrative obj)
            : base(obj)
        {
            
        }

        // Each call opens a new context that the caller must dispose; CommandTimeout is in
        // seconds, so 36000 lets a command run ten hours.
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        // Builds a throwaway instance only to reach the instance method GetDataContext; each read
        // returns a new context.
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new AssessmentNarrative().GetDataContext() as PlatformDataContext;
            }
        }



        #region IFilterable

        // Counts rows for a filter or filter-condition ID: the App search query is built and the
        // filter applied in one context, and Count runs before the using block disposes that
        // context.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var QueryModifier = new QueryModifier();
            QueryModifier.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = AssessmentNarrative.NewDataContext)
            {
                var query = AssessmentNarrative.App.search_query(ctx, QueryModifier);
                var results = query.Apply(ctx, QueryModifier).Count();
                return results;
            }
        }

        #endregion

        #region Security

        public override int GetSystemClassId()
        {
            throw new Exception("The type AssessmentNarrative does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "AssessmentNarrative";
            }
        }

        #endregion
    }
}
