/*
 * Builds the admin shell's layout and navigation for the platform. The Full layout starts from the
 * base layout and adjusts the top menu's profile image. If the current user has no qualifying
 * role, it swaps the whole page for a no-access panel. Alongside it are view links, a security
 * helper, and a dashboard state whose DASHBOARD command is what the default dashboard subview
 * loads. A private routine can also print the menu tree as quoted "A" -> "B"; edge lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
    public partial class GalsanexPlatformAdminView : AdminViewBase
    {
        /// <summary>
        /// Read fresh from the client setting on every get; assignments are silently discarded.
        /// </summary>
        public override string PublicWebSiteUrl
        {
            get { return ClientSettingBase<string, ClientSettings.PublicWebsiteUrl>.GetValue(); }
            set { }
        }

        /// <summary>
        /// Admin search is always on; the setter ignores any value.
        /// </summary>
        public override bool DisplayAdminSearch
        {
            get { return true; }
            set { }
        }

        public override string HeaderTemplate
        {
            get { return "Galsanex Admin"; }
        }

        /// <summary>
        /// Each edge is written to the console as it is produced, then the whole accumulated text
        /// is printed once more at the end.
        /// </summary>
        private static void ConstructMenuGraph(List<TreeNode> root)
        {
            StringBuilder menuGraph = new StringBuilder();
            foreach(TreeNode treeNode in root)
            {
                // Top-level nodes hang from "Galsanex Admin", the same text as RootNodeTitle. Each
                // edge is written in the form "A" -> "B";
                var item = string.Format("\"{0}\" -> \"{1}\";", "Galsanex Admin", treeNode.Title);
                menuGraph.AppendLine(item);
                Console.WriteLine(item);

                // A top-level node with no children gets only its root edge, because view-type
                // edges are added only inside AppendChildRelationships.
                if (treeNode.Children.Count > 0)
                    AppendChildRelationships(menuGraph, treeNode);
            }
            
            Console.WriteLine(menuGraph.ToString());
        }

        /// <summary>
        /// Recurses depth-first, adding an edge from each parent to each child. A leaf also gets an
        /// edge to its view type, e.g. "People" -&gt; "Person List"; then "Person List" -&gt;
        /// "PersonView";.
        /// </summary>
        private static void AppendChildRelationships(StringBuilder menuGraph, TreeNode parent)
        {
            foreach (TreeNode child in parent.Children)
            {
                var item = string.Format("\"{0}\" -> \"{1}\";", parent.Title, child.Title);
                menuGraph.AppendLine(item);
                Console.WriteLine(item);
                
                if (child.Children.Count > 0)
                    AppendChildRelationships(menuGraph, child);
                else
                {
                    // Expects an assembly-qualified name with a comma; the type name before it
                    // loses its namespace prefix, so
                    // "Galsanex.Platform.Application.Views.PersonView, Asm" becomes "PersonView".
                    var viewTypeName = child.ViewTypeFullyQualified.Substring(0, child.ViewTypeFullyQualified.IndexOf(",", 0)).Replace("Galsanex.Platform.Application.Views.","").Replace("Galsanex.Platform.Application.Reporting.","");
                    item = string.Format("\"{0}\" -> \"{1}\";", child.Title, viewTypeName);
                    menuGraph.AppendLine(item);
                    Console.WriteLine(item);
                }
            }
        }

        /// <summary>
        /// Walks a fixed index path through the base layout to reach the menu: Items[0] viewport,
        /// North region, its first item, that item's second item, and then first items twice. Each
        /// step uses an as-cast, so a base layout of any other shape gives null and fails on the
        /// next member access.
        /// </summary>
        public override LayoutConfiguration Full
        {
            get
            {
                var result = base.Full;
                var me = Person.App.GetLoggedInPerson();
                var alternateProfilePicture = "https://assets.example/avatars/user.jpg";  
                
                ViewportConfiguration viewport = result.Items[0] as ViewportConfiguration;
                ViewportRegionConfiguration north = viewport.North;			
                ContainerConfiguration containerFlowGhost = north.Items[0] as ContainerConfiguration;			
                ContainerConfiguration TopNavLeftRightFlow = containerFlowGhost.Items[1] as ContainerConfiguration;		
                ContainerConfiguration topNavLeftFloater = TopNavLeftRightFlow.Items[0] as ContainerConfiguration;	
                // Find the overriden profile Image human control for the admin menu
                MenuConfiguration menu = topNavLeftFloater.Items[0] as MenuConfiguration; 
                // Substitutes alternateProfilePicture for the default avatar address inside the
                // menu label's markup.
                menu.Label.Text = menu.Label.Text.Replace("https://assets.example/avatars/user.jpg", alternateProfilePicture);
                
                // Starts false so that a null or empty role list ends on the no-access page.
                var show = false; 
                string[] roles = PermissionHelper.CurrentUserRoles;
                if (roles != null && roles.Length > 0)
                {
                    // Access needs the exact role "Galsanex Administrator" or any role starting
                    // with "jalmevo" in any letter case. Null or empty roles leave show false.
                    show = roles.Where(x => x == "Galsanex Administrator" || x.ToLower().StartsWith("jalmevo")).Count() > 0;
                }
                // Replaces the entire Items list, so none of the base layout, including the menu
                // adjusted above, is rendered. What is left is one full-width horizontal container
                // with logos, a message linking to the portal, an "or" divider and a logout
                // control.
                if (!show)
                    result.Items = new List<LayoutFieldConfiguration>(){
                        ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>(){
                               FieldConfiguration.TemplateField("<p class='tw-reset-logos'><span class='tw-reset-logo-1'><a href='/portal'><img src='https://assets.example/logos/logo-transparent-300px.png' /></a></span><span class='tw-reset-logo-2'><a href='/'><img src='/client-assets/images/logos/logo-admin-wide-md.png' /></a></span></p>").WithCssClass("tw-reset-password-logos-container"),
                               FieldConfiguration.TemplateField("<h4 class='header blue lighter bigger'>You do not have access to the admin.<br />Please click on the link below to use the portal instead.</h4><br/><a href=\"/portal\"><span class='icon-external-link'></span> Link to Portal</a>").WithCssClass("tw-reset-password-form"),
                               FieldConfiguration.TemplateField("<h4 class='blue lighter bigger' style='border-bottom: none'>or</h4>").WithCssClass("tw-reset-password-form"),
                               FieldConfiguration.Logout().WithCssClass("tw-control-label tw-reset-password-form")
                            }
                        ).WithCssClass("tw-reset-password-success-container")
                    };
                return result;
            }
        }

        /// <summary>
        /// Opens PersonView with the GRID command in a modal window.
        /// </summary>
        public ViewLinkConfiguration LaunchPerson
        {
            get {
                ViewLinkConfiguration result = new ViewLinkConfiguration();
                result.ViewName = typeof(PersonView);
                result.Command = "GRID";
                result.Launch = new LaunchConfiguration { Type = LaunchType.Modal };

                return result;
            }
        }

        /// <summary>
        /// Opens MyAccountView with the EDIT command in a modal window.
        /// </summary>
        public ViewLinkConfiguration MyAccount
        {
            get
            {
                ViewLinkConfiguration result = new ViewLinkConfiguration();
                result.ViewName = typeof(MyAccountView);
                result.Command = "EDIT";
                result.Launch = new LaunchConfiguration { Type = LaunchType.Modal };
                return result;
            }
        }
        
        /// <summary>
        /// Same text that ConstructMenuGraph uses as the source of every top-level edge.
        /// </summary>
        public override string RootNodeTitle
        {
            get { return "Galsanex Admin"; }
        }

        /// <summary>
        /// Pairs the given type with the VIEW action, so a caller requires view permission on that
        /// type.
        /// </summary>
        public ViewSecurity Secure(Type permissionable_type)
        {
            return new ViewSecurity(permissionable_type, "VIEW");
        }

        /// <summary>
        /// Defines the DASHBOARD command, rendered with the DASHBOARDFORM layout. Its method
        /// returns a one-element list holding its own argument.
        /// </summary>
        public StateConfiguration Dashboard
        {
            get {
                StateConfiguration result = new StateConfiguration();
                result.Command = "DASHBOARD";
                result.LayoutCommand = "DASHBOARDFORM";
                result.Method = MethodConfiguration.LambdaMethod(p => new List<object> { p });
                return result;
            }
        }

        /// <summary>
        /// The first item always loads this same view's DASHBOARD command, tying it to the
        /// Dashboard state above, and it does not reload when parent data changes.
        /// </summary>
        public override List<LayoutFieldConfiguration> DashboardItems {
            get {
                var result = new List<LayoutFieldConfiguration>{ 
                    SubviewConfiguration.SimpleAsFit("Dashboard", typeof(GalsanexPlatformAdminView), "DASHBOARD").WithDoNotRefreshOnParentDataChange(true)
                };
                // The calendar is added only when the user may view tasks and has at least one
                // open task. Because of the short-circuit &&, the open-task query runs only for
                // users who hold the permission.
                if (PermissionHelper.UserHasPermission(new Task().SecurableName, "VIEW") && Task.App.GetOpenForCurrentUser().Count > 0)
                    result.Add(SubviewConfiguration.SimpleAsFit("Assigned Tasks", typeof(TaskCalendar), "POPULATE").WithDoNotRefreshOnParentDataChange(true).WithClosable());
                return result;
            }
        }
    }
}
