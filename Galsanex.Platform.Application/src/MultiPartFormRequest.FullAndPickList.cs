/*
 * Supplies the selection list and the extended data shape for MultiPartFormRequest records. The
 * pick list turns an optional parameter dictionary into a search, runs it through
 * MultiPartFormRequest.App.Search sorted by MultiPartFormRequestID, and lists one item per match.
 * Full adds display, permission, payment and link fields on top of the stored columns.
 */
using System.Collections.Generic;
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
 public partial class MultiPartFormRequest {
 #region custom
  public class MultiPartFormRequestPickList : PickList {
   public override List<PickListItem> GetItems(Object key) {
    var items = new List<PickListItem>();

    var qm = QueryModifier.EnsureDefaultSorting(null, "MultiPartFormRequestID");
    PagedResult<MultiPartFormRequest.Full> data = null;
    bool fetch_needed = true;
    // A key that is not a ParameterDictionary, including null, becomes an empty dictionary, so the
    // search runs unfiltered and returns every record.
    ParameterDictionary mappings = key as ParameterDictionary ?? new ParameterDictionary();
    if((mappings != null)) {
     if((mappings != null && mappings.ContainsKey("MultiPartFormRequestID"))) {
      var value = mappings["MultiPartFormRequestID"];
      // A present entry with a null value adds no search term, which also leaves the results
      // unfiltered.
      if(value != null) qm.AddSearch("MultiPartFormRequestID", value.ToString());
     }
    }
    if(fetch_needed) data = MultiPartFormRequest.App.Search(qm);
    if(((data != null ? data.TotalRecords : null) == 0 | (data == null))) {
     // Both a failed search (null) and zero total records yield this one placeholder item with a
     // null value.
     return new List<PickListItem> { new PickListItem("None to display", null) };
    }
    else {
     // The label and the value are both the ID's string form.
     foreach(var obj in data) items.Add(new PickListItem(Convert.ToString(obj.MultiPartFormRequestID), Convert.ToString(obj.MultiPartFormRequestID)));
     return items;
    }
   }

   public override Type OperatingOnType {
    get {
     return typeof(MultiPartFormRequest);
    }
    // Assignments are ignored, so the type always stays MultiPartFormRequest.
    set {
    }
   }

   public override Type FinderType {
    get {
     return typeof(Galsanex.Platform.Application.Views.MultiPartFormRequestView);
    }
   }
  }
 #endregion custom
 }
 public partial class MultiPartFormRequest : GalsanexPlatformObject<MultiPartFormRequest, global::Galsanex.Platform.Application.Data.tw_MultiPartFormRequest>, IFilterable {
  /// <summary>
  /// Contains all data from the database, plus contextual extra data.
  /// </summary>
  public partial class Full : MultiPartFormRequest, IExtend<MultiPartFormRequest, MultiPartFormRequest.Full> {
 #region custom
  [NiceName("Request")]
  [Sortable]
  [DataField]
  [Searchable]
  public string PublicDisplayTitle { get; set; }
  [DataField]
  public bool CanEdit { get; set; }
  [DataField]
  public bool CanPrint { get; set; }
  [DataField]
  public string MultiPartFormTitle { get; set; }
  [DataField]
  public Guid? PersonID { get; set; }
  [DataField]
  public Guid? MultiPartFormRequestBatchTypeID { get; set; }
  [DataField]
  public bool? HasInvoice { get; set; }
  [DataField]
  public bool? PaidInFull { get; set; }
  [DataField]
  public Guid? EnrollmentID { get; set; }
 #endregion custom
  }
 }
}
