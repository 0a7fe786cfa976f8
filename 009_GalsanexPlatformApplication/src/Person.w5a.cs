using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Objects;

namespace Galsanex.Platform.Application
{
    public partial class Person
    {
        public partial class App
        {
            /// <summary>
            /// The people (of person_ids when given, as SearchExport selects them) with an address
            /// that receives mail, each with those addresses in Addresses (the default first);
            /// unless AllAddresses, only the first of them.
            /// </summary>
            public static PagedResult<Full> GetListWithAddressesThatReceiveMail(List<Guid> person_ids, string ApplicationRoleCode, Guid? ApplicationRoleTypeID, bool? HasUser, QueryModifier modifier, bool AllAddresses)
            {
                PagedResult<Full> result;
                using (var ctx = NewDataContext)
                {
                    var query = BuildFullQuery(ctx, modifier, ApplicationRoleCode, ApplicationRoleTypeID, HasUser);
                    if (person_ids != null && person_ids.Count > 0)
                        query = query.Where(p => person_ids.Contains(p.PersonID));
                    result = query.Where(p => ctx.tw_AddressJoins.Any(aj => aj.ParentID == p.PersonID && aj.ReceiveMail)).Apply(ctx, modifier);
                }
                foreach (var person in result.PagedData ?? new List<Full>())
                {
                    var addresses = AddressJoin.App.SearchComposites(person.PersonID).Where(a => a.ReceiveMail).OrderByDescending(a => a.Default).ToList();
                    person.Addresses = AllAddresses ? addresses : addresses.Take(1).ToList();
                }
                return result;
            }

            /// <summary>
            /// The extended care participant records of the logged-in person and of the people
            /// related to them (either side of a person join). Empty when nobody is logged in.
            /// </summary>
            public static List<ExtendedCareParticipantPortalShape> GetRelatedForExtendedCareForLoggedInPerson()
            {
                var person = GetLoggedInPerson();
                if (person == null) return new List<ExtendedCareParticipantPortalShape>();
                using (var ctx = NewDataContext)
                {
                    var ids = ctx.tw_PersonJoins.Where(j => j.PersonID == person.PersonID).Select(j => j.OtherPersonID)
                        .Concat(ctx.tw_PersonJoins.Where(j => j.OtherPersonID == person.PersonID).Select(j => j.PersonID)).ToList();
                    ids.Add(person.PersonID);
                    return ctx.tw_ExtendedCareParticipants.Where(p => ids.Contains(p.PersonID)).Select(p => new ExtendedCareParticipantPortalShape
                    {
                        PersonID = p.PersonID,
                        ExtendedCareParticipantID = p.ExtendedCareParticipantID,
                        Firstname = p.tw_Person.Firstname,
                        Lastname = p.tw_Person.Lastname,
                        Active = p.Active,
                        HasSignups = p.tw_ExtendedCareSignups.Any()
                    }).ToList();
                }
            }
        }
    }
}
