/*
 * Defines a department record mapped to the tw_Department table, whose attributes on each property
 * give the platform's generic CRUD layer its rules for required fields, search, display and
 * default values. The nested App class adds queries: departments not yet linked to a given person,
 * and lookup-or-create by title. The nested CascadingDelete refuses deletion while course
 * templates or person links still reference the department, and does its checks inside a
 * read-committed transaction. A pick list turns a title-sorted search into drop-down items, and
 * the Full subclass is the extended type that searches return.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	[Galsanex.Common.Lib.Application.OrderedTrait]
	    [GenerateOrder("DepartmentID", "Title", "Description", "IsAcademic", "Order")]
	[Department.CascadingDelete]
	public class Department : GalsanexPlatformObject<Department, tw_Department>, IFilterable
	{
		/// <summary>
		/// The key gets a new Guid when a record is created and is hidden and disabled, so users
		/// never set or change it.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid)]
		        [IsRequired][NiceName("Department")][Sortable][DataField]        [DoNotEncode][Hidden][Disabled]public Guid DepartmentID { get; set; }
        [IsRequired][NiceName("Title")][Sortable][DataField]        [DoNotEncode][StringLength(100)][Searchable][NewValue("")]public String Title { get; set; }
        [NiceName("Description")][Sortable][DataField]        [DoNotEncode][StringLength(1000)][Searchable][NewValue("")][IsTextArea]public String Description { get; set; }
        [NiceName("Is Academic")][Sortable][DataField]        [DoNotEncode][BoolDisplay("Yes", "No", "unknown")][NewValue(false)]public Boolean IsAcademic { get; set; }
        [IsRequired][NiceName("Order")][Sortable][DataField]        [DoNotEncode][Searchable]public Int32 Order { get; set; }
        /// <summary>
        /// Created and Modified default to the SQL server's current time on new records and are
        /// read-only in forms.
        /// </summary>
        [IsRequired][NiceName("Created")][Sortable][DataField]        [DoNotEncode][Disabled][NewValue(NewValue.SpecialValue.SqlNow)][DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]public DateTime Created { get; set; }
        [NiceName("Created By")][Sortable][DataField]        [DoNotEncode][Disabled]public Guid? CreatedBy { get; set; }
        [IsRequired][NiceName("Modified")][Sortable][DataField]        [DoNotEncode][Disabled][NewValue(NewValue.SpecialValue.SqlNow)][DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]public DateTime Modified { get; set; }
        [NiceName("Modified By")][Sortable][DataField]        [DoNotEncode][Disabled]public Guid? ModifiedBy { get; set; }



		    #region Constructors
		    public Department() { }
		    public Department(tw_Department obj) : base(obj) { }
		    #endregion


		    #region Overrides / Interfaces
		    public override DataContext GetDataContext()
		    {
		        // Each context uses the inherited connection string and a command timeout of 36000
		        // seconds, which is ten hours.
		        return new PlatformDataContext(GetConnectionString()){ CommandTimeout = 36000 };
		    }

		    /// <summary>
		    /// Every read of this property creates a new context, so the caller owns it and must
		    /// dispose it, as the using blocks below do.
		    /// </summary>
		    protected static PlatformDataContext NewDataContext
		    {
		        get { return new Department().GetDataContext() as PlatformDataContext; }
		    }

		    /// <summary>
		    /// The filter ID goes into a QueryModifier's FilterID, the base search query is built
		    /// and the modifier applied, and the rows are counted before the context is disposed.
		    /// </summary>
		    int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		    {
		        var queryModifier = new QueryModifier()
		        {
		            FilterID = FilterIDOrFilterConditionID
		        };

		        using (var ctx = NewDataContext)
		        {
		            var query = App.search_query(ctx, queryModifier);
		            var total = query.Apply(ctx, queryModifier).Count();

		            return total;
		        }
		    }
		
		    public override Int32 GetSystemClassId()
		    {
		        // Any caller asking for a system class id gets an exception, so Department can't
		        // be used where one is required.
		        throw new Exception("The type Department does not have its SystemClassId set!");
		    }
		    public override string SecurableName
		    {
		        get
		        {
		            return "Department";
		        }
		    }
		    #endregion
		
		
		    #region Apps
		    public class App : GalsanexCrudApplicationLogic<Department, tw_Department, Full, Guid, App>
		    {
		        /// <summary>
		        /// Keeps only departments whose ID has no join row for PersonID; the join-table
		        /// subquery is part of the same query rather than loaded first, and modifier may be
		        /// null, in which case null is passed on to search_query and Apply.
		        /// </summary>
		        public static PagedResult<Full> GetNotInPerson(Guid PersonID, QueryModifier modifier = null)
		        {
		            //  Get all the Departments not linked with the given Person and return 
		            using (var ctx = NewDataContext)
		            {
		                var table = ctx.tw_DepartmentJoinPersons;

		                var query = search_query(ctx, modifier).Where(a => !table.Where(b => b.PersonID == PersonID).Select(b => b.DepartmentID)
		                                                .Contains(a.DepartmentID));

		                return query.Apply(ctx, modifier);
		            }
		        }

		        /// <summary>
		        /// Looks for the first department whose Title equals the argument; if none exists,
		        /// a new one is created with IsAcademic set to true and saved through Update, so a
		        /// second call with the same title finds the saved row.
		        /// </summary>
		        public static Department GetOrCreate(string Title)
		        {
		            Department department;
		            using (var ctx = NewDataContext)
		            {
		                department = ctx.tw_Departments.Where(x => x.Title == Title).Select(x => new Department(x)).FirstOrDefault();
		                if (department != null) return department;
		                department = New();
		                department.Title = Title;
		                department.IsAcademic = true;
		                var validation = Update(department);
		                // A failed save returns null rather than the unsaved object, so callers
		                // must check for null.
		                if (validation.WasSuccessful == false) return null;
		            }
		            return department;
		        }
		        
		    }
		    #endregion
		
		    public class SystemFilters
		    {
		    
		    }

		
		            public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects that aren't Departments pass without checks; otherwise each nonzero count of
            /// course templates or person links adds a blocking result, for example 3 templates
            /// give "Cannot delete because &lt;b&gt;3&lt;/b&gt; Course Templates…".
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var validation = ValidationResultCollection.Success;
                var dep = to_delete as Department;
                if (dep == null) return validation;
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    var message = "";

                    var templates = CourseTemplate.App.GetByDepartmentID(dep.DepartmentID, null);
                    if (templates != null && templates.TotalRecords > 0)
                        validation += ValidationResult.Exception($"Cannot delete because <b>{templates.TotalRecords}</b> Course Templates are using this Departments");
                    
                    var persons = DepartmentJoinPerson.App.GetByDepartmentID(dep.DepartmentID, null);
                    if (persons != null && persons.TotalRecords > 0)
                        validation += ValidationResult.Exception($"Cannot delete because <b>{persons.TotalRecords}</b> Persons are using this Departments");

                    if(!string.IsNullOrEmpty(message) && validation.WasSuccessful) validation.AddResult(new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + message
                    });

                    // The transaction is completed only when no blocking result was added;
                    // otherwise disposing it without Complete leaves it uncommitted.
                    if (validation.WasSuccessful) trans.Complete();
                    return validation;
                }
            }
        }
		#region Extended
		[XmlType("DepartmentFull", Namespace = "https://www.jalmevo.example/schemas/DepartmentFull")]
		    public class Full : Department, IExtend<Department, Full>
		    {
		        public Full() { }
		        /// <summary>
		        /// Both constructors fill the new object through ApplicationCommon.Apply; a single
		        /// object is wrapped in a one-element array first.
		        /// </summary>
		        public Full(object obj) 
		        {
		            ApplicationCommon.Apply(this, new object[] { obj });
		        }
		        public Full(Object[] args) 
		        {
		            ApplicationCommon.Apply(this, args);
		        }
		    }
		#endregion Extended
		
		public class DepartmentPickList : PickList
        {
            /// <summary>
            /// Searches all departments sorted by Title; each item shows the title and carries the
            /// department ID as its value, and an empty search yields one "None to display" item
            /// instead of an empty list.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var rtn = new List<PickListItem>();
                    //  get the data to show in the drop down
                    var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                    PagedResult<Department.Full> results = null;

                    var includeIDs = (key as ParameterDictionary) ?? new ParameterDictionary();
                    var getResults = true;

                    if (getResults) results = Department.App.Search(modifier);
                    if (results == null || results.TotalRecords == 0)
                    {
                        return new List<PickListItem>() { new PickListItem("None to display") };
                    }

                foreach (var item in results) rtn.Add(new PickListItem(item.Title.ToString(), item.DepartmentID.ToString()));
                return rtn;
            }
            /// <summary>
            /// The setter discards assignments, so the pick list always reports Department as its
            /// type.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Department); } set { } }
            public override Type FinderType { get { return typeof(Views.DepartmentView); } }
        }

	}
}
