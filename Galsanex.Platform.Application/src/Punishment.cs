/*
 * Holds a discipline record that belongs to a parent record, identified by ParentID plus a system
 * class, with attributes marking its key, required fields and display settings. The nested App
 * class provides static queries and writes. Each call opens its own data context, and the lookups
 * by column add a filter to a QueryModifier and hand it to Search. Composite pairs a target and a
 * join instance of the same type, and both are saved inside one read-committed transaction.
 * CreateFromViolation creates a record for a student and then links it to attendance records,
 * while CascadingDelete and the picklist handle the attendance-join rows and the dropdown items.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Linq;
namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The CascadingDelete attribute refers to the nested CascadingDelete class further down, whose
	/// OnBeforeDelete deals with the AttendanceJoinPunishment rows that point at a record.
	/// </summary>
	[JoinTrait(typeof(tw_Punishment), typeof(PunishmentsTrait))]
	[Punishment.CascadingDelete]
	public class Punishment : GalsanexPlatformObject<Punishment, tw_Punishment>, IFilterable
	{
		#region Variable declaration

		

		#endregion
		#region Properties
        /// <summary>
        /// A new instance gets a fresh Guid here, but AddTo and NewComposite overwrite it so that a
        /// record can reuse an existing ID.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Punishment"),Sortable,DataField,Common.Admin.Views.DoNotEncode,Hidden,Disabled]
		public Guid PunishmentID { get; set; }
		/// <summary>
		/// Together with ParentSystemClassID this names the owning record, and CreateFromViolation
		/// sets it to the violating student's ID.
		/// </summary>
		[IsRequired, NiceName("Parent"),Sortable,DataField,Common.Admin.Views.DoNotEncode]
		public Guid ParentID { get; set; }
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.DropDown)]
		[ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle","Type of Parent"), IsRequired, NiceName("Type of Parent"),Sortable,DataField,Common.Admin.Views.DoNotEncode]
		public int ParentSystemClassID { get; set; }
		[PicklistField(PicklistName = typeof(PunishmentType.PunishmentTypePickList), Mode = PicklistMode.DropDown)]
		[ForeignKey(typeof(PunishmentType), "Title", "PunishmentTypeTitle","Discipline Type"), IsRequired, NiceName("Discipline Type"),Sortable,DataField,Common.Admin.Views.DoNotEncode]
		public Guid PunishmentTypeID { get; set; }
		/// <summary>
		/// Defaults to an empty string, and it is also the text the picklist shows for each record.
		/// </summary>
		[NiceName("Reason"),DataField,Common.Admin.Views.DoNotEncode,Searchable,IsTextArea,NewValue("")]
		public string Reason { get; set; }
		/// <summary>
		/// New instances start as true, but CreateFromViolation replaces this with the value from
		/// the punishment type or from ApplyPunishment.
		/// </summary>
		[NiceName("Clears Violation"), Common.Admin.Views.BoolDisplay("Yes","No","unknown"), NewValue(true), Sortable,DataField,Common.Admin.Views.DoNotEncode]
		public bool ClearsViolation { get; set; }
		/// <summary>
		/// Defaults to true, yet CreateFromViolation sets it to false when the violation carries no
		/// ApplyPunishment.
		/// </summary>
		[NiceName("Served"), Common.Admin.Views.BoolDisplay("Yes","No","unknown"), NewValue(true), Sortable,DataField,Common.Admin.Views.DoNotEncode]
		public bool Served { get; set; }
		[NiceName("Served Note"),DataField,Common.Admin.Views.DoNotEncode,Searchable]
		public string ServedNote { get; set; }
		[IsRequired, NiceName("Created"), Sortable, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime), NewValue(NewValue.SpecialValue.SetWithUTCDateTime), DataField, Common.Admin.Views.DoNotEncode, Disabled]
		public DateTime Created { get; set; }
		[NiceName("Created By"),Sortable,DataField,Common.Admin.Views.DoNotEncode,Disabled]
		public Guid? CreatedBy { get; set; }
		[IsRequired, NiceName("Modified"), Sortable, DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime), NewValue(NewValue.SpecialValue.SetWithUTCDateTime), DataField, Common.Admin.Views.DoNotEncode, Disabled]
		public DateTime Modified { get; set; }
		[NiceName("Modified By"),Sortable,DataField,Common.Admin.Views.DoNotEncode,Disabled]
		public Guid? ModifiedBy { get; set; }

		#endregion
		#region Constructors

		public Punishment()
		{
		}

		public Punishment(tw_Punishment obj) : base(obj)
		{
		}
		
		#endregion

		#region Accessors

		/// <summary>
		/// Each call builds a new context that the caller owns, which is why every caller here
		/// wraps it in a using block. The timeout is 600*60 = 36000 seconds.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			PlatformDataContext ctx =  new PlatformDataContext(GetConnectionString());
			ctx.CommandTimeout = 600*60; // 10 hours for massive inserts / updates
			return ctx;
		}	
		
		/// <summary>
		/// Static code cannot call the instance override, so this creates a throwaway Punishment
		/// just to reach GetDataContext.
		/// </summary>
		protected static PlatformDataContext NewDataContext 
		{	
			get 
			{
				return new Punishment().GetDataContext() as PlatformDataContext;
			}
		}	

		/// <summary>
		/// Counts the records matching a saved filter or filter condition by putting its ID on a
		/// fresh modifier, running the search query, applying the modifier and counting what Apply
		/// returns before the context is disposed.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			QueryModifier modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;
			using (PlatformDataContext ctx = NewDataContext)
			{
				var query = App.search_query(ctx, modifier);
				query = query.Apply(ctx, modifier).AsQueryable();
				int Count = query.Count();
				return Count;
			}
		}

		/// <summary>
		/// Every call throws, so no code path can obtain a system class ID from this type.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type Punishment does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get
			{
				return "Punishment";
			}
		}
		#endregion

		#region Application Logic

		/// <summary>
		/// Static CRUD entry points for Punishment that return Full rows.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<Punishment, tw_Punishment, Full, Guid, App>
		{
			/// <summary>
			/// Keeps only the records that have no AttendanceJoinPunishment row pairing them with
			/// the given AttendanceID, and the picklist uses this to offer records not yet linked
			/// to that attendance. Apply runs inside the using block, so the results are produced
			/// before the context is disposed.
			/// </summary>
			public static PagedResult<Full> GetNotInAttendance(Guid AttendanceID, QueryModifier modifier = null)
			{	
				using (var ctx = NewDataContext)
				{
					var join_table = Common.Lib.Application.GalsanexCrudApplicationLogicBase<AttendanceJoinPunishment, tw_AttendanceJoinPunishment, AttendanceJoinPunishment.Full, AttendanceJoinPunishment.App>.table(ctx);
					var query = search_query(ctx, modifier);
					query = query.Where(a => !join_table.Where(b => b.AttendanceID == AttendanceID).Select(b => b.PunishmentID).Contains(a.PunishmentID));
					return query.Apply(ctx, modifier);
				}
			}
			/// <summary>Will return a result set filtered by PunishmentTypeID.</summary>	 
			 public static PagedResult<Full> GetByPunishmentTypeID(Guid PunishmentTypeID, QueryModifier modifier = null)
			 {
				// A modifier passed in by the caller is changed in place, so reusing one object
				// across calls adds up column filters.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PunishmentTypeID", "System.Guid", PunishmentTypeID.ToString()));
				return Search(modifier);
			 }

			/// <summary>Will return an instance with one or more initial values.</summary>
			 public static Punishment NewWithPunishmentTypeID(Guid PunishmentTypeID)
			 {
				// The preset dictionary lets New fill PunishmentTypeID while the other fields keep
				// their NewValue defaults.
				ParameterDictionary preset_values = new ParameterDictionary().AddTo("PunishmentTypeID", PunishmentTypeID);
				Punishment obj = New(preset_values);
				return obj;
			 }

			/// <summary>Will return a result set filtered by ParentSystemClassID.</summary>	 
			 public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
			 {
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
				return Search(modifier);
			 }

			/// <summary>Will return an instance with one or more initial values.</summary>
			 public static Punishment NewWithParentSystemClassID(int ParentSystemClassID)
			 {
				ParameterDictionary preset_values = new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID);
				Punishment obj = New(preset_values);
				return obj;
			 }

			/// <summary>Returns a new instance with initial values.</summary>
             public static Punishment New(Guid ParentID, int ParentSystemClassID)
			 {
				Punishment obj = New();
				obj.ParentID = ParentID;
				obj.ParentSystemClassID = ParentSystemClassID;
				return obj;
			 }
			 /// <summary>Will return a result set filtered by ParentID.</summary>
			 public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			 {
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				return Search(modifier);
			 }
			 /// <summary>
			 /// Links an existing PunishmentID to a parent unless a row with that ID is already
			 /// listed under the parent. should_add ends up true only when a match was found, and
			 /// the insert runs only while it stays false. For example, if parent P already lists
			 /// ID X, AddTo(X, P, c) returns Success without writing anything.
			 /// </summary>
			 public static ValidationResultCollection AddTo(Guid PunishmentID, Guid ParentID, int ParentSystemClassID)
			 {
				bool should_add = false;
				var now = GetByParentID(ParentID, null);
				if(now != null && now.TotalRecords > 0){
					foreach(var element in now){
						if(element.PunishmentID == PunishmentID){
							should_add = true;
							break;
						}
					}
				}
				if(!should_add){ // Not attached yet ... Insert it
					Punishment obj = New(ParentID, ParentSystemClassID);
					obj.PunishmentID = PunishmentID;
					
					return Update(obj);
				}
				else{ // Already attached ... no need to do anything
					return ValidationResultCollection.Success;
				}
			 }
			 /// <summary>
			 /// Deletes the parent's records one at a time and stops at the first failure. The
			 /// transaction completes only when every delete succeeded, so a failure midway rolls
			 /// back the earlier ones.
			 /// </summary>
			 public static ValidationResultCollection DeleteByParentID(Guid ParentID)
			 {
				using(TransactionScope tx = TransactionHelper.NewReadCommitted())
				{
					ValidationResultCollection col = ValidationResultCollection.Success;
					var results = GetByParentID(ParentID, null);
					if(results != null)
					{
						foreach(var to_remove in results){
							var one = Delete(to_remove, true);
							col += one;
							if(!one.WasSuccessful){ break; }
						}
					}
					if(col.WasSuccessful) tx.Complete();
					return col;
				}
			 }
            /// <summary>
            /// Saves Target first and Join only if that worked, in one transaction, so a failed
            /// join save leaves neither change committed.
            /// </summary>
            public static ValidationResultCollection Update(Composite comp)
            {
                ValidationResultCollection col = ValidationResultCollection.Success;
                using (TransactionScope tx = TransactionHelper.NewReadCommitted())
                {
                    col += Common.Lib.Application.GalsanexCrudApplicationLogic<Punishment, tw_Punishment, Punishment.Full, Guid, App>.Update(comp.Target);
                    if (col.WasSuccessful)
                    {
                        col += Common.Lib.Application.GalsanexCrudApplicationLogic<Punishment, tw_Punishment, Punishment.Full, Guid, App>.Update(comp.Join);
                    }
                    if (col.WasSuccessful) tx.Complete();
                }
                return col;
            }

			#region Composite Queries
            /// <summary>
            /// The ParentID condition is added after the composite projection, so it narrows
            /// whatever search_query_composite already returns.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    IQueryable<Composite> query = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
                    return query.Apply(ctx, modifier);
                }
            }

			/// <summary>
			/// Joins the search query to itself on PunishmentID. Each record therefore pairs with
			/// itself, and every Composite field is taken from the obj side.
			/// </summary>
			public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
			{
				var query = search_query(ctx, modifier);
				var join_query = search_query(ctx, modifier);
				var query_join = query.Join(join_query,  
					obj => obj.PunishmentID,
					t => t.PunishmentID,
					(obj, t) => new Composite
					{
					  PunishmentID = obj.PunishmentID,
					ParentID = obj.ParentID,
					ParentSystemClassID = obj.ParentSystemClassID,
					PunishmentTypeID = obj.PunishmentTypeID,
					Reason = obj.Reason,
					ClearsViolation = obj.ClearsViolation,
					Served = obj.Served,
					ServedNote = obj.ServedNote,
					Created = obj.Created,
					CreatedBy = obj.CreatedBy,
					Modified = obj.Modified,
					ModifiedBy = obj.ModifiedBy,
					PunishmentTypeTitle = obj.PunishmentTypeTitle,
					ParentSystemClassTitle = obj.ParentSystemClassTitle,
					ParentTitle = obj.ParentTitle

					});
				return query_join;
			}
			
			
            
            /// <summary>
            /// Builds its own modifier with ParentID and PunishmentID column filters and returns
            /// the first match, or null when nothing matches.
            /// </summary>
            public static Composite Get(Guid PunishmentID, Guid ParentID)
            {
                var modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("PunishmentID", "System.Guid", PunishmentID.ToString()));
                using (var ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, modifier).Select(s => s);
                    query = query.Apply(ctx, modifier).AsQueryable();
                    return query.FirstOrDefault();
                }
            }

            /// <summary>
            /// Both halves are unsaved: Target gets a fresh ID, and Join copies that ID and carries
            /// the parent fields, so saving both writes one ID under that parent.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                Punishment new_one = New();
                Punishment join = New(ParentID, ParentSystemClassID);
                join.PunishmentID = new_one.PunishmentID;
                Composite comp = new Composite(new_one, join);
                return comp;
            }
            /// <summary>
            /// When an ExpandsTrait can be created for the target, the dictionary it expands from
            /// From is applied to the new composite.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                Composite comp = NewComposite(ParentID, ParentSystemClassID);
                var expands = Common.Lib.TraitAttribute.CreateOn<ExpandsTrait, Punishment>(comp.Target);
                if(expands != null) comp.ApplyDictionary(expands.Expand(From));
                return comp;
            }
            /// <summary>
            /// Copies the composite into two fresh instances and saves them in one transaction. If
            /// saving the target throws FoundSimilar, the join takes the similar record's
            /// PunishmentID, rc stays successful and the join is still saved against the existing
            /// record.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                using (TransactionScope tx = TransactionHelper.NewReadCommitted())
                {
                    Punishment target = new Punishment();
                    target.CopyProperties(obj);
                    Punishment join = new Punishment();
                    join.CopyProperties(obj);
                    ValidationResultCollection rc = ValidationResultCollection.Success;
                    try
                    {
                        rc += Update(target);
                    }
                    catch (FoundSimilar found)
                    {
                        join.PunishmentID = found.SimilarObject.GetValue<Guid>("PunishmentID");
                    }
                    if (rc.WasSuccessful) rc += Update(join);
                    if (rc.WasSuccessful) tx.Complete();
                    return rc;
                }
            }
			#endregion

			#region End Logic
                    /// <summary>Creates a punishment from a violation</summary>
        public static ValidationResultCollection CreateFromViolation(TruancyRuleViolation violation)
        {
            // The instance and the flag are declared outside both lambdas because the second step
            // reads the PunishmentID and attach_all_violations that the first step set.
            Punishment punishment = New();
            
            // For administrative punishments on violations, by definition of what a violation is
            // N Attendance Violations = 1 Truancy
            // So administrative punishments must apply to all of the violated attendance objects
            // Tracking this flag here makes coding that possible.
            bool attach_all_violations = false; 
               
               // If the punishment type ID is provided, do not use it from the rule, the punishment type ID was probably chosen in the UX
            return ValidationResultCollection.WhileSuccessfulInTx(
                ()=>
                {
                    punishment.ParentID = violation.StudentID;
                    punishment.ParentSystemClassID = new Student().GetSystemClassId();
                    if(violation.ApplyPunishment == null)
                    {
                        // An ID already on the violation wins over the rule's. For example, a null
                        // violation.PunishmentTypeID falls back to ViolatedRule.PunishmentTypeID,
                        // and ClearsViolation is then copied from that type.
                        punishment.PunishmentTypeID = violation.PunishmentTypeID ?? violation.ViolatedRule.PunishmentTypeID;
                        punishment.Served = false;
                        var punishment_type = PunishmentType.App.Get(punishment.PunishmentTypeID);
                        punishment.ClearsViolation = punishment_type.ClearsViolation;
                    }
                    else
                    {
                        // An explicit ApplyPunishment supplies every user-facing field and turns
                        // on linking to all attendances.
                        attach_all_violations = true;
                        punishment.PunishmentTypeID = violation.ApplyPunishment.PunishmentTypeID;
                        punishment.ClearsViolation = violation.ApplyPunishment.ClearsViolation;
                        punishment.Served = violation.ApplyPunishment.Served;
                        punishment.ServedNote = violation.ApplyPunishment.ServedNote;
                        punishment.Reason = violation.ApplyPunishment.Reason;
                    }
                    return Update(punishment);
                },
                ()=>
                {
                    // Unless attach_all_violations is set, at most ViolatedRule.Count attendances
                    // get linked. For example, a Count of 3 with five ViolatedOn entries links the
                    // first three, and the other two return Success without a link.
                    int count = 0;
                    var final_violated_on = new List<Attendance.Full>();
                    return ValidationResultCollection.WhileSuccessfulForEach(violation.ViolatedOn,(Attendance.Full a)=>
                        {
                            if(!attach_all_violations && count >= violation.ViolatedRule.Count) return ValidationResultCollection.Success;
                            AttendanceJoinPunishment join = AttendanceJoinPunishment.App.NewWithPunishmentID(punishment.PunishmentID);
                            join.AttendanceID = a.AttendanceID;
                            count ++;
                            final_violated_on.Add(a);
                            return AttendanceJoinPunishment.App.Update(join);
                        },
                        ()=>
                        {
                            // Replaces the caller's ViolatedOn list with only the attendances that
                            // were linked, so the violation object passed in is changed.
                            violation.ViolatedOn = final_violated_on;
                            return ValidationResultCollection.Success;
                        }
                        );
                }
            );
        }
            #endregion			
        }
            public class SystemFilters
            {
        	}
		#endregion

		#region Composite Class
		[System.Xml.Serialization.XmlType("PunishmentComposite", Namespace = "https://www.product.example/schemas/PunishmentComposite")]
		public class Composite : Full, IComposite<Punishment, Punishment>
		{
			public Composite()
			{
			}

            /// <summary>
            /// Fills the composite's own fields from both rows and keeps wrapped copies as Target
            /// and Join.
            /// </summary>
            public Composite(tw_Punishment obj, tw_Punishment join)
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = new Punishment(obj);
                Join = new Punishment(join);
            }
            /// <summary>
            /// Keeps the given instances themselves as Target and Join, so later changes to them
            /// show through the composite.
            /// </summary>
            public Composite(Punishment obj, Punishment join)
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = obj;
                Join = join;
            }
            public string PunishmentTypeTitle { get; set;}
            public string ParentSystemClassTitle { get; set; }
            public Punishment Target { get; set; }
            public Punishment Join { get; set; }
		}
		#endregion
		#region CascadingDelete Class
		
		
		
		/// <summary>
		/// Runs before a Punishment is deleted and ignores objects of any other type.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				ValidationResultCollection col = ValidationResultCollection.Success;
				Punishment parent = to_delete as Punishment;
				if(parent == null) return col;
				
				using(TransactionScope tx = TransactionHelper.NewReadCommitted())
				{
					string message = "";
					int count = 0;
					// When Confirmed is true, each linked join row is deleted and its result added
					// to col without stopping early. When it is false, nothing is deleted and the
					// rows are only counted for the warning.
					var children = AttendanceJoinPunishment.App.GetByPunishmentID(parent.PunishmentID, null);
					if(children != null && children.TotalRecords > 0)
					{
						if(Confirmed)
						{
							foreach(var child in children)
							{
								col += Common.Lib.Application.GalsanexCrudApplicationLogic<AttendanceJoinPunishment, tw_AttendanceJoinPunishment, AttendanceJoinPunishment.Full, Guid, AttendanceJoinPunishment.App>.Delete(child.AttendanceJoinPunishmentID, true);
							}
						}
						else
						{
							count = children.TotalRecords.GetValueOrDefault();
							// For example, two linked rows produce the text "<b>2</b> Attendance
							// Join Punishments will also be deleted.<br/>".
							if(count > 0) message += string.Format("<b>{0}</b> Attendance Join Punishments will also be deleted.<br/>", count);
						}
					}
					
					// A non-empty message only arises on the unconfirmed path, so this
					// Confirm-level result asks the user before anything is removed.
					if(!string.IsNullOrEmpty(message) && col.WasSuccessful) col.AddResult(new ValidationResult {ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + message });
					
					if(col.WasSuccessful) tx.Complete();
					return col;
				}
			}
		}
		#endregion
		#region Full Class
		/// <summary>
		/// Adds display titles that search queries fill in and that the composite projection copies
		/// across.
		/// </summary>
		[System.Xml.Serialization.XmlType("PunishmentFull", Namespace = "https://www.product.example/schemas/PunishmentFull")]
		public class Full : Punishment, IExtend<Punishment, Full>
	    {
	    	[DataField]
	        [NiceName("Punishment Type")]
			public string PunishmentTypeTitle { get; set; }
	       	[DataField]
	        [NiceName("Parent System Class")]
			public string ParentSystemClassTitle { get; set; }
	       	[DataField]
	        [NiceName("Parent")]
			public string ParentTitle { get; set; }
			public Full()
			{
			}
		    /// <summary>
		    /// Populates the fields from an arbitrary source object through
		    /// ApplicationCommon.Apply.
		    /// </summary>
		    public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
	    }		
		#endregion	
		#region Picklist Declaration

		public class PunishmentPickList : PickList
		{
			/// <summary>
			/// Builds dropdown items whose text is Reason and whose value is the ID, sorted by
			/// Reason. A non-empty AttendanceID parameter switches to GetNotInAttendance and skips
			/// the default search. The PunishmentID search is added afterwards, so it only affects
			/// the default Search path.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>(); 
				
				// ensure sorting is always there
				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Reason");
				
				PagedResult<Punishment.Full> res = null;
				bool should_do_default = true;
				var parameters = key as ParameterDictionary ?? new ParameterDictionary();
				if(parameters != null)
				{
					if(should_do_default)
					{
						var AttendanceID = parameters.GetValueOr("AttendanceID", default(System.Guid));
						if(AttendanceID != default(System.Guid))
						{
							res = Punishment.App.GetNotInAttendance(AttendanceID, modifier);
							should_do_default = false;
						}
					}
				}
				if(parameters != null && parameters.ContainsKey("PunishmentID")){ 
					var key2 = parameters["PunishmentID"];
					if(key2 != null) 
						modifier.AddSearch("PunishmentID", key2.ToString()); 
				} 
			
				if(should_do_default)
					res = App.Search(modifier); 
				
				if(res == null || res.TotalRecords == 0) 
				{ 
					// An empty or missing result still yields exactly one item, with a null value.
					return new List<PickListItem>{ new PickListItem { Text = "None to display", Value = null } };
				}
				
				foreach(Punishment.Full single in res)
				{
					items.Add( new PickListItem { Text = Convert.ToString(single.Reason), Value = Convert.ToString(single.PunishmentID) } );
				}
				return items;
			}
		    public override Type OperatingOnType
			{
				get{ return typeof(Punishment);}
				// Assigning to this property has no effect, and it always reports Punishment.
				set{}
			}
			public override System.Type FinderType
			{
				get
				{
					return typeof(PunishmentView);
				}
			}
		}

		#endregion
	}
}
