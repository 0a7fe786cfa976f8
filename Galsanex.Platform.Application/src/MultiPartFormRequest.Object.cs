/*
 * Declares the stored fields of a form request and how it reaches the database. Attributes on each
 * property mark keys, required fields, foreign-key titles and defaults for the shared object
 * framework. Each read gets its own PlatformDataContext. GetFilterCount turns a filter ID into a
 * query modifier and counts the matching rows inside one disposed context.
 */
using System;
using System.Data.Linq;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormRequest
    {
        #region Properties
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Request")]
        [DataField]
        [Hidden]
        public Guid MultiPartFormRequestID { get; set; }

        [ForeignKey(typeof(MultiPartFormInstance), "Description", "MultiPartFormInstanceTitle", "Form")]
        [IsRequired]
        [NiceName("Form")]
        [DataField]
        public Guid MultiPartFormInstanceID { get; set; }

        /// <summary>
        /// Optional. The portal queries treat a null batch as a request made on its own.
        /// </summary>
        [ForeignKey(typeof(MultiPartFormRequestBatch), null, "MultiPartFormRequestBatchTitle", "Batch")]
        [NiceName("Batch")]
        [DataField]
        public Guid? MultiPartFormRequestBatchID { get; set; }

        /// <summary>
        /// ParentID only identifies a record together with ParentSystemClassID, which is why the
        /// outstanding-request queries filter on both.
        /// </summary>
        [IsRequired]
        [NiceName("Parent")]
        [DataField]
        public Guid ParentID { get; set; }

        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [IsRequired]
        [NiceName("Item Type")]
        [DataField]
        public int ParentSystemClassID { get; set; }

        /// <summary>
        /// Null means unclaimed. An open unclaimed request can be edited by any person who can view
        /// it.
        /// </summary>
        [ForeignKey(typeof(Person), null, "ResponsiblePersonTitle", "Responsible Person")]
        [NiceName("Responsible Person")]
        [DataField]
        public Guid? ResponsiblePersonID { get; set; }

        /// <summary>
        /// QuickRequest copies this from the batch only when there is a batch.
        /// </summary>
        [NiceName("Required")]
        [DataField]
        public bool IsRequired { get; set; }

        [NewValue(NewValue.SpecialValue.Today)]
        [NiceName("Created")]
        [DataField]
        [Disabled]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [DataField]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [NewValue(NewValue.SpecialValue.Today)]
        [NiceName("Modified")]
        [DataField]
        [Disabled]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [DataField]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
        #endregion

        public MultiPartFormRequest() : base() { }
        public MultiPartFormRequest(tw_MultiPartFormRequest obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a single command up to ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        // Every read opens a new context; the caller owns it and disposes it.
        protected static new PlatformDataContext NewDataContext
        {
            // A throwaway instance is created only to reach the instance override, so the
            // connection comes from GetConnectionString.
            get { return new MultiPartFormRequest().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            // Every call throws, so no request can supply a system class ID.
            throw new Exception("The type MultiPartFormRequest does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "MultiPartFormRequest"; }
        }

        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                // The modifier carries only the filter ID, so no paging or sorting limits the
                // count.
                var query = GalsanexCrudApplicationLogicBase<MultiPartFormRequest, tw_MultiPartFormRequest, MultiPartFormRequest.Full, MultiPartFormRequest.App>.search_query(ctx, modifier);
                return query.Apply(ctx, modifier).Count();
            }
        }
    }
}
