// Stand-in for the MailChimp client library (not served by NuGet): the account's lists, their
// static segments and members live in memory (one account per API key, for the life of the
// process), and each call does what it asks to them. Only the calls Galsanex.Common.MailChimp.Lib makes are here. An account
// starts with the lists (Id, Name) of the JSON file that the appSetting MailChimp.ListsFile names
// (a path from the program's folder; sample-lists.json shows the form), as a school makes its lists
// on MailChimp's own site.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MailChimp.Helper;
using MailChimp.Lists;

namespace MailChimp
{
    public class MailChimpManager
    {
        private class StoredList
        {
            public ListInfo Info;
            public List<StaticSegmentResult> Segments = new List<StaticSegmentResult>();
            public List<MemberInfo> Members = new List<MemberInfo>();
        }

        private static readonly Dictionary<string, List<StoredList>> Accounts = new Dictionary<string, List<StoredList>>();
        private static int LastSegmentId;
        private readonly List<StoredList> Lists;

        public MailChimpManager(string apiKey)
        {
            lock (Accounts)
            {
                if (!Accounts.TryGetValue(apiKey, out Lists))
                {
                    Accounts[apiKey] = Lists = new List<StoredList>();
                    var file = ConfigurationManager.AppSettings["MailChimp.ListsFile"];
                    if (!String.IsNullOrEmpty(file))
                        foreach (var info in new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<ListInfo>>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file))))
                            Lists.Add(new StoredList { Info = info });
                }
            }
        }

        /// <summary>
        /// Makes a list in the account. Lists are made on MailChimp's own site, not by the callers;
        /// this is how a setup or a test gives the stand-in one.
        /// </summary>
        public ListInfo AddList(string name)
        {
            lock (Accounts)
            {
                var list = new StoredList { Info = new ListInfo { Id = Guid.NewGuid().ToString("N").Substring(0, 10), Name = name } };
                Lists.Add(list);
                return Copy(list.Info);
            }
        }

        public ListResult GetLists()
        {
            lock (Accounts)
                return new ListResult { Data = Lists.Select(x => Copy(x.Info)).ToList() };
        }

        public List<StaticSegmentResult> GetStaticSegmentsForList(string listId)
        {
            lock (Accounts)
                return Find(listId).Segments.Select(x => new StaticSegmentResult { StaticSegmentId = x.StaticSegmentId, SegmentName = x.SegmentName }).ToList();
        }

        public StaticSegmentAddResult AddStaticSegment(string listId, string name)
        {
            lock (Accounts)
            {
                var segment = new StaticSegmentResult { StaticSegmentId = ++LastSegmentId, SegmentName = name };
                Find(listId).Segments.Add(segment);
                return new StaticSegmentAddResult { NewStaticSegmentID = segment.StaticSegmentId };
            }
        }

        /// <summary>
        /// Subscribes each address: straight in, or pending the person's confirmation when doubleOptIn.
        /// An address already on the list is updated only when updateExisting, else it is an error.
        /// </summary>
        public BatchSubscribeResult BatchSubscribe(string listId, List<BatchEmailParameter> batch, bool doubleOptIn, bool updateExisting, bool replaceInterests)
        {
            lock (Accounts)
            {
                var list = Find(listId);
                var result = new BatchSubscribeResult { Errors = new List<EmailError>() };
                foreach (var item in batch)
                {
                    string email = item.Email == null ? null : item.Email.Email;
                    var member = Member(list, email);
                    if (email == null || !Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                        result.Errors.Add(new EmailError { Email = item.Email, ErrorMessage = "Invalid email address: " + email });
                    else if (member != null && !updateExisting)
                        result.Errors.Add(new EmailError { Email = item.Email, ErrorMessage = email + " is already a list member" });
                    else if (member != null)
                        member.MergeVars = item.MergeVars;
                    else
                        list.Members.Add(new MemberInfo { Email = email, Status = doubleOptIn ? "pending" : "subscribed", MergeVars = item.MergeVars, StaticSegments = new List<MemberStaticSegment>() });
                }
                result.ErrorCount = result.Errors.Count;
                return result;
            }
        }

        /// <summary>
        /// One page (start is the page number, zero-based) of the list's members with that status.
        /// Members come in the order they joined.
        /// </summary>
        public MembersResult GetAllMembersForList(string listId, string status, int start, int limit, string sort_field, string sort_dir)
        {
            lock (Accounts)
            {
                var members = Find(listId).Members.Where(x => x.Status == status).ToList();
                return new MembersResult { Total = members.Count, Data = members.Skip(start * limit).Take(limit).Select(Copy).ToList() };
            }
        }

        /// <summary>
        /// Puts subscribed members in the segment; an address that is not subscribed to the list is an error.
        /// </summary>
        public StaticSegmentMembersAddResult AddStaticSegmentMembers(string listId, int segmentId, List<EmailParameter> emails)
        {
            lock (Accounts)
            {
                var list = Find(listId);
                Segment(list, segmentId);
                var result = new StaticSegmentMembersAddResult { Errors = new List<EmailError>() };
                foreach (var email in emails)
                {
                    var member = Member(list, email.Email);
                    if (member == null || member.Status != "subscribed")
                        result.Errors.Add(new EmailError { Email = email, ErrorMessage = email.Email + " is not subscribed to the list" });
                    else if (!member.StaticSegments.Any(x => x.Id == segmentId))
                        member.StaticSegments.Add(new MemberStaticSegment { Id = segmentId });
                }
                return result;
            }
        }

        public void DeleteStaticSegmentMembers(string listId, int segmentId, List<EmailParameter> emails)
        {
            lock (Accounts)
            {
                var list = Find(listId);
                Segment(list, segmentId);
                foreach (var email in emails)
                {
                    var member = Member(list, email.Email);
                    if (member != null)
                        member.StaticSegments.RemoveAll(x => x.Id == segmentId);
                }
            }
        }

        private StoredList Find(string listId)
        {
            var list = Lists.FirstOrDefault(x => x.Info.Id == listId);
            if (list == null)
                throw new Exception("Invalid MailChimp List ID: " + listId);
            return list;
        }

        private static StaticSegmentResult Segment(StoredList list, int segmentId)
        {
            var segment = list.Segments.FirstOrDefault(x => x.StaticSegmentId == segmentId);
            if (segment == null)
                throw new Exception("Invalid static segment ID: " + segmentId);
            return segment;
        }

        private static MemberInfo Member(StoredList list, string email)
        {
            return list.Members.FirstOrDefault(x => string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase));
        }

        private static ListInfo Copy(ListInfo x)
        {
            return new ListInfo { Id = x.Id, Name = x.Name };
        }

        private static MemberInfo Copy(MemberInfo x)
        {
            return new MemberInfo { Email = x.Email, Status = x.Status, MergeVars = x.MergeVars, StaticSegments = x.StaticSegments.Select(s => new MemberStaticSegment { Id = s.Id }).ToList() };
        }
    }
}
