/*
 * Declares a boolean client setting under transcript.showlogo for showing the logo on transcripts,
 * in Transcripts.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class TranscriptShowLogo : ClientSettingBase<bool, TranscriptShowLogo>
    {

        public override string Title => "Transcript Show Logo";
        public override string Key => "transcript.showlogo";
        public override string CategoryTitle => "Transcripts";
    }
}
