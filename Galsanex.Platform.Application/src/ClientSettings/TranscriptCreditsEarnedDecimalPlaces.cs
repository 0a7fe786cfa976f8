/*
 * Declares the number of decimal places for transcript credits earned as an int setting under
 * transcript.decimals.credits, with database default "3".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class TranscriptCreditsEarnedDecimalPlaces : ClientSettingBase<int, TranscriptCreditsEarnedDecimalPlaces>
    {
        public override string Title => "Transcript Credits Earned decimal places";
        public override string Key => "transcript.decimals.credits";
        public override string CategoryTitle => "Transcript";
        public override string DefaultValueForDatabase => "3";
    }
}
