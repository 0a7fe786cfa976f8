/*
 * Lists the members of the family given by NewFamilyID, leaving out the person given as OwnerID,
 * so another member can be chosen. Members are sorted by role using
 * FamilyMemberRolePickList.Ordering, then financially responsible members first, then by first
 * name. Each is labelled with name and role label, for example "Ann Lee (Head of Household /
 * Financially Responsible)".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class PersonInFamilyPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();

            if (param != null && param.ContainsKey("NewFamilyID"))
            {
                Guid? old_owner = param.GetValueOr<Guid?>("OwnerID", null);

                List<FamilyMember.Full> members = FamilyMember.App.GetByFamilyID(param.GetValueOr("NewFamilyID", Guid.Empty)).PagedData;

                // When OwnerID is absent, old_owner is null and the filter removes no one.
                members = members?.Where(x => x.PersonID != old_owner)?.ToList();

                if (members != null && members.Count > 0)
                {
                    return members.OrderBy(x =>
                    {
                        // Ordering gives HEADOFHOUSEHOLD 0, RELATIVE 1, DEPENDENT 2 and UNKNOWN 3.
                        // A role not in that list gets Int32.MaxValue, which places it after all
                        // known roles.
                        int index = FamilyMemberRolePickList.Ordering().IndexOf(x.Role);
                        return (index == -1) ? Int32.MaxValue : index;
                    }).ThenByDescending(x => x.FinanciallyResponsible).ThenBy(x => x.Firstname).Select(x => new PickListItem(x.FinanciallyResponsible ? x.Firstname + " " + x.Lastname + " (" + FamilyMemberRolePickList.NiceName(x.Role) + " / Financially Responsible)" : (x.Firstname + " " + x.Lastname + " (" + FamilyMemberRolePickList.NiceName(x.Role) + ")"), x.PersonID.ToString())).ToList();
                }
                else
                {
                    // Returned when the filtered list is null or empty, including when the owner
                    // was the only member.
                    return new List<PickListItem>(){
                        new PickListItem("Family has no members!", null)
                    };
                }
            }
            else
            {
                // Without NewFamilyID, a prompt with a null value is returned instead of any
                // members.
                return new List<PickListItem>(){
                    new PickListItem("Select a Family", null)
                };
            }
        }
    }
}
