/*
 * Maps the tw_ImportType table to an entity whose rows are looked up or created by their Code, and
 * sends import work to a handler chosen by that Code. App.GetOrCreate finds a row by Code and
 * inserts one if none exists, and each Predefined property calls it so that a named import kind
 * has a row once it has been read. ApplyTransform, GetColumnsFor and GetTransformMap each switch
 * on the same Code strings to pick a per-import handler, so a new Code must be added to every
 * switch that should handle it. CascadingDelete first warns about, then removes, the ImportLog
 * rows tied to a type. ImportTypePickList offers the types for selection, labelled by Title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using Galsanex.Platform.Application.Views;
using System.Data.Linq.SqlClient;
using System.Xml.Serialization;


namespace Galsanex.Platform.Application
{
[ImportType.CascadingDelete]
public class ImportType : GalsanexPlatformObject<ImportType,tw_ImportType>
{
	[PrimaryKey]
	[NewValue(NewValue.SpecialValue.NewGuid)]

	[IsRequired] [NiceName("Import Type") ] [Sortable][DataField][DoNotEncode]	[Hidden]	[Disabled]	
	public System.Guid ImportTypeID
	{
		get;
		set;
	}

	[IsRequired] [NiceName("Title") ] [Sortable][DataField][DoNotEncode]	[Searchable]	[StringLength(100)]	[NewValue("")]	
	public string Title
	{
		get;
		set;
	}

	/// <summary>
	/// Code is the lookup key for GetOrCreate and the value the three switches in App compare
	/// against; a switch on a string compares exactly and with case, and stored values are limited
	/// to 50 characters.
	/// </summary>
	[IsRequired] [NiceName("Code") ] [Sortable][DataField][DoNotEncode]	[Searchable]	[StringLength(50)]	[NewValue("")]	
	public string Code
	{
		get;
		set;
	}

	[IsRequired] [NiceName("Created") ] [Sortable][DataField][DoNotEncode]	[Disabled]	[NewValue(NewValue.SpecialValue.Now)]	
	public System.DateTime Created
	{
		get;
		set;
	}

	[NiceName("Created By") ] [Sortable][DataField][DoNotEncode]	[Disabled]	
	public System.Guid? CreatedBy
	{
		get;
		set;
	}

	[IsRequired] [NiceName("Modified") ] [Sortable][DataField][DoNotEncode]	[Disabled]	[NewValue(NewValue.SpecialValue.Now)]	
	public System.DateTime Modified
	{
		get;
		set;
	}

	[NiceName("Modified By") ] [Sortable][DataField][DoNotEncode]	[Disabled]	
	public System.Guid? ModifiedBy
	{
		get;
		set;
	}

	public ImportType()
	{
	}

	public ImportType(tw_ImportType obj) : base(obj)
	{
	}

	public override System.Data.Linq.DataContext GetDataContext()
	{
		// Each call builds a fresh context on the current connection string, and the caller owns
		// it and must dispose it.
		PlatformDataContext ctx = new PlatformDataContext(GetConnectionString());
		// CommandTimeout is in seconds, so 36000 lets one command run for up to ten hours before
		// it is abandoned.
		ctx.CommandTimeout = 36000;
		return ctx;
	}

	protected static PlatformDataContext NewDataContext
	{
	    get
	    {
	        // A throwaway instance exists here only because GetDataContext is an instance method;
	        // every read of this property yields a separate context, which is why callers wrap it
	        // in using.
	        return new ImportType().GetDataContext() as PlatformDataContext;
	    }
	}

	public override int GetSystemClassId()
	{
		throw new Exception("The type ImportType does not have its SystemClassId set!");
	}

	public override string SecurableName
	{
		get
		{
			return "ImportType";
		}
	}

	public class App : GalsanexCrudApplicationLogic<ImportType, tw_ImportType, ImportType.Full, System.Guid, ImportType.App>
	{
        /// <summary>
        /// Matching is by Code alone, and Title is used only for a new row: if a row with Code
        /// "ICS" already has Title "Legacy", GetOrCreate("ICS", "ICS") returns that row with Title
        /// "Legacy" unchanged. If several rows share a Code, FirstOrDefault takes whichever the
        /// query yields first.
        /// </summary>
        public static ImportType GetOrCreate( string Title, string Code )
        {
             using ( var ctx = NewDataContext )
             {
                var it = ( from x in ctx.tw_ImportTypes where x.Code == Code select new ImportType( x ) ).FirstOrDefault();
                if ( it != null ) return it;

                // No row had this Code, so a new entity is filled in and saved through Update, and
                // the same in-memory object is returned to the caller.
                it = New();
                it.Title = Title;
                it.Code = Code;

                Update( it );
                return it;
             }
        }

        /// <summary>
        /// Forwards the key, value, source column name and row data to the transform for this Code.
        /// A Code with no case, including every Predefined code except the four listed, gets an
        /// empty dictionary rather than null.
        /// </summary>
        public static ParameterDictionary ApplyTransform( string Code, string Key, string Value, string OriginalColumnName, ParameterDictionary RowData )
        {
            switch ( Code )
            {
                case "TADS RECONCILE"       : return TADSReconcile.Transform( Key, Value, OriginalColumnName, RowData );
                case "PERSON RECONCILE"     : return PersonReconcile.Transform( Key, Value, OriginalColumnName, RowData );
                case "COMPANY RECONCILE"    : return CompanyReconcile.Transform( Key, Value, OriginalColumnName, RowData );
                case "DONATION IMPORT"      : return DonationImport.Transform( Key, Value, OriginalColumnName, RowData );
            }

            return new ParameterDictionary();
        }

	    /// <summary>
	    /// Unlike ApplyTransform, an unmatched Code returns null here, so callers must check for
	    /// null before iterating.
	    /// </summary>
	    public static List<string> GetColumnsFor( string Code )
	    {
            switch ( Code )
            {
                case "TADS RECONCILE"       : return TADSReconcile.GetAllMappedColumns();
                case "PERSON RECONCILE"     : return PersonReconcile.GetAllMappedColumns();
                case "COMPANY RECONCILE"    : return CompanyReconcile.GetAllMappedColumns();
                case "DONATION IMPORT"      : return DonationImport.GetAllMappedColumns();
            }

            return null;
	    }

	    /// <summary>
	    /// Only the TADS and person imports supply a column map; the company and donation codes are
	    /// listed but, like unknown codes, return null.
	    /// </summary>
	    public static Dictionary< string, string > GetTransformMap( string Code )
	    {
	        switch ( Code )
            {
                case "TADS RECONCILE"       : return TADSReconcile.TransformColumnMap;
                case "PERSON RECONCILE"     : return PersonReconcile.TransformColumnMap;
                case "COMPANY RECONCILE"    : return null;
                case "DONATION IMPORT"      : return null;
            }

            return null;
	    }

        /// <summary>
        /// Each property calls GetOrCreate, and so queries the database, on every read; nothing is
        /// cached, and the first read of a code with no row inserts it. The Code strings here are
        /// the ones the switches above compare against.
        /// </summary>
        public class Predefined
        {
            public static ImportType TADSReconcile      { get { return App.GetOrCreate( "TADS Reconcile",       "TADS RECONCILE" );       } }
            public static ImportType ICS                { get { return App.GetOrCreate( "ICS",                  "ICS" );                  } }
            public static ImportType CompanyReconcile   { get { return App.GetOrCreate( "Company Reconcile",    "COMPANY RECONCILE" );    } }
            public static ImportType RegistrationReconcile   { get { return App.GetOrCreate( "Registration Reconcile",    "REGISTRATION RECONCILE" );    } }
            public static ImportType OutsideCourseReconcile   { get { return App.GetOrCreate( "Outside Course Reconcile",    "OUTSIDECOURSE RECONCILE" );    } }
            public static ImportType PersonReconcile    { get { return App.GetOrCreate( "Person Reconcile",     "PERSON RECONCILE" );     } }
            public static ImportType EmployeeReconcile  { get { return App.GetOrCreate( "Employee Import",     "EMPLOYEE RECONCILE" );   } }
            public static ImportType CourseTemplateImport { get { return App.GetOrCreate( "Course Template Import", "COURES TEMPLATE RECONCILE" ); } }
            public static ImportType DonationImport     { get { return App.GetOrCreate( "Donation Import",      "DONATION IMPORT" );      } }
            public static ImportType DonationPaymentImport     { get { return App.GetOrCreate( "Donation Payment Import",      "DONATION PAYMENT IMPORT" );      } }
            public static ImportType TaskTemplate       { get { return App.GetOrCreate( "Task Template",        "TASK TEMPLATE IMPORT" ); } }
            public static ImportType Notes              { get { return App.GetOrCreate( "Notes",                 "NOTES IMPORT" ); } }
            public static ImportType Event              { get { return App.GetOrCreate( "Event Import",          "EVENT IMPORT" ); } }
            public static ImportType HealthPermissions  { get { return App.GetOrCreate( "Health Permissions",    "HEALTHPERMISSION IMPORT" ); } }
            public static ImportType HealthMedicationCategories  { get { return App.GetOrCreate( "Health Medication Categories",    "HEALTHMEDICATIONS IMPORT" ); } }
            public static ImportType HealthVaccinations { get { return App.GetOrCreate( "Health Vaccinations",   "HEALTHVACCINATIONS IMPORT" ); } }
            public static ImportType HealthConditions   { get { return App.GetOrCreate( "Health Conditions",     "HEALTHCONDITION IMPORT" ); } }
            public static ImportType HealthCareProviders{ get { return App.GetOrCreate( "Healthcare Providers",  "HEALTHCAREPROVIDER RECONCILE" ); } }
            public static ImportType ColumnMap          { get { return App.GetOrCreate( "Column Map",            "COLUMN MAP" ); } }
            public static ImportType LeadsImport        { get { return App.GetOrCreate( "Leads Import",          "LEADS IMPORT" ); } }
            public static ImportType RavennaImport      { get { return App.GetOrCreate( "Ravenna Import",        "RAVENNA IMPORT" ); } }
            public static ImportType CourseFeedbackImport { get { return App.GetOrCreate( "Course Feedback Import", "COURSE FEEDBACK IMPORT" ); } }
        }
	}

	public class SystemFilters
	{
	}

	public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
	{
	    /// <summary>
	    /// Works in two passes: unconfirmed, it only counts the type's import logs and returns a
	    /// warning asking the user to confirm; confirmed, it deletes each log and adds every delete
	    /// result into vrc.
	    /// </summary>
	    public override ValidationResultCollection OnBeforeDelete( object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx )
	    {
            /*
	         * To display a delete confirmation pop-up, go to the "OnBeforeDelete" function of the deleted 
	         * object's type (Like ImportType) within the solution files  
	         * and add to the delete_string variable. If there's nothing that warrants a delete confirmation 
	         * popup then there's still some works we need to do like deleting the values that a Parent
	         * Cascaded Delete relationship doesn't by default
	         * (Like ProductIdentifierType not deleting ProductID values and DistributorIdentifierType value deletes)
	         */

            ValidationResultCollection vrc = ValidationResultCollection.Success;

            ImportType me = to_delete as ImportType;
            // An object that is not an ImportType passes through with a plain success.
            if ( me == null ) return vrc;

            // The log deletes share this read-committed scope, which is completed only if vrc is
            // still successful; otherwise disposing the scope without Complete rolls them back.
            using ( TransactionScope t = TransactionHelper.NewReadCommitted() )
            {
                string delete_string = "";
                int count = 0;

                var alist = ImportLog.App.GetByImportTypeID( me.ImportTypeID );
                // A null result or a null TotalRecords skips this block, since comparing a null
                // int? with 0 gives false.
                if ( alist != null && alist.TotalRecords > 0 )
                {
                    if ( Confirmed )
                    {
                        foreach ( ImportLog.Full item in alist )
                            vrc += ImportLog.App.Delete( item.ImportLogID, true );
                    }
                    else
                    {
                        // Example: with 3 logs and Confirmed false, delete_string becomes
                        // "<b>3</b> Import Logs will also be deleted.<br/>" and nothing is removed
                        // yet.
                        count= alist.TotalRecords.GetValueOrDefault();
                        if ( count > 0 )
                            delete_string += String.Format( "<b>{0}</b> Import Logs will also be deleted.<br/>", count );
                    }
                }

                // A confirmed call never builds a message, and a type with no logs adds no
                // warning, so in both cases no prompt is returned.
                if ( !String.IsNullOrEmpty( delete_string ) && vrc.WasSuccessful )
                {
                    vrc.AddResult( new ValidationResult
                    {
                        Message = "Are you sure you want to delete this record?<br/><br/>" + delete_string,
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning
                    } );
                }

                if ( vrc.WasSuccessful )
                    t.Complete();

                return vrc;
            }
        }
	}

	public class ImportTypePickList : PickList
	{
		public override List<PickListItem> GetItems( object key )
		{
			List<PickListItem> list = new List<PickListItem>();

			// Results default to Title order.
			var qm = QueryModifier.EnsureDefaultSorting(null, "Title");
			PagedResult<ImportType.Full> importType = null;

			bool ok = true;

		    // A null key or one that is not a ParameterDictionary becomes an empty dictionary,
		    // which leaves the search unfiltered.
		    ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();
			if ( dict != null )
			{
			}

            // When the caller passes an ImportTypeID, the search narrows to that type, matched on
            // the value's string form; a null value adds no filter.
            if ( dict != null && dict.ContainsKey( "ImportTypeID" ) )
            {
                object key_of_item = dict[ "ImportTypeID" ];
                if ( key_of_item != null ) qm.AddSearch( "ImportTypeID", key_of_item.ToString() );
            }
            

			if ( ok )
				importType = ImportType.App.Search(qm);

			// An empty result still yields one placeholder item whose value is null, so the list
			// handed back is not empty.
			if ( importType == null || importType.TotalRecords == 0 )
			{
				return new List<PickListItem>
				{
					new PickListItem("None to display", null)
				};
			}

			// The label is the Title and the value is the Guid as a string; Convert.ToString turns
			// a null Title into an empty label.
			foreach ( var p in importType )
				list.Add(new PickListItem(Convert.ToString(p.Title), Convert.ToString( p.ImportTypeID ) ) );

			return list;
		}

		public override System.Type OperatingOnType
		{
			get
			{
				return typeof( ImportType );
			}

			// The setter discards any assignment, so OperatingOnType stays ImportType.
			set{}
		}

		public override System.Type FinderType
		{
			get
			{
				return typeof ( ImportTypeView );
			}
		}
	}

	//***No Foreign Key References to This Type Found***//

	[XmlType("ImportTypeFull", Namespace="https://www.vendor.example/schemas/ImportTypeFull")]
	public class Full : ImportType, IExtend<ImportType, ImportType.Full>
	{
		public Full()
		{
		}

		public Full(object obj) 
		{
			ApplicationCommon.Apply( this, obj );
		}

		public Full(object[] args) 
		{
            ApplicationCommon.Apply( this, args );
		}
	}

	#region Security Helper Classes
	#endregion 
}
}
