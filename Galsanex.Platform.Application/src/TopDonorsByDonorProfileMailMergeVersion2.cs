/*
 * Defines a mail merge of letters to top donor profiles, using
 * TopDonorsByDonorProfileQueryWrapperVersion2Complex as its datasource. The base class reads the
 * titles, the ID and the datasource, then calls TieParentsToDocument to link each document to the
 * DonorProfileID in its record. Writing to the document center is off, and no uniqueness property
 * names are given.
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
	public class TopDonorsByDonorProfileMailMergeVersion2 : MailMergeBase
	{
		public override string Title
		{
			get
			{
				return "Top Donor Profiles Mail Merge";
			}
		}

		public override Guid MailMergeBaseID
		{
			get
			{
				return new Guid("01063033-8E13-4674-8339-41A1E8D3A35E");
			}
		}

		/// <summary>
		/// Returns an empty dictionary, so the large-file title template receives no values.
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
				return "Top Donor Profiles";
			}
		}


		public override string TitleForIndividualFiles
		{
			get
			{
				// {{DonorProfileGivingName}} is a placeholder that each record's value fills.
				return "Top Donor Profiles Letter to {{DonorProfileGivingName}}";
			}
		}

		public override IGalsanexDatasource Datasource
		{
			get
			{
				return new TopDonorsByDonorProfileQueryWrapperVersion2Complex();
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
				return "TOPDONORSBYDONORPROFILELETTERS";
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

			// Null when the record lacks DonorProfileID, which causes the exception below.
			Guid? DonorProfileID = Record.GetValueOr<Guid?>("DonorProfileID", null);
			if (!DonorProfileID.HasValue)
				throw new Exception("A DonorProfileID was not provided to TieParentsToDocument on TopDonorsByDonorProfileMailMerge.  Unable to tie to Parent Records!");

			// An existing join for this document and profile means nothing is written.
			var existingDocumentJoin = DocumentJoin.App.Get(DocumentID, DonorProfileID.Value);
			if (existingDocumentJoin == null)
			{
				var documentJoin = DocumentJoin.App.NewWithDocumentID(DocumentID);
				documentJoin.ParentID = DonorProfileID.Value;
				// The class ID from a new DonorProfile instance tags the parent type.
				documentJoin.ParentSystemClassID = new DonorProfile().GetSystemClassId();
				// Update results are added to Success. Success is returned alone if the join
				// already existed.
				results += DocumentJoin.App.Update(documentJoin);
			}

			return results;
		} 
	}
}
