/*
 * Builds a readable HTML summary of an advanced enrollment search from its parameter dictionary.
 * Each setting is read with a fallback default. A missing term choice, or a missing academic year
 * or term, ends early with a prompt message instead of a summary. Otherwise one line is appended
 * for the term scope, each outcome flag and the program scope, each ending in a <br/> break, with
 * titles fetched from the academic year, term, program and program group records by ID.
 */
using System;
using System.Linq;
using System.Text;
using System.Linq.Dynamic;
using System.Web;
using System.Security.Cryptography;
using System.Transactions;
using System.Text.RegularExpressions;
using System.IO.Compression;




using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Renci.SshNet;
using Renci.SshNet.Common;
using Microsoft.VisualBasic.FileIO;
using Newtonsoft.Json;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Excel;

namespace Galsanex.Platform.Application {
    public partial class Student: GalsanexPlatformObject<Student, tw_Student>, IFilterable
	{
		public partial class SystemFilters
		{

			/// <summary>
			/// Returns either the assembled summary or a single prompt string, and both come back
			/// as plain strings, so a prompt replaces the whole description rather than being added
			/// to it.
			/// </summary>
			public static string EmitAdvancedEnrollmentSearchDescription(ParameterDictionary Parameters)
			{
				var st = new StringBuilder();
				// Absent keys fall back to null or false, so an unset flag simply adds no line.
				var termChoice = Parameters.GetValueOr<string>("TermChoice", null);
				var SuperTermID = Parameters.GetValueOr<Guid?>("SuperTermID", null);
				var TermID = Parameters.GetValueOr<Guid?>("TermID", null);
				var Date = Parameters.GetValueOr<DateTime?>("Date", null);
				if (string.IsNullOrEmpty(termChoice))
					return "Term Choice has not been set.";

				var acad_stillactive = Parameters.GetValueOr<bool>("StudentswhoCompletedAcademicYearandContinuedOn", false);
				var acad_graduate = Parameters.GetValueOr<bool>("StudentswhoGraduatedatendofTermOrAcademicYear", false);
				var acad_leftab = Parameters.GetValueOr<bool>("StudentleftafterCompletingAcademicSchoolYearDidntGraduate", false);
				var acad_inmiddle = Parameters.GetValueOr<bool>("Inmiddleofaterm", false);
				var acad_stillactivenotnext = Parameters.GetValueOr<bool>("Attheendofatermbutnotinnextterminacademic", false);

				var term_stillactive = Parameters.GetValueOr<bool>("StudentswhoCompletedTermandContinuedOn", false);
				var term_graduate = Parameters.GetValueOr<bool>("StudentswhoGraduatedatendofTerm", false);
				var term_leftab = Parameters.GetValueOr<bool>("StudentleftaftercompletingTermDidntGraduate", false);
				var term_inmiddle = Parameters.GetValueOr<bool>("InmiddleoftheTerm", false);

				var programID = Parameters.GetValueOr<Guid?>("ProgramID", null);
				var programGroupID = Parameters.GetValueOr<Guid?>("ProgramGroupID", null);
				var programChoice = Parameters.GetValueOr<string>("ProgramChoice", null);

				// Term choice is matched by exact text. Any other value adds no term lines but
				// still lets the program lines below be appended.
				if (termChoice == "By Academic Year")
				{
					if (!SuperTermID.HasValue)
						return "Please choose an Academic Year.";
					var selectedSuperTerm = SuperTerm.App.Get(SuperTermID.Value);
					st.AppendFormat("By Academic Year: {0}<br/>", selectedSuperTerm.Title);
					// Lines are appended in this fixed order, which differs from the order the
					// flags are read above. With only acad_graduate and acad_inmiddle set, the
					// output is the year line followed by the Graduated line and then the
					// middle-of-a-Term line.
					if(acad_stillactive)
					{
						st.Append("Include: Students who were active in the academic year and advanced (or are on path to advance) to year after<br/>");
					}
					if(acad_leftab)
					{
						st.Append("Include: Students who Left after completing Academic Year and didn't Graduate<br/>");
					}
					if(acad_graduate)
					{
						st.Append("Include: Students who Graduated after Term or Academic Year<br/>");
					}
					if(acad_inmiddle)
					{
						st.Append("Include: Students who Left in the middle of a Term<br/>");
					}
					if(acad_stillactivenotnext)
					{
						st.Append("Include: Students who Left after a Term and did not complete the Academic Year<br/>");
					}
				} else if (termChoice == "By Term")
				{
					if (!TermID.HasValue)
						return "Please choose a Term";
					var selectedTerm = Term.App.Get(TermID.Value);
					st.AppendFormat("By Term: {0}<br/>", selectedTerm.Title);
					if(term_stillactive)
					{
						st.Append("Include: Students who Completed the Term and Continued On<br/>");
					}
					if(term_leftab)
					{
						st.Append("Include: Students who Left after completing the Term but didn't Graduate<br/>");
					}
					if(term_graduate)
					{
						st.Append("Include: Students who Graduated after the Term<br/>");
					}
					if(term_inmiddle)
					{
						st.Append("Include: Students who Left in the middle of the Term<br/>");
					}
				} else if (termChoice == "By Date") {
					
				}

				// A program scope chosen without its ID adds nothing, so the result can be the
				// term lines alone.
				if(programChoice == "By Program")
				{
					if(programID.HasValue)
					{
						var selectedProgram = Program.App.Get(programID.Value);
						st.AppendFormat("For Program: {0}<br/>", selectedProgram.Title);
					}
				} else if(programChoice == "By Program Group")
				{
					if(programGroupID.HasValue)
					{
						var selectedProgramGroup = ProgramGroup.App.Get(programGroupID.Value);
						st.AppendFormat("For Program Group: {0}<br/>", selectedProgramGroup.Title);
					}
				}

				// For example, "By Term" with a term titled X, only term_leftab set and no program
				// choice yields "By Term: X<br/>Include: Students who Left after completing the
				// Term but didn't Graduate<br/>".
				return st.ToString();
			}
		}
	}
}
