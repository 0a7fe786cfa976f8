/*
 * Defines a general person mail merge backed by PersonStandardQueryBasic. Its TieParentsToDocument
 * does not link the document to the person directly. Instead, it links the document to every
 * parent found among the donor profile joins looked up with the record's PersonID. Writing to the
 * document center is off.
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
	public class PersonMailMerge : MailMergeBase
	{
		public override string Title
		{
			get
			{
				return "Person Mail Merge";
			}
		}

		public override Guid MailMergeBaseID
		{
			get
			{
				return new Guid("FC83AE06-0098-4519-8D64-BCE3607C3546");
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
				return "Mail Merge Application-Person";
			}
		}


		public override string TitleForIndividualFiles
		{
			get
			{
				return "Mail Merge Application-Persons";
			}
		}

		public override IGalsanexDatasource Datasource
		{
			get
			{
				return new PersonStandardQueryBasic();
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
				return "PERSONLETTERS";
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

			// Null when PersonID is missing, which leads to the exception below.
			Guid? PersonID = Record.GetValueOr<Guid?>("PersonID", null);
			if (!PersonID.HasValue)
				throw new Exception("A PersonID was not provided to TieParentsToDocument on PersonMailMerge!!  Unable to tie to Parent Records!");

			// GetByDonorProfileID is called with the PersonID value and a null second argument.
			// Each returned join supplies both the parent ID and the parent class ID to link.
			var DonorProfileJoins = DonorProfileJoin.App.GetByDonorProfileID(PersonID.Value, null);
			// A null or empty lookup writes no joins, and Success is returned.
			if (DonorProfileJoins != null && DonorProfileJoins.Count > 0)
			{
				foreach (var dpj in DonorProfileJoins)
				{
					// Each parent is checked for an existing join, so a parent already linked to
					// this document is skipped.
					var existingDocumentJoin = DocumentJoin.App.Get(DocumentID, dpj.ParentID);
					if (existingDocumentJoin == null)
					{
						var documentJoin = DocumentJoin.App.NewWithDocumentID(DocumentID);
						documentJoin.ParentID = dpj.ParentID;
						documentJoin.ParentSystemClassID = dpj.ParentSystemClassID;
						// Results from every update accumulate into one collection.
						results += DocumentJoin.App.Update(documentJoin);
					}
				}
			}

			return results;
		} 
	}
}
