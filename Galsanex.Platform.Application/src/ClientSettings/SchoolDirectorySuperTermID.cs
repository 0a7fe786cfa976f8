/*
 * Holds a nullable Guid titled School Directory Academic Year under portal.superterm, grouped in
 * the Portal category.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SchoolDirectorySuperTermID : ClientSettingBase<Guid?, SchoolDirectorySuperTermID>
    {
        public override string Title => "School Directory Academic Year";
        public override string Key => "portal.superterm";
        public override string CategoryTitle => "Portal";
    }
}
