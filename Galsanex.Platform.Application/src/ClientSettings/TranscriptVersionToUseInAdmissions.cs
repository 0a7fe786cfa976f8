/*
 * Declares a string client setting under transcript.version.admissions naming which transcript
 * version admissions uses.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class TranscriptVersionToUseInAdmissions : ClientSettingBase<string, TranscriptVersionToUseInAdmissions>
    {

        public override string Title => "Transcript Version to use in Admissions";
        public override string Key => "transcript.version.admissions";
        public override string CategoryTitle => "Transcripts";
        /// <summary>
        /// Set to null, so no default string is supplied for the database.
        /// </summary>
        public override string DefaultValueForDatabase => null;


    }
}
