/*
 * Defines a mail merge over families. Its records come from a new FamilyStandardQuery, and it
 * supplies fixed titles and an identifying GUID. It does not write to the document center. Tying a
 * generated document to its parent records only checks that each record carries a FamilyID;
 * nothing further is linked.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class FamilyMailMerge : MailMergeBase
    {
        public override string Title
        {
            get { return "Family Mail Merge"; }
        }

        public override Guid MailMergeBaseID
        {
            get { return new Guid("D8CDD373-8E2C-4A6E-B104-8136923053BD"); }
        }

        /// <summary>
        /// Returns an empty dictionary whatever Parameters holds, so a file-name template gets no
        /// family-specific values.
        /// </summary>
        public override ParameterDictionary GetLargeFilenameTemplatingData(ParameterDictionary Parameters)
        {
            var results = new ParameterDictionary();
            return results;
        }

        public override string TitleTemplateForLargeSingleFile
        {
            get { return "Mail Merge Application-Family"; }
        }

        public override string TitleForIndividualFiles
        {
            get { return "Mail Merge Application-Families"; }
        }

        #region Datasources

        /// <summary>
        /// A new query object is built on every read, so callers never share query state through
        /// this property.
        /// </summary>
        public override IGalsanexDatasource Datasource
        {
            get { return new FamilyStandardQuery(); }
        }

        #endregion

        #region Document Center Handling

        public override bool CanWriteToDocumentCenter
        {
            get
            {
                return false;
            }
        }

        public override String DocumentCenterUniqueCode
        {
            get { return "FAMILYLETTERS"; }
        }

        #region ShouldUpdateRelatedDocument

        /// <summary>
        /// Null means no property names are given for matching an existing document-center record.
        /// </summary>
        public override List<string> UniqueOnPropertyNamesForDocumentCenter
        {
            get { return null; }
        }

        #endregion

        #region Tying Families to Document

        /// <summary>
        /// Throws when Record yields no FamilyID value. Otherwise it returns the success collection
        /// unchanged and ties nothing.
        /// </summary>
        public override ValidationResultCollection TieParentsToDocument(Guid DocumentID, ParameterDictionary Record)
        {
            var results = ValidationResultCollection.Success;

            var FamilyID = Record.GetValueOr<Guid?>("FamilyID", null);

            if(FamilyID.HasValue==false) throw new Exception("A FamilyID was not provided to TieParentsToDocument on PersonMailMerge!!  Unable to tie to Parent Records!");
   
                // none available on families


            return results;
        }

        #endregion

        #endregion
    }
}
