/*
 * Defines the record that links a person to a department under an application role type. It
 * carries attribute-driven field metadata, a nested App class for filtered searches and pre-filled
 * new records, a delete hook, a Full subclass that adds the titles of the three referenced
 * records, and a picklist of these records. Every GetBy helper in App adds one column filter and
 * calls the inherited Search, and every NewWith helper seeds the inherited New. The delete hook
 * works inside a read-committed transaction scope and completes it only while the validation
 * result stays successful.
 */
using System;
using System.Collections.Generic;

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
	/// The default trait is configured with PersonID as its per-property name, next to the Default
	/// flag declared below; CascadingDelete is the attribute form of the nested class of that name.
	/// </summary>
	[HasDefaultTrait(DefaultPerPropertyName = "PersonID")]
	
	[CascadingDelete]
	
	 public class DepartmentJoinPerson : GalsanexPlatformObject<DepartmentJoinPerson, tw_DepartmentJoinPerson>
	 {
	       #region Field Defintions
       /// <summary>
       /// The key gets a fresh Guid when a new record is made and is marked Hidden and Disabled.
       /// </summary>
       [PrimaryKey]
	   [NewValue(SpecialValue.NewGuid)]
       [IsRequired]
	   [NiceName("Department Join Person")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
	   [Hidden]
       	[Disabled]
       public Guid DepartmentJoinPersonID
       {
          get;set;
       }
       
       /// <summary>
       /// Departments come from DepartmentPickList in list mode; the foreign key names Title and
       /// DepartmentTitle, and DepartmentTitle is the matching property on Full.
       /// </summary>
       [PicklistField(PicklistName=typeof(Department.DepartmentPickList), Mode=PicklistMode.List)]
	   [ForeignKey(typeof(Platform.Application.Department), "Title", "DepartmentTitle", "Department")]
       [IsRequired]
	   [NiceName("Department")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       public Guid DepartmentID
       {
          get;set;
       }
       
       /// <summary>
       /// The person is picked through a finder over PersonView.NiceView with AllowNew off, and
       /// PersonTitle (also on Full) is the display property; unlike the other keys, no source
       /// title column is given to the foreign key.
       /// </summary>
       [PicklistField(TurnOffTypeAhead = true,PicklistName=typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(Galsanex.Platform.Application.Views.PersonView.NiceView), AllowNew = false, Mode=PicklistMode.TypeAhead, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
	   [ForeignKey(typeof(Platform.Application.Person), null, "PersonTitle", "Person")]
       [IsRequired]
	   [NiceName("Person")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       public Guid PersonID
       {
          get;set;
       }
       
       /// <summary>
       /// Role types are offered by DonorApplicationRoleTypePicklist; NewWithAppRole overwrites
       /// this key after creation.
       /// </summary>
       [PicklistField(PicklistName = typeof(DonorApplicationRoleTypePicklist), Mode = PicklistMode.List)]
	   [ForeignKey(typeof(Platform.Application.ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
       [IsRequired]
	   [NiceName("Application Role Type")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       public Guid ApplicationRoleTypeID
       {
          get;set;
       }
       /// <summary>
       /// New records start with Default set to false.
       /// </summary>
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
       /// The display strings are HTML spans with the tw-active and tw-inactive classes, and new
       /// records start active.
       /// </summary>
       [NiceName("Active")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       [BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown")]
       [NewValue(true)]
       public bool Active
       {
          get;set;
       }
       /// <summary>
       /// Created and Modified are set to the current time on new records and are marked Disabled.
       /// </summary>
       [IsRequired]
       [NiceName("Created")]
	   [Sortable]
       [DataField]
       [DoNotEncode]
       [Disabled]
       [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
       [NewValue(SpecialValue.Now)]
       public DateTime Created
       {
          get;set;
       }
       /// <summary>
       /// Nothing in this class assigns CreatedBy or ModifiedBy, and both may be null.
       /// </summary>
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
       [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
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
		
		/// <summary>
		/// NewDataContext relies on this constructor to build a throwaway instance.
		/// </summary>
		public DepartmentJoinPerson()
        {
        }

        /// <summary>
        /// Builds the entity from a tw_DepartmentJoinPerson data row through the base constructor.
        /// </summary>
        public DepartmentJoinPerson(tw_DepartmentJoinPerson obj)
            : base(obj)
        {
        }

        #endregion Conversions

        #region Context Stuff

        /// <summary>
        /// Each call builds a new PlatformDataContext on the inherited connection string, so no
        /// context is shared between calls; CommandTimeout is in seconds, so 36000 allows ten hours
        /// per command.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }

        /// <summary>
        /// GetDataContext is an instance member, so static code reaches it through a new, otherwise
        /// unused instance.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return (new DepartmentJoinPerson()).GetDataContext() as PlatformDataContext; } }

        #endregion Context Stuff

	#region  MultiClass Support
        /// <summary>
        /// Always throws, so any caller that needs a system class id for this type fails.
        /// </summary>
        public override int GetSystemClassId()
        {
			throw new Exception("The type DepartmentJoinPerson does not have its SystemClassId set!");
       
        }
        #endregion MultiClass Support
        

	    #region Securable Support
        /// <summary>
        /// Fixed name under which this type is addressed by securable checks.
        /// </summary>
        public override String SecurableName
        {
            get
            {
				return "DepartmentJoinPerson";                
            }
        }

        #endregion Securable Support

        #region Application Logic
        /// <summary>
        /// Binds the inherited CRUD logic to the entity, its data row, the Full view and a Guid
        /// key, so Search yields pages of Full.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<
				DepartmentJoinPerson,
				Data.tw_DepartmentJoinPerson,
				DepartmentJoinPerson.Full,
				Guid,
				DepartmentJoinPerson.App
			>
        {
            
            /// <summary>
            /// A caller-supplied modifier gets the filter added in place; null starts a new one.
            /// The Guid is passed as its string form, typed as System.Guid.
            /// </summary>
            public static PagedResult<Full> GetByDepartmentID(Guid DepartmentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("DepartmentID", "System.Guid", DepartmentID.ToString()));
            	return Search(modifier);
			}

			/// <summary>
			/// The department id goes in through a ParameterDictionary, so New applies it along
			/// with the other new values.
			/// </summary>
			public static DepartmentJoinPerson NewWithDepartmentID(Guid DepartmentID)
			{
				return New(new ParameterDictionary().AddTo("DepartmentID", DepartmentID));
			}
            
            /// <summary>
            /// Same pattern as GetByDepartmentID, filtering on the role type column.
            /// </summary>
            public static PagedResult<Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));
            	return Search(modifier);
			}

			public static DepartmentJoinPerson NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
			{
				return New(new ParameterDictionary().AddTo("ApplicationRoleTypeID", ApplicationRoleTypeID));
			}
            
            /// <summary>
            /// Same pattern, filtering on PersonID, so one person's department links come back as a
            /// page.
            /// </summary>
            public static PagedResult<Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));
            	return Search(modifier);
			}

			public static DepartmentJoinPerson NewWithPersonID(Guid PersonID)
			{
				return New(new ParameterDictionary().AddTo("PersonID", PersonID));
			}
        
            /// <summary>
            /// Any ApplicationRoleTypeID passed in Additionals is replaced after New by the id
            /// GetOrCreateDefaultFor returns for DEPARTMENTMEMBER and Full Time.
            /// </summary>
            public static DepartmentJoinPerson NewWithAppRole(ParameterDictionary Additionals)
            {
                var obj = New(Additionals);
                obj.ApplicationRoleTypeID = Platform.Application.ApplicationRoleType.App.GetOrCreateDefaultFor("DEPARTMENTMEMBER", "Full Time");
                return obj;
            }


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
			/// Objects of another type return success at once, without opening a transaction; for
			/// this type no dependent records are queried before the scope is completed.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var src = ValidationResultCollection.Success;

				var obj = to_delete as DepartmentJoinPerson;
				if (obj == null) return src;
				
				// If the result holds an error, Complete is skipped and the scope is disposed
				// uncompleted.
				using (var tx_scope = TransactionHelper.NewReadCommitted())
				{
					
						var description = "";

						// The confirmation message is added only when a description is present and
						// no error has been recorded yet.
						if (!string.IsNullOrEmpty(description) && src.WasSuccessful)
							src.AddResult(new ValidationResult()
							{
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Info,
								Message = "Are you sure you want to delete this record?<br/><br/>" + description,
							});
					
					if (src.WasSuccessful)
						tx_scope.Complete();

					return src;
				}
			}
		}
		#endregion Cascading Deletes




        #region Full Implementation

        /// <summary>
        /// Full is serialized to XML under its own type name and namespace.
        /// </summary>
        [XmlType("DepartmentJoinPersonFull", Namespace = "https://schemas.example/schemas/DepartmentJoinPersonFull")]
        public class Full : DepartmentJoinPerson,
			Galsanex.Common.Lib.Application.IExtend<DepartmentJoinPerson, Full>
		{
			#region Derived Field Defintions
			/// <summary>
			/// These titles match the names given in the ForeignKey attributes above, so search
			/// results can carry names next to the Guids.
			/// </summary>
			[DataField]
			[NiceName("Department")]
			public string DepartmentTitle
			{
				get; set;
			}
			[DataField]
			[NiceName("Application Role Type")]
			public string ApplicationRoleTypeTitle
			{
				get; set;
			}
			[DataField]
			[NiceName("Person")]
			public string PersonTitle
			{
				get; set;
			}
		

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

            /// <summary>
            /// Same as the single-object constructor, but with every argument handed to Apply.
            /// </summary>
            public Full(params object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }
        #endregion Full Implementation


        public class DepartmentJoinPersonPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var list = new List<PickListItem>();

                // Results are sorted by DepartmentJoinPersonID unless other sorting is set.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "DepartmentJoinPersonID");

				bool hasCorrectInput = true;

                PagedResult<Full> objs = null;

                // A key that is not a ParameterDictionary becomes an empty one, so the search runs
                // with no filter.
                ParameterDictionary rawPD = key as ParameterDictionary ?? new ParameterDictionary();


                // Only a DepartmentJoinPersonID entry narrows the search, and a null value under
                // that key is ignored.
                if (rawPD != null && rawPD.ContainsKey("DepartmentJoinPersonID"))
                {
                    var val = rawPD["DepartmentJoinPersonID"];
                    if (val != null) modifier.AddSearch("DepartmentJoinPersonID",val.ToString());
                }
				
				
				

                if (hasCorrectInput) objs = DepartmentJoinPerson.App.Search(modifier);

                // With no results, the list holds the single item "None to display" with a null
                // value.
                if (objs == null || objs.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                else foreach (var obj in objs) list.Add(new PickListItem(Convert.ToString(obj.DepartmentJoinPersonID), Convert.ToString(obj.DepartmentJoinPersonID)));
                // Each item uses the record id string as both its text and its value.
                return list;
            }

            public override Type OperatingOnType
            {
                get { return typeof(DepartmentJoinPerson); }
                // Assignments are ignored; the type is fixed.
                set { }
            }

            public override Type FinderType
            {
                // Finder lookups open DepartmentJoinPersonView.
                get { return typeof(Galsanex.Platform.Application.Views.DepartmentJoinPersonView); }
            }
        }
		
		
		
		
	}
}
