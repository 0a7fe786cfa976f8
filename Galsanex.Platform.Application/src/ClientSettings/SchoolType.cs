/*
 * Defines an internal string setting for the school type in the Company category. It has no
 * default override.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings
{
    class SchoolType : ClientSettingBase<string, SchoolType>
    {
        public override string Title => "School Type";
        public override string Key => "school.type";
        public override string CategoryTitle => "Company";
    }

}
