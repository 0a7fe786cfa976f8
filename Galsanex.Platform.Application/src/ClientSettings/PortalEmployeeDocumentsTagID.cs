/*
 * Holds a single nullable Guid, despite the plural key portal.employee.documents.tags, titled
 * Document Tag for Employees in Portal.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalEmployeeDocumentsTagID : ClientSettingBase<Guid?, PortalEmployeeDocumentsTagID>
    {
        public override string Title => "Document Tag for Employees in Portal";
        public override string Key => "portal.employee.documents.tags";
        public override string CategoryTitle => "Portal";
    }
}
