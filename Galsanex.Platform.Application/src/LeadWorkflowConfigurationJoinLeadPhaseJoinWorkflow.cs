/*
 * Models a stored link row that ties a lead-phase entry of a lead workflow configuration to a
 * workflow, backed by the tw_ row type it wraps. The nested App class runs searches filtered by
 * either foreign key and creates new records with one key already set. It also adds a LeadPhaseID
 * column taken from the parent lead-phase row. Full is the search-result shape, adding the two
 * display titles and that LeadPhaseID. The picklist turns search results into selectable items,
 * and CascadingDelete runs a read-committed check before a record is deleted.
 */
using System;
using System.Data.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Transactions;

using Galsanex;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    [LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.CascadingDelete]
    public partial class LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow : GalsanexPlatformObject<LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow>
    {
        /// <summary>
        /// Primary key; the NewValue attribute asks for a fresh Guid when a new record is made, and
        /// the field is hidden and disabled in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Lead Workflow Configuration Join Lead Phase Join Workflow")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public new Guid LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID { get; set; }

        /// <summary>
        /// Required link to the parent lead-phase row; the ForeignKey attribute names
        /// LeadWorkflowConfigurationJoinLeadPhaseTitle as its display column, which Full carries.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadWorkflowConfigurationJoinLeadPhase.LeadWorkflowConfigurationJoinLeadPhasePickList), Mode = PicklistMode.SingleSelect)]
        [ForeignKey(typeof(LeadWorkflowConfigurationJoinLeadPhase), "LeadWorkflowConfigurationJoinLeadPhaseID", "LeadWorkflowConfigurationJoinLeadPhaseTitle", "Lead Workflow Configuration Join Lead Phase")]
        [IsRequired]
        [NiceName("Lead Workflow Configuration Join Lead Phase")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public new Guid LeadWorkflowConfigurationJoinLeadPhaseID { get; set; }

        /// <summary>
        /// Required link to the workflow, chosen from the single-select workflow picklist; its
        /// display text lands in Full.WorkflowTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Workflow.WorkflowPickList), Mode = PicklistMode.SingleSelect)]
        [ForeignKey(typeof(Workflow), "Title", "WorkflowTitle", "Workflow")]
        [IsRequired]
        [NiceName("Workflow")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public new Guid WorkflowID { get; set; }

        /// <summary>
        /// New instances start at the minimum date rather than the current time, so this value has
        /// to be set before the record means anything.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.MIN_DATE)]
        public new DateTime Created { get; set; }

        /// <summary>
        /// Nullable and not required, unlike the Created timestamp.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public new Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.MIN_DATE)]
        public new DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public new Guid? ModifiedBy { get; set; }

        public LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow() : base() { }
        public LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow obj) : base(obj){}
    
        public override DataContext GetDataContext()
        {
            // Each call builds a new context from the connection string, with a command timeout of
            // 36000 seconds, which is ten hours.
            return new PlatformDataContext(GetConnectionString()){CommandTimeout = 36000};
        }

        /// <summary>
        /// Creates a throwaway instance only to reach GetDataContext; the as cast yields null
        /// unless that override returns a PlatformDataContext.
        /// </summary>
        protected static PlatformDataContext NewDataContext => new LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow().GetDataContext() as PlatformDataContext;
        
        public override int GetSystemClassId()
        {
            // Always throws, so any path that asks this type for its system class id fails at run
            // time.
            throw new Exception("The type LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow does not have its SystemClassId set!");
        }

        /// <summary>
        /// Fixed name under which this type is identified as a securable.
        /// </summary>
        public override string SecurableName { get { return "LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow"; } }

        public new class App : GalsanexCrudApplicationLogic<LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full, Guid, LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.App>
        {
            public static PagedResult<LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full> GetByLeadWorkflowConfigurationJoinLeadPhaseID(Guid LeadWorkflowConfigurationJoinLeadPhaseID, QueryModifier modifier = null)
            {
                // The filter is added to the caller's own modifier object, so a passed modifier
                // leaves this call carrying the extra column filter.
                modifier = modifier ?? new QueryModifier();
                // The Guid is sent as text with its type named, for example "3f2a...-..." with
                // "System.Guid".
                modifier.AddColumnFilter(new ColumnFilter("LeadWorkflowConfigurationJoinLeadPhaseID", "System.Guid", LeadWorkflowConfigurationJoinLeadPhaseID.ToString()));
                return Search(modifier);
            }

            public static LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow NewWithLeadWorkflowConfigurationJoinLeadPhaseID(Guid LeadWorkflowConfigurationJoinLeadPhaseID)
            {
                // Returns a new record with LeadWorkflowConfigurationJoinLeadPhaseID already
                // filled, ready for the caller to set WorkflowID.
                var result = New(new ParameterDictionary().AddTo("LeadWorkflowConfigurationJoinLeadPhaseID", LeadWorkflowConfigurationJoinLeadPhaseID));
                return result;
            }
            
            public static PagedResult<LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full> GetByWorkflowID(Guid WorkflowID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // Same pattern as the lead-phase lookup: the caller's modifier gains a WorkflowID
                // filter.
                modifier.AddColumnFilter(new ColumnFilter("WorkflowID", "System.Guid", WorkflowID.ToString()));
                return Search(modifier);
            }

            public static LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow NewWithWorkflowID(Guid WorkflowID)
            {
                // Prefills only WorkflowID; the lead-phase key must still be set before the record
                // is complete.
                var result = New(new ParameterDictionary().AddTo("WorkflowID", WorkflowID));
                return result;
            }
            
            /// <summary>
            /// Each key names an extra output column and maps it to an expression over the row, so
            /// the value can be built into the query.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, object>>> AdditionalSelections(DataContext Context)
            {
                var SelectionMap = new Dictionary<string, Expression<Func<tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, object>>>();
                // Reads LeadPhaseID through the parent join row; the key matches the
                // Full.LeadPhaseID property name.
                SelectionMap.Add("LeadPhaseID", x => x.tw_LeadWorkflowConfigurationJoinLeadPhase.LeadPhaseID);
                return SelectionMap;
            }      
        }

        /// <summary>
        /// Declares no filters.
        /// </summary>
        public class SystemFilters
        {
            public SystemFilters() { }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Non-null input of any other type falls through as a success without further checks.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var ResultCollection = ValidationResultCollection.Success;

                var ThisDeletableObject = to_delete as LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow;
                if (ThisDeletableObject == null) return ResultCollection;

                // The read-committed transaction completes only on success; otherwise it is
                // disposed without completing.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    // With no dependent records gathered, the message stays empty and no Verify
                    // confirmation is added, so a matching record passes as successful.
                    var CascadingDeleteMessage = string.Empty;
                    if (!string.IsNullOrEmpty(CascadingDeleteMessage) && ResultCollection.WasSuccessful)
                        ResultCollection.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Verify, Message = @"Are you sure you want to delete this record?<br/><br/>" + CascadingDeleteMessage });

                    if (ResultCollection.WasSuccessful) ts.Complete();

                    return ResultCollection;
                }
            }
        }

        /// <summary>
        /// Sets the XML element name and namespace used when Full is serialized.
        /// </summary>
        [XmlType("LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowFull", Namespace = "https://www.vendor.example/schemas/LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowFull")]
        public class Full : LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, IExtend<LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Fills the new instance from another object or from an argument array through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            [DataField]
            [NiceName("Lead Workflow Configuration Join Lead Phase")]
            public string LeadWorkflowConfigurationJoinLeadPhaseTitle { get; set; }
            [DataField]
            [NiceName("Workflow")]
            public string WorkflowTitle { get; set; }
            /// <summary>
            /// Not a DataField; it is filled from the LeadPhaseID entry that
            /// App.AdditionalSelections adds.
            /// </summary>
            public Guid? LeadPhaseID { get; set; }
        }
    
        public class LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var Items = new List<PickListItem>();
                // Results are sorted by the record ID by default.
                var Parameters = QueryModifier.EnsureDefaultSorting(null, "LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID");
                PagedResult<LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full> List = null;

                var HasProperIdentifier = true;
                // A key that is not a ParameterDictionary, including null, becomes an empty
                // dictionary, so the search then runs unfiltered.
                var DependentOnKeys = key as ParameterDictionary ?? new ParameterDictionary();
                if (DependentOnKeys != null && DependentOnKeys.ContainsKey("LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID"))
                {
                    var LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID = DependentOnKeys["LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID"];
                    // Narrows the search to one ID only when the key holds a non-null value under
                    // the record's own ID name.
                    if (LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID != null) Parameters.AddSearch("LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID", LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID.ToString());
                }
                // HasProperIdentifier is set to true above and never changed, so the search always
                // runs.
                if (HasProperIdentifier) List = LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.App.Search(Parameters);
                if (List == null || List.TotalRecords == 0)
                {
                    // An empty result still yields one item, "None to display", whose value is
                    // null.
                    return new List<PickListItem> { new PickListItem("None to display", null) };
                }
                // Both the text and the value of each item are the record ID as a string; for
                // example, an ID g gives the item (g, g).
                foreach (var LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow in List) Items.Add(new PickListItem(Convert.ToString(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID), Convert.ToString(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowID)));
                return Items;
            }
        
            /// <summary>
            /// The setter discards anything assigned, so this always reports the entity type.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow); } set {} }
            /// <summary>
            /// Names the view type paired with this picklist.
            /// </summary>
            public override Type FinderType { get { return typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowView); } }
        }
    }
}
