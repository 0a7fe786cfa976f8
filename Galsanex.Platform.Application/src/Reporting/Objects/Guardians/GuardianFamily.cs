/*
 * Groups one family name with two lists of the Person type, students and guardians, and both lists
 * start null.
 */
using System.Collections.Generic;
using System.Data.Linq;
using Galsanex.Common.Admin;


namespace Galsanex.Platform.Application.Reporting.Objects.Guardians
{
    public class GuardianFamily
    {
        public string FamilyName { get; set; }
        public List<Person> Students { get; set; }
        public List<Person> Guardians { get; set; }
        public GuardianFamily()
        {

        }
    }
}
