/*
 * Holds a nullable Guid titled Teacher Custom Form under teacher.systemmetadatagroupid, grouped in
 * System MetaData Groups.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class TeacherSystemMetaDataGroupID : ClientSettingBase<Guid?, TeacherSystemMetaDataGroupID>
    {
        public override string Title => "Teacher Custom Form";
        public override string Key => "teacher.systemmetadatagroupid";
        public override string CategoryTitle => "System MetaData Groups";
    }
}
