/*
 * Links document templates to parent records of any type and provides the queries and saves that
 * manage those links. Each link row holds a template ID, the parent's ID and the parent's system
 * class number, plus ordering and flags. The nested App class builds every query from search_query
 * and narrows it with column filters or joins against courses and course/assessment-period joins.
 * Composite methods pair a template with its link so both can be read or saved together inside one
 * read-committed transaction. Saves that touch several rows add up their validation results and
 * complete the transaction only when every step succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using System.Web;
using System.Data.Linq;
using System.Xml.Serialization;
using System.Data;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

using Galsanex.Common.Admin.Views;

// Finder type: Galsanex.Platform.Application.Views.DocumentTemplateJoinView
namespace Galsanex.Platform.Application
{
	[OrderedTrait()]
	[DocumentTemplateJoin.CascadingDelete()]
	public partial class DocumentTemplateJoin : GalsanexPlatformObject<DocumentTemplateJoin, tw_DocumentTemplateJoin>
	{
		public override DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours
			// before it is abandoned.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			// Each read of this property builds a new context, so callers own it and wrap it in a
			// using block, as every query method below does.
			get { return new DocumentTemplateJoin().GetDataContext() as PlatformDataContext; }
		}

		// Intentionally throws because it is not implemented for this type
		public override int GetSystemClassId()
		{
			throw new Exception("The type DocumentTemplateJoin does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "DocumentTemplateJoin"; }
		}

		#region Primary Key / Surrogate Key
	[PrimaryKey()]
	[NewValue(NewValue.SpecialValue.Guid)]
	[IsRequired()]
	[NiceName("Document Template Join")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[Hidden()]
	[Disabled()]
		public Guid DocumentTemplateJoinID { get; set; }
	#endregion

		/// <summary>
		/// The template shown for this field comes from DocumentTemplate, using its
		/// DocumentTemplateTitle as the display text.
		/// </summary>
		[PicklistField(PicklistName = typeof(DocumentTemplate.DocumentTemplatePickList), Mode = PicklistMode.Simple)]
		[ForeignKey(typeof(DocumentTemplate), "UploadPrompt", "DocumentTemplateTitle", "Document Template")]
		[IsRequired()]
		[NiceName("Document Template")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid DocumentTemplateID { get; set; }

		/// <summary>
		/// ParentID and ParentSystemClassID together identify the parent, because parents can be of
		/// different types.
		/// </summary>
		[IsRequired()]
		[NiceName("Parent")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public Guid ParentID { get; set; }

		/// <summary>
		/// The parent's system class number, as returned by that type's GetSystemClassId, for
		/// example for Course or CourseJoinAssessmentPeriod in the bulk attach methods.
		/// </summary>
		[IsRequired()]
		[NiceName("Type of Parent")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public int ParentSystemClassID { get; set; }

		/// <summary>
		/// New links start as internal.
		/// </summary>
		[IsRequired()]
		[NiceName("Internal")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool Internal { get; set; }

		/// <summary>
		/// New links start as required.
		/// </summary>
		[IsRequired()]
		[NiceName("Is Required")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool IsRequired { get; set; }

		/// <summary>
		/// Used as the default sort column by the course lookups below when the caller supplies no
		/// sorting.
		/// </summary>
		[IsRequired()]
		[NiceName("Order")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Searchable]
		public int Order { get; set; }

		[IsRequired()]
		[NiceName("Active")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public bool Active { get; set; }

		/// <summary>
		/// Stamped with the current time when a new object is created.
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

		/// <summary>
		/// Also stamped with the current time on creation.
		/// </summary>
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

		public DocumentTemplateJoin()
			: base()
		{
		}

		/// <summary>
		/// Wraps an existing data row.
		/// </summary>
		public DocumentTemplateJoin(tw_DocumentTemplateJoin obj)
		 : base(obj)
		{
		}

		#region Application Object
		public partial class App : GalsanexCrudApplicationLogic<DocumentTemplateJoin, tw_DocumentTemplateJoin, Full, Guid, App>
		{
			/// <summary>
			/// Adds a column filter to the caller's modifier, or to a fresh one when null, so any
			/// filters, sorting or paging already on the modifier still apply.
			/// </summary>
			public static PagedResult<Full> GetByDocumentTemplateID(Guid DocumentTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("DocumentTemplateID", "System.Guid", DocumentTemplateID.ToString()));
				return Search(modifier);
			}

			public static DocumentTemplateJoin NewWithDocumentTemplateID(Guid DocumentTemplateID)
			{
				// Builds a new link through New with the template ID preset from the parameter
				// dictionary; nothing is saved yet.
				DocumentTemplateJoin dtj = New(new ParameterDictionary().AddTo("DocumentTemplateID", DocumentTemplateID));
				return dtj;
			}

			public static DocumentTemplateJoin New(Guid ParentID, int ParentSystemClassID)
			{
				// The returned link is not saved; the caller sets the template and calls Update.
				DocumentTemplateJoin dcj = New();
				dcj.ParentID = ParentID;
				dcj.ParentSystemClassID = ParentSystemClassID;
				return dcj;
			}

			public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Saves a link only if the parent has no link to this template yet. For example, if
			/// parent P already links to template T, AddTo(T, P, c) finds it and returns Success
			/// without writing anything.
			/// </summary>
			public static ValidationResultCollection AddTo(Guid DocumentTemplateID, Guid ParentID, int ParentSystemClassID)
			{
				bool exists = false;

				var existing = GetByParentID(ParentID, null);
				// A null result or zero records means no link exists, so the new one is created.
				if (existing != null && existing.TotalRecords > 0)
				{
					foreach (var dtj in existing)
					{
						if (dtj.DocumentTemplateID == DocumentTemplateID)
						{
							exists = true;
							break;
						}
					}
				}

				if (!exists)
				{
					DocumentTemplateJoin newDTJ = New(ParentID, ParentSystemClassID);
					newDTJ.DocumentTemplateID = DocumentTemplateID;
					// Returns the validation result of the save, which may hold errors.
					return Update(newDTJ);
				}

				return ValidationResultCollection.Success;
			}

			public static ValidationResultCollection DeleteByParentID(Guid ParentID)
			{
				// All deletes share one transaction, so a later failure leaves earlier deletes
				// uncommitted.
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					var vrc = ValidationResultCollection.Success;

					var all = GetByParentID(ParentID, null);
					if (all != null)
					{
						foreach (var dtj in all)
						{
							// The second argument is passed as true, so deletion proceeds without
							// a confirmation round trip.
							var result = Delete(dtj, true);
							vrc += result;
							if (!result.WasSuccessful)
							{
								// Stops at the first failure; its errors are already added to vrc.
								break;
							}
						}
					}

					if (vrc.WasSuccessful)
						ts.Complete();

					return vrc;
				}
			}

			/// <summary>
			/// Lists the other parents that use a template, leaving out the given parent. If
			/// template T links to parents A, B and C and ParentID is B, the result holds A and C.
			/// </summary>
			public static List<AlsoUsedBy> GetAlsoUsedBy(Guid ParentID, Guid DocumentTemplateID)
			{
				var ls = new List<AlsoUsedBy>();
				var mod = new QueryModifier();
				// Search is run with a fresh modifier, so no caller filters apply.
				var dtjs = GetByDocumentTemplateID(DocumentTemplateID, mod);
				foreach (var dtj in dtjs)
				{
					if (dtj.ParentID != ParentID)
						ls.Add(new AlsoUsedBy()
						{
							ParentID = dtj.ParentID,
							ParentSystemClassID = dtj.ParentSystemClassID,
							ParentTitle = dtj.ParentTitle,
							ParentSystemClassTitle = dtj.ParentSystemClassTitle
						});
				}
				return ls;
			}

			#region Composite Methods
			/// <summary>
			/// Saves the template first and the link second, so the link is only written when the
			/// template save succeeded.
			/// </summary>
			public static ValidationResultCollection Update(DocumentTemplateJoin.Composite comp)
			{
				var vrc = ValidationResultCollection.Success;

				using (var ts = TransactionHelper.NewReadCommitted())
				{
					vrc = vrc + DocumentTemplate.App.Update(comp.Target);
					if (vrc.WasSuccessful)
					{
						vrc = vrc + DocumentTemplateJoin.App.Update(comp.Join);
					}
					if (vrc.WasSuccessful)
						ts.Complete();
				}

				return vrc;
			}

			public static PagedResult<DocumentTemplateJoin.Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
			{
				using (var db = NewDataContext)
				{
					// Filters the composite query to one parent before applying the modifier's own
					// filters, sorting and paging.
					var baseQuery = (from s in search_query_composite(db, modifier) where s.ParentID == ParentID select s);
					return baseQuery.Apply(db, modifier);
				}
			}

			/// <summary>
			/// Inner-joins links to templates on DocumentTemplateID, so a link whose template is
			/// not returned by the template query is left out. The same modifier is passed to both
			/// underlying queries.
			/// </summary>
			public static IQueryable<DocumentTemplateJoin.Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
			{
				var q1 = search_query(ctx, modifier);
				var q2 = DocumentTemplate.App.search_query(ctx, modifier);

				var final = q1.Join(
						q2,
						obj => obj.DocumentTemplateID,
						t => t.DocumentTemplateID,
						(obj, t) => new DocumentTemplateJoin.Composite()
						{
							DocumentTemplateJoinID = obj.DocumentTemplateJoinID,
							DocumentTemplateID = obj.DocumentTemplateID,
							ParentID = obj.ParentID,
							ParentSystemClassID = obj.ParentSystemClassID,
							Internal = obj.Internal,
							IsRequired = obj.IsRequired,
							Order = obj.Order,
							Active = obj.Active,
							Created = obj.Created,
							CreatedBy = obj.CreatedBy,
							Modified = obj.Modified,
							ModifiedBy = obj.ModifiedBy,

							DocumentTypeID = t.DocumentTypeID,
							UploadPrompt = t.UploadPrompt,
							DefaultTitle = t.DefaultTitle,
							TitleIsEditable = t.TitleIsEditable,
							FilenameOverride = t.FilenameOverride,
							DocumentTemplateTitle = obj.DocumentTemplateTitle,
							ParentTitle = obj.ParentTitle,
						});
				return final;
			}

			/// <summary>
			/// Looks up the composite for one template and parent pair through column filters;
			/// returns null when no such link exists.
			/// </summary>
			public static Composite Get(Guid DocumentTemplateID, Guid ParentID)
			{
				var modifier = new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				modifier.AddColumnFilter(new ColumnFilter("DocumentTemplateID", "System.Guid", DocumentTemplateID.ToString()));

				using (var db = NewDataContext)
				{
					var query = (from s in search_query_composite(db, modifier) select s);
				return query.Apply(db, modifier).FirstOrDefault();
				}
			}

			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
			{
				// Creates an unsaved template and an unsaved link pointing at that new template's
				// ID, then wraps both.
				var t = DocumentTemplate.App.New();
				var r = DocumentTemplateJoin.App.New(ParentID, ParentSystemClassID);
				r.DocumentTemplateID = t.DocumentTemplateID;
				var obj = new Composite(t, r);
				return obj;
			}

			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
			{
				var obj = NewComposite(ParentID, ParentSystemClassID);
				// If DocumentTemplate carries an ExpandsTrait, the From string is expanded into
				// values that are copied onto the composite; otherwise the composite is returned
				// unchanged.
				var expanded = TraitAttribute.CreateOn<ExpandsTrait, DocumentTemplate>(obj.Target);
				if(expanded != null)
					obj.ApplyDictionary(expanded.Expand(From));
				return obj;
			}

			public static ValidationResultCollection UpdateComposite(DocumentTemplateJoin.Composite obj)
			{
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					// The composite's flat fields are copied onto a new template and a new link,
					// so any edits made to the flat fields are what gets saved.
					DocumentTemplate t = new DocumentTemplate();
					t.CopyProperties(obj);
					DocumentTemplateJoin r = new DocumentTemplateJoin();
					r.CopyProperties(obj);
					ValidationResultCollection vrc = ValidationResultCollection.Success;
					try
					{
						vrc = vrc + DocumentTemplate.App.Update(t);
					}
					catch (FoundSimilar fs)
					{
						r.DocumentTemplateID = fs.SimilarObject.GetValue<Guid>("DocumentTemplateID");
					}
					if (vrc.WasSuccessful)
						vrc = vrc + DocumentTemplateJoin.App.Update(r);

					if (vrc.WasSuccessful)
						ts.Complete();

					return vrc;
				}
			}
			#endregion //Composite Methods

			#region The DocumentTemplateJoin Bulk Attach methods
			/// <summary>
			/// Creates one new link per item marked Include, with the CourseJoinAssessmentPeriod as
			/// parent. Results are added up and the loop continues past failures; there is no
			/// shared transaction, so successful saves stay even if others fail.
			/// </summary>
			public static ValidationResultCollection ProcessBulkAttachCourseJoinAssessmentPeriod(List<DocumentTemplateBulkAttach> CJAPs, Guid DocumentTemplateID)
			{
				var vrc = ValidationResultCollection.Success;

				if (CJAPs != null)
				{
					var cjaps = CJAPs.Where(x => x.Include == true);
					foreach (var cjap in cjaps)
						{
						var newDTJ = NewWithDocumentTemplateID(DocumentTemplateID);
						newDTJ.ParentID = cjap.CourseJoinAssessmentPeriodID;
						// The parent type number comes from a throwaway instance's
						// GetSystemClassId.
						newDTJ.ParentSystemClassID = new CourseJoinAssessmentPeriod().GetSystemClassId();
						vrc = vrc + Update(newDTJ);
						}
					}

				return vrc;
				}

			/// <summary>
			/// Same as the method above, but each included item's CourseID becomes the parent and
			/// Course supplies the class number.
			/// </summary>
			public static ValidationResultCollection ProcessBulkAttachCourses(List<DocumentTemplateBulkAttach> Courses, Guid DocumentTemplateID)
				{
				var vrc = ValidationResultCollection.Success;

				if (Courses != null)
				{
					var courses = Courses.Where(x => x.Include == true);
					foreach (var course in courses)
				{
						var newDTJ = NewWithDocumentTemplateID(DocumentTemplateID);
						newDTJ.ParentID = course.CourseID;
						newDTJ.ParentSystemClassID = new Course().GetSystemClassId();
						vrc = vrc + Update(newDTJ);
					}
				}
				
				return vrc;
			}

			public static PagedResult<Full> GetCoursesByDocumentTemplateID(Guid DocumentTemplateID, QueryModifier modifier = null)
			{
				using (var db = NewDataContext)
				{
					// Sorts by Order unless the modifier already sets a sort.
					modifier = QueryModifier.EnsureDefaultSorting(modifier, "Order");
					var q1 = search_query(db, modifier);
					// The join to the course table drops links whose parent is not a course.
					var s = from dtj in q1
							join c in db.tw_Courses on dtj.ParentID equals c.CourseID
							where dtj.DocumentTemplateID == DocumentTemplateID
							select new Full(dtj)
							{
								// CourseID and ParentID hold the same value here because the
								// parent is the course itself.
								CourseID = dtj.ParentID,
								ParentID = dtj.ParentID,
								Internal = dtj.Internal,
								CourseTitle = c.Title,
								IsRequired = dtj.IsRequired,
								Order = dtj.Order,
								Active = dtj.Active,
								DocumentTemplateJoinID = dtj.DocumentTemplateJoinID
							};
					return s.Apply(db, modifier);
				}
			}

			public static PagedResult<Full> GetCourseJoinAssessmentPeriodsByDocumentTemplateID(Guid DocumentTemplateID, QueryModifier modifier = null)
			{
				using (var db = NewDataContext)
				{
					modifier = QueryModifier.EnsureDefaultSorting(modifier, "Order");
					var q1 = search_query(db, modifier);
					// The join keeps only links whose parent is a course/assessment-period join;
					// the course ID and title are taken from that join's course.
					var s = from dtj in q1
							join cjap in db.tw_CourseJoinAssessmentPeriods on dtj.ParentID equals cjap.CourseJoinAssessmentPeriodID
							where dtj.DocumentTemplateID == DocumentTemplateID
							select new Full(dtj)
							{
								CourseID = cjap.CourseID,
								ParentID = dtj.ParentID,
								Internal = dtj.Internal,
								CourseTitle = cjap.tw_Course.Title,
								IsRequired = dtj.IsRequired,
								Order = dtj.Order,
								Active = dtj.Active,
								DocumentTemplateJoinID = dtj.DocumentTemplateJoinID
							};
					return s.Apply(db, modifier);
				}
			}
			#endregion

			/// <summary>
			/// The document templates attached to a course: joins whose parent is the course or one
			/// of its course/assessment-period joins.
			/// </summary>
			public static PagedResult<Full> GetByCourseID(Guid CourseID, QueryModifier modifier = null)
			{
				using (var db = NewDataContext)
				{
					// Kept as a query rather than a list, so the Contains below becomes part of
					// the same database query.
					var cjapIDs = db.tw_CourseJoinAssessmentPeriods.Where(x => x.CourseID == CourseID).Select(x => x.CourseJoinAssessmentPeriodID);
					var q = search_query(db, modifier).Where(dtj => dtj.ParentID == CourseID || cjapIDs.Contains(dtj.ParentID));
					return q.Apply(db, modifier);
				}
			}
		}
		#endregion

		#region SystemFilters object
		public class SystemFilters
		{
		}
		#endregion

		/// <summary>
		/// Flat view of a link and its template, with the two source objects kept in Target and
		/// Join.
		/// </summary>
		[XmlType("DocumentTemplateComposite", Namespace = "https://schemas.example/schemas/DocumentTemplateComposite")]
		public class Composite : Full, IComposite<DocumentTemplate, DocumentTemplateJoin>
		{
			public Composite() : base() { }

			public Composite(tw_DocumentTemplate obj, tw_DocumentTemplateJoin join) : base()
			{
				// Fills the composite's flat fields from both rows, then wraps each row in its
				// platform object.
				ApplicationCommon.Apply(this, new object[] { obj, join });
				Target = new DocumentTemplate(obj);
				Join = new DocumentTemplateJoin(join);
			}

			public Composite(DocumentTemplate obj, DocumentTemplateJoin join) : base()
			{
				// Same as above, but keeps the given objects themselves as Target and Join.
				ApplicationCommon.Apply(this, new object[] { obj, join });
				Target = obj;
				Join = join;
			}

			#region IComposite<DocumentTemplate,DocumentTemplateJoin> Members

			public DocumentTemplate Target { get; set; }

			public DocumentTemplateJoin Join { get; set; }

			/// <summary>
			/// These properties carry template fields that the flat link view does not have.
			/// </summary>
			public Guid DocumentTypeID { get; set; }
			public string UploadPrompt { get; set; }
			public string DefaultTitle { get; set; }
			public bool TitleIsEditable { get; set; }
			public string FilenameOverride { get; set; }

			#endregion
		}
		/// <summary>
		/// Custom cascading delete trait for DocumentTemplateJoin.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Does nothing for objects that are not links. For links it only adds a confirmation
			/// prompt when message is non-empty, and completes its transaction when vrc is
			/// successful.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, DataContext ctx)
			{
				var vrc = ValidationResultCollection.Success;
				if (!(to_delete is DocumentTemplateJoin))
					return vrc;

				using (var ts = TransactionHelper.NewReadCommitted())
				{
					string message = "";

					if (!String.IsNullOrEmpty(message) && vrc.WasSuccessful)
						vrc.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Verify,
							Message = "Are you sure you want to delete this record?<br/><br/>" + message
						});

					if (vrc.WasSuccessful)
						ts.Complete();

					return vrc;
				}
			}
		}

		[XmlType("DocumentTemplateJoinFull", Namespace = "https://schemas.example/schemas/DocumentTemplateJoinFull")]
		public class Full : DocumentTemplateJoin, IExtend<DocumentTemplateJoin, Full>
		{
			public Full() : base() { }
			public Full(object obj)
			{
				// Copies values from any source object onto this instance.
				ApplicationCommon.Apply(this, new object[] { obj });
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			[DataField()]
			[NiceName("Document Template")]
			public string DocumentTemplateTitle { get; set; }

			[DataField()]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }

			public string ParentSystemClassTitle { get; set; }

			/// <summary>
			/// Not filled by any query shown here.
			/// </summary>
			public Guid TermID { get; set; }
			public Guid CourseID { get; set; }
			public string CourseTitle { get; set; }
		}
		#region "PickList"

		/// <summary>
		/// A picklist for DocumentTemplateJoin
		/// </summary>
		public class DocumentTemplateJoinPickList : PickList
		{
			/// <summary>
			/// The parameter dictionary is read from key, but no items are produced; the method
			/// returns null.
			/// </summary>
			public override List<PickListItem> GetItems(Object key)
			{
				var param = key as ParameterDictionary;

				return null;
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(DocumentTemplateJoin);
				}
				// The setter ignores assignments, so OperatingOnType always reports
				// DocumentTemplateJoin.
				set
				{
				}
			}

			public override Type FinderType
			{
				get
				{
					// Names the view used to find and choose a link.
					return typeof(DocumentTemplateJoinView);
				}
			}
		}
		#endregion
	}
}
