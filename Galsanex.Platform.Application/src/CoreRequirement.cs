/*
 * Defines the CoreRequirement record, mapped onto the tw_CoreRequirement data row, with attributes
 * on each property giving its display name, length limit and default for new records. The nested
 * App copies a course template's core requirement area ties onto a course inside one transaction.
 * The nested CascadingDelete handles CoreRequirementJoin rows tied to a requirement: unconfirmed,
 * it only counts them into a question message, and confirmed, it deletes them one by one. The pick
 * list lists requirements sorted by Title, optionally filtered by ID.
 */
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Xml.Serialization;
using System.Transactions;
using static System.Char;
using Galsanex.Platform.Application.Data;
   
namespace Galsanex.Platform.Application
{
    /// <summary>
    /// OrderPropertyName points at the Order property below, and the CascadingDelete attribute
    /// names the nested type of that name defined further down.
    /// </summary>
    [OrderedTrait(OrderPropertyName = "Order")]
    [CoreRequirement.CascadingDelete]
    public class CoreRequirement : GalsanexPlatformObject<CoreRequirement, Data.tw_CoreRequirement>
    {
        #region Class properties
        
        #region CoreRequirementID 
        /// <summary>
        /// A fresh GUID is the new-record default, and the key is hidden and disabled, so it is
        /// never typed in by hand.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NEW_GUID)]
        [IsRequired]
        [NiceName("Core Requirement")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid CoreRequirementID { get; set; }            
        #endregion

        #region Title 
        /// <summary>
        /// Title is what the pick list shows as item text; DisplayTitle below has the same
        /// 100-character limit and empty-string default but is not used by the code here.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }            
        #endregion

        #region DisplayTitle 
        [IsRequired]
        [NiceName("Display Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string DisplayTitle { get; set; }            
        #endregion

        #region Order 
        /// <summary>
        /// Order is the property named by OrderedTrait on the class, and it has no NewValue
        /// default, unlike most fields here.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }            
        #endregion

        #region Active 
        /// <summary>
        /// BoolDisplay gives the markup shown for true, false and unknown values.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown")]
        [NewValue(true)]
        public bool Active { get; set; }            
        #endregion

        #region Created 
        /// <summary>
        /// Created and Modified both default to the current time when a record is new; the matching
        /// CreatedBy and ModifiedBy are nullable and have no default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NOW)]
        public DateTime Created { get; set; }            
        #endregion

        #region CreatedBy 
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }            
        #endregion

        #region Modified 
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NOW)]
        public DateTime Modified { get; set; }            
        #endregion

        #region ModifiedBy 
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }            
        #endregion
        
        #endregion
                
        #region Constructors 
        
        public CoreRequirement() : base() { }
        /// <summary>
        /// Wraps an existing tw_CoreRequirement data row in the business object.
        /// </summary>
        public CoreRequirement(Data.tw_CoreRequirement obj) : base(obj) { }
        
        #endregion
        
        #region Abstract implementations 
        
        public override DataContext GetDataContext()
        {
            // Every call builds a new context, and CommandTimeout is in seconds, so 36000 allows a
            // command up to ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway CoreRequirement only to reach the instance method GetDataContext, so
        /// each read of this property yields a separate context.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new CoreRequirement().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            // Always throws, so any caller that needs this type's system class id fails here.
            throw new Exception("The type CoreRequirement does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "CoreRequirement";
            }
        }      
        
        #endregion 
        
        #region Nested type: App
        
        /// <summary>
        /// Holds the CRUD logic for CoreRequirement, keyed by Guid, and adds the template-to-course
        /// copy.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<CoreRequirement, Data.tw_CoreRequirement, CoreRequirement.Full, Guid, CoreRequirement.App>
        {
            //-----------------------------------------------------------------------------------------
            public static ValidationResultCollection AttachToCourseFromCourseTemplate(Guid CourseTemplateID, Guid CourseID)
            {
                // The whole copy runs in one read-committed scope; an early return leaves the
                // scope without Complete, so ties created before a failed update are not
                // committed.
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection vr = ValidationResultCollection.Success;
                    //get all the ties to the courstemplate id
                    List<CoreRequirementAreaJoinCourseTemplate.Full> CRAJCT = CoreRequirementAreaJoinCourseTemplate.App.GetByCourseTemplateID(CourseTemplateID, null).PagedData;
                    //loop through and make a copy
                    if (CRAJCT != null && CRAJCT.Count > 0)
                    {
                        //get all the CRAJCs for this course
                        List<CoreRequirementAreaJoinCourse.Full> CRAJCs = CoreRequirementAreaJoinCourse.App.GetByCourseID(CourseID, null).PagedData;
                        foreach (CoreRequirementAreaJoinCourseTemplate.Full tpl in CRAJCT)
                        {
                            // Skips areas the course already has; for a template with areas A, B
                            // and C and a course already tied to B, only A and C get new ties.
                            if (CRAJCs != null && CRAJCs.Where(x => x.CoreRequirementAreaID == tpl.CoreRequirementAreaID).Count() > 0)  continue;    //skip this one
                            //new tie to course
                            CoreRequirementAreaJoinCourse CRAJC = CoreRequirementAreaJoinCourse.App.NewWithCoreRequirementAreaID(tpl.CoreRequirementAreaID);
                            CRAJC.CourseID = CourseID;
                            vr += CoreRequirementAreaJoinCourse.App.Update(CRAJC);
                            // Stops at the first failed update, returning the accumulated results
                            // without completing the transaction.
                            if (!vr.WasSuccessful) return vr;
                        }
                    }
                    // A template with no ties skips the loop, so the scope completes with nothing
                    // changed.
                    if (vr.WasSuccessful) ts.Complete();
                    return vr;
                }
            }
            
        }
        

        #endregion 
        
        #region Nested type: SystemFilters
		/// <summary>
		///  A set of particular Search Filters used to show subsets of a certain record. 
		/// </summary>
		public class SystemFilters
		{
		}
		#endregion 
		
		#region Nested type: Full
		/// <summary>
		///  A class representing all the data in a given record 
		/// </summary>
        [XmlType( "CoreRequirementFull", Namespace = "https://www.jalmevo.com/schemas/CoreRequirementFull" )]
        public class Full : CoreRequirement, IExtend<CoreRequirement, CoreRequirement.Full>
	    {
	        public Full() : base() { }
	        /// <summary>
	        /// Fills the new instance from obj through ApplicationCommon.Apply; the object[]
	        /// overload does the same with an argument array.
	        /// </summary>
	        public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
	        public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }
	    }
		#endregion 

        #region Nested type: CascadingDelete
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            //-------------------------------------------------------------------------------
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                // Starts from success so that, with no dependent joins, the delete proceeds with
                // no message.
                ValidationResultCollection result = ValidationResultCollection.Success;
                
                //Ensure that record exists
                CoreRequirement item = to_delete as CoreRequirement;    
                // Anything that is not a CoreRequirement, including null, passes through
                // unchecked.
                if(item == null) return result;
                
                using (TransactionScope mainScope = TransactionHelper.NewReadCommitted())
                {
                    //string to accumulate errors and confirmations, if they are not confirmed
                    string Confirm = "";
                         
                    //-----------------------------------------------------------------------------
                    //See if there are CoreRequirementJoins tied to this Core Requirement
                    int TotalRecords = 0;
                    // Looks up every CoreRequirementJoin for this requirement, with no query
                    // modifier.
                    PagedResult<CoreRequirementJoin.Full> CoreRequirementJoin_results = CoreRequirementJoin.App.GetByCoreRequirementID(item.CoreRequirementID, null );
                    if (CoreRequirementJoin_results != null && CoreRequirementJoin_results.TotalRecords > 0)
                    {
                        //if they are confirmed, perform all the related deletions
                        if(Confirmed)
                        {
                            // When confirmed, each join is deleted with its own confirmation flag
                            // set, and the first failure returns at once so the scope is not
                            // completed.
                            foreach(CoreRequirementJoin.Full CoreRequirementJoin_item in CoreRequirementJoin_results)
                            {
                                result += CoreRequirementJoin.App.Delete(CoreRequirementJoin_item.CoreRequirementJoinID, true);
                                if (!result.WasSuccessful) return result;
                            }
                        }
                        //else, add a confirmation message
                        else
                        {
                            // When not confirmed nothing is deleted; three joins would append
                            // "<b>3</b> Core Requirement Joins will also be deleted.<br/>" to the
                            // pending message.
                            TotalRecords = CoreRequirementJoin_results.TotalRecords.GetValueOrDefault(); 
                            if (TotalRecords > 0) Confirm += string.Format("<b>{0}</b> Core Requirement Joins will also be deleted.<br/>",TotalRecords);
                        }
                    }
                    //----------------------------------------------- 

			        //see if we have a confirmation to add, since there are not errors
			        if(!string.IsNullOrEmpty(Confirm) && result.WasSuccessful) result.AddResult( new ValidationResult(){ ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.QUESTION, Message = "Are you sure you want to delete this record?<br/><br/>" + Confirm });
                    
                    // Completes the scope only on success, so a failed join delete undoes the
                    // joins deleted before it.
                    if (result.WasSuccessful) mainScope.Complete();
                    return result;
                }
            }                
        }            
        #endregion
        
        #region Nested type: CoreRequirementPickList
        public class CoreRequirementPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                // return the items for the picklist
                    var items = new List<PickListItem>();
                    // Sorts by Title unless another sort is already set.
                    QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");
                    Galsanex.Common.Lib.PagedResult<CoreRequirement.Full> results = null;
                    // Always true here, so the search below always runs.
                    bool GalsanexCrudApplicationLogicDoSearch = true;
                    ParameterDictionary queryParams = key as ParameterDictionary;

                    // The key is read only when it is a ParameterDictionary with a
                    // CoreRequirementID entry; any other key gives the full sorted list.
                    if(queryParams != null && queryParams.ContainsKey("CoreRequirementID"))
                    {
                        var CoreRequirementIDFilter = queryParams["CoreRequirementID"];
                        if(CoreRequirementIDFilter != null)
                            qm.AddSearch("CoreRequirementID", CoreRequirementIDFilter.ToString());
                    }
                    
                    if(GalsanexCrudApplicationLogicDoSearch)results = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogicBase<CoreRequirement, Data.tw_CoreRequirement, CoreRequirement.Full, CoreRequirement.App>.Search(qm);
                    if(results == null || results.TotalRecords == 0) {
                        // An empty result yields a single placeholder item with a null value, not
                        // an empty list.
                        return new List<PickListItem>(){ new PickListItem("None to display",(string)null) };
                    }
                    // Each item shows Title and carries the CoreRequirementID as a string value.
                    foreach(var item in results)
                        items.Add(new PickListItem(System.Convert.ToString(item.Title), System.Convert.ToString(item.CoreRequirementID)));

                return items;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(CoreRequirement);
                }
                // The setter discards its value, so the type is always CoreRequirement.
                set
                {
                }
            }

            public override Type FinderType
            {
                get
                {
                    // Names the view type used as this pick list's finder.
                    return typeof(Galsanex.Platform.Application.Views.CoreRequirementView);
                }
            }
        }
        #endregion
        
    }

}
