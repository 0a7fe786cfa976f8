/*
 * Imports a person's health records from an outside system, one line item at a time, and writes
 * each outcome as an ImportLogLineItemAction. Each method first finds the person through the
 * "tw_Person" ImportLogMap entry for PersonsExternalDbID under Finder.ExternalDbName, and logs an
 * exception and stops if none is found. It then looks up the person's HealthInfo and finds or
 * builds the record to attach. Medication categories and permissions are shared top-level records
 * that are tied to the health info by a join row. Health care providers hang directly off the
 * health info and are overwritten in place. When Commit is false, joins and providers are only
 * described in the log, but a missing category or permission is still created and mapped.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
  public static partial class GeneralImports
  {

    /// <summary>
    /// Attaches a medication category to a person's health info by adding a join row that holds the
    /// prescription details. The category is found by its external mapping first, then by
    /// HealthMedicationCategoryTitle. If neither finds it, a new category is created.
    /// </summary>
    public static void ImportHealthMedicationCategory(HealthMedicationCategory.App.Finder Finder, ImportLogLineItem LineItem, bool Commit)
    {
      // The same table key is used both to read the mapping and to Force it below, so a later
      // import of the same ExternalDbID resolves through this entry.
      var pocotable = "tw_HealthMedicationCategory";
      ImportLogMap medication_map = null;
      // With no ExternalDbID, medication_map stays null and the title is the only way to reach an
      // existing category.
      if (!String.IsNullOrEmpty(Finder.ExternalDbID))
      {
        medication_map = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, pocotable);
      }
      Person person = null;
      ImportLogMap person_map = null;
      if (!String.IsNullOrEmpty(Finder.PersonsExternalDbID))
      {
        person_map = ImportLogMap.App.Get(Finder.PersonsExternalDbID, Finder.ExternalDbName, "tw_Person");
        if (person_map != null)
        {
          person = Person.App.Get(person_map.OurID);
        }
      }

      // This one check covers three cases: no person ID was given, no mapping exists, or the
      // mapping points at a missing person.
      if (person == null)
      {
        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
        action.ActionTaken = $"Couldn't find a person by PersonsExternalDbID ({Finder.PersonsExternalDbID}).  This is the Outside System ID of the Person to attach this Health Information to.";
        action.Resolved = false;
        action.Exception = true;
        ImportLogLineItemAction.App.Update(action);
        return;
      }
      var person_name = $"{person.Firstname} {person.Lastname}";
      var info = HealthInfo.App.GetOrCreateForPerson(person.PersonID);
      RestIfNecessary();


      // A mapping whose category no longer resolves gives null here and falls through to the title
      // lookup.
      HealthMedicationCategory medication = medication_map == null ? null : HealthMedicationCategory.App.Get(medication_map.OurID);

      if (medication == null)
      {
        if (!String.IsNullOrEmpty(Finder.HealthMedicationTitle))
        {
          // Lookup by title may also return null; in that case the category is created further
          // down using this same title.
          medication = HealthMedicationCategory.App.Get(Finder.HealthMedicationTitle);
        }
        else
        {
          // Without a title there is nothing to match or create, so the line is logged as resolved
          // and not an exception, and nothing is written.
          var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
          action.ActionTaken = $"Medication could not be attached to {person_name} because no ExternalDbId or HealthMedicationTitle";
          action.Resolved = true;
          action.Exception = false;
          ImportLogLineItemAction.App.Update(action);
          return;
        }
      }
      // The duplicate check below only sees the join rows returned in PagedData for this health
      // info.
      var joins = HealthMedicationCategoryJoinHealthInfo.App.GetByHealthInfoID(info.HealthInfoID).PagedData;

      // A duplicate means any join with the same category ID, whatever its MedicationName. For
      // example, a second "Inhaler" row under an existing category is skipped. When no category
      // was found, there can be no existing join.
      var existing = medication == null ? null : joins.Where(x => x.HealthMedicationCategoryID == medication.HealthMedicationCategoryID).FirstOrDefault();
      if (existing != null)
      {
        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
        action.ActionTaken = $"Medication {existing.HealthMedicationCategoryTitle} already exists for {person_name}: skipping";
        action.Resolved = false;
        action.Exception = false;
        ImportLogLineItemAction.App.Update(action);
        return;
      }

      // This runs even when Commit is false, so a preview still writes the new top-level category
      // and its mapping.
      if (medication == null)
      {
        medication = HealthMedicationCategory.App.New();
        medication.Title = Finder.HealthMedicationTitle;
        medication.Description = Finder.HealthMedicationDescription;

        var result = HealthMedicationCategory.App.Update(medication);
        if (!result.WasSuccessful)
        {
          // Each problem becomes "PropertyCode:Message", or just the message when there is no
          // code, joined with ", ", for example "Title:Required, Save failed".
          var exceptions = String.Join(", ", result.ExceptionsWarningsAndFatals.Select(x => !string.IsNullOrEmpty(x.PropertyCode) ? $"{x.PropertyCode}:{x.Message}" : $"{x.Message}"));
          var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
          action.ActionTaken = $"Unable to create a top-level Health Medication Category: {exceptions}";
          action.Resolved = false;
          action.Exception = true;
          ImportLogLineItemAction.App.Update(action);
          return;
        }

        // The mapping is forced only when none was found at the start and both external fields are
        // present. After that, the next import with this ExternalDbID finds the category without
        // relying on its title.
        if (medication_map == null && !string.IsNullOrEmpty(Finder.ExternalDbName) && !string.IsNullOrEmpty(Finder.ExternalDbID))
        {
          ImportLogMap.App.Force(Finder.ExternalDbID, Finder.ExternalDbName, pocotable, medication.HealthMedicationCategoryID);
        }

      }

      if (Commit)
      {
        var newjoin = HealthMedicationCategoryJoinHealthInfo.App.NewWithHealthInfoID(info.HealthInfoID);
        newjoin.HealthMedicationCategoryID = medication.HealthMedicationCategoryID;
        newjoin.MedicationName = Finder.MedicationName;
        newjoin.Type = Finder.Type;
        // A flag is true only when the scrubbed text equals "true" exactly; anything else,
        // including an empty value, stores false.
        newjoin.Active = ScrubValue(Finder.Active) == "true";
        // These two dates are converted outside any try block, unlike Verified below.
        newjoin.ExpirationDate = Extension.ToDateTimeNullable(Finder.ExpirationDate).ToProperString();
        newjoin.PrescribedDate = Extension.ToDateTimeNullable(Finder.PrescribedDate).ToProperString();
        newjoin.Form = Finder.Form;
        newjoin.Frequency = Finder.Frequency;
        newjoin.Instructions = Finder.Instructions;
        newjoin.Warnings = Finder.Warnings;
        newjoin.SideEffects = Finder.SideEffects;
        newjoin.Refridgerate = ScrubValue(Finder.Refridgerate) == "true";
        // Verified is parsed only when present. If conversion throws, the whole line is abandoned
        // with an exception action and no join is saved.
        if (!String.IsNullOrEmpty(Finder.Verified))
        {
          try
          {
            newjoin.Verified = Extension.ToDateTimeNullable(Finder.Verified).ToProperString();
          }
          catch (Exception)
          {
            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
            action.ActionTaken = $"Unable to add Medication because Verified is not a valid date.  The value was {Finder.Verified}.";
            action.Resolved = false;
            action.Exception = true;
            ImportLogLineItemAction.App.Update(action);
            return;
          }
        }

        // On success the action is logged as neither resolved nor an exception. On failure the
        // validation messages are joined into the action text.
        var result = HealthMedicationCategoryJoinHealthInfo.App.Update(newjoin);
        if (result.WasSuccessful)
        {
          var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
          action.ActionTaken = $"Added Medication {medication.Title} to {person_name}.";
          action.Resolved = false;
          action.Exception = false;
          ImportLogLineItemAction.App.Update(action);
        }
        else
        {
          var exceptions = String.Join(", ", result.ExceptionsWarningsAndFatals.Select(x => !string.IsNullOrEmpty(x.PropertyCode) ? $"{x.PropertyCode}:{x.Message}" : $"{x.Message}"));
          var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
          action.ActionTaken = $"Unable to add Medication {medication.Title} to {person_name}: {exceptions}";
          action.Resolved = false;
          action.Exception = true;
          ImportLogLineItemAction.App.Update(action);
        }
      }
      else
      {
        // Preview path: the log says which join would be added, and no join row is written.
        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
        action.ActionTaken = $"Add Medication {medication.Title} to {person_name}.";
        action.Resolved = false;
        action.Exception = false;
        ImportLogLineItemAction.App.Update(action);
      }
    }

    /// <summary>
    /// Attaches a permission to a person's health info by adding a join row with the person's
    /// Agree, Answer and Signature. The permission is found by its external mapping, then by
    /// PermissionTitle. If neither finds it, a new permission is built from the Permission* fields.
    /// </summary>
    public static void ImportHealthPermission(HealthPermission.App.Finder Finder, ImportLogLineItem LineItem, bool Commit)
    {
      var pocotable = "tw_HealthPermission";
      ImportLogMap permission_map = null;
      if (!String.IsNullOrEmpty(Finder.ExternalDbID))
      {
        permission_map = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, pocotable);
      }
      Person person = null;
      ImportLogMap person_map = null;
      if (!String.IsNullOrEmpty(Finder.PersonsExternalDbID))
      {
        person_map = ImportLogMap.App.Get(Finder.PersonsExternalDbID, Finder.ExternalDbName, "tw_Person");
        if (person_map != null)
        {
          person = Person.App.Get(person_map.OurID);
        }
      }

      if (person == null)
      {
        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
        action.ActionTaken = $"Couldn't find a person by PersonsExternalDbID ({Finder.PersonsExternalDbID}).  This is the Outside System ID of the Person to attach this Health Information to.";
        action.Resolved = false;
        action.Exception = true;
        ImportLogLineItemAction.App.Update(action);
        return;
      }
      var person_name = $"{person.Firstname} {person.Lastname}";
      var info = HealthInfo.App.GetOrCreateForPerson(person.PersonID);
      RestIfNecessary();

      // A stale mapping gives null here and falls back to the title lookup.
      HealthPermission permission = permission_map == null ? null : HealthPermission.App.Get(permission_map.OurID);

      if (permission == null)
      {
        if (!String.IsNullOrEmpty(Finder.PermissionTitle))
        {
          permission = HealthPermission.App.Get(Finder.PermissionTitle);
        }
        else
        {
          var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
          // A line with neither a working mapping nor a title is logged as resolved and not an
          // exception, and nothing is stored.
          action.ActionTaken = $"Permission could not be attached to {person_name} because no ExternalDbId or PermissionTitle";
          action.Resolved = true;
          action.Exception = false;
          ImportLogLineItemAction.App.Update(action);
          return;
        }
      }
      var joins = HealthPermissionJoinHealthInfo.App.GetByHealthInfoID(info.HealthInfoID).PagedData;

      // A duplicate is any join with the same permission ID on this health info.
      var existing = permission == null ? null : joins.Where(x => x.HealthPermissionID == permission.HealthPermissionID).FirstOrDefault();
      if (existing != null)
      {
        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
        action.ActionTaken = $"Permission {existing.HealthPermissionTitle} already exists for {person_name}: skipping";
        action.Resolved = false;
        // Unlike the medication path, an existing permission join is flagged as an exception
        // rather than a plain skip.
        action.Exception = true;
        ImportLogLineItemAction.App.Update(action);
        return;
      }

      if (permission == null)
      {
        // This top-level permission is created even on a preview run (Commit false).
        permission = HealthPermission.App.New();
        permission.Title = Finder.PermissionTitle;
        permission.Type = Finder.PermissionType;
        permission.Description = Finder.PermissionDescription;
        // Order is set only when text is supplied. Convert.ToInt32 throws on non-numeric text, and
        // nothing here catches that.
        if (!String.IsNullOrEmpty(Finder.PermissionOrder)) permission.Order = Convert.ToInt32(Finder.PermissionOrder);
        // Each of the four flags becomes true only when its scrubbed value equals "true".
        permission.RequiredToAgree = ScrubValue(Finder.PermissionRequiredToAgree) == "true";
        permission.RequiredToAnswer = ScrubValue(Finder.PermissionRequiredToAnswer) == "true";
        permission.RequireSignature = ScrubValue(Finder.PermissionRequireSignature) == "true";
        permission.Active = ScrubValue(Finder.PermissionActive) == "true";
        var result = HealthPermission.App.Update(permission);
        if (!result.WasSuccessful)
        {
          var exceptions = String.Join(", ", result.ExceptionsWarningsAndFatals.Select(x => !string.IsNullOrEmpty(x.PropertyCode) ? $"{x.PropertyCode}:{x.Message}" : $"{x.Message}"));
          var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
          action.ActionTaken = $"Unable to create a top-level Permission: {exceptions}";
          action.Resolved = false;
          action.Exception = true;
          ImportLogLineItemAction.App.Update(action);
          return;
        }

        // The outside ID is mapped to the new permission only when no mapping existed and both
        // external fields are set.
        if (permission_map == null && !string.IsNullOrEmpty(Finder.ExternalDbName) && !string.IsNullOrEmpty(Finder.ExternalDbID))
        {
          ImportLogMap.App.Force(Finder.ExternalDbID, Finder.ExternalDbName, pocotable, permission.HealthPermissionID);
        }

      }

      if (Commit)
      {
        var newjoin = HealthPermissionJoinHealthInfo.App.NewWithHealthInfoID(info.HealthInfoID);
        newjoin.HealthPermissionID = permission.HealthPermissionID;
        // Agree follows the same exact "true" rule. Answer and Signature are copied as given.
        newjoin.Agree = ScrubValue(Finder.Agree) == "true";
        newjoin.Answer = Finder.Answer;
        newjoin.Signature = Finder.Signature;
        var result = HealthPermissionJoinHealthInfo.App.Update(newjoin);
        if (result.WasSuccessful)
        {
          var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
          action.ActionTaken = $"Added Permission {permission.Title} to {person_name}.";
          action.Resolved = false;
          action.Exception = false;
          ImportLogLineItemAction.App.Update(action);
        }
        else
        {
          var exceptions = String.Join(", ", result.ExceptionsWarningsAndFatals.Select(x => !string.IsNullOrEmpty(x.PropertyCode) ? $"{x.PropertyCode}:{x.Message}" : $"{x.Message}"));
          var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
          action.ActionTaken = $"Unable to add Permission {permission.Title} to {person_name}: {exceptions}";
          action.Resolved = false;
          action.Exception = true;
          ImportLogLineItemAction.App.Update(action);
        }
      }
      else
      {
        // Preview path: only the intended join is described in the log.
        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
        action.ActionTaken = $"Add Permission {permission.Title} to {person_name}.";
        action.Resolved = false;
        action.Exception = false;
        ImportLogLineItemAction.App.Update(action);
      }
    }
    /// <summary>
    /// Creates or updates a health care provider on the person's health info from one import line.
    /// Unlike the other two methods, a provider belongs to the health info itself, so there is no
    /// join row and no title lookup.
    /// </summary>
    public static void ReconcileHealthCareProvider(HealthCareProvider.App.Finder Finder, ImportLogLineItem LineItem, bool Commit)
    {
      var pocotable = "tw_HealthCareProvider";
      ImportLogMap main_map = null;
      if (!String.IsNullOrEmpty(Finder.ExternalDbID))
      {
        main_map = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, pocotable);
      }
      Person person = null;
      ImportLogMap person_map = null;
      if (!String.IsNullOrEmpty(Finder.PersonsExternalDbID))
      {
        person_map = ImportLogMap.App.Get(Finder.PersonsExternalDbID, Finder.ExternalDbName, "tw_Person");
        if (person_map != null)
        {
          person = Person.App.Get(person_map.OurID);
        }
      }

      if (person == null)
      {
        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
        action.ActionTaken = $"Couldn't find a person by PersonsExternalDbID ({Finder.PersonsExternalDbID}).  This is the Outside System ID of the Person to attach this Health Information to.";
        action.Resolved = false;
        action.Exception = true;
        ImportLogLineItemAction.App.Update(action);
        return;
      }

      // There is no ExternalDbID or title precondition here; a provider with no usable mapping is
      // treated as new.
      var info = HealthInfo.App.GetOrCreateForPerson(person.PersonID);
      RestIfNecessary();

      // Only this health info's providers are searched. A mapping that points at a provider under
      // another health info is therefore not matched, and a new provider is built instead.
      var joins = HealthCareProvider.App.GetByHealthInfoID(info.HealthInfoID).PagedData;

      // The mapped ID is matched against the loaded providers rather than fetched directly, which
      // confines the match to this person.
      var provider = main_map == null ? null : joins.Where(x => x.HealthCareProviderID == main_map.OurID).Select(x => x).FirstOrDefault();
      if (provider == null)
      {
        // The new record is wrapped in HealthCareProvider.Full so that the found and the new
        // provider share one type for the assignments below.
        provider = new HealthCareProvider.Full(HealthCareProvider.App.NewWithHealthInfoID(info.HealthInfoID));
      }

      // Every field is overwritten from the import line, so an empty value in the import replaces
      // what was stored before.
      provider.Name = Finder.Name;
      provider.Type = Finder.Type;
      provider.Company = Finder.Company;
      provider.WorkPhoneNumber = Finder.WorkPhoneNumber;
      provider.CellPhoneNumber = Finder.CellPhoneNumber;
      provider.HomePhoneNumber = Finder.HomePhoneNumber;
      provider.AddressLine1 = Finder.AddressLine1;
      provider.AddressLine2 = Finder.AddressLine2;
      provider.City = Finder.City;
      provider.Region = Finder.Region;
      provider.PostalCode = Finder.PostalCode;
      provider.CountryCode = Finder.CountryCode;
      provider.EmailAddress = Finder.EmailAddress;
      provider.ContactInEmergency = Finder.ContactInEmergency;
      provider.Notes = Finder.Notes;
      // Order is replaced only when non-empty. Non-numeric text makes Convert.ToInt32 throw out of
      // this method.
      if (!String.IsNullOrEmpty(Finder.Order)) provider.Order = Convert.ToInt32(Finder.Order);


      if (Commit)
      {
        // When EvaluateResultAndAddActionIfNecessary returns true, the method stops here, so no
        // success action and no mapping are written.
        if (EvaluateResultAndAddActionIfNecessary(HealthCareProvider.App.Update(provider), LineItem, "adding or updating Health Care provider")) return;

        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
        action.ActionTaken = $"Health Care Provider {provider.Name} added or updated.";
        action.Exception = false;
        action.Resolved = false;
        ImportLogLineItemAction.App.Update(action);

        // The mapping is written only after a successful update and only when none existed before.
        // A provider reached through its mapping is never remapped.
        if (main_map == null && !string.IsNullOrEmpty(Finder.ExternalDbName) && !string.IsNullOrEmpty(Finder.ExternalDbID))
        {
          ImportLogMap.App.Force(Finder.ExternalDbID, Finder.ExternalDbName, pocotable, provider.HealthCareProviderID);
        }
      }
      else
      {
        // Preview path: nothing is saved and no mapping is forced; the log names the person the
        // provider would be attached to.
        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
        action.ActionTaken = $"Health Care Provider {provider.Name} will be added or updated for {person.Firstname} {person.Lastname}.";
        action.Exception = false;
        action.Resolved = false;
        ImportLogLineItemAction.App.Update(action);
      }
    }

  }
}
