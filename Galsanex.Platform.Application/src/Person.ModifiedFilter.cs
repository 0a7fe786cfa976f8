/*
 * Adds a Person system filter that finds the IDs of people whose own record, or any of the listed
 * related records, was modified before or after a chosen date. It reads an operator and a date,
 * converts the date from the client's time zone setting to UTC, and builds one deferred query that
 * unions person IDs from each table. Missing parameters or an unknown operator give null instead
 * of a query.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Person
        : GalsanexPlatformObject<Person, Data.tw_Person>
        , IEmailable
        , ITaskable
        , IFilterQualifier
        , IFilterable
        , IParentFinderTitleExpression<Data.tw_Person>
        , IInvoiceOwner
        , ITitleExpression<tw_Person>
    {
        public partial class SystemFilters
        {
            /// <summary>
            /// These attributes register the method as a Person filter in the Misc category. The
            /// description template shows the operator and the date in general format, and the
            /// operator comes from SimpleDateOperatorPickList.
            /// </summary>
            [SystemFilter(typeof(Person), DescriptionTemplate ="Modified {Operator} {SimpleDate:g}", CategoryTitle = "Misc")]
            [@Parameter("Operator", "String", Order = 0, PickListType = typeof(SimpleDateOperatorPickList))]
            [@Parameter("SimpleDate", "DateTime", Order = 1)]
            public static IQueryable<Guid> ModifiedByDate(DataContext Context, ParameterDictionary Parameters)
            {
                // No fallback is given. A missing entry leaves op empty or null, or leaves date
                // without a value, and the check below then returns null.
                var op = Parameters.GetValueOr<string>("Operator");
                var date = Parameters.GetValueOr<DateTime?>("SimpleDate");
                if (string.IsNullOrEmpty(op) || !date.HasValue)
                    return null;

                // Only the exact strings "Before" and "After" match, and case matters, so any
                // other value falls through to the final null.
                if (op == "Before")
                {
                    // The date is adjusted by MakeStartDate, read as a time in the client's
                    // Timezone setting, and converted to UTC before it is compared with the
                    // Modified columns. The lambdas below capture this converted value.
                    date = TimeZoneInfo.ConvertTimeToUtc(date.Value.MakeStartDate(), ClientSettingBase<TimeZoneInfo, ClientSettings.Timezone>.GetValue());
                    // Each table gives the ID of the person it belongs to, and course-teacher
                    // links reach it through their teacher. Union removes duplicates, so a person
                    // matched by several tables appears once. The test is strict, so a row
                    // modified exactly at the converted instant is excluded.
                    return Context.GetTable<tw_Person>().Where(x => x.Modified < date.Value).Select(x => x.PersonID)
                        .Union(Context.GetTable<tw_AddressJoin>().Where(x => x.Modified < date).Select(x=>x.ParentID))
                        .Union(Context.GetTable<tw_EmailAddress>().Where(x => x.Modified < date).Select(x=>x.ParentID))
                        .Union(Context.GetTable<tw_PhoneNumberJoin>().Where(x => x.Modified < date).Select(x=>x.ParentID))
                        .Union(Context.GetTable<tw_TagJoin>().Where(x => x.Modified < date).Select(x => x.ParentID))
                        .Union(Context.GetTable<tw_Guardian>().Where(x => x.Modified < date).Select(x => x.PersonID))
                        .Union(Context.GetTable<tw_Student>().Where(x => x.Modified < date).Select(x => x.PersonID))
                        .Union(Context.GetTable<tw_DonorProfileJoin>().Where(x => x.Modified < date).Select(x => x.ParentID))
                        .Union(Context.GetTable<tw_Teacher>().Where(x => x.Modified < date).Select(x => x.PersonID))
                        .Union(Context.GetTable<tw_CourseJoinTeacher>().Where(x => x.Modified < date).Select(x => x.tw_Teacher.PersonID))
                        .Union(Context.GetTable<tw_Employee>().Where(x => x.Modified < date).Select(x => x.PersonID))
                        .Union(Context.GetTable<tw_Alumnus>().Where(x => x.Modified < date).Select(x => x.PersonID))
                        .Union(Context.GetTable<tw_TermJoinProgramJoinPerson>().Where(x => x.Modified < date).Select(x => x.PersonID));
                }
                if (op == "After")
                {
                    // This mirrors the Before branch with the same tables but uses MakeEndDate and
                    // the opposite comparison.
                    date = TimeZoneInfo.ConvertTimeToUtc(date.Value.MakeEndDate(), ClientSettingBase<TimeZoneInfo, ClientSettings.Timezone>.GetValue());
                    return Context.GetTable<tw_Person>().Where(x => x.Modified > date.Value).Select(x => x.PersonID)
                        .Union(Context.GetTable<tw_AddressJoin>().Where(x => x.Modified > date).Select(x=>x.ParentID))
                        .Union(Context.GetTable<tw_EmailAddress>().Where(x => x.Modified > date).Select(x=>x.ParentID))
                        .Union(Context.GetTable<tw_PhoneNumberJoin>().Where(x => x.Modified > date).Select(x=>x.ParentID))
                        .Union(Context.GetTable<tw_TagJoin>().Where(x => x.Modified > date).Select(x => x.ParentID))
                        .Union(Context.GetTable<tw_Guardian>().Where(x => x.Modified > date).Select(x => x.PersonID))
                        .Union(Context.GetTable<tw_Student>().Where(x => x.Modified > date).Select(x => x.PersonID))
                        .Union(Context.GetTable<tw_DonorProfileJoin>().Where(x => x.Modified > date).Select(x => x.ParentID))
                        .Union(Context.GetTable<tw_Teacher>().Where(x => x.Modified > date).Select(x => x.PersonID))
                        .Union(Context.GetTable<tw_CourseJoinTeacher>().Where(x => x.Modified > date).Select(x => x.tw_Teacher.PersonID))
                        .Union(Context.GetTable<tw_Employee>().Where(x => x.Modified > date).Select(x => x.PersonID))
                        .Union(Context.GetTable<tw_Alumnus>().Where(x => x.Modified > date).Select(x => x.PersonID))
                        .Union(Context.GetTable<tw_TermJoinProgramJoinPerson>().Where(x => x.Modified > date).Select(x => x.PersonID));
                }
                // Reached when the operator is neither Before nor After.
                return null;
            }
        }
    }
}
