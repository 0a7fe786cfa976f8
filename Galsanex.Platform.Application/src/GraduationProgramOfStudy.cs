using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Defines a Logic Class for the <see cref="tw_GraduationProgramOfStudy"/> data context class. Use this class
    /// to expose all you data manipulation functionality.
    /// </summary>
    
    [CascadingDelete]
    [OrderedTrait]
    [global::Galsanex.Common.Lib.Application.HasDefaultTrait]
    public class GraduationProgramOfStudy : GalsanexPlatformObject<GraduationProgramOfStudy, tw_GraduationProgramOfStudy>
    {
#pragma warning disable 1591
       
        /// <summary>
        /// A new Guid is assigned on creation. The key is hidden and cannot be edited in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Graduation Program Of Study/Academic Major")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        
        public Guid GraduationProgramOfStudyID { get; set; }
        
        /// <summary>
        /// Title is required, capped at 100 characters and starts as an empty string. It is the
        /// text shown in the pick list.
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
        
        /// <summary>
        /// Code is required and limited to 10 characters, far fewer than Title. Both fields are
        /// searchable.
        /// </summary>
        [IsRequired]
        [NiceName("Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(10)]
        [NewValue("")]
        
        public string Code { get; set; }
        
        /// <summary>
        /// New records start with Default set to false.
        /// </summary>
        [IsRequired]
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        
        public bool Default { get; set; }
        
        /// <summary>
        /// Order is required but has no NewValue attribute, unlike the other required fields. The
        /// pick list sorts by it.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        
        public Int32 Order { get; set; }
        
        /// <summary>
        /// Created and Modified both start at the current time. The matching user fields are
        /// optional.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        
        public DateTime Created { get; set; }
        
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        
        public Guid? CreatedBy { get; set; }
        
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        
        public DateTime Modified { get; set; }
        
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        
        public Guid? ModifiedBy { get; set; }
        

        /// <summary>
        /// Initializes a blank instance of the <see cref="GraduationProgramOfStudy"/> class.
        /// </summary>
        public GraduationProgramOfStudy()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GraduationProgramOfStudy"/> class from
        /// the data object.
        /// </summary>
        /// <param name="obj">Obj.</param>
        public GraduationProgramOfStudy(tw_GraduationProgramOfStudy obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Gets a new data context for queries and manipulation of data for this type
        /// </summary>
        /// <returns>A new data context instance</returns>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a single command run for up to ten
            // hours.
            return new PlatformDataContext(GetConnectionString()){CommandTimeout = 36000 };
        }

        /// <summary>
        /// Gets a new data context for queries and manipulation of data for this type
        /// </summary>
        /// <returns>A new data context instance</returns>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // A throwaway instance is created only to reach the instance GetDataContext. That
                // method always returns a PlatformDataContext, so the cast never yields null.
                return new GraduationProgramOfStudy().GetDataContext() as PlatformDataContext;
            }
        }


        #region Responsible for CRUD


        /// <summary>
        /// Defines the Logic Class needed to drive CRUD operations for <see cref="Galsanex.Platform.Application.GraduationProgramOfStudy"/>
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<GraduationProgramOfStudy, tw_GraduationProgramOfStudy, Full, System.Guid, App>
        {
        }


        #endregion

        #region SystemClassIdAndSecurableName


        /// <summary>
        /// Should return the static value from the SystemClass lookup table
        /// that corresponds to the instanciable class
        /// </summary>
        /// <returns>Returns the SystemClassID for this Security Object</returns>
        public override int GetSystemClassId()
        {
            throw new Exception("The type GraduationProgramOfStudy does not have its SystemClassId set!");
        }

        /// <summary>
        /// Gets a value indicating whether this instance is a securable object.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is securable object; otherwise, <c>false</c>.
        /// </value>
        public override string SecurableName { get { return "GraduationProgramOfStudy"; } }

        #endregion


        /// <summary>
        /// Defines a class to hold different default <see cref="Galsanex.Platform.Application.Data.tw_GraduationProgramOfStudy"/> instances
        /// </summary>
        public class SystemFilters
        {

        }
        

        #region Logic Objects
        /// <summary>
        /// Defines a means of Cascading Deletes on the GraduationProgramOfStudy data context class.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Called before a delete is issued.
            /// </summary>
            /// <param name="to_delete">The to_delete.</param>
            /// <param name="Confirmed">if set to <c>true</c> [confirmed].</param>
            /// <param name="ctx">The CTX.</param>
            /// <returns>A ValidationResultCollection that will be evaluated to see whether or not to IsSuccess</returns>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                // The collection starts as success, so each check below can only add failures to
                // it.
                var res = ValidationResultCollection.Success;

                var colTest = to_delete as GraduationProgramOfStudy;

                // Null, or an object of any other type, passes the guard without being checked.
                if (colTest == null)
                    return res;

                // The scope is completed only when every check has passed. A blocked delete
                // therefore commits nothing inside it.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var ConfirmMessage = "";

		            // Any Admission that still refers to this major blocks the delete, and a null
		            // result counts as none. For example, 12 linked admissions produce one error
		            // that reports 12. The message contains HTML markup.
		            var AdmissionCountGraduationProgramOfStudy = Admission.App.GetByGraduationProgramOfStudyID(colTest.GraduationProgramOfStudyID, null);
                    if (AdmissionCountGraduationProgramOfStudy != null && AdmissionCountGraduationProgramOfStudy.TotalRecords > 0)
                        res += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Admissions are using this Graduation Program Of Studies for Graduation Program Of Study", AdmissionCountGraduationProgramOfStudy.TotalRecords));

                    // A confirmation prompt is added only when no error was recorded, so an error
                    // always takes precedence over a confirmation.
                    if (!string.IsNullOrEmpty(ConfirmMessage) && res.WasSuccessful)
                        res.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + ConfirmMessage
                        });

                    if (res.WasSuccessful)
                        ts.Complete();

                    return res;
                }
            }

        }

        /// <summary>
        /// A class used to transfere to the client a denormalized view of the instance
        /// </summary>
        [XmlType("GraduationProgramOfStudyFull", Namespace = "https://schemas.example/schemas/GraduationProgramOfStudyFull")] 
        public class Full : GraduationProgramOfStudy, IExtend<GraduationProgramOfStudy, Full>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Full" /> class.
            /// </summary>
            public Full()
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Full" /> class applying the provided object's properties.
            /// </summary>
            /// <param name="obj">The object to apply to the new instance</param>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Full" /> class applying the provided argument list.
            /// </summary>
            /// <param name="args">The argument array defining corresponding values in order: <see cref="GraduationProgramOfStudyID" />, <see cref="Title" />, <see cref="Code" />, <see cref="Default" />, <see cref="Order" />, <see cref="Created" />, <see cref="CreatedBy" />, <see cref="Modified" />, <see cref="ModifiedBy" /></param>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

        }

    /// <summary>
    /// Defines a type to use in PickLists for this business object
    /// </summary>
    public class GraduationProgramOfStudyPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Gets the items to show on a PickList
        /// </summary>
        /// <param name="key">a key that can be sent.</param>
        /// <returns>returns a List of PickListItems</returns>
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();



        // No query modifier is passed and the key is never read, so every record the search
        // returns is listed.
        var res = App.Search(null);
            
        // A missing or empty result yields one placeholder item instead of an empty list, so
        // callers never receive zero items.
        if (res == null || res.TotalRecords == 0)
        {
            return new List<PickListItem>{new PickListItem("None to display")};
        }
        
            // Sorting by Order happens in memory after the search. OrderBy is stable, so records
            // with equal Order keep the order the search returned them in.
            foreach (GraduationProgramOfStudy.Full objGraduationProgramOfStudy in res.OrderBy(x => x.Order))
                items.Add(new PickListItem(Convert.ToString(objGraduationProgramOfStudy.Title), Convert.ToString(objGraduationProgramOfStudy.GraduationProgramOfStudyID)));


            return items;
        }

        /// <summary>
        /// Defines the type that this PickList operates on. The is the instance type whose
        /// properties will be used to set corresponding properties on the client side
        /// PickList component.
        /// </summary>
        public override Type OperatingOnType
        {
            get
            {
                return typeof(GraduationProgramOfStudy);
            }
            set { /* Do nothing for now */ }
        }

        /// <summary>
        /// Defines the type of the instance this will perform lookups with by default
        /// </summary>
        public override Type FinderType
        {
            // Lookups use GraduationProgramOfStudyView rather than the items built above.
            get { return typeof(Galsanex.Platform.Application.Views.GraduationProgramOfStudyView); }
        }

    }
    #endregion
    }
}
