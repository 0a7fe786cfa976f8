/*
 * Holds a nullable Guid titled Enrollment Custom Form, stored under
 * enrollment.systemmetadatagroupid and listed in the Custom Forms category.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class EnrollmentSystemMetaDataGroupID : ClientSettingBase<Guid?, EnrollmentSystemMetaDataGroupID>
    {

        public override string Title => "Enrollment Custom Form";
        public override string Key => "enrollment.systemmetadatagroupid";
        public override string CategoryTitle => "Custom Forms";
    }
}
