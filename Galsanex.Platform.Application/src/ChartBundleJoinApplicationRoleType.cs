/*
 * Models a join record that links one chart bundle to one application role type, keyed by its own
 * Guid. Attributes on the properties describe keys, required fields, defaults, picklists and
 * foreign-key titles. App adds lookups by either foreign key and constructors pre-filled with one
 * of them, on top of the generic CRUD base. CascadingDelete runs before deletion and returns the
 * validation result that governs it. Each data-context request builds a fresh PlatformDataContext
 * from the connection string.
 */
using System;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using System.Transactions;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    [ChartBundleJoinApplicationRoleType.CascadingDelete]
    public partial class ChartBundleJoinApplicationRoleType : GalsanexPlatformObject<ChartBundleJoinApplicationRoleType, Data.tw_ChartBundleJoinApplicationRoleType>
    {
        /// <summary>
        /// The primary key gets a new ID when a record is created. It is hidden and disabled, and
        /// it hides the base member through "new".
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NEW_ID)]
        [IsRequired]
        [NiceName("Chart Bundle Join Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public new Guid ChartBundleJoinApplicationRoleTypeID { get; set; }

        /// <summary>
        /// Required link to a ChartBundle, picked from the chart-bundle picklist. Its Title is
        /// shown through ChartBundleTitle in Full.
        /// </summary>
        [PicklistField(PicklistName=typeof(Galsanex.Platform.Application.ChartBundle.ChartBundlePickList), Mode=PicklistMode.Master)]
        [ForeignKey(typeof(Galsanex.Platform.Application.ChartBundle), "Title", "ChartBundleTitle", "Chart Bundle")]
        [IsRequired]
        [NiceName("Chart Bundle")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ChartBundleID { get; set; }

        /// <summary>
        /// Required link to an ApplicationRoleType. Note that its picklist is
        /// AllApplicationRoleTypesPickList, not a picklist nested inside ApplicationRoleType.
        /// </summary>
        [PicklistField(PicklistName = typeof(Galsanex.Platform.Application.AllApplicationRoleTypesPickList), Mode = PicklistMode.Master)]
        [ForeignKey(typeof(Galsanex.Platform.Application.ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
        [IsRequired]
        [NiceName("Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ApplicationRoleTypeID { get; set; }

        /// <summary>
        /// Set to the current time on a new record and disabled for editing.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NOW)]
        public new DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so a record may have no creator recorded.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public new Guid? CreatedBy { get; set; }

        /// <summary>
        /// Also defaults to the current time when the record is new.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NOW)]
        public new DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public new Guid? ModifiedBy { get; set; }

        public ChartBundleJoinApplicationRoleType() : base() { }
        /// <summary>
        /// Wraps an existing data row by handing it to the base constructor.
        /// </summary>
        public ChartBundleJoinApplicationRoleType(Data.tw_ChartBundleJoinApplicationRoleType obj) : base(obj) { }

        /// <summary>
        /// Every call returns a new context. CommandTimeout is in seconds, so 36000 allows commands
        /// to run up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// A static member cannot call the instance method directly, so this builds a throwaway
        /// instance to reach GetDataContext, then casts the result.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            get { return new ChartBundleJoinApplicationRoleType().GetDataContext() as Data.PlatformDataContext; }
        }

        /// <summary>
        /// Throws for every caller, so any code path that needs a system class id fails for this
        /// type.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type ChartBundleJoinApplicationRoleType does not have its SystemClassId set!");
        }

        public override string SecurableName { get { return "ChartBundleJoinApplicationRoleType"; } }


        /// <summary>
        /// CRUD logic parameterized by the entity, its data row, its Full view, a Guid key and App
        /// itself. Search and New come from this base.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<ChartBundleJoinApplicationRoleType, Data.tw_ChartBundleJoinApplicationRoleType, ChartBundleJoinApplicationRoleType.Full, Guid, ChartBundleJoinApplicationRoleType.App>
        {
            /// <summary>
            /// Adds a Guid column filter to the modifier and searches. When a caller passes a
            /// modifier, that same object is changed, so reusing it keeps the filter.
            /// </summary>
            public static PagedResult<Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));
                return Search(modifier);
            }

            public static ChartBundleJoinApplicationRoleType NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
            {
                // Seeds New with ApplicationRoleTypeID through a one-entry ParameterDictionary.
                var obj = New(new ParameterDictionary().AddTo("ApplicationRoleTypeID", ApplicationRoleTypeID));
                return obj;
            }

            /// <summary>
            /// Works like GetByApplicationRoleTypeID, but filters on ChartBundleID.
            /// </summary>
            public static PagedResult<Full> GetByChartBundleID(Guid ChartBundleID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ChartBundleID", "System.Guid", ChartBundleID.ToString()));
                return Search(modifier);
            }

            public static ChartBundleJoinApplicationRoleType NewWithChartBundleID(Guid ChartBundleID)
            {
                // Seeds New with ChartBundleID only, leaving the other key for the caller to set.
                var obj = New(new ParameterDictionary().AddTo("ChartBundleID", ChartBundleID));
                return obj;
            }



        }

        public class SystemFilters
        {


        }

        /// <summary>
        /// The class-level attribute attaches this hook, and its result decides whether deletion
        /// may continue.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var val = ValidationResultCollection.Success;

                var obj = to_delete as ChartBundleJoinApplicationRoleType;
                // An object of any other type gets plain success with no checks.
                if (obj == null) return val;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    // While appended_text stays empty, the confirmation result is not added, so
                    // val stays successful.
                    string appended_text = "";
                    if (!String.IsNullOrEmpty(appended_text) && val.WasSuccessful)
                        val.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.NEEDS_CONFIRM, Message = "Are you sure you want to delete this record?<br/><br/>" + appended_text });

                    // The scope is completed only when validation succeeded. Returning inside the
                    // using block disposes the scope either way.
                    if (val.WasSuccessful) ts.Complete();
                    return val;
                }
            }
        }


    }
}
