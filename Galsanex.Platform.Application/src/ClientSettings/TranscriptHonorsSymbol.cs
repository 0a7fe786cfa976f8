/*
 * String client setting for the transcript honors marker. Its default ☨ is the same character that
 * opens the TranscriptHonorsMessage default.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class TranscriptHonorsSymbol : ClientSettingBase<string, TranscriptHonorsSymbol>
    {
        public override string Title => "Transcript Honors Symbol";
        public override string Key => "transcript.honors.symbol";
        public override string CategoryTitle => "Transcript";

        public override string DefaultValueForDatabase => "☨";
    }
}
