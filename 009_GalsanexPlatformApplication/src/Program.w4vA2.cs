using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public partial class Program
	{
		public partial class App
		{
			/// <summary>
			/// The programs offered in the terms of an academic year, one per term/program join (a
			/// program offered in several of its terms comes once per term).
			/// </summary>
			public static List<Program.Full> GetBySuperTermID(Guid SuperTermID)
			{
				using (var ctx = NewDataContext)
				{
					var q = from tjp in ctx.tw_TermJoinPrograms
							join t in ctx.tw_Terms on tjp.TermID equals t.TermID
							join p in search_query(ctx, null) on tjp.ProgramID equals p.ProgramID
							where t.SuperTermID == SuperTermID
							select p;
					return q.ToList();
				}
			}
		}
	}
}
