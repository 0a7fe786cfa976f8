using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Transactions;
using System.Linq.Dynamic;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Security;
using System.Collections;

namespace Galsanex.Common.Lib.Application
{
	/// <summary>
	/// Provides logic for managing a GalsanexLinqObject through a REST type service or via a Console App.
	/// This class contains the code necessary to communicate with the database.
	///   
	/// <para>Version 3.0 of this tool is made to work in conjuction with a class derived from GalsanexLinqObject.
	/// Usually you need to create a partial class of the object that was generated from your GalsanexLinqTool.
	/// In this partial class you can provide a new Constructor group that takes two arguments, the first argument is
	/// the data object (e.g. public TestThingie(Product data) : base(data) {} )</para>
	/// 
	/// Example:
	/// <code>
	///	public partial class UserLogic : GalsanexCrudApplicationLogic &lt; Core.Data.User, Core.Data.UserData, Guid, Core.Application.UserApplicationWrapper &gt;
	///	{
	///		// this calss has inherited a few methods, we can use any of them but we can also
	///		// shape them in a way that is useful to this class. This is an example of overriding
	///		// the Create functionality
	/// 	public static new Core.Data.User Create(IDictionary&lt;string, object&lt; obj)
	///		{
	///			return GalsanexLinqToDatabase.Create&lt;DataContextCore&gt;() ,new UserLogic(), obj as ParameterDictionary);
	///		}
	///
	///		[ObjectLogicValidation]
	///		public static Core.Data.User FindSimilar(IDictionary&lt;string, object&gt; obj)
	///		{
	///			ParameterDictionary PObj = obj as ParameterDictionary;
	///			
	///			return DataContextCore.ctx.Users.FirstOrDefault(a => a.FirstName.StartsWith(PObj.FirstName) && a.LastName.StartsWith(PObj.LastName));
	///		}
	///		
	/// 	public static PagedResult&lt; Core.Data.User &gt; Search() { return GalsanexLinqToDatabase.Get&lt; Core.Data.User &gt;(); }
	///
	///		public UserLogic() : base() {}
	///		public UserLogic(Core.Data.User dataObject) : base(dataObject) {}
	///	}
	///	</code>
	/// </summary>
	/// <typeparam name="T">The actual object that you are going to operate on (e.g. Product).</typeparam>
	/// <typeparam name="Tdata">The data object that is the image of T.  This is the Linq-to-Sql object that mirrors the database (e.g. ProductData)</typeparam>
	/// <typeparam name="TFull">The full DTO for T.  If T has no shaping, this doesn't need to be different, otherwise use this type to demark the 
	/// base DTO versus the fully populated version e.g. Gather in AdministrativeMaintenance.NET</typeparam>
	/// <typeparam name="Tapp">The app logic for this... Included for use later.</typeparam>
	/// <typeparam name="TPrimaryKey">The type for the primary key (may be different depending on object).</typeparam>
	public class GalsanexCrudApplicationLogic<T, Tdata, TFull, TPrimaryKey, Tapp> : GalsanexCrudApplicationLogicBase<T, Tdata, TFull, Tapp> 
		where T : GalsanexLinqObject<T, Tdata> 
		where Tdata : class 
		where TFull : class, IGalsanexLinqObject 
		where Tapp : class
	{		
		#region Generic Methods (The INNER state)
		/// <summary>
		/// This directive indicates that this class has no overridable methods
		/// (after all this the most useful of all the classes in this file so 
		/// having recursive features isn't the point).
		/// </summary>
		/// <param name="Context">The DataContext to use.</param>
		public override Dictionary<string, System.Linq.Expressions.Expression<Func<Tdata, object>>> AdditionalSelections(DataContext Context)
		{
			// none of its own: an empty dictionary, which an override adds its selections to
			return new Dictionary<string, System.Linq.Expressions.Expression<Func<Tdata, object>>>();
		}

        /// <summary>
        /// The dictionary for Big Gathers (e.g. TE.NET's Gather method).
        /// </summary>
        public override Dictionary<string, System.Linq.Expressions.Expression<Func<PagedResult<TFull>, object>>> BigGathers()
        {
            // indicates this class has no MacroSelections()
            return null;
        }
        #endregion

        #region Generic Methods (OUTER state)
        /// <summary>
        /// Gets the object with the supplied primary key.
        /// </summary>
        /// <param name="PrimaryKeyID">The primary key value of the object you want</param>
        /// <returns>The object, or null if it was not found.</returns>
        public static T Get(TPrimaryKey PrimaryKeyID)
		{
			using (DataContext ctx = DataContext)
			{
				// Get the Tdata item from the database first
				Tdata d = get(ctx, PrimaryKeyID);

				// Did we get something?  If not, report that and exit
				if (d == null) return null;

				// Create an object of type T
				return Constructor.Invoke(new object[] { d }) as T;
			}
		}

		/// <summary>
		/// Gets the fully populated object with the supplied primary key.
		/// </summary>
		/// <param name="PrimaryKeyID">The primary key value of the object you want</param>
		/// <returns>The first match, or null if none was found.</returns>
		public static TFull GetFull(TPrimaryKey PrimaryKeyID)
		{
			// no key?
			if (PrimaryKeyID is Guid && string.Format("{0}", PrimaryKeyID) == Guid.Empty.ToString())
			{
				try
				{
					throw new SystemException("The ID (for type " + typeof(TFull)?.FullName + ") for finding this record was not provided");
				}
				catch (Exception)
				{
					throw new SystemException("The ID for finding this record was not provided");
				}
			}

			// Create query modifier to find only records with this primary key
			QueryModifier m = QueryModifier.SingleColumnFilter(PrimaryKeyName, PrimaryKeyID);

			// Look for a search method
			MethodInfo SShape = typeof(Tapp).GetMethod("Search", new Type[] { typeof(QueryModifier) });
			if (SShape != null && SShape.ReturnType != typeof(PagedResult<TFull>)) SShape = null;

			// invoke the search (custom search above or base search below) method 
			PagedResult<TFull> TFulls = (SShape == null) ? Search(m) : SShape.Invoke(null, new object[] { m }) as PagedResult<TFull>;

			// return null / first value accordingly
			if (TFulls != null && TFulls.PagedData != null && TFulls.PagedData.Count > 0) return TFulls.PagedData[0];

			return null;
		}
		#endregion
		#region Instance methods

		public static ValidationResultCollection Update(T t)
		{
			if (t == null) throw new Exception("I can't save a null object! (t is null)");

			// look for a Shaping for this datatype
			MethodInfo S = typeof(Tapp).GetMethod("Update", new Type[] { typeof(TPrimaryKey), typeof(ParameterDictionary) });
			if (S != null && S.ReturnType == typeof(ValidationResultCollection))
				return S.InvokeSensible(null, new object[] { t.GetValue<TPrimaryKey>(PrimaryKeyName), new ParameterDictionary(t) }) as ValidationResultCollection;
			else
				return Update(t.GetValue<TPrimaryKey>(PrimaryKeyName), new ParameterDictionary(t));
		}

		/// <summary>
		/// Updates the supplied object without similarity checking.
		/// </summary>
		public static ValidationResultCollection UpdateWithoutSimilarity(T t)
		{
			if (t == null) throw new Exception("I can't save a null object! (t is null)");

			ParameterDictionary pd = new ParameterDictionary(t);
			pd["__IGNORE_SIMILARITY"] = true;

			// look for a Shaping for this datatype
			MethodInfo S = typeof(Tapp).GetMethod("Update", new Type[] { typeof(TPrimaryKey), typeof(ParameterDictionary) });
			if (S != null && S.ReturnType == typeof(ValidationResultCollection))
				return S.InvokeSensible(null, new object[] { t.GetValue<TPrimaryKey>(PrimaryKeyName), pd }) as ValidationResultCollection;
			else
				return Update(t.GetValue<TPrimaryKey>(PrimaryKeyName), pd);
		}

		public static ValidationResultCollection Update(TPrimaryKey PrimaryKeyID, ParameterDictionary Changes)
        {
            // start with success
            ValidationResultCollection InfoList = ValidationResultCollection.Success;

            // Track the need to insert or update
            bool NeedsInsert = false;

            // Keep track of the newly inserted PrimaryKeyID (if any)
            Guid? ActivityLogPrimaryKeyID = null;

            // Convert null to empty (factually if they are sending a change dictionary and its null, it means that they don't want to change any values, so that exactly the result of an empty dictionary)
            Changes = Changes ?? new ParameterDictionary();

			// if we cannot modify modifiables then remove them
			// allow web app devs to specify action - set this key to 1 if web apps can set modifiables in realtime
			string AllowModifiablesToBeSet = System.Configuration.ConfigurationManager.AppSettings["AllowModifiablesToBeSet"];
			bool ModifiablesWereExplicitlySet = Changes.GetValueOr("ExplicitModifiables", false);
			if (AllowModifiablesToBeSet != "1" && !ModifiablesWereExplicitlySet) Changes.RemoveModifiables();

			// create an empty Tdata object we will copy this back to the supplied T object to update values
			Tdata DataBackCopy = Activator.CreateInstance(typeof(Tdata)) as Tdata;

			// Check dates for reasonableness
			if (Changes != null)
			{
				List<string> Keys = Changes.Keys.ToList();
				Type T1 = typeof(T);
				foreach (string k in Keys)
				{
					object value = Changes[k];
					string svalue = value as string;
					PropertyInfo p = T1.GetProperty(k);
					if (p != null)
					{
						if (p.HasCustomAttribute(typeof(DoNotRemoveSpaces)))
							continue;
					}
					if (svalue != null)
					{
						Changes[k] = svalue.CleanupForDatabase();
					}

					// if it is a date...
					if (p != null && (value is DateTime || (value is DateTime? && value != null)))
					{
						DateTime d = Convert.ToDateTime(value);
						if (d.Year < 1760 || d.Year > 2099)
						{
							InfoList += ValidationResult.InvalidField(k, "Please enter a more reasonable date.");
						}
					}
				}
			}

			using (TransactionScope scope = TransactionHelper.NewReadCommitted())
			{
				try
				{
					using (DataContext ctx = DataContext)
					{
                        // Needed for similarity checking when inserting/updating
                        T TBackCopy = Activator.CreateInstance(typeof(T)) as T;

                        // Get the existing value            
                        Tdata d = get(ctx, PrimaryKeyID);

                        // If we don't have a Tdata, then we are inserting a new object
                        NeedsInsert = d == null;
                        
                        // For Inserts:
                        //      If the "force auto set" is applied via Web.config (or it's explicity stated that to do so in the call) then
                        //      we should set the modifieds so that they are always included in the DB. 
                        //
                        //      We check the dictionary of changes to see if they are specified
                        //      At the very least we set up the defaults of minValue for created/modified
                        //      time and an Empty guid for the created/modified by
                        //
                        //      Then we shove the changes dictionary into the Tdata we just populated (or didn't populate based on insert or update respectively)
                        //
                        // For Updates:
                        //      It only applies the modifieds here as to allow for them to be updated if explicty applied or through the Web.config
                        //

                        // For INSERTS only
                        if (NeedsInsert)
                        {
							// allow web app devs to specify action - set this key to 1 if web apps can set modifiables in realtime
							if (AllowModifiablesToBeSet == "1" || ModifiablesWereExplicitlySet)
							{
								// Apply default modifiables...
								DateTime? DefaultCreated = Changes.GetValueOr<DateTime?>("Created", DateTime.MinValue);
								if (DefaultCreated == DateTime.MinValue || DefaultCreated == null) Changes["Created"] = DateTime.UtcNow;
								Guid? DefaultCreatedBy = Changes.GetValueOr<Guid?>("CreatedBy", null);
								if (DefaultCreatedBy == null) Changes["CreatedBy"] = PermissionHelper.ActualCurrentUserID;

								DateTime? DefaultModified = Changes.GetValueOr<DateTime?>("Modified", DateTime.MinValue);
								if (DefaultModified == DateTime.MinValue || DefaultModified == null) Changes["Modified"] = DateTime.UtcNow;
								Guid? DefaultModifiedBy = Changes.GetValueOr<Guid?>("ModifiedBy", null);
								if (DefaultModifiedBy == null) Changes["ModifiedBy"] = PermissionHelper.ActualCurrentUserID;
							}

                            // Create the object
                            d = Activator.CreateInstance(typeof(Tdata)) as Tdata;

                            // Create a fully populated empty instance of this object (to use when their are similar objects that the user wants to use
                            // - we need something with the default values to fill in the blanks for the user before we send it back)
                            T EmptyInstance = New();

                            // Shove these into the data object
                            d.CopyProperties(EmptyInstance);

                            // Apply the new values
                            d.ApplyDictionary(Changes);

                            // Create a back copy of this object for similarity checking and other logic that may exist in the Logic class (not just traits)
                            TBackCopy.CopyProperties(d);

							// similarity checking - unless the developer has disabled it...
							// Dev Note: note sure why I would want to disable it, but lets leave the option.
							if (!Changes.GetValueOr<bool>("__IGNORE_SIMILARITY", false))
							{
								SimilarTrait SimilarTrait = TraitAttribute.CreateOn<SimilarTrait, T>(TBackCopy);  // running trait logic
								if (SimilarTrait != null)
								{
									SimilarResult SimilarResult = SimilarTrait.CheckForSimilar<Tdata>(ctx, ctx.GetTable<Tdata>());
									if (SimilarResult != null && SimilarResult.Matches != null && SimilarResult.Matches.Count > 0)
									{
										object SimilarMatch = SimilarResult.Matches.FirstOrDefault();
										if (SimilarMatch != null)
										{
											scope.Complete(); // release the task

											// make an object from the data (T object with appropriate structure and data)

											T S = Activator.CreateInstance(typeof(T)) as T;
											S.CopyProperties(SimilarMatch);

											if (Changes.GetValueOr<bool>("__USE_GENTLE_FIND_SIMILARY", false))
											{
												ParameterDictionary pd = new ParameterDictionary();
												pd["__USE_GENTLE_FIND_SIMILARY"] = S;
												InfoList.Data = pd;
												return InfoList;
											}
											else { throw new FoundSimilar(S); }
										}
									}
								}
							}
                        }
                        else
                        {
                            T SecondCopy = Activator.CreateInstance(typeof(T)) as T;
                            SecondCopy.CopyProperties(d);

							// run history tracking (if applicable)
							Type HistoricalTraitType = Type.GetType("Galsanex.Platform.Application.HistoricalTrait, Galsanex.Platform.Application");
							if (HistoricalTraitType != null) // defensive condition to avoid having app layers unless we use them
							{
								// attempt to create HistoricalTrait to run Historic Logging on the supplied object
								object T = TraitAttribute.CreateOn(HistoricalTraitType, SecondCopy); // running trait logic

								// if we have a valid trait instance and the log supports having an object saved for logging, run it
								if (T != null)
								{
									MethodInfo tMI = HistoricalTraitType.GetMethod("PersistUpdateLog");
									ValidationResultCollection ActivityInfoList = tMI.Invoke(T, new object[] { Changes }) as ValidationResultCollection;
									if (ActivityInfoList != null)
									{
										if (!ActivityInfoList.WasSuccessful) return ActivityInfoList;
										if (ActivityInfoList.Data != null) ActivityLogPrimaryKeyID = ActivityInfoList.Data as Guid?;
									}
								}
							}

                            // shove these into the data object
                            d.ApplyDictionary(Changes);

                            // create a back copy of this object for similarity checking
                            TBackCopy.CopyProperties(d);
                        }

                        // Uniques
                        InfoList += UniqueValue.DoUniqueChecks<T, Tdata>(ctx.GetTable<Tdata>(), PrimaryKeyID, Changes);
                        if (!InfoList.WasSuccessful) return InfoList;

						// attempt to set modifieds
						// allow web app devs to specify action - set this key to 1 if web apps can set modifiables in realtime
						if (AllowModifiablesToBeSet != "1" && !ModifiablesWereExplicitlySet)
						{
							Modifiable M = TraitAttribute.CreateOn<Modifiable, T>(TBackCopy); // running trait logic
							if (M != null) M.Apply(NeedsInsert);
						}

						// handle validations
						InfoList += Validate(TBackCopy, Changes); // running trait logic
                        
                        // running trait logic
						JoinTrait JT = TraitAttribute.CreateOn<JoinTrait, T>(TBackCopy);
						if (JT != null)
						{
							try { InfoList += JT.CheckUnique(ctx); }
							catch (ItemAlreadyAddedButInactive x) { scope.Complete(); InfoList.Message = "The item is already added but it is inactive."; return InfoList; }
							catch (ItemAlreadyAdded x) { scope.Complete(); return InfoList; }
						}

						// run autosetdefaults trait logic
						DefaultAutoSet.ProcessDefaults(TBackCopy);
                        
                        // Allow any one who wants to modify the produce (dates for example) before persisting the data
                        HasDefaultTraitAttribute HDT = TraitAttribute.CreateOn<HasDefaultTraitAttribute, T>(TBackCopy); // running trait logic
                        if (HDT != null) HDT.Apply(ctx, false);

						// cancel the update / save if there are failed validations
						if (!InfoList.WasSuccessful) return InfoList;

                        // then set all the properties from the actual data object before saving
                        d.CopyProperties(TBackCopy);

                        // Make the managed dates of the data object proper
                        ManagedDate.MakeManagedDatesProper(typeof(T), d);

                        if (InfoList.WasSuccessful)
                        {
                            if (NeedsInsert) GetTable(ctx).InsertOnSubmit(d);
                            ctx.SubmitChanges();

                            // Set this back to the active value we just updated, in case any outbound objects are sent back (specifically)
                            // returning them via GalsanexCrudApplicationLogic.PartialUpdate where it updates the data of the supplied t of type T.
                            DataBackCopy.CopyProperties(d);

                            // Update the cache (if there for this specific object)
                            EasyCache EC = TraitAttribute.CreateOn<EasyCache, T>(TBackCopy);
                            if (EC != null)
                            {
                                EC.UpdateCache();
                            }
                        }
                    }
                    if (InfoList.WasSuccessful)
                    {
                        Type ActivityLog = Type.GetType("Galsanex.Platform.Application.ActivityLog+App, Galsanex.Platform.Application");
                        if (ActivityLog != null)
                        {
                            // look for trait specifically
                            Type ActivityLogTrituType = NeedsInsert ? 
								Type.GetType("Galsanex.Platform.Application.ActivityLogOnInsert, Galsanex.Platform.Application") : 
								Type.GetType("Galsanex.Platform.Application.ActivityLogOnUpdate, Galsanex.Platform.Application");

                            // method of propagating the concept of having custom attribute of a given type
                            if (typeof(T).HasCustomAttribute(ActivityLogTrituType))
                            {
                                MethodInfo S = ActivityLog.GetMethod("LogInsideValidHttpContext");                                
                                if (S != null)
                                {
                                    // Bong the message text with the friendly name of the object
                                    string FriendlyName = typeof(T).Name.GetNicePropertyName();
                                    ValidationResultCollection InfoList_B = S.Invoke(null, new object[] {
                                        string.Format("{0} {1}.", FriendlyName, NeedsInsert ? "Inserted" : "Updated"), 
                                        string.Format("{{ \"PrimaryKeyID\":\"{0}\" }}", PrimaryKeyID),
                                        ActivityLogPrimaryKeyID
                                    }) as ValidationResultCollection;
                                    if (InfoList_B != null) InfoList += InfoList_B;
                                }
                            }
                        }
                    }
                    if (InfoList.WasSuccessful)
                    {
                        scope.Complete();
                    }
                }
				catch (FoundSimilar f) { throw f; }
				catch (Exception ex)
				{
					InfoList.Add(ex);
				}
			}

			//////////////////////////////////////////////////////////////////////////////
			// UPDATE ALL OTHER DATABASES ////////////////////////////////////////////////
			//////////////////////////////////////////////////////////////////////////////
			if (InfoList.WasSuccessful)
			{
				try
				{
					// NOTE:  This path updates randomly.  If you absolutely need an order that you can trust, then
					// you need to have the next post execute inside the part below, right here.  This is every "OtherConnection" and
					// the MOST optimized path is outside of any transaction.
					var Tokens = MultipointUpdatesAttribute.GetAppKeysFor(typeof(T));
					if (Tokens != null)
					{
						T BackCopy = Activator.CreateInstance(typeof(T)) as T;
                        BackCopy.CopyProperties(DataBackCopy);
					    Dictionary<string, object> OtherConnectionChanges = BackCopy.AsDictionary();

                        // for each known "other connection"
                        foreach (string Token in Tokens)
						{
							// find the associated connection string
							string OtherConnection = System.Configuration.ConfigurationManager.AppSettings[Token];
							if (string.IsNullOrEmpty(OtherConnection))
								throw new Exception("The connection string " + Token + " is not set so I cannot do multipoints updates for " + typeof(T).Name + ".");

							// open a new context - do not try to use an existing context as it may be linked to an aggregate that doesn't actually exist
							// in the foreign db
							using (DataContext ctx_ = new DataContext(OtherConnection))
							{
								// get a reference to the table in that datacontext
								Table<Tdata> dset = ctx_.GetTable<Tdata>(); // table table_name = ...

								// need to determine if it is a inseret or update
								Tdata t = get(ctx_, PrimaryKeyID);
								bool IsInsert = t == null;

								// only copy values that it should copy
								if (!IsInsert && OtherConnectionChanges.ContainsKey(PrimaryKeyName))
									OtherConnectionChanges.Remove(PrimaryKeyName);

								// if we are inserting then we need to set the value
								if (IsInsert)
									t = Activator.CreateInstance(typeof(Tdata)) as Tdata;

								t.ApplyDictionary(OtherConnectionChanges);

								// if inserting then commit the changs
								if (IsInsert)
									dset.InsertOnSubmit(t);

								// submit
								ctx_.SubmitChanges();
							}
						}
					}
				}
				catch (Exception x)
				{
					string m = x.Message;
				}
			}

            return InfoList;
        }

		/// <summary>
		/// Holds the validation code that an implementing subclass can override to perform validation.
		/// </summary>
		/// <returns>The validation results.</returns>
		public static ValidationResultCollection Validate(T ObjectToValidate, ParameterDictionary Changes)
		{
			Validates V = TraitAttribute.CreateOn<Validates, T>(ObjectToValidate);

			// Perform validations based on valid entries...
			ValidationResultCollection L = V.ValidateNonNullables(Changes);

			// custom logic
			L += V.RunValidators();

			// series based logic
			L += V.Validate();

			return L;
		}
		
		/// <summary>
		/// This is essentially update but returns more.
		/// </summary>
		public static ValidationResultCollection UpdateAndReturn(TPrimaryKey PrimaryKeyID, ParameterDictionary Changes)
		{
			// look for a Shaping for this datatype
			MethodInfo S = typeof(Tapp).GetMethod("Update", new Type[] { typeof(TPrimaryKey), typeof(ParameterDictionary) });
			if (S != null && S.ReturnType == typeof(ValidationResultCollection))
				return S.InvokeSensible(null, new object[] { PrimaryKeyID, Changes }) as ValidationResultCollection;
			else
			{
				ValidationResultCollection Results = Update(PrimaryKeyID, Changes);
				if (Results.WasSuccessful)
				{
					using (DataContext ctx = DataContext)
					{
						Tdata SourceData = get(ctx, PrimaryKeyID);
						object BackData = Activator.CreateInstance(typeof(T));
						BackData.CopyProperties(SourceData);
						ParameterDictionary ReturnChanges = new ParameterDictionary(BackData);

						// look for name (required to derive expression)
						ITitleExpression<Tdata> Title = BackData as ITitleExpression<Tdata>;
						if (Title != null)
						{
							System.Linq.Expressions.Expression<System.Func<Tdata, string>> X = Title.GetTitleExpression(ctx);
							string FirstClassName = string.Format("{0}Title", typeof(T).Name);
							ReturnChanges[FirstClassName] = X.Compile().Invoke(SourceData);
						}
				
						Results.Data = ReturnChanges;            
					}
				}
				return Results;
			}
		}

        /// <summary>
        /// Deletes a record.
        /// </summary>
        /// <param name="obj">The T to delete.</param>
        /// <param name="Confirmed">Indicates if the user has confirmed this delete.</param>
        public static ValidationResultCollection Delete(T obj, bool Confirmed)
        {
			return Delete(obj.GetValue<TPrimaryKey>(PrimaryKeyName), Confirmed, false, false, obj);
        }

        // The views look this form up by its exact signature (CrudViewBase's Delete action).
        public static ValidationResultCollection Delete(TPrimaryKey PrimaryKeyID, bool Confirmed) { return Delete(PrimaryKeyID, Confirmed, false, false); }

        /// <summary>
        /// Deletes the record with the given primary key.
        /// </summary>
        /// <param name="PrimaryKeyID">The primary key value of the record to delete.</param>
        /// <param name="Confirmed">Indicates if the user has confirmed this delete; deleteChildren and Force are other names for it.</param>
        /// <param name="deleting">The T the caller deletes (Delete(T, bool)), handed to OnAfterDelete.</param>
        public static ValidationResultCollection Delete(TPrimaryKey PrimaryKeyID, bool Confirmed = false, bool deleteChildren = false, bool Force = false, T deleting = null)
        {
            Confirmed = Confirmed || deleteChildren || Force;
            ValidationResultCollection InfoList = ValidationResultCollection.Success;
            Guid? ActivityLogPrimaryKeyValue = null;

            // Special case "guid" type because it's probably going to be the case where we developer 
            // have bizarrely goofed and not have a GUID specified.
            if (typeof(TPrimaryKey) == typeof(Guid))
            {
                Guid? G = PrimaryKeyID as Guid?;
                if (G == Guid.Empty) 
                    throw new Exception("The ID required to delete this record was not provided.  Please email tech support.");
            }

			CascadingDelete CD = null;
			T obj = default(T);
            using (TransactionScope scope = TransactionHelper.NewReadCommitted())
            {
                Tdata dataobj = null;
                using (DataContext ctx = DataContext)
                {
                    // Get the existing value            
                    dataobj = get(ctx, PrimaryKeyID);

                    // If we locate that prior object, lets delete it...
                    if (dataobj != null)
                    {
                        // Other operations that should happen when this one has successfully deleted.
                        obj = Constructor.Invoke(new object[] { dataobj }) as T;

                        // Find and run OnBeforeDelete
						CD = TraitAttribute.CreateOn<CascadingDelete, T>(obj); // running trait logic
                        if (CD != null)
                           InfoList += CD.OnBeforeDelete(obj, Confirmed, ctx);

                        if (!Confirmed && InfoList.WasSuccessful)
                        {
							// if this isn't confirmed, this is probably BEFORE the related delete element is deleted
                            InfoList.AddResult(
								new ValidationResult() {
									ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.RequiresConfirmation,
									Message = CD != null ? CD.ConfirmationMessage : "Are you sure you want to delete this record?"
								});
                        }

						//
						// THE DELETE IS HAPPENING HERE
						//
                        if (InfoList.WasSuccessful)
                        {
                            ctx.Refresh(RefreshMode.OverwriteCurrentValues, dataobj);
                            queue_for_delete(ctx, dataobj);
							
							// submit the changes to the database (this deletes the item)
                            ctx.SubmitChanges();

                            // Log types of changes
                            Type HistoricalTraitType = Type.GetType("Galsanex.Platform.Application.HistoricalTrait, Galsanex.Platform.Application");
							// defensive condition to avoid having app layers unless we use them
                            if (HistoricalTraitType != null)
                            {
                                // attempt to create HistoricalTrait to run Historic Logging on the supplied object
                                object T = TraitAttribute.CreateOn(HistoricalTraitType, obj);

                                // if we have a valid trait instance and the log supports having an object saved for logging, run it
                                if (T != null)
                                {
                                    MethodInfo tMI = HistoricalTraitType.GetMethod("PersistDeleteLog");
                                    ValidationResultCollection ActivityInfoList = tMI.Invoke(T, null) as ValidationResultCollection;
                                    if (ActivityInfoList != null && ActivityInfoList.Data != null) ActivityLogPrimaryKeyValue = ActivityInfoList.Data as Guid?;
                                }
                            }

							// run delete update auto set defaults trait logic
                            HasDefaultTraitAttribute HDT = TraitAttribute.CreateOn<HasDefaultTraitAttribute, T>(obj); // running trait logic
                            if (HDT != null)
							{
								HDT.Apply(ctx, true);
							}
                        }

						//
						// THE CASCADE DELETE IS HAPPENING HERE
						//
						if (InfoList.WasSuccessful && CD != null) 
							InfoList += CD.OnDelete(ctx, obj); // we can include these results in the same dataset

						//
						// WE SHOULD MAKE SURE ALL ORM INTERFACES HAVE THEIR DELETEORM CALLED
						//
						if (InfoList.WasSuccessful)
							InfoList += TraitAttribute.RunOnDeletes(obj);
                    }
                }
                if (InfoList.WasSuccessful)
                {
                    scope.Complete();
                }
            }
			// if we deleted an object...
			if (InfoList.WasSuccessful && CD != null && obj != null)
			{
				// Find and run OnAfterDelete
				InfoList += CD.OnAfterDelete(deleting ?? obj);
			}

            //////////////////////////////////////////////////////////////////////////////
            // UPDATE ALL OTHER DATABASES ////////////////////////////////////////////////
            //////////////////////////////////////////////////////////////////////////////
            if (InfoList.WasSuccessful)
            {
                try
                {
					// NOTE:  This path updates randomly.  If you absolutely need an order that you can trust, then
					// you need to have the next post execute inside the part below, right here.  This is every "OtherConnection" and
					// the MOST optimized path is outside of any transaction.
					var Tokens = MultipointUpdatesAttribute.GetAppKeysFor(typeof(T));
                    if (Tokens != null)                 
                    { 
                        // for each known "other connection"
                        foreach (string Token in Tokens)
                        {
                            // find the associated connection string
                            string OtherConnection = System.Configuration.ConfigurationManager.AppSettings[Token];
                            if (string.IsNullOrEmpty(OtherConnection))
                                throw new Exception("The connection string " + Token + " is not set so I cannot do multipoint deletions for " + typeof(T).Name + ".");

                            // open a new context - do not try to use an existing context as it may be linked to an aggregate that doesn't actually exist
                            // in the foreign db
                            using (DataContext ctx_ = new DataContext(OtherConnection))
                            {
                                // get a reference to the table in that datacontext
                                Table<Tdata> dset = ctx_.GetTable<Tdata>(); // table table_name = ...

                                // find the record in that database
                                Tdata t = get(ctx_, PrimaryKeyID);
                                if (t != null)
                                {
                                    // delete
                                    dset.DeleteOnSubmit(t);

                                    // submit
                                    ctx_.SubmitChanges();
                                }
                            }
                        }
                    }
                }
                catch (Exception x)
                {
                    string m = x.Message;
                }
            }

            if (InfoList.WasSuccessful)
            {
                Type ActivityLog = Type.GetType("Galsanex.Platform.Application.ActivityLog+App, Galsanex.Platform.Application");
                if (ActivityLog != null)
                {
                    // Look for custom trait
                    Type ActivityLogTrituType = Type.GetType("Galsanex.Platform.Application.ActivityLogOnDelete, Galsanex.Platform.Application");

                    // searching for custom attribute
                    if (typeof(T).HasCustomAttribute(ActivityLogTrituType))
                    {
                        // get the right method and invoke it
                        MethodInfo S = ActivityLog.GetMethod("LogInsideValidHttpContext");                        
                        if (S != null)
                        {
                            string FriendlyName = typeof(T).Name.GetNicePropertyName();
                            ValidationResultCollection InfoList_B = S.Invoke(null, new object[] {
								string.Format("Deleted {0}.", FriendlyName),
								string.Format("{{ \"PrimaryKeyID\":\"{0}\" }}", PrimaryKeyID),
								ActivityLogPrimaryKeyValue
							}) as ValidationResultCollection;
                        }
                    }
                }
            }
            return InfoList;
		}
		#endregion
		#region Implementation-specific Methods
		/// <summary>
		/// Gets the confirmation message related specifically to deletion.  This should be overridden to provide
		/// a meaningful confirmation.
		/// </summary>
		internal virtual string DeleteConfirmationMessage
		{
			get
			{
				return _DeleteConfirmationMessage;
			}
			set
			{
				_DeleteConfirmationMessage = value;
			}
		}

		/// <summary>
		/// Finds the data object with the given primary key value.
		/// </summary>
		/// <param name="ctx">The DataContext to use.</param>
		/// <param name="Value">The primary key value.</param>
		private static Tdata get(DataContext ctx, TPrimaryKey Value)
		{
			IQueryable<Tdata> Query = GetQueryable(ctx).Where(string.Format("{0} = @0", PrimaryKeyName), new object[] { Value });
			return Query.FirstOrDefault();
		}

		/// <summary>
		/// The name of the primary key property of T (taken from its HasPrimaryKey trait).
		/// </summary>
		internal static string PrimaryKeyName
		{
			get
			{
				if (_primary_key_name == null)
				{
					T Instance = Activator.CreateInstance(typeof(T)) as T;
					HasPrimaryKey PK = TraitAttribute.CreateOn<HasPrimaryKey, T>(Instance);
					if (PK != null)
					{
						string[] Names = PK.PrimaryKeyPropertyNames;
						if (Names != null && Names.Length != 0) _primary_key_name = Names[0];
					}
					else throw new Exception("GalsanexCrudApplicationLogic attempted to get a Primary Key for " + typeof(T).FullName + " but the object does not have the HasPrimaryKey trait!");
				}
				return _primary_key_name;
			}
		}

		/// <summary>
		/// Returns the primary key value of the supplied object.
		/// </summary>
		/// <param name="t">The object you want the primary key of</param>
		internal static TPrimaryKey PrimaryKeyValue(T t)
		{
			return t.GetValue<TPrimaryKey>(PrimaryKeyName);
		}

		/// <summary>
		/// The constructor of T that takes a Tdata.
		/// </summary>
		internal static ConstructorInfo Constructor
		{
			get
			{
				if (_constructor == null)
				{
					_constructor = typeof(T).GetConstructor(new Type[] { typeof(Tdata) });
					if (_constructor == null) throw new Exception("The type " + typeof(T).FullName + " does not have a constructor that takes " + typeof(Tdata).FullName + ".  It needs this constructor in order to use GalsanexCrudApplicationLogic");
				}
				return _constructor;
			}
		}

		/// <summary>
		/// The constructor of TFull that takes an object.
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
		#endregion

		private string _DeleteConfirmationMessage = "Are you sure you want to delete this record?";
		private static string _primary_key_name = null;
		private static ConstructorInfo _constructor = null;
		private static ConstructorInfo _fullconstructor = null;
    }        
}
