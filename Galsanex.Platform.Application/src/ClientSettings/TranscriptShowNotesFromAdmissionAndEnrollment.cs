using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class TranscriptShowNotesFromAdmissionAndEnrollment : ClientSettingBase<bool, TranscriptShowNotesFromAdmissionAndEnrollment>
    {

        public override string Title => "Transcript Show Logo";
        /// <summary>
        /// Renaming this key would leave any value already stored under transcript.showlogo unread.
        /// </summary>
        public override string Key => "transcript.showlogo";
        public override string CategoryTitle => "Transcripts";
    }
}
