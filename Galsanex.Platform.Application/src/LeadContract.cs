/*
 * LeadContract maps the tw_LeadContract table to an object whose attribute-annotated properties
 * describe a contract tied to one lead and, optionally, to two invoices, a multi-part form
 * instance, a responsible person and a payment schedule. The nested App class has one finder per
 * foreign key, each adding a column filter to a QueryModifier and passing it to the shared Search,
 * and one factory per key that calls New with that key preset. GetFilterCount builds the base
 * search query on its own data context, applies the saved filter and counts the rows.
 * GetOrCreatePersonIDForLeadContract follows contract to lead to student, creating and linking the
 * student when the lead has none, and then returns the student, admission or person ID that the
 * target class asks for.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{

    public partial class LeadContract : GalsanexPlatformObject<LeadContract, tw_LeadContract>, IFilterable
    {
        #region Properties

        /// <summary>
        /// The primary key is marked with a NewGuid new-value and is hidden and disabled, so it is
        /// set by the framework rather than entered.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Lead Contract")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid LeadContractID { get; set; }

        /// <summary>
        /// LeadID is the only non-nullable foreign key, so every contract has a lead;
        /// GetOrCreatePersonIDForLeadContract relies on this to reach a student.
        /// </summary>
        [PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(Lead), LabelField = "LeadTitle", Name = "Lead")]
        [IsRequired]
        [NiceName("Lead")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid LeadID { get; set; }

        /// <summary>
        /// Both invoice keys use the Invoice picklist and match on InvoiceNumber; they differ only
        /// in label field and display name.
        /// </summary>
        [PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(Invoice), LabelField = "InvoiceTitle", Name = "Invoice", MatchStringField = "InvoiceNumber")]
        [NiceName("Invoice")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? InvoiceID { get; set; }

        [PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(Invoice), LabelField = "TuitionInsuranceInvoiceTitle", Name = "Tuition Insurance Invoice", MatchStringField = "InvoiceNumber")]
        [NiceName("Tuition Insurance Invoice")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? TuitionInsuranceInvoiceID { get; set; }

        [PicklistField(PicklistName = typeof(MultiPartFormInstance.MultiPartFormInstancePickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(MultiPartFormInstance), LabelField = "MultiPartFormInstanceTitle", Name = "Multi Part Form Instance", MatchStringField = "Description")]
        [NiceName("Multi Part Form Instance")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? MultiPartFormInstanceID { get; set; }

        /// <summary>
        /// The contract dates are stored as strings of up to 50 characters that default to empty,
        /// not as DateTime; only the contract date is required.
        /// </summary>
        [IsRequired]
        [NiceName("Contract Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string DateOfContract { get; set; }

        [NiceName("Due Date Override")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string DueDateOverride { get; set; }

        [NiceName("Tuition Insurance Due Date Override")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
        public string TuitionInsuranceDueDateOverride { get; set; }

        /// <summary>
        /// The key points at Person, but choices come from a separate responsible-persons picklist,
        /// and the field is displayed as "Claimed By".
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadContractResponsiblePersonsPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(Person), LabelField = "ResponsiblePersonTitle", Name = "Responsible Person")]
        [NiceName("Claimed By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? ResponsiblePersonID { get; set; }

        [IsRequired]
        [NiceName("Release To Parents")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool ReleaseToParents { get; set; }

        [PicklistField(PicklistName = typeof(LeadContractPaymentSchedule.LeadContractPaymentSchedulePickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(LeadContractPaymentSchedule), LabelField = "LeadContractPaymentScheduleTitle", Name = "Lead Contract Payment Schedule", MatchStringField = "Title")]
        [NiceName("Payment Schedule")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? LeadContractPaymentScheduleID { get; set; }

        /// <summary>
        /// Created and Modified default to UtcNow and are disabled, while the matching user IDs are
        /// nullable and have no default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Used for a new, unsaved object; the other constructor wraps an existing tw_LeadContract
        /// row through the base class.
        /// </summary>
        public LeadContract()
            : base()
        {

        }

        public LeadContract(tw_LeadContract obj)
            : base(obj)
        {

        }

        #endregion

        #region Methods

        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 600 * 60 allows 36000 seconds (ten hours) per
            // command on contexts made here.
            return new PlatformDataContext(base.GetConnectionString()) { CommandTimeout = 600 * 60 };
        }

        protected static PlatformDataContext NewDataContext
        {
            // Each read builds a throwaway LeadContract to reach GetDataContext and returns a new
            // context that the caller must dispose, as GetFilterCount does with using.
            get { return new LeadContract().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// This is an explicit interface member, so it can only be called through an IFilterable
        /// reference; the ID is always placed in FilterID, whether it names a filter or a filter
        /// condition.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier { FilterID = FilterIDOrFilterConditionID };
            using (var context = NewDataContext)
            {
                // The base search query is built on this method's own context rather than through
                // Search, so the count reflects the filter and not a page of results.
                var query = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.search_query(context, modifier);
                // Count runs the query in the database, so it has to execute inside the using
                // block, before the context is disposed.
                var count = query.Apply(context, modifier).Count();
                return count;
            }
        }

        public override int GetSystemClassId()
        {
            // A fixed class number; GetOrCreatePersonIDForLeadContract compares its target against
            // other classes' GetSystemClassId values in the same way.
            return 6003;
        }

        #endregion

        #region Application Logic Class

        public override string SecurableName
        {
            get
            {
                return "LeadContract";
            }
        }

        public partial class App : GalsanexCrudApplicationLogic<LeadContract, tw_LeadContract, Full, Guid, App>
        {
            #region Methods

            /// <summary>
            /// A null modifier is replaced with a new one; otherwise the column filter is added to
            /// the caller's own modifier instance, not to a copy, and the Guid is passed as a
            /// string together with its type name.
            /// </summary>
            public static PagedResult<Full> GetByMultiPartFormInstanceID(Guid MultiPartFormInstanceID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("MultiPartFormInstanceID"
                    , "System.Guid"
                    , MultiPartFormInstanceID.ToString()));
                return Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.Search(modifier);
            }

            /// <summary>
            /// The factory presets only the given key in the parameter dictionary; required fields
            /// such as LeadID or DateOfContract still have to be set before saving.
            /// </summary>
            public static LeadContract NewWithMultiPartFormInstanceID(Guid MultiPartFormInstanceID)
            {
                var newObject = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.New(new ParameterDictionary()
                    .AddTo("MultiPartFormInstanceID", MultiPartFormInstanceID));
                return newObject;
            }

            /// <summary>
            /// Same pattern as the other finders, filtering on ResponsiblePersonID.
            /// </summary>
            public static PagedResult<Full> GetByResponsiblePersonID(Guid ResponsiblePersonID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ResponsiblePersonID"
                    , "System.Guid"
                    , ResponsiblePersonID.ToString()));
                return Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.Search(modifier);
            }

            public static LeadContract NewWithResponsiblePersonID(Guid ResponsiblePersonID)
            {
                var newObject = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.New(new ParameterDictionary()
                    .AddTo("ResponsiblePersonID", ResponsiblePersonID));
                return newObject;
            }

            /// <summary>
            /// Filters on LeadID, the one required relation, so every stored contract belongs to
            /// exactly one lead's result set.
            /// </summary>
            public static PagedResult<Full> GetByLeadID(Guid LeadID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("LeadID"
                    , "System.Guid"
                    , LeadID.ToString()));
                return Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.Search(modifier);
            }

            public static LeadContract NewWithLeadID(Guid LeadID)
            {
                var newObject = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.New(new ParameterDictionary()
                    .AddTo("LeadID", LeadID));
                return newObject;
            }

            /// <summary>
            /// Filters on the payment schedule key; contracts without a schedule have a null value
            /// and are never matched by this finder.
            /// </summary>
            public static PagedResult<Full> GetByLeadContractPaymentScheduleID(Guid LeadContractPaymentScheduleID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("LeadContractPaymentScheduleID"
                    , "System.Guid"
                    , LeadContractPaymentScheduleID.ToString()));
                return Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.Search(modifier);
            }

            public static LeadContract NewWithLeadContractPaymentScheduleID(Guid LeadContractPaymentScheduleID)
            {
                var newObject = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.New(new ParameterDictionary()
                    .AddTo("LeadContractPaymentScheduleID", LeadContractPaymentScheduleID));
                return newObject;
            }

            /// <summary>
            /// Matches only the main invoice column; a contract whose tuition insurance invoice has
            /// this ID is found through GetByTuitionInsuranceInvoiceID instead.
            /// </summary>
            public static PagedResult<Full> GetByInvoiceID(Guid InvoiceID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("InvoiceID"
                    , "System.Guid"
                    , InvoiceID.ToString()));
                return Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.Search(modifier);
            }

            public static LeadContract NewWithInvoiceID(Guid InvoiceID)
            {
                var newObject = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.New(new ParameterDictionary()
                    .AddTo("InvoiceID", InvoiceID));
                return newObject;
            }

            /// <summary>
            /// Matches only the tuition insurance invoice column, separate from InvoiceID.
            /// </summary>
            public static PagedResult<Full> GetByTuitionInsuranceInvoiceID(Guid TuitionInsuranceInvoiceID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("TuitionInsuranceInvoiceID"
                    , "System.Guid"
                    , TuitionInsuranceInvoiceID.ToString()));
                return Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.Search(modifier);
            }

            public static LeadContract NewWithTuitionInsuranceInvoiceID(Guid TuitionInsuranceInvoiceID)
            {
                var newObject = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<LeadContract, Data.tw_LeadContract, Full, App>.New(new ParameterDictionary()
                    .AddTo("TuitionInsuranceInvoiceID", TuitionInsuranceInvoiceID));
                return newObject;
            }

            #endregion

            /// <summary>
            /// The record a lead contract's forms tie to: the student made from the contract's lead
            /// (reconciled from the lead when it has none yet, as admitting a lead does), then the
            /// student's ID, its latest admission's ID or (any other target, -1 included) its
            /// person's ID, by TargetSystemClassID.
            /// </summary>
            public static Guid GetOrCreatePersonIDForLeadContract(Guid LeadContractID, int TargetSystemClassID = -1)
            {
                // Get here resolves to the inherited static lookup on App.
                var contract = Get(LeadContractID);
                var lead = Lead.App.Get(contract.LeadID);
                Guid? StudentID = lead.StudentID;
                // If the lead has no student yet, one is reconciled from the lead and its ID comes
                // back through the out parameter.
                if (!StudentID.HasValue)
                {
                    var result = Student.App.ReconcileStudentFromLead(lead.LeadID, out StudentID);
                    // On failure, only the first message in the result is carried into the thrown
                    // exception.
                    if (!result.WasSuccessful)
                        throw new Exception("Unable to create the student for the lead contract: " + result.ExceptionsWarningsAndFatals[0].Message);
                    // The lead is read again so the update starts from the stored row after
                    // reconciliation, not from the copy read before it.
                    lead = Lead.App.Get(lead.LeadID);
                    lead.StudentID = StudentID.Value;
                    // Storing StudentID on the lead means later calls find it and take the path
                    // that skips reconciliation.
                    result += Lead.App.Update(lead);
                }

                // Targets are compared with a fresh instance's class ID; for example, the default
                // of -1 matches neither Student nor Admission and falls through to the person ID.
                if (TargetSystemClassID == new Student().GetSystemClassId())
                    return StudentID.Value;

                if (TargetSystemClassID == new Admission().GetSystemClassId())
                {
                    // Sorting by Created in descending order puts the newest admission first, but
                    // only among the rows in the returned page.
                    var admission = Admission.App.GetByStudentID(StudentID.Value).PagedData.OrderByDescending(a => a.Created).FirstOrDefault();
                    // An admission target with no admission is an error rather than a fallback to
                    // the person.
                    if (admission == null) throw new Exception("The lead contract's student has no admission.");
                    return admission.AdmissionID;
                }

                // Every other target, including -1, gets the student's PersonID.
                return Student.App.Get(StudentID.Value).PersonID;
            }
        }

        #endregion
    }
}
