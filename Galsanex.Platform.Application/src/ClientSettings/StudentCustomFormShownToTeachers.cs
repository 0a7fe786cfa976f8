/*
 * Defines a Portal setting that holds a nullable Guid for the custom form shown to teachers. This
 * class overrides no default.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class StudentCustomFormShownToTeachers : ClientSettingBase<Guid?, StudentCustomFormShownToTeachers>
    {
        public override string Title => "Custom Form shown to Teachers in Portal";
        public override string Key => "custom.form.shown.to.teachers";
        public override string CategoryTitle => "Portal";
    }
}
