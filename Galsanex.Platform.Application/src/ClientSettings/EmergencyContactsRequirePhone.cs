/*
 * Defines a boolean setting in the Emergency Contacts category under the key
 * emergencycontacts.phone.require. Its database default is the text false.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class EmergencyContactsRequirePhone : ClientSettingBase<bool, EmergencyContactsRequirePhone>
    {
        public override string Title => "Number of Emergency Contacts required in portal.";
        public override string Key => "emergencycontacts.phone.require";
        public override string CategoryTitle => "Emergency Contacts";
        public override string DefaultValueForDatabase => "false";
    }
}
