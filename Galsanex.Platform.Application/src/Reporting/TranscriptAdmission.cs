/*
 * Groups one admission with its person, its transcript items, three address lists and a class
 * title; GetTranscripts turns one of these into one Transcript.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Reporting
{
    public class TranscriptAdmission
    {
        public Guid AdmissionID { get; set; }
        public Admission Admission { get; set; }
        public Person Person { get; set; }
        public List<TranscriptItem> Items { get; set; }
        /// <summary>
        /// This is the starting address list, and the two join lists are unioned onto it.
        /// </summary>
        public List<Address> StudentAddresses { get; set; }
        public List<Address> PersonJoinAddresses { get; set; }
        public List<Address> OtherPersonJoinAddresses { get; set; }
        public string ClassOfTitle { get; set; }
    }
}
