/*
 * Represents a data column attached to a chart through ChartID, with an optional override title,
 * an order value and created/modified audit fields, backed by the tw_ChartDataColumn data type.
 * The nested Full type adds the parent chart's title for display. App is the entry point for
 * searching the columns of one chart, creating a column already linked to a chart, and evaluating
 * a data column over a date range through ChartDataColumnHelper. ChartDataColumnPickList searches
 * these records and turns them into display and value pairs, and deletes pass through
 * CascadingDelete.
 */
namespace Galsanex.Platform.Application
{
	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Lib.Linq;
	using System;
	using System.Collections.Generic;
	using System.Data.Linq;
	using System.Transactions;
	using System.Web.UI;
	using Data;

    [OrderedTrait(OrderPerParentPropertyName = "ChartID")]
	[ChartDataColumn.CascadingDelete]
	public class ChartDataColumn : GalsanexPlatformObject<ChartDataColumn, tw_ChartDataColumn>
	{
		#region Buisness Rules

		public override DataContext GetDataContext()
		{
			// Each call builds a new PlatformDataContext. CommandTimeout is measured in seconds,
			// so 36000 lets a command run for up to ten hours.
			return new PlatformDataContext(this.GetConnectionString()){CommandTimeout = 36000};
		}

		protected static PlatformDataContext NewDataContext
		{
			// A temporary instance is created only to reach GetDataContext, so each read returns a
			// new context that the caller owns. The cast yields null if the override returns a
			// different DataContext type.
			get { return new ChartDataColumn().GetDataContext() as PlatformDataContext; }
		}

		#endregion

		/// <summary>
		/// The key is given a new Guid when a record is created.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[Hidden]
		[NiceName("Chart Data Column")]
		[DataField]
		[Sortable]
		[Disabled]
		[DoNotEncode]

		public Guid ChartDataColumnID { get; set; }


		/// <summary>
		/// This is the foreign key to Chart. The chart's Title field is surfaced as ChartTitle on
		/// Full.
		/// </summary>
		[NiceName("Chart")]
		[IsRequired]
		[DataField]
		[Sortable]
		[PicklistField(Mode = PicklistMode.Simple, PicklistName = typeof(Chart.ChartPickList))]
		[ForeignKey(typeof(Chart), "Title", "ChartTitle", "Chart")]

		[Galsanex.Common.Admin.Views.DoNotEncode]
		public Guid ChartID { get; set; }

		/// <summary>
		/// This is stored as text of at most 100 characters and starts empty. It is the identifier
		/// that GetValueFor passes to ChartDataColumnHelper.
		/// </summary>
		[NiceName("Data Column")]
		[IsRequired]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[StringLength(100)]
		[NewValue("")]
		[Searchable]
		[ChartDataColumnsPickList]
		public string DataColumnID { get; set; }

		[NiceName("Override Title")]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[StringLength(100)]
		[NewValue("")]
		[Searchable]

		public string OverrideTitle { get; set; }

		/// <summary>
		/// This is the position within the chart. The class-level OrderedTrait attribute names
		/// ChartID as the parent for ordering.
		/// </summary>
		[NiceName("Order")]
		[IsRequired]
		[DataField]
		[Sortable]
		[DoNotEncode]
		[Searchable]
		public int Order { get; set; }

		[NiceName("Created")]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[DataField]
		[Sortable]
		[Disabled]
		[DoNotEncode]

		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[DataField]
		[Sortable]
		[Disabled]
		[DoNotEncode]

		public Guid? CreatedBy { get; set; }

		[NiceName("Modified")]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[DataField]
		[Sortable]
		[Disabled]
		[DoNotEncode]

		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[DataField]
		[Sortable]
		[Disabled]
		[DoNotEncode]

		public Guid? ModifiedBy { get; set; }

		public ChartDataColumn() : base(){}
		public ChartDataColumn(tw_ChartDataColumn obj) : base(obj) {}
		#region Required GalsanexObject Methods

		public override int GetSystemClassId()
		{
			// This always throws, so any caller that asks this type for a system class id fails at
			// run time.
			throw new Exception("The type ChartDataColumn does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "ChartDataColumn"; }
		}

		#endregion

		

		#region SystemFilters class

		public class SystemFilters
		{
			public SystemFilters()
			{
			}
		}
		#endregion 



		#region CascadingDelete Class

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
            /// <summary>
            /// A non-ChartDataColumn argument returns success at once. Otherwise a read-committed
            /// scope is opened and completed only when the result succeeded. Nothing changes the
            /// result in between, so the scope completes and success is returned.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                Galsanex.Common.Lib.Validation.ValidationResultCollection returnValidationResultCollection = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                ChartDataColumn parentOrThis = to_delete as ChartDataColumn;

                // Casting to object forces a reference comparison with null, which bypasses any
                // overloaded == operator.
                if ((object)parentOrThis == null)
                return returnValidationResultCollection;

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                if (returnValidationResultCollection.WasSuccessful)
                scope.Complete();

                return returnValidationResultCollection;
                }
			}
		}

		#endregion 

		 
		#region Permissions
 

		#endregion

    #region Methods/Properties

    #region Methods

    #region IExtend Extension

    [System.Xml.Serialization.XmlType("ChartDataColumnFull", Namespace="https://www.jalmevo.com/schemas/ChartDataColumnFull")]
    public new class Full : ChartDataColumn, Common.Lib.Application.IExtend<ChartDataColumn, Full>
    {
      public Full() : base() {}

      public Full(object obj) {
        // ApplicationCommon.Apply fills this instance from obj. The array overload below passes
        // several sources at once.
        Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, new object[] { obj });
      }
      public Full(object[] args) {
        Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args);
      }
      
      /// <summary>
      /// This holds the parent chart's title, the display field named in the ChartID foreign key
      /// attribute.
      /// </summary>
      [DataField]
      [NiceName("Chart")]

      public string ChartTitle { get; set; }
    }

    #endregion IExtend

    #region GalsanexCrudApplicationLogic

    public new class App : GalsanexCrudApplicationLogic<ChartDataColumn, tw_ChartDataColumn, Full, Guid, App>
    {
      public static PagedResult<Full> GetByChartID(Guid ChartID, QueryModifier modifier = null) {
        // A modifier passed in by the caller is reused and mutated by the ChartID filter. When
        // null is passed, a fresh modifier is created, so GetByChartID(id) searches with only that
        // filter.
        modifier = modifier ?? new QueryModifier();
        modifier.AddColumnFilter(new ColumnFilter("ChartID", typeof(Guid).ToString(), ChartID.ToString()));
      
        return Search(modifier);
      }

      public static ChartDataColumn NewWithChartID(Guid ChartID) {
        // ChartID travels to New through the ParameterDictionary, so the new record starts out
        // linked to that chart.
        var obj = New(new ParameterDictionary().AddTo("ChartID", ChartID));

        return obj;
      }

	  /// <summary>
	  /// Gets the value of the given DataColumnID for the given ChartDateRange.
	  /// </summary>
	  /// <param name="DataColumnID">The DataColumnID</param>
	  /// <param name="Range">The ChartDateRange to get between.</param>
	  /// <returns>The value result for the data column.</returns>
	  public static ChartDataColumnValueResult GetValueFor(string DataColumnID, ChartDateRange Range) 
	  {
		  DateTime dtBegin = Range.BeginDate.ToDateTime();
		  DateTime dtEnd = Range.EndDate.ToDateTime();

		  // The helper computes the value from the column identifier and the whole range object.
		  ChartDataColumnValueResult result = ChartDataColumnHelper.ExecuteSingleForRange(DataColumnID, Range);

		  return result;
	  }
    }

    #endregion GalsanexCrudApplicationLogic

    public class ChartDataColumnPickList : PickList
	{        
        /// <summary>
        /// Provides the pick list items.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
			// Results are sorted by DataColumnID by default.
			QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "DataColumnID");
			PagedResult<ChartDataColumn.Full> itemsResult = null;
			bool shouldReturnRecords = true;

			// A key that is not a ParameterDictionary, null included, becomes an empty dictionary.
			// In that case no filter is added and every record is listed.
			ParameterDictionary keyParameter = key as ParameterDictionary ?? new ParameterDictionary();

			if (keyParameter != null && keyParameter.ContainsKey("ChartDataColumnID"))
			{
				object objChartDataColumnID = keyParameter["ChartDataColumnID"];

				// A null id is skipped rather than being searched as text.
				if (objChartDataColumnID != null)
					modifier.AddSearch("ChartDataColumnID", objChartDataColumnID.ToString());
			}

			if (shouldReturnRecords)
				itemsResult = ChartDataColumn.App.Search(modifier);


			// An empty result returns a single placeholder whose value is null, so callers never
			// receive an empty list.
			if (itemsResult == null ||
			    itemsResult.TotalRecords == 0)
				return new List<PickListItem>() { new PickListItem("None to display", null) };

			List<PickListItem> retval = new List<PickListItem>();

			// Each item shows DataColumnID as its text and uses the record's ChartDataColumnID
			// string as its value.
			foreach (ChartDataColumn.Full item in itemsResult)
				retval.Add(new PickListItem(Convert.ToString(item.DataColumnID), Convert.ToString(item.ChartDataColumnID)));

			return retval;
        }

        /// <summary>
        /// Gets/Sets the type of object that this picklist will be looking up.
        /// </summary>
        public override Type OperatingOnType
        {
            get
            {
                return typeof(ChartDataColumn);
            }
            // Assignments are ignored, so the type always stays ChartDataColumn.
            set
            {
                
            }
        }

        public override Type FinderType
        {
            get
            {
                // ChartDataColumnView serves as the finder view for this pick list.
                return typeof(Galsanex.Platform.Application.Views.ChartDataColumnView);
            }
        }
    }

    #endregion Methods

    #region Properties

    #endregion Properties

    #region Fields

    #endregion Fields
    #endregion Methods/Properties
	}
}
