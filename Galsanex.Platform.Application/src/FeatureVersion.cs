/*
 * Defines the feature-version record mapped onto tw_FeatureVersion, using the same features
 * connection string as Feature.App. Its App class is the generic CRUD logic with no extra members.
 * A delete first passes through the CascadingDelete hook, which looks up features with
 * Feature.App.GetByFeatureVersionID. If the delete is not confirmed, the hook counts those
 * features into a confirmation prompt; if it is confirmed, it deletes each one. All of this runs
 * in a read-committed transaction that commits only when every step succeeds. The picklist lists
 * versions with the latest milestone first.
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
	/// HasDefaultTrait goes with the Default flag below, which is false for new instances.
	/// </summary>
	[HasDefaultTrait]
	[MultipointUpdates(new string[] { "Galsanex.OtherFeaturesServer" })]
	[CascadingDelete]
	public class FeatureVersion
		: GalsanexPlatformObject<FeatureVersion, Data.tw_FeatureVersion>
	{

		#region Model Properties

        [PrimaryKey, NewValue(SpecialValue.NewGuid), IsRequired, NiceName("Feature Version"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
		public System.Guid FeatureVersionID { get; set; }

		[IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
		public System.String Title { get; set; }

        [NiceName("Description"), DataField, DoNotEncode, Searchable, IsTextArea]
        public System.String Description { get; set; }

        // The value is stored as a string but carries a datetime display and the ManagedDate
        // attribute, and the picklist sorts on it.
        [IsRequired, NiceName("Milestone Date"), Sortable, DataField, DoNotEncode, ManagedDate, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeAccurate), Searchable]
        public System.String MilestoneDate { get; set; }

        [NiceName("Default"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
		public System.Boolean Default { get; set; }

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

        public FeatureVersion() { }

		#endregion

        #region Generated for {88155868-327D-4e6c-9E7F-F9A5541B4C51}

        #region constructors

        // Builds the object from an existing tw_FeatureVersion row by passing it to the base
        // class.
        public FeatureVersion(Galsanex.Platform.Application.Data.tw_FeatureVersion obj) : base(obj) { }

        #endregion

        #region protected helper methods

        /// <summary>
        /// Gets the Connection String for this object.
        /// </summary>
        /// <returns>System.String</returns>
        public override string GetConnectionString()
        {
            // Versions live in the features database because the connection string comes from
            // Feature.App.
            return Feature.App.GetFeaturesConnectionString();
        }
		
        // CommandTimeout is measured in seconds, so each new context lets a command run for ten
        // hours.
        public override DataContext GetDataContext() { return new Data.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 }; }

		/// <summary>
		/// Gets a new DataContext for the current type of object
		/// </summary>
        protected static PlatformDataContext NewDataContext { get { return new FeatureVersion().GetDataContext() as PlatformDataContext; } }
		
        #endregion

        #region SystemClassID
        /// <summary>
        /// Gets the type's SystemClassId, as defined in tw_SystemClass 
        /// </summary>
        /// <returns>System.$Int32</returns>
        public override int GetSystemClassId()
        {
            // No class id is assigned to FeatureVersion, so every call to this method throws.
            throw new Exception("The type FeatureVersion does not have its SystemClassId set!");
        }
        #endregion

        #region SecurableName
        /// <summary>
        /// Gets the type's display name.  This name will show up in the editor of ACLs as the value to secure.  For example "Wizards."
        /// </summary>
        public override string SecurableName
        {
            get { return "FeatureVersion"; }
        }
        #endregion
	    #endregion

		#region Apps
		
		// Everything here, including Search, Get and Delete, comes from the generic base with Full
		// as the result type and Guid as the key.
		public class App : 
        GalsanexCrudApplicationLogic<FeatureVersion, Data.tw_FeatureVersion, Full, System.Guid, App>
		{
		}
		
		#endregion
		
		#region Cascading Delete
		
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection validation = ValidationResultCollection.Success;
				// Anything other than a FeatureVersion goes back with the success result
				// untouched.
				FeatureVersion instance = to_delete as FeatureVersion;
				if (instance == null) return validation;
                // The feature lookup, and any deletes, all happen inside this read-committed
                // scope.
                using (TransactionScope trans = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string message = "";

                    // Holds the number of dependent features reported in the unconfirmed prompt.
                    int total = 0;

						//**********************************************
						// Dependent Entity: Feature
						var results_Feature = Feature.App.GetByFeatureVersionID(instance.FeatureVersionID, null);
						
						// A null result or a count of zero skips both the deleting and the prompt.
						if (results_Feature != null && results_Feature.TotalRecords > 0)
						{
							// After the user confirms, every feature found is deleted; before
							// that, they are only counted.
							if (Confirmed)
							{
								foreach (var child_instance in results_Feature)
								{
									// Each child delete is given true for confirmation, and its
									// validation results are merged into this one with +=, so a
									// single failure makes the whole result unsuccessful.
									validation += Feature.App.Delete(child_instance.FeatureID, true);
								}
							}
							else
							{
								// TotalRecords is nullable and null becomes 0; with 3 features the
								// message becomes "<b>3</b> Features will also be deleted.<br/>",
								// which is then wrapped in the Confirm prompt.
								total = results_Feature.TotalRecords.GetValueOrDefault();
								if (total > 0) message += string.Format("<b>{0}</b> Features will also be deleted.<br/>", total);
							}
						}
						//**********************************************

					
                    if (!string.IsNullOrEmpty(message) && validation.WasSuccessful)
                        validation.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + message });


                    // Without Complete, disposing the scope rolls back all work that enlisted in
                    // this transaction, including child deletes that joined it.
                    if (validation.WasSuccessful) //Only complete this transaction if there are no exceptions thrown and everything was completed.
                        trans.Complete();
                    return validation;
                }
            }
		}
		
		#endregion
		
		#region Model Classes
		
		#region FeatureVersion.Full
		// XmlType sets the serialized element name to FeatureVersionFull.
		[XmlType("FeatureVersionFull", Namespace = "https://www.vendor.example/schemas/FeatureVersionFull")]
        public class Full : FeatureVersion, IExtend<FeatureVersion, Full>
        {
			public Full() { }
			
            /// <summary>
            /// Fills this instance from obj through ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }

            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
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

        public class FeatureVersionPickList : PickList
        {


            /// <summary>
            /// The setter discards any value, so the operating type is always FeatureVersion.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(FeatureVersion); } set { } }
            public override Type FinderType { get { return typeof(FeatureVersionView); } }
            /// <summary>
            /// The key is never read, so every call runs the same search.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();

                QueryModifier _query = new QueryModifier();

                // Sorting is descending, so the newest milestone comes first in the list.
                _query.AddSort(new SortBy { PropertyName = "MilestoneDate", Direction = SortDirection.Descending });

                var results = App.Search(_query);

                // An empty or null result turns into one "None to display" item; otherwise each
                // version becomes an item whose text is its title and whose value is its ID.
                if (results == null || results.TotalRecords == 0) return new List<PickListItem>() { new PickListItem("None to display") };
                else foreach (FeatureVersion version in results) items.Add(new PickListItem(Convert.ToString(version.Title), Convert.ToString(version.FeatureVersionID)));

                return items;
            }
        }
        #endregion
    }
}
