/*
 * Declares an int client setting for how many emergency contacts the portal requires, filed under
 * Emergency Contacts.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class EmergencyContactsRequired : ClientSettingBase<int, EmergencyContactsRequired>
    {
        public override string Title
        {
            get
            {
                return "Number of Emergency Contacts required in portal.";
            }
        }
        public override string Key
        {
            get
            {
                return @"emergencycontacts.required.count";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Emergency Contacts";
            }
        }
        /// <summary>
        /// The default text "0" parses to a count of zero. It is given as a string because
        /// DefaultValueForDatabase is string-typed even for int settings.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "0";
            }
        }
    }
}
