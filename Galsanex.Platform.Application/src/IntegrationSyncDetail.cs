/*
 * Stores and manages sync-detail records, each linked to a parent record by a parent ID and a
 * parent system-class ID, with per-property attributes giving labels, length limits, defaults for
 * new instances and sort or search flags. The nested App class works per parent: it creates linked
 * records, searches by parent, adds a record only if it is missing, and deletes every record under
 * a parent. A Composite holds a Target and a Join instance. The composite query joins the table to
 * itself on its key. Writes with several steps run in a read-committed transaction that is
 * completed only when every step reports success.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	public class IntegrationSyncDetail : GalsanexPlatformObject<IntegrationSyncDetail, tw_IntegrationSyncDetail>
	{
		/// <summary>
		/// The key is filled with a fresh Guid when a new instance is made, so NewComposite can
		/// copy it from the target to the join before anything is saved.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Integration Sync Detail")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid IntegrationSyncDetailID { get; set; }

		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid ParentID { get; set; }

		/// <summary>
		/// The value must come from the SystemClass picklist, and the foreign key exposes that
		/// class's Title as ParentSystemClassTitle under the label "Type of Parent".
		/// </summary>
		[IsRequired]
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Dropdown)]
		[ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int ParentSystemClassID { get; set; }

		/// <summary>
		/// Unlike Created and Modified, this has no NewValue default, so callers must set it
		/// themselves.
		/// </summary>
		[IsRequired]
		[NiceName("Occurred At")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
		[ManagedDate]
		public DateTime OccurredAt { get; set; }

		[IsRequired]
		[NiceName("Status")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string Status { get; set; }

		[NiceName("Status Log")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public string StatusLog { get; set; }

		[NiceName("Notes")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public string Notes { get; set; }

		[IsRequired]
		[NiceName("Username")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string Username { get; set; }

		[IsRequired]
		[NiceName("Occurred Via")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string OccurredVia { get; set; }

		[NiceName("Occurred Via Namespace")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
		public string OccurredViaNamespace { get; set; }

		[NiceName("Occurred Via Version")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string OccurredViaVersion { get; set; }

		[IsRequired]
		[NiceName("IP Address")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string IPAddress { get; set; }

		[IsRequired]
		[NiceName("Is Rolled Back")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool IsRolledBack { get; set; }

		/// <summary>
		/// Created and Modified both start at the current time when a new instance is made.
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

		public IntegrationSyncDetail() {}
		public IntegrationSyncDetail(tw_IntegrationSyncDetail obj) : base(obj) {}

		/// <summary>
		/// The command timeout is in seconds, so 36000 lets every query from this context run for
		/// up to ten hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// A throwaway instance is built only to reach the instance method GetDataContext. Each
		/// caller owns the returned context and must dispose it, as the search methods do with
		/// using.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get { return new IntegrationSyncDetail().GetDataContext() as PlatformDataContext; }
		}

		/// <summary>
		/// This always throws, so any path that asks this type for its system class ID fails.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type IntegrationSyncDetail does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "IntegrationSyncDetail"; }
		}
		
		public class App : GalsanexCrudApplicationLogic<IntegrationSyncDetail, tw_IntegrationSyncDetail, Full, Guid, App>
		{ 
			/// <summary>
			/// App.New supplies the attribute defaults, including a new key; only the two
			/// parent-link fields are then overwritten.
			/// </summary>
			public static IntegrationSyncDetail New(Guid ParentID, int ParentSystemClassID)
			{
				var app = App.New();
									app.ParentID = ParentID;
									app.ParentSystemClassID = ParentSystemClassID;
				return app;
			}
			/// <summary>
			/// The ParentID filter is added to the caller's own modifier object, so reusing that
			/// modifier carries the filter into later calls.
			/// </summary>
			public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).FullName, ParentID.ToString()));
				return App.Search(modifier);
			}
			/// <summary>
			/// Inserts a link row only if none exists. Example: if parent P has rows with IDs A and
			/// B, AddTo(A, P, n) returns Success without writing, while AddTo(C, P, n) saves a new
			/// row with ID C. Fields other than the ID and the parent link keep their New defaults.
			/// </summary>
			public static ValidationResultCollection AddTo(Guid IntegrationSyncDetailID, Guid ParentID, int ParentSystemClassID)
			{
				bool hasId = false;
				
				var whoWhat = App.GetByParentID(ParentID, null);
				// The scan runs only when the search returned rows. With no rows, hasId stays
				// false and the record is created.
				if(whoWhat != null && whoWhat.TotalRecords > 0) {
					foreach(var row in whoWhat) {
						if(row.IntegrationSyncDetailID == IntegrationSyncDetailID) {
							hasId = true;
							break;
						}
					}
				}
				
				if(!hasId) {
					var obj = New(ParentID, ParentSystemClassID);
					obj.IntegrationSyncDetailID = IntegrationSyncDetailID;
					
					return App.Update(obj);
				}
				return ValidationResultCollection.Success;
			}
			
			/// <summary>
			/// Every row under the parent is deleted in one transaction, and the loop stops at the
			/// first failed delete. In that case the transaction is not completed, so the deletes
			/// that already ran are not committed.
			/// </summary>
			public static ValidationResultCollection DeleteByParentID(Guid ParentID)
			{
				using (var transaction = TransactionHelper.NewReadCommitted())
				{
					ValidationResultCollection results = ValidationResultCollection.Success;
					
					var obj = GetByParentID(ParentID, null);
					if(obj != null)
					{
						foreach (var row in obj)
						{
							var validationResults = App.Delete(row, true);
							results += validationResults;
							
							if (!validationResults.WasSuccessful)
							{
								break;
							}
						}
					}
					
					if(results.WasSuccessful) transaction.Complete();
					
					return results;
				}
			}
			
			/// <summary>
			/// Join is saved only after Target succeeds. Any failure leaves the transaction
			/// uncompleted, so neither write is committed.
			/// </summary>
			public static ValidationResultCollection Update(Composite comp)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;
				using (var transaction = TransactionHelper.NewReadCommitted())
				{
					//Target
					results += App.Update(comp.Target);
					if (results.WasSuccessful)
					{
						//Join
						results += App.Update(comp.Join);
					}
																				
					if (results.WasSuccessful) transaction.Complete();
				}
				return results;
			}
			
			/// <summary>
			/// The ParentID condition is added to the query itself, and the caller's modifier is
			/// then applied for its filters and paging. The result is built while the context is
			/// still open.
			/// </summary>
			public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null) {
				using (var ctx = IntegrationSyncDetail.NewDataContext)
				{
					var comp = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
					return comp.Apply(ctx, modifier);
				}
			}
			
			/// <summary>
			/// Both sides come from the same search_query with the same modifier and are joined on
			/// the primary key, so each row pairs only with itself. Every field, including
			/// ParentTitle from Full, is copied from the obj side.
			/// </summary>
			public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
			{
				var objs = search_query(ctx, modifier);
				var joins = search_query(ctx, modifier);
				
				return objs.Join(
					joins,
						obj => obj.IntegrationSyncDetailID, 
						t => t.IntegrationSyncDetailID,
					(obj, t) => new Composite{
						IntegrationSyncDetailID = obj.IntegrationSyncDetailID,
						ParentID = obj.ParentID,
						ParentSystemClassID = obj.ParentSystemClassID,
						OccurredAt = obj.OccurredAt,
						Status = obj.Status,
						StatusLog = obj.StatusLog,
						Notes = obj.Notes,
						Username = obj.Username,
						OccurredVia = obj.OccurredVia,
						OccurredViaNamespace = obj.OccurredViaNamespace,
						OccurredViaVersion = obj.OccurredViaVersion,
						IPAddress = obj.IPAddress,
						IsRolledBack = obj.IsRolledBack,
						Created = obj.Created,
						CreatedBy = obj.CreatedBy,
						Modified = obj.Modified,
						ModifiedBy = obj.ModifiedBy,
						ParentTitle = obj.ParentTitle
					});
			}
			
			/// <summary>
			/// Both IDs go in as column filters on a new modifier. The method returns the first
			/// match, or null when no row has that ID under that parent.
			/// </summary>
			public static Composite Get(Guid IntegrationSyncDetailID, Guid ParentID)
			{
				var whom = new QueryModifier();
				
				whom.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).FullName, ParentID.ToString()));
				whom.AddColumnFilter(new ColumnFilter("IntegrationSyncDetailID", typeof(Guid).FullName, IntegrationSyncDetailID.ToString()));
				
				using(var ctx = IntegrationSyncDetail.NewDataContext)
				{
					var comp = search_query_composite(ctx, whom).Select(s => s);
					return comp.Apply(ctx, whom).FirstOrDefault();
				}
				
			}
			/// <summary>
			/// The join takes the target's freshly generated ID, so both halves refer to the same
			/// record key before either is saved.
			/// </summary>
			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
			{
				var obj = App.New();
				var join = App.New(ParentID, ParentSystemClassID);
				join.IntegrationSyncDetailID = obj.IntegrationSyncDetailID;
				
				var comp = new Composite(obj, join);
				
    			return comp;
			}			
			/// <summary>
			/// If the target has an ExpandsTrait, the From string is expanded into a dictionary of
			/// values that is applied to the composite. Otherwise the plain new composite is
			/// returned.
			/// </summary>
			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
			{
				var comp = App.NewComposite(ParentID, ParentSystemClassID);
				var expander = TraitAttribute.CreateOn<ExpandsTrait, IntegrationSyncDetail>(comp.Target);
				if (expander != null)
					comp.ApplyDictionary(expander.Expand(From));
					
				return comp;
			}

			/// <summary>
			/// The flat composite is copied into two separate instances. The target is saved first.
			/// If that save throws FoundSimilar, the join takes the ID of the existing similar
			/// record instead. results is still successful in that case, so the join is then saved
			/// and the transaction can be completed.
			/// </summary>
			public static ValidationResultCollection UpdateComposite(Composite obj)
			{
				using (var transaction = TransactionHelper.NewReadCommitted())
				{
					var target = new IntegrationSyncDetail();
					target.CopyProperties(obj);
					var join = new IntegrationSyncDetail();
					join.CopyProperties(obj);
					
					
					var results = ValidationResultCollection.Success;
						
					try 
					{
						results += App.Update(target);
					} 
					catch (FoundSimilar fs)
					{
						join.IntegrationSyncDetailID = fs.SimilarObject.GetValue<Guid>("IntegrationSyncDetailID");
					}
					
					if (results.WasSuccessful)
						results += App.Update(join);
						
					if (results.WasSuccessful) transaction.Complete();
					
					return results;
				}
				
			}
		}

		public class SystemFilters
		{

		}
			
			/// <summary>
			/// Serializes under its own XML type name. Target and Join keep the two source entities
			/// next to the flattened copy of their fields inherited from Full.
			/// </summary>
			[System.Xml.Serialization.XmlType("IntegrationSyncDetailComposite", Namespace = "https://www.jalmevo.example/schemas/IntegrationSyncDetailComposite")]
			public class Composite : Full, IComposite<IntegrationSyncDetail, IntegrationSyncDetail>
			{
				public Composite () {}
				/// <summary>
				/// Fills the inherited flat fields from both source rows, then wraps each row in
				/// its own entity so Target and Join stay separate.
				/// </summary>
				public Composite(tw_IntegrationSyncDetail obj, tw_IntegrationSyncDetail join)
				{
					ApplicationCommon.Apply(this, new object[] { obj, join });
					this.Target = new IntegrationSyncDetail(obj);
					this.Join = new IntegrationSyncDetail(join);
				}
				public Composite(IntegrationSyncDetail obj, IntegrationSyncDetail join)
				{
					ApplicationCommon.Apply(this, new object[] { obj, join });
					this.Target = obj;
					this.Join = join;
				}				
				
				public IntegrationSyncDetail Target { get; set; }
				public IntegrationSyncDetail Join { get; set; }
			}
			
			/// <summary>
			/// Adds ParentTitle, the display title of the parent, which search_query_composite
			/// copies into each composite.
			/// </summary>
			[System.Xml.Serialization.XmlType("IntegrationSyncDetailFull", Namespace = "https://www.jalmevo.example/schemas/IntegrationSyncDetailFull")]
			public class Full : IntegrationSyncDetail, IExtend<IntegrationSyncDetail, Full>
			{
				public Full () {}
				public Full (object obj) 
				{
					ApplicationCommon.Apply(this, new object[] { obj });
				}
				public Full (object[] args)
				{
					ApplicationCommon.Apply(this, args);
				}

				[DataField]
				[NiceName("Parent")]
				public string ParentTitle { get; set; }						
			}
			
			/// <summary>
			/// GetItems returns null, so this picklist provides no item list of its own. It only
			/// names the entity type and IntegrationSyncDetailView as its finder.
			/// </summary>
			public class IntegrationSyncDetailPickList : PickList
			{
				public override List<PickListItem> GetItems(object key)
				{
					return null;
				}
				public override Type OperatingOnType { 
					get { return typeof(IntegrationSyncDetail);} set {} 
				}
				public override Type FinderType { 
					get { return typeof(Galsanex.Platform.Application.Views.IntegrationSyncDetailView); } 
				}
			}
	}
}
