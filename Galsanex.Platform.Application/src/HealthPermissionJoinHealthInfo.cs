/*
 * Stores a link between a health permission and a health info record, along with the person's
 * agreement, signature, answer and audit stamps. The nested App class looks records up by either
 * foreign key, creates records with one key already filled in, adds joined columns to searches,
 * and merges every active permission with one health info's answers. Validates checks the
 * signature length. CascadingDelete runs its check inside a read-committed scope. Full carries the
 * extra display columns, and the picklist lists records by signature. Each data access opens its
 * own PlatformDataContext and reads all results before that context is disposed.
 */
using System;
using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Collections.Generic;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using System.Linq;
using System.Xml.Serialization;
using System.Data.Linq.SqlClient;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The Validates and CascadingDelete attributes point to the nested classes below, which decide
    /// whether a save or delete may go ahead.
    /// </summary>
    [HealthPermissionJoinHealthInfo.Validates]
    [HealthPermissionJoinHealthInfo.CascadingDelete]
    public class HealthPermissionJoinHealthInfo : GalsanexPlatformObject<HealthPermissionJoinHealthInfo, tw_HealthPermissionJoinHealthInfo>
    {
        /// <summary>
        /// A new record gets a fresh Guid as its key, and the key is hidden and disabled in forms.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Health Permission Join Health Info"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public Guid HealthPermissionJoinHealthInfoID { get; set; }

        /// <summary>
        /// The picklist is select-only, so the value must be an existing HealthPermission. The
        /// ForeignKey attribute names the permission's Title column as the source for
        /// HealthPermissionTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(HealthPermission.HealthPermissionPickList), Mode = PicklistMode.SelectOnly), ForeignKey(typeof(HealthPermission), "Title", "HealthPermissionTitle", "Health Permission"), IsRequired, NiceName("Health Permission"), Sortable, DataField, DoNotEncode]
        public Guid HealthPermissionID { get; set; }

        /// <summary>
        /// Here the display text comes from the HealthInfo's HealthInsuranceCompany column, which
        /// fills HealthInfoTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(HealthInfo.HealthInfoPickList), Mode = PicklistMode.SelectOnly), ForeignKey(typeof(HealthInfo), "HealthInsuranceCompany", "HealthInfoTitle", "Health Info"), IsRequired, NiceName("Health Info"), Sortable, DataField, DoNotEncode]
        public Guid HealthInfoID { get; set; }

        /// <summary>
        /// Nullable so that "unknown" can be shown. A new record starts as true, not null.
        /// </summary>
        [NiceName("Agree"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public bool? Agree { get; set; }

        /// <summary>
        /// New records start with an empty string, not null. The not-answered test in
        /// GetWithAnswers checks only for null.
        /// </summary>
        [NiceName("Signature"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        public string Signature { get; set; }

        [NiceName("Answer"), Sortable, DataField, DoNotEncode, Searchable, StringLength(100), NewValue("")]
        public string Answer { get; set; }

        /// <summary>
        /// Created and Modified are both stamped with the current time when a new record is made.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }

        #region Constructors

        public HealthPermissionJoinHealthInfo()
            : base()
        { }

        public HealthPermissionJoinHealthInfo(tw_HealthPermissionJoinHealthInfo obj)
            : base(obj)
        { }

        #endregion Constructors

        #region Data Access

        /// <summary>
        /// HealthPermissionJoinHealthInfo specific DataContext
        /// </summary>
        public override DataContext  GetDataContext()
        {
            // Each call returns a new context with a very long command timeout, so callers must
            // dispose it.
            return new PlatformDataContext(base.GetConnectionString()) { CommandTimeout = 36000 };
        }

		/// <summary>
		/// Gets a new data context.
		/// </summary>
        protected static PlatformDataContext NewDataContext
        {
            // Builds a throwaway instance only to reach the instance GetDataContext override.
            get { return new HealthPermissionJoinHealthInfo().GetDataContext() as PlatformDataContext; }
        }

        #endregion

        #region Type Specific


        /// <summary>
        /// Always throws, so any caller that asks this type for its system class id gets an
        /// exception.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type HealthPermissionJoinHealthInfo does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "HealthPermissionJoinHealthInfo"; }
        }

        #endregion

        /// <summary>
        /// Static CRUD helpers keyed by Guid. Search results come back as Full objects.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<HealthPermissionJoinHealthInfo, tw_HealthPermissionJoinHealthInfo, HealthPermissionJoinHealthInfo.Full, Guid, HealthPermissionJoinHealthInfo.App>
        {
            ///<summary>
            ///Gets the HealthPermissionJoinHealthInfos by HealthInfoID
            ///</summary>
            public static PagedResult<HealthPermissionJoinHealthInfo.Full> GetByHealthInfoID(Guid HealthInfoID, QueryModifier modifier = null)
            {
                // A null modifier is replaced so the filter below always has an object to attach
                // to.
                modifier = modifier ?? new QueryModifier();
                // The Guid is passed as text together with its type name, and Search filters on an
                // exact HealthInfoID match.
                modifier.AddColumnFilter(new ColumnFilter("HealthInfoID", "System.Guid", HealthInfoID.ToString()));
                return App.Search(modifier);
            }          

            ///<summary>
            ///Creates a HealthPermissionJoinHealthInfo with HealthInfoID
            ///</summary>        
            public static HealthPermissionJoinHealthInfo NewWithHealthInfoID(Guid HealthInfoID)
            {
                // Only HealthInfoID is preset; every other field takes its NewValue default.
                var item = App.New(new ParameterDictionary().AddTo("HealthInfoID", HealthInfoID));
                return item;
            }

            ///<summary>
            ///Gets the HealthPermissionJoinHealthInfos by HealthPermissionID
            ///</summary>
            public static PagedResult<HealthPermissionJoinHealthInfo.Full> GetByHealthPermissionID(Guid HealthPermissionID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("HealthPermissionID", "System.Guid", HealthPermissionID.ToString()));
                return App.Search(modifier);
            }          

            ///<summary>
            ///Creates a HealthPermissionJoinHealthInfo with HealthPermissionID
            ///</summary>        
            public static HealthPermissionJoinHealthInfo NewWithHealthPermissionID(Guid HealthPermissionID)
            {
                var item = App.New(new ParameterDictionary().AddTo("HealthPermissionID", HealthPermissionID));
                return item;
            }

            /// <summary>
            /// Extra columns joined through the related rows. Their keys match properties on Full,
            /// which is presumably how search results fill them.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_HealthPermissionJoinHealthInfo, object>>> AdditionalSelections(DataContext Context)
            {
                Dictionary<string, System.Linq.Expressions.Expression<Func<tw_HealthPermissionJoinHealthInfo, object>>> Result = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_HealthPermissionJoinHealthInfo, object>>>();

                Result.Add("PersonID", x => x.tw_HealthInfo.PersonID);
                // Joins first and last name with one space, so "Ann" and "Lee" give "Ann Lee".
                Result.Add("PersonTitle", x => x.tw_HealthInfo.tw_Person.Firstname + " " + x.tw_HealthInfo.tw_Person.Lastname);
                Result.Add("PermissionType", x => x.tw_HealthPermission.Type);
                Result.Add("RequiredToAgree", x => x.tw_HealthPermission.RequiredToAgree);
                return Result;
            }

            /// <summary>
            /// Gets a HealthPermissionJoinHealthInfo.Full with the Person title of the HealthInfo's Person intact
            /// </summary>
            /// <param name="HealthInfoID"></param>
            /// <returns></returns>
            public static Full NewWithPersonIntact(Guid HealthInfoID)
            {
                // Wraps the new, prefilled item in Full so it can carry PersonTitle.
                var result = new Full(NewWithHealthInfoID(HealthInfoID));
                // Loads the HealthInfo again only to copy its person's display name.
                var hi = HealthInfo.App.GetFull(HealthInfoID);
                result.PersonTitle = hi.PersonTitle;
                return result;
            }

            /// <summary>
            /// Returns one entry for each active permission, each filled with this health info's
            /// answer if one exists.
            /// </summary>
            public static List<HealthPermission.Full> GetWithAnswers(Guid HealthInfoID)
            {
                using (var ctx = NewDataContext)
                {
                    // The subquery picks the first join row matching both this HealthInfoID and
                    // the permission. Join stays null when no such row exists.
                    var permissions = from hp in ctx.tw_HealthPermissions
                                      where hp.Active
                                      select new HealthPermission.Full(hp) { Active = hp.Active, Join = (from x1 in ctx.tw_HealthPermissionJoinHealthInfos where x1.HealthInfoID == HealthInfoID where x1.HealthPermissionID == hp.HealthPermissionID select x1).Select(x2 => new HealthPermissionJoinHealthInfo(x2)).FirstOrDefault()  };

                    // The query runs here, while the context is still open. Reading it after the
                    // using block ends would fail.
                    var results = permissions.ToList();

                    foreach (var result in results)
                    {
                        // Every entry is tagged with the requested HealthInfoID, even when no join
                        // row exists yet.
                        result.HealthInfoID = HealthInfoID;                        

                        if (result.Join != null)
                        {
                            result.Agree = result.Join.Agree;
                            result.Signature = result.Join.Signature;
                            result.Answer = result.Join.Answer;
                            result.HealthPermissionJoinHealthInfoID = result.Join.HealthPermissionJoinHealthInfoID;
                            // A join row counts as not answered only when Agree is null and Answer
                            // is null. For example, Agree false with Answer null counts as
                            // answered, and so does an empty Answer string.
                            result.NotAnswered = (!result.Agree.HasValue && result.Answer == null);
                        }
                        else
                        {
                            // A permission with no join row is always not answered.
                            result.NotAnswered = true;
                        }
                    }

                    return results;
                }

            }


            /// <summary>
            /// Determine if the HealthPermission is in use somewhere.
            /// </summary>
            public static int GetUsedCount(Guid HealthPermissionID)
            {
                using (var ctx = NewDataContext)
                {
                    // Counts the join rows that use the permission; zero means it is used nowhere.
                    return ctx.tw_HealthPermissionJoinHealthInfos.Where(x => x.HealthPermissionID == HealthPermissionID).Count();
                }
            }            
        }

        /// <summary>
        /// Validates HealthPermissionJoinHealthInfo
        /// </summary>
        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            /// <summary>
            /// Validates the given HealthPermissionJoinHealthInfo
            /// </summary>
            /// <returns>The ValidationResults</returns>
            public override ValidationResultCollection Validate()
            {
                //Start off assuming we're successful then prove it wrong
                ValidationResultCollection results = ValidationResultCollection.Success;
                // This is cast to the record type; the check below uses its Signature.
                HealthPermissionJoinHealthInfo to_validate = This as HealthPermissionJoinHealthInfo;
                              
                //signature is longer than 1
                if (!String.IsNullOrEmpty(to_validate.Signature) && to_validate.Signature.Length < 2)
                {
                    // An empty or null signature passes. Only a one-character signature is
                    // rejected, so "A" fails while "" and "AB" pass.
                    results.AddResult(ValidationResult.InvalidField("Signature", "Signature must be at least 2 characters long."));
                }
                
               return results;
            
            }
        }


        /// <summary>
        /// Handles the deletion of child objects of HealthPermissionJoinHealthInfo
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
                ValidationResultCollection results = ValidationResultCollection.Success;

				//Get the HealthPermissionJoinHealthInfo we're deleting
                HealthPermissionJoinHealthInfo value = to_delete as HealthPermissionJoinHealthInfo;

                //If no object is found, we can't do anything
                if (value == null)
                {
                    // When the object is not this type, the delete goes ahead with a success
                    // result and no checks.
                    return results;
                }
                
				
				
                // The check runs inside a read-committed scope from TransactionHelper.
                using(var scope = TransactionHelper.NewReadCommitted())
				{
			
        					// The prompt starts empty. A warning asking for confirmation is added
        					// only when the prompt has text.
        					var prompt = "";

        
        				
        					if (!String.IsNullOrEmpty(prompt) && results.WasSuccessful)
        						results.AddResult(new ValidationResult{ResultWarningLevel=ValidationResult.ValidateResultWarningLevelEnum.WARNING, Message = "Are you sure you want to delete this record?<br/><br/>" + prompt });
        
        				
        				
        				// The scope is completed only when no failing result has been added.
        				if (results.WasSuccessful) scope.Complete();
        				
        				
        				return results;
				}
				
			}
        }

        /// <summary>
        /// Names the XML type and namespace that Full uses when serialized.
        /// </summary>
        [XmlType(TypeName = "HealthPermissionJoinHealthInfoFull", Namespace = "https://www.vendor.example/schemas/HealthPermissionJoinHealthInfoFull")]
        public class Full : HealthPermissionJoinHealthInfo,  IExtend<HealthPermissionJoinHealthInfo, HealthPermissionJoinHealthInfo.Full>
        {
            public Full()
                : base()
            {  }

            /// <summary>
            /// Copies values from the given object, such as a record or a data row, onto this
            /// instance through ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [DataField, NiceName("Health Info")]
            public string HealthInfoTitle { get; set; }

            [DataField, NiceName("Health Permission")]
            public string HealthPermissionTitle { get; set; }
            
            ///<summary>
            ///Related PersonID 
            ///</summary>
            [DataField]
            public Guid? PersonID { get; set; }

            /// <summary>
            /// The properties from here on have no DataField attribute. They are filled by
            /// AdditionalSelections or by code such as NewWithPersonIntact.
            /// </summary>
            public string PersonTitle { get; set; }

            public string PermissionType { get; set; }

            public string AnswerDisplay { get; set; }

            public bool RequiredToAgree { get; set; }


        }

        /// <summary>
        /// Implements the HealthPermissionJoinHealthInfo specific picklist
        /// </summary>
        public class HealthPermissionJoinHealthInfoPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> Result = new List<PickListItem>();

                // Items are sorted by Signature unless another sort is given.
                QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Signature");

                PagedResult<HealthPermissionJoinHealthInfo.Full> items = null;
				bool process_get = true;

                // A key that is not a ParameterDictionary becomes an empty one, so the search runs
                // without an ID filter.
                ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();
                
                if(pd != null && pd.ContainsKey("HealthPermissionJoinHealthInfoID"))
                {
                    var id_check = pd["HealthPermissionJoinHealthInfoID"];
                    // A non-null ID narrows the search to that record, matched through AddSearch
                    // on its text form.
                    if(id_check != null) qm.AddSearch("HealthPermissionJoinHealthInfoID", id_check.ToString());
                }
                if(process_get) items = HealthPermissionJoinHealthInfo.App.Search(qm);
                

                if (items == null || items.TotalRecords == 0)
                {                    
                    // With no records, the list holds a single placeholder item whose value is
                    // null.
                    return new List<PickListItem> { new PickListItem("None to display", null)};
                }
                else
                {
                    // Each item shows the signature as its text and uses the record ID, as a
                    // string, as its value.
                    foreach (HealthPermissionJoinHealthInfo.Full item in items)
                        Result.Add(new PickListItem(Convert.ToString(item.Signature), Convert.ToString(item.HealthPermissionJoinHealthInfoID)));
                }

                
                return Result;
            }


            /// <summary>
            /// The setter ignores any value, so this always reports HealthPermissionJoinHealthInfo.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(HealthPermissionJoinHealthInfo);
                }
                set
                {
                }
            }

            /// <summary>
            /// Points the finder at the matching admin view type.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Views.HealthPermissionJoinHealthInfoView);
                }
            }

           
        }


		public class SystemFilters
		{            
        }

    }
}
