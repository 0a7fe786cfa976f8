/*
 * Models a join record that links one chart bundle to one chart, with its own Guid key. Property
 * attributes set the key, required fields, new-record defaults, picklists and foreign-key titles.
 * App extends the generic CRUD logic with searches by either foreign key and constructors seeded
 * with one key. CascadingDelete runs before deletion and returns the result that decides it. Data
 * contexts are built fresh from the connection string on each request.
 */
using System;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    [ChartBundleJoinChart.CascadingDelete]
    public partial class ChartBundleJoinChart : GalsanexPlatformObject<ChartBundleJoinChart, Data.tw_ChartBundleJoinChart>
    {
        /// <summary>
        /// The key is assigned a new ID on creation. It is hidden and disabled, and it hides the
        /// base member.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NEW_ID)]
        [IsRequired]
        [NiceName("Chart Bundle Join Chart")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public new Guid ChartBundleJoinChartID { get; set; }

        /// <summary>
        /// Required chart-bundle link. Its Title appears in Full as ChartBundleTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Galsanex.Platform.Application.ChartBundle.ChartBundlePickList), Mode = PicklistMode.Master)]
        [ForeignKey(typeof(Galsanex.Platform.Application.ChartBundle), "Title", "ChartBundleTitle", "Chart Bundle")]
        [IsRequired]
        [NiceName("Chart Bundle")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ChartBundleID { get; set; }

        /// <summary>
        /// Required chart link, chosen through Chart.ChartPickList. Its Title appears in Full as
        /// ChartTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Galsanex.Platform.Application.Chart.ChartPickList), Mode = PicklistMode.Master)]
        [ForeignKey(typeof(Galsanex.Platform.Application.Chart), "Title", "ChartTitle", "Chart")]
        [IsRequired]
        [NiceName("Chart")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ChartID { get; set; }

        /// <summary>
        /// Defaults to the current time on a new record and cannot be edited.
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
        /// Nullable, so no creator is required.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public new Guid? CreatedBy { get; set; }

        /// <summary>
        /// Takes the current time when the record is new.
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

        public ChartBundleJoinChart() : base() { }
        /// <summary>
        /// Builds the entity around an existing data row through the base constructor.
        /// </summary>
        public ChartBundleJoinChart(Data.tw_ChartBundleJoinChart obj) : base(obj) { }

        /// <summary>
        /// Returns a new PlatformDataContext each time, with CommandTimeout set to 36000 seconds,
        /// or ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// A static property cannot reach the instance method, so it constructs a temporary
        /// instance and casts its context.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            get { return new ChartBundleJoinChart().GetDataContext() as Data.PlatformDataContext; }
        }

        /// <summary>
        /// Every call throws, so callers that need a system class id fail for this type.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type ChartBundleJoinChart does not have its SystemClassId set!");
        }

        public override string SecurableName { get { return "ChartBundleJoinChart"; } }



        /// <summary>
        /// The generic base is parameterized by the entity, its data row, Full, a Guid key and App.
        /// Search and New come from there.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<ChartBundleJoinChart, Data.tw_ChartBundleJoinChart, ChartBundleJoinChart.Full, Guid, ChartBundleJoinChart.App>
        {
            /// <summary>
            /// Filters by ChartID as a System.Guid column and searches. A modifier passed in by the
            /// caller is changed in place.
            /// </summary>
            public static PagedResult<Full> GetByChartID(Guid ChartID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ChartID", "System.Guid", ChartID.ToString()));
                return Search(modifier);
            }

            public static ChartBundleJoinChart NewWithChartID(Guid ChartID)
            {
                // Seeds New with ChartID only.
                return New(new ParameterDictionary().AddTo("ChartID", ChartID));
            }

            /// <summary>
            /// Works like GetByChartID, but filters on ChartBundleID.
            /// </summary>
            public static PagedResult<Full> GetByChartBundleID(Guid ChartBundleID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ChartBundleID", "System.Guid", ChartBundleID.ToString()));
                return Search(modifier);
            }

            public static ChartBundleJoinChart NewWithChartBundleID(Guid ChartBundleID)
            {
                return New(new ParameterDictionary().AddTo("ChartBundleID", ChartBundleID));
            }



        }

        public class SystemFilters
        {


        }

        /// <summary>
        /// The class-level attribute attaches this hook, and its returned result decides whether
        /// the delete goes ahead.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var val = ValidationResultCollection.Success;

                var obj = to_delete as ChartBundleJoinChart;
                // Any object that is not a ChartBundleJoinChart returns success at once.
                if (obj == null) return val;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    // With appended_text empty, no confirmation result is added, and val stays
                    // successful.
                    string appended_text = "";
                    if (!String.IsNullOrEmpty(appended_text) && val.WasSuccessful)
                        val.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.NEEDS_CONFIRM, Message = "Are you sure you want to delete this record?<br/><br/>" + appended_text });

                    // The scope is completed only on success. The using block disposes it after
                    // the return either way.
                    if (val.WasSuccessful) ts.Complete();
                    return val;
                }
            }
        }


    }
}
