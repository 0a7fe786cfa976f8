/*
 * Turns rows of an uploaded donation spreadsheet, staged as an import log of line items, into
 * donor, donor profile and donation records. UploadFile has three paths based on Confirmed. Null
 * stages the file and runs DoImport with TheRealDeal false. True runs DoImport with true on an
 * existing log. False deletes the log. For each row in RowNumber order, DoImport deserializes the
 * stored JSON, fills a Finder for each GiftMapEnum member, collects columns carrying a meta-data
 * prefix, and passes each Finder to ImportGift. ImportGift resolves or creates the donor through
 * ImportDonor, picks a donor profile, builds an AdminDonationShape and saves it. Each row's
 * outcome is written as ImportLogLineItemAction records, and ImportLogMap entries tie external IDs
 * to created records so later runs can spot rows already imported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Excel.Lib;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib.Serialization;
using System.Reflection;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Has only static members and nested types, so every call works from its arguments and the
    /// stored import log, with no state shared between calls.
    /// </summary>
    public class DonationImport
    {
        public const string OutsideSystemName = "BASIC";
        /// <summary>
        /// The leading asterisk is what GetStarterFileCSV and GetStarterFileExcel test for to send
        /// a header through Transform, and Transform switches on this exact text.
        /// </summary>
        public const string DonorMetaData = "* Donor Meta Data";
        /// <summary>
        /// Marker for donation meta-data columns. Transform turns it into the "donationmetadata_"
        /// prefix that DoImport looks for.
        /// </summary>
        public const string DonationMetaData = "* Donation Meta Data";
        /// <summary>
        /// Marker for donor profile meta-data columns. Transform turns it into the
        /// "donorprofilemetadata_" prefix that DoImport looks for.
        /// </summary>
        public const string DonorProfileMetaData = "* Donor Profile Meta Data";



        /// <summary>
        /// DoImport iterates Enum.GetValues over this type, so each added member gives one more
        /// Finder and one more ImportGift call per row. Each member also needs an entry in
        /// GiftsFieldMap, or the dictionary lookup throws inside the row's try block.
        /// </summary>
        public enum GiftMapEnum : int
        {
            Gift = 0
        };



        /// <summary>
        /// Keys are row column names and values are Finder property names. The "*" key copies the
        /// whole lowercased row into the Finder through ApplyDictionary. Any other key copies one
        /// column into the named property, with "Not Entered" blanked.
        /// </summary>
        public static readonly Dictionary<GiftMapEnum, ParameterMap> GiftsFieldMap = new Dictionary<GiftMapEnum, ParameterMap>()
        {
            {
                GiftMapEnum.Gift, new ParameterMap
                {
                    { "*", "*" }
                }
            }
        };



        /// <summary>
        /// Holds one row's values, mostly as text, for ImportGift to read. Its public property
        /// names are also the starter-file column headers through reflection in
        /// GetAllMappedColumns, so adding or renaming a property changes the template that users
        /// fill in.
        /// </summary>
        public class Finder
        {
            /// <summary>
            /// Excluded from the template columns by GetAllMappedColumns. ImportGift gives each new
            /// donation its own new ID.
            /// </summary>
            public Guid? DonationID { get; set; }

            /// <summary>
            /// Together with ExternalDbName and the "tw_Donation" type, this forms the ImportLogMap
            /// key. That key is used to skip rows imported earlier and, after a save, to record the
            /// new donation. The skip check needs both values to be non-empty.
            /// </summary>
            public string ExternalDbID { get; set; }
            /// <summary>
            /// Names the outside system for every ImportLogMap lookup in the row, covering donors,
            /// profiles, donations and matching gifts.
            /// </summary>
            public string ExternalDbName { get; set; }
            /// <summary>
            /// ImportDonor lowercases this and accepts "person" or "company". An empty value makes
            /// it try the external-ID maps for both kinds.
            /// </summary>
            public string DonorType { get; set; }
            public string DonorExternalID { get; set; }
            /// <summary>
            /// Looked up under "tw_DonorProfile" to reuse a profile created by an earlier import.
            /// It is also the only donor clue when name, first name and donor external ID are all
            /// blank.
            /// </summary>
            public string DonorProfileExternalID { get; set; }
            /// <summary>
            /// Only the text "true" after GeneralImports.ScrubValue switches ImportGift to loading
            /// or creating the profile strictly by its external ID.
            /// </summary>
            public string UseExternalDonorProfileID { get; set; }
            /// <summary>
            /// Donor 2 and Donor 3 are resolved by external ID and type alone, then joined to the
            /// same donor profile as extra members.
            /// </summary>
            public string Donor2Type { get; set; }
            public string Donor2ExternalID { get; set; }
            public string Donor3Type { get; set; }
            public string Donor3ExternalID { get; set; }
            /// <summary>
            /// Must already be mapped under "tw_Donation". Otherwise the row stops without a
            /// donation.
            /// </summary>
            public string MatchingGiftExternalID { get; set; }
            public string DonorProfileGreeting { get; set; }
            /// <summary>
            /// When the donor type is company, ImportDonor uses this value as the company name for
            /// searching and creating.
            /// </summary>
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string EmailAddress { get; set; }
            public string Phone { get; set; }
            public string AddressLine1 { get; set; }
            public string AddressLine2 { get; set; }
            public string City { get; set; }
            public string State { get; set; }
            public string PostalCode { get; set; }
            public string CountryCode { get; set; }
            /// <summary>
            /// Passed to GeneralImports.ReconcileTags for the donor only after the donation saves.
            /// </summary>
            public string DonorTagString { get; set; }
            public string CompanyName { get; set; }

            public string ProfileName { get; set; }

            /// <summary>
            /// A non-empty value becomes the donation's giving name directly and skips deriving a
            /// name from the donor record.
            /// </summary>
            public string CalculatedGivingName { get; set; }
            /// <summary>
            /// Lowercased, a value containing "pled" makes a pledge. The in-kind test instead looks
            /// for "kind" in the text as given.
            /// </summary>
            public string DonationType { get; set; }
            /// <summary>
            /// Parsed with Convert.ToDateTime. An empty value means the current time, and
            /// unparseable text stops the row.
            /// </summary>
            public string DateOfDonation { get; set; }
            public string PaymentDate { get; set; }
            public string DonationAmount { get; set; }
            public string PledgeStartDate { get; set; }
            /// <summary>
            /// On a pledge with no value here, the schedule defaults to one payment a year for one
            /// year, and the interval and every-count columns are ignored.
            /// </summary>
            public int? ForCount { get; set; }
            /// <summary>
            /// Normalized to YEAR, MONTH or WEEK by substring before use. For example, "Monthly"
            /// becomes MONTH, and a value matching none of the three is kept as typed.
            /// </summary>
            public string ForInterval { get; set; }
            public int? EveryCount { get; set; }
            public string EveryInterval { get; set; }
            /// <summary>
            /// Read only when GiftPaymentType is present, and then used as the pledge's initial
            /// payment amount.
            /// </summary>
            public string AmountPaid { get; set; }
            public string PaymentNotes { get; set; }
            /// <summary>
            /// Matched by lowercase substring in this order: check, cash, card, other. Anything
            /// else falls back to a cash payment.
            /// </summary>
            public string GiftPaymentType { get; set; }
            public string GiftPaymentTypeOther { get; set; }
            /// <summary>
            /// "true" or "1" after ScrubValue marks the gift as in kind.
            /// </summary>
            public string InKind { get; set; }
            public string InKindDescription { get; set; }
            public string InKindPerceivedValue { get; set; }
            public string InKindFairMarketValue { get; set; }
            public string CheckNumber { get; set; }
            /// <summary>
            /// When present, this must parse as a date, and it turns on the initial thank-you for
            /// the donation.
            /// </summary>
            public string DonationAcknowledgeDate { get; set; }
            public string Campaign { get; set; }
            public string Fund { get; set; }
            public string Appeal { get; set; }
            public string Notes { get; set; }
            public string InHonorOf { get; set; }
            public string InMemoryOf { get; set; }
            public string NameOnCheck { get; set; }

            public string NameOnCard { get; set; }
            public string LastFourOnCard { get; set; }
            /// <summary>
            /// DoImport always replaces the three meta-data dictionaries after ApplyDictionary
            /// runs, filling them from prefixed columns keyed by the text after the prefix.
            /// </summary>
            public Dictionary<string, string> DonorMetaData { get; set; }
            public Dictionary<string, string> DonationMetaData { get; set; }
            public Dictionary<string, string> DonorProfileMetaData { get; set; }



            /// <summary>
            /// Passed to GeneralImports.ReconcileTags against the donor profile after the donation
            /// saves.
            /// </summary>
            public string DonorProfileTagString { get; set; }
        }

        /// <summary>
        /// Confirmed false deletes the log when an ID is given. Confirmed true runs DoImport on the
        /// existing log and ignores ImportFile, so ImportLogID must carry a value. Null stages
        /// ImportFile and ignores the ImportLogID argument.
        /// </summary>
        public static ValidationResultCollection UploadFile(System.Web.HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
        {
            // Compares the nullable directly, so only an explicit false lands here. Null falls
            // through to the staging path below.
            if (Confirmed == false)
            {
                //
                // We are unwinding the import
                //
                if (ImportLogID != null)
                {
                    // Removes the staged import log named by ImportLogID and returns the delete's
                    // validation result to the caller.
                    return ImportLog.App.Delete(ImportLogID.Value, true);
                }
                else
                {
                    return ValidationResultCollection.Success;
                }
            }
            else
            {
                // The second pass: rows already stored in the log are processed again with the
                // flag true, and no file is read.
                if (Confirmed == true)
                {
                    return DoImport(ImportLogID.Value, true);
                }
                else
                {
                    // The staging step stores the workbook's rows in a new import log of the
                    // donation import type. Its result data is expected to be a
                    // ParameterDictionary holding "ImportLogID".
                    ValidationResultCollection ret = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.DonationImport);

                    if (ret.WasSuccessful)
                    {
                        ParameterDictionary pd = ret.Data as ParameterDictionary;

                        Guid? importLogID = pd.GetValueOr<Guid?>("ImportLogID", null);

                        // Appended with += so any staging messages stay in the returned collection
                        // alongside those from the import pass.
                        ret += DoImport(importLogID.Value, false);
                    }

                    return ret;
                }
            }

        }

        /// <summary>
        /// The confirmation step, equivalent to UploadFile with no file and Confirmed true.
        /// </summary>
        public static ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return UploadFile(null, ImportLogID, true);
        }

        /// <summary>
        /// Each row runs inside its own try block, so an exception records an exception action on
        /// that row and the loop moves to the next row. The returned collection gathers only what
        /// ImportGift returns. Most per-row problems appear as actions on the line item, not in
        /// this result.
        /// </summary>
        private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
        {
            ValidationResultCollection ret = ValidationResultCollection.Success;

            ImportLog impLog = ImportLog.App.Get(ImportLogID);

            //
            // Get the ROWS
            //
            PagedResult<ImportLogLineItem.Full> rows = ImportLogLineItem.App.GetByImportLogID(impLog.ImportLogID);

            // Sorting by RowNumber makes rows run in sheet order. That order matters when a row
            // refers to a matching gift imported by an earlier row.
            rows.PagedData = rows.PagedData.OrderBy(x => x.RowNumber).ToList();

            int progress = 0;
            DateTime start = DateTime.Now;

            FrameworkJavascriptSerializer fjs = new FrameworkJavascriptSerializer();

            //
            // go through each LINE ITEM in the ROW
            //
            foreach (ImportLogLineItem.Full lineItem in rows)
            {
                // Progress is reported before the counter rises, so a three-row log reports 0, 1
                // and 2 rows done out of 3.
                ImportHelper.PutProgress(start, rows.Count, progress);

                progress++;

                try
                {
                    //
                    // Clean out previous warnings to this ROW, because we may be TRYING and want only the current information
                    //
                    PagedResult<ImportLogLineItemAction.Full> prev = ImportLogLineItemAction.App.GetByImportLogLineItemID(lineItem.ImportLogLineItemID);
                    // Without this deletion, each rerun of the same log would stack its messages
                    // on top of those from the earlier pass.
                    foreach (ImportLogLineItemAction.Full ac in prev)
                    {
                        ImportLogLineItemAction.App.Delete(ac.ImportLogLineItemActionID, true);
                    }

                    //
                    // Get the DATA of the ROW
                    //
                    ParameterDictionary rowData = fjs.Deserialize<ParameterDictionary>(lineItem.RowData);
                    // The lowercased copy drives field matching. The original rowData is kept so
                    // meta-data keys can retain the column's own casing.
                    ParameterDictionary lowerRowData = ParameterDictionary.ToLowerCase(rowData);


                    Dictionary<GiftMapEnum, Finder> primaryGiftFinders = new Dictionary<GiftMapEnum, Finder>();
                    Dictionary<GiftMapEnum, Finder> giftFinders = new Dictionary<GiftMapEnum, Finder>();

                    //
                    // We need to transform each gift AND donor section into a Finder, so that we can pass that specific stuff to the business logic
                    //
                    foreach (int ix in Enum.GetValues(typeof(GiftMapEnum)))
                    {
                        Finder pf = new Finder();


                        ParameterMap pm = GiftsFieldMap[(GiftMapEnum)ix];

                        //
                        // First, transfer BASIC columns
                        //
                        foreach (string key in pm.Keys)
                        {
                            // "*" is the wildcard entry that copies every matching column at once.
                            if (key == "*")
                            {
                                //
                                // Transfer EVERYTHING that doesn't need mapping
                                //
                                pf.ApplyDictionary(lowerRowData);
                            }
                            else
                            {
                                // An explicit mapping reads one column by its lowercased name. A
                                // missing column gives null, which Convert.ToString turns into an
                                // empty string.
                                string lKey = key.ToLower();
                                object obj = lowerRowData.GetValueOr<object>(lKey, null);
                                string value = Convert.ToString(obj);
                                // Turns the "Not Entered" placeholder into an empty string, so
                                // later IsNullOrEmpty checks treat the field as missing.
                                if (value == "Not Entered") value = "";

                                string propertyName = pm[key];
                                pf.SetValue(propertyName, value);
                            }
                        }


                        Dictionary<string, string> DonorMetaData = new Dictionary<string, string>();
                        Dictionary<string, string> DonationMetaData = new Dictionary<string, string>();
                        Dictionary<string, string> DonorProfileMetaData = new Dictionary<string, string>();

                        // These prefixes must match the keys Transform writes for the three
                        // meta-data markers, lowercased, since they are tested against lowercased
                        // keys.
                        string pficDonorMetaData = "donormetadata_";
                        string pficDonationMetaData = "donationmetadata_";
                        string pficDonorProfileMetaData = "donorprofilemetadata_";

                        //
                        // (2019-12-20) We now allow Meta Data development by tagging the single column with a prefix
                        //
                        foreach (string key in lowerRowData.Keys)
                        {
                            if (key.ToLower().StartsWith(pficDonorMetaData))
                            {
                                //
                                // We found a Party META DATA
                                //
                                string actualKey = rowData.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(pficDonorMetaData.Length);
                                string actualValue = Convert.ToString(lowerRowData[key]);

                                if (!string.IsNullOrEmpty(actualKey) && !string.IsNullOrEmpty(actualValue))
                                {
                                    DonorMetaData[actualKey] = actualValue;
                                }
                            }
                            else if (key.ToLower().StartsWith(pficDonationMetaData))
                            {
                                // Same extraction for donation meta data. For example,
                                // "donationmetadata_Source" gives the key "Source".
                                string actualKey = rowData.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(pficDonationMetaData.Length);
                                string actualValue = Convert.ToString(lowerRowData[key]);

                                if (!string.IsNullOrEmpty(actualKey) && !string.IsNullOrEmpty(actualValue))
                                {
                                    DonationMetaData[actualKey] = actualValue;
                                }
                            }
                            else if (key.ToLower().StartsWith(pficDonorProfileMetaData))
                            {
                                // Same extraction for donor profile meta data, keeping the casing
                                // of the text after the prefix.
                                string actualKey = rowData.Keys.Where(x => x.ToLower() == key.ToLower()).FirstOrDefault().Substring(pficDonorProfileMetaData.Length);
                                string actualValue = Convert.ToString(lowerRowData[key]);

                                if (!string.IsNullOrEmpty(actualKey) && !string.IsNullOrEmpty(actualValue))
                                {
                                    DonorProfileMetaData[actualKey] = actualValue;
                                }
                            }
                        }

                        // Assigned after ApplyDictionary, so these dictionaries replace anything
                        // ApplyDictionary may have put in the same properties.
                        pf.DonorMetaData = DonorMetaData;
                        pf.DonationMetaData = DonationMetaData;
                        pf.DonorProfileMetaData = DonorProfileMetaData;

                        // One Finder per enum member. A later member with the same key would
                        // replace an earlier one.
                        giftFinders[(GiftMapEnum)ix] = pf;
                    }



                    //
                    // at this point, we have giftFinders, which should correspond with each Gift (drill down). 
                    // staging tables have been created for all row items, and we also have the ROW DATA
                    // All we need to do is loop through the giftFinders and import each one according to Business Rules
                    //
                    foreach (GiftMapEnum gmEnum in giftFinders.Keys)
                    {
                        int key = (int)gmEnum;
                        Finder f = giftFinders[(GiftMapEnum)key];

                        ret += ImportGift(f, lineItem, TheRealDeal);
                    }
                }
                catch (Exception ex)
                {
                    // The message is an HTML heading. Exception is set so the row is shown as
                    // failed, and Resolved stays false.
                    ImportLogLineItemAction ac = ImportLogLineItemAction.App.NewWithImportLogLineItemID(lineItem.ImportLogLineItemID);
                    ac.ActionTaken = $"<h2>An EXCEPTION occurred while processing this row: {ex.Message}</h2>";
                    ac.Resolved = false;
                    ac.Exception = true;
                    ImportLogLineItemAction.App.Update(ac);
                }
            }

            return ret;
        }

        /// <summary>
        /// Steps run in a fixed order: duplicate check, donor found through the profile,
        /// ImportDonor, fallback naming, donors 2 and 3, giving name, donor profile, donation
        /// shape, save, then mapping, tags and meta data. Every early stop writes one action on the
        /// line item and returns ret unchanged, so the caller's collection still reports success.
        /// </summary>
        private static ValidationResultCollection ImportGift(Finder Finder, ImportLogLineItem LineItem, bool Commit)
        {
            ValidationResultCollection ret = ValidationResultCollection.Success;
            Guid ParentID;
            int ParentSystemClassID;
            Guid donor2ID;
            int donor2SystemClassID;
            Guid donor3ID;
            int donor3SystemClassID;
            string donorName;
            bool autoDonorName = false;
            DonorProfile dp;


            //
            // has this beeen imported before???
            //
            if (!string.IsNullOrEmpty(Finder.ExternalDbID) && !string.IsNullOrEmpty(Finder.ExternalDbName))
            {
                ImportLogMap pExisting = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Donation");

                if (pExisting != null)
                {
                    ImportLogLineItemAction ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    ar.ActionTaken = "Donation found already imported.";
                    ar.Resolved = false;
                    ImportLogLineItemAction.App.Update(ar);
                    return ret;
                }
            }

            // Guid.Empty and -1 mean "not resolved". Later steps test for these values to decide
            // whether a donor was found.
            ParentID = Guid.Empty;
            ParentSystemClassID = -1;
            donor2ID = Guid.Empty;
            donor2SystemClassID = -1;
            donor3ID = Guid.Empty;
            donor3SystemClassID = -1;
            donorName = Finder.CalculatedGivingName;


            //
            // One decent reason to use an external donor profile ID is because they have chosen a donor with no Donor Profile referenced on the row.  In that case, when our donor profile is Null, we need to lookup the donor anyway.
            //
            if (string.IsNullOrEmpty(donorName) && string.IsNullOrEmpty(Finder.FirstName) && string.IsNullOrEmpty(Finder.DonorExternalID) && !string.IsNullOrEmpty(Finder.DonorProfileExternalID))
            {
                string dpID = Finder.DonorProfileExternalID;
                ImportLogMap ex = (!string.IsNullOrEmpty(dpID) && !string.IsNullOrEmpty(Finder.ExternalDbName)) ? ImportLogMap.App.Get(dpID, Finder.ExternalDbName, "tw_DonorProfile") : null;
                DonorProfile dx = (ex != null) ? DonorProfile.App.Get(ex.OurID) : null;
                if (dx != null)
                {
                    DonorProfileJoin.Full dpDefault = DonorProfileJoin.App.GetDefaultMember(dx.DonorProfileID);
                    if (dpDefault != null)
                    {
                        ParentID = dpDefault.ParentID;
                        ParentSystemClassID = dpDefault.ParentSystemClassID;

                        // The system class ID, read from a fresh instance, tells which table
                        // ParentID belongs to.
                        if (ParentSystemClassID == new Person().GetSystemClassId())
                        {
                            Person congo = Person.App.Get(ParentID);
                            donorName = $"{congo.Firstname} {congo.Lastname}";
                        }
                        else if (ParentSystemClassID == new Company().GetSystemClassId())
                        {
                            Company ciGlobal = Company.App.Get(ParentID);
                            donorName = ciGlobal.Title;

                        }
                    }
                }
            }





            //
            // Need to create the Donor if their Import External ID does not exist
            //
            if (ParentID == Guid.Empty)
            {
                try
                {
                    ImportDonor(out ParentID, out ParentSystemClassID, Finder.DonorMetaData, Finder.CalculatedGivingName, Finder.DonorType, Finder.ExternalDbName, Finder.DonorExternalID, Finder.FirstName, Finder.LastName, Finder.EmailAddress, Finder.Phone, LineItem);
                }
                catch (Exception ex)
                {
                    // ImportDonor throws with the joined validation messages when it cannot save a
                    // new donor. The row stops here with that text as an exception action.
                    ImportLogLineItemAction ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    ar.ActionTaken = $"Primary Donor could not be found by External ID and could not be created because: {ex.Message}";
                    ar.Resolved = false;
                    ar.Exception = true;
                    ImportLogLineItemAction.App.Update(ar);
                    return ret;
                }

            }

            //
            // At this stage, we have a ParentID and ParentSystemClassID
            //
            if (ParentID == Guid.Empty)
            {
                if (string.IsNullOrEmpty(donorName))
                {
                    //
                    // What happens if ABSOLUTELY NO disambiguating information is given?  We need an actual donor.
                    //

                    //
                    // Try getting the name
                    //
                    if (string.IsNullOrEmpty(Finder.FirstName))
                    {
                        // Writes the "Anonymous Donor" name back into the Finder, so later steps
                        // see these values as the row's first and last name.
                        Finder.FirstName = "Anonymous";
                        Finder.LastName = "Donor";
                    }
                    donorName = $"{Finder.FirstName} {Finder.LastName}";

                    // Records that the name was made up here, so it can be replaced by the donor
                    // profile's giving name once a profile is known.
                    autoDonorName = true;
                }

            }


            //
            // Did they give Donor2?
            //
            if (!string.IsNullOrEmpty(Finder.Donor2ExternalID))
            {
                try
                {
                    ImportDonor(out donor2ID, out donor2SystemClassID, null, Finder.CalculatedGivingName, Finder.Donor2Type, Finder.ExternalDbName, Finder.Donor2ExternalID, null, null, null, null, LineItem);
                }
                catch (Exception ex)
                {
                    ImportLogLineItemAction ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    ar.ActionTaken = $"Donor 2 could not be found by External ID and could not be created because: {ex.Message}";
                    ar.Resolved = false;
                    ar.Exception = true;
                    ImportLogLineItemAction.App.Update(ar);
                    return ret;
                }
            }


            //
            // Did they give Donor3?
            //
            if (!string.IsNullOrEmpty(Finder.Donor3ExternalID))
            {
                try
                {
                    ImportDonor(out donor3ID, out donor3SystemClassID, null, Finder.CalculatedGivingName, Finder.Donor3Type, Finder.ExternalDbName, Finder.Donor3ExternalID, null, null, null, null, LineItem);
                }
                catch (Exception ex)
                {
                    ImportLogLineItemAction ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    ar.ActionTaken = $"Donor 3 could not be found by External ID and could not be created because: {ex.Message}";
                    ar.Resolved = false;
                    ar.Exception = true;
                    ImportLogLineItemAction.App.Update(ar);
                    return ret;
                }
            }



            // Derives the giving name from the resolved donor when none was given. A person gives
            // "First Last" and a company gives its title.
            if (string.IsNullOrEmpty(donorName) && ParentID != Guid.Empty)
            {
                if (ParentSystemClassID == new Person().GetSystemClassId())
                {
                    Person prnx = Person.App.Get(ParentID);
                    if (prnx != null)
                    {
                        donorName = $"{prnx.Firstname} {prnx.Lastname}";
                    }
                }
                else if (ParentSystemClassID == new Company().GetSystemClassId())
                {
                    Company cmpx = Company.App.Get(ParentID);
                    if (cmpx != null)
                    {
                        donorName = cmpx.Title;
                    }
                }
            }
            // No giving name can be found, so the row is flagged as an exception and no donation
            // is saved.
            if (string.IsNullOrEmpty(donorName))
            {
                //
                // Seriously, here.  We cannot find the donor, and since this is an Anonymous donation, but they at least have
                //
                ImportLogLineItemAction ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                ar.ActionTaken = "Unable to calculate a giving name for this donation.  Use CalculatedGivingName column if you want to specify one without it being calculated";
                ar.Resolved = false;
                ar.Exception = true;
                ImportLogLineItemAction.App.Update(ar);
                return ret;
            }
            else if (ParentID == Guid.Empty)
            {
                ImportLogLineItemAction ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                ar.ActionTaken = $"Unable to find a Parent ID for this row, do you have identifying info? Firstname, Lastname, Company name etc?";
                ar.Resolved = false;
                ImportLogLineItemAction.App.Update(ar);
                return ret;
            }
            else
            {
                dp = null;
                string donorProfileID = Finder.DonorProfileExternalID;
                // The mapped profile is looked up only when both the profile external ID and the
                // system name are present.
                ImportLogMap existing = (!string.IsNullOrEmpty(donorProfileID) && !string.IsNullOrEmpty(Finder.ExternalDbName)) ? ImportLogMap.App.Get(donorProfileID, Finder.ExternalDbName, "tw_DonorProfile") : null;

                //
                // [SINCE] the greeting CAN CHANGE OF AUTO GIVING NAMES ARE USED, we will ALWAYS load DONOR PROFILE
                // by external DONOR PROFILE ID AND NOT use their Donor Profile ID
                //
                if (GeneralImports.ScrubValue(Finder.UseExternalDonorProfileID) == "true")
                {
                    existing = ImportLogMap.App.Get(donorProfileID, Finder.ExternalDbName, "tw_DonorProfile");

                    if (existing is null)
                    {
                        dp = DonorProfile.App.CreateFor(ParentID, ParentSystemClassID);
                    }
                    else
                    {
                        dp = DonorProfile.App.Get(existing.OurID);
                    }

                    if (!string.IsNullOrEmpty(donorProfileID))
                        ImportLogMap.App.Force(donorProfileID, Finder.ExternalDbName, "tw_DonorProfile", dp.DonorProfileID);
                }
                else
                {
                    // Otherwise the mapped profile wins. Failing that, the donor's profile is
                    // fetched or created, and only a newly chosen profile is recorded against the
                    // external ID.
                    dp = (existing != null) ? DonorProfile.App.Get(existing.OurID) : null;
                    if (dp == null)
                    {
                        dp = DonorProfile.App.GetOrCreateFor(ParentID, ParentSystemClassID);
                        if (!string.IsNullOrEmpty(donorProfileID) && !string.IsNullOrEmpty(Finder.ExternalDbName))
                            ImportLogMap.App.Force(donorProfileID, Finder.ExternalDbName, "tw_DonorProfile", dp.DonorProfileID);

                    }
                }

                //
                // Do Donor Profile Meta Data
                //
                if (dp != null && dp.DonorProfileID != Guid.Empty && Finder.DonorProfileMetaData != null && Finder.DonorProfileMetaData.Count > 0)
                {
                    // Profile meta data is stored only when a real profile ID exists and at least
                    // one prefixed value was supplied.
                    GeneralImports.ReconcileMetaData(Finder.DonorProfileMetaData, dp.DonorProfileID, dp.GetSystemClassId(), dp.CalculatedGivingName, LineItem, true);
                }


                // Extra donors join the same profile only when their lookup produced an ID.
                if (donor2ID != Guid.Empty)
                {
                    DonorProfileJoin.App.AddTo(dp.DonorProfileID, donor2ID, donor2SystemClassID);
                }
                if (donor3ID != Guid.Empty)
                {
                    DonorProfileJoin.App.AddTo(dp.DonorProfileID, donor3ID, donor3SystemClassID);
                }


                // Runs before ProfileName is applied below, so a made-up name takes the profile's
                // giving name from before any override in this row.
                if (autoDonorName) donorName = dp.CalculatedGivingName;
                // ProfileName and DonorProfileGreeting overwrite the profile's stored giving name
                // and greeting. The profile is saved only when one of them is given.
                if (!string.IsNullOrEmpty(Finder.ProfileName) || !string.IsNullOrEmpty(Finder.DonorProfileGreeting))
                {
                    if (!string.IsNullOrEmpty(Finder.ProfileName)) dp.CalculatedGivingName = Finder.ProfileName;
                    if (!string.IsNullOrEmpty(Finder.DonorProfileGreeting)) dp.CalculatedGreeting = Finder.DonorProfileGreeting;
                    DonorProfile.App.Update(dp);
                }

                //
                // Create a Donation on the Donor Profile I now have
                //

                DateTime gAcc = DateTime.Now; //start acc date today
                try
                {
                    // Convert.ToDateTime parses using the current culture. An unreadable date ends
                    // the row here, before any donation is built.
                    if (!string.IsNullOrEmpty(Finder.DateOfDonation)) gAcc = Convert.ToDateTime(Finder.DateOfDonation);
                }
                catch
                {
                    //
                    // HOPEFULLY, we don't get in here... BECAUSE, we don't have 
                    //
                    ImportLogLineItemAction ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    ar.ActionTaken = "DateOfDonation was not a reasonable date.  Please fix the date.  Donation was NOT imported.";
                    ar.Resolved = false;
                    ar.Exception = true;
                    ImportLogLineItemAction.App.Update(ar);
                    return ret;
                }



                // The payment date starts equal to the donation date. An empty or unreadable
                // PaymentDate keeps it that way instead of failing the row.
                DateTime pd = gAcc;

                try
                {
                    if (!string.IsNullOrEmpty(Finder.PaymentDate)) pd = Convert.ToDateTime(Finder.PaymentDate);

                }
                catch
                {
                    //
                    // No big deal, use the acceptance date...
                    //
                    pd = gAcc;
                }

                decimal amount = decimal.Zero;
                // When ConvertWithTypeCheck returns false, the row ends here with no donation.
                if (!ImportHelper.ConvertWithTypeCheck<decimal>(out amount, Finder.DonationAmount, LineItem, nameof(Finder.DonationAmount))) return ret;






                //
                // SHOULD we / CAN we check the metaData and see if the donation was already imported???
                //

                //
                // Donation creation time!!!
                //
                AdminDonationShape ads = Donation.App.GetNewAdminDonationShape(ParentID, ParentSystemClassID, dp.DonorProfileID);
                // The DonationID used after saving is read from the save result, not from this
                // value.
                ads.DonationID = Guid.NewGuid(); //::ASSUMPTIONS::
                ads.GivingName = donorName;
                ads.OverrideDonatedOnDate = gAcc.ToProperString();
                ads.PledgeStartDate = gAcc.ToProperString();
                ads.PaymentDate = pd.ToProperString();
                // Default for a plain one-time gift. It switches to "InKind" further down when the
                // row is in kind.
                ads.GiveOption = "Once";

                // Substring checks run year, month, week in that order. For example, "2 weeks"
                // becomes WEEK and "Days" stays "Days". The Finder itself is updated.
                if (!string.IsNullOrEmpty(Finder.ForInterval))
                {
                    string year = Finder.ForInterval.ToLower();
                    Finder.ForInterval = (year.Contains("year")) ? "YEAR" : (year.Contains("month")) ? "MONTH" : (year.Contains("week")) ? "WEEK" : Finder.ForInterval;
                }

                if (!string.IsNullOrEmpty(Finder.EveryInterval))
                {
                    string year = Finder.EveryInterval.ToLower();
                    Finder.EveryInterval = (year.Contains("year")) ? "YEAR" : (year.Contains("month")) ? "MONTH" : (year.Contains("week")) ? "WEEK" : Finder.EveryInterval;
                }

                // Formatting with two decimals and parsing back rounds the amount to cents. For
                // example, 12.3456 becomes "00000012.35" and then 12.35.
                string initAm = string.Format("{0:00000000.00}", amount);
                ads.OneTimeAmount = Convert.ToDecimal(initAm);

                // A null DonationType counts as empty. "Pledge" and "pledged" both match.
                if (((Finder.DonationType != null ? Finder.DonationType : "").ToLower()).Contains("pled"))
                {
                    ads.GiveOncePaymentScheduleChoice = "PaySomeNowAndInstallmentsOffline"; //assume they must have specified AmountPaid...
                    if (!string.IsNullOrEmpty(Finder.PledgeStartDate))
                    {
                        // A given PledgeStartDate replaces the donation date that was set as the
                        // default start above.
                        ads.PledgeStartDate = Finder.PledgeStartDate.ToDateTime().ToProperString();
                    }
                    ads.PledgeScheduleType = "Periodic";

                    // Without a ForCount, a one-year, once-a-year schedule is used. With one, a
                    // missing EveryCount becomes 0 through GetValueOrDefault.
                    if (!Finder.ForCount.HasValue)
                    {
                        //
                        // We need a for value which we construct to the for the maximum range... 1 year
                        //
                        ads.PledgeForCount = 1;
                        ads.PledgeForInterval = "YEAR";
                        ads.PledgeEveryCount = 1;
                        ads.PledgeEveryInterval = "YEAR";
                    }
                    else
                    {
                        ads.PledgeForCount = Finder.ForCount.GetValueOrDefault();
                        ads.PledgeForInterval = Finder.ForInterval;
                        ads.PledgeEveryCount = Finder.EveryCount.GetValueOrDefault();
                        ads.PledgeEveryInterval = Finder.EveryInterval;
                    }
                }
                else
                {
                    ads.GiveOncePaymentScheduleChoice = "PayNow";
                }
                ads.ParentID = ParentID;
                ads.ParentSystemClassID = ParentSystemClassID;
                ads.DonorProfileID = dp.DonorProfileID;

                ads.InMemoryOf = Finder.InMemoryOf;
                ads.InHonorOf = Finder.InHonorOf;

                ads.EmailAddressText = Finder.EmailAddress;
                ads.PhoneNumberText = Finder.Phone;

                ads.AddressLine1 = Finder.AddressLine1;
                ads.City = Finder.City;
                ads.Region = Finder.State;
                ads.PostalCode = Finder.PostalCode;
                ads.CountryCode = Finder.CountryCode;

                // The "kind" test on DonationType is case-sensitive, so "in-kind" matches and "In
                // Kind" does not. Value text that Convert.ToDecimal cannot parse throws, and
                // DoImport's catch records it.
                if ((GeneralImports.ScrubValue(Finder.InKind) == "true" || GeneralImports.ScrubValue(Finder.InKind) == "1") || (Finder.DonationType ?? "").Contains("kind"))
                {
                    ads.InKind = true;
                    ads.InKindDescription = Finder.InKindDescription;
                    ads.InKindPerceivedValue = (!string.IsNullOrEmpty(Finder.InKindPerceivedValue)) ? Convert.ToDecimal(Finder.InKindPerceivedValue) : (decimal?)null;
                    ads.InKindFairMarketValue = (!string.IsNullOrEmpty(Finder.InKindFairMarketValue)) ? Convert.ToDecimal(Finder.InKindFairMarketValue) : (decimal?)null;

                    ads.GiveOption = "InKind";
                }



                //
                // DEAL WITH MATCHING
                //
                //
                // Was there a MATCHING donation id associated with this gift? NOT THE MATCHING GIFT???
                //
                if (!string.IsNullOrEmpty(Finder.MatchingGiftExternalID) && !string.IsNullOrEmpty(Finder.ExternalDbName))
                {
                    ImportLogMap matching = ImportLogMap.App.Get(Finder.MatchingGiftExternalID, Finder.ExternalDbName, "tw_Donation");
                    if (matching != null)
                    {
                        ads.UseMatchingGiftDonationID = matching.OurID;

                        ImportLogLineItemAction ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        ar.ActionTaken = "Tie to matching gift.";
                        ar.Resolved = false;
                        ImportLogLineItemAction.App.Update(ar);
                    }
                    else
                    {
                        ImportLogLineItemAction ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        ar.ActionTaken = $"Matching Gift not found.  The ExternalID of the Matching Gift was {Finder.MatchingGiftExternalID}.";
                        ar.Resolved = false;
                        ar.Exception = true;
                        ImportLogLineItemAction.App.Update(ar);
                        return ret;
                    }



                }


                //
                // Payment Options
                //
                PaymentOptionsShape pos = new PaymentOptionsShape();
                // The billing address reuses the donor address columns. A null country code
                // becomes "US", but an empty string is kept.
                pos.BillingAddressLine1 = Finder.AddressLine1;
                pos.BillingCity = Finder.City;
                pos.BillingRegion = Finder.State;
                pos.BillingPostalCode = Finder.PostalCode;
                pos.BillingCountryCode = Finder.CountryCode ?? "US"; // It was Null, I looked.

                pos.PaymentMode = "Offline"; //:VERY:IMPORTANT

                // Payment options and AmountPaid are applied only when GiftPaymentType is present.
                // Substring order matters: "Cashier's check" contains "check" first and becomes
                // Check.
                if (Finder.GiftPaymentType != null)
                {
                    string payType = Finder.GiftPaymentType.ToLower();

                    if (payType.Contains("check"))
                    {
                        pos.OfflinePaymentType = "Check";
                        pos.NameOnCheck = (string.IsNullOrEmpty(Finder.NameOnCheck)) ? ads.GivingName : Finder.NameOnCheck;
                        pos.CheckNumber = (string.IsNullOrEmpty(Finder.CheckNumber)) ? "Unknown" : Finder.CheckNumber;
                    }
                    else if (payType.Contains("cash"))
                    {
                        pos.OfflinePaymentType = "Cash";
                        pos.GivenByName = "Unknown";
                        pos.TakenByName = ads.GivingName;
                    }
                    else if (payType.Contains("card"))
                    {
                        pos.OfflinePaymentType = "Offline Credit Card";
                        pos.OfflineLastFourOnCreditCard = (string.IsNullOrEmpty(Finder.LastFourOnCard)) ? "none" : Finder.LastFourOnCard;
                        pos.OfflineNameOnCard = (string.IsNullOrEmpty(Finder.NameOnCard)) ? ads.GivingName : Finder.NameOnCard;
                    }
                    else if (payType.Contains("other"))
                    {
                        pos.OfflinePaymentType = "Other";
                        pos.OtherAccountNumber = "Unknown";
                        pos.OtherName = ads.GivingName;

                        string ot = Finder.GiftPaymentTypeOther;
                        if (string.IsNullOrEmpty(ot))
                        {
                            pos.OtherType = "Unknown";
                        }
                        else
                        {
                            pos.OtherType = ot;
                        }
                    }
                    else
                    {
                        // This fallback records cash with the giving name as giver and "Unknown"
                        // as taker, where the explicit cash branch swaps the two.
                        pos.OfflinePaymentType = "Cash";
                        pos.TakenByName = "Unknown";
                        pos.GivenByName = ads.GivingName;
                    }



                    decimal amountPaid = decimal.Zero;
                    if (!string.IsNullOrEmpty(Finder.AmountPaid))
                    {
                        // An AmountPaid that cannot be converted ends the row with no donation.
                        if (!ImportHelper.ConvertWithTypeCheck<decimal>(out amountPaid, Finder.AmountPaid, LineItem, nameof(Finder.AmountPaid))) return ret;

                        ads.PledgeInitialPaymentAmount = amountPaid;
                    }


                    ads.PaymentOptions = pos;
                }

                //
                // The Thank You Acknowledgment
                //
                if (!string.IsNullOrEmpty(Finder.DonationAcknowledgeDate))
                {
                    DateTime acknowledged = DateTime.Now;
                    // A DonationAcknowledgeDate that cannot be converted ends the row. Otherwise a
                    // thank-you for that date is fetched or created, and the initial thank-you
                    // flag is set on the donation.
                    if (!ImportHelper.ConvertWithTypeCheck<DateTime>(out acknowledged, Finder.DonationAcknowledgeDate, LineItem, nameof(Finder.DonationAcknowledgeDate))) return ret;
                    bool sendThankYou = true;


                    ThankYou ty = ThankYou.App.GetOrCreateFor(acknowledged.ToProperString());
                    ads.SendInitialThankYou = true;
                }

                //
                // Mark EVERY New Imported Gift to ALWAYS receive a Year End Thank You Excepting Non-Deductible Gifts, default to Adjusted Gifts
                // unless they are too small, which is defined at an Organization Level
                //
                ads.SendYearEndThankYou = true;

                //
                // Clear out the DonationTemplate, while we don't want the old Template, this will add some Thank You Entry(s), so clear it...
                //
                ads.DonationTemplateID = null;

                // Campaign, fund and appeal are each fetched or created by title, so a new title
                // adds a record. A blank column clears the link.
                if (!string.IsNullOrEmpty(Finder.Campaign))
                {
                    DonationCampaign dc = DonationCampaign.App.GetOrCreateByTitle(Finder.Campaign);
                    ads.DonationCampaignID = dc.DonationCampaignID;
                }
                else
                    ads.DonationCampaignID = null;

                if (!string.IsNullOrEmpty(Finder.Fund))
                {
                    Fund fd = Fund.App.GetOrCreateByTitle(Finder.Fund);
                    ads.FundID = fd.FundID;
                }
                else
                    ads.FundID = null;

                if (!string.IsNullOrEmpty(Finder.Appeal))
                {
                    DonationAppeal da = DonationAppeal.App.GetOrCreateByTitle(Finder.Appeal);
                    ads.DonationAppealID = da.DonationAppealID;
                }
                else
                    ads.DonationAppealID = null;

                ads.Note = Finder.Notes;




                // The donation is saved here whatever the TheRealDeal flag passed from DoImport.
                ValidationResultCollection saved = Donation.App.SaveNewDonationFromShape(ads);

                if (!saved.WasSuccessful)
                {
                    // The loop returns on its first item, so only the first error, warning or
                    // fatal is logged. The generic message below is written only when the failed
                    // result holds none of those.
                    foreach (ValidationResult vrItem in saved.ExceptionsWarningsAndFatals)
                    {
                        ImportLogLineItemAction ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        ar.ActionTaken = $"Error: {(!string.IsNullOrEmpty(vrItem.PropertyCode) ? vrItem.PropertyCode : "")} {vrItem.Message}";
                        ar.Resolved = false;
                        ar.Exception = true;
                        ImportLogLineItemAction.App.Update(ar);
                        return ret;
                    }




                    ImportLogLineItemAction ar1 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    ar1.ActionTaken = "Donation was NOT imported due to errors:.";
                    ar1.Resolved = false;
                    ar1.Exception = true;
                    ImportLogLineItemAction.App.Update(ar1);
                    return ret;
                }
                else
                {
                    //
                    // SAVED SUCCESSFULLY...
                    //
                    ParameterDictionary pdy = saved.Data as ParameterDictionary;
                    // The ID comes from the save result's data. If that data is missing, no
                    // external mapping or donation meta data is written.
                    Guid? donationID = (pdy != null) ? pdy.GetValueOr<Guid?>("DonationID", null) : (Guid?)null;

                    //
                    // Map that Donor to something from external
                    //
                    if (donationID != null && !string.IsNullOrEmpty(Finder.ExternalDbID))
                    {
                        //
                        // Forcefully add the Import Log Map.
                        //
                        ImportLogMap.App.Force(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Donation", donationID.Value);
                    }





                    //
                    // Possible TAGGING
                    //
                    if (!string.IsNullOrEmpty(Finder.DonorTagString))
                    {
                        ret += GeneralImports.ReconcileTags(Finder.DonorTagString, ParentID, ParentSystemClassID, donorName, LineItem, true);
                    }


                    if (!string.IsNullOrEmpty(Finder.DonorProfileTagString))
                    {
                        ret += GeneralImports.ReconcileTags(Finder.DonorProfileTagString, dp.DonorProfileID, dp.GetSystemClassId(), dp.CalculatedGivingName, LineItem, true);
                    }






                    //
                    // Do Donation Meta Data
                    //
                    if (donationID != null && Finder.DonationMetaData != null && Finder.DonationMetaData.Count > 0)
                    {
                        // Donation meta data is labelled "Donation" and stored against the saved
                        // donation's ID and class.
                        GeneralImports.ReconcileMetaData(Finder.DonationMetaData, donationID.Value, new Donation().GetSystemClassId(), "Donation", LineItem, true);
                    }


                    // The success message keeps Resolved false, the same as the other messages
                    // written by this method.
                    ImportLogLineItemAction ar = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    ar.ActionTaken = "Donation imported.";
                    ar.Resolved = false;
                    ImportLogLineItemAction.App.Update(ar);
                    return ret;
                }



            }



        }

        /// <summary>
        /// Resolves a donor in three stages: the external-ID maps, then a demographic search, then
        /// creation. ParentID and ParentSystemClassID receive the result. They come back as
        /// Guid.Empty and 0 when nothing is found and nothing is created. A failed save throws an
        /// Exception carrying the validation messages.
        /// </summary>
        private static void ImportDonor(out Guid ParentID, out int ParentSystemClassID, Dictionary<string, string> DonorMetaData, string CalculatedGivingName, string DonorType, string ExternalDbName, string DonorExternalID, string FirstName, string LastName, string EmailAddress, string Phone, ImportLogLineItem LineItem)
        {
            Guid pID = Guid.Empty;
            int pSCI = 0;
            ValidationResultCollection ret = ValidationResultCollection.Success;
            // A null type counts as empty. Empty means "no preference", which lets both maps be
            // tried below.
            string dt = DonorType != null ? DonorType : "";
            bool useDefault = string.IsNullOrEmpty(dt);
            dt = dt.ToLower();

            //
            // Determine ONLY if a person SELECTION was made...
            //
            if (!string.IsNullOrEmpty(DonorExternalID))
            {
                if ((dt == "person") || useDefault)
                {
                    ImportLogMap existingIDp = ImportLogMap.App.Get(DonorExternalID, ExternalDbName, "tw_Person");

                    if (existingIDp != null)
                    {
                        pID = existingIDp.OurID;
                        pSCI = new Person().GetSystemClassId();
                    }
                }
                // Runs after the person check, so with no type given a company mapping for the
                // same ID replaces a person match.
                if ((dt == "company") || useDefault)
                {
                    ImportLogMap existingIDc = ImportLogMap.App.Get(DonorExternalID, ExternalDbName, "tw_Company");

                    if (existingIDc != null)
                    {
                        pID = existingIDc.OurID;
                        pSCI = new Company().GetSystemClassId();
                    }
                }


                //
                // We got NO donor from external ID, and did not specify a donor type, let's assume person and continue...
                //
                if (useDefault && pID == Guid.Empty) dt = "person";
            }

            //
            // Continued attempted search based on demographics
            //
            if (pID == Guid.Empty)
            {
                // A first name alone is enough to search for, and then create, a person, unless the
                // donor type is company. The first person returned is used.
                if (dt == "person" || (dt != "company" && !string.IsNullOrEmpty(FirstName)))
                {
                    Person.App.FindPerson pf = new Person.App.FindPerson();
                    pf.Firstname = FirstName;
                    pf.Lastname = LastName;
                    pf.EmailAddress1 = EmailAddress;

                    // The first person returned is taken, with no ranking among several matches.
                    var persons = Person.App.FindPeople(pf, null);

                    if (persons != null && persons.Count > 0)
                    {
                        Person.Full q = persons[0]; //That was easy
                        pID = q.PersonID;
                        pSCI = q.GetSystemClassId();
                    }
                }
                else if (dt == "company")
                {
                    //FirstName is Company in this case...
                    Company.App.Finder cf = new Company.App.Finder();
                    cf.CompanyName = FirstName;
                    cf.CompanyEmail = EmailAddress;
                    cf.CompanyPhone = Phone;
                    var companies = Company.App.FindCompanies(cf);

                    if (companies.Count > 0)
                    {
                        // Among matching companies, the one with the highest Confidence is chosen.
                        Company.Full q = companies.OrderByDescending(x => x.Confidence).FirstOrDefault();
                        pID = q.CompanyID;
                        pSCI = q.GetSystemClassId();
                    }
                }


                if (pID == Guid.Empty)
                {
                    //
                    // We didn't find them, now we can create them based on what we know.
                    //
                    if (dt == "person" || (dt != "company" && !string.IsNullOrEmpty(FirstName)))
                    {
                        // Only the first and last name are set before the save. Email and phone
                        // are attached after the person exists.
                        Person p = Person.App.New();
                        p.Firstname = FirstName;
                        p.Lastname = LastName;
                        ValidationResultCollection ret2 = Person.App.Update(p);
                        if (!ret2.WasSuccessful)
                        {
                            //
                            // OOPS!  We didn't pass validation
                            //
                            string returnString = "";
                            foreach (ValidationResult vr in ret2.ExceptionsWarningsAndFatals)
                            {
                                // Each message becomes "Code: message,  ", or just "message,  "
                                // when there is no property code. ImportGift turns the thrown text
                                // into the row's action.
                                returnString += (!string.IsNullOrEmpty(vr.PropertyCode) ? $"{vr.PropertyCode}: {vr.Message}" : $"{vr.Message}") + ",  ";
                            }
                            throw new Exception(returnString);
                        }
                        else
                        {
                            pID = p.PersonID;
                            pSCI = p.GetSystemClassId();

                            if (ret2.WasSuccessful && !string.IsNullOrEmpty(EmailAddress))
                            {
                                // Fully qualified because the EmailAddress string parameter hides
                                // the type of the same name.
                                ret += Galsanex.Platform.Application.EmailAddress.App.AddTo(EmailAddress, pID, pSCI, true);
                            }
                            if (ret2.WasSuccessful && !string.IsNullOrEmpty(Phone))
                            {
                                // A phone that cannot be fetched or created adds a validation
                                // result to the local collection instead of stopping the import.
                                PhoneNumber pn = PhoneNumber.App.GetOrCreate(Phone);
                                if (pn == null)
                                    ret += ValidationResult.InvalidField("Phone", "The phone number could not be saved.");
                                else
                                    ret += PhoneNumberJoin.App.AddTo(pn.PhoneNumberID, pID, pSCI, true);
                            }


                        }

                    }
                    else if (dt == "company")
                    {
                        // A company is created with its title only. Email and phone are not
                        // attached on this path.
                        Company c = Company.App.New();
                        c.Title = FirstName;
                        ValidationResultCollection v2 = Company.App.Update(c);
                        if (!v2.WasSuccessful)
                        {
                            string returnString = "";
                            foreach (ValidationResult vr in v2.ExceptionsWarningsAndFatals)
                            {
                                returnString += (!string.IsNullOrEmpty(vr.PropertyCode) ? $"{vr.PropertyCode}: {vr.Message}" : $"{vr.Message}") + ",  ";
                            }
                            throw new Exception(returnString);
                        }
                        pID = c.CompanyID;
                        pSCI = c.GetSystemClassId();
                    }
                }
            }


            // Donor meta data is stored only for a resolved donor, using the giving name passed in
            // as its label.
            if (pID != Guid.Empty && DonorMetaData != null && DonorMetaData.Count > 0)
            {
                GeneralImports.ReconcileMetaData(DonorMetaData, pID, pSCI, CalculatedGivingName, LineItem, true);
            }





            ParentID = pID;
            ParentSystemClassID = pSCI;
        }

        /// <summary>
        /// Turns a marker header into its prefixed column name. For example, Key "* Donor Meta
        /// Data" with OriginalColumnName "Favorite" and a null Value gives
        /// {"donormetadata_Favorite": ""}. Any other key gives an empty dictionary, and RowData is
        /// not read.
        /// </summary>
        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
        {
            ParameterDictionary ret = new ParameterDictionary();
            Value = Value != null ? Value : "";

            switch (Key)
            {
                case DonorMetaData:
                    //
                    // Map the ORIGINAL COLUMN to the VALUE, with a special PREFIX to let us know it is for the APP field MAP
                    //
                    string dmd = $"donormetadata_{OriginalColumnName}";
                    ret[dmd] = Value;
                    break;
                case DonationMetaData:
                    string dnmd = $"donationmetadata_{OriginalColumnName}";
                    ret[dnmd] = Value;
                    break;
                case DonorProfileMetaData:
                    string dpmd = $"donorprofilemetadata_{OriginalColumnName}";
                    ret[dpmd] = Value;
                    break;
            }



            return ret;
        }

        public static string GetStarterFileCSV()
        {
            List<string> all = DonationImport.GetAllMappedColumns();

            // Only the three markers begin with an asterisk, because property names cannot. So
            // Transform returns one key here, and the marker "* Donor Meta Data" becomes the
            // header "donormetadata_YourKey".
            var transformed = all.Select(x => !x.StartsWith("*") ? x : Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString());

            // The template is a single CSV header line, with meta-data placeholders in place of
            // the marker names.
            string line = CSV.MakeLine(transformed.ToArray());
            return line;
        }

        public static byte[] GetStarterFileExcel()
        {
            List<string> all = DonationImport.GetAllMappedColumns();

            var transformed = all.Select(x => !x.StartsWith("*") ? x : Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString());

            // Builds the same headers as the CSV starter, as an Excel workbook named
            // Donation_Import.xlsx.
            return SimpleExcelCreator.CreateWithHeaders("Donation_Import.xlsx", transformed.ToArray());
        }

        public static List<string> GetAllMappedColumns()
        {
            // Every public Finder property becomes a column, so the template follows the Finder's
            // shape directly.
            List<string> all = typeof(Finder).GetProperties().Select(x => x.Name).ToList();



            // The three dictionaries and DonationID are not filled from ordinary columns, so they
            // are dropped from the header list.
            all.Remove(nameof(Finder.DonorMetaData));
            all.Remove(nameof(Finder.DonationMetaData));
            all.Remove(nameof(Finder.DonorProfileMetaData));
            all.Remove(nameof(Finder.DonationID));

            // Each insert goes to index 0, which reverses the call order. The list therefore
            // begins with the donor profile, donor and donation markers.
            all.InsertAt(0, DonationMetaData);
            all.InsertAt(0, DonorMetaData);
            all.InsertAt(0, DonorProfileMetaData); //want them at the beginning.

            return all;
        }
    }
}
