/*
 * Creates and queries student records and their linked people, contacts, addresses and admissions.
 * UpdateQuickShape takes a quick-add shape and, inside one read-committed transaction, saves the
 * student's person, the student row, email, phones, an address or up to two guardians, and
 * optionally an admission. CreateNewForPerson turns an existing person into a student and can
 * admit and enroll them. Combine merges the student records of two people. The remaining methods
 * are lookups built on search_query or GetByPersonID. Each write path only calls trans.Complete
 * when the accumulated ValidationResultCollection is still successful, so any failure or early
 * return rolls back every save made inside the scope.
 */
namespace Galsanex.Platform.Application
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galsanex.Common.Lib;
    using Data = global::Galsanex.Platform.Application.Data;
    using System.Data.Linq;
    using Galsanex.Common.Lib.Security;
    using Galsanex.Common.Lib.Data;
    using System.Data.Linq.SqlClient;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Platform.Application.ClientSettings;
    using Galsanex.Common.Lib.Validation;
    using AuthorizeNet;
    using System.Transactions;

    using Model = Data.tw_Student;

	public partial class Student : GalsanexPlatformObject<Student, Model>, IFilterable, ITitleExpression<Model>
	{
		public partial class App : GalsanexCrudApplicationLogic<Student, Model, Student.Full, Guid, App>
		{
			/// <summary>
			/// Looks up the ClientTypeMap for MapUniqueCode and uses its ValueID as the relative
			/// type to match in tw_PersonJoins, returning the related person as a Person.Full.
			/// </summary>
			static Person.Full GetRelationTypeFromMap(Guid PersonID, String MapUniqueCode)
			{
				// The anonymous object holds the person ID that the query below compares against.
				var pr = new { PersonID = PersonID };
				var ctm = ClientTypeMap.App.GetByUniqueCodeUnforgiving(MapUniqueCode);
				// The mapped ValueID is the RelativeTypeID that a PersonJoin must carry to count
				// as this relation.
				var guid = ctm.ValueID;
				using (var ctx = NewDataContext)
				{
					// Returns the person on the other side of the first PersonJoin of the mapped relation type
					// whose PersonID is the given one, or null when that person has no such joins.
					var res = Person.App.search_query(ctx, null).Where(p => p.PersonID == ctx.tw_PersonJoins.Where(pj2 => pj2.PersonID == pr.PersonID && pj2.RelativeTypeID == guid).Select(pj2 => pj2.OtherPersonID).FirstOrDefault()).FirstOrDefault();
					return res;
				}
			}

            /// <summary>
            /// Returns the student record with the latest Created value among all records for the
            /// person, or null when the person has none.
            /// </summary>
            public static Full GetMostRecentForPerson(Guid PersonID)
            {
                var res = GetByPersonID(PersonID, null);
                if (res != null && res.Count > 0)
                {
                    // For example, with two records for one person, the one created later sorts
                    // first and is returned.
                    var mostRecent = res.OrderByDescending(x => x.Created).FirstOrDefault();
                    return mostRecent;
                }
                return null;
            }

            #region Overridden NearestKeyResult Methods

            /// <summary>
            /// Counts the rows that search_query yields under the optional modifier. With a null
            /// modifier the unmodified query is counted.
            /// </summary>
            public static Int32 GetCount(QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var res = search_query(ctx, modifier).Count();
                    return res;
                }
            }

            /// <summary>
            /// Throws on a null shape and returns failures without saving when the first or last
            /// name is empty. Otherwise it saves everything inside one transaction, adding each
            /// save's result into v, so later steps run only while v is still successful.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection UpdateQuickShape(StudentQuickAddShape shape)
            {
                if (shape == null) throw new Exception("A null shape was passed to Student.App.UpdateQuickShape!");

                Galsanex.Common.Lib.Validation.ValidationResultCollection v = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                Student retvalue = null;

                // Both name checks run before returning, so a shape missing both names reports two
                // results.
                if (String.IsNullOrEmpty(shape.StudentFirstName)) v.AddResult($"StudentFirstName", "Student's First Name cannot be empty.");
                if (String.IsNullOrEmpty(shape.StudentLastName)) v.AddResult($"StudentLastName", "Student's Last Name cannot be empty.");
                if (!v.WasSuccessful) return v;

                //Used in saving below
                var guardianHouseholdShape = (shape.RelatedPersons != null && shape.RelatedPersons.Count > 0) ? shape.RelatedPersons[0] : null;
                // Only the first two RelatedPersons are used: index 0 is the primary guardian,
                // index 1 the other guardian, and any further entries are ignored.
                var otherGuardianHouseholdShape = (shape.RelatedPersons != null && shape.RelatedPersons.Count > 1) ? shape.RelatedPersons[1] : null;

                // Returning from inside this using block without calling trans.Complete rolls back
                // every save already made in the scope.
                using (TransactionScope trans = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    Person studentPerson = Person.App.New();
                    studentPerson.Firstname = shape.StudentFirstName;
                    studentPerson.MiddleName = shape.StudentMiddleName ?? "";
                    studentPerson.Lastname = shape.StudentLastName ?? "";
                    studentPerson.Gender = shape.StudentGender ?? "";
                    // The date of birth is stored as the string that ToProperString produces.
                    studentPerson.DateOfBirth = shape.StudentDateOfBirth.ToProperString();

                    Guid? AdmissionAddressID = null;
                    Guid? AdmissionPersonID = null;
                    Person AdmissionPerson = null;

                    Guid? AdmissionOtherAddressID = null;
                    Guid? AdmissionOtherPersonID = null;
                    Person AdmissionOtherPerson = null;

                    // When Person.App.Update reports a similar existing person through
                    // FoundSimilar, that person is loaded and used instead, and v is left
                    // unchanged.
                    try { v += Person.App.Update(studentPerson); }
                    catch (FoundSimilar found) { var pID = found.SimilarObject.GetValue<Guid>("PersonID"); studentPerson = Person.App.Get(pID); }

                    if (v.WasSuccessful)
                    {
                        // NewWithAppRole creates the student row. A non-empty StudentID from the
                        // shape overrides the generated key, so the caller can choose the ID.
                        retvalue = NewWithAppRole();
                        if (shape.StudentID != Guid.Empty) retvalue.StudentID = shape.StudentID;
                        retvalue.PersonID = studentPerson.PersonID;
                        retvalue.StudentIdentification = shape.StudentIdentification ?? "";
                        retvalue.GovernmentIdentification = shape.GovernmentIdentification;

                        v += Student.App.Update(retvalue);
                        // This return rolls back the person saved above, because the transaction
                        // is never completed.
                        if (!v.WasSuccessful) return v;

                        //Save Information
                        PhoneNumberType cellType = PhoneNumberType.App.GetOrCreateByTitle("Cell");
                        PhoneNumberType homeType = PhoneNumberType.App.GetOrCreateByTitle("Home");
                        PhoneNumberType workType = PhoneNumberType.App.GetOrCreateByTitle("Work");

                        if (!String.IsNullOrEmpty(shape.StudentEmailAddress))
                        {
                            // The email is attached to the student's person through ParentID and
                            // ParentSystemClassID, not to the student row.
                            var email = EmailAddress.App.New();
                            email.ParentID = studentPerson.PersonID;
                            email.ParentSystemClassID = studentPerson.GetSystemClassId();
                            email.Email = shape.StudentEmailAddress;
                            v += EmailAddress.App.Update(email);
                        }
                        if (v.WasSuccessful)
                        {
                            if (!String.IsNullOrEmpty(shape.StudentCellPhone))
                            {
                                var p = PhoneNumber.App.New();
                                p.Number = shape.StudentCellPhone;
                                // A duplicate number raises FoundSimilar, and the existing
                                // PhoneNumber is reused, so one number can be shared by several
                                // people through separate joins.
                                try { v += PhoneNumber.App.Update(p); }
                                catch (FoundSimilar found) { var ppID = found.SimilarObject.GetValue<Guid>("PhoneNumberID"); p = PhoneNumber.App.Get(ppID); }

                                if (v.WasSuccessful)
                                {
                                    // The join links the number to the student's person and marks
                                    // it as a cell number with cellType.
                                    var pj = PhoneNumberJoin.App.New();
                                    pj.PhoneNumberID = p.PhoneNumberID;
                                    pj.ParentID = studentPerson.PersonID;
                                    pj.ParentSystemClassID = studentPerson.GetSystemClassId();
                                    pj.PhoneNumberTypeID = cellType.PhoneNumberTypeID;
                                    v += PhoneNumberJoin.App.Update(pj);
                                }
                            }
                            //Student Home Phone
                            if (!String.IsNullOrEmpty(shape.StudentHomePhone))
                            {
                                // This repeats the cell phone steps for the home number, joining
                                // it with homeType.
                                var p = PhoneNumber.App.New();
                                p.Number = shape.StudentHomePhone;
                                try { v += PhoneNumber.App.Update(p); }
                                catch (FoundSimilar found) { var ppID = found.SimilarObject.GetValue<Guid>("PhoneNumberID"); p = PhoneNumber.App.Get(ppID); }

                                if (v.WasSuccessful)
                                {
                                    var pj = PhoneNumberJoin.App.New();
                                    pj.PhoneNumberID = p.PhoneNumberID;
                                    pj.ParentID = studentPerson.PersonID;
                                    pj.ParentSystemClassID = studentPerson.GetSystemClassId();
                                    pj.PhoneNumberTypeID = homeType.PhoneNumberTypeID;
                                    v += PhoneNumberJoin.App.Update(pj);
                                }
                            }

                            //If this person is a self applicant
                            if (shape.SelfApplicant && !String.IsNullOrEmpty(shape.StudentAddress1))
                            {
                                // The student's own address is saved only for self applicants who
                                // supplied Address1. Guardians are skipped for them, because the
                                // next block requires SelfApplicant to be false.
                                Address address = null;
                                //Student Address Sets
                                if (!String.IsNullOrEmpty(shape.StudentAddress1))
                                {
                                    address = Address.App.New();
                                    address.Address1 = shape.StudentAddress1;
                                    address.Address2 = shape.StudentAddress2;
                                    address.City = shape.StudentCity;
                                    address.Region = shape.StudentRegion;
                                    address.PostalCode = shape.StudentPostalCode;
                                    address.CountryCode = shape.StudentCountryCode;
                                    address.SalutationFirstname = shape.StudentFirstName;
                                    address.SalutationLastname = shape.StudentLastName;

                                    // As with phones, an address reported as similar is replaced
                                    // by the existing Address before joining.
                                    try { v += Address.App.Update(address); }
                                    catch (FoundSimilar found) { var aID = found.SimilarObject.GetValue<Guid>("AddressID"); address = Address.App.Get(aID); }

                                    if (v.WasSuccessful && address != null)
                                    {
                                        var aj = AddressJoin.App.New();
                                        aj.AddressID = address.AddressID;
                                        aj.ParentID = studentPerson.PersonID;
                                        aj.ParentSystemClassID = studentPerson.GetSystemClassId();
                                        v += AddressJoin.App.Update(aj);
                                    }
                                }
                            }


                            // UpdateQuickShape Add GuardianPerson
                            if (v.WasSuccessful && !shape.SelfApplicant)
                            {
                                if (guardianHouseholdShape != null)
                                {
                                    // SaveNewStudentGuardian reports the guardian's person and
                                    // address IDs through its out parameters. Either can come back
                                    // null, which skips the matching join below.
                                    v += guardianHouseholdShape.SaveNewStudentGuardian(studentPerson.PersonID, false, out AdmissionPersonID, out AdmissionAddressID);
                                    if (!v.WasSuccessful) return v;
                                    if (AdmissionPersonID != null)
                                    {
                                        AdmissionPerson = Person.App.Get(AdmissionPersonID.Value);
                                        if (v.WasSuccessful && AdmissionAddressID != null)
                                        {
                                            var aj = AddressJoin.App.New();
                                            aj.AddressID = AdmissionAddressID.Value;
                                            aj.ParentID = studentPerson.PersonID;
                                            // Default is set on this join so the guardian's
                                            // address becomes the student's default address.
                                            aj.ParentSystemClassID = AdmissionPerson.GetSystemClassId();
                                            aj.Default = true;
                                            v += AddressJoin.App.Update(aj);
                                        }
                                        if (v.WasSuccessful)
                                        {
                                            // The join points from the guardian (PersonID) to the
                                            // student (OtherPersonID) using the relative type
                                            // chosen in the shape.
                                            var pj = PersonJoin.App.New();
                                            pj.PersonID = AdmissionPersonID.Value;
                                            pj.RelativeTypeID = guardianHouseholdShape.QuickRelativeTypeID;
                                            pj.OtherPersonID = studentPerson.PersonID;
                                            // we always make them a guardian and emergency contact
                                            pj.IsGuardian = true;
                                            pj.IsEmergency = true;
                                            v += PersonJoin.App.Update(pj);
                                        }
                                    }
                                }

                                if (otherGuardianHouseholdShape != null)
                                {
                                    //Copy Primary Guardian Address if set
                                    if (otherGuardianHouseholdShape.UsePrimary)
                                    {
                                        // With UsePrimary, the second guardian reuses the first
                                        // guardian's address as an existing address. If no first
                                        // guardian address was saved, AdmissionAddressID is still
                                        // null here.
                                        otherGuardianHouseholdShape.AddressChoice = "Existing";
                                        otherGuardianHouseholdShape.ExistingAddressID = AdmissionAddressID;
                                    }

                                    // A failed save of the second guardian returns and rolls back
                                    // the student and the first guardian too.
                                    v += otherGuardianHouseholdShape.SaveNewStudentGuardian(studentPerson.PersonID, false, out AdmissionOtherPersonID, out AdmissionOtherAddressID);
                                    if (!v.WasSuccessful) return v;
                                    if (AdmissionOtherPersonID != null)
                                    {
                                        AdmissionOtherPerson = Person.App.Get(AdmissionOtherPersonID.Value);

                                        if (v.WasSuccessful && AdmissionOtherAddressID != null)
                                        {
                                            var aj = AddressJoin.App.New();
                                            aj.AddressID = AdmissionOtherAddressID.Value;
                                            aj.ParentID = studentPerson.PersonID;
                                            aj.ParentSystemClassID = AdmissionOtherPerson.GetSystemClassId();
                                            aj.Default = true;
                                            v += AddressJoin.App.Update(aj);
                                        }
                                        if (v.WasSuccessful)
                                        {
                                            var pj = PersonJoin.App.New();
                                            pj.PersonID = AdmissionOtherPersonID.Value;
                                            pj.RelativeTypeID = otherGuardianHouseholdShape.QuickRelativeTypeID;
                                            pj.OtherPersonID = studentPerson.PersonID;
                                            // we always make them a guardian and emergency contact
                                            pj.IsGuardian = true;
                                            pj.IsEmergency = true;
                                            v += PersonJoin.App.Update(pj);
                                        }
                                    }
                                }
                            }
                        }


                        // Salutations are recalculated after the guardians are joined, so they
                        // reflect every person now linked to the address.
                        if (v.WasSuccessful && AdmissionAddressID != null)
                        {
                            Address.App.RecalcSalutations(AdmissionAddressID.Value);
                        }
                        // The inequality check avoids a second recalculation when both guardians
                        // share one address. For example, when UsePrimary copies address A, A is
                        // recalculated only once.
                        if (v.WasSuccessful && AdmissionOtherAddressID != null && AdmissionOtherAddressID != AdmissionAddressID)
                        {
                            Address.App.RecalcSalutations(AdmissionOtherAddressID.Value);
                        }

                        if (v.WasSuccessful)
                        {
                            //Save Admission Information
                            if (shape.DoAdmission && retvalue != null)
                            {
                                // A fresh job ID is generated for each admission request passed to
                                // UpdateNewForUI.
                                Guid studentAdmissionJobID = Guid.NewGuid();
                                // The parameter dictionary starts from the shape's values.
                                // StudentID, TermID and ProgramID are then set explicitly, with
                                // StudentID taken from the saved student row.
                                ParameterDictionary admissionParams = new ParameterDictionary(shape);
                                (admissionParams)["StudentID"] = retvalue.StudentID; // - needed because we don't have ID in code.
                                (admissionParams)["TermID"] = shape.AdmittedTermID;
                                (admissionParams)["ProgramID"] = shape.AdmittedProgramID;

                                v += Admission.App.UpdateNewForUI(studentAdmissionJobID, admissionParams);
                            }
                        }
                    }
                    //Done Saving they student       
                    if (v.WasSuccessful) trans.Complete();
                }
                return v;
            }

            /// <summary>
            /// Refuses with a PersonID result when the person already has any student record.
            /// Otherwise it creates the student in a transaction and, only when ProgramID is given,
            /// also adds an admission, an admission log entry and possibly an enrollment. Without
            /// ProgramID, TermID, ClassOfID and AdmittedDate are not used.
            /// </summary>
            public static ValidationResultCollection CreateNewForPerson(Guid PersonID, String StudentIdentification, Guid ApplicationRoleTypeID, Guid? TermID, Guid? ProgramID, Guid? ClassOfID, String AdmittedDate)
            {
                ValidationResultCollection v = ValidationResultCollection.Success;
                var existingStudent = GetByPersonID(PersonID, null);
                if (existingStudent != null && existingStudent.Count > 0)
                {
                    v.AddResult("PersonID", "This person is already a student!");
                    return v;

                }
                using (TransactionScope trans = TransactionHelper.NewReadCommitted())
                {
                    Student student = Student.App.NewWithPersonID(PersonID);
                    student.ApplicationRoleTypeID = ApplicationRoleTypeID;
                    student.StudentIdentification = StudentIdentification;
                    v += Student.App.Update(student);

                    if (v.WasSuccessful)
                    {
                        if (ProgramID.HasValue)
                        {
                            // A null AdmittedDate defaults to the current UTC time converted to
                            // the client time zone, and the same date is reused for the log and
                            // the enrollment.
                            AdmittedDate = AdmittedDate ?? ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString();
                            var admission = Admission.App.New();
                            admission.StudentID = student.StudentID;
                            admission.AdmittedDate = AdmittedDate;
                            admission.AdmittedProgramID = ProgramID;
                            admission.AdmittedTermID = TermID;
                            // A missing ClassOfID is stored as Guid.Empty.
                            admission.ClassOfID = ClassOfID ?? Guid.Empty;
                            v += Admission.App.Update(admission);
                            if (v.WasSuccessful)
                            {
                                // The log entry is written only after the admission has saved,
                                // because it needs the new AdmissionID.
                                v += AdmissionLog.App.InsertForNewAdmission(admission.AdmissionID, admission.AdmittedDate, false, null);
                            }
                            if (v.WasSuccessful && TermID.HasValue)
                            {
                                // Enrollment needs the TermJoinProgram row for this term and
                                // program pair. When no row exists, the method throws, and the
                                // uncompleted transaction discards the student and admission saved
                                // above.
                                var termjoingprogram = TermJoinProgram.App.Get(TermID.Value, ProgramID.Value);
                                if (termjoingprogram != null)
                                {
                                    Enrollment enrollment = Enrollment.App.New();
                                    enrollment.AdmissionID = admission.AdmissionID;
                                    enrollment.TermJoinProgramID = termjoingprogram.TermJoinProgramID;
                                    enrollment.EnrollmentDate = AdmittedDate;
                                    v += Enrollment.App.Update(enrollment);
                                }
                                else throw new Exception("The Admitted Program does not belong to the Term so I cannot Enroll this student!");
                            }
                        }

                        if (v.WasSuccessful)
                        {
                            trans.Complete();
                        }
                    }

                }
                return v;
            }

            #region Combine

            /// <summary>
            /// Moves the student identity from SourcePersonID to TargetPersonID, using the first
            /// student record of each person.
            /// </summary>
            public static ValidationResultCollection Combine(Guid SourcePersonID, Guid TargetPersonID)
            {
                ValidationResultCollection v = ValidationResultCollection.Success;

                using (TransactionScope trans = TransactionHelper.NewReadCommitted())
                {
                    var targetstudent = Student.App.GetByPersonID(TargetPersonID, null).PagedData.FirstOrDefault();
                    var sourcestudent = Student.App.GetByPersonID(SourcePersonID, null).PagedData.FirstOrDefault();

                    // With neither person a student, there is nothing to merge, and success is
                    // returned.
                    if (targetstudent == null && sourcestudent == null)
                    {
                        trans.Complete();
                        return v;
                    }
                    else if (targetstudent == null && sourcestudent != null)
                    {
                        //Primary Key Change Case
                        sourcestudent.PersonID = TargetPersonID;
                        // With only the source a student, the source student row is simply
                        // repointed at the target person.
                        v += App.Update(sourcestudent);
                        if (v.WasSuccessful) trans.Complete();
                        return v;
                    }
                    else if (targetstudent != null && sourcestudent != null)
                    {
                        using (var ctx = Student.NewDataContext)
                        {
                            // With both people students, references to the source StudentID are
                            // replaced by the target StudentID through FindGuid.ReplaceGuid, which
                            // is given tw_Student as its table list. When only the target is a
                            // student, nothing changes and the transaction completes below.
                            FindGuid.ReplaceGuid(sourcestudent.StudentID, targetstudent.StudentID, ctx, new List<String> { "tw_Student" });
                        }
                    }
                    if (v.WasSuccessful) trans.Complete();
                }
                return v;
            }
            #endregion

            /// <summary>
            /// Returns the first student whose StudentIdentification equals the argument exactly,
            /// or null when none matches.
            /// </summary>
            public static Full GetByStudentification(String StudentIdentification)
            {
                using (var ctx = NewDataContext)
                {
                    IQueryable<Student.Full> res = search_query(ctx, null)
                        .Where(x => x.StudentIdentification == StudentIdentification);
                    return res.FirstOrDefault();
                }
            }
            #endregion Overridden NearestKeyResult Methods
        }
	}
}
