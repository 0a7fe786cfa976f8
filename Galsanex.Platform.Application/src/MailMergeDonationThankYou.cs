/*
 * Defines two thank-you letter mail merges on MailMergeBase, one driven by donor profiles and one
 * by donations. Each supplies a fixed ID, title templates with {{...}} placeholders, a datasource
 * query and document-center settings. GetLargeFilenameTemplatingData looks up the ThankYou record
 * named by the ThankYouID parameter and exposes its title, type and donation type to the
 * large-file title template. TieParentsToDocument takes a merged record's DonorProfileID, reads
 * that profile's joins and adds a DocumentJoin for each parent not yet linked to the document. The
 * two classes differ only in titles, IDs, datasource, unique code and the property names that make
 * a document unique.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using Galsanex.Platform.Application.Datasources;


namespace Galsanex.Platform.Application
{
    #region Donor Profiles Thank You MailMerge
    /// <summary>
    /// As MailMergeBase, but in this implementation will induce the merge based upon Donor Profiles and Thank You IDs
    /// </summary>
    public class DonorProfilesThankYouMailMerge : MailMergeBase
    {


        public override string Title
        {
            get { return "Donor Profiles Thank Yous"; }
        }

        public override Guid MailMergeBaseID
        {
            // A new Guid is parsed on each read, but the value is constant and identifies this
            // merge.
            get { return new Guid("3D0FC4F5-68CC-481E-8E3A-11A8755B907A"); }
        }

        public override ParameterDictionary GetLargeFilenameTemplatingData(ParameterDictionary Parameters)
        {
            var pd = new ParameterDictionary();

            // With no ThankYouID, or a null one, the returned dictionary stays empty and
            // {{ThankYouTitle}} gets no value from here.
            Guid? ThankYouID = Parameters.GetValueOr<Guid?>("ThankYouID", null);

            if (ThankYouID != null)
            { 
                var tyfull = Platform.Application.ThankYou.App.Get(ThankYouID.Value);

                // Of these keys only ThankYouTitle appears in TitleTemplateForLargeSingleFile.
                pd["ThankYouTitle"] = tyfull.Title;
                pd["ThankYouType"] = tyfull.ThankYouType;
                pd["ThankYouDonationType"] = tyfull.DonationType;


            }

            return pd;
        }

        public override string TitleTemplateForLargeSingleFile
        {
            get { return "Donor Profile Thank You Letters for {{ThankYouTitle}}"; }
        }

        public override string TitleForIndividualFiles
        {
            // Uses ActualGivingName, a key that GetLargeFilenameTemplatingData does not set.
            get { return "Thank You Letter to Profile {{ActualGivingName}}"; }
        }

        public override Platform.Application.Datasources.IGalsanexDatasource Datasource
        {
            // A new query instance is returned on every read.
            get { return new DonorProfilesThankYouQuery(); }
        }

        /// <summary>
        /// Returns a value indicating whether or not to link the file names to join with the Thank You Record
        /// </summary>
        public override bool CanWriteToDocumentCenter
        {
            get { return true; }
        }

        public override string DocumentCenterUniqueCode
        {
            get { return "DONORPROFILETHANKYOULETTERS"; }
        }

        public override List<string> UniqueOnPropertyNamesForDocumentCenter
        {
            get
            {
                // The profile and thank-you pair listed here is what distinguishes one stored
                // document from another for this merge.
                return new List<string>() { "DonorProfileID", "ThankYouID" };
            }
        }

        /// <summary>
        /// Record must carry DonorProfileID; without it an exception is thrown before any join is
        /// written.
        /// </summary>
        public override  ValidationResultCollection TieParentsToDocument(Guid DocumentID, ParameterDictionary Record)
        {
            var vrc = ValidationResultCollection.Success;

            Guid? DonorProfileID = Record.GetValueOr<Guid?>("DonorProfileID", null);

            if (DonorProfileID == null)
                throw new Exception("A DonorProfileID was not provided to TieParentsToDocument on DonationThankYouMerge!!  Unable to tie to Parent Records!");

            // The profile's joins supply the parent IDs and parent classes that are copied onto
            // new document joins.
            var joins = DonorProfileJoin.App.GetByDonorProfileID(DonorProfileID.Value, null);
            
            if (joins != null && joins.Count > 0)
            { 
                foreach (var join in joins)
                { 
                    // Parents already linked are skipped, so a repeat call adds no duplicates. For
                    // example, if the profile joins parents A and B and the document already joins
                    // A, only a join to B is created.
                    var existing = DocumentJoin.App.Get(DocumentID, join.ParentID);
                    if (existing == null)
                    {
                        var j = DocumentJoin.App.NewWithDocumentID(DocumentID);
                        j.ParentID = join.ParentID;
                        j.ParentSystemClassID = join.ParentSystemClassID;
                        // Each Update result is added to vrc, so the return value gathers the
                        // results of every created join; if no join is created it stays Success.
                        vrc = vrc + DocumentJoin.App.Update(j);
                    }
                }
            }

            return vrc;
        }
    }
    #endregion

    #region Donation Thank You MailMerge
    /// <summary>
    /// As MailMergeBase, but in this implementation will induce the merge based upon Donations and Thank You IDs
    /// </summary>
    public class DonationThankYouMailMerge : MailMergeBase
    {

       
        public override string Title
        {
            get { return "Donation Thank Yous"; }
        }

        public override Guid MailMergeBaseID
        {
            // Constant identifier for this merge, distinct from the donor profile merge.
            get { return new Guid("BCDC5A17-4C15-4325-805E-4E40C2A72765"); }
        }

        public override ParameterDictionary GetLargeFilenameTemplatingData(ParameterDictionary Parameters)
        {
            var pd = new ParameterDictionary();

            Guid? ThankYouID = Parameters.GetValueOr<Guid?>("ThankYouID", null);

            if (ThankYouID != null)
            {
                var tyfull = Platform.Application.ThankYou.App.Get(ThankYouID.Value);

                pd["ThankYouTitle"] = tyfull.Title;
                pd["ThankYouType"] = tyfull.ThankYouType;
                pd["ThankYouDonationType"] = tyfull.DonationType;


            }

            return pd;
        }

        public override string TitleTemplateForLargeSingleFile
        {
            get { return "Thank You Letters for {{ThankYouTitle}}"; }
        }

        public override string TitleForIndividualFiles
        {
            // Every placeholder here is per donation, and none of them is set by
            // GetLargeFilenameTemplatingData.
            get { return "Thank You Letter to {{Firstname}} {{Lastname}} for donation of {{DonatedAmount}} on {{DonatedOnShort}}"; }
        }

        public override Platform.Application.Datasources.IGalsanexDatasource Datasource
        {
            get { return new DonationThankYouQuery(); }
        }

        /// <summary>
        /// Returns a value indicating whether or not to link the file names to join with the Thank You Record
        /// </summary>
        public override bool CanWriteToDocumentCenter
        {
            get { return true; }
        }

        public override string DocumentCenterUniqueCode
        {
            // Differs from the profile merge's code, so the two merges' documents are kept under
            // separate codes.
            get { return "THANKYOULETTERS"; }
        }
        
        public override List<string> UniqueOnPropertyNamesForDocumentCenter
        {
            get
            {
                // Adds DonationID to the profile and thank-you pair, so each donation gets its own
                // document.
                return new List<string>() { "DonorProfileID", "ThankYouID" , "DonationID"};
            }
        }

        /// <summary>
        /// Same steps as the profile merge: it requires DonorProfileID and links the document to
        /// the donor profile's parents, with no join made from DonationID.
        /// </summary>
        public override ValidationResultCollection TieParentsToDocument(Guid DocumentID, ParameterDictionary Record)
        {
            var vrc = ValidationResultCollection.Success;

            Guid? DonorProfileID = Record.GetValueOr<Guid?>("DonorProfileID", null);

            if (DonorProfileID == null)
                throw new Exception("A DonorProfileID was not provided to TieParentsToDocument on DonationThankYouMerge!!  Unable to tie to Parent Records!");

            var joins = DonorProfileJoin.App.GetByDonorProfileID(DonorProfileID.Value, null);

            if (joins != null && joins.Count > 0)
            {
                foreach (var join in joins)
                {
                    var existing = DocumentJoin.App.Get(DocumentID, join.ParentID);
                    if (existing == null)
                    {
                        var j = DocumentJoin.App.NewWithDocumentID(DocumentID);
                        j.ParentID = join.ParentID;
                        j.ParentSystemClassID = join.ParentSystemClassID;
                        vrc = vrc + DocumentJoin.App.Update(j);
                    }
                }
            }

            return vrc;
        }
    }
    #endregion
}
