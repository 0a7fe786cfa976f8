using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
	public partial class FeedbackProvider
	{
		public partial class App : GalsanexCrudApplicationLogic<FeedbackProvider, tw_FeedbackProvider, FeedbackProvider.Full, Guid, App>
		{
			const string DONE = "Done";
			const string NOT_DONE = "Not Done";

			/// <summary>
			/// The active course prompts (receivers) of the courses the student is registered in,
			/// each with the student's answer (provider) when there is one: Done / Not Done.
			/// </summary>
			public static List<FeedbackProviderShape> GetProviderShapeForPortalCourse(Guid StudentID, QueryModifier modifier = null)
			{
				int courseClassID = new Course().GetSystemClassId();
				using (var ctx = NewDataContext)
				{
					var courseIDs = ctx.tw_Registrations.Where(r => r.tw_Enrollment.tw_Admission.StudentID == StudentID).Select(r => r.CourseID);
					var query = from fr in ctx.tw_FeedbackReceivers
								where fr.Active && fr.ParentSystemClassID == courseClassID && courseIDs.Contains(fr.ParentID)
								join c in ctx.tw_Courses on fr.ParentID equals c.CourseID
								join ap in ctx.tw_AssessmentPeriods on fr.AssessmentPeriodID equals ap.AssessmentPeriodID
								let fp = fr.tw_FeedbackProviders.Where(x => x.StudentID == StudentID).Select(x => (Guid?)x.FeedbackProviderID).FirstOrDefault()
								orderby ap.AssessmentDueDate, c.Title
								select new { fr, c.CourseID, CourseTitle = c.Title, AssessmentPeriodTitle = ap.PublicMessage, TermTitle = ap.tw_Term.Title, fp };
					return query.ToList().Select(x => new FeedbackProviderShape
					{
						CourseID = x.CourseID,
						AssessmentPeriodID = x.fr.AssessmentPeriodID,
						FeedbackProviderID = x.fp,
						FeedbackReceiverID = x.fr.FeedbackReceiverID,
						CourseTitle = x.CourseTitle,
						AssessmentPeriodTitle = x.AssessmentPeriodTitle,
						Status = x.fp.HasValue ? DONE : NOT_DONE,
						StatusBool = x.fp.HasValue,
						Inquiry = x.fr.Inquiry,
						StudentID = StudentID,
						TermTitle = x.TermTitle
					}).ToList();
				}
			}

			/// <summary>
			/// The active program prompts for the programs (and their terms' assessment periods) the
			/// student is enrolled in, each with the student's answer when there is one.
			/// </summary>
			public static List<FeedbackProviderPortalProgramShape> GetForPortalProgram(Guid StudentID, QueryModifier modifier = null)
			{
				int programClassID = new Program().GetSystemClassId();
				using (var ctx = NewDataContext)
				{
					var enrolled = ctx.tw_Enrollments.Where(e => e.tw_Admission.StudentID == StudentID).Select(e => e.tw_TermJoinProgram);
					var query = from fr in ctx.tw_FeedbackReceivers
								where fr.Active && fr.ParentSystemClassID == programClassID
								join ap in ctx.tw_AssessmentPeriods on fr.AssessmentPeriodID equals ap.AssessmentPeriodID
								where enrolled.Any(t => t.ProgramID == fr.ParentID && t.TermID == ap.TermID)
								join pr in ctx.tw_Programs on fr.ParentID equals pr.ProgramID
								let fp = fr.tw_FeedbackProviders.Where(x => x.StudentID == StudentID).Select(x => new { x.FeedbackProviderID, x.Feedback }).FirstOrDefault()
								orderby ap.AssessmentDueDate, pr.Title
								select new { fr, pr.ProgramID, ProgramTitle = pr.Title, AssessmentPeriodTitle = ap.PublicMessage, TermTitle = ap.tw_Term.Title, fp };
					return query.ToList().Select(x => new FeedbackProviderPortalProgramShape
					{
						Feedback = x.fp == null ? null : x.fp.Feedback,
						FeedbackProviderID = x.fp == null ? (Guid?)null : x.fp.FeedbackProviderID,
						FeedbackReceiverID = x.fr.FeedbackReceiverID,
						ProgramTitle = x.ProgramTitle,
						AssessmentPeriodTitle = x.AssessmentPeriodTitle,
						Status = x.fp != null ? DONE : NOT_DONE,
						StatusBool = x.fp != null,
						ProgramID = x.ProgramID,
						AssessmentPeriodID = x.fr.AssessmentPeriodID,
						Inquiry = x.fr.Inquiry,
						TermTitle = x.TermTitle
					}).ToList();
				}
			}

			/// <summary>
			/// Every student registered in the course (ParentID), each once, with their answer to
			/// the prompt when they gave one: Done / Not Done.
			/// </summary>
			public static List<FeedbackProviderShape> GetDoneAndNotDoneProviders(Guid FeedbackReceiverID, Guid ParentID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					var receiver = ctx.tw_FeedbackReceivers.Where(fr => fr.FeedbackReceiverID == FeedbackReceiverID).Select(fr => new { fr.Inquiry, fr.AssessmentPeriodID }).FirstOrDefault();
					var students = ctx.tw_Registrations.Where(r => r.CourseID == ParentID).Select(r => r.tw_Enrollment.tw_Admission.tw_Student).Distinct();
					var query = from s in students
								let fp = ctx.tw_FeedbackProviders.Where(x => x.FeedbackReceiverID == FeedbackReceiverID && x.StudentID == s.StudentID).Select(x => (Guid?)x.FeedbackProviderID).FirstOrDefault()
								orderby s.tw_Person.Lastname, s.tw_Person.Firstname
								select new { s.StudentID, s.StudentIdentification, s.tw_Person.Firstname, s.tw_Person.MiddleName, s.tw_Person.Lastname, fp };
					return query.ToList().Select(x => new FeedbackProviderShape
					{
						CourseID = ParentID,
						AssessmentPeriodID = receiver == null ? Guid.Empty : receiver.AssessmentPeriodID,
						FeedbackProviderID = x.fp,
						FeedbackReceiverID = FeedbackReceiverID,
						Inquiry = receiver == null ? null : receiver.Inquiry,
						Status = x.fp.HasValue ? DONE : NOT_DONE,
						StatusBool = x.fp.HasValue,
						FirstName = x.Firstname,
						MiddleName = x.MiddleName,
						LastName = x.Lastname,
						StudentIdentification = x.StudentIdentification,
						FullName = string.Format("{0} {1}", x.Firstname, x.Lastname).Trim(),
						StudentID = x.StudentID
					}).ToList();
				}
			}

			/// <summary>
			/// The answers given to one prompt, each with the student's name as FullName.
			/// </summary>
			public static PagedResult<Full> GetProvidersSubView(Guid FeedbackReceiverID, QueryModifier modifier = null)
			{
				var result = GetByFeedbackReceiverID(FeedbackReceiverID, modifier);
				foreach (var provider in result)
					provider.FullName = provider.StudentTitle;
				return result;
			}
		}
	}
}
