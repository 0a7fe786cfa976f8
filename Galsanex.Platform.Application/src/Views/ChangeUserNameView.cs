/*
 * Defines an admin view over User records with two states: a grid that lists accounts through
 * User.App.UnifiedSearch, and a change-name state that loads the selected row through
 * GetUnifiedShape. The change-name state is reached from the toolbar or by double-clicking a row.
 * Its form shows the current username read-only next to a required new-username box. The
 * UpdateUserName action checks the caller's roles, the posted UserID, UserName and NewUserName
 * values, and whether the new name is already taken before it calls User.App.ChangeUsername. Both
 * states also need the User EDIT permission, so the role check is a second gate on top of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Web.Security;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Lists user accounts and lets a holder of the "JalmeVo Advanced" role rename a login. Names
    /// already taken are rejected.
    /// </summary>
    public class ChangeUserNameView : ViewConfiguration
    {
        /// <summary>
        /// UpdateUserName reads this key back from the posted values, so it must stay in
        /// ChangeNameForm's DataFields.
        /// </summary>
        [DataField]
        public Guid UserID { get; set; }

        /// <summary>
        /// the users user name for logging in
        /// </summary>
        [DataField]
        [NiceName("Username")]
        [IsRequired]
        [Sortable]
        [Searchable]
        public string UserName { get; set; }

        /// <summary>
        /// The picklist names PersonTitle as the property to fill for display, so the two fields
        /// are set together.
        /// </summary>
        [DataField]
        [NiceName("Person")]
        [IsRequired]
        [PicklistField(PicklistName = typeof(Person.PersonPickList),
        Mode = PicklistMode.Required,
        JITDisplayPropertyName = "PersonTitle"
    )]
        public Guid? PersonID { get; set; }

        /// <summary>
        /// Displays the title of the person that is assigned to this user. This is a flatted field.
        /// </summary>
        [DataField]
        [NiceName("Person")]
        [Sortable]
        [Searchable]
        public string PersonTitle { get; set; }

        /// <summary>
        /// The grid's "By Status" toolbar picklist filters rows on this field.
        /// </summary>
        [DataField]
        [BoolDisplay("Active", "Inactive", "Inactive")]
        [NiceName("Active")]
        public bool Active { get; set; }

        /// <summary>
        /// The date the user object was created
        /// </summary>
        [DataField]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        [Sortable]
        public DateTime Created { get; set; }

        /// <summary>
        /// The date of the last login activity
        /// </summary>
        [DataField]
        [NiceName("Last Login")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public DateTime? LastLogin { get; set; }

        /// <summary>
        /// LayoutCommand must match a layout's LayoutCommand string exactly, here GridForm's
        /// "GRIDFORM".
        /// </summary>
        public StateConfiguration Grid => new StateConfiguration()
        {
            Command = "GRID",
            LayoutCommand = "GRIDFORM",
            Method = MethodConfiguration.MethodInvoke(typeof(User.App), "UnifiedSearch"),
            OperatingOnTypes = new List<Type>() { typeof(User) },
            SecureWith = new ViewSecurity(typeof(User), "EDIT")
        };

        /// <summary>
        /// The selection is required, and GetUnifiedShape loads the selected row for
        /// CHANGENAMEFORM.
        /// </summary>
        public StateConfiguration ChangeName => new StateConfiguration()
        {
            Command = "CHANGENAME",
            LayoutCommand = "CHANGENAMEFORM",
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            SecureWith = new ViewSecurity(typeof(User), "EDIT"),
            Label = LabelConfiguration.TextAndIcon("Change Username", "tw-icon-edit"),
            Method = MethodConfiguration.MethodInvoke(typeof(User.App), "GetUnifiedShape")
        };

        #region Step Time Actions

        public ActionConfiguration Close => ActionLibrary.Close();

        /// <summary>
        /// CausesDataChange works with GridForm's ListenForDataChanges so the grid can refresh
        /// after a rename. Close = true closes the form once the action runs.
        /// </summary>
        public ActionConfiguration UpdateUserName
        {
            get
            {
                var result = new ActionConfiguration()
                {
                    Command = "UPDATEUSERNAME",
                    CausesDataChange = true,
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    OperatingOnTypes = new List<Type> { typeof(User) },
                    Label = LabelConfiguration.TextAndIcon("Change Username", "tw-icon-save"),
                    Mask = "Changing Username...",
                    Close = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var result = ValidationResultCollection.Success;
                        // With no argument, GetRolesForUser reads the current user's roles. The
                        // null fallback keeps Contains from throwing. Contains is an exact,
                        // case-sensitive match on the role name.
                        var rolesForUser = System.Web.Security.Roles.GetRolesForUser() ?? new string[0];
                        if (!rolesForUser.Contains("JalmeVo Advanced"))
                        {
                            return ValidationResultCollection.CreateException("You don't have permission to change usernames.");
                        }
                        // UserID and UserName come from ChangeNameForm's DataFields. NewUserName
                        // comes from its text box, read by name.
                        var userId = p.GetValueOr<Guid?>("UserID", null);
                        var oldUsername = p.GetValueOr<string>("UserName", null);
                        // A missing id or old name means the form was not loaded from a selected
                        // user. This case throws instead of returning a validation message.
                        if (oldUsername == null || !userId.HasValue) throw new Exception("Something went wrong. Please Contact Support. Error: 668932e9-a872-4a1f-bfea-72d3781e207d");
                        var newUsername = p.GetValueOr<string>("NewUserName", null);
                        // IsNullOrEmpty rejects "" only, so a name of spaces, such as " ", goes on
                        // to the lookup.
                        if (string.IsNullOrEmpty(newUsername))
                        {
                            return ValidationResultCollection.CreateException("Please provide a New Username.");
                        }

                        // GetUser returns null when no account has the name. Any match is
                        // rejected, including the user's own current name: renaming "abc" to "abc"
                        // returns "already in use".
                        var userFromCheck = System.Web.Security.Membership.GetUser(newUsername);
                        if (userFromCheck != null)
                        {
                            return ValidationResultCollection.CreateException("That User Name is already in use.");
                        }

                        // The += merges ChangeUsername's results into the Success collection, so
                        // any errors it reports are returned. userId is known to have a value
                        // here, so the Guid.Empty fallback is not used.
                        result += User.App.ChangeUsername(userId ?? Guid.Empty, newUsername);
                        return result;
                    })
                };
                return result;
            }
        }

        #endregion Step Time Actions


        #region Layout Configuration



        public LayoutConfiguration GridForm => new FormConfiguration
        {
            LayoutCommand = "GRIDFORM",
            ListenForDataChanges = true,
            Label = LabelConfiguration.TextOnly("Change Username"),
            DataFields = new List<string> { "UserID", "UserName", "PersonTitle", "Active", "Created", "LastLogin" },
            InitialSort = new SortBy { PropertyName = "UserName" },
            TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("ChangeName"),
                    ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Status", width: 120),
                    ToolbarItemConfiguration.Action("Close"),
                    ToolbarItemConfiguration.Search
                },
            Items = new List<LayoutFieldConfiguration> {
                new GridConfiguration
                    {
                        // A double-click opens the same ChangeName state as the toolbar button.
                        DoubleClickPropertyName = "ChangeName",
                        ColumnSetup = new List<GridColumnConfiguration>()
                        {
                            GridColumnConfiguration.Simple("UserName", width:160),
                            GridColumnConfiguration.Simple("Active", width:100),
                            GridColumnConfiguration.Simple("PersonTitle", width:300),
                            GridColumnConfiguration.Simple("LastLogin", width:100),
                            GridColumnConfiguration.Simple("Created", width:100)
                        }
                    }
            },
            BottomToolbar = new List<ToolbarItemConfiguration>() {
                    PagingConfiguration.DefaultOn
            }
        };
        /// <summary>
        /// NewUserName has no property on this class. It exists only as this form's text box and
        /// reaches the action as a posted value.
        /// </summary>
        public LayoutConfiguration ChangeNameForm => new FormConfiguration
        {
            LayoutCommand = "CHANGENAMEFORM",
            ListenForDataChanges = true,
            Label = LabelConfiguration.TextOnly("Change Username"),
            DataFields = new List<string> { "UserID", "UserName" },
            InitialSort = new SortBy { PropertyName = "UserName" },
            TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("UpdateUserName"),
                    ToolbarItemConfiguration.Action("Close")
                },
            Items = new List<LayoutFieldConfiguration> {
                FieldConfiguration.Auto("UserName").WithTemplate("{{UserName}}").WithRequired(false),
                FieldConfiguration.TextBox("NewUserName", "New Username").WithRequired(true)
            }
        };


        #endregion Layout Configuration

    }
}
