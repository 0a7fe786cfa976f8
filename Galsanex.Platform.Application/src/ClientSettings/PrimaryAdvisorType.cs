/*
 * Holds the primary advisor type as a nullable Guid client setting under advisor.primary in the
 * Advisors category.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PrimaryAdvisorType : ClientSettingBase<Guid?, PrimaryAdvisorType>
    {
        public override string Title => "Primary Advisor Type";
        public override string Key => "advisor.primary";
        public override string CategoryTitle => "Advisors";
    }
}
