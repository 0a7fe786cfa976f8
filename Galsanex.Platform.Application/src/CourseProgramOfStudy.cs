#pragma warning disable 1591

namespace Galsanex.Platform.Application
{
	using System;
	using System.Collections.Generic;
	using System.Data.Linq;
	using Galsanex.Platform.Application.Data;
	using System.Xml.Serialization;

	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Lib.Validation;
	using Galsanex.Common.Admin.Views;
	

	[OrderedTrait]
		[HasDefaultTrait]
	[CourseProgramOfStudy.CascadingDelete]
	public partial class CourseProgramOfStudy : GalsanexPlatformObject<CourseProgramOfStudy, tw_CourseProgramOfStudy>
	{

		    /// <summary>
		    /// A new record gets a fresh Guid as its key; the field is hidden and cannot be edited.
		    /// </summary>
		    [PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Course Program Of Study")]
		[Sortable]
		[DataField]
				[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid CourseProgramOfStudyID { get; set; }
    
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
		/// Required and limited to 10 characters, whereas Title allows up to 100.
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

		[IsRequired]
		[NiceName("Default")]
		[Sortable]
		[DataField]
				[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool Default { get; set; }

		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
				[DoNotEncode]
		[Searchable]
		public int Order { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
				[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Created { get; set; }

		/// <summary>
		/// Not required, so null is allowed when no user is recorded; Created itself is always set.
		/// </summary>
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
        /// Needed by NewDataContext, which builds an empty instance just to get a context.
        /// </summary>
        public CourseProgramOfStudy()
        {
        }

        public CourseProgramOfStudy(tw_CourseProgramOfStudy obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Get PlatformDataContext Implementation for the Webprovider connectionstring.
        /// </summary>
        /// <returns></returns>
        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a single command run for up to 10 hours
            // before it is cancelled.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };           
        }

        /// <summary>
        /// Get a new PlatformDataContext by using this static property.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // Each read creates a throwaway instance only to reach GetDataContext, and returns
                // a new context every time; the caller owns it and must dispose it.
                return new CourseProgramOfStudy().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Get System Class ID. Always throws because the type has no System Class ID set.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type CourseProgramOfStudy does not have its SystemClassId set!");
        }
        public override string SecurableName
        {
            get
            {
                // A literal rather than the type name, so renaming the class leaves it unchanged.
                return "CourseProgramOfStudy";
            }
        }
        
    
		/// <summary>
		/// App Class for CourseProgramOfStudy. The class gives you access to all actions for the type.
		/// </summary>
		public class App : Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<CourseProgramOfStudy, tw_CourseProgramOfStudy, CourseProgramOfStudy.Full, System.Guid, CourseProgramOfStudy.App>
		{
		    /// <summary>
            /// Initializes a new instance of the <see cref="App"/> class.
            /// </summary>
			public App()
			{}
		}
       
		/// <summary>
        /// This provides access to all the system filters of the type.
        /// </summary>
        public class SystemFilters
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="SystemFilters"/> class.
            /// </summary>
            public SystemFilters()
            {
            }
        }

		/// <summary>
		/// Provide an implementation of the CascadingDelete class to provide custom delete. You can allso provide the CascadingDelete class to bind to the 
		/// user control and send back information or what should be deleted or not.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Is triggered just before the item is deleted and gives the ability to control the delete.
			/// </summary>
			/// <param name="to_delete">To delete.</param>
			/// <param name="Confirmed">if set to <c>true</c> the delete action was confirmed.</param>
			/// <param name="ctx">The context.</param>
			/// <returns></returns>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				// Starts as success; each blocking reference is added on, and any one makes
				// WasSuccessful false.
				ValidationResultCollection result_ = ValidationResultCollection.Success;

				// A null argument or an object of another type is not checked and passes with
				// success.
				CourseProgramOfStudy _item = to_delete as CourseProgramOfStudy;
      
				if (_item == null)
					return result_;
				
				// Create a transaction to use while we do our work.
				using (System.Transactions.TransactionScope txn = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
				{
					string confirmationAdd = "";
					// Both reference checks always run, so a blocked delete reports the course
					// count and the template count together.
					var check__revCourse2_BySW =  Course.App.GetByCourseProgramOfStudyID(_item.CourseProgramOfStudyID, null);
					// A null search result counts as no references and does not block the delete.
					if (check__revCourse2_BySW != null && check__revCourse2_BySW.TotalRecords > 0)
						result_ += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Courses are using this Course Program Of Studies for Course Program Of Study", check__revCourse2_BySW.TotalRecords)); 
        
					var check__revCourseTemplate2_BySW =  CourseTemplate.App.GetByCourseProgramOfStudyID(_item.CourseProgramOfStudyID, null);
					if (check__revCourseTemplate2_BySW != null && check__revCourseTemplate2_BySW.TotalRecords > 0)
						result_ += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Course Templates are using this Course Program Of Studies for Course Program Of Study", check__revCourseTemplate2_BySW.TotalRecords)); 
        
					if (!string.IsNullOrEmpty(confirmationAdd)&& result_.WasSuccessful)
						result_.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + confirmationAdd });
					// TransactionScope rolls back on dispose unless Complete was called, so any
					// blocking reference leaves the work uncommitted.
					if (result_.WasSuccessful)
						// Your code works, complete the transaction.
						txn.Complete();
					// Returning inside the using block still disposes the scope, after the result
					// has been decided.
					return result_;
				}
			}
		}
		/// <summary>
		/// Represents the Full type used to extend the CourseProgramOfStudy objects.
		/// </summary>
		[XmlType("CourseProgramOfStudyFull", Namespace = "https://schemas.example/CourseProgramOfStudyFull")]
		public class Full : CourseProgramOfStudy, IExtend<CourseProgramOfStudy, Full>
		{
				    	
			/// <summary>
			/// Initializes a new instance of the <see cref="Full"/> class.
			/// </summary>
			public Full()
			{
										
			}
		    /// <summary> 
		    /// Initializes a new instance of the <see cref="Full"/> class.
		    /// </summary>
		    /// <param name="obj">The obj.</param>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);							
			}
		    
		    /// <summary>
		    /// Initializes a new instance of the <see cref="Full"/> class.
		    /// </summary>
		    /// <param name="args">The args.</param>
			public Full(object[] args)
			{
                ApplicationCommon.Apply(this, args);							
			}
		}
		
		/// <summary>
		/// Provide the PickList information about the course programs of study
		/// </summary>
		public class CourseProgramOfStudyPickList : PickList
		{
			public override System.Collections.Generic.List<PickListItem> GetItems(object key)
			{
				System.Collections.Generic.List<PickListItem> returnpicklist =
					new System.Collections.Generic.List<PickListItem>();

				var courseProgramsOfStudies =  CourseProgramOfStudy.App.Search(null);
				
				// An empty result still yields one item, whose value is null, so consumers must
				// handle a null value rather than an empty list.
				if (courseProgramsOfStudies == null || courseProgramsOfStudies.TotalRecords == 0)
				{
					return new List<PickListItem> { new PickListItem("None to display", null) };
				}
				
				
				
				// Each item shows the Title and carries the ID as a Guid string, for example 32
				// hex digits in hyphenated groups.
				foreach (var item in courseProgramsOfStudies)
					returnpicklist.Add(
						new PickListItem(
							Convert.ToString(item.Title),
							Convert.ToString(item.CourseProgramOfStudyID)
						)
					);

				return returnpicklist;

			}

			public override Type OperatingOnType
			{
				// Any assigned value is ignored; the type is always CourseProgramOfStudy.
				set { }
				get { return typeof(CourseProgramOfStudy); }
			}

			public override Type FinderType
			{
				get { return typeof(Galsanex.Platform.Application.Views.CourseProgramOfStudyView); }
			}
		}
	}
	
}
#pragma warning restore 1591
