/*
 * Defines a mail merge for leads, using LeadContractGuardiansStandardQuery as its datasource. The
 * base class reads the titles, the ID and the datasource, then calls TieParentsToDocument to link
 * each generated document to the LeadID in its record. Writing to the document center is disabled.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;



namespace Galsanex.Platform.Application
{
	public class LeadMailMerge : MailMergeBase
	{
		public override string Title
		{
			get
			{
				return "Leads Mail Merge";
			}
		}

		public override Guid MailMergeBaseID
		{
			get
			{
				return new Guid("D7EEDAC8-73D6-4EB6-A613-0CAEE73C6996");
			}
		}

		/// <summary>
		/// Returns an empty dictionary, so the large-file title gets no values.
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
				return "Mail Merge Application-Leads";
			}
		}


		public override string TitleForIndividualFiles
		{
			get
			{
				return "Mail Merge Application-Lead";
			}
		}

		public override IGalsanexDatasource Datasource
		{
			get
			{
				return new LeadContractGuardiansStandardQuery();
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
				return "LEADLETTERS";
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

			// Null when the record has no LeadID, which triggers the exception below.
			Guid? LeadID = Record.GetValueOr<Guid?>("LeadID", null);
			if (!LeadID.HasValue)
				throw new Exception("A LeadID was not provided to TieParentsToDocument on LeadMailMerge.  Unable to tie to Parent Records!");

			// Checking first means a second call for the same document and lead writes no
			// duplicate join.
			var existingDocumentJoin = DocumentJoin.App.Get(DocumentID, LeadID.Value);
			if (existingDocumentJoin == null)
			{
				var documentJoin = DocumentJoin.App.NewWithDocumentID(DocumentID);
				documentJoin.ParentID = LeadID.Value;
				// The class ID of a new Lead instance tags the parent as a lead.
				documentJoin.ParentSystemClassID = new Lead().GetSystemClassId();
				// The update's results are added to Success. Success is returned alone when the
				// join already exists.
				results += DocumentJoin.App.Update(documentJoin);
			}

			return results;
		} 
	}
}
