/*
 * Holds a nullable Guid titled Student Custom Fields under student.systemmetadatagroupid, grouped
 * in the Students category.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class StudentSystemMetaDataGroupID : ClientSettingBase<Guid?, StudentSystemMetaDataGroupID>
    {
        public override string Title => "Student Custom Fields";
        public override string Key => "student.systemmetadatagroupid";
        public override string CategoryTitle => "Students";
    }
}
