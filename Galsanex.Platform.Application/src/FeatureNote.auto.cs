/*
 * Maps a free-text note attached to one feature onto its tw_FeatureNote data row, with CRUD logic,
 * a delete hook, an extended view and a pick list. Every data call opens a new PlatformDataContext
 * on the features connection string that Feature.App supplies. App adds lookup and creation scoped
 * to a FeatureID, and FeatureNotePickList turns search results, sorted by Note, into label/value
 * items.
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
using tw_FeatureNote = Galsanex.Platform.Application.Data.tw_FeatureNote;
namespace Galsanex.Platform.Application
{
[Galsanex.Common.Lib.Application.MultipointUpdatesAttribute(new string[] { "Galsanex.OtherFeaturesServer" })]
[Galsanex.Platform.Application.FeatureNote.CascadingDelete()]
public partial class FeatureNote: GalsanexPlatformObject<FeatureNote,tw_FeatureNote>
{
        
    
// Primary key; new records get a generated GUID, and views keep it hidden and read-only.
[PrimaryKey()]
[NewValue(NewValue.SpecialValue.NewGuid)]
[Galsanex.Common.Lib.Application.IsRequired()]
[Galsanex.Common.Admin.Views.NiceName("Feature Note")]
[Galsanex.Common.Admin.Views.Sortable()]
[Galsanex.Common.Admin.Views.DataField()]
[Galsanex.Common.Admin.Views.DoNotEncode()]
[Galsanex.Common.Admin.Views.Hidden()]
[Galsanex.Common.Admin.Views.Disabled()]
public System.Guid FeatureNoteID
{ 
    get; 
    set; 
}
    
// Required owning Feature, picked from Feature.FeaturePickList; the ForeignKey attribute supplies
// Feature.Title as the FeatureTitle column of Full.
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
    
// Required, searchable text edited in a text area; new records start with an empty string, and no
// length limit is declared.
[Galsanex.Common.Lib.Application.IsRequired()]
[Galsanex.Common.Admin.Views.NiceName("Note")]
[Galsanex.Common.Admin.Views.DataField()]
[Galsanex.Common.Admin.Views.DoNotEncode()]
[Galsanex.Common.Admin.Views.Searchable()]
[Galsanex.Common.Admin.Views.IsTextArea()]
[Galsanex.Common.Lib.Application.NewValue("")]
public string Note
{ 
    get; 
    set; 
}
    
// Created and Modified both start from the DateTime_Min special value on new records and are shown
// read-only with date, time and time-zone abbreviation.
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
    
// Nullable and read-only in views, with no default declared; ModifiedBy is marked the same way.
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
    
[Galsanex.Common.Lib.Application.IsRequired()]
[Galsanex.Common.Admin.Views.NiceName("Modified")]
[Galsanex.Common.Admin.Views.Sortable()]
[Galsanex.Common.Admin.Views.DataField()]
[Galsanex.Common.Admin.Views.DoNotEncode()]
[Galsanex.Common.Admin.Views.Disabled()]
[Galsanex.Common.Lib.DatetimeDisplay(Display=Galsanex.Common.Lib.DatetimeDisplayEnum.DatePlusTimePlusTzAbr)]
[Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.DateTime_Min)]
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
    
    public FeatureNote(): base()
    {
    }
    
    public FeatureNote(tw_FeatureNote obj): base(obj)
    {
    }
    
    public override string GetConnectionString()
    {
        // Uses the same connection string as features, so notes are read and written in the
        // features database.
        return Feature.App.GetFeaturesConnectionString();
    }
    
    public override System.Data.Linq.DataContext GetDataContext()
    {
        // A new context per call, owned by the caller; CommandTimeout is in seconds, so 36000
        // allows ten hours per command.
        return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()){ CommandTimeout = 36000 };
    }
    
    protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
    {
        get
        {
            // A throwaway FeatureNote exists only to reach the instance GetDataContext from static
            // code.
            return new FeatureNote().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext;
        }
    }
    
    public override int GetSystemClassId()
    {
        // Every call throws, because no system class id is assigned to this type.
        throw new Exception("The type FeatureNote does not have its SystemClassId set!");
    }
    
    public override string SecurableName
    {
        get
        {
            return "FeatureNote";
        }
    }
    
// CRUD logic keyed by System.Guid whose searches return FeatureNote.Full rows.
public class App: GalsanexCrudApplicationLogic<FeatureNote,tw_FeatureNote,FeatureNote.Full,System.Guid,FeatureNote.App>
{
    
    /// <summary>
    /// A supplied modifier is changed in place, so the FeatureID filter stays on it for later
    /// calls; null gets a fresh one.
    /// </summary>
    public static Galsanex.Common.Lib.PagedResult<FeatureNote.Full> GetByFeatureID(System.Guid FeatureID, Galsanex.Common.Lib.QueryModifier modifier = null)
    {
        modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();
        modifier.AddColumnFilter(new ColumnFilter("FeatureID", "System.Guid", FeatureID.ToString()));
        return Search(modifier);
    }
    
    public static FeatureNote NewWithFeatureID(System.Guid FeatureID)
    {
        // FeatureID is passed through the New parameter dictionary so the note starts linked to
        // that feature.
        var @this = New(new ParameterDictionary().AddTo("FeatureID", FeatureID));
        return @this;
    }
}
    
    public class SystemFilters
    {
    }
    
public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
{
    public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
    {
        var result = ValidationResultCollection.Success;
        // Only FeatureNote objects are examined; anything else returns Success unchanged.
        var obj = to_delete as Galsanex.Platform.Application.FeatureNote;
        if (obj == null)
            return result;
        
        // The scope is completed only when the result is still successful.
        using(var tx = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted()){
            string message = "";
            
            // The confirmation prompt is added only while message has text and the result is still
            // successful, at the Information level.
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
    
    [XmlType("FeatureNoteFull", Namespace = "https://www.jalmevo.com/schemas/FeatureNoteFull")]
    public partial class Full: FeatureNote, IExtend<FeatureNote,FeatureNote.Full>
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
        /// Title of the linked feature, the FeatureTitle column named by the ForeignKey attribute
        /// on FeatureID.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.NiceName("Feature")]
        public string FeatureTitle { get; set; }
        
        public string AbbreviatedText { get; set; }
        
    }
    
    public partial class FeatureNotePickList : PickList
    {
        /// <summary>
        /// A key that is not a ParameterDictionary, including null, becomes an empty dictionary,
        /// giving an unfiltered search sorted by Note.
        /// </summary>
        public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            var autocomplete = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem>();
            var modifier = QueryModifier.EnsureDefaultSorting(null, "Note");
            PagedResult<FeatureNote.Full> list = null;
            var should_search = true;

            ParameterDictionary dict = (key as ParameterDictionary) ?? new ParameterDictionary();

            // Only a non-null entry stored under "FeatureNote" adds a search, passed to AddSearch
            // under that same name.
            if (dict != null && dict.ContainsKey("FeatureNote"))
            {
                var n = dict["FeatureNote"];
                if (n != null)
                    modifier.AddSearch("FeatureNote", n.ToString());
            }

            if (should_search)
                list = FeatureNote.App.Search(modifier);

            // An empty or missing result becomes a single "None to display" item with a null
            // value.
            if (list == null || list.TotalRecords == 0) {
                return new System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem>()
                    { new PickListItem("None to display", (string)null) };
            }

            // Each item's label is the whole Note text and its value the note's GUID string, so
            // long notes give long labels.
            foreach(FeatureNote.Full item in list)
                autocomplete.Add(new PickListItem(Convert.ToString(item.Note), Convert.ToString(item.FeatureNoteID)));
            return autocomplete;
        }
        
        /// <summary>
        /// Assignments are ignored, so the reported type is always FeatureNote.
        /// </summary>
        public override Type OperatingOnType
        {
            get
            {
                return typeof(FeatureNote);
            }
            set
            {
            }
        }
        
        public override Type FinderType
        {
            get
            {
                return typeof(Galsanex.Platform.Application.Views.FeatureNoteView);
            }
        }
    }

}
}
