using Galsanex.Common.Lib.Validation;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Reflection;
using System.Linq;
using System.Transactions;
using System.Linq.Dynamic;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Indicates that the object can be merged with another
    /// </summary>
    public class MergableTrait : TraitAttribute
    {
        /// <summary>
        /// Creates the Mergable attribute on an object.
        /// </summary>
        /// <param name="DisplayPropertyName">The variable holding the display/title of the object</param>
        public MergableTrait(string DisplayPropertyName)
        {
            this.DisplayPropertyName = DisplayPropertyName;
        }

        /// <summary>
        /// Creates the Mergable attribute on an object.
        /// </summary>
        /// <param name="DisplayPropertyName">>The variable holding the display/title of the object</param>
        /// <param name="SortPropertyName">The variable to achieve the sorting</param>
        public MergableTrait(string DisplayPropertyName, string SortPropertyName) : this(DisplayPropertyName)
        {
            this.SortPropertyName = SortPropertyName;
        }

        /// <summary>
        /// The title (or display) or the object which will appear to identify the object (ie: "Name")
        /// </summary>
        public string DisplayPropertyName
        { get; set; }

        /// <summary>
        /// The property to use for sorting (ie: "ID")
        /// </summary>
        public string SortPropertyName
        { get; set; }


        /// <summary>
        /// Changes all FK references from the TargetPrimaryKeyID to the ReplaceWith foreign key.
        /// </summary>
        /// <typeparam name="T">The type of object to change reference sto</typeparam>
        /// <param name="TargetPrimaryKeyID">The object(s) to remove.</param>
        /// <param name="ReplaceWithPrimaryKeyID">The keeper(s) to replace with.</param>
        /// <param name="Context">The DataContext to use. It is recommended that this be called WITHIN a context implicity scope</param>
        /// <param name="CallSubmitChanges">Should the method execute a save at the end? If you are using this within a using(Context, or held implicit scope then no.</param>
        /// <param name="ApplyToKeep">Will be apply () to the target after the merge and before the remove.</param>
        /// <param name="DeleteTargetFunction">The function to call to delete the TargetObject.</param>
        /// <param name="UpdateKeepFunction">The function to call to update the keeper object.</param>
        /// <returns>A ValidationResultCollecton on existing objects with success or error.</returns>
        public static ValidationResultCollection ChangeReferencesTo<T, TPrimaryKey>(TPrimaryKey TargetPrimaryKeyID, TPrimaryKey ReplaceWithPrimaryKeyID, DataContext Context, bool CallSubmitChanges, ParameterDictionary ApplyToKeep, Func<T, bool, ValidationResultCollection> DeleteTargetFunction, Func<TPrimaryKey, ParameterDictionary, ValidationResultCollection> UpdateKeepFunction) where T : class, IGalsanexLinqObject
        {
            // All reference moves, the delete and the keeper update run in one read-committed
            // transaction. Nothing is committed unless every step succeeds.
            using (var scope = TransactionHelper.NewReadCommitted())
            {
                T dbo = Activator.CreateInstance(typeof(T)) as T;
                IGalsanexLinqObject Table = dbo;
                var keynames = Table.PrimaryKeyNames;

                // Only a single-column primary key is supported.
                if (keynames == null || keynames.Length != 1)
                    throw new Exception("ChangeReferesncesTo<T> was called for a T which " + (keynames != null && keynames.Length > 0 ? "has a compound primary key" : "has no primary keys") + ".  This is not allowed in ChangeReferencesTo, sorry.");

                ValidationResultCollection results = ValidationResultCollection.Success;
                bool hasChanged = false;
                string primkeyname = keynames[0];
                PropertyInfo primkeyprop = typeof(T).GetProperty(primkeyname);
                Type primkeytype = primkeyprop.PropertyType;
                object primKeyValue = CoerceData.Coerce(primkeytype, TargetPrimaryKeyID, primkeyname);

                // Foreign keys declared against T are merged with JoinTrait keys. Entries that
                // already exist are kept, so declared foreign keys win over join-trait ones for
                // the same type and property.
                var thisFks = ForeignKey.GetForeignKeysAgainst(typeof(T)) ?? new Dictionary<Type, Dictionary<string, ForeignKey>>();

                // get the JoinTrait (foriegn) fks
                var otherFks = JoinTrait.GetForeignJoinTraitsAsForeignKeys(typeof(T));
                if (otherFks != null && otherFks.Keys.Count > 0)
                {
                    Dictionary<string, ForeignKey> fkDict = new Dictionary<string, ForeignKey>();
                    foreach (var ofkkey in otherFks.Keys)
                    {
                        if (!thisFks.ContainsKey(ofkkey))
                            thisFks[ofkkey] = otherFks[ofkkey];
                        else // combine dictionaryies
                            foreach (var innerFkKey in otherFks[ofkkey].Keys)
                            {
                                if (!thisFks[ofkkey].ContainsKey(innerFkKey))
                                    thisFks[ofkkey][innerFkKey] = otherFks[ofkkey][innerFkKey];
                            }
                    }
                }

                if (thisFks != null)
                {
                    foreach (Type foreignKeyType in thisFks.Keys)
                    {
                        IGalsanexLinqObject dbo2 = Activator.CreateInstance(foreignKeyType) as IGalsanexLinqObject;
                        if (dbo2 != null)
                        {
                            var props = thisFks[foreignKeyType];
                            foreach (string ckname in props.Keys) // i.e. MachineID
                            {
                                PropertyInfo hasCk = typeof(T).GetProperty(ckname); // tee { id}
                                ForeignKey efk = props[ckname]; // { id } => machine
                                var ckdbotype = dbo2.GetDatabaseType();
                                var ckTable = Context.GetTable(ckdbotype);
                                if (ckTable != null)
                                {
                                    // Finds each row in the referencing table that points at the
                                    // target being removed.
                                    var qry = ckTable.Where($"{ckname} = @0", primKeyValue);

                                    foreach (object refObj in qry)
                                    {
                                        // For a join row, if the keeper already has a row with the
                                        // same other-side value, this row is left unchanged so no
                                        // duplicate pair is created. It stays pointing at the
                                        // target until the target is deleted.
                                        if (efk.LocalTitlePropertyName == "JOINTRAIT" && !string.IsNullOrEmpty(efk.ForeignTitlePropertyName))
                                        {
                                            // a jointrait as a foreign key will have various scenarios..  i.e.:
                                            //  projectid & userid => ProjectCollaborator / in this case the riddance categoryID / userid 
                                            //  and the replacement categoryID / userid must also be unique and we outta not change this one
                                            //  but just delete it.
                                            TPrimaryKey jointraitValue = Extension.GetValue<TPrimaryKey>(refObj, efk.ForeignTitlePropertyName);
                                            var jointrait_RepWithQuery = ckTable.Where($"{ckname} = @0 && {efk.ForeignTitlePropertyName} = @1", ReplaceWithPrimaryKeyID, jointraitValue);
                                            bool changeIsUnique = false;
                                            foreach (var item in jointrait_RepWithQuery)
                                            {
                                                changeIsUnique = true;
                                                break;
                                            }

                                            // prevent replacing jointrait
                                            if (changeIsUnique)
                                            {
                                                continue;
                                            }
                                        }

                                        try
                                        {
                                            PropertyInfo ckProp = refObj.GetType().GetProperty(ckname);
                                            // The keeper key is coerced to the referencing
                                            // column's type, such as int versus int?, before it is
                                            // assigned.
                                            object safeVal = CoerceData.Coerce(ckProp.PropertyType, ReplaceWithPrimaryKeyID, ckname);
                                            ckProp.SetValue(refObj, safeVal, null);
                                            hasChanged = true;
                                        }
                                        catch (Exception exc)
                                        {
                                            results += ValidationResult.Exception($"Merge Exception: Unable to set {dbo2.GetType().Name}.{ckname} to {primKeyValue} because {exc.Message}.");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // When CallSubmitChanges is false, the caller must submit the context inside the
                // same transaction scope.
                if (hasChanged && CallSubmitChanges && results.WasSuccessful)
                    Context.SubmitChanges();

                if (results.WasSuccessful)
                {
                    // The empty instance gets only the target's primary key, so
                    // DeleteTargetFunction receives an object that identifies the row to delete.
                    primkeyprop.SetValue(Table, primKeyValue, null);

                    results += DeleteTargetFunction(dbo, true);
                    if (results.WasSuccessful)
                    {
                        results += UpdateKeepFunction(ReplaceWithPrimaryKeyID, ApplyToKeep);
                    }
                }

                if (results.WasSuccessful)
                {
                    results.Message = "Merge was successful.";
                    scope.Complete();
                }

                return results;
            }
        }

        /// <summary>
        /// Changes all FK references from the TargetPrimaryKeyID to the ReplaceWith foreign key.
        /// </summary>
        /// <typeparam name="T">The type of object to change reference sto</typeparam>
        /// <param name="TargetPrimaryKeyID">The object(s) to remove.</param>
        /// <param name="ReplaceWithPrimaryKeyID">The keeper(s) to replace with.</param>
        /// <param name="ApplyToKeep">Will be apply () to the target after the merge and before the remove.</param>
        /// <param name="DeleteTargetFunction">The function to call to delete the TargetObject.</param>
        /// <param name="UpdateKeepFunction">The function to call to update the keeper object.</param>
        /// <returns>A ValidationResultCollecton on existing objects with success or error.</returns>
        public static ValidationResultCollection ChangeReferencesTo<T, TPrimaryKey>(TPrimaryKey TargetPrimaryKeyID, TPrimaryKey ReplaceWithPrimaryKeyID, ParameterDictionary ApplyToKeep, Func<T, bool, ValidationResultCollection> DeleteTargetFunction, Func<TPrimaryKey, ParameterDictionary, ValidationResultCollection> UpdateKeepFunction) where T : class, IGalsanexLinqObject
        {
            // Convenience overload that opens its own context from T and always submits changes.
            IGalsanexLinqObject tmp = Activator.CreateInstance(typeof(T)) as IGalsanexLinqObject;
            using (DataContext ctx = tmp.GetDataContext())
            {
                return ChangeReferencesTo<T, TPrimaryKey>(TargetPrimaryKeyID, ReplaceWithPrimaryKeyID, ctx, true, ApplyToKeep, DeleteTargetFunction, UpdateKeepFunction);
            }
        }
    }
}
