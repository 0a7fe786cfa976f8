/*
 * Maps one form instance row to a framework object: each attributed property describes a column's
 * key, display name, sorting, search, length, default for new objects, and whether it can be
 * edited. The class also builds the data context, with a long command timeout, that its App logic
 * uses through NewDataContext. It names the system class ID and securable name the framework asks
 * for. Start, completion, cancel and signature dates are kept as strings of up to 50 characters.
 */
using System;
using System.Linq.Expressions;

using System.Data.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    ///  Provides top-level view access to a multipart form instance.
    ///     
    ///  @"MultiPartFormInstance" is {<see cref="MultiPartFormInstance"/> | <see cref="tw_MultiPartFormInstance"/> }
    /// </summary>
    /// <on_a_label_specific_page align='center' />
    public partial class MultiPartFormInstance : GalsanexPlatformObject<MultiPartFormInstance, tw_MultiPartFormInstance>
    {

		/// <summary>
		/// A new Guid is generated as the key for each new instance, and the field is hidden and
		/// cannot be edited.
		/// </summary>
		[PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
		[NiceName("Multi-Page Form Instance")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
        [Disabled]
		public System.Guid MultiPartFormInstanceID { get; set; }

		/// <summary>
		/// Chosen by autocomplete from the form pick list; the foreign key also exposes the form's
		/// Title as MultiPartFormTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(MultiPartForm.MultiPartFormPickList), Mode = PicklistMode.Autocomplete)]
        [ForeignKey(typeof(MultiPartForm), "Title", "MultiPartFormTitle", "Multi-Page Form")]
        [IsRequired]
		[NiceName("Multi-Page Form")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid MultiPartFormID { get; set; }

        [IsRequired]
		[NiceName("Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
        [IsTextArea]
        [StringLength(1000)]        
        [NewValue("")]
		public string Description { get; set; }

        [NiceName("Due Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string DueDate { get; set; }

        /// <summary>
        /// StartedOn and CompletedOn have no NewValue, unlike CanceledOn, so a new instance can
        /// hold null where CanceledOn holds "". Queries must treat both as not set.
        /// </summary>
        [NiceName("Started On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
        [StringLength(50)]        
        [ManagedDate]
		public string StartedOn { get; set; }

        [NiceName("Completed On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
        [StringLength(50)]        
        [ManagedDate]
		public string CompletedOn { get; set; }

        [NiceName("Canceled On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
        [StringLength(50)]        
        [NewValue("")]
		public string CanceledOn { get; set; }

        /// <summary>
        /// Kept as text of up to 1000 characters; a new instance starts with an empty signature.
        /// </summary>
        [NiceName("Signature")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
        [StringLength(1000)]        
        [NewValue("")]
		public string Signature { get; set; }

        [NiceName("Signature Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
        [StringLength(50)]        
        [NewValue("")]
		public string SignatureDate { get; set; }

        /// <summary>
        /// Created and Modified are set to the current time on new objects and cannot be edited.
        /// </summary>
        [IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public System.DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy { get; set; }

        [IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        public System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy { get; set; }
        
        public MultiPartFormInstance()
            : base()
        { }
        
        public MultiPartFormInstance(tw_MultiPartFormInstance obj)
            : base(obj)
        { }
        
        /// <summary>
        /// Every call builds a new context, which the caller owns and must dispose. LINQ to SQL
        /// counts CommandTimeout in seconds.
        /// </summary>
        public override DataContext GetDataContext()
        {
			return new PlatformDataContext(GetConnectionString())
			{
				CommandTimeout = 36000
			};
        }
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // A throwaway instance is made only to reach GetDataContext, because this is a
                // static property; each read returns a new context.
                DataContext dataContext = new MultiPartFormInstance().GetDataContext();
                return (PlatformDataContext)dataContext;
            }
        }
        /// <summary>
        /// This method will default use the SystemClassID of the basic view of this class.
        /// Override in derived classes when the derived class has a different SystemClassID.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 6500;
        }
        public override string SecurableName
        {
            get { return "MultiPartFormInstance"; }
        } 
    }
}
