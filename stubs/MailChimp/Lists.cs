// Stand-in for the MailChimp client library (not served by NuGet): the list, segment and member
// types that Galsanex.Common.MailChimp.Lib and Galsanex.Platform.Application read and pass, with only the members they use.
using System.Collections.Generic;
using MailChimp.Helper;

namespace MailChimp.Lists
{
    public class ListInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class ListResult
    {
        public List<ListInfo> Data { get; set; }
    }

    public class StaticSegmentResult
    {
        public int StaticSegmentId { get; set; }
        public string SegmentName { get; set; }
    }

    public class StaticSegmentAddResult
    {
        public int NewStaticSegmentID { get; set; }
    }

    /// <summary>A static segment as a member's record names it.</summary>
    public class MemberStaticSegment
    {
        public int Id { get; set; }
    }

    public class MemberInfo
    {
        public string Email { get; set; }
        /// <summary>subscribed, or pending while a double opt-in waits for the person's confirmation.</summary>
        public string Status { get; set; }
        public Dictionary<string, string> MergeVars { get; set; }
        public List<MemberStaticSegment> StaticSegments { get; set; }
    }

    public class MembersResult
    {
        public int Total { get; set; }
        public List<MemberInfo> Data { get; set; }
    }

    public class BatchEmailParameter
    {
        public EmailParameter Email { get; set; }
        public Dictionary<string, string> MergeVars { get; set; }
    }

    /// <summary>One address a call could not take, and why.</summary>
    public class EmailError
    {
        public EmailParameter Email { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class BatchSubscribeResult
    {
        public int ErrorCount { get; set; }
        public List<EmailError> Errors { get; set; }
    }

    public class StaticSegmentMembersAddResult
    {
        public List<EmailError> Errors { get; set; }
    }
}
