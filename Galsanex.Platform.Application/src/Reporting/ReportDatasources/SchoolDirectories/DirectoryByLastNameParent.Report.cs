/*
 * Holds one parent for DirectoryByLastNameHousehold: person ID, first and last name, a display
 * name, and email and phone lines held as DirectoryByLastNameEmailOrPhone items.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class DirectoryByLastNameParent
    {
        public Guid PersonID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string NameDisplay { get; set; }

        public List<DirectoryByLastNameEmailOrPhone> Emails { get; set; }
        public List<DirectoryByLastNameEmailOrPhone> Phones { get; set; }
    }
}
