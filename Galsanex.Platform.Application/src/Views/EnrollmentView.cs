/*
 * Defines the admin view for enrollment records: the main grid, the new and edit forms, grids
 * scoped to one parent record (admission, credit type, school district, term program, lead), a
 * quick assessment screen and a bulk re-enrollment tool. Most members are property getters that
 * build a configuration object each time they are read. Each state's LayoutCommand text matches
 * the LayoutCommand of the form that draws it. Re-enrollment starts with the REENROLLMENT state's
 * defaults and opens ReenrollmentForm, whose Programs subview is filled by ReenrollmentPrograms;
 * ProcessReenrollments then reads the checked program rows and calls Enrollment.App.Reenroll.
 * Several members read client settings, chiefly UseLeadsForReenrollment, so the same request can
 * produce different fields and checks for different clients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views.Emailing.Enrollments;
using Galsanex.Platform.Application.ClientSettings;
using static Galsanex.Common.Lib.Application.NewValue;
using Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Registrations;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Inherits the generic CRUD machinery for Enrollment, its Full and App companions and the
	/// tw_Enrollment record, keyed by Guid. Members here either override what that base asks for
	/// (column lists, titles, the Adjust hooks) or add named states, actions and layouts. Toolbars,
	/// subviews and context menus refer to these members by name string, mostly through nameof, so
	/// renaming a member also changes the command that other configuration must point to.
	/// </summary>
	public class EnrollmentView : CrudViewBaseSimple<Enrollment, Enrollment.Full, Enrollment.App, tw_Enrollment, Guid>
	{
		#region Reenroll Students
		
		#region Properties

		/// <summary>
		/// Read only by the new form. When true, the new form shows the message telling the user to
		/// add an admission record first. That message sits inside the container that is visible
		/// only while HideForm is true, so this flag has no visible effect unless HideForm is also
		/// set.
		/// </summary>
		[DataField]
		public bool HasNoAdmissions { get; set; }

		/// <summary>
		/// Works like HasNoAdmissions but selects the message for a student whose admissions all
		/// carry an attrition status. It is shown only inside the HideForm container.
		/// </summary>
		[DataField]
		public bool HasOnlyLeftAdmissions { get; set; }

		/// <summary>
		/// Switches the new form between its two containers. True shows the message container and
		/// hides the editable fields; false does the reverse. Both containers bind to this same
		/// property, one with Show data awareness and the other with Hide, so they never appear
		/// together.
		/// </summary>
		[DataField]
		public bool HideForm { get; set; }

		/// <summary>
		/// ProcessReenrollments reads this as leadsAlso and passes it to Enrollment.App.Reenroll.
		/// The Reenrollment state seeds it from the UseLeadsForReenrollment client setting. Its
		/// checkbox is added to ReenrollmentForm only when that setting is on. Otherwise the
		/// request carries only the seeded default.
		/// </summary>
		[DataField]
		[NiceName("Enroll these re-enrollment leads in the upcoming term immediately", "Check the box to create enrollments immediately if you want to go ahead and re-enroll the student into the new term right now. To understand what this will mean, recall that regular leads (i.e., not re-enrollment leads) must proceed to the enrollment phase before they can be admitted into the school and enrolled in a term. Unlike regular leads, re-enrollment leads can bypass this requirement and be enrolled into the upcoming term immediately when you run this re-enrollment tool if you check the box here. This is a great option if you want to save some time when processing re-enrollments for returning students because.<br /><br /><em>Some additional considerations:</em><br /><br /><ul><li style='margin: 0 0 10px'>Some schools prefer to leave this unchecked because they want to wait until some other task has been completed before re-enrolling a student. For example, a school may want to wait until a contract or some other document has been processed.</li><li style='margin: 0 0 10px'>If you leave this box unchecked, each student will remain in the 'Re-enrollment Leads' table and will not be enrolled in the new term until you manually move the student into the re-enrollment phase and enroll them there.</li><li style='margin: 0 0 10px'>If you want to use tasks for each re-enrollment lead just like you do for regular leads, then that is an additional reason to leave this box unchecked.</li><li style='margin: 0 0 10px'>Finally, if you do check this box and leave the 'Create Contracts Immediately' box unchecked, then the re-enrollment leads you create here will be considered complete as soon as you run the re-enrollment tool. Thus, they will not display on the re-enrollment leads table by default unless you change the default filter on the table to a filter that displays completed re-enrollment leads too.")]
		public bool LeadsAlsoEnrollStudents { get; set; }

		/// <summary>
		/// ProcessReenrollments clears this flag whenever UseLeadsForReenrollment is off, whatever
		/// the form sent. When the flag survives, BulkAddRequiredSignatoriesChoice becomes
		/// mandatory. The signatory radio group is shown only while this box is checked.
		/// </summary>
		[DataField]
		[NiceName("Create contracts for these re-enrollment leads immediately", "Check the box to create contracts for these re-enrollment leads. Don't worry, you can still customize each contract for each student after you do this. This simply adds a base contract (with any standard fees and discounts you added in the lead enrollment configuration) to each student being re-enrolled to save you a few clicks. If you prefer to skip this and instead manually add contracts one at a time anyway, just leave this box unchecked. (<strong>Note:</strong> If you leave this box unchecked but check the box below it to create enrollments immediately, then the re-enrollment leads you create here will be considered complete as soon as you run the re-enrollment tool. Thus, they will not display on the re-enrollment leads table by default unless you change the default filter on the table to a filter that displays completed re-enrollment leads too.)")]
		public bool CreateContractsImmediately { get; set; }

		/// <summary>
		/// Per-program text shown in the re-enrollment programs grid. That column is added only
		/// when UseLeadsForReenrollment is on.
		/// </summary>
		[DataField]
		[DoNotEncode]
		[NiceName("Lead Re-enrollment Issues")]
		public string LeadIssues { get; set; }

		/// <summary>
		/// Used in EditTemplate, in the lead list template and as a grid column. In the edit form
		/// it also replaces the ProgramID field's display through a template.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Program")]
		public string ProgramTitle { get; set; }

		/// <summary>
		/// The getter always returns "KeepSame" and the setter discards any value, so the view
		/// never reports another action. ProcessReenrollments and ReenrollmentPrograms take
		/// ProgramAction from the request parameters, not from this property.
		/// </summary>
		[DataField]
		[NiceName("Program Action")]
		[ReenrollmentActionsPickList]
		public string ProgramAction { get { return "KeepSame"; } set { } }
		
		/// <summary>
		/// The program picker's list depends on TermID through DynamicPropertyName. In the
		/// re-enrollment programs grid, each checked row's ProgramID is what ProcessReenrollments
		/// collects. AdjustGridForm also adds this name to the main grid's data fields.
		/// </summary>
		[DataField]
		[PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.ListAndEdit, DynamicPropertyName = "TermID")]
		[NiceName("Program")]
		public Guid? ProgramID { get; set; }

		/// <summary>
		/// Display title of the enrollment's term, used by EditTemplate, the lead list template and
		/// the grid columns.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Term")]
		public string TermTitle { get; set; }

		/// <summary>
		/// Shown in the widest column (300) of the re-enrollment programs grid.
		/// </summary>
		[DataField]
		[NiceName("Students that did not Qualify")]
		public string NotQualified { get; set; }

		/// <summary>
		/// Display name of the admitted person. It is the main grid's initial sort property and is
		/// removed from the student and admission grids, where every row belongs to the same
		/// person. It also fills the new-form heading.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Student")]
		public string AdmissionPersonTitle { get; set; }

		/// <summary>
		/// Added to the edit form's data fields. It is also the first data field of
		/// ReenrollmentExplainForm, whose ViewStudent toolbar link opens the student record.
		/// </summary>
		[DataField]
		public Guid StudentID { get; set; }
		
		/// <summary>
		/// In the new form, changing TermID fires a reaction that clears TermJoinProgramID and
		/// ProgramID. The TermJoinProgramID field is also reset by data awareness on this property,
		/// so a program chosen for the old term cannot carry over.
		/// </summary>
		[DataField]
		[Term.TermPickList]
		[NiceName("Term")]
		public Guid? TermID { get; set; }
		
		/// <summary>
		/// Source term of a re-enrollment. Both re-enrollment states default it to the CurrentTerm
		/// client setting. ProcessReenrollments rejects the request when it is null.
		/// </summary>
		[DataField]
		[NiceName("Current Enrollments", "This is the origin term for re-enrollments. In other words, this is the current (or old/prior/previous etc.) term that the students are or were already enrolled in. Selected students in the term you choose here will be enrolled into the new term you choose in the next field below.")]
		[PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.ListAndEdit, OperatingOnType = typeof(Term))]
		public Guid? ExistingTermID { get; set; }
		
		/// <summary>
		/// Destination term. Both re-enrollment states start it as null, so the user must choose
		/// it. Choosing it fires the GetTermStartDate reaction in ReenrollmentForm, and
		/// ProcessReenrollments rejects the request while it is null.
		/// </summary>
		[DataField]
		[PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.ListAndEdit, OperatingOnType = typeof(Term))]
		[NiceName("New Term to Enroll Students In", "This is the destination term for re-enrollments. In other words, this is the new term where you want students to be enrolled.")]
		public Guid? EnrollInTermID { get; set; }
		
		/// <summary>
		/// Both re-enrollment states default this to false. ProcessReenrollments does not read it.
		/// </summary>
		[DataField]
		[NiceName("Check to Upgrade Program?")]
		public bool UpgradeProgram { get; set; }
		
		/// <summary>
		/// Column in the re-enrollment programs grid, next to AllStudentsCount.
		/// </summary>
		[DataField]
		[NiceName("Qualifying Students")]
		public int ReenrollmentCount { get; set; }
		
		/// <summary>
		/// Nullable, unlike ReenrollmentCount, so a row can omit the total.
		/// </summary>
		[DataField]
		[NiceName("Total Students")]
		public int? AllStudentsCount { get; set; }

		[DataField]
		[NiceName("Enroll Into")]
		public string UpgradeProgramTitle { get; set; }

		[DataField]
		[Searchable]
		public string SearchName { get; set; }

		/// <summary>
		/// Header text of each assessment period block in QuickAssessmentForm.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string AssessmentPeriodTitle { get; set; }

		[DataField]
		public string AssessmentPeriodTypeTitle { get; set; }

		/// <summary>
		/// Carried as a data field of QuickAssessmentForm with each assessment period row.
		/// </summary>
		[DataField]
		public Guid CourseJoinAssessmentPeriodID { get; set; }

		/// <summary>
		/// Rendered with the template date helper in the "m/d/Y" pattern in QuickAssessmentForm.
		/// </summary>
		[DataField]
		public DateTime? AssessmentPeriodDue { get; set; }

		/// <summary>
		/// One picker per registration inside the inner QuickAssessments list, with the picklist's
		/// finder turned off. Choices come from AssessmentsForQuickAssessmentPickList.
		/// </summary>
		[DataField]
		[PicklistField(PicklistName = typeof(AssessmentsForQuickAssessmentPickList), Mode = PicklistMode.ListAndEdit, DisableFinder = true)]
		[NiceName("Assessment")]
		public Guid? AssessmentID { get; set; }

		/// <summary>
		/// Inner rows of an assessment period. The nested inline list binds to this name.
		/// SaveQuickAssessment reads each period's "QuickAssessments" array back and turns every
		/// entry into a RegistrationJoinAssessmentPeriod.
		/// </summary>
		[DataField]
		public List<CourseJoinAssessmentPeriod.Full> QuickAssessments { get; set; }

		/// <summary>
		/// Always read from the EnrollmentSystemMetaDataGroupID client setting; writes are dropped.
		/// The custom data subviews map it to MetaDataGroupID. In the edit form, the custom data
		/// field set is hidden when this value matches "null".
		/// </summary>
		[DataField]
		public Guid? SystemMetaDataGroupID { get { return ClientSettingBase<Guid?, EnrollmentSystemMetaDataGroupID>.GetValue(); } set {} }

		/// <summary>
		/// Radio choice from LeadContractGuardianOnlySignaturePicklist. ProcessReenrollments
		/// requires it only when contracts are being created. The value "AllGuardians" triggers the
		/// confirmation round.
		/// </summary>
		[DataField]
		[IsRequired]
		public string BulkAddRequiredSignatoriesChoice { get; set; }

		/// <summary>
		/// Each read builds a new Enrollment and asks it for its system class id; the setter
		/// discards values. MassTag and the system filters toolbar item use the same call.
		/// </summary>
		[DataField]
		public int SystemClassID
		{
			get { return new Enrollment().GetSystemClassId(); }
			set { }
		}

		#endregion

		#region State Configurations

		/// <summary>
		/// Starts from ForLead, so it keeps that state's GetByLeadID method and LeadID matching.
		/// Only the command and the layout change, giving the compact LISTFORLEADFORM list in place
		/// of the full grid.
		/// </summary>
		public StateConfiguration ListForLead
		{
			get
			{
				var config = RunAdjustment(ForLead);
				config.Command = "LISTFORLEAD";
				config.LayoutCommand = "LISTFORLEADFORM";
				return config;
			}
		}

		/// <summary>
		/// Built from scratch rather than from Grid. It loads its data through
		/// Enrollment.App.GetQuickAssessmentsFor and draws it with QuickAssessmentForm. EditForm
		/// places this action right after ViewStudent in its toolbar.
		/// </summary>
		public StateConfiguration QuickAssessment
		{
			get
			{
				var config = new StateConfiguration();
				config.Command = "QUICKASSESSMENT";
				config.LayoutCommand = "QUICKASSESSMENTFORM";
				config.Label = LabelConfiguration.TextAndIcon("Quick Assessment", "tw-icon-quick-add");
				config.Method = MethodConfiguration.MethodInvoke(typeof(Enrollment.App), nameof(Enrollment.App.GetQuickAssessmentsFor));
				return config;
			}
		}

		/// <summary>
		/// Grid state for one student, loaded through Enrollment.App.GetByStudentID. Its layout,
		/// ForStudentForm, drops the person column and sorts newest enrollments first.
		/// </summary>
		public StateConfiguration ForStudent
		{
			get
			{
				var config = RunAdjustment(Grid);
				config.Command = "FORSTUDENT";
				config.LayoutCommand = "FORSTUDENTFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Enrollment.App), nameof(Enrollment.App.GetByStudentID));
				return config;
			}
		}

		/// <summary>
		/// Grid state for one program, loaded through Enrollment.App.GetByProgramID and drawn by
		/// ForProgramForm, which only renames the grid layout.
		/// </summary>
		public StateConfiguration ForProgram
		{
			get
			{
				var config = RunAdjustment(Grid);
				config.Command = "FORPROGRAM";
				config.LayoutCommand = "FORPROGRAMFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Enrollment.App), nameof(Enrollment.App.GetByProgramID));
				return config;
			}
		}

		/// <summary>
		/// Entry state of the re-enrollment tool. It returns no records, only an anonymous object
		/// of starting values for ReenrollmentForm. The "Loading..." mask covers the form while
		/// these defaults are computed.
		/// </summary>
		public StateConfiguration Reenrollment
		{
			get
			{
				var config = new StateConfiguration();
				config.Command = "REENROLLMENT";
				config.LayoutCommand = "REENROLLMENTFORM";
				config.Label = LabelConfiguration.TextOnly("Re-enrollment");
				config.Mask = "Loading...";
				// The setting is read once so the LeadsAlsoEnrollStudents default agrees with
				// whether the form shows lead options. EnrollmentDate is now in the client time
				// zone, turned into text by ToProperString. It is replaced by the chosen term's
				// BeginDate once EnrollInTermID is set.
				config.Method = MethodConfiguration.LambdaMethod(p =>
				{
					var leadsAlso = ClientSettingBase<bool, UseLeadsForReenrollment>.GetValue();
					return
						new
						{
							ExistingTermID = ClientSettingBase<Guid?, CurrentTerm>.GetValue(),
							EnrollInTermID = default(Guid?),
							UpgradeProgram = false,
							EnrollmentDate = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString(),
							LeadsAlsoEnrollStudents = leadsAlso,
							CreateContractsImmediately = false
						};
				});
				return config;
			}
		}

		/// <summary>
		/// Same defaults as Reenrollment, but without the two lead flags and with a required
		/// selection. Its layout only lists students, offering ViewStudent and Close.
		/// </summary>
		public StateConfiguration ReenrollmentExplain
		{
			get
			{
				var config = new StateConfiguration();
				config.Command = "REENROLLMENTEXPLAIN";
				config.LayoutCommand = "REENROLLMENTEXPLAINFORM";
				config.Label = LabelConfiguration.TextOnly("View Re-enrollment Students");
				config.Selection = SelectionConfiguration.IsRequired();
				config.Method = MethodConfiguration.LambdaMethod
					(p => new
					{
						ExistingTermID = ClientSettingBase<Guid?, CurrentTerm>.GetValue(),
						EnrollInTermID = default(Guid?),
						UpgradeProgram = false,
						EnrollmentDate = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString(),
					});
				return config;
			}
		}

		/// <summary>
		/// Supplies rows for the Programs subview of ReenrollmentForm. Those rows come from
		/// Program.App.ExistInBothTermsForReenrollment.
		/// </summary>
		public StateConfiguration ReenrollmentPrograms
		{
			get
			{
				var config = new StateConfiguration();
				config.Command = "REENROLLMENTPROGRAMS";
				config.LayoutCommand = "REENROLLMENTPROGRAMSFORM";
				config.Mask = "Refreshing";
				config.Method = MethodConfiguration.LambdaMethod(p =>
				{
					var existingTermId = p.GetValueOr<Guid?>("ExistingTermID", null);
					var enrollInTermId = p.GetValueOr<Guid?>("EnrollInTermID", null);
					var programAction = p.GetValueOr<string>("ProgramAction", null);
					// Both terms must be present. Until then the lambda returns null instead of
					// calling the program query. programAction may still be null here, whereas
					// ProcessReenrollments rejects an empty action.
					if ((existingTermId != null) && (enrollInTermId != null))
					{
						return Program.App.ExistInBothTermsForReenrollment(existingTermId.Value, enrollInTermId.Value, programAction);
					}

					return null;
				});

				return config;
			}
		}

		#endregion

		#region Action Configurations

		/// <summary>
		/// Saves every assessment row in the form, not only selected ones.
		/// UseSelectAll("Assessments") sends all rows under the Assessments key, and the action
		/// reads that key. CausesDataChange and the RegistrationJoinAssessmentPeriod operating type
		/// describe what it writes.
		/// </summary>
		public ActionConfiguration SaveQuickAssessment
		{
			get
			{
				var config = new ActionConfiguration();
				config.Command = "SAVEQUICKASSESSMENT";
				config.Selection = SelectionConfiguration.UseSelectAll("Assessments");
				config.Label = LabelConfiguration.TextAndIcon("Save Assessments", "tw-icon-save");
				config.ResetDirty = true;
				config.CausesDataChange = true;
				config.OperatingOnTypes = new List<Type> { typeof(RegistrationJoinAssessmentPeriod) };
				config.Method = MethodConfiguration.LambdaMethod(p =>
				{
					var arr = p.GetValueOr<object[]>("Assessments", null);
					// Flattens two levels into one list. Example: two period rows holding three
					// and two QuickAssessments entries give five RegistrationJoinAssessmentPeriod
					// records, saved in a single UpdateQuickAssessments call.
					if ((arr != null) && (arr.Length != 0))
					{
						var rjapList = new List<RegistrationJoinAssessmentPeriod>();
						foreach (var a in arr)
						{
							ParameterDictionary d = new ParameterDictionary(a);
							var arr2 = d.GetValueOr<object[]>("QuickAssessments", null);
							// A period row without a QuickAssessments array adds nothing. If no
							// row has one, UpdateQuickAssessments still runs, with an empty list.
							if (arr2 != null)
							{
								foreach (var b in arr2)
								{
									var rjap = new RegistrationJoinAssessmentPeriod();
									ParameterDictionary d2 = new ParameterDictionary(b);
									// ApplyDictionary copies the entry's values onto a new record.
									// The save itself waits until every row is read, so all
									// entries go in one call.
									rjap.ApplyDictionary(d2);
									rjapList.Add(rjap);
								}
							}
							
						}

						return RegistrationJoinAssessmentPeriod.App.UpdateQuickAssessments(rjapList);
					}
					// A missing or empty Assessments array returns success without calling the
					// save.
					return ValidationResultCollection.Success;
				});
				return config;
			}
		}

		/// <summary>
		/// SaveQuickAssessment's getter builds a new ActionConfiguration on every read, so changing
		/// Command, Label and Close here leaves the plain save action as it was. The save logic is
		/// the same; the only addition is that the window closes.
		/// </summary>
		public ActionConfiguration SaveQuickAssessmentAndBack
		{
			get
			{
				var config = SaveQuickAssessment;
				config.Command = "SAVEQUICKASSESSMENTANDBACK";
				config.Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose");
				config.Close = true;
				return config;
			}
		}

		/// <summary>
		/// Renames the inherited delete action to Unenroll, with a matching confirmation prompt
		/// below.
		/// </summary>
		public override LabelConfiguration DeleteLabel
		{
			get
			{
				return LabelConfiguration.TextAndIcon("Unenroll", "tw-icon-minus-square-alternate");
			}
		}

		public override ConfirmationConfiguration DeleteConfirmation
		{
			get
			{
				return new ConfirmationConfiguration()
				{
					Message = "Are you sure you want to unenroll?"
				};
			}
		}

		/// <summary>
		/// Validates the re-enrollment request and runs it. IsRequiredAndAutoSelectFirst gives the
		/// action a selection even when the user picked none. The steps are: gather checked
		/// programs, check both terms and the program action, settle the contract flags and
		/// signatory choice, confirm all-guardian signing if needed, then call
		/// Enrollment.App.Reenroll.
		/// </summary>
		public ActionConfiguration ProcessReenrollments
		{
			get
			{
				var config = new ActionConfiguration();
				config.Command = "PROCESSREENROLLMENTS";
				config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				config.Label = LabelConfiguration.TextAndIcon("Process Re-enrollments", "tw-icon-addtobatch");
				config.Mask = "Re-enrolling, please wait...";
				config.Method = MethodConfiguration.LambdaMethod(p =>
				{
					ValidationResultCollection results = ValidationResultCollection.Success;

					// Programs normally arrives as an array of row dictionaries from the grid.
					// When it does not, it is read again as a single dictionary and wrapped in a
					// one-element array. The try guards that second read: if it fails, progs keeps
					// its earlier null or empty value and the check after it throws.
					var progs = p.GetValueOr<object[]>("Programs", null);
					if ((progs == null) || (progs.Length == 0))
					{
						try
						{
							var progs2 = p.GetValueOr<ParameterDictionary>("Programs", null);
							progs = new object[] { progs2 };
						}
						catch { }

						if ((progs == null) || (progs.Length == 0)) throw new ValidationException("Please select at least one program.");
					}
					var selectedPrograms = new List<Guid>();
					// Keeps each program id once, and only from checked rows. Example: rows {A,
					// checked}, {A, checked}, {B, unchecked} and {no id, checked} leave [A]. An
					// empty result throws.
					foreach (var prog in progs)
					{
						ParameterDictionary pd = new ParameterDictionary(prog);
						var programID = pd.GetValueOr<Guid?>("ProgramID", null);
						var isChecked = pd.GetValueOr<bool>("Checked", false);
						if (programID.HasValue && (!selectedPrograms.Contains(programID.Value)) && isChecked) selectedPrograms.Add(programID.Value);
					}
					if (selectedPrograms.Count == 0) throw new ValidationException("Please select at least one program!");

					//  get our existing term id
					var existingTermId = p.GetValueOr<Guid?>("ExistingTermID", null);
					if (existingTermId == null) throw new ValidationException("Please select the past term you wish to enroll students from.");

					//  get our enroll in term id
					var enrollInTermId = p.GetValueOr<Guid?>("EnrollInTermID", null);
					if (enrollInTermId == null) throw new ValidationException("Please select the future term you wish to enroll students into.");

					//  get our program action
					var programAction = p.GetValueOr<string>("ProgramAction", null);
					if (String.IsNullOrEmpty(programAction)) throw new ValidationException("Please select a Program Action.");

					var leadsAlso = p.GetValueOr<bool>("LeadsAlsoEnrollStudents", false);
					// Left null when absent and passed unchanged to Reenroll.
					var enrollmentDate = p.GetValueOr<DateTime?>("EnrollmentDate", null);

					var createContracts = p.GetValueOr<bool>("CreateContractsImmediately", false);
					// Contracts can be requested only while leads are used for re-enrollment.
					// Clearing the flag here also skips both signatory checks below.
					if (!ClientSettingBase<bool, UseLeadsForReenrollment>.GetValue()) createContracts = false;

					var bulkAddRequiredSignatoriesChoice = p.GetValueOr<string>("BulkAddRequiredSignatoriesChoice", null);
					if (createContracts && (String.IsNullOrEmpty(bulkAddRequiredSignatoriesChoice))) throw new ValidationException("Please select how many guardians must sign the contracts.");
					// All-guardian signing needs a second round. With no Confirmed value, an
					// UltraCritical warning is appended to results. Confirmed false returns at
					// once with nothing re-enrolled. Confirmed true falls through to the
					// re-enrollment call.
					if (createContracts && (bulkAddRequiredSignatoriesChoice == "AllGuardians"))
					{
						var confirmed = p.GetValueOr<bool?>("Confirmed", null);
						if (confirmed == null)
						{
							results += new ValidationResult
							{
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.UltraCritical,
								Message = "******** WARNING!! WARNING!! WARNING!! WARNING!! WARNING!! WARNING!! WARNING!! ******** ****************************************************************************************** You have selected 'All Guardians Must Sign'. Each guardian will be able to view ALL FINANCIAL DATA and RESPONSES on the contract. Split contracts must be split manually (a) after running this tool and (b) BEFORE a guardian fills out the contract. We highly recommend disabling the 'Release to Parents' option for contracts before running this tool. Are you certain you want to proceed? Click OK to confirm or Cancel to make changes."
							};
						}
						else if (confirmed == false)
						{
							return results;
						}
					}

					//  do re-enrollment
					if (results.WasSuccessful) results += Enrollment.App.Reenroll(existingTermId.Value, enrollInTermId.Value, programAction, selectedPrograms, enrollmentDate, createContracts, leadsAlso, bulkAddRequiredSignatoriesChoice);

					// Reenroll runs only when results still report success after the confirmation
					// step, and its outcome is appended to any earlier entries. The collection is
					// returned either way.
					return results;
				});
				return config;
			}
		}

        #endregion
        #region Form Configurations

        /// <summary>
        /// Compact form for ListForLead. Each enrollment is one line, date then program then term,
        /// followed by an Edit button that needs a selected row and a rule between entries. Only
        /// the four data fields listed are loaded.
        /// </summary>
        public LayoutConfiguration ListForLeadForm
		{
			get
			{
				var form = new FormConfiguration();
				form.LayoutCommand = "LISTFORLEADFORM";
				form.DataFields = new List<string>
				{
					"EnrollmentID",
					"EnrollmentDate",
					"ProgramTitle",
					"TermTitle",
				};
				form.Items = new List<LayoutFieldConfiguration>
				{
					new InlineListConfiguration
					{
						HeaderTemplate = "<h4>Enrollments for this Lead</h4>",
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.TemplateField("<div style='clear: both; float: left; width: 100%;'>{{EnrollmentDate}}: {{ProgramTitle}} - {{TermTitle}}</div>"),
							FieldConfiguration.Button("Edit", LabelConfiguration.TextAndIcon("Edit Enrollment", "tw-icon-edit")).WithSelection(SelectionConfiguration.IsRequired()).WithWrapperCssClass("col-xs-12"),
							FieldConfiguration.TemplateField("<hr style='clear: both; float: left; width: 100%; margin: 5px 0;'/>"),
						}
					}
				};
				return form;
			}
		}

		/// <summary>
		/// Form for the QuickAssessment state. The outer list repeats once per assessment period
		/// with its type, due date and title. The inner list repeats once per registration in that
		/// period's QuickAssessments, with an AssessmentID picker in a fixed-width, bordered,
		/// left-floated card.
		/// </summary>
		public LayoutConfiguration QuickAssessmentForm
		{
			get
			{
				var form = new FormConfiguration();
				form.LayoutCommand = "QUICKASSESSMENTFORM";
				form.DataFields = new List<string>
				{
					"AssessmentPeriodTitle",
					"AssessmentPeriodTypeTitle",
					"AssessmentPeriodDue",
					"CourseJoinAssessmentPeriodID",
					"QuickAssessments",
				};
				// Both save buttons send the whole form, because SaveQuickAssessment selects all
				// rows.
				form.TopToolbar = new List<ToolbarItemConfiguration>
				{
					ToolbarItemConfiguration.Action<EnrollmentView>(x => x.SaveQuickAssessment),
					ToolbarItemConfiguration.Action<EnrollmentView>(x => x.SaveQuickAssessmentAndBack),
					ToolbarItemConfiguration.Action<EnrollmentView>(x => x.Close)
				};
				form.EmptyDatasetText = "There are no assessments for this Enrollment.";
				form.Items = new List<LayoutFieldConfiguration>
				{
					new InlineListConfiguration
					{
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.TemplateField("<h2>{{AssessmentPeriodTypeTitle}}</h2><div>Due: {{date AssessmentPeriodDue \"m/d/Y\"}}</div><p>{{AssessmentPeriodTitle}}</p>"),
							new InlineListConfiguration
							{
								PropertyName = "QuickAssessments",
								DontAttachDefaultStyles = true,
								ListItemStyles = new Dictionary<string, string>
								{
									{ "float", "left" },
									{ "border", "solid 1px #567" },
									{ "border-radius", "2px" },
									{ "width", "224px" },
									{ "margin", "0 5px 5px 0" },
									{ "padding", "8px" }
								},
								Items = new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.TemplateField("<label>{{RegistrationTitle}}</label>"),
									FieldConfiguration.Auto<EnrollmentView>(x => x.AssessmentID),
								},
							},
						},
					},
				};
				return form;
			}
		}

		/// <summary>
		/// Reuses GridForm under a different layout command. Unlike the forms below, it does not go
		/// through RunAdjustment first.
		/// </summary>
		public LayoutConfiguration GridForAdmission
		{
			get
			{
				var form = GridForm;
				form.LayoutCommand = "GRIDFORADMISSION";
				return form;
			}
		}

		/// <summary>
		/// Starts from the adjusted GridForm. It removes the student name column, because every row
		/// belongs to the same student, and sorts by EnrollmentDate with the newest first.
		/// </summary>
		public LayoutConfiguration ForStudentForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORSTUDENTFORM";
				var grid = form.Items.GetFirstGrid();
				grid.ColumnSetup.RemoveBy(x => x.PropertyName == "AdmissionPersonTitle");
				form.InitialSort = new SortBy {PropertyName = nameof(Enrollment.EnrollmentDate), Direction = SortDirection.Descending };
				return form;
			}
		}

		/// <summary>
		/// Same grid as GridForm, registered under FORPROGRAMFORM so ForProgram has a layout to
		/// point at.
		/// </summary>
		public LayoutConfiguration ForProgramForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORPROGRAMFORM";
				return form;
			}
		}

		/// <summary>
		/// No field items at all; the form carries StudentID and StudentName as data and offers
		/// ViewStudent and Close in the toolbar.
		/// </summary>
		public LayoutConfiguration ReenrollmentExplainForm
		{
			get
			{
				var form = new FormConfiguration();
				form.LayoutCommand = "REENROLLMENTEXPLAINFORM";
				form.DataFields = new List<string>
					{
						"StudentID",
						"StudentName",
					};
				form.TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action<EnrollmentView>(x => x.ViewStudent),
						ToolbarItemConfiguration.Action<EnrollmentView>(x => x.Close)
					};
				form.Items = new List<LayoutFieldConfiguration>
					{
					};
				return form;
			}
		}

		/// <summary>
		/// Main re-enrollment form. It carries the seven data fields that ProcessReenrollments
		/// reads, plus the Programs subview. IgnoreDirty means leaving the form is not treated as
		/// losing unsaved changes.
		/// </summary>
		public LayoutConfiguration ReenrollmentForm
		{
			get
			{
				var form = new FormConfiguration();
				form.LayoutCommand = "REENROLLMENTFORM";
				form.DataFields = new List<string>
					{
						"ExistingTermID",
						"EnrollInTermID",
						"ProgramAction",
						"EnrollmentDate",
						"CreateContractsImmediately",
						"BulkAddRequiredSignatoriesChoice",
						"LeadsAlsoEnrollStudents",
					};
				form.PanelLayout = "form";
				form.Padding = 20;
				form.IgnoreDirty = true;
				form.Label = LabelConfiguration.TextOnly("Re-enrollment");
				form.TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action<EnrollmentView>(x => x.Close)
					};
				// The Programs subview re-queries REENROLLMENTPROGRAMS through data awareness on
				// EnrollInTermID, ExistingTermID and ProgramAction, so the grid follows the three
				// inputs that ReenrollmentPrograms passes on. Its property name, Programs, is the
				// key ProcessReenrollments reads.
				form.Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto<EnrollmentView>(x => x.ExistingTermID),
						FieldConfiguration.Auto<EnrollmentView>(x => x.EnrollInTermID),
						FieldConfiguration.Auto<EnrollmentView>(x => x.ProgramAction),
						FieldConfiguration.Auto<EnrollmentView>(x => x.EnrollmentDate, "Set Enrollment Date for New Term"),
						SubviewConfiguration.SimpleAsFit("Programs", typeof(EnrollmentView), "REENROLLMENTPROGRAMS").WithSize(SizeConfiguration.Anchor95AndHeight(400)).WithDataAwareness(new DataAwareChangeConfiguration
						{
							PropertyName = $"{nameof(EnrollmentView.EnrollInTermID)}, {nameof(EnrollmentView.ExistingTermID)}, {nameof(EnrollmentView.ProgramAction)}",
							Type = DataAwareChangeTypeEnum.Value
						}).WithPropertyName("Programs"),
						FieldConfiguration.Button(nameof(EnrollmentView.ProcessReenrollments)),
					};
				form.Reactions = new List<ReactionConfiguration>
					{
						new ReactionConfiguration
						{
							Trigger = new ReactionTriggerConfiguration(nameof(EnrollmentView.EnrollInTermID)),
							ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetTermStartDate", (p) => {
								// Fired when EnrollInTermID changes. It returns null, leaving the
								// date alone, when no term is chosen or the term is not found.
								// Otherwise it sets EnrollmentDate to the term's BeginDate.
								var termId = p.GetValueOr<Guid?>(nameof(EnrollmentView.EnrollInTermID), null);
								if (!termId.HasValue) return null;
								var term = Term.App.Get(termId.Value);
								if (term == null) return null;
								return new
								{
									EnrollmentDate = term.BeginDate.ToDateTimeNullable()
								};
							}),
						},
					};

				// The lead-only fields are inserted relative to existing items. Contracts goes
				// after EnrollInTermID, then LeadsAlso after Contracts, then the radio group also
				// after Contracts. The result is: EnrollInTermID, CreateContractsImmediately, the
				// signatory radio group, LeadsAlsoEnrollStudents. The radio group is required and
				// appears only while the contracts box is checked.
				if (ClientSettingBase<bool, UseLeadsForReenrollment>.GetValue())
				{
					form.Items.InsertAfter(nameof(EnrollmentView.EnrollInTermID), FieldConfiguration.CheckBox(nameof(EnrollmentView.CreateContractsImmediately)));
					form.Items.InsertAfter(nameof(EnrollmentView.CreateContractsImmediately), FieldConfiguration.CheckBox(nameof(EnrollmentView.LeadsAlsoEnrollStudents)));
					form.Items.InsertAfter(nameof(EnrollmentView.CreateContractsImmediately), FieldConfiguration.RadioGroup(nameof(EnrollmentView.BulkAddRequiredSignatoriesChoice), "Require signatures from all guardians on contracts? (Ignores Leads that already have a contract: see help)", new RadioGroupConfiguration { Items = new LeadContractGuardianOnlySignaturePicklist().GetItems(null) }).WithQuickTip("This option is ignored if the Lead already has a Contract. This tool cannot override existing signatories (i.e., if a lead already has signatories, this tool will not override them, it will not add to them, and it will not delete them)! If you need to adjust signatories for existing Contracts, you will need to go to the Contract itself.").WithRequired().WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(EnrollmentView.CreateContractsImmediately), Value = true, Type = DataAwareChangeTypeEnum.Show }));
				}

				//  add our help
				var featureId = Feature.App.GetFeatureIDForViewLayout(typeof(EnrollmentView), "REENROLLMENTFORM");
				// A help button is added only when a feature id is registered for this view and
				// layout. Without one, the toolbar keeps just Close.
				if (featureId != null) form.TopToolbar.Add(ToolbarItemConfiguration.Action("ViewHelp").WithParameters(new ParameterDictionary("FeatureID", featureId)));

				return form;
			}
		}

		/// <summary>
		/// Grid shown in the Programs subview. Its rows are the objects returned by
		/// ReenrollmentPrograms. It is built anew on every read, so the client setting check below
		/// applies per request.
		/// </summary>
		public LayoutConfiguration ReenrollmentProgramsForm
		{
			get
			{
				var form = new FormConfiguration();
				form.LayoutCommand = "REENROLLMENTPROGRAMSFORM";
				form.DataFields = new List<string>
					{
						nameof(EnrollmentView.ProgramID),
						"Title",
						nameof(EnrollmentView.ReenrollmentCount),
						nameof(EnrollmentView.AllStudentsCount),
						nameof(EnrollmentView.UpgradeProgramTitle),
						nameof(EnrollmentView.NotQualified),
						nameof(EnrollmentView.LeadIssues)
					};
				form.IgnoreDirty = true;
				form.Items = new List<LayoutFieldConfiguration>
					{
						new GridConfiguration
						{
							// The bulk check column writes each row's "Checked" value.
							// ProcessReenrollments reads "Checked" and "ProgramID" from each row,
							// so both names must stay in step with it.
							IncludeBulkCheckAsPropertyName = "Checked",
							ColumnSetup = new List<GridColumnConfiguration>
							{
								GridColumnConfiguration.Simple<Program>(x => x.Title, 100),
								GridColumnConfiguration.Simple<EnrollmentView>(x => x.AllStudentsCount, 150),
								GridColumnConfiguration.Simple<EnrollmentView>(x => x.ReenrollmentCount, 150),
								GridColumnConfiguration.Simple<EnrollmentView>(x => x.UpgradeProgramTitle, 150),
								GridColumnConfiguration.Simple<EnrollmentView>(x => x.NotQualified, 300),
							}
						}
					};
				// The LeadIssues column is appended last, and only when UseLeadsForReenrollment is
				// on.
				if (ClientSettingBase<bool, UseLeadsForReenrollment>.GetValue())
				{
					var grid = form.Items.GetFirstGrid();
					grid.ColumnSetup.Add(GridColumnConfiguration.Simple<EnrollmentView>(x => x.LeadIssues, 100));
				}
				return form;
			}
		}

		/// <summary>
		/// Batch request to guardians about the selected enrollments, built by the shared
		/// MultiPartFormRequestBatchTypeViewBase helper. It is listed under Other Actions in the
		/// grid toolbar.
		/// </summary>
		public ViewLinkConfiguration MPFRequestForGuardians
		{
			get
			{
				return MultiPartFormRequestBatchTypeViewBase.CreateFor("MPFRequestForGuardians", typeof(MultiPartFormRequestBatchTypeEnrollmentsSendToGuardiansView), LabelConfiguration.TextAndIcon("Request Info (Alert Guardian) about Enrollment", "tw-icon-sendnow"));
			}
		}
		/// <summary>
		/// Same as MPFRequestForGuardians, but the batch type view targets students.
		/// </summary>
		public ViewLinkConfiguration MPFRequestForStudents
		{
			get
			{
				return MultiPartFormRequestBatchTypeViewBase.CreateFor("MPFRequestForStudents", typeof(MultiPartFormRequestBatchTypeEnrollmentsSendToStudentsView), LabelConfiguration.TextAndIcon("Request Info (Alert Student) about Enrollment", "tw-icon-sendnow"));
			}
		}

		/// <summary>
		/// Export link keyed on EnrollmentID, with EnrollmentGuardianQuery both as the only listed
		/// datasource and as the default one. The export itself is built by ExportMapView.
		/// </summary>
		public ViewLinkConfiguration ExportGuardians
		{
			get
			{
				return ExportMapView.CreateFor<EnrollmentView>(x => x.ExportGuardians, x => x.EnrollmentID, LabelConfiguration.TextAndIcon("Export Guardians", "tw-icon-export"), "EnrollmentGuardians", new List<IGalsanexDatasource> { new EnrollmentGuardianQuery() }, new EnrollmentGuardianQuery());
			}
		}

		/// <summary>
		/// Same export setup as ExportGuardians, using EnrollmentStudentQuery.
		/// </summary>
		public ViewLinkConfiguration ExportStudents
		{
			get
			{
				return ExportMapView.CreateFor<EnrollmentView>(x => x.ExportStudents, x => x.EnrollmentID, LabelConfiguration.TextAndIcon("Export Students", "tw-icon-export"), "EnrollmentStudents", new List<IGalsanexDatasource> { new EnrollmentStudentQuery() }, new EnrollmentStudentQuery());
			}
		}

		/// <summary>
		/// Opens PersonUserCodeView in a window under the GENERATEUSERCODESFORENROLLMENTS command.
		/// It needs a selection and accepts several rows.
		/// </summary>
		public ViewLinkConfiguration GenerateUserCodesForEnrollments
		{
			get
			{
				var config = new ViewLinkConfiguration();
				config.ViewName = typeof(PersonUserCodeView);
				config.Command = "GENERATEUSERCODESFORENROLLMENTS";
				config.Label = LabelConfiguration.TextAndIcon("Send Signup Link to Parents", "tw-icon-sendnow");
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();

				return config;
			}
		}

		/// <summary>
		/// Student counterpart of GenerateUserCodesForEnrollments. It opens the same view under a
		/// different command.
		/// </summary>
		public ViewLinkConfiguration GenerateStudentUserCodesForEnrollments
		{
			get
			{
				var config = new ViewLinkConfiguration();
				config.ViewName = typeof(PersonUserCodeView);
				config.Command = "GENERATESTUDENTUSERCODESFORENROLLMENTS";
				config.Label = LabelConfiguration.TextAndIcon("Send Signup Link to Students", "tw-icon-sendnow-alternate");
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();

				return config;
			}
		}

		/// <summary>
		/// Opens MassTagView with ParentSystemClassID set to the Enrollment system class.
		/// CanAcceptSelectAll lets the whole result set be tagged, not only the selected rows.
		/// </summary>
		public ViewLinkConfiguration MassTag
		{
			get
			{
				var config = new ViewLinkConfiguration();
				config.ViewName = typeof(MassTagView);
				config.Command = "MASSTAG";
				config.LayoutCommand = "MASSTAGFORM";
				config.Parameters = new ParameterDictionary("ParentSystemClassID", new Enrollment().GetSystemClassId());
				config.Label = LabelConfiguration.TextAndIcon("Mass Tag", "tw-icon-mass-tag");
				config.CanAcceptSelectAll = true;
				return config;
			}
		}

		/// <summary>
		/// Opens the admission edit screen in a window. EditForm puts this link first among the
		/// inserted links, just before Close.
		/// </summary>
		public ViewLinkConfiguration ViewAdmission
		{
			get
			{
				var config = new ViewLinkConfiguration();
				config.ViewName = typeof(AdmissionView);
				config.Command = "EDIT";
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				config.Label = LabelConfiguration.TextAndIcon("View Admission", "tw-icon-school");
				return config;
			}
		}

		/// <summary>
		/// Also used as the toolbar link of ReenrollmentExplainForm. It auto-selects the first row
		/// when none is chosen.
		/// </summary>
		public ViewLinkConfiguration ViewStudent
		{
			get
			{
				var config = new ViewLinkConfiguration();
				config.ViewName = typeof(StudentView);
				config.Command = "EDIT";
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				config.Label = LabelConfiguration.TextAndIcon("View Student Information", "tw-icon-child");
				return config;
			}
		}

		/// <summary>
		/// Opens the person's edit screen through PersonView.NiceView.
		/// </summary>
		public ViewLinkConfiguration ViewPerson
		{
			get
			{
				var config = new ViewLinkConfiguration();
				config.ViewName = typeof(PersonView.NiceView);
				config.Command = "EDIT";
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				config.Label = LabelConfiguration.TextAndIcon("View Person Information", "tw-icon-editperson");
				return config;
			}
		}

		/// <summary>
		/// Opens GuardianSendEmailView's MAIN state for one or more selected enrollments. It is the
		/// first entry in the Communicate group.
		/// </summary>
		public ViewLinkConfiguration GuardianSendEmailView
		{
			get
			{
				var config = new ViewLinkConfiguration();
				config.Command = "MAIN";
				config.ViewName = typeof(GuardianSendEmailView);
				config.Label = LabelConfiguration.TextAndIcon("Email Parents", "tw-icon-sendnewemail");
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
				return config;
			}
		}

		public ViewLinkConfiguration StudentSendEmailView
		{
			get
			{
				var config = new ViewLinkConfiguration();
				config.Command = "MAIN";
				config.ViewName = typeof(StudentSendEmailView);
				config.Label = LabelConfiguration.TextAndIcon("Email Students", "tw-icon-sendnewemail-alternate");
				config.Launch = LaunchConfiguration.Window;
				config.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
				return config;
			}
		}

		/// <summary>
		/// Mailing label report for the selected enrollments, launched through ReportActionLibrary
		/// with multiple selection allowed. The four reports below differ only in report type and
		/// title.
		/// </summary>
		public ViewLinkConfiguration GuardianMailingLabelsReport
		{
			get
			{
				return ReportActionLibrary.LaunchReportWithMulti("GuardianMailingLabelsReport", typeof(GuardianMailingLabelsReport), "Mailing Labels - Parents (one per Parent)", null);
			}
		}

		public ViewLinkConfiguration GuardianPerHouseholdMailingLabelsReport
		{
			get
			{
				return ReportActionLibrary.LaunchReportWithMulti("GuardianPerHouseholdMailingLabelsReport", typeof(GuardianPerHouseholdMailingLabelsReport), "Mailing Labels - Parents (one per Household)", null);
			}
		}

		public ViewLinkConfiguration StudentMailingLabelsReport
		{
			get
			{
				return ReportActionLibrary.LaunchReportWithMulti("StudentMailingLabelsReport", typeof(StudentMailingLabelsReport), "Mailing Labels - Students (one per Student)", null);
			}
		}

		public ViewLinkConfiguration StudentMailingLabelsParentsOfReport
		{
			get
			{
				return ReportActionLibrary.LaunchReportWithMulti("StudentMailingLabelsParentsOfReport", typeof(StudentWithParentsOfMailingLabelsReport), "Mailing Labels - Students (one per with Parents Of)", null);
			}
		}
		
		public ViewLinkConfiguration StudentPerHouseholdMailingLabelsReport
		{
			get
			{
				return ReportActionLibrary.LaunchReportWithMulti("StudentPerHouseholdMailingLabelsReport", typeof(StudentPerHouseholdMailingLabelsReport), "Mailing Labels - Students (one per Household)", null);
			}
		}

		/// <summary>
		/// Header at the top of the edit form. The placeholders are filled from
		/// AdmissionPersonTitle, TermTitle and ProgramTitle, which AdjustEditFormDataFields adds so
		/// they are loaded with the record.
		/// </summary>
		[TemplateField]
		public string EditTemplate
		{
			get
			{
				string html = "<div style=\"height: 40px;padding:10px;font-size:14px\">\r\n\t\t\t\t\t\t\tViewing enrollment for <b>{{AdmissionPersonTitle}}; {{TermTitle}} - {{ProgramTitle}}</b>.\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t";
				return html;
			}
		}

		#endregion
		
		/// <summary>
		/// Column list for the main enrollment grid. The id, person and search columns are given
		/// width 0 next to the visible person, date, program, term and auto-register columns.
		/// </summary>
		public override List<GridColumnConfiguration> OverrideGridColumns
		{
			get
			{
				var columns = new FastColumnList();
				columns.Add<Enrollment>(x => x.EnrollmentID, 0);
				columns.Add<Enrollment.Full>(x => x.AdmissionPersonTitle, 160);
				columns.Add<Enrollment>(x => x.EnrollmentDate, 100);
				columns.Add<Enrollment.Full>(x => x.ProgramTitle, 160);
				columns.Add<Enrollment.Full>(x => x.TermTitle, 250);
				columns.Add<Enrollment>(x => x.AutoRegister, 60);
				columns.Add<Enrollment.Full>(x => x.PersonID, 0);
				columns.Add<Enrollment.Full>(x => x.SearchName, 0);
				return columns;
			}
		}

		/// <summary>
		/// Sort defaults for the main grid, by person name from A to Z.
		/// </summary>
		public override string GridInitialSortProperty { get { return "AdmissionPersonTitle"; } }

		public override SortDirection GridInitialSortDirection { get { return SortDirection.Ascending; } }

		/// <summary>
		/// Adds two grouped toolbar menus whose entries are named with nameof, so they follow
		/// renames of the link members above. It also adds system filters, a query launcher and
		/// paging.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.Add
			(
				ToolbarItemConfiguration.GroupedActions
				(
					LabelConfiguration.TextAndIcon("Communicate", "tw-icon-bullhorn"),
					new string[]
					{
						nameof(GuardianSendEmailView),
						nameof(StudentSendEmailView),
						nameof(GuardianMailingLabelsReport),
						nameof(GuardianPerHouseholdMailingLabelsReport),
						nameof(StudentMailingLabelsReport),
						nameof(StudentPerHouseholdMailingLabelsReport),
						nameof(StudentMailingLabelsParentsOfReport),
						nameof(GenerateUserCodesForEnrollments),
						nameof(GenerateStudentUserCodesForEnrollments),
					}
				)
			);
			layout.TopToolbar.Add
			(
				ToolbarItemConfiguration.GroupedActions
				(
					LabelConfiguration.TextAndIcon("Other Actions", "tw-icon-advanced"),
					new string[]
					{
						nameof(ExportGuardians),
						nameof(ExportStudents),
						nameof(MPFRequestForGuardians),
						nameof(MPFRequestForStudents),
						nameof(MassTag)
					}
				)
			);
			layout.TopToolbar.Add(ToolbarItemConfiguration.SystemFilters(new Enrollment().GetSystemClassId()));
			// The deep search filter is found by its string name through reflection.
			// Type.GetMethod returns null if no public method of that name exists on
			// Enrollment.SystemFilters.
			layout.TopToolbar.Add(ToolbarItemConfiguration.LaunchSystemFilter(LabelConfiguration.TextAndIcon("Enrollment Query", "tw-icon-query"), SystemFilter.ConstructName(typeof(Enrollment.SystemFilters).GetMethod("EnrollmentDeepSearch"))));
			// ProgramID and TermID are loaded with each row even though no column shows them.
			layout.DataFields.Add(nameof(EnrollmentView.ProgramID));
			layout.DataFields.Add(nameof(EnrollmentView.TermID));
			// The page size comes from the RecordsPerPageEnrollmentsTable client setting, read
			// each time the layout is built.
			layout.BottomToolbar = new List<ToolbarItemConfiguration>
			{
				PagingConfiguration.OnWithPageSize(ClientSettingBase<Int32, RecordsPerPageEnrollmentsTable>.GetValue())
			};
			return layout;
		}

		/// <summary>
		/// Extends the base edit form. It enlarges the window, loads the ids that the subviews map
		/// from, removes the TermID field and adds navigation links. ProgramID is shown through a
		/// template that renders ProgramTitle.
		/// </summary>
		public override LayoutConfiguration EditForm
		{
			get
			{
				var layout = base.EditForm;
				layout.Size = SizeConfiguration.Box(1200, 1000);
				layout.DataFields.Add("StudentID");
				layout.DataFields.Add("SystemClassID");
				layout.DataFields.Add("SystemMetaDataGroupID");
				layout.Items.RemoveBy(x => x.PropertyName == nameof(Enrollment.Full.TermID));

				// Each insertion anchors on the item added just before it. The final order is
				// ViewAdmission, ViewPerson, ViewStudent, QuickAssessment, then Close.
				layout.TopToolbar.InsertBefore(x => x.PropertyName == nameof(EnrollmentView.Close), ToolbarItemConfiguration.Action<EnrollmentView>(x => x.ViewAdmission));
				layout.TopToolbar.InsertAfter(x => x.PropertyName == nameof(EnrollmentView.ViewAdmission), ToolbarItemConfiguration.Action<EnrollmentView>(x => x.ViewPerson));
				layout.TopToolbar.InsertAfter(x => x.PropertyName == nameof(EnrollmentView.ViewPerson), ToolbarItemConfiguration.Action<EnrollmentView>(x => x.ViewStudent));
				layout.TopToolbar.InsertAfter(x => x.PropertyName == nameof(EnrollmentView.ViewStudent), ToolbarItemConfiguration.Action<EnrollmentView>(x => x.QuickAssessment));

				layout.Items.ChangeBy(nameof(Enrollment.Full.ProgramID), x => ((FieldConfiguration)x).WithTemplate("{{ProgramTitle}}"));
				
				return layout;
			}
		}

		/// <summary>
		/// Builds the edit layout: header template, then three collapsed field sets, then the
		/// registration subview. The first tab set found in Fields is reordered so the NoteView and
		/// TagView tabs are placed by GetReorderedTabs, and it is moved into the "Notes and Tags"
		/// field set.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
		{
			var custom = Fields.GetFirstTabs();
			if (custom != null)
			{
				custom.Items = custom.Items.GetReorderedTabs(new Type[] { typeof(NoteView), typeof(TagView) });
				// Inserting at Count - 1 places the Custom Form Fields tab just before the last
				// tab, not at the end. EnrollmentID is mapped to the subview's ParentID.
				custom.Items.InsertAt(custom.Items.Count - 1, SubviewConfiguration.Simple("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT", new ParameterMap("EnrollmentID", "ParentID")));
			}
			
			// The custom data field set binds its dynamic form to EnrollmentID as ParentID and
			// SystemMetaDataGroupID as MetaDataGroupID. It hides itself when SystemMetaDataGroupID
			// matches "null".
			return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.TemplateField(nameof(EnrollmentView.EditTemplate)),
					new FieldSetConfiguration
					{
						Collapsed = true,
						Label = LabelConfiguration.TextOnly("Enrollment Information"),
						AutoFlex = true,
						Layout = FieldSetLayout.HorizontalMultiColumn,
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto<EnrollmentView>(x => x.ProgramID),
							FieldConfiguration.Auto<EnrollmentView>(x => x.CreditTypeID),
							FieldConfiguration.Auto<EnrollmentView>(x => x.EnrollmentDate),
							FieldConfiguration.Auto<EnrollmentView>(x => x.SchoolDistrictID),
							FieldConfiguration.Auto<EnrollmentView>(x => x.AutoRegister),
							FieldConfiguration.Auto<EnrollmentView>(x => x.TranscriptNotes),
							FieldConfiguration.Auto<EnrollmentView>(x => x.AttendanceNotes),
							FieldConfiguration.Auto<EnrollmentView>(x => x.CommunityServiceHours),
							FieldConfiguration.Auto<EnrollmentView>(x => x.AttendanceTableCSV),
						}
					},
					new FieldSetConfiguration
					{
						Collapsed = true,
						Label = LabelConfiguration.TextOnly("Custom Enrollment Data (from Client Settings)"),
						Items = new List<LayoutFieldConfiguration>
						{
							SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRIDNOEMPTY").WithMap(
								"EnrollmentID",
								"ParentID",
								"SystemMetaDataGroupID",
								"MetaDataGroupID")
											.WithPropertyName("MetaDatas")
						},
						DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(EnrollmentView.SystemMetaDataGroupID), Value = "null", Type = DataAwareChangeTypeEnum.Hide }
					},
					new FieldSetConfiguration
					{
						Collapsed = true,
						Label = LabelConfiguration.TextOnly("Notes and Tags"),
						Items = new List<LayoutFieldConfiguration>
						{
							custom
						}
					},
					SubviewConfiguration.SimpleAsFit("Registration", typeof(RegistrationView), "REGISTRATIONS", "REGISTRATIONFORMFORENROLLMENT"),
				};
		}

		/// <summary>
		/// Loads the titles used by EditTemplate, plus the ids the edit subviews map from.
		/// ParentSystemClassID is added by name because no member of that name is shown here.
		/// </summary>
		public override List<string> AdjustEditFormDataFields(List<string> DataFields)
		{
			DataFields
				.AddTo(nameof(EnrollmentView.AdmissionPersonTitle))
				.AddTo(nameof(EnrollmentView.ProgramTitle))
				.AddTo(nameof(EnrollmentView.TermTitle))
				.AddTo(nameof(EnrollmentView.SystemClassID))
				.AddTo("ParentSystemClassID")
				.AddTo(nameof(EnrollmentView.AdmissionID));
					
			return DataFields;
		}

		/// <summary>
		/// Builds two containers that HideForm switches between. The first holds the "not admitted"
		/// and "no open admissions" messages, each shown by its own flag. The second holds the
		/// editable fields: term, program (reset when TermID changes), admission, credit type,
		/// date, district, auto-register and the custom data subview.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			var items = new List<LayoutFieldConfiguration>
			{
				ContainerConfiguration.SimpleContainer
				(
					SizeConfiguration.Anchor100,
					new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.TemplateField("This Student has not been admitted yet.  Go back and add an Admission Record then try again.").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(EnrollmentView.HasNoAdmissions), Value = true, Type = DataAwareChangeTypeEnum.Show }),
						FieldConfiguration.TemplateField("This student does not have any open admissions (i.e., they have some kind of attrition such as withdrawal, explusion, or graduation status). You must re-admit them before you can enroll them.").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(EnrollmentView.HasOnlyLeftAdmissions), Value = true, Type = DataAwareChangeTypeEnum.Show }),
					}
				).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(EnrollmentView.HideForm), Value = true, Type = DataAwareChangeTypeEnum.Show }),
				ContainerConfiguration.SimpleContainer(
					SizeConfiguration.Anchor100,
					new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto<EnrollmentView>(x => x.TermID),
						FieldConfiguration.Auto<EnrollmentView>(x => x.TermJoinProgramID).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(EnrollmentView.TermID), Type = DataAwareChangeTypeEnum.Reset, Value = null }),
						FieldConfiguration.Auto<EnrollmentView>(x => x.AdmissionID),
						new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
						{
							nameof(EnrollmentView.CreditTypeID),
							nameof(EnrollmentView.EnrollmentDate),
						},
						new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
						{
							nameof(EnrollmentView.SchoolDistrictID),
							nameof(EnrollmentView.AutoRegister),
						},
						new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
						{
							nameof(EnrollmentView.CommunityServiceHours),
							nameof(EnrollmentView.AttendanceTableCSV),
						},
						SubviewConfiguration.Simple("Custom Enrollment Data", typeof(MetaDataGroupDynamicForm), "GRIDNOEMPTY").WithMap(
								"EnrollmentID",
								"ParentID",
								"SystemMetaDataGroupID",
								"MetaDataGroupID")
							.WithPropertyName("MetaDatas")
							.WithSize(SizeConfiguration.AnchorValue(99))
							.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(EnrollmentView.SystemMetaDataGroupID), Type = DataAwareChangeTypeEnum.Value}),
					}
				).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(EnrollmentView.HideForm), Value = true, Type = DataAwareChangeTypeEnum.Hide })
			};

			return items;
		}

		/// <summary>
		/// Adds the data fields the new form's templates and data awareness rules rely on. It sets
		/// the heading and wires three reactions, so choosing an admission, a term or a term
		/// program fills or clears the dependent fields.
		/// </summary>
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{
			layout.DataFields
				.AddTo(nameof(EnrollmentView.SystemMetaDataGroupID))
				.AddTo("MetaDatas")
				.AddTo(nameof(EnrollmentView.AdmissionPersonTitle))
				.AddTo(nameof(EnrollmentView.HasNoAdmissions))
				.AddTo(nameof(EnrollmentView.HasOnlyLeftAdmissions))
				.AddTo(nameof(EnrollmentView.HideForm))
				.AddTo(nameof(EnrollmentView.CommunityServiceHours))
				.AddTo(nameof(EnrollmentView.AttendanceTableCSV));

			layout.Label.Text = "New Enrollment for {{AdmissionPersonTitle}}";

			layout.Reactions = new List<ReactionConfiguration>
			{
				new ReactionConfiguration
				{
					Trigger = new ReactionTriggerConfiguration(nameof(EnrollmentView.AdmissionID)),
					ReactionMethod = MethodConfiguration.ReactionLambdaMethod("SCHOOLDISTRCIT", (p) => {
						// An empty dictionary is returned when no admission is chosen or it cannot
						// be found, so SchoolDistrictID is left as it was.
						var reaction = new ParameterDictionary();
						var admissionId = p.GetValueOr<Guid?>(nameof(EnrollmentView.AdmissionID), null);
						if (admissionId.HasValue)
						{
							var admission = Admission.App.Get(admissionId.Value);
							if (admission != null)
								reaction[nameof(EnrollmentView.SchoolDistrictID)] = admission.SchoolDistrictID;
						}
						return reaction;
					}),
				},
				new ReactionConfiguration
				{
					Trigger = new ReactionTriggerConfiguration(nameof(EnrollmentView.TermID)),
					ReactionMethod = MethodConfiguration.ReactionLambdaMethod("TERMID", (p) =>
					{
						// Any change of term clears both program fields, so a program from the old
						// term is never saved under the new one.
						return new
						{
							TermJoinProgramID = default(Guid?),
							ProgramID = default(Guid?)
						};
					}),
				},
				new ReactionConfiguration
				{
					Trigger = new ReactionTriggerConfiguration(nameof(EnrollmentView.TermJoinProgramID)),
					ReactionMethod = MethodConfiguration.ReactionLambdaMethod("TERMJOINPROGRAM", (p) => {
						// Goes from term program to program to that program's DefaultCreditTypeID.
						// If any step yields nothing, the empty dictionary leaves CreditTypeID
						// alone.
						var reaction = new ParameterDictionary();
						var termJoinProgramId = p.GetValueOr<Guid?>(nameof(EnrollmentView.TermJoinProgramID), null);
						if (termJoinProgramId.HasValue)
						{
							var termJoinprogram = TermJoinProgram.App.Get(termJoinProgramId.Value);
							if (termJoinprogram != null)
							{
								var program = Program.App.Get(termJoinprogram.ProgramID);
								if (program != null)
								{
									reaction["CreditTypeID"] = program.DefaultCreditTypeID;
								}
							}
						}
						return reaction;
					}),
				},
			};

			// Focus starts on the admission picker, the field whose reaction fills the school
			// district.
			layout.FocusPropertyName = nameof(EnrollmentView.AdmissionID);
			
			return layout;
		}

		/// <summary>
		/// Sorts the layout it is given by EnrollmentDate with the newest first, leaving everything
		/// else unchanged.
		/// </summary>
		public LayoutConfiguration ChangeForStudentForm(LayoutConfiguration layout)
		{
			layout.InitialSort = new SortBy { PropertyName = nameof(Enrollment.EnrollmentDate), Direction = SortDirection.Descending };
			return layout;
		}

		/// <summary>
		/// Drops the person column, since every row belongs to one admission, sorts newest first,
		/// and clears the TermID toolbar picker's initial value so the list is not limited to one
		/// term.
		/// </summary>
		public LayoutConfiguration ChangeForAdmissionForm(LayoutConfiguration layout)
		{
			var grid = layout.Items.GetFirstGrid();
			grid.ColumnSetup.RemoveBy(x => x.PropertyName == nameof(Enrollment.Full.AdmissionPersonTitle));
			layout.InitialSort = new SortBy { PropertyName = nameof(Enrollment.EnrollmentDate), Direction = SortDirection.Descending };
			layout.TopToolbar.ChangeBy(nameof(Enrollment.Full.TermID), pl => { pl.InitialValue = null; return pl; });
			return layout;
		}

		/// <summary>
		/// Replaces whatever item is first in the layout with an "Enrolling
		/// {{AdmissionPersonTitle}}" heading, and loads that title as data.
		/// </summary>
		public LayoutConfiguration ChangeNewForAdmissionForm(LayoutConfiguration layout)
		{
			layout.DataFields.Add(nameof(Enrollment.Full.AdmissionPersonTitle));
			var items = layout.Items;
			items.RemoveAt(0);
			items.InsertAt(0, FieldConfiguration.TemplateField("<div style=\"padding: 0 0 20px 0; font-size:16px\">Enrolling <b>{{AdmissionPersonTitle}}</b>...</div>"));
			return layout;
		}

		/// <summary>
		/// Removes the NewForSchoolDistrict button from the toolbar. Cleanup then runs on what is
		/// left.
		/// </summary>
		public LayoutConfiguration ChangeForSchoolDistrictForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.RemoveBy(x => x.PropertyName == nameof(NewForSchoolDistrict));
			layout.TopToolbar.Cleanup();
			return layout;
		}

		#endregion

		#region Enrollments

		#region Properties

		/// <summary>
		/// Primary key, filled with a new id on create, and hidden and disabled in forms.
		/// </summary>
		[IsRequired]
		[PrimaryKey]
		[NewValue(SpecialValue.NewId)]
		[NiceName("Enrollment")]
		[Sortable]
		[Disabled]
		[Hidden]
		[DoNotEncode]
		[DataField]
		public virtual Guid EnrollmentID
		{
			get;
			set;
		}

		/// <summary>
		/// Required. The ForeignKey attribute names AdmissionTitle as the title property and
		/// "Admission" as the relation. The for-admission forms remove this field, because the
		/// parent supplies it.
		/// </summary>
		[IsRequired]
        [NiceName("Admission")]
        [PicklistField(
            PicklistName = typeof(Admission.AdmissionPickList),
            Mode = PicklistMode.ListAndEdit)]
        [ForeignKey(typeof(Admission), null, nameof(AdmissionTitle), "Admission")]
        [Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid AdmissionID
		{
			get;
			set;
		}

		[Sortable]
		[Searchable]
		[NiceName("Admission")]
		[DataField]
		public string AdmissionTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Required. Its picklist is filtered by TermID, and ForAdmission-style grids filter on it
		/// through ForTermJoinProgram.
		/// </summary>
		[IsRequired]
		[NiceName("Program to Enroll Student Into")]
		[PicklistField(
			PicklistName = typeof(TermJoinProgram.TermJoinProgramPickList),
			Mode = PicklistMode.ListAndEdit,
			DynamicPropertyName = nameof(TermID))]
		[ForeignKey(typeof(TermJoinProgram), "TermJoinProgramID", nameof(TermJoinProgramTitle), "TermJoinProgram")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid TermJoinProgramID
		{
			get;
			set;
		}

		[Sortable]
		[Searchable]
		[NiceName("Term Join Program")]
		[DataField]
		public string TermJoinProgramTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Required, defaulting to the picklist's first item. The new-form reaction on
		/// TermJoinProgramID can overwrite it with the program's default credit type.
		/// </summary>
		[IsRequired]
		[NewValue(SpecialValue.FirstItem)]
		[NiceName("Credit Type")]
		[PicklistField(
			PicklistName = typeof(CreditType.CreditTypePickList),
			Mode = PicklistMode.ListAndEdit)]
		[ForeignKey(typeof(CreditType), "Title", nameof(CreditTypeTitle), "CreditType")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid CreditTypeID
		{
			get;
			set;
		}

		[Sortable]
		[Searchable]
		[NiceName("Credit Type")]
		[DataField]
		public string CreditTypeTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Optional. The new-form reaction on AdmissionID copies the admission's district into it.
		/// </summary>
		[NiceName("School District")]
		[PicklistField(
			PicklistName = typeof(SchoolDistrict.SchoolDistrictPickList),
			Mode = PicklistMode.ListAndEdit)]
		[ForeignKey(typeof(SchoolDistrict), "Title", nameof(SchoolDistrictTitle), "SchoolDistrict")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? SchoolDistrictID
		{
			get;
			set;
		}

		[Sortable]
		[Searchable]
		[NiceName("School District")]
		[DataField]
		public string SchoolDistrictTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Optional link to a lead. ForLead and ListForLead load enrollments by this id.
		/// </summary>
		[NiceName("Lead")]
		[PicklistField(
			PicklistName = typeof(Lead.LeadPickList),
			Mode = PicklistMode.ListAndEdit)]
		[ForeignKey(typeof(Lead), "DateOfLead", nameof(LeadTitle), "Lead")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid? LeadID
		{
			get;
			set;
		}

		[Sortable]
		[Searchable]
		[NiceName("Lead")]
		[DataField]
		public string LeadTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Held as a string here with ManagedDate, whereas NiceView holds EnrollmentDate as a
		/// DateTime. The re-enrollment defaults feed it text produced by ToProperString.
		/// </summary>
		[IsRequired]
		[ManagedDate]
		[NiceName("Enrollment Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Date)]
		public virtual string EnrollmentDate
		{
			get;
			set;
		}

		/// <summary>
		/// New records default to true.
		/// </summary>
		[NewValue(true)]
		[NiceName("Auto Register")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		public virtual Boolean AutoRegister
		{
			get;
			set;
		}

		/// <summary>
		/// Limited to 4000 characters; new records start with an empty string, as do the two note
		/// fields below.
		/// </summary>
		[NewValue("")]
		[NiceName("Transcript Notes")]
		[StringLength(4000)]
		[Sortable]
		[Searchable]
		[IsTextArea]
		[DataField]
		[DoNotEncode]
		public virtual string TranscriptNotes
		{
			get;
			set;
		}

		[NewValue("")]
		[NiceName("Attendance Notes")]
		[StringLength(4000)]
		[Sortable]
		[Searchable]
		[IsTextArea]
		[DataField]
		[DoNotEncode]
		public virtual string AttendanceNotes
		{
			get;
			set;
		}

		[NewValue("")]
		[NiceName("Generated Attendance Notes")]
		[StringLength(4000)]
		[Sortable]
		[Searchable]
		[IsTextArea]
		[DataField]
		[DoNotEncode]
		public virtual string GeneratedAttendanceNotes
		{
			get;
			set;
		}

		/// <summary>
		/// Required; new records default to true.
		/// </summary>
		[IsRequired]
		[NewValue(true)]
		[NiceName("Can Leave Campus")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		public virtual Boolean CanLeaveCampus
		{
			get;
			set;
		}

		/// <summary>
		/// Set to the current time on create and shown read-only. Modified follows the same
		/// pattern.
		/// </summary>
		[IsRequired]
		[NewValue(SpecialValue.NewDateTime)]
		[NiceName("Created")]
		[Sortable]
		[Disabled]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Date)]
		public virtual DateTime Created
		{
			get;
			set;
		}

		[NiceName("Created By")]
		[Sortable]
		[Disabled]
		[DataField]
		[DoNotEncode]
		public virtual Guid? CreatedBy
		{
			get;
			set;
		}

		[IsRequired]
		[NewValue(SpecialValue.NewDateTime)]
		[NiceName("Modified")]
		[Sortable]
		[Disabled]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.Date)]
		public virtual DateTime Modified
		{
			get;
			set;
		}

		[NiceName("Modified By")]
		[Sortable]
		[Disabled]
		[DataField]
		[DoNotEncode]
		public virtual Guid? ModifiedBy
		{
			get;
			set;
		}

		[NiceName("Community Service Hours")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Decimal? CommunityServiceHours
		{
			get;
			set;
		}

		/// <summary>
		/// Free-form text area that starts empty on new records.
		/// </summary>
		[NewValue("")]
		[NiceName("Attendance TableCSV", "For use on End of Semester Student Feedback Report")]
		[Searchable]
		[IsTextArea]
		[DataField]
		[DoNotEncode]
		public virtual string AttendanceTableCSV
		{
			get;
			set;
		}

		#endregion

		#region State Configurations

		 
		/// <summary>
		/// Grid of one admission's enrollments, loaded through Enrollment.App.GetByAdmissionID and
		/// matched on AdmissionID. The credit type, school district, term program and lead variants
		/// below follow this same pattern.
		/// </summary>
		public virtual  StateConfiguration ForAdmission
		{
			get
			{
				var config = RunAdjustment(Grid);
				config.Command = "FORADMISSION";
				config.LayoutCommand = "FORADMISSIONFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Enrollment.App), nameof(Enrollment.App.GetByAdmissionID));
				config.OperatingOnTypeMatchPropertyName = "AdmissionID";
				return config;
			}
		}
		
		 
		/// <summary>
		/// Reworks the adjusted grid for use inside an admission. It drops the admission column and
		/// routes delete, double-click, New and Delete to the ForAdmission variants. The grid sort
		/// is applied only when none is set, and the Tree button is removed when a bottom toolbar
		/// exists.
		/// </summary>
		public virtual  LayoutConfiguration ForAdmissionForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORADMISSIONFORM";
				form.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy(x => x.PropertyName == "AdmissionTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForAdmission"; x.Title = "Remove"; return x; });
					grid.DoubleClickPropertyName = "EditForAdmission";
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForAdmission", Title = "Edit " });
					// Runs after the insert above. The new menu item's PropertyName is
					// EditForAdmission, not "Edit", so only the original Edit entry is retitled.
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", nameof(NewForAdmission));
				if (form.InitialSort == null) AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForAdmission));
				form.Label = LabelConfiguration.TextOnly("Enrollments");
				if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy(x => x.PropertyName == "Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		
		 
		[TemplateField]
		public string NewForAdmissionTemplate 
		{
			get 
			{
				var html = "<div class='tw-info-header'>Add Enrollment to Admission <b>{{#with __view}}{{null}}{{/with}}</b></div>";
				return html;
			}
		}
		
		 
		public virtual  StateConfiguration NewForAdmission
		{
			get
			{
				// Starts from the base New state and swaps the command and layout, with an
				// icon-only label.
				var config = RunAdjustment(New);
				config.Command = "NEWFORADMISSION";
				config.LayoutCommand = "NEWFORADMISSIONFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;
			}
		}
		
		 
		public virtual  LayoutConfiguration NewForAdmissionForm
		{
			get
			{
				// Starts from the adjusted new form. It removes the AdmissionID field, because the
				// parent supplies it, and puts the template header on top.
				var form = RunAdjustment(NewForm);
				form.LayoutCommand = "NEWFORADMISSIONFORM";
				form.Items.RemoveBy(x => x.PropertyName == "AdmissionID");
				form.Label.Text = "Add Enrollment to Admission";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAdmissionTemplate"));
				// The EnrollmentID field is wrapped in a labeled field set that spans 95 percent
				// of the width.
				form.Items.ReplaceBy(x => x.PropertyName == "EnrollmentID", 
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Enrollment or create a new one..."),
						Layout = FieldSetLayout.HorizontalMultiColumn,
						Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto<Enrollment>(x => x.EnrollmentID).WithSize(SizeConfiguration.Anchor95) }
					});
				// The save-and-continue button becomes save-and-new, and Enter is bound to it, for
				// entering several enrollments in a row.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		
		 
		public virtual  StateConfiguration EditForAdmission
		{
			get
			{
				var config = RunAdjustment(Edit);
				config.Command = "EDITFORADMISSION";
				config.LayoutCommand = "EDITFORADMISSIONFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return config;
			}
		}
		
		 
		/// <summary>
		/// Same edit form minus AdmissionID. MarkFirstFocusField picks the focus field from what
		/// remains.
		/// </summary>
		public virtual  LayoutConfiguration EditForAdmissionForm
		{
			get
			{
				var form = RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORADMISSIONFORM";
				form.Items.RemoveBy(x => x.PropertyName == "AdmissionID");
				MarkFirstFocusField(form.Items);
				return form;
			}
		}

		/// <summary>
		/// Base delete under its own command, labeled Remove.
		/// </summary>
		public virtual  ActionConfiguration DeleteForAdmission
		{
			get
			{
				var config = RunAdjustment(Delete);
				config.Command = "DELETEFORADMISSION";
				config.Label.Text = "Remove";
				return config;
			}
		}
		
		 
		/// <summary>
		/// Same pattern as ForAdmission, loaded through GetByCreditTypeID and matched on
		/// CreditTypeID.
		/// </summary>
		public virtual  StateConfiguration ForCreditType
		{
			get
			{
				var config = RunAdjustment(Grid);
				config.Command = "FORCREDITTYPE";
				config.LayoutCommand = "FORCREDITTYPEFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Enrollment.App), nameof(Enrollment.App.GetByCreditTypeID));
				config.OperatingOnTypeMatchPropertyName = "CreditTypeID";
				return config;
			}
		}
		
		 
		/// <summary>
		/// Same rework as ForAdmissionForm, but menu and toolbar targets use nameof instead of
		/// literal strings, and the CreditTypeTitle column is removed.
		/// </summary>
		public virtual  LayoutConfiguration ForCreditTypeForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORCREDITTYPEFORM";
				form.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy(x => x.PropertyName == "CreditTypeTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = nameof(DeleteForCreditType); x.Title = "Remove"; return x; });
					grid.DoubleClickPropertyName = nameof(EditForCreditType);
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(EditForCreditType), Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", nameof(NewForCreditType));
				if (form.InitialSort == null) AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForCreditType));
				form.Label = LabelConfiguration.TextOnly("Enrollments");
				if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy(x => x.PropertyName == "Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		
		 
		/// <summary>
		/// Header for the new form inside a credit type, showing the parent view's Title.
		/// </summary>
		[TemplateField]
		public string NewForCreditTypeTemplate 
		{
			get 
			{
				var html = "<div class='tw-info-header'>Add Enrollment to Credit Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
				return html;
			}
		}
		
		 
		public virtual  StateConfiguration NewForCreditType
		{
			get
			{
				var config = RunAdjustment(New);
				config.Command = "NEWFORCREDITTYPE";
				config.LayoutCommand = "NEWFORCREDITTYPEFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;
			}
		}
		
		 
		public virtual  LayoutConfiguration NewForCreditTypeForm
		{
			get
			{
				var form = RunAdjustment(NewForm);
				form.LayoutCommand = "NEWFORCREDITTYPEFORM";
				form.Items.RemoveBy(x => x.PropertyName == "CreditTypeID");
				form.Label.Text = "Add Enrollment to Credit Type";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCreditTypeTemplate"));
				form.Items.ReplaceBy(x => x.PropertyName == "EnrollmentID", 
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Enrollment or create a new one..."),
						Layout = FieldSetLayout.HorizontalMultiColumn,
						Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto<Enrollment>(x => x.EnrollmentID).WithSize(SizeConfiguration.Anchor95) }
					});
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		
		 
		public virtual  StateConfiguration EditForCreditType
		{
			get
			{
				var config = RunAdjustment(Edit);
				config.Command = "EDITFORCREDITTYPE";
				config.LayoutCommand = "EDITFORCREDITTYPEFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return config;
			}
		}
		
		 
		public virtual LayoutConfiguration EditForCreditTypeForm
		{
			get
			{
				var form = RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORCREDITTYPEFORM";
				form.Items.RemoveBy(x => x.PropertyName == "CreditTypeID");
				MarkFirstFocusField(form.Items);
				return form;
			}
		}

		public virtual  ActionConfiguration DeleteForCreditType
		{
			get
			{
				var config = RunAdjustment(Delete);
				config.Command = "DELETEFORCREDITTYPE";
				config.Label.Text = "Remove";
				return config;
			}
		}
		
		 
		/// <summary>
		/// Same pattern as ForAdmission, loaded through GetBySchoolDistrictID and matched on
		/// SchoolDistrictID.
		/// </summary>
		public virtual  StateConfiguration ForSchoolDistrict
		{
			get
			{
				var config = RunAdjustment(Grid);
				config.Command = "FORSCHOOLDISTRICT";
				config.LayoutCommand = "FORSCHOOLDISTRICTFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Enrollment.App), nameof(Enrollment.App.GetBySchoolDistrictID));
				config.OperatingOnTypeMatchPropertyName = "SchoolDistrictID";
				return config;
			}
		}
		
		 
		public virtual  LayoutConfiguration ForSchoolDistrictForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORSCHOOLDISTRICTFORM";
				form.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy(x => x.PropertyName == "SchoolDistrictTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = nameof(DeleteForSchoolDistrict); x.Title = "Remove"; return x; });
					grid.DoubleClickPropertyName = nameof(EditForSchoolDistrict);
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(EditForSchoolDistrict), Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", nameof(NewForSchoolDistrict));
				if (form.InitialSort == null) AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForSchoolDistrict));
				form.Label = LabelConfiguration.TextOnly("Enrollments");
				if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy(x => x.PropertyName == "Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		
		 
		[TemplateField]
		public string NewForSchoolDistrictTemplate 
		{
			get 
			{
				var html = "<div class='tw-info-header'>Add Enrollment to School District <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
				return html;
			}
		}
		
		 
		public virtual  StateConfiguration NewForSchoolDistrict
		{
			get
			{
				var config = RunAdjustment(New);
				config.Command = "NEWFORSCHOOLDISTRICT";
				config.LayoutCommand = "NEWFORSCHOOLDISTRICTFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;
			}
		}
		
		 
		/// <summary>
		/// Same construction as NewForAdmissionForm, removing SchoolDistrictID.
		/// </summary>
		public virtual  LayoutConfiguration NewForSchoolDistrictForm
		{
			get
			{
				var form = RunAdjustment(NewForm);
				form.LayoutCommand = "NEWFORSCHOOLDISTRICTFORM";
				form.Items.RemoveBy(x => x.PropertyName == "SchoolDistrictID");
				form.Label.Text = "Add Enrollment to School District";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForSchoolDistrictTemplate"));
				form.Items.ReplaceBy(x => x.PropertyName == "EnrollmentID", 
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Enrollment or create a new one..."),
						Layout = FieldSetLayout.HorizontalMultiColumn,
						Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto<Enrollment>(x => x.EnrollmentID).WithSize(SizeConfiguration.Anchor95) }
					});
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		
		 
		public virtual  StateConfiguration EditForSchoolDistrict
		{
			get
			{
				var config = RunAdjustment(Edit);
				config.Command = "EDITFORSCHOOLDISTRICT";
				config.LayoutCommand = "EDITFORSCHOOLDISTRICTFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return config;
			}
		}
		
		 
		public virtual LayoutConfiguration EditForSchoolDistrictForm
		{
			get
			{
				var form = RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORSCHOOLDISTRICTFORM";
				form.Items.RemoveBy(x => x.PropertyName == "SchoolDistrictID");
				MarkFirstFocusField(form.Items);
				return form;
			}
		}

		public virtual  ActionConfiguration DeleteForSchoolDistrict
		{
			get
			{
				var config = RunAdjustment(Delete);
				config.Command = "DELETEFORSCHOOLDISTRICT";
				config.Label.Text = "Remove";
				return config;
			}
		}
		
		 
		/// <summary>
		/// Same pattern as ForAdmission, loaded through GetByTermJoinProgramID and matched on
		/// TermJoinProgramID.
		/// </summary>
		public virtual  StateConfiguration ForTermJoinProgram
		{
			get
			{
				var config = RunAdjustment(Grid);
				config.Command = "FORTERMJOINPROGRAM";
				config.LayoutCommand = "FORTERMJOINPROGRAMFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Enrollment.App), nameof(Enrollment.App.GetByTermJoinProgramID));
				config.OperatingOnTypeMatchPropertyName = "TermJoinProgramID";
				return config;
			}
		}
		
		 
		public virtual  LayoutConfiguration ForTermJoinProgramForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORTERMJOINPROGRAMFORM";
				form.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy(x => x.PropertyName == "TermJoinProgramTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = nameof(DeleteForTermJoinProgram); x.Title = "Remove"; return x; });
					grid.DoubleClickPropertyName = nameof(EditForTermJoinProgram);
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(EditForTermJoinProgram), Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", nameof(NewForTermJoinProgram));
				if (form.InitialSort == null) AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForTermJoinProgram));
				form.Label = LabelConfiguration.TextOnly("Enrollments");
				if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy(x => x.PropertyName == "Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		
		 
		[TemplateField]
		public string NewForTermJoinProgramTemplate 
		{
			get 
			{
				// Header for the new form inside a term program, showing the parent view's
				// TermJoinProgramID.
				var html = "<div class='tw-info-header'>Add Enrollment to Term Join Program <b>{{#with __view}}{{TermJoinProgramID}}{{/with}}</b></div>";
				return html;
			}
		}
		
		 
		public virtual  StateConfiguration NewForTermJoinProgram
		{
			get
			{
				var config = RunAdjustment(New);
				config.Command = "NEWFORTERMJOINPROGRAM";
				config.LayoutCommand = "NEWFORTERMJOINPROGRAMFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;
			}
		}
		
		 
		public virtual  LayoutConfiguration NewForTermJoinProgramForm
		{
			get
			{
				var form = RunAdjustment(NewForm);
				form.LayoutCommand = "NEWFORTERMJOINPROGRAMFORM";
				form.Items.RemoveBy(x => x.PropertyName == "TermJoinProgramID");
				form.Label.Text = "Add Enrollment to Term Join Program";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTermJoinProgramTemplate"));
				form.Items.ReplaceBy(x => x.PropertyName == "EnrollmentID", 
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Enrollment or create a new one..."),
						Layout = FieldSetLayout.HorizontalMultiColumn,
						Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto<Enrollment>(x => x.EnrollmentID).WithSize(SizeConfiguration.Anchor95) }
					});
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		
		 
		public virtual  StateConfiguration EditForTermJoinProgram
		{
			get
			{
				var config = RunAdjustment(Edit);
				config.Command = "EDITFORTERMJOINPROGRAM";
				config.LayoutCommand = "EDITFORTERMJOINPROGRAMFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return config;
			}
		}
		
		 
		public virtual LayoutConfiguration EditForTermJoinProgramForm
		{
			get
			{
				var form = RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORTERMJOINPROGRAMFORM";
				form.Items.RemoveBy(x => x.PropertyName == "TermJoinProgramID");
				MarkFirstFocusField(form.Items);
				return form;
			}
		}

		public virtual  ActionConfiguration DeleteForTermJoinProgram
		{
			get
			{
				var config = RunAdjustment(Delete);
				config.Command = "DELETEFORTERMJOINPROGRAM";
				config.Label.Text = "Remove";
				return config;
			}
		}
		
		 
		/// <summary>
		/// Grid of one lead's enrollments, matched on LeadID. ListForLead also starts from this
		/// state and keeps its loading method.
		/// </summary>
		public virtual  StateConfiguration ForLead
		{
			get
			{
				var config = RunAdjustment(Grid);
				config.Command = "FORLEAD";
				config.LayoutCommand = "FORLEADFORM";
				config.Method = MethodConfiguration.MethodInvoke(typeof(Enrollment.App), nameof(Enrollment.App.GetByLeadID));
				config.OperatingOnTypeMatchPropertyName = "LeadID";
				return config;
			}
		}
		
		 
		public virtual  LayoutConfiguration ForLeadForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FORLEADFORM";
				form.Items.ChangeBy(a => a is GridConfiguration, a =>
				{
					var grid = a as GridConfiguration;
					grid.ColumnSetup.RemoveBy(x => x.PropertyName == "LeadTitle");
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = nameof(DeleteForLead); x.Title = "Remove"; return x; });
					grid.DoubleClickPropertyName = nameof(EditForLead);
					grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(EditForLead), Title = "Edit " });
					grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", nameof(NewForLead));
				if (form.InitialSort == null) AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForLead));
				form.Label = LabelConfiguration.TextOnly("Enrollments");
				if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy(x => x.PropertyName == "Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		
		 
		[TemplateField]
		public string NewForLeadTemplate 
		{
			get 
			{
				// Header for the new form inside a lead, showing the parent view's DateOfLead, the
				// field the LeadID foreign key names for titles.
				var html = "<div class='tw-info-header'>Add Enrollment to Lead <b>{{#with __view}}{{DateOfLead}}{{/with}}</b></div>";
				return html;
			}
		}
		
		 
		public virtual  StateConfiguration NewForLead
		{
			get
			{
				var config = RunAdjustment(New);
				config.Command = "NEWFORLEAD";
				config.LayoutCommand = "NEWFORLEADFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return config;
			}
		}
		
		 
		public virtual  LayoutConfiguration NewForLeadForm
		{
			get
			{
				var form = RunAdjustment(NewForm);
				form.LayoutCommand = "NEWFORLEADFORM";
				form.Items.RemoveBy(x => x.PropertyName == "LeadID");
				form.Label.Text = "Add Enrollment to Lead";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadTemplate"));
				form.Items.ReplaceBy(x => x.PropertyName == "EnrollmentID", 
					new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Find an existing Enrollment or create a new one..."),
						Layout = FieldSetLayout.HorizontalMultiColumn,
						Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto<Enrollment>(x => x.EnrollmentID).WithSize(SizeConfiguration.Anchor95) }
					});
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		
		 
		public virtual  StateConfiguration EditForLead
		{
			get
			{
				var config = RunAdjustment(Edit);
				config.Command = "EDITFORLEAD";
				config.LayoutCommand = "EDITFORLEADFORM";
				config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return config;
			}
		}
		
		 
		public virtual  LayoutConfiguration EditForLeadForm
		{
			get
			{
				var form = RunAdjustment(EditForm);
				form.LayoutCommand = "EDITFORLEADFORM";
				form.Items.RemoveBy(x => x.PropertyName == "LeadID");
				MarkFirstFocusField(form.Items);
				return form;
			}
		}

		public virtual  ActionConfiguration DeleteForLead
		{
			get
			{
				var config = RunAdjustment(Delete);
				config.Command = "DELETEFORLEAD";
				config.Label.Text = "Remove";
				return config;
			}
		}

		#endregion
		
		#region Grid

		
		/// <summary>
		/// Base grid columns: each foreign key has its title column at width 120 and the id itself
		/// at width 0, followed by the date, flag and note columns.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var columns = new FastColumnList();
				columns.Add<Enrollment>(x => x.EnrollmentID, 0);
				columns.Add<Enrollment.Full>(x => x.AdmissionTitle, 120);
				columns.Add<Enrollment>(x => x.AdmissionID, 0);
				columns.Add<Enrollment.Full>(x => x.TermJoinProgramTitle, 120);
				columns.Add<Enrollment>(x => x.TermJoinProgramID, 0);
				columns.Add<Enrollment.Full>(x => x.CreditTypeTitle, 120);
				columns.Add<Enrollment>(x => x.CreditTypeID, 0);
				columns.Add<Enrollment.Full>(x => x.SchoolDistrictTitle, 120);
				columns.Add<Enrollment>(x => x.SchoolDistrictID, 0);
				columns.Add<Enrollment>(x => x.EnrollmentDate, 120);
				columns.Add<Enrollment>(x => x.AutoRegister, 108);
				columns.Add<Enrollment>(x => x.TranscriptNotes, 120);
				columns.Add<Enrollment>(x => x.AttendanceNotes, 120);
				columns.Add<Enrollment>(x => x.GeneratedAttendanceNotes, 120);
				return columns;
			}
		}

		public override string GridLabelText { get { return "Enrollments"; } }

		/// <summary>
		/// Sorted by AdmissionTitle from A to Z.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				var sort = new SortBy();
				sort.PropertyName = nameof(Enrollment.Full.AdmissionTitle);
				sort.Direction = SortDirection.Ascending;
				return sort;
			}
		}

		#endregion

		#region Edit Form

		public override string EditFormTitle { get { return "Edit Enrollment"; } }

		/// <summary>
		/// Starts from OverrideNewFormItems when set, otherwise from AdjustNewFormItems over
		/// NewFormFields, so the edit fields begin as the new form's fields. It then appends a tab
		/// of related subviews.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// Notes, tags and documents map EnrollmentID to ParentID and SystemClassID to
				// ParentSystemClassID. Registrations opens RegistrationView's FORENROLLMENT state
				// with no explicit map.
				fields.Add(new TabConfiguration
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Notes", typeof (NoteView), "FORPARENT").WithMap("EnrollmentID", "ParentID", "SystemClassID", "ParentSystemClassID"),
						SubviewConfiguration.SimpleAsFit("Tags", typeof (TagJoinView), "FORPARENT").WithMap("EnrollmentID", "ParentID", "SystemClassID", "ParentSystemClassID"),
						SubviewConfiguration.SimpleAsFit("Documents", typeof (DocumentJoinView), "FORPARENT").WithMap("EnrollmentID", "ParentID", "SystemClassID", "ParentSystemClassID"),
						SubviewConfiguration.SimpleAsFit("Registrations", typeof (RegistrationView), "FORENROLLMENT"),
						GetModifiableTab(nameof(EnrollmentID))
					}
				});
				
				return fields;
			}
		}

		/// <summary>
		/// Appends the audit fields and the five foreign-key titles to the new form's extra data
		/// fields, skipping any already present. With the three names NewFormAdditionalDataFields
		/// returns here, the result has twelve entries.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var additional = NewFormAdditionalDataFields;
				var list = additional.ToList();
				if (!list.Contains(nameof(Enrollment.Created)))
					list.Add(nameof(Enrollment.Created));
				if (!list.Contains(nameof(Enrollment.CreatedBy)))
					list.Add(nameof(Enrollment.CreatedBy));
				if (!list.Contains(nameof(Enrollment.Modified)))
					list.Add(nameof(Enrollment.Modified));
				if (!list.Contains(nameof(Enrollment.ModifiedBy)))
					list.Add(nameof(Enrollment.ModifiedBy));
				if (!list.Contains(nameof(Enrollment.Full.AdmissionTitle)))
					list.Add(nameof(Enrollment.Full.AdmissionTitle));
				if (!list.Contains(nameof(Enrollment.Full.TermJoinProgramTitle)))
					list.Add(nameof(Enrollment.Full.TermJoinProgramTitle));
				if (!list.Contains(nameof(Enrollment.Full.CreditTypeTitle)))
					list.Add(nameof(Enrollment.Full.CreditTypeTitle));
				if (!list.Contains(nameof(Enrollment.Full.SchoolDistrictTitle)))
					list.Add(nameof(Enrollment.Full.SchoolDistrictTitle));
				if (!list.Contains(nameof(Enrollment.Full.LeadTitle)))
					list.Add(nameof(Enrollment.Full.LeadTitle));
				additional = list.ToArray();
				return additional;
			}
		}

		#endregion

		#region New Form

		public override string NewFormTitle { get { return "Add Enrollment"; } }

		/// <summary>
		/// One auto field per editable Enrollment column, in entry order; AdjustNewFormItems builds
		/// its own list for the new form.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto<Enrollment>(x => x.AdmissionID),
					FieldConfiguration.Auto<Enrollment>(x => x.TermJoinProgramID),
					FieldConfiguration.Auto<Enrollment>(x => x.CreditTypeID),
					FieldConfiguration.Auto<Enrollment>(x => x.SchoolDistrictID),
					FieldConfiguration.Auto<Enrollment>(x => x.LeadID),
					FieldConfiguration.Auto<Enrollment>(x => x.EnrollmentDate),
					FieldConfiguration.Auto<Enrollment>(x => x.AutoRegister),
					FieldConfiguration.Auto<Enrollment>(x => x.TranscriptNotes),
					FieldConfiguration.Auto<Enrollment>(x => x.AttendanceNotes),
					FieldConfiguration.Auto<Enrollment>(x => x.GeneratedAttendanceNotes),
					FieldConfiguration.Auto<Enrollment>(x => x.CanLeaveCampus),
					FieldConfiguration.Auto<Enrollment>(x => x.CommunityServiceHours),
					FieldConfiguration.Auto<Enrollment>(x => x.AttendanceTableCSV),
				};
			}
		}

		/// <summary>
		/// EnrollmentID, ParentView and SystemClassID travel with the new form as data.
		/// EditFormAdditionalDataFields starts from this array.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				return new string[]
				{
					nameof(Enrollment.EnrollmentID), "ParentView","SystemClassID",
				};
			}
		}

		#endregion

        #region NiceView
		/// <summary>
		/// Compact variant of the view for NiceCrudViewBase, keyed and typed like the outer view.
		/// Titles and quick-add go through TranscriptNotes, and grid label and main view type point
		/// back to EnrollmentView.
		/// </summary>
		public class NiceView : NiceCrudViewBase<Enrollment, Enrollment.Full, Enrollment.App, tw_Enrollment, Guid, NiceView>
        {
            #region Properties

            [IsRequired]
            [PrimaryKey]
            [NewValue(SpecialValue.NewId)]
            [NiceName("Enrollment")]
            [Sortable]
            [Disabled]
            [DoNotEncode]
            [Hidden]
            [DataField]
            public virtual Guid EnrollmentID
            {
                get;
                set;
            }

            /// <summary>
            /// Unlike the outer view, the admission picklist is filtered by StudentID. The foreign
            /// key names TranscriptNotes as the admission's title field.
            /// </summary>
            [IsRequired]
            [NiceName("Admission")]
            [PicklistField(
                PicklistName = typeof(Admission.AdmissionPickList),
                Mode = PicklistMode.ListAndEdit,
                DynamicPropertyName = "StudentID")]
            [ForeignKey(typeof(Admission), "TranscriptNotes", nameof(AdmissionTitle), "Admission")]
            [Sortable]
            [DoNotEncode]
            [DataField]
            public virtual Guid AdmissionID
            {
                get;
                set;
            }

            [IsRequired]
            [NiceName("Enroll For")]
            [PicklistField(
                PicklistName = typeof(TermJoinProgram.TermJoinProgramPickList),
                Mode = PicklistMode.ListAndEdit,
                DynamicPropertyName = nameof(TermID))]
            [ForeignKey(typeof(TermJoinProgram), "TermJoinProgramID", nameof(TermJoinProgramTitle), "TermJoinProgram")]
            [Sortable]
            [DoNotEncode]
            [DataField]
            public virtual Guid TermJoinProgramID
            {
                get;
                set;
            }



            [IsRequired]
            [NewValue(SpecialValue.FirstItem)]
            [NiceName("Credit Type")]
            [PicklistField(
                PicklistName = typeof(CreditType.CreditTypePickList),
                Mode = PicklistMode.ListAndEdit)]
            [ForeignKey(typeof(CreditType), "Title", nameof(CreditTypeTitle), "CreditType")]
            [Sortable]
            [DoNotEncode]
            [DataField]
            public virtual Guid CreditTypeID
            {
                get;
                set;
            }

            [NiceName("School District")]
            [PicklistField(
                PicklistName = typeof(SchoolDistrict.SchoolDistrictPickList),
                Mode = PicklistMode.ListAndEdit)]
            [ForeignKey(typeof(SchoolDistrict), "Title", nameof(SchoolDistrictTitle), "SchoolDistrict")]
            [Sortable]
            [DoNotEncode]
            [DataField]
            public virtual Guid? SchoolDistrictID
            {
                get;
                set;
            }

            /// <summary>
            /// Held as a DateTime defaulting to now on create. DoNotConvertDateTime marks it to be
            /// left as stored, unlike the outer view's string EnrollmentDate.
            /// </summary>
            [IsRequired]
            [NewValue(SpecialValue.NewDateTime)]
            [NiceName("Enrollment Date")]
            [Sortable]
            [DoNotEncode]
            [DataField]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            [DoNotConvertDateTime]
            public virtual DateTime EnrollmentDate
            {
                get;
                set;
            }

            [NewValue(true)]
            [NiceName("Auto Register")]
            [Sortable]
            [DoNotEncode]
            [DataField]
            [BoolDisplay("Yes", "No", "unknown")]
            public virtual Boolean AutoRegister
            {
                get;
                set;
            }

            [NewValue("")]
            [NiceName("Transcript Notes")]
            [StringLength(4000)]
            [Searchable]
            [Sortable]
            [IsTextArea]
            [DoNotEncode]
            [DataField]
            public virtual string TranscriptNotes
            {
                get;
                set;
            }

            [NewValue("")]
            [NiceName("Attendance Notes")]
            [StringLength(4000)]
            [Searchable]
            [Sortable]
            [IsTextArea]
            [DoNotEncode]
            [DataField]
            public virtual string AttendanceNotes
            {
                get;
                set;
            }

            [NewValue("")]
            [NiceName("Generated Attendance Notes")]
            [StringLength(4000)]
            [Searchable]
            [Sortable]
            [IsTextArea]
            [DoNotEncode]
            [DataField]
            public virtual string GeneratedAttendanceNotes
            {
                get;
                set;
            }

            [IsRequired]
            [NewValue(SpecialValue.NewDateTime)]
            [NiceName("Created")]
            [Sortable]
            [Disabled]
            [DoNotEncode]
            [DataField]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public virtual DateTime Created
            {
                get;
                set;
            }

            [NiceName("Created By")]
            [Sortable]
            [Disabled]
            [DoNotEncode]
            [DataField]
            public virtual Guid? CreatedBy
            {
                get;
                set;
            }

            [IsRequired]
            [NewValue(SpecialValue.NewDateTime)]
            [NiceName("Modified")]
            [Sortable]
            [Disabled]
            [DoNotEncode]
            [DataField]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public virtual DateTime Modified
            {
                get;
                set;
            }

            [NiceName("Modified By")]
            [Sortable]
            [Disabled]
            [DoNotEncode]
            [DataField]
            public virtual Guid? ModifiedBy
            {
                get;
                set;
            }

            [NiceName("Credit Type")]
            [DataField]
            public string CreditTypeTitle { get; set; }

            [NiceName("School District")]
            [DataField]
            public string SchoolDistrictTitle { get; set; }

            [NiceName("Term Join Program")]
            [DataField]
            public string TermJoinProgramTitle { get; set; }

            [NiceName("Enrollment Status")]
            [DataField]
            public string EnrollmentStatusTitle { get; set; }

            [NiceName("Admission")]
            [DataField]
            public string AdmissionTitle { get; set; }

            /// <summary>
            /// These properties have no DataField attribute, unlike the ones above.
            /// </summary>
            public string SearchName { get; set; }

            public string TermTitle { get; set; }

            public string ProgramTitle { get; set; }

            public string AdmissionPersonTitle { get; set; }

            public Guid? StudentID { get; set; }

            public Guid? PersonID { get; set; }

            public int ProgramOrder { get; set; }

            public Guid? TermID { get; set; }

            public Guid? ProgramID { get; set; }

	        /// <summary>
	        /// Same per-read lookup as the outer SystemClassID: a new Enrollment is asked for its
	        /// system class id each time, and writes are ignored.
	        /// </summary>
	        [DataField]
	        public int SystemClassID
	        {
		        get { return new Enrollment().GetSystemClassId(); }
		        set { }
	        }

			#endregion

			#region QuickAdd

			/// <summary>
			/// Quick-add text and the record title both map to TranscriptNotes. An empty entry is
			/// answered with the message below.
			/// </summary>
			public override string FastStringMapsToPropertyName { get { return nameof(TranscriptNotes); } }

            public override string TitlePropertyName { get { return nameof(TranscriptNotes); } }

            public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a title."; } }

            #endregion

            #region QuickSaveMask

            public override string QuickSaveMask { get { return "Saving..."; } }

            #endregion

            #region Add

            public override string AddLinkText
            {
                get
                {
                    return "[+] Add new Enrollment";
                }
            }

            #endregion

            #region View

            public override Type MainViewType
            {
                get
                {
                    return typeof(EnrollmentView);
                }
            }

            /// <summary>
            /// Takes the label from the main view's grid form, so both views show the same heading.
            /// </summary>
            public override LabelConfiguration GridLabel
            {
                get
                {
                    return MainViewObject.GridForm.Label;
                }
            }

            #endregion
        }

		#endregion

		#endregion
	}
}
