/*
 * Defines the picklist entity, a titled and described record that owns a set of picklist items,
 * along with its application logic, delete hook, extended type and drop-down source.
 * Picklist.App.Copy clones a picklist and each item returned by PicklistItem.App.GetByPicklistID
 * inside one read-committed transaction, so the parent row and the item rows are kept or dropped
 * together. CascadingDelete.OnBeforeDelete runs in two rounds: when unconfirmed, it only counts
 * the items and asks for confirmation with that count; when confirmed, it deletes the items one by
 * one first. PicklistPickList lists every picklist sorted by title and uses the Guid as the option
 * value.
 */
using System;
using System.Transactions;
using System.Web.UI;
using System.Linq;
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
using Picklist = Galsanex.Platform.Application.Picklist;
using C = Galsanex.Platform.Application.Picklist;
namespace Galsanex.Platform.Application
{
 [GenerateOrder("PicklistID", "Title", "Description" )]
 [Picklist.CascadingDelete]
 public class Picklist : GalsanexPlatformObject<Picklist,tw_Picklist>// treat all strings as non-encoded (this is safe due to output encoding)
  {
    /// <summary>
    /// The key is filled with a fresh Guid for new records and is hidden and disabled in edit
    /// forms, so users never type it.
    /// </summary>
    [PrimaryKey(),NewValue(NewValue.SpecialValue.NewGuid),IsRequired(), NiceName("Picklist"),Sortable, DataField,DoNotEncode,Hidden, Disabled ]
     public Guid PicklistID{  get; set; }
    [IsRequired() ,NiceName("Title"),Sortable, DataField,DoNotEncode, StringLength(100),Searchable]
     public string Title{  get; set; }
    [NiceName("Description"),Sortable, DataField,DoNotEncode, StringLength(1000),Searchable,NewValue(""),IsTextArea]
     public string Description{  get; set; }
    [IsRequired() ,NiceName("Created"),Sortable, DataField,DoNotEncode, Disabled,DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime),NewValue(NewValue.SpecialValue.CreatedDate)]
     public DateTime Created{  get; set; }
    [NiceName("Created By"),Sortable, DataField,DoNotEncode, Disabled]
     public Guid? CreatedBy{  get; set; }
    [IsRequired() ,NiceName("Modified"),Sortable, DataField,DoNotEncode, Disabled,DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime),NewValue(NewValue.SpecialValue.CreatedDate)]
     public DateTime Modified{  get; set; }
    [NiceName("Modified By"),Sortable, DataField,DoNotEncode, Disabled]
     public Guid? ModifiedBy{  get; set; }
    
    //initialiser
     public Picklist()
      	{}
     public Picklist(tw_Picklist obj)
      	: base(obj)
    	{}

      
	//per object datacontext
 	public override System.Data.Linq.DataContext GetDataContext()
		{
			// Each call builds a new context. CommandTimeout is in seconds, so 36000 lets a single
			// command run for up to ten hours.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
     protected static PlatformDataContext NewDataContext
        {
             get
                {
                    // Creates a throwaway instance only to reach the instance method
                    // GetDataContext, so each read of this property hands the caller a separate
                    // context to own and dispose.
                    return new Picklist().GetDataContext() as PlatformDataContext;
                }
     }
     
    //system class id is required
    public override int GetSystemClassId()
    { throw new Exception("The type ActivityType does not have its SystemClassId set!"); }
	
 //RightsTableName
 public override string SecurableName
	{
		get { return "Picklist"; }
	}
	
     
     public class App : GalsanexCrudApplicationLogic<Picklist,tw_Picklist,Picklist.Full, Guid,Picklist.App>
    {
        //here you can override default bubble-to-appicationlogic method implementations
        //you can also add your own methods here, which also bubble down the chain
        
        
         public static ValidationResultCollection Copy(Guid PicklistID)
        {
            // Rejects an empty Guid before any lookup and then loads the source picklist;
            // CheckNull is given the missing-ID message for the case where Get finds nothing.
            ValidateParameter.EnsureGuidIsNotEmpty<Picklist>(PicklistID, "PicklistID","Copy", true);
            
            Picklist original = Get(PicklistID);
            ValidateParameter.CheckNull(original, "The picklist to be copied does not exist! (" + PicklistID.ToString() + ")");
            
            // Only Title and Description are carried over. The copy gets its own key, and its
            // title gains a suffix, so "Colours" becomes "Colours - Copy".
            Picklist copy = new Picklist
            {
                PicklistID = Guid.NewGuid(),
                Title = original.Title + " - Copy",
                Description = original.Description
            };
            
            // get the picklist items we'll be copying also
            var items = PicklistItem.App.GetByPicklistID(original.PicklistID, null);
            
            // The results of every save are added into rc, and rc alone decides whether the
            // transaction commits.
            ValidationResultCollection rc = new ValidationResultCollection();
            // use a transaction to ensure both copy and associated items all were copied, or none whatsoever
            using(TransactionScope ts = TransactionHelper.NewReadCommitted())
            {
            
                // An exception is caught and added to rc rather than thrown, so the scope ends
                // without Complete and nothing from this copy is kept.
                try
                {
                    // The parent copy is saved first so that its new PicklistID exists before any
                    // item row refers to it. Items are skipped entirely if this save fails.
                    rc += App.Update(copy);
                    if(rc.WasSuccessful && items != null && items.TotalRecords > 0)
                    {
                        foreach(var item in items.PagedData)
                        {
                            // Each item copy keeps Order, Title and Value but gets a new key and
                            // points at the copied picklist. It is always made Active, even when
                            // the source item was inactive, and Default is not copied.
                            var itemCopy = new PicklistItem()
                            {
                                PicklistItemID = Guid.NewGuid(),
                                PicklistID = copy.PicklistID,
                                Order = item.Order,
                                Title = item.Title,
                                Value = item.Value,
                                Active = true
                            };
                            rc += GalsanexCrudApplicationLogic<PicklistItem, tw_PicklistItem, PicklistItem.Full, Guid, PicklistItem.App>.Update(itemCopy);
                        }
                    }
                    // Completing only on full success means one failed item save rolls back the
                    // parent and all earlier items when the scope is disposed.
                    if(rc.WasSuccessful)
                        ts.Complete();
                }
                catch (Exception ex)
                { rc.Add(ex); }
            
                return rc;
            }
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
            
            // Any object other than a Picklist passes through with the success result, and no
            // items are touched.
            var picklist = to_delete as Picklist;
            if (picklist == null)
                return rc;
            
            using (TransactionScope ts = TransactionHelper.NewReadCommitted())
            {
                string extra = "";
                
                var items = PicklistItem.App.GetByPicklistID(picklist.PicklistID, null);
                if (items != null && items.TotalRecords > 0)
                {
                    int i1 = 0;
                    // Confirmed deletes remove every returned item inside this scope. Any failed
                    // item delete leaves rc unsuccessful, so the scope is not completed.
                    if (Confirmed)
                    {
                        foreach (PicklistItem.Full i in items)
                        {
                            rc += PicklistItem.App.Delete(i.PicklistItemID, true); // we are already confirmed, so don't ask again
                        }
                    }
                    else
                    {
                        
                        // When unconfirmed, nothing is deleted and the count only goes into the
                        // message; three items give "<b>3</b> Picklist Items will also be
                        // deleted." after the standard question.
                        i1 = items.TotalRecords.Value;
                        if (i1 > 0)
                            extra += string.Format("<b>{0}</b> Picklist Items will also be deleted.<br/>", i1);
                    }
                }

                // The confirmation request is added only when there is something extra to warn
                // about and no earlier step failed, so a picklist with no items is deleted without
                // a prompt.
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
    
    /// <summary>
    /// Full adds no fields to Picklist. Its constructors copy values from one object or from
    /// several via ApplicationCommon.Apply.
    /// </summary>
    [System.Xml.Serialization.XmlType("PicklistFull", Namespace="https://www.vendor.example/schemas/PicklistFull")]
    public class Full : Picklist, IExtend<Picklist,Full>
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
    }
    public class PicklistPickList : Galsanex.Common.Admin.Views.PickList
	{
 		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> list = new List<PickListItem>();
			// Sorting defaults to Title, and no filter is added, so every picklist is offered.
			QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");
			PagedResult<Picklist.Full> results = null;

			bool valid = true;
			var key2 = key as ParameterDictionary ?? new ParameterDictionary();

			if(valid)
				results = App.Search(qm);
			
			if (results == null || results.TotalRecords == 0)
			{
                // An empty result still yields one entry, "None to display", whose value is null
                // instead of a Guid string.
                return new List<PickListItem> { new PickListItem("None to display", null) };
			}


			// The option text is the title, and the option value is the PicklistID as a string.
			foreach (Picklist.Full o in results)
				 list.Add(new PickListItem(o.Title.ToString(), o.PicklistID.ToString()));

			
			return list;
		 }

		public override Type OperatingOnType
		{
            get { return typeof(Picklist); }
			// The setter ignores assignments, so OperatingOnType always reports Picklist.
			set {  }
		}
		public override Type FinderType
		{
            get { return typeof(Galsanex.Platform.Application.Views.PicklistView); }
		}
	}
  }

}//ns
