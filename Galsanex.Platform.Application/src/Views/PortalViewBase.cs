/*
 * Builds the shared main screen for portal views: the MAIN state loads a record through the
 * subclass's MainItemMethod and pairs it with the MAINFORM layout. MainForm turns the subclass's
 * TopTabs into a tab strip. It instantiates each tab's view and drops tabs whose application role
 * or membership role the current user lacks. It then places an optional header template and intro
 * snippet above the strip. Subclasses supply the tabs, header, data fields, loader method and role
 * requirements, and can rewrite the finished item list through AdjustFinalItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    [DoNotCacheView]
    public abstract class PortalViewBase : ViewConfiguration
    {

        /// <summary>
        /// The getter returns "PORTAL" whatever is assigned; the setter forwards to the base, but
        /// this getter never reads that stored value back.
        /// </summary>
        public override string OriginCode
        {
            get { return "PORTAL"; }
            set { base.OriginCode = value; }
        }

        [TemplateField]
        public abstract string TopTemplate { get; }

        public abstract List<PortalItem> TopTabs { get; }

        /// <summary>
        /// When true, MainForm makes the tab strip listen for launch signals, accept outside
        /// signals tagged "HELP" and open one tab per signalled view; false unless a subclass
        /// overrides it.
        /// </summary>
        public virtual bool IsRoot
        {
            get { return false; }
        }

        public bool InAdminMode { get; set; }

        public virtual string IntroSnippetCode { get; set; }

        /// <summary>
        /// Copied onto the tab strip built in MainForm.
        /// </summary>
        public virtual bool ForceLaunchTarget
        {
            get { return false; }
        }

        public abstract List<string> DataFields { get; }
        
        public override bool DisablePicklistFinders
        {
            get { return true; }
        }

        [DataField]
        public string Firstname { get; set; }


        /// <summary>
        /// The LayoutCommand "MAINFORM" matches the one MainForm produces, so the record returned
        /// by the subclass's MainItemMethod is shown in that layout.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MainItemMethod
                };
            }
        }


        public abstract MethodConfiguration MainItemMethod { get; }

        /// <summary>
        /// Hook called as the last step of MainForm; the default returns the list unchanged, and
        /// overrides may reorder, add or remove items.
        /// </summary>
        public virtual List<LayoutFieldConfiguration> AdjustFinalItems(List<LayoutFieldConfiguration> Items)
        {
            return Items;
        }

        public LayoutConfiguration MainForm
        {
            get
            {
                // If this is null, every tab whose view names an application role is hidden below,
                // but the header is not swapped for the login prompt.
                var roles = ApplicationRoleType.App.GetCurrentUserRolesForPortal();
                // Membership roles fall back to an empty array so the MustHaveRole check below can
                // call Contains without a null test.
                var userRoles = System.Web.Security.Roles.GetRolesForUser() ?? new string[0];

                var innerMenu = new List<LayoutFieldConfiguration>();
                foreach (var tab in TopTabs)
                {
                    if (tab.ViewName != null && tab.Active)
                    {
                        // Each tab's view is constructed on every build of this form only to read
                        // its role requirements; types that are not PortalViewBase give null here.
                        var mainView = Activator.CreateInstance(tab.ViewName) as PortalViewBase;
                        // && binds tighter than ||, so a tab is kept when its view is not a portal
                        // view, names no application role, or names one found in roles; e.g. a
                        // view secured with STUDENT stays only if roles contains STUDENT.
                        if (mainView == null || mainView.SecureWithApplicationRole == null || roles != null && roles.Contains(mainView.SecureWithApplicationRole))
                        {
                            if (mainView != null)
                            {
                                var user = User.App.GetLoggedIn();
                                var requriredUserRole = mainView.MustHaveRole;
                                // A null or empty MustHaveRole means no membership requirement;
                                // otherwise the tab is skipped unless the user's membership roles
                                // include it.
                                if (!String.IsNullOrEmpty(requriredUserRole) && !userRoles.Contains(requriredUserRole))
                                {
                                    continue;
                                }
                            }
                            var item = SubviewConfiguration.SimpleAsFit(tab.LabelText, tab.ViewName, tab.StateCommand, tab.LayoutCommand);
                            // Only a true ForceLaunchRoot touches the item; otherwise its
                            // ForceLaunchTarget keeps the default from SimpleAsFit.
                            if (tab.ForceLaunchRoot) item.ForceLaunchTarget = true;
                            innerMenu.Add(item);
                        }
                    }
                }

                var topInsert = "TopTemplate";

                // Only when this view names an application role and the user has a non-null role
                // list lacking it does the header become a login prompt.
                if (SecureWithApplicationRole != null && roles != null && !roles.Contains(SecureWithApplicationRole))
                {
                    topInsert = "<b>Please login.</b>";
                }

                var layoutItem = new LayoutFieldConfiguration[]{
                    new TabConfiguration
                    {
                        Items = innerMenu,
                        ForceLaunchTarget = ForceLaunchTarget,
                        ListenForLaunchSignals = IsRoot ? true : false,
                        ListenForOutsideLaunchSignalToken = IsRoot ? "HELP" : null,
                        OneTabPerSignalledView = IsRoot ? true : false
                    }
                }.ToList();

                // The header, or the login prompt that replaced it, is added only when TopTemplate
                // is non-empty, so a view with an empty TopTemplate shows neither.
                if (!String.IsNullOrEmpty(TopTemplate)) layoutItem.InsertAt(0, FieldConfiguration.TemplateField(topInsert));

                if (!String.IsNullOrEmpty(IntroSnippetCode))
                {
                    var code = Snippet.App.Get(IntroSnippetCode);
                    // This insert also goes to position 0 and runs after the header's, so the
                    // final order is snippet, header, tab strip; a missing or inactive snippet
                    // adds nothing.
                    if(code!=null && code.Active) layoutItem.InsertAt(0, FieldConfiguration.TemplateField(String.Format("<p>{0}</p>", code.Html)));
                }

                // Runs after every insert so overrides see the complete list.
                layoutItem = AdjustFinalItems(layoutItem);

                return new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = DataFields,
                    Items = layoutItem,
                    CssClass = "tw-user-portal-view"
                };
            }
            


        }

        public abstract string SecureWithApplicationRole { get; }
        public abstract string MustHaveRole { get; }
    }
}
