/*
 * Maps a feature-module record, a module code attached to one feature, onto its tw_FeatureModule
 * data row, and supplies its CRUD logic, delete hook, extended view and pick list. Every data call
 * opens a new PlatformDataContext on the features connection string that Feature.App supplies. App
 * adds lookup by FeatureID and an update path that, once confirmed, copies the module code onto
 * every descendant feature by walking child features recursively inside one read-committed
 * transaction. FeatureModulePickList turns search results into label/value items sorted by
 * ModuleCode.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;


using Modifiers = Galsanex.Common.Lib.QueryModifier;
using tw_FeatureModule = Galsanex.Platform.Application.Data.tw_FeatureModule;
namespace Galsanex.Platform.Application
{
[Galsanex.Common.Lib.Application.MultipointUpdatesAttribute(new string[] { "Galsanex.OtherFeaturesServer" })]
[Galsanex.Platform.Application.FeatureModule.CascadingDelete()]
public partial class FeatureModule: GalsanexPlatformObject<FeatureModule,tw_FeatureModule>
{
        
    
// Primary key; new records get a generated GUID, and the admin views keep it hidden and read-only.
[PrimaryKey()]
[NewValue(NewValue.SpecialValue.NewGuid)]
[Galsanex.Common.Lib.Application.IsRequired()]
[Galsanex.Common.Admin.Views.NiceName("Feature Module")]
[Galsanex.Common.Admin.Views.Sortable()]
[Galsanex.Common.Admin.Views.DataField()]
[Galsanex.Common.Admin.Views.DoNotEncode()]
[Galsanex.Common.Admin.Views.Hidden()]
[Galsanex.Common.Admin.Views.Disabled()]
public System.Guid FeatureModuleID
{ 
    get; 
    set; 
}
    
// Required link to the owning Feature, edited through a dropdown backed by
// Feature.FeaturePickList; the ForeignKey attribute names Feature.Title as the source of the
// FeatureTitle column that Full exposes.
[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Feature.FeaturePickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown)]
[ForeignKey(typeof(Feature), "Title", "FeatureTitle", "Feature")]
[Galsanex.Common.Lib.Application.IsRequired()]
[Galsanex.Common.Admin.Views.NiceName("Feature")]
[Galsanex.Common.Admin.Views.Sortable()]
[Galsanex.Common.Admin.Views.DataField()]
[Galsanex.Common.Admin.Views.DoNotEncode()]
public System.Guid FeatureID
{ 
    get; 
    set; 
}
    
// Required and searchable in views, limited to 50 characters, and starting as an empty string on
// new records.
[Galsanex.Common.Lib.Application.IsRequired()]
[Galsanex.Common.Admin.Views.NiceName("Module Code")]
[Galsanex.Common.Admin.Views.Sortable()]
[Galsanex.Common.Admin.Views.DataField()]
[Galsanex.Common.Admin.Views.DoNotEncode()]
[Galsanex.Common.Admin.Views.Searchable()]
[Galsanex.Common.Lib.Application.StringLength(50)]
[Galsanex.Common.Lib.Application.NewValue("")]
public string ModuleCode
{ 
    get; 
    set; 
}
    
// Starts from the DateTime_Min special value on new records and is shown read-only with date, time
// and time-zone abbreviation.
[Galsanex.Common.Lib.Application.IsRequired()]
[Galsanex.Common.Admin.Views.NiceName("Created")]
[Galsanex.Common.Admin.Views.Sortable()]
[Galsanex.Common.Admin.Views.DataField()]
[Galsanex.Common.Admin.Views.DoNotEncode()]
[Galsanex.Common.Admin.Views.Disabled()]
[Galsanex.Common.Lib.DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.DatePlusTimePlusTzAbr)]
[Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.DateTime_Min)]
public System.DateTime Created
{ 
    get; 
    set; 
}
    
// Nullable and read-only in views, with no default value declared; ModifiedBy is marked the same
// way.
[Galsanex.Common.Admin.Views.NiceName("Created By")]
[Galsanex.Common.Admin.Views.Sortable()]
[Galsanex.Common.Admin.Views.DataField()]
[Galsanex.Common.Admin.Views.DoNotEncode()]
[Galsanex.Common.Admin.Views.Disabled()]
public System.Guid? CreatedBy
{ 
    get; 
    set; 
}
    
// Required, read-only and displayed like Created, but unlike Created it declares no NewValue
// default.
[Galsanex.Common.Lib.Application.IsRequired()]
[Galsanex.Common.Admin.Views.NiceName("Modified")]
[Galsanex.Common.Admin.Views.Sortable()]
[Galsanex.Common.Admin.Views.DataField()]
[Galsanex.Common.Admin.Views.DoNotEncode()]
[Galsanex.Common.Admin.Views.Disabled()]
[Galsanex.Common.Lib.DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.DatePlusTimePlusTzAbr)]
public System.DateTime Modified
{ 
    get; 
    set; 
}
    
[Galsanex.Common.Admin.Views.NiceName("Modified By")]
[Galsanex.Common.Admin.Views.Sortable()]
[Galsanex.Common.Admin.Views.DataField()]
[Galsanex.Common.Admin.Views.DoNotEncode()]
[Galsanex.Common.Admin.Views.Disabled()]
public System.Guid? ModifiedBy
{ 
    get; 
    set; 
}
    
    public FeatureModule(): base()
    {
    }
    
    public FeatureModule(tw_FeatureModule obj): base(obj)
    {
    }
    
    // Uses the same connection string as features, so feature modules are read and written in the
    // features database.
    public override string GetConnectionString()
    {
        return Feature.App.GetFeaturesConnectionString();
    }
    
    // Each call builds a new PlatformDataContext that the caller owns; CommandTimeout is in
    // seconds, so 36000 lets one command run for up to ten hours.
    public override System.Data.Linq.DataContext GetDataContext()
    {
        return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()){ CommandTimeout = 36000 };
    }
    
    // Static code has no instance, so a throwaway FeatureModule is created only to reach the
    // instance GetDataContext.
    protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
    {
        get
        {
            return new FeatureModule().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext;
        }
    }
    
    // Every call throws, because no system class id is assigned to this type.
    public override int GetSystemClassId()
    {
        throw new Exception("The type FeatureModule does not have its SystemClassId set!");
    }
    
    public override string SecurableName
    {
        get
        {
            return "FeatureModule";
        }
    }
    
// CRUD logic keyed by System.Guid whose searches return FeatureModule.Full rows; the methods below
// add feature-scoped lookup, creation and cascading insertion.
public class App: GalsanexCrudApplicationLogic<FeatureModule,tw_FeatureModule,FeatureModule.Full,System.Guid,FeatureModule.App>
{
    
    /// <summary>
    /// Passing null gets a fresh QueryModifier, but a supplied modifier is changed in place, so
    /// reusing it for another call keeps this FeatureID filter.
    /// </summary>
    public static Galsanex.Common.Lib.PagedResult<FeatureModule.Full> GetByFeatureID(System.Guid FeatureID, Galsanex.Common.Lib.QueryModifier modifier = null)
    {
        modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();
        modifier.AddColumnFilter(new ColumnFilter("FeatureID", "System.Guid", FeatureID.ToString()));
        return Search(modifier);
    }
    
    public static ValidationResultCollection UpdateWithConfirmation(System.Guid PrimaryKeyID, ParameterDictionary Changes, bool? Confirmed)
    {
        // A null Confirmed changes nothing and returns only an informational question with
        // ReturnAnyConfirmationResult set, so the caller can ask and call again with true or
        // false.
        if (!Confirmed.HasValue) return ValidationResultCollection.With(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Information, Message = "Would you like to ADD this Module on ALL child features also?<br/>", ReturnAnyConfirmationResult = true });
        // The update and all child insertions share this read-committed scope, which is completed
        // only when the combined result succeeded.
        using(var tx = TransactionHelper.NewReadCommitted()){
            // Both values come from the submitted changes, not the stored record, so propagation
            // happens only when the change set itself carries ModuleCode and FeatureID.
            var code = Changes.GetValueOr<string>("ModuleCode", null);

            var featureId = Changes.GetValueOr<Guid?>("FeatureID", null);
            
            var result = Update(PrimaryKeyID, Changes);
            // Example: Confirmed true with ModuleCode "A1" and FeatureID F in Changes updates the
            // record, then adds an "A1" module to each child of F and to their children; Confirmed
            // false, or a change set lacking either key, only updates.
            if (result.WasSuccessful && Confirmed == true && code != null && featureId.HasValue)
            {
                result += AddToAllChildren(featureId.Value, code);
            }
            // Child failures are merged into result by +=, so any failure leaves the scope
            // uncompleted.
            if(result.WasSuccessful) tx.Complete();
            return result;
        }
    }

    /// <summary>
    /// Depth-first copy of ModuleCode to the subtree below FeatureID; recursion stops at a feature
    /// whose child list is empty.
    /// </summary>
    private static ValidationResultCollection AddToAllChildren(Guid FeatureID, string ModuleCode)
    {
        var children = Feature.App.GetSimpleListByParentID(FeatureID);

        return ValidationResultCollection.WhileSuccessfulForEachInTx(children, child =>
        {
            // Each child gets a newly built module record rather than an update of an existing
            // one.
            var newModule = New();
            newModule.ModuleCode = ModuleCode;
            newModule.FeatureID = child.FeatureID;
            var result = Update(newModule);

            // A child's own children are visited only after its insert succeeded.
            if (result.WasSuccessful)
            {
                result += AddToAllChildren(child.FeatureID, ModuleCode);
            }
            return result;
        });
    }
    
    /// <summary>
    /// FeatureID is passed through the New parameter dictionary so the module starts linked to that
    /// feature.
    /// </summary>
    public static FeatureModule NewWithFeatureID(System.Guid FeatureID)
    {
        var @this = New(new ParameterDictionary().AddTo("FeatureID", FeatureID));
        return @this;
    }
}
    
    public class SystemFilters
    {
    }
    
// Delete hook named by the class-level CascadingDelete attribute on FeatureModule.
public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
{
    public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
    {
        var result = ValidationResultCollection.Success;
        // Objects of any other type pass straight through with Success.
        var obj = to_delete as Galsanex.Platform.Application.FeatureModule;
        if (obj == null)
            return result;
        
        using(var tx = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted()){
            string message = "";
            
            // The confirmation prompt is added only when message has text and nothing has failed,
            // at the Information level.
            if (!string.IsNullOrEmpty(message) && result.WasSuccessful)
                result.AddResult(
                    new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Information,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + message
                    });
            if(result.WasSuccessful) tx.Complete();
            return result;
        }
    }
    }
    
    [XmlType("FeatureModuleFull", Namespace = "https://www.jalmevo.com/schemas/FeatureModuleFull")]
    public partial class Full: FeatureModule, IExtend<FeatureModule,FeatureModule.Full>
    {
        
        public Full(): base()
        {
        }
        
        public Full(object obj)
        {
            ApplicationCommon.Apply(this, obj);
        }
        
        public Full(object[] args)
        {
            ApplicationCommon.Apply(this, args);
        }
        
        /// <summary>
        /// Display title of the linked feature, the FeatureTitle column named by the ForeignKey
        /// attribute on FeatureID.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.NiceName("Feature")]
        public string FeatureTitle { get; set; }
        
        public string ModuleTitle { get; set; }
        
    }
    
    public partial class FeatureModulePickList : PickList
    {
        /// <summary>
        /// A key that is not a ParameterDictionary, including null, behaves like an empty
        /// dictionary and gives an unfiltered search sorted by ModuleCode.
        /// </summary>
        public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            var autocomplete = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem>();
            var modifier = QueryModifier.EnsureDefaultSorting(null, "ModuleCode");
            PagedResult<FeatureModule.Full> list = null;
            var should_search = true;

            ParameterDictionary dict = (key as ParameterDictionary) ?? new ParameterDictionary();

            // A non-null FeatureModuleID entry narrows the search through AddSearch on that
            // column.
            if (dict != null && dict.ContainsKey("FeatureModuleID"))
            {
                var n = dict["FeatureModuleID"];
                if (n != null)
                    modifier.AddSearch("FeatureModuleID", n.ToString());
            }

            if (should_search)
                list = FeatureModule.App.Search(modifier);

            // No matches yield one "None to display" item with a null value instead of an empty
            // list.
            if (list == null || list.TotalRecords == 0) {
                return new System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem>()
                    { new PickListItem("None to display", (string)null) };
            }

            // Each item shows ModuleCode as its label and the module's GUID string as its value.
            foreach(FeatureModule.Full item in list)
                autocomplete.Add(new PickListItem(Convert.ToString(item.ModuleCode), Convert.ToString(item.FeatureModuleID)));
            return autocomplete;
        }
        
        /// <summary>
        /// Assignments are ignored, so the reported type is always FeatureModule.
        /// </summary>
        public override Type OperatingOnType
        {
            get
            {
                return typeof(FeatureModule);
            }
            set
            {
            }
        }
        
        public override Type FinderType
        {
            get
            {
                return typeof(Galsanex.Platform.Application.Views.FeatureModuleView);
            }
        }
    }

}
}
