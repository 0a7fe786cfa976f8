/*
 * Report data for one contact linked to a student, holding the parent's name, title, email,
 * relation and phone numbers, plus emergency, pickup and guardian markers.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Contacts
{
    public class EmergencyContact
    {
        public string ParentFirstName { get; set; }
        public string ParentLastName { get; set; }
        public string ParentTitle { get; set; }
        public string ParentPrimaryEmail { get; set; }
        /// <summary>
        /// IsEmergency and CanPickup are strings, while IsGuardian is a bool.
        /// </summary>
        public string IsEmergency { get; set; }

        public string CanPickup { get; set; }

        public bool IsGuardian { get; set; }

        public string RelationTitle { get; set; }

        public string HomePhoneNumber { get; set; }
        public string CellPhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
    }
}
