/*
 * Declares the joining word used in salutations as a string setting under salutation.and, with
 * database default "and".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SalutationAndWord : ClientSettingBase<string, SalutationAndWord>
    {
        public override string Title => "Salutation And Word";
        public override string Key => "salutation.and";
        public override string CategoryTitle => "General";
        public override string DefaultValueForDatabase => "and";
    }
}
