/*
 * Defines an integration mapping log record that ties an integration mapping to an integration
 * event with an action, status and note, plus created and modified audit fields, all described by
 * attributes that the shared base classes read. The nested App class builds queries: its Get
 * helpers add a column filter and hand off to Search, while search_full joins each log to its
 * event to fill the Full view type. Data contexts come from GetDataContext, reached statically
 * through NewDataContext. CascadingDelete runs before a delete inside a read-committed
 * transaction, and the pick list links the type to its admin finder view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using JalmeVo.Common;
using Galsanex.Common.Admin.Views;
using System.Web;
using System.Xml.Serialization;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The nested CascadingDelete class below is attached here, so its OnBeforeDelete is what
    /// delete handling finds for this type.
    /// </summary>
    [IntegrationMappingLog.CascadingDelete()]
    public class IntegrationMappingLog : GalsanexPlatformObject<IntegrationMappingLog, Data.tw_IntegrationMappingLog>
    {
        /// <summary>
        /// NewValue ID marks the key as generated on creation; it is hidden and disabled so forms
        /// never let a user edit it.
        /// </summary>
        [PrimaryKey()]
        [NewValue(NewValue.SpecialValue.ID)]
        [IsRequired()]
        [NiceName("Integration Mapping Log")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public Guid IntegrationMappingLogID { get; set; }

        
        
        
        /// <summary>
        /// Both foreign keys are required Guids chosen through picker-mode pick lists; the
        /// ForeignKey attribute names the target type and the display fields used for it.
        /// </summary>
        [PicklistField(PicklistName = typeof(IntegrationMapping.IntegrationMappingPickList), Mode = PicklistMode.Picker)]
        [ForeignKey(typeof(IntegrationMapping), "IntegrationCode", "IntegrationMappingTitle", "Integration Mapping")]
        [IsRequired()]
        [NiceName("Integration Mapping")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid IntegrationMappingID { get; set; }
        
        
        /// <summary>
        /// The title field named here, IntegrationEventTitle, is what search_full fills from the
        /// event's Action column.
        /// </summary>
        [PicklistField(PicklistName = typeof(IntegrationEvent.IntegrationEventPickList), Mode = PicklistMode.Picker)]
        [ForeignKey(typeof(IntegrationEvent), "Action", "IntegrationEventTitle", "Integration Event")]
        [IsRequired()]
        [NiceName("Integration Event")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid IntegrationEventID { get; set; }
        
        
        /// <summary>
        /// Required yet defaulting to an empty string, so a new record starts with a value that is
        /// present but blank; capped at 50 characters, as is Status.
        /// </summary>
        [IsRequired()]
        [NiceName("Action")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
        [StringLength(50)]
        [NewValue("")]
        public string Action { get; set; }
        
        
        [IsRequired()]
        [NiceName("Status")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
        [StringLength(50)]
        [NewValue("")]
        public string Status { get; set; }
        
        
        /// <summary>
        /// Not marked required or sortable, and edited as a text area with no length cap declared
        /// here.
        /// </summary>
        [NiceName("Note")]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
        [IsTextArea()]
        [NewValue("")]
        public string Note { get; set; }

        

        #region GALSANEX SYSTEM FIELDS
        
        /// <summary>
        /// Created and Modified both default to the current time on a new record and are disabled
        /// for editing; the By fields are nullable Guids with no default.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }
        
        
        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? CreatedBy { get; set; }
        
        
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }
        
        
        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Guid? ModifiedBy { get; set; }

        #endregion


        #region BUSINESS OBJECT

        /// <summary>
        /// The parameterless form is what NewDataContext uses to reach the instance method
        /// GetDataContext.
        /// </summary>
        public IntegrationMappingLog()
            : base() {
				}

        /// <summary>
        /// Wraps an existing data row, handing it to the base class.
        /// </summary>
        public IntegrationMappingLog(Data.tw_IntegrationMappingLog obj)
            : base(obj) {
				}

        /// <summary>
        /// CommandTimeout is in seconds, so 36000 lets a command run up to ten hours before it
        /// times out.
        /// </summary>
        public override DataContext GetDataContext() {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        #endregion


        #region OBJECT APPLICATION LOGIC

        /// <summary>
        /// Each read builds a new context from a throwaway instance; the caller owns it and must
        /// dispose it, as SearchFull does with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext {
            get {
                return new IntegrationMappingLog().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Any call throws, so code paths that need a system class id cannot be used with this
        /// type.
        /// </summary>
        public override int GetSystemClassId() {
            throw new Exception("The type IntegrationMappingLog does not have its SystemClassId set!");
        }

        public override string SecurableName {
            get {
                return "IntegrationMappingLog";
            }
        }
        
        /// <summary>
        /// Generic CRUD logic keyed by Guid, whose search results are typed as Full.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<IntegrationMappingLog, Data.tw_IntegrationMappingLog, Full, Guid, App> {
            
            /// <summary>
            /// The modifier passed in is the same object that gets the IntegrationEventID filter
            /// and goes to Search; with none, a fresh one is made. The Guid is sent as its string
            /// form with a System.Guid type name.
            /// </summary>
            public static PagedResult<Full> GetByIntegrationEventID(Guid IntegrationEventID, QueryModifier modifier = null) {
					modifier = modifier ?? new QueryModifier();
					modifier.AddColumnFilter(new ColumnFilter("IntegrationEventID", "System.Guid", IntegrationEventID.ToString()));
					return IntegrationMappingLog.App.Search(modifier);
				}
			/// <summary>
			/// Starts a new record with IntegrationEventID preset through the parameter dictionary
			/// given to New.
			/// </summary>
			public static IntegrationMappingLog NewWithIntegrationEventID(Guid IntegrationEventID) {
					return IntegrationMappingLog.App.New(new ParameterDictionary().AddTo("IntegrationEventID", IntegrationEventID));
				}
			
			/// <summary>
			/// Same pattern as the event lookup, filtering on IntegrationMappingID instead.
			/// </summary>
			public static PagedResult<Full> GetByIntegrationMappingID(Guid IntegrationMappingID, QueryModifier modifier = null) {
					modifier = modifier ?? new QueryModifier();
					modifier.AddColumnFilter(new ColumnFilter("IntegrationMappingID", "System.Guid", IntegrationMappingID.ToString()));
					return IntegrationMappingLog.App.Search(modifier);
				}
			public static IntegrationMappingLog NewWithIntegrationMappingID(Guid IntegrationMappingID) {
					return IntegrationMappingLog.App.New(new ParameterDictionary().AddTo("IntegrationMappingID", IntegrationMappingID));
				}

            /// <summary>
            /// The query is built and applied inside the using block, while ctx is still open.
            /// </summary>
            public static PagedResult<Full> SearchFull(QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = IntegrationMappingLog.NewDataContext)
                    return search_full(ctx, modifier).Apply(ctx, modifier);
            }

            /// <summary>
            /// Returns an unexecuted query, so callers can compose more on it before it runs
            /// against ctx.
            /// </summary>
            public static IQueryable<Full> search_full(PlatformDataContext ctx, QueryModifier modifier = null)
            {
                // The inner join drops any log whose IntegrationEventID has no matching event row.
                // IntegrationEventTitle takes the event's Action, OccurredAt the event's time, and
                // IntegrationMappingTitle is always an empty string since the mapping table is not
                // joined.
                return search_query(ctx, modifier)
                    .Join(ctx.tw_IntegrationEvents, l => l.IntegrationEventID, e => e.IntegrationEventID, (l, e) => new { l, e })
                    .Select(res => new {
                        res.l, res.e
                    })
                    .Select(res => new Full {
                        Action = res.l.Action,
                        Created = res.l.Created,
                        CreatedBy = res.l.CreatedBy,
                        IntegrationEventID = res.l.IntegrationEventID,
                        IntegrationEventTitle = res.e.Action,
                        IntegrationMappingID = res.l.IntegrationMappingID,
                        IntegrationMappingLogID = res.l.IntegrationMappingLogID,
                        IntegrationMappingTitle = "",
                        Modified = res.l.Modified,
                        ModifiedBy = res.l.ModifiedBy,
                        Note = res.l.Note,
                        OccurredAt = res.e.OccurredAt,
                        Status = res.l.Status,
                    });
            }
		}
        #endregion
        
        
        #region BUSINESS OR FUNCTIONAL FILTERS

        /// <summary>
        /// Holds no filters for this type.
        /// </summary>
        public class SystemFilters {}

        #endregion


        #region CASCADING DELETE BUSINESS LOGIC

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete {

            /// <summary>
            /// Returns success untouched when the object is not an IntegrationMappingLog, so other
            /// types pass through.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx) {

                ValidationResultCollection rc = ValidationResultCollection.Success;
				//Convert Base Record Type to the Type of this Implementing Class
				IntegrationMappingLog obj = to_delete as IntegrationMappingLog;
				if(obj == null) { return rc; }
                
                // The transaction is completed only while rc is still successful; otherwise
                // disposing it at the end of the using rolls back any work done in it.
                using(TransactionScope t = TransactionHelper.NewReadCommitted()) {

					string confirmation_children = "";
					// The confirmation warning is added only when confirmation_children holds text
					// and no earlier result failed.
					if(!string.IsNullOrEmpty(confirmation_children) && rc.WasSuccessful) {
						rc.AddResult(new ValidationResult() {
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
							Message = "Are you sure you want to delete this record?<br/><br/>" + confirmation_children
						});
					}
                    
                    if(rc.WasSuccessful) t.Complete();
                    return rc;
                }
            }
        }

        #endregion


        #region EXTENSION HELPERS

        #region IntegrationMappingLog FULL
        /// <summary>
        /// Extends the record with display fields from related rows so search results can show
        /// titles rather than bare Guids.
        /// </summary>
        [XmlType("IntegrationMappingLogFull", Namespace = "https://www.vendor.example/schemas/IntegrationMappingLogFull")]
        public class Full : IntegrationMappingLog, IExtend<IntegrationMappingLog, Full> {
			public Full() : base() { }
			/// <summary>
			/// Both constructors build an empty record, then hand the argument to
			/// ApplicationCommon.Apply.
			/// </summary>
			public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }
			
			[DataField()]
			[NiceName("Integration Event")]
			public string IntegrationEventTitle { get; set; }
			
			[DataField()]
			[NiceName("Integration Mapping")]
			public string IntegrationMappingTitle { get; set; }
			
			/// <summary>
			/// Unlike the two title fields, this one carries no DataField or NiceName attribute.
			/// </summary>
			public DateTime OccurredAt { get; set; }
			}
        #endregion
        #endregion


        #region ADMIN VIEW HELPERS

        #region Pick List - IntegrationMappingLog
        /// <summary>
        /// Links the type to its admin finder view; OperatingOnType ignores any assigned value.
        /// </summary>
        public class IntegrationMappingLogPickList : PickList {
            public override List<PickListItem> GetItems(object key) {
                    ParameterDictionary dict = key as ParameterDictionary;

                    return null;
                }

			public override Type OperatingOnType {
				get { return typeof(IntegrationMappingLog); }
				set {}
			}

			public override Type FinderType {
				get { return typeof(Platform.Application.Views.IntegrationMappingLogView); }
			}
        }
        #endregion

        #endregion
    }
}
