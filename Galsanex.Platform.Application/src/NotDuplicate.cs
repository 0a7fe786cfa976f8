/*
 * Stores NotDuplicate rows, each tying a ParentID of a given system class to an optional OtherID,
 * and manages them by parent. App adds parent-scoped creation, lookup, deletion and marking on top
 * of the base CRUD logic, and pairs a target row with a join row as a Composite. Writes that touch
 * several rows run inside a read-committed transaction that completes only when every result
 * succeeds, so a failure leaves no partial change. Mark and AddTo first read the parent's existing
 * rows and skip the write when a match is found. Full carries the parent's title, and the pick
 * list lists records by ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using X = Galsanex.Platform.Application;
using global::Galsanex.Common.Lib.Linq;
using R = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application {
 public partial class NotDuplicate {
 #region custom
 #region CRUD
  /// <summary>
  /// Parent-scoped operations here build on the generic New, Search, Update and Delete of the base
  /// logic class.
  /// </summary>
  public class App : GalsanexCrudApplicationLogic<NotDuplicate, R.tw_NotDuplicate, NotDuplicate.Full, Guid, NotDuplicate.App> {
   /// <summary>
   /// Fills only the parent link; every other field keeps the defaults the base New assigns.
   /// </summary>
   public static NotDuplicate New(Guid ParentID, int ParentSystemClassID) {
    NotDuplicate obj = GalsanexCrudApplicationLogicBase<NotDuplicate, R.tw_NotDuplicate, NotDuplicate.Full, NotDuplicate.App>.New();
    obj.ParentID = ParentID;
    obj.ParentSystemClassID = ParentSystemClassID;
    return obj;
   }

   /// <summary>
   /// A caller-supplied modifier gains the ParentID filter, so its own filters, sorting and paging
   /// are kept and narrowed to that parent.
   /// </summary>
   public static PagedResult<NotDuplicate.Full> GetByParentID(Guid ParentID, QueryModifier modifier = null) {
    modifier = modifier ?? new QueryModifier();
    modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
    return GalsanexCrudApplicationLogicBase<NotDuplicate, R.tw_NotDuplicate, NotDuplicate.Full, NotDuplicate.App>.Search(modifier);
   }

   /// <summary>
   /// Idempotent add: when the parent already has a row with this NotDuplicateID nothing is written
   /// and Success is returned; a null search result counts as no rows.
   /// </summary>
   public static Galsanex.Common.Lib.Validation.ValidationResultCollection AddTo(Guid NotDuplicateID, Guid ParentID, int ParentSystemClassID) {
    bool object_exists = false;
    var results = GetByParentID(ParentID, null);
    if(results?.TotalRecords > 0) {
     foreach(var result in results) {
      if(result.NotDuplicateID == NotDuplicateID) {
       object_exists = true;
       break;
      }
     }
    }
    if(!object_exists) {
     NotDuplicate obj = New(ParentID, ParentSystemClassID);
     // The caller's ID replaces the new-value default, so the row is saved under that ID.
     obj.NotDuplicateID = NotDuplicateID;
     return Update(obj);
    }

    return Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
   }

   /// <summary>
   /// Deletes the parent's rows one by one, adding each result to the running total.
   /// </summary>
   public static Galsanex.Common.Lib.Validation.ValidationResultCollection DeleteByParentID(Guid ParentID) {
    using(var txn = TransactionHelper.NewReadCommitted()) {
     Galsanex.Common.Lib.Validation.ValidationResultCollection results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
     var nd = GetByParentID(ParentID, null);
     if(nd != null) {
      foreach(var n in nd) {
       Galsanex.Common.Lib.Validation.ValidationResultCollection r = Delete(n, true);
       results += r;
       // The first failed delete stops the loop, and because the transaction is then not completed
       // the earlier deletes are not committed.
       if(!r.WasSuccessful) {
        break;
       }
      }
     }
     if(results.WasSuccessful)
      txn.Complete();
     return results;
    }
   }

   /// <summary>
   /// Saves Target first and Join only if Target succeeded; the transaction commits only when both
   /// did.
   /// </summary>
   public static Galsanex.Common.Lib.Validation.ValidationResultCollection Update(NotDuplicate.Composite comp) {
    Galsanex.Common.Lib.Validation.ValidationResultCollection results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
    using(var txn = TransactionHelper.NewReadCommitted()) {
     results += Update(comp.Target);
     if(results.WasSuccessful) {
      results += Update(comp.Join);
     }
     if(results.WasSuccessful) txn.Complete();
    }
    return results;
   }

   public static PagedResult<NotDuplicate.Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null) {
    using(var ctx = NewDataContext) {
     // The ParentID condition is added after the composite projection, so it narrows whatever the
     // modifier already selects.
     var query = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
     return query.Apply(ctx, modifier);
    }
   }

   /// <summary>
   /// Builds the query that produces Composite rows: the base search is joined by NotDuplicateID
   /// and each pair is projected into the stored columns plus ParentTitle from the Full side.
   /// </summary>
   public static IQueryable<NotDuplicate.Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null) {
    IQueryable<NotDuplicate.Full> query = search_query(ctx, modifier);
    var finalqueryComposite = query.Join(search_query(ctx, modifier), obj => obj.NotDuplicateID, t => t.NotDuplicateID, (obj, t) => new NotDuplicate.Composite { NotDuplicateID = ((NotDuplicate)(obj)).NotDuplicateID, ParentID = ((NotDuplicate)(obj)).ParentID, ParentSystemClassID = ((NotDuplicate)(obj)).ParentSystemClassID, OtherID = ((NotDuplicate)(obj)).OtherID, Created = ((NotDuplicate)(obj)).Created, CreatedBy = ((NotDuplicate)(obj)).CreatedBy, Modified = ((NotDuplicate)(obj)).Modified, ModifiedBy = ((NotDuplicate)(obj)).ModifiedBy, ParentTitle = obj.ParentTitle }
  );

    return finalqueryComposite;
   }

   /// <summary>
   /// Returns the composite matching both IDs, or null when no row has that ID under that parent.
   /// </summary>
   public static NotDuplicate.Composite Get(Guid NotDuplicateID, Guid ParentID) {
    var qm = new QueryModifier();
    qm.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
    qm.AddColumnFilter(new ColumnFilter("NotDuplicateID", "System.Guid", NotDuplicateID.ToString()));
    using(var ctx = NewDataContext) {
     var query = search_query_composite(ctx, qm).Select(s => s);
     return query.Apply(ctx, qm).FirstOrDefault();
    }
   }

   /// <summary>
   /// The join row is given the target's NotDuplicateID so the two halves share one ID before
   /// either is saved.
   /// </summary>
   public static NotDuplicate.Composite NewComposite(Guid ParentID, int ParentSystemClassID) {
    var target = App.New();
    var join = New(ParentID, ParentSystemClassID);
    join.NotDuplicateID = target.NotDuplicateID;
    var comp = new NotDuplicate.Composite(target, join);
    return comp;
   }

   public static NotDuplicate.Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From) {
    var comp = NewComposite(ParentID, ParentSystemClassID);
    // When the target carries an ExpandsTrait, the values it expands from From are applied to the
    // composite; without the trait the composite is returned unchanged.
    var expand = TraitAttribute.CreateOn<Galsanex.Common.Lib.Application.ExpandsTrait, NotDuplicate>(comp.Target);
    if(expand != null) comp.ApplyDictionary(expand.Expand(From));
    return comp;
   }

   /// <summary>
   /// Copies the composite's fields into two separate NotDuplicate objects and saves both inside
   /// one transaction.
   /// </summary>
   public static Galsanex.Common.Lib.Validation.ValidationResultCollection UpdateComposite(NotDuplicate.Composite obj) {
    using(var txn = TransactionHelper.NewReadCommitted()) {
     var target = new NotDuplicate();
     Extension.CopyProperties(target, obj);
     var innerobj = new NotDuplicate();
     Extension.CopyProperties(innerobj, obj);
     Galsanex.Common.Lib.Validation.ValidationResultCollection results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
     try {
      results += Update(target);
     }
     catch(Galsanex.Common.Lib.Application.FoundSimilar ex) {
      innerobj.NotDuplicateID = ex.SimilarObject.GetValue<Guid>("NotDuplicateID");
     }
     if(results.WasSuccessful)
      results += Update(innerobj);
     if(results.WasSuccessful)
      txn.Complete();
     return results;
    }
   }

   /// <summary>
   /// Records that ParentID is not a duplicate of OtherID, unless an equivalent row already exists.
   /// </summary>
   public static Galsanex.Common.Lib.Validation.ValidationResultCollection Mark(Guid ParentID, int ParentSystemClassID, Guid? OtherID) {
    Galsanex.Common.Lib.Validation.ValidationResultCollection results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
    var notDuplicates = GetByParentID(ParentID, null);
    if(notDuplicates != null && notDuplicates.Count > 0) {
     // With a null OtherID and any existing row for the parent, nothing is written; an OtherID is
     // checked in both directions. Example: Mark(A, c, B) returns without writing when A has a row
     // pointing to B, or when A has rows and B has a row pointing to A.
     if(OtherID.HasValue) {
      var notDuplicateExists = notDuplicates.Where(x => x.OtherID == OtherID).FirstOrDefault();
      if(notDuplicateExists != null) {
       return results;
      }
      var otherNotDuplicates = GetByParentID(OtherID.Value, null);
      if(otherNotDuplicates != null) {
       var otherNotDuplicateExists = otherNotDuplicates.Where(x => x.OtherID == ParentID).FirstOrDefault();
       if(otherNotDuplicateExists != null) return results;
      }
     }
     else return results;
    }
    // Reached when the parent has no rows yet (null or empty result) or when neither direction
    // matched; the new row stores OtherID as given, null included.
    var notDuplicate = New(ParentID, ParentSystemClassID);
    notDuplicate.OtherID = OtherID;
    return Update(notDuplicate);
   }
  }
 #endregion

 #region Special
  public class SystemFilters {
  }

  /// <summary>
  /// Holds a target row together with its join row, exposing their combined fields on the Full
  /// shape.
  /// </summary>
  [XmlType("NotDuplicateComposite", Namespace = "https://www.vendor.example/schemas/NotDuplicateComposite")]
  public class Composite : NotDuplicate.Full, IComposite<NotDuplicate, NotDuplicate> {
   public Composite() : base() {
   }

   /// <summary>
   /// Wraps the two data rows in new NotDuplicate objects after copying their values onto the
   /// composite itself.
   /// </summary>
   public Composite(global::Galsanex.Platform.Application.Data.tw_NotDuplicate obj, global::Galsanex.Platform.Application.Data.tw_NotDuplicate join) {
    ApplicationCommon.Apply(this, obj, join);
    this.Target = new NotDuplicate(obj);
    this.Join = new NotDuplicate(join);
   }

   /// <summary>
   /// Keeps the passed objects themselves as Target and Join, so later changes to them are seen
   /// through the composite.
   /// </summary>
   public Composite(NotDuplicate obj, NotDuplicate join) {
    ApplicationCommon.Apply(this, obj, join);
    this.Target = obj;
    this.Join = join;
   }

   public NotDuplicate Target {
    get;
    set;
   }

   public NotDuplicate Join {
    get;
    set;
   }
  }
 #endregion
 #endregion
 #region customdata
 #region CRUD
 #endregion
 #region metadataprojection
 #endregion
 #region metadataupdateprojection
 #endregion

 #region viewprojection
 #endregion
 #endregion
 }

 public partial class NotDuplicate : GalsanexPlatformObject<NotDuplicate, R.tw_NotDuplicate> {
 #region Partial Methods
 #region Properties
  /// <summary>
  /// PK
  /// </summary>
  [PrimaryKey]
  [NewValue(NewValue.SpecialValue.NewGuid)]
  [IsRequired]
  [NiceName("Not Duplicate")]
  [Sortable]
  [DataField]
  [Hidden]
  [Disabled]
  [DoNotEncode]
  public Guid NotDuplicateID { get; set; }
  /// <summary>
  /// Maps to the ParentField
  /// </summary>
  [IsRequired]
  [NiceName("Parent")]
  [Sortable]
  [DataField]
  [DoNotEncode]
  public Guid ParentID { get; set; }
  /// <summary>
  /// The system class this field refers to
  /// </summary>
  [IsRequired]
  [NiceName("Type of Parent")]
  [Sortable]
  [DataField]
  [DoNotEncode]
  public int ParentSystemClassID { get; set; }
  [NiceName("Other")]
  [Sortable]
  [DataField]
  [DoNotEncode]
  public Guid? OtherID { get; set; }
  /// <summary>
  /// When the object was created.
  /// </summary>
  [IsRequired]
  [NiceName("Created")]
  [Sortable]
  [DataField]
  [NewValue(NewValue.SpecialValue.Today)]
  [DoNotEncode]
  [Disabled]
  public DateTime Created { get; set; }
  /// <summary>
  /// Who created the object.
  /// </summary>
  [NiceName("Created By")]
  [Sortable]
  [DataField]
  [DoNotEncode]
  [Disabled]
  public Guid? CreatedBy { get; set; }
  /// <summary>
  /// When the object was last modified.
  /// </summary>
  [IsRequired]
  [NiceName("Modified")]
  [Sortable]
  [DataField]
  [NewValue(NewValue.SpecialValue.Today)]
  [DoNotEncode]
  [Disabled]
  [DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.DateAndTime)]
  public DateTime Modified { get; set; }
  /// <summary>
  /// Who last modified the object.
  /// </summary>
  [NiceName("Modified By")]
  [Sortable]
  [DataField]
  [DoNotEncode]
  [Disabled]
  public Guid? ModifiedBy { get; set; }
 #endregion
 #endregion

 #region ctor
  public NotDuplicate() : base() {
  }

  public NotDuplicate(R.tw_NotDuplicate obj) : base(obj) {
  }

  public override System.Data.Linq.DataContext GetDataContext() {
   // CommandTimeout is in seconds, so 36000 allows a single command up to ten hours.
   return new R.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
  }

  /// <summary>
  /// Each read creates a new data context from a throwaway instance, which the callers here dispose
  /// with using.
  /// </summary>
  protected static R.PlatformDataContext NewDataContext {
    get {
     return (new global::Galsanex.Platform.Application.NotDuplicate()).GetDataContext() as R.PlatformDataContext;
    }
  }

  /// <summary>
  /// Always throws, so NotDuplicate offers no system class id to callers.
  /// </summary>
  public override int GetSystemClassId() {
    throw new Exception("The type NotDuplicate does not have its SystemClassId set!");
  }
 #endregion

  [XmlType("NotDuplicateFull", Namespace = "https://www.vendor.example/schemas/NotDuplicateFull")]
  public class Full : NotDuplicate, IExtend<NotDuplicate, NotDuplicate.Full> {
   public Full() : base() {
   }

   /// <summary>
   /// Fills the properties from a single source object through ApplicationCommon.Apply.
   /// </summary>
   public Full(object obj) {
    ApplicationCommon.Apply(this, obj);
   }

   /// <summary>
   /// Same as the single-object form but fills from an array of sources.
   /// </summary>
   public Full(object[] args) {
    ApplicationCommon.Apply(this, args);
   }
  #region auxilliarydata
   /// <summary>
   /// Shown as Parent and filled from the query projection; it is not one of the stored columns.
   /// </summary>
   [NiceName("Parent")]
   [DataField]
   public string ParentTitle { get; set; }
  #endregion
  }

  /// <summary>
  /// The fixed name under which this type's permissions are checked.
  /// </summary>
  public override string SecurableName {
   get { return "NotDuplicate"; }
  }

 #region picklist
  public class NotDuplicatePickList : PickList {
   public override List<PickListItem> GetItems(Object key) {
    var items = new List<PickListItem>();

    var qm = QueryModifier.EnsureDefaultSorting(null, "NotDuplicateID");
    PagedResult<NotDuplicate.Full> data = null;
    bool fetch_needed = true;
    // A non-dictionary or null key leaves the search unfiltered, so every record is listed.
    ParameterDictionary mappings = key as ParameterDictionary ?? new ParameterDictionary();
    if((mappings != null)) {
     if((mappings != null && mappings.ContainsKey("NotDuplicateID"))) {
      var value = mappings["NotDuplicateID"];
      if(value != null) qm.AddSearch("NotDuplicateID", value.ToString());
     }
    }
    if(fetch_needed) data = NotDuplicate.App.Search(qm);
    // A null result or zero total returns a single "None to display" item whose value is null.
    if(((data != null ? data.TotalRecords : null) == 0 | (data == null))) {
     return new List<PickListItem> { new PickListItem("None to display", null) };
    }
    else {
     // Each record's ID string serves as both the label and the value.
     foreach(var obj in data) items.Add(new PickListItem(Convert.ToString(obj.NotDuplicateID), Convert.ToString(obj.NotDuplicateID)));
     return items;
    }
   }

   public override Type OperatingOnType {
    get {
     return typeof(NotDuplicate);
    }
    // Assignments are ignored; the type is always NotDuplicate.
    set {
    }
   }

   public override Type FinderType {
    get {
     return typeof(Galsanex.Platform.Application.Views.NotDuplicateView);
    }
   }
  }
 #endregion
 }
}
