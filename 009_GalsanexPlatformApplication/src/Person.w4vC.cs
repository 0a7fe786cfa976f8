using System;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Person
    {
        public partial class App
        {
            /// <summary>
            /// A null or empty PersonID returns null. Otherwise the newest user of the person by
            /// Created is returned, or null if the person has none.
            /// </summary>
            public static Guid? GetMostRecentUserIDByPersonID(Guid? PersonID)
            {
                if (PersonID == null || PersonID == Guid.Empty)
                    return null;
                using (var ctx = NewDataContext)
                {
                    var result = ctx.tw_Users.Where(u => u.PersonID == PersonID).Select(u => new { UserID = u.UserID, Created = u.Created }).OrderByDescending(x => x.Created).FirstOrDefault();
                    return result != null ? result.UserID : (Guid?)null;
                }
            }
        }
    }
}
