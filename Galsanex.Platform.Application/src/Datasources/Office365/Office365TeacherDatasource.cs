/*
 * Builds an export of active, living staff and teachers for an Office 365 staff feed, one row per
 * person. GetRawData runs two database queries. The first finds employees who are not active
 * teachers and the second finds active teachers. Each query result becomes a row of this same
 * class, filled in the same way, with a fresh password from NewPassword. The two lists are merged
 * and sorted by name. The remaining overrides return the fixed view, ID and title that describe
 * this datasource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.Office365
{
  public class Office365TeacherDatasource : GalsanexDatasourceBase<Employee, Office365TeacherDatasource, Office365TeacherDatasource>
  {
    /// <summary>
    /// The method reads none of its parameters. Every row comes from the two queries below.
    /// </summary>
    public override System.Collections.Generic.List<Office365TeacherDatasource> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, System.Collections.Generic.List<System.Guid> Selected)
    {
      using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
      {
        // The client setting GUID is lowercased once here and used as school_id on every row,
        // teachers and non-teachers alike.
        var jalmevo_school_id = ClientSettingBase<Guid, JalmeVoClientID>.GetValue().ToString().ToLower();

        var rtn = new List<Office365TeacherDatasource>();

        //list staff that are not teachers:
        var staff = (from e in ctx.tw_Employees
                     select new { e, person = e.tw_Person }
                  ).Where(_ => _.person.Deceased == false && _.e.Active && (from t in ctx.tw_Teachers where t.Active select t.PersonID).Contains(_.e.PersonID) == false)
                  .Select(_ => new
                  {
                    external_id = _.person.PersonID.ToString().ToLower(),
                    school_id = jalmevo_school_id,
                    staff_id = _.e.EmployeeID.ToString().ToLower(),
                    first_name = _.person.Firstname,
                    last_name = _.person.Lastname,
                    email = (ctx.tw_EmailAddresses.Where(eaj => eaj.ParentID == _.person.PersonID && eaj.Default).Select(eaj => eaj.Email)).FirstOrDefault(),
                    mobile = (ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == _.person.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("mobile")).Select(phj => phj.tw_PhoneNumber.Number)).FirstOrDefault(),
                    cell = (ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == _.person.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("cell")).Select(phj => phj.tw_PhoneNumber.Number)).FirstOrDefault(),
                    title = _.e.Title
                  });

        // ToList runs the query. The loop then shapes each row in memory, outside the database.
        foreach (var p in staff.ToList())
        {
          var cell = p.cell;
          // A number whose type title contains "cell" wins, and one containing "mobile" is used
          // only when the cell number is null or empty.
          if (string.IsNullOrEmpty(cell)) cell = p.mobile;
          // The username is "first.last" lowercased, with spaces replaced by dots. For example,
          // "Mary Ann" and "Lee" give "mary.ann.lee".
          rtn.Add(new Office365TeacherDatasource()
          {
            external_id = p.external_id,
            school_id = p.school_id,
            username = string.Format("{0}.{1}", p.first_name.ToLower(), p.last_name.ToLower()).Replace(" ", "."),
            first_name = p.first_name,
            last_name = p.last_name,
            password = NewPassword(),
            mobile = cell,
            email = p.email,
            title = p.title,
            staff_id = p.staff_id
          });
        }


        // Teachers are collected separately. Because staff rows exclude anyone who is an active
        // teacher, a person who is both appears here with the title "Teacher" and their TeacherID
        // as staff_id.
        var p_list = new List<Office365TeacherDatasource>();

        //list teacher
        var teachers = (from t in ctx.tw_Teachers
                        select new { t, person = t.tw_Person }
                  ).Where(_ => _.t.Active && _.person.Deceased == false)
                  .Select(_ => new
                  {
                    staff_id = _.t.TeacherID.ToString().ToLower(),
                    external_id = _.person.PersonID.ToString().ToLower(),
                    first_name = _.person.Firstname,
                    last_name = _.person.Lastname,
                    school_id = jalmevo_school_id,
                    email = (ctx.tw_EmailAddresses.Where(eaj => eaj.ParentID == _.person.PersonID && eaj.Default).Select(eaj => eaj.Email)).FirstOrDefault(),
                    mobile = (ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == _.person.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("mobile")).Select(phj => phj.tw_PhoneNumber.Number)).FirstOrDefault(),
                    cell = (ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == _.person.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("cell")).Select(phj => phj.tw_PhoneNumber.Number)).FirstOrDefault(),
                    title = "Teacher"
                  });

        foreach (var p in teachers.ToList())
        {
          var cell = p.cell;
          if (string.IsNullOrEmpty(cell)) cell = p.mobile;
          p_list.Add(new Office365TeacherDatasource()
          {
            external_id = p.external_id,
            school_id = p.school_id,
            username = string.Format("{0}.{1}", p.first_name.ToLower(), p.last_name.ToLower()).Replace(" ", "."),
            first_name = p.first_name,
            last_name = p.last_name,
            password = NewPassword(),
            mobile = cell,
            email = p.email,
            title = p.title,
            staff_id = p.staff_id
          });
        }

        // The combined rows are ordered by last name, then first name.
        return rtn.Union(p_list).OrderBy(x => x.last_name).ThenBy(x => x.first_name).ToList();
      }

    }


    /// <summary>
    /// Returns an 11-character password drawn from a cryptographic random generator. The sets leave
    /// out I, O, l, 0 and 1.
    /// </summary>
    private static string NewPassword()
    {
      var sets = new[] { "ABCDEFGHJKLMNPQRSTUVWXYZ", "abcdefghijkmnopqrstuvwxyz", "23456789", "!@#$%*?" };
      var all = string.Concat(sets);
      var bytes = new byte[11];
      using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
      // Each of the first four characters comes from one set in turn: upper, lower, digit, symbol.
      // This guarantees one of each. The other seven come from the combined 64-character pool. For
      // example, byte 200 at index 0 gives 200 % 24 = 8, which is 'J'. At index 5 it gives 200 %
      // 64 = 8, which is also 'J'.
      var chars = bytes.Select((b, i) => i < sets.Length ? sets[i][b % sets[i].Length] : all[b % all.Length]).ToArray();
      return new string(chars);
    }

    public override System.Type ViewName()
    {
      return typeof(Views.EmployeeView);
    }

    public override System.Guid DatasourceID()
    {
      // A fixed GUID identifies this datasource, so it must not change between builds.
      return new Guid("8E74EB5F-AFDE-4134-8534-A39BBE533E04");
    }

    public override string DatasourceTitle()
    {
      return "Office365: Staff";
    }

    public override string MetaDataParentPropertyName()
    {
      return null;
    }

    /// <summary>
    /// Each NiceName supplies the column heading shown for the property that follows it.
    /// </summary>
    [NiceName("SIS ID")]
    public string external_id { get; set; }
    [NiceName("School SIS ID")]
    public string school_id { get; set; }
    [NiceName("Username")]
    public string username { get; set; }
    [NiceName("First Name")]
    public string first_name { get; set; }
    [NiceName("Last Name")]
    public string last_name { get; set; }
    [NiceName("Password")]
    public string password { get; set; }
    [NiceName("Title")]
    public string title { get; set; }
    [NiceName("Secondary Email")]
    public string email { get; set; }
    [NiceName("Teacher Number")]
    public string mobile { get; set; }

    [NiceName("INFO: Staff Guid")]
    public string staff_id { get; set; }

  }
}
