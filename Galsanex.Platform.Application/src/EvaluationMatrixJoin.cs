/*
 * Defines the evaluation matrix join record, linking a matrix through EvaluationMatrixID to a
 * parent given by ParentID and ParentSystemClassID. Attributes on each property set the required
 * fields, defaults for new objects, display names and sorting. Class attributes attach the join
 * trait to EvaluationMatrix, an ordered trait on ParentID and the CascadingDelete rule. The class
 * also builds the data context that the App methods open per call.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Common;
using System.Transactions;
using System.Xml.XPath;
using System.Xml.Schema;

using System.ComponentModel;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;
using SqlMetal = System.Data.Linq.DataContext;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// This class is the "business" representation of a record in EvaluationMatrixJoin.  If extra business logic is needed, this class is where that
    /// logic should go.  In the base, this class inherits all of the basic functionality.
    /// </summary>
    [JoinTrait(typeof(tw_EvaluationMatrixJoin), typeof(EvaluationMatrixTrait), "EvaluationMatrixID")]
    [OrderedTrait("ParentID")]
    [EvaluationMatrixJoin.CascadingDelete]
    public partial class EvaluationMatrixJoin : GalsanexPlatformObject<EvaluationMatrixJoin, tw_EvaluationMatrixJoin>
    {
        /// <summary>
        /// NewValue gives each new join a fresh Guid key. It is hidden and disabled, so it is not
        /// edited.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Evaluation Matrix Join")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]

        #region GeneratedCode
                public System.Guid EvaluationMatrixJoinID { get; set; }
        #endregion

        /// <summary>
        /// Required link to the matrix. It is chosen through the matrix pick list and shown by its
        /// Title as EvaluationMatrixTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(EvaluationMatrix.EvaluationMatrixPickList), Mode = PicklistMode.Search)]
        [ForeignKey(typeof(EvaluationMatrix), "Title", "EvaluationMatrixTitle", "Evaluation Matrix")]
        [IsRequired]
        [NiceName("Evaluation Matrix")]
        [Sortable]
        [DataField]
        [DoNotEncode]

        #region GeneratedCode
                public System.Guid EvaluationMatrixID { get; set; }
        #endregion

        /// <summary>
        /// ParentID has no foreign key of its own; ParentSystemClassID says which kind of record it
        /// points to.
        /// </summary>
        [IsRequired]
        [NiceName("Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]

        #region GeneratedCode
                public System.Guid ParentID { get; set; }
        #endregion

        /// <summary>
        /// Chosen through the system class pick list and shown by its Title as "Type of Parent".
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Search)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
        [IsRequired]
        [NiceName("Type of Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]

        #region GeneratedCode
                public System.Int32 ParentSystemClassID { get; set; }
        #endregion

        /// <summary>
        /// GetAssessmentShapeForCourse sorts the joins it returns by Order.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]

        #region GeneratedCode
                public System.Int32 Order { get; set; }
        #endregion

        /// <summary>
        /// New joins start active. Inactive joins are left out of the assessment shape.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]

        #region GeneratedCode
                public System.Boolean Active { get; set; }
        #endregion

        /// <summary>
        /// New joins show the comparison matrix unless it is turned off.
        /// </summary>
        [IsRequired]
        [NiceName("Show Comparison Matrix")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]

        #region GeneratedCode
                public System.Boolean ShowComparisonMatrix { get; set; }
        #endregion

        /// <summary>
        /// NewValue stamps the creation time when the object is built by New.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Detailed)]
        [NewValue(NewValue.SpecialValue.Now)]

        #region GeneratedCode
                public System.DateTime Created { get; set; }
        #endregion

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]

        #region GeneratedCode
                public System.Guid? CreatedBy { get; set; }
        #endregion

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Detailed)]
        [NewValue(NewValue.SpecialValue.Now)]

        #region GeneratedCode
                public System.DateTime Modified { get; set; }
        #endregion

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]

        #region GeneratedCode
                public System.Guid? ModifiedBy { get; set; }
        #endregion

        /// <summary>
        /// Starts as an empty string rather than null on new objects.
        /// </summary>
        [NiceName("Public Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]

        #region GeneratedCode
                public System.String PublicDescription { get; set; }
        #endregion


        #region Lifetime
        public EvaluationMatrixJoin()
        {
        }

        public EvaluationMatrixJoin(tw_EvaluationMatrixJoin obj)
            : base(obj)
        {
        }
        #endregion

        #region DataContext Specific
        public override SqlMetal GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a command ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each access creates a throwaway instance and a new context, so callers wrap it in using
        /// to dispose it.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new EvaluationMatrixJoin().GetDataContext() as PlatformDataContext; } }
        #endregion

        #region SystemClassId and Securables
        public override int GetSystemClassId()
        {
            // Every call throws, so nothing can get a system class ID for this type.
            throw new Exception("The type EvaluationMatrixJoin does not have its SystemClassId set!");
        }

        /// <summary>
        /// The fixed name "EvaluationMatrixJoin" is what this type exposes to security checks.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "EvaluationMatrixJoin";
            }
        }
        #endregion
    }
}
