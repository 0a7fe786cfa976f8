/*
 * Builds the rows of a student vaccination report from a filtered query. GetRawData reads the
 * filter values out of the report parameters and passes them, with the query modifier, to
 * Student.App.GetStudentsWithVaccinations. It keeps only the chosen students when a selection is
 * given. It then copies each returned item into a new row, spreading its numbered doses into fixed
 * date columns and joining their notes into one text. The other overrides give the datasource
 * framework a fixed identity, a title, the view type, a default sort and the property that links a
 * row to its parent record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// Serves both as the report's datasource and as its row type. Each instance built in
    /// GetRawData is one row for one item returned by the vaccination query.
    /// </summary>
    public class StudentVaccinationCheckDatasource : GalsanexDatasourceBase<HealthInfo, StudentVaccinationCheckDatasource, StudentVaccinationCheckDatasource>
    {
        /// <summary>
        /// Nullable, so a row can be built for an item that carries no health record id.
        /// </summary>
        public Guid? HealthInfoID { get; set; }
        /// <summary>
        /// Filled from the item's FirstNameForExport rather than a plain first name field, and
        /// LastName likewise comes from LastNameForExport. MiddleName and NickName are copied from
        /// their same-named fields.
        /// </summary>
        public string Firstname { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string NickName { get; set; }
        /// <summary>
        /// Kept as a string exactly as the query item supplies it. No date parsing or formatting
        /// happens in this class, and the same holds for every date column below.
        /// </summary>
        public string DateofBirth { get; set; }
        public string StudentIdentification { get; set; }
        public string GovernmentIdentification { get; set; }

        /// <summary>
        /// Filled from CurrentProgramTitle. The academic year column takes the item's
        /// CurrentSuperTermTitle and the term column its CurrentTermJoinProgramTitle.
        /// </summary>
        public string CurrentEnrollmentProgram { get; set; }
        public string CurrentEnrollmentAcademicYear { get; set; }
        public string CurrentEnrollmentTerm { get; set; }

        public string VaccineTitle { get; set; }
        /// <summary>
        /// Copied from the item's own DoseInfo text. It is not built from the Doses collection that
        /// fills the numbered columns.
        /// </summary>
        public string DoseInfo { get; set; }
        /// <summary>
        /// Copied from the item's Completed flag. This class does not work it out from the doses.
        /// </summary>
        public bool VaccinationComplete { get; set; }
        /// <summary>
        /// Copied from the item's IsRequired flag without looking at the doses.
        /// </summary>
        public bool IsRequired { get; set; }
        /// <summary>
        /// True whenever the item's Verified text is non-empty, whatever it says, and false for
        /// null or "". For example, any date string gives true.
        /// </summary>
        public bool DosesVerified { get; set; }
        /// <summary>
        /// Copied from the item's own VaccinatedDate, and LatestDoseExpirationDate from its
        /// ExpirationDate. They are not worked out from the numbered doses, so nothing here keeps
        /// them equal to the highest filled dose column.
        /// </summary>
        public string LatestDoseVaccinationDate { get; set; }
        public string LatestDoseExpirationDate { get; set; }
        /// <summary>
        /// Holds the per-dose notes built in GetRawData, each labelled with its dose number and
        /// joined in dose order.
        /// </summary>
        public string Notes { get; set; }
        /// <summary>
        /// The numbered dose columns stay null unless a dose with that exact DoseInt exists. Dose
        /// numbers outside 1 to 10 never reach any column or the notes.
        /// </summary>
        public string Dose01VaccinationDate { get; set; }
        public string Dose02VaccinationDate { get; set; }
        public string Dose03VaccinationDate { get; set; }
        public string Dose04VaccinationDate { get; set; }
        public string Dose05VaccinationDate { get; set; }
        public string Dose06VaccinationDate { get; set; }
        public string Dose07VaccinationDate { get; set; }
        public string Dose08VaccinationDate { get; set; }
        public string Dose09VaccinationDate { get; set; }
        public string Dose10VaccinationDate { get; set; }
        /// <summary>
        /// Each dose number fills its vaccination, expiration and verified columns at once from the
        /// same dose record, so the three columns for one number always come from one dose.
        /// </summary>
        public string Dose01ExpirationDate { get; set; }
        public string Dose02ExpirationDate { get; set; }
        public string Dose03ExpirationDate { get; set; }
        public string Dose04ExpirationDate { get; set; }
        public string Dose05ExpirationDate { get; set; }
        public string Dose06ExpirationDate { get; set; }
        public string Dose07ExpirationDate { get; set; }
        public string Dose08ExpirationDate { get; set; }
        public string Dose09ExpirationDate { get; set; }
        public string Dose10ExpirationDate { get; set; }
        /// <summary>
        /// Holds the dose's Verified text as is. Unlike DosesVerified, it is not turned into a
        /// bool.
        /// </summary>
        public string Dose01VerifiedDate { get; set; }
        public string Dose02VerifiedDate { get; set; }
        public string Dose03VerifiedDate { get; set; }
        public string Dose04VerifiedDate { get; set; }
        public string Dose05VerifiedDate { get; set; }
        public string Dose06VerifiedDate { get; set; }
        public string Dose07VerifiedDate { get; set; }
        public string Dose08VerifiedDate { get; set; }
        public string Dose09VerifiedDate { get; set; }
        public string Dose10VerifiedDate { get; set; }

        /// <summary>
        /// Runs the filtered query, optionally narrows it to the selected students, then flattens
        /// each student's doses into fixed columns. Output order follows the query's order.
        /// </summary>
        public override List<StudentVaccinationCheckDatasource> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // Every filter comes from the parameter dictionary by exact key string. A key renamed
            // here stops matching what the report supplies.
            var studentsources = Student.App.GetStudentsWithVaccinations(Parameters.GetValueOr<Guid?>("TermID"), Parameters.GetValueOr<Guid?>("SuperTermID"), Parameters.GetValueOr<Guid?>("ProgramID"), Parameters.GetValueOr<string>("ChooseTermType"), Parameters.GetValueOr<Guid?>("ProgramGroupID"), Parameters.GetValueOr<Guid?>("StartProgramID"), Parameters.GetValueOr<Guid?>("EndProgramID"), Parameters.GetValueOr<string>("ChooseProgramType"), Parameters.GetValueOr<string>("BirthdayBefore"), Parameters.GetValueOr<string>("BrithdayAfter"), Parameters.GetValueOr<List<HealthVaccination.Full>>("HealthVaccinations"), modifier);
            List<Student.Full> studentlist = new List<Student.Full>();
            // A null or empty selection means every queried student is included. A non-empty
            // selection is applied after the query, so the term, program and birth date filters
            // still narrow it.
            if(Selected != null && Selected.Count > 0)
            {
                // A student whose StudentID is not in Selected is dropped. Ids in Selected that
                // match no returned item add nothing, and a repeated id does not repeat rows,
                // because the filter runs over the query result.
                studentlist = studentsources.Where(x => Selected.Contains(x.StudentID)).ToList();
            }
            else
                studentlist = studentsources.ToList();

            // One row per kept item, so the result has as many rows as studentlist, in the same
            // order.
            var results = new List<StudentVaccinationCheckDatasource>();
            foreach (var student in studentlist)
            {
                // A new instance is made per item because the class is both datasource and row
                // type. GetRawData leaves the properties of the instance it runs on untouched.
                var datasource = new StudentVaccinationCheckDatasource
                {
                    DateofBirth = student.DateOfBirth,
                    DoseInfo = student.DoseInfo,
                    DosesVerified = !string.IsNullOrEmpty(student.Verified),
                    Firstname = student.FirstNameForExport,
                    GovernmentIdentification = student.GovernmentIdentification,
                    IsRequired = student.IsRequired,
                    LastName = student.LastNameForExport,
                    LatestDoseExpirationDate = student.ExpirationDate,
                    LatestDoseVaccinationDate = student.VaccinatedDate,
                    MiddleName = student.MiddleName,
                    NickName = student.NickName,
                    StudentIdentification = student.StudentIdentification,
                    VaccinationComplete = student.Completed,
                    VaccineTitle = student.VaccineTitle,
                    HealthInfoID = student.HealthInfoID,
                    CurrentEnrollmentProgram = student.CurrentProgramTitle,
                    CurrentEnrollmentAcademicYear = student.CurrentSuperTermTitle,
                    CurrentEnrollmentTerm = student.CurrentTermJoinProgramTitle
                };
                // Starts empty so the first note found is written without a leading separator.
                var notes = "";
                // When Doses is null, every dose column stays null and Notes becomes an empty
                // string, never null.
                if (student.Doses != null)
                {
                    // Each of the ten lookups below scans this collection again from the start for
                    // one exact DoseInt.
                    var doses = student.Doses;
                    // When several doses share a number, only the first in sequence order is used.
                    // The later ones contribute no dates and no notes.
                    var dose = doses.Where(x => x.DoseInt == 1).FirstOrDefault();
                    // A missing dose number leaves its three columns null and adds no note, so
                    // gaps are allowed. For example, doses 1 and 3 can be filled while dose 2
                    // stays empty.
                    if(dose != null)
                    {
                        // Values are copied as given, so a found dose with a null date still
                        // leaves that column null.
                        datasource.Dose01ExpirationDate = dose.ExpirationDate;
                        datasource.Dose01VaccinationDate = dose.VaccinatedDate;
                        datasource.Dose01VerifiedDate = dose.Verified;
                        // No separator check is needed here because dose 1 is always the first
                        // note added.
                        if (!string.IsNullOrEmpty(dose.Notes))
                            notes = string.Format("Dose 1 Notes: {0}", dose.Notes);
                    }

                    // From dose 2 on, the same block repeats with only the number and target
                    // columns changed. A change to the note format or to the copied fields has to
                    // be made in all ten blocks to keep the columns consistent.
                    dose = doses.Where(x => x.DoseInt == 2).FirstOrDefault();
                    if (dose != null)
                    {
                        datasource.Dose02ExpirationDate = dose.ExpirationDate;
                        datasource.Dose02VaccinationDate = dose.VaccinatedDate;
                        datasource.Dose02VerifiedDate = dose.Verified;
                        // A null or "" note is skipped entirely, so it adds neither a label nor a
                        // separator.
                        if (!string.IsNullOrEmpty(dose.Notes))
                        {
                            // Notes are joined with ", " in ascending dose order, skipping missing
                            // doses and doses with empty notes. For example, dose 1 "sore arm" and
                            // dose 3 "late" give "Dose 1 Notes: sore arm, Dose 3 Notes: late".
                            if (String.IsNullOrEmpty(notes))
                                notes = string.Format("Dose {0} Notes: {1}", dose.DoseInt, dose.Notes);
                            else
                                notes = string.Format("{0}, Dose {1} Notes: {2}", notes, dose.DoseInt, dose.Notes);
                        }
                    }

                    // If dose 3 has a note but doses 1 and 2 had none, notes is still empty here,
                    // and the first branch writes it without a leading ", ".
                    dose = doses.Where(x => x.DoseInt == 3).FirstOrDefault();
                    if (dose != null)
                    {
                        datasource.Dose03ExpirationDate = dose.ExpirationDate;
                        datasource.Dose03VaccinationDate = dose.VaccinatedDate;
                        datasource.Dose03VerifiedDate = dose.Verified;
                        if (!string.IsNullOrEmpty(dose.Notes))
                        {
                            if (String.IsNullOrEmpty(notes))
                                notes = string.Format("Dose {0} Notes: {1}", dose.DoseInt, dose.Notes);
                            else
                                notes = string.Format("{0}, Dose {1} Notes: {2}", notes, dose.DoseInt, dose.Notes);
                        }
                    }

                    dose = doses.Where(x => x.DoseInt == 4).FirstOrDefault();
                    if (dose != null)
                    {
                        datasource.Dose04ExpirationDate = dose.ExpirationDate;
                        datasource.Dose04VaccinationDate = dose.VaccinatedDate;
                        datasource.Dose04VerifiedDate = dose.Verified;
                        if (!string.IsNullOrEmpty(dose.Notes))
                        {
                            if (String.IsNullOrEmpty(notes))
                                notes = string.Format("Dose {0} Notes: {1}", dose.DoseInt, dose.Notes);
                            else
                                notes = string.Format("{0}, Dose {1} Notes: {2}", notes, dose.DoseInt, dose.Notes);
                        }
                    }

                    dose = doses.Where(x => x.DoseInt == 5).FirstOrDefault();
                    if (dose != null)
                    {
                        datasource.Dose05ExpirationDate = dose.ExpirationDate;
                        datasource.Dose05VaccinationDate = dose.VaccinatedDate;
                        datasource.Dose05VerifiedDate = dose.Verified;
                        if (!string.IsNullOrEmpty(dose.Notes))
                        {
                            if (String.IsNullOrEmpty(notes))
                                notes = string.Format("Dose {0} Notes: {1}", dose.DoseInt, dose.Notes);
                            else
                                notes = string.Format("{0}, Dose {1} Notes: {2}", notes, dose.DoseInt, dose.Notes);
                        }
                    }

                    dose = doses.Where(x => x.DoseInt == 6).FirstOrDefault();
                    if (dose != null)
                    {
                        datasource.Dose06ExpirationDate = dose.ExpirationDate;
                        datasource.Dose06VaccinationDate = dose.VaccinatedDate;
                        datasource.Dose06VerifiedDate = dose.Verified;
                        if (!string.IsNullOrEmpty(dose.Notes))
                        {
                            if (String.IsNullOrEmpty(notes))
                                notes = string.Format("Dose {0} Notes: {1}", dose.DoseInt, dose.Notes);
                            else
                                notes = string.Format("{0}, Dose {1} Notes: {2}", notes, dose.DoseInt, dose.Notes);
                        }
                    }

                    dose = doses.Where(x => x.DoseInt == 7).FirstOrDefault();
                    if (dose != null)
                    {
                        datasource.Dose07ExpirationDate = dose.ExpirationDate;
                        datasource.Dose07VaccinationDate = dose.VaccinatedDate;
                        datasource.Dose07VerifiedDate = dose.Verified;
                        if (!string.IsNullOrEmpty(dose.Notes))
                        {
                            if (String.IsNullOrEmpty(notes))
                                notes = string.Format("Dose {0} Notes: {1}", dose.DoseInt, dose.Notes);
                            else
                                notes = string.Format("{0}, Dose {1} Notes: {2}", notes, dose.DoseInt, dose.Notes);
                        }
                    }

                    dose = doses.Where(x => x.DoseInt == 8).FirstOrDefault();
                    if (dose != null)
                    {
                        datasource.Dose08ExpirationDate = dose.ExpirationDate;
                        datasource.Dose08VaccinationDate = dose.VaccinatedDate;
                        datasource.Dose08VerifiedDate = dose.Verified;
                        if (!string.IsNullOrEmpty(dose.Notes))
                        {
                            if (String.IsNullOrEmpty(notes))
                                notes = string.Format("Dose {0} Notes: {1}", dose.DoseInt, dose.Notes);
                            else
                                notes = string.Format("{0}, Dose {1} Notes: {2}", notes, dose.DoseInt, dose.Notes);
                        }
                    }

                    dose = doses.Where(x => x.DoseInt == 9).FirstOrDefault();
                    if (dose != null)
                    {
                        datasource.Dose09ExpirationDate = dose.ExpirationDate;
                        datasource.Dose09VaccinationDate = dose.VaccinatedDate;
                        datasource.Dose09VerifiedDate = dose.Verified;
                        if (!string.IsNullOrEmpty(dose.Notes))
                        {
                            if (String.IsNullOrEmpty(notes))
                                notes = string.Format("Dose {0} Notes: {1}", dose.DoseInt, dose.Notes);
                            else
                                notes = string.Format("{0}, Dose {1} Notes: {2}", notes, dose.DoseInt, dose.Notes);
                        }
                    }

                    // Highest number handled. A column for dose 11 would need three new properties
                    // and another block like this one.
                    dose = doses.Where(x => x.DoseInt == 10).FirstOrDefault();
                    if (dose != null)
                    {
                        datasource.Dose10ExpirationDate = dose.ExpirationDate;
                        datasource.Dose10VaccinationDate = dose.VaccinatedDate;
                        datasource.Dose10VerifiedDate = dose.Verified;
                        if (!string.IsNullOrEmpty(dose.Notes))
                        {
                            if (String.IsNullOrEmpty(notes))
                                notes = string.Format("Dose {0} Notes: {1}", dose.DoseInt, dose.Notes);
                            else
                                notes = string.Format("{0}, Dose {1} Notes: {2}", notes, dose.DoseInt, dose.Notes);
                        }
                    }
                }
                // Assigned even when no doses matched, so the column always holds a string.
                datasource.Notes = notes;
                // The row is added whether or not any dose matched, so an item with no doses still
                // yields a row holding only its student and vaccine fields.
                results.Add(datasource);
            }

            // An empty query result, or a selection that matches nothing, yields an empty list,
            // not null.
            return results;
        }

        /// <summary>
        /// Changing the string changes the identity this datasource reports to the framework.
        /// </summary>
        public override Guid DatasourceID()
        {
            // Built from a constant string, so every call returns the same identity for this
            // datasource.
            return new Guid("1E7DE34D-0DB7-4431-B989-F3DF7C8C91B1");
        }

        /// <summary>
        /// Returns a type rather than a name: HealthInfoView, alongside the HealthInfo type
        /// argument given to the base class.
        /// </summary>
        public override Type ViewName()
        {
            return typeof(HealthInfoView);
        }

        public override string DatasourceTitle()
        {
            // Fixed text; it does not vary with the parameters.
            return "Student Vaccination Check";
        }

        public override SortBy SortIfNone()
        {
            // The property name is passed as a plain string, so it is not checked against this
            // class's properties at compile time.
            return new SortBy { PropertyName = "Lastname" };
        }

        public override string MetaDataParentPropertyName()
        {
            // Names a property on this row type, so it has to stay in step with HealthInfoID
            // above.
            return "HealthInfoID";
        }
    }
}
