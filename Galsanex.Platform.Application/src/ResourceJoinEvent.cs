/*
 * Defines a data-mapped record that links one resource to one event, with audit fields filled when
 * a record is created, plus the static logic around it. App searches for and creates these links
 * from either side. It also builds a detailed view listing the event's upcoming occurrences,
 * marking those that already hold the resource. It can attach the resource to every upcoming
 * occurrence, collecting per-occurrence failures as text. The nested classes supply delete checks,
 * a transport shape carrying the joined titles, and a pick list of link IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Xml.Serialization;

using System.Linq.Expressions;
using Galsanex.Common.Lib.Linq;
using System.Transactions;
using System.Data.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Attaches the nested CascadingDelete class below as this type's delete rules.
    /// </summary>
    [ResourceJoinEvent.CascadingDelete]
    public class ResourceJoinEvent : GalsanexPlatformObject<ResourceJoinEvent, tw_ResourceJoinEvent>
    {


        /// <summary>
        /// Gets a new Guid when a record is created and is hidden and read-only in forms.
        /// </summary>
        [NewValue(NewValue.AUTO_GUID)]
        [IsRequired]
        [NiceName("Resource Join Event")]
        [Sortable]
        [PrimaryKey]
		[DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ResourceJoinEventID { get; set; }

		/// <summary>
		/// Chosen from ResourcesNotInEventPickList with a postback on change; the ForeignKey names
		/// ResourceTitle, the property Full exposes.
		/// </summary>
		[PicklistField(PicklistName = typeof(ResourcesNotInEventPickList), Mode = PicklistMode.PostBack, FinderType = typeof(Galsanex.Platform.Application.Views.ResourceView))]
        [ForeignKey(typeof(Resource), "Title", "ResourceTitle", "Resource")]
        [IsRequired]
        [NiceName("Resource")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ResourceID { get; set; }

        /// <summary>
        /// Same pattern as ResourceID, using the event pick list and naming EventTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Event.EventPickList), Mode = PicklistMode.PostBack)]
		[ForeignKey(typeof(Event), "Title", "EventTitle", "Event")]
        [IsRequired]
        [NiceName("Event")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid EventID { get; set; }

        /// <summary>
        /// Created and Modified both default to the current time on a new record; the audit fields
        /// are read-only in forms.
        /// </summary>
        [NewValue(NewValue.CURRENT_TIME)]
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [NewValue(NewValue.CURRENT_TIME)]
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
        

        public ResourceJoinEvent() : base()
        {

        }

        public ResourceJoinEvent(tw_ResourceJoinEvent obj) : base(obj)
        {
            
        }

        /// <summary>
        /// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach the instance method GetDataContext; each read
        /// returns a new context.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new ResourceJoinEvent().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Every call throws, so nothing may rely on a system class id for this type.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type ResourceJoinEvent does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "ResourceJoinEvent";
            }
        }


        // - binding
        public class App :
            GalsanexCrudApplicationLogic<ResourceJoinEvent, tw_ResourceJoinEvent, ResourceJoinEvent.Full, Guid, ResourceJoinEvent.App>
        {
            /// <summary>
            /// Adds a ResourceID column filter to the caller's modifier, changing it in place, or
            /// to a new modifier when none is given, and then searches.
            /// </summary>
            public static PagedResult<ResourceJoinEvent.Full> GetByResourceID(Guid ResourceID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ResourceID", "System.Guid", ResourceID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Seeds New with ResourceID so the record starts linked to that resource.
            /// </summary>
            public static ResourceJoinEvent NewWithResourceID(Guid ResourceID)
            {
                var obj = New(new ParameterDictionary().AddTo("ResourceID", ResourceID));

                return obj;
            }

            /// <summary>
            /// Mirror of GetByResourceID for the event side; the caller's modifier is changed in
            /// place in the same way.
            /// </summary>
            public static PagedResult<ResourceJoinEvent.Full> GetByEventID(Guid EventID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("EventID", "System.Guid", EventID.ToString()));
                return Search(modifier);
            }

            public static ResourceJoinEvent NewWithEventID(Guid EventID)
            {
                return New(new ParameterDictionary().AddTo("EventID", EventID));
            }


            /// <summary>
            /// Loads the joined record, then fills IncludeOccurrences with the event's occurrences
            /// that start after the current UTC time, earliest first. Each is retitled and flagged
            /// Include when a ResourceJoinOccurrence already links it to this resource. A null
            /// record is returned as is. An event with no occurrence page gives an empty
            /// IncludeOccurrences list.
            /// </summary>
            public static ResourceJoinEvent.Full GetFull(Guid ResourceJoinEventID)
            {
                var full = GalsanexCrudApplicationLogic<ResourceJoinEvent, tw_ResourceJoinEvent, ResourceJoinEvent.Full, Guid, ResourceJoinEvent.App>.GetFull(ResourceJoinEventID);

                if (full != null)
                {
                    full.IncludeOccurrences = new List<Occurrence.Full>();

                    var ocps = Occurrence.App.GetByParentID(full.EventID, null).PagedData;

                    if (ocps != null)
                    {
                        var now = DateTime.UtcNow;
                        // Only occurrences that have not begun are kept; for example, one that
                        // began a minute ago is dropped even if it is still running.
                        ocps = ocps.Where(x => x.BeginDateTime > now).OrderBy(x => x.BeginDateTime).ToList();

                        // Occurrence IDs already linked to this resource; a null page counts as no
                        // links.
                        var includes = (ResourceJoinOccurrence.App.GetByResourceID(full.ResourceID, null).PagedData ?? new List<ResourceJoinOccurrence.Full>()).Select(x => x.OccurrenceID).ToList();


                        foreach (var ocp in ocps)
                        {
                            // The title becomes the span text followed by the weekday name in
                            // parentheses, with the weekday taken from the start time converted to
                            // the client time zone. This overwrites the occurrence's own Title in
                            // the returned object.
                            ocp.Title =
                                string.Format(
                                    "{0} ({1:dddd})",
                                    DateTimeHelper.MakeOccurrenceSpanDisplayNormalizeTo(ocp.BeginDateTime, ocp.EndDateTime),
                                    Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(ocp.BeginDateTime)
                                );

                            ocp.Include = includes.Contains(ocp.OccurrenceID);

                            full.IncludeOccurrences.Add(ocp);
                        }
                    }
                }

                return full;
            }



            /// <summary>
            /// Links the resource to each not-yet-started occurrence of the event, calling
            /// Reconcile once per occurrence in start order. A failing occurrence does not stop the
            /// loop; its exception message is collected into Message. Callers must therefore read
            /// Message as well as the success state.
            /// </summary>
            public static ValidationResultCollection AddResourceToAllFutureOccurrences(Guid EventID, Guid ResourceID)
            {
                var result = ValidationResultCollection.Success;

                var ocps = Occurrence.App.GetByParentID(EventID, null).PagedData;

                if (ocps != null)
                {                    
                    var now = DateTime.UtcNow;
                    ocps = ocps.Where(x => x.BeginDateTime > now).OrderBy(x => x.BeginDateTime).ToList();


                    var sb = new StringBuilder();

                    foreach (var ocp in ocps)
                    {
                        try
                        {
                            ResourceJoinOccurrence.App.Reconcile(ResourceID, ocp.OccurrenceID, false);
                        }
                        catch (Exception ex)
                        {
                            // Messages are joined with HTML line breaks, so Message is built for
                            // HTML display.
                            sb.AppendFormat("{0}<br/>", ex.Message);
                        }
                    }

                    var message = sb.ToString();

                    if (!string.IsNullOrEmpty(message))
                    {
                        result.Message = "Some resources could not be added due to conflicts:<br/>" + message;
                    }
                }


                return result;
            }
        }

        // - filters
        public class SystemFilters
        {

        }

        // - delete rules
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Input that is not a ResourceJoinEvent returns success without opening a transaction.
            /// Otherwise the check runs inside a read-committed transaction, which is completed
            /// only while the result is still successful.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var result = ValidationResultCollection.Success;
                var obj = to_delete as ResourceJoinEvent;

                if (obj == null)
                {
                    return result;
                }

                using (var t = TransactionHelper.NewReadCommitted())
                {
                    string extra_message = "";

                    if (!string.IsNullOrEmpty(extra_message) && result.WasSuccessful)
                    {
                        result.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + extra_message
                        });
                    }
                    

                    if (result.WasSuccessful) 
                                    t.Complete();

                    return result;
                }
        }
        }

        // - transport
        [System.Xml.Serialization.XmlType("ResourceJoinEventFull", Namespace = "https://www.schemas.example/schemas/ResourceJoinEventFull")]
        public class Full : ResourceJoinEvent, IExtend<ResourceJoinEvent, ResourceJoinEvent.Full>
        {
            public Full() : base() { }

            /// <summary>
            /// Both constructors copy values from the argument through ApplicationCommon.Apply
            /// after base construction.
            /// </summary>
            public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Name matches the target given in the ForeignKey attribute on ResourceID, as
            /// EventTitle does for EventID.
            /// </summary>
            [DataField]
            [NiceName("Resource")]
            public string ResourceTitle { get; set; }

            [DataField]
            [NiceName("Event")]
            public string EventTitle { get; set; }

            /// <summary>
            /// Has no DataField attribute and is filled by App.GetFull.
            /// </summary>
            public List<Occurrence.Full> IncludeOccurrences { get; set; }
        }


        // - pickists
        public class ResourceJoinEventPickList : PickList
        {
            /// <summary>
            /// Reads an optional ResourceJoinEventID search term from the key when the key is a
            /// ParameterDictionary; any other key means no search term. With no matches it returns
            /// one "None to display" item whose value is null. Otherwise each item uses the ID
            /// string as both its text and its value.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                // The default sort on ResourceJoinEventID is set before any search term is added.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "ResourceJoinEventID");

                PagedResult<ResourceJoinEvent.Full> search_results = null;
                bool okay = true;

                var pd = key as ParameterDictionary ?? new ParameterDictionary();

                if (pd != null && pd.ContainsKey("ResourceJoinEventID"))
                {
                    var search_text = pd["ResourceJoinEventID"];
                    if (search_text != null) modifier.AddSearch("ResourceJoinEventID", search_text.ToString());
                }

                if (okay) search_results = App.Search(modifier);

                if (search_results == null || search_results.TotalRecords == 0)
                {
                    return new List<PickListItem> { new PickListItem("None to display", null) };
                }
                else
                {
                    foreach (var rec in search_results)
                        items.Add(new PickListItem(Convert.ToString(rec.ResourceJoinEventID), Convert.ToString(rec.ResourceJoinEventID)));

                    return items;
                }
            }

            /// <summary>
            /// The setter discards assigned values, so this always reports ResourceJoinEvent.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(ResourceJoinEvent); 
                }
                set{}
            }

            public override Type FinderType
            {
                get
                {
                    return typeof(Views.ResourceJoinEventView);
                }
            }


        }

    }
}
