/*
 * Defines a mail merge over employee records, giving fixed titles, a fixed ID and an
 * EmployeesQuery datasource, with writing to the document center off. It does not override
 * TieParentsToDocument, so linking documents to parents is left to the base class.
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
	public class EmployeeMailMerge : MailMergeBase
	{
		public override string Title
		{
			get
			{
				return "Employees Mail Merge";
			}
		}

		public override Guid MailMergeBaseID
		{
			get
			{
				return new Guid("6C9E4CF3-388A-46A8-A6C5-5C177CD53EC5");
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
				return "Mail Merge Employees";
			}
		}


		public override string TitleForIndividualFiles
		{
			get
			{
				return "Mail Merge Employees";
			}
		}

		public override IGalsanexDatasource Datasource
		{
			get
			{
				// A new query object is created on every read of this property.
				return new EmployeesQuery();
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
				return "EMPLOYEESLETTERS";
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
