using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public partial class Term
	{
		public partial class App
		{
			/// <summary>
			/// The terms the admission is enrolled in (through its enrollments' term/program joins).
			/// </summary>
			private static IQueryable<tw_Term> enrolled_terms(PlatformDataContext ctx, Guid AdmissionID)
			{
				return (from e in ctx.tw_Enrollments
						join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
						join t in ctx.tw_Terms on tjp.TermID equals t.TermID
						where e.AdmissionID == AdmissionID
						select t).Distinct();
			}

			/// <summary>
			/// Of the admission's enrolled terms that have begun by the given date, the latest ones
			/// (every term beginning on that latest begin date): the terms a graduation, attrition or
			/// deferral on that date applies to. Term dates are yyyy-MM-dd text and compare as text.
			/// </summary>
			public static List<Term> GetLatestFor(Guid AdmissionID, string Date)
			{
				var date = Convert.ToDateTime(Date).ToProperString();
				using (var ctx = NewDataContext)
				{
					var begun = enrolled_terms(ctx, AdmissionID).Where(t => string.Compare(t.BeginDate, date) <= 0).ToList();
					var latest = begun.Select(t => t.BeginDate).OrderByDescending(d => d).FirstOrDefault();
					return begun.Where(t => t.BeginDate == latest).OrderBy(t => t.Title).Select(t => new Term(t)).ToList();
				}
			}

			/// <summary>
			/// The admission's enrolled terms whose begin and end dates cover the given date (a
			/// re-admission on that date applies to them).
			/// </summary>
			public static List<Term> GetByDateFor(Guid AdmissionID, string Date)
			{
				var date = Convert.ToDateTime(Date).ToProperString();
				using (var ctx = NewDataContext)
				{
					return enrolled_terms(ctx, AdmissionID)
						.Where(t => string.Compare(t.BeginDate, date) <= 0 && string.Compare(t.EndDate, date) >= 0)
						.ToList().OrderBy(t => t.Title).Select(t => new Term(t)).ToList();
				}
			}
		}
	}
}
