/*
 * Defines the admission screens: the bound data fields, the forms and commands that load data, and
 * the save actions behind them. Each state configuration loads records through an Admission.App
 * method. Each action configuration reads the submitted form values by name from its parameter bag
 * and passes them to a matching Admission.App method. The ChangeStatus state and the SetStatus
 * action depend on each other: the state seeds ChangeChoice, and the action branches on whatever
 * ChangeChoice comes back. Lead admission reuses the student-admission wizard with its commands,
 * save method and toolbar entries swapped for lead-specific ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportNew.Transcripts;

namespace Galsanex.Platform.Application.Views
{
    public partial class AdmissionView : CrudViewBaseSimple<Admission, Admission.Full, Admission.App, tw_Admission, Guid>
    {
        /// <summary>
        /// Don't migrate the admission logs to the ones we are merging in for <see cref="DoMerge"/>
        /// </summary>
        [DataField]
        [NiceName("Don't merge the Admission Logs from the Delete Admission")]
        public bool DontKeepLogs { get; set; }

        /// <summary>
        /// Read-only; the value comes from the transform object's "AdmittedTermID" entry.
        /// AdmitLeadForm renames the form's AdmittedTermID item to this property, so the lead
        /// wizard shows this required picklist in that field's place.
        /// </summary>
        [DataField]
        [NiceName("Admit to Term")]
        [IsRequired]
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Override)]
        public Guid? LeadAdmittedTermID => GetFromTransformObject<Guid?>("AdmittedTermID");

        /// <summary>
        /// Submitted as "LeadID" and passed unchanged as the last argument of ReadmitAdmission in
        /// DoReadmit.
        /// </summary>
        [DataField]
        public Guid? LeadID { get; set; }

        [DataField]
        public bool HasFutureAnything
        {
            // True when either transform-object flag is true, for example HasFutureLeft false and
            // HasFutureReadmit true gives true.
            get => GetFromTransformObject<bool>("HasFutureLeft") || GetFromTransformObject<bool>("HasFutureReadmit");
            // The empty setter drops any value the form binds back, so the property always
            // reflects the transform object.
            set { }
        }

        [DataField]
        public string NextReadmitDate { get; set; }

        /// <summary>
        /// Builds a new link configuration on every access, keyed on AdmissionID, with
        /// AdmissionsBasicQuery supplied both in the datasource list and as a separate argument.
        /// </summary>
        public ViewLinkConfiguration ExportAdmissions =>
            ExportMapView.CreateFor(
            "ExportAdmissions",
            nameof(AdmissionID),
            LabelConfiguration.TextAndIcon("Export Admissions", "tw-icon-export"),
            "ExportAdmissions",
            new List<IGalsanexDatasource>
            {
                new AdmissionsBasicQuery()
            }, new AdmissionsBasicQuery());

        /// <summary>
        /// The term that the student should be enrolled in
        /// </summary>
        [DataField]
        [NiceName("Enroll in Term")]
        [PicklistField(PicklistName = typeof(Term.TermPickList))]
        public Guid? TermID { get; set; }

        /// <summary>
        /// The program that the student should be enrolled in
        /// </summary>
        [DataField]
        [NiceName("Enroll in Program")]
        [PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.Override, DynamicPropertyName = "TermID")]
        public Guid? ProgramID { get; set; }

        /// <summary>
        /// The future term that the student will be deferred into.
        /// </summary>
        [DataField]
        [NiceName("Future term (and academic year) to enroll student into")]
        [PicklistField(PicklistName = typeof(FutureTermsPickList))]
        public Guid? DeferTermID { get; set; }

        /// <summary>
        /// The program that the student will be enrolled in, in the future.
        /// </summary>
        [DataField]
        [NiceName("Program that student will be enrolled in upon return")]
        [PicklistField(PicklistName = typeof(DeferProgramsInTermPickList), Mode = PicklistMode.Override, DynamicPropertyName = "DeferTermID")]
        public Guid? DeferProgramID { get; set; }


        /// <summary>
        /// Defer that student to <see cref="DeferTermID"/>
        /// </summary>
        [DataField]
        [NiceName("Enroll this student in a future term")]
        public bool AlsoFutureEnroll { get; set; }

        /// <summary>
        /// The getter always returns true and the setter discards input, so this checkbox can never
        /// be submitted as false.
        /// </summary>
        [DataField]
        [NiceName("Check this box to make the student's first enrollment the same as the admission term and program selected above")]
        public bool AlsoEnroll { get => true; set { } }

        [DataField]
        public List<Term> Terms { get; set; }

        [DataField]
        public List<SuperTerm> SuperTerms { get; set; }

        [DataField]
        public List<Enrollment.Full> FutureEnrollments { get; set; }

        [DataField]
        public bool BadDate { get; set; }

        [DataField]
        public bool HasFutureReadmit { get; set; }

        /// <summary>
        /// Passed unchanged to ChangeOpenToStatus by SetStatus.
        /// </summary>
        [DataField]
        [AttritionStatusNoGraduatePickList]
        [NiceName("Attrition Status for Academic Year and Term(s)")]
        public string AttritionStatus { get; set; }

        /// <summary>
        /// SetStatus branches on this text. "Select an Admitted/Re-Admitted Type" and "Select an
        /// Attrition Type" pick a status ID, "Defer Enrollment" takes the deferral path, and any
        /// other value leaves the status ID null.
        /// </summary>
        [DataField]
        [AttritionStatusesPickList]
        public string ChangeChoice { get; set; }

        [DataField]
        [Searchable]
        [Sortable]
        [NiceName("Most Recent Status")]
        public string MatriculationStatusTitle { get; set; }

        [DataField]
        public List<Admission.App.ConsolidatedShapeRow> Rows { get; set; }

        /// <summary>
        /// Used by SetStatus only when ChangeChoice is "Select an Admitted/Re-Admitted Type".
        /// DoReadmit always passes it to ReadmitAdmission.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(MatriculationStatusNotLeftPickList), Mode = PicklistMode.Override)]
        [IsRequired]
        [NiceName("New Admission/Re-Admission Type")]
        public Guid? ContinueMatriculationStatusID { get; set; }

        /// <summary>
        /// Used by SetStatus only when ChangeChoice is "Select an Attrition Type".
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(MatriculationStatusWithdrawnNotGraduatedOrDeferredPickList), Mode = PicklistMode.Override)]
        [IsRequired]
        [NiceName("New Attrition Type")]
        public Guid? LeftMatriculationStatusID { get; set; }

        [DataField]
        [ManagedDate]
        public string LastLeftDate { get; set; }

        [DataField]
        [ManagedDate]
        [NiceName("Defer Until")]
        public string DeferUntilDate { get; set; }

        [DataField]
        [NiceName("Is this a current admission or a deferred admission?")]
        public string NewChoice { get; set; }

        [DataField]
        public bool HasFutureLeft { get; set; }

        [DataField]
        [NiceName("Deferral Note")]
        public string DeferredNote { get; set; }

        /// <summary>
        /// Resolves the transcript report type from a client setting on each read. If the setting
        /// is null or empty, or resolving the name throws, TranscriptsReport is returned instead.
        /// </summary>
        public static Type TranscriptReportType
        {
 	        get
            {
                var setting = ClientSettingBase<string, ClientSettings.TranscriptVersionToUseInAdmissions>.GetValue();

                if (!string.IsNullOrEmpty(setting))
                {
                    try
                    {
                        // Passing true makes an unresolvable name throw instead of returning null.
                        // The empty catch then falls through to the default, so callers never
                        // receive null.
                        return Type.GetType(setting, true);
                    } catch { }
                }

                return typeof(TranscriptsReport);
            }
        }

        [DataField]
        [NiceName("Reason for attrition: provide the reason why the student withdrew/left below (optional)")]
        public string LeftReason { get; set; }

        /// <summary>
        /// Passed to ChangeOpenToStatus as the date that closes the open admission log.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Attrition Date (Date Student Left)", "This will <em>close</em> the current admission log for the student on the date you specify here.")]
        [ManagedDate]
        public string LeftDate { get; set; }

        /// <summary>
        /// Passed to ReadmitAdmission by DoReadmit. The label template shows LastLeftDate so the
        /// user can see the earliest date to pick.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Admission/Re-Admission Date (must be later than {{date LastLeftDate \"m/d/Y\"}})",
            "This will <em>open</em> a new admission log for the student beginning on the date you specify here." +
            "<br /><br />" +
            "<strong>Note:</strong> Students may only have one open admission log at a time. You cannot <em>open " +
            "(or re-open)</em> a new admission log before the student's previous admission log is closed. For example, " +
            "a student who withdrew on March 1 cannot be re-admitted on February 28 because that date is <em>earlier</em> " +
            "than the date that the student last left/withdrew. Students may only be admitted/re-admitted " +
            "on a date <em>later</em> than the date they left/withdrew.")]
        [ManagedDate]
        public string ReadmitDate { get; set; }

        [DataField]
        public bool CurrentlyLeft { get; set; }

        [Searchable]
        [DataField]
        public string SearchName { get; set; }

        [DataField]
        [NiceName("Merge with Admission")]
        [PicklistField(PicklistName = typeof(OtherAdmissionsForPickList), Mode = PicklistMode.Override)]
        public Guid? MergeAdmissionID { get; set; }

        /// <summary>
        /// Of the three alumni flags, SetStatus reads only CreateAlumniLeft and
        /// CreateAlumniGraduated, and creates an alumnus when either is true.
        /// </summary>
        [DataField]
        [NiceName("Create Alumni Record?")]
        public bool CreateAlumni { get; set; }

        [DataField]
        [NiceName("Create Alumni Record?")]
        public bool CreateAlumniGraduated { get; set; }

        [DataField]
        [NiceName("Create Alumni Record?")]
        public bool CreateAlumniLeft { get; set; }

        /// <summary>
        /// Passed to MakeAlumnus as the role type for the created alumni record.
        /// </summary>
        [DataField]
        [AlumnusApplicationRoleTypePicklist]
        [NiceName("Set Alumni Type To")]
        public Guid? ApplicationRoleTypeID { get; set; }

        [DataField]
        public string PictureData { get; set; }

        /// <summary>
        /// Reuses the NewForStudent wizard state but swaps its command and layout for lead versions
        /// and loads data through NewFullForLead.
        /// </summary>
        public StateConfiguration AdmitLead =>
            // Same as new because it's the wizard
            RunAdjustment(NewForStudent).Modify(c =>
            {
                c.Command = "ADMITLEAD";
                c.LayoutCommand = "ADMITLEADFORM";
                c.Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), nameof(Admission.App.NewFullForLead));
            });

        /// <summary>
        /// A standalone state, not derived from Edit, that loads its data through
        /// GetConsolidatedForStudent.
        /// </summary>
        public StateConfiguration Consolidated =>
            new StateConfiguration
            {
                Command = "CONSOLIDATED",
                LayoutCommand = "CONSOLIDATEDFORM",
                Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), nameof(Admission.App.GetConsolidatedForStudent))
            };

        /// <summary>
        /// An edit state for the status form that declares both Admission and AdmissionLog as the
        /// types it operates on.
        /// </summary>
        public StateConfiguration Status =>
            Edit.Modify(c =>
            {
                c.Command = "STATUS";
                c.LayoutCommand = "STATUSFORM";
                c.OperatingOnTypes = new List<Type> { typeof(Admission), typeof(AdmissionLog) };
            });

        /// <summary>
        /// An edit state for the readmit form that operates on Admission only. Its form submits
        /// through DoReadmit.
        /// </summary>
        public StateConfiguration Readmit =>
            Edit.Modify(c =>
            {
                c.Command = "READMIT";
                c.LayoutCommand = "READMITFORM";
                c.OperatingOnTypes = new List<Type> { typeof(Admission) };
            });

        /// <summary>
        /// Requires a selection before it is enabled, and pairs AdmissionID with PrimaryKeyID when
        /// GetFull loads the admission for the merge form.
        /// </summary>
        public StateConfiguration Merge =>
            new StateConfiguration
            {
                Command = "MERGE",
                LayoutCommand = "MERGEFORM",
                Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), nameof(Admission.App.GetFull)),
                Label = LabelConfiguration.TextAndIcon("Merge", "tw-icon-merge"),
                Selection = SelectionConfiguration.RequiredAndEnableOn(),
                ParameterMapping = new ParameterMap("AdmissionID", "PrimaryKeyID"),
            };

        public StateConfiguration ChangeStatus =>
            new StateConfiguration
            {
                Command = "CHANGESTATUS",
                LayoutCommand = "CHANGESTATUSFORM",
                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Read from the parameter bag; a missing value is null rather than an
                    // exception.
                    var admissionID = p.GetValueOr<Guid?>("AdmissionID");

                    if (!admissionID.HasValue)
                        throw new Exception("An AdmissionID was not provided!");

                    var admission = Admission.App.GetFull(admissionID.Value);

                    // Seeds the choice with a string that exactly matches a SetStatus switch case.
                    // If the user leaves it unchanged, SetStatus uses
                    // ContinueMatriculationStatusID.
                    admission.ChangeChoice = "Select an Admitted/Re-Admitted Type";

                    // Returns a single-item list holding the loaded admission as the form's data.
                    return new List<object>
                    {
                        admission
                    };
                })
            };

        /// <summary>
        /// Keeps SaveNewAndClose's behaviour but saves through AdmitLeadWithUpdateForUI. It marks
        /// both Admission and Lead as changed, because admitting a lead affects both.
        /// </summary>
        public ActionConfiguration SaveNewForLead => SaveNewAndClose.Modify(c =>
            {
                c.Command = "SAVENEWFORLEAD";
                c.Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), nameof(Admission.App.AdmitLeadWithUpdateForUI));
                c.CausesDataChange = true;
                c.OperatingOnTypes = new List<Type> { typeof(Admission), typeof(Lead) };
                c.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                c.Dirty = new DirtyConfiguration();
            });

        public ActionConfiguration SaveNewAndContinueForLead => SaveNewAndContinue.Modify(c =>
        {
            c.Command = "SAVENEWANDCONTINUEFORLEAD";
            // Reads SaveNewForLead.Method so both lead save buttons call the same method. The
            // property builds a fresh configuration on each access, so only the method is taken
            // from it.
            c.Method = SaveNewForLead.Method;
            c.CausesDataChange = true;
            c.OperatingOnTypes = new List<Type> { typeof(Admission), typeof(Lead) };
        });

        /// <summary>
        /// Starts from the adjusted NewForStudentForm, adds the lead term field, and drops the
        /// NewForStudentTemplate item.
        /// </summary>
        public LayoutConfiguration AdmitLeadForm => RunAdjustment(NewForStudentForm).Modify(c =>
        {
            c.DataFields.Add(nameof(LeadAdmittedTermID));
            c.LayoutCommand = "ADMITLEADFORM";
            c.Label = LabelConfiguration.TextOnly("Admit Lead");

            // The rename must match the property names exactly; if AdmittedTermID or
            // NewForStudentTemplate were renamed, these lookups would no longer find their items.
            c.Items
                .RemoveBy(nameof(NewForStudentTemplate))
                .ChangePropertyName(nameof(AdmittedTermID), nameof(LeadAdmittedTermID));

            // The lead form saves through SaveNewForLead and SaveNewAndContinueForLead. "Save and
            // new" is removed, so only close or continue remain.
            c.TopToolbar
                .ChangePropertyName(nameof(SaveNewAndClose), nameof(SaveNewForLead))
                .ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndContinueForLead))
                .RemoveBy(nameof(SaveNewAndNew));
        });

        /// <summary>
        /// Saves the outcome of the status form. It marks Admission, Student and Enrollment as
        /// changed and closes the form afterward.
        /// </summary>
        public ActionConfiguration SetStatus =>
            new ActionConfiguration
            {
                Command = "SETSTATUS",
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                Close = true,
                CausesDataChange = true,
                OperatingOnTypes = new List<Type> { typeof(Admission), typeof(Student), typeof(Enrollment) },

                Label = LabelConfiguration.TextAndIcon("Set Status", "tw-icon-saveandclose"),
                ResetDirty = true,

                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var admissionID = p.GetValueOr<Guid?>("AdmissionID");

                    // Every later call uses admissionID.Value, so a missing ID stops the action
                    // here.
                    if (!admissionID.HasValue)
                        throw new Exception("A AdmissionID was not supplied!");

                    var contID = p.GetValueOr<Guid?>("ContinueMatriculationStatusID"); // admit/continue
                    var leftID = p.GetValueOr<Guid?>("LeftMatriculationStatusID"); // left/attrition
                    var leftReason = p.GetValueOr<string>("LeftReason");
                    var leftDate = p.GetValueOr<string>("LeftDate");
                    var attritionStatus = p.GetValueOr<string>("AttritionStatus");
                    var graduationDate = p.GetValueOr<string>("GraduationDate");
                    var deferUntilDate = p.GetValueOr<string>("DeferUntilDate");
                    var deferredNote = p.GetValueOr<string>("DeferredNote");
                    var choice = p.GetValueOr<string>("ChangeChoice");

                    var deferTermID = p.GetValueOr<Guid?>("DeferTermID");
                    var deferProgramID = p.GetValueOr<Guid?>("DeferProgramID");

                    var alsoFutureEnroll = p.GetValueOr<bool>("AlsoFutureEnroll");

                    // True if either graduated or left alumni checkbox was ticked, for example
                    // CreateAlumniLeft true and CreateAlumniGraduated false gives true.
                    var needsAlumnus = p.GetValueOr<bool>("CreateAlumniLeft") || p.GetValueOr<bool>("CreateAlumniGraduated");
                    var alumniRoleType = p.GetValueOr<Guid?>("ApplicationRoleTypeID");
                    var classOfID = p.GetValueOr<Guid?>("ClassOfID");

                    Guid? matriculationStatusID;

                    // Maps the chosen branch to a single status ID. For example, "Select an
                    // Attrition Type" with a submitted leftID uses leftID, while "Defer
                    // Enrollment" or any unrecognised text yields null.
                    switch (choice)
                    {
                        case "Select an Admitted/Re-Admitted Type":
                            matriculationStatusID = contID;
                            break;
                        case "Select an Attrition Type":
                            matriculationStatusID = leftID;
                            break;
                        default:
                            matriculationStatusID = null;
                            break;
                    }
                    
                    // Deferral returns here, before alumnus creation and ChangeOpenToStatus, so
                    // the alumni checkboxes and left fields are ignored on this path. The final
                    // argument is always null.
                    if (choice == "Defer Enrollment")
                    {
                        return Admission.App.DeferAdmission(
                            admissionID.Value,
                            deferUntilDate,
                            alsoFutureEnroll,
                            deferTermID,
                            deferProgramID,
                            deferredNote,
                            null);
                    }

                    // Alumnus creation runs before the status change; if MakeAlumnus throws,
                    // ChangeOpenToStatus is never called.
                    if (needsAlumnus)
                    {
                        int created;

                        // The created count is discarded. admissionID always has a value here
                        // because the check above throws otherwise.
                        Admission.App.MakeAlumnus(alumniRoleType, admissionID ?? Guid.Empty, out created, choice, graduationDate);
                    }

                    // Receives the raw choice text along with the selected status ID. For any
                    // choice other than the two status cases, that ID is null.
                    return Admission.App.ChangeOpenToStatus(
                        admissionID.Value,
                        matriculationStatusID,
                        choice,
                        graduationDate,
                        leftDate,
                        leftReason,
                        attritionStatus,
                        classOfID);
                })
            };

        /// <summary>
        /// Reopens an admission with a new admission log. It marks Admission, Student and Lead as
        /// changed.
        /// </summary>
        public ActionConfiguration DoReadmit =>
            new ActionConfiguration
            {
                Command = "DOREADMIT",
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                Close = true,
                CausesDataChange = true,
                OperatingOnTypes = new List<Type> { typeof(Admission), typeof(Student), typeof(Lead) },

                Label = LabelConfiguration.TextAndIcon("Re-Admit Student", "tw-icon-saveandclose"),
                ResetDirty = true,

                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var admissionID = p.GetValueOr<Guid?>("AdmissionID");

                    if (!admissionID.HasValue)
                        throw new Exception("An AdmissionID was not supplied!");

                    var contID = p.GetValueOr<Guid?>("ContinueMatriculationStatusID"); // "readmit" status
                    var readmitDate = p.GetValueOr<string>("ReadmitDate");

                    var termID = p.GetValueOr<Guid?>("TermID");
                    var programID = p.GetValueOr<Guid?>("ProgramID");
                    var leadID = p.GetValueOr<Guid?>("LeadID");

                    // Passes the submitted values through unchanged; the term, program, lead and
                    // status IDs may each be null.
                    return Admission.App.ReadmitAdmission(admissionID.Value, contID, readmitDate, termID, programID, leadID);
                })
            };

        /// <summary>
        /// Merges a selected admission into the current one and closes the form.
        /// </summary>
        public ActionConfiguration DoMerge =>
            new ActionConfiguration
            {
                Command = "DOMERGE",
                Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                Label = LabelConfiguration.TextAndIcon("Merge", "tw-icon-merge"),
                CausesDataChange = true,
                Close = true,
                OperatingOnTypes = new List<Type> { typeof(Admission) },

                Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var admissionID = p.GetValueOr<Guid?>("AdmissionID");

                    var mergeAdmissionID = p.GetValueOr<Guid?>("MergeAdmissionID");

                    // Only the merge target is checked here; without one the action fails with a
                    // message asking the user to pick it.
                    if (!mergeAdmissionID.HasValue)
                        throw new Exception("Please select the Admission to merge into this one!");

                    // DontKeepLogs is passed as the third argument and defaults to false when it
                    // is not submitted.
                    return Admission.App.Merge(admissionID.Value, mergeAdmissionID.Value, p.GetValueOr<bool>("DontKeepLogs"));
                })
            };
    }
}
