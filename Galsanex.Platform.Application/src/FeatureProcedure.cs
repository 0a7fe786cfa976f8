/*
 * Defines the feature-procedure record, a data-bound object tied to a parent feature through
 * FeatureID and mapped onto the tw_FeatureProcedure data class; field behaviour is declared with
 * attributes that the base framework reads. Every connection and DataContext built here uses the
 * features connection string supplied by Feature.App. The nested App class adds two things to the
 * generic CRUD logic: a search by parent feature, and creation of a new record with FeatureID
 * already set. CascadingDelete runs before a delete inside a read-committed transaction, Full adds
 * the parent's title and a file list, and the picklist turns a title-sorted search into items.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Transactions;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using SpecialValue = Galsanex.Common.Lib.Application.NewValue.SpecialValue;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// FeatureID is the property handed to the ordered trait, and one server name is listed for
	/// multipoint updates.
	/// </summary>
	[OrderedTrait("FeatureID")]
	[MultipointUpdates(new string[] { "Galsanex.OtherFeaturesServer" })]
	[CascadingDelete]
	public class FeatureProcedure
		: GalsanexPlatformObject<FeatureProcedure, Data.tw_FeatureProcedure>
	{

		#region Model Properties

        [PrimaryKey, NewValue(SpecialValue.NewGuid), IsRequired, NiceName("Feature Procedure"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
		public System.Guid FeatureProcedureID { get; set; }

        // ForeignKey names Feature, its Title column and FeatureTitle, the property declared on
        // Full below, while the picklist attribute points editors at Feature.FeaturePickList.
        [IsRequired, NiceName("Feature"), Sortable, DataField, DoNotEncode, ForeignKey(typeof(Feature), "Title", "FeatureTitle", "Feature"), PicklistField(PicklistName = typeof(Feature.FeaturePickList), Mode = PicklistMode.AnEditorIsRequirement)]
		public System.Guid FeatureID { get; set; }

		[IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
		public System.String Title { get; set; }

        [NiceName("Html"), DataField, DoNotEncode, Searchable, IsHtmlEditor(Height = 400)]
		public System.String Html { get; set; }

        // Labelled for users as the Vimeo Code even though the property is named Href.
        [NiceName("Vimeo Code"), Sortable, DataField, DoNotEncode, Searchable]
		public System.String Href { get; set; }

        [IsRequired, NiceName("Show On Help Site"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
		public System.Boolean ShowOnHelpSite { get; set; }

		// Carries no NewValue attribute, so a new instance holds the Int32 default of 0 unless a
		// value is set.
		[IsRequired, NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
		public System.Int32 Order { get; set; }

		// Created and Modified both take SpecialValue.Now as their new value and are disabled for
		// editing.
		[IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeAccurate), NewValue(SpecialValue.Now)]
		public System.DateTime Created { get; set; }

		[NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
		public System.Nullable<System.Guid> CreatedBy { get; set; }

		[IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeAccurate), NewValue(SpecialValue.Now)]
		public System.DateTime Modified { get; set; }

		[NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
		public System.Nullable<System.Guid> ModifiedBy { get; set; }

        #endregion

        #region constructors

        // The parameterless constructor is what NewDataContext and Full rely on to create bare
        // instances.
        public FeatureProcedure() { }

		#endregion

        #region Generated for {4cf5306f-aa25-4a51-9dd3-f1158f547a21}

        #region constructors

        // Builds the object from an existing tw_FeatureProcedure row by passing it to the base
        // class.
        public FeatureProcedure(Galsanex.Platform.Application.Data.tw_FeatureProcedure obj) : base(obj) { }

        #endregion

        #region protected helper methods

        /// <summary>
        /// Gets the Connection String for this object.
        /// </summary>
        /// <returns>System.String</returns>
        public override string GetConnectionString()
        {
			// Procedures use the same database as features because the connection string comes
			// from Feature.App.
			return Feature.App.GetFeaturesConnectionString();	

		}
		
        // Each call creates a new context, and LINQ to SQL reads CommandTimeout in seconds, so
        // 36000 allows a command to run for ten hours.
        public override DataContext GetDataContext() { return new Data.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 }; }

		/// <summary>
		/// Gets a new DataContext for the current type of object
		/// </summary>
        protected static PlatformDataContext NewDataContext { get { return new FeatureProcedure().GetDataContext() as PlatformDataContext; } }
		
        #endregion

        #region SystemClassID
        /// <summary>
        /// Gets the type's SystemClassId, as defined in tw_SystemClass 
        /// </summary>
        /// <returns>System.$Int32</returns>
        public override int GetSystemClassId()
        {
            // No class id is assigned to this type, so every caller that asks for one gets an
            // exception.
            throw new Exception("The type FeatureProcedure does not have its SystemClassId set!");
        }
        #endregion

        #region SecurableName
        /// <summary>
        /// Gets the type's display name.  This name will show up in the editor of ACLs as the value to secure.  For example "Wizards."
        /// </summary>
        public override string SecurableName
        {
            get { return "FeatureProcedure"; }
        }
        #endregion
	    #endregion

		#region Apps
		
		// Generic CRUD logic keyed by Guid that returns Full objects; the final type argument is
		// App itself.
		public class App : GalsanexCrudApplicationLogic<FeatureProcedure, Data.tw_FeatureProcedure, Full, System.Guid, App>
		{
			/// <summary>
			/// A modifier passed in is changed in place: calling this twice with the same modifier
			/// and two different IDs leaves two FeatureID filters on it.
			/// </summary>
			public static PagedResult<Full> GetByFeatureID(System.Guid FeatureID, QueryModifier modifier = null)
			{
				// With a null modifier a fresh one is created, so the search is filtered only by
				// FeatureID.
				modifier = modifier ?? new QueryModifier();
				// The Guid is handed to the filter as a string, with its type name given as
				// System.Guid.
				modifier.AddColumnFilter(new ColumnFilter("FeatureID", "System.Guid", FeatureID.ToString()));
				return App.Search(modifier);
			}
            public static FeatureProcedure NewWithFeatureID(System.Guid FeatureID)
            {
                // The parameter key "FeatureID" has to match the property name for App.New to set
                // it.
                FeatureProcedure instance = App.New(new ParameterDictionary().AddTo("FeatureID", FeatureID));

                return instance;
            }
		}
		
		#endregion
		
		#region Cascading Delete
		
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection validation = ValidationResultCollection.Success;
				// An object that is not a FeatureProcedure falls through and returns the unchanged
				// success result.
				FeatureProcedure instance = to_delete as FeatureProcedure;
				if (instance == null) return validation;
                using (TransactionScope trans = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    // Nothing in this method appends to message, so it stays empty and the
                    // confirmation result below is not added.
                    string message = "";
							
                    if (!string.IsNullOrEmpty(message) && validation.WasSuccessful)
                        validation.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + message });


                    // When the scope is disposed without Complete, the transaction is rolled back.
                    if (validation.WasSuccessful) //Only complete this transaction if there are no exceptions thrown and everything was completed.
                        trans.Complete();
                    return validation;
                }
            }
		}
		
		#endregion
		
		#region Model Classes
		
		#region FeatureProcedure.Full
		// XmlType sets the serialized element name to FeatureProcedureFull.
		[XmlType("FeatureProcedureFull", Namespace = "https://www.vendor.example/schemas/FeatureProcedureFull")]
        public class Full : FeatureProcedure, IExtend<FeatureProcedure, Full>
        {
			public Full() { }
			
            /// <summary>
            /// Fills this instance from obj through ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }

            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            #region Freindly Name properties: FeatureTitle

            /// <summary>
            /// The name matches the third ForeignKey argument on FeatureID, which names the
            /// property holding the parent's title.
            /// </summary>
            [DataField, NiceName("Feature")]
            public string FeatureTitle { get; set; }
            #endregion
			
			#region Child Collections: Files

            /// <summary>
            /// Has no DataField attribute and is not filled anywhere in this class.
            /// </summary>
            public List<FeatureContentFile.Full> Files { get; set; }
            #endregion
        }

		#endregion

         #region SystemFilters



        /// <summary>
        /// System defined filters for use within other queries as necessary.
        /// </summary>
        public class SystemFilters
        {

        }
        #endregion

        #endregion
		
		
		
		#region Custom PickList classes

        public class FeatureProcedurePickList : PickList
        {
			
			
			/// <summary>
			/// The setter discards any value, so the operating type is always FeatureProcedure.
			/// </summary>
			public override Type OperatingOnType { get { return typeof(FeatureProcedure); } set { } }
            public override Type FinderType { get { return typeof(FeatureProcedureView); } }
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();

                // Passing null means this method starts its own modifier, with Title as the
                // default sort.
                QueryModifier _query = QueryModifier.EnsureDefaultSorting(null, "Title");

                // A key that is not a ParameterDictionary, including null, is treated as an empty
                // one and adds no search.
                ParameterDictionary parameters = key as ParameterDictionary ?? new ParameterDictionary();

                // A search is added only if the key "FeatureProducedureID" exists and its value is
                // non-null, using that value's ToString.
                if (parameters.ContainsKey("FeatureProducedureID"))
                {
                    object value = parameters["FeatureProducedureID"];
                    if (value != null) _query.AddSearch("FeatureProducedureID", value.ToString());
                }

                var results = App.Search(_query);

                // When nothing comes back, the list holds one "None to display" item with no
                // value; for two matches it holds two items, each with the title as text and the
                // ID as a Guid string value.
                if (results == null || results.TotalRecords == 0) return new List<PickListItem>() { new PickListItem("None to display") };
                else foreach (FeatureProcedure procedure in results) items.Add(new PickListItem(Convert.ToString(procedure.Title), Convert.ToString(procedure.FeatureProcedureID)));

                return items;
            }
			
        }
		#endregion
    }
}
