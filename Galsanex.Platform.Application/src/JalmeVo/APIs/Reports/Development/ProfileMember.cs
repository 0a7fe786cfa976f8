using System.Collections.Generic;

namespace JalmeVo.APIs.Reports.Development
{
    /// <summary>
    /// A member of a donor profile as the donation reports describe it: the name (or company),
    /// and the tags, roles, sub-roles and programs that are listed beside it.
    /// </summary>
    public class ProfileMember
    {
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Company { get; set; }
        public int DonorSystemClassID { get; set; }
        public List<string> Tags { get; set; }
        public List<string> Roles { get; set; }
        public List<string> SubRoles { get; set; }
        public List<string> CurrentlyEnrolledPrograms { get; set; }
        public List<string> CurrentProgramsOfWards { get; set; }
        public List<string> TermsAndProgramsEnrolled { get; set; }
    }
}
