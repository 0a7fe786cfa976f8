/*
 * String client setting under key transcript.message in the Transcripts category, with no database
 * default.
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class TranscriptMessage : ClientSettingBase<string, TranscriptMessage>
    {
        public override string Title => "Transcript Message";
        public override string Key => "transcript.message";
        public override string CategoryTitle => "Transcripts";
    }
}
