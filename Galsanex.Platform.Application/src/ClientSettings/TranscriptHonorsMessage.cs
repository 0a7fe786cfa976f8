/*
 * String client setting for the transcript honors note. Its default text begins with the same ☨
 * character that TranscriptHonorsSymbol defaults to, so changing one leaves the other unchanged.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class TranscriptHonorsMessage : ClientSettingBase<string, TranscriptHonorsMessage>
    {
        public override string Title => "Transcript Honors Message";
        public override string Key => "transcript.honors.message";
        public override string CategoryTitle => "Transcript";

        public override string DefaultValueForDatabase => "☨ denotes Honors Credit.";
    }
}
