/*
 * Defines a household mail merge, supplying fixed titles, a fixed ID and a
 * HouseholdStandardQueryFull datasource, with writing to the document center off. It has no
 * TieParentsToDocument override, so any parent linking comes from the base class.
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
	public class HouseholdMailMerge : MailMergeBase
	{
		public override string Title
		{
			get
			{
				return "Household Mail Merge";
			}
		}

		public override Guid MailMergeBaseID
		{
			get
			{
				return new Guid("4063C460-0DA8-487A-8D8F-994A04F9BB86");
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
				return "Mail Merge Application-Household";
			}
		}


		public override string TitleForIndividualFiles
		{
			get
			{
				return "Mail Merge Application-Householdss";
			}
		}

		public override IGalsanexDatasource Datasource
		{
			get
			{
				// Each read of Datasource builds a new query instance.
				return new HouseholdStandardQueryFull();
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
				return "HOUSEHOLDLETTERS";
			}
		}
		public override List<string> UniqueOnPropertyNamesForDocumentCenter
		{
			get
			{
				return null;
			}
		} 
	}
}
