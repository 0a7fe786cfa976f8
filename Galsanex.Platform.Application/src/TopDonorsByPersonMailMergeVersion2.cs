/*
 * Defines a mail merge of letters to top donors per person, using
 * TopDonorsByPersonQueryWrapperVersion2Complex as its datasource. The base class reads the titles,
 * the ID and the datasource, then calls TieParentsToDocument to link each document to the PersonID
 * in its record. Writing to the document center is disabled.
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
	public class TopDonorsByPersonMailMergeVersion2 : MailMergeBase
	{
		public override string Title
		{
			get
			{
				return "Top Donors by Person Report";
			}
		}

		public override Guid MailMergeBaseID
		{
			get
			{
				return new Guid("B67449E7-9729-4B3A-8C63-782F27A4D596");
			}
		}

		/// <summary>
		/// Returns an empty dictionary, so no values reach the large-file title.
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
				return "Top Donors by Person";
			}
		}


		public override string TitleForIndividualFiles
		{
			get
			{
				// The {{Firstname}} and {{Lastname}} tokens are placeholders that each record's
				// values fill.
				return "Top Donor Letter to Person {{Firstname}} {{Lastname}}";
			}
		}

		public override IGalsanexDatasource Datasource
		{
			get
			{
				return new TopDonorsByPersonQueryWrapperVersion2Complex();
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
				return "TOPDONORSBYPERSONLETTERS";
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

			// Null when the record has no PersonID, which triggers the exception below.
			Guid? PersonID = Record.GetValueOr<Guid?>("PersonID", null);
			if (!PersonID.HasValue)
				throw new Exception("A PersonID was not provided to TieParentsToDocument on TopDonorsByPersonMailMerge!!  Unable to tie to Parent Records!");

			// Checking for an existing join prevents a duplicate link when the same document and
			// person are passed again.
			var existingDocumentJoin = DocumentJoin.App.Get(DocumentID, PersonID.Value);
			if (existingDocumentJoin == null)
			{
				var documentJoin = DocumentJoin.App.NewWithDocumentID(DocumentID);
				documentJoin.ParentID = PersonID.Value;
				// The class ID of a new Person instance records that the parent is a person.
				documentJoin.ParentSystemClassID = new Person().GetSystemClassId();
				// Update results are added to Success. When the join already exists, Success is
				// returned unchanged.
				results += DocumentJoin.App.Update(documentJoin);
			}

			return results;
		} 
	}
}
