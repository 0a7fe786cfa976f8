/*
 * Two plain property holders: DocumentInfo describes one document slot of a template, and
 * DocumentTemplateBulkAttach carries a course, assessment-period pair with an include flag.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
	public class DocumentInfo
	{
		public Guid DocumentTemplateID { get; set; }
		public Guid? DocumentID { get; set; }
		public string DocumentTypeTitle { get; set; }
		public Guid DocumentTypeID { get; set; }
		public string DefaultFileName { get; set; }
		public bool IsRequired { get; set; }
	}

	public class DocumentTemplateBulkAttach
	{
		public Guid CourseID { get; set; }
		public Guid CourseJoinAssessmentPeriodID { get; set; }
		public bool Include { get; set; }
	}
}
