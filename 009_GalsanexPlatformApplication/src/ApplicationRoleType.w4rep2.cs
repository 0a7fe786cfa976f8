using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class ApplicationRoleType
    {
        public partial class App
        {
            /// <summary>
            /// The role types a person holds as alumnus, employee, teacher, student, guardian or
            /// volunteer, each once, in role type order.
            /// </summary>
            public static List<ApplicationRoleType> GetQuickForPerson(Guid PersonID)
            {
                using (var ctx = NewDataContext)
                {
                    var ids = ctx.tw_Alumnus.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID)
                        .Concat(ctx.tw_Employees.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID))
                        .Concat(ctx.tw_Teachers.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID))
                        .Concat(ctx.tw_Students.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID))
                        .Concat(ctx.tw_Guardians.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID))
                        .Concat(ctx.tw_Volunteers.Where(x => x.PersonID == PersonID).Select(x => x.ApplicationRoleTypeID));
                    return ctx.tw_ApplicationRoleTypes.Where(x => ids.Contains(x.ApplicationRoleTypeID)).OrderBy(x => x.Order)
                        .ToList().Select(x => new ApplicationRoleType(x)).ToList();
                }
            }
        }
    }
}
