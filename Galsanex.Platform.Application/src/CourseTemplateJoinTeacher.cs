/*
 * Maps a join table that links a course template to a teacher under an application role type, with
 * audit and default fields described by attributes. App turns single-key lookups and factories
 * into calls to the inherited Search and New, and AdditionalSelections supplies a computed teacher
 * name. Full adds the three display titles that search results carry. The nested CascadingDelete
 * hook runs its pre-delete check inside a read-committed transaction, and the picklist turns
 * search results into ID items.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;
using tw = Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Wrapper for <see cref="Data.tw_CourseTemplateJoinTeacher"/> table.
	/// </summary>
	[HasDefaultTrait(DefaultPerPropertyName = "CourseTemplateID")]
	[JoinTrait(typeof(tw.tw_CourseTemplateJoinTeacher), null, "TeacherID", "CourseTemplateID")]
	[CascadingDelete]
	public class CourseTemplateJoinTeacher : GalsanexPlatformObject<CourseTemplateJoinTeacher,tw.tw_CourseTemplateJoinTeacher>
	{
		/// <summary>
		/// Primary key of the join row; its new value comes from the special NewValue setting named
		/// CheckForAssignments rather than a fixed value.
		/// </summary>
		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.CheckForAssignments)]
		[IsRequired]
		[NiceName("Course Template Join Teacher")]
		[Sortable]
		[DataField()]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid CourseTemplateJoinTeacherID
		{
			get;
			set;
		}
		
		/// <summary>
		/// The ForeignKey display column "CourseTemplateTitle" matches the property of that name on
		/// Full. The class-level HasDefaultTrait names this property as its DefaultPerPropertyName.
		/// </summary>
		[PicklistField(PicklistName = typeof(CourseTemplate.CourseTemplatePickList), Mode = PicklistMode.Search)]
		[ForeignKey(typeof(CourseTemplate), "Title", "CourseTemplateTitle", "Course Template")]
		[IsRequired]
		[NiceName("Course Template")]
		[Sortable]
		[DataField()]
		[DoNotEncode]
		public Guid CourseTemplateID
		{
			get;
			set;
		}
		
		/// <summary>
		/// Unlike the other two foreign keys, this one passes null for the display column, so
		/// Full.TeacherTitle is filled from AdditionalSelections instead.
		/// </summary>
		[PicklistField(PicklistName = typeof(ActiveTeacherPickList), Mode = PicklistMode.Search)]
		[ForeignKey(typeof(Teacher), null, "TeacherTitle", "Teacher")]
		[IsRequired]
		[NiceName("Teacher")]
		[Sortable]
		[DataField()]
		[DoNotEncode]
		public Guid TeacherID
		{
			get;
			set;
		}
		
		/// <summary>
		/// Candidate values come from TeacherApplicationRoleTypePicklist in search mode;
		/// NewWithAppRole overwrites this value on rows it creates.
		/// </summary>
		[PicklistField(PicklistName = typeof(TeacherApplicationRoleTypePicklist), Mode = PicklistMode.Search)]
		[ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
		[IsRequired]
		[NiceName("Application Role Type")]
		[Sortable]
		[DataField()]
		[DoNotEncode]
		public Guid ApplicationRoleTypeID
		{
			get;
			set;
		}
		
		/// <summary>
		/// New rows start with Default set to false.
		/// </summary>
		[NiceName("Default")]
		[Sortable]
		[DataField()]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public System.Boolean Default
		{
			get;
			set;
		}
		
		/// <summary>
		/// Created and Modified both take the current time when a new object is made.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField()]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.LongDate)]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Created
		{
			get;
			set;
		}
		
		[NiceName("Created By")]
		[Sortable]
		[DataField()]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy
		{
			get;
			set;
		}
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField()]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.LongDate)]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Modified
		{
			get;
			set;
		}
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField()]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy
		{
			get;
			set;
		}
		

	#region "Constructors"
		
		public CourseTemplateJoinTeacher() : base() { }
		/// <summary>
		/// Wraps an existing data row from the tw_CourseTemplateJoinTeacher table.
		/// </summary>
		public CourseTemplateJoinTeacher(tw.tw_CourseTemplateJoinTeacher obj) : base(obj) { }
	#endregion

	#region "Helpers"

		/// <summary>
		/// Each call builds a separate PlatformDataContext whose CommandTimeout of 36000 is in
		/// seconds, which is ten hours.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new tw.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
		
		/// <summary>
		/// Builds a throwaway instance only to reach the instance method GetDataContext, so each
		/// read yields a new context that the caller owns.
		/// </summary>
		protected static tw.PlatformDataContext NewDataContext
		{
			get
			{
				return new CourseTemplateJoinTeacher().GetDataContext() as tw.PlatformDataContext;
			}
		}
		
		/// <summary>
		/// Throws on every call, so callers cannot get a class id for this type.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type CourseTemplateJoinTeacher does not have its SystemClassId set!");
		}
		
		public override string SecurableName
		{
			get
			{
				return "CourseTemplateJoinTeacher";
			}
		}

	#endregion

	#region App
		/// <summary>
		/// Each GetBy method filters on one foreign key column, and each NewWith method presets one
		/// key through New.
		/// </summary>
		public new class App : GalsanexCrudApplicationLogic<CourseTemplateJoinTeacher, tw.tw_CourseTemplateJoinTeacher, Full, Guid, App>
		{
			/// <summary>
			/// A caller's modifier is reused, not copied, so the TeacherID filter is added to it
			/// and its paging and sorting settings remain in force. A null modifier becomes an
			/// empty one.
			/// </summary>
			public static PagedResult<Full> GetByTeacherID(Guid TeacherID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("TeacherID", "System.Guid", TeacherID.ToString()));
				return Search(modifier);
			}
			
			/// <summary>
			/// The parameter key "TeacherID" must match the property name for New to assign it.
			/// </summary>
			public static CourseTemplateJoinTeacher NewWithTeacherID(Guid TeacherID)
			{
				CourseTemplateJoinTeacher ret = New(new ParameterDictionary().AddTo("TeacherID", TeacherID));
				return ret;
			}
			
			public static PagedResult<Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));
				return Search(modifier);
			}
			
			public static CourseTemplateJoinTeacher NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
			{
				CourseTemplateJoinTeacher ret = New(new ParameterDictionary().AddTo("ApplicationRoleTypeID", ApplicationRoleTypeID));
				return ret;
			}
			
			public static PagedResult<Full> GetByCourseTemplateID(Guid CourseTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("CourseTemplateID", "System.Guid", CourseTemplateID.ToString()));
				return Search(modifier);
			}
			
			public static CourseTemplateJoinTeacher NewWithCourseTemplateID(Guid CourseTemplateID)
			{
				CourseTemplateJoinTeacher ret = New(new ParameterDictionary().AddTo("CourseTemplateID", CourseTemplateID));
				return ret;
			}
			
			/// <summary>
			/// The key "TeacherTitle" matches the property on Full that receives this value. A
			/// person with Firstname "A" and Lastname "B" yields "A B".
			/// </summary>
			public override Dictionary<string, Expression<Func<tw.tw_CourseTemplateJoinTeacher, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
			{
				var ret = new Dictionary<string, Expression<Func<tw.tw_CourseTemplateJoinTeacher, object>>>();
				ret.Add("TeacherTitle", ctjt => ctjt.tw_Teacher.tw_Person.Firstname + " " + ctjt.tw_Teacher.tw_Person.Lastname);
				return ret;
			}
			
			/// <summary>
			/// ApplicationRoleTypeID is set after New, so any value for it in Additionals is
			/// replaced by the default found or created for "TEACHER" and "Full Time".
			/// </summary>
			public static CourseTemplateJoinTeacher NewWithAppRole(ParameterDictionary Additionals)
			{
				CourseTemplateJoinTeacher ret = New(Additionals);
				ret.ApplicationRoleTypeID = ApplicationRoleType.App.GetOrCreateDefaultFor("TEACHER", "Full Time");
				return ret;
			}
			
		}
	#endregion

	#region Searching

		/// <summary>
		/// Holds the extra filters used when searching.
		/// </summary>
		public class SystemFilters
		{
		}
	#endregion

	#region Delete
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// An argument that is not a CourseTemplateJoinTeacher returns success at once, before
			/// any transaction opens.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var ret = ValidationResultCollection.Success;

				var obj = to_delete as CourseTemplateJoinTeacher;
				if (obj == null)
					return ret;

				using (var tran = TransactionHelper.NewReadCommitted())
				{
					string extra_warning = ""; // Use this if you have certain things to warn the user about.

					// The confirmation is a PermissionToContinue result and is added only when
					// extra_warning has text and no earlier result failed.
					if (!string.IsNullOrEmpty(extra_warning) && ret.WasSuccessful)
						ret.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.PermissionToContinue,
							Message = "Are you sure you want to delete this record?<br/><br/>" + extra_warning
						});
	
					// The transaction completes only on success. Otherwise disposing it at the end
					// of the using block rolls it back.
					if (ret.WasSuccessful)
						tran.Complete();

					return ret;
				}
			}
		}
	#endregion

	#region Modifiers

		/// <summary>
		/// Fixes the XML type name and namespace, so serialized output does not depend on the class
		/// name.
		/// </summary>
		[XmlType("CourseTemplateJoinTeacherFull", Namespace = "https://schemas.example/schemas/CourseTemplateJoinTeacherFull")]
		public class Full : CourseTemplateJoinTeacher, IExtend<CourseTemplateJoinTeacher, Full>
		{
			public Full()
				: base()
			{
			}
		
			/// <summary>
			/// The single object is wrapped in a one-element array so both constructors share
			/// ApplicationCommon.Apply.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, new object[] { obj });
			}
			
			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
			
			/// <summary>
			/// Filled by the "TeacherTitle" entry of App.AdditionalSelections.
			/// </summary>
			[DataField()]
			[NiceName("Teacher")]
			public string TeacherTitle
			{
				get;
				set;
			}
			
			[DataField()]
			[NiceName("Application Role Type")]
			public string ApplicationRoleTypeTitle
			{
				get;
				set;
			}
			
			[DataField()]
			[NiceName("Course Template")]
			public string CourseTemplateTitle
			{
				get;
				set;
			}
		}
	#endregion

	#region CourseTemplateJoinTeacherPickList
		public class CourseTemplateJoinTeacherPickList : PickList
		{
			/// <summary>
			/// A key that is not a ParameterDictionary becomes an empty one, so no search term is
			/// added and every row is listed, sorted by CourseTemplateJoinTeacherID.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> ret = new List<PickListItem>();
				QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "CourseTemplateJoinTeacherID");
				PagedResult<CourseTemplateJoinTeacher.Full> list = null;
				bool should_run_query = true;
				ParameterDictionary additional_pars = key as ParameterDictionary ?? new ParameterDictionary();

				if (additional_pars != null && additional_pars.ContainsKey("CourseTemplateJoinTeacherID"))
				{
					// A null value under the key adds no search term.
					object search_by = additional_pars["CourseTemplateJoinTeacherID"];
					if (search_by != null)
						qm.AddSearch("CourseTemplateJoinTeacherID", search_by.ToString());
				}

				if (should_run_query)
					list = CourseTemplateJoinTeacher.App.Search(qm);

				// An empty or null result returns a single "None to display" item whose value is
				// null.
				if (list == null || list.TotalRecords == 0)
				{
					return new List<PickListItem> { new PickListItem("None to display", null) };
				}
				else
				{
					// Both the item text and its value are the row's ID as a string.
					foreach(var item in list)
						ret.Add(new PickListItem(Convert.ToString(item.CourseTemplateJoinTeacherID), Convert.ToString(item.CourseTemplateJoinTeacherID)));
					return ret;
				}

		    }
	
			public override Type OperatingOnType
			{
				get
				{
	        		return typeof(CourseTemplateJoinTeacher);
	    		}
	    		// Assignments are ignored, so the type always reads as CourseTemplateJoinTeacher.
	    		set{}
			}

			/// <summary>
			/// Names CourseTemplateJoinTeacherView as the finder type for this picklist.
			/// </summary>
			public override Type FinderType
			{
				get
				{
					return typeof(CourseTemplateJoinTeacherView);
				}
			}
		}
	#endregion
	}
}
