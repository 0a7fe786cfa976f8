/*
 * Builds the student views and lists that the rest of the application reads, and turns a lead into
 * a student record. The quick view, admission summary and timeline each start from App.GetFull and
 * add related rows. Those rows come from this class's own data context or from other App classes
 * such as Admission, Enrollment, Person and PersonJoin. Dates are kept as strings: they are either
 * compared as text against the client's current time from ToProperString, or parsed with
 * ToDateTimeNullable first. Display state is returned as state codes (NONE, FUTURE, READY, LEFT,
 * HIDE) set next to HTML text. ReconcileStudentFromLead does all of its writes inside one
 * read-committed transaction that it completes only on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Console = System.Console;


namespace Galsanex.Platform.Application
{
    [AttendsTrait]
    [PunishmentsTrait]
    [RegistrantsTrait]
    [NotesTrait]
    [DocumentsTrait( typeof( Student.App ), "GetDocumentMetaData" )]
    [SystemApplicationRole("STUDENT", "Student")]
		[Galsanex.Common.Admin.Views.GenerateOrder(new string[]{"StudentID", "PersonID", "StudentIdentification", "PersonTitle"})]
    [Student.CascadingDelete]
    public partial class Student
        : GalsanexPlatformObject<Student, tw_Student>
        , IFilterable
        , ITitleExpression<tw_Student>
    {
        public partial class App : GalsanexCrudApplicationLogic<Student, tw_Student, Student.Full, Guid, Student.App>
        {
            /// <summary>
            /// The student a registration belongs to (through its enrollment and admission), or null.
            /// </summary>
            public static Student.Full GetStudentForRegistration(Guid RegistrationID)
            {
                // The projection casts to Guid? so that FirstOrDefault gives null, not Guid.Empty,
                // when no registration matches. A null id returns null without calling GetFull.
                // The context only covers this id lookup and is disposed before GetFull runs.
                Guid? studentID;
                using (var ctx = Student.NewDataContext)
                    studentID = ctx.tw_Registrations.Where(r => r.RegistrationID == RegistrationID)
                        .Select(r => (Guid?)r.tw_Enrollment.tw_Admission.StudentID).FirstOrDefault();
                return studentID == null ? null : GetFull(studentID.Value);
            }

            /// <summary>
            /// The student as the quick view shows them: default address, phone and email, the
            /// program of their enrollment in the current term, and their active guardians with
            /// theirs. Null when the student does not exist.
            /// </summary>
            public static Student.Full GetForQuickView(Guid StudentID)
            {
                var student = App.GetFull(StudentID);
                if (student == null) return null;
                // The current term comes from the client setting and picks which enrollment
                // supplies CurrentProgram.
                var termID = ClientSettings.CurrentTerm.GetValue();
                using (var ctx = Student.NewDataContext)
                {
                    // Guardians are the Active guardian rows that point at the student's person,
                    // reduced to the guardian's own person id.
                    var guardianIDs = ctx.tw_Guardians.Where(g => g.GuardianOfPersonID == student.PersonID && g.Active).Select(g => g.PersonID).ToList();
                    // One Person.App.search_query read loads the student's person and every
                    // guardian's person together, so their default contact titles come back in a
                    // single list.
                    var people = Person.App.search_query(ctx).Where(p => p.PersonID == student.PersonID || guardianIDs.Contains(p.PersonID)).ToList();
                    // If the student's own person row is not in the search results, the contact
                    // titles stay as GetFull set them.
                    var self = people.FirstOrDefault(p => p.PersonID == student.PersonID);
                    if (self != null)
                    {
                        student.DefaultAddressTitle = self.DefaultAddressTitle;
                        student.DefaultEmailAddressTitle = self.DefaultEmailAddressTitle;
                        student.DefaultPhoneNumberTitle = self.DefaultPhoneNumberTitle;
                    }
                    // CurrentProgram is the program title of the first enrollment that belongs to
                    // this student and sits in the current term. It is null when the student has
                    // no enrollment in that term.
                    student.CurrentProgram = ctx.tw_Enrollments.Where(e => e.tw_Admission.StudentID == StudentID && e.tw_TermJoinProgram.TermID == termID)
                        .Select(e => e.tw_TermJoinProgram.tw_Program.Title).FirstOrDefault();
                    // Each guardian is carried in a Student.Full that has only its person id, name
                    // and contact titles set. The name reads "Lastname, Firstname", as in "Doe,
                    // Jane", and guardians keep the order of the people list.
                    student.Guardians = people.Where(p => guardianIDs.Contains(p.PersonID)).Select(p => new Student.Full
                    {
                        PersonID = p.PersonID,
                        PersonTitle = p.Lastname + ", " + p.Firstname,
                        DefaultAddressTitle = p.DefaultAddressTitle,
                        DefaultEmailAddressTitle = p.DefaultEmailAddressTitle,
                        DefaultPhoneNumberTitle = p.DefaultPhoneNumberTitle
                    }).ToList();
                }
                return student;
            }

            /// <summary>
            /// Returns the student with HTML admission and enrollment text plus state codes for the
            /// view. Admission descriptions are split into RecentAdmissions and RestAdmissions.
            /// Returns null when GetFull finds no student.
            /// </summary>
            public static Student.Full GetFullWithAdmissions(Guid StudentID)
            {
                var student = App.GetFull(StudentID);
                if (student == null) return null;
                // Today's date as text, compared with log BeginDate strings through
                // String.Compare, so the test orders by the text rather than by parsed dates.
                var today_str = ClientSettingsHelper.ClientNow().ToProperString();

                // Three separate admission lookups: currently open, past and closed, and the first
                // future one. The branches below choose among them.
                var admissions = Admission.App.GetCurrentlyOpenFor(StudentID);
                var past_admissions = Admission.App.GetPastClosed(StudentID);
                var future_admission = Admission.App.GetFirstFutureAdmission(StudentID);

                // Active starts false and becomes true only when at least one admission is
                // currently open.
                student.Active = false;

                // With no admission of any kind the state is NONE. A future admission takes
                // priority over open or past ones: it gives FUTURE and builds no description
                // lists, so RecentAdmissions and RestAdmissions stay as GetFull left them.
                if ((admissions == null || admissions.Count == 0)
                    && (past_admissions == null || past_admissions.Count == 0)
                    && future_admission == null)   //-- admissions
                {
                    student.AdmissionText = "Never admitted.";
                    student.AdmissionState = "NONE";
                }
                else if (future_admission != null)
                {
                    // The future text shows, as a short date, the BeginDate of that admission's
                    // LatestAdmissionLog.
                    student.AdmissionText = String.Format( "Will be admitted on <strong>{0:d}</strong>",
                                                Convert.ToDateTime( future_admission.LatestAdmissionLog.BeginDate ) );
                    student.AdmissionState = "FUTURE";
                }
                else   //-- student HAS admissions
                {
                    var has_current = false;

                    if (admissions != null && admissions.Count > 0)
                    {
                        student.Active = true;
                        has_current = true;


                        // Each open admission becomes a READY description built from its latest
                        // log. The log's matriculation status title fills the last placeholder of
                        // the text.
                        student.RecentAdmissions = admissions.Select(
                            x =>
                            {
                                // The latest log is the one with the greatest BeginDate, and the
                                // BeginDate strings are ordered as text.
                                var log = x.Logs.OrderByDescending(l => l.BeginDate).FirstOrDefault();

                                var adm = new StudentAdmissionDescription
                                {
                                    AdmissionID = x.AdmissionID,
                                    AdmissionState = "READY",
                                    AdmittedDate = x.AdmittedDate,
                                    AdmissionText = String.Format( "Admitted on <b>{0:d}</b> to <b>{1}</b> (program) in the <b>{2}</b> (term).<br/>Current matriculation status is <b>{3}</b>.",
                                        x.AdmittedDate.ToDateTimeNullable() ?? null,
                                        x.AdmittedProgramTitle,
                                        x.AdmittedTermTitle ?? "Unknown Term",
                                        log.MatriculationStatusTitle
                                    )
                                };
                                // A latest log with both a leaving status and a left date is a
                                // scheduled leave. The state turns to LEFT, a red line names the
                                // leaving status and date, and FutureLeftDate keeps the raw
                                // LeftDate string.
                                if ( log.LeftStatusID != null && !String.IsNullOrEmpty( log.LeftDate ) )
                                {
                                    adm.AdmissionText += String.Format( "<br/><span class=\"red\">Admission will be {0} on {1:d}</span>",
                                            log.LeftStatusTitle,
                                            log.LeftDate.ToDateTimeNullable() ?? null
                                        );
                                    adm.AdmissionState = "LEFT";

                                    // The log that follows the leaving log, if there is one, adds
                                    // a line giving the matriculation status and date of the
                                    // re-admission.
                                    var re = AdmissionLog.App.GetNext( log.AdmissionLogID );
                                    if ( re != null )
                                    {
                                        adm.AdmissionText += String.Format( "  <br/>Admission will be Re-admitted as <b>{0}</b> on {1:d}",
                                                re.MatriculationStatusTitle,
                                                re.BeginDate.ToDateTimeNullable() ?? null
                                            );
                                    }
                                    adm.HasFutureLeft = true;
                                    adm.FutureLeftDate = log.LeftDate;
                                }
                                else if ( String.Compare( log.BeginDate, today_str ) > 0 )
                                {
                                    // With no leave pending, a latest log that begins after today
                                    // (by text comparison) marks a pending readmit on that
                                    // BeginDate.
                                    adm.HasFutureReadmit = true;
                                    adm.FutureReadmitDate = log.BeginDate;
                                }
                                // HasFutureAnything is the single flag for "something is
                                // scheduled": a future leave or a future readmit.
                                adm.HasFutureAnything = adm.HasFutureLeft || adm.HasFutureReadmit;
                                return adm;
                            }
                        ).ToList();
                    }

                    if (past_admissions != null && past_admissions.Count > 0)
                    {
                        // Every past admission starts as LEFT, and its text names the leaving
                        // status. For any code other than GRADUATED, " on " and the left date
                        // follow. For GRADUATED the separator is empty and {5:d} of null prints
                        // nothing, so the text ends with just the status and a period.
                        student.RestAdmissions = past_admissions.Select(
                            x =>
                            {
                                var log = x.Logs.OrderByDescending(l => l.BeginDate).FirstOrDefault();
                                var adm = new StudentAdmissionDescription()
                                {
                                    AdmissionID = x.AdmissionID,
                                    AdmissionState = "LEFT",
                                    AdmittedDate = x.AdmittedDate,
                                    AdmissionText = String.Format( "Admitted on <b>{0:d}</b> to <b>{1}</b> (program) in the <b>{2}</b> (term).<br/><b>{3}</b>{4}{5:d}.",
                                        x.AdmittedDate.ToDateTimeNullable() ?? null,
                                        x.AdmittedProgramTitle,
                                        x.AdmittedTermTitle ?? "Unknown Term",
                                        log.LeftStatusTitle,
                                        ( log.LeftStatusUniqueCode != "GRADUATED" ) ? " on  " : "",
                                        ( log.LeftStatusUniqueCode == "GRADUATED" ) ? null : log.LeftDate.ToDateTimeNullable()
                                    )
                                };
                                // For a left log, the next log adds a re-admission line. If that
                                // next log has a leaving status of its own, the flagged future
                                // event is a leave on its LeftDate. Otherwise it is a readmit on
                                // its BeginDate.
                                if ( log.LeftStatusID != null )
                                {
                                    var re = AdmissionLog.App.GetNext( log.AdmissionLogID );
                                    if ( re != null )
                                    {
                                        adm.AdmissionText += String.Format( "<br/>Admission will be re-admitted as <b>{0}</b> on {1:d}",
                                                re.MatriculationStatusTitle,
                                                re.BeginDate.ToDateTimeNullable() ?? null
                                            );
                                        if (re.LeftStatusID != null )
                                        {
                                            adm.HasFutureLeft = true;
                                            adm.FutureLeftDate = re.LeftDate;
                                        }
                                        else
                                        {
                                            adm.HasFutureReadmit = true;
                                            adm.FutureReadmitDate = re.BeginDate;
                                        }
                                    }
                                    // HasFutureAnything is set only inside the left-status branch.
                                    // A past admission with no leaving status keeps the default
                                    // value.
                                    adm.HasFutureAnything = adm.HasFutureLeft || adm.HasFutureReadmit;
                                }
                                return adm;
                            }
                        ).ToList();
                    }

                    // With no open admission, the past admission with the latest AdmittedDate
                    // moves into RecentAdmissions and the others stay in RestAdmissions. For
                    // example, of past admissions in two different years, the later one becomes
                    // the recent one.
                    if (!has_current)
                    {
                        student.RecentAdmissions = student.RestAdmissions.OrderByDescending( x => x.AdmittedDate ).Take( 1 ).ToList();
                        student.RestAdmissions = student.RestAdmissions.OrderByDescending( x => x.AdmittedDate ).Skip( 1 ).ToList();
                    }
                }

                // Drops from RestAdmissions any admission whose id is already in RecentAdmissions.
                // An admission returned both as open and as past is therefore listed only once,
                // under the recent ones.
                if ( student.RestAdmissions != null )
                    student.RestAdmissions = student.RestAdmissions.Where( x => 
                        student.RecentAdmissions.Where( a => a.AdmissionID == x.AdmissionID ).Count() == 0 ).ToList();


                //-- enrollment

                var admission = Admission.App.GetLatest( StudentID );
                // Only enrollments of the latest admission count. The newest of them by
                // EnrollmentDate gives the enrollment text, and an absent admission gives no
                // enrollments.
                var enrollments = admission != null ? Enrollment.App.GetByAdmissionID( admission.AdmissionID, null ) : null;
                var enrollment = enrollments != null ? enrollments.OrderByDescending( x => x.EnrollmentDate ).FirstOrDefault() : null;

                // The status label follows Active: "Active" shown in green, or "Inactive" shown in
                // red, inside an inline-styled span.
                var status = student.Active;
                var status_text = status ? "Active" : "Inactive";
                status_text = String.Format( "<span style=\"Color:{1}\">{0}</span>",
                                status_text, status ? "Green" : "Red" );

                var enroll_text = "";
                // EnrollState is HIDE when there is no admission or the latest admission has
                // currently left. It is NONE when admitted but never enrolled, and READY when an
                // enrollment exists. Only the no-admission case adds the prompt to admit first.
                if (enrollment == null)
                {
                    enroll_text = "Never enrolled.";
                    if (admission == null)
                    {
                        student.EnrollState = "HIDE";
                        enroll_text += "  Please admit the student before enrolling.";
                    }
                    else
                    {
                        if (admission.CurrentlyLeft)
                        {
                            student.EnrollState = "HIDE";
                        }
                        else
                        {
                            student.EnrollState = "NONE";
                        }
                    }
                }
                else
                {
                    student.EnrollState = "READY";
                    if (String.IsNullOrEmpty(enroll_text))
                    {
                        // The enrollment line gives the enrollment date as a short date, the
                        // program title and the term title of the newest enrollment.
                        enroll_text = String.Format( "Enrolled on <b>{0:d}</b> in program <b>{1}</b> for <b>{2}</b>.",
                                        enrollment.EnrollmentDate.ToDateTimeNullable() ?? null, enrollment.ProgramTitle, enrollment.TermTitle );
                        // When the latest admission has left, the line is prefixed so it reads
                        // "Last Enrolled on ...".
                        if (admission.CurrentlyLeft) enroll_text = "Last " + enroll_text;
                    }
                }

                student.StatusText = status_text;
                student.EnrollmentText = enroll_text;

                return student;
            }

			/// <summary>
			/// Wraps the base New result in a Student.Full and sets its application role type from
			/// ApplicationRoleType.App.GetOrCreateDefaultFor for STUDENT. When Additionals names a
			/// PersonID of a person that exists, it also fills PersonTitle for the add form.
			/// </summary>
			public static Student.Full NewWithAppRole(ParameterDictionary Additionals = null)
			{	
					Student.Full obj = new Student.Full( New( Additionals ) );

					//-- application role

					obj.ApplicationRoleTypeID = ApplicationRoleType.App.GetOrCreateDefaultFor("STUDENT", "Student");
					
                    //-- person title for the add form

					if (Additionals != null)
					{
							// A missing PersonID key gives null, so no person lookup happens and
							// PersonTitle stays unset. The title reads "Lastname, Firstname".
							var person_id = Additionals.GetValueOr<Guid?>("PersonID", null);
							if (person_id.HasValue)
							{
								var person = Person.App.Get( person_id.Value );
								if (person != null)
								{
									obj.PersonTitle = String.Format( "{0}, {1}", person.Lastname, person.Firstname );
								}
							}
					}

					return obj;
			}

            /// <summary>
            /// Finds or creates the person and student for a lead, links the lead's people as
            /// guardians and copies the lead's picture, all in one read-committed scope. Each
            /// write's validation result is added into vresult. The scope is completed only when
            /// all of them succeeded, so a failed step leaves the transaction uncompleted and
            /// StudentID null.
            /// </summary>
            public static ValidationResultCollection ReconcileStudentFromLead( Guid LeadID, out Guid ? StudentID )
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var vresult = ValidationResultCollection.Success;
                    // The out value is set to null up front and assigned only after the scope
                    // completes.
                    StudentID = null;

                    var lead = Lead.App.Get( LeadID );

                    Person person = null;
                    var is_self_applicant = lead.IsSelfApplicant;

                    Student student = null;
                    var studentid = lead.StudentID;
                    // A lead already linked to a student reuses that student and its person. The
                    // person search, guardian links and student creation below are then all
                    // skipped.
                    if (studentid.HasValue)
                    {
                        student = App.Get( studentid.Value );
                        person = Person.App.Get( student.PersonID );
                    }

                    // For a lead with no student, the person is found in this order: a
                    // self-applicant's first linked person, then a name and date-of-birth match,
                    // then a new person.
                    if (!studentid.HasValue)
                    {
                        if ( is_self_applicant )
                        {
                            var leadpersons = LeadJoinPerson.App.GetByLeadID( LeadID, null );
                            if ( leadpersons != null && leadpersons.Count > 0  )
                            {
                                person = Person.App.Get( leadpersons.FirstOrDefault().PersonID );
                                if ( person != null )
                                {
                                    // On the self-applicant's person, the lead's gender and date
                                    // of birth overwrite stored values when the lead has them. The
                                    // lead's middle name fills only a blank one.
                                    if ( !String.IsNullOrEmpty( lead.Gender ) ) person.Gender = lead.Gender;
                                    if ( !String.IsNullOrEmpty( lead.DateOfBirth ) ) person.DateOfBirth = lead.DateOfBirth;
                                    if ( !String.IsNullOrEmpty( lead.MiddleName ) && String.IsNullOrEmpty( person.MiddleName ) ) person.MiddleName = lead.MiddleName;

                                    vresult += Person.App.Update( person );
                                }
                            }
                        }

                        // Candidates from FindByNameAndDOB are kept only when their stored
                        // DateOfBirth text equals the lead's text exactly. When none matches,
                        // person stays null.
                        if ( person == null && lead.DateOfBirth != null )
                        {
                            var dob = lead.DateOfBirth.ToDateTimeNullable();
                            var poss = Person.App.FindByNameAndDOB( lead.Firstname, lead.Lastname, dob );
                            if ( poss != null && poss.Count > 0 )
                                person = poss.Where( x => x.DateOfBirth != null && x.DateOfBirth == lead.DateOfBirth ).FirstOrDefault(); 
                        }

                        // A new person copies the lead's name, gender, date of birth and
                        // heard-about fields. A null middle name is stored as an empty string.
                        if ( person == null )
                        {
                            person = Person.App.New();

                            person.Firstname = lead.Firstname;
                            person.MiddleName = lead.MiddleName ?? "";
                            person.Lastname = lead.Lastname ;
                            person.Gender = lead.Gender;
                            person.DateOfBirth = lead.DateOfBirth;
                            person.HeardAboutDate = lead.HeardAboutDate;
                            person.HeardAboutID = lead.HeardAboutID;
                            person.HeardAboutOther = lead.HeardAboutOther;

                            vresult += Person.App.Update( person );
                        }

                        if (vresult.WasSuccessful)
						{
							// When the lead is neither a self-applicant nor a re-enrollment, each
							// person linked to the lead is treated as a guardian of the student's
							// person. These links run only while all earlier writes succeeded.
							if ( !is_self_applicant && !lead.IsReenrollment )
                            {
                                var leadpersons = LeadJoinPerson.App.GetByLeadID( LeadID, null );
                                var personpersons = PersonJoin.App.GetByPersonID( person.PersonID, null );
                                foreach (var lp in leadpersons)
                                {
                                    var lpjoins = PersonJoin.App.GetByPersonID( lp.PersonID, null );
                                    // A PersonJoin from the lead person to the student person is
                                    // created with guardian and emergency set and the lead's
                                    // relative type. This happens only if the lead person has no
                                    // join to the student person yet.
                                    if ( lpjoins == null || lpjoins.Where( x => x.OtherPersonID == person.PersonID ).FirstOrDefault() == null )
                                    {
                                        var per = PersonJoin.App.New();
                                        per.IsGuardian = true;
                                        per.IsEmergency = true;
                                        per.PersonID = lp.PersonID;
                                        per.OtherPersonID = person.PersonID;
                                        per.RelativeTypeID = lp.RelativeTypeID;

                                        vresult += PersonJoin.App.Update( per );
                                    }

                                    // When the lead person has a default address, the student's
                                    // person gets a new address join to the same address. It
                                    // copies the address type and the mail and official-documents
                                    // flags.
                                    var lp_address = AddressJoin.App.GetDefaultForParent( lp.PersonID );
                                    if ( lp_address != null )
                                    {
                                        var addr = AddressJoin.App.New();
                                        addr.AddressTypeID = lp_address.AddressTypeID;
                                        addr.AddressID = lp_address.AddressID;
                                        addr.ParentID = person.PersonID;
                                        addr.ParentSystemClassID = person.GetSystemClassId();
										//-- Default the communicaiton fields
										addr.ReceiveMail = lp_address.ReceiveMail;
										addr.SendOfficialDocs = lp_address.SendOfficialDocs;

                                        vresult += AddressJoin.App.Update( addr );
                                    }
                                }
                            }
                        }
                    }

                    // Without a linked student, the person's existing student record is reused
                    // when there is one (the first found). Otherwise a new student with the
                    // STUDENT role is saved, carrying the lead's identification numbers, with null
                    // stored as an empty string.
                    if (vresult.WasSuccessful && !studentid.HasValue)
                    {
                        var studentpersons = GetByPersonID( person.PersonID, null );
                        if ( studentpersons == null || studentpersons.Count == 0 )
                        {
                            student = App.NewWithAppRole( null );
                            student.PersonID = person.PersonID;
                            student.StudentIdentification = lead.StudentIdentification ?? "";
                            student.GovernmentIdentification = lead.GovernmentIdentification ?? "";

                            vresult += App.Update( student );
                        }
                        else
                        {
                            student = studentpersons.FirstOrDefault();
                        }

                    }

					// The first picture attached to the lead, if any, is copied as a new picture
					// onto the person. For a re-enrollment, RemovePicturesFor is called on the
					// person's pictures first.
					var picture = Picture.App.GetByParentID( lead.LeadID, null ).FirstOrDefault();
                    if (vresult.WasSuccessful && picture != null)   
                    {
						if ( lead.IsReenrollment )
						{
							vresult += Picture.App.RemovePicturesFor(person.PersonID, true);
						}

						var pic = Picture.App.New();
						pic.ParentID = person.PersonID;
						pic.ParentSystemClassID = person.GetSystemClassId();
                        pic.ImageData = picture.ImageData;

						vresult += Picture.App.Update( pic );
                    }

                    // Completing the scope commits every write above. Only then is the out
                    // StudentID filled.
                    if (vresult.WasSuccessful)
                    {
                        scope.Complete();

                        StudentID = student.StudentID;
                    }

                    return vresult;
                }
            }

			/// <summary>
			/// Builds the student's timeline from inquiries, admissions and enrollments. Each
			/// becomes a labelled, coloured event, and the events are sorted by date. An empty
			/// StudentID is rejected by EnsureGuidIsNotEmpty, and an unknown student returns null.
			/// </summary>
			public static StudentTimeLine GetTimeline( Guid StudentID ) 
			{
				ValidateParameter.EnsureGuidIsNotEmpty<App>(
						StudentID, "StudentID", "GetTimeline", true
					);

				using (Student.NewDataContext)
				{
					var student = App.GetFull( StudentID );
					if ( student != null )
					{
						var timeline = new StudentTimeLine();															//-- initialize timeline
						timeline.StudentID = student.StudentID;
						timeline.PersonID = student.PersonID;
						// Firstname carries the whole PersonTitle, not just the first name.
						timeline.Firstname = student.PersonTitle;

						var events = new List<StudentTimeLineEvent>();													//-- list of events

						var inquiries = Inquiry.App.GetByStudentID( StudentID, null );									//-- grab inquiries
						var admissions = Admission.App.GetByStudentID( StudentID, null );								//-- grab admissions
						var enrollments = Enrollment.App.GetByStudentID( StudentID, null );								//-- grab enrollments

						// Colors are CSS hex shorthand: red-dominant for inquiries, green for
						// admissions, blue for enrollments.
						foreach (var inq in inquiries)																	//-- load inquiries into list of events
						{
							  events.Add( new StudentTimeLineEvent()
							  {
								  Occurred = inq.DateOfInquiry,
								  Label = "Inquired for " + inq.InquiryForTitle,
								  Color = "#D11"
							  } );
						} /* for each( var inq in inquiries ) */

						foreach (var adm in admissions)																	//-- load admissions into list of events
						{
							  events.Add( new StudentTimeLineEvent()
							  {
								  Occurred = adm.AdmittedDate.ToDateTime(),
								  Label = String.Format( "Admitted for {0} - {1}", adm.AdmittedProgramTitle, adm.AdmittedTermTitle ),
								  Color = "#1D1"
							  } );
						} /* for each( var adm in admissions ) */

						foreach (var enr in enrollments)																//-- load enrollments into list of events
						{
							  events.Add( new StudentTimeLineEvent()
							  {
								  Occurred = enr.EnrollmentDate.ToDateTime(),
								  Label = "Enrolled in " + enr.TermJoinProgramTitle,
								  Color = "#11D"
							  } );
						} /* for each( var enr in enrollments ) */

						// OrderBy is stable, so events with the same time keep the order inquiry,
						// admission, enrollment in which they were added.
						timeline.Events = events.OrderBy( x => x.Occurred ).ToList();									//-- sort the events

						return timeline;																				//-- return the timeline
					} /* if student not null */
				}

				return null;
			} /* GetTimeline */

            /// <summary>
            /// The students enrolled in the term, else in any term of the school year, else in any
            /// term overlapping BeginDate to EndDate (an unset date is no bound), in programs from
            /// StartProgramID to EndProgramID by program order and in the program group when given.
            /// Without ShowAttritionStudents, students whose admission has left as of today (its
            /// latest log has a leaving status and date on or before today, as SearchFull reads
            /// it) are left out.
            /// </summary>
            public static List<Full> FindBy(Guid? TermID, Guid? SuperTermID, DateTime? BeginDate, DateTime? EndDate, Guid? StartProgramID, Guid? EndProgramID, Guid? ProgramGroupID, bool ShowAttritionStudents)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // All terms are loaded and filtered in memory, with the term text dates parsed
                    // by ToDateTimeNullable. TermID wins over SuperTermID, which wins over the
                    // date overlap. An unreadable begin date counts as MinValue and an unreadable
                    // end date as MaxValue, so a term with no end date overlaps any BeginDate.
                    var termIDs = ctx.tw_Terms.ToList().Where(t =>
                        TermID.HasValue ? t.TermID == TermID.Value
                        : SuperTermID.HasValue ? t.SuperTermID == SuperTermID.Value
                        : (!EndDate.HasValue || (t.BeginDate.ToDateTimeNullable() ?? DateTime.MinValue) <= EndDate.Value)
                            && (!BeginDate.HasValue || (t.EndDate.ToDateTimeNullable() ?? DateTime.MaxValue) >= BeginDate.Value))
                        .Select(t => t.TermID).ToList();

                    var programs = ctx.tw_Programs.ToList();
                    // orderOf gives null for a null or unknown program id, which leaves that end
                    // of the program range open.
                    Func<Guid?, int?> orderOf = id => programs.Where(p => p.ProgramID == id).Select(p => (int?)p.Order).FirstOrDefault();
                    var startOrder = orderOf(StartProgramID);
                    var endOrder = orderOf(EndProgramID);
                    // grouped stays null without ProgramGroupID, meaning no group filter. A group
                    // with no programs gives an empty list, which then matches no program.
                    var grouped = ProgramGroupID.HasValue ? ctx.GetTable<tw_ProgramGroupJoinProgram>().Where(g => g.ProgramGroupID == ProgramGroupID.Value).Select(g => g.ProgramID).ToList() : null;
                    var programIDs = programs.Where(p => (!startOrder.HasValue || p.Order >= startOrder.Value) && (!endOrder.HasValue || p.Order <= endOrder.Value)
                        && (grouped == null || grouped.Contains(p.ProgramID))).Select(p => p.ProgramID).ToList();

                    // admissionIDs is still a deferred query here, so the attrition filter below
                    // is added to it before anything runs.
                    var admissionIDs = from e in ctx.tw_Enrollments
                                       join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                                       where termIDs.Contains(tjp.TermID) && programIDs.Contains(tjp.ProgramID)
                                       select e.AdmissionID;
                    if (!ShowAttritionStudents)
                    {
                        // An admission counts as left when its latest log beginning on or before
                        // today has a leaving status and a non-empty LeftDate that is on or before
                        // today. Both comparisons are done on the date text.
                        var today_str = Galsanex.Common.Lib.Extension.ToProperString(ClientSettingsHelper.ClientNow());
                        var left = from a in ctx.tw_Admissions
                                   let log = a.tw_AdmissionLogs.Where(al => string.Compare(al.BeginDate, today_str) <= 0).OrderByDescending(al => al.BeginDate).FirstOrDefault()
                                   where log != null && log.LeftStatusID != null && log.LeftDate != null && log.LeftDate != "" && string.Compare(today_str, log.LeftDate) >= 0
                                   select a.AdmissionID;
                        admissionIDs = admissionIDs.Where(id => !left.Contains(id));
                    }
                    var studentIDs = ctx.tw_Admissions.Where(a => admissionIDs.Contains(a.AdmissionID)).Select(a => a.StudentID).Inline();
                    return search_query(ctx, null).Where(s => studentIDs.Contains(s.StudentID)).ToList();
                }
            }

            /// <summary>
            /// One row per active condition of each student enrolled by the term and program
            /// choices, limited to the given conditions that are not marked ExcludeCondition (all when none are given) and to the
            /// birthday range (dates of birth are text, compared once read).
            /// </summary>
            public static PagedResult<Full> GetStudentsWithConditions(Guid? TermID, Guid? SuperTermID, Guid? ProgramID, string ChooseTermType, Guid? ProgramGroupID, Guid? StartProgramID, Guid? EndProgramID, string ChooseProgramType, string BirthdayBefore, string BirthdayAfter, List<HealthCondition.Full> HealthConditions, QueryModifier modifier)
            {
                // conditionIDs is null when no conditions are given, and every condition then
                // joins. When every given condition is marked ExcludeCondition the list is empty
                // and no row matches.
                var conditionIDs = HealthConditions == null || HealthConditions.Count == 0 ? null : HealthConditions.Where(x => !x.ExcludeCondition).Select(x => x.HealthConditionID).ToList();
                // The severity pick list is read once and used for the display text of every row.
                var severities = new HealthConditionSeverityPickList().GetItems();
                using (var ctx = NewDataContext)
                {
                    var personIDs = EnrolledPersonIDs(ctx, TermID, SuperTermID, ProgramID, ChooseTermType, ProgramGroupID, StartProgramID, EndProgramID, ChooseProgramType);
                    // Inner joins mean a student needs health info and an active joined condition
                    // to appear. A student with three active conditions gives three rows.
                    var rows = (from s in ctx.tw_Students
                                join p in ctx.tw_Persons on s.PersonID equals p.PersonID
                                join hi in ctx.tw_HealthInfos on s.PersonID equals hi.PersonID
                                join j in ctx.tw_HealthConditionJoinHealthInfos on hi.HealthInfoID equals j.HealthInfoID
                                join c in conditionIDs == null ? ctx.tw_HealthConditions.AsQueryable() : ctx.tw_HealthConditions.Where(x => conditionIDs.Contains(x.HealthConditionID)) on j.HealthConditionID equals c.HealthConditionID
                                where personIDs.Contains(s.PersonID) && j.Active
                                select new Full
                                {
                                    StudentID = s.StudentID,
                                    PersonID = s.PersonID,
                                    Firstname = p.Firstname,
                                    Lastname = p.Lastname,
                                    SearchName = s.SearchName,
                                    DateOfBirth = p.DateOfBirth,
                                    HealthInfoID = hi.HealthInfoID,
                                    HealthConditionJoinHealthInfoID = j.HealthConditionJoinHealthInfoID,
                                    HealthConditionID = c.HealthConditionID,
                                    HealthConditionTitle = c.Title,
                                    HealthConditionType = c.Type,
                                    HealthConditionDescription = c.Description,
                                    HealthConditionSeverity = j.Severity,
                                    HealthConditionSymptoms = j.Symptoms,
                                    HealthConditionTreatment = j.Treatment,
                                    HealthConditionVerified = j.Verified,
                                    HealthConditionNotes = j.Notes,
                                    HealthConditionContactPhysician = j.ContactPhysician,
                                    HealthConditionContactGuardian = j.ContactGuardian,
                                    HealthConditionActive = j.Active
                                }).ToList();
                    // Severity is shown by the pick list's text for its value.
                    foreach (var row in rows)
                        row.HealthConditionSeverityDisplay = severities.Where(x => x.Value == row.HealthConditionSeverity.ToString()).Select(x => x.Text).FirstOrDefault();
                    // The birthday filter runs on the loaded rows. The result then goes through
                    // Apply with the caller's modifier.
                    return InBirthdayRange(rows, BirthdayBefore, BirthdayAfter).AsQueryable().Apply(ctx, modifier, f => f);
                }
            }
            /// <summary>
            /// The persons of the students whose enrollments match the term and program choices,
            /// narrowed by program or program group as EnrollmentDeepSearch does.
            /// </summary>
            static IQueryable<Guid> EnrolledPersonIDs(PlatformDataContext ctx, Guid? TermID, Guid? SuperTermID, Guid? ProgramID, string ChooseTermType, Guid? ProgramGroupID, Guid? StartProgramID, Guid? EndProgramID, string ChooseProgramType)
            {
                // The shape passes the caller's term and program choices with all six completion,
                // graduation and leaving flags set true.
                var shape = new EnrollmentQueryParameterShape { TermID = TermID, SuperTermID = SuperTermID, ProgramID = ProgramID, ChooseTermType = ChooseTermType, ProgramGroupID = ProgramGroupID, StartProgramID = StartProgramID, EndProgramID = EndProgramID, ChooseProgramType = ChooseProgramType,
                    StudentswhoCompletedAcademicYearandContinuedOn = true, StudentswhoGraduatedatendofTermOrAcademicYear = true, StudentleftafterCompletingAcademicSchoolYearDidntGraduate = true, StudentswhoCompletedTermandContinuedOn = true, StudentswhoGraduatedatendofTerm = true, StudentleftaftercompletingTermDidntGraduate = true };
                var enrollmentIDs = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, shape, false);
                var enrollments = ctx.tw_Enrollments.Where(e => enrollmentIDs.Contains(e.EnrollmentID));
                // Program narrowing applies only when ChooseProgramType is exactly "By Program" or
                // "By Program Group" and the matching id is set. Otherwise no program filter is
                // added here.
                if (ChooseProgramType == "By Program" && ProgramID.HasValue) enrollments = enrollments.Where(x => x.tw_TermJoinProgram.ProgramID == ProgramID);
                else if (ChooseProgramType == "By Program Group" && ProgramGroupID.HasValue) enrollments = enrollments.Where(x => ctx.GetTable<tw_ProgramGroupJoinProgram>().Where(pg => pg.ProgramGroupID == ProgramGroupID).Select(pg => pg.ProgramID).Contains(x.tw_TermJoinProgram.ProgramID));
                return enrollments.Select(e => e.tw_Admission.tw_Student.PersonID).Inline();
            }

            /// <summary>
            /// Keeps rows born before BirthdayBefore and after BirthdayAfter; an empty bound is no
            /// bound, and a row whose date of birth does not read as a date is dropped by a bound.
            /// </summary>
            static List<Full> InBirthdayRange(List<Full> rows, string BirthdayBefore, string BirthdayAfter)
            {
                // Both bounds are exclusive: a student born on the BirthdayBefore or BirthdayAfter
                // date itself is dropped. A bound that does not parse counts as unset.
                var before = BirthdayBefore.ToDateTimeNullable();
                var after = BirthdayAfter.ToDateTimeNullable();
                // With no usable bound, the list is returned as is, including rows whose date of
                // birth does not parse.
                if (before == null && after == null)
                    return rows;
                return rows.Where(x =>
                {
                    DateTime dob;
                    if (!DateTime.TryParse(x.DateOfBirth, out dob)) return false;
                    return (before == null || dob < before) && (after == null || dob > after);
                }).ToList();
            }

            /// <summary>
            /// Students registered in the course. ShowLeft as in CourseShowLeftPickList: "Show" keeps
            /// everyone, "OnlyLeft" only students who have left, anything else hides them. Each row
            /// opens in the given view.
            /// </summary>
            public static PagedResult<Full> GetListByCourseID(Guid CourseID, QueryModifier modifier = null, string ShowLeft = null, string ViewName = null)
            {
                using (var ctx = NewDataContext)
                {
                    // Each registered student appears once, however many registrations they hold
                    // in the course.
                    var studentIDs = ctx.tw_Registrations.Where(r => r.CourseID == CourseID).Select(r => r.tw_Enrollment.tw_Admission.StudentID).Distinct().ToList();
                    // IsCurrentlyLeft is called once per student. A non-null result marks the
                    // student as left and later becomes the row's LeftStatus.
                    var left = studentIDs.ToDictionary(id => id, id => IsCurrentlyLeft(id));

                    if (ShowLeft == CourseShowLeftPickList.OnlyLeft) studentIDs = studentIDs.Where(id => left[id] != null).ToList();
                    else if (ShowLeft != CourseShowLeftPickList.ShowLeft) studentIDs = studentIDs.Where(id => left[id] == null).ToList();

                    // Each row's names, date of birth, registration (its enrollment, the course's term, the enrollment's program) and
                    // the registration's final assessment period with its assessment and latest narrative (what the tab's columns,
                    // View Report and Print Reports read) are read first and the rows sorted once read, as Lastname (the list's sort)
                    // is no column of the query.
                    var regs = ctx.tw_Registrations.Where(r => r.CourseID == CourseID).Select(r => new
                    {
                        r.tw_Enrollment.tw_Admission.StudentID, r.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Firstname, r.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Lastname,
                        r.tw_Enrollment.tw_Admission.tw_Student.tw_Person.DateOfBirth, r.RegistrationID, r.EnrollmentID, r.tw_Course.TermID, r.tw_Enrollment.tw_TermJoinProgram.ProgramID,
                        AssessmentPeriodID = r.tw_RegistrationJoinAssessmentPeriods.Where(rjap => rjap.tw_AssessmentPeriod.IsFinal).Select(rjap => (Guid?)rjap.AssessmentPeriodID).FirstOrDefault(),
                        AssessmentTitle = r.tw_RegistrationJoinAssessmentPeriods.Where(rjap => rjap.tw_AssessmentPeriod.IsFinal).Select(rjap => rjap.tw_Assessment.Title).FirstOrDefault(),
                        NarrativeText = r.tw_RegistrationJoinAssessmentPeriods.Where(rjap => rjap.tw_AssessmentPeriod.IsFinal).SelectMany(rjap => rjap.tw_AssessmentNarratives).Where(n => n.tw_AssessmentNarrativeType.Code == AssessmentNarrative.App.DEFAULT_NARRATIVE_TYPE).OrderByDescending(n => n.Modified).Select(n => n.NarrativeText).FirstOrDefault()
                    }).ToList();
                    // The student rows are loaded, then filled in memory from regs. A student with
                    // several registrations in the course takes the first one in regs.
                    return search_query(ctx, modifier).Where(s => studentIDs.Contains(s.StudentID)).ToList().Select(s =>
                    {
                        var reg = regs.First(x => x.StudentID == s.StudentID);
                        s.Firstname = reg.Firstname; s.Lastname = reg.Lastname; s.DateOfBirth = reg.DateOfBirth; s.CourseID = CourseID; s.RegistrationID = reg.RegistrationID; s.EnrollmentID = reg.EnrollmentID;
                        // A course with no term gives Guid.Empty as TermID.
                        s.TermID = reg.TermID.GetValueOrDefault(); s.ProgramID = reg.ProgramID; s.AssessmentPeriodID = reg.AssessmentPeriodID; s.FinalAssessmentTitle = reg.AssessmentTitle; s.FinalReport = reg.NarrativeText;
                        return s;
                    }).AsQueryable().Apply(ctx, modifier, s =>
                    {
                        // The left status and ViewName are set on each row inside the Apply
                        // callback, from the dictionary built above.
                        s.LeftStatus = left[s.StudentID];
                        s.Left = s.LeftStatus != null;
                        s.ViewName = ViewName;
                        return s;
                    });
                }
            }

            /// <summary>
            /// The course's students for an associate: those who have left are hidden.
            /// </summary>
            public static PagedResult<Full> GetListByCourseIDForAssociate(Guid CourseID, QueryModifier modifier = null)
            {
                return GetListByCourseID(CourseID, modifier, CourseShowLeftPickList.HideAttrition, null);
            }

            /// <summary>
            /// The course's current students (those who have left are hidden).
            /// </summary>
            public static PagedResult<Full> GetListByCourseID(Guid CourseID)
            {
                return GetListByCourseID(CourseID, null, CourseShowLeftPickList.HideAttrition, null);
            }
        }
    }
}
