/*
 * Defines the stored PaymentTypeCheck record: a check tied to one Payment, with its number, the
 * name on the check and audit stamps. Attributes on each column set keys, defaults, length limits,
 * search and admin display. The class opens its own PlatformDataContext and uses it in
 * GetFilterCount to count the rows a saved filter matches through App.search_query.
 */
using System;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;

using Galsanex.Platform.Application.Data;

using System.Transactions;

using System.Data.Linq;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{   
    [GenerateOrder("PaymentTypeCheckID", "PaymentID", "CheckNumber", "NameOnCheck")]
    [PaymentTypeCheck.CascadingDelete()]
    public partial class PaymentTypeCheck : GalsanexPlatformObject<PaymentTypeCheck, tw_PaymentTypeCheck>, IFilterable
    {
        	/// <summary>
        	/// Primary key; a new record gets a fresh Guid, and the field is hidden and read-only
        	/// in admin views.
        	/// </summary>
        	[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.NEW_Guid)]
        [IsRequired()]
        [NiceName("Payment Type Check")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Galsanex.Common.Admin.Views.Hidden()]
        [Galsanex.Common.Admin.Views.Disabled()]
        public Guid PaymentTypeCheckID { get; set; }

        /// <summary>
        /// Required link to the owning Payment, chosen from Payment's pick list; the ForeignKey
        /// attribute also names PaymentTitle, the field that Full declares.
        /// </summary>
        [PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.Normal), ForeignKey(typeof(Payment), "PaymentType","PaymentTitle", "Payment"), IsRequired(), NiceName("Payment"), Sortable(), DataField(), DoNotEncode()]
		public Guid PaymentID { get; set; }

        /// <summary>
        /// Not marked required here; App.Update decides whether a number must be given, based on
        /// the PaymentCheckNumberOptional client setting. New records start with an empty string,
        /// at most 50 characters.
        /// </summary>
        [NiceName("Check Number")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [StringLength(50)]
        [Searchable()]
        [NewValue("")]
        public string CheckNumber { get; set; }
        
        /// <summary>
        /// Required, yet a new record starts as an empty string; limit 100 characters.
        /// </summary>
        [IsRequired()]
        [NiceName("Name On Check")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [StringLength(100)]
        [Searchable()]
        [NewValue("")]
        public string NameOnCheck { get; set; }

    	/// <summary>
    	/// Stamped with the current time when a new record is made, and read-only in admin views.
    	/// </summary>
    	[IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        [NewValue(NewValue.SpecialValue.NEW_DateTimeNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateTime)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        public Guid? CreatedBy { get; set; }

		[IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        [NewValue(NewValue.SpecialValue.NEW_DateTimeNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        public Guid? ModifiedBy { get; set; }

		public PaymentTypeCheck()
		{

		}

        public PaymentTypeCheck(tw_PaymentTypeCheck obj) : base(obj)
        {

        }

		/// <summary>
		/// Each call returns a new context on the application connection string, and the caller
		/// must dispose it.
		/// </summary>
		public override DataContext GetDataContext()
		{
			//Specifically using the brand new LINQ data context.
			PlatformDataContext ctx = new PlatformDataContext(GetConnectionString());
			ctx.CommandTimeout = 36000; // <10 hours>
			return ctx;
		}

		protected static PlatformDataContext NewDataContext //New Data Context
		{
			// Builds a throwaway PaymentTypeCheck only to call GetDataContext, so every read
			// yields a new context; GetFilterCount disposes it with its using block.
			get { PlatformDataContext ctx = new PaymentTypeCheck().GetDataContext() as PlatformDataContext; return ctx; }
		}
		   
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                // The search query is narrowed by the modifier's FilterID and then fully loaded,
                // so the count is taken in memory over every matching row.
                var query = App.search_query(ctx, modifier);
                var filtered_query = query.Apply(ctx, modifier);
                var list = filtered_query.ToList();
                return list.Count();
            }
        }
        
        public override int GetSystemClassId()
        {
            // Every call throws with the type name in the message; no id is ever returned.
            throw new Exception("The type PaymentTypeCheck does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            { 
                return "PaymentTypeCheck";
            }
        }
    }
}
