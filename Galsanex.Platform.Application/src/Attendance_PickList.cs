/*
 * Supplies Attendance pick-list items. GetItems reads a ParameterDictionary from the key, using an
 * empty one when the key is not a dictionary. A non-empty PunishmentID selects attendance records
 * that are not in that punishment. Otherwise a general search sorted by AttendanceID runs,
 * narrowed to one AttendanceID when that key is supplied. Each item shows the ID as both its text
 * and its value. An empty or missing result yields a single "None to display" item with a null
 * value.
 */
using System;
using System.Data.Linq;
using System.Data.Sql;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
namespace Galsanex.Platform.Application { 
	public partial class Attendance
	{
		public class AttendancePickList : PickList
		{

            /// <summary>
            /// represents the method on the root level that retrieves the items for this AttendancePickList object.
            /// </summary>
            /// <returns></returns>
            public override List<PickListItem> GetItems(Object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                // Default sorting is by AttendanceID, so both query paths return items in ID order
                // unless qm already carries a sort.
                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "AttendanceID");
                PagedResult<Attendance.Full> r = null;
                bool dosearch = true;
                // Because ?? substitutes an empty dictionary, k is non-null from here on.
                ParameterDictionary k = (key as ParameterDictionary) ?? new ParameterDictionary();
                //show attendance not in a punishment...
                if (k != null)
                {
                    if (dosearch)
                    {
                        // A missing PunishmentID returns Guid.Empty, which skips the punishment
                        // query and leaves the general search to run.
                        Guid punishmentid = k.GetValueOr<Guid>("PunishmentID", default(Guid));
                        if (punishmentid != Guid.Empty)
                        {
                            r = Attendance.App.GetNotInPunishment(punishmentid, qm);
                            dosearch = false;
                        }
                    }
                    //show only a single attendance, by id
                }
                if (k != null && k.ContainsKey("AttendanceID"))
                {
                    var id = k["AttendanceID"];
                    if (id != null) qm.AddSearch("AttendanceID", id.ToString());
                }
                if (dosearch) r = Attendance.App.Search(qm);
                if (r == null || r.TotalRecords == 0) return new List<PickListItem>() { new PickListItem("None to display", null) };
                foreach (Attendance.Full x in r) items.Add(new PickListItem(Convert.ToString(x.AttendanceID), Convert.ToString(x.AttendanceID)));
                return items;
            }


            public override Type OperatingOnType
            {
                get { return typeof(Attendance); }
                // The setter discards any value, so OperatingOnType is always Attendance.
                set { }
            }
            public override System.Type FinderType
            {
                get { return typeof(AttendanceView); }
            }
        }
	}
}
