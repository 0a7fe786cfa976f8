/*
 * Integer client setting for the number of decimal places shown in a transcript GPA. Its database
 * default is stored as the text "3".
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class TranscriptGPADecimalPlaces : ClientSettingBase<int, TranscriptGPADecimalPlaces>
    {
        public override string Title => "Transcript GPA decimal places";
        public override string Key => "transcript.decimals.gpa";
        public override string CategoryTitle => "Transcript";

        public override string DefaultValueForDatabase => "3";
    }
}
