/*
 * Turns application role types and system role codes into pick-list entries. An abstract base
 * serves the subclasses that only fix a role code: it confirms the code is among the system roles,
 * then lists that code's active role types, labelled with the role's display title. Separate lists
 * give every system role code, all role types grouped under their role, the employee role types in
 * use, and a fixed trio of directory role codes. Values are role-type IDs everywhere except in the
 * role-code and directory lists, which carry codes.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
  public class AdvisorApplicationRoleTypePicklist : ApplicationRolePickList
  {
    public override string ApplicationRoleCode
    {
      get
      {
        return "ADVISOR";
      }
    }
  }

  /// <summary>
  /// Subclasses override only ApplicationRoleCode; a code absent from the system roles gives an
  /// empty list, not an error.
  /// </summary>
  public abstract class ApplicationRolePickList : PickList
  {
    // keys
    // none

    public abstract string ApplicationRoleCode { get; }

    public override List<PickListItem> GetItems(object key)
    {
      var items = new List<PickListItem>();
      var roles = SystemApplicationRole.GetSystemRolesList();
      if (roles != null)
      {
        // The matching system role is needed only for its DisplayTitle, which prefixes each label
        // as "title - role type".
        var role = roles.Where(x => x.ApplicationRoleCode == ApplicationRoleCode).FirstOrDefault();
        if (role != null)
        {
          var ls = ApplicationRoleType.App.GetListByApplicationRoleCode(ApplicationRoleCode);
          if (ls != null)
          {
            // Inactive role types are dropped; the rest keep the order
            // GetListByApplicationRoleCode returns.
            foreach (var roleType in ls.Where(x => x.Active))
              items.Add(new PickListItem(string.Format("{0} - {1}", role.DisplayTitle, roleType.Title), roleType.ApplicationRoleTypeID.ToString()));
          }
        }
      }
      return items;
    }
  }

  /// <summary>
  /// Returns a list of application role codes
  /// </summary>
  public class ApplicationRoleCodePickList : PickList
  {
    // keys
    // None
    public override List<PickListItem> GetItems(object key)
    {
      // Each system role becomes one item with its code as value, in the order GetSystemRolesList
      // returns.
      var items = new List<PickListItem>();
      var roles = SystemApplicationRole.GetSystemRolesList();

      if (roles != null)
      {
        foreach (var item in roles)
          items.Add(new PickListItem(item.DisplayTitle, item.ApplicationRoleCode));
      }

      return items;
    }
  }
  public class AllApplicationRoleTypesPickList : PickList
  {
    public override List<PickListItem> GetItems(object key)
    {
      var items = new List<PickListItem>();
      var roles = SystemApplicationRole.GetSystemRolesList();
      if (roles != null)
      {
        // All role types are fetched once and split in memory per system role, so types whose code
        // matches no system role never appear.
        var lst = ApplicationRoleType.App.Search();
        // Groups follow the roles' display titles alphabetically, and types within a group follow
        // their Order value.
        foreach(var sys_role in roles.OrderBy(x => x.DisplayTitle))
        {
          var role_list = lst.Where(x => x.ApplicationRoleCode == sys_role.ApplicationRoleCode);
          if (role_list != null)
          {
            foreach (var roleType in role_list.OrderBy(x => x.Order))
              items.Add(new PickListItem(string.Format("{0} - {1}", sys_role.DisplayTitle, roleType.Title), roleType.ApplicationRoleTypeID.ToString()));
          }
        }
      }
      return items;
    }
  }

  public class AlumnusApplicationRoleTypePicklist : ApplicationRolePickList
  {
    public override string ApplicationRoleCode
    {
      get
      {
        return "ALUMNUS";
      }
    }
  }

  public class EmployeeUsedApplicationRoleTypePicklist : PickList
  {
    public override List<PickListItem> GetItems(object key)
    {
      var items = new List<PickListItem>();
      // Only the type Title is shown, with no role prefix; a null result leaves the list empty.
      var list = ApplicationRoleType.App.GetEmployeeRolesInUse();
      if (list != null)
      {
        items = list.Select(x => new PickListItem(x.Title, x.ApplicationRoleTypeID.ToString())).ToList();
      }
      return items;
    }
  }
  public class SchoolDirectoryApplicationRoleCodesPickList : PickList
  {
    public override List<PickListItem> GetItems(object key)
    {
      var items = new List<PickListItem>();
      // Labels are plural names, while values are the bare role codes rather than IDs.
      items.Add(new PickListItem("Students", "STUDENT"));
      items.Add(new PickListItem("Guardians", "GUARDIAN"));
      items.Add(new PickListItem("Teachers", "TEACHER"));
      return items;
    }
  }

  public class GuardianApplicationRoleTypePicklist : ApplicationRolePickList
  {
    public override string ApplicationRoleCode
    {
      get
      {
        return "GUARDIAN";
      }
    }
  }

  public class DepartmentMemberApplicationRoleTypePicklist : ApplicationRolePickList
  {
    public override string ApplicationRoleCode
    {
      get
      {
        return "DEPARTMENTMEMBER";
      }
    }
  }

  public class EmployeeApplicationRoleTypePicklist : ApplicationRolePickList
  {
    public override string ApplicationRoleCode
    {
      get
      {
        return "EMPLOYEE";
      }
    }
  }

  public class VolunteerApplicationRoleTypePicklist : ApplicationRolePickList
  {
    public override string ApplicationRoleCode
    {
      get
      {
        return "VOLUNTEER";
      }
    }
  }

  public class TeacherApplicationRoleTypePicklist : ApplicationRolePickList
  {
    public override string ApplicationRoleCode
    {
      get
      {
        return "TEACHER";
      }
    }
  }

  public class DonorApplicationRoleTypePicklist : ApplicationRolePickList
  {
    public override string ApplicationRoleCode
    {
      get
      {
        return "DONOR";
      }
    }
  }

  public class StudentApplicationRoleTypePicklist : ApplicationRolePickList
  {
    public override string ApplicationRoleCode
    {
      get
      {
        return "STUDENT";
      }
    }
  }
}
