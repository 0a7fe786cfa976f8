/*
 * Reconciles rows of an uploaded company spreadsheet against existing companies. It can run as a
 * dry run that only records planned actions, or as a commit that writes them. UploadFile,
 * UploadFileAndRun and CommitChanges stage the workbook in an import log and pass its ID to
 * DoImport. DoImport walks the log's rows in row-number order, turns each row's JSON into a
 * Company.App.Finder and hands it to ReconcileCompany. ReconcileCompany matches or creates the
 * company, then handles its contact, email, phone, address, tags, meta data, note and donor
 * profile, logging each outcome as an ImportLogLineItemAction on the row. Transform and the
 * starter-file methods share the header markers that turn meta data columns into prefixed row
 * keys, which DoImport later strips back off.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;

using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using Galsanex.Common.Excel.Lib;
#endregion


namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Holds only static members, so one preview or commit pass keeps no state between calls apart
    /// from what it writes through the App services.
    /// </summary>
    public class CompanyReconcile
    {
        #region Constants

        /// <summary>
        /// Passed as the source-system name to GeneralImports.ReconcileAddress for every address
        /// reconciled from a row.
        /// </summary>
        public const string OutsideSystemName = "BASIC";
        /// <summary>
        /// Header marker for company meta data columns; Transform turns it into the
        /// "companymetadata_" key prefix that DoImport looks for.
        /// </summary>
        public const string CompanyMetaData = "* Meta Data";
        public const string DonorProfileMetaData = "* Donor Profile Meta Data";

        /// <summary>
        /// Generic header-to-prefix table, checked by Transform before its switch. For example,
        /// marker "* Donor Profile Meta Data" with column "Region" becomes
        /// "DonorProfileMetaData_Region", which DoImport matches once lowercased as
        /// "donorprofilemetadata_".
        /// </summary>
        public static readonly Dictionary<string, string> TransformColumnMap = new Dictionary<string, string>()
                {
                    
                    {DonorProfileMetaData, "DonorProfileMetaData_"}
                };

        /// <summary>
        /// DoImport builds one finder per value of this enum, and CompanysFieldMap must have an
        /// entry for each value or the dictionary lookup throws.
        /// </summary>
        public enum CompanyMapEnum
        {
            Company
        }

		/// <summary>
		/// For each enum value, maps spreadsheet headers to finder properties. The "*" key copies
		/// the whole lowercased row into the finder instead of naming single columns.
		/// </summary>
		public static readonly Dictionary<CompanyMapEnum, ParameterMap> CompanysFieldMap = new Dictionary<CompanyMapEnum, ParameterMap>
        {
            #region Company
            {
                CompanyMapEnum.Company,
                new ParameterMap
                {
                    { "*", "*" }
                }
            }
            #endregion
        };
        #endregion


        /// <summary>
        /// Stages the posted workbook under the caller's ImportLogID and, if that works, goes
        /// straight to a committing import. No preview step runs first.
        /// </summary>
        public static ValidationResultCollection UploadFileAndRun(HttpPostedFile ImportFile, Guid ImportLogID)
        {
            ValidationResultCollection results = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.CompanyReconcile, ImportLogID);
            if (!results.WasSuccessful)
                return results;

            return UploadFile(ImportFile, ImportLogID, true);
        }


        /// <summary>
        /// The nullable Confirmed picks the mode. False cancels the staged import, true commits a
        /// staged import, and null stages a new upload and runs a preview over it.
        /// </summary>
        public static ValidationResultCollection UploadFile(HttpPostedFile ImportFile, Guid? ImportLogID, bool? Confirmed)
        {
            // Cancel path: deletes the staged log when one is named. With no ID there is nothing
            // to remove, so it simply reports success.
            if (Confirmed == false)
            {
                if (ImportLogID != null)
                    return ImportLog.App.Delete(ImportLogID.Value, true);
                else
                    return ValidationResultCollection.Success;
            }
            else if (Confirmed == true)
            {
                // Commit path: the file argument is not read here, so only an already staged
                // ImportLogID is needed.
                return DoImport(ImportLogID.Value, true);

            }
            else
            {
                // Preview path: staging creates a new import log, and its ID comes back in the
                // result's Data dictionary under "ImportLogID".
                ValidationResultCollection results = ImportHelper.PutModernExcelFileIntoImportLog(ImportFile, ImportType.App.Predefined.CompanyReconcile);
                if (results.WasSuccessful)
                {
                    ParameterDictionary data = results.Data as ParameterDictionary;
                    // The new log's ID is read back so the dry run can be pointed at the rows that
                    // were just staged.
                    Guid? importlogid = data.GetValueOr<Guid?>("ImportLogID", null);

                    results += DoImport(importlogid.Value, false);
                }

                return results;
            }
        }

        /// <summary>
        /// Commits a previewed import by its log ID alone, going through the Confirmed == true
        /// branch of UploadFile.
        /// </summary>
        public static ValidationResultCollection CommitChanges(Guid ImportLogID)
        {
            return UploadFile(null, ImportLogID, true);
        }

        /// <summary>
        /// Processes every line item of one import log. With TheRealDeal false it only validates
        /// and records intended actions; with true it writes changes. Failures for a row are
        /// recorded on that row rather than stopping the run.
        /// </summary>
        private static ValidationResultCollection DoImport(Guid ImportLogID, bool TheRealDeal)
        {
            // This collection is not added to later in the method, so per-row results show up only
            // as ImportLogLineItemAction records.
            ValidationResultCollection validationresults = ValidationResultCollection.Success;

            // get import log outside
            ImportLog importlog = ImportLog.App.Get(ImportLogID);

            // process import log items
            PagedResult<ImportLogLineItem.Full> importloglineitems = ImportLogLineItem.App.GetByImportLogID(importlog.ImportLogID, null);

            //-- sort the list by row number
            importloglineitems.PagedData = importloglineitems.PagedData.OrderBy(x => x.RowNumber).ToList();

            // cnt counts rows already started and is sent with StartTime and the total to
            // PutProgress before each row.
            int cnt = 0;
            DateTime StartTime = DateTime.Now;
            FrameworkJavascriptSerializer jss = new FrameworkJavascriptSerializer();

            //import line
            foreach (ImportLogLineItem.Full importloglineitem in importloglineitems)
            {
                ImportHelper.PutProgress(StartTime, importloglineitems.Count, cnt);
                cnt++;

                try
                {
                    //--delete all existing actions for this line item during this import session. 
                    PagedResult<ImportLogLineItemAction.Full> actions = ImportLogLineItemAction.App.GetByImportLogLineItemID(importloglineitem.ImportLogLineItemID, null);
                    // Clears this row's earlier actions first, so running a preview and then a
                    // commit on the same log leaves only the latest pass's messages.
                    foreach (ImportLogLineItemAction.Full act in actions)
                        ImportLogLineItemAction.App.Delete(act.ImportLogLineItemActionID, true);

                    // get the row data for this row and make it lower case as I process.
                    ParameterDictionary deserializelineitem = jss.Deserialize<ParameterDictionary>(importloglineitem.RowData);
                    // The lowercased copy drives lookups and finder filling. The original
                    // dictionary is kept so meta data keys can be recovered with their first
                    // casing.
                    ParameterDictionary lowercase = ParameterDictionary.ToLowerCase(deserializelineitem);

                    Dictionary<CompanyMapEnum, Company.App.Finder> finderscompanies = new Dictionary<CompanyMapEnum, Company.App.Finder>();
                    Dictionary<CompanyMapEnum, Company.App.Finder> finderscompaniesprocessed = new Dictionary<CompanyMapEnum, Company.App.Finder>();

                    //-- setup the finders for company.
                    foreach (int companysystemclassid in Enum.GetValues(typeof(CompanyMapEnum)))
                    {
                        Company.App.Finder finder = new Company.App.Finder();

                        // Picks this enum value's column map. Keys are spreadsheet headers and
                        // values are finder property names.
                        ParameterMap companiesfieldmap = CompanysFieldMap[(CompanyMapEnum)companysystemclassid];

                        foreach (string key in companiesfieldmap.Keys)
                        {
                            // A "*" entry lets the finder read every column of the row by name
                            // through ApplyDictionary.
                            if (key == "*")
                            {
                                finder.ApplyDictionary(lowercase);
                            }
                            else
                            {
                                string mappedOriginalColumnHeadLowered = key.ToLower();
                                object obj = lowercase.GetValueOr<object>(mappedOriginalColumnHeadLowered, null);
                                string tmp = Convert.ToString(obj);
                                // The literal "Not Entered" in a mapped column is treated as an
                                // empty value before it is set on the finder.
                                if (tmp == "Not Entered")
                                    tmp = "";

                                string mappedColumnName = companiesfieldmap[key];

                                finder.SetValue(mappedColumnName, tmp);
                            }
                        }

                        Dictionary<string, string> mymetadata = new Dictionary<string, string>();
                        Dictionary<string, string> mydonormetadata = new Dictionary<string, string>();

                        //-- MetaData processing. 
                        string metaPrefix = "companymetadata_";


                        string donorMetaPrefix = "donorprofilemetadata_";

                        // Collects prefixed meta data columns. For example, a row header
                        // "CompanyMetaData_Region" with value "West" is looked up in its original
                        // casing, has the 16-character prefix removed, and is stored as
                        // mymetadata["Region"] = "West". Empty values are dropped.
                        foreach (string key in lowercase.Keys)
                        {
                            if (key.ToLower().StartsWith(metaPrefix))
                            {

                                // The key is searched case-insensitively in the original
                                // dictionary so the stored meta data name keeps the spreadsheet's
                                // casing.
                                var originalkey = deserializelineitem.Keys
                                    .Where(x => x.ToLower() == key.ToLower())
                                    .FirstOrDefault().Substring(metaPrefix.Length);


                                string value = Convert.ToString(lowercase[key]);
                                if (!string.IsNullOrEmpty(originalkey) && !string.IsNullOrEmpty(value))
                                {
                                    mymetadata[originalkey] = value;
                                }
                            }
                            else if (key.ToLower().StartsWith(donorMetaPrefix))
                            {

                                var originalkey = deserializelineitem.Keys
                                    .Where(x => x.ToLower() == key.ToLower())
                                    .FirstOrDefault().Substring(donorMetaPrefix.Length);


                                string value = Convert.ToString(lowercase[key]);
                                if (!string.IsNullOrEmpty(originalkey) && !string.IsNullOrEmpty(value))
                                {
                                    mydonormetadata[originalkey] = value;
                                }
                            }
                        }

                        //-- Add meta data to the finder.
                        finder.MetaData = mymetadata;
                        finder.DonorProfileMetaData = mydonormetadata;

                        // Finders are only built in this loop; the next loop reconciles them, so a
                        // thrown exception while building stops the whole row before anything is
                        // written.
                        finderscompaniesprocessed[(CompanyMapEnum)companysystemclassid] = finder;
                    }


                    // Each finder with a company name is reconciled. The company ID it resolves to
                    // is stored back on the finder.
                    foreach (CompanyMapEnum companysystemclassenum in finderscompaniesprocessed.Keys)
                    {
                        int companysystemclassid = (int)companysystemclassenum;

                        Company.App.Finder finder = finderscompaniesprocessed[(CompanyMapEnum)companysystemclassid];

                        // A row with an empty company name produces no reconciliation and no
                        // action record for that finder.
                        if (string.IsNullOrEmpty(finder.CompanyName))
                            continue;

                        Guid? companyid;

                        ReconcileCompany(finder, importloglineitem, TheRealDeal, out companyid);

                        finder.CompanyID = companyid;

                        //-- Put the finder into our collection.
                        finderscompanies[(CompanyMapEnum)companysystemclassid] = finder;
                    }

                }
                catch (Exception e)
                {
                    // An exception anywhere in the row is logged as an unresolved action flagged
                    // as Exception, with the message in an h2 heading. The loop then moves on to
                    // the next row.
                    ImportLogLineItemAction newimportloglineitemaction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(importloglineitem.ImportLogLineItemID);
                    newimportloglineitemaction.ActionTaken = string.Format("<h2>An EXCEPTION occurred while processing this row: {0}</h2>",
                                                                   e.Message);
                    newimportloglineitemaction.Resolved = false;
                    newimportloglineitemaction.Exception = true;
                    ImportLogLineItemAction.App.Update(newimportloglineitemaction);
                }

            }

            // Always the initial success value; the outcome of each row is read from its action
            // records.
            return validationresults;
        }

        /// <summary>
        /// Finds or creates the company for one row, then reconciles its attached data in a fixed
        /// order: company, contact, email, phone, address, tags, meta data, note, donor profile,
        /// external ID map. When a GeneralImports evaluation returns true the method returns at
        /// once, so later steps, including the final external ID mapping, do not run for that row.
        /// CompanyID is set once the company is known.
        /// </summary>
        private static void ReconcileCompany(Company.App.Finder Finder, ImportLogLineItem LineItem, bool Commit, out Guid? CompanyID)
        {
            Company company = null;
            CompanyID = null;

            List<Company.Full> companies = null;

            int SystemClassId = new Company().GetSystemClassId();
            string nameForActority = Finder.CompanyName;



            // External Data mapping
            ImportLogMap importlogmap = null;

            // An external ID that was mapped before wins over name matching. The mapped company
            // becomes the only candidate.
            if (!String.IsNullOrEmpty(Finder.ExternalDbID))
            {

                importlogmap = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Company");


                if (importlogmap != null)
                {
                    CompanyID = importlogmap.OurID;
                    company = Company.App.GetFull(CompanyID.Value);

                    companies = new List<Company.Full>
                             {
                            company as Company.Full   //wrap this in a new list.
                             };



                }
            }

            //-- Get potential companies = either direct match or suggested
            bool skipmatching = HttpContext.Current != null &&
                                (HttpContext.Current.Request.Url.ToString().Contains("cysanor") || HttpContext.Current.Request.Url.Port == 5566);

            // When the request URL contains the given text or uses port 5566, candidate matching
            // is skipped and the list is emptied. A company already loaded from the external map
            // is still kept in company and updated.
            if (skipmatching)
                companies = new List<Company.Full>();
            else if (company == null)
                companies = Company.App.FindCompanies(Finder);


            // report suggested matches
            if (companies.Count > 0)
            {
                // Narrows candidates to the single highest-confidence one when its confidence is
                // above zero. For example, scores 0.2, 0.8 and 0.5 leave only the 0.8 company. If
                // every score is zero or less, the list stays as it is.
                var found = companies.OrderByDescending(x => x.Confidence).FirstOrDefault();
                if (found.Confidence > 0) companies = new List<Company.Full>() { found };
            }


            // Have a match - do nothing
            if (companies.Count == 1)
            {
                // One candidate is accepted as the match and logged as resolved, even when it came
                // through with zero confidence as the only result.
                ImportLogLineItemAction noticeOfEmptyCompanyProfiles = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                noticeOfEmptyCompanyProfiles.ActionTaken = string.Format("Found existing company {0}.",
                                                                    Finder.CompanyName);
                noticeOfEmptyCompanyProfiles.Resolved = true;

                company = companies.FirstOrDefault();

                ImportLogLineItemAction.App.Update(noticeOfEmptyCompanyProfiles);

            }
            else if (companies.Count > 1)
            {
                // report ambiguous matches
            }

            // No match - insert new company
            if (company == null)
            {
                // With no accepted match a new company is planned. The message notes when several
                // candidates were found and none could be chosen.
                ImportLogLineItemAction noticeOfEmptyCompanyProfiles2 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                noticeOfEmptyCompanyProfiles2.ActionTaken = string.Format("Add new company {0}{1}.",
                                                                    Finder.CompanyName,
                                                                    companies != null && companies.Count > 1 ? " (Found more than one possible match)" : "");
                noticeOfEmptyCompanyProfiles2.Resolved = false;
                ImportLogLineItemAction.App.Update(noticeOfEmptyCompanyProfiles2);

                // all the defaults explicitly defined can go after attempting.
                company = Company.App.New();
                // Defaults set on the new company come before ApplyFinder, so a DoNotSolicit value
                // in the row can still override them.
                company.DoNotSolicit = false;

                company = ApplyFinder(company, Finder);
            }
            else
            {
                // update existing company
                company = ApplyFinder(company, Finder);
            }

            // A commit saves the company and stops the row if the save is reported as a problem. A
            // preview only validates and records any issues.
            if (Commit)
            {
                if (GeneralImports.EvaluateResultAndAddActionIfNecessary(Company.App.Update(company), LineItem, "updating company"))
                    return;

            }
            else
            {
                GeneralImports.Validate(Company.App.Validate, company, Finder, LineItem, "company");

            }

            // Set here so every later step links records to this company. Guid.Empty stands in
            // below when no ID is known.
            if (company != null)
                CompanyID = company.CompanyID;

            //-- if we have a first name, we will add or change a contact. 
            Guid vCompanyID = CompanyID ?? Guid.Empty;

            // A contact is handled only when a first name is given. It matches an existing contact
            // of the company by exact first and last name; when one exists, nothing is logged.
            if (!string.IsNullOrEmpty(Finder.ContactFirstName))
            {

                PagedResult<Contact.Full> ppl = Contact.App.GetByParentID(vCompanyID, null);

                Contact.Full contact = ppl == null ? null : ppl.Where(x => x.FirstName == Finder.ContactFirstName && x.LastName == Finder.ContactLastName).FirstOrDefault();

                if (contact == null)
                {
                    // A new contact needs a phone, taken from CompanyPhone as its work number.
                    // Without it the contact is skipped and the row gets an unresolved note.
                    if (string.IsNullOrEmpty(Finder.CompanyPhone))
                    {
                        ImportLogLineItemAction nomadeit = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        nomadeit.ActionTaken = string.Format("Skipping add company as contact {0} {1}. (CompanyPhone is required for Contacts)",
                                                                       Finder.ContactFirstName, Finder.ContactLastName);
                        nomadeit.Resolved = false;
                        ImportLogLineItemAction.App.Update(nomadeit);
                    }
                    else
                    {
                        // Only a commit creates the contact, linked to the company by ParentID and
                        // the company's system class. "Added contact" is logged only when the save
                        // is not flagged.
                        if (Commit)
                        {
                            Contact newcontact = Contact.App.New();
                            newcontact.FirstName = Finder.ContactFirstName;
                            newcontact.LastName = Finder.ContactLastName;
                            newcontact.RelationType = Finder.ContactPosition;
                            newcontact.ParentID = vCompanyID;
                            newcontact.ParentSystemClassID = company.GetSystemClassId();
                            newcontact.WorkPhoneNumber = Finder.CompanyPhone;


                            if (!GeneralImports.EvaluateResultAndAddActionIfNecessary(Contact.App.Update(newcontact), LineItem, "adding contact to company"))
                            {
                                ImportLogLineItemAction newpersoniran = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                newpersoniran.ActionTaken = string.Format("Added contact {0} {1}.",
                                                                              Finder.ContactFirstName, Finder.ContactLastName);
                                newpersoniran.Resolved = false;
                                ImportLogLineItemAction.App.Update(newpersoniran);

                            }
                        }
                        else
                        {
                            // In preview, the intended contact creation is only recorded.
                            ImportLogLineItemAction newpersoniran = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            newpersoniran.ActionTaken = string.Format("Try to add contact {0} {1}.",
                                                                          Finder.ContactFirstName, Finder.ContactLastName);
                            newpersoniran.Resolved = false;
                            ImportLogLineItemAction.App.Update(newpersoniran);
                        }

                    }
                }

            }

            // ReSharper disable RedundantBoolCompare

            if (GeneralImports.EvaluateResultAndAddActionIfNecessary(GeneralImports.ReconcileEmailAddress(
                                                                        Finder.CompanyEmail,
                                                                        "Work", false,
                                                                        vCompanyID,
                                                                        SystemClassId,
                                                                        nameForActority,
                                                                        LineItem, Commit, false),
                                                                        LineItem, "reconciling email address"))
            {
                // Email, phone, address, tags and meta data each go through the same pattern: the
                // reconcile helper's result is evaluated, and a true outcome ends the row here.
                return;
            }

            // ReSharper enable RedundantBoolCompare

            if (GeneralImports.EvaluateResultAndAddActionIfNecessary(
                GeneralImports.ReconcilePhoneNumber(Finder.CompanyPhone, null, false, vCompanyID, SystemClassId, nameForActority, LineItem, Commit, "Work"),
                LineItem,
                "reconciling work phone number"))
            {
                return;
            }

            // ReSharper disable RedundantBoolCompare

            bool? receivemail = GeneralImports.ScrubValue(Finder.ReceiveMail) == "false" ? false : true;

            // receivemail is false only when the scrubbed value is exactly "false". Any other
            // text, including empty, yields true.
            if (GeneralImports.EvaluateResultAndAddActionIfNecessary(
                GeneralImports.ReconcileAddress(OutsideSystemName, null, Finder.AddressType, Finder.AddressLine1, Finder.AddressLine2, Finder.City, Finder.State,
                                                Finder.PostalCode, Finder.CountryCode, receivemail, false,
                                                false, null, null, null, null, vCompanyID, SystemClassId, nameForActority, LineItem, Commit),
                LineItem, "reconciling address"))
            {
                return;
            }

            // ReSharper enable RedundantBoolCompare



            // Check for valid tags
            if (GeneralImports.EvaluateResultAndAddActionIfNecessary(GeneralImports.ReconcileTags(Finder.TagsList, vCompanyID, SystemClassId, nameForActority, LineItem, Commit),
                LineItem, "reconciling tags"))
            {
                return;
            }

            //-- Check meta data.
            if (GeneralImports.EvaluateResultAndAddActionIfNecessary(GeneralImports.ReconcileMetaData(Finder.MetaData, vCompanyID, SystemClassId, nameForActority, LineItem, Commit),
                LineItem, "reconciling meta data"))
            {
                return;
            }

            // Notes are written only on commit. The new note uses the default note type and is
            // marked active, default and not private.
            if (!String.IsNullOrEmpty(Finder.CompanyNotes) & Commit)
            {
                Guid noteTypeId = NoteType.App.GetDefaultNoteTypeID();

                Note note = Note.App.New();
                note.ParentID = company.CompanyID;
                note.ParentSystemClassID = company.GetSystemClassId();
                note.NoteText = Finder.CompanyNotes;
                note.NoteTypeID = noteTypeId;
                note.Active = true;
                note.IsDefault = true;
                note.IsPrivate = false;

                GeneralImports.EvaluateResultAndAddActionIfNecessary(Note.App.Update(note), LineItem, "reconciling note data");
            }


            //-----------Donor Profiles
            string dpCreate = GeneralImports.ScrubValue(Finder.CreateDonorProfile);
            // Donor profile handling runs only when the scrubbed CreateDonorProfile value is
            // "true".
            if (dpCreate == "true")
            {

                // External Data mapping
                ImportLogMap dpimportlogmap = null;
                // The donor profile's external ID map is consulted only when both the profile's
                // external ID and the external database name are present.
                if (!String.IsNullOrEmpty(Finder.DonorProfileExternalID) && !String.IsNullOrEmpty(Finder.ExternalDbName))
                {
                    dpimportlogmap = ImportLogMap.App.Get(Finder.DonorProfileExternalID, Finder.ExternalDbName, "tw_DonorProfile");
                }

                var givingname = "";
                DonorProfile donorprofile = dpimportlogmap != null ? DonorProfile.App.Get(dpimportlogmap.OurID) : null;


                if (donorprofile == null)
                {
                    givingname = Finder.DonorProfileGivingName;
                    // Without a mapped profile, the giving name comes from the row, or from the
                    // company name when that is empty. It is then used to look up an existing
                    // profile by name.
                    if (string.IsNullOrEmpty(givingname))
                    {
                        givingname = Finder.CompanyName;
                    }

                    donorprofile = DonorProfile.App.GetByGivingName(givingname);

                    if (donorprofile != null)
                    {
                        ImportLogLineItemAction newprofile = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        newprofile.ActionTaken = string.Format("Donor Profile {0} already exists.",
                                                               givingname);
                        newprofile.Resolved = true;
                        ImportLogLineItemAction.App.Update(newprofile);

                    }
                    else
                    {
                        ImportLogLineItemAction newprofile = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        newprofile.ActionTaken = string.Format("Create Donor Profile {0}.",
                                                               givingname);
                        newprofile.Resolved = false;
                        ImportLogLineItemAction.App.Update(newprofile);

                        // Only a commit creates the profile, its meta data and its external ID
                        // map. In preview donorprofile stays null, so the join check below finds
                        // nothing and logs a planned join.
                        if (Commit)
                        {
                            donorprofile = DonorProfile.App.New();
                            donorprofile.CalculatedGivingName = givingname;
                            donorprofile.CalculatedGreeting = Finder.DonorProfileGreeting ?? "";


                            if (GeneralImports.EvaluateResultAndAddActionIfNecessary(DonorProfile.App.Update(donorprofile), LineItem, "creating donor profile"))
                                return;

                            // Donor meta data is written against the new profile's ID and system
                            // class. Its result is not evaluated, so a failure there does not end
                            // the row.
                            if (Finder.DonorProfileMetaData != null && Finder.DonorProfileMetaData.Count > 0)
                            {
                                GeneralImports.ReconcileMetaData(Finder.DonorProfileMetaData, donorprofile.DonorProfileID,
                                    new DonorProfile().GetSystemClassId(), donorprofile.CalculatedGivingName, LineItem, true);
                            }

                            if (!String.IsNullOrEmpty(Finder.DonorProfileExternalID) && !String.IsNullOrEmpty(Finder.ExternalDbName))
                            {
                                ImportLogMap.App.Force(Finder.DonorProfileExternalID, Finder.ExternalDbName, "tw_DonorProfile",
                                                     donorprofile.DonorProfileID);
                            }

                        }
                    }
                }
                else
                {
                    // A profile found through the external map supplies its own giving name for
                    // the messages below.
                    givingname = donorprofile.CalculatedGivingName;
                }

                // Checks whether this company is already joined to the profile; without a profile
                // there is nothing to look up.
                DonorProfileJoin.Composite checkexistence = donorprofile == null ? null : DonorProfileJoin.App.Get(donorprofile.DonorProfileID, vCompanyID);

                //-- if person exists as part of profile - do nothing
                if (checkexistence != null)
                {
                    ImportLogLineItemAction noprofilejoin = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    noprofilejoin.ActionTaken = string.Format("{0} is already part of the donor profile.",
                                                              Finder.CompanyName);
                    noprofilejoin.Resolved = true;
                    ImportLogLineItemAction.App.Update(noprofilejoin);



                }
                else
                {
                    ImportLogLineItemAction noprofilejoin = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    noprofilejoin.ActionTaken = string.Format("Add first person to Donor Profile {0}.",
                                                              givingname);

                    noprofilejoin.Resolved = false;
                    ImportLogLineItemAction.App.Update(noprofilejoin);

                    // On commit the join links the company to the profile. A flagged save ends the
                    // row before the company's external ID map is written.
                    if (Commit)
                    {
                        DonorProfileJoin profilejoin = DonorProfileJoin.App.New();
                        profilejoin.ParentID = vCompanyID;
                        profilejoin.ParentSystemClassID = new Company().GetSystemClassId();
                        profilejoin.DonorProfileID = donorprofile.DonorProfileID;

                        if (GeneralImports.EvaluateResultAndAddActionIfNecessary(DonorProfileJoin.App.Update(profilejoin),
                            LineItem, "adding company to donor profile"))
                            return;
                    }
                }


            }
            //-----------End Donor Profiles



            if (company != null)
            {
                CompanyID = company.CompanyID;

                // External Data mapping
                if (!String.IsNullOrEmpty(Finder.ExternalDbID) & Commit)
                {
                    // Records the spreadsheet's external ID against the company, only on commit,
                    // so a later import with the same ID goes straight to this company.
                    ImportLogMap.App.Force(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Company", company.CompanyID);
                }
            }
        }

        /// <summary>
        /// Copies row values onto the company only where the row has them, so blank cells leave
        /// existing data as it was.
        /// </summary>
        private static Company ApplyFinder(Company Company, Company.App.Finder Finder)
        {
            if (GeneralImports.HasValue(Finder.CompanyName))
                Company.Title = GeneralImports.AdjustValue(Finder.CompanyName) ?? string.Empty;

            if (GeneralImports.HasValue(Finder.Website))
                Company.Website = GeneralImports.AdjustValue(Finder.Website) ?? "";

            // DoNotSolicit is touched only when the cell is non-empty. It becomes true only for a
            // scrubbed "true", and any other text turns it off.
            if (!String.IsNullOrEmpty(Finder.DoNotSolicit))
                Company.DoNotSolicit = GeneralImports.ScrubValue(Finder.DoNotSolicit) == "true";

            return Company;
        }

        /// <summary>
        /// Turns a marker header and a column name into the row-data key used by the import. The
        /// generic table comes first, then the switch. Keys matched by neither give an empty
        /// dictionary.
        /// </summary>
        public static ParameterDictionary Transform(string Key, string Value, string OriginalColumnName, ParameterDictionary RowData)
        {
            ParameterDictionary returnvalue = new ParameterDictionary();

            // A null value is stored as an empty string so later Convert.ToString calls read "".
            Value = Value ?? "";

            // first check the generic translation
            if (TransformColumnMap.Keys.Contains(Key))
            {
                string key = string.Format("{0}{1}", TransformColumnMap[Key], OriginalColumnName);
                returnvalue[key] = Value;
            }
            else
            {
                // then, the specific keys
                string updatedKey;

                switch (Key)
                {
                    case CompanyMetaData:
                        // For example, Key "* Meta Data" with column "Region" gives
                        // "companymetadata_Region", which DoImport strips back to "Region".
                        updatedKey = string.Format("companymetadata_{0}", OriginalColumnName);
                        returnvalue[updatedKey] = Value;
                        break;



                }

            }

            return returnvalue;
        }

        /// <summary>
        /// Builds a one-line CSV header for a blank template. Marker columns starting with "*" are
        /// replaced by their transformed key, so "* Meta Data" becomes "companymetadata_YourKey".
        /// </summary>
        public static string GetStarterFileCSV()
        {
            List<string> cols = CompanyReconcile.GetAllMappedColumns();

            IEnumerable<string> values = cols.Select(x => !x.StartsWith("*") ? x : Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString());

            string line = ValueSeparated<CSV>.MakeLine(values.ToArray());

            return line;
        }

        /// <summary>
        /// Same header list as the CSV starter, written as the header row of an Excel workbook
        /// named Company_Reconcile.xlsx.
        /// </summary>
        public static byte[] GetStarterFileExcel()
        {
            List<string> cols = CompanyReconcile.GetAllMappedColumns();

            IEnumerable<string> values = cols.Select(x => !x.StartsWith("*") ? x : Transform(x, "", "YourKey", null).Keys.FirstOrDefault().ToString());

            return SimpleExcelCreator.CreateWithHeaders("Company_Reconcile.xlsx", values.ToArray());
        }

        /// <summary>
        /// Template columns are the finder's public property names, found by reflection, so adding
        /// a finder property adds a column.
        /// </summary>
        public static List<string> GetAllMappedColumns()
        {
            List<string> cols = typeof(Company.App.Finder).GetProperties().Select(x => x.Name).ToList();

            // CompanyID is resolved during the import rather than read from the sheet, so it is
            // left out of the template.
            cols.Remove(nameof(Company.App.Finder.CompanyID));

            cols.Remove(nameof(Company.App.Finder.MetaData));
            // The MetaData property is replaced by the marker header, which the starter methods
            // expand into a prefixed example column.
            cols.InsertAt(0, CompanyMetaData);

            return cols;
        }
    }
}
