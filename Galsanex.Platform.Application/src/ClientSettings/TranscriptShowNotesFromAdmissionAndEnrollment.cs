using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class TranscriptShowNotesFromAdmissionAndEnrollment : ClientSettingBase<bool, TranscriptShowNotesFromAdmissionAndEnrollment>
    {

        public override string Title => "Transcript Show Admission and Enrollment Notes";
        /// <summary>
        /// Renaming this key would leave any value already stored under transcript.shownotes unread.
        /// </summary>
        public override string Key => "transcript.shownotes";
        public override string CategoryTitle => "Transcripts";
    }
}
