	using MailChimp;
using MailChimp.Helper;
using MailChimp.Lists;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.MailChimp.Lib
{
	public class App
	{


		#region [ Prepare Functions ]
		/// <summary>
		/// Read-only preview of PerformAddAll: returns the targets not yet in the segment, puts
		/// those already in it in Already, and puts the ones also missing from the list in
		/// NotInList. With no SegmentId every target counts as an addition.
		/// </summary>
		public static List<ChimpTarget> PrepareAddAll(List<ChimpTarget> Targets, string ListId, int? SegmentId, string SegmentName, ref List<ChimpTarget> Already, ref List<ChimpTarget> NotInList)
		{
			List<ChimpTarget> Additions = new List<ChimpTarget>();
			List<ChimpTarget> Additions2 = new List<ChimpTarget>();
			List<ChimpTarget> Alreadys = new List<ChimpTarget>();
			List<MemberInfo> list = UserManager.GetUsersInList(ListId);
			List<MemberInfo> segment = SegmentId.HasValue ? UserManager.GetUsersInSegment(ListId, SegmentId.Value) : null;

			//See which ones are additions are already added
			foreach (var target in Targets)
			{
				// Segment matching here is an exact, case-sensitive comparison while list matching
				// below ignores case, so an address differing only in case shows up as an addition
				// but not in NotInList.
				if (segment == null || segment.Where(x => x.Email == target.EmailAddress).Count() == 0)
				{
					Additions.Add(target);//Not currently in the segment.  Process for it.

					//if ALL are in the segment, we do not need to add all of those people to the list again.  However if
					//any are NOT in the segment, then we need to add every one to the list just to ensure they are still
					//in the list.

					//so we use this array for adding everything back to the list if the number of people in the list
					//doesn't equal the number of people in the segment.
					if (list == null || list.Where(x => string.Equals(x.Email, target.EmailAddress, StringComparison.OrdinalIgnoreCase)).Count() == 0)
						Additions2.Add(target);
				}
				else
				{
					Alreadys.Add(target);//Already in the segment
				}
			}
			// NotInList is always a subset of the returned additions; people already in the
			// segment are never checked against the list.
			NotInList = Additions2;
			Already = Alreadys;//Now contains the ones that were already in the list
			return Additions;
		}


		/// <summary>
		/// Preview of PerformSync: like PrepareAddAll, but also fills Removes with segment members
		/// whose email is not among the targets. Removes stays empty when SegmentId is null.
		/// </summary>
		public static List<ChimpTarget> PrepareSync(List<ChimpTarget> Targets, string ListId, int? SegmentId, string SegmentName
		, ref List<ChimpTarget> Already, ref List<ChimpTarget> Removes, ref List<ChimpTarget> NotInList)
		{
			List<ChimpTarget> Additions = new List<ChimpTarget>();
			List<ChimpTarget> Alreadys = new List<ChimpTarget>();
			List<ChimpTarget> Removals = new List<ChimpTarget>();
			List<ChimpTarget> Additions2 = new List<ChimpTarget>();//Needed to add them to the actual list.
			//Get who is already in ther list
			List<MemberInfo> list = UserManager.GetUsersInList(ListId);
			List<MemberInfo> segment = SegmentId.HasValue ? UserManager.GetUsersInSegment(ListId, SegmentId.Value) : null;

			//See which ones are additions are already added
			foreach (var target in Targets)
			{
				// Case-sensitive here, unlike the list check below and the matching in
				// PerformSync, so the preview can differ from what the sync actually does for
				// mixed-case addresses.
				if (segment == null || segment.Where(x => x.Email == target.EmailAddress).Count() == 0)
				{
					Additions.Add(target);//Not currently in the segment.  Process for it.

					//if all of these are indeed in the segment, we do not need to add them to the list again.  But
					//If any aren't in the segment we add them all to the list just to ensure they are all there.
					if(list==null||list.Where(x=>string.Equals(x.Email,target.EmailAddress,StringComparison.OrdinalIgnoreCase)).Count()==0)
						Additions2.Add(target);
				}
				else
				{
					Alreadys.Add(target);//Already in the segment
				}
			}

			//Now see who's in the segment who isn't in the targets
			if (segment != null)
			{
				foreach (var target in segment)
				{
					// Removal entries carry only the email; the other fields stay null.
					if (Targets.Where(x => x.EmailAddress == target.Email).Count() == 0)
						Removals.Add(new ChimpTarget() { EmailAddress = target.Email });
				}
			}

			Removes = Removals;//Now contains those to remove.
			Already = Alreadys;//Now contains the ones that were already in the list
			NotInList = Additions2;//Come in not in list
			return Additions;
		}
		#endregion

		#region [ Perform Functions ]


		/// <summary>
		/// Performs an actual synchornization.  Please check that the segment exists first.
		/// </summary>
		public static ValidationResultCollection PerformSync(List<ChimpTarget> Targets, string ListId, int? SegmentId, string SegmentName)
		{
			// Result collects the list-add outcome; its Message is overwritten at the end with the
			// summary.
			ValidationResultCollection Result = ValidationResultCollection.Success;
			MailChimpManager manager = General.GetManager();


			//Reconcile SegmentId to a SegementIDObject
			int segmentId = ListManagement.ReconcileSegment(ListId, SegmentId, SegmentName);

			// Looked up only for the display names in the summary; a missing list or segment makes
			// the formatting step throw.
			ListInfo list = ListManagement.GetList(ListId);
			StaticSegmentResult segment = ListManagement.GetSegment(ListId, segmentId);


			//At this point we couldn't pay attention to the targets array.  Let's generate a list of
			//currently subscribed members in the MailChimp target, then produce the adds, then the removes.
			List<EmailParameter> UniqueEmailAddresses = new List<EmailParameter>();
			// ReconcileSegment has already produced a real id, so this is never null and the
			// removal loop below can enumerate it directly.
			List<MemberInfo> inSegmentMembers = UserManager.GetUsersInSegment(ListId, segmentId);
			// List membership is fetched before anyone is added, so people added below are still
			// counted against the segment only through UniqueEmailAddresses.
			List<MemberInfo> inListMembers = UserManager.GetUsersInList(ListId);//This list is required, because you can't add someone to a segment if they aren't already in the list
			List<ChimpTarget> NotInListMembers = new List<ChimpTarget>();

			#region [ Adds ]
			//Calculate the addsmembers
			foreach (var target in Targets)
			{
				//Ensure this target is in the list.  We have to add them to the list first if it isn't.
				if (inListMembers==null || inListMembers.Where(x => string.Equals(x.Email, target.EmailAddress, StringComparison.OrdinalIgnoreCase)).Count() == 0)
					NotInListMembers.Add(target);
				//else already in the segment. Don't add them.
				if (inSegmentMembers == null || inSegmentMembers.Where(x => string.Equals(x.Email, target.EmailAddress,StringComparison.OrdinalIgnoreCase)).Count() == 0)
					UniqueEmailAddresses.Add(new EmailParameter() { Email = target.EmailAddress });
				//if in segment, do nothing
			}

			// Stops before touching the segment when any list subscription failed, so nothing is
			// removed from or added to the segment in that case.
			if (NotInListMembers.Count>0)
			{
				Result += ListManagement.AddUsersToList(ListId, NotInListMembers);
				if (!Result.WasSuccessful)
				{
					Result.Message = "Some users could not be added, so the list was not fully synched!";
					return Result;
				}
			}


			//calculate the removemembers
			List<string> RemoveMembers = new List<string>();
			foreach (var member in inSegmentMembers)
			{
				if (Targets.Where(x => string.Equals(x.EmailAddress, member.Email, StringComparison.OrdinalIgnoreCase)).Count() == 0)
					RemoveMembers.Add(member.Email);
			}

			// The result of this call is ignored, so the removed count in the message is the
			// number requested, not confirmed.
			if (RemoveMembers.Count > 0)
				UserManager.RemoveUsersFromSegment(ListId, segmentId, RemoveMembers);
			#endregion

			#region [ Segment Adding
			//Now add the new ones to the segment
			//Throw some errors in there.
			StaticSegmentMembersAddResult Result2 = UniqueEmailAddresses.Count > 0 ? manager.AddStaticSegmentMembers(ListId, segmentId, UniqueEmailAddresses) : null;

			//Crunch some numbers.
			int AddedToSegment = UniqueEmailAddresses.Count;
			List<string> AddErrors = new List<string>();
			if (Result2 != null)
			{
				foreach (var error in Result2.Errors)
				{
					string email = error.Email.Email;
					AddErrors.Add(email);
				}
			}

			// Each per-email error from the segment call reduces the count; for example 10
			// requested and 3 errors reports 7 added.
			AddedToSegment -= AddErrors.Count;
			string AddErrorMessage = string.Join(", ", AddErrors);
			#endregion
			#region [ Formatting ]
			// Placeholders {3} and {4} report segment-add failures; {5} is the removal count and
			// is listed last in the arguments.
			Result.Message = string.Format("<b>{0}</b> Email Addresses were added to the List {1} and Segment {2}.<br/>"
				+ "<b>{5}</b> Email Addresses were removed from the list.<br/> "
				+ " <b>{3}</b> emails were not part of the list and could not be added to the segment.  "
				+ "These emails have been requested to join the List.  "
				+ "Once they do you can try adding them to this segment again:<br/>{4}"

				, AddedToSegment, list.Name, segment.SegmentName, AddErrors.Count(), AddErrorMessage
				, RemoveMembers.Count);
			#endregion
			return Result;
		}









		/// <summary>
		/// Performs an actual mass-adding.  Please check that the segment exists first.
		/// </summary>
		public static ValidationResultCollection PerformAddAll(List<ChimpTarget> Targets, string ListId, int? SegmentId, string SegmentName)
		{
			// Unlike PerformSync, nothing is ever removed from the segment here.
			ValidationResultCollection Result = ValidationResultCollection.Success;
			MailChimpManager manager = General.GetManager();


			//Reconcile SegmentId to a SegementIDObject
			int segmentId = ListManagement.ReconcileSegment(ListId, SegmentId, SegmentName);

			ListInfo list = ListManagement.GetList(ListId);
			StaticSegmentResult segment = ListManagement.GetSegment(ListId, segmentId);


			//At this point we couldn't pay attention to the targets array.  Let's generate a list of
			//currently subscribed members in the MailChimp target, then produce the adds.
			List<EmailParameter> UniqueEmailAddresses = new List<EmailParameter>();
			List<MemberInfo> inListMembers = UserManager.GetUsersInList(ListId);//This list is required, because you can't add someone to a segment if they aren't already in the list
			List<ChimpTarget> NotInListMembers = new List<ChimpTarget>();

			#region [ Adds ]
			//Calculate the addsmembers
			foreach (var target in Targets)
			{
				//Ensure this target is in the list.  We have to add them to the list first if it isn't.
				if (inListMembers == null || inListMembers.Where(x => string.Equals(x.Email, target.EmailAddress, StringComparison.OrdinalIgnoreCase)).Count() == 0)
					NotInListMembers.Add(target);
	

				// Every target is sent to the segment, including those already in it; the segment
				// call decides what to do with duplicates.
				UniqueEmailAddresses.Add(new EmailParameter() { Email = target.EmailAddress });
			}

			// The outcome of adding to the list is not checked, so the segment add runs even when
			// some subscriptions failed; those usually come back in Result2.Errors.
			if (NotInListMembers.Count>0)
				ListManagement.AddUsersToList(ListId, NotInListMembers);
			#endregion


			#region [ Segment Adding ]
			//Now add the new ones to the segment
			//Throw some errors in there.
			StaticSegmentMembersAddResult Result2 = UniqueEmailAddresses.Count>0?manager.AddStaticSegmentMembers(ListId, segmentId, UniqueEmailAddresses):null;

			//Crunch some numbers.
			int AddedToSegment = UniqueEmailAddresses.Count;
			List<string> AddErrors = new List<string>();
			if (Result2 != null)
			{
				foreach (var error in Result2.Errors)
				{
					string email = error.Email.Email;
					AddErrors.Add(email);
				}
			}

			// AddedToSegment counts all targets minus errors, so people already in the segment are
			// included in the "added" number.
			AddedToSegment -= AddErrors.Count;
			string AddErrorMessage = string.Join(", ", AddErrors);
			#endregion

			#region [ Formatting ]
			Result.Message = string.Format("<b>{0}</b> Email Addresses were added to the List {1} and Segment {2}.<br/>"
				 + "<b>{3}</b> emails were not part of the list and could not be added to the segment.  "
				+ "These emails have been requested to join the List.  "
				+ "Once they do you can try adding them to this segment again:<br/>{4}"

				, AddedToSegment, list.Name, segment.SegmentName, AddErrors.Count(), AddErrorMessage);
			#endregion
			return Result;
		}

		#endregion
	}
}
