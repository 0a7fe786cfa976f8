	using MailChimp;
using MailChimp.Helper;
using MailChimp.Lists;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.MailChimp.Lib
{
	public class ListManagement
	{
		public static ListResult GetLists()
		{
			MailChimpManager manager = General.GetManager();
			return manager.GetLists();
		}

		/// <summary>
		/// Gets the lists specified in the configuration.  Returns all lists if that setting is empty.
		/// </summary>
		public static ListResult GetManagedLists()
		{

			// Comma-separated list ids, compared case-insensitively; empty entries are dropped.
			string lists = MailChimpConfig.Lists;
			ListResult Lists = GetLists();
			if (string.IsNullOrEmpty(lists))
				return Lists;
			lists = lists.ToLower();
			string[] iLists = lists.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
			List<ListInfo> data = Lists.Data;
			List<ListInfo> newData = new List<ListInfo>();
			foreach (ListInfo data2 in Lists.Data)
				if (iLists.Contains(data2.Id.ToLower())) newData.Add(data2);
			// Filters the fetched result in place before returning it.
			Lists.Data = newData;
			return Lists;
		}

		public static ListInfo GetList(string ListId)
		{
			ListResult Lists = GetLists();
			if (Lists != null)
			{
				// Exact, case-sensitive id match; returns null when no list has that id.
				return Lists.Data.Where(x => x.Id == ListId).FirstOrDefault();
			}
			else
				return null;
		}

		public static StaticSegmentResult GetSegment(string ListId, int SegmentId)
		{
			List<StaticSegmentResult> Resultslist = GetSegmentsForList(ListId);
			if (Resultslist != null)
				return Resultslist.Where(x => x.StaticSegmentId == SegmentId).FirstOrDefault();
			else return null;
		}

		public static List<StaticSegmentResult> GetSegmentsForList(string ListId)
		{
			MailChimpManager manager = General.GetManager();
			return manager.GetStaticSegmentsForList(ListId);
		}

		/// <summary>
		/// Adds all the given users to the list, but doesn't add them to any segments.
		/// </summary>
		public static ValidationResultCollection AddUsersToList(string ListId, List<ChimpTarget> Members)
		{
			ValidationResultCollection Results = ValidationResultCollection.Success;
			MailChimpManager manager = General.GetManager();

			List<BatchEmailParameter> newmembers = new List<BatchEmailParameter>();

			foreach (ChimpTarget mb in Members)
			{
				newmembers.Add(new BatchEmailParameter()
				{
					Email = new EmailParameter() { Email = mb.EmailAddress },
					MergeVars = new Dictionary<string, string>()
					{
						{ "MERGE1", mb.FirstName },
						{ "MERGE2", mb.LastName }
					}
				}
			);
			}

			// SingleOptIn is always true, so this is always false.
			bool DoubleOptIn = !General.SingleOptIn();

			#region [ Sync changes here ]
			// The last two flags are passed as update-existing false and replace-interests true by
			// position; changing their order changes subscription behaviour.
			BatchSubscribeResult result = manager.BatchSubscribe(ListId, newmembers, DoubleOptIn, false, true);

			if (result.ErrorCount > 0)
			{
				//What error did we receive?  Make it fit in the results
				string ErrorDescrption = string.Join(",<br/>", result.Errors.Select(x => x.ErrorMessage).ToArray());
				// Keeps only the first 100 characters of the joined errors so the message stays
				// short.
				if (ErrorDescrption.Length > 100)
					ErrorDescrption = "Unable to sync users because:" + ErrorDescrption.Substring(0, 100) + "....(message truncated)";
				Results.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error, Message = ErrorDescrption });
			}

			#endregion
			return Results;
		}

		/// <summary>
		/// Does nothing and always reports success.
		/// </summary>
		public static ValidationResultCollection RemoveUserFromList(string ListName, string EmailAddress)
		{
			ValidationResultCollection Results = ValidationResultCollection.Success;

			return Results;
		}








		/// <summary>
		/// Reconciles the SegmentId and Segment Name and returns whichever one works.  If no segment with that name is found, it is created.
		/// </summary>
		/// <param name="SegmentId">Segment Identifier</param>
		/// <param name="SegmentName">Segment Name</param>
		/// <returns>Segment ID</returns>
		public static int ReconcileSegment(string ListId, int? SegmentId, string SegmentName)
		{
			// An explicit id wins without checking that the segment exists; the name is used only
			// when no id is given.
			if (SegmentId.HasValue)
				return SegmentId.Value;
			else if (!string.IsNullOrEmpty(SegmentName))
			{
				List<StaticSegmentResult> segments = GetSegmentsForList(ListId);
				// Name match is exact and case-sensitive, so a name differing only in case creates
				// a new segment.
				StaticSegmentResult segment = segments == null ? null : segments.Where(x => x.SegmentName == SegmentName).FirstOrDefault();

				//if we didn't find it, create it.
				if (segment != null) return segment.StaticSegmentId;
				else
				{
					MailChimpManager manager = General.GetManager();
					StaticSegmentAddResult result = manager.AddStaticSegment(ListId, SegmentName);
					return result.NewStaticSegmentID;
				}
			}
			else
				throw new Exception("Unable to reconcile segment: The SegmentId AND SegmentName were null.");
		}
	}
}
