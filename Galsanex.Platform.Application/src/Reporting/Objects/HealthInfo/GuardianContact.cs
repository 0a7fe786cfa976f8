/*
 * Holds one guardian contact row as display strings plus two bool flags. Other phones and all
 * addresses are each held as a single string rather than a list.
 */
namespace Galsanex.Platform.Application.Reporting.Objects.HealthInfo
{
    public class GuardianContact
    {
        public string Name { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Guardian { get; set; }
        public string Relation { get; set; }
        public string PrimaryPhone { get; set; }
        public string OtherPhones { get; set; }
        public bool CanPickup { get; set; }
        public bool IsEmergency { get; set; }
        public string PrimaryEmail { get; set; }
        public string AllAddresses { get; set; }

        public GuardianContact()
        {
        }
    }
}
