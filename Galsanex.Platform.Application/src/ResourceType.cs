/*
 * Defines the ResourceType entity, mapped to the tw_ResourceType table, whose attributes supply
 * required flags, lengths, new-record defaults and display templates. The nested App class does
 * the search and CRUD work and picks a default type id. The nested CascadingDelete runs in a
 * read-committed transaction and either blocks a delete or first deletes the Resources that use
 * the type. The pick list and the IFilterable count both query through a fresh
 * PlatformDataContext. That context comes from NewDataContext, and each call site disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Transactions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using System.Data;
using System.ComponentModel;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;



using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application 
{
        /// <summary>
        /// GenerateOrder lists the field order. ResourceType.CascadingDelete names the nested class
        /// declared further down, which holds the pre-delete dependency check for Resources.
        /// </summary>
        [HasDefaultTrait]
        [GenerateOrder(new string[] { "ResourceTypeID", "Color", "Title", "Description", "Default" })]
        [ResourceType.CascadingDelete]
        public class ResourceType : GalsanexPlatformObject<ResourceType, tw_ResourceType>, IFilterable
        {
            #region Mapped properties
            
   	       	/// <summary>
	        /// Corresponds to column ResourceTypeID in database table tw_ResourceType
	        /// </summary>   
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Resource Type")]
            [Sortable] 
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public System.Guid ResourceTypeID 
            { 
              // Primary key. NewValue requests a fresh Guid for new records, and Hidden and
              // Disabled keep it out of editable form input.
              get;
              set;
            }
            
   	       	/// <summary>
	        /// Corresponds to column Color in database table tw_ResourceType
	        /// </summary>   
            [IsRequired]
            [NiceName("Color")]
            [StringLength(20)]
            [NewValue("")]
            [PicklistField(PicklistName=typeof(CalendarColorPickList), AllowBlank=false, Mode=PicklistMode.Simple, AllowNew=false, DisplayOverrideTemplate = "{{#empty Value}}<div style=\"border: solid 1px #999;height:22px\">{{Value}}</div>{{/empty}}{{#notEmpty Value}}<div class=\"x-cal-{{Value}}-ad\" style=\"height:22px\">&nbsp;&nbsp;&nbsp;&nbsp;</div>{{/notEmpty}}")]
            [TemplateColumnDisplay(TemplateText = "<div class=\"x-cal-{{Color}}-ad\" style=\"height:22px\">&nbsp;&nbsp;&nbsp;&nbsp;</div>")]
            [Searchable]
            [Sortable] 
            [DataField]
            [DoNotEncode]
            public string Color 
            { 
              // The picklist display template shows a bordered box with the raw text when Color is
              // empty. Otherwise it shows a swatch whose CSS class is built from the value, so
              // "red" renders with class "x-cal-red-ad". The grid column uses the same class
              // pattern.
              get;
              set;
            }
            
   	       	/// <summary>
	        /// Corresponds to column Title in database table tw_ResourceType
	        /// </summary>   
            [IsRequired]
            [NiceName("Title")]
            [StringLength(100)]
            [NewValue("")]
            [Searchable]
            [Sortable] 
            [DataField]
            [DoNotEncode]
            public string Title 
            { 
              get;
              set;
            }
            
   	       	/// <summary>
	        /// Corresponds to column Description in database table tw_ResourceType
	        /// </summary>   
            [NiceName("Description")]
            [StringLength(1000)]
            [NewValue("")]
            [Searchable]
            [Sortable] 
            [DataField]
            [DoNotEncode]
            [IsTextArea]
            public string Description 
            { 
              get;
              set;
            }
            
   	       	/// <summary>
	        /// Corresponds to column Default in database table tw_ResourceType
	        /// </summary>   
            [NiceName("Default")]
            [NewValue(false)]
            [BoolDisplay("Yes", "No", "unknown")]
            [Sortable] 
            [DataField]
            [DoNotEncode]
            public Boolean Default 
            { 
              // Marks the preferred type; App.GetDefaultResourceTypeID returns the first row with
              // Default set to true before falling back to the first row.
              get;
              set;
            }
            
   	       	/// <summary>
	        /// Corresponds to column Created in database table tw_ResourceType
	        /// </summary>   
            [IsRequired]
            [NiceName("Created")]
            [NewValue(NewValue.SpecialValue.BlankDatetime)]
            [DatetimeDisplay(Display=DatetimeDisplayEnum.DateAndTime)]
            [Disabled]
            [Sortable] 
            [DataField]
            [DoNotEncode]
            public System.DateTime Created 
            { 
              // New records start from the BlankDatetime special value. Disabled keeps the field
              // read-only in forms.
              get;
              set;
            }
            
   	       	/// <summary>
	        /// Corresponds to column CreatedBy in database table tw_ResourceType
	        /// </summary>   
            [NiceName("Created By")]
            [Disabled]
            [Sortable] 
            [DataField]
            [DoNotEncode]
            public Nullable<System.Guid> CreatedBy 
            { 
              get;
              set;
            }
            
   	       	/// <summary>
	        /// Corresponds to column Modified in database table tw_ResourceType
	        /// </summary>   
            [IsRequired]
            [NiceName("Modified")]
            [NewValue(NewValue.SpecialValue.BlankDatetime)]
            [DatetimeDisplay(Display=DatetimeDisplayEnum.DateAndTime)]
            [Disabled]
            [Sortable] 
            [DataField]
            [DoNotEncode]
            public System.DateTime Modified 
            { 
              get;
              set;
            }
            
   	       	/// <summary>
	        /// Corresponds to column ModifiedBy in database table tw_ResourceType
	        /// </summary>   
            [NiceName("Modified By")]
            [Disabled]
            [Sortable] 
            [DataField]
            [DoNotEncode]
            public Nullable<System.Guid> ModifiedBy 
            { 
              get;
              set;
            }
            #endregion

            #region Constructors
            public ResourceType()
            {
                      
            }

            // Wraps an existing tw_ResourceType data row by passing it to the base object.
            public ResourceType(tw_ResourceType obj)
                : base(obj)
            {

            }
            #endregion

            #region Logic
            

            public override System.Data.Linq.DataContext GetDataContext()
            {
                // DataContext.CommandTimeout is measured in seconds, so commands through this
                // context may run for 36000 seconds before timing out. A new context is returned
                // on every call.
                return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
            }

            protected static PlatformDataContext NewDataContext
            {
                
                // A throwaway ResourceType instance is built only to reach the instance
                // GetDataContext and its connection string. Every read returns a new context,
                // which the caller must dispose.
                get { return new ResourceType().GetDataContext() as PlatformDataContext; }
            }

            #endregion
            
            #region IFilterable Support
            // Explicit interface implementation, so it is reachable only through an IFilterable
            // reference. The argument is used as a FilterID on the query modifier.
            int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
            {
                QueryModifier to_modify = new QueryModifier { FilterID = FilterIDOrFilterConditionID };

                using (PlatformDataContext ctx = NewDataContext)
                {
                    // search_query builds the base query for the full type, and Apply then narrows
                    // it by the filter in to_modify.
                    IQueryable<ResourceType.Full> query = ResourceType.App.search_query(ctx, to_modify);

                    // Count runs the SQL immediately. It has to happen inside the using block
                    // because the query is deferred and needs the context to still be open.
                    var to_return = query.Apply(ctx, to_modify).Count();

                    return to_return;
                }
            }
            #endregion

            #region GalsanexObject Overrides
            public override int GetSystemClassId()
            {
                // Calling this always throws, so nothing that asks for a system class id can
                // succeed for this type.
                throw new Exception("The type ResourceType does not have its SystemClassId set!");
            }

            public override string SecurableName
            {
                // Fixed name under which permissions for this type are looked up.
                get { return "ResourceType"; }
            }
            #endregion

            #region Application Logic
            public class App : GalsanexCrudApplicationLogic<ResourceType, tw_ResourceType, ResourceType.Full, Guid, ResourceType.App>
            {
                /// <summary>
                /// Searches with no modifier and looks only at the rows in PagedData. If the page
                /// holds A (Default false) and B (Default true), B's id is returned. If neither is
                /// marked default, A's id is returned as the first row.
                /// </summary>
                public static Guid GetDefaultResourceTypeID()
                {
                    Guid? result = null;

                    PagedResult<ResourceType.Full> possibles = ResourceType.App.Search(null);

                    if (possibles != null && possibles.PagedData.Count > 0)
                    {
                        ResourceType.Full default_possible = possibles.PagedData.Where(i => i.Default == true).FirstOrDefault();

                        if (default_possible != null)
                            result = default_possible.ResourceTypeID;
                        else
                            result = possibles.PagedData[0].ResourceTypeID;
                    }

                    // result stays null when the search returns null or an empty page, and that
                    // case surfaces as an exception instead of an empty Guid.
                    if (!result.HasValue)
                        throw new Exception("Please add a Resource Type before adding Notes.");

                    return result.Value;
                }
            
                #region Constructors
                public App()
                {
                
                }
                #endregion
            }

            public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
            {
                /// <summary>
                /// Anything that is not a ResourceType passes through with success. Otherwise,
                /// without confirmation, the existence of dependent Resources is turned into a
                /// blocking exception result. With confirmation, each of them is deleted first.
                /// </summary>
                public override ValidationResultCollection OnBeforeDelete(object to_delete, Boolean Confirmed, DataContext ctx)
                {
                    var to_return = ValidationResultCollection.Success;

                    ResourceType to_del = to_delete as ResourceType;

                    if (to_del == null) return to_return;

                    // The child deletes share this read-committed scope. Leaving the using block
                    // without Complete discards them.
                    using (var ts = TransactionHelper.NewReadCommitted())
                    {
                        string delete_html = "";
                        int line_items = 0;

                        var resources = Resource.App.GetByResourceTypeID(to_del.ResourceTypeID, null);
                        if (resources != null && resources.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
                                // Each child Delete result is merged with +=, so a single failed
                                // child makes to_return unsuccessful and stops the commit.
                                foreach (var r in resources) to_return += Resource.App.Delete(r.ResourceID, true);
                            }
                            else
                            {
                                // TotalRecords is nullable, and GetValueOrDefault turns null into
                                // 0. With 3 dependent Resources the message reads "Cannot delete
                                // because 3 Resources are using this Resource Type."
                                line_items = resources.TotalRecords.GetValueOrDefault();
                                if (line_items > 0) to_return += ValidationResult.Exception($"Cannot delete because <b>{resources.TotalRecords}</b> Resources are using this Resource Type.");
                            }
                        }

                        if (!String.IsNullOrEmpty(delete_html) && to_return.WasSuccessful) to_return.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + delete_html });
                        // Complete is called only when every accumulated result succeeded. An
                        // unconfirmed delete with dependents therefore commits nothing.
                        if (to_return.WasSuccessful) ts.Complete();

                        return to_return;
                    }
                }
            }


            #region Full Declarations
            // XmlType gives the full variant its own XML type name and namespace, separate from
            // the base class.
            [XmlType("ResourceTypeFull", Namespace = "https://schemas.example/schemas/ResourceTypeFull")]
            public class Full : ResourceType, IExtend<ResourceType, ResourceType.Full>
            {
                public Full() { }
                /// <summary>
                /// Copies values from an arbitrary source object onto this instance through
                /// ApplicationCommon.Apply. The array overload below does the same from an argument
                /// array.
                /// </summary>
                public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
                public Full(Object[] args) { ApplicationCommon.Apply(this, args); }

            }
            #endregion
            #endregion
            
            
            #region System Filters s
            public class SystemFilters
            {
            }
            #endregion
            
            #region Picklist Support
            public class ResourceTypePickList : PickList
            {
                /// <summary>
                /// The setter discards assigned values, so the pick list always reports
                /// ResourceType no matter what callers set.
                /// </summary>
                public override System.Type OperatingOnType
                {
                    get
                    {
                        return typeof(ResourceType);
                    }
                    set
                    {
                        /* intentionally left blank */
                    }
                }
	        
		        public override System.Type FinderType
		        {
				        get 
				        {		        				
					        // Finder view used with this pick list.
					        return typeof(Galsanex.Platform.Application.Views.ResourceTypeView);
				         }
		        }
	
		        /// <summary>
		        /// The contents of key are never read, so the list is the same for every caller.
		        /// Results are ordered by Title. Two types titled "Lab" and "Desk" yield items in
		        /// the order Desk, then Lab, each carrying its id as text.
		        /// </summary>
		        public override List<PickListItem> GetItems(object key)
		        {
        	
					        List<PickListItem> to_return = new List<PickListItem>();
        			
					        // Builds a query modifier that falls back to sorting by Title, since
					        // no modifier is passed in.
					        QueryModifier query = QueryModifier.EnsureDefaultSorting(null, "Title");
        			
					        PagedResult<Galsanex.Platform.Application.ResourceType.Full> results = null;
        			
					        Boolean needs_query = true;

					        if (!(key is ParameterDictionary)) key = new ParameterDictionary();

					        if (key is ParameterDictionary)
					        {
                
					        }

					        if (needs_query) results = ResourceType.App.Search(query);
        			
        			
					        // With no rows, a single "None to display" item with a null value is
					        // returned, so the list shown is never empty.
					        if (results == null || results.TotalRecords == 0)
     					    {
       						    return new List<PickListItem>() { new PickListItem("None to display", null) };
					        }

 					        foreach (var r in results) to_return.Add(new PickListItem(r.Title.ToString(), r.ResourceTypeID.ToString()));
        			
					        return to_return;
		        }    

            }
            #endregion

        }
    
    
}
