/*
 * Holds the quick transcript start program as a nullable Guid client setting under
 * transcript.programstart in the Transcripts category.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class QuickTranscriptStartProgram : ClientSettingBase<Guid?, QuickTranscriptStartProgram>
    {
        public override string Title => "Quick Transcript: Start Program";
        public override string Key => "transcript.programstart";
        public override string CategoryTitle => "Transcripts";
    }
}
