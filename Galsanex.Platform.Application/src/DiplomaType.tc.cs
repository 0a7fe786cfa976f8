/*
 * Defines the diploma type lookup record, with a title, a short code, a default flag and an order,
 * together with CRUD logic, a delete guard and a picklist. The delete guard counts the Admissions
 * whose DiplomaTypeID matches, inside a read-committed transaction scope. A nonzero count adds an
 * error result, which stops the scope from completing and refuses the delete. The picklist runs
 * App.Search with no modifier and lists the results by ascending Order, each showing its Title
 * with its id as the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using SpecialValue = Galsanex.Common.Lib.Application.NewValue.SpecialValue;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The ordered and default traits sit alongside the Order and Default properties declared
	/// below.
	/// </summary>
	[OrderedTrait]
	[HasDefaultTrait]
	
	[CascadingDelete]
	
	 public class DiplomaType : GalsanexPlatformObject<DiplomaType, tw_DiplomaType>
	 {
	       #region Field Defintions
       /// <summary>
       /// The key gets a fresh Guid when a new record is made and is marked Hidden and Disabled.
       /// </summary>
       [PrimaryKey]
	   [NewValue(SpecialValue.NewGuid)]
       [IsRequired]
	   [NiceName("Diploma Type")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
	   [Hidden]
       	[Disabled]
       public Guid DiplomaTypeID
       {
          get;set;
       }
       /// <summary>
       /// Required, marked Searchable and limited to 100 characters; new records start blank.
       /// </summary>
       [IsRequired]
       [NiceName("Title")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       [Searchable]
       [StringLength(100)]
       [NewValue("")]
		
       public String Title
       {
          get;set;
       }
       /// <summary>
       /// Required short code limited to 10 characters, also marked Searchable.
       /// </summary>
       [IsRequired]
       [NiceName("Code")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       [Searchable]
       [StringLength(10)]
       [NewValue("")]
		
       public String Code
       {
          get;set;
       }
       [IsRequired]
       [NiceName("Default")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       [BoolDisplay("Yes","No","unknown")]
       [NewValue(false)]
       public bool Default
       {
          get;set;
       }
       /// <summary>
       /// Order has no NewValue attribute, so a new instance holds the int default of 0 until set;
       /// the picklist sorts on this value.
       /// </summary>
       [IsRequired]
       [NiceName("Order")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       [Searchable]
       
       public Int32 Order
       {
          get;set;
       }
       /// <summary>
       /// Unlike the department link record, Created and Modified here carry no DatetimeDisplay
       /// attribute.
       /// </summary>
       [IsRequired]
       [NiceName("Created")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       [Disabled]
       [NewValue(SpecialValue.Now)]
       public DateTime Created
       {
          get;set;
       }
       [NiceName("Created By")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       [Disabled]
       public Guid? CreatedBy
       {
          get;set;
       }
       [IsRequired]
       [NiceName("Modified")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       [Disabled]
       [NewValue(SpecialValue.Now)]
       public DateTime Modified
       {
          get;set;
       }
       [NiceName("Modified By")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       [Disabled]
       public Guid? ModifiedBy
       {
          get;set;
       }
	
        

	   #endregion Field Defintions


		#region Conversions
		
		public DiplomaType()
        {
        }

        /// <summary>
        /// Builds the entity from a tw_DiplomaType data row through the base constructor.
        /// </summary>
        public DiplomaType(tw_DiplomaType obj)
            : base(obj)
        {
        }

        #endregion Conversions

        #region Context Stuff

        /// <summary>
        /// Returns a new PlatformDataContext each call, with a 36000-second command timeout.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }

        /// <summary>
        /// Static access goes through a throwaway instance because GetDataContext is an instance
        /// member.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return (new DiplomaType()).GetDataContext() as PlatformDataContext; } }

        #endregion Context Stuff

	#region  MultiClass Support
        /// <summary>
        /// Always throws, so callers that need a system class id for this type fail.
        /// </summary>
        public override int GetSystemClassId()
        {
			throw new Exception("The type DiplomaType does not have its SystemClassId set!");
       
        }
        #endregion MultiClass Support
        

	    #region Securable Support
        public override String SecurableName
        {
            get
            {
				return "DiplomaType";                
            }
        }

        #endregion Securable Support

        #region Application Logic
        /// <summary>
        /// App adds no members, so only the inherited Search and New are available.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<
				DiplomaType,
				Data.tw_DiplomaType,
				DiplomaType.Full,
				Guid,
				DiplomaType.App
			>
        {
            



        }
        #endregion Application Logic


        #region System Filters

        public class SystemFilters
        {
        }

        #endregion System Filters



		#region Cascading Deletes
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Objects of another type return success at once, without opening a transaction.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var src = ValidationResultCollection.Success;

				var obj = to_delete as DiplomaType;
				if (obj == null) return src;
				
				using (var tx_scope = TransactionHelper.NewReadCommitted())
				{
					
						var description = "";

						if (!string.IsNullOrEmpty(description) && src.WasSuccessful)
							src.AddResult(new ValidationResult()
							{
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Info,
								Message = "Are you sure you want to delete this record?<br/><br/>" + description,
							});
					
					{
						// If the lookup returns null, the null-conditional comparison is false and
						// nothing blocks the delete; with 3 matching Admissions, the error names
						// 3, and src stops being successful.
						var result = Admission.App.GetByDiplomaTypeID(obj.DiplomaTypeID, null);
						if (result?.TotalRecords > 0)
						src += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Admissions are using this Diploma Types for Diploma Type", result.TotalRecords));
					}
					// Completing only on success means a blocked delete leaves the transaction
					// scope uncompleted.
					if (src.WasSuccessful)
						tx_scope.Complete();

					return src;
				}
			}
		}
		#endregion Cascading Deletes




        #region Full Implementation

        /// <summary>
        /// The Full view adds no derived fields; it exists to satisfy the App generic arguments.
        /// </summary>
        [XmlType("DiplomaTypeFull", Namespace = "https://schemas.example/schemas/DiplomaTypeFull")]
        public class Full : DiplomaType,
			Galsanex.Common.Lib.Application.IExtend<DiplomaType, Full>
		{
			#region Derived Field Defintions
		

			#endregion Derived Field Defintions


            public Full()
            {
            }

            /// <summary>
            /// Passes the source object to ApplicationCommon.Apply with this instance as the
            /// target.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(params object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }
        #endregion Full Implementation


        public class DiplomaTypePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var list = new List<PickListItem>();

                // A null modifier means the search is run with no filter and no sorting.
                var objs = DiplomaType.App.Search(null);

                // The sorting by Order happens after the search returns, on the records in objs.
                if (objs == null || objs.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                else foreach (var obj in objs.OrderBy(x => x.Order)) list.Add(new PickListItem(Convert.ToString(obj.Title), Convert.ToString(obj.DiplomaTypeID)));
                return list;
            }

            public override Type OperatingOnType
            {
                get { return typeof(DiplomaType); }
                // Assignments are ignored; the type is fixed.
                set { }
            }

            public override Type FinderType
            {
                // Finder lookups open DiplomaTypeView.
                get { return typeof(Galsanex.Platform.Application.Views.DiplomaTypeView); }
            }
        }
		

	}
}
