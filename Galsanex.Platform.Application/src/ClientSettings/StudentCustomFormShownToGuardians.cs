/*
 * Defines a Portal setting that holds a nullable Guid for the custom form shown to parents and
 * guardians. This class overrides no default.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class StudentCustomFormShownToGuardians : ClientSettingBase<Guid?, StudentCustomFormShownToGuardians>
    {
        public override string Title => "Custom Form shown to Parent/Guardians in Portal";
        public override string Key => "custom.form.shown.to.guardians";
        public override string CategoryTitle => "Portal";
    }
}
