/*
 * Defines a household mail merge backed by HouseholdStandardQueryOmitDoNotSolicit. It differs from
 * the plain household merge in its titles, ID, unique code and datasource. Writing to the document
 * center is off, and TieParentsToDocument is not overridden, so parent linking is left to the base
 * class.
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
	public class HouseholdOmitDoNotSolicitMailMerge : MailMergeBase
	{
		public override string Title
		{
			get
			{
				return "Household Mail Merge Omit Do Not Solicit";
			}
		}

		public override Guid MailMergeBaseID
		{
			get
			{
				return new Guid("3B6A61BF-C804-482D-A51B-43BF89EC11C5");
			}
		}

		/// <summary>
		/// Returns an empty dictionary, so no values reach the large-file title template.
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
				return "Mail Merge Application-HouseholdOmitDoNotSolicit";
			}
		}


		public override string TitleForIndividualFiles
		{
			get
			{
				return "Mail Merge Application-HouseholdsOmitDoNotSolicit";
			}
		}

		public override IGalsanexDatasource Datasource
		{
			get
			{
				// A fresh query object is returned on each read.
				return new HouseholdStandardQueryOmitDoNotSolicit();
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
				return "HOUSEHOLDLETTERSOMITDONOTSOLICIT";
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
