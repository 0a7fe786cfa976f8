/*
 * Describes the lead screens as a partial view class: the fields shown on the edit, copy,
 * status-change and summary forms, and the StateConfiguration commands that open those forms.
 * Several getters are computed rather than stored; they read values through GetFromTransformObject
 * and turn them into button visibility, icon choices, CSS-style class text or default dates. Each
 * command pairs a Command name with a LayoutCommand form and, where given, a method on Lead.App
 * that loads the data. The Copy command's lambda fills a ParameterDictionary whose keys match the
 * copy fields below, such as CopyTasks, CopyToSuperTermID, Leads and LeadsToCopy, so the copy form
 * opens with those values already set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Web;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadView : CrudViewBaseSimple<Lead, Lead.Full, Lead.App, Data.tw_Lead, Guid>
    {
		#region Edit Form

		/// <summary>
		/// Kept as a plain string rather than a date, like the other date fields here.
		/// </summary>
		[DataField]
		public string SuperTermBeginDate { get; set; }

		/// <summary>
		/// Holds every lead ID chosen for a copy; the Copy command's lambda sets it, so one form
		/// can act on many leads.
		/// </summary>
		[DataField]
		public List<Guid> Leads { get; set; }

		/// <summary>
		/// True only when all three checks pass: CanAdmitOrEnroll is true, AdmissionID is neither
		/// null nor Guid.Empty, and HasCurrentEnrollment is false. An admitted lead with no current
		/// enrollment shows the button; an unadmitted lead or one already enrolled does not.
		/// </summary>
		[DataField]
		public bool ShowEnrollmentButton
		{
			get
			{
				bool canEnroll = GetFromTransformObject<bool>("CanAdmitOrEnroll");
				if (canEnroll)
				{
					Guid? admissionID = GetFromTransformObject<Guid?>("AdmissionID");
					if (admissionID != null && admissionID != Guid.Empty)
					{
						bool hasCurrentEnrollment = GetFromTransformObject<bool>("HasCurrentEnrollment");
						if (!hasCurrentEnrollment)
							return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// True when CanAdmitOrEnroll holds and no admission exists, where a null or empty
		/// AdmissionID counts as none. For the same inputs it is never true together with
		/// ShowEnrollmentButton, because the two test AdmissionID in opposite ways.
		/// </summary>
		[DataField]
		public bool ShowAdmissionButton
		{
			get
			{
				bool canEnroll = GetFromTransformObject<bool>("CanAdmitOrEnroll");
				if (canEnroll)
				{
					Guid? admissionID = GetFromTransformObject<Guid?>("AdmissionID");
					if (admissionID == null || admissionID == Guid.Empty)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Same admission check as ShowAdmissionButton, but gated by CanAdmitOnly instead of
		/// CanAdmitOrEnroll.
		/// </summary>
		[DataField]
		public bool ShowAdmissionOnlyButton
		{
			get
			{
				bool canAdmitOnly = GetFromTransformObject<bool>("CanAdmitOnly");
				if (canAdmitOnly)
				{
					Guid? admissionID = GetFromTransformObject<Guid?>("AdmissionID");
					if (admissionID == null || admissionID == Guid.Empty)
					{
						return true;
					}
				}
				return false;
			}
		}

		

		/// <summary>
		/// Unlike the other Show flags, this one is stored and not computed.
		/// </summary>
		[DataField]
		public bool ShowReadmitButton
		{
			get;
			set;
		}

		/// <summary>
		/// Picks the released or not-released contract image depending on
		/// LeadContractReleasedToParents.
		/// </summary>
		[DataField]
		public string LeadContractIconUrl
		{
			get
			{
				bool isReleased = GetFromTransformObject<bool>("LeadContractReleasedToParents");
				if (isReleased)
					return "https://assets.example/Images/contract.png";
				else
					return "https://assets.example/Images/contract_not_released.png";
			}
		}

		/// <summary>
		/// Same choice as LeadContractIconUrl, driven by the second contract's release flag.
		/// </summary>
		[DataField]
		public string SecondLeadContractIconUrl
		{
			get
			{
				bool isReleased = GetFromTransformObject<bool>("SecondLeadContractReleasedToParents");
				if (isReleased)
					return "https://assets.example/Images/contract.png";
				else
					return "https://assets.example/Images/contract_not_released.png";
			}
		}

		[DataField]
		public string LeadContractResponsiblePersonTitle
		{
			get;
			set;
		}

		[DataField]
		public string SecondLeadContractResponsiblePersonTitle
		{
			get;
			set;
		}

		[DataField]
		public Guid? FirstMultiPartFormInstanceID
		{
			get;
			set;
		}

		[DataField]
		public Guid? SecondMultiPartFormInstanceID
		{
			get;
			set;
		}

		[DataField]
		public bool LeadContractReleasedToParents
		{
			get;
			set;
		}

		[DataField]
		public bool SecondLeadContractReleasedToParents
		{
			get;
			set;
		}

		[DataField]
		public Guid? SecondLeadContractID
		{
			get;
			set;
		}

		[DataField]
		public Guid? MetaDataGroupID
		{
			get;
			set;
		}

		/// <summary>
		/// Falls back to the client's current time, formatted by ToProperString, when no enrollment
		/// date is stored. The setter discards any value, so posted input never changes this field.
		/// </summary>
		[DataField]
		[ManagedDate]
		[NiceName("Enrollment Date")]
		public string EnrollmentDate
		{
			get
			{
				string date = GetFromTransformObject<string>("EnrollmentDate");
				// Both null and empty count as missing, so an empty stored date also gets today's
				// client date.
				if (string.IsNullOrEmpty(date))
					return ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();
				else
					return date;
			}
			set
			{ }
		}

		[DataField]
		public string PictureData { get; set; }

		/// <summary>
		/// Carries an uploaded image file from a form post; PictureData holds picture content as a
		/// string.
		/// </summary>
		[DataField]
		public HttpPostedFile UploadedPicture { get; set; }
		#endregion

		#region Copy
		//This is a bit wonky in that _basically_ I am taking the existing copy pattern...just wrapping it up in a way that I can copy many leads at once
		[DataField]
		[CurrentSuperTermsWithWorkflowConfigPickList]
		[NiceName("Use this Academic Year")]
		public Guid? CopyToSuperTermID { get; set; }

		[DataField]
		[NiceName("Use this Program")]
		[PicklistField(PicklistName = typeof(ProgramsInSuperTermPickList), Mode = PicklistMode.Optional, DynamicPropertyName = "CopyToSuperTermID")]
		public Guid? CopyToProgramID { get; set; }

		/// <summary>
		/// The copy switches from here to CopyEmails are all set to true by the Copy command before
		/// the form opens.
		/// </summary>
		[DataField]
		public bool CopyTasks { get; set; }

		[DataField]
		public bool CopyInquiry { get; set; }

		[DataField]
		public bool CopyApplication { get; set; }

		[DataField]
		public bool CopyContract { get; set; }

		[DataField]
		public bool CopyEmails { get; set; }
		#endregion

		#region Searching

		#region AutoComplete Search
		/// <summary>
		/// Marked Searchable for the autocomplete search over related people.
		/// </summary>
		[DataField]
		[Searchable]
		public string RelatedPeopleSearch { get; set; }
		#endregion

		#endregion
		#region Changing Status

        /// <summary>
        /// The workflow configuration that decides which phases and status choices apply.
        /// </summary>
        [DataField]
		public Guid? LeadWorkflowConfigurationID { get; set; }

		#region All values are based on the status choice; while the lead's phase may be transient, the choice is determined by the user

		//Similar to the Phase Title
		[DataField]
		public string LastStatusTypeClass
		{
			// Turns the stored status type into a lowercase token with spaces removed, e.g. "In
			// Progress" becomes "inprogress". It returns null for a null or empty value, and the
			// setter ignores input.
			get 
			{
				String str = GetFromTransformObject<string>("LastStatusType");
				if (!String.IsNullOrEmpty(str))
					return str.ToLower().Replace(" ", "");
				else
					return null;
			}
			set
			{ }
		}

		[DataField]
		public bool HasProspects { get; set; }

		[DataField]
		[NiceName("Academic Year (Only eligble shown)")]
		[PicklistField(PicklistName = typeof(SuperTermsForReenrollPickList), Mode = PicklistMode.Optional)]
		public Guid? SuperTermForReenrollID { get; set; }

		/// <summary>
		/// Its pick list depends on SuperTermForReenrollID through DynamicPropertyName, so the
		/// program choices follow the chosen re-enrollment year.
		/// </summary>
		[DataField]
		[NiceName("Program", "This list will only show programs the student is eligible to enroll in. The list will contain only programs the student may be <strong>promoted</strong> to (e.g., if the child is in 3rd grade, you will not see 1st or 2nd grade here but rather 4th grade and onwards). Additionally, in order for programs to appear in this list, the child must qualify for re-enrollment (i.e., they must not have graduated or withdrawn from the school).")]
		[PicklistField(PicklistName = typeof(ProgramsInSuperTermForReenrollPickList), Mode = PicklistMode.Optional, DynamicPropertyName = "SuperTermForReenrollID")]
		public Guid? UpgradeProgramID { get; set; }

		[DataField]
		[NiceName("Switch to this Program")]
		[PicklistField(PicklistName=typeof(ProgramsEligibleForLeadProgramChangePickList), Mode=PicklistMode.Optional)]
		public Guid? NewProgramID { get; set; }

		[DataField]
		[NiceName("Switch to this Academic Year", "Only Academic Years which have active Lead Enrollment Configuration for this Lead's Program are displayed")]
		[PicklistField(PicklistName=typeof(SuperTermsTiedToProgramByEnrollmentConfigurationPickList), Mode=PicklistMode.Optional)]
		public Guid? NewSuperTermID { get; set; }

		[DataField]
		[Sortable]
		[NiceName("Status Order")]
		public int LastStatusOrder { get; set; }

		[DataField]
		[Searchable]
		public string GridName { get; set; }

		[DataField]
		[Searchable]
		public string SearchName { get; set; }

		/// <summary>
		/// Virtual, so a subclass can give a different display name; the empty setter keeps bound
		/// values from changing it.
		/// </summary>
		[DataField]
		public virtual string ThingName { get { return "Lead"; } set { } }

		[DataField]
		[NiceName("Enroll the Student also")]
		public bool Enroll { get; set; }

		/// <summary>
		/// Only used when Enroll is checked, going by its label; its list comes from terms in the
		/// lead's program and academic year.
		/// </summary>
		[DataField]
		[PicklistField(PicklistName = typeof(TermsInProgramAndSuperTermPickList), Mode = PicklistMode.Optional)]
		[NiceName("Enroll in Term")]
		public Guid? TermID { get; set; }

		[DataField]
		public bool CanAdmitOrEnroll { get; set; }

		[DataField]
		public Guid? LeadInquiryID { get; set; }

		[DataField]
		public Guid? LeadApplicationID { get; set; }

		[DataField]
		public Guid? LeadContractID { get; set; }

		[DataField]
		public bool UseInquiryPhase { get; set; }

		[DataField]
		public bool UseApplicationPhase { get; set; }

		[DataField]
		public bool UseContractPhase { get; set; }

		[DataField]
		public Guid? StatusChoiceID { get; set; }

		[DataField]
		public string ChoicePhaseTitle { get; set; }

		[DataField]
		public string ChoicePhaseTitleNext { get; set; }

		/// <summary>
		/// The {{ChoicePhaseTitle}} placeholder in the label points to the ChoicePhaseTitle field,
		/// so the text names the phase being left.
		/// </summary>
		[DataField]
		[NiceName("Cancel remaining tasks in {{ChoicePhaseTitle}} phase")]
		public bool CancelRemaining { get; set; }

		[DataField]
		[NiceName("Also Cancel remaining tasks in this NEXT phase")]
		public bool CancelRemainingNext { get; set; }

		/// <summary>
		/// Optional; left empty, the status change stays within the current phase's choices.
		/// </summary>
		[DataField]
		[PicklistField(PicklistName = typeof(NextPhaseLeadStatusChoicePickList), Mode = PicklistMode.Optional, EmptyText="Optional: Pick new Status from next Phase")]
		public Guid? NextLeadStatusID { get; set; }

		[DataField]
		public string NextPhaseTItle { get; set; }

		[DataField]
		public bool InFailedStatus { get; set; }

		[DataField]
		[NiceName("Current Status")]
		public string LastStatusTitle { get; set; }

		[DataField]
		public string LastStatusPhaseTitle { get; set; }

		/// <summary>
		/// Always gives the client's current time; the setter discards input, so a status change is
		/// stamped with the moment the form is shown.
		/// </summary>
		[DataField]
		[ManagedDate]
		[NiceName("Status Date")]
		public string StatusDate { get { return ClientSettings.ClientSettingsHelper.ClientNow().ToString("MMMM dd, yyyy hh:mm"); } set { } }

		[DataField]
		[NiceName("Note")]
		public string Note { get; set; }

		/// <summary>
		/// The reason list is keyed by StatusChoiceID, so which reasons appear depends on the
		/// chosen status.
		/// </summary>
		[DataField]
		[PicklistField(PicklistName = typeof(LeadStatusReason.LeadStatusReasonPickList), Mode = PicklistMode.Optional, DynamicPropertyName = "StatusChoiceID")]
		[NiceName("Reason")]
		public string Reason { get; set; }

		[DataField]
		public Guid? LastMilestone { get; set; }

		/// <summary>
		/// DoNotEncode lets the milestone markup be placed as-is inside the ribbon div of the
		/// template column.
		/// </summary>
		[DataField]
		[DoNotEncode]
		[TemplateColumnDisplay(TemplateText = "<div class=\"tw-lead-milestone-ribbon\">{{Milestones}}</div>")]
		[NiceName("Progress")]
		public string Milestones { get; set; }

		[NiceName("Current Status")]
		[DataField]
		public string CurrentStatusFull { get; set; }

		#endregion


		/// <summary>
		/// Phase and status details used by the status-change and summary forms.
		/// </summary>
		[DataField]
		public List<LeadPhase> Phases { get; set; }
		[DataField]
		public string LastStatusType { get; set; }
		[DataField]
		public string PersonTitle { get; set; }
		[DataField]
		public Guid? PersonID { get; set; }

		[DataField]
		public bool InCompletedStatus { get; set; }

		[DataField]
		public string SkipButtonText { get; set; }

		[DataField]
		public bool HasChoices { get; set; }

		[DataField]
		public bool InCompletedOrSkippedStatus { get; set; }

		[DataField]
		public List<PickListItem> LeadStatusChoices { get; set; }

		/// <summary>
		/// The lists from here to ContractNotes hold loaded related records, questions and notes
		/// per phase, for display only; none are computed in this class.
		/// </summary>
		[DataField]
		public List<LeadJoinPerson.Full> RelatedPeople { get; set; }

		[DataField]
		public List<Note.Full> RelatedPeopleNotes { get; set; }

		[DataField]
		public List<Lead.Full> RelatedLeads { get; set; }

		[DataField]
		public List<MetaDataGroupItem.Full> LeadQuestions { get; set; }

		[DataField]
		public List<Note.Full> LeadNotes { get; set; }

		[DataField]
		public List<MetaDataGroupItem.Full> InquiryQuestions { get; set; }

		[DataField]
		public List<Note.Full> InquiryNotes { get; set; }

		[DataField]
		public List<MetaDataGroupItem.Full> ApplicationQuestions { get; set; }

		[DataField]
		public List<Note.Full> ApplicationNotes { get; set; }

		[DataField]
		public List<MetaDataGroupItem.Full> ContractQuestions { get; set; }

		[DataField]
		public List<Note.Full> ContractNotes { get; set; }
		#endregion

		#region New methods for Copy Operation
		//HACK: no operator-state exists to pass/track the number of leads that should be copied
		//This property is set by the copy method to facilitate passing
		//that knowledge to the Confirm
		[DataField]
		public int LeadsToCopy { get; set; }
		#endregion
	
		[DataField]
		public bool HideAllLeadTasks { get; set; }

		/// <summary>
		/// Contract-split state: whether a split is allowed, whether the first contract is signed
		/// or invoiced, and whether two contracts already exist.
		/// </summary>
		[DataField]
		public bool EligibleForContractSplit { get; set; }

		[DataField]
		public bool FirstContractSigned { get; set; }

		[DataField]
		public bool FirstContractHasInvoice { get; set; }

		[DataField]
		public bool HasTwoContracts { get; set; }

		#region Misc Views
		/// <summary>
		/// Only names a command and its layout form; it sets no load method, label or selection
		/// rule.
		/// </summary>
		public StateConfiguration StatusEdit
		{
			get
			{
				StateConfiguration toReturn = new StateConfiguration();
				toReturn.Command = "StatusEdit";
				toReturn.LayoutCommand = "StatusEditForm";
				return toReturn;
			}
		}
		#endregion

		#region Behaviors
		/// <summary>
		/// Loads its data through Lead.App.GetQuickViewShape and needs one selected row to be
		/// enabled.
		/// </summary>
		public StateConfiguration QuickView
		{
			get
			{
				var toReturn = new StateConfiguration();
				toReturn.Command = "QUICKVIEW";
				toReturn.LayoutCommand = "QUICKVIEWFORM";
				toReturn.Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetQuickViewShape");
				toReturn.Selection = SelectionConfiguration.RequiredAndEnableOn();
				toReturn.Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view");
				return toReturn;
			}
		}

		/// <summary>
		/// Same command as QuickView but under its own command name, with an image-only label for
		/// use inside grid rows.
		/// </summary>
		public StateConfiguration QuickViewForGrid
		{
			get
			{
				var toReturn = new StateConfiguration();
				toReturn.Command = "QUICKVIEWFORGRID";
				toReturn.LayoutCommand = "QUICKVIEWFORM";
				toReturn.Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetQuickViewShape");
				toReturn.Selection = SelectionConfiguration.RequiredAndEnableOn();
				toReturn.Label = LabelConfiguration.TextOnly("<img title=\"QuickView\" src=\"https://assets.example/Images/quickview.png\" style=\"width:16px\" />");
				return toReturn;
			}
		}

		/// <summary>
		/// Allows many selected rows; the lambda below turns either a single LeadID or the posted
		/// selection into one parameter set.
		/// </summary>
		public StateConfiguration Copy
		{
			get
			{
				var toReturn = new StateConfiguration();
				toReturn.Command = "COPY";
				toReturn.LayoutCommand = "COPYFORM";
				toReturn.Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy");
				toReturn.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
				toReturn.Method = MethodConfiguration.LambdaMethod((p) =>
				{
					List<Guid> leadIds = new List<Guid>();
					// A single-lead call passes LeadID; with no LeadID, the selected rows are read
					// from the "Copy" list instead.
					if (!p.GetValueOr<Guid?>("LeadID", null).HasValue)
					{
						List<Lead.Full> leads = p.GetValueOr<List<Lead.Full>>("Copy", null);
						if (leads == null)
							throw new Exception("The LeadID was null!  I cannot continue.");

						foreach (Lead.Full l in leads)
						{
							leadIds.Add(l.LeadID);
						}
					}
					else
						leadIds.Add(p.GetValueOr<Guid?>("LeadID", null).Value);

					// Reached when the "Copy" list exists but is empty.
					if (leadIds.Count < 1)
						throw new Exception("No LeadIDs found, I cannot continue.");

					// Only the first lead supplies the form's starting values; the other IDs
					// travel through the Leads entry.
					var lead = Lead.App.Get(leadIds.First());
					if (lead == null)
						throw new Exception("The lead was not found!");

					var param = new ParameterDictionary(lead);

					// Every copy switch starts on, and the target year and program default to the
					// first lead's own. With three selected leads, Leads holds three IDs,
					// LeadsToCopy is 3, and CopyToSuperTermID is the first lead's SuperTermID.
					param["CopyTasks"] = true;
					param["CopyInquiry"] = true;
					param["CopyApplication"] = true;
					param["CopyContract"] = true;
					param["CopyEmails"] = true;
					param["CopyToSuperTermID"] = lead.SuperTermID;
					param["CopyToProgramID"] = lead.ProgramID;
					param["Leads"] = leadIds;
					param["LeadsToCopy"] = leadIds.Count;

					// The lambda returns a list holding exactly one parameter set, however many
					// leads were selected.
					return new List<ParameterDictionary>() { param };
				});
				return toReturn;
			}
		}

		/// <summary>
		/// Loads through GetFullForEdit. The mapping sends the LeadID value in as PrimaryKeyID, and
		/// the command acts on both Lead and LeadPhaseView.
		/// </summary>
		public StateConfiguration LeadSummary
		{
			get
			{
				var toReturn = new StateConfiguration();

				toReturn.Command = "LEADSUMMARY";
				toReturn.LayoutCommand = "LEADSUMMARYFORM";
				toReturn.Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetFullForEdit");
				toReturn.OperatingOnTypes = new List<Type>() { typeof(Lead), typeof(LeadPhaseView) };
				toReturn.ParameterMapping = new ParameterMap("LeadID", "PrimaryKeyID");
				return toReturn;
			}
		}

		/// <summary>
		/// Lighter variant of LeadSummary; it loads through GetFull and acts on Lead only.
		/// </summary>
		public StateConfiguration ShortSummary
		{
			get
			{
				var toReturn = new StateConfiguration();

				toReturn.Command = "SHORTSUMMARY";
				toReturn.LayoutCommand = "SHORTSUMMARYFORM";
				toReturn.Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetFull");
				toReturn.OperatingOnTypes = new List<Type>() { typeof(Lead) };
				toReturn.ParameterMapping = new ParameterMap("LeadID", "PrimaryKeyID");
				return toReturn;
			}
		}

		/// <summary>
		/// Starts from the Edit configuration and overrides its command, layout and selection. The
		/// selection rule requires a row and auto-selects the first one. The command acts on
		/// Picture, which fits the picture fields above.
		/// </summary>
		public StateConfiguration Advanced
		{
			get
			{
				var toReturn = this.Edit;
				toReturn.LayoutCommand = "ADVANCEDFORM";
				toReturn.Command = "ADVANCED";
				toReturn.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				toReturn.OperatingOnTypes = new List<Type> { typeof(Picture) };
				return toReturn;
			}
		}

		/// <summary>
		/// Reuses Edit with its own form and label; the NewProgramID pick list supplies the
		/// programs the lead can switch to.
		/// </summary>
		public StateConfiguration ChangeProgram
		{
			get
			{
				var toReturn = this.Edit;
				toReturn.LayoutCommand = "CHANGEPROGRAMFORM";
				toReturn.Command = "CHANGEPROGRAM";
				toReturn.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				toReturn.Label = LabelConfiguration.TextAndIcon("Change Program", "tw-icon-advanced");
				return toReturn;
			}
		}

		/// <summary>
		/// Reuses Edit the same way; NewSuperTermID lists only years with a lead enrollment
		/// configuration for the lead's program.
		/// </summary>
		public StateConfiguration ChangeSuperTerm
		{
			get
			{
				var toReturn = this.Edit;
				toReturn.LayoutCommand = "CHANGESUPERTERMFORM";
				toReturn.Command = "CHANGESUPERTERM";
				toReturn.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				toReturn.Label = LabelConfiguration.TextAndIcon("Change Academic Year", "tw-icon-advanced");
				return toReturn;
			}
		}

		/// <summary>
		/// Built new rather than from Edit; it loads through GetFullForEdit and auto-selects the
		/// first row, so the re-enrollment year and program fields open against one lead.
		/// </summary>
		public StateConfiguration Reenroll
		{
			get
			{
				var toReturn = new StateConfiguration();
				toReturn.Command = "REENROLL";
				toReturn.LayoutCommand = "REENROLLFORM";
				toReturn.Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "GetFullForEdit");
				toReturn.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				return toReturn;
			}
		}
		#endregion
	}
}
