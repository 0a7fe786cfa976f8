/*
 * Holds a nullable Guid titled Donor Profile Custom Fields under
 * donorprofile.systemmetadatagroupid in the Donor Profile category.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonorProfileSystemMetaDataGroupID : ClientSettingBase<Guid?, DonorProfileSystemMetaDataGroupID>
    {
        public override string Title => "Donor Profile Custom Fields";
        public override string Key => "donorprofile.systemmetadatagroupid";
        public override string CategoryTitle => "Donor Profile";
    }
}
