using System;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public partial class Guardian
    {
        public partial class App : GalsanexCrudApplicationLogic<Guardian, tw_Guardian, Full, Guid, App>
        {
            /// <summary>
            /// True when the logged-in person is guardian of a ward enrolled in a program of the
            /// current super term (the client setting CurrentSuperTerm).
            /// </summary>
            public static bool CurrentUserHasAddmitedStudentForCurrentSuperTerm()
            {
                var person = Person.App.GetLoggedInPerson();
                Guid? superTermID = CurrentSuperTerm.GetValue();
                if (person == null || !superTermID.HasValue)
                    return false;
                return GetWardsQuicklyInSuperTerm(person.PersonID, superTermID.Value).Any(w => !string.IsNullOrEmpty(w.Programs));
            }
        }
    }
}
