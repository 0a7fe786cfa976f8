/*
 * Defines an integration event record backed by the tw_IntegrationEvent data type, with attributes
 * setting each field's defaults, validation and display. Data access goes through a
 * PlatformDataContext with a long command timeout. Deleting an event runs the CascadingDelete
 * handler named in the class attribute. When the delete is confirmed, that handler deletes the
 * event's IntegrationMappingLog rows. When it is not confirmed, it counts those rows and returns
 * an "Are you sure" warning instead. The nested App, Full and pick list types tie the record to
 * generic CRUD logic, an XML-serializable extended form and a finder view.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;
using System.Transactions;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application
{
	 [IntegrationEvent.CascadingDelete]
    public partial class IntegrationEvent : GalsanexPlatformObject<IntegrationEvent, tw_IntegrationEvent>
    {
		
		/// <summary>
		/// New records get a fresh Guid key. The key is hidden and disabled, so it is never entered
		/// by hand.
		/// </summary>
		[PrimaryKey][NewValue(NewValue.SpecialValue.NewGuid)][IsRequired][NiceName("Integration Event")][Sortable][DataField][DoNotEncode][Hidden][Disabled]public System.Guid IntegrationEventID {get;set;}
		[IsRequired][NiceName("Occurred At")][Sortable][DataField][DoNotEncode][DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)][ManagedDate]public System.DateTime OccurredAt {get;set;}
		[IsRequired][NiceName("Action")][DataField][DoNotEncode][Searchable][IsTextArea][NewValue("")]public string Action {get;set;}
		[IsRequired][NiceName("Status")][Sortable][DataField][DoNotEncode][Searchable][StringLength(50)][NewValue("")]public string Status {get;set;}
		[NiceName("Status Log")][DataField][DoNotEncode][Searchable][IsTextArea][NewValue("")]public string StatusLog {get;set;}
		[NiceName("Notes")][DataField][DoNotEncode][Searchable][IsTextArea][NewValue("")]public string Notes {get;set;}
		[IsRequired][NiceName("Username")][Sortable][DataField][DoNotEncode][Searchable][StringLength(100)][NewValue("")]public string Username {get;set;}
		[IsRequired][NiceName("Occurred Via")][Sortable][DataField][DoNotEncode][Searchable][StringLength(50)][NewValue("")]public string OccurredVia {get;set;}
		[NiceName("Occurred Via Namespace")][Sortable][DataField][DoNotEncode][Searchable][StringLength(255)][NewValue("")]public string OccurredViaNamespace {get;set;}
		[NiceName("Occurred Via Version")][Sortable][DataField][DoNotEncode][Searchable][StringLength(50)][NewValue("")]public string OccurredViaVersion {get;set;}
		[IsRequired][NiceName("IP Address")][Sortable][DataField][DoNotEncode][Searchable][StringLength(50)][NewValue("")]public string IPAddress {get;set;}
		/// <summary>
		/// New records start with IsRollback set to true, not false.
		/// </summary>
		[IsRequired][NiceName("Is Rollback")][Sortable][DataField][DoNotEncode][BoolDisplay("Yes","No","unknown")][NewValue(true)]public bool IsRollback {get;set;}
		/// <summary>
		/// Created and Modified are set to the current date and time when a record is created. The
		/// matching By fields are nullable Guids with no default.
		/// </summary>
		[IsRequired][NiceName("Created")][Sortable][DataField][DoNotEncode][Disabled][NewValue(NewValue.SpecialValue.CurrentDateTime)]public System.DateTime Created {get;set;}
		[NiceName("Created By")][Sortable][DataField][DoNotEncode][Disabled]public System.Nullable<System.Guid> CreatedBy {get;set;}
		[IsRequired][NiceName("Modified")][Sortable][DataField][DoNotEncode][Disabled][NewValue(NewValue.SpecialValue.CurrentDateTime)]public System.DateTime Modified {get;set;}
		[NiceName("Modified By")][Sortable][DataField][DoNotEncode][Disabled]public System.Nullable<System.Guid> ModifiedBy {get;set;}
        
        public IntegrationEvent() {}
        public IntegrationEvent(tw_IntegrationEvent obj) : base (obj) {}
        public override System.Data.Linq.DataContext GetDataContext()
        {            
            // The timeout is (60*60)*10 = 36000 seconds, i.e. ten hours, applied to every context
            // this type creates.
            return new PlatformDataContext(GetConnectionString()) {CommandTimeout = (60*60)*10};            
        }
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // Builds a throwaway instance only to reuse GetDataContext, so each read of this
                // property returns a new context with the same connection string and timeout.
                return new IntegrationEvent().GetDataContext() as PlatformDataContext;                
            }
        }
        public override int GetSystemClassId()
        {
            // Always throws, so any caller that asks this type for a system class id fails.
            throw (new Exception("The type IntegrationEvent does not have its SystemClassId set!"));
        }        
        public override string SecurableName
        {
            get { return "IntegrationEvent"; }
        }        
    }

    public partial class IntegrationEvent
    {
        /// <summary>
        /// Binds the generic CRUD logic to this record, its tw_IntegrationEvent row type, the Full
        /// extended type and a Guid key.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<IntegrationEvent, tw_IntegrationEvent, Full, Guid, App>
        {
            public App()
            {
            }
        }
        public class SystemFilters
        {
            public SystemFilters()
            {
            }
        }

        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                // Starts as success; the result of each child delete is merged in with +=.
                var ret = ValidationResultCollection.Success;

                var key = to_delete as IntegrationEvent;
                // Objects that are not an IntegrationEvent pass through as success without any
                // child check.
                if (key == null) return ret;

                // The scope is completed only when ret is still successful at the end. An early
                // return after a failed child delete leaves it uncompleted.
                using (var tx = TransactionHelper.NewReadCommitted())
                {
                    var message = "";
                    var total_child = 0;

                    //integration mapping logs
                    var integration_mapping_logs = IntegrationMappingLog.App.GetByIntegrationEventID(key.IntegrationEventID, null);
                    // A null result or zero records means there are no children, so there is
                    // nothing to delete or warn about.
                    if (integration_mapping_logs != null && integration_mapping_logs.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            // Children are deleted one at a time, and the loop stops at the first
                            // failure.
                            foreach (var child in integration_mapping_logs)
                            {
                                ret += IntegrationMappingLog.App.Delete(child.IntegrationMappingLogID, Confirmed);
                                if (!ret.WasSuccessful) return ret;
                            }
                        }
                        else
                        {
                            // Unconfirmed deletes only count the children. For example, 3 logs add
                            // "<b>3</b> Integration Mapping Logs will also be deleted.<br/>" to
                            // the message.
                            total_child = integration_mapping_logs.TotalRecords.GetValueOrDefault();
                            if (total_child > 0) message += string.Format("<b>{0}</b> Integration Mapping Logs will also be deleted.<br/>", total_child);
                        }
                    }

                    // Only the unconfirmed path fills the message, so the confirmation prompt
                    // appears only when children exist and the user has not yet confirmed.
                    if (!string.IsNullOrEmpty(message) && ret.WasSuccessful) ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Are_you_sure_, Message = "Are you sure you want to delete this record?<br/><br/>" + message });
                    if (ret.WasSuccessful) tx.Complete();
                    return ret;
                }
            }
        }

        /// <summary>
        /// Sets the XML element type name and namespace used when Full is serialized.
        /// </summary>
        [XmlType("IntegrationEventFull", Namespace = "https://www.schemas.example/schemas/IntegrationEventFull")]
        public class Full : IntegrationEvent, IExtend<IntegrationEvent, Full>
        {
            public Full()
            {
            }

            public Full(object obj)
            {
                // Wraps the single object in an array and follows the same ApplicationCommon.Apply
                // path as the array constructor.
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }

        public class IntegrationEventPickList : PickList
        {
            public override List<PickListItem> GetItems(Object key)
            {
                var search_params = key as ParameterDictionary;
                return null;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(IntegrationEvent);
                }
                // Assigned values are ignored; the operating type is always IntegrationEvent.
                set
                {
                }
            }

            public override Type FinderType
            {
                get
                {
                    // Lookups for this pick list use IntegrationEventView as their finder.
                    return typeof(Views.IntegrationEventView);
                }
            }
        }
    }
}
