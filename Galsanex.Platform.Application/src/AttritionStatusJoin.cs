/*
 * Stores one attrition status per student per parent, where the parent is a term or an academic
 * year (super term) and its kind is kept in ParentSystemClassID, together with a status code and
 * an attrition date string. The nested App class carries all data logic: lookups by student,
 * parent or both, an upsert (QuickSet) and the batch operations SetFor, RevokeFor, ChangeDate and
 * FutureReAdmits, each running in one read-committed transaction and stopping at the first failed
 * result. FillInMissing rebuilds missing joins from closed admission logs, with StatusCodeFor
 * choosing the status code. Full adds computed display columns from AdditionalSelections, and the
 * pick list lists saved joins by status code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    #region Contracts

    #endregion

    /// <summary>
    /// Entity for one student's attrition status against one term or academic year; the attribute
    /// attaches the nested CascadingDelete class, which runs before a row is deleted.
    /// </summary>
    [AttritionStatusJoin.CascadingDelete]
	public class AttritionStatusJoin : GalsanexPlatformObject<AttritionStatusJoin, tw_AttritionStatusJoin>
	{

		#region Fields
				/// <summary>
				/// Primary key, filled with a new Guid when an object is created and kept hidden
				/// and disabled in edit screens.
				/// </summary>
				[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Attrition Status Join")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid AttritionStatusJoinID { get; set;  }
		/// <summary>
		/// Id of either a Term or a SuperTerm; the table holding it is told apart only by
		/// ParentSystemClassID, and the lookups in Get and AdditionalSelections match on this id
		/// alone.
		/// </summary>
		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid ParentID { get; set;  }
		/// <summary>
		/// System class id of the parent's type, copied from Term or SuperTerm GetSystemClassId
		/// when joins are made; AdditionalSelections maps it to "Term", "Academic School Year" or
		/// "Unknown".
		/// </summary>
		[IsRequired]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Int32 ParentSystemClassID { get; set;  }
		/// <summary>
		/// Student the status belongs to; Get and QuickSet treat the pair StudentID and ParentID as
		/// the identity of a join.
		/// </summary>
		[IsRequired]
		[NiceName("Student")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid StudentID { get; set;  }
		/// <summary>
		/// Status code, up to 100 characters, starting as an empty string; the high level methods
		/// write either the code passed in or the literal "ReAdmit".
		/// </summary>
		[IsRequired]
		[NiceName("Status Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public System.String StatusCode { get; set;  }
		/// <summary>
		/// Date kept as a string of up to 50 characters; Update turns an empty string into null,
		/// and StatusCodeFor compares such strings with string.Compare, so that ordering holds only
		/// while stored dates use the format ToProperString produces.
		/// </summary>
		[NiceName("Attrition Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[IsRequired]
		[ManagedDate]
		public System.String AttritionDate { get; set;  }
		/// <summary>
		/// Set to the current time when a new object is made and disabled for editing.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Created { get; set;  }
		/// <summary>
		/// Optional id of the creating user; nothing in this type fills it.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? CreatedBy { get; set;  }
		/// <summary>
		/// Set to the current time when a new object is made, like Created.
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Modified { get; set;  }
		/// <summary>
		/// Optional id of the last modifying user, not disabled, unlike CreatedBy.
		/// </summary>
		[NiceName("Modifed By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid? ModifedBy { get; set;  }
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Empty object for the framework's New and for NewDataContext.
		/// </summary>
		public AttritionStatusJoin() : base() { }
		/// <summary>
		/// Builds the object from a data row; Get uses this to project query results.
		/// </summary>
		public AttritionStatusJoin(tw_AttritionStatusJoin obj) : base(obj) { }
        #endregion Constructors


        #region Static extentions
        /// <summary>
        /// Creates a new data context for AttritionStatusJoin
        /// </summary>
        /// <returns></returns>
        override public DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets one command run up to ten hours before
            // it times out.
            return new PlatformDataContext(GetConnectionString())
            { 
                CommandTimeout = 36000
            };
        }
        
		
        /// <summary>
        /// Creates a new data context for AttritionStatusJoin
        /// </summary>
        /// <returns></returns>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // Builds a throwaway instance only to reach GetDataContext; each read returns a
                // new context that the caller must dispose, as Get and FillInMissing do with
                // using.
                return new AttritionStatusJoin().GetDataContext() as PlatformDataContext;
            }
        }
        #endregion Static extentions


        #region Object Extention Methods
        
		/// <summary>
		/// Returns the SystemClassID for this object
		/// </summary>
        /// <returns></returns>
        public override int GetSystemClassId()
        {
            // Always throws, so any code asking this type for its own system class id fails; the
            // parent class ids stored in rows come from Term and SuperTerm instead.
            throw new Exception("The type AttritionStatusJoin does not have its SystemClassId set!");
        }

            /// <summary>
        /// Returns the securable name for this object. Securable object is used to determine what
        /// permissions for activity joins will need to be found when determine access to a file.
        /// 
        /// If function not needed or used, be sure to return a blank string: ""
        /// 
        /// </summary>
        public override string SecurableName
        {
	        get
		    {
			    // Securable name matching the type name, used when permissions are looked up for
			    // this object.
			    return "AttritionStatusJoin";
            }
        }
        
        #endregion Object Extention Methods



		#region Application Logic
		
		///<summary>
		/// Application Class for AttritionStatusJoin		///</summary>
		public class App : GalsanexCrudApplicationLogic<AttritionStatusJoin, tw_AttritionStatusJoin, Full, Guid, App>
		{

            /// <summary>
            /// Adds an equality filter on StudentID to the modifier given (or a new one) and runs
            /// the standard search; a passed modifier is changed in place and keeps the filter.
            /// </summary>
            public static PagedResult<AttritionStatusJoin.Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("StudentID", "System.Guid", StudentID.ToString()));

                return Search(modifier);
            }

            /// <summary>
            /// Creates a new unsaved join through the framework New with only StudentID preset;
            /// callers set parent, date and code and then save with Update.
            /// </summary>
            public static AttritionStatusJoin NewWithStudentID(Guid StudentID)
            {
                var ret = New(new ParameterDictionary()
                    .AddTo("StudentID", StudentID));

                return ret;
            }

            /// <summary>
            /// Creates a new unsaved join for a parent; StudentID is left as New sets it, so the
            /// caller must assign it before saving.
            /// </summary>
            public static AttritionStatusJoin New(Guid ParentID, int ParentSystemClassID)
            {
                var asj = New();

                asj.ParentID = ParentID;
                asj.ParentSystemClassID = ParentSystemClassID;

                return asj;
            }

            /// <summary>
            /// Given a ParentID, returns a filtered paged result
            /// of attrition status joins. Null for modifier value
            /// is acceptable.
            /// </summary>
            /// <param name="ParentID"></param>
            /// <param name="modifier"></param>
            /// <returns></returns>
            public static PagedResult<AttritionStatusJoin.Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                // Like GetByStudentID, adds the ParentID filter to the given modifier, changing it
                // in place, then searches.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));

                return Search(modifier);
            }

            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                // All deletes share one transaction, so a failure partway leaves none of them
                // committed.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var ret = ValidationResultCollection.Success;

                    // Passes a null modifier so a fresh one is made, giving the default search
                    // paging for the parent's joins.
                    var list = GetByParentID(ParentID, null);
                    if (list != null)
                    {
                        foreach(var item in list)
                        {
                            // Deletes each row with true as the second argument, as Revoke does,
                            // and adds its result to the running total.
                            var r = Delete(item, true);
                            ret += r;

                            // Stops at the first failed delete; ret then fails, so the scope is
                            // never completed.
                            if (!r.WasSuccessful)
                                break;
                        }
                    }

                    if( ret.WasSuccessful ) scope.Complete();
                    return ret;
                }
            }

            /// <summary>
            /// Extra computed columns for searches, keyed by the names of the matching Full
            /// properties SuperTermOrTermTitle and ParentType.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_AttritionStatusJoin, object>>> AdditionalSelections(DataContext Context)
            {
                // Class ids are read once here so the expression below compares against plain
                // captured integers instead of calling methods inside the query.
                int t_scid = (new Term()).GetSystemClassId();
                int st_scid = (new SuperTerm()).GetSystemClassId();

                // The title looks in terms first and falls back to super terms only when no term
                // with that id has a title; ParentType checks term before super term, and any
                // other class id gives "Unknown".
                return new Dictionary<string, Expression<Func<tw_AttritionStatusJoin, object>>>()
                {
                    {
                        "SuperTermOrTermTitle",
                        
                        x => 
                        Context.GetTable<tw_Term>().Where(t=>t.TermID == x.ParentID).Select( t=>t.Title).FirstOrDefault() ??
                        Context.GetTable<tw_SuperTerm>().Where(t=>t.SuperTermID == x.ParentID).Select( t=>t.Title).FirstOrDefault()
                    },
                    {
                        "ParentType",
                        x =>
                        x.ParentSystemClassID == t_scid ? "Term" :
                        x.ParentSystemClassID == st_scid ? "Academic School Year" :
                        "Unknown"
                    }
                };
            }
            
            /// <summary>
            /// Returns the first join for the student and parent pair, or null; no ordering is
            /// applied, so if duplicates exist which one comes back is not fixed.
            /// </summary>
            public static AttritionStatusJoin Get(Guid StudentID, Guid ParentID)
            {
                using (var context = NewDataContext)
                {
                    // The query runs and its rows are mapped to AttritionStatusJoin before the
                    // context is disposed at the end of the using block.
                    var tw = context.tw_AttritionStatusJoins
                        .Where(aj=>aj.StudentID == StudentID && aj.ParentID == ParentID)
                        .Select(aj=>new AttritionStatusJoin(aj));

                    return tw.FirstOrDefault();
                }
            }
            
            /// <summary>
            /// Hides the base Update for callers using App.Update with a key and changes: after a
            /// successful update it reloads the row, and if AttritionDate is an empty string it
            /// sets it to null and saves again, adding that second result.
            /// </summary>
            public new static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var result = GalsanexCrudApplicationLogic<AttritionStatusJoin, tw_AttritionStatusJoin, AttritionStatusJoin.Full, Guid, App>
                        .Update(PrimaryKeyID, Changes);

                if (result.WasSuccessful)
                {
                    // check that attrition date is empty, and if so remove the field completely
                    var updated = GalsanexCrudApplicationLogic<AttritionStatusJoin, tw_AttritionStatusJoin, AttritionStatusJoin.Full, Guid, App>
                            .Get(PrimaryKeyID);
                    // Example: Changes sets AttritionDate to "", the first update stores "", the
                    // reload sees "", and the second update stores null instead; a null or any
                    // non-empty date is left alone.
                    if (updated != null && updated.AttritionDate == "")
                    {
                        updated.AttritionDate = null;
                        result += GalsanexCrudApplicationLogic<AttritionStatusJoin, tw_AttritionStatusJoin, AttritionStatusJoin.Full, Guid, App>
                            .Update(PrimaryKeyID, new ParameterDictionary(updated));
                    }
                }

                return result;
            }
            
            #region High level fx
            
            /// <summary>
            /// Resolves the admission to its student and delegates to SetFor, overwriting existing
            /// joins since OnlyIfNotExist is false; Admission.App.Get is expected to find the
            /// admission.
            /// </summary>
            public static ValidationResultCollection SetForAdmission(
                Guid AdmissionID, List<SuperTerm> SuperTerms, List<Term> Terms, 
                string AttritionStatusCode, string AttritionDate = null)
            {
                var admission = Admission.App.Get(AdmissionID);
                return SetFor(admission.StudentID, SuperTerms, Terms, AttritionStatusCode, false, AttritionDate: AttritionDate);
            }
            
            /// <summary>
            /// Sets the same code and date for the student on each listed academic year and term
            /// inside one transaction; either list may be null and is then skipped.
            /// </summary>
            public static ValidationResultCollection SetFor(
                Guid StudentID, List<SuperTerm> SuperTerms, List<Term> Terms,
                string AttritionStatusCode, bool OnlyIfNotExist = false, string AttritionDate = null)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;

                    // Super terms are handled before terms; returning early on failure leaves the
                    // scope uncompleted, so joins already written in this call are not committed.
                    if( SuperTerms != null )
                        foreach( var st in SuperTerms )
                        {
                            result += QuickSet(StudentID, st.SuperTermID, st.GetSystemClassId(), AttritionStatusCode, OnlyIfNotExist, AttritionDate: AttritionDate);
                            if (!result.WasSuccessful) return result;
                        }
                    
                    if (Terms != null)
                    foreach( var t in Terms )
                    {
                        result += QuickSet(StudentID, t.TermID, t.GetSystemClassId(), AttritionStatusCode, OnlyIfNotExist, AttritionDate: AttritionDate);
                        if( !result.WasSuccessful) return result;
                    }
                    
                    if (result.WasSuccessful) scope.Complete();
                    return result;
                }
            }

            /// <summary>
            /// Upsert for one student and parent: an existing join gets the new code and date
            /// unless OnlyIfNotExist is set, in which case it is kept and success returned;
            /// otherwise a new join is made and saved.
            /// </summary>
            public static ValidationResultCollection QuickSet(
                Guid StudentID, Guid ParentID, int ParentSystemClassID, 
                string AttritionStatusCode, bool OnlyIfNotExist = false, string AttritionDate = null)
            {
                // An existing join is found by student and parent only, so a different
                // ParentSystemClassID passed in does not create a second row.
                var fas = Get(StudentID, ParentID);
                if (fas != null)
                {
                    if( OnlyIfNotExist ) return ValidationResultCollection.Success;
                    fas.StatusCode = AttritionStatusCode;
                    // The date is overwritten even when null is passed, clearing any earlier date.
                    fas.AttritionDate = AttritionDate;
                    return GalsanexCrudApplicationLogic<AttritionStatusJoin, tw_AttritionStatusJoin, AttritionStatusJoin.Full, Guid, App>.Update(fas);
                }
                
                // A new row is built with every field set here; the generic Update saves it as an
                // insert.
                var fas1 = GalsanexCrudApplicationLogicBase<AttritionStatusJoin, tw_AttritionStatusJoin, AttritionStatusJoin.Full, App>.New();
                
                fas1.ParentID = ParentID;
                fas1.ParentSystemClassID = ParentSystemClassID;
                fas1.StudentID = StudentID;
                fas1.StatusCode = AttritionStatusCode;
                fas1.AttritionDate = AttritionDate;
                
                return GalsanexCrudApplicationLogic<AttritionStatusJoin, tw_AttritionStatusJoin, AttritionStatusJoin.Full, Guid, App>.Update(fas1);
            }
            
            /// <summary>
            /// Deletes the student's join for each listed academic year and term in one
            /// transaction; parents with no join count as success.
            /// </summary>
            public static ValidationResultCollection RevokeFor(
                Guid StudentID, List<SuperTerm> SuperTerms, List<Term> Terms)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;

                    if (SuperTerms != null)
                        foreach (var st in SuperTerms)
                        {
                            result += Revoke(StudentID, st.SuperTermID);
                            if (!result.WasSuccessful) return result;
                        }

                    if (Terms != null)
                        foreach (var t in Terms)
                        {
                            result += Revoke(StudentID, t.TermID);
                            if (!result.WasSuccessful) return result;
                        }

                    if (result.WasSuccessful) scope.Complete();
                    return result;
                }
            }

            /// <summary>
            /// Sets a new attrition date on the student's existing joins for the listed parents;
            /// parents without a join are skipped and no joins are created.
            /// </summary>
            public static ValidationResultCollection ChangeDate(
                Guid StudentID, string AttritionDateInProperFormat, List<SuperTerm> SuperTerms, List<Term> Terms)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;

                    if (SuperTerms != null)
                        foreach (var st in SuperTerms)
                        {
                            result += NewAttritionDate(StudentID, st.SuperTermID, AttritionDateInProperFormat);
                            if (!result.WasSuccessful) return result;
                        }

                    if (Terms != null)
                        foreach (var t in Terms)
                        {
                            result += NewAttritionDate(StudentID, t.TermID, AttritionDateInProperFormat);
                            if (!result.WasSuccessful) return result;
                        }

                    if (result.WasSuccessful) scope.Complete();
                    return result;
                }
            }

            /// <summary>
            /// Marks the listed parents with status "ReAdmit" and the given date; with Force,
            /// parents lacking a join get a new one, otherwise they are skipped.
            /// </summary>
            public static ValidationResultCollection FutureReAdmits(
                Guid StudentID, string FutureReAdmitDateInProperFormat, List<SuperTerm> SuperTerms, List<Term> Terms, bool Force)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;

                    // Where an existing attrition status exists, update to show
                    // future readmit date
                    // Where it does not exist, and Force is used, create a new
                    // attrition status record
                    if (SuperTerms != null)
                        foreach (var st in SuperTerms)
                        {
                            // Existing join: only date and status change, keeping its parent and
                            // class id.
                            var asj = Get(StudentID, st.SuperTermID);
                            if (asj != null)
                            {
                                asj.AttritionDate = FutureReAdmitDateInProperFormat;
                                asj.StatusCode = "ReAdmit";

                                // This Update resolves to the framework overload taking an object,
                                // not the key and changes overload above.
                                result += Update(asj);
                            }
                            else if( Force )
                            {
                                // No join and Force set: build one from the student, the academic
                                // year id and its class id.
                                asj = NewWithStudentID(StudentID);
                                asj.ParentID = st.SuperTermID;
                                asj.ParentSystemClassID = st.GetSystemClassId();
                                asj.AttritionDate = FutureReAdmitDateInProperFormat;
                                asj.StatusCode = "ReAdmit";

                                result += Update(asj);
                            }

                            // A failure after any parent stops the batch without completing the
                            // transaction.
                            if (!result.WasSuccessful) return result;
                        }

                    // Terms are handled the same way as academic years, after them.
                    if (Terms != null)
                        foreach (var t in Terms)
                        {
                            var asj = Get(StudentID, t.TermID);
                            if (asj != null)
                            {
                                asj.AttritionDate = FutureReAdmitDateInProperFormat;
                                asj.StatusCode = "ReAdmit";

                                result += Update(asj);
                            }
                            else if (Force)
                            {
                                asj = NewWithStudentID(StudentID);
                                asj.ParentID = t.TermID;
                                asj.ParentSystemClassID = t.GetSystemClassId();
                                asj.AttritionDate = FutureReAdmitDateInProperFormat;
                                asj.StatusCode = "ReAdmit";

                                result += Update(asj);
                            }

                            if (!result.WasSuccessful) return result;
                        }

                    if (result.WasSuccessful) scope.Complete();
                    return result;
                }
            }


            /// <summary>
            /// Deletes the single join for the student and parent if one exists; a missing join
            /// returns success, so repeated calls are harmless.
            /// </summary>
            public static ValidationResultCollection Revoke(Guid StudentID, Guid ParentID)
            {
                var fas = Get(StudentID, ParentID);
                if (fas != null)
                    return GalsanexCrudApplicationLogic<AttritionStatusJoin, tw_AttritionStatusJoin, AttritionStatusJoin.Full, Guid, App>.Delete(fas, true);
                
                return ValidationResultCollection.Success;
            }
            
            /// <summary>
            /// Changes only the date of an existing join; a missing join returns success without
            /// creating one.
            /// </summary>
            public static ValidationResultCollection NewAttritionDate(Guid StudentID, Guid ParentID, string AttritionDate)
            {
                var fas = Get(StudentID, ParentID);
                if (fas != null)
                {
                    fas.AttritionDate = AttritionDate;
                    return GalsanexCrudApplicationLogic<AttritionStatusJoin, tw_AttritionStatusJoin, AttritionStatusJoin.Full, Guid, App>.Update(fas);
                }

                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// The joins that AdmissionLog.App.Update makes when a log is closed, made for every
            /// closed log (a left status that is not Deferred, and a left date) where they are
            /// missing: one for each term and academic year of Term/SuperTerm.App.GetLatestFor on the
            /// left date, dated the left date. Joins already there are left as they are.
            /// </summary>
            public static ValidationResultCollection FillInMissing()
            {
                // Walks closed admission logs and, for each, creates the joins
                // AdmissionLog.App.Update would have made, all in one outer transaction that every
                // nested SetFor call runs inside.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;
                    // The Deferred status is fetched, or created if absent, so deferred exits can
                    // be excluded below.
                    var deferredID = MatriculationStatus.App.GetOrCreateDeferred().MatriculationStatusID;

                    using (var context = NewDataContext)
                    {
                        // A log counts as closed when it has a left status other than Deferred and
                        // a non-empty left date.
                        var logs = context.tw_AdmissionLogs
                            .Where(l => l.LeftStatusID != null && l.LeftStatusID != deferredID && l.LeftDate != null && l.LeftDate != "")
                            .ToList();

                        foreach (var log in logs)
                        {
                            // First throws if the log's admission row is missing, which ends the
                            // whole run.
                            var studentID = context.tw_Admissions.Where(a => a.AdmissionID == log.AdmissionID).Select(a => a.StudentID).First();
                            var terms = Term.App.GetLatestFor(log.AdmissionID, log.LeftDate);
                            var superTerms = SuperTerm.App.GetLatestFor(log.AdmissionID, log.LeftDate);

                            // OnlyIfNotExist is true, so joins already present keep their code and
                            // date; only missing ones are added, dated the left date.
                            result += SetFor(studentID, superTerms, terms, StatusCodeFor(context, log, superTerms), true, log.LeftDate);
                            if (!result.WasSuccessful) return result;
                        }
                    }

                    if (result.WasSuccessful) scope.Complete();
                    return result;
                }
            }

            /// <summary>
            /// The AttritionStatusesPickList code of a closed log: Graduated for a graduating left
            /// status; otherwise CompletedThenLeft when the academic year had ended by the left date,
            /// CompletedTermsButIncompleteSchoolYear when one of the admission's terms in that year
            /// had, and LeftMidTerm when none had.
            /// </summary>
            private static string StatusCodeFor(PlatformDataContext context, tw_AdmissionLog log, List<SuperTerm> superTerms)
            {
                // First throws if the left status id has no row; a graduating status returns
                // Graduated before any dates are checked.
                if (context.tw_MatriculationStatus.Where(s => s.MatriculationStatusID == log.LeftStatusID).Select(s => s.Graduated).First())
                    return AttritionStatusesPickList.Graduated;

                // The left date is normalised with ToProperString so it can be compared as a
                // string with the stored end dates.
                var date = Convert.ToDateTime(log.LeftDate).ToProperString();
                // Example: a year ending on the same day as or before the left date compares less
                // than or equal to it, giving CompletedThenLeft.
                if (superTerms.Any(st => string.Compare(st.EndDate, date) <= 0))
                    return AttritionStatusesPickList.CompletedThenLeft;

                // Ids are cast to nullable Guid so Contains can be matched against the nullable
                // SuperTermID of terms inside the query.
                var years = superTerms.Select(st => (Guid?)st.SuperTermID).ToList();
                // Collects end dates of terms the admission was enrolled in within those years;
                // the comparison runs in memory after ToList.
                var completedATerm = (from e in context.tw_Enrollments
                                      join tjp in context.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                                      join t in context.tw_Terms on tjp.TermID equals t.TermID
                                      where e.AdmissionID == log.AdmissionID && years.Contains(t.SuperTermID)
                                      select t.EndDate).ToList().Any(end => string.Compare(end, date) <= 0);

                // Any of those terms ended on or before the left date means some terms were
                // completed; none means the student left mid-term.
                return completedATerm ? AttritionStatusesPickList.CompletedTermsButIncompleteSchoolYear : AttritionStatusesPickList.LeftMidTerm;
            }

            #endregion High level fx

        }
        #endregion Application Logic
        
        
        
        
        #region System and Custom Filters
        /// <summary>
        /// Holds no filters for this type.
        /// </summary>
        public class SystemFilters
        {
		}
        #endregion System and Custom Filters

        
        
        			#region CascadingDelete
				/// <summary>
				/// Runs before an AttritionStatusJoin is deleted; objects of any other type pass
				/// through with success.
				/// </summary>
				public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
        {
                    public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
                    {
                        var result = ValidationResultCollection.Success;
                        var Typed = to_delete as AttritionStatusJoin;
                        if (Typed == null) return result;

                        using (var scope = TransactionHelper.NewReadCommitted())
                        {
                            // The confirmation text is empty, so no question is added and the
                            // method returns success for every join.
                            string are_you_sure =
                                "";

                            if (!String.IsNullOrEmpty(are_you_sure) && result.WasSuccessful)
                                result.AddResult(new ValidationResult()
                                {
                                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question,
                                    Message = "Are you sure you want to delete this record?<br/><br/>" + are_you_sure
                                });

                            if (result.WasSuccessful) scope.Complete();
                            return result;
                        }
                    }
		}
		#endregion CascadingDelete
		

		

		#region Full Result
		/// <summary>
		/// Search result type: the stored fields plus display columns filled from selections.
		/// </summary>
		[XmlType("AttritionStatusJoinFull", Namespace = "https://www.studentrecords.example/schemas/AttritionStatusJoinFull")]
		public class Full : AttritionStatusJoin, IExtend<AttritionStatusJoin, Full>
		{
            #region Constructors
                /// <summary>
                /// Constructs an empty object
                /// </summary>
                public Full () : base() { }
                                            
				/// <summary>
				/// Super catch-all constructor. Can 'apply' with:
				/// 1. Data.tw_PlatformObject
				/// 2. DataRow with PlatformObject Selections
				/// 3. KeyValue Pair (string, object)
				/// 
				/// For this type, also adds:
				/// 4. AttritionStatusJoin with limited objects, or
				/// 5. Full with limited objects
				/// </summary>
				public Full(object obj) 
                {
                    // All listed input shapes are handled by ApplicationCommon.Apply, which fills
                    // matching properties.
                    ApplicationCommon.Apply(this, obj);
                }

                /// <summary>
                /// Object array constructor
                /// </summary>
                /// <param name="args"></param>
				public Full(object[] args)
                {
                    // The array form goes through the same Apply path.
                    ApplicationCommon.Apply(this, args);
                }


                #endregion Constructors
                #region Selections
			                    /// <summary>
			                    /// Student display title, read as a data field.
			                    /// </summary>
			                    [DataField]
                [NiceName("Student")]
                public string StudentTitle { get; set; }
                            /// <summary>
                            /// Parent display title, read as a data field.
                            /// </summary>
                            [DataField]
                [NiceName("Parent")]
                public string ParentTitle { get; set; }
                    /// <summary>
                    /// Filled from the AdditionalSelections entries of the same names, so renaming
                    /// either side breaks the match.
                    /// </summary>
                    public string SuperTermOrTermTitle { get; set; }
        public string ParentType { get; set; }
                #endregion Selections
				
            }			
		#endregion Result
		
		
		
		#region PickList

        /// <summary>
        /// This pick list can be used to get AttritionStatusJoins that are currently saved for a student. Meant to be used as
        /// a quick way to populate a table or grid on a create/edit screen, where ANY time the screen saves, all attrition
        /// status records are removed, then re-saved. That is what this PickList was designed for.
        /// </summary>
        public class AttritionStatusJoinPickList : PickList
        {
            /// <summary>
            /// Lists saved joins sorted by StatusCode, optionally narrowed to one
            /// AttritionStatusJoinID given in a ParameterDictionary key.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> retVal = new List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "StatusCode");
                PagedResult<AttritionStatusJoin.Full> result = null;               
                bool conditions_met = true;

 
                // A key that is not a ParameterDictionary gives an empty one, so the search is
                // unfiltered.
                var parameters = key as ParameterDictionary ?? new ParameterDictionary();

                // determine if the search params are what we are looking for
 
                        if( parameters != null && parameters.ContainsKey("AttritionStatusJoinID") )
                        {
                            // A null id value adds no search term, leaving the list unfiltered.
                            var ___ = parameters["AttritionStatusJoinID"];
                            if( ___ != null) modifier.AddSearch("AttritionStatusJoinID", ___.ToString());
                        }

                // conditions_met is never set to false here, so the search always runs.
                if (conditions_met) result = GalsanexCrudApplicationLogicBase<AttritionStatusJoin, tw_AttritionStatusJoin, AttritionStatusJoin.Full, App>.Search(modifier);

                // No rows returns a single "None to display" item rather than an empty list.
                if (result == null || result.TotalRecords == 0) return new List<PickListItem>()
                {
                    new PickListItem("None to display")
                };
                
                // Each item shows the status code and carries the join id as its value.
                foreach (var item in result)
                    retVal.Add(new PickListItem
                    (
                        Convert.ToString(item.StatusCode),
                        Convert.ToString(item.AttritionStatusJoinID)
                    ));
                
                return retVal;

            }

			/// <summary>
			/// Always reports AttritionStatusJoin; assigning a value has no effect.
			/// </summary>
			public override Type OperatingOnType
            {
                get
                {
                    return typeof(AttritionStatusJoin);
                }
                set
                {
                }
            }
            
            
            /// <summary>
            /// Returns the View or GeneralObjectView that can be used to find the records that
            /// this PickList is being used with
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    // View used to find the records this pick list is used with.
                    return typeof(Galsanex.Platform.Application.Views.AttritionStatusJoinView);
                }
            }
		}

        #endregion PickList


	}

}
