using System;
using System.Linq;
using System.Xml.Serialization;
using System.Data.Linq.Mapping;
using System.Security.AccessControl;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Data.Linq;
using System.Transactions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{

/// <summary>
/// This attribute points at the nested CascadingDelete class, which makes OnBeforeDelete run before
/// a DocumentVersion is deleted.
/// </summary>
[DocumentVersion.CascadingDelete]
public class DocumentVersion : GalsanexPlatformObject<DocumentVersion, tw_DocumentVersion>
{
	#region Member Properties 

	/// <summary>
	/// Gets or sets the DocumentVersionID property, which is the PRIMARY KEY of the [dbo].[tw_DocumentVersion] table
	/// </summary>
	[Galsanex.Common.Lib.Application.PrimaryKey, Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
	[Galsanex.Common.Lib.Application.IsRequired]
	[NiceName("Document Version")]
	[Sortable]
	[DataField]
	[DoNotEncode()]
	[Hidden()]
	[Galsanex.Common.Admin.Views.Disabled()]
	public Guid DocumentVersionID { get; set; }

	/// <summary>
	/// Gets or sets the DocumentID property, which is the FOREIGN KEY references the [dbo].[tw_Document] table and maps to a single [dbo].[tw_Document] object.
	/// </summary>
	/// <remarks>This field maps to a [dbo].[tw_Document]</remarks>
	[PicklistField(PicklistName = typeof(Document.DocumentPickList), Mode = PicklistMode.AttachToEndOfQuery)]
	[Galsanex.Common.Lib.Application.ForeignKey(typeof(Document), "Title", "DocumentTitle", "Document")]
	[Galsanex.Common.Lib.Application.IsRequired]
	[NiceName("Document")]
	[Sortable]
	[DataField]
	[DoNotEncode()]
	public Guid DocumentID { get; set; }

	/// <summary>
	/// Gets or sets the Version property, which relates with the [dbo].[tw_DocumentVersion].[Version] field
	/// </summary>
	[Galsanex.Common.Lib.Application.IsRequired]
	[NiceName("Version")]
	[Sortable]
	[DataField]
	[DoNotEncode()]
	public int Version { get; set; }

	/// <summary>
	/// Gets or sets the DocumentData property, which relates with the [dbo].[tw_DocumentVersion].[DocumentData] field
	/// </summary>
	[NiceName("Document Data")]
	[Sortable]
	[DataField]
	[DoNotEncode()]
	public Binary DocumentData { get; set; }

	/// <summary>
	/// Gets or sets the Created property, which relates with the [dbo].[tw_DocumentVersion].[Created] field
	/// </summary>
	[Galsanex.Common.Lib.Application.IsRequired]
	[NiceName("Created")]
	[Sortable]
	[DataField]
	[DoNotEncode()]
	[Galsanex.Common.Admin.Views.Disabled()]
	[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
	public DateTime Created { get; set; }

	/// <summary>
	/// Gets or sets the CreatedBy property, which relates with the [dbo].[tw_DocumentVersion].[CreatedBy] field
	/// </summary>
	[NiceName("Created By")]
	[Sortable]
	[DataField]
	[DoNotEncode()]
	[Galsanex.Common.Admin.Views.Disabled()]
	public Guid? CreatedBy { get; set; }

	/// <summary>
	/// Gets or sets the Modified property, which relates with the [dbo].[tw_DocumentVersion].[Modified] field
	/// </summary>
	[Galsanex.Common.Lib.Application.IsRequired]
	[NiceName("Modified")]
	[Sortable]
	[DataField]
	[DoNotEncode()]
	[Galsanex.Common.Admin.Views.Disabled()]
	[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
	public DateTime Modified { get; set; }

	/// <summary>
	/// Gets or sets the ModifiedBy property, which relates with the [dbo].[tw_DocumentVersion].[ModifiedBy] field
	/// </summary>
	[NiceName("Modified By")]
	[Sortable]
	[DataField]
	[DoNotEncode()]
	[Galsanex.Common.Admin.Views.Disabled()]
	public Guid? ModifiedBy { get; set; }
		
	#endregion

	/// <summary>
	/// Constructor that is useful for Dapper and other methods which generate objects
	/// from a database query.
	/// </summary>
	public DocumentVersion() {}
	
	/// <summary>
	/// Constructor that copies the object's values from a database object
	/// </summary>
	public DocumentVersion(tw_DocumentVersion obj) : base(obj) {}

	/// <summary>
	/// Creates the data context used by this object.
	/// </summary>
	public override DataContext GetDataContext()
	{
		// CommandTimeout is in seconds, so 36000 allows a single command to run for up to ten
		// hours. Each call builds a new context, and the caller owns its disposal.
		return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
	}

	/// <summary>
	/// Gets a new data context for this object type.
	/// </summary>
	protected static PlatformDataContext NewDataContext
	{
		// A throwaway instance is created only to reach the instance GetDataContext and its
		// connection string. The "as" cast yields null if an override returns a context that is
		// not a PlatformDataContext.
		get { return new DocumentVersion().GetDataContext() as PlatformDataContext; }
	}

	/// <summary>
	/// Gets the system class identifier of this type.
	/// </summary>
	public override int GetSystemClassId()
	{
		throw new Exception("The type DocumentVersion does not have its SystemClassId set!");
	}

	/// <summary>
	/// The name under which this object is secured.
	/// </summary>
	public override string SecurableName
	{
		// This is a fixed string, so renaming the class does not change the securable name.
		get { return "DocumentVersion"; }
	}

	/// <summary>
	/// This type provides CRUD methods for this object. To create a CRUD method in this
	/// partial class, simply extend <see cref="GalsanexCrudApplicationLogic{T,Q,E,K,R}"/>
	///
	/// Example:
	/// <code>
	/// public class App : GalsanexCrudApplicationLogic{A, Core.Data.A, A, Guid. App>
	/// {
	///     // implement additional "static" or "common" methods here...
	/// }
	/// </code>
	/// </summary>
	public class App : GalsanexCrudApplicationLogic<DocumentVersion, tw_DocumentVersion, DocumentVersion.Full, Guid, DocumentVersion.App>
	{
		/// <summary>
		/// This method returns a collection of objects by DocumentID, which maps to the DocumentID
		/// FOREIGN KEY column on the [dbo].[tw_DocumentVersion] table
		/// </summary>
		/// <param name="DocumentID">The DocumentID used to filter the results.</param>
		/// <param name="modifier"></param>
		/// <returns>A collection of DocumentVersion.Full objects.</returns>
		public static PagedResult<DocumentVersion.Full> GetByDocumentID(
			Guid DocumentID,
			QueryModifier modifier)
		{
			// The filter is added to the modifier that was passed in, not to a copy, so a modifier
			// reused across calls keeps this DocumentID filter.
			modifier = modifier ?? new QueryModifier();
			
			// The value is sent as text: the type name "System.Guid" and the Guid in its default
			// hyphenated format.
			modifier.AddColumnFilter(
				new ColumnFilter("DocumentID", typeof(Guid).ToString(), DocumentID.ToString()));

			return Search(modifier);
		}

		/// <summary>
		/// This is a generic new record method that allows you to create a DocumentVersion with its
		/// DocumentID property initialized.
		/// </summary>
		/// <param name="DocumentID">The DocumentID.</param>
		/// <returns>A DocumentVersion object.</returns>
		public static DocumentVersion NewWithDocumentID(Guid DocumentID)
		{
			// Only DocumentID is supplied here; the caller must set Version itself.
			var obj = New(new ParameterDictionary().AddTo("DocumentID", DocumentID));
			return obj;
		}
		
		/// <summary>
		/// Gets a DocumentVersion object population operation.
		/// </summary>
		/// <param name="DocumentID">The unique (document) identifier of the object.</param>
		/// <param name="VersionNumber">The unique (version) identifier of the object.</param>
		/// <returns>A DocumentVersion object.</returns>
		public static DocumentVersion Get(Guid DocumentID, Int32 VersionNumber)
		{
			// FirstOrDefault runs inside the using block, so the row is read before the context is
			// disposed. The method returns null when no version matches.
			using (var dc = DocumentVersion.NewDataContext)
			{
			 	// The row is converted into a DocumentVersion in the final Select, so the
			 	// conversion happens client side after the query runs. If more than one row shares
			 	// the same document and version, there is no ordering, so which one comes back is
			 	// not fixed.
			 	return dc.tw_DocumentVersions
                    .Where(x => x.DocumentID == DocumentID && x.Version == VersionNumber)
                    .Select(x => new DocumentVersion(x)).FirstOrDefault();
			}
		}

		/// <summary>
		/// Gets the most recent version
		/// </summary>
		public static DocumentVersion GetLatest(Guid DocumentID)
		{
			using(var dc = DocumentVersion.NewDataContext)
			{
				// "Latest" means the highest Version number, not the newest Created time. For
				// example, with versions 1, 2 and 5 stored, version 5 is returned. The method
				// returns null when the document has no versions.
				return dc.tw_DocumentVersions
					.Where(v => v.DocumentID == DocumentID)
						.OrderByDescending(v => v.Version)
							.Select(v => new DocumentVersion(v)).FirstOrDefault();
			}
		}
	}

	/// <summary>
	/// This class allows DocumentVersion to "pick up" certain query filters from
	/// its Finder view, if one exists. It currently defines no filters.
	/// </summary>
	public class SystemFilters
	{
	}


	/// <summary>
	/// This class maps 1:1 with the [dbo].[tw_DocumentVersion] table in your database by default.
	/// However, if extra columns are called for that are not in the direct mapping, then specify
	/// column names in the attribute that match expected result columns in the recordset.
	/// 
	/// Example:
	/// <code>
	/// [ColumnMapping(Exclude = new [] { "Column1", "Column2" })]
	/// [ColumnMapping(NewColumns = new [] { "ColumnA", "ColumnB" })]
	/// public class Full : DocumentVersion, IExtend{DocumentVersion, DocumentVersion.Full>
	/// {
	/// }
	/// </code>
	/// </summary>
	[XmlType("DocumentVersionFull", Namespace = "https://www.schemas-host.example/schemas/DocumentVersionFull")]
	public class Full : DocumentVersion, IExtend<DocumentVersion, DocumentVersion.Full>
	{
		public Full() { }

		public Full(object obj)
		{
			ApplicationCommon.Apply(this, obj);
		}

		public Full(object[] args)
		{
            ApplicationCommon.Apply(this, args);
		}

		/// <summary>
		/// The property name matches "DocumentTitle" in the ForeignKey attribute on DocumentID;
		/// keep the two in step when renaming either.
		/// </summary>
		[DataField]
		[NiceName("Document")]
		public string DocumentTitle { get; set; }
	}

	/// <summary>
	/// This class represents the cascading delete object, which is placed on the second line of any partial class that requires
	/// cascade delete functionality on this ORM object.
	/// </summary>
	public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
	{
		/// <summary>
		/// This method provides start behavior for Cascade Delete actions.
		/// </summary>
		/// <param name="to_delete">The object to be deleted.</param>
		/// <param name="Confirmed">A Boolean representing whether or not the user has been warned and
        /// has confirmed their choice to perform this action.</param>
        /// <param name="ctx">The DataContext object used for the delete, in case nested objects were created and passed down that must use the same data context.</param>
		/// <returns>A ValidationResultCollection representing the results of any validation failures.</returns>
		public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
		{
			var results = ValidationResultCollection.Success;

			// Objects of any other type, and null, pass through as a success with no checks.
			var item = to_delete as DocumentVersion;
			if (null == item)
				return results;

			
			// The scope is committed only when validation succeeds. Disposing it without Complete
			// rolls back any work enlisted in it.
			using (var tx = TransactionHelper.NewReadCommitted())
			{
				var relationship_messages = "";



				// Go ahead and add a warning at the end to make sure user confirms deletion.
				if (!string.IsNullOrEmpty(relationship_messages) && results.WasSuccessful)
					results.AddResult(new ValidationResult()
					{
						ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
						Message = "Are you sure you want to delete this record?<br/><br/>" + relationship_messages
					});

				if (results.WasSuccessful)
					tx.Complete();

				return results;
			}
		}
	}
	
	/// <summary>
	/// This class is a listing of all valid picklists that can be attached to <c>typeof(Galsanex.Platform.Application.DocumentVersion)</c> objects. To "force" a PickList
	/// to "attach" to a given property in your object, simply attach a 
	/// <c>typeof(Galsanex.Common.Admin.Views.PicklistField)</c> attribute to the property you want to add a picklist to, and provide the
	/// Picklist type specified in the picklist below as the value of the <b>PicklistName</b> on the attribute.
	/// </summary>
	public class DocumentVersionPickList : PickList
	{
		/// <summary>
		/// The method that actually switches between retrieval of picklist items. We retrieve the
		/// picklist items from the deriving classes in the form of a List'1 of PickListItem objects.
		/// </summary>
		/// <param name="key">The optional object that will provide additional filtering.</param>
		/// <returns>A List'1 of PickListItem objects representing the picklist items for this picklist.</returns>
		public override List<PickListItem> GetItems(object key)
		{
			var results = new List<PickListItem>();

			// The default sort on DocumentVersionID keeps the list order stable between calls.
			var modifier = QueryModifier.EnsureDefaultSorting(null, "DocumentVersionID");

			PagedResult<DocumentVersion.Full> found_objects = null;
		    bool continue_query = true;

            // A key that is not a ParameterDictionary, including null, is treated as no filter, so
            // every version is listed.
            var filter = key as ParameterDictionary ?? new ParameterDictionary();

			// Is this a normal parameter dictionary with our filter in it?
			if (filter is ParameterDictionary
			    && filter.ContainsKey("DocumentVersionID"))
			{
				var filter_value = filter["DocumentVersionID"];
				// A DocumentVersionID entry holding null adds no search, so the full list is
				// returned.
				if (null != filter_value)
					modifier.AddSearch("DocumentVersionID", filter_value.ToString());
			}
			if (continue_query)
				found_objects = DocumentVersion.App.Search(modifier);
			
			// An empty result still returns one placeholder item with a null value, never an empty
			// list. Callers should check for the null value rather than the count.
			if (null == found_objects || found_objects.TotalRecords == 0) 
			{
				return new List<PickListItem>() { new PickListItem("None to display", null) };
			}
				
			// The ID string is used as both the label and the value of each item.
			foreach (var obj in found_objects)
				results.Add(new PickListItem(Convert.ToString(obj.DocumentVersionID), Convert.ToString(obj.DocumentVersionID)));
			
     		return results;
		}
		

		
		/// <summary>
		/// The object type that this picklist operates on top of.
		/// </summary>
		public override Type OperatingOnType { get{return typeof(DocumentVersion);} set{} }

		/// <summary>
		/// The type of the finder class to attach to.
		/// </summary>
		public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.DocumentVersionView); } }
	}
}

} // Generated Namespace: Galsanex.Platform.Application
