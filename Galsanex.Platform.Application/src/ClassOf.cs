/*
 * Defines the graduating-class record: its stored fields, with attributes that drive validation,
 * defaults and the admin views, plus nested types that act on it. App looks classes up by title,
 * gets or creates them, and selects ranges by graduation date. Its Update moves admissions that
 * still hold a class's old graduation date to the new one. CascadingDelete refuses deletion while
 * alumni, or unconfirmed admissions, refer to the class, and deletes those admissions when the
 * delete is confirmed. ClassOfPickList lists classes newest graduation first, and the queries in
 * this file each open and dispose their own context through NewDataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Xml.Serialization;
using System.Web.Caching;
using System.Security;
using System.Transactions;


using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;

using Galsanex.Common.Lib.Linq;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The CascadingDelete attribute applied here is the nested class below, whose OnBeforeDelete
	/// override checks references before a class is deleted.
	/// </summary>
	[GenerateOrder("ClassOfID","Title","GraduationDate","Description")]
	[ClassOf.CascadingDelete]
	public class ClassOf : GalsanexPlatformObject<ClassOf, tw_ClassOf>, IFilterable
	{
		/// <summary>
		/// Primary key, filled with a new Guid when a record is created and kept hidden and not
		/// editable in the views.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Class Of")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Hidden]
		[Disabled]
		public System.Guid ClassOfID { get; set; }

		/// <summary>
		/// Required, at most 100 characters and marked unique; Get and GetOrCreate look classes up
		/// by this exact text, so it works as a second key.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Title")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Lib.Application.StringLength(100)]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Lib.Application.NewValue("")]
		[Galsanex.Common.Lib.Application.UniqueValue]
		public string Title { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Description")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.StringLength(1000)]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Lib.Application.NewValue("")]
		[IsTextArea]
		public string Description { get; set; }

		/// <summary>
		/// Stored as text, not as a DateTime, so GetRange and the pick list order classes by
		/// comparing these strings.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Graduation Date")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.ManagedDate]
		[Galsanex.Common.Admin.Views.Searchable]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		public string GraduationDate { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Created)]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		public System.DateTime Created { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Disabled]
		public System.Nullable<System.Guid> CreatedBy { get; set; }

		/// <summary>
		/// A new record starts Modified with the same Created special value as Created.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Created)]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		public System.DateTime Modified { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.Sortable(true)]
		[DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode(true)]
		[Disabled]
		public System.Nullable<System.Guid> ModifiedBy { get; set; }

		public ClassOf()
        {
        }
        public ClassOf(tw_ClassOf obj):base(obj)
        {
        }
        /// <summary>
        /// Every context gets a command timeout of 36000 seconds (ten hours), so long queries
        /// through it are not cut off at the shorter default.
        /// </summary>
        public override DataContext GetDataContext()
        {
            DataContext ctx = new PlatformDataContext(GetConnectionString());
            ctx.CommandTimeout = 36000;
            return ctx;
        }
        /// <summary>
        /// Builds a throwaway ClassOf only to reach the instance GetDataContext; each read returns
        /// a new context that the caller owns and must dispose, as each use here does with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get 
            {
                return (new ClassOf().GetDataContext()) as PlatformDataContext;
            }
        }
		/// <summary>
		/// Counts the records that match a saved filter: the Guid goes into QueryModifier.FilterID,
		/// App.search_query builds the base query, and Apply narrows it before Count.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			var mod = new QueryModifier();
			mod.FilterID = FilterIDOrFilterConditionID;
	
			using (var ctx = NewDataContext)
			{
				IQueryable<ClassOf.Full> source = App.search_query(ctx, mod);
				int rtn = source.Apply(ctx, mod).Count();
				return rtn;
			}
		}
		/// <summary>
		/// Always throws, so any caller that needs a system class id for this type fails at run
		/// time.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type ClassOf does not have its SystemClassId set!");
		}
		public override string SecurableName
		{
			get
			{
				return "ClassOf";
			}
		}

		public class App : GalsanexCrudApplicationLogic<ClassOf, tw_ClassOf, Full, Guid, App>
		{
			public static ClassOf Get(string Title)
			{
				using (var ctx = NewDataContext)
				{
					// FirstOrDefault materialises the row before the context is disposed; the
					// result is null when no class has exactly this title.
					return ctx.tw_ClassOfs.Where(x => x.Title == Title).Select(x => new ClassOf(x)).FirstOrDefault();
				}
			}
			public static ClassOf GetOrCreate(string Title)
			{
				// Without a date, a new class graduates five years after the current UTC time.
				return GetOrCreate(Title, DateTime.UtcNow.AddYears(5));
			}
			public static ClassOf GetOrCreate(string Title, DateTime GraduationDate)
			{
				// A null or empty title returns null without touching the database.
				if (string.IsNullOrEmpty(Title)) return null;

				var coo = Get(Title);

				if (coo == null)
				{
					coo = New();
					coo.Title = Title;
					coo.GraduationDate = GraduationDate.ToProperString();
					// When the save fails, the unsaved object is dropped and the row is read again
					// by title, so a class stored under that title is returned, or null if there
					// is none.
					if (!Update(coo).WasSuccessful) coo = Get(Title);
				}

				return coo;
			}
			/// <summary>
			/// Returns the classes from the start class to the end class inclusive, in
			/// graduation-date order, and treats unknown IDs as null. A null start begins at the
			/// earliest class and a null end runs to the last. With A, B, C graduating in that
			/// order: (C, A) swaps to A..C and yields A, B, C; (null, B) yields A, B; (B, unknown)
			/// yields B, C; (B, B) yields B.
			/// </summary>
			public static List<ClassOf> GetRange(Guid? StartingClassOfID, Guid? EndingClassOfID)
			{
				var rtn = new List<ClassOf>();
				var sres = Search();
				
				if (sres != null)
				{
					var Starting = sres.Where(x => x.ClassOfID == StartingClassOfID).FirstOrDefault();
					if(Starting == null) StartingClassOfID = null;
					var Ending = sres.Where(x => x.ClassOfID == EndingClassOfID).FirstOrDefault();
					if (Ending == null) EndingClassOfID = null;

					// Both lookups return the same element for the same ID, so equal references
					// mean a one-class range; two nulls fall through and select every class.
					if (Starting == Ending && Starting != null)
					{
						rtn.Add(Starting);
						return rtn;
					}

					if (Starting != null && Ending != null)
					{
						//if starting date after ending date, swap

						if (Starting.GraduationDate.CompareTo(Ending.GraduationDate) > 0)
						{
							// Without the swap a reversed pair such as (C, A) would yield only C,
							// because the loop would never reach A after starting at C.
							StartingClassOfID = Ending.ClassOfID;
							EndingClassOfID = Starting.ClassOfID;
						}
					}

					// Collection starts at once when there is no start ID; otherwise it begins at
					// the start class.
					bool useit = !StartingClassOfID.HasValue;
					foreach(var x in sres.OrderBy(x => x.GraduationDate))
					{
						if (useit)
						{
							rtn.Add(x);
							// The end class is added before the break, so the range includes it;
							// with no end ID the loop runs to the last class.
							if (x.ClassOfID == EndingClassOfID) break;
						}
						else
						{
							if(x.ClassOfID == StartingClassOfID)
							{
								useit = true;
								rtn.Add(x);
							}
						}
					}
				}
				return rtn;
			}

			/// <summary>
			/// Saves the class through the base Update inside a read-committed transaction. The
			/// stored graduation date is read first. After a successful save of an existing row
			/// whose date changed, admissions of this class still on the old date get the new one,
			/// and others keep theirs. Example: the date changes from X to Y; an admission on X
			/// becomes Y, one on Z stays Z.
			/// </summary>
			public static ValidationResultCollection Update(ClassOf obj)
			{
				var rtn = ValidationResultCollection.Success;
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					using (var ctx = NewDataContext)
					{
						// Checked before obj.ClassOfID is read on the next line.
						if (obj == null) throw new Exception("Cannot save a null ClassOf!");
						var oldtwco = ctx.tw_ClassOfs.Where(co => co.ClassOfID == obj.ClassOfID).FirstOrDefault();
						// Null both for a new class and for a stored row with no date; in either
						// case no admission is changed.
						var OldGraduationDate = oldtwco == null ? null : oldtwco.GraduationDate;
						rtn = GalsanexCrudApplicationLogic<ClassOf, tw_ClassOf, ClassOf.Full, Guid, ClassOf.App>.Update(obj);
						if (rtn.WasSuccessful)
						{
							if (OldGraduationDate != null)
							{
								//update admissions whose graduation date still matches the old class of date

								if (OldGraduationDate != obj.GraduationDate)
								{
									var old = OldGraduationDate; //capture the old date
									var amsns = ctx.tw_Admissions.Where(a => a.ClassOfID == obj.ClassOfID).ToList();
									foreach (var amsn in amsns)
										if (amsn.GraduationDate != null && amsn.GraduationDate == old) amsn.GraduationDate = obj.GraduationDate;

								}
								// Writes the admission changes tracked by this context; with an
								// unchanged date there is nothing to write.
								ctx.SubmitChanges();
							}
						}
						// Without Complete the scope rolls back when disposed, so a failed save
						// commits nothing under this transaction.
						if (rtn.WasSuccessful) scope.Complete();
						return rtn;
					}
				}
				
			}
		}

		public class SystemFilters
		{
		}

		//cascading delete attribute
		//handles cascading deletes
		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Runs before a ClassOf is deleted. Any alumnus of the class blocks the delete
			/// whatever Confirmed says. Admissions block it unless Confirmed, in which case each is
			/// deleted and its results are merged in. Anything that is not a ClassOf, including a
			/// tw_ClassOf row, passes with no checks.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var rtn = ValidationResultCollection.Success;
				//to_delete can be of type <ClassOf, tw_ClassOf, or ClassOf.Full>
				var co = to_delete as ClassOf;
				if (co == null) return rtn;
				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
					string usage = "";
					
					var als = Alumnus.App.GetByClassOfID(co.ClassOfID);
					// The messages carry HTML markup and the number of referring records.
					if (als != null && als.TotalRecords > 0) rtn += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Alumnus are using this Class Of.", als.TotalRecords));

					var as_used = 0;
					var adms = Admission.App.GetByClassOfID(co.ClassOfID);
					if(adms != null && adms.TotalRecords > 0)
					{
						if (Confirmed)
						{
							foreach (var sv in adms) rtn += Admission.App.Delete(sv.AdmissionID, true);
						}
						else
						{
							as_used = adms.TotalRecords.GetValueOrDefault();
							if (as_used > 0) rtn += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Admissions are using this Class Of.",adms.TotalRecords));
						}
					}
					
					if (!string.IsNullOrEmpty(usage) && rtn.WasSuccessful) rtn.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.WARNING, Message = "Are you sure you want to delete this record?<br/><br/>" + usage });
					// The scope completes only when every check and admission deletion succeeded.
					if (rtn.WasSuccessful) scope.Complete();
					return rtn;
				}
			}
		}
		//This class is an extention to ClassOf Class with the purpose of extending the number of fields for the UI
		[XmlType("ClassOfFull", Namespace = "https://www.vendor.example/schemas/ClassOfFull")]
		public class Full : ClassOf, IExtend<ClassOf, Full>
		{
			/// <summary>
			/// Full adds no fields; its constructors copy values from another object or an argument
			/// array through ApplicationCommon.Apply.
			/// </summary>
			public Full() { }
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}
			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
		}

		public class ClassOfPickList : PickList
		{
			/// <summary>
			/// Lists all classes as title and ID pairs, newest graduation date first and by title
			/// among equal dates; a null or empty search yields a single "None to display" item.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();

				var mod = QueryModifier.EnsureDefaultSorting(null,"GraduationDate",SortDirection.DESC);
				PagedResult<Full> pres = null;

				var get_all = true;
				var pdict = key as ParameterDictionary ?? new ParameterDictionary();

				if (get_all) pres = App.Search(mod);

				if (pres == null || pres.TotalRecords == 0) return new List<PickListItem>() { new PickListItem("None to display") };

				// The in-memory sort repeats the search's descending date order and adds Title to
				// break ties.
				foreach (Full t in (from x in pres orderby x.GraduationDate descending, x.Title select x)) items.Add(new PickListItem(t.Title.ToString(), t.ClassOfID.ToString()));
				return items;
			}
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(ClassOf);
                }
                // The setter ignores assignments, so the type stays ClassOf.
                set
                { }
            }
			public override Type FinderType
			{
				get
				{
					return typeof(Galsanex.Platform.Application.Views.ClassOfView);
				}
			}
		}
	}
}
