/*
 * Provides static create, read, update and delete operations for a LINQ to SQL entity whose
 * primary key has two columns. The names of the key properties come from the HasPrimaryKey trait
 * on T, and they drive every lookup through dynamic LINQ filters built in the private get method,
 * which Get, Update, UpdateAndReturn and Delete all use. Update and Delete each run inside a
 * read-committed TransactionScope, apply the traits attached to T, and commit only while the
 * ValidationResultCollection stays successful. Key names and constructors are looked up by
 * reflection once and cached in static fields, one set per closed generic type.
 */
using System.Data.Linq;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Reflection;
using System.Transactions;
using System.Linq.Expressions;
using System.Linq.Dynamic;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// TPrimaryKey0 and TPrimaryKey1 are the types of the first and second names returned by
    /// PrimaryKeyNames, so the order of the generic arguments must match the order the trait
    /// reports.
    /// </summary>
    public class GalsanexCrudApplicationLogicCompound<T, Tdata, TFull, TPrimaryKey0, TPrimaryKey1, Tapp> : GalsanexCrudApplicationLogicBase<T, Tdata, TFull, Tapp>
        where T : GalsanexLinqObject<T, Tdata>
        where Tdata : class
        where TFull : class, IGalsanexLinqObject
        where Tapp : class
    {
        #region Get
        /// <summary>
        /// Returns null when no row matches; otherwise the row is wrapped in T through the cached
        /// constructor that takes Tdata.
        /// </summary>
        public static T Get(TPrimaryKey0 FirstPrimaryKeyID, TPrimaryKey1 SecondPrimaryKeyID)
        {
            using (DataContext ctx = DataContext)
            {
                Tdata data = GalsanexCrudApplicationLogicCompound<T, Tdata, TFull, TPrimaryKey0, TPrimaryKey1, Tapp>.get(ctx, FirstPrimaryKeyID, SecondPrimaryKeyID);
                if (data == null) return null;

                ConstructorInfo con = Constructor;
                object[] args = new object[] { data };
                T t = con.Invoke(args) as T;
                return t;
            }
        }

        /// <summary>
        /// Filters the base Search on both key columns and returns the first paged item, or
        /// default(TFull), which is null, when nothing matches. The first key is passed as a raw
        /// value, while the second is passed as a string together with its type name.
        /// </summary>
        public static TFull GetFull(TPrimaryKey0 FirstPrimaryKeyID, TPrimaryKey1 SecondPrimaryKeyID)
        {
            string[] keynames = PrimaryKeyNames;
            QueryModifier qm = QueryModifier.SingleColumnFilter(
                keynames[0], FirstPrimaryKeyID);
            qm.AddColumnFilter(new ColumnFilter()
            {
                PropertyName = keynames[1],
                Value = SecondPrimaryKeyID.ToString(),
                Type = typeof(TPrimaryKey1).Name
            });
            PagedResult<TFull> ret = Search(qm);
            if (ret != null && ret.PagedData != null && ret.PagedData.Count > 0)
            {
                return ret.PagedData[0];
            }

            return default(TFull);
        }
        #endregion

        #region Update

        /// <summary>
        /// Reads both key values from the object through the trait-named properties and sends every
        /// property of t as the change set, so the save becomes an insert when no row has those
        /// keys.
        /// </summary>
        public static ValidationResultCollection Update(T t)
        {
            if (t == null) throw new Exception("I can't save a null object! (t is null)");
            string[] keynames = PrimaryKeyNames;
            TPrimaryKey0 pk0 = t.GetValue<TPrimaryKey0>(keynames[0]);
            TPrimaryKey1 pk1 = t.GetValue<TPrimaryKey1>(keynames[1]);
            return Update(pk0, pk1, new ParameterDictionary(t));
        }

        /// <summary>
        /// Works as an upsert. If no row has the two keys, a new row is built from New() defaults,
        /// Changes and the key arguments. Otherwise the existing row is logged, if a historical
        /// trait exists, and then overwritten from Changes. RemoveModifiables runs first, so the
        /// Modifiable trait sets its fields later, not the caller.
        /// </summary>
        public static ValidationResultCollection Update(TPrimaryKey0 FirstPrimaryKeyID, TPrimaryKey1 SecondPrimaryKeyID,  ParameterDictionary Changes)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            Changes.RemoveModifiables();
            using (TransactionScope trans = TransactionHelper.NewReadCommitted())
            {
                using (DataContext ctx = GalsanexCrudApplicationLogicCompound<T, Tdata, TFull, TPrimaryKey0, TPrimaryKey1, Tapp>.DataContext)
                {
                    // t is the working copy that traits and validation act on; its values are
                    // copied back into data just before the submit.
                    T t = Activator.CreateInstance(typeof(T)) as T;
                    Tdata data = GalsanexCrudApplicationLogicCompound<T, Tdata, TFull, TPrimaryKey0, TPrimaryKey1, Tapp>.get(ctx, FirstPrimaryKeyID, SecondPrimaryKeyID);
                    bool newdata = data == null;

                    if (newdata)
                    {
                        //Data is new
                        data = Activator.CreateInstance(typeof(Tdata)) as Tdata;
                        T n = New();
                        data.CopyProperties(n);
                        data.ApplyDictionary(Changes);
                        string[] keynames = PrimaryKeyNames;
                        // The keys are set after ApplyDictionary, so the method arguments win over
                        // any key values inside Changes.
                        typeof(Tdata).GetProperty(keynames[0]).SetValue(data, FirstPrimaryKeyID, null);
                        typeof(Tdata).GetProperty(keynames[1]).SetValue(data, SecondPrimaryKeyID, null);
                        t.CopyProperties(data);

                        // The duplicate check runs only for new rows. When a match is found, the
                        // scope is completed and FoundSimilar is thrown, but no insert has been
                        // queued at that point.
                        SimilarTrait st = TraitAttribute.CreateOn<SimilarTrait, T>(t);
                        if (st != null)
                        {
                            SimilarResult stRes = st.CheckForSimilar(ctx, ctx.GetTable<Tdata>());
                            if (stRes != null && stRes.Matches != null && stRes.Matches.Count > 0)
                            {
                                object similar = stRes.Matches.FirstOrDefault();
                                if (similar != null)
                                {
                                    trans.Complete();
                                    throw new FoundSimilar(similar);
                                }
                            }
                        }
                    }
                    else
                    {
                        //Data is editable
                        T original = Activator.CreateInstance(typeof(T)) as T;
                        // This snapshot is taken before Changes are applied, so the historical
                        // trait is built on the old values and receives the new ones as Changes.
                        original.CopyProperties(data);

                        // The historical trait is resolved by assembly-qualified name at runtime.
                        // If that type cannot be loaded, Type.GetType returns null and update
                        // logging is skipped; otherwise PersistUpdateLog is invoked by reflection.
                        Type THist = Type.GetType("Galsanex.Platform.Application.HistoricalTrait, Galsanex.Platform.Application");
                        if (THist != null)
                        {
                            object ohistorical = TraitAttribute.CreateOn(THist, original);
                            if (ohistorical != null)
                            {
                                MethodInfo pulog = THist.GetMethod("PersistUpdateLog");
                                pulog.Invoke(ohistorical, new object[] { Changes });                               
                            }
                        }

                        data.ApplyDictionary(Changes);
                        t.CopyProperties(data);
                    }

                    // newdata tells the Modifiable trait whether the row is being created or
                    // edited.
                    Modifiable m = TraitAttribute.CreateOn<Modifiable, T>(t);
                    if (m != null) m.Apply(newdata);
                    Validates v = TraitAttribute.CreateOn<Galsanex.Common.Lib.Application.Validates, T>(t);

                    vrc += v.Validate();
                    // Returning here disposes the TransactionScope without Complete, so everything
                    // done in it is rolled back.
                    if (!vrc.WasSuccessful) return vrc;

                    data.CopyProperties(t);
                    try
                    {
                        // InsertOnSubmit is needed only for new rows; an existing row is tracked
                        // by ctx because it was loaded through it.
                        if (newdata) GetTable(ctx).InsertOnSubmit(data);
                        ctx.SubmitChanges();
                    }
                    catch (Exception ex)
                    {
                        // Submit errors are turned into a failed validation result instead of
                        // escaping, which also keeps the transaction from being completed.
                        vrc += ValidationResult.Exception(ex.Message);
                    }

                }

                if (vrc.WasSuccessful) trans.Complete();
            }

            return vrc;
        }

        /// <summary>
        /// Updates and Returns the Title (if ITitleExpression is implemented).
        /// </summary>
        public static ValidationResultCollection UpdateAndReturn(TPrimaryKey0 FirstPrimaryKeyID, TPrimaryKey1 SecondPrimaryKeyID,  ParameterDictionary Changes)
        {
            // After a successful Update, the row is read again in a new context and all of its
            // properties are returned in vrc.Data.
            ValidationResultCollection vrc = Update(FirstPrimaryKeyID, SecondPrimaryKeyID, Changes);
            if (vrc.WasSuccessful)
            {
                using (DataContext ctx = DataContext)
                {
                    Tdata data = get(ctx, FirstPrimaryKeyID, SecondPrimaryKeyID);
                    ParameterDictionary d = new ParameterDictionary(data);
                    // T is created only to obtain its title expression. For a T named Order, the
                    // compiled result is stored under the key "OrderTitle".
                    ITitleExpression<Tdata> tex = Activator.CreateInstance(typeof(T)) as ITitleExpression<Tdata>;
                    if (tex != null)
                    {
                        Expression<Func<Tdata, string>> exp = tex.GetTitleExpression(ctx);
                        string p_name = $"{typeof(T).Name}Title";
                        d[p_name] = exp.Compile()(data);
                    }

                    vrc.Data = d;
                }
            }

            return vrc;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Takes both key values from the object, as Update(T) does.
        /// </summary>
        public static ValidationResultCollection Delete(T obj, bool Confirmed)
        {
            string[] keynames = PrimaryKeyNames;
            TPrimaryKey0 pk0 = obj.GetValue<TPrimaryKey0>(keynames[0]);
            TPrimaryKey1 pk1 = obj.GetValue<TPrimaryKey1>(keynames[1]);
            return Delete(pk0, pk1, Confirmed);
        }

        /// <summary>
        /// If no row matches, Success is returned and nothing is deleted. A CascadingDelete trait
        /// can veto the delete in OnBeforeDelete and remove dependent data in OnDelete, both inside
        /// the same transaction and context.
        /// </summary>
        public static ValidationResultCollection Delete(TPrimaryKey0 FirstPrimaryKeyID, TPrimaryKey1 SecondPrimaryKeyID, bool Confirmed)
        {
            ValidationResultCollection vrc = ValidationResultCollection.Success;
            CascadingDelete cd = null;
            T t = null;
            using (TransactionScope t1 = TransactionHelper.NewReadCommitted())
            {
                Tdata data = null;
                using (DataContext ctx = GalsanexCrudApplicationLogicCompound<T, Tdata, TFull, TPrimaryKey0, TPrimaryKey1, Tapp>.DataContext)
                {
                    // Ready the data and thus the transactionscope
                    data = get(ctx, FirstPrimaryKeyID, SecondPrimaryKeyID);
                    if (data != null)
                    {
                        t = Constructor.Invoke(new object[] { data }) as T;

                        // check for cascading delete trait
                        cd = TraitAttribute.CreateOn<CascadingDelete, T>(t);
                        if (cd != null) vrc += cd.OnBeforeDelete(t, Confirmed, ctx);

                        // check for confirmation needed
                        if (!Confirmed && vrc.WasSuccessful)
                        {
                            // Without confirmation, a RequiresConfirmation result is added. Its
                            // message comes from the trait and is null when T has no
                            // CascadingDelete trait.
                            vrc.AddResult(new ValidationResult()
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.RequiresConfirmation,
                                Message = cd?.ConfirmationMessage
                            });
                        }

                        if (vrc.WasSuccessful && cd != null) vrc += cd.OnDelete(ctx, t);

                        if (vrc.WasSuccessful)
                        {
                            // The row is queued for deletion and submitted in the same context
                            // that loaded it.
                            queue_for_delete(ctx, data);
                            ctx.SubmitChanges();
                        }
                    }
                }

                if (vrc.WasSuccessful) t1.Complete();
            }

            // OnAfterDelete runs after the TransactionScope is disposed, so its work is outside
            // the delete transaction. It needs t, which is set only when a row was found.
            if (vrc.WasSuccessful && cd != null && t != null)
            {
                // after deletion
                vrc += cd.OnAfterDelete(t);
            }

            return vrc;
        }

        internal virtual string DeleteConfirmationMessage { get; set; } = "Are you sure you want to delete this record?";

        #endregion

        #region Get Full

        /// <summary>
        /// A compound-key entity adds no extra selections to the base Search.
        /// </summary>
        public override Dictionary<string, Expression<Func<Tdata, object>>> AdditionalSelections(DataContext Context) 
        {
            return null;
        }

        /// <summary>
        /// No big gathers are defined for the paged results.
        /// </summary>
        public override Dictionary<string, Expression<Func<PagedResult<TFull>, object>>> BigGathers() 
        {
            return null;
        }
        #endregion
        #region Private Members
        private static Tdata get(DataContext ctx, TPrimaryKey0 FirstPrimaryKeyID, TPrimaryKey1 SecondPrimaryKeyID)
        {
            string[] keynames = PrimaryKeyNames;
            string key0 = keynames[0];
            string key1 = keynames[1];
            IQueryable<Tdata> data = GetQueryable(ctx)
                .Where($"{key0} = @0", FirstPrimaryKeyID)
                .Where($"{key1} = @0", SecondPrimaryKeyID);
            return data.FirstOrDefault();
        }

        #endregion

        #region Semistatic

        /// <summary>
        /// Computed on first use by creating a T and reading its HasPrimaryKey trait. It throws
        /// when the trait is missing, and the result is cached for later calls.
        /// </summary>
        internal static string[] PrimaryKeyNames
        {
            get
            {
                if (_primary_key_names == null)
                {
                    T t = Activator.CreateInstance(typeof(T)) as T;
                    HasPrimaryKey php = TraitAttribute.CreateOn<HasPrimaryKey, T>(t);
                    if (php != null)
                    {
                        _primary_key_names = php.PrimaryKeyPropertyNames;
                    }
                    else throw new Exception($"GalsanexCrudApplicationLogic attempted to get a Primary Key for {typeof(T).FullName} but the object does not have the HasPrimaryKey trait!");
                }

                return _primary_key_names;
            }
        }

        /// <summary>
        /// Caches T's constructor that takes a single Tdata, which Get and Delete use to wrap rows.
        /// It throws when that constructor does not exist.
        /// </summary>
        internal static ConstructorInfo Constructor
        {
            get
            {
                if (_constructor == null)
                {
                    _constructor = typeof(T).GetConstructor(new Type[] { typeof(Tdata) });
                    if (_constructor == null) throw new Exception($"The type {typeof(T).FullName} does not have a constructor that takes {typeof(Tdata).FullName}.  It needs this constructor in order to use GalsanexCrudApplicationLogic");
                }

                return _constructor;
            }
        }

        /// <summary>
        /// Caches TFull's constructor that takes a single object, and throws when TFull lacks it.
        /// </summary>
        internal static ConstructorInfo FullConstructor
        {
            get
            {
                if (_fullconstructor == null)
                {
                    _fullconstructor = typeof(TFull).GetConstructor(new Type[] { typeof(object) });
                    if (_fullconstructor == null) throw new Exception("The TFull constructor is not intact for a TFull: " + typeof(TFull).FullName);
                }

                return _fullconstructor;
            }
        }

        /// <summary>
        /// These caches are static in a generic class, so each closed combination of type arguments
        /// keeps its own values.
        /// </summary>
        private static string[] _primary_key_names = null;
        private static ConstructorInfo _constructor = null;
        private static ConstructorInfo _fullconstructor = null;
        #endregion
    }
}
