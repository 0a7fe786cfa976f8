/*
 * Stores one medication record that links a health medication category to a health info record,
 * and can optionally say which health condition it was taken for. The attributes on each property
 * set the key, the default value for new records, length limits, picklists and display names. The
 * nested App class adds static lookups by each foreign key and factories that pre-fill that key.
 * It also adds computed person and file columns to the Full projection, and extends Update so that
 * a posted file becomes a verification document and the Verified date is cleared. Full carries
 * extra display fields, CascadingDelete runs before a delete, and the picklist lists records by
 * medication name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using System.Transactions;
using System.Data.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

using System.Linq.Expressions;

using SysObjLib = Galsanex.Platform.Application;


namespace Galsanex.Platform.Application
{
	[GenerateNiceView]
	/* Auto generated */ [DocumentsTrait ]
	/* Auto generated */ [CascadingDelete]
	
    public class HealthMedicationCategoryJoinHealthInfo : GalsanexPlatformObject<HealthMedicationCategoryJoinHealthInfo, Galsanex.Platform.Application.Data.tw_HealthMedicationCategoryJoinHealthInfo>
    {

		#region Properties ********************************

        /* Auto generated */    [PrimaryKey]
        /* Auto generated */    [NewValue(NewValue.SpecialValue.NewGuid)]
        /* Auto generated */    [IsRequired]
        /* Auto generated */    [NiceName("Health Medication Category Join Health Info")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    [DataField]
        /* Auto generated */    [DoNotEncode]
        /* Auto generated */			[Hidden()]
        /* Auto generated */            [Disabled()]
        
        public Guid HealthMedicationCategoryJoinHealthInfoID { get; set; }

        /* Auto generated */    [PicklistField(PicklistName = typeof(HealthMedicationCategory.HealthMedicationCategoryPickList), Mode = PicklistMode.Dropdown )]
        /* Auto generated */    [ForeignKey(typeof(HealthMedicationCategory), "Title", "HealthMedicationCategoryTitle", "Category" )]
        /* Auto generated */    [IsRequired]
        /* Auto generated */    [NiceName("Category")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    [DataField]
        /* Auto generated */    [DoNotEncode]
        
        public Guid HealthMedicationCategoryID { get; set; }

        /* Auto generated */    [PicklistField(PicklistName = typeof(HealthInfo.HealthInfoPickList), Mode = PicklistMode.Dropdown )]
        /* Auto generated */    [ForeignKey(typeof(HealthInfo), "HealthInsuranceCompany", "HealthInfoTitle", "Health Info" )]
        /* Auto generated */    [IsRequired]
        /* Auto generated */    [NiceName("Health Info")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    [DataField]
        /* Auto generated */    [DoNotEncode]
        
        public Guid HealthInfoID { get; set; }

        /* Auto generated */    [PicklistField(PicklistName = typeof(HealthConditionJoinHealthInfoForPersonPickList), Mode = PicklistMode.Dropdown )]
        /* Auto generated */    [ForeignKey(typeof(HealthConditionJoinHealthInfo), null, "HealthConditionJoinHealthInfoTitle", "Taken For" )]
        /* Auto generated */    [NiceName("Taken For")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    [DataField]
        /* Auto generated */    [DoNotEncode]
        
        public Guid? HealthConditionJoinHealthInfoID { get; set; }

        /* Auto generated */    [IsRequired]
        /* Auto generated */    [NiceName("Medication")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[Searchable()]
        /* Auto generated */		[StringLength(255)]
        /* Auto generated */		[NewValue("")]
        public String MedicationName { get; set; }
        
        /// <summary>
        /// Type takes its allowed values from HealthMedicationTypePickList; new records start it as
        /// an empty string, and it is capped at 50 characters.
        /// </summary>
        [Galsanex.Platform.Application.HealthMedicationTypePickList]
        /* Auto generated */    [IsRequired]
        /* Auto generated */    [NiceName("Type")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[Searchable()]
        /* Auto generated */		[StringLength(50)]
        /* Auto generated */		[NewValue("")]
        public String Type { get; set; }
        
        /// <summary>
        /// Form works like Type but uses HealthMedicationFormPickList and is not marked required.
        /// </summary>
        [Galsanex.Platform.Application.HealthMedicationFormPickList]
        /* Auto generated */    [NiceName("Form")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[Searchable()]
        /* Auto generated */		[StringLength(50)]
        /* Auto generated */		[NewValue("")]
        public String Form { get; set; }
        
        /// <summary>
        /// Verified holds a date as a string of up to 50 characters; App.Update sets it to null
        /// whenever a new verification file is uploaded.
        /// </summary>
        [ManagedDate]
        /* Auto generated */    [NiceName("Verified")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[Searchable()]
        /* Auto generated */		[StringLength(50)]
        /* Auto generated */		[NewValue("")]
        public String Verified { get; set; }
        
        /* Auto generated */    [NiceName("Instructions")]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[Searchable()]
        /* Auto generated */    	[IsTextArea]
        /* Auto generated */		[NewValue("")]
        public String Instructions { get; set; }
        
        /* Auto generated */    [NiceName("Frequency")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[Searchable()]
        /* Auto generated */		[StringLength(255)]
        /* Auto generated */		[NewValue("")]
        public String Frequency { get; set; }
        
        /* Auto generated */    [NiceName("Warnings")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[Searchable()]
        /* Auto generated */		[StringLength(255)]
        /* Auto generated */    	[IsTextArea]
        /* Auto generated */		[NewValue("")]
        public String Warnings { get; set; }
        
        /* Auto generated */    [NiceName("Side Effects")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[Searchable()]
        /* Auto generated */    	[IsTextArea]
        /* Auto generated */		[StringLength(255)]
        /* Auto generated */		[NewValue("")]
        public String SideEffects { get; set; }
        
        /// <summary>
        /// PrescribedDate is also a date kept as a string with the ManagedDate marker, starting
        /// empty on new records.
        /// </summary>
        [ManagedDate]
        /* Auto generated */    [NiceName("Prescribed Date")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[Searchable()]
        /* Auto generated */		[StringLength(50)]
        /* Auto generated */		[NewValue("")]
        public String PrescribedDate { get; set; }
        
        /// <summary>
        /// ExpirationDate follows the same string-date pattern as PrescribedDate.
        /// </summary>
        [ManagedDate]
        /* Auto generated */    [NiceName("Expiration Date")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[Searchable()]
        /* Auto generated */		[StringLength(50)]
        /* Auto generated */		[NewValue("")]
        public String ExpirationDate { get; set; }
        
        /// <summary>
        /// Displayed as Yes or No, and false on a new record.
        /// </summary>
        [Galsanex.Common.Admin.Views.BoolDisplayAttribute("Yes", "No", "unknown")]
        /* Auto generated */    [IsRequired]
        /* Auto generated */    [NiceName("Refrigerate")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[NewValue(false)]
        public Boolean Refridgerate { get; set; }
        
        /// <summary>
        /// Displayed through HTML span markup for Active and Inactive; new records default to true.
        /// </summary>
        [Galsanex.Common.Admin.Views.BoolDisplayAttribute("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        /* Auto generated */    [IsRequired]
        /* Auto generated */    [NiceName("Active")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    	[DataField]
        /* Auto generated */    	[DoNotEncode]
        /* Auto generated */		[NewValue(true)]
        public Boolean Active { get; set; }
        

        /* Auto generated */    [IsRequired]
        /* Auto generated */    [NiceName("Created")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    [DataField]
        /* Auto generated */    [DoNotEncode]
        /* Auto generated */			[Disabled()]
        /* Auto generated */		[NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        /* Auto generated */    [NiceName("Created By")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    [DataField]
        /* Auto generated */    [DoNotEncode]
        /* Auto generated */			[Disabled()]
        
        public Guid? CreatedBy { get; set; }

        /* Auto generated */    [IsRequired]
        /* Auto generated */    [NiceName("Modified")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    [DataField]
        /* Auto generated */    [DoNotEncode]
        /* Auto generated */			[Disabled()]
        /* Auto generated */		[NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        /* Auto generated */    [NiceName("Modified By")]
        /* Auto generated */    [Sortable ]
        /* Auto generated */    [DataField]
        /* Auto generated */    [DoNotEncode]
        /* Auto generated */			[Disabled()]
        
        public Guid? ModifiedBy { get; set; }

		#endregion ****************************************

        #region Constructors *******************************

        /// <summary>
        /// Full's default constructor chains through this one, and NewDataContext creates a
        /// throwaway instance with it.
        /// </summary>
        public HealthMedicationCategoryJoinHealthInfo()
            : base()
        { }

        /// <summary>
        /// Builds the entity from a data-layer row, leaving the mapping to the base class.
        /// </summary>
        public HealthMedicationCategoryJoinHealthInfo(tw_HealthMedicationCategoryJoinHealthInfo obj)
            : base(obj)
        { }

        #endregion

		/// <summary>
		/// Every context made here is a PlatformDataContext on this object's connection string,
		/// with a command timeout of 36000 seconds, which is ten hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			DataContext ctx = new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
			return ctx;
		}
        /// <summary>
        /// Datacontext that can be associated to live outside of the current transaction scope. If you use this, be sure to call Dispose() on the context
        /// </summary>
        /// <returns></returns>
        protected static PlatformDataContext NewDataContext
        {
            // Each read of this property opens a new context, so the caller owns it and must
            // dispose it.
            get
            {
                // The instance exists only to reach GetDataContext. The as-cast gives null only if
                // GetDataContext returns some other type, and the override above always returns a
                // PlatformDataContext.
                return new HealthMedicationCategoryJoinHealthInfo().GetDataContext() as PlatformDataContext;
            }
        }

		/// <summary>
		/// UploadManagedFileFor passes this id to DocumentJoin, so documents attached through it
		/// are tagged with this class's id.
		/// </summary>
		override public int GetSystemClassId()
		{
			return 7001;
		}
		
		/// <summary>
		/// The name is a fixed string, so renaming the class does not change it.
		/// </summary>
		public override string SecurableName { get { return "HealthMedicationCategoryJoinHealthInfo"; } }
		
	
        #region Custom Constants


        #endregion Custom Constants

		
		
	
		#region App ***********************************

		/// <summary>
		/// Static CRUD logic for this entity, its tw_ data row and the Full projection, keyed by
		/// Guid; the new modifier hides any inherited App member of the same name.
		/// </summary>
		public new class App : GalsanexCrudApplicationLogic<HealthMedicationCategoryJoinHealthInfo, tw_HealthMedicationCategoryJoinHealthInfo, Full, Guid, App>
		{
			/// <summary>
			/// Adds a column filter on HealthConditionJoinHealthInfoID, passing the Guid as a
			/// string with its type name, then runs the shared Search. A caller-supplied modifier
			/// receives the filter itself. This parameter has no default, unlike GetByHealthInfoID,
			/// but null is still accepted.
			/// </summary>
			public static PagedResult<Full> GetByHealthConditionJoinHealthInfoID( Guid HealthConditionJoinHealthInfoID, QueryModifier modifier )
			{
				if (modifier == null) modifier = new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("HealthConditionJoinHealthInfoID", "System.Guid", HealthConditionJoinHealthInfoID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Seeds New with a ParameterDictionary holding only HealthConditionJoinHealthInfoID;
			/// all other fields get their NewValue defaults.
			/// </summary>
			public static HealthMedicationCategoryJoinHealthInfo NewWithHealthConditionJoinHealthInfoID( Guid HealthConditionJoinHealthInfoID )
			{
                return New(new ParameterDictionary().AddTo("HealthConditionJoinHealthInfoID", HealthConditionJoinHealthInfoID));
			}

			/// <summary>
			/// Same filter-then-Search pattern on HealthInfoID; here the modifier may be omitted.
			/// </summary>
			public static PagedResult<Full> GetByHealthInfoID( Guid HealthInfoID, QueryModifier modifier = null )
			{
				if (modifier == null) modifier = new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("HealthInfoID", "System.Guid", HealthInfoID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Pre-fills HealthInfoID on a new record; NewWithPersonIntact builds on this.
			/// </summary>
			public static HealthMedicationCategoryJoinHealthInfo NewWithHealthInfoID( Guid HealthInfoID )
			{
                return New(new ParameterDictionary().AddTo("HealthInfoID", HealthInfoID));
			}

			/// <summary>
			/// Same filter-then-Search pattern on HealthMedicationCategoryID, with a required
			/// modifier argument that may be null.
			/// </summary>
			public static PagedResult<Full> GetByHealthMedicationCategoryID( Guid HealthMedicationCategoryID, QueryModifier modifier )
			{
				if (modifier == null) modifier = new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("HealthMedicationCategoryID", "System.Guid", HealthMedicationCategoryID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Pre-fills HealthMedicationCategoryID on a new record.
			/// </summary>
			public static HealthMedicationCategoryJoinHealthInfo NewWithHealthMedicationCategoryID( Guid HealthMedicationCategoryID )
			{
                return New(new ParameterDictionary().AddTo("HealthMedicationCategoryID", HealthMedicationCategoryID));
			}

			//------------------------------------------------------------------------
			override public Dictionary<string, Expression<Func<tw_HealthMedicationCategoryJoinHealthInfo, object>>> AdditionalSelections(DataContext Context)
			{
				// Each key names a Full property (PersonID, PersonTitle, HasFile), paired with an
				// expression over the tw_ row that computes it.
				var dic = new Dictionary<string, Expression<Func<tw_HealthMedicationCategoryJoinHealthInfo, object>>>();
                dic.Add("PersonID", x => x.tw_HealthInfo.PersonID);
				// Joins first and last name with one space, for example "Ann" and "Lee" give "Ann
				// Lee".
				dic.Add("PersonTitle", (x) => (x.tw_HealthInfo.tw_Person.Firstname + " " + x.tw_HealthInfo.tw_Person.Lastname));
				// True when at least one DocumentJoin row has this record's primary key as
				// ParentID and its document's type code is "Health Verification Documentation".
				// The lookup uses the Context passed in.
				dic.Add("HasFile", x => Context.GetTable<tw_DocumentJoin>().Where(dj => dj.ParentID == x.HealthMedicationCategoryJoinHealthInfoID).Where(dj => dj.tw_Document.tw_DocumentType.Code == "Health Verification Documentation").Count() > 0);
			    return dic;	
			}

            /// <summary>
            /// Wraps a new record pre-filled with HealthInfoID in a Full, then copies PersonTitle
            /// from the HealthInfo's full record so the person's name is present before saving.
            /// </summary>
            public static Full NewWithPersonIntact(Guid HealthInfoID)
			{
				var full = new Full(NewWithHealthInfoID(HealthInfoID));
				var healthInfo = HealthInfo.App.GetFull(HealthInfoID);
				full.PersonTitle = healthInfo.PersonTitle;
				return full;
			}

			
            /// <summary>
            /// Hides the inherited static Update. The base call is written with its full generic
            /// type name so that it reaches the inherited method rather than this one.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
				var result = GalsanexCrudApplicationLogic<HealthMedicationCategoryJoinHealthInfo, tw_HealthMedicationCategoryJoinHealthInfo, Full, Guid, App>.Update(PrimaryKeyID, Changes);
				
                // The file comes from the same Changes dictionary as the field values.
                var PostedFile = Changes.GetPostedFile();
                if (PostedFile != null)
                {
                    // The upload's results are merged into the update's results with +=. The
                    // upload is attempted whenever a file is present, even if the base update
                    // reported failures.
                    result += UploadManagedFileFor(PrimaryKeyID, PostedFile);
                    // Verified is cleared only when the merged update and upload results are all
                    // successful.
                    if (result.WasSuccessful)
                    {
						// Reloads the saved record and saves it through the object overload of
						// Update; the outcome of that second save is not added to result.
						var obj = Get(PrimaryKeyID);
                        obj.Verified = null;
                        Update( obj );
                    }
                }
				return result;
            }
			
			/// <summary>
			/// Attaches the posted file under the name "Verification Document", using the document
			/// type from HealthConditionJoinHealthInfo.App and this class's system class id. Update
			/// passes this record's own primary key as the first argument.
			/// </summary>
			public static ValidationResultCollection UploadManagedFileFor(Guid HealthConditionJoinHealthInfoID, HttpPostedFile PostedFile)
            {
				var documentType = HealthConditionJoinHealthInfo.App.GetHealthInfoDocumentType();
                var FileName = "Verification Document";
                return DocumentJoin.App.ReconcileSingle(HealthConditionJoinHealthInfoID, new HealthMedicationCategoryJoinHealthInfo().GetSystemClassId(), documentType.DocumentTypeID, PostedFile, FileName);
            }
        }
		#endregion

        #region Cascading Deletes
        // Add a class which inherits from Galsanex.Common.Lib.Application.CascadingDelete to contian logic to run on a cascading delete event
        #region SystemFilters

        public class SystemFilters
        {
        }

        #endregion

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, DataContext ctx)
			{
				// Starts as success. Any object that is not of this type is returned unchanged
				// without opening a transaction.
				var vrc = ValidationResultCollection.Success;
				var obj = to_delete as HealthMedicationCategoryJoinHealthInfo;
				if (obj == null) return vrc;

				// The checks run inside a read-committed transaction created by TransactionHelper.
				using (var txn = TransactionHelper.NewReadCommitted())
				{

					var WarningMessage = "";

					// A caution result asking the user to confirm is added only when
					// WarningMessage is non-empty and nothing has failed so far.
					if (!string.IsNullOrEmpty(WarningMessage) && vrc.WasSuccessful) vrc.AddResult(new ValidationResult()
					{
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Caution,
						Message = "Are you sure you want to delete this record?<br/><br/>" + WarningMessage
					});

					// The transaction is completed only on success; otherwise disposing it at the
					// end of the using block rolls it back.
					if (vrc.WasSuccessful) 
						txn.Complete();

					return vrc;
				}
			}
		}

        #endregion Cascading Deletes
		
		#region Full ***********************************

		/// <summary>
		/// Serialises under its own XML type name and namespace, separate from the base entity.
		/// </summary>
		[XmlType("HealthMedicationCategoryJoinHealthInfoFull", Namespace = "https://www.schemas.example/schemas/HealthMedicationCategoryJoinHealthInfoFull")]
		public class Full : HealthMedicationCategoryJoinHealthInfo, IExtend<HealthMedicationCategoryJoinHealthInfo, Full>
		{
			/// <summary>
			/// The implicit base constructor sets the defaults for new records.
			/// </summary>
			public Full()
				: base()
			{
				// base calls all defaults
			}
			/// <summary>
			/// Both of these constructors still run the base parameterless constructor first, then
			/// let ApplicationCommon.Apply fill in values from the given object or argument array.
			/// NewWithPersonIntact uses the object form to lift a plain entity into a Full.
			/// </summary>
			public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			/// <summary>
			/// The names of these three title fields match the names given in the ForeignKey
			/// attributes on the matching ID properties.
			/// </summary>
			[DataField]
			[NiceName("Health Condition Join Health Info")]
			public String HealthConditionJoinHealthInfoTitle { get; set; }

			/// <summary>
			/// Title of the linked HealthInfo record.
			/// </summary>
			[DataField]
			[NiceName("Health Info")]
			public String HealthInfoTitle { get; set; }

			/// <summary>
			/// Title of the linked HealthMedicationCategory record.
			/// </summary>
			[DataField]
			[NiceName("Health Medication Category")]
			public String HealthMedicationCategoryTitle { get; set; }

			/// <summary>
			/// PersonID, PersonTitle and HasFile share names with the AdditionalSelections keys;
			/// only PersonID among them is marked DataField.
			/// </summary>
			[DataField]
			public Guid? PersonID{ get; set; }
			/// <summary>
			/// NewWithPersonIntact sets PersonTitle directly from the HealthInfo record.
			/// </summary>
			public String PersonTitle { get; set; }
            public bool HasFile { get; set; }
			/// <summary>
			/// Details and DetailInfoDisplay are not set anywhere in this class.
			/// </summary>
			public List<PickListItem> Details { get; set; }
			public String DetailInfoDisplay { get; set; }
		}
		#endregion ***********************************

        #region Query Modifiers

        #endregion

        #region Picklist ********************************

        /// <summary>
        /// Builds dropdown items for these records: each item shows the medication name and carries
        /// the primary key as a string.
        /// </summary>
        public class HealthMedicationCategoryJoinHealthInfoPickList : PickList
        {
		    public override List<PickListItem> GetItems(object key)
		    {
                var items = new List<PickListItem>();
                // Results are sorted by MedicationName by default.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "MedicationName");
                PagedResult<Full> results = null;
                var validate_ok = true;

                // A key that is not a ParameterDictionary is replaced with an empty one, so param
                // is never null after this line.
                var param = key as ParameterDictionary ?? new ParameterDictionary();

                if (param != null)
                {
                }
                
                // When the key holds a non-null HealthMedicationCategoryJoinHealthInfoID, the
                // search is narrowed to that ID.
                if (param != null && param.ContainsKey("HealthMedicationCategoryJoinHealthInfoID"))
                {
                    var Key = param["HealthMedicationCategoryJoinHealthInfoID"];
                    if (Key != null)
                    modifier.AddSearch("HealthMedicationCategoryJoinHealthInfoID", Key.ToString());
                }
                
                // The search goes through the base CRUD logic with this class's App as the logic
                // type.
                if (validate_ok)
					results = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<HealthMedicationCategoryJoinHealthInfo, tw_HealthMedicationCategoryJoinHealthInfo, HealthMedicationCategoryJoinHealthInfo.Full, HealthMedicationCategoryJoinHealthInfo.App>.Search(modifier);

                    // With no results, the list holds a single "None to display" item with a null
                    // value, so callers always get at least one item.
                    if (results == null || results.TotalRecords == 0)
                    { 
                        items.Add(new PickListItem("None to display", null));
                        return items; 
                    }
                    // Each value is the record's ID as a string, for example a Guid converted with
                    // Convert.ToString.
                    foreach (HealthMedicationCategoryJoinHealthInfo.Full obj in results)
                        items.Add(new PickListItem(Convert.ToString(obj.MedicationName), Convert.ToString(obj.HealthMedicationCategoryJoinHealthInfoID)));

				    return items;
            }
            /// <summary>
            /// The setter ignores any value, so OperatingOnType always reports this entity type.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(HealthMedicationCategoryJoinHealthInfo); } set { } }
            /// <summary>
            /// Points the picklist's finder at the generated view for this entity.
            /// </summary>
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.HealthMedicationCategoryJoinHealthInfoView); } }

        }
        #endregion
    }
}
