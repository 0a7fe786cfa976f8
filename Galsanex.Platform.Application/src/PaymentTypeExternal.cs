/*
 * Models a record that links a payment to an external payment profile by holding both Guids plus
 * created and modified stamps. Its properties carry attributes that give labels, required flags,
 * sort flags and new-value defaults. The nested App class finds records by either Guid or creates
 * new records seeded with one of them. CascadingDelete runs a check before delete inside a
 * read-committed transaction. Full adds title and profile-string fields for reading, and the
 * picklist points at a view as its finder.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The nested CascadingDelete class further down is applied here as an attribute, so its
    /// OnBeforeDelete is tied to this type.
    /// </summary>
    [PaymentTypeExternal.CascadingDelete()]
    public class PaymentTypeExternal : GalsanexPlatformObject<PaymentTypeExternal, tw_PaymentTypeExternal>
    {
        #region Properties

        /// <summary>
        /// The key is requested as a fresh Guid on a new record, and is flagged hidden and
        /// disabled.
        /// </summary>
        [PrimaryKey()]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired()]
        [NiceName("Payment Type External")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public Guid PaymentTypeExternalID { get; set; }
        
        /// <summary>
        /// The third ForeignKey argument, PaymentTitle, has the same name as the PaymentTitle
        /// property on Full.
        /// </summary>
        [PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.Name)]
        [ForeignKey(typeof(Payment), "PaymentType", "PaymentTitle", "Payment")]
        [IsRequired()]
        [NiceName("Payment")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid PaymentID { get; set; }

        /// <summary>
        /// Unlike PaymentID, this Guid has no ForeignKey or picklist attribute, though Full carries
        /// a matching ExternalPaymentProfileTitle.
        /// </summary>
        [IsRequired()]
        [NiceName("External Payment Profile")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid ExternalPaymentProfileID { get; set; }

        /// <summary>
        /// Created and Modified both take Now as their new value, so a new record starts with the
        /// two set from the same request.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }
        
        /// <summary>
        /// Nullable and not marked required, unlike Created.
        /// </summary>
        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? CreatedBy { get; set; }
        
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region Constructors

        public PaymentTypeExternal() : base() { }
        
        public PaymentTypeExternal(tw_PaymentTypeExternal obj) : base(obj) { }
        
        #endregion

        #region Data Context

        /// <summary>
        /// Each call builds a new PlatformDataContext; LINQ to SQL reads CommandTimeout in seconds,
        /// so 36000 allows a command up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext, so every read yields a
        /// separate context that the caller owns.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new PaymentTypeExternal().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Every call throws, so any caller that asks this type for its system class id gets an
        /// exception.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type PaymentTypeExternal does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "PaymentTypeExternal"; }
        }

        #endregion
        
        #region Applications

        /// <summary>
        /// The type arguments bind the entity, its table type, the Full read model, the Guid key
        /// and this App class itself.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic <PaymentTypeExternal, tw_PaymentTypeExternal, PaymentTypeExternal.Full, Guid, PaymentTypeExternal.App>
        {
            #region Finders

            /// <summary>
            /// A passed modifier is used as is and gets the filter added to it; with none, a new
            /// one is made. The Guid goes in as its ToString text, typed as System.Guid.
            /// </summary>
            public static PagedResult<Full> GetByPaymentID(Guid PaymentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("PaymentID", "System.Guid", PaymentID.ToString()));
                return Search(modifier);

            }
			
            /// <summary>
            /// AddTo returns the dictionary, so the chained call passes a one-entry dictionary
            /// seeding PaymentID into New.
            /// </summary>
            public static PaymentTypeExternal NewWithPaymentID(Guid PaymentID)
            {
                var newObj = New(new ParameterDictionary().AddTo("PaymentID",PaymentID));
                return newObj;
            }
            
            /// <summary>
            /// Same pattern as GetByPaymentID, filtering on ExternalPaymentProfileID instead.
            /// </summary>
            public static PagedResult<Full> GetByExternalPaymentProfileID(Guid ExternalPaymentProfileID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ExternalPaymentProfileID", "System.Guid", ExternalPaymentProfileID.ToString()));
                return Search(modifier);

            }
			
            public static PaymentTypeExternal NewWithExternalPaymentProfileID(Guid ExternalPaymentProfileID)
            {
                var newObj = New(new ParameterDictionary().AddTo("ExternalPaymentProfileID",ExternalPaymentProfileID));
                return newObj;
            }

            #endregion
            	
        }

        #endregion
		
        #region System Filters
        
        /// <summary>
        /// Holds no filters.
        /// </summary>
        public class SystemFilters
        {

        }

        #endregion

        #region Cascading Deletes

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete 
        {
            
            /// <summary>
            /// Anything that is not a PaymentTypeExternal returns success at once, without opening
            /// a transaction.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var result = ValidationResultCollection.Success;

                var instanceToDelete = to_delete as PaymentTypeExternal;
                if (instanceToDelete == null) return result;

                // Complete is called only when the result succeeded; otherwise the scope is
                // disposed at the end of using without Complete.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string incompleteRelationshipsMessage = "";
                    
                    // if the result was valid lets also report on any remaining relationships that were incomplete
                    if (!String.IsNullOrEmpty(incompleteRelationshipsMessage) && result.WasSuccessful)
                    {
                        // A Confirm-level result carries an HTML message, hence the br tags,
                        // asking the user to confirm the delete.
                        result.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + incompleteRelationshipsMessage
                        });
                    }

                    if (result.WasSuccessful) ts.Complete();
                    return result;
                }
            }
        }

        #endregion

        #region Full
        /// <summary>
        /// Sets the XML type name and namespace used when Full is serialized.
        /// </summary>
        [XmlType("PaymentTypeExternalFull", Namespace = "https://www.vendor.example/schemas/PaymentTypeExternalFull")]
        public class Full : PaymentTypeExternal, IExtend<PaymentTypeExternal, Full> 
        {
            public Full() : base() {  }
            /// <summary>
            /// Both constructors fill the new object through ApplicationCommon.Apply, one from a
            /// single object and one from an argument array.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this,obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
            
            [DataField(), NiceName("Payment")]
            public string PaymentTitle { get; set; }
			
            [DataField(), NiceName("External Payment Profile")]
            public string ExternalPaymentProfileTitle { get; set; }
            
            /// <summary>
            /// These profile fields carry no DataField or NiceName attribute, unlike the two title
            /// properties above.
            /// </summary>
            public string CustomerProfileID { get; set; }
            public string JalmeVoCustomerProfileID { get; set; }
            public string PaymentProfileID { get; set; }
            public string JalmeVoPaymentProfileID { get; set; }
            public bool UseJalmeVoAuthnet { get; set; }

        }
        
        #endregion
		
        #region Picklist
		
        public class PaymentTypeExternalPickList : PickList
        {
            /// <summary>
            /// The key is cast with as, giving null for anything that is not a ParameterDictionary;
            /// the method returns null for any key.
            /// </summary>
            public override List<PickListItem> GetItems(dynamic key)
            {
                ParameterDictionary keyDict = key as ParameterDictionary;
                
                return null;
            }
            
            /// <summary>
            /// The setter discards its value, so the type is always PaymentTypeExternal.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(PaymentTypeExternal); } set { } }

            /// <summary>
            /// Names PaymentTypeExternalView as the finder type for this picklist.
            /// </summary>
            public override Type FinderType
            {
                get { return typeof(Galsanex.Platform.Application.Views.PaymentTypeExternalView); }
            }            
        }
        #endregion

    }
}
