/*
 * Reconciles imported rows about students, alumni and emergency contacts against stored records,
 * and writes each decision as an action on the import log line item. Every method takes a Commit
 * flag. In the code shown here, record writes happen only when Commit is true, and the flag is
 * passed on to the metadata, admission and enrollment helpers. ReconcileStudent finds or creates
 * the student for a person, then runs metadata, admission and enrollment in that order. A true
 * result from EvaluateResultAndAddActionIfNecessary ends the calling method early.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public static partial class GeneralImports
    {
        /// <summary>
        /// Finds or creates the student for an already matched person. When PersonID is null, only
        /// an unresolved "create" action is logged, and metadata, admission and enrollment still
        /// run with a null student. StudentID is set when a student was found, or when one was
        /// created while committing.
        /// </summary>
        public static void ReconcileStudent(Person.App.FindPerson finder, Guid? PersonID, Guid? TermID, ImportLogLineItem LineItem, bool Commit, out Guid? StudentID)
        {
            // The out parameter starts as null so that every early return leaves it null,
            // including a failed save.
            StudentID = null;
                Student student = null;
            if (PersonID == null)
            {
                // With no matched person there is nothing to look up, so the only effect is a
                // pending action for a later run.
                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    action.ActionTaken = $"Create Student for person {finder.Firstname} {finder.Lastname}.";
                    action.Resolved = false;
                    ImportLogLineItemAction.App.Update(action);
            }
            else
            {
                    var possibleStudents = Student.App.GetByPersonID(PersonID.Value);
                    // An empty result means the person has no student yet; otherwise the
                    // existing-student branch below is taken.
                    if (possibleStudents.Count == 0)
                    {
                        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        action.ActionTaken = $"Create Student for person {finder.Firstname} {finder.Lastname}.";
                        action.Resolved = false;
                        ImportLogLineItemAction.App.Update(action);

                        // In a dry run the unresolved action above is the only effect, and student
                        // stays null.
                        if (Commit)
                        {
                            var roleID = ApplicationRoleType.App.GetOrCreateDefaultFor("STUDENT", "Student");
                            student = Student.App.NewWithAppRole();
                            student.PersonID = PersonID.Value;
                            // Identification numbers are copied only when the import supplies
                            // non-empty values, so blank columns leave the new record's values as
                            // they are.
                            if (!string.IsNullOrEmpty(finder.StudentIdentificationNumber))
                                student.StudentIdentification = finder.StudentIdentificationNumber;
                            if (!string.IsNullOrEmpty(finder.GovernmentIdentificationNumber))
                                student.GovernmentIdentification = finder.GovernmentIdentificationNumber;
                            // A failed save ends the method here, so metadata, admission and
                            // enrollment are skipped and StudentID stays null.
                            if (EvaluateResultAndAddActionIfNecessary(Student.App.Update(student), LineItem, "reconciling student")) return;
                        }
                    }
                    else
                    {
                        // The "Found" action is built now but saved only after the commit step, so
                        // a failed update returns before it is written.
                        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action.ActionTaken = $"Found Student for person {finder.Firstname} {finder.Lastname}.";
                            action.Resolved = true;
                            // When a person has several students, the first one returned is used.
                            student = possibleStudents.FirstOrDefault();
                            if(Commit) {
                                var roleID = ApplicationRoleType.App.GetOrCreateDefaultFor("STUDENT", "Student");
                                // Stored identification values are overwritten only by non-empty
                                // imported values, so a blank column never clears them.
                                if (!string.IsNullOrEmpty(finder.StudentIdentificationNumber))
                                    student.StudentIdentification = finder.StudentIdentificationNumber;
                                if (!string.IsNullOrEmpty(finder.GovernmentIdentificationNumber))
                                    student.GovernmentIdentification = finder.GovernmentIdentificationNumber;
                                if (EvaluateResultAndAddActionIfNecessary(Student.App.Update(student), LineItem, "reconciling student")) return;
                            }
                            ImportLogLineItemAction.App.Update(action);

                    }
            }
            // With no student, as in a dry run for a new person, a freshly generated Guid is used
            // as the metadata owner ID; otherwise the student's own ID is used.
            var ID = student == null ? Guid.NewGuid() : student.StudentID;
            // The system class ID is read from a throwaway Student instance.
            var systemID = new Student().GetSystemClassId();
            var title = $"{finder.Firstname} {finder.Lastname}";
            if (student != null)
                StudentID = student.StudentID;
            // A metadata failure returns before admission and enrollment.
            if (EvaluateResultAndAddActionIfNecessary(ReconcileMetaData(finder.StudentMetaData, ID, systemID, title, LineItem, Commit), LineItem, "reconciling meta data")) return;
            
            // The student is read again from the store after metadata reconciliation; it is null
            // when no StudentID was set.
            student = StudentID == null ? null : Student.App.Get(StudentID.Value);

            // Admission runs only when an admitted term is given, and the student passed on may be
            // null in a dry run.
            if (!string.IsNullOrEmpty(finder.AdmittedTerm))
            {
                    //Admit Student
                    Guid? AdmittedTermID;
                    // If AdmittedDate is blank, the admission date defaults to the current time.
                    // Otherwise the out argument of ConvertWithTypeCheck replaces it.
                    var admitDate = DateTime.Now;
                    DateTime? GraduatedDate = default(DateTime?);
                    DateTime? WithdrawnDate = null;
                    if (!string.IsNullOrEmpty(finder.AdmittedDate)){
                        // A date that cannot be parsed ends the whole method, so enrollment is
                        // skipped as well.
                        if(!ImportHelper.ConvertWithTypeCheck<DateTime>(out admitDate, finder.AdmittedDate, LineItem, "AdmittedDate")) {
                            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action.ActionTaken = $"Unable to Admit student {finder.Firstname} {finder.Lastname} because the AdmittedDate was provided but is not a date: {finder.AdmittedDate}";
                            action.Exception = true;
                            action.Resolved = false;
                            return;
                        }
                    }
                    if(!string.IsNullOrEmpty(finder.GraduatedDate))
                    {
                        // The temporary value exists only to receive the out argument.
                        // GraduatedDate is assigned only after a successful parse and stays null
                        // when the column is blank.
                        var gradDateTemp = DateTime.Now;
                        if (!ImportHelper.ConvertWithTypeCheck<DateTime>(out gradDateTemp, finder.GraduatedDate, LineItem, "GraduatedDate"))
                        {
                            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action.ActionTaken = $"Unable to Admit student {finder.Firstname} {finder.Lastname} because the GraduatedDate was provided but is not a date: {finder.GraduatedDate}";
                            action.Exception = true;
                            action.Resolved = false;
                            return;
                        }
                        GraduatedDate = gradDateTemp;
                    }
                    if (!string.IsNullOrEmpty(finder.WithdrawnDate))
                    {
                        // Follows the same pattern as the graduation date: a blank column leaves
                        // WithdrawnDate null, and a bad value ends the method.
                        var withdrawnTemp = DateTime.Now;
                        if (!ImportHelper.ConvertWithTypeCheck<DateTime>(out withdrawnTemp, finder.WithdrawnDate, LineItem, "WithdrawnDate"))
                        {
                            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action.ActionTaken = $"Unable to Admit student {finder.Firstname} {finder.Lastname} because the WithdrawnDate was provided but is not a date: {finder.WithdrawnDate}";
                            action.Exception = true;
                            action.Resolved = false;
                            return;
                        }
                        WithdrawnDate = withdrawnTemp;
                    }
                    // A missing status defaults to "In Progress". This assigns to the finder
                    // object itself, so the caller sees the new value.
                    if (string.IsNullOrEmpty(finder.MatriculationStatus)) {
                        finder.MatriculationStatus = "In Progress";
                    }
                    // Every date and text column is forwarded unchanged to ReconcileAdmission,
                    // together with the possibly null student and the Commit flag.
                    ReconcileAdmission(student, finder.ExternalDbName, admitDate, finder.AdmittedTerm, finder.AdmittedProgramAbbreviation, finder.ProgramTitle, finder.MatriculationStatus, WithdrawnDate, finder.WithdrawnReason, finder.ClassOf, GraduatedDate, finder.AdmissionTranscriptNotes, out AdmittedTermID, LineItem, finder.Firstname, finder.Lastname, Commit);
            }  
            

            //Enroll Student
            if (TermID != null && !string.IsNullOrEmpty(finder.GradeAbbreviation) && !string.IsNullOrEmpty(finder.EnrollmentStatusName) && finder.EnrollmentStatusName.ToLower() == "enrolled")
            {
                // Enrollment needs a term, a grade abbreviation and a status equal to "enrolled"
                // after ToLower. For example, "Enrolled" qualifies, while "Withdrawn" or a blank
                // status skips this step.
                ReconcileEnrollment(student, finder.EnrollmentMetaData, finder.ExternalDbName, finder.GradeAbbreviation, finder.ProgramTitle, TermID.Value, finder.EnrollmentDate, finder.SchoolDistrict, finder.ClassOf, LineItem, finder.Firstname, finder.Lastname, null, Commit);
            }
        }
        /// <summary>
        /// Makes sure the matched person has an alumnus record. If records exist, any of them
        /// missing a class of get one, and a resolved action is logged. If none exist, a committed
        /// run creates one with a role, class, graduation date, linked student and metadata.
        /// Without a person, only a pending action is logged.
        /// </summary>
        public static void ReconcileAlumnus(string ClassOfTitle, string Firstname, string Lastname, string AlumnusAppRoleTitle, Guid? PersonID, string GraduatedDate, ImportLogLineItem LineItem, bool Commit, Dictionary<string,string> AlumnusMetaData = null)
        {
                //Alumnus
                if (PersonID != null)
                {
                    var existingAlumnus = Alumnus.App.GetByPersonID(PersonID.Value);
                    // A null collection and an empty one both count as "not yet an alumnus".
                    if(existingAlumnus != null && existingAlumnus.Count > 0) {
                        if(!string.IsNullOrEmpty(ClassOfTitle)) {
                            if(Commit) {
                                // The pending action is logged only when at least one record has
                                // no class of. The dry-run branch below logs the same action
                                // without writing anything.
                                var withoutClassOf = existingAlumnus.Where(x => x.ClassOfID == null).Count();
                                if (withoutClassOf > 0) {
                                    var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                    action.ActionTaken = $"Set alumni class of for {Firstname} {Lastname} to {ClassOfTitle}.";
                                    action.Resolved = false;
                                    ImportLogLineItemAction.App.Update(action);
                                }
                                // Only records whose ClassOfID is null receive the class, so an
                                // existing class is never overwritten. For example, with two
                                // records where one already has a class, only the other one is
                                // updated.
                                var classOf = ClassOf.App.GetOrCreate(ClassOfTitle);
                                if(classOf != null) {
                                    foreach(var alum in existingAlumnus)
                                    {
                                        if(alum.ClassOfID == null)
                                        {
                                            alum.ClassOfID = classOf.ClassOfID;
                                            Alumnus.App.Update(alum);
                                        }
                                    }
                                }
                            } else {
                                var withoutClassOf = existingAlumnus.Where(x => x.ClassOfID == null).Count();
                                if (withoutClassOf > 0) {
                                    var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                    action.ActionTaken = $"Set alumni class of for {Firstname} {Lastname} to {ClassOfTitle}.";
                                    action.Resolved = false;
                                    ImportLogLineItemAction.App.Update(action);
                                }
                            }
                        }
                        // This resolved action is logged after any class-of changes, whether or
                        // not a class title was supplied.
                        var actionExisting = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                        actionExisting.ActionTaken = $"{Firstname} {Lastname} is already an alumnus.";
                        actionExisting.Resolved = true;
                        ImportLogLineItemAction.App.Update(actionExisting);
                    }
                    else
                    {
                        if (Commit)
                        {
                            // The class and role are looked up or created before the record is
                            // built, and a blank role title falls back to "Alumnus" under the
                            // ALUMNUS code.
                            var classOf = ClassOf.App.GetOrCreate(ClassOfTitle);
                            if(string.IsNullOrEmpty(AlumnusAppRoleTitle))
                            {
                                AlumnusAppRoleTitle = "Alumnus";
                            }
                            var appRole = ApplicationRoleType.App.GetOrCreate("ALUMNUS", AlumnusAppRoleTitle);
                            var alumnus = Alumnus.App.New();
                            alumnus.ApplicationRoleTypeID = appRole.ApplicationRoleTypeID;
                            alumnus.PersonID = PersonID.Value;
                            alumnus.ClassOfID = classOf.ClassOfID;
                            var gradDate = DateTime.Now;
                            // A non-empty date that does not parse logs an exception action and
                            // returns before the alumnus is saved. A blank date skips parsing and
                            // leaves GraduationDate null.
                            if (!string.IsNullOrEmpty(GraduatedDate) && !ImportHelper.ConvertWithTypeCheck<DateTime>(out gradDate, GraduatedDate, LineItem, "GraduatedDate"))
                            {
                                var gradAction = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                                gradAction.ActionTaken = $"Unable to create alumnus record for {Firstname} {Lastname} because the GraduatedDate was provided but is not a date: {GraduatedDate}";
                                gradAction.Exception = true;
                                gradAction.Resolved = false;
                                ImportLogLineItemAction.App.Update(gradAction);
                                return;
                            }
                            // A parsed date is stored as text through ToProperString.
                            alumnus.GraduationDate = string.IsNullOrEmpty(GraduatedDate) ? null : gradDate.ToProperString();
                            alumnus.Active = true;

                            //get StudentID if exists
                            var possibleStudents = Student.App.GetByPersonID(PersonID.Value).PagedData;
                            // The most recently created of the person's students is linked to the
                            // alumnus. With no students, StudentID is left unset.
                            if (possibleStudents != null && possibleStudents.Count > 0) alumnus.StudentID = possibleStudents.OrderByDescending(x => x.Created).FirstOrDefault().StudentID;

                            // The alumnus is saved before its metadata so that the metadata can be
                            // tied to the new AlumnusID. A failure returns before the "Create"
                            // action is logged.
                            if (EvaluateResultAndAddActionIfNecessary(Alumnus.App.Update(alumnus), LineItem, "creating alumnus record")) return;

                            // The metadata title is the role title, not the person's name.
                            if (EvaluateResultAndAddActionIfNecessary(ReconcileMetaData(AlumnusMetaData, alumnus.AlumnusID, alumnus.GetSystemClassId(), appRole.Title, LineItem, Commit), LineItem, "reconciling alumnus meta data")) return;
                        }
                        // This unresolved action is logged in dry runs and in committed runs
                        // alike.
                        var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action.ActionTaken = $"Create alumnus record for {Firstname} {Lastname}.";
                            action.Resolved = false;
                            ImportLogLineItemAction.App.Update(action);
                    }
                }
                else
                {
                    // Without a matched person no lookup is possible, so the row is only flagged.
                    var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    action.ActionTaken = $"Try to make {Firstname} {Lastname} an alumnus.";
                    action.Resolved = false;
                    ImportLogLineItemAction.App.Update(action);
                }
        }
        /// <summary>
        /// Returns the results of any contact saves, combined starting from Success. The first
        /// stage uses the outside-ID map to find an earlier imported contact and updates the fields
        /// that differ. If there is no map entry, no contact or no difference, the second stage
        /// searches the person's contacts by field values and creates a new contact when none
        /// match.
        /// </summary>
        public static ValidationResultCollection ReconcileEmergencyContacts(string OutsideID, string OutsideSystemName, Person Person, string FirstName, string LastName, string Relationship, string Email, string CellPhoneNumber, string HomePhoneNumber, string WorkPhoneNumber, string AddressLine1, string AddressLine2, string City, string Region, string PostalCode, string CountryCode, bool CanPickup, bool IsEmergencyContact, ImportLogLineItem LineItem, bool Commit, Person.App.FindPerson Finder)
        {
            ValidationResultCollection result = ValidationResultCollection.Success;
            // A blank first name means there is no contact on this row, so it returns success
            // without logging anything.
            if (string.IsNullOrEmpty(FirstName)) return result;
            // A blank relationship defaults to "Unknown" before it is used in the search and on a
            // new contact.
            if (string.IsNullOrEmpty(Relationship))
                Relationship = "Unknown";
            Guid? ourID = null;
            if (!string.IsNullOrEmpty(OutsideID)) {
                // The map entry is looked up by outside ID, outside system name and the
                // "tw_Contact" table name.
                var map = ImportLogMap.App.Get(OutsideID, OutsideSystemName, "tw_Contact");
                if(map != null) {
                    ourID = map.OurID;
                    var contact = Contact.App.Get(map.OurID);
                    if(contact != null) {
                        var needsUpdating = false;
                        var changes = new List<string>();
                        // Each text field changes only when the import has a value that differs
                        // from the stored one. AdjustValue is applied after the comparison, and
                        // the change note records the old value and the adjusted new one. For
                        // example, stored City "Springfield" and imported "Shelbyville" add
                        // "Changed Springfield to Shelbyville".
                        if(HasValue(FirstName) && contact.FirstName != FirstName) {
                            FirstName = AdjustValue(FirstName);
                            changes.Add($"Changed {contact.FirstName} to {FirstName}");
                            contact.FirstName = FirstName;
                            needsUpdating = true;
                        }
                        if(HasValue(LastName) && contact.LastName != LastName) {
                            LastName = AdjustValue(LastName);
                            changes.Add($"Changed {contact.LastName} to {LastName}");
                            contact.LastName = LastName;
                            needsUpdating = true;
                        }
                        if(HasValue(Email) && contact.EmailAddress != Email) {
                            Email = AdjustValue(Email);
                            changes.Add($"Changed {contact.EmailAddress} to {Email}");
                            contact.EmailAddress = Email;
                            needsUpdating = true;
                        }
                        if(HasValue(CellPhoneNumber) && contact.CellPhoneNumber != CellPhoneNumber) {
                            CellPhoneNumber = AdjustValue(CellPhoneNumber);
                            changes.Add($"Changed {contact.CellPhoneNumber} to {CellPhoneNumber}");
                            contact.CellPhoneNumber = CellPhoneNumber;
                            needsUpdating = true;
                        }
                        if(HasValue(WorkPhoneNumber) && contact.WorkPhoneNumber != WorkPhoneNumber) {
                            WorkPhoneNumber = AdjustValue(WorkPhoneNumber);
                            changes.Add($"Changed {contact.WorkPhoneNumber} to {WorkPhoneNumber}");
                            contact.WorkPhoneNumber = WorkPhoneNumber;
                            needsUpdating = true;
                        }
                        if(HasValue(HomePhoneNumber) && contact.HomePhoneNumber != HomePhoneNumber) {
                            HomePhoneNumber = AdjustValue(HomePhoneNumber);
                            changes.Add($"Changed {contact.HomePhoneNumber} to {HomePhoneNumber}");
                            contact.HomePhoneNumber = HomePhoneNumber;
                            needsUpdating = true;
                        }
                        if(HasValue(AddressLine1) && contact.AddressLine1 != AddressLine1) {
                            AddressLine1 = AdjustValue(AddressLine1);
                            changes.Add($"Changed {contact.AddressLine1} to {AddressLine1}");
                            contact.AddressLine1 = AddressLine1;
                            needsUpdating = true;
                        }
                        if(HasValue(AddressLine2) && contact.AddressLine2 != AddressLine2) {
                            AddressLine2 = AdjustValue(AddressLine2);
                            changes.Add($"Changed {contact.AddressLine2} to {AddressLine2}");
                            contact.AddressLine2 = AddressLine2;
                            needsUpdating = true;
                        }
                        if(HasValue(City) && contact.City != City) {
                            City = AdjustValue(City);
                            changes.Add($"Changed {contact.City} to {City}");
                            contact.City = City;
                            needsUpdating = true;
                        }
                        if(HasValue(Region) && contact.Region != Region) {
                            Region = AdjustValue(Region);
                            changes.Add($"Changed {contact.Region} to {Region}");
                            contact.Region = Region;
                            needsUpdating = true;
                        }
                        if(HasValue(PostalCode) && contact.PostalCode != PostalCode) {
                            PostalCode = AdjustValue(PostalCode);
                            changes.Add($"Changed {contact.PostalCode} to {PostalCode}");
                            contact.PostalCode = PostalCode;
                            needsUpdating = true;
                        }
                        if(HasValue(CountryCode) && contact.CountryCode != CountryCode) {
                            CountryCode = AdjustValue(CountryCode);
                            changes.Add($"Changed {contact.CountryCode} to {CountryCode}");
                            contact.CountryCode = CountryCode;
                            needsUpdating = true;
                        }
                        // The two flags are compared without a HasValue check, so an imported
                        // false clears a stored true.
                        if(contact.CanPickup != CanPickup) {
                            changes.Add($"Changed CanPickup value from {contact.CanPickup} to {CanPickup}");
                            contact.CanPickup = CanPickup;
                            needsUpdating = true;
                        }
                        if(contact.IsEmergency != IsEmergencyContact) {
                            changes.Add($"Changed IsEmergencyContact value from {contact.IsEmergency} to {IsEmergencyContact}");
                            contact.IsEmergency = IsEmergencyContact;
                            needsUpdating = true;
                        }
                        // With changes, the contact is saved only when committing, its result is
                        // added to the return value, and the method returns without running the
                        // search. Without changes, control falls through to the search, which can
                        // then report the contact as already attached.
                        if(needsUpdating) {
                            if(Commit) result += Contact.App.Update(contact);
                            var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                            action.ActionTaken = $"Found an Emergency Contact that required changes: {string.Join(", ", changes)}";
                            action.Resolved = false;
                            ImportLogLineItemAction.App.Update(action);
                            return result;
                        }
                    }
                }
            }
            // The search uses the imported values before AdjustValue, with two argument positions
            // passed as null. When there is no person, contacts is null and the row is treated as
            // not found.
            var contacts = Person == null ? null : Contact.App.Find(Person.PersonID, FirstName, LastName, Relationship, Email, CellPhoneNumber, HomePhoneNumber, WorkPhoneNumber, AddressLine1, null, City, Region, PostalCode, null);
            if (contacts == null || contacts.Count == 0)
            {
                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    action.ActionTaken = $"Attach emergency contact {FirstName} {LastName} to {Finder.Firstname} {Finder.Lastname}.";
                    action.Resolved = false;
                    ImportLogLineItemAction.App.Update(action);

                // A contact is created only when committing and a person exists; otherwise only
                // the pending "Attach" action remains.
                if (Commit && Person != null)
                {
                    //Add contact to student
                    var contact = Contact.App.New();
                    contact.ParentID = Person.PersonID;
                    // The contact's parent is identified by the PersonID together with Person's
                    // system class ID.
                    contact.ParentSystemClassID = new Person().GetSystemClassId();
                    contact.FirstName = AdjustValue(FirstName);
                    contact.LastName = AdjustValue(LastName);
                    contact.EmailAddress = AdjustValue(Email);
                    contact.WorkPhoneNumber = AdjustValue(WorkPhoneNumber);
                    contact.CellPhoneNumber = AdjustValue(CellPhoneNumber);
                    contact.HomePhoneNumber = AdjustValue(HomePhoneNumber);
                    contact.AddressLine1 = AdjustValue(AddressLine1);
                    contact.AddressLine2 = AdjustValue(AddressLine2);
                    contact.City = AdjustValue(City);
                    contact.Region = AdjustValue(Region);
                    contact.PostalCode = AdjustValue(PostalCode);
                    contact.CountryCode = AdjustValue(CountryCode);
                    contact.IsEmergency = IsEmergencyContact;
                    contact.CanPickup = CanPickup;
                    contact.RelationType = AdjustValue(Relationship);
                    // The save result is added to the return value before the success check below.
                    result += Contact.App.Update(contact);
                    if (result.WasSuccessful && !string.IsNullOrEmpty(OutsideID))
                    {
                        // The outside-ID mapping is recorded only after a successful save with a
                        // non-empty OutsideID, which lets the next import take the map stage for
                        // this contact.
                        ImportLogMap.App.Force(OutsideID, OutsideSystemName, "tw_Contact", contact.ContactID);
                    }
                }
            }
            else
            {
                // An existing match is logged as resolved, and no fields are compared or updated
                // in this stage.
                var action = ImportLogLineItemAction.App.NewWithImportLogLineItemID(LineItem.ImportLogLineItemID);
                    action.ActionTaken = $"Found emergency contact {FirstName} {LastName} already tied to {Finder.Firstname} {Finder.Lastname}.";
                    action.Resolved = true;
                    ImportLogLineItemAction.App.Update(action);
            }
            // Still Success here unless a combined save result added failures.
            return result;
        }
    }
}
