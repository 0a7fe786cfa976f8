using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class Guardian
    {
        public partial class App
        {
            /// <summary>
            /// The person's guardian links both ways (GetAllForPerson). IncludeContactInfo adds the
            /// other person's addresses, phone numbers and email addresses: on a public view only
            /// the default ones (as PersonJoin.App.GetListBothSides does).
            /// </summary>
            public static List<Full> GetAllFullForPerson(Guid PersonID, QueryModifier modifier, bool IsPublic, bool IncludeContactInfo)
            {
                var guardians = GetAllForPerson(PersonID, modifier).PagedData ?? new List<Full>();
                if (IncludeContactInfo)
                    foreach (var g in guardians)
                    {
                        Guid other = g.PersonID == PersonID ? g.GuardianOfPersonID : g.PersonID;
                        g.Addresses = AddressJoin.App.GetByParentID(other).PagedData.Where(a => !IsPublic || a.Default).ToList();
                        g.PhoneNumbers = PhoneNumberJoin.App.GetByParentID(other).PagedData.Where(p => !IsPublic || p.Default).ToList();
                        var email = IsPublic ? EmailAddress.App.GetDefaultForParent(other) : null;
                        g.EmailAddresses = !IsPublic ? EmailAddress.App.GetByParentID(other).PagedData : email == null ? new List<EmailAddress.Full>() : new List<EmailAddress.Full> { email };
                    }
                return guardians;
            }
        }
    }
}
