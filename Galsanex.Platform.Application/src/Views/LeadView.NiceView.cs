/*
 * Holds the display and edit state for one lead record in the NiceCrudViewBase framework, which is
 * parameterised by the lead data types, the tw_Lead table type, a Guid key and NiceView itself.
 * Properties tagged DataField form the registered set. The untagged runtime properties are plain
 * state that other code fills before use; this class never computes them. The overrides at the end
 * give the base class fixed texts, the property used for titles, the owning view type, and a grid
 * label read through MainViewObject, so that getter needs the main view to be set first.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadView : CrudViewBaseSimple<Lead, Lead.Full, Lead.App, tw_Lead, Guid>
    {
        #region NiceView
        public partial class NiceView
            : NiceCrudViewBase<Lead, Lead.Full, Lead.App, tw_Lead, Guid, NiceView>
        {
            #region Registered properties

            /// <summary>
            /// The second contract and the two multi-part form instances are nullable keys, so a
            /// lead without them leaves these null; only identifiers are held here, not loaded
            /// records.
            /// </summary>
            [DataField]
            public Guid? SecondLeadContractID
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
            public Guid? MetaDataGroupID
            {
                get;
                set;
            }

            /// <summary>
            /// Picture data is held as a string rather than bytes, and nothing in this class checks
            /// its format.
            /// </summary>
            [DataField]
            public string PictureData { get; set; }

            /// <summary>
            /// These six milestone dates are strings, not DateTime, and each carries ManagedDate
            /// with a date-only DatetimeDisplay. Any parsing and formatting therefore happens in
            /// the code that reads those attributes, not in this class.
            /// </summary>
            [DataField]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public string DateOfApplication
            {
                get;
                set;
            }

            [DataField]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public string DateOfInquiry
            {
                get;
                set;
            }

            [DataField]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public string CompletedDate
            {
                get;
                set;
            }

            [DataField]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public string ContractCompletedDate
            {
                get;
                set;
            }

            [DataField]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public string CanceledDate
            {
                get;
                set;
            }

            [DataField]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public string ContractCanceledDate
            {
                get;
                set;
            }

            /// <summary>
            /// Button title, command and target view name come in two parallel sets, one plain and
            /// one suffixed Contract. The sets are independent values, so callers must fill each
            /// set together.
            /// </summary>
            [DataField]
            public string ViewNameForAction
            {
                get;
                set;
            }

            [DataField]
            public string CommandForAction
            {
                get;
                set;
            }

            /// <summary>
            /// Only the plain button title is tagged DoNotEncode; AppButtonTitleContract is not, so
            /// the two titles can be handled differently when the base class writes them out.
            /// </summary>
            [DataField]
            [DoNotEncode]
            public string AppButtonTitle
            {
                get;
                set;
            }

            [DataField]
            public string AppButtonTitleContract
            {
                get;
                set;
            }

            [DataField]
            public string CommandForActionContract
            {
                get;
                set;
            }

            [DataField]
            public string ViewNameForActionContract
            {
                get;
                set;
            }

            [DataField]
            public string LabelForDownload
            {
                get;
                set;
            }


            /// <summary>
            /// Registered flag for a saved PDF; LabelForDownload above is a separate string, and
            /// neither value is derived from the other here.
            /// </summary>
            [DataField]
            public bool HasSavedPDFFile
            {
                get;
                set;
            }

            /// <summary>
            /// Searchable text for related people, held as one string in whatever combined form the
            /// filling code builds.
            /// </summary>
            [DataField]
            [Searchable]
            public string RelatedPeopleSearch
            {
                get;
                set;
            }
            #endregion

            #region Runtime peoperties
            /// <summary>
            /// From here on, properties without DataField sit outside the registered set and keep
            /// their type defaults (false, null or 0) until something assigns them.
            /// </summary>
            public bool Enroll
            {
                get;
                set;
            }

            public Guid? TermID
            {
                get;
                set;
            }

            public Guid? LeadWorkflowConfigurationID
            {
                get;
                set;
            }

            /// <summary>
            /// Nullable, so unlike the plain bool flags it can stay unset, giving three states
            /// instead of two.
            /// </summary>
            public bool? HasProspects
            {
                get;
                set;
            }

            public string GridName
            {
                get;
                set;
            }
            public string SearchName
            {
                get;
                set;
            }

            public bool CanAdmitOrEnroll
            {
                get;
                set;
            }

            public bool CanAdmitOnly
            {
                get;
                set;
            }

            public Guid? LeadInquiryID
            {
                get;
                set;
            }

            public Guid? LeadApplicationID
            {
                get;
                set;
            }

            public Guid? LeadContractID
            {
                get;
                set;
            }

            /// <summary>
            /// The three Use...Phase flags are independent booleans; nothing here requires any of
            /// them to be true.
            /// </summary>
            public bool UseInquiryPhase
            {
                get;
                set;
            }

            public bool UseApplicationPhase
            {
                get;
                set;
            }

            public bool UseContractPhase
            {
                get;
                set;
            }

            public string ChoicePhaseTitle
            {
                get;
                set;
            }

            /// <summary>
            /// Null until assigned, since no initializer creates the list; HasChoices is a separate
            /// flag and is not computed from this list's count.
            /// </summary>
            public List<PickListItem> LeadStatusChoices
            {
                get;
                set;
            }

            public Guid? LastMilestone
            {
                get;
                set;
            }

            public string Milestones
            {
                get;
                set;
            }

            /// <summary>
            /// The status flags below are stored, not derived. InCompletedOrSkippedStatus is not
            /// computed from InCompletedStatus and InSkippedStatus, so code that sets one must set
            /// the others to match.
            /// </summary>
            public bool InCompletedOrSkippedStatus
            {
                get;
                set;
            }

            public bool HasChoices
            {
                get;
                set;
            }

            public bool InCompletedStatus
            {
                get;
                set;
            }

            public bool InFailedStatus
            {
                get;
                set;
            }

            public bool InSkippedStatus
            {
                get;
                set;
            }

            public string PersonTitle
            {
                get;
                set;
            }

            public Guid? PersonID
            {
                get;
                set;
            }

            public string CurrentStatusFull
            {
                get;
                set;
            }

            /// <summary>
            /// The Last... group describes the latest status record. Its ID, title, code, order,
            /// type and phase fields are each set separately.
            /// </summary>
            public Guid? LastLeadStatusID
            {
                get;
                set;
            }

            public Guid? LastLeadPhaseID
            {
                get;
                set;
            }

            public string LastStatusTitle
            {
                get;
                set;
            }

            public string LastStatusCode
            {
                get;
                set;
            }

            public int LastStatusOrder
            {
                get;
                set;
            }

            /// <summary>
            /// Unlike its neighbours, this date is DateTime? with DataField and date-only display.
            /// LastStatusCreatedDateString holds a separately set text form; the last task and last
            /// email dates below use the same pairing.
            /// </summary>
            [DataField]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public DateTime? LastStatusCreatedDate
            {
                get;
                set;
            }

            public string LastStatusCreatedDateString
            {
                get;
                set;
            }

            public string LastStatusType
            {
                get;
                set;
            }

            public Guid? LastStatusTypeID
            {
                get;
                set;
            }

            public string LastStatusPhaseTitle
            {
                get;
                set;
            }

            public string LastStatusPhaseCode
            {
                get;
                set;
            }

            public int LastStatusPhaseOrder
            {
                get;
                set;
            }


            /// <summary>
            /// The HighestPhaseLast... group mirrors the Last... group field for field, for the
            /// latest status within the highest phase. The two groups can hold the same status or
            /// different ones.
            /// </summary>
            public Guid? HighestPhaseLastLeadStatusID
            {
                get;
                set;
            }

            public Guid? HighestPhaseLastLeadPhaseID
            {
                get;
                set;
            }

            public string HighestPhaseLastStatusTitle
            {
                get;
                set;
            }

            public string HighestPhaseLastStatusCode
            {
                get;
                set;
            }

            public int HighestPhaseLastStatusOrder
            {
                get;
                set;
            }

            [DataField]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public DateTime? HighestPhaseLastStatusCreatedDate
            {
                get;
                set;
            }

            public string HighestPhaseLastStatusType
            {
                get;
                set;
            }

            public Guid? HighestPhaseLastStatusTypeID
            {
                get;
                set;
            }

            public string HighestPhaseLastStatusPhaseTitle
            {
                get;
                set;
            }

            public string HighestPhaseLastStatusPhaseCode
            {
                get;
                set;
            }

            public int HighestPhaseLastStatusPhaseOrder
            {
                get;
                set;
            }

            [DataField]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public DateTime? LastTaskCompletedDateTime
            {
                get;
                set;
            }

            public string LastTaskCompletedDateTimeString
            {
                get;
                set;
            }

            [DataField]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            public DateTime? LastEmailCommunicationDate
            {
                get;
                set;
            }

            public string LastEmailCommunicationDateString
            {
                get;
                set;
            }

            /// <summary>
            /// LastActionDate is a string and DaysSinceLastAction an int, set independently. The
            /// count is not worked out from the date here: a date three days back shows 3 only if
            /// the filling code stored 3.
            /// </summary>
            public string LastActionDate
            {
                get;
                set;
            }

            public int DaysSinceLastAction
            {
                get;
                set;
            }

            public string LastActionTitle
            {
                get;
                set;
            }

            /// <summary>
            /// NiceName supplies the label "Academic Year" for this super-term code.
            /// </summary>
            [DataField]
            [NiceName("Academic Year")]
            public string SuperTermCode
            {
                get;
                set;
            }

            /// <summary>
            /// A nullable double, so it can hold fractions of a day or stay null.
            /// </summary>
            public double? DaysTillDue
            {
                get;
                set;
            }

            public string DueDateOverrideDisplay
            {
                get;
                set;
            }

            /// <summary>
            /// Carries eight attributes, more than any other member. They mark it sortable and
            /// searchable, turn encoding off, cap it at 50 characters, make it a managed date, and
            /// set an empty string as the value for new records, while the date itself stays text.
            /// </summary>
            [NiceName("Due Date Override")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            [ManagedDate]
            public string DueDateOverride
            {
                get;
                set;
            }

            public string ResponsiblePersonName
            {
                get;
                set;
            }

            public string ResponsiblePersonEmailAddress
            {
                get;
                set;
            }

            /// <summary>
            /// The schedule, the deposit invoice ID and the invoice object are held side by side.
            /// Setting the ID does not load the invoice, so both must be assigned to stay
            /// consistent.
            /// </summary>
            public LeadContractPaymentSchedule.Full PaymentSchedule
            {
                get;
                set;
            }

            public Guid? TuitionDepositInvoiceID
            {
                get;
                set;
            }

            public Invoice TuitionDepositInvoice
            {
                get;
                set;
            }

            /// <summary>
            /// Plain flag; no setter in this class checks it, so any read-only behaviour lives in
            /// the code that reads it.
            /// </summary>
            public bool ReadOnly
            {
                get;
                set;
            }

            public int OrderForUnified
            {
                get;
                set;
            }

            public bool HideAllLeadTasks
            {
                get;
                set;
            }

            /// <summary>
            /// Four contract-split flags that default to false and are set by outside code. None is
            /// derived from another; for example, HasTwoContracts is not computed from
            /// SecondLeadContractID.
            /// </summary>
            public bool EligibleForContractSplit { get; set; }
            public bool FirstContractSigned { get; set; }
            public bool FirstContractHasInvoice { get; set; }
            public bool HasTwoContracts { get; set; }

            /// <summary>
            /// Read-only in effect: the getter builds a new Lead on every read and returns its
            /// GetSystemClassId result, and the empty setter drops any value, so binding cannot
            /// change it.
            /// </summary>
            [DataField]
            public int SystemClassID
            {
                get { return new Lead().GetSystemClassId(); }
                set { }
            }
            #endregion

            #region Required properties
            /// <summary>
            /// This and TitlePropertyName both return DateOfLead, so fast-string mapping and the
            /// title use the same property.
            /// </summary>
            public override string FastStringMapsToPropertyName
            {
                get { return "DateOfLead"; }
            }

            public override string TitlePropertyName
            {
                get { return "DateOfLead"; }
            }

            /// <summary>
            /// Fixed quick-add texts: this message for an empty entry, and below it the mask shown
            /// while saving.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return "Please provide a title.";
                }
            }

            public override string QuickSaveMask
            {
                get
                {
                    return "Saving...";
                }
            }

            /// <summary>
            /// Fixed link text; MainViewType below ties this nested view to its outer LeadView.
            /// </summary>
            public override string AddLinkText
            {
                get { return "[+] Add new Lead"; }
            }

            public override Type MainViewType
            {
                get { return typeof(LeadView); }
            }

            /// <summary>
            /// Reads the label through MainViewObject.GridForm on every access, so it follows
            /// whatever the main view's grid form holds. If MainViewObject or GridForm is null, the
            /// getter throws NullReferenceException.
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
    }
}
