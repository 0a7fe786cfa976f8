	/*
	 * Reads a list's subscribed members from MailChimp page by page, finds a segment's members by
	 * filtering those members on their static segments, and deletes given addresses from a static
	 * segment. Each call builds its own manager from the configured API key.
	 */
	using MailChimp;
using MailChimp.Helper;
using MailChimp.Lists;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.MailChimp.Lib
{
	public class UserManager
	{
		public static List<MemberInfo> GetUsersInSegment(string ListId, int SegmentId)
		{
			MailChimpManager manager = General.GetManager();

			//Filter the list members by their static segments instead of querying the segment members directly.
			List<MemberInfo> ResultList = GetUsersInList(ListId);
			List<MemberInfo> rlist2 = new List<MemberInfo>();
			foreach (MemberInfo m in ResultList)
			{
				if (m.StaticSegments != null)
				{
					// A member is kept when any of its static segments has the requested id, and
					// members with no segment data are skipped.
					if (m.StaticSegments.Where(x => x.Id == SegmentId).Count() > 0)
						rlist2.Add(m);
				}
			}
			return rlist2;


		}

		public static List<MemberInfo> GetUsersInList(string ListId)
		{
			MailChimpManager manager = General.GetManager();
			List<MemberInfo> RList = new List<MemberInfo>();
			MembersResult ResultList = manager.GetAllMembersForList(ListId, "subscribed", 0, 100, "", "ASC");
			RList.AddRange(ResultList.Data);
			int PendingCount = ResultList.Total;
			int Page = 1;
			if (PendingCount > ResultList.Data.Count) {
				// Pages are zero-based and 100 long. With a Total of 250, page 0 comes first, then
				// pages 1 and 2 while Page*100 is below 250, and the loop stops at 3.
				while (((Page) * 100) < PendingCount)
				{
					ResultList = manager.GetAllMembersForList(ListId, "subscribed", Page, 100, "", "ASC");
					RList.AddRange(ResultList.Data);
					Page++;
				}
			}

			return RList;
		}

		public static void RemoveUsersFromSegment(string ListId, int SegmentId, List<string> EmailAddresses)
		{
			MailChimpManager manager = General.GetManager();
			List<EmailParameter> emailParameters = new List<EmailParameter>();
			foreach (var email in EmailAddresses)
				emailParameters.Add(new EmailParameter() { Email = email });
			manager.DeleteStaticSegmentMembers(ListId, SegmentId, emailParameters);
		}
	}
}
