/*
 * Adds employee query and write logic on top of the generic CRUD base. It covers foreign-key
 * lookups, new records with a preset key, extra joined columns for searches, an update that
 * reconciles metadata in the same transaction, and a directory listing of current staff. Most
 * queries start from search_query and finish with Apply, which takes a QueryModifier carrying
 * filters, sorts and paging. A delete hook and a pick list that turns search rows into title and
 * ID items sit alongside.
 */
using System;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using System.Transactions;
using Galsanex.Common.Lib.Linq;
using System.Linq;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class Employee
    {
        public class App : GalsanexCrudApplicationLogic<Employee, tw_Employee, Full, Guid, App>
        {

            /// <summary>
            /// Adds a Guid column filter on ApplicationRoleTypeID and runs the base Search. A
            /// modifier passed in by the caller is changed in place, so its other filters and sorts
            /// combine with this one.
            /// </summary>
            public static PagedResult<Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
            {
                modifier = modifier == null ? new QueryModifier() : modifier;
                modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Creates a new Employee through the base New with ApplicationRoleTypeID preset in the
            /// parameter dictionary; the other NewWith methods do the same for their own key.
            /// </summary>
            public static Employee NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
            {
                var GalsanexObject = New(new ParameterDictionary().AddTo("ApplicationRoleTypeID", ApplicationRoleTypeID));
                return GalsanexObject;
            }

            /// <summary>
            /// Follows the same pattern as GetByApplicationRoleTypeID, filtering on EmailAddressID,
            /// which is passed in its string form.
            /// </summary>
            public static PagedResult<Full> GetByEmailAddressID(Guid EmailAddressID, QueryModifier modifier = null)
            {
                modifier = modifier == null ? new QueryModifier() : modifier;
                modifier.AddColumnFilter(new ColumnFilter("EmailAddressID", "System.Guid", EmailAddressID.ToString()));

                return Search(modifier);
            }

            public static Employee NewWithEmailAddressID(Guid EmailAddressID)
            {
                var GalsanexObject = New(new ParameterDictionary().AddTo("EmailAddressID", EmailAddressID));
                return GalsanexObject;
            }

            public static PagedResult<Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                modifier = modifier == null ? new QueryModifier() : modifier;
                modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));

                return Search(modifier);
            }

            public static Employee NewWithPersonID(Guid PersonID)
            {
                var GalsanexObject = New(new ParameterDictionary().AddTo("PersonID", PersonID));
                return GalsanexObject;
            }



            /// <summary>
            /// Builds a new dictionary on each call, keyed by names that match Full properties.
            /// Each value is an expression over tw_Employee that follows its tw_Person link, so it
            /// can run inside the query. For a person with Firstname "Ana" and Lastname "Ruiz",
            /// PersonNiceTitle yields "Ana Ruiz".
            /// </summary>
            public override Dictionary<String, Expression<Func<tw_Employee, object>>> AdditionalSelections(DataContext Context)
            {
                Dictionary<String, Expression<Func<tw_Employee, object>>> aims = new
                Dictionary<string, Expression<Func<tw_Employee, object>>>();

                aims.Add("PersonNiceTitle", x => x.tw_Person.Firstname + " " + x.tw_Person.Lastname);
                aims.Add("Firstname", x => x.tw_Person.Firstname);
                aims.Add("Lastname", x => x.tw_Person.Lastname);
                aims.Add("Gender", x => x.tw_Person.Gender);

                return aims;
            }

            /// <summary>
            /// Runs the base update first. Only when that succeeds, and Changes carries both a
            /// SystemMetaDatas dictionary and a SystemMetaDataGroupID, does it reconcile the
            /// employee's metadata values under the Employee class ID. Both steps share one
            /// read-committed transaction, which is completed only if the combined result is still
            /// successful; otherwise disposing it rolls back the row update as well.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                using (var tx = TransactionHelper.NewReadCommitted())
                {
                    // Qualified with the base type so the call reaches the inherited Update and
                    // not this method. An exception thrown here is outside the try below and
                    // leaves the using block with the transaction uncompleted.
                    var vrc = GalsanexCrudApplicationLogic<Employee, tw_Employee, Full, Guid, App>.Update(PrimaryKeyID, Changes);

                    try
                    {
                        if (vrc.WasSuccessful)
                        {
                            var md = Changes.GetValueOr<ParameterDictionary>("SystemMetaDatas", null);

                            if (md != null)
                            {
                                var groupID = Changes.GetValueOr<Guid?>("SystemMetaDataGroupID", null);

                                if (groupID != null)
                                    vrc += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, new Employee().GetSystemClassId(), null, groupID.Value, md, false);
                            }
                                
                            if (vrc.WasSuccessful)
                                tx.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are returned inside the result instead of being thrown. If the
                        // error came before tx.Complete, the transaction rolls back when it is
                        // disposed.
                        vrc.Add(ex);
                    }

                    return vrc;
                }
               
            }

            /// <summary>
            /// Counts rows with Active set on a fresh data context and returns true when at least
            /// one exists; LeftDate and ShowInDirectory play no part.
            /// </summary>
            public static bool AreThereActiveEmployees()
            {
                using (var context = Employee.NewDataContext)
                {
                    return context.tw_Employees.Where(x => x.Active).Count() > 0;
                }
            }

            /// <summary>
            /// A flat record that holds every employee value, including dates and flags, as a
            /// string, plus a MetaData map from name to value.
            /// </summary>
            public class FindEmployee
            {
                public string ExternalDbID { get; set; }
                public string ExternalDbName { get; set; }
                public string PersonsExternalDbID { get; set; }
                public string Firstname { get; set; }
                public string Lastname { get; set; }
                public string EmployeeTitle { get; set; }
                public string EmployeePosition { get; set; }
                public string EmployeeRole { get; set; }
                public string EmployeeIdentification { get; set; }
                public string EmployeeShowInDirectory { get; set; }
                public string EmployeeStartDate { get; set; }
                public string EmployeeLeftDate { get; set; }
                public string EmployeeLeftReason { get; set; }
                public string EmployeeActive { get; set; }
                public Dictionary<string, string> MetaData { get; set; }
            }

            /// <summary>
            /// Lists the employees shown in the portal directory: those that are active, marked
            /// ShowInDirectory, and have either no LeftDate or one later than the current UTC time.
            /// For example, an employee whose LeftDate was yesterday is left out, while one leaving
            /// next week still appears. The modifier feeds both search_query and Apply, so its
            /// filters and paging apply on top of these conditions.
            /// </summary>
            public static PagedResult<Employee.Full> GetListForPortal(QueryModifier modifier = null)
            {
                using (var context = NewDataContext)
                {
                    var now = DateTime.UtcNow;

                    var query = search_query(context, modifier);

                    var query2 = from e in query
                                 where
                                     (e.LeftDate != null && e.LeftDate > now || e.LeftDate == null) &&
                                     e.ShowInDirectory && e.Active
                                 select new Full(e)
                                 {
                                     PersonNiceTitle = e.PersonNiceTitle,
                                     PersonTitle = e.PersonTitle,
                                     Title = e.Title,
                                     Position = e.Position,
                                     ApplicationRoleTypeID = e.ApplicationRoleTypeID,
                                     ApplicationRoleTypeTitle = e.ApplicationRoleTypeTitle
                                 };

                    // With no caller sorts, rows are ordered by role title and then by person
                    // title. When the caller supplies sorts, nothing is added here and ordering is
                    // left to Apply.
                    if (modifier == null || !modifier.HasSorts)
                    {
                        query2 = query2
                                .OrderBy(x => x.ApplicationRoleTypeTitle)
                                .ThenBy(x => x.PersonTitle);
                    }

                    return query2.Apply(context, modifier);
                }
            }

            /// <summary>
            /// This function gets employee based on a person ID and role ID
            /// </summary>
            public static Full Get(Guid PersonID, Guid ApplicationRoleTypeID)
            {
                // Returns the first search row that matches both the person and the role, or null
                // when none does. No ordering is applied, so if several rows match, which one
                // comes first is not fixed.
                using (var ctx = Employee.NewDataContext)
                {
                    return (from l in App.search_query(ctx, null)
                            where
                               l.PersonID == PersonID && l.ApplicationRoleTypeID == ApplicationRoleTypeID
                            select l).FirstOrDefault();
                }
            }

        }

        public class SystemFilters
        {
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Anything that is not an Employee passes through with a success result. For an
            /// Employee, the work runs in a read-committed transaction that is completed only while
            /// the result stays successful.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var vrc = ValidationResultCollection.Success;

                var d = to_delete as Employee;

                if (d == null)
                    return vrc;

                using (var tx = TransactionHelper.NewReadCommitted())
                {
                    string cascade_string = "";

                    if (!string.IsNullOrEmpty(cascade_string))
                        if (vrc.WasSuccessful)
                            vrc.AddResult(new ValidationResult
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                                Message = "Are you sure you want to delete this record?<br/><br/>" + cascade_string
                            });

                    if (vrc.WasSuccessful)
                        tx.Complete();

                }

                return vrc;
            }
        }

        public class EmployeePickList : PickList
        {
            /// <summary>
            /// Builds title and ID items from an employee search sorted by Title by default. A
            /// ParameterDictionary key with a non-null EmployeeID narrows the search to that ID;
            /// any other key, including null, searches without it. An empty or missing result
            /// yields the single item "None to display" with a null value.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> returnItems = new List<PickListItem>();

                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<Employee.Full> table = null;
                bool retrieve_items = true;

                var paramDict = (key as ParameterDictionary) ?? new ParameterDictionary();

                if (paramDict != null && paramDict.ContainsKey("EmployeeID"))
                {
                    var Value = paramDict["EmployeeID"];

                    if(Value != null)
                        modifier.AddSearch("EmployeeID", Value.ToString());
                }

                if (retrieve_items)
                    table = Employee.App.Search(modifier);

                if (table == null || table.TotalRecords == 0)
                {
                    return new List<PickListItem> {
                    new PickListItem { Text = "None to display", Value = null }
                };
                }
                else
                {
                    foreach (var row in table)
                        returnItems.Add(new PickListItem { Text = Convert.ToString(row.Title), Value = Convert.ToString(row.EmployeeID) });

                    return returnItems;
                }
            }

            /// <summary>
            /// The setter ignores any assigned value, so this property always reads as Employee.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(Employee);
                }
                set { }
            }

            public override Type FinderType
            {
                get
                {
                    return typeof(EmployeeView);
                }
            }
        }

    }
}
