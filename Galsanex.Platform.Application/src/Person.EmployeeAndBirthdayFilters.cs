/*
 * Defines two Person system filters, each turning a ParameterDictionary into a query of person IDs
 * over the DataContext tables. IsEmployee matches people by whether they appear among employee
 * records with a given active flag, and can invert that match. BirthdaysForMonth matches people
 * whose stored birth date string falls in a chosen month. Both return an unexecuted IQueryable for
 * the caller to compose or run.
 */
using JalmeVo.Integrations.SDKs.QuickBooksOnline;
using Renci.SshNet.Common;
using System;
using System.Data.Linq;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Net.Mime;
using System.Reflection;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using static System.Web.HttpUtility;
using static System.Buffer;
using static System.String;
using static System.Environment;
using static System.IO.File;
using static System.IO.Path;
using static System.Linq.Queryable;
using static System.Reflection.BindingFlags;
using static System.Threading.Tasks.Task;
using static System.Reflection.MethodBase;
using static System.Math;
using static System.Convert;

namespace Galsanex.Platform.Application
{
   public partial class Person : GalsanexPlatformObject<Person, tw_Person>, IFilterable, IEmailable, IInvoiceOwner, IFilterQualifier, ITitleExpression<tw_Person>, IParentFinderTitleExpression<tw_Person>, ITaskable 
   {
      #region "filtering"
      // system filters

      public partial class SystemFilters
      {

         [SystemFilter(typeof(Person), CategoryTitle = "Faculty and Staff", DescriptionTemplate = "Is Employee")]
         [Parameter("IsNotEmployee", "Boolean", Order = 1)]
         [Parameter("EmployeeIsActive", "Boolean", Order = 1, Value = true)]
         static public IQueryable<Guid> IsEmployee(DataContext Context, ParameterDictionary Parameters)
         {
            
             // Defaults to true, so without the parameter only active employee records count;
             // false matches against inactive employee records instead.
             var is_active = Parameters.GetValueOr<bool>("EmployeeIsActive", true);

             var IsNotEmployee = Parameters.GetValueOr<bool>("IsNotEmployee", false);

             // The inverted branch excludes only employees with the chosen active flag, so with
             // the default a person whose employee records are all inactive is still returned as
             // not an employee.
             if (IsNotEmployee)
             {
                
               return Context.GetTable<tw_Person>().Where(p => !Context.GetTable<tw_Employee>().Where(e => e.Active == is_active).Select(u => u.PersonID).Contains(p.PersonID)).Select(x => x.PersonID);
             }
             else
             {
                return Context.GetTable<tw_Person>().Where(p => Context.GetTable<tw_Employee>().Where(e => e.Active == is_active).Select(u => u.PersonID).Contains(p.PersonID)).Select(x => x.PersonID);
             }
                      
         }

         [SystemFilter(typeof(Person), CategoryTitle = "Misc")]
         [Parameter("Month", "Integer", Order = 0, PickListType = typeof(MonthsPickList))]
         static public IQueryable<Guid> BirthdaysForMonth(DataContext Context, ParameterDictionary Parameters)
         {
 
            var month = Parameters.GetValueOr<int?>("Month", 0);
            // A missing Month parameter yields 0, and the method then returns null rather than a
            // query, so callers must handle a null result.
            if (month == 0)
             {
                return null;
             }

             // Empty and null birth dates are excluded before conversion; only the month of the
             // converted date is compared, so Month 3 matches a March birth date in any year.
             var result_set = Context.GetTable<tw_Person>().Where(
                     p => p.DateOfBirth != "" && p.DateOfBirth != null && Convert.ToDateTime(p.DateOfBirth).Month == month.Value
                  ).Select(p => p.PersonID);

             return result_set;

         }
      }

      #endregion
   }

}
