/*
 * Builds the staff list for the ParentSquare datasource from active, non-deceased employees and
 * teachers. Each row is filled from the person record, plus a default email and one phone number.
 * GetRawData runs one query over employees and one over teachers. A client setting decides which
 * side keeps a person who is both, so each such person appears once. Rows are copied into
 * instances of this same class, merged with Union and sorted by last then first name; the
 * remaining overrides return fixed metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources.ParentSquare
{
    /// <summary>
    /// Serves both as the datasource and as its row type: GetRawData returns instances of this
    /// class, each holding one staff member's exported fields as strings.
    /// </summary>
    public class ParentSquareStaffDatasource : GalsanexDatasourceBase<Employee, ParentSquareStaffDatasource, ParentSquareStaffDatasource>
    {
        /// <summary>
        /// Same value on every row: the JalmeVoClientID setting as a lowercase string.
        /// </summary>
        public string school_id { get; set; }
        /// <summary>
        /// Lowercased PersonID, which is the same whether the person came from the employee or the
        /// teacher query.
        /// </summary>
        public string external_id { get; set; }
        /// <summary>
        /// Lowercased EmployeeID for employee rows and lowercased TeacherID for teacher rows, so a
        /// person's value depends on which query kept them.
        /// </summary>
        public string staff_id { get; set; }
        /// <summary>
        /// The employee's own Title, the fixed text Teacher for teacher rows, or an empty string
        /// when ParentSquareHideStaffTitle is set.
        /// </summary>
        public string title { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string email { get; set; }
        /// <summary>
        /// The cell number if one is found, otherwise the mobile number; null when neither exists.
        /// </summary>
        public string mobile { get; set; }

        public override List<ParentSquareStaffDatasource> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            using PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString());
            var jalmevo_school_id = Galsanex.Platform.Application.ClientSettings.JalmeVoClientID.GetValue().ToString().ToLower();
            // Read once and used as a bool in both loops; when true, every row gets an empty title
            // rather than null.
            var ps_hide_staff_title = Galsanex.Platform.Application.ClientSettings.ParentSquareHideStaffTitle.GetValue();


            // ***********************************************
            // append active employees
            // ***********************************************
            var ps_staff = new List<ParentSquareStaffDatasource>();
            // Default case: active employees whose person is not also an active teacher, so a
            // person who is both comes only from the teacher query. The query is deferred and
            // never runs if the Employee bias below replaces it. Email is the first default
            // address or null. Cell and mobile each pick the first number whose type title
            // contains that word in any case, so a type titled Cell Phone counts as cell.
            var ps_employees = from e in ctx.tw_Employees
                               join p in ctx.tw_People on e.PersonID equals p.PersonID
                               where p.Deceased == false && e.Active && (from t in ctx.tw_Teachers where t.Active select t.PersonID).Contains(e.PersonID) == false
                               select new
                               {
                                   staff_id = e.EmployeeID.ToString().ToLower(),
                                   external_id = p.PersonID.ToString().ToLower(),
                                   first_name = p.Firstname,
                                   last_name = p.Lastname,
                                   school_id = jalmevo_school_id,
                                   email = ctx.tw_EmailAddresses.Where(eaj => eaj.ParentID == p.PersonID && eaj.Default).Select(eaj => eaj.Email).FirstOrDefault(),
                                   cell = ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == p.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("cell")).Select(phj => phj.tw_PhoneNumber.Number).FirstOrDefault(),
                                   mobile = ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == p.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("mobile")).Select(phj => phj.tw_PhoneNumber.Number).FirstOrDefault(),
                                   title = e.Title
                               };
            // With the Employee bias, every active employee is kept and the exclusion moves to the
            // teacher query below. The replacement must keep the same anonymous shape (names,
            // types and order) for the assignment to compile.
            if (Galsanex.Platform.Application.ClientSettings.ParentSquareStaffIdBias.GetValue() == "Employee")
            {
                ps_employees = from e in ctx.tw_Employees
                               join p in ctx.tw_People on e.PersonID equals p.PersonID
                               where p.Deceased == false && e.Active
                               select new
                               {
                                   staff_id = e.EmployeeID.ToString().ToLower(),
                                   external_id = p.PersonID.ToString().ToLower(),
                                   first_name = p.Firstname,
                                   last_name = p.Lastname,
                                   school_id = jalmevo_school_id,
                                   email = ctx.tw_EmailAddresses.Where(eaj => eaj.ParentID == p.PersonID && eaj.Default).Select(eaj => eaj.Email).FirstOrDefault(),
                                   cell = ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == p.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("cell")).Select(phj => phj.tw_PhoneNumber.Number).FirstOrDefault(),
                                   mobile = ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == p.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("mobile")).Select(phj => phj.tw_PhoneNumber.Number).FirstOrDefault(),
                                   title = e.Title
                               };
            }
            // ToList runs whichever employee query is current at this point.
            foreach (var e in ps_employees.ToList())
            {
                var ps_phone = e.cell;
               // An empty cell string falls back to mobile too, not only a null one.
               if (string.IsNullOrEmpty(ps_phone)) ps_phone = e.mobile;
                ps_staff.Add(new ParentSquareStaffDatasource()
                {
                    staff_id = e.staff_id,
                    external_id = e.external_id,
                    first_name = e.first_name,
                    last_name = e.last_name,
                    school_id = e.school_id,
                    email = e.email,
                    mobile = ps_phone,
                    title = ps_hide_staff_title ? "" : e.title 
                });
            }


            // ***********************************************
            // append teachers
            // ***********************************************
            var ps_teachers = new List<ParentSquareStaffDatasource>();
            // Default case: every active, non-deceased teacher, each titled Teacher.
            var teachers = from t in ctx.tw_Teachers
                           join p in ctx.tw_People on t.PersonID equals p.PersonID
                           where t.Active && p.Deceased == false
                           select new
                           {
                               staff_id = t.TeacherID.ToString().ToLower(),
                               external_id = p.PersonID.ToString().ToLower(),
                               first_name = p.Firstname,
                               last_name = p.Lastname,
                               school_id = jalmevo_school_id,
                               email = ctx.tw_EmailAddresses.Where(eaj => eaj.ParentID == p.PersonID && eaj.Default).Select(eaj => eaj.Email).FirstOrDefault(),
                               cell = ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == p.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("cell")).Select(phj => phj.tw_PhoneNumber.Number).FirstOrDefault(),
                               mobile = ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == p.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("mobile")).Select(phj => phj.tw_PhoneNumber.Number).FirstOrDefault(),
                               title = "Teacher"
                           };

            // Employee bias: teachers who are also active employees are left out, so the employee
            // row is the one kept. For example, a person with both an active employee and an
            // active teacher record appears once, with the EmployeeID as staff_id.
            if (Galsanex.Platform.Application.ClientSettings.ParentSquareStaffIdBias.GetValue() == "Employee")
            {
                teachers = from t in ctx.tw_Teachers
                           join p in ctx.tw_People on t.PersonID equals p.PersonID
                           where t.Active && p.Deceased == false && ctx.tw_Employees.Where(emp => emp.Active).Select(emp => emp.PersonID).Contains(t.PersonID) == false
                           select new
                           {
                               staff_id = t.TeacherID.ToString().ToLower(),
                               external_id = p.PersonID.ToString().ToLower(),
                               first_name = p.Firstname,
                               last_name = p.Lastname,
                               school_id = jalmevo_school_id,
                               email = ctx.tw_EmailAddresses.Where(eaj => eaj.ParentID == p.PersonID && eaj.Default).Select(eaj => eaj.Email).FirstOrDefault(),
                               cell = ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == p.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("cell")).Select(phj => phj.tw_PhoneNumber.Number).FirstOrDefault(),
                               mobile = ctx.tw_PhoneNumberJoins.Where(phj => phj.ParentID == p.PersonID && phj.tw_PhoneNumberType.Title.ToLower().Contains("mobile")).Select(phj => phj.tw_PhoneNumber.Number).FirstOrDefault(),
                               title = "Teacher"
                           };
            }
            foreach (var t in teachers.ToList())
            {
                var ps_phone = t.cell;
                if (string.IsNullOrEmpty(ps_phone)) ps_phone = t.mobile;
                ps_teachers.Add(new ParentSquareStaffDatasource()
                {
                    staff_id = t.staff_id,
                    external_id = t.external_id,
                    first_name = t.first_name,
                    last_name = t.last_name,
                    school_id = t.school_id,
                    email = t.email,
                    mobile = ps_phone,
                    title = ps_hide_staff_title ?  "" : t.title
                });
            }

            // Union drops only items that this type's equality treats as equal. The sort is by
            // last_name then first_name, and with the default string comparer a null name sorts
            // first.
            var ret = ps_staff.Union(ps_teachers).OrderBy(x => x.last_name).ThenBy(x => x.first_name).ToList();

            return ret;
        }

        public override string MetaDataParentPropertyName()
        {
            // Returns null, so no parent property is named for metadata.
            return null;
        }

        public override Guid DatasourceID()
        {
            // Returns the same fixed Guid on every call.
            return new Guid("4636DD80-847E-45F6-9E3D-B043B58D4710");
        }

        public override string DatasourceTitle()
        {
            return "ParentSquare: Staff";
        }

        public override Type ViewName()
        {
            // Rows of this datasource are shown with the EmployeeView type.
            return typeof(EmployeeView);
        }
    }
}
