using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application 
{
    /// <summary>
    /// This is an object that represents the <see cref="Galsanex.Platform.Application.HealthPermission"/> object model.
    ///
    /// This code was generated on 2017-03-29 11:03:40 AM
    ///
    /// Warning!  This object is MACHINE GENERATED. It is
    /// possible some of your changes to this file may be lost if the file is
    /// programmatically over-written.
    /// </summary>
    [OrderedTrait]
    [HealthPermission.Validates]
    [HealthPermission.CascadingDelete]
    public class HealthPermission : GalsanexPlatformObject<HealthPermission, tw_HealthPermission>
    {
        #region Fields

        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Health Permission")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid HealthPermissionID { get; set; }

        [HealthPermissionTypePickList]
        [IsRequired]
        [StringLength(50)]
        [NiceName("Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string Type { get; set; }

        [IsRequired]
        [StringLength(100)]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }

        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string Description { get; set; }

        /// <summary>
        /// New records start as required to answer. See the rule in Validates that forbids
        /// combining this with Required To Agree.
        /// </summary>
        [IsRequired]
        [NiceName("Required To Answer")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool RequiredToAnswer { get; set; }

        [IsRequired]
        [NiceName("Required To Agree")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool RequiredToAgree { get; set; }

        [IsRequired]
        [NiceName("Require Signature")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool RequireSignature { get; set; }

        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Order has no NewValue, so new records start at 0. Get(Title) uses it to choose between
        /// permissions with the same title.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }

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



        #endregion

        #region Constructors

        /// <summary>
        /// This empty constructor does nothing really.
        /// </summary>
        public HealthPermission() { }    
        
        /// <summary>
        /// The constructor that copies all of the values from the given data object into this object.
        /// </summary>
        /// <param name="obj">The data object to copy values from.</param>
        public HealthPermission(tw_HealthPermission obj)
            : base(obj)
        {
            // Load the things here that aren't auto-generated from the data context
        }

        #endregion

        #region Dynamic Object Overrides

        /// <summary>
        /// Overrides <see cref="GalsanexObject.GetDataContext" />.  Normally, with dynamic objects we need to 
        /// construct a new DataContext that is configured for this user, and NOT just the current context.
        /// </summary>
        public override DataContext GetDataContext ()
        {
            PlatformDataContext context = new PlatformDataContext(this.GetConnectionString());
            // The timeout is in seconds, so 36000 allows a single command to run for up to 10
            // hours.
            context.CommandTimeout = 36000;
            return context;
        }

        /// <summary>
        /// Creates a new dynamic datacontext just like the other overrides, but it is static so that 
        /// it can be used from a static context.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            // Each read builds a new context, so every caller owns the result and must dispose of
            // it, as the using blocks below do.
            get { return new HealthPermission().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            // This always throws, so any path that asks this type for its system class id fails.
            throw new Exception("The type HealthPermission does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "HealthPermission"; }
        }

        #endregion

        #region App Class

        public class App : GalsanexCrudApplicationLogic<HealthPermission, tw_HealthPermission, HealthPermission.Full, System.Guid, HealthPermission.App>
        {
        
        
            /// <summary>
            /// Gets a page of health permissions that are not within the requested HealthInfoID
            /// </summary>
            /// <param name="HealthInfoID">The health info's ID whose permissions are excluded from the results</param>
            /// <param name="modifier">A modifier to use (paging occurs outside of this subset)</param>
            /// <returns>PagedResult</returns>
            public static PagedResult<HealthPermission.Full> GetNotInHealthInfo(Guid HealthInfoID, QueryModifier modifier = null)
            {
                using (PlatformDataContext context = NewDataContext)
                {
                    var table = context.tw_HealthPermissionJoinHealthInfos;
                    IQueryable<HealthPermission.Full> query = search_query(context, modifier);
                    // This excludes permissions already joined to the given health info. The
                    // filter runs before Apply, so paging and total counts cover only the
                    // remaining permissions.
                    query = query.Where(a => !table.Where(b => b.HealthInfoID == HealthInfoID).Select(b => b.HealthPermissionID).Contains(a.HealthPermissionID));
                    return query.Apply<HealthPermission.Full>(context, modifier);
                }
            }

            public static HealthPermission.Full Get(string Title)
            {
                using (PlatformDataContext context = NewDataContext)
                {
                    // Titles are not kept unique here. When several permissions share a title, the
                    // one with the lowest Order wins, and null is returned when none match.
                    var query = search_query(context, null).Where(x => x.Title == Title).OrderBy(x => x.Order);
                    return query.FirstOrDefault();
                }
            }

            /// <summary>
            /// Returns Success, or a single Failure whose message lists, as HTML items, every
            /// active permission this health info has not completed.
            /// </summary>
            public static ValidationResultCollection ValidateEntireHealthInfo(Guid HealthInfoID)
            {
                ValidationResultCollection validates = ValidationResultCollection.Success;
                var permissions = Search(null);
                // Only active permissions are checked. Inactive ones never produce an error,
                // whether they were answered or not.
                var activePermissions = permissions.Where(x => x.Active).ToList();
                // These are the recorded answers for this one health info, matched to the active
                // permissions by HealthPermissionID.
                var perms = HealthPermissionJoinHealthInfo.App.GetByHealthInfoID(HealthInfoID, null);

                string dataValidation = "";

                foreach (var permission in activePermissions)
                {
                    //get the permission 
                    var answeredPermission = perms.Where(x => x.HealthPermissionID == permission.HealthPermissionID).FirstOrDefault();
                    // A permission with no answer row is reported once as unanswered. Its answer,
                    // agree and signature checks are skipped.
                    if(answeredPermission == null)
                    {
                        //oops this health permission hasn't been answered yet.
                        dataValidation += $"<li>The permission has not been answered: {permission.Title}</li>";
                        continue;
                    }

                    //now do validation of the permission against the boolean values that are supposed to be there.
                    string error = "";
                    // A permission can fail several checks at once. Each failure appends its own
                    // sentence, so one list item can say, for example, that both a signature and
                    // an answer are required.
                    if (permission.RequireSignature && string.IsNullOrEmpty(answeredPermission.Signature))
                        error = "A signature is required. ";

                    if (permission.RequiredToAnswer && string.IsNullOrEmpty(answeredPermission.Answer))
                        error += "An answer is required. ";

                    // Comparing with true means an unset value fails the same way false does.
                    if (permission.RequiredToAgree && answeredPermission.Agree != true)
                        error += "You must agree to this condition. ";

                    // Only permissions with at least one failed check get a list item.
                    if (!string.IsNullOrEmpty(error))
                    {
                        //error, add it to the list.
                        dataValidation += $"<li>{permission.Title}: {error}</li>";
                    }
                }

                // All problems are gathered into one result instead of one result per permission.
                if (!string.IsNullOrEmpty(dataValidation))
                {
                    validates.AddResult(new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Failure,
                        Message = $"The following permission settings have not been completed: <br/><ul>{dataValidation}</ul><br/>Click the \"Edit Permissions\" button to make the necessary adjustments listed above."
                    });
                }

                return validates;
            }
            
            
            public class Finder
            {
                public string PersonsExternalDbID { get; set; }

                public string ExternalDbID { get; set; }

                public string ExternalDbName { get; set; }

                public string PermissionTitle { get; set; }

                public string PermissionType { get; set; }

                public string PermissionDescription { get; set; }

                public string PermissionRequiredToAnswer { get; set; }

                public string PermissionRequiredToAgree { get; set; }

                public string PermissionRequireSignature { get; set; }

                public string PermissionActive { get; set; }

                public string PermissionOrder { get; set; }

                public string Agree { get; set; }

                public string Signature { get; set; }

                public string Answer { get; set; }
            }
        }

        #endregion

        #region System Filters

        /// <summary>
        /// This class defines all of the Filters available on this type for system processes.
        /// </summary>
        public class SystemFilters
        {

        }

        #endregion

        #region Validates

        /// <summary>
        /// This validation implementation contains all of the validation checks implemented on the HealthPermission
        /// class.
        /// </summary>
        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            /// <summary>
            /// Invokes all of the validation methods for the class containing this implementation.
            /// </summary>
            /// <returns>A collection of validation results.</returns>
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                HealthPermission perm = this.This as HealthPermission;

                // These two flags are mutually exclusive. A new record defaults to
                // RequiredToAnswer = true, so ticking Required To Agree fails here until Required
                // To Answer is cleared.
                if(perm.RequiredToAgree && perm.RequiredToAnswer)
                {
                    results.AddResult(ValidationResult.InvalidField("RequiredToAgree", "Required to Agree and Required to Answer cannot both be checked.  Please select one or the other."));
                }

                return results;
            }
        }

        #endregion

        #region Cascading Delete

        /// <summary>
        /// Implements Cascading Deletes that are run when a delete is instigated.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
#pragma warning disable 693 // Disable Warning
            /// <summary>
            /// Invokes before a delete operation occurs.  If this returns success,
            /// the object is deleted.  Otherwise, the delete operation is aborted.
            /// </summary>
            /// <returns>The validation results.</returns>
            /// <remarks>
            /// This method SHOULD be overridden, however, if the implementing class has no custom
            /// deletion behavior, the implementing class should at least provide an override, call
            /// the default implementation, and then just return the results.
            /// </remarks>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                HealthPermission me = to_delete as HealthPermission;

                // An object of any other type is not checked, and the delete goes ahead.
                if (me == null)
                    return results;

                // The usage count is read inside a read-committed transaction. Leaving the using
                // block without Complete rolls that transaction back.
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    string warning = "";
                    var entries = HealthPermissionJoinHealthInfo.App.GetUsedCount(me.HealthPermissionID);

                    // Any usage blocks the delete. For example, 3 linked health infos give "Cannot
                    // delete because 3 Health Infos are using this Health Permission."
                    if(entries > 0)
                    {
                        results += ValidationResult.Exception($"Cannot delete because <b>{entries}</b> Health Infos are using this Health Permission.");

                    }

                    if (!string.IsNullOrEmpty(warning) && results.WasSuccessful)
                        results.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Yikes,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + warning
                        });

                    // The scope is completed only when no check failed. A failed result leaves it
                    // to roll back on dispose, and the delete is aborted.
                    if (results.WasSuccessful) //delete it!
                        scope.Complete();

                    return results;

                }
            }
#pragma warning restore 693
        }

        #endregion

        #region Full Class

        /// <summary>
        /// This class provides a modified view of the <see cref="HealthPermission"/>.  As such, it inherits that object.
        /// </summary>
        [XmlType("HealthPermissionFull", Namespace = "https://www.vendor.example/schemas/HealthPermissionFull")]
        public class Full : HealthPermission, IExtend<HealthPermission, Full>
        {
            /// <summary>
            /// Empty constructor
            /// </summary>
            public Full() : base() { }

            /// <summary>
            /// Arg constructor
            /// </summary>
            /// <param name="obj"></param>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Args constructor
            /// </summary>
            /// <param name="args"></param>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            public HealthPermissionJoinHealthInfo Join { get; set; }

            public bool? Agree { get; set; }

            public string Answer { get; set; }

            public string Signature { get; set; }

            public bool NotAnswered { get; set; }

            public Guid? HealthPermissionJoinHealthInfoID { get; set; }

            public Guid? HealthInfoID { get; set; }
        }

        #endregion

        #region Pick Lists

        /// <summary>
        /// A class used to assist with selection of a <see cref="HealthPermission" /> from the admin UI
        /// </summary>
        public class HealthPermissionPickList: PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> results = new List<PickListItem>();

                // Items are listed by Title unless the modifier already carries a sort.
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<HealthPermission.Full> page = null;

                var shouldSearch = true;

                ParameterDictionary d = key as ParameterDictionary ?? new ParameterDictionary();

                if (shouldSearch)
                    page = HealthPermission.App.Search(modifier);

                // With nothing to show, the list still holds one placeholder entry whose value is
                // null. Callers must treat that as no selection, not as a real permission.
                if (page == null || page.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null)};
                }
                foreach (var item in page)
                    results.Add(new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.HealthPermissionID)));

                return results;
            }

            public override Type OperatingOnType
            {
                get { return typeof (HealthPermission);}
                // Assignments are ignored, so this pick list always operates on HealthPermission.
                set {}
            }

            public override Type FinderType
            {
                get
                {
                    return typeof (Views.HealthPermissionView);
                }
            }
        }

        #endregion
    }


}
