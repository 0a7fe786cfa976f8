/*
 * Builds person records for display and answers narrower person queries. GetFull loads a person
 * with contact details, tags, relatives, guardianships, employment, health, student, metadata and
 * picture data. It then prunes and retitles that data according to whether the view is public, the
 * viewer's roles, the viewed person's roles and client settings. The other methods are lookups:
 * name and birth-date matches, a three-letter name check, countries in use, ID-filtered searches
 * and counts, mailing lists limited to addresses that receive mail, and the extended care rows for
 * the logged-in person and their relatives. Each query method opens its own data context in a
 * using block.
 */
namespace Galsanex.Platform.Application
{
    using Data;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Linq;
    using System.Linq;
    using System.Web;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application.Objects;

    public partial class Person : GalsanexPlatformObject<Person, Data.tw_Person>, IEmailable, ITaskable, IFilterQualifier, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, IFilterable, ITitleExpression<tw_Person>
    {

        public partial class App : GalsanexCrudApplicationLogic<Person, Data.tw_Person, Person.Full, System.Guid, Person.App>
        {

            #region Custom

            ///<summary>Get a full version of Person information including related information</summary>
            /// <param name="PersonID" >Identification Number</param>
            /// <param name="IsPublic" >Whether to access the object for external display</param>
            public static Person.Full GetFull(System.Guid PersonID, bool IsPublic)
            {
                // The base record decides everything that follows: when it is null, no related
                // data is loaded and null is returned.
                var person = Person.App.GetFull(PersonID);
                if (person != null)
                {
                    // Each collection is materialized with ToList so the filters further down can
                    // replace it with a narrowed copy. Only active tags are kept, whatever the
                    // view.
                    person.Addresses = AddressJoin.App.SearchComposites(person.PersonID).ToList();
                    person.PhoneNumbers = PhoneNumberJoin.App.SearchComposites(person.PersonID).ToList();
                    person.EmailAddresses = EmailAddress.App.GetByParentID(person.PersonID).ToList();
                    person.Tags = TagJoin.App.SearchComposites(person.PersonID).Where(x => x.Active).ToList();
                    // Joins are fetched from both sides, so the current person may appear as
                    // either PersonID or OtherPersonID in each one.
                    person.RelatedPeople = PersonJoin.App.GetListBothSides(PersonID, true, IsPublic).ToList();
                    person.Guardianship = Guardian.App.GetAllFullForPerson(PersonID, null, IsPublic, true).ToList();


                    // Only the current page of the employee result is kept. It is reduced to
                    // active records further down when not null.
                    person.Employees = Employee.App.GetByPersonID(PersonID).PagedData;
                    // Health information is loaded only for the non-public view. It is set to null
                    // explicitly so a public caller never gets whatever the base record carried.
                    if (!IsPublic)
                    {
                        person.HealthInfos = HealthInfo.App.GetByPersonID(PersonID).PagedData;
                    }
                    else
                    {
                        person.HealthInfos = null;
                    }
					
					
                    if (person.Employees != null)
						person.Employees = person.Employees.Where(x => x.Active).ToList();

                    //relationship between guardian and current person
                    var is_guardian = false;
					
                    //get related people, except for people who are also guardians
                    List<PersonJoin.Full> related_people = new List<PersonJoin.Full>();

					// Without relatives, HasDeceasedRelative is left as the base record set it,
					// and the guardianship titles below are not rewritten.
					if (person.RelatedPeople != null)
					{
                        if (person.RelatedPeople.Where(x => x.PersonDeceased).Count() > 0)
                            person.HasDeceasedRelative = true;
                        if (person.Guardianship != null)
                        {
                            foreach (var relate in person.RelatedPeople)
                            {
                                // A join is dropped when either of its people appears in a
                                // guardianship row in any role other than the current person.
                                // Example: the current person P is guardian of S, and P and S are
                                // joined. The first count is 0, because that row's PersonID is P.
                                // The second count is 1, because its ward S is the join's other
                                // side. The pair therefore shows only under Guardianship.
                                int match = person.Guardianship.Where(x => (x.PersonID == relate.PersonID || x.PersonID == relate.OtherPersonID) && x.PersonID != PersonID).Count();
                                match += person.Guardianship.Where(x => (x.GuardianOfPersonID == relate.PersonID || x.GuardianOfPersonID == relate.OtherPersonID) && x.GuardianOfPersonID != PersonID).Count();
                                if (match == 0)
                                    related_people.Add(relate);
                            }
                            foreach (var guardian in person.Guardianship)
                            {
                                string volunteerYearDate = ClientSettings.VolunteerYearStart.GetValue();
                                // A row whose guardian is the current person marks them as a
                                // guardian, which later hides their own birth date in public
                                // views. Every other row has its DateOfBirth cleared.
                                if (guardian.PersonID == PersonID)
                                {
                                    is_guardian = true;
                                }
                                else
                                {
                                    guardian.DateOfBirth = null;
                                }

                                // This looks for a join between the row's two people in either
                                // direction, so the relative type can label the row.
                                var relative = person.RelatedPeople.Where(x => (x.PersonID == guardian.PersonID && x.OtherPersonID == guardian.GuardianOfPersonID)
                                    || (x.OtherPersonID == guardian.PersonID && x.PersonID == guardian.GuardianOfPersonID)).FirstOrDefault();

                                if(relative != null)
                                {
                                    // Example: PersonTitle "Ann Lee" and relative type "Aunt"
                                    // become "Ann Lee (Aunt)". Without a join, the title gets a
                                    // "Ward of" prefix when the current person is the row's ward,
                                    // and a "Guardian of" prefix otherwise.
                                    guardian.PersonTitle = string.Format("{0} ({1})", guardian.PersonTitle, relative.RelativeTypeTitle );
                                }
                                else
                                {
                                    if (PersonID == guardian.GuardianOfPersonID)
                                        guardian.PersonTitle = string.Format("Ward of {0}", guardian.PersonTitle);
                                    else
                                        guardian.PersonTitle = string.Format("Guardian of {0}", guardian.PersonTitle);

                                }
                            }
                        }
						
					}
                    //assign new related people to person
                    person.RelatedPeople = related_people;


                    //relationship check for public view prameter choices
                    var userroles = ApplicationRoleType.App.GetCurrentUserRoles() ?? new List<string>();

                    // These flags describe the signed-in viewer, not the person being shown. A
                    // viewer can hold both kinds of role.
                    var show_to_employees = (userroles.Contains("TEACHER") || userroles.Contains("ADVISOR") || userroles.Contains("EMPLOYEE"));
                    var show_to_guardians = userroles.Contains("GUARDIAN") || userroles.Contains("STUDENT");
                    var is_in_portal_as_guardian = userroles.Contains("GUARDIAN");

                    // All client settings are read once, up front, so the later branches only test
                    // local booleans.
                    bool portalShowDOBtoGuardiansandStudents = ClientSettings.PortalShowDOBToGuardiansAndStudents.GetValue();
                    bool portalShowDOBtoTeachers = ClientSettings.PortalShowDOBToTeachers.GetValue();
                    bool portalShowTeacherInfoToGuardians = ClientSettings.PortalShowTeacherInfoToGuardians.GetValue();
                    bool hide_adress_salutations = ClientSettings.HideAddressSalutationsInPortalDirectory.GetValue();

                    var hide_dob = true;
                    // In a public view, a person who is anyone's guardian never shows their own
                    // birth date, whatever the settings below allow.
                    if (is_guardian && IsPublic)
                        person.DateOfBirth = null;

                    bool showTeacherInfoToStudents = ClientSettings.PortalShowTeacherInfoToStudents.GetValue();

                    // Everything in this block applies only to the public view. The admin view
                    // keeps unpublished contact details, inactive guardianships and non-public
                    // tags.
                    if (IsPublic)
					{
                        // These four settings split visibility by audience: the first pair for
                        // guardian and student viewers, the second pair for teacher-type viewers.
                        var gg_allow = ClientSettings.PortalShowGuardiansToGuardiansAndStudents.GetValue();
                        var cc_allow = ClientSettings.PortalShowRelativesToGuardiansAndStudents.GetValue();

                        var ggt_allow = ClientSettings.PortalShowGuardiansToTeachers.GetValue();
                        var cct_allow = ClientSettings.PortalShowRelativesToTeachers.GetValue();

						//assign allowed
						if (person.Addresses != null)
							person.Addresses = person.Addresses.Where(x => !x.DoNotPublish).ToList();
						// Each contact list is narrowed to entries not marked DoNotPublish. A null
						// list stays null.
						if (person.PhoneNumbers != null)
							person.PhoneNumbers = person.PhoneNumbers.Where(x => !x.DoNotPublish).ToList();
						if (person.EmailAddresses != null)
							person.EmailAddresses = person.EmailAddresses.Where(x => !x.DoNotPublish).ToList();


                        // Inactive guardianship rows are dropped here, before the visibility
                        // switch below may remove the whole list.
                        if (person.Guardianship != null)
                            person.Guardianship = person.Guardianship.Where(x => x.Active).ToList();
						
						// Only tags flagged IsPublic survive a public view.
						if (person.Tags != null)
							person.Tags = person.Tags.Where(x => x.IsPublic).ToList();


                        // Roles of the viewed person decide whether their contact details count as
                        // teacher information.
                        var person_roles = ApplicationRoleType.App.GetUserRolesForPerson(PersonID) ?? new List<string>();

                        // Only the TEACHER role counts here, unlike the viewer check above, which
                        // also accepts ADVISOR and EMPLOYEE.
                        var is_employee = person_roles.Where(x => x == "TEACHER").Count() > 0;
                        var is_guarding = person_roles.Where(x => x == "GUARDIAN").Count() > 0;


                        // A teacher who is not also a guardian loses addresses and phone numbers
                        // when the setting is off. The lists become empty rather than null, and
                        // email addresses are untouched. This applies to every public viewer, not
                        // only guardians.
                        if (!portalShowTeacherInfoToGuardians && is_employee && !is_guarding)
                        {
							person.Addresses = new List<AddressJoin.Composite>();
                            person.PhoneNumbers = new List<PhoneNumberJoin.Composite>();
						}

                        // Both flags start false, so a viewer with none of the listed roles sees
                        // neither guardians nor relatives.
                        var showGuardians = false;
                        var showRelatives = false;

                        if (show_to_employees)
                        {
                            //guardian allow checks
                            showGuardians = ggt_allow;
                            // Employee-type viewers take the teacher settings directly.
                            showRelatives = cct_allow;
                        }
                        if (show_to_guardians)
                        {
                            // The OR lets either audience grant access. Example: a viewer who is
                            // both TEACHER and GUARDIAN, with the teacher guardian setting off and
                            // the guardian one on, still sees guardians.
                            showGuardians |= gg_allow;
                            showRelatives |= cc_allow;
                        }
						//gaurdian assign
						if (!showGuardians)
							person.Guardianship = null;

						//relatives assign
						if (!showRelatives)
							person.RelatedPeople = null;

                        // With salutations hidden, each AddressTitle is rebuilt from the raw
                        // parts. Null parts become empty, and Address2 gets a leading space only
                        // when present. Example: A1, A2, C, R, P give "A1 A2, C, R P".
                        if(hide_adress_salutations)
                        {
                            if(person.Addresses != null)
                            {
                                foreach(var x in person.Addresses)
                                {
                                    x.AddressTitle = string.Format("{0}{1}, {2}, {3} {4}", x.Address1 ?? "", string.IsNullOrEmpty(x.Address2) ? "" : " " + x.Address2, x.City ?? "", x.Region ?? "", x.PostalCode ?? ""); 
                                }
                            }
                        }
					}
					//Hide Date of Birth from qualitifed parties
                    if (show_to_employees)
                    {
                        //Date of Birth Show Logic
                        if (!portalShowDOBtoTeachers)
                        {
                            // This DOB block runs for public and admin views alike. Because of the
                            // else-if, a viewer holding both an employee role and a guardian role
                            // is judged only by the teacher setting.
                            person.DateOfBirth = null;
                            //Student
                            if (person.Guardianship != null)
                            {
                                // Guardianship rows lose their DateOfBirth too, unless the list
                                // was already set to null above.
                                foreach (var guardian in person.Guardianship)
                                    guardian.DateOfBirth = null;
                            }
                        }
                    }
                    else if (show_to_guardians)
                    {
                        //Date of Birth Show Logic
                        if (!portalShowDOBtoGuardiansandStudents)
                        {
                            // This is the same clearing as the teacher branch, driven by the
                            // guardian and student setting instead.
                            person.DateOfBirth = null;
                            //Student
                            if (person.Guardianship != null)
                            {
                                foreach (var guardian in person.Guardianship)
                                    guardian.DateOfBirth = null;
                            }
                        }
                    }



                    //////Add Student Information
                    var scholarship = Student.App.GetByPersonID(person.PersonID);
                    // Only the first student record is used, even if the result holds more than
                    // one.
                    if (scholarship != null && scholarship.TotalRecords > 0)
                    {
                        var student = scholarship.FirstOrDefault();
                        person.StudentIdentification = student.StudentIdentification;
                        person.StudentID = student.StudentID;

                        // The directory super-term is optional. When it is unset,
                        // CurrentEnrollmentForDirectory is never filled.
                        var supertermid = ClientSettings.SchoolDirectorySuperTermID.GetValue();

                        // Each enrollment is rendered as "Program (SuperTermCode - TermCode)".
                        var enrollments = Galsanex.Platform.Application.Enrollment.App.GetListForStudent(student.StudentID);
                        if(enrollments != null && enrollments.Count > 0)
						{
                            //select program title and term code
                            var lastprogram = enrollments.OrderByDescending(x => x.EnrollmentDate).FirstOrDefault();

                            // LastEnrollment is the enrollment with the latest EnrollmentDate.
                            person.LastEnrollment = string.Format("{0} ({1} - {2})", lastprogram.ProgramTitle, lastprogram.SuperTermCode, lastprogram.TermCode);


                            if (supertermid.HasValue)
                            {
                                // The first enrollment in that super-term, in list order, becomes
                                // the directory's current enrollment.
                                var superterm = enrollments.Where(x => x.SuperTermID == supertermid.Value).FirstOrDefault();
                                if(superterm != null)
                                {
                                    person.CurrentEnrollmentForDirectory = string.Format("{0} ({1} - {2})", superterm.ProgramTitle, superterm.SuperTermCode, superterm.TermCode);
                                }

                            }
                            // All enrollments except the newest are appended here, each followed
                            // by a newline. Concatenating onto a null string starts the text
                            // cleanly, so with three enrollments the older two appear, newest
                            // first.
                            foreach (var enrollment in enrollments.OrderByDescending(x => x.EnrollmentDate).Skip(1))
                            {

                                person.AllEnrollmentsForDirectory += string.Format("{0} ({1} - {2}){3}", enrollment.ProgramTitle, enrollment.SuperTermCode, enrollment.TermCode, System.Environment.NewLine);


                            }
                        }
                        

                        // Left status is computed only for students. For non-students it keeps
                        // whatever the base record holds.
                        person.LeftStatus = Student.App.IsCurrentlyLeft(student.StudentID); 
                    }

                    var metaDataItems = new List<MetaDataGroupItem.Full>();
                    // Metadata items are built only when the person has stored values. Otherwise
                    // the person gets an empty list, not null.
                    var metaDataDictionary = new ParameterDictionary(MetaDataValue.App.GetByParentIDAsDictionary(PersonID));
                    if (metaDataDictionary != null && metaDataDictionary.Count > 0)
                    {
                        var systemMDGroupID = ClientSettings.PersonSystemMetaDataGroupID.GetValue();
                        if (systemMDGroupID.HasValue)
                        {
                            // Items from the system-wide person group come first, followed by
                            // items from the person's own group, if they have one.
                            var subItems = MetaDataGroup.App.GetItemsForDisplay(systemMDGroupID.Value, metaDataDictionary);
                            metaDataItems.AddRange(subItems);
                        }
                        if (person.MetaDataGroupID.HasValue)
                        {
                            var subItems = MetaDataGroup.App.GetItemsForDisplay((Guid)person.MetaDataGroupID, metaDataDictionary);
                            metaDataItems.AddRange(subItems);
                        }
                    }
                    person.MetaDataGroupItems = metaDataItems;



                    //////Add Employee Information
                    person.ApplicationRoleSummary = ApplicationRoleType.App.GetSummaryForPerson(PersonID, IsPublic, false, showPending: true);

                    var showProfilePicture = true;
                    // In a public view the picture starts hidden and is shown only when the
                    // setting for the viewer's audience allows it. As with birth dates,
                    // employee-type viewers take precedence over guardian and student viewers.
                    if (IsPublic)
					{
                        showProfilePicture = false;

                        if (show_to_employees)
                        {
                            if (ClientSettings.PictureShowToTeachersAssociatesEmployeesInPortalQuickView.GetValue())
                                showProfilePicture = true;
                        }
						else if (show_to_guardians)
                        {
                            if (ClientSettings.PictureShowToParentsAndStudentsInPortalQuickView.GetValue())
                                showProfilePicture = true;
                        }
                    }
                    else
					{
                        if (ClientSettings.PictureShowPersonInAdminQuickView.GetValue())
                            showProfilePicture = true;
					}

                    // The picture is attached as a data-source URI, so the view needs no separate
                    // image request.
                    if (showProfilePicture)
                        person.PictureData = Picture.App.GetFullURIDataSrc(PersonID);
                }

                return person;

            }

            /// <summary>
            /// Soft delete: the record stays and only Active is cleared. An unknown ID counts as
            /// success, and otherwise the result of Update is returned, so validation failures
            /// reach the caller.
            /// </summary>
            public static ValidationResultCollection Deactivate(Guid PersonID)
            {
                var person = Get(PersonID);
                if (person != null)
                {
                    person.Active = false;
                    return Update(person);
                }
                else
                    return ValidationResultCollection.Success;
            }

            /// <summary>
            /// First and last name must match exactly. A null DateOfBirth matches anyone; otherwise
            /// the text ToProperString gives for it is compared with the stored DateOfBirth column.
            /// </summary>
            public static List<Person> FindByNameAndDOB(string Firstname, string Lastname, DateTime? DateOfBirth)
            {
                using (var dbc = NewDataContext)
                {
                    var query = dbc.tw_Persons.Where(p => p.Firstname == Firstname && p.Lastname == Lastname && (DateOfBirth == null || DateOfBirth.ToProperString() == p.DateOfBirth))
                        .Select(p => new Person(p));

                    return query.ToList();
                }
            }


            /// <summary>
            /// Lists the countries of every address that has at least one join row; the inner join
            /// leaves out addresses without one. Sorting defaults to "Title" when the modifier sets
            /// no order.
            /// </summary>
            public List<WorldCountry> GetListOfUniqueCountries(QueryModifier modifier)
            {
                modifier = QueryModifier.EnsureDefaultSorting(modifier, "Title");
                using (var dbc = NewDataContext)
                {
                    var query = dbc.tw_Addresses.Join(dbc.tw_AddressJoins, a => a.AddressID, aj => aj.AddressID, (a,aj) => a.CountryCode);

                    // Distinct makes each country code appear once, however many addresses use it.
                    query = query.Distinct();

                    var countries = WorldCountry.GetCountries();

                    var filteredCountries = new List<WorldCountry>();

                    foreach(var code in query.Apply(dbc, modifier))
                    {
                        // Codes with no matching IsoCode in the country list, including null or
                        // empty ones, are skipped rather than failing.
                        WorldCountry country = countries.Where(ct => ct.IsoCode == code).FirstOrDefault();
                        if (country != null)
                            filteredCountries.Add(country);
                    }

                    return filteredCountries;
                }
            }
			

            /// <summary>
            /// Applies the standard search query, with its modifier filters, to a fixed set of IDs.
            /// An empty ID list yields no rows.
            /// </summary>
            public static PagedResult<Full> SearchContains(List<System.Guid> PersonIDs, QueryModifier modifier = null)
            {
                using (var dbc = NewDataContext)
                {
                    var query = search_query(dbc, modifier);

                    query = query.Where(x => PersonIDs.Contains(x.PersonID));

                    return query.Apply(dbc, modifier);
                }
            }

            public static string BuildEmailAddressDisplay(Full person)
            {
                if (person != null)
                {
                    // The default email's title is preferred, falling back to the default email
                    // object's Email.
                    var emailAddress = person.DefaultEmailAddressTitle ?? (person.DefaultEmailAddress != null ? person.DefaultEmailAddress.Email : null);

                    if (!string.IsNullOrEmpty(emailAddress))
                    {
                        var displayName = GetTitle(person);
                        if (!string.IsNullOrEmpty(displayName))
                        {
                            // With a title available, the result takes the form "Display Name"
                            // <email>. Without one, the bare address is returned. Null is returned
                            // when there is no person or no address.
                            emailAddress = $"\"{displayName}\" <{emailAddress}>";
                        }
                        return emailAddress;
                    }
                }
                return null;
            }

            /// <summary>
            /// Returns null, not an empty result, when both names are missing.
            /// </summary>
            public static PagedResult<Person> CheckName(string Firstname, string Lastname)
            {
                PagedResult<Person> result;
                if (string.IsNullOrEmpty(Firstname) && string.IsNullOrEmpty(Lastname))
                    result = null;
                else
                {
                    Firstname = Firstname ?? string.Empty;
                    Lastname = Lastname ?? string.Empty;

                    // Each name is cut to its first three characters before matching, so "Abcdef"
                    // is searched as "Abc". An empty name matches every value on that side.
                    if (Firstname.Length > 3)
                        Firstname = Firstname.Substring(0, 3);
                    if (Lastname.Length > 3)
                        Lastname = Lastname.Substring(0, 3);

                    using (var dbc = NewDataContext)
                    {
                        var query = dbc.tw_Persons.Where(p => p.Firstname.StartsWith(Firstname) && p.Lastname.StartsWith(Lastname)).OrderBy(p => p.Firstname)
                            .Select(p => new Person(p));

                        // No modifier is applied, so paging and ordering come only from the
                        // defaults of Apply and the OrderBy on first name.
                        result = query.Apply(dbc, null);
                    }
                }

                return result;
            }

            public static PagedResult<Person.Full> GetListWithAddressesThatReceiveMailFull(List<System.Guid> person_ids, string ApplicationRoleCode, System.Guid? ApplicationRoleTypeID, bool? HasUser, QueryModifier modifier = null)
            {
                // Keeps only each person's first mail-receiving address, preferring the default
                // one.
                return GetListWithAddressesThatReceiveMail(person_ids, ApplicationRoleCode, ApplicationRoleTypeID, HasUser, modifier, false);
            }

            public static PagedResult<Person.Full> GetListWithAddressesThatReceiveMailFullAllAddresses(List<System.Guid> person_ids, string ApplicationRoleCode, System.Guid? ApplicationRoleTypeID, bool? HasUser, QueryModifier modifier = null)
            {
                // Keeps every mail-receiving address for each person.
                return GetListWithAddressesThatReceiveMail(person_ids, ApplicationRoleCode, ApplicationRoleTypeID, HasUser, modifier, true);
            }



            /// <summary>
            /// Counts the rows the standard search query yields under the modifier's filters.
            /// </summary>
            public static int GetCount(QueryModifier modifier = null)
            {
                using (var dbc = NewDataContext)
                {
                    var query = search_query(dbc, modifier).Count();

                    return query;
                }
            }

            #endregion

            /// <summary>
            /// The people (of person_ids when given, as SearchExport selects them) with an address
            /// that receives mail, each with those addresses in Addresses (the default first);
            /// unless AllAddresses, only the first of them.
            /// </summary>
            public static PagedResult<Full> GetListWithAddressesThatReceiveMail(List<Guid> person_ids, string ApplicationRoleCode, Guid? ApplicationRoleTypeID, bool? HasUser, QueryModifier modifier, bool AllAddresses)
            {
                PagedResult<Full> result;
                using (var ctx = NewDataContext)
                {
                    var query = BuildFullQuery(ctx, modifier, ApplicationRoleCode, ApplicationRoleTypeID, HasUser);
                    // A null or empty ID list means no ID filter, so every person the full query
                    // selects is eligible.
                    if (person_ids != null && person_ids.Count > 0)
                        query = query.Where(p => person_ids.Contains(p.PersonID));
                    // People with no mail-receiving address join are excluded before paging, so
                    // every returned person has at least one address.
                    result = query.Where(p => ctx.tw_AddressJoins.Any(aj => aj.ParentID == p.PersonID && aj.ReceiveMail)).Apply(ctx, modifier);
                }
                // Addresses are loaded after the context closes, with one call per person on the
                // returned page. Ordering on Default descending puts the default address first.
                foreach (var person in result.PagedData ?? new List<Full>())
                {
                    var addresses = AddressJoin.App.SearchComposites(person.PersonID).Where(a => a.ReceiveMail).OrderByDescending(a => a.Default).ToList();
                    person.Addresses = AllAddresses ? addresses : addresses.Take(1).ToList();
                }
                return result;
            }

            /// <summary>
            /// The extended care participant records of the logged-in person and of the people
            /// related to them (either side of a person join), one row per session the participant
            /// is joined to (one row with no session when none), each with its relation to the
            /// logged-in person and its portal actions (titled in plain text, which the view
            /// encodes): sign up for an approved session, enroll when in none, and, when a setting
            /// lets portal users pick any session, enroll in another. Empty when nobody is logged
            /// in.
            /// </summary>
            public static List<ExtendedCareParticipantPortalShape> GetRelatedForExtendedCareForLoggedInPerson()
            {
                var person = GetLoggedInPerson();
                // Without a logged-in person, an empty list is returned instead of null.
                if (person == null) return new List<ExtendedCareParticipantPortalShape>();
                var view = Galsanex.Common.Lib.Extension.GetFullName(typeof(Views.Portals.ExtendedCare.PublicExtendedCareParticipantView));
                // Either setting enables the extra enroll action on every row.
                var enrollAny = ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved.GetValue() || ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved.GetValue();
                using (var ctx = NewDataContext)
                {
                    // Every join that involves the logged-in person is loaded once and reused for
                    // both the ID list and the relation labels.
                    var joins = ctx.tw_PersonJoins.Where(j => j.PersonID == person.PersonID || j.OtherPersonID == person.PersonID).ToList();
                    var types = ctx.tw_RelativeTypes.ToList();
                    // The other side of each join is taken, and the person is added to the list,
                    // so their own participant records are included.
                    var ids = joins.Select(j => j.PersonID == person.PersonID ? j.OtherPersonID : j.PersonID).ToList();
                    ids.Add(person.PersonID);
                    var participants = ctx.tw_ExtendedCareParticipants.Where(p => ids.Contains(p.PersonID)).Select(p => new ExtendedCareParticipantPortalShape
                    {
                        PersonID = p.PersonID,
                        ExtendedCareParticipantID = p.ExtendedCareParticipantID,
                        Firstname = p.tw_Person.Firstname,
                        Lastname = p.tw_Person.Lastname,
                        Active = p.Active,
                        HasSignups = p.tw_ExtendedCareSignups.Any()
                    }).ToList();
                    // Value assumes every projected participant has an ID, since each one comes
                    // from a stored record.
                    var participantIDs = participants.Select(p => p.ExtendedCareParticipantID.Value).ToList();
                    // Only sessions that are themselves active are counted. A participant joined
                    // only to inactive sessions is therefore treated as having none.
                    var sessions = ctx.tw_ExtendedCareParticipantJoinExtendedCareSessions.Where(s => participantIDs.Contains(s.ExtendedCareParticipantID) && s.tw_ExtendedCareSession.Active)
                        .Select(s => new { s.ExtendedCareParticipantID, s.ExtendedCareSessionID, s.tw_ExtendedCareSession.Title, s.IsApproved }).ToList();

                    var rows = new List<ExtendedCareParticipantPortalShape>();
                    foreach (var p in participants)
                    {
                        // A join's type tells what its PersonID is to its OtherPersonID.
                        var join = joins.FirstOrDefault(j => j.PersonID == p.PersonID || j.OtherPersonID == p.PersonID);
                        // Because every join involves the logged-in person, the first join
                        // touching the participant links the two of them.
                        var type = join == null ? null : types.FirstOrDefault(t => t.RelativeTypeID == join.RelativeTypeID);
                        // When the participant sits on the OtherPersonID side, the counterpart
                        // type gives their own relation. Example: a join of type Parent from the
                        // logged-in person to a child, whose counterpart is Child, labels the
                        // child "Child". The logged-in person is always labeled "Self".
                        if (type != null && join.PersonID != p.PersonID) type = types.FirstOrDefault(t => t.RelativeTypeID == type.CounterpartRelativeTypeID);
                        p.Relation = p.PersonID == person.PersonID ? "Self" : type == null ? null : type.Title;
                        // The second action is set on the base shape, so the per-session rows
                        // below copy it.
                        if (enrollAny)
                        {
                            p.AppSecondButtonTitle = "Enroll in a Session";
                            p.CommandForSecondAction = "NewForPortal";
                            p.ViewNameForSecondAction = view;
                        }
                        var mine = sessions.Where(s => s.ExtendedCareParticipantID == p.ExtendedCareParticipantID).ToList();
                        // A participant with no active session gets a single row whose primary
                        // action starts a new enrollment.
                        if (mine.Count == 0)
                        {
                            p.AppButtonTitle = "Enroll";
                            p.CommandForAction = "NewForPortal";
                            p.ViewNameForAction = view;
                            rows.Add(p);
                            continue;
                        }
                        foreach (var s in mine)
                        {
                            // Each session gets its own row, copied from the base shape, so one
                            // participant can appear several times.
                            var row = new ExtendedCareParticipantPortalShape
                            {
                                PersonID = p.PersonID, ExtendedCareParticipantID = p.ExtendedCareParticipantID, Firstname = p.Firstname, Lastname = p.Lastname,
                                Active = p.Active, HasSignups = p.HasSignups, Relation = p.Relation,
                                AppSecondButtonTitle = p.AppSecondButtonTitle, CommandForSecondAction = p.CommandForSecondAction, ViewNameForSecondAction = p.ViewNameForSecondAction,
                                ExtendedCareSessionID = s.ExtendedCareSessionID, ExtendedCareSessionTitle = s.Title
                            };
                            // Only approved sessions get a sign-up command. An unapproved one
                            // shows a title with no command or view.
                            if (s.IsApproved)
                            {
                                row.AppButtonTitle = "Sign Up";
                                row.CommandForAction = "EditForPortal";
                                row.ViewNameForAction = view;
                            }
                            else
                                row.AppButtonTitle = "Awaiting approval";
                            rows.Add(row);
                        }
                    }
                    // Rows follow the participant order from the query, and within each
                    // participant, the session order.
                    return rows;
                }
            }
        }

        
         
    }

}
