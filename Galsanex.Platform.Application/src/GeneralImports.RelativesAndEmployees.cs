/*
 * Matches imported rows against people, relationships between people, and employees, and records
 * each decision as an action on the row's import log line item. RelatePeople links two people by a
 * relative type, either creating a join or turning an existing join into a guardian one.
 * ApplyPersonFinder copies the finder's non-empty fields onto a person and lists the changes.
 * ReconcileEmployee finds or creates a person through import maps and then adds an employee
 * record. Log actions are written whether or not Commit is set, but records are saved only when it
 * is true, so a dry run still describes the planned work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Configuration;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
	public static partial class GeneralImports
	{
		#region General Import methods
		
		/// <summary>
		/// Relates PersonID to OtherPersonID and ends in exactly one of three outcomes: the type is
		/// unknown, one of the IDs is missing, or a relation is checked or created. Only the
		/// new-join path reads IsEmergency, CanPickup and RelationMetaData. An existing join never
		/// gets these values from the import.
		/// </summary>
		public static void RelatePeople(Guid? PersonID, Guid? OtherPersonID, bool IsEmergency, bool IsGuardian, bool CanPickup, string RelativeTitle, ImportLogLineItem LineItem, bool Commit, string PersonTitle, string OtherPersonTitle, Dictionary<string, string> RelationMetaData = null)
		{
			// An empty or null title falls back to the guardian type, so an empty title never
			// reaches the unknown-type branch. A non-empty title that no type matches yields null.
			var RelationType = string.IsNullOrEmpty(RelativeTitle) ? RelativeType.App.GetGuardianType() : RelativeType.App.GetByAnyTitle(RelativeTitle);

			if (RelationType == null)
			{
				var lineItemAction4 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
				lineItemAction4.ActionTaken = string.Format("Trying to relate {0} to {1}, but the Relation Type of {2} is unknown and cannot be used!", PersonTitle, OtherPersonTitle, RelativeTitle);
				lineItemAction4.Resolved = false;
				lineItemAction4.Exception = true;
				ImportLogLineItemAction.App.Update(lineItemAction4);
			} else if (!PersonID.HasValue || !OtherPersonID.HasValue) {
				var lineItemAction4 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
				lineItemAction4.ActionTaken = string.Format("Relate {0} to {1} as {2}.", PersonTitle, OtherPersonTitle, RelativeTitle);
				lineItemAction4.Resolved = false;
				lineItemAction4.Exception = false;
				ImportLogLineItemAction.App.Update(lineItemAction4);
			} else {
				// Check if they are already related in the expected manner.
				if (Commit)
				{
					// Update the guardian status of the person who may have no gender (guessed by relationship name).
					var p = Person.App.Get(PersonID.Value);
					// Gender is only inferred when the person has none, and only under Commit. For
					// example, "Stepfather" lowercases to "stepfather", which contains "father",
					// so the gender becomes "M". "Grandmother" matches only "mother" and becomes
					// "F". The "father" test runs first.
					if (string.IsNullOrEmpty(p.Gender) && !string.IsNullOrEmpty(RelativeTitle))
					{
						var rt = RelativeTitle.ToLower();
						if (rt.Contains("father"))
							p.Gender = "M";
						else if (rt.Contains("mother"))
							p.Gender = "F";

						// The person is saved only when one of the two words matched. A title such
						// as "Aunt" leaves Gender empty and writes nothing.
						if (!string.IsNullOrEmpty(p.Gender))
							Person.App.Update(p);
					}
				}

				// The join is looked up by the pair of IDs. The check on
				// existingPersonJoin.PersonID below shows that the stored join may hold the pair
				// in either order.
				var existingPersonJoin = PersonJoin.App.Get(PersonID.Value, OtherPersonID.Value);

				// When the join exists and guardianship is not newly needed, it is logged as
				// resolved. IsEmergency and CanPickup are left untouched in that case.
				if (existingPersonJoin != null) {
					// Check to see if they are guardians when they need to be:
					if(IsGuardian && !existingPersonJoin.IsGuardian)
					{
						if (Commit)
						{
							// When this person is stored in the PersonID slot, the two IDs are
							// swapped and the type is replaced by its counterpart. For example, a
							// join of A to B with type X becomes B to A with X's counterpart, and
							// is marked as guardian. Otherwise only the guardian flag is set.
							if(existingPersonJoin.PersonID == PersonID.Value) {
								// We need to switch around the values for this person join.
								existingPersonJoin.PersonID = OtherPersonID.Value;
								existingPersonJoin.OtherPersonID = PersonID.Value;
								existingPersonJoin.IsGuardian = true;

								// Switch them to the counterpart relative type
								var relDef = RelativeType.App.Get(existingPersonJoin.RelativeTypeID.Value);
								existingPersonJoin.RelativeTypeID = relDef.CounterpartRelativeTypeID;
							} else
								existingPersonJoin.IsGuardian = true;

							Common.Lib.Validation.ValidationResultCollection validationResults = PersonJoin.App.Update(existingPersonJoin);
						}

						// The guardian upgrade is logged as unresolved even when Commit is false,
						// and so even when nothing was saved.
						var lineItemAction3 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
						lineItemAction3.ActionTaken = string.Format("{0} already related to {1}, making them into a Guardian.", PersonTitle, OtherPersonTitle);
						lineItemAction3.Resolved = false;
						lineItemAction3.Exception = false;
						ImportLogLineItemAction.App.Update(lineItemAction3);
					} else {
						var lineItemAction3 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
						lineItemAction3.ActionTaken = string.Format("{0} already related to {1}.", PersonTitle, OtherPersonTitle);
						lineItemAction3.Resolved = true;
						lineItemAction3.Exception = false;
						ImportLogLineItemAction.App.Update(lineItemAction3);
					}
				} else {
					// The planned relation is logged before the save, so a dry run records the
					// same message as a committed run.
					var lineItemAction3 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
					lineItemAction3.ActionTaken = string.Format("Relate {0} to {1} as {2}.", PersonTitle, OtherPersonTitle, RelativeTitle);
					lineItemAction3.Resolved = false;
					lineItemAction3.Exception = false;
					ImportLogLineItemAction.App.Update(lineItemAction3);
				
					if (Commit)
					{
						PersonJoin personJoin = PersonJoin.App.New();
						personJoin.PersonID = PersonID.Value;
						personJoin.OtherPersonID = OtherPersonID.Value;
						personJoin.RelativeTypeID = RelationType.RelativeTypeID;
						personJoin.IsGuardian = IsGuardian;
						personJoin.IsEmergency = IsEmergency;
						personJoin.CanPickup = CanPickup;
				
						// When the join's validation result reports a problem, the method returns
						// before any metadata is written. Metadata therefore follows only a
						// successful join update.
						if (EvaluateResultAndAddActionIfNecessary(PersonJoin.App.Update(personJoin), LineItem, "updating PersonJoin"))
							return;

						// Metadata is reconciled against the new join's ID and class ID, with
						// RelativeTitle passed as the label.
						if (EvaluateResultAndAddActionIfNecessary(ReconcileMetaData(RelationMetaData, personJoin.PersonJoinID, personJoin.GetSystemClassId(), RelativeTitle, LineItem, Commit), LineItem, "reconciling relation meta data"))
							return;
					}
				}
			}
		}

		/// <summary>
		/// Mutates the given person and returns the same instance without saving it. Changes lists
		/// only the fields compared before assignment. HeardAboutDate, HeardAboutID, Created,
		/// CreatedBy, Modified, ModifiedBy and MetaDataGroupID are set silently.
		/// </summary>
		private static Person ApplyPersonFinder(Person person, Person.App.FindPerson Finder, out List<string> Changes) {
			Changes = new List<string>();

			// Firstname, Lastname and Nickname take AdjustValue's result as is. Most other string
			// fields below coalesce a null result to "", so those are never set to null.
			if (HasValue(Finder.Firstname)) {
				var val = AdjustValue(Finder.Firstname);
				if (val != person.Firstname) {
					Changes.Add(string.Format("Changed Firstname {0} to {1}", person.Firstname, val));
					person.Firstname = val;
				}
			}

			if (HasValue(Finder.Lastname)) {
				var val = AdjustValue(Finder.Lastname);
				if (val != person.Lastname) {
					Changes.Add(string.Format("Changed Lastname {0} to {1}", person.Lastname, val));
					person.Lastname = val;
				}
			}

			if (HasValue(Finder.Nickname)) {
				var val = AdjustValue(Finder.Nickname);
				if (val != person.Nickname) {
					Changes.Add(string.Format("Changed Nickname {0} to {1}", person.Nickname, val));
					person.Nickname = val;
				}
			}

			if (HasValue(Finder.Gender)) {
				// DeriveGender may return null, and that becomes "". A value it cannot derive
				// therefore clears an existing gender and logs that change.
				var val = DeriveGender(Finder.Gender) ?? "";
				if (val != person.Gender) {
					Changes.Add(string.Format("Changed Gender {0} to {1}", person.Gender, val));
					person.Gender = val;
				}
			}

			if (HasValue(Finder.Ethnicity)) {
				var val = AdjustValue(Finder.Ethnicity) ?? "";
				if (val != person.Ethnicity) {
					Changes.Add(string.Format("Changed Ethnicity {0} to {1}", person.Ethnicity, val));
					person.Ethnicity = val;
				}
			}

			if (HasValue(Finder.MiddleName)) {
				var val = AdjustValue(Finder.MiddleName) ?? "";
				if (val != person.MiddleName) {
					Changes.Add(string.Format("Changed Middlename {0} to {1}", person.MiddleName, val));
					person.MiddleName = val;
				}
			}

			if (HasValue(Finder.MaritalStatus)) {
				var val = AdjustValue(Finder.MaritalStatus) ?? "";
				if (val != person.MaritalStatus) {
					Changes.Add(string.Format("Changed Martial Status {0} to {1}", person.MaritalStatus, val));
					person.MaritalStatus = val;
				}
			}

			if (HasValue(Finder.NamePrefix)) {
				var val = AdjustValue(Finder.NamePrefix) ?? "";
				if (val != person.NamePrefix) {
					Changes.Add(string.Format("Changed Name Prefix {0} to {1}", person.NamePrefix, val));
					person.NamePrefix = val;
				}
			}

			if (HasValue(Finder.NameSuffix)) {
				var val = AdjustValue(Finder.NameSuffix) ?? "";
				if (val != person.NameSuffix) {
					Changes.Add(string.Format("Changed Name Suffix {0} to {1}", person.NameSuffix, val));
					person.NameSuffix = val;
				}
			}

			// Deceased, Active and DoNotSolicit become true only when the scrubbed text equals
			// "true". Any other non-empty text, such as "yes", sets them to false.
			if (!string.IsNullOrEmpty(Finder.Deceased))
			{
				bool val = ScrubValue(Finder.Deceased) == "true";
				if (val != person.Deceased) {
					Changes.Add(string.Format("Changed Deceased {0} to {1}", person.Deceased, val));
					person.Deceased = val;
				}
			}

			if (!string.IsNullOrEmpty(Finder.Active))
			{
				bool val = ScrubValue(Finder.Active) == "true";
				if (val != person.Active) {
					Changes.Add(string.Format("Changed Active {0} to {1}", person.Active, val));
					person.Active = val;
				}
			}

			if (!string.IsNullOrEmpty(Finder.DoNotSolicit))
			{
				bool val = ScrubValue(Finder.DoNotSolicit) == "true";
				if (val != person.DoNotSolicit) {
					Changes.Add(string.Format("Changed Do Not Solicit {0} to {1}", person.DoNotSolicit, val));
					person.DoNotSolicit = val;
				}
			}

			// A date that fails ConvertWithTypeCheck throws, which stops the rest of this method.
			// The parsed date is compared in its ToProperString form, so an equal date written in
			// a different format records no change.
			if (HasValue(Finder.DateOfBirth)) {
				var val = AdjustValue(Finder.DateOfBirth);
				var newDate = DateTime.Now;
				if(!ImportHelper.ConvertWithTypeCheck<DateTime>(out newDate, Finder.DateOfBirth, null, null)) {
					throw new Exception("The person had a value for DateOfBirth but it is not a valid date: " + Finder.DateOfBirth);
				}
				var dbVal = newDate.ToProperString();
				if (dbVal != person.DateOfBirth) {
					Changes.Add(string.Format("Changed Date of Birth {0} to {1}", person.DateOfBirth, dbVal));
					person.DateOfBirth = dbVal;
				}
			}

			if (HasValue(Finder.Title)) {
				var val = AdjustValue(Finder.Title) ?? "";
				if (val != person.Title) {
					Changes.Add(string.Format("Changed Title {0} to {1}", person.Title, val));
					person.Title = val;
				}
			}

			if (HasValue(Finder.Company)) {
				var val = AdjustValue(Finder.Company) ?? "";
				if (val != person.Company) {
					Changes.Add(string.Format("Changed Company {0} to {1}", person.Company, val));
					person.Company = val;
				}
			}

			if (HasValue(Finder.HeardAboutDate)) {
				var val = AdjustValue(Finder.HeardAboutDate);
				var newDate = DateTime.Now;
				if(!ImportHelper.ConvertWithTypeCheck<DateTime>(out newDate, Finder.HeardAboutDate, null, null)) {
					throw new Exception("The person had a value for HeardAboutDate but it is not a valid date: " + Finder.HeardAboutDate);
				}
				person.HeardAboutDate = newDate.ToProperString();
			}

			// HeardAbout is matched by Title, and the first result's ID is used. When nothing
			// matches, the person's existing HeardAboutID stays as it is.
			if(!string.IsNullOrEmpty(Finder.HeardAbout)) {
				// Find the title and apply its ID:
				var heardAboutQm = new QueryModifier();
				heardAboutQm.AddColumnFilter(new ColumnFilter("Title", "System.String", Finder.HeardAbout));
				var heardAboutResult = HeardAbout.App.Search(heardAboutQm);
				if(heardAboutResult != null && heardAboutResult.Count > 0) {
					person.HeardAboutID = heardAboutResult.FirstOrDefault().HeardAboutID;
				}
			}
			if (!string.IsNullOrEmpty(Finder.HeardAboutOther))
			{
				var val = AdjustValue(Finder.HeardAboutOther) ?? "";
				if (val != person.HeardAboutOther) {
					Changes.Add(string.Format("Changed HeardAboutOther {0} to {1}", person.HeardAboutOther, val));
					person.HeardAboutOther = val;
				}
			}

			// Created and Modified are taken from the import after parsing. The initial Now or
			// UtcNow is replaced by the out value, and a parse failure throws as with the other
			// dates.
			if (!string.IsNullOrEmpty(Finder.Created)) {
				var newDate = DateTime.Now;
				if(!ImportHelper.ConvertWithTypeCheck<DateTime>(out newDate, Finder.Created, null, null)) {
					throw new Exception("The person had a value for Created but it is not a valid date: " + Finder.Created);
				}
				person.Created = newDate;
			}
			// The user name is resolved through the cached user lookup, and its ProviderUserKey is
			// converted to a Guid. Any exception, such as a key that is not a Guid, is swallowed
			// and leaves CreatedBy unchanged. ModifiedBy below follows the same pattern.
			if(!string.IsNullOrEmpty(Finder.CreatedBy)) {
				try {
					var user = PermissionHelper.GetCachedUser(Finder.CreatedBy);
					if(user != null)
						person.CreatedBy = new Guid(user.ProviderUserKey.ToString());
				} catch {}
			}
			if (!string.IsNullOrEmpty(Finder.Modified)) {
				var newDate = DateTime.UtcNow;
				if(!ImportHelper.ConvertWithTypeCheck<DateTime>(out newDate, Finder.Modified, null, null)) {
					throw new Exception("The person had a value for Modified but it is not a valid date: " + Finder.Modified);
				}
				person.Modified = newDate;
			}
			if(!string.IsNullOrEmpty(Finder.ModifiedBy)) {
				try {
					var user = PermissionHelper.GetCachedUser(Finder.ModifiedBy);
					if(user != null)
						person.ModifiedBy = new Guid(user.ProviderUserKey.ToString());
				} catch {}
			}

			// MetaDataGroupID only fills an empty group and never replaces one that is already
			// set.
			if(Finder.MetaDataGroupID.HasValue && !person.MetaDataGroupID.HasValue)
				person.MetaDataGroupID = Finder.MetaDataGroupID;

			return person;
		}

		/// <summary>
		/// Resolves the person in this order: through the employee map, then the person map, and
		/// otherwise by creating a new person from the finder's names. It then adds an employee
		/// only if that person has no employee record. Existing employee records are never updated
		/// here.
		/// </summary>
		public static void ReconcileEmployee(Employee.App.FindEmployee Finder, ImportLogLineItem LineItem, bool Commit)
		{
			ImportLogMap map = null, personMap = null;
			// The person map is consulted only when no employee map was found, so a mapped
			// employee takes precedence over PersonsExternalDbID.
			if (!string.IsNullOrEmpty(Finder.ExternalDbID))
			{
				map = ImportLogMap.App.Get(Finder.ExternalDbID, Finder.ExternalDbName, "tw_Employee");
			}
			if (map == null && !string.IsNullOrEmpty(Finder.PersonsExternalDbID))
			{
				personMap = ImportLogMap.App.Get(Finder.PersonsExternalDbID, Finder.ExternalDbName, "tw_Person");
			}

			// With no names and neither map, there is nothing to match or create. An exception
			// action is logged and the method ends.
			if(string.IsNullOrEmpty(Finder.Firstname) && string.IsNullOrEmpty(Finder.Lastname) && (map == null) && (personMap == null)) {
				var lineItemAction3 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
				lineItemAction3.ActionTaken = string.Format("Couldn't find a record by ExternalDbID ({0}) and PersonsExternalDbID was not provided, alsofirst or last name were not provided.", Finder.ExternalDbID);
				lineItemAction3.Resolved = false;
				lineItemAction3.Exception = true;
				ImportLogLineItemAction.App.Update(lineItemAction3);
			} else {
				// With an employee map but no person map, the mapped employee's person is used.
				var person = personMap != null ? Person.App.Get(personMap.OurID) : null;
				var employee = map != null ? Employee.App.Get(map.OurID) : null;
				if (person == null && employee != null)
					person = Person.App.Get(employee.PersonID);
				// The employee class ID comes from a fresh Employee instance. Later it is used
				// only to key the metadata.
				var employeeClassId = new Employee().GetSystemClassId();

				if (person == null) {
					var lineItemAction3 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
					lineItemAction3.ActionTaken = string.Format("Add new person {0} {1}.", Finder.Firstname, Finder.Lastname);
					lineItemAction3.Resolved = false;
					lineItemAction3.Exception = false;
					ImportLogLineItemAction.App.Update(lineItemAction3);
					
					// The new person carries only the names and DoNotSolicit = false. It is saved
					// only under Commit, and a failed save returns before any employee work.
					person = Person.App.New();
					person.DoNotSolicit = false;
					person.Firstname = Finder.Firstname;
					person.Lastname = Finder.Lastname;

					if(Commit) {
						if (EvaluateResultAndAddActionIfNecessary(Person.App.Update(person), LineItem, "updating person")) 
							return;
					}
				} else {
					// The stored names overwrite the finder's names, so personName and later log
					// messages use the existing person's names rather than the imported ones.
					Finder.Firstname = person.Firstname;
					Finder.Lastname = person.Lastname;
					var lineItemAction3 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
					lineItemAction3.ActionTaken = string.Format("Checking existing person {0} {1}.", person.Firstname, person.Lastname);
					lineItemAction3.Resolved = true;
					lineItemAction3.Exception = false;
					ImportLogLineItemAction.App.Update(lineItemAction3);
				}

				var personName = string.Format("{0} {1}", Finder.Firstname, Finder.Lastname);
				if(person == null) return;

				// Check if already an employee:
				RestIfNecessary();
				// Any employee record for this person blocks creation and leads to the "already an
				// employee" action.
				var empCheck = Employee.App.GetByPersonID(person.PersonID, null).PagedData;
				if(empCheck == null || empCheck.Count == 0) {
					employee = Employee.App.NewWithPersonID(person.PersonID);
					// An empty EmployeeActive defaults to active. Otherwise only a scrubbed "true"
					// makes the employee active.
					employee.Active = string.IsNullOrEmpty(Finder.EmployeeActive) || ScrubValue(Finder.EmployeeActive) == "true";
					var role = ApplicationRoleType.App.Get(Finder.EmployeeRole, "EMPLOYEE");
					// When no role is found, the employee object is discarded, with only a
					// non-exception action logged and nothing saved.
					if(role == null) {
						var lineItemAction1 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
						lineItemAction1.ActionTaken = string.Format("The Employee Role indicated does not exist in Application Roles: {0}; employee not created.", Finder.EmployeeRole);
						lineItemAction1.Exception = false;
						lineItemAction1.Resolved = false;
						ImportLogLineItemAction.App.Update(lineItemAction1);
					} else {
						employee.ApplicationRoleTypeID = role.ApplicationRoleTypeID;
						employee.EmployeeIdentification = Finder.EmployeeIdentification ?? "";
						employee.Position = Finder.EmployeePosition;
						employee.LeftReason = Finder.EmployeeLeftReason;
						employee.Title = Finder.EmployeeTitle;
						// Dates that parse are normalized to the client's timezone. Those that do
						// not parse stay null.
						employee.StartDate = Finder.EmployeeStartDate.ToDateTimeNullable();
						if(employee.StartDate.HasValue)
							employee.StartDate = ClientSettingsHelper.NormalizeToClientTimezone(employee.StartDate.Value);
						employee.LeftDate = Finder.EmployeeLeftDate.ToDateTimeNullable();
						if(employee.LeftDate.HasValue)
							employee.LeftDate = ClientSettingsHelper.NormalizeToClientTimezone(employee.LeftDate.Value);

						if(Commit) {
							if(EvaluateResultAndAddActionIfNecessary(Employee.App.Update(employee), LineItem, "adding new employee"))
								return;
						}

						// This action is written after the save, so a failed save returns without
						// it. Under a dry run it is still logged, and metadata reconciliation runs
						// with Commit false.
						var lineItemAction3 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
						lineItemAction3.ActionTaken = string.Format("Create new Employee for {0}", personName);
						lineItemAction3.Exception = false;
						lineItemAction3.Resolved = false;
						ImportLogLineItemAction.App.Update(lineItemAction3);

						// Reconcile meta data
						if(EvaluateResultAndAddActionIfNecessary(ReconcileMetaData(Finder.MetaData, employee.EmployeeID, employeeClassId, personName, LineItem, Commit), LineItem, "reconciling meta data"))
							return;
					}
				} else {
					// This is logged as unresolved, not as an exception, so the row is noted but
					// the import continues.
					var lineItemAction4 = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
					lineItemAction4.ActionTaken = string.Format("Employee for {0} not created: The person is already an employee.", personName);
					lineItemAction4.Exception = false;
					lineItemAction4.Resolved = false;
					ImportLogLineItemAction.App.Update(lineItemAction4);

				}
			}
		}
		#endregion
	}
}
