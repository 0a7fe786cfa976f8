/*
 * Defines the picklist item, one ordered option with a title, value, and default and active flags
 * that belongs to a picklist, along with its application logic, delete hook, extended type and
 * drop-down source. PicklistItem.App.GetByPicklistID is the lookup that Picklist.App.Copy and
 * Picklist's cascading delete use to find a picklist's items. The App.Update overload that takes a
 * key and a change dictionary fills in Value from Title when no Value is supplied, then hands off
 * to the generic update. PicklistItemPickList offers only active items, sorted by Order and
 * optionally narrowed to one picklist through a PicklistID entry in the key.
 */
using System;
using System.Transactions;
using System.Web.UI;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Reflection.Emit;
using System.Net.Mail;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using PicklistItem = Galsanex.Platform.Application.PicklistItem;
using Galsanex.Common.Lib.Helpers;
using C = Galsanex.Platform.Application.PicklistItem;
namespace Galsanex.Platform.Application
{
 [OrderedTrait("PicklistID")]
 [HasDefaultTrait("Default", "PicklistID")]
 [GenerateOrder("PicklistItemID", "PicklistID", "Title", "Value", "Order", "Default", "Active" )]
 [PicklistItem.CascadingDelete]
 public class PicklistItem : GalsanexPlatformObject<PicklistItem,tw_PicklistItem>// treat all strings as non-encoded (this is safe due to output encoding)
  {
    [PrimaryKey()][NewValue(NewValue.SpecialValue.NewGuid) ,IsRequired() , NiceName("Drop-Down List Item"),Sortable, DataField,DoNotEncode,Hidden, Disabled ]
     public Guid PicklistItemID{  get; set; }
    /// <summary>
    /// The PicklistField attribute edits this field through Picklist.PicklistPickList in Hybrid
    /// mode. The ForeignKey attribute names Picklist's Title and the PicklistTitle property that
    /// Full declares.
    /// </summary>
    [PicklistField (PicklistName = typeof(Picklist.PicklistPickList), Mode = PicklistMode.Hybrid)]
    [IsRequired()][ForeignKey(typeof(Picklist), "Title", "PicklistTitle", "Picklist") ,NiceName("Drop-Down List"),Sortable, DataField,DoNotEncode]
     public Guid PicklistID{  get; set; }
    [IsRequired() ,NiceName("Title"),Sortable, DataField,DoNotEncode, StringLength(100),Searchable,NewValue("")]
     public string Title{  get; set; }
    /// <summary>
    /// Value may be left blank on edit, because the Update overload below derives it from Title
    /// when it is missing.
    /// </summary>
    [NiceName("Value"),Sortable, DataField,DoNotEncode, StringLength(100),Searchable,NewValue("")]
     public string Value{  get; set; }
    [IsRequired() ,NiceName("Order"),Sortable, DataField,DoNotEncode,Searchable]
     public int Order{  get; set; }
    [NiceName("Default"),Sortable, DataField,DoNotEncode,BoolDisplay("Yes","No","unknown"),NewValue(false)]
     public bool Default{  get; set; }
    /// <summary>
    /// BoolDisplay supplies the texts for true, false and unknown; for Active, the first two are
    /// HTML span markup.
    /// </summary>
    [NiceName("Active"),Sortable, DataField,DoNotEncode,BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown"),NewValue(true)]
     public bool Active{  get; set; }
    [IsRequired() ,NiceName("Created"),Sortable, DataField,DoNotEncode, Disabled,DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime),NewValue(NewValue.SpecialValue.CreatedDate)]
     public DateTime Created{  get; set; }
    [NiceName("Created By"),Sortable, DataField,DoNotEncode, Disabled]
     public Guid? CreatedBy{  get; set; }
    [IsRequired() ,NiceName("Modified"),Sortable, DataField,DoNotEncode, Disabled,DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime),NewValue(NewValue.SpecialValue.CreatedDate)]
     public DateTime Modified{  get; set; }
    [NiceName("Modified By"),Sortable, DataField,DoNotEncode, Disabled]
     public Guid? ModifiedBy{  get; set; }
    
    //initialiser
     public PicklistItem()
      	{}
     public PicklistItem(tw_PicklistItem obj)
      	: base(obj)
    	{}

      
	//per object datacontext
 	public override System.Data.Linq.DataContext GetDataContext()
		{
			// Each call builds a new context. CommandTimeout is in seconds, so 36000 allows up to
			// ten hours per command.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
     protected static PlatformDataContext NewDataContext
        {
             get
                {
                    // Creates a throwaway instance only to reach GetDataContext, so every read of
                    // this property gives the caller a new context to own.
                    return new PicklistItem().GetDataContext() as PlatformDataContext;
                }
     }
     
    //system class id is required
    public override int GetSystemClassId()
    { throw new Exception("The type ActivityType does not have its SystemClassId set!"); }
	
 //RightsTableName
 public override string SecurableName
	{
		get { return "PicklistItem"; }
	}
	
     
     public class App : GalsanexCrudApplicationLogic<PicklistItem,tw_PicklistItem,PicklistItem.Full, Guid,PicklistItem.App>
    {
        //here you can override default bubble-to-appicationlogic method implementations
        //you can also add your own methods here, which also bubble down the chain
        
        public static PagedResult<PicklistItem.Full> GetByPicklistID(Guid PicklistID, QueryModifier modifier = null)
        {
            // A null modifier is replaced with a new one. A supplied modifier is changed in place,
            // so the PicklistID filter stays on it after the call and is added again if the same
            // modifier is reused.
            modifier = modifier ?? new QueryModifier();
            
            modifier.AddColumnFilter(new ColumnFilter("PicklistID", "System.Guid", PicklistID.ToString()));
            
            PagedResult<PicklistItem.Full> results = PicklistItem.App.Search(modifier);
            
            return results;
        }
        
        public static PicklistItem NewWithPicklistID(Guid PicklistID)
        {
            // Builds a new item through App.New with PicklistID preset, so the item starts
            // attached to that picklist.
            PicklistItem new_obj = PicklistItem.App.New(new ParameterDictionary().AddTo("PicklistID", PicklistID));
            
            return new_obj;
        }
           
		/// <summary>
		/// This hides the inherited static Update that has the same signature. Only calls made
		/// through PicklistItem.App reach the key generation here; calls qualified with the generic
		/// base class bypass it.
		/// </summary>
		public static new ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
		{
            //automated key-name ' value' generation
            //do not regenerate key value if values has been explicitly supplied
			string Value =  Changes.GetValueOr("Value",(string)null);
			//update key value with our generated option
			if( string.IsNullOrEmpty(Value))
			{
				// An explicitly supplied non-empty Value always wins. Value is rebuilt from the
				// title with TextHelper.MakeKeyName only when it is missing or empty and a
				// non-empty Title is present.
				string Title = Changes.GetValueOr("Title",(string)null);
				if(!string.IsNullOrEmpty(Title))
				{
					Value =  TextHelper.MakeKeyName(Title);
					// This writes into the caller's Changes dictionary, so the generated Value is
					// saved with the other changes and stays visible to the caller afterwards.
					Changes["Value"] = Value;
				}
			}
			
		//using default, generated code to call Update procedure
			return GalsanexCrudApplicationLogic<PicklistItem, tw_PicklistItem, PicklistItem.Full, Guid, PicklistItem.App>.Update(PrimaryKeyID, Changes);

		}
        
        
    }
    //system filters
     public class SystemFilters
    {
            
    }
    
    public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
    {
        public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
        {
            var rc = ValidationResultCollection.Success;
            
            // Any object other than a PicklistItem passes through as a success.
            var picklistItem = to_delete as Platform.Application.PicklistItem;
            if (picklistItem == null)
                return rc;

            using (TransactionScope ts = TransactionHelper.NewReadCommitted())
            {
                // extra stays empty, so no confirmation prompt is added; with rc still successful,
                // the scope completes and the delete proceeds.
                string extra = "";
                
                
                // nothing here yet
                if (!string.IsNullOrEmpty(extra) && rc.WasSuccessful)
                    rc.AddResult(new ValidationResult
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation_Required,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + extra
                    });
                    
                if (rc.WasSuccessful)
                     ts.Complete();
                
                return rc;
            }            
        }

        public CascadingDelete()
        {}
    }
    
    [System.Xml.Serialization.XmlType("PicklistItemFull", Namespace="https://www.vendor.example/schemas/PicklistItemFull")]
    public class Full : PicklistItem, IExtend<PicklistItem,Full>
    { 
        public Full() { }

	public Full(object obj)
	{
		ApplicationCommon.Apply(this, obj);
	}
	public Full(params object[] args)
	{
		ApplicationCommon.Apply(this, args);
	}     
        /// <summary>
        /// Holds the parent picklist's title for display. Its name matches the one given in the
        /// ForeignKey attribute on PicklistID.
        /// </summary>
        [DataField,NiceName("Drop-Down List")]
        public string PicklistTitle { get; set; }
    }
    public class PicklistItemPickList : Galsanex.Common.Admin.Views.PickList
	{
 		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> list = new List<PickListItem>();
			// Sorting by Order makes the options appear in their stored sequence.
			QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Order");
			PagedResult<PicklistItem.Full> results = null;

			bool valid = true;
			// A key that is not a ParameterDictionary becomes an empty one, which leaves only the
			// Active filter, so every active item of every picklist is listed.
			var key2 = key as ParameterDictionary ?? new ParameterDictionary();

			if(valid)
			{
				// Inactive items are never offered.
				qm.AddColumnFilter(new ColumnFilter("Active", "System.Boolean", "true"));
				// A PicklistID in the key is matched as a Guid string, so a key holding one
				// picklist's Guid limits the options to that picklist's active items.
				object picklistId = key2.GetValueOr("PicklistID", (object)null);
				if (picklistId != null)
					qm.AddColumnFilter(new ColumnFilter("PicklistID", "System.Guid", picklistId.ToString()));
				results = App.Search(qm);
			}
			
			if (results == null || results.TotalRecords == 0)
			{
                // An empty result still returns a single placeholder entry whose value is null.
                return new List<PickListItem> { new PickListItem("None to display", null) };
			}


			// The option value is the item's own PicklistItemID, not its Value field.
			foreach (PicklistItem.Full o in results)
				 list.Add(new PickListItem(o.Title.ToString(), o.PicklistItemID.ToString()));

			
			return list;
		 }

		public override Type OperatingOnType
		{
            get { return typeof(PicklistItem); }
			set {  }
		}
		public override Type FinderType
		{
            get { return typeof(Galsanex.Platform.Application.Views.PicklistItemView); }
		}
	}
  }

}//ns
