/*
 * Holds the quick transcript end program as a nullable Guid client setting under
 * transcript.programend in Transcripts.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class QuickTranscriptEndProgram : ClientSettingBase<Guid?, QuickTranscriptEndProgram>
    {
        public override string Title => "Quick Transcript: End Program";
        public override string Key => "transcript.programend";
        public override string CategoryTitle => "Transcripts";
    }
}
