/*
 * Maps a role record between the tw_Role data row and a business object whose attributed
 * properties hold the id, title, application role code, priority and audit stamps, and nests the
 * types that work on it. The App class gets its create, read, update and delete logic from its
 * generic base, and Full is the result type that class works with. CascadingDelete runs before a
 * role is removed: without confirmation it reports how many sub roles would go, and with
 * confirmation it deletes them one by one inside a read committed scope. RolePickList points list
 * pickers at RolesView.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Handles translations between PlatformDataContext.tw_Role and Galsanex.Common.Lib.Application.Role
    /// </summary>
    [Role.CascadingDelete]
    public class Role : GalsanexPlatformObject<Role, Galsanex.Platform.Application.Data.tw_Role>
    {
        public Role() : base() { }
        public Role(Galsanex.Platform.Application.Data.tw_Role obj) : base(obj) { }
        /// <summary>
        /// Overridden to support results paging
        /// </summary>
        /// <returns></returns>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets one command run for up to ten hours;
            // each call builds a fresh context on the connection string, which the caller must
            // dispose.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Goes through a throwaway instance because GetDataContext is an instance override; every
        /// read of this property returns a new context.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new Role().GetDataContext() as PlatformDataContext; } }
        public override int GetSystemClassId()
        {
            // Every call throws, so any code path that needs a system class id cannot be used with
            // roles.
            throw new Exception("The type Role does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "Role";
            }
        }


        #region ID Properties

        [PrimaryKey]
        [DataField]
        [NiceName("Role")]
        [Sortable]
        [Disabled]
        [Hidden]
        [DoNotEncode]
        [NewValue(NewValue.STANDARD_PRIMARY_KEY)]
        [IsRequired]
        public Guid RoleID { get; set; }


        #endregion

        #region tw_Role Properties

        [NewValue("")]
        [StringLength(100)]
        [DataField]
        [NiceName("Title")]
        [Searchable]
        [Sortable]
        [DoNotEncode]
        [IsRequired]
        public String Title { get; set; }

        [NewValue("")]
        [StringLength(50)]
        [DataField]
        [NiceName("Application Role Code")]
        [Searchable]
        [Sortable]
        [DoNotEncode]
        [IsRequired]
        public String ApplicationRoleCode { get; set; }

        [DataField]
        [NiceName("Priority")]
        [Sortable]
        [DoNotEncode]
        [IsRequired]
        public Int32 Priority { get; set; }

        [DataField]
        [NiceName("Created")]
        [Sortable]
        [DoNotEncode]
        [NewValue(NewValue.STANDARD_CREATED_VALUE)]
        [Disabled]
        [IsRequired]
        public DateTime Created { get; set; }

        [DataField]
        [NiceName("Created By")]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> CreatedBy { get; set; }

        [DataField]
        [NiceName("Modified")]
        [Sortable]
        [DoNotEncode]
        [NewValue(NewValue.STANDARD_MODIFIED_VALUE)]
        [Disabled]
        [IsRequired]
        public DateTime Modified { get; set; }

        [DataField]
        [NiceName("Modified By")]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> ModifiedBy { get; set; }

        #endregion


        #region Narrowed Application Class

        /// <summary>
        /// The strongly typed Galsanex.Common.Lib.Application.Role application class.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<Role, Data.tw_Role, Full, Guid, App>
        {
            public App() : base() { }
        }

        #endregion

        #region System Filters

        /// <summary>
        /// Empty, so roles define no system filters of their own.
        /// </summary>
        public class SystemFilters
        {
        }

        #endregion



        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {

            /// <summary>
            /// Returns Success unchanged when the object is not a Role. Sub roles are fetched with
            /// no query modifier, so every sub role linked by RoleID is either counted or deleted.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection vr = ValidationResultCollection.Success;
                Role role = to_delete as Role;
                if (role == null) return vr;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string included_records = "";
                    int count = 0;

                    var rows = Galsanex.Platform.Application.SubRole.App.GetByRoleID(role.RoleID, null);
                    if (rows != null && rows.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (SubRole.Full j in rows)
                            {
                                // Results accumulate in vr; the first failed sub role delete
                                // returns at once, before scope.Complete is reached, so the scope
                                // is left uncompleted.
                                vr += SubRole.App.Delete(j.SubRoleID, true);
                                if (!vr.WasSuccessful) return vr;
                            }
                        }
                        else
                        {
                            // Example: a role with 3 linked sub roles adds "<b>3</b> Sub Roles
                            // will also be deleted.<br/>" to the warning text.
                            count = rows.TotalRecords.GetValueOrDefault();
                            if (count > 0) included_records += String.Format("<b>{0}</b> Sub Roles will also be deleted.<br/>", count);
                        }
                    }






                    // Only the unconfirmed path fills included_records, so this HardWarning is
                    // added only when sub roles exist and no confirmation was given; a role
                    // without sub roles gets no warning at all.
                    if (!string.IsNullOrEmpty(included_records) && vr.WasSuccessful) vr.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.HardWarning, Message = "Are you sure you want to delete this record?<br/><br/>" + included_records });

                    // Completes the scope only when no delete failed, so the sub role deletions
                    // above are committed together with the successful result.
                    if (vr.WasSuccessful) scope.Complete();

                    return vr;
                }

            }
        }







        #region Narrowed Full Application Class

        /// <summary>
        /// Adds no members to Role; it is the result type App works with, and its object
        /// constructors pass their argument to ApplicationCommon.Apply after base construction.
        /// </summary>
        [XmlType("RoleFull", Namespace = "https://www.jalmevo.com/schemas/RoleFull")]
        public class Full : Role, IExtend<Role, Full>
        {
            #region Private Methods

            public Full() : base() { }
            public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

            #endregion
        }



        #endregion

        #region Narrowed Picklist

        public class RolePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                ParameterDictionary key_map = key as ParameterDictionary;
                return null;
            }
            /// <summary>
            /// The setter ignores any value, so the picklist always reports Role as its type.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(Role); }
                set { }
            }
            public override Type FinderType
            {
                // FinderType names RolesView as the view this picklist uses for finding roles.
                get { return typeof(Galsanex.Platform.Application.Views.RolesView); }
            }
        }

        #endregion




    }
}
