/*
 * Defines a role type record (code, title, default flag, order, active flag and audit stamps) and
 * the queries around it. The nested App class opens a fresh PlatformDataContext for each call to
 * find or create role types by code and title, to list role types not yet joined to a calendar or
 * chart bundle, and to gather the role types and role records a person holds across the employee,
 * teacher, guardian, alumnus, student, volunteer and donor tables. CascadingDelete, attached to
 * the type by attribute, checks eight dependent tables before a role type is removed. Without
 * confirmation it returns a warning that counts them; with confirmation it deletes them inside a
 * read-committed transaction scope. The pick list turns a title-sorted search into title/ID items.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using Galsanex.Common.Admin.Views;
using System.Xml;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.ClientSettings;
namespace Galsanex.Platform.Application
{
[OrderedTrait][HasDefaultTrait(DefaultPerPropertyName="ApplicationRoleCode")][ApplicationRoleType.CascadingDelete]
public partial class ApplicationRoleType : GalsanexPlatformObject<ApplicationRoleType, tw_ApplicationRoleType>
{
        #region Model
	
        		/// <summary>
        		/// Primary key, marked with the NewGuid special value for new records; it is hidden
        		/// and disabled in the generated forms.
        		/// </summary>
        		[PrimaryKey]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
		[IsRequired][NiceName("Application Role Type")][Sortable][DataField][DoNotEncode][Hidden][Disabled]
		public System.Guid ApplicationRoleTypeID {get;set;} 

		
		/// <summary>
		/// Groups role types: GetListByApplicationRoleCode, GetOrCreateDefaultFor and
		/// GetEmployeeRolesInUse filter on it. Several role types may share one code and are told
		/// apart by Title.
		/// </summary>
		[IsRequired][NiceName("Application Role Code")][Sortable][DataField][DoNotEncode][Searchable]
		[StringLength(50)]
		[NewValue("")]
		public System.String ApplicationRoleCode {get;set;} 

		
		/// <summary>
		/// Together with ApplicationRoleCode, this is the lookup pair for Get and GetOrCreate.
		/// Nothing here makes the pair unique, so those methods take the first match.
		/// </summary>
		[IsRequired][NiceName("Title")][Sortable][DataField][DoNotEncode][Searchable]
		[StringLength(100)]
		[NewValue("")]
		public System.String Title {get;set;} 

		
		[NiceName("Description")][Sortable][DataField][DoNotEncode][Searchable][IsTextArea]
		public System.String Description {get;set;} 

		
		/// <summary>
		/// GetOrCreateDefaultFor prefers a role type with this flag for the requested code. The
		/// class-level HasDefaultTrait names ApplicationRoleCode as the property the default is
		/// kept per.
		/// </summary>
		[NiceName("Default")][Sortable][DataField][DoNotEncode][BoolDisplay("Yes","No","unknown")]
		[NewValue(false)]
		public System.Boolean Default {get;set;} 

		
		/// <summary>
		/// Sort key, lowest first, for the code-wide fallback in GetOrCreateDefaultFor and for
		/// GetListByApplicationRoleCode and GetQuickForPerson.
		/// </summary>
		[IsRequired][NiceName("Order")][Sortable][DataField][DoNotEncode][Searchable]
		
		public System.Int32 Order {get;set;} 

		
		/// <summary>
		/// The display strings are HTML spans with the tw-active and tw-inactive classes, so the
		/// rendered value is markup, not plain text.
		/// </summary>
		[NiceName("Active")][Sortable][DataField][DoNotEncode][BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown")]
		[NewValue(true)]
		public System.Boolean Active {get;set;} 

		
		[IsRequired][NiceName("Created")][Sortable][DataField][DoNotEncode][Disabled][DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public System.DateTime Created {get;set;} 

		
		[NiceName("Created By")][Sortable][DataField][DoNotEncode][Disabled]
		public System.Guid? CreatedBy {get;set;} 

		
		[IsRequired][NiceName("Modified")][Sortable][DataField][DoNotEncode][Disabled][DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]
		[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public System.DateTime Modified {get;set;} 

		
		[NiceName("Modified By")][Sortable][DataField][DoNotEncode][Disabled]
		public System.Guid? ModifiedBy {get;set;} 

		



	
	#endregion Model
    #region infrastructure
	public ApplicationRoleType()
	{
		
	}

	public ApplicationRoleType(Galsanex.Platform.Application.Data.tw_ApplicationRoleType obj)
		:base(obj)
	{
		
	}
	    /// <summary>
	    /// Returns a new context on every call, with a command timeout of 36000 seconds (ten
	    /// hours). The caller owns it and must dispose it; the App methods do so with using blocks.
	    /// </summary>
	    public override DataContext GetDataContext()
    {
		return new PlatformDataContext(GetConnectionString()){ CommandTimeout = 36000 };
    }
    /// <summary>
    /// Static access to a context: it builds a throwaway ApplicationRoleType only to call the
    /// instance GetDataContext. The as cast yields null if that override returns a context of
    /// another type.
    /// </summary>
    protected static PlatformDataContext NewDataContext
    {
        get
        {
            var obj = new ApplicationRoleType();
            return obj.GetDataContext() as PlatformDataContext;
        }
    }
        	/// <summary>
        	/// Always throws, so any caller that asks this type for its system class id fails.
        	/// </summary>
        	public override int GetSystemClassId()
        	{
        		throw new Exception("The type ApplicationRoleType does not have its SystemClassId set!");
        	}
    public override string SecurableName
    {
        get { return "ApplicationRoleType"; }
    }
    #endregion

    #region Apply
    #endregion
    #region Nested Classes
    public partial class App : GalsanexCrudApplicationLogic<ApplicationRoleType, tw_ApplicationRoleType,ApplicationRoleType.Full, Guid, ApplicationRoleType.App>
{



        /// <summary>
        /// Filled by GetSummaryForPerson. Each ID/title pair stays null when the person has no
        /// matching record, and VolunteerID has no title. Employees holds every employee record
        /// that passes the filters, while EmployeeID and EmployeeTitle copy the first one.
        /// </summary>
        public class PersonAppRoleSummary
        {
            public Guid PersonID { get; set; }
            public Guid? StudentID { get; set; }
            public string StudentTitle { get; set; }
            public Guid? TeacherID { get; set; }
            public string TeacherTitle { get; set; }
            public Guid? AlumnusID { get; set; }
            public string AlumnusTitle { get; set; }
            public Guid? GuardianID { get; set; }
            public string GuardianTitle { get; set; }
            public Guid? DonorID { get; set; }
            public string DonorTitle { get; set; }
            public Guid? VolunteerID { get; set; }
            public Guid? EmployeeID { get; set; }
            public string EmployeeTitle { get; set; }
            public List<Employee.Full> Employees { get; set; }
            public Guid? TermJoinProgramJoinPersonID { get; set; }
            public string AssociateTitle { get; set; }
        }
        /// <summary>
        /// Starts from search_query's base query and keeps only role types that have no row in
        /// tw_CalendarJoinApplicationRoleTypes for this calendar. Paging and sorting then come from
        /// Apply with the modifier. The context is disposed on return, so Apply's result must
        /// already be loaded inside the using block.
        /// </summary>
        public static PagedResult<ApplicationRoleType.Full> GetNotInCalendar(System.Guid CalendarID, QueryModifier modifier = null)
        {
	    	var tmp = new 
	            {
	                CalendarID = CalendarID,

	            };
	    	using (var ctx = NewDataContext)
	    	{
	    	        var table = ctx.tw_CalendarJoinApplicationRoleTypes;

	    	        var T = search_query(ctx, modifier);
	    		    // Example: calendar C is joined to role types A and B, and the search matches
	    		    // A, B and D, so the page holds only D.
	    		    T = T.Where( a=> ! table.Where( b => b.CalendarID == tmp.CalendarID).Select(b => b.ApplicationRoleTypeID).Contains(a.ApplicationRoleTypeID));
	    		    return T.Apply(ctx,modifier);
	    	}

        }
        /// <summary>
        /// Same pattern as GetNotInCalendar, using tw_ChartBundleJoinApplicationRoleTypes and the
        /// chart bundle ID.
        /// </summary>
        public static PagedResult<ApplicationRoleType.Full> GetNotInChartBundle(System.Guid ChartBundleID, QueryModifier modifier = null)
        {
	    	var tmp = new 
	            {
	                ChartBundleID = ChartBundleID,

	            };
	    	using (var ctx = NewDataContext)
	    	{
	    	        var table = ctx.tw_ChartBundleJoinApplicationRoleTypes;

	    	        var T = search_query(ctx, modifier);
	    		    T = T.Where( a=> ! table.Where( b => b.ChartBundleID == tmp.ChartBundleID).Select(b => b.ApplicationRoleTypeID).Contains(a.ApplicationRoleTypeID));
	    		    return T.Apply(ctx,modifier);
	    	}

        }

        /// <summary>
        /// Returns an ID from the first step that finds one: a Default role type with this code;
        /// then one with this code and title; then the lowest-Order role type with this code;
        /// otherwise a newly saved role type flagged Default. Example: code T has rows "Staff"
        /// (Order 1) and "Faculty" (Order 2), neither default, and the request asks for "Coach".
        /// The first two steps miss, so Staff's ID is returned and nothing is created. A record is
        /// created only when no role type of the code exists at all.
        /// </summary>
        public static System.Guid GetOrCreateDefaultFor(String ApplicationRoleCode, String Title)
        {
			using (var ctx = NewDataContext)
			{
				var existing = ctx.tw_ApplicationRoleTypes.Where(t => t.ApplicationRoleCode == ApplicationRoleCode && t.Default).Select(t => (Guid?)t.ApplicationRoleTypeID);
				Guid? r = existing.FirstOrDefault();
				if (r == null)
				{
					existing = ctx.tw_ApplicationRoleTypes.Where(t => t.ApplicationRoleCode == ApplicationRoleCode && t.Title == Title).Select(t => (Guid?)t.ApplicationRoleTypeID);
					r = existing.FirstOrDefault();
				}
				if (r == null)
				{
					existing = ctx.tw_ApplicationRoleTypes.Where(t => t.ApplicationRoleCode == ApplicationRoleCode).OrderBy(t => t.Order).Select(t => (Guid?)t.ApplicationRoleTypeID);
					r = existing.FirstOrDefault();
				}
				if (r == null)
				{
					var new_obj = ApplicationRoleType.App.New();
					new_obj.ApplicationRoleCode = ApplicationRoleCode;
					new_obj.Title = Title;
					new_obj.Default = true;
					var result = ApplicationRoleType.App.Update(new_obj);
					// Reads the first entry of ExceptionsWarningsAndFatals, so a failed Update is
					// expected to report at least one message.
					if (!result.WasSuccessful) throw new Exception("Unable to create default Application Role Type: " + result.ExceptionsWarningsAndFatals[0].Message);
					return new_obj.ApplicationRoleTypeID;
				}
				// Every null path has already returned through the create branch, so r holds a
				// value here and Guid.Empty is not reached.
				return r ?? System.Guid.Empty;
			}
        }

        /// <summary>
        /// The parameters come title first, the reverse of GetOrCreate's order. Returns the first
        /// match, or null when none exists.
        /// </summary>
        public static ApplicationRoleType Get(String Title,String ApplicationRoleCode)
        {
			using (var ctx = NewDataContext)
			{
				var T = ctx.tw_ApplicationRoleTypes.Where(x => x.ApplicationRoleCode == ApplicationRoleCode && x.Title == Title).Select(x => new ApplicationRoleType(x));
				return T.FirstOrDefault();
			}
        }
        /// <summary>
        /// Unlike GetOrCreateDefaultFor, it matches on code and title only and does not set
        /// Default; the new record is made Active. A failed save returns null instead of throwing,
        /// and a successful one returns the in-memory object that was saved.
        /// </summary>
        public static ApplicationRoleType GetOrCreate(String ApplicationRoleCode,String Title)
        {
			using (var ctx = NewDataContext)
			{
				var T = ctx.tw_ApplicationRoleTypes.Where(x => x.ApplicationRoleCode == ApplicationRoleCode && x.Title == Title).Select(x => new ApplicationRoleType(x));
				var result = T.FirstOrDefault();
				if (result != null) return result;
				else
				{
					var obj = ApplicationRoleType.App.New();
					obj.ApplicationRoleCode = ApplicationRoleCode;
					obj.Title = Title;
					obj.Active = true;
					var v = ApplicationRoleType.App.Update(obj);
					if(v.WasSuccessful)
					    return obj;
					else 
					    return null;
				}
			}
        }
        /// <summary>
        /// All role types of one code, ordered by Order. Returns an empty list when none exist.
        /// </summary>
        public static List<ApplicationRoleType> GetListByApplicationRoleCode(string ApplicationRoleCode)
        {
			using (var ctx = NewDataContext)
			{
				var T = ctx.tw_ApplicationRoleTypes.Where(t => t.ApplicationRoleCode == ApplicationRoleCode).OrderBy(t => t.Order).Select(t => new ApplicationRoleType(t));
				return T.ToList();
			}
        }

        /// <summary>
        /// Role types with the code "EMPLOYEE" that at least one employee row references, sorted by
        /// title. The employee IDs stay a query, so the filter runs as one database subquery. Title
        /// is also assigned explicitly in the initializer after the Full constructor runs.
        /// </summary>
        public static List<ApplicationRoleType.Full> GetEmployeeRolesInUse( )
        {
	    	using (var ctx = NewDataContext)
	    	{
	    	        var arlist = ctx.tw_ApplicationRoleTypes;
	    	        var empList = ctx.tw_Employees.Select(x => x.ApplicationRoleTypeID);

	    	        return arlist.Where(
	    			    ap => ap.ApplicationRoleCode == "EMPLOYEE" && empList.Contains(ap.ApplicationRoleTypeID))
	    			    .OrderBy(ap => ap.Title)
	    			    .Select( ap => new ApplicationRoleType.Full(ap) {
	    			                Title = ap.Title
	    			    })
	    			    .ToList();
	    	}

        }
        /// <summary>
        /// Returns an unsaved object. The caller must pass it to Update to persist it.
        /// </summary>
        public static ApplicationRoleType NewWithApplicationRoleCode(string ApplicationRoleCode)
        {
            var x = ApplicationRoleType.App.New();
            x.ApplicationRoleCode = ApplicationRoleCode;
            return x;
        }

        #region Roles
	    /// <summary>
	    /// Returns null, not an empty list, when nobody is logged in. No active-only filter is
	    /// passed, so inactive role records count too.
	    /// </summary>
	    public static List<Guid> GetCurrentUserApplicationRoleTypeIDs()
	    {
	        Person p = Person.App.GetLoggedInPerson();
	        if (p == null) return null;
	        return GetUserApplicationRoleTypeIDForPerson(p.PersonID); 
	    }
	    /// <summary>
	    /// Returns null when there is no current user ID or the user record is not found. The
	    /// portal path counts only active employee, teacher, guardian and alumnus records.
	    /// </summary>
	    public static List<string> GetCurrentUserRolesForPortal()
	    {            
	        
	        Guid? userid = PermissionHelper.CurrentUserID;
	        if (userid != null && userid.HasValue){                
	            return GetUserRolesForPortal(userid.Value); 
	        }    
	        return null;
	    } 
	    /// <summary>
	    /// Same as the portal variant, but inactive role records are included.
	    /// </summary>
	    public static List<string> GetCurrentUserRoles()
	    {            
	        
	        Guid? userid = PermissionHelper.CurrentUserID;
	        if (userid != null && userid.HasValue){                
	            return GetUserRoles(userid.Value); 
	        }    
	        return null;
	    } 

	    /// <summary>
	    /// Resolves the user to a person and returns null when the user ID matches no user.
	    /// </summary>
	    public static List<string> GetUserRoles(Guid userid)
	    {
	        User u = User.App.Get(userid); 
	        if (u != null){
	            return GetUserRolesForPerson(u.PersonID); 
	        }
	        return null;
	    }
	    /// <summary>
	    /// Same resolution as GetUserRoles, with ForPortal set to true.
	    /// </summary>
	    public static List<string> GetUserRolesForPortal(Guid userid)
	    {
	        User u = User.App.Get(userid); 
	        if (u != null){
	            return GetUserRolesForPerson(u.PersonID,true); 
	        }
	        return null;
	    }
	    /// <summary>
	    /// Non-portal overload, so inactive role records are included.
	    /// </summary>
	    public static List<string> GetUserRolesForPerson(Guid PersonID)
	    {
	        return GetUserRolesForPerson(PersonID, false);
	    }
	    /// <summary>
	    /// The ApplicationRoleCodes of the person's role records (employee, teacher, guardian,
	    /// student, volunteer, alumnus, donor); for the portal only the active ones.
	    /// </summary>
	    public static List<string> GetUserRolesForPerson(Guid PersonID, bool ForPortal)
	    {
	        // The IDs are loaded in their own context first and sent as a list to Contains.
	        // Distinct is needed because several role types may share a code. Example: employee
	        // types E1 and E2 with code EMPLOYEE plus a guardian type with code GUARDIAN give two
	        // codes. The database decides the order.
	        var ids = GetUserApplicationRoleTypeIDForPerson(PersonID, ForPortal);
	        using (var ctx = NewDataContext)
	        {
	            return ctx.tw_ApplicationRoleTypes.Where(x => ids.Contains(x.ApplicationRoleTypeID)).Select(x => x.ApplicationRoleCode).Distinct().ToList();
	        }
	    }
	    /// <summary>
	    /// Union removes duplicate IDs across the seven tables. ActiveOnly filters only the
	    /// employee, teacher, guardian and alumnus rows; when it is false, the Active test passes
	    /// every row. Student, volunteer and donor rows always count, and donor joins match the
	    /// person on ParentID rather than PersonID.
	    /// </summary>
	    public static List<Guid> GetUserApplicationRoleTypeIDForPerson(Guid PersonID, bool ActiveOnly = false)
	    {
	        using (var ctx = NewDataContext)
	        {
	            return ctx.tw_Employees.Where(x => x.PersonID == PersonID && (x.Active || !ActiveOnly)).Select(x => x.ApplicationRoleTypeID)
	                .Union(ctx.tw_Teachers.Where(x => x.PersonID == PersonID && (x.Active || !ActiveOnly)).Select(x => x.ApplicationRoleTypeID))
	                .Union(ctx.tw_Guardians.Where(x => x.PersonID == PersonID && (x.Active || !ActiveOnly)).Select(x => x.ApplicationRoleTypeID))
	                .Union(ctx.tw_Alumnus.Where(x => x.PersonID == PersonID && (x.Active || !ActiveOnly)).Select(x => x.ApplicationRoleTypeID))
	                .Union(ctx.tw_Students.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID))
	                .Union(ctx.tw_Volunteers.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID))
	                .Union(ctx.tw_DonorProfileJoins.Where(x => x.ParentID == PersonID).Select(x => x.ApplicationRoleTypeID))
	                .ToList();
	        }
	    }
	    #endregion

		/// <summary>
		/// The role types a person holds as alumnus, employee, teacher, student, guardian or
		/// volunteer, each once, in role type order.
		/// </summary>
		public static List<ApplicationRoleType> GetQuickForPerson(Guid PersonID)
		{
			using (var ctx = NewDataContext)
			{
				// Concat keeps duplicates, but ids is only used inside Contains, so each role type
				// still appears once. This list has no Active filter and no donor joins, unlike
				// GetUserApplicationRoleTypeIDForPerson.
				var ids = ctx.tw_Alumnus.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID)
					.Concat(ctx.tw_Employees.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID))
					.Concat(ctx.tw_Teachers.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID))
					.Concat(ctx.tw_Students.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID))
					.Concat(ctx.tw_Guardians.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID))
					.Concat(ctx.tw_Volunteers.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID));
				// Runs as one query with ids as a subquery. Rows are loaded with ToList before
				// being wrapped, so the constructor runs in memory.
				return ctx.tw_ApplicationRoleTypes.Where(x => ids.Contains(x.ApplicationRoleTypeID)).OrderBy(x => x.Order)
					.ToList().Select(x => new ApplicationRoleType(x)).ToList();
			}
		}

		/// <summary>
		/// The roles a person holds, each with its record's id and its role type's title:
		/// student, teacher, alumnus, guardian, donor, volunteer, associate and employee (the
		/// first employee record, all of them in Employees). Inactive teacher, alumnus, guardian,
		/// associate and employee records count only with IncludeInactive; employees who have
		/// not started yet only with showPending; a public display lists only employees shown
		/// in the directory.
		/// </summary>
		public static PersonAppRoleSummary GetSummaryForPerson(Guid PersonID, bool IsPublic, bool IncludeInactive, bool showPending = false)
		{
			var summary = new PersonAppRoleSummary { PersonID = PersonID };
			using (var ctx = NewDataContext)
			{
				// Used in the correlated subqueries below to look up each record's role type
				// title. The title is null when the referenced role type row is missing.
				var roles = ctx.tw_ApplicationRoleTypes;

				// Each role takes the first matching record. Only guardians are ordered (by
				// Order), so with several student, teacher or alumnus records the database decides
				// which one is shown.
				var student = ctx.tw_Students.Where(x => x.PersonID == PersonID)
					.Select(x => new { x.StudentID, Title = roles.Where(r => r.ApplicationRoleTypeID == x.ApplicationRoleTypeID).Select(r => r.Title).FirstOrDefault() }).FirstOrDefault();
				if (student != null) { summary.StudentID = student.StudentID; summary.StudentTitle = student.Title; }

				var teacher = ctx.tw_Teachers.Where(x => x.PersonID == PersonID && (IncludeInactive || x.Active))
					.Select(x => new { x.TeacherID, Title = roles.Where(r => r.ApplicationRoleTypeID == x.ApplicationRoleTypeID).Select(r => r.Title).FirstOrDefault() }).FirstOrDefault();
				if (teacher != null) { summary.TeacherID = teacher.TeacherID; summary.TeacherTitle = teacher.Title; }

				var alumnus = ctx.tw_Alumnus.Where(x => x.PersonID == PersonID && (IncludeInactive || x.Active))
					.Select(x => new { x.AlumnusID, Title = roles.Where(r => r.ApplicationRoleTypeID == x.ApplicationRoleTypeID).Select(r => r.Title).FirstOrDefault() }).FirstOrDefault();
				if (alumnus != null) { summary.AlumnusID = alumnus.AlumnusID; summary.AlumnusTitle = alumnus.Title; }

				var guardian = ctx.tw_Guardians.Where(x => x.PersonID == PersonID && (IncludeInactive || x.Active)).OrderBy(x => x.Order)
					.Select(x => new { x.GuardianID, Title = roles.Where(r => r.ApplicationRoleTypeID == x.ApplicationRoleTypeID).Select(r => r.Title).FirstOrDefault() }).FirstOrDefault();
				if (guardian != null) { summary.GuardianID = guardian.GuardianID; summary.GuardianTitle = guardian.Title; }

				// The cast to Guid? makes FirstOrDefault return null, not Guid.Empty, when the
				// person is not a volunteer. Volunteers have no Active filter here.
				var volunteer = ctx.tw_Volunteers.Where(x => x.PersonID == PersonID).Select(x => (Guid?)x.VolunteerID).FirstOrDefault();
				summary.VolunteerID = volunteer;

				// The associate's title comes from the join row itself, not from a role type.
				var associate = ctx.tw_TermJoinProgramJoinPersons.Where(x => x.PersonID == PersonID && (IncludeInactive || x.Active))
					.Select(x => new { x.TermJoinProgramJoinPersonID, x.Title }).FirstOrDefault();
				if (associate != null) { summary.TermJoinProgramJoinPersonID = associate.TermJoinProgramJoinPersonID; summary.AssociateTitle = associate.Title; }
			}

			// Runs after the context is disposed, through DonorProfile.App. It has no Active
			// filter, and the title shown is the profile's CalculatedGivingName.
			var donor = DonorProfile.App.GetByParentID(PersonID).FirstOrDefault();
			if (donor != null) { summary.DonorID = donor.DonorProfileID; summary.DonorTitle = donor.CalculatedGivingName; }

			// "Today" is the client-setting date, and StartDate is compared by date only, so
			// someone starting today already counts. Example: with showPending false, a record
			// starting two days from now is dropped, while one with no StartDate is kept.
			var today = ClientSettingsHelper.ClientNow().Date;
			// Filtering runs in memory over the PagedData returned by Employee.App.GetByPersonID.
			// Example: with IsPublic true and IncludeInactive false, an active record with
			// ShowInDirectory false is dropped.
			summary.Employees = Employee.App.GetByPersonID(PersonID).PagedData
				.Where(e => (IncludeInactive || e.Active)
					&& (showPending || !e.StartDate.HasValue || e.StartDate.Value.Date <= today)
					&& (!IsPublic || e.ShowInDirectory))
				.OrderBy(e => e.ApplicationRoleTypeTitle).ToList();
			// The first record after the title sort supplies EmployeeID and EmployeeTitle.
			var employee = summary.Employees.FirstOrDefault();
			if (employee != null) { summary.EmployeeID = employee.EmployeeID; summary.EmployeeTitle = employee.ApplicationRoleTypeTitle; }

			return summary;
		}
	}
    #endregion
	    #region Extensions
		/// <summary>
		/// Extended view of a role type, serialized under its own XML type name. Each constructor
		/// that takes arguments hands the filling to ApplicationCommon.Apply, and ObjectID is an
		/// extra property not in the model.
		/// </summary>
		[System.Xml.Serialization.XmlType("ApplicationRoleTypeFull",Namespace="https://schemas.example/schemas/ApplicationRoleTypeFull")]
		public class Full : ApplicationRoleType,IExtend<ApplicationRoleType,ApplicationRoleType.Full>
		{
			public Full()
			{
				
			}
			public Full(object obj)
				{
					ApplicationCommon.Apply(this, new object[]{obj});
				}
				
				public Full( object[] args ){
					ApplicationCommon.Apply(this, args);
				}public Guid? ObjectID { get; set; }
		}
		#endregion
	#region SystemFilters
	public class SystemFilters
	{
	  
	}
	#endregion
    #region Misc
    /// <summary>
    /// Run before a role type is deleted: alumni, employees, donor profile joins, teachers,
    /// students, department join people, course join teachers and guardians that reference the role
    /// type are either counted into a confirmation prompt or deleted.
    /// </summary>
    public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
    {
        public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
        {
            // Starts as success; += merges in each child delete's result, so one failure makes the
            // whole collection unsuccessful.
            var vrc = ValidationResultCollection.Success;
            var parent = to_delete as ApplicationRoleType;
            // A deleted object of any other type passes through with a success result.
            if (parent == null) return vrc;
            // The scope is completed only when every result succeeded. Disposing it without
            // Complete rolls back any work enlisted in it.
            using (var scope = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
            {
                string str = "";
                int cnt = 0;

                // Pattern repeated for each dependent table. When confirmed, every record is
                // deleted with Confirmed true, so its own cascade also proceeds. Otherwise the
                // count is appended to the HTML prompt. A null TotalRecords fails the > 0 test,
                // and that table is skipped.
                var alum = Alumnus.App.GetByApplicationRoleTypeID(parent.ApplicationRoleTypeID, null);
                if (alum != null && alum.TotalRecords > 0)
                {
                    if (Confirmed)
                    {
                        foreach (var c in alum)
                            vrc += Alumnus.App.Delete(c.AlumnusID, true);
                    }
                    else
                    {
                        cnt = alum.TotalRecords ?? 0;
                        if (cnt > 0)
                            str += String.Format("<b>{0}</b> Alumni records will also be deleted.<br/>", cnt);

                    }
                }
                int emp_cnt = 0;
                var employee = Employee.App.GetByApplicationRoleTypeID(parent.ApplicationRoleTypeID, null);
                if (employee != null && employee.TotalRecords > 0)
                {
                    if (Confirmed)
                    {
                        foreach (var c in employee)
                            vrc += Employee.App.Delete(c.EmployeeID, true);
                    }
                    else
                    {
                        emp_cnt = employee.TotalRecords ?? 0;
                        if (emp_cnt > 0)
                            str += String.Format("<b>{0}</b> Employees will also be deleted.<br/>", emp_cnt);

                    }
                }
                int donor_cnt = 0;
                var donor = DonorProfileJoin.App.GetByApplicationRoleTypeID(parent.ApplicationRoleTypeID, null);
                if (donor != null && donor.TotalRecords > 0)
                {
                    if (Confirmed)
                    {
                        foreach (var c in donor)
                            vrc += DonorProfileJoin.App.Delete(c.DonorProfileJoinID, true);
                    }
                    else
                    {
                        donor_cnt = donor.TotalRecords ?? 0;
                        if (donor_cnt > 0)
                            str += String.Format("<b>{0}</b> Donor Profile Joins will also be deleted.<br/>", donor_cnt);

                    }
                }
                int teacher_cnt = 0;
                var teacher = Teacher.App.GetByApplicationRoleTypeID(parent.ApplicationRoleTypeID, null);
                if (teacher != null && teacher.TotalRecords > 0)
                {
                    if (Confirmed)
                    {
                        foreach (var c in teacher)
                            vrc += Teacher.App.Delete(c.TeacherID, true);
                    }
                    else
                    {
                        teacher_cnt = teacher.TotalRecords ?? 0;
                        if (teacher_cnt > 0)
                            str += String.Format("<b>{0}</b> Teachers will also be deleted.<br/>", teacher_cnt);

                    }
                }
                int student_cnt = 0;
                var student = Student.App.GetByApplicationRoleTypeID(parent.ApplicationRoleTypeID, null);
                if (student != null && student.TotalRecords > 0)
                {
                    if (Confirmed)
                    {
                        foreach (var c in student)
                            vrc += Student.App.Delete(c.StudentID, true);
                    }
                    else
                    {
                        student_cnt = student.TotalRecords ?? 0;
                        if (student_cnt > 0)
                            str += String.Format("<b>{0}</b> Students will also be deleted.<br/>", student_cnt);

                    }
                }
                int department_cnt = 0;
                var department = DepartmentJoinPerson.App.GetByApplicationRoleTypeID(parent.ApplicationRoleTypeID, null);
                if (department != null && department.TotalRecords > 0)
                {
                    if (Confirmed)
                    {
                        foreach (var c in department)
                            vrc += DepartmentJoinPerson.App.Delete(c.DepartmentJoinPersonID, true);
                    }
                    else
                    {
                        department_cnt = department.TotalRecords ?? 0;
                        if (department_cnt > 0)
                            str += String.Format("<b>{0}</b> Department Join People will also be deleted.<br/>", department_cnt);

                    }
                }
                int courses_cnt = 0;
                var courses = CourseJoinTeacher.App.GetByApplicationRoleTypeID(parent.ApplicationRoleTypeID, null);
                if (courses != null && courses.TotalRecords > 0)
                {
                    if (Confirmed)
                    {
                        foreach (var c in courses)
                            vrc += CourseJoinTeacher.App.Delete(c.CourseJoinTeacherID, true);
                    }
                    else
                    {
                        courses_cnt = courses.TotalRecords ?? 0;
                        if (courses_cnt > 0)
                            str += String.Format("<b>{0}</b> Course Join Teachers will also be deleted.<br/>", courses_cnt);

                    }
                }
                int guardian_cnt = 0;
                var guardian = Guardian.App.GetByApplicationRoleTypeID(parent.ApplicationRoleTypeID, null);
                if (guardian != null && guardian.TotalRecords > 0)
                {
                    if (Confirmed)
                    {
                        foreach (var c in guardian)
                            vrc += Guardian.App.Delete(c.GuardianID, true);
                    }
                    else
                    {
                        guardian_cnt = guardian.TotalRecords ?? 0;
                        if (guardian_cnt > 0)
                            str += String.Format("<b>{0}</b> Guardians will also be deleted.<br/>", guardian_cnt);

                    }
                }



                // The prompt is added only when something was counted, which happens only on the
                // unconfirmed path, and no error occurred. Example: 3 alumni and 2 teachers give
                // "Are you sure…" followed by two bolded count lines.
                if (!String.IsNullOrEmpty(str) && vrc.WasSuccessful)
                    vrc.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ConfirmDelete, Message = "Are you sure you want to delete this record?<br/><br/>" + str });
                // On the unconfirmed path nothing was deleted, so completing the scope commits no
                // child deletes.
                if (vrc.WasSuccessful)
                    scope.Complete();
                return vrc;
            }
        }
    }
    #endregion
    #region PickLists



            /// <summary>
            /// Supplies title/ID pairs sorted by Title. A key may narrow the list to a single
            /// ApplicationRoleTypeID.
            /// </summary>
            public class ApplicationRoleTypePickList : PickList
{
    public override List<PickListItem> GetItems(object key)
    {
        var ret = new List<PickListItem>();

        var qm = QueryModifier.EnsureDefaultSorting(null, "Title");
        PagedResult<ApplicationRoleType.Full> objects = null;
        bool proceed = true;
        // Any key that is not a ParameterDictionary, including null, becomes an empty dictionary,
        // so the search is unfiltered.
        var key_dict = key as ParameterDictionary ?? new ParameterDictionary();
                    if (key_dict != null && key_dict.ContainsKey("ApplicationRoleTypeID") )
                    {
                        var key_val = key_dict["ApplicationRoleTypeID"];
                        if(key_val != null)
                        qm.AddSearch("ApplicationRoleTypeID", key_val.ToString());


                    }


        if (proceed)
        objects = ApplicationRoleType.App.Search(qm);
        // An empty result becomes a single "None to display" item with a null value, not an empty
        // list.
        if (objects == null || objects.TotalRecords == 0)
        {
            return new List<PickListItem> { new PickListItem(@"None to display", null) };
        }
        foreach (var obj in objects)
        {
            ret.Add(new PickListItem(Convert.ToString(obj.Title), Convert.ToString(obj.ApplicationRoleTypeID)));
        }
        return ret;
    }
    public override Type OperatingOnType
    {
        get { return typeof(ApplicationRoleType); }
        // The setter ignores assignments; the type is fixed.
        set {  }
    }
	public override Type FinderType
    {
        // The view used as the finder for this pick list.
        get { return typeof (ApplicationRoleTypeView); }
    }
}
    #endregion

}
}
