/*
 * String client setting under key zendesk.organization.id in the Advanced category. It is kept as
 * text and has no database default.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class ZendeskOrganizationID : ClientSettingBase<string, ZendeskOrganizationID>
    {
        public override string Title => "Zendesk Organization ID";
        public override string Key => "zendesk.organization.id";
        public override string CategoryTitle => "Advanced";
    }
}
