/*
 * Declares a boolean client setting under portal.active.guardiansnapshots that switches guardian
 * progress snapshots in the portal, with database default "true".
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalGuardianProgressActive : ClientSettingBase<bool, PortalGuardianProgressActive>
    {
        public override string Title => "Portal Guardian's Progress Snapshots Active";
        public override string Key => "portal.active.guardiansnapshots";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "true";
    }
}
