/*
 * Carries one assessment of an outside course: its display text and the abbreviation of its term.
 */
using NHunspell;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class NewOutsideAssessment
    {
        
		public string AssessmentDisplay { get; set; }
        public string TermAbbreviation { get; set; }
    }
}
