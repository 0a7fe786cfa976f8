/*
 * Holds a single nullable Guid, despite the plural key portal.guardians.documents.tags, titled
 * Document Tag for Guardians in Portal.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalGuardianDocumentsTagID : ClientSettingBase<Guid?, PortalGuardianDocumentsTagID>
    {
        public override string Title => "Document Tag for Guardians in Portal";
        public override string Key => "portal.guardians.documents.tags";
        public override string CategoryTitle => "Portal";
    }
}
