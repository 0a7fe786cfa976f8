/*
 * Defines the participant record that links one Person to extended care: its ID, person, audit
 * fields and Active flag, each marked with attributes for keys, new-record defaults, display names
 * and sorting. It also supplies the data context the App methods query through and a delete rule
 * that blocks deletion while session registrations or signups exist. The Full type adds
 * PersonTitle and person name fields for search results.
 */
using System;
using System.Xml.Serialization;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

using System.Data.Linq;
using System.Linq.Expressions;
using System.Transactions;

using Galsanex.Common.Admin;
using DevExpress.XtraReports.Parameters;
using System.Web.UI;


namespace Galsanex.Platform.Application
{
	#region  COMMENTS
    /* DATA MODEL INFO ON THIS DATA OBJECT:
     * A) This class represents the DAS definition of the table [Galsanex.Platform.Application.Data.tw_ExtendedCareParticipant]
     */
	#endregion
    #region Definition
    [ExtendedCareParticipant.CascadingDelete]
    public partial class ExtendedCareParticipant : GalsanexPlatformObject<ExtendedCareParticipant, tw_ExtendedCareParticipant>
    {
        /// <summary>
        /// Primary key, given a new Guid when a record is created.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Extended Care Participant")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ExtendedCareParticipantID { get; set; }

        /// <summary>
        /// The person this participant belongs to, shown through PersonTitle and picked with an
        /// autocomplete picklist that cannot add entries; the finder titles a newly made person as
        /// Lastname, Firstname.
        /// </summary>
        [PicklistField(
            AllowNew = false,
            Mode = PicklistMode.AutoComplete,
            JITDisplayPropertyName = "PersonTitle",
            TurnOffTypeAhead = true,
            PicklistName = typeof(ExtendedCareParticipantPersonPicklist),
            FinderEditType = typeof(Views.PersonView.NiceView),
            FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}"
        )]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid PersonID { get; set; }

        /// <summary>
        /// Set to the current time on creation, like Modified below; the CreatedBy and ModifiedBy
        /// fields are optional and have no default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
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
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        /// <summary>
        /// New participants start active; the general picklist marks inactive ones with an
        /// "(Inactive)" suffix and the admin picklist leaves them out.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        public ExtendedCareParticipant() { }
        public ExtendedCareParticipant(tw_ExtendedCareParticipant obj) : base(obj) { }

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // Each call creates a new context on the connection string; CommandTimeout is in
            // seconds, so 36000 lets a query run up to ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            // Every access builds a new context, so the caller owns and disposes it, as the App
            // methods do with using blocks.
            get { return new ExtendedCareParticipant().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            // Returns a constant, so every instance reports the same system class ID.
            return 8003;
        }

        public override string SecurableName
        {
            get { return "ExtendedCareParticipant"; }
        }

        public class SystemFilters
        {
        }
    }
    #endregion
	#region  CascadingDelete
    partial class ExtendedCareParticipant
    {
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Refuses the delete with one exception result per kind of dependency, stating how
            /// many session registrations and how many signups the participant has; the transaction
            /// scope is completed only when no dependency was found. An object that is not a
            /// participant passes with Success.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var ret = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                var to_cast = to_delete as ExtendedCareParticipant;
                if (to_cast == null) return ret;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var warning = "";

                    var joins = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareParticipantID(to_cast.ExtendedCareParticipantID, null);
                    var signups = ExtendedCareSignup.App.GetByExtendedCareParticipantID(to_cast.ExtendedCareParticipantID, null);

                    if (joins != null && joins.TotalRecords > 0) ret += ValidationResult.Exception(string.Format("Cannot delete because the participant is registered for <b>{0}</b> Sessions.", joins.TotalRecords));
                    if (signups != null && signups.TotalRecords > 0) ret += ValidationResult.Exception(string.Format("Cannot delete because the participant has <b>{0}</b> Signups.", signups.TotalRecords));

                    if (!string.IsNullOrEmpty(warning) && ret.WasSuccessful) ret.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + warning });

                    if (ret.WasSuccessful) scope.Complete();
                    return ret;
                }
            }
        }
    }
	#endregion
    #region Full
    partial class ExtendedCareParticipant
    {
        [XmlType("ExtendedCareParticipantFull",
                 Namespace = "https://schemas.example/schemas/ExtendedCareParticipantFull")]
        public partial class Full : ExtendedCareParticipant, IExtend<ExtendedCareParticipant, ExtendedCareParticipant.Full>
        {
            public Full() { }
            public Full(object obj){ ApplicationCommon.Apply(this, obj); }
            public Full(object[] args){ ApplicationCommon.Apply(this, args); }

            [DataField]
            [NiceName("Person")]
            public string PersonTitle { get; set; }

            /// <summary>
            /// Firstname and Lastname share their names with AdditionalSelections keys, and
            /// GetNewWithPersonID fills them from the Person when no participant exists yet.
            /// </summary>
            public string Firstname { get; set; }
            public string Lastname { get; set; }
        }
    }
    #endregion
}
