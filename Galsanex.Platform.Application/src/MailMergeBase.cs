/*
 * Defines the base for mail-merge report definitions, where each concrete subclass supplies an ID,
 * a title, a datasource and the Record properties that identify its output in the document center.
 * GetAllMailMergeBases finds the subclasses by reflection, and GetByMailMergeBaseID picks one of
 * them by ID. CreateFor builds the bulk-action link to MailMergeView, and that link carries the
 * same ID. WriteReportToDocuments stores a generated PDF and reuses an existing document when its
 * metadata matches. It then writes the metadata and calls the TieParentsToDocument hook.
 */
using Galsanex.Platform.Application.Datasources;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public abstract class MailMergeBase
    {
        public const string MailMergeDocumentType = "MAILMERGE";

        public abstract string Title { get; }
        public abstract Guid MailMergeBaseID { get; }
        public abstract IGalsanexDatasource Datasource { get; }
        public abstract ParameterDictionary GetLargeFilenameTemplatingData(ParameterDictionary Parameters);
        public abstract string TitleTemplateForLargeSingleFile { get; }
        public abstract string TitleForIndividualFiles { get; }
        public abstract List<string> UniqueOnPropertyNamesForDocumentCenter { get; }
        public abstract string DocumentCenterUniqueCode { get; }

        /// <summary>
        /// Metadata key under which DocumentCenterUniqueCode is stored, so the lookup only matches
        /// documents written for this mail merge, even when other merges share the same
        /// unique-property values.
        /// </summary>
        private const string MailMergeBaseCode = "MAILMERGEBASE";

        /// <summary>
        /// Values of a unique property that count as missing. Convert.ToString turns a null Record
        /// value into an empty string, so a null is rejected as well.
        /// </summary>
        private readonly string[] _not_accept = new string[3] { Guid.Empty.ToString(), "", null };

        /// <summary>
        /// Defaults to false, and subclasses may override it.
        /// </summary>
        public virtual bool CanWriteToDocumentCenter
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Hook that runs only after a new PDF version was pushed. A failed result from it replaces
        /// the return value of WriteReportToDocuments, and the default does nothing.
        /// </summary>
        public virtual ValidationResultCollection TieParentsToDocument(Guid DocumentID, ParameterDictionary Record)
        {
            return ValidationResultCollection.Success;
        }

        /// <summary>
        /// The selection property is mapped onto the target's MailMerge parameter, and
        /// MailMergeBaseID is passed along as the value that GetByMailMergeBaseID matches on.
        /// </summary>
        public ViewLinkConfiguration CreateFor(string PropertyNameOfViewLinkForBulkActionSelections, string PropertyNameOfTargetPrimaryKeyForBulkActions, LabelConfiguration Label)
        {
            var retVal = new ViewLinkConfiguration
            {
                ViewName = typeof(Galsanex.Platform.Application.Views.MailMergeView),
                Command = "START",
                Label = Label,
                CanAcceptSelectAll = true,
                Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                ParameterMapping = new ParameterMap(PropertyNameOfViewLinkForBulkActionSelections, "MailMerge"),
                Parameters = new ParameterDictionary()
                {
                    { "MailMergeBaseID", MailMergeBaseID },
                    { "PropertyNameOfViewLinkForBulkActionSelections", PropertyNameOfViewLinkForBulkActionSelections },
                    { "PropertyNameOfTargetPrimaryKeyForBulkACtions", PropertyNameOfTargetPrimaryKeyForBulkActions }
                }
            };
            return retVal;
        }

        /// <summary>
        /// Scans the assembly that holds Person for concrete types whose direct base is
        /// MailMergeBase, so a class deriving from another subclass is skipped. Each type needs a
        /// public parameterless constructor, and every call creates fresh instances.
        /// </summary>
        public static List<MailMergeBase> GetAllMailMergeBases()
        {
            return Assembly.GetAssembly(typeof(Person)).GetTypes()
                                                       .Where(x => !x.IsAbstract && x.BaseType == typeof(MailMergeBase))
                                                       .Select(x => Activator.CreateInstance(x) as MailMergeBase)
                                                       .ToList();
        }

        public static MailMergeBase GetByMailMergeBaseID(Guid MailMergeBaseID)
        {
            var all_bases = GetAllMailMergeBases();
            if (all_bases == null || all_bases.Count == 0) return null;

            // Returns null when no subclass reports the ID, and the first one found wins if two
            // share it.
            return all_bases.Where(x => x.MailMergeBaseID == MailMergeBaseID).FirstOrDefault();
        }

        public ValidationResultCollection WriteReportToDocuments(string DocumentTitle, string DocumentFilename, ParameterDictionary Record, byte[] PdfBytes)
        {
            var retVal = ValidationResultCollection.Success;

            var mail_merge_unique_code = this.DocumentCenterUniqueCode;

            var metadata_for_prime_checks = UniqueOnPropertyNamesForDocumentCenter;

            // The lookup always includes the base code. Example: unique names [PersonID] with a
            // Record whose PersonID is some guid give the keys MAILMERGEBASE, holding the code,
            // and PersonID, holding that guid as text.
            Dictionary<string, string> metadata_for_lookup = new Dictionary<string, string>
            {
                { MailMergeBaseCode, mail_merge_unique_code }
            };

            foreach (var key in metadata_for_prime_checks)
            {
                // A listed property that is absent from Record or holds an empty value ends the
                // write with an exception rather than a validation result, and nothing is stored.
                if (Record.ContainsKey(key) == false) throw new Exception("The property " + key + " is indicated as a Unique Property for the MailMergeBase (" + this.GetType().Name + ") but was not found in the Record provided! Unable to push to Document Center!!");

                var current_value = Convert.ToString(Record[key]);

                if (_not_accept.Contains(current_value)) throw new Exception("The property " + key + " is indicated as a Unique Property for the MailMergeBase (" + this.GetType().Name + ") but was not found in the Record provided! Unable to push to Document Center!!");

                metadata_for_lookup[key] = current_value;
            }

            // An existing match is reused, so running the same record again adds a version to that
            // document instead of creating a second one.
            var doc = Document.App.GetByMetaData(metadata_for_lookup);

            if (doc == null)
            {
                var doc_type = DocumentType.App.GetOrCreateByCode(MailMergeDocumentType);

                doc = Document.App.New();
                doc.DocumentTypeID = doc_type.DocumentTypeID;
            }

            // The check ignores case, so Report.PDF stays as it is and Report becomes Report.pdf.
            if (DocumentFilename.ToLower().EndsWith(".pdf") == false) DocumentFilename += ".pdf";

            doc.Filename = DocumentFilename;
            doc.Extension = ".pdf";
            doc.Title = DocumentTitle;

            var updateResult = Document.App.PushNewVersion(doc, PdfBytes);

            // A failed push is returned as it is, and the metadata and parent-tie steps below are
            // skipped.
            if (updateResult.WasSuccessful == false) retVal = updateResult;

            if (updateResult.WasSuccessful)
            {
                foreach (var key in metadata_for_lookup.Keys)
                {
                    DocumentMetaData.App.WriteForDocument(doc.DocumentID, key, metadata_for_lookup[key]);
                }
            }

            if (updateResult.WasSuccessful)
            {
                var tieResult = TieParentsToDocument(doc.DocumentID, Record);
                if (tieResult.WasSuccessful == false) retVal = tieResult;
            }

            return retVal;
        }
    }
}
