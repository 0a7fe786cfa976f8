/*
 * Defines a mail merge that produces donation summary letters per person. The base class reads the
 * fixed titles, the ID and the datasource. TieParentsToDocument links each generated document to
 * the PersonID in its record. Writing to the document center is off, and no uniqueness property
 * names are supplied.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;


namespace Galsanex.Platform.Application
{
	public class DonationSummaryByPersonMailMergeVersion2 : MailMergeBase
	{
		public override string Title
		{
			get
			{
				return "Donation Summary by Person Report";
			}
		}

		public override Guid MailMergeBaseID
		{
			get
			{
				// A constant Guid, parsed anew on each read.
				return new Guid("0E7F5B85-8536-4D63-A6B5-1E9C4458D590");
			}
		}

		/// <summary>
		/// Returns an empty dictionary, so no values are supplied for the large-file title.
		/// </summary>
		public override ParameterDictionary GetLargeFilenameTemplatingData(ParameterDictionary Parameters)
		{
			ParameterDictionary templateData = new ParameterDictionary();
			return templateData;
		}

		public override string TitleTemplateForLargeSingleFile
		{
			get
			{
				return "Donation Summary by Person";
			}
		}


		public override string TitleForIndividualFiles
		{
			get
			{
				// The {{Firstname}} and {{Lastname}} tokens are placeholders for each record's
				// values in the individual file title.
				return "Donation Summary Letter to Person {{Firstname}} {{Lastname}}";
			}
		}

		public override IGalsanexDatasource Datasource
		{
			get
			{
				return new DonationSummaryByPersonExpensiveQueryWrapperVersion2();
			}
		}
		public override bool CanWriteToDocumentCenter
		{
			get
			{
				return false;
			}
		}
		public override string DocumentCenterUniqueCode
		{
			get
			{
				return "DONATIONSUMMARYBYPERSONLETTERS";
			}
		}
		public override List<string> UniqueOnPropertyNamesForDocumentCenter
		{
			get
			{
				return null;
			}
		}

		public override ValidationResultCollection TieParentsToDocument(Guid DocumentID, ParameterDictionary Record)
		{
			var results = ValidationResultCollection.Success;

			// Null when the record lacks a PersonID, which causes the exception below.
			Guid? PersonID = Record.GetValueOr<Guid?>("PersonID", null);
			if (!PersonID.HasValue)
				throw new Exception("A PersonID was not provided to TieParentsToDocument on TopDonorsByPersonMailMerge!!  Unable to tie to Parent Records!");

			// Checking for an existing join keeps a second call for the same document and person
			// from duplicating the link.
			var existingDocumentJoin = DocumentJoin.App.Get(DocumentID, PersonID.Value);
			if (existingDocumentJoin == null)
			{
				var documentJoin = DocumentJoin.App.NewWithDocumentID(DocumentID);
				documentJoin.ParentID = PersonID.Value;
				// The class ID from a new Person instance records that the parent is a person.
				documentJoin.ParentSystemClassID = new Person().GetSystemClassId();
				// Update results are added to Success. If the join already exists, Success is
				// returned unchanged.
				results += DocumentJoin.App.Update(documentJoin);
			}

			return results;
		} 
	}
}
