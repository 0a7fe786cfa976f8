/*
 * Defines the chart bundle record: its stored fields, how it opens its data context, queries for
 * bundles, a delete rule that cascades to chart join rows, and a pick list. The nested App methods
 * open a new PlatformDataContext per call and filter the standard search query. The display
 * methods load a Full record and then fill its Charts from the join rows. The pick list uses
 * GetNotInChart when a ChartID key is given and falls back to a plain Search otherwise.
 */
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Web;
using System.Linq;
using System.Xml.Serialization;
using System.Data.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// Ties the nested CascadingDelete class below to this type, so its OnBeforeDelete runs when a
  /// bundle is deleted.
  /// </summary>
  [ChartBundle.CascadingDelete]
  public class ChartBundle : GalsanexPlatformObject<ChartBundle, tw_ChartBundle>
  {
    #region 'primary key

    /// <summary>
    /// A new record gets a fresh Guid; the key is hidden and disabled, so users never edit it.
    /// </summary>
    [PrimaryKey()]
    [NewValue(NewValue.SpecialValue.Guid)]
    [IsRequired()]
    [NiceName("Chart Bundle")]
    [Sortable()]
    [DataField()]
    [DoNotEncode()]
    [Hidden()]
    [Disabled()]
    public Guid ChartBundleID { get; set; }


    [IsRequired()]
    [NiceName("Title")]
    [Sortable()]
    [DataField()]
    [DoNotEncode()]
    [Searchable()]
    [StringLength(100)]
    [NewValue("")]
    public string Title { get; set; }


    /// <summary>
    /// Stores the owner's Guid; the ForeignKey attribute names the User field and the
    /// OwnerUserTitle property shown in its place.
    /// </summary>
    [IsRequired()]
    [ForeignKey(typeof(User), "UserName", "OwnerUserTitle", "Owner User")]
    [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Required)]
    [NiceName("Owner User")]
    [Sortable()]
    [DataField()]
    [DoNotEncode()]
    public Guid OwnerUserID { get; set; }


    [IsRequired()]
    [NiceName("Is Public")]
    [Sortable()]
    [DataField()]
    [DoNotEncode()]
    [BoolDisplay("Yes", "No", "unknown")]
    [NewValue(true)]
    public bool IsPublic { get; set; }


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

    public ChartBundle() : base() { }

    /// <summary>
    /// Wraps an existing tw_ChartBundle row via the base class.
    /// </summary>
    public ChartBundle(tw_ChartBundle obj) : base(obj) { }

    #region 'base methods gives access to context and system id

    public override DataContext GetDataContext()
    {
      // CommandTimeout is in seconds, so 36000 allows ten hours per command.
      return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
    }

    /// <summary>
    /// Each read builds a throwaway ChartBundle and returns a brand-new context, which the caller
    /// must dispose; the as cast yields null if the context is not a PlatformDataContext.
    /// </summary>
    protected static PlatformDataContext NewDataContext { get { return new ChartBundle().GetDataContext() as PlatformDataContext; } }

    public override int GetSystemClassId()
    {
      // Any caller that asks for the system class id gets this exception.
      throw new Exception("The type ChartBundle does not have its SystemClassId set!");
    }

    public override string SecurableName
    {
      get { return "ChartBundle"; }
    }

    #endregion


    public class App : GalsanexCrudApplicationLogic<ChartBundle, tw_ChartBundle, Full, Guid, App>
    {
      public static PagedResult<Full> GetNotInChart(Guid ChartID, QueryModifier modifier = null)
      {
        using (PlatformDataContext ctx = NewDataContext)
        {
          Table<tw_ChartBundleJoinChart> table = ChartBundleJoinChart.App.table(ctx);
          IQueryable<Full> query = search_query(ctx, modifier);
          // Keeps bundles whose ID is absent from the join rows of this chart; if the chart is
          // joined to bundles A and B, all others are returned. Apply runs while ctx is still
          // open.
          return query.Where(x => !table.Where(b => b.ChartID == ChartID).Select(b => b.ChartBundleID).Contains(x.ChartBundleID)).Apply(ctx, modifier);
        }
      }

      public static PagedResult<Full> GetNotInApplicationRoleType(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
      {
        using (PlatformDataContext ctx = NewDataContext)
        {
          Table<tw_ChartBundleJoinApplicationRoleType> table = ChartBundleJoinApplicationRoleType.App.table(ctx);
          IQueryable<Full> query = search_query(ctx, modifier);
          // Same exclusion as GetNotInChart, but against application role type join rows.
          return query.Where(x => !table.Where(b => b.ApplicationRoleTypeID == ApplicationRoleTypeID).Select(b => b.ChartBundleID).Contains(x.ChartBundleID)).Apply(ctx, modifier);
        }
      }

      public static PagedResult<Full> GetByOwnerUserID(Guid OwnerUserID, QueryModifier modifier = null)
      {
        // A null modifier is replaced so the owner filter can be added; a passed modifier is
        // changed in place.
        modifier = modifier ?? new QueryModifier();
        modifier.AddColumnFilter(new ColumnFilter("OwnerUserID", "System.Guid", OwnerUserID.ToString()));
        return Search(modifier);
      }

      public static ChartBundle NewWithOwnerUserID(Guid OwnerUserID)
      {
        // Starts a new bundle with OwnerUserID preset through the parameter dictionary.
        ChartBundle obj = New(new ParameterDictionary().AddTo("OwnerUserID", OwnerUserID));
        return obj;
      }

      public new static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
      {
        // Whatever OwnerUserID the caller sent is overwritten with the current user; .Value throws
        // InvalidOperationException if no user is set.
        Changes["OwnerUserID"] = PermissionHelper.CurrentUserID.Value;
        return GalsanexCrudApplicationLogic<ChartBundle, tw_ChartBundle, Full, Guid, App>.Update(PrimaryKeyID, Changes);
      }

      public static ChartBundle.Full GetFullWithForDisplay(Guid ChartBundleID)
      {
        // Returns null for an unknown ID instead of an empty bundle.
        ChartBundle.Full full = GetFull(ChartBundleID);
        if (full == null)
        {
          return null;
        }
        full.Charts = new List<Chart.Full>();
        // Passing null fetches the join rows without a caller modifier; each row then costs one
        // Chart.App call.
        PagedResult<ChartBundleJoinChart.Full> fulls = ChartBundleJoinChart.App.GetByChartBundleID(ChartBundleID, null);
        foreach (ChartBundleJoinChart.Full full1 in fulls)
        {
          // Loads the chart with its data, in join row order.
          Chart.Full fullWithData = Chart.App.GetFullWithData(full1.ChartID);
          full.Charts.Add(fullWithData);
        }
        return full;
      }

      public static ChartBundle.Full GetFullWithGridForDisplay(Guid ChartBundleID)
      {
        ChartBundle.Full full = GetFull(ChartBundleID);
        if (full == null)
        {
          return null;
        }
        full.Charts = new List<Chart.Full>();
        PagedResult<ChartBundleJoinChart.Full> fulls = ChartBundleJoinChart.App.GetByChartBundleID(ChartBundleID, null);
        foreach (ChartBundleJoinChart.Full full1 in fulls)
        {
          // Same as GetFullWithForDisplay, but loads each chart in its grid display form.
          Chart.Full fullWithGridForDisplay = Chart.App.GetFullWithGridForDisplay(full1.ChartID);
          full.Charts.Add(fullWithGridForDisplay);
        }
        return full;
      }

    }

    public class SystemFilters
    {
    }

    [XmlType("ChartBundleFull", Namespace = "https://www.vendor.example/schemas/ChartBundleFull")]
    public class Full : ChartBundle, IExtend<ChartBundle, ChartBundle.Full>
    {
      public Full() : base() { }
      /// <summary>
      /// Fills the properties from obj via ApplicationCommon.Apply; the args constructor does the
      /// same from an array.
      /// </summary>
      public Full(object obj)
      {
        ApplicationCommon.Apply(this, obj);
      }

      public Full(object[] args)
      {
        ApplicationCommon.Apply(this, args);
      }
      [DataField()]
      [NiceName("Owner User")]
      public string OwnerUserTitle { get; set; }
      /// <summary>
      /// Not a DataField; stays null until one of the display methods fills it.
      /// </summary>
      public List<Chart.Full> Charts { get; set; }
    }

    #region 'delete logic

    public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
    {
      public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
      {
        ValidationResultCollection results = ValidationResultCollection.Success;
        ChartBundle obj = to_delete as ChartBundle;
        // Anything that is not a ChartBundle passes with no checks.
        if (obj == null) return results;

        // The cascaded deletes run inside one read-committed transaction.
        using (var tx = TransactionHelper.NewReadCommitted())
        {
          string message = "";

          int InUse = 0;
          PagedResult<ChartBundleJoinChart.Full> JoinChart = ChartBundleJoinChart.App.GetByChartBundleID(obj.ChartBundleID, null);
          if (JoinChart != null && JoinChart.TotalRecords > 0)
          {
            // Confirmed means the user already agreed, so every join row is deleted and each
            // result is merged into results.
            if (Confirmed)
            {
              foreach (ChartBundleJoinChart.Full ob in JoinChart)
                results += ChartBundleJoinChart.App.Delete(ob.ChartBundleJoinChartID, true);
            }
            else
            {
              // A null TotalRecords counts as zero; with 3 rows the message reads that 3 Chart
              // Bundle Join Charts will also be deleted.
              InUse = JoinChart.TotalRecords ?? 0;
              if (InUse > 0)
                message = message + String.Format("<b>{0}</b> Chart Bundle Join Charts will also be deleted.<br/>", InUse);
            }
          }


          // The warning appears only on the unconfirmed path with join rows, asking the user to
          // confirm before anything is deleted.
          if (!String.IsNullOrEmpty(message) && results.WasSuccessful)
            results.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Is, Message = "Are you sure you want to delete this record?<br/><br/>" + message });
          // If any cascaded delete failed, the transaction is left uncompleted when disposed.
          if (results.WasSuccessful)
            tx.Complete();
          return results;
        }
      }
    }

    #endregion

    #region 'pick lists

    public class ChartBundlePickList : PickList
    {
      public override List<PickListItem> GetItems(object key)
      {
        List<PickListItem> items = new List<PickListItem>();
        // Picklist items are sorted by Title unless the modifier says otherwise.
        QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
        PagedResult<ChartBundle.Full> rows = null;
        bool need_to_do_search = true;
        var dict = key as ParameterDictionary ?? new ParameterDictionary();
        if (dict != null)
        {
          if (need_to_do_search)
          {
            // An empty Guid skips the chart exclusion and leaves need_to_do_search true.
            Guid in_ChartID = dict.GetValueOr<Guid>("ChartID");
            if (in_ChartID != default(Guid))
            {
              rows = ChartBundle.App.GetNotInChart(in_ChartID, modifier);
              need_to_do_search = false;
            }
          }
        }
        // This search is added after any GetNotInChart call, so it narrows only the fallback
        // Search below.
        if (dict != null && dict.ContainsKey("ChartBundleID"))
        {
          object dependant_value = dict["ChartBundleID"];
          if (dependant_value != null)
            modifier.AddSearch("ChartBundleID", dependant_value.ToString());
        }
        if (need_to_do_search)
          rows = ChartBundle.App.Search(modifier);

        // An empty result gives one placeholder item with a null value rather than an empty list.
        if (rows == null || rows.TotalRecords == 0)
        {
          return new List<Galsanex.Common.Admin.Views.PickListItem> { new PickListItem("None to display", null) };
        }

        foreach (ChartBundle.Full f in rows)
          items.Add(new PickListItem(Convert.ToString(f.Title), Convert.ToString(f.ChartBundleID)));

        return items;
      }

      /// <summary>
      /// The setter ignores assigned values; the type is always ChartBundle.
      /// </summary>
      public override Type OperatingOnType { get { return typeof(ChartBundle); } set { } }
      public override Type FinderType { get { return typeof(Views.ChartBundleView); } }
    }

    #endregion
  }
}
