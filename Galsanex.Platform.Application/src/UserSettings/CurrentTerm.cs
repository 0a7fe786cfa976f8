/*
 * Declares the per-user "Current Term" setting under key "term.current" in the Terms category. Its
 * Guid? value type lets the setting be left unset.
 */
using System;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.UserSettings
{
    public class CurrentTerm : UserSettingBase<Guid?, CurrentTerm>
    {
        public override string Title
        {
            get { return "Current Term"; }
        }

        public override string Key
        {
            get { return "term.current"; }
        }

        public override string CategoryTitle
        {
            get { return "Terms"; }
        }
    }
}
