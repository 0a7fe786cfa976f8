/*
 * Declares the current term as a nullable Guid client setting keyed term.current in the Terms
 * category.
 */
using System;
using System.Data;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.UserSettings;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class CurrentTerm : ClientSettingBase<Guid?, CurrentTerm>
    {
        public override string Title => "Current Term";
        public override string Key => "term.current";
        public override string CategoryTitle => "Terms";

        /// <summary>
        /// The UserSettings qualifier is needed because an unqualified CurrentTerm would resolve to
        /// this class itself.
        /// </summary>
        public override object TryOtherSetting => UserSettings.CurrentTerm.GetValue();
    }
}
