/*
 * Maps a titled group that belongs to an extended care session onto its table row, with attributes
 * on each property driving labels, sorting, defaults and editability. The nested App class adds
 * three helpers: finding groups not yet linked to an occurrence, listing groups by session, and
 * creating a group with its session preset. CascadingDelete runs before a delete inside a
 * read-committed transaction. When confirmed, it removes the group's occurrence links; otherwise
 * it builds a warning with their count. It blocks the delete when participants or signups still
 * point at the group. Full carries the session title, and the picklist turns groups into "group
 * (session)" dropdown items.
 */
using System;
using System.Data.Linq.Mapping;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Transactions;


namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A ExtendedCareSessionGroup
    /// </summary>
    [ExtendedCareSessionGroup.CascadingDelete]
    public class ExtendedCareSessionGroup: GalsanexPlatformObject<ExtendedCareSessionGroup, tw_ExtendedCareSessionGroup>
    {
        /// <summary>
        /// The key is hidden and disabled in forms, and new records take the Guid special value as
        /// their default.
        /// </summary>
        [PrimaryKey]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Guid)] // special value
        [NiceName("Extended Care Session Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ExtendedCareSessionGroupID { get; set; }
                
        /// <summary>
        /// References ExtendedCareSession and is displayed through that session's Title, exposed as
        /// ExtendedCareSessionTitle on Full; editing picks the session from a dropdown.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionPickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(ExtendedCareSession), "Title", "ExtendedCareSessionTitle", "Extended Care Session")]
        [IsRequired]
        [NiceName("Extended Care Session")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ExtendedCareSessionID { get; set; }
        
        /// <summary>
        /// Required and limited to 100 characters; new records start with an empty string, so a
        /// title must still be entered before the required check passes.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")] // special value
        public string Title { get; set; }

        /// <summary>
        /// Stored as a plain integer; the label tells users that 0 means unlimited, but this class
        /// does not interpret the value.
        /// </summary>
        [IsRequired]
        [NiceName("Default Capacity (Enter '0' for Unlimited)")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int DefaultCapacity { get; set; }

        /// <summary>
        /// New groups start active; the display attribute renders the flag as an HTML span for each
        /// state.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)] // special value
        public bool Active { get; set; }

        /// <summary>
        /// Not editable by users; new records take the CreateDate special value.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CreateDate)] // special value
        public DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so a record may carry no creator.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Starts with the same CreateDate special value as Created, so a new record shows matching
        /// created and modified times.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CreateDate)] // special value
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }


        public ExtendedCareSessionGroup() { }


        /// <summary>
        /// Wraps an existing table row through the base class constructor.
        /// </summary>
        public ExtendedCareSessionGroup(tw_ExtendedCareSessionGroup obj) : base(obj) { }
        
        public override DataContext GetDataContext()
        {
            // Each call creates a fresh context. CommandTimeout is in seconds, so 36000 allows a
            // command to run for up to 10 hours.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }


        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext; every access returns a new
        /// context that the caller must dispose, as GetNotInOccurrence does with its using block.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new ExtendedCareSessionGroup().GetDataContext() as PlatformDataContext; } }

		public override int GetSystemClassId()
        {
			// Always throws, so any code that asks this type for its system class id fails at run
			// time.
			throw new Exception("The type ExtendedCareSessionGroup does not have its SystemClassId set!"); 
		}

        public override string SecurableName { get { return "ExtendedCareSessionGroup"; } }


        public class App : GalsanexCrudApplicationLogic<ExtendedCareSessionGroup, tw_ExtendedCareSessionGroup, ExtendedCareSessionGroup.Full, Guid, App>
        {
            /// <summary>
            /// Starts from the standard search query, then keeps only groups whose ID is absent
            /// from the join rows for this occurrence. For example, if groups A, B and C exist and
            /// the occurrence links A and B, only C is returned. Apply then adds the modifier's
            /// paging and sorting.
            /// </summary>
            public static PagedResult<ExtendedCareSessionGroup.Full> GetNotInOccurrence(Guid OccurrenceID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var table = ExtendedCareSessionGroupJoinOccurrence.App.table(ctx);

                    var query = search_query(ctx, modifier)
                        .Where(a => !(from b in table
                                      where b.OccurrenceID == OccurrenceID
                                      select b.ExtendedCareSessionGroupID).Contains(a.ExtendedCareSessionGroupID))
                        .Apply(ctx, modifier);
                    return query;
                }
            }

            public static PagedResult<ExtendedCareSessionGroup.Full> GetByExtendedCareSessionID(Guid ExtendedCareSessionID, QueryModifier modifier = null)
            {
                // A caller-supplied modifier is changed in place, so reusing it afterwards keeps
                // this session filter.
                modifier = modifier ?? new QueryModifier();
                // The filter is passed as the Guid type name plus the ID's string form, matching
                // the ColumnFilter constructor's string arguments.
                modifier.AddColumnFilter(new ColumnFilter("ExtendedCareSessionID", typeof(Guid).ToString(), ExtendedCareSessionID.ToString()));
                return Search(modifier);
            }

            public static ExtendedCareSessionGroup NewWithExtendedCareSessionID(Guid ExtendedCareSessionID)
            {
                // Presets the session ID through the parameter dictionary, so the new group
                // already points at its parent session.
                var obj = New(new ParameterDictionary().AddTo("ExtendedCareSessionID", ExtendedCareSessionID));
                return obj;
            }
        }


		
        #region System Filters
		public class SystemFilters
        {
        }

        #endregion


        public class CascadingDelete: Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects of any other type pass straight through with a successful result.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var vrc = ValidationResultCollection.Success;

                if (!(to_delete is ExtendedCareSessionGroup model)) return vrc;

                // If the scope is left without Complete, disposal rolls back everything done
                // inside it, including link rows deleted in the confirmed branch.
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                    {

						string warningInfo = "";
						int totalRelatedRecords = 0;

						PagedResult<ExtendedCareSessionGroupJoinOccurrence.Full> ExtendedCareSessionGroupJoinOccurrenceResult = Galsanex.Platform.Application.ExtendedCareSessionGroupJoinOccurrence.App.GetByExtendedCareSessionGroupID(model.ExtendedCareSessionGroupID, null);
                        if (ExtendedCareSessionGroupJoinOccurrenceResult != null && ExtendedCareSessionGroupJoinOccurrenceResult.TotalRecords > 0)
                        {
                            // On confirmation, each occurrence link is deleted in turn. The first
                            // failure returns at once without completing the scope, so earlier
                            // deletions are rolled back.
                            if (Confirmed)
                            {
                                foreach (ExtendedCareSessionGroupJoinOccurrence.Full record in ExtendedCareSessionGroupJoinOccurrenceResult)
                                {
                                    vrc += Galsanex.Platform.Application.ExtendedCareSessionGroupJoinOccurrence.App.Delete(record.ExtendedCareSessionGroupJoinOccurrenceID, Confirmed: true);
                                    if (!vrc.WasSuccessful) return vrc; //no reason to continue if the parenting delete was a failure
                                }
                            }
                            else
                            {
                                // Without confirmation, nothing is deleted and only a count is
                                // recorded. For example, 3 links produce "<b>3</b> Extended Care
                                // Session Group Join Occurrences will also be deleted."
                                totalRelatedRecords = ExtendedCareSessionGroupJoinOccurrenceResult.TotalRecords.GetValueOrDefault();
                                if (totalRelatedRecords > 0) warningInfo += string.Format("<b>{0}</b> Extended Care Session Group Join Occurrences will also be deleted.<br/>", totalRelatedRecords);
                            }
                        }
                        
                        PagedResult<ExtendedCareParticipantJoinExtendedCareSession.Full> ExtendedCareParticipantJoinExtendedCareSessionResult = Galsanex.Platform.Application.ExtendedCareParticipantJoinExtendedCareSession.App.GetByPreferredExtendedCareSessionGroupID(model.ExtendedCareSessionGroupID, null);
                        // Participants that name this group as their preferred group block the
                        // delete whether or not it was confirmed. In the confirmed path, any link
                        // deletions already made are then rolled back.
                        if (ExtendedCareParticipantJoinExtendedCareSessionResult != null && ExtendedCareParticipantJoinExtendedCareSessionResult.TotalRecords > 0)vrc += ValidationResult.Exception($"Cannot delete because <b>{ExtendedCareParticipantJoinExtendedCareSessionResult.TotalRecords}</b> Participants are tied to this group.");
                        
                        PagedResult<Galsanex.Platform.Application.ExtendedCareSignup.Full> ExtendedCareSignupResult = Galsanex.Platform.Application.ExtendedCareSignup.App.GetByExtendedCareSessionGroupID(model.ExtendedCareSessionGroupID, null);
                        // Signups tied to the group block the delete in the same way.
                        if (ExtendedCareSignupResult != null && ExtendedCareSignupResult.TotalRecords > 0)vrc += ValidationResult.Exception($"Cannot delete because <b>{ExtendedCareSignupResult.TotalRecords}</b> Signups are tied to this group.");

						// The Force-level prompt is added only when the unconfirmed branch
						// produced warning text and no blocking error was found, so the user is
						// asked to confirm before anything is removed.
						if (!string.IsNullOrEmpty(warningInfo) && vrc.WasSuccessful) vrc.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Force, Message = "Are you sure you want to delete this record?<br/><br/>" + warningInfo });

						if (vrc.WasSuccessful) scope.Complete();

                        return vrc;
                    }

            }

        }


        /// <summary>
        /// A(n) ExtendedCareSessionGroup which has been extended with 
        /// all of the referenced classes' fields.
        /// </summary>
        /// <seealso cref="ExtendedCareSessionGroup"/>
        [System.Xml.Serialization.XmlTypeAttribute("ExtendedCareSessionGroupFull", Namespace = "https://www.jalmevo.com/schemas/ExtendedCareSessionGroupFull")]
        public class Full : ExtendedCareSessionGroup, IExtend<ExtendedCareSessionGroup, Full>
        {
			/// <summary>
			/// Parameterless constructor used when the object is filled after creation.
			/// </summary>
			public Full() : base() { }

            public Full(Object obj)
            {
                // Copies matching values from the supplied object onto this instance.
                ApplicationCommon.Apply(this, obj);
            }

            public Full(Object[] args)
            {
                // Same as above, but the values come from an argument array.
                ApplicationCommon.Apply(this, args);
            }


            /// <summary>
            /// Holds the title of the referenced session, filled by the joined query rather than
            /// stored on the group row.
            /// </summary>
            [DataField]
            [NiceName("Extended Care Session")]
            public string ExtendedCareSessionTitle { get; set; }
       }

        #region Picklists

        public class ExtendedCareSessionGroupPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                // A missing key or one of another type becomes an empty dictionary, which falls
                // through to listing every group.
                ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();
                List<PickListItem> items = new List<PickListItem>();

                Guid? ExtendedCareSessionID = pd.GetValueOr<Guid?>("ExtendedCareSessionID", null);

                // With a session ID, only that session's groups are listed; without one, all
                // groups are returned by an unfiltered Search.
                if (ExtendedCareSessionID.HasValue)
                {
                    var results = ExtendedCareSessionGroup.App.GetByExtendedCareSessionID(ExtendedCareSessionID.Value, null);

                    foreach (ExtendedCareSessionGroup.Full record in results)
                    {
                        // Fetches the parent session once per group to build the label, so N
                        // groups cause N extra lookups.
                        var Session = ExtendedCareSession.App.Get(record.ExtendedCareSessionID);

                        // The label joins the group and session titles, e.g. "Morning (Fall
                        // Term)"; the item value is the group ID as a string.
                        items.Add(new PickListItem(record.Title + " (" + Session.Title + ")", record.ExtendedCareSessionGroupID.ToString()));
                    }
                }
                else
                {
                    var results = Galsanex.Platform.Application.ExtendedCareSessionGroup.App.Search();
                    foreach (ExtendedCareSessionGroup.Full record in results)
                    {
                        var Session = ExtendedCareSession.App.Get(record.ExtendedCareSessionID);

                        items.Add(new PickListItem(record.Title + " (" + Session.Title + ")", record.ExtendedCareSessionGroupID.ToString()));
                    }
                }

                return items;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(ExtendedCareSessionGroup);
                }
                // Assignments are ignored; the getter always reports ExtendedCareSessionGroup.
                set { }
            }

            public override Type FinderType
            {
                get
                {
                    // Names the view used when searching for a group instead of choosing from the
                    // dropdown.
                    return typeof(Galsanex.Platform.Application.Views.ExtendedCareSessionGroupView);
                }
            }

        }
        #endregion

    }
}
