using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Transactions;
using System.Data.SqlClient;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;






namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Sort of a glue or base class for an underlying mail merge that can be stored in the database.  Each of these classes should match up with a MailMerge record.  Then on that level, fields can be customized.
    /// </summary>
    public abstract class MailMergeBase
    {
        public abstract string Title { get; }
        /// <summary>
        /// Fixed per subclass. MailMerge records store its string form in MailMergeBaseID and are
        /// matched against that string.
        /// </summary>
        public abstract Guid MailMergeBaseID { get; }
        /// <summary>
        /// The returned keys fill the {{...}} placeholders in TitleTemplateForLargeSingleFile.
        /// </summary>
        public abstract ParameterDictionary GetLargeFilenameTemplatingData(ParameterDictionary Parameters);
        public abstract string TitleTemplateForLargeSingleFile { get; }
        public abstract string TitleForIndividualFiles { get; }
        public abstract Platform.Application.Datasources.IGalsanexDatasource Datasource { get; }

        /// <summary>
        /// Returns a value indicating whether all of the merge files will be saved to the Document Center
        /// </summary>
        public abstract bool CanWriteToDocumentCenter { get; }
        public abstract string DocumentCenterUniqueCode { get; }
        public abstract List<string> UniqueOnPropertyNamesForDocumentCenter { get;  }
        /// <summary>
        /// Links a generated document to the parent records of the merge record it was made from.
        /// </summary>
        public abstract ValidationResultCollection TieParentsToDocument(Guid DocumentID , ParameterDictionary Record);
    }
}
