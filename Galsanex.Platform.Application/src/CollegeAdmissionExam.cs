/*
 * Records one admission exam result per row, linked to a student by StudentID and stored in
 * tw_CollegeAdmissionExam. Attributes on the properties drive validation, defaults, searching and
 * display. The nested App class adds a finder that filters by student and a factory that pre-fills
 * StudentID, both built on the generic CRUD logic. The CascadingDelete attribute ties deletes to
 * the nested CascadingDelete class, whose OnBeforeDelete runs before a delete. The pick list lists
 * exams sorted by TestName and can be narrowed to one exam ID.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;
using System.Transactions;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    #region Base Class

    /// <summary>
    /// Names the nested CascadingDelete class below, so its OnBeforeDelete is the hook used before
    /// this type is deleted.
    /// </summary>
    [CollegeAdmissionExam.CascadingDelete]
    public class CollegeAdmissionExam : GalsanexPlatformObject<CollegeAdmissionExam, Data.tw_CollegeAdmissionExam>
	{
		#region Primitive Properties 

		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired()]
		[NiceName("College Admission Exam")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public Guid CollegeAdmissionExamID { get; set; }

		/// <summary>
		/// Required link to a Student, chosen from Student.StudentPickList; the ForeignKey
		/// arguments name StudentTitle, the display field that Full carries.
		/// </summary>
		[PicklistField(PicklistName= typeof(Student.StudentPickList), Mode=PicklistMode.Selection)]
		[ForeignKey(typeof(Student), "StudentIdentification", "StudentTitle", "Student")]
		[IsRequired()]
		[NiceName("Student")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid StudentID { get; set; }

		[IsRequired()]
		[NiceName("Test Name")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public string TestName { get; set; }

		[NiceName("Sub Test Name")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public string SubTestName { get; set; }

		/// <summary>
		/// The date is kept as text of up to 50 characters, while ManagedDate and DatetimeDisplay
		/// control how it is handled and shown.
		/// </summary>
		[IsRequired()]
		[NiceName("Test Date")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		[ManagedDate()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		public string TestDate { get; set; }

		/// <summary>
		/// Score is free text of up to 50 characters, so searching and sorting work on strings, not
		/// numbers.
		/// </summary>
		[IsRequired()]
		[NiceName("Score")]
		[Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
		[StringLength(50)]
		[NewValue("")]
		public string Score { get; set; }

		[NiceName("Note")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public string Note { get; set; }

		/// <summary>
		/// Created and Modified default to the current time when a new object is built.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? CreatedBy { get; set; }

		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? ModifiedBy { get; set; }

		#endregion


		public CollegeAdmissionExam() : base() { }

		public CollegeAdmissionExam(Data.tw_CollegeAdmissionExam obj) : base(obj) { }

		/// <summary>
		/// Builds a new context on every call; CommandTimeout is in seconds, so 36000 allows ten
		/// hours per command.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}


		/// <summary>
		/// Creates a throwaway instance only to reach GetDataContext; the caller owns the returned
		/// context and must dispose it.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get { return new CollegeAdmissionExam().GetDataContext() as PlatformDataContext; }
		}

		/// <summary>
		/// Throws on every call, so any code asking this type for its SystemClassId fails.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type CollegeAdmissionExam does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "CollegeAdmissionExam"; }
		}
		#region App

		public class App : GalsanexCrudApplicationLogic<CollegeAdmissionExam, Data.tw_CollegeAdmissionExam, Full, Guid, App>
		{
			#region Finder Methods

			/// <summary>
			/// The caller's modifier is changed in place: passing the same QueryModifier for two
			/// students leaves both StudentID filters on it.
			/// </summary>
			public static PagedResult<Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("StudentID", "System.Guid", StudentID.ToString()));
				return Search(modifier);
			}
			public static CollegeAdmissionExam NewWithStudentID(Guid StudentID)
			{
				// The dictionary key must match the property name so that New can pre-fill
				// StudentID on the new row.
				CollegeAdmissionExam newrow = New(new ParameterDictionary().AddTo("StudentID", StudentID));
				return newrow;
			}
			#endregion
		}

		#endregion

		#region SystemFilters

		public class SystemFilters
		{
		}

		#endregion

		#region CascadingDelete

		public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				// Starts as success, and nothing in this method changes it, so a delete is never
				// blocked here.
				ValidationResultCollection result = ValidationResultCollection.Success;
				CollegeAdmissionExam exam = to_delete as CollegeAdmissionExam;
				// Objects that are not CollegeAdmissionExam pass straight through with success.
				if (exam == null)
					return result;
				// Opens a read-committed scope and completes it only while the result is
				// successful, so work run in the scope commits with the delete check.
				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
					if (result.WasSuccessful)
						scope.Complete();
					return result;
				}
			}
		}

		#endregion

		#region Full Class

		[XmlType("CollegeAdmissionExamFull", Namespace = "https://www.vendor.example/schemas/CollegeAdmissionExamFull")]
		public class Full : CollegeAdmissionExam, IExtend<CollegeAdmissionExam, Full>
		{
			#region Constructors

			public Full() : base() { }

			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			#endregion

			#region Object References


			/// <summary>
			/// Holds the student's display text named in the StudentID ForeignKey attribute; it
			/// exists only on Full, not on the base object.
			/// </summary>
			[DataField()]
			[NiceName("Student")]
			public string StudentTitle { get; set; }

			#endregion
		}

		#endregion

		public class CollegeAdmissionExamPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var items = new List<PickListItem>();
				// Sorting by TestName is applied when no sort is given, so items appear in
				// test-name order.
				QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "TestName");

				PagedResult<Full> coll = null;
				#region Rules
				bool resturnrules = true;



				// A key that is not a ParameterDictionary yields null, which skips the ID filter
				// and lists every exam.
				ParameterDictionary keydict = key as ParameterDictionary;

				if (keydict != null && keydict.ContainsKey("CollegeAdmissionExamID"))
				{
					object id = keydict["CollegeAdmissionExamID"];
					if (id != null)
						qm.AddSearch("CollegeAdmissionExamID", id.ToString());
				}




				if (resturnrules)
					coll = CollegeAdmissionExam.App.Search(qm);
				// With no matches, the list holds one "None to display" item whose value is null,
				// so callers never get an empty list.
				if (coll == null || coll.TotalRecords == 0)
				{
					var noneitem = new PickListItem("None to display", null);
					return new List<PickListItem> { noneitem };
				}
				foreach (Full item in coll)
					items.Add(new PickListItem(Convert.ToString(item.TestName), Convert.ToString(item.CollegeAdmissionExamID)));
				return items;
				#endregion
			}
			public override Type OperatingOnType
			{
				get { return typeof(CollegeAdmissionExam); }
				// Assignments are ignored; the type is fixed to CollegeAdmissionExam.
				set { }
			}
			/// <summary>
			/// Names the view used to find and browse these exams from the pick list.
			/// </summary>
			public override Type FinderType
			{
				get { return typeof(CollegeAdmissionExamView); }
			}
		}
	}

	#endregion
}
