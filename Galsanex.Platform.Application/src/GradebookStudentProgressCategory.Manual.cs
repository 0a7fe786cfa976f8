/*
 * Stores a per-student copy of a gradebook category, with its title and weighted percentage, tied
 * to one gradebook student progress record and to the source category by ID. Rows are read and
 * written through a fresh PlatformDataContext and the generic CRUD logic in App. PushForSnapshot
 * copies a list of categories into new saved rows, and Get finds the single row for a category and
 * progress pair. The picklist turns rows into title/ID items sorted by Title. The nested
 * CascadingDelete refuses a delete while any student progress item entry still references the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Data.Sql;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The attribute names the nested CascadingDelete class declared at the end of this type.
    /// </summary>
    [GradebookStudentProgressCategory.CascadingDelete]
    public class GradebookStudentProgressCategory : GalsanexPlatformObject<GradebookStudentProgressCategory, tw_GradebookStudentProgressCategory>
    {
        #region Fields

        /// <summary>
        /// A new GUID is assigned on creation, and the key is hidden and disabled so it is not
        /// edited as an ordinary field.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Gradebook Student Progress Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid GradebookStudentProgressCategoryID { get; set; }

        /// <summary>
        /// The ForeignKey attribute names GradebookStudentProgressTitle, the property that the Full
        /// class declares to carry the parent progress record's Title.
        /// </summary>
        [PicklistField(PicklistName = typeof(GradebookStudentProgress.GradebookStudentProgressPickList), Mode = PicklistMode.Finder)]
        [ForeignKey(typeof(GradebookStudentProgress), "Title", "GradebookStudentProgressTitle", "Gradebook Student Progress")]
        [IsRequired]
        [NiceName("Gradebook Student Progress")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid GradebookStudentProgressID { get; set; }

        /// <summary>
        /// Unlike GradebookStudentProgressID, this ID has no foreign key or picklist attribute;
        /// PushForSnapshot copies it from the source category, and App.Get uses it with the
        /// progress ID as the lookup pair.
        /// </summary>
        [IsRequired]
        [NiceName("Gradebook Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid GradebookCategoryID { get; set; }

        /// <summary>
        /// PushForSnapshot copies this from the source category's Title, and it is limited to 100
        /// characters.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }

        /// <summary>
        /// Nullable; PushForSnapshot fills it from the category's WeightPercentage, so it stays
        /// null when that value is null.
        /// </summary>
        [NiceName("Weighted Percentage")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int? WeightedPercentage { get; set; }

        /// <summary>
        /// Audit timestamp that defaults to the current time when a new object is made.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Nullable user ID for the creator, disabled for editing.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Like Created, this defaults to the current time on a new object.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        /// <summary>
        /// Nullable user ID for the last editor, disabled for editing.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        public GradebookStudentProgressCategory() : base() { }
        /// <summary>
        /// Wraps an existing tw_GradebookStudentProgressCategory table row.
        /// </summary>
        public GradebookStudentProgressCategory(tw_GradebookStudentProgressCategory obj) : base(obj) { }

        #region Base Overrides

        /// <summary>
        /// Obtains the DataContext that represents this object's table
        /// </summary>
        /// <returns>The object's table DataContext</returns>
        public override DataContext GetDataContext()
        {
            // Each call builds a new context from this object's connection string, so the caller
            // owns it and must dispose it. The CommandTimeout of 36000 is in seconds, which allows
            // ten hours per command.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
		}

        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // A throwaway instance is created only to reach the instance method GetDataContext
                // from static code.
                return new GradebookStudentProgressCategory().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Obtains the Galsanex SystemClassId associated with the type
        /// </summary>
        /// <returns></returns>
        public override int GetSystemClassId()
        {
            // This method always throws, so any code that needs a SystemClassId for this type
            // fails here.
            throw new Exception("The type GradebookStudentProgressCategory does not have its SystemClassId set!");
        }

        #endregion

        #region Securable Overrides

        public override string SecurableName
        {
            get
            {
                // The fixed name under which this type is identified for security checks.
                return "GradebookStudentProgressCategory";
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Full extends the entity with the parent progress title. XmlType gives it a separate
        /// serialized type name and namespace.
        /// </summary>
        [XmlType("GradebookStudentProgressCategoryFull", Namespace = "https://www.schemas.example/schemas/GradebookStudentProgressCategoryFull")]
        public class Full : GradebookStudentProgressCategory, IExtend<GradebookStudentProgressCategory, GradebookStudentProgressCategory.Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Fills the new object's members from the given object or argument array through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			
            [DataField]
            [NiceName("Gradebook Student Progress")]
            public string GradebookStudentProgressTitle { get; set; }
		}

		#endregion
		
		#region Lookups
		
		/// <summary>
		/// A PickList that makes available the contents of the associated tw_GradebookStudentProgressCategory GalsanexTable.
		/// </summary>
		public class GradebookStudentProgressCategoryPickList : PickList
		{
			/// <summary>
			/// Builds picklist items from a search whose only possible filter is an exact category
			/// ID taken from the key.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> toReturn = new List<PickListItem>();
				
				// Results are sorted by Title unless the modifier already has a sort.
				QueryModifier Modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

				PagedResult<GradebookStudentProgressCategory.Full> TableData = null;
				bool GetData = true;

				// A key that is not a ParameterDictionary, including null, becomes an empty
				// dictionary, so no filter is added and every row is listed.
				ParameterDictionary SubBlockData = key as ParameterDictionary ?? new ParameterDictionary();
					
				if (SubBlockData != null && SubBlockData.ContainsKey("GradebookStudentProgressCategoryID"))
				{
					var Subject = SubBlockData["GradebookStudentProgressCategoryID"];

					// When the ID entry is present but null, no filter is added, with the same
					// effect as an absent key.
					if (Subject != null)
						Modifier.AddSearch("GradebookStudentProgressCategoryID", Subject.ToString());
				}
					
				if (GetData)
					TableData = App.Search(Modifier);

                // When the search returns nothing, the list holds a single "None to display" item
                // whose value is null, instead of an empty list.
                if (TableData == null || TableData.TotalRecords == 0)
                {
                    return new List<PickListItem>() {
                        new PickListItem("None to display", null)
                    };
                }
                else
                {


                    // Each item shows the Title and uses the row's GUID string as its value.
                    foreach (var row in TableData)
                        toReturn.Add(new PickListItem(Convert.ToString(row.Title), Convert.ToString(row.GradebookStudentProgressCategoryID)));

                    return toReturn;
                }
			}
		
			/// <summary>
			/// The setter ignores any assigned value, so the type is fixed.
			/// </summary>
			public override Type OperatingOnType { get { return typeof(GradebookStudentProgressCategory); } set { } }

			/// <summary>
			/// The view used when this picklist is opened in finder mode.
			/// </summary>
			public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.GradebookStudentProgressCategoryView); } }
		}
		#endregion

		#region Application Logic Class

		/// <summary>
		/// The CRUD logic for this entity, keyed by Guid, with Full as the read model.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<GradebookStudentProgressCategory, tw_GradebookStudentProgressCategory, GradebookStudentProgressCategory.Full, Guid, App>
        {
            public static PagedResult<GradebookStudentProgressCategory.Full> GetByGradebookStudentProgressID(Guid GradebookStudentProgressID, QueryModifier modifier = null)
            {
                // A modifier passed in by the caller gets the filter added to it directly, so it
                // is changed for the caller as well.
                modifier = modifier ?? new QueryModifier();
                // The filter compares GradebookStudentProgressID as a System.Guid against the ID's
                // string form.
                modifier.AddColumnFilter(new ColumnFilter("GradebookStudentProgressID", typeof(Guid).ToString(), GradebookStudentProgressID.ToString()));

                return GradebookStudentProgressCategory.App.Search(modifier);
            }

            //SPECIALTY FUNCTIONALITY
            public static GradebookStudentProgressCategory NewWithGradebookStudentProgressID(Guid GradebookStudentProgressID)
            {
                // Creates a new unsaved object with GradebookStudentProgressID already set.
                // Nothing is written until Update is called.
                var toReturn = New(
                                    new ParameterDictionary()
                                        .AddTo("GradebookStudentProgressID", GradebookStudentProgressID)
                                );

                return toReturn;
            }

            /// <summary>
            /// For each category, this creates a row, copies the category's ID, title and weight,
            /// and saves it. For example, three categories produce three saved rows, returned in
            /// the same order. An empty list returns an empty list.
            /// </summary>
            public static List<GradebookStudentProgressCategory> PushForSnapshot(Guid GradebookStudentProgressID, List<GradebookCategory> Categories)
            {
                var toReturn = new List<GradebookStudentProgressCategory>();

                foreach (var cat in Categories)
                {
                    var studentCategory = New();
                    studentCategory.GradebookCategoryID = cat.GradebookCategoryID;
                    studentCategory.GradebookStudentProgressID = GradebookStudentProgressID;
                    studentCategory.Title = cat.Title;
                    studentCategory.WeightedPercentage = cat.WeightPercentage;
                    
                    var result = Galsanex.Platform.Application.GradebookStudentProgressCategory.App.Update(studentCategory);
                    // On the first failed save, it throws with the first message from the result.
                    // This method opens no transaction of its own, so rows saved earlier in the
                    // loop are not undone here.
                    if (!result.WasSuccessful)
                        throw new Exception("Unable to reconcile StudentGradebookProgressCategory: " + result.ExceptionsWarningsAndFatals[0].Message);

                    toReturn.Add(studentCategory);
                } 

                return toReturn;
            }

            public static GradebookStudentProgressCategory.Full Get(Guid GradebookCategoryID, Guid GradebookStudentProgressID)
            {
                // The context is disposed before returning, so the returned object is already
                // materialized.
                using (var ctx = NewDataContext)
                {
                    // Returns the first row that matches both IDs, or null when none does; no
                    // explicit ordering is applied.
                    return search_query(ctx, null)
                            .Where(x =>
                                x.GradebookCategoryID == GradebookCategoryID && x.GradebookStudentProgressID == GradebookStudentProgressID
                            ).FirstOrDefault();
                }
            }
        }
		#endregion
		
		#region System Filters

		public class SystemFilters
		{
		}
		
		#endregion

		#region Cascading Delete
	
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Runs before a delete. An exception result blocks it, and an object of any other type
			/// passes with Success.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection toReturn = ValidationResultCollection.Success;

				GradebookStudentProgressCategory objToDel = to_delete as GradebookStudentProgressCategory;
				if (objToDel == null)
					return toReturn;

				// The read-committed scope is completed only when every check passes; otherwise it
				// is disposed without Complete.
				using (TransactionScope trans = TransactionHelper.NewReadCommitted())
				{
					string extraData = "";

					//Is this category used by any item entry?
					var items = GradebookStudentProgressItemEntry.App.GetByGradebookStudentProgressCategoryID(objToDel.GradebookStudentProgressCategoryID, null);
					// The null-conditional makes a null search result compare as false, so it does
					// not block the delete.
					if (items?.TotalRecords > 0)
						toReturn += ValidationResult.Exception($"Cannot delete because <b>{items.TotalRecords}</b> Gradebook Student Progress Item Entries are using this Gradebook Student Progress Categories for Gradebook Student Progress Category");

					//Now, do the checks we need to on this Item
					if (!string.IsNullOrEmpty(extraData) && toReturn.WasSuccessful)
						toReturn.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.NeedsConfirmation, Message = $"Are you sure you want to delete this record?<br/><br/>{extraData}" });

					//If we're still okay, go ahead and cascadingly delete the object
					if (toReturn.WasSuccessful)
						trans.Complete();

					return toReturn;
				}
			}
		}
		
		#endregion
	}

	
}
