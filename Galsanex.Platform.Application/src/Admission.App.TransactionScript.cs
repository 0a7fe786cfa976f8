using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using Galsanex.Common.Lib.Search;
using System.Data.Common;

namespace Galsanex.Platform.Application
{
	public partial class Admission : GalsanexPlatformObject <Admission , Galsanex.Platform.Application.Data.tw_Admission>, IFilterable
		{
			public partial class App : GalsanexCrudApplicationLogic <Admission , Galsanex.Platform.Application.Data.tw_Admission , Admission.Full , Guid , Admission.App>
		    {
				   

					  /// <summary>
					  /// Re-Admit an Admission (that was closed due to attrition)
					  /// </summary>
					  /// <param name="AdmissionID"></param>
					  /// <param name="MatriculationStatusID"></param>
					  /// <param name="ReadmitDate"></param>
					  /// <param name="TermID">Optional/required if trying to Enroll in a Term and Program</param>
					  /// <param name="ProgramID">Optional/required if trying to Enroll in a Term and Program</param>
					  /// <param name="LeadID">Optional, used when trying to Enroll in a Program from this Lead</param>
					  /// <returns></returns>
					  public static ValidationResultCollection ReadmitAdmission(Guid AdmissionID, Guid? MatriculationStatusID, string ReadmitDate, Guid? TermID, Guid? ProgramID , Guid? LeadID)
					  {
							ValidationResultCollection retVal = ValidationResultCollection.Success;

							using (System.Transactions.TransactionScope scope = TransactionHelper.NewReadCommitted())
							{
								 Admission admission = GalsanexCrudApplicationLogic<Admission, tw_Admission, Admission.Full, Guid, Admission.App>.Get(AdmissionID);


								 //We must EITHER enroll into both a term AND a program. enrolling in a term without a program or a program without a term, makes no sense at all.
								 if (TermID.HasValue && ProgramID.HasValue == false)
									  retVal.AddResult("ProgramID", "Please choose a Program to enroll in.");
								 if (TermID.HasValue == false && ProgramID.HasValue)
									  retVal.AddResult("TermID", "Please choose a Term to enroll in.");


								 if (MatriculationStatusID.HasValue == false)
								 {
									  retVal.AddResult("MatriculationStatusID", "Please indicate the Admission's new Matriculation Status.");

								 }

								 if (String.IsNullOrEmpty(ReadmitDate))
								 {
									  retVal.AddResult("Readmit", "Please set the Re-Admitted Date.");
								 }

								 // Nothing has been written yet, so leaving the scope without
								 // Complete changes nothing.
								 if (retVal.WasSuccessful == false) return retVal;

								 // Value is safe here because a missing status was already
								 // rejected above.
								 MatriculationStatus newStatus = MatriculationStatus.App.Get(MatriculationStatusID.Value);



								 //Before even creating a new AdmissionLog, check to make sure that the current AdmissionLog is 'closed'...
								 AdmissionLog lastLog = AdmissionLog.App.GetLatest(AdmissionID);
								 //make sure the last status is 'closed' - you can't re-open an already open log, so throw an error about this.
								 if (AdmissionLog.App.IsLogOpen(lastLog) == true)
								 {
									  retVal.AddResult("AdmissionID", "This admission log is already currently <em>open</em> with a status such as 'currently active' (i.e., it is not currently <em>closed</em>), therefore it cannot be re-open. You must close the student's admission log by changing the matriculation status to an attrition type like 'left' or 'witdrawn' before you can then re-open the admission log with a new open status.");
									  return retVal;
								 }

								 // Dates are compared as strings, so this check holds only if the
								 // stored format sorts in date order. Only a Left Date strictly
								 // later than the re-admit date is rejected, so a same-day
								 // re-admit passes.
								 if (String.Compare(lastLog.LeftDate, ReadmitDate, false) > 0)
								 {
									  retVal.AddResult("Readmit", string.Format("The Re-Admit Date must be after {0} (the last Left Date for this Admission)", lastLog.LeftDate));
									  return retVal;
								 }


								 AdmissionLog newLog = AdmissionLog.App.New();
								 newLog.MatriculationStatusID = MatriculationStatusID.Value;
								 newLog.BeginDate = ReadmitDate;
								 newLog.AdmissionID = AdmissionID;
								 retVal += AdmissionLog.App.Update(newLog);


								 // Attrition joins are revoked only once the new log has been
								 // written, for the academic years and terms that match the
								 // re-admit date.
								 if (retVal.WasSuccessful == true)
								 {
									  List<SuperTerm> superTerms = SuperTerm.App.GetByDateFor(AdmissionID, ReadmitDate);
									  List<Term> terms = Term.App.GetByDateFor(AdmissionID, ReadmitDate);
									  retVal += AttritionStatusJoin.App.RevokeFor(admission.StudentID, superTerms, terms);
								 }


								 if (retVal.WasSuccessful && TermID.HasValue && ProgramID.HasValue) //enroll
								 {

									  //get the termJoinProgram ID first w/ that combo.
									  TermJoinProgram tjp = TermJoinProgram.App.Get(TermID.Value, ProgramID.Value);
									  if (tjp == null)
									  {
											retVal.AddResult("ProgramID", "The Program indicated is not part of the Term, please choose a different Program.");
											// Returning here skips scope.Complete, so the new log
											// and the revoked attrition statuses from above are
											// rolled back along with this failure.
											return retVal;
									  }

									  //First check to see if this Admission is already enrolled in the TermJoinProgram
									  Enrollment.Full already = Enrollment.App.GetAlready(AdmissionID, tjp.TermJoinProgramID);

									  // An existing enrollment in the same term and program is not
									  // an error; the re-admit still succeeds without adding a
									  // duplicate.
									  if (already == null)
									  {


											Enrollment enrollment = Enrollment.App.New(); //not created with the admission because the log is already created in this method
											enrollment.EnrollmentDate = ReadmitDate;
											enrollment.AdmissionID = AdmissionID;
											enrollment.TermJoinProgramID = tjp.TermJoinProgramID;
											// LeadID may be null; the enrollment is then tied to
											// no lead.
											enrollment.LeadID = LeadID;
											retVal += Enrollment.App.Update(enrollment);
									  }

								 }

								 


							  // Any failed step leaves the scope incomplete, so disposing it rolls
							  // back every write made in this method.
							  if (retVal.WasSuccessful == true) scope.Complete();
							}

							return retVal;
					  }

					  /// <summary>
					  /// Defer enrollment for the given admission
					  /// </summary>
					  /// <param name="AdmissionID"></param>
					  /// <param name="DeferUntilDate">Can be null</param>
					  /// <param name="DoFutureEnroll">Whether to create a future enrollment in the given term and program</param>
					  /// <param name="DeferTermID"></param>
					  /// <param name="DeferProgramID"></param>
					  /// <param name="DeferredNote"></param>
					  /// <param name="TieToLeadID"></param>
					  public static ValidationResultCollection DeferAdmission(Guid AdmissionID, string DeferUntilDate, bool DoFutureEnroll
						  , Guid? DeferTermID, Guid? DeferProgramID, string DeferredNote, Guid? TieToLeadID)
					  {
							ValidationResultCollection retVal = ValidationResultCollection.Success;

							using (System.Transactions.TransactionScope scope = TransactionHelper.NewReadCommitted())
							{
								 Admission currentAdmission = GalsanexCrudApplicationLogic<Admission, tw_Admission, Admission.Full, Guid, Admission.App>.Get(AdmissionID);

								 // The Deferred status is looked up by title. Throwing inside the
								 // scope rolls back and lets the exception reach the caller.
								 MatriculationStatus deferedStatus = MatriculationStatus.App.Get("Deferred");
								 if (deferedStatus == null) throw new Exception("The Deferred Matriculation Status does not exist!  Please contact Tech Support and they will fix this.");
							
								 //when deferring, you are ending the current admission's enrollment and creating a new future one
								 //we cannot defer if the student has currently already been enrolled in a term or academic year...
								 //You must 'withdraw' a student from existing terms or academic year first before you defer.
								 string today = ClientSettingsHelper.ClientNow().ToProperString();
								 List<SuperTerm> superTerms = SuperTerm.App.GetLatestFor(AdmissionID, today);
								 List<Term> terms = Term.App.GetLatestFor(AdmissionID, today);

								
								 // The message is built as HTML with <br/> separators, so it is
								 // meant for display in a page.
								 string mBadMsg = "Unable to defer enrollment because the student is already currently enrolled in:<br/> ";
								 bool hasMsg = false;
								 if(superTerms.Count > 0) 
								 {
									  mBadMsg += "Academic Year(s): " + string.Join(", ", superTerms.Select(x => x.Title).ToArray());
									  hasMsg = true;
								 }

								 if (terms.Count > 0)
								 {
									  if (hasMsg == true) mBadMsg += "<br/>";
									  mBadMsg += "Terms(s): " + string.Join(", ", terms.Select(x => x.Title).ToArray());
									  hasMsg = true;
								 }

								
								 if(hasMsg == true)
									 retVal.AddResult("ChangeChoice",  mBadMsg);
 
								 if (retVal.WasSuccessful == false) return retVal;

								 // Term, program and Defer Until Date are required only for a
								 // future enrollment; a plain deferral needs none of them.
								 if (DoFutureEnroll == true)
								 {
									  if (DeferTermID.HasValue == false) retVal.AddResult("DeferTermID", "Please indicate the Future Term");
									  if (DeferProgramID.HasValue == false) retVal.AddResult("DeferProgramID", "Please indicate the Future Program");
									  if (String.IsNullOrEmpty(DeferUntilDate)) retVal.AddResult("DeferUntilDate", "The Defer Until Date is required when doing a Future Enrollment");

									  if (retVal.WasSuccessful == false) return retVal;
								 }


								 //Before even creating a new AdmissionLog, check to make sure that the current AdmissionLog is open...
								 AdmissionLog lastLog = AdmissionLog.App.GetLatest(AdmissionID);
								 //make sure the last status is open - you can't defer an already closed log, so throw an error about this.
								 if (AdmissionLog.App.IsLogOpen(lastLog) == false)
								 {
									  retVal.AddResult("AdmissionID", "This admission log is already currently <em>closed</em> with a status such as 'left' or 'withdrawn' (i.e., it is not currently <em>open</em>), therefore it cannot be re-closed. You must re-admit the student, thus opening a new admission log, before you can close the admission log again with a new 'left' status.");
									  return retVal;
								 }


								 string leftDate = ClientSettingsHelper.ClientNow().ToProperString();

								 // The current log is closed with Deferred as its left status, so
								 // a later re-admit sees it as closed.
								 lastLog.LeftStatusID = deferedStatus.MatriculationStatusID;
								 lastLog.LeftDate = leftDate;
								 lastLog.LeftReason = DeferredNote;

								 retVal += AdmissionLog.App.Update(lastLog);

								 if (retVal.WasSuccessful == false) return retVal;

								 //at this point, we are reasonably confident that the student is NOT currently enrolled in anything
								 //also confident, that the last AdmissionLog is 'closed', so let's create a new log with the
								 //previous matriculation status, and the DeferUntilDate --- if we have one, it is entirely optional.

								 if (String.IsNullOrEmpty(DeferUntilDate) == false && String.Compare (leftDate, DeferUntilDate, false) >= 0)
								 {
									  retVal.AddResult("DeferUntilDate", "The Defer Until date must be AFTER today.");
									  return retVal;
								 }
								 // Without a Defer Until Date no new log is opened and the
								 // admission stays closed.
								 if (String.IsNullOrEmpty(DeferUntilDate) == false)
								 {
									  AdmissionLog deferralLog = AdmissionLog.App.New();
									  // The new log reopens the admission with the status it had
									  // before the deferral, starting on the Defer Until Date.
									  deferralLog.MatriculationStatusID = lastLog.MatriculationStatusID;
									  deferralLog.BeginDate = DeferUntilDate;
									  deferralLog.AdmissionID = AdmissionID;

									  retVal += AdmissionLog.App.Update(deferralLog);
								 }

								 //create a new enrollment for future use
								 if (retVal.WasSuccessful && DoFutureEnroll == true)
								 {
									  //get the termJoinProgram ID first w/ that combo.
									  TermJoinProgram tjp = TermJoinProgram.App.Get(DeferTermID.Value, DeferProgramID.Value);
									  // Unlike the other checks this throws, which rolls back the
									  // close and the deferral log.
									  if (tjp == null) throw new System.Exception("The Program indicated is not part of the Term, please try a different Program");

									  //always use a new enrollment with auto create admissionlog because the one above was the original enrollment that now has been deferred
									  Enrollment enrollment = Enrollment.App.NewWithAdmissionID(AdmissionID);
									  enrollment.EnrollmentDate = DeferUntilDate;
									  enrollment.TermJoinProgramID = tjp.TermJoinProgramID;
									  enrollment.LeadID = TieToLeadID;
									  retVal += Enrollment.App.Update(enrollment);
									  if (retVal.WasSuccessful)
									  {
											// Callers get the new EnrollmentID back through Data.
											ParameterDictionary p = new ParameterDictionary();
											p["EnrollmentID"] = enrollment.EnrollmentID;
											retVal.Data = p;
									  }
								 }


								 

							  if (retVal.WasSuccessful == true) scope.Complete();
							}

							return retVal;
					  }

					  /// <summary>
					  /// Checks the matriculation status and each admission in the list
					  /// </summary>
					  /// <param name="ChangeToMatriculationStatusID"></param>
					  /// <param name="AdmissionIDs"></param>
					  public static ValidationResultCollection UpdateStatuses(Guid ChangeToMatriculationStatusID, List<Guid> AdmissionIDs)
					  {
							// Bad input here throws instead of returning validation results.
							ValidateParameter.EnsureGuidIsNotEmpty<Admission.App>(ChangeToMatriculationStatusID, "ChangeToMatriculationStatusID", "UpdateStatuses", true);
							if (AdmissionIDs == null || AdmissionIDs.Count == 0) throw new System.Exception("Please provide at least one Admission!");



							MatriculationStatus status = MatriculationStatus.App.Get(ChangeToMatriculationStatusID);
							if (status == null) throw new System.Exception("The matriculation status provided does not exist!");
							

							ValidationResultCollection r = ValidationResultCollection.Success;
							foreach (Guid gAdmission in AdmissionIDs)
							{
								 Admission admission = GalsanexCrudApplicationLogic<Admission, tw_Admission, Admission.Full, Guid, Admission.App>.Get(gAdmission);
								 if (admission != null)
								 {
								 }
							}
							 return r;
					  }

						  public static ValidationResultCollection AdmitInquiryWithUpdate(Guid InquiryID, Guid ClassOfID, bool Enroll, Guid? TermID)
						  {
			 

								ValidationResultCollection r = ValidationResultCollection.Success;

		 
								string warningMsg = null;
										using (System.Transactions.TransactionScope scope = TransactionHelper.NewReadCommitted())
										{
											Inquiry inquiry = GalsanexCrudApplicationLogic<Inquiry, tw_Inquiry, Inquiry.Full, Guid, Inquiry.App>.Get(InquiryID);
											if (inquiry == null) throw new System.Exception("The inquiry indicated in AdmitInquiry does not exist!");
  

											// Guid.Empty means "keep the inquiry's own Class Of";
											// a value is required only when the inquiry has none.
											if (!inquiry.ClassOfID.HasValue && ClassOfID == Guid.Empty) r.AddResult("ClassOfID", "Please indicate a Class Of value!"); 
											
											if(Enroll && !TermID.HasValue) r.AddResult("TermID", "A Term is required when Enrolling this inquiry!");
											if (r.WasSuccessful == false) return r;

										  
											if (inquiry.ClassOfID != ClassOfID && ClassOfID != Guid.Empty)
											{
												  inquiry.ClassOfID = ClassOfID;
												  r += Inquiry.App.Update(inquiry);
											}
											// Value is safe: either the inquiry already had a
											// Class Of or one was just set above.
											ClassOfID = inquiry.ClassOfID.Value;

											Person person = null;
											// Falls back to the current term setting. When Enroll
											// is true, TermID is required, so tempTermID equals
											// TermID.
											Guid? tempTermID = TermID ?? ClientSettingBase<Guid?, CurrentTerm>.GetOtherOrValue(); 
											Student student = null;

											if (inquiry.StudentID.HasValue)
											{
												//we already have a student and presumably a person...
												student = Student.App.Get(inquiry.StudentID.Value);
												person = Person.App.Get(student.PersonID);
											}

											if (!inquiry.StudentID.HasValue)
											{
												//we are creating a new person/student/admission/ with some standard data
												//provided by the Lead's stuff.
												PagedResult<InquiryJoin.Full> join = InquiryJoin.App.GetByInquiryID(InquiryID);

												/*take what we currently don't have that they provided and store that new info/and
												 * link up to the person record who has similar DOB/and name (if DOB is supplied)
												 * Actually, if DOB is supplied, we need to check to see if there already is a person exists
												 * with the DOB/Name combo which matches...then link them... if DOB isn't supplied
												 * then we cannot link things...*/

												if (inquiry.DateOfBirth.HasValue)
												{
													  List<Person> people = Person.App.FindByNameAndDOB(inquiry.Firstname, inquiry.Lastname, inquiry.DateOfBirth);
													  if (people != null && people.Count > 0)
															person = people.Where(x => x.DateOfBirth != null && x.DateOfBirth == inquiry.DateOfBirth.ToProperString()).FirstOrDefault();
												}

												if (person == null) //could not find a dup, so lets create a new person
												{
													  person = Person.App.New();
													  person.Firstname = inquiry.Firstname;
													  person.Lastname = inquiry.Lastname;
													  person.Gender = inquiry.Gender;
													  person.DateOfBirth = inquiry.DateOfBirth.ToProperString();
													  person.HeardAboutDate = inquiry.HeardAboutDate.ToProperString();
													  person.HeardAboutID = inquiry.HeardAboutID;
													  person.HeardAboutOther = inquiry.HeardAboutOther;

													  r += Person.App.Update(person);
												}




												// Guardian links and addresses are added only when
												// the inquiry had no student yet and carries linked
												// parents.
												if (r.WasSuccessful && join != null && join.Count > 0)
												{
													  //our new student needs guardians...and we have these people in the lead as a 'parent'
													  PagedResult<PersonJoin.Full> existingLinks = PersonJoin.App.GetByPersonID(person.PersonID);
													  foreach (InquiryJoin.Full ij in join)
													  {
															//add a person join (relative) for each lead-parent
															//we need to first check that one doesn't already exist between these two - from a previous inquiry/person/student
															//or of course we could have just created this person...
															if (existingLinks == null || existingLinks.Where(x => x.OtherPersonID == ij.PersonID).FirstOrDefault() == null)
															{
																  PersonJoin pj = PersonJoin.App.New();
																  pj.IsGuardian = true;
																  pj.PersonID = ij.PersonID;
																  pj.OtherPersonID = person.PersonID; //the student we just created
																  pj.RelativeTypeID = ij.RelativeTypeID;

																  r += PersonJoin.App.Update(pj);
															}

															//take the defualt address from the parent/lead and copy it to the student
															AddressJoin.Composite defaultAddressFromParent = AddressJoin.App.GetDefaultForParent(ij.PersonID);
															if (defaultAddressFromParent != null)
															{
																  AddressJoin aj = AddressJoin.App.New();
																  aj.AddressTypeID = defaultAddressFromParent.AddressTypeID;
																  aj.AddressID = defaultAddressFromParent.AddressID;
																  aj.ParentID = person.PersonID;
																  aj.ParentSystemClassID = person.GetSystemClassId();
																  aj.ReceiveMail = defaultAddressFromParent.ReceiveMail;
																  aj.SendOfficialDocs = defaultAddressFromParent.SendOfficialDocs;

																  r += AddressJoin.App.Update(aj);

															}
													  }

												}
											}

											if (r.WasSuccessful && !inquiry.StudentID.HasValue)
											{
												//the person exists, but there is no student yet, or there are multiple students
												//so what we need to do is to see if this person already has a student role
												//which matches the 'current' person (if we found an exsiting person) or if
												//this is a brand new person (from a new inquiry) we know they have no student records

												PagedResult<Student.Full> studentInfo = Student.App.GetByPersonID(person.PersonID);
												// A person found by name and date of birth may
												// already have a student role; the first one is
												// reused.
												if (studentInfo == null || studentInfo.Count == 0)
												{
													  student = Student.App.NewWithAppRole();
													  student.PersonID = person.PersonID;

													  r += Student.App.Update(student);
												}
												else
												{
													  student = studentInfo.FirstOrDefault(); //assume one		
												}
											}

											//multiple inquiries for a student require that we do this 
											//for any inquiry/person/student with no admission id...
											if (r.WasSuccessful)
											{

												// An admission the inquiry already points to wins
												// over a lookup by term.
												Admission admssion = inquiry.UseExistingAdmissionID.HasValue ? GalsanexCrudApplicationLogic<Admission, tw_Admission, Admission.Full, Guid, Admission.App>.Get(inquiry.UseExistingAdmissionID.Value) : null; 
												if (admssion == null)
												{
												   PagedResult<Admission.Full> admissions = GetByStudentID(student.StudentID);
													if (admissions != null && admissions.Count > 0)
													{
														 admssion = admissions.Where(x => x.AdmittedTermID == tempTermID).FirstOrDefault();
														 // Throwing inside the scope rolls back any person,
														 // student or guardian records created above.
														 if (admssion != null) throw new System.Exception("The student is already admitted to this term!  Please use the existing admission record.");
													}

													if (admssion == null)
													{
														 admssion = Admission.App.New();
														 admssion.AdmittedTermID = tempTermID;
														 admssion.AdmittedProgramID = inquiry.InquiryFor;
														 // AdmittedDate uses the server clock, while the
														 // enrollment date below uses ClientNow.
														 admssion.AdmittedDate = DateTime.Now.MakeStartDate().ToProperString();
														 admssion.StudentID = student.StudentID;
														 admssion.ClassOfID = inquiry.ClassOfID ?? Guid.Empty;
														 admssion.InquiryID = inquiry.InquiryID;
														 r += Admission.App.Update(admssion);
													}


													if (r.WasSuccessful)
													{
														 inquiry.StudentID = student.StudentID; //link the student that we just created/or found, with this inquiry
														 inquiry.UseExistingAdmissionID = admssion.AdmissionID;
														 r += Inquiry.App.Update(inquiry);


														 if (Enroll == true)
														 {
															  // TermID.Value is safe because Enroll without a term
															  // was rejected above.
															  TermJoinProgram tjp = TermJoinProgram.App.Get(TermID.Value, inquiry.InquiryFor);
															  // A term and program that are not tied together does
															  // not fail the admit; the admission still commits
															  // and the warning is returned in Message.
															  if (tjp == null)
															  {
																	Term term = GalsanexCrudApplicationLogic<Term, tw_Term, Term.Full, Guid, Term.App>.Get(tempTermID.Value);
																	Program program = GalsanexCrudApplicationLogic<Program, tw_Program, Program.Full, Guid, Program.App>.Get(inquiry.InquiryFor);
																	warningMsg = string.Format("I was able to Admit the inquiry, but was unable to enroll:  The term and program are not tied together so I cannot enroll.  Term is {0} and Program is {1}", term.Title, program.Title);
															  }

															  if (tjp != null) //if it is null, then set the warning
															  {
																	Enrollment enrollment = Enrollment.App.NewWithAdmissionID(admssion.AdmissionID);
																	enrollment.EnrollmentDate = ClientSettingsHelper.ClientNow().ToProperString();
																	enrollment.TermJoinProgramID = tjp.TermJoinProgramID;
																	r += Enrollment.App.Update(enrollment);
															  }
														 }
													}
												}
											}



											if (r.WasSuccessful)
											{
												// The inquiry is marked complete last, so it only
												// counts as done when every earlier step succeeded.
												r += Inquiry.App.MarkComplete(InquiryID);

												if (r.WasSuccessful)
												{
													 scope.Complete();
													 r.Message = warningMsg ?? "The inquiry was admitted."; //lets callers tell whether the admit succeeded fully or with a warning
												}

											}
										}

										   

										return r;
						  }


					  /// <summary>
					  /// This version if for admiting a lead, NOT yet an enrollment, so don't use it for the sequential enrollment form at the end of admitting
					  /// an Inquiry...(AdmitInquiry needs to be used instead)
					  /// </summary>
					  /// <param name="LeadID"></param>
					  /// <param name="NewChoice"></param>
					  /// <param name="AdmittedDate"></param>
					  /// <param name="LeadAdmittedTermID"></param>
					  /// <param name="AdmittedProgramID"></param>
					  /// <param name="ClassOfID">The class of is won't be null or Empty at this point, but could be if the lead wasn't going to take the
					  /// inital field</param>
					  /// <returns></returns>
					  public static ValidationResultCollection AdmitOnlyLeadWithUpdateForUI(Guid LeadID, string NewChoice
									  , string AdmittedDate, Guid LeadAdmittedTermID, Guid AdmittedProgramID, Guid? ClassOfID)
					  {
		 
							ParameterDictionary dic = new ParameterDictionary();
							dic["NewChoice"] = NewChoice;
							dic["AdmittedDate"] = AdmittedDate;
							dic["LeadAdmittedTermID"] = LeadAdmittedTermID;
							dic["AdmittedProgramID"] = AdmittedProgramID;
							// ClassOfID is added only when present, so the callee can tell it was
							// not supplied and fill a default.
							if (ClassOfID.HasValue == true) dic["ClassOfID"] = ClassOfID;

							return AdmitOnlyLeadWithUpdateForUIChanges(LeadID, dic);
					  }

					  public static ValidationResultCollection AdmitOnlyLeadWithUpdateForUIChanges(Guid LeadID, ParameterDictionary Changes)
					  {
							// AlsoEnroll is always forced off here, whatever the caller passed.
							Changes["AlsoEnroll"] = false; //no enroll, only admit

							Lead.Full a = Lead.App.GetFullForAdmit(LeadID);
							// NewChoice and AdmittedDate from the caller are always overwritten,
							// so the admitted date is always the server's current date.
							Changes["NewChoice"] = "Admit Now";
							Changes["AdmittedDate"] = DateTime.Now.Date.ToProperString();
 
							// If term or program is missing, both term and program are replaced
							// from the lead; a missing Class Of is filled below. A caller sending
							// term and program but no Class Of keeps its term and program.
							if ((Changes.ContainsKey("LeadAdmittedTermID") && Changes.ContainsKey("AdmittedProgramID")) == false || Changes.ContainsKey("ClassOfID") == false)
							{
								 //both of these were not provided and we can't really trust the lead to have these when the form is
								 //getting the defaults from somewhere else, so get them from the db
								 if ((Changes.ContainsKey("LeadAdmittedTermID") && Changes.ContainsKey("AdmittedProgramID")) == false)
								 {
									  Changes["LeadAdmittedTermID"] = a.TermID ?? ClientSettingBase<Guid?, CurrentTerm>.GetValue(); //the lead doesn't know of its admittedTermID ....then...we assume it is 'next' or current
									  Changes["AdmittedProgramID"] = a.ProgramID;
								 }

								 if (Changes.ContainsKey("ClassOfID") == false)
								 {
									  // A lead with no Class Of falls back to an "Unknown" Class
									  // Of dated 1901-01-01, fetched or created by GetOrCreate.
									  Changes["ClassOfID"] = a.ClassOfID ?? ClassOf.App.GetOrCreate("Unknown", new System.DateTime(1901, 1, 1)).ClassOfID;
								 }
							}







							return AdmitLeadWithUpdateForUI(LeadID, Changes);
					  }

						 
			}
		}
}
