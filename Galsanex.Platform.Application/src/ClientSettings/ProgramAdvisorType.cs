/*
 * Holds the program advisor type as a nullable Guid client setting under advisor.program in the
 * Advisors category.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class ProgramAdvisorType : ClientSettingBase<Guid?, ProgramAdvisorType>
    {
        public override string Title => "Program Advisor Type";
        public override string Key => "advisor.program";
        public override string CategoryTitle => "Advisors";
    }
}
