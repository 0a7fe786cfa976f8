/*
 * Defines the LeadStatusReason record, a reason text attached to one lead status and ordered among
 * that status's other reasons, together with its data access, application logic, delete hook,
 * extended Full type and a picklist. App.GetByLeadStatusID is the shared lookup: Update uses it to
 * place a new reason after the existing ones, and LeadStatusReasonPickList uses it to offer the
 * active reasons for a status in order. Full adds the status title that the ForeignKey attribute
 * on LeadStatusID names as LeadStatusTitle. Deletes pass through CascadingDelete.OnBeforeDelete,
 * which works inside a read-committed transaction and completes it only when the results
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Transactions;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// OrderedTrait names LeadStatusID as the parent for ordering, so Order is kept per lead status
	/// rather than across all reasons.
	/// </summary>
	[LeadStatusReason.CascadingDelete]
	[OrderedTrait(OrderPerParentPropertyName = "LeadStatusID")]
	public class LeadStatusReason : GalsanexPlatformObject<LeadStatusReason, tw_LeadStatusReason>
	{
		#region Default State

		#region Properties
		[PrimaryKey]
		[NewValue( NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Lead Status Reason")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid LeadStatusReasonID { get; set; }
		
		[PicklistField(PicklistName = typeof(LeadStatus.LeadStatusPickList), Mode = PicklistMode.MemberOfClassShowForeignKeyValue)]
		[ForeignKey(typeof(LeadStatus), "Title", "LeadStatusTitle", "Lead Status")]
		[IsRequired]
        [NiceName("Lead Status")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid LeadStatusID { get; set; }
		
		/// <summary>
		/// ReasonText is used as both the label and the value of each picklist item, so it is the
		/// text a caller gets back when a reason is chosen.
		/// </summary>
		[IsRequired]
		[NiceName("Reason Text")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
		public String ReasonText { get; set; }
		
		/// <summary>
		/// Order sets the picklist order; for a record that does not exist yet, Update replaces any
		/// supplied value with the current maximum plus ten.
		/// </summary>
		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public Int32 Order { get; set; }
		
		/// <summary>
		/// Inactive reasons are left out of the picklist but are still returned by
		/// GetByLeadStatusID.
		/// </summary>
		[IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public Boolean Active { get; set; }
		
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(NewValue.SpecialValue.NowDateTime)]
		[Disabled]
		public DateTime Created { get; set; }
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(NewValue.SpecialValue.NowDateTime)]
		[Disabled]
		public DateTime Modified { get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }
		#endregion
		#endregion
		#region Constructors
		public LeadStatusReason()
		{
		}
		
		public LeadStatusReason(tw_LeadStatusReason obj)
		: base(obj)
		{
		}

		
		#endregion
		#region Overridden Methods

		/// <summary>
		/// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(this.GetConnectionString())
			{
				CommandTimeout = 36000
			};
		}

		/// <summary>
		/// Builds a throwaway instance only to reach GetDataContext, so each read returns a fresh
		/// context.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new LeadStatusReason().GetDataContext() as PlatformDataContext;
			}
		}
		
		/// <summary>
		/// Always throws, so any caller that asks this type for a system class id fails.
		/// </summary>
		public override Int32 GetSystemClassId()
		{
			throw new Exception("The type LeadStatusReason does not have its SystemClassId set!");
		}
		public override String SecurableName
		{
			get{ return "LeadStatusReason"; }
		}
		#endregion
		#region Application Class
		public class App : GalsanexCrudApplicationLogic<LeadStatusReason, tw_LeadStatusReason, Full, Guid, App>
		{
            public static PagedResult<Full> GetByLeadStatusID(Guid LeadStatusID, QueryModifier modifier = null)
            {
                // When a modifier is supplied, the column filter is added to that same object, so
                // the caller's modifier carries the LeadStatusID filter afterwards.
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("LeadStatusID", "System.Guid", LeadStatusID.ToString()));

                return App.Search(modifier);
            }

            public static LeadStatusReason NewWithLeadStatusID(Guid LeadStatusID)
            {
                // Passes LeadStatusID to New so the created record starts out attached to that
                // status.
                var created = New(new ParameterDictionary().AddTo("LeadStatusID",LeadStatusID));

                return created;
            }

            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                //If this is a new LeadStatusReason, place the Order at the end of
                //the list
                var LeadStatusReason = App.Get(PrimaryKeyID);

                // A null result from Get is taken to mean the record is new, and only then is
                // Order assigned.
                if (LeadStatusReason == null)
                {
                    var LeadStatusID = Changes.GetValueOr<Guid?>("LeadStatusID");

                    if (LeadStatusID != null)
                    {
                        var LeadStatusReasons = GetByLeadStatusID(LeadStatusID.Value, null).PagedData;

                        if (LeadStatusReasons != null)
                            Changes["Order"] = LeadStatusReasons.Select(x => (int?)x.Order).Max().GetValueOrDefault() + 10;
                    }
                }

                // The base Update is named explicitly because this static method hides it; a plain
                // Update call here would call this method again without end.
                var result = GalsanexCrudApplicationLogic<LeadStatusReason, tw_LeadStatusReason, Full, Guid, App>.Update(PrimaryKeyID, Changes);

                return result;
            }
		}
		#endregion
		public class SystemFilters
		{
			public SystemFilters()
			{
			}
		}
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                // Anything other than a LeadStatusReason is returned as success without opening a
                // transaction.
                var LeadStatusReason = to_delete as LeadStatusReason;

                if (LeadStatusReason == null)
                    return results;

                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    // The confirmation prompt below is added only when this message is non-empty
                    // and the results so far succeeded.
                    var confirmationMessage = "";

                    if (!String.IsNullOrEmpty(confirmationMessage) && results.WasSuccessful)
                        results.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ConfirmDelete, //Confirm before delete
                            Message = "Are you sure you want to delete this record?<br/><br/>" + confirmationMessage
                        });

                    if (results.WasSuccessful)
                        trans.Complete();

                    return results;
                }
            }
		}
		#region Secondary Classes
		#region Full
		[XmlType("LeadStatusReasonFull", Namespace = "https://www.schemas.example/schemas/LeadStatusReasonFull")]
		public class Full : LeadStatusReason, IExtend<LeadStatusReason, Full>
		{
            #region Constructors
            public Full() { }

            //copy constructor
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            #endregion

            #region Properties
            /// <summary>
            /// Carries the status title named by the ForeignKey attribute on LeadStatusID, so a
            /// Full can show the title alongside the Guid.
            /// </summary>
            [DataField]
            [NiceName("Lead Status")]
            public String LeadStatusTitle { get; set; }
            #endregion
        }
			#endregion
		#endregion


        public class LeadStatusReasonPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                // A key that is not a ParameterDictionary, including null, is treated as empty,
                // which leads to a null result below.
                var Params = key as ParameterDictionary ?? new ParameterDictionary();

                // LeadStatusID is read first and StatusChoiceID is the fallback, so either name in
                // the parameters selects the status.
                var LeadStatusID = Params.GetValueOr<Guid?>("LeadStatusID",
                                    Params.GetValueOr<Guid?>("StatusChoiceID"));

                if (LeadStatusID == null)
                    return null;

                var tmp = LeadStatusReason.App.GetByLeadStatusID(LeadStatusID.Value, null);

                if (tmp == null)
                    return null;

                // Only active reasons are offered, in ascending Order; two reasons with the same
                // text give two items with the same text and value.
                var picklist = tmp.Where(x => x.Active).OrderBy(x => x.Order)
                    .Select(x => new PickListItem(x.ReasonText, x.ReasonText)).ToList();

                return picklist;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(LeadStatusReason);
                }
                // The setter ignores the value, so OperatingOnType always reports
                // LeadStatusReason.
                set
                {
                }
            }

            public override Type FinderType
            {
                // Names the view type the picklist uses as its finder.
                get { return typeof(Platform.Application.Views.LeadStatusReasonView); }
            }


        }


    }
}
