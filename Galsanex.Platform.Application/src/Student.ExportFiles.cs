/*
 * Gives students identification numbers taken from a counter held in a client setting. It also
 * runs student updates under a lock and a transaction that reject a number already held by another
 * student and reconcile metadata values. The rest builds CSV exports for SchoolMessenger,
 * ParentSquare and Office 365. Each CSV comes from a datasource run with an empty parameter
 * dictionary and is named by the class's filename constants. The exports are either packed into an
 * in-memory zip, or written to a configured folder and then pushed over SFTP. Every file-producing
 * method builds its files in a fixed order and shares the same helper settings for paths and
 * credentials.
 */
using System.Text;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using JalmeVo.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Datasources.SchoolMessenger;
using Galsanex.Platform.Application.Datasources.ParentSquare;
using Galsanex.Platform.Application.Datasources.Office365;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Renci.SshNet;
using System.IO;

namespace Galsanex.Platform.Application
{
    public partial class Student : GalsanexPlatformObject<Student, tw_Student>, IFilterable, Galsanex.Common.Lib.Application.ITitleExpression<tw_Student>
    {
        public partial class App : GalsanexCrudApplicationLogic<Student, tw_Student, Full, Guid, Student.App>
        {
            /// <summary>
            /// Gives a number to every student whose identification is null or empty, oldest
            /// Created first, so earlier records get lower numbers. Results accumulate across
            /// updates and the loop stops at the first failing update, returning the combined
            /// result. Students already processed keep their new numbers.
            /// </summary>
            public static ValidationResultCollection FillInMissingStudentIdentifications()
            {
                using (var db = NewDataContext)
                {
                    // The whole list is loaded before any update, so updates made in the loop do
                    // not change which students are visited.
                    var students = db.tw_Students.Where(x => x.StudentIdentification == null || x.StudentIdentification == "").OrderBy(x => x.Created).Select(x => new Student(x)).ToList();

                    var result = ValidationResultCollection.Success;
                    foreach (var student in students)
                    {
                        // Each call advances the shared counter, so even a failed update consumes
                        // the number it was given.
                        var sid = GenerateNextStudentIdentification();
                        student.StudentIdentification = sid;
                        result += Update(student);
                        if (!result.WasSuccessful) return result;
                    }

                    return result;
                }
            }

            /// <summary>
            /// Reads the stored counter, increments it, writes it back, and only then formats it. A
            /// number is therefore consumed as soon as it is handed out, whether or not the caller
            /// keeps it.
            /// </summary>
            public static string GenerateNextStudentIdentification()
            {
                var current = StudentIdentificationNextNumber.GetValue();
                current++;
                StudentIdentificationNextNumber.SetValue(current);
                // In the custom numeric format "100000" the leading 1 is a literal and the five
                // zeros are digit placeholders. A counter of 42 becomes "100042", and 7 becomes
                // "100007".
                return String.Format("{0:100000}", current);
            }

            /// <summary>
            /// Shared by every call to the Update overload below, so the counter read, duplicate
            /// check and write happen one request at a time within this process.
            /// </summary>
            static object _Update_lock = new object();

            /// <summary>
            /// Updates the student with the given key from a dictionary of changed fields. When
            /// auto-generation is on and no student exists for the key, it first fills in an unused
            /// identification. It then checks the identification for duplicates, applies the base
            /// update, and reconciles core and system metadata. The transaction is completed only
            /// if every step succeeded.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // Read once before taking the lock, so a setting change made mid-call does not
                // affect this call.
                var isAutoGenerate = StudentIdentificationAutoGenerate.GetValue();

                lock (_Update_lock)
                {
                    using (var scope = TransactionHelper.NewReadCommitted())
                    {
                        // A null result means no student exists yet for this key, which is the
                        // only case where a number is generated.
                        var student = Get(PrimaryKeyID);

                        var sid = Changes.GetValueOr("StudentIdentification", (String)null);

                        // A caller-supplied identification always wins. Generation happens only
                        // when the changes carry none or an empty one.
                        if (isAutoGenerate && student == null && String.IsNullOrEmpty(sid))
                        {
                            var tries = 0;

                            bool generated = false;
                            // Draws numbers until one is not held by any student. Each colliding
                            // number is still consumed from the counter, so the next attempt moves
                            // on.
                            while (!generated)
                            {
                                var generatedId = GenerateNextStudentIdentification();

                                var existingStudent = GetByStudentification(generatedId);
                                if (existingStudent == null)
                                {
                                    generated = true;
                                    Changes["StudentIdentification"] = generatedId;
                                }
                                else
                                {
                                    tries++;
                                    // tries counts collisions and the check runs after each one,
                                    // so the exception comes on the 101st colliding number. It
                                    // leaves the scope without Complete being called.
                                    if (tries > 100) throw new Exception(String.Format("Unable to auto generate a student identification after 100 tries.  The last number I tried saw {0}.", generatedId));
                                }
                            }
                        }

                        var result = ValidationResultCollection.Success;

                        // Read again because the generation step above may have just put a number
                        // into Changes.
                        sid = Changes.GetValueOr("StudentIdentification", (String)null);
                        
                        if (!String.IsNullOrEmpty(sid))
                        {
                            var foundStudent = GetByStudentification(sid);
                            // A match on the same key is the student keeping its own number, so
                            // only a different student counts as a duplicate.
                            if (foundStudent != null && foundStudent.StudentID != PrimaryKeyID)
                            {
                                result.AddResult("StudentIdentification", String.Format("The Student Identification is already used by another student ({0})", foundStudent.PersonTitle));
                            }
                        }

                        // The base update still runs when a duplicate was found. The duplicate
                        // error keeps the result failed, so the metadata step and Complete below
                        // are skipped. This call sits outside the try, so its exceptions propagate
                        // instead of being added to the result.
                        result += GalsanexCrudApplicationLogic<Student, tw_Student, Full, Guid, Student.App>.Update(PrimaryKeyID, Changes);

                        try
                        {
                            if (result.WasSuccessful)
                            {
                                // Core and system metadata are handled separately. Each is
                                // reconciled only when both its value dictionary and its group id
                                // are present in Changes.
                                var coreMDVs = Changes.GetValueOr<ParameterDictionary>("MetaDatas", null);
                                var sysMDVs = Changes.GetValueOr<ParameterDictionary>("SystemMetaDatas", null);
                                if (coreMDVs != null)
                                {
                                    var groupId = Changes.GetValueOr<Guid?>("MetaDataGroupID", null);
                                    if (groupId != null)
                                    {
                                        result += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, new Student().GetSystemClassId(), null, groupId.Value, coreMDVs, false);
                                    }
                                }
                                if (sysMDVs != null)
                                {
                                    var groupId = Changes.GetValueOr<Guid?>("SystemMetaDataGroupID", null);
                                    if (groupId != null)
                                    {
                                        result += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, new Student().GetSystemClassId(), null, groupId.Value, sysMDVs, false);
                                    }
                                }
                                // Complete is reached only when the base update and both
                                // reconciliations succeeded. Any failure leaves the transaction
                                // uncommitted when the scope is disposed.
                                if (result.WasSuccessful) scope.Complete();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from the metadata step are added to the returned result
                            // instead of being thrown, and they skip Complete.
                            result.Add(ex);
                        }



                        return result;
                    }
                }
            }


            /// <summary>
            /// Builds four SchoolMessenger CSVs (students, guardians, relationships, employees) and
            /// returns them as the bytes of a single zip. Nothing is written to disk or uploaded.
            /// </summary>
            public static byte[] GetSchoolMessengerZipFile()
            {
                var memoryStreams = new List<ZipFileEntry>();

                string studentCSV = (new SchoolMessengerStudentsDatasource()).RunToCSV(new ParameterDictionary(), null);
                // Zip entries use Encoding.Default, whereas the uploaded copies in
                // WriteOutSchoolMessengerFiles use UTF8.
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._STUDENT_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(studentCSV) });

                string guardiansCSV = (new SchoolMessengerGuardiansDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._GUARDIANS_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(guardiansCSV) });

                string relationshipsCSV = (new SchoolMessengerRelationshipsDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._RELATIONSHIP_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(relationshipsCSV) });

                string employeeCSV = (new SchoolMessengerEmployeeDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._EMPLOYEES_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(employeeCSV) });

                MemoryStream zipFileMemoryStream = ZipHelper.CreateFromStreams(memoryStreams);

                return zipFileMemoryStream.ToArray();
            }

            /// <summary>
            /// Scheduled export that writes the four SchoolMessenger CSVs to the output folder and
            /// uploads the same content by SFTP. Every path returns the success collection.
            /// Problems are reported only through the system log and an email, so callers never see
            /// a failure in the result.
            /// </summary>
            [SystemWorkMethod]
            public static ValidationResultCollection WriteOutSchoolMessengerFiles()
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                // && binds tighter than ||, so the HttpContext test is a single condition. The
                // export is skipped with no log when no hostname is configured, on a testing
                // database, or for a local request.
                if (String.IsNullOrEmpty(SchoolMessengerHelper.SchoolMessengerHostname) || Connection.IsTestingDatabase() || System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Request.IsLocal) return vrc;

                // Only the presence of the setting is checked; its value is not otherwise used
                // here.
                var academicYearSetting = CurrentSuperTerm.GetValue();
                if (academicYearSetting == null)
                {
                    // A missing academic-year setting is recorded in the system log and the method
                    // returns before any file is produced.
                    var log = GalsanexCrudApplicationLogicBase<SystemLog, tw_SystemLog, SystemLog.Full, SystemLog.App>.New();
                    log.Occurred = DateTime.UtcNow;
                    log.Message = "Unable to run WriteOutSchoolMessengerFiles because ClientSetting:CurrentSuperTerm is not set!";
                    SystemLog.App.Insert(log);
                    return vrc;
                }

                string schoolMessengerPath = SchoolMessengerHelper.SchoolMessengerOutputPath;
                if (String.IsNullOrEmpty(schoolMessengerPath))
                {
                    var log = GalsanexCrudApplicationLogicBase<SystemLog, tw_SystemLog, SystemLog.Full, SystemLog.App>.New();
                    log.Occurred = DateTime.UtcNow;
                    log.Message = "Unable to run WriteOutSchoolMessengerFiles because Galsanex.Platform.Application.SchoolMessenger.ExportLocation is not set in AppSettings!";
                    SystemLog.App.Insert(log);
                    return vrc;
                }

                // Generate Student CSV.
                string studentCSV = (new SchoolMessengerStudentsDatasource()).RunToCSV(new ParameterDictionary(), null);
                // File.WriteAllText overwrites any previous file of the same name. A write failure
                // here is not caught and propagates out of the method.
                string studentCSVFilePath = Path.Combine(schoolMessengerPath, Student.App._STUDENT_FILENAME);
                File.WriteAllText(studentCSVFilePath, studentCSV);
                // A separate in-memory copy is kept so the upload does not reread the file. A new
                // stream starts at position zero, ready for UploadFile.
                var studentCSVMS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(studentCSV));

                // Generate Guardian CSV.
                string guardiansCSV = (new SchoolMessengerGuardiansDatasource()).RunToCSV(new ParameterDictionary(), null);
                string guardiansCSVFilePath = Path.Combine(schoolMessengerPath, Student.App._GUARDIANS_FILENAME);
                File.WriteAllText(guardiansCSVFilePath, guardiansCSV);
                var guardiansCSVMS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(guardiansCSV));

                // Generate Relationships CSV.
                string relationshipsCSV = (new SchoolMessengerRelationshipsDatasource()).RunToCSV(new ParameterDictionary(), null);
                string relationshipsCSVFilePath = Path.Combine(schoolMessengerPath, Student.App._RELATIONSHIP_FILENAME);
                File.WriteAllText(relationshipsCSVFilePath, relationshipsCSV);
                var relationshipsCSVMS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(relationshipsCSV));


                // Generate Employee CSV.
                string employeeCSV = (new SchoolMessengerEmployeeDatasource()).RunToCSV(new ParameterDictionary(), null);
                string employeeCSVFilePath = Path.Combine(schoolMessengerPath, Student.App._EMPLOYEES_FILENAME);
                File.WriteAllText(employeeCSVFilePath, employeeCSV);
                var employeeCSVMS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(employeeCSV));


                // Push Files to FTP.
                string hostname = SchoolMessengerHelper.SchoolMessengerHostname;
                string username = SchoolMessengerHelper.SchoolMessengerUserName;
                string password = SchoolMessengerHelper.SchoolMessengerPassword;
                string port = SchoolMessengerHelper.SchoolMessengerFtpPort;

                int portInt = 0;
                // A missing or non-numeric port setting falls back to 9922.
                if (!int.TryParse(port, out portInt))
                {
                    portInt = 9922;
                    // If they didn't pass in a correct port, then re-set it to the default.
                }

                try
                {
                    // Connects, uploads all four streams to the server's default directory under
                    // their export filenames, then disconnects. Disposal closes the client if an
                    // upload throws part way.
                    using (SftpClient sftp = new SftpClient(hostname, portInt, username, password))
                    {
                        sftp.Connect();

                        sftp.UploadFile(studentCSVMS, Student.App._STUDENT_FILENAME);
                        sftp.UploadFile(guardiansCSVMS, Student.App._GUARDIANS_FILENAME);
                        sftp.UploadFile(relationshipsCSVMS, Student.App._RELATIONSHIP_FILENAME);
                        sftp.UploadFile(employeeCSVMS, Student.App._EMPLOYEES_FILENAME);

                        sftp.Disconnect();
                    }
                }
                catch (Exception ex)
                {
                    // Any connect or upload error is caught here. The remaining uploads are not
                    // attempted after the first error.
                    var log = GalsanexCrudApplicationLogicBase<SystemLog, tw_SystemLog, SystemLog.Full, SystemLog.App>.New();
                    log.Occurred = DateTime.UtcNow;
                    log.Message = "FTP Upload failed: " + ex.Message;
                    var sendFrom = "csr@support.example";
                    // The subject names the client domain so the recipient can tell which
                    // installation failed.
                    var subject = String.Format("SchoolMessenger FTP Upload Error for {0}", CompanyDomainName.GetValue());
                    var message = String.Format("An error has occured while uploading school messenger files: {0}", ex.Message);
                    EmailAccount.App.SendEndUserEmail(sendFrom, subject, message, false, "SchoolMessenger FTP Upload Error", true, true);
                    GalsanexCrudApplicationLogic<SystemLog, tw_SystemLog, SystemLog.Full, Guid, SystemLog.App>.Update(log);
                }

                return vrc;
            }

            /// <summary>
            /// Builds six ParentSquare CSVs (schools, students, parents, rosters, sections, staff)
            /// and returns them as one zip's bytes, with entries encoded by Encoding.Default.
            /// </summary>
            public static byte[] GetParentSquareZipFile()
            {
                var memoryStreams = new List<ZipFileEntry>();

                string schoolsCSV = (new ParentSquareSchoolsDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._PARENTSQUARE_SCHOOLS_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(schoolsCSV) });

                string studentsCSV = (new ParentSquareStudentsDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._PARENTSQUARE_STUDENTS_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(studentsCSV) });

                string parentsCSV = (new ParentSquareParentsDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._PARENTSQUARE_PARENTS_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(parentsCSV) });

                string rostersCSV = (new ParentSquareRostersDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._PARENTSQUARE_ROSTERS_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(rostersCSV) });

                string sectionsCSV = (new ParentSquareSectionsDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._PARENTSQUARE_SECTIONS_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(sectionsCSV) });

                string staffCSV = (new ParentSquareStaffDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._PARENTSQUARE_STAFF_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(staffCSV) });


                var zipFileMemoryStream = ZipHelper.CreateFromStreams(memoryStreams);

                return zipFileMemoryStream.ToArray();
            }

            /// <summary>
            /// Builds six Office 365 CSVs (school, section, student, teacher, student enrollment,
            /// teacher roster) and returns them as one zip's bytes. It works the same way as the
            /// other two zip builders.
            /// </summary>
            public static byte[] GetOffice365ZipFile()
            {
                var memoryStreams = new List<ZipFileEntry>();

                string schoolCSV = (new Office365SchoolDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._OFFICE365_SCHOOL_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(schoolCSV) });

                string sectionCSV = (new Office365SectionDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._OFFICE365_SECTION_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(sectionCSV) });

                string studentCSV = (new Office365StudentDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._OFFICE365_STUDENT_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(studentCSV) });

                string teacherCSV = (new Office365TeacherDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._OFFICE365_TEACHER_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(teacherCSV) });

                string studentEnrollmentCSV = (new Office365StudentEnrollmentDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._OFFICE365_STUDENTENROLLMENT_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(studentEnrollmentCSV) });

                string teacherRosterCSV = (new Office365TeacherRosterDatasource()).RunToCSV(new ParameterDictionary(), null);
                memoryStreams.Add(new ZipFileEntry() { Filename = Student.App._OFFICE365_TEACHERROSTER_FILENAME, FileBytes = System.Text.Encoding.Default.GetBytes(teacherRosterCSV) });


                var zipFileMemoryStream = ZipHelper.CreateFromStreams(memoryStreams);

                return zipFileMemoryStream.ToArray();
            }

            [SystemWorkMethod]
            public static ValidationResultCollection WriteOutOffice365Files()
            {
                var vrc = ValidationResultCollection.Success;





                return vrc;
            }

            /// <summary>
            /// Scheduled ParentSquare export. Each check adds an error to vrc instead of returning
            /// early. sentFailedEmail decides whether a failure also triggers an emergency email,
            /// and the final block always logs a failure.
            /// </summary>
            [SystemWorkMethod]
            public static ValidationResultCollection WriteOutParentSquareFiles()
            {
                var vrc = ValidationResultCollection.Success;

                ///Check for no username / password.

                bool sentFailedEmail = false;

                // Missing credentials are an error that also warrants an email.
                if (String.IsNullOrEmpty(ParentSquareHelper.ParentSquareUserName) || String.IsNullOrEmpty(ParentSquareHelper.ParentSquarePassword))
                {
                    vrc.AddResult("ParentSquare Upload", "Username or Password not found in config file.");
                    sentFailedEmail = true;
                }

                // This check runs even after the credential check and clears the flag. On testing
                // or local sites a failure is only logged, never emailed, even when credentials
                // are also missing.
                if (Connection.IsTestingDatabase() || System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Request.IsLocal)
                {
                    vrc.AddResult("ParentSquare Upload", "Cannot run ParentSquare upload on testing or local sites.");
                    sentFailedEmail = false;
                }

                // Everything below runs only if neither check above added an error.
                if (vrc.WasSuccessful)
                {
                    // Both this check and the path check run, so one log entry can report both
                    // problems together.
                    var academicYearSetting = ParentSquareSuperTermID.GetValue();
                    if (academicYearSetting == null)
                    {
                        vrc.AddResult("ParentSquare Upload", "Unable to run WriteOutParentSquareFiles because ClientSetting:ParentSquare Academic Year is not set.");
                        sentFailedEmail = true;
                    }

                    string parentSquarePath = ParentSquareHelper.ParentSquareOutputPath;
                    if (String.IsNullOrEmpty(parentSquarePath))
                    {
                        vrc.AddResult("ParentSquare Upload", "Unable to run WriteOutParentSquareFiles because Galsanex.Platform.Application.ParentSquare.ExportLocation is not set in AppSettings!");
                        sentFailedEmail = true;
                    }

                    // Files are produced only when all four checks passed. Each is written to the
                    // output folder, overwriting older copies, and also kept as a UTF8 memory
                    // stream for upload.
                    if (vrc.WasSuccessful)
                    {
                        var schoolsCSV = (new ParentSquareSchoolsDatasource()).RunToCSV(new ParameterDictionary(), null);
                        var schoolsCSVFilePath = Path.Combine(parentSquarePath, _PARENTSQUARE_SCHOOLS_FILENAME);
                        File.WriteAllText(schoolsCSVFilePath, schoolsCSV);
                        var schoolsMS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(schoolsCSV));

                        var staffCSV = (new ParentSquareStaffDatasource()).RunToCSV(new ParameterDictionary(), null);
                        var staffCSVFilePath = Path.Combine(parentSquarePath, _PARENTSQUARE_STAFF_FILENAME);
                        File.WriteAllText(staffCSVFilePath, staffCSV);
                        var staffMS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(staffCSV));

                        var studentsCSV = (new ParentSquareStudentsDatasource()).RunToCSV(new ParameterDictionary(), null);
                        var studentsCSVFilePath = Path.Combine(parentSquarePath, _PARENTSQUARE_STUDENTS_FILENAME);
                        File.WriteAllText(studentsCSVFilePath, studentsCSV);
                        var studentsMS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(studentsCSV));

                        var sectionsCSV = (new ParentSquareSectionsDatasource()).RunToCSV(new ParameterDictionary(), null);
                        var sectionsCSVFilePath = Path.Combine(parentSquarePath, _PARENTSQUARE_SECTIONS_FILENAME);
                        File.WriteAllText(sectionsCSVFilePath, sectionsCSV);
                        var sectionsMS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(sectionsCSV));

                        var rostersCSV = (new ParentSquareRostersDatasource()).RunToCSV(new ParameterDictionary(), null);
                        var rostersCSVFilePath = Path.Combine(parentSquarePath, _PARENTSQUARE_ROSTERS_FILENAME);
                        File.WriteAllText(rostersCSVFilePath, rostersCSV);
                        var rostersMS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(rostersCSV));

                        var parentsCSV = (new ParentSquareParentsDatasource()).RunToCSV(new ParameterDictionary(), null);
                        var parentsCSVFilePath = Path.Combine(parentSquarePath, _PARENTSQUARE_PARENTS_FILENAME);
                        File.WriteAllText(parentsCSVFilePath, parentsCSV);
                        var parentsMS = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(parentsCSV));

                        var generatedCSVs = new Dictionary<String, MemoryStream> {
                            { Student.App._PARENTSQUARE_SCHOOLS_FILENAME, schoolsMS },
                            { Student.App._PARENTSQUARE_STAFF_FILENAME, staffMS },
                            { Student.App._PARENTSQUARE_STUDENTS_FILENAME, studentsMS },
                            { Student.App._PARENTSQUARE_SECTIONS_FILENAME, sectionsMS },
                            { Student.App._PARENTSQUARE_ROSTERS_FILENAME, rostersMS },
                            { Student.App._PARENTSQUARE_PARENTS_FILENAME, parentsMS }
                        };

                        // Push Files to FTP.
                        string hostname = ParentSquareHelper.ParentSquareHostname;
                        string username = ParentSquareHelper.ParentSquareUserName;
                        string password = ParentSquareHelper.ParentSquarePassword;
                        // The port comes from the helper already as an int, so unlike the
                        // SchoolMessenger export there is no parsing or default here.
                        int port = ParentSquareHelper.ParentSquarePort;

                        try
                        {
                            using (SftpClient sftp = new SftpClient(hostname, port, username, password))
                            {
                                sftp.HostKeyReceived += (object sender, Renci.SshNet.Common.HostKeyEventArgs e) =>
                                {
                                    e.CanTrust = true;
                                };
                                sftp.Connect();

                                // Upload order differs from the order the files were generated.
                                // Each stream is still at position zero because the local file was
                                // written from the string, not from the stream.
                                sftp.UploadFile(schoolsMS, Student.App._PARENTSQUARE_SCHOOLS_FILENAME);
                                sftp.UploadFile(studentsMS, Student.App._PARENTSQUARE_STUDENTS_FILENAME);
                                sftp.UploadFile(staffMS, Student.App._PARENTSQUARE_STAFF_FILENAME);
                                sftp.UploadFile(sectionsMS, Student.App._PARENTSQUARE_SECTIONS_FILENAME);
                                sftp.UploadFile(parentsMS, Student.App._PARENTSQUARE_PARENTS_FILENAME);
                                sftp.UploadFile(rostersMS, Student.App._PARENTSQUARE_ROSTERS_FILENAME);

                                sftp.Disconnect();
                            }
                            
                        }
                        catch (Exception ex)
                        {
                            // Connect and upload errors are added as a failure along with the
                            // exception and set the email flag. Errors while writing the local
                            // files above are not caught here.
                            vrc.AddResult("ParentSquare Upload", "Error on upload");
                            vrc.Add(ex);
                            sentFailedEmail = true;
                        }
                    }
                }

                // Every failure is logged. The emergency email goes out only when a failing step
                // set the flag, using the message built from the collected results.
                if (!vrc.WasSuccessful)
                {
                    SystemLog.App.LogResults("ParentSquare Upload Failed", vrc);
                    if (sentFailedEmail)
                        SystemLog.App.SendEmergencyEmail("ParentSquare Upload Failed", vrc.MakeNiceException().Message);
                }

                return vrc;
            }
        }
    }
}
