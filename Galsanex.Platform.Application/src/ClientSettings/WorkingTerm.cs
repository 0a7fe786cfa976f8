/*
 * Nullable Guid client setting under key term.working in the Terms category, with no database
 * default.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class WorkingTerm : ClientSettingBase<Guid?, WorkingTerm>
    {
        public override string Title => "Working Term";
        public override string Key => "term.working";
        public override string CategoryTitle => "Terms";
    }
}
