/*
 * Models one entry in a lead's status history, stored in the tw_LeadStatusLog table, along with
 * its create, query and delete logic and its list and picklist shapes. The App methods build on
 * the inherited New, Search, Update and Delete to add lookups by lead, status and parent. Insert
 * writes new history entries, RevertLastStatus removes the newest one and ChangeSkipToComplete
 * rewrites a skipped status. Composite pairs a target record and a join record that share one
 * LeadStatusLogID, for attaching entries to a parent through ParentID and ParentSystemClassID.
 * Methods that write more than once run inside a read-committed TransactionScope, which is
 * completed only when every step succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using System.Data.Linq;
using System.Transactions;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
	[LeadStatusLog.CascadingDelete]
	public class LeadStatusLog : GalsanexPlatformObject<LeadStatusLog, tw_LeadStatusLog>
	{
		#region Constructor

		public LeadStatusLog()
		{

		}

		public LeadStatusLog(tw_LeadStatusLog obj)
			: base(obj)
		{

		}
		#endregion Constructor

		#region Data Context

		public override DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours
			// before LINQ to SQL gives up.
			return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			// Creates a throwaway instance only to reach GetDataContext and its connection string.
			// Each read returns a new context, so callers wrap it in using to dispose it.
			get { return new LeadStatusLog().GetDataContext() as PlatformDataContext; }
		}

		public override int GetSystemClassId()
		{
			// Any caller that asks this type for a system class id gets this exception, so code
			// that needs one cannot use LeadStatusLog as a parent type.
			throw new Exception("The type LeadStatusLog does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "LeadStatusLog"; }
		}
		#endregion Data Context


		#region Properties
		[PrimaryKey()]
		[Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.JalmeVo_NewGuid)]
		[IsRequired()]
		[NiceName("Lead Status Log")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		[Hidden()]
		[Disabled()]
		public Guid LeadStatusLogID { get; set; }

		[PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.Finder)]
		[ForeignKey(typeof(Lead), "DateOfLead", "LeadTitle", "Lead")]
		[IsRequired()]
		[NiceName("Lead")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		public Guid LeadID { get; set; }

		[PicklistField(PicklistName = typeof(LeadStatus.LeadStatusPickList), Mode = PicklistMode.Finder)]
		[ForeignKey(typeof(LeadStatus), "Title", "LeadStatusTitle", "Lead Status")]
		[IsRequired()]
		[NiceName("Lead Status")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		public Guid LeadStatusID { get; set; }

		[IsRequired()]
		[NiceName("Begin Date")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		[Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeWithWeekday)]
		[ManagedDate]
		public DateTime BeginDate { get; set; }

		[NiceName("Activity Date")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		[Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeWithWeekday)]
		[ManagedDate]
		public DateTime? ActivityDate { get; set; }

		/// <summary>
		/// ParentID and ParentSystemClassID together link an entry to an owner record of any type.
		/// AddTo, GetByParentID, DeleteByParentID and the composite methods filter on ParentID
		/// alone.
		/// </summary>
		[NiceName("Parent")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		public Guid? ParentID { get; set; }

		[NiceName("Type of Parent")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		public int? ParentSystemClassID { get; set; }

		/// <summary>
		/// Limited to 255 characters. Insert stores an empty string here as null, so blank notes
		/// read back as null.
		/// </summary>
		[NiceName("Notes")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		[Searchable()]
		[StringLength(255)]
		public string Notes { get; set; }

		[NiceName("Reason")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		[Searchable()]
		[StringLength(255)]
		public string Reason { get; set; }

		/// <summary>
		/// New records start as true through NewValue. GetActiveForLead returns only entries where
		/// this is true.
		/// </summary>
		[IsRequired()]
		[NiceName("Active")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public bool Active { get; set; }

		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		[Disabled()]
		[Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		[Disabled()]
		public Guid? CreatedBy { get; set; }

		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		[Disabled()]
		[Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode]
		[Disabled()]
		public Guid? ModifiedBy { get; set; }
		#endregion Properties

		#region Methods

		public class App : GalsanexCrudApplicationLogic<LeadStatusLog, tw_LeadStatusLog, Full, Guid, App>
		{
			public static PagedResult<LeadStatusLog.Full> GetByLeadStatusID(Guid LeadStatusID, QueryModifier modifier = null)
			{
				// A null modifier is replaced so the filter has something to attach to. A caller's
				// modifier is changed in place, so reusing it keeps the LeadStatusID filter.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("LeadStatusID", typeof(Guid).ToString(), LeadStatusID.ToString()));
				return Search(modifier);
			}

			public static LeadStatusLog NewWithLeadStatusID(Guid LeadStatusID)
			{
				// Seeds the new record through the parameter dictionary rather than by setting the
				// property afterwards, so New applies its defaults and the given LeadStatusID
				// together.
				var ret = New((new ParameterDictionary()).AddTo("LeadStatusID", LeadStatusID));
				return ret;
			}

			public static PagedResult<LeadStatusLog.Full> GetByLeadID(Guid LeadID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("LeadID", typeof(Guid).ToString(), LeadID.ToString()));
				return Search(modifier);
			}

			public static LeadStatusLog NewWithLeadID(Guid LeadID)
			{
				var ret = New((new ParameterDictionary()).AddTo("LeadID", LeadID));
				return ret;
			}

			public static LeadStatusLog New(Guid ParentID, int ParentSystemClassID)
			{
				// The parent pair is set after New, so the parameterless defaults such as Active
				// and the timestamps still apply.
				LeadStatusLog ret = New();
				ret.ParentID = ParentID;
				ret.ParentSystemClassID = ParentSystemClassID;
				return ret;
			}

			public static PagedResult<LeadStatusLog.Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), ParentID.ToString()));
				return Search(modifier);
			}
			public static ValidationResultCollection AddTo(Guid LeadStatusLogID, Guid ParentID, int ParentSystemClassID)
			{
				bool IsFound = false;
				//find existing records for the for the specified parentId
				PagedResult<LeadStatusLog.Full> existingRecords = GetByParentID(ParentID, null);
				// A null result or zero TotalRecords leaves IsFound false, so a new link record is
				// written.
				if (existingRecords != null && existingRecords.TotalRecords > 0)
				{
					foreach (LeadStatusLog.Full existingRecord in existingRecords)
					{
						//if an existing record is found with the specified LeadStatusLogID, parent properties; exit and mark as found
						if (existingRecord.LeadStatusLogID == LeadStatusLogID)
						{
							IsFound = true;
							break;
						}
					}
				}
				//otherwise, create a new record using the specified values and add it
				if (!IsFound)
				{
					// The new record gets only the parent pair and the supplied LeadStatusLogID.
					// Update inserts it and its validation result is returned as is.
					LeadStatusLog newRecord = LeadStatusLog.App.New(ParentID, ParentSystemClassID);
					newRecord.LeadStatusLogID = LeadStatusLogID;
					return LeadStatusLog.App.Update(newRecord);
				}
				//if we get here, everything checks out
				return ValidationResultCollection.Success;
			}

			public static ValidationResultCollection DeleteByParentID(Guid ParentID)
			{
				// The entries are deleted one by one inside this scope. If the scope is disposed
				// without Complete, every delete already made is rolled back.
				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
					ValidationResultCollection results = ValidationResultCollection.Success;

					PagedResult<LeadStatusLog.Full> records = GetByParentID(ParentID, null);
					if (records != null)
					{
						foreach (LeadStatusLog.Full record in records)
						{
							// The second argument is passed as true for each record.
							ValidationResultCollection result = Delete(record, true);
							results += result;
							// Stops at the first failed delete. The accumulated results then fail,
							// and the scope is left uncompleted.
							if(!result.WasSuccessful)
							{
								break;
							}
						}
					}

					if (results.WasSuccessful) scope.Complete();
					return results;

				}
			}

			public static ValidationResultCollection Update(Composite comp)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;

				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
					// The target is saved first. The join is written only if that save succeeded,
					// so a failed target never leaves an orphan join row.
					results += Update(comp.Target);
					if (results.WasSuccessful)
					{
						results += Update(comp.Join);
					}

					if (results.WasSuccessful) scope.Complete();
				}
				return results;
			}

			public static PagedResult<LeadStatusLog.Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					// The ParentID filter is added after the composite projection, so it is
					// applied to the join record's parent field.
					var q = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
					return q.Apply(ctx, modifier);
				}
			}
			public static IQueryable<LeadStatusLog.Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
			{
				// original query
				IQueryable<LeadStatusLog.Full> main_query = LeadStatusLog.App.search_query(ctx, modifier);
				// Both sides come from the same base query with the same modifier, so any column
				// filter in the modifier limits both the target side and the join side.
				IQueryable<LeadStatusLog.Full> join_query = LeadStatusLog.App.search_query(ctx, modifier);
				// A self-join on LeadStatusLogID, so each composite row pairs records that share
				// that ID. Every field and title is copied from the left side, obj.
				var q = main_query.Join(
					// Right sequence to join with
					join_query,
					// Left key selector
					obj => obj.LeadStatusLogID,
					// Right key selector
					t => t.LeadStatusLogID,
					// Result selector
					(obj, t) => new LeadStatusLog.Composite()
					{
						LeadStatusLogID = obj.LeadStatusLogID,
						LeadID = obj.LeadID,
						LeadStatusID = obj.LeadStatusID,
						BeginDate = obj.BeginDate,
						ActivityDate = obj.ActivityDate,
						ParentID = obj.ParentID,
						ParentSystemClassID = obj.ParentSystemClassID,
						Notes = obj.Notes,
						Reason = obj.Reason,
						Active = obj.Active,
						Created = obj.Created,
						CreatedBy = obj.CreatedBy,
						Modified = obj.Modified,
						ModifiedBy = obj.ModifiedBy,
						// special manual joins start here
						LeadStatusTitle = obj.LeadStatusTitle,
						LeadTitle = obj.LeadTitle,
						ParentTitle = obj.ParentTitle
						// special manual joins end here
					});
				return q;

			}
			public static Composite Get(Guid LeadStatusLogID, Guid ParentID)
			{
				// set up the query modifier
				QueryModifier modifier = new QueryModifier();
				// Both filters go into one modifier, and Apply uses it again after the projection.
				// The result is the first matching composite, or null when no entry with this ID
				// sits under this parent.
				modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), ParentID.ToString()));
				modifier.AddColumnFilter(new ColumnFilter("LeadStatusLogID", typeof(Guid).ToString(), LeadStatusLogID.ToString()));
				using (PlatformDataContext ctx = NewDataContext)
				{
					var q = search_query_composite(ctx, modifier)
						.Select(s => s);
					return q.Apply(ctx, modifier).FirstOrDefault();
				}
			}

			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
			{
				LeadStatusLog obj = LeadStatusLog.App.New();
				LeadStatusLog join = LeadStatusLog.App.New(ParentID, ParentSystemClassID);
				// Copying the ID makes target and join share one LeadStatusLogID, which is the key
				// search_query_composite joins on.
				join.LeadStatusLogID = obj.LeadStatusLogID;
				Composite comp = new Composite(obj, join);
				return comp;
			}

			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
			{
				Composite comp = NewComposite( ParentID, ParentSystemClassID );
				// When LeadStatusLog carries an ExpandsTrait, the values it expands from the From
				// string are applied to the new composite. Without the trait, the plain composite
				// is returned.
				ExpandsTrait et = TraitAttribute.CreateOn<ExpandsTrait, LeadStatusLog>( comp.Target );
				if( et != null )
					comp.ApplyDictionary( et.Expand( From ) );
				return comp;
			}

			public static ValidationResultCollection UpdateComposite( Composite obj )
			{
				using( TransactionScope scope = TransactionHelper.NewReadCommitted() )
				{
					LeadStatusLog target = new LeadStatusLog();
					// Both records are filled from the same composite, so before the save they
					// hold identical values, ID included.
					target.CopyProperties( obj );
					LeadStatusLog join = new LeadStatusLog();
					join.CopyProperties( obj );

					ValidationResultCollection results = ValidationResultCollection.Success;
					try
					{
						results += LeadStatusLog.App.Update( target );
					}
					catch( FoundSimilar fs )
					{
						// When the target save throws FoundSimilar, the join takes the ID of the
						// existing similar record and results stay successful, so the join is
						// still saved against that record.
						join.LeadStatusLogID = fs.SimilarObject.GetValue< Guid >( "LeadStatusLogID" );
					}

					if( results.WasSuccessful )
						results += LeadStatusLog.App.Update( join );

					if( results.WasSuccessful ) scope.Complete();
					return results;

				}
			}


			// optional, indicate SQL should be executed to perform additional selections or types
			public override Dictionary<string, Expression<Func<tw_LeadStatusLog, object>>> AdditionalSelections(DataContext Context)
			{
				// Each key names an extra value that is read through the lead status, and through
				// its phase and status type, when the query runs. The keys match the LeadPhase and
				// LeadStatus properties declared on Full.
				var ses = new Dictionary<string, Expression<Func<tw_LeadStatusLog, object>>>( );
				ses.Add( "LeadPhaseOrder", p => p.tw_LeadStatus.tw_LeadPhase.Order );
				ses.Add( "LeadPhaseCode", p => p.tw_LeadStatus.tw_LeadPhase.Code );
				ses.Add( "LeadPhaseTitle", p => p.tw_LeadStatus.tw_LeadPhase.Title );
				ses.Add( "LeadPhaseID", p => p.tw_LeadStatus.LeadPhaseID );
				ses.Add( "LeadStatusOrder", p => p.tw_LeadStatus.Order );
				ses.Add( "LeadStatusCode", p => p.tw_LeadStatus.Code );
				ses.Add( "LeadStatusTypeTitle", p => p.tw_LeadStatus.tw_LeadStatusType.Title );
				return ses;
			}

			public static ValidationResultCollection Insert( Guid LeadID, string LeadStatusUniqueCode )
			{
				// Resolves the status by its unique code, then logs it with no dates, notes or
				// reason, so BeginDate falls back to the current UTC time or to the special case
				// below.
				var leadStatus = LeadStatus.App.GetByCode( LeadStatusUniqueCode );

				return Insert( LeadID, leadStatus.LeadStatusID, null, null, null, null );
			}

			public static ValidationResultCollection Insert( Guid LeadID, Guid LeadStatusID, DateTime? StatusDate, string Note, string Reason )
			{
				// Passes null for ActivityDate and keeps all other arguments in the same order.
				return Insert( LeadID, LeadStatusID, StatusDate, null, Note, Reason );
			}


			public static ValidationResultCollection Insert( Guid LeadID, Guid LeadStatusID, DateTime? StatusDate, DateTime? ActivityDate, string Note, string Reason )
			{
				//add log record
				var logLog = LeadStatusLog.App.NewWithLeadID( LeadID );
				// Active is set to true explicitly here, in addition to the default.
				logLog.LeadStatusID = LeadStatusID;
				logLog.Active = true;

				// UtcNow is the fallback BeginDate, and it applies only when the caller gives no
				// StatusDate.
				var foundCreatedInquiryStatus = false;
				// set the statuslog date to the current date by default
				var toSaveAsDate = DateTime.UtcNow;

				// if this is starting lead status of the admissions phase
				if( LeadStatusID.ToString() == "41df2d2b-6901-4848-91f1-d4d79d76abb3" )
				{
					// get the statuses already logged for this lead
					var leadStatuses = LeadStatusLog.App.GetByLeadID(LeadID,null);
					// get the inquiry.submitted status if there is one
					foundCreatedInquiryStatus = leadStatuses.Any( x => x.LeadStatusCode == "inquiry.submitted" );

					// if found, get the created date of the status record -1 minute
					if( foundCreatedInquiryStatus ) toSaveAsDate = leadStatuses.Where( x => x.LeadStatusCode == "inquiry.submitted" ).Select( x=> x.Created ).FirstOrDefault().AddMinutes( -1 );
				}

				// A caller-supplied StatusDate always overrides the derived date. For example, if
				// the inquiry.submitted entry was created at 10:00 and StatusDate is null,
				// BeginDate becomes 09:59, which places the new entry before it when sorted by
				// BeginDate.
				logLog.BeginDate = StatusDate ?? toSaveAsDate;
				logLog.ActivityDate = ActivityDate;
				// Empty strings become null, so Notes and Reason never hold an empty value.
				Note = string.IsNullOrEmpty( Note ) ? null : Note;
				Reason = string.IsNullOrEmpty( Reason ) ? null : Reason;
				logLog.Notes = Note;
				logLog.Reason = Reason;
				// Update inserts the new record, and its validation result, including any failure,
				// goes straight back to the caller.
				var logInsertResult = Update(logLog);
				return logInsertResult;
			}
			public static ValidationResultCollection RevertLastStatus( Guid LeadID, bool? Confirmed )
			{
				ValidationResultCollection results = ValidationResultCollection.Success;
				PagedResult<LeadStatusLog.Full> statuses = LeadStatusLog.App.GetByLeadID( LeadID, null );
				// A lead with no entries gets success and nothing is deleted.
				if( statuses != null && statuses.Count > 0 )
				{
					// The single remaining entry is protected, so a lead always keeps at least one
					// status.
					if( statuses.Count == 1 )
					{
						results.Add( new Exception( "The last status cannot be deleted; the Lead must be in at least one status." ) );
						return results;
					}

					// Confirmed is three-state. False means the user declined and nothing happens.
					// Null returns a question for the user to answer. True goes on to delete.
					if( Confirmed == false )
						return results;

					if( !Confirmed.HasValue )
					{
						results.AddResult( new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ExclamationQuestion,
							Message = "Are you sure you want to revert the last status for this lead?"
						} );
						return results;
					}

					//get the latest LeadStatusLog for the selected LeadID
					LeadStatusLog.Full statusLog = statuses.OrderByDescending(x=>x.BeginDate).ThenByDescending(x=>x.Created).FirstOrDefault();

					//get the status for the latest log record
					LeadStatus leadStatus = LeadStatus.App.Get(statusLog.LeadStatusID);
					LeadStatusBase lsb = LeadStatusBase.GetByCode( leadStatus.Code );

					//destroy the status log record for the last record we found
					results += LeadStatusLog.App.Delete( statusLog.LeadStatusLogID, true );
				}
				return results;
			}

			public static ValidationResultCollection ChangeSkipToComplete( Guid LeadStatusLogID, bool? Confirm )
			{
				var leadStatus = LeadStatusLog.App.GetFull( LeadStatusLogID );
				if( leadStatus == null )
					throw new Exception( "The LeadStatusLog indicated does not exist!" );

				var results = ValidationResultCollection.Success;

				// With no answer yet, only a question naming the lead is returned and nothing
				// changes. The caller is expected to call again with true or false.
				if( !Confirm.HasValue )
				{
					var lead = Lead.App.Get( leadStatus.LeadID );
					results.AddResult( new ValidationResult()
					{
						ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ExclamationQuestion,
						Message = string.Format( "Are you sure you want to change this skipped status for {0} {1} Lead to Completed?  This action cannot be undone!!", lead.Firstname, lead.Lastname )
					} );
					return results;
				}
				else
				{
					// False leaves the entry as it is and returns success.
					if( Confirm == true )
					{
						var stat = LeadStatus.App.Get( leadStatus.LeadStatusID );
						if( stat != null )
						{
							var phase = LeadPhase.App.Get( stat.LeadPhaseID );
							if( phase != null )
							{
								// The replacement is the Completed status of the same phase as the
								// current status. If the status or its phase is missing, the
								// method returns success without changing anything.
								var setStat = LeadStatus.App.GetCompletedForPhase( phase.Code );
								if( setStat == null )
									throw new Exception( "A Completed status could not be derived! Please contact technical support!" );

								// Only LeadStatusID changes. BeginDate and the other fields keep
								// their values.
								leadStatus.LeadStatusID = setStat.LeadStatusID;
								results += LeadStatusLog.App.Update( leadStatus );
							}
						}
					}
				}
				return results;
			}

			// manual code
			public static List< LeadStatusLog.Full > GetActiveForLead( Guid LeadID )
			{
				using( var ctx = NewDataContext )
				{
					// Only active entries for the lead, newest BeginDate first, with Created
					// breaking ties.
					var statii = LeadStatusLog.App.search_query( ctx, null ).Where( x => x.LeadID == LeadID && x.Active ).OrderByDescending( x => x.BeginDate ).ThenByDescending( x => x.Created );
					return statii.ToList();
				}
			}

			public static List< LeadStatusLog.Full > GetLastForEachPhaseOf( Guid LeadID )
			{
				return null;
			}

			// manual code
			public static List< LeadStatusLog.Full > GetForLeadForDisplay( Guid LeadID )
			{
				using( var ctx = NewDataContext )
				{
					// All entries for the lead, active or not, in the same newest-first order, so
					// the first item is the lead's current status.
					var statii = LeadStatusLog.App.search_query( ctx, null ).Where( x => x.LeadID == LeadID ).OrderByDescending( x => x.BeginDate).ThenByDescending(x=>x.Created).ToList();
					if( statii.Count > 0 )
					{
						var first = statii.First();
						var status = LeadStatus.App.Get( first.LeadStatusID );
						var stypeii = LeadStatusBase.GetByCode(status.Code);
						// Only the newest entry can get IsLastAndIsSkip, and it is decided by the
						// status base looked up by code.
						if( stypeii.IsSkip )
							first.IsLastAndIsSkip = true;

						foreach (var x in statii)
						{
							// Any entry whose status code contains "skip", in any letter case, is
							// flagged. Entries with a null code are never flagged.
							if (x.LeadStatusCode != null && x.LeadStatusCode.ToLower().Contains("skip"))
								x.IsSkip = true;
						}
					}

					return statii;
				}
			}

		}

		public class SystemFilters
		{
		}
		#endregion Methods

		#region Composite
		[XmlType("LeadStatusLogComposite", Namespace = "https://www.schemas.example/schemas/LeadStatusLogComposite" )]
		public class Composite : Full, IComposite< LeadStatusLog, LeadStatusLog >
		{
			public Composite()
			{
			}

			public Composite(tw_LeadStatusLog obj, tw_LeadStatusLog join)
			{
				// The composite's own fields are filled from both records before Target and Join
				// are kept, so the flat fields and the two records start out consistent.
				ApplicationCommon.Apply(this, new object[]{ obj, join });
				this.Target = new LeadStatusLog(obj);
				this.Join = new LeadStatusLog(join);
			}

			public Composite(LeadStatusLog obj, LeadStatusLog join)
			{
				// Same as the constructor above, except the given instances are kept as they are
				// instead of being wrapped from table rows.
				ApplicationCommon.Apply(this, new object[]{ obj, join });
				this.Target = obj;
				this.Join = join;
			}

			public LeadStatusLog Target { get; set; }

			public LeadStatusLog Join { get; set; }

			/// <summary>
			/// Also declared on Full, so this property hides the inherited one.
			/// search_query_composite assigns to this one.
			/// </summary>
			public string LeadStatusTitle { get; set; }

			public string LeadTitle { get; set; }
		}
		#endregion

		#region Cascading Deletes

		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				// A delete request for anything that is not a LeadStatusLog passes through with
				// success.
				var results = ValidationResultCollection.Success;
				var obj = to_delete as LeadStatusLog;
				if( obj == null )
					return results;

				using( TransactionScope scope = TransactionHelper.NewReadCommitted() )
				{
					var questions = "";

					// A confirmation question is added only when the questions text is not empty
					// and nothing has failed yet.
					if( !string.IsNullOrEmpty( questions ) && results.WasSuccessful )
					{
						results.AddResult( new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ExclamationQuestion,
							Message = "Are you sure you want to delete this record?<br/><br/>" + questions
						} );
					}

					if( results.WasSuccessful )
						scope.Complete();
					return results;
				}
			}
		}
		#endregion

		// the 'Full' class is re-used anywhere a list, a dump of the entire class, or something not associated with modifying the object is necessary
		// it's usually the same list displayed in the main browse window
		[XmlType("LeadStatusLogFull", Namespace = "https://www.schemas.example/schemas/LeadStatusLogFull")]
		public class Full : LeadStatusLog, IExtend<LeadStatusLog, LeadStatusLog.Full>
		{
			public Full()
			{

			}

			public Full( object obj)
			{
				// Wraps the single object in an array so it goes through the same
				// ApplicationCommon.Apply path as the array constructor.
				ApplicationCommon.Apply(this,  new[]{obj} );
			}

			public Full( object[] args)
			{
				ApplicationCommon.Apply(this,  args );
			}

		// special automatic joins start here
			[DataField()]
			[NiceName("Lead Status")]
			public string LeadStatusTitle { get; set; }
		// special automatic joins end here
			// special automatic joins start here
			[DataField()]
			[NiceName("Lead")]
			public string LeadTitle { get; set; }
		// special automatic joins end here
			// special automatic joins start here
			[DataField()]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }
		// special automatic joins end here


			public int LeadPhaseOrder { get; set; }
			/// <summary>
			/// The LeadPhase and LeadStatus values match the AdditionalSelections keys by name.
			/// They give the phase and status order, code and title next to each entry.
			/// </summary>
			public string LeadPhaseTitle { get; set; }
			public string LeadPhaseCode { get; set; }
			public Guid? LeadPhaseID { get; set; }
			public int LeadStatusOrder { get; set; }
			public string LeadStatusCode { get; set; }
			public string LeadStatusTypeTitle { get; set; }

			/// <summary>
			/// Set only by GetForLeadForDisplay. The newest entry gets it when its status is a skip
			/// status.
			/// </summary>
			public bool IsLastAndIsSkip { get; set; }
			/// <summary>
			/// Set only by GetForLeadForDisplay, from a case-insensitive "skip" match on
			/// LeadStatusCode.
			/// </summary>
			public bool IsSkip { get; set; }
		}

		// returns a list of the name/id pairs used for dropdowns and radio button lists
		public class LeadStatusLogPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();
				// Items are sorted by Notes by default, so the list follows the text shown for
				// each item.
				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Notes");
				PagedResult<LeadStatusLog.Full> results = null;
				bool CanSearch = true;
				// A key that is not a ParameterDictionary, null included, counts as an empty
				// dictionary, which means no filter.
				ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();

				if( pd != null && pd.ContainsKey( "LeadStatusLogID" ) )
				{
					var val = pd[ "LeadStatusLogID" ];
					// Narrows the search to the given LeadStatusLogID only when a non-null value
					// is supplied under that key.
					if( val != null ) modifier.AddSearch( "LeadStatusLogID", val.ToString( ) );
				}

				if( CanSearch )
					results = LeadStatusLog.App.Search( modifier );

				// An empty search still returns one item, "None to display", whose value is null,
				// so the dropdown is never empty.
				if( results == null || results.TotalRecords == 0 )
					return new List<PickListItem>{ new PickListItem( "None to display", null ) };
				else
					foreach( LeadStatusLog.Full obj in results )
						items.Add( new PickListItem( Convert.ToString( obj.Notes ), Convert.ToString( obj.LeadStatusLogID ) ) );

				return items;
			}

			public override Type OperatingOnType
			{
				get { return typeof( LeadStatusLog ); }
				// The setter ignores any assigned value, so the type is always LeadStatusLog.
				set { }
			}

			public override Type FinderType
			{
				// The finder type is the view class used when this picklist runs in finder mode.
				get { return typeof( LeadStatusLogView ); }
			}
		}

	}
}
