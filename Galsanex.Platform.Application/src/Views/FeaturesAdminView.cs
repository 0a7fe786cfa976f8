/*
 * Builds the admin area for features: a menu with a single "Features" node, a dashboard, and two
 * buttons that open the feature and feature version grids. DashboardItems adds the dashboard as a
 * subview that runs the "DASHBOARD" command of Dashboard. Dashboard's lambda gathers counts, a
 * greeting, the current term title and the last activity date into an anonymous object.
 * DashboardForm then lays out that object's values, and the two forms are linked by the shared
 * "DASHBOARDFORM" layout command. The property names in the lambda's result, the form's DataFields
 * and the button names all have to match, so a rename must be made on both sides.
 */
using System;
using System.Web;
using System.Data.Linq;
using System.Web.Security;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class FeaturesAdminView : Galsanex.Common.Admin.Views.AdminViewBase
    {
        public override string HeaderTemplate
        {
            get { return "Galsanex Feature System"; }
        }

        public override string RootNodeTitle
        {
            get { return "Features"; }
        }

        /// <summary>
        /// This method will return a set of MenuItem objects that allows the user to navigate 
        /// through sub sections if your admin view such as Articles, Categories, etc.
        /// </summary>
        /// <returns></returns>
        public override List<TreeNode> GetMenuItems()
        {
            return new List<TreeNode>
		    {
			    new TreeNode()
			    {
				    Title = "Features",
				    IconUrl = "CourseManagement.png",
                    Children = new List<TreeNode>()
			    }
		    };
        }

        /// <summary>
        /// Starts from the base layout and puts a menu tree in the west region of its first item,
        /// showing the root node with one level expanded. If Items[0] is not a
        /// ViewportConfiguration, the `as` cast yields null and setting West throws a
        /// NullReferenceException.
        /// </summary>
        public override LayoutConfiguration Full
        {
            get
            {
                LayoutConfiguration layout = base.Full;

                ViewportConfiguration viewport = (layout.Items[0] as ViewportConfiguration);
                viewport.West.Items = new List<LayoutFieldConfiguration>() { new MenuTreeConfiguration() { LevelsToExpand = 1, ShowRootNode = true } };
                return layout;
            }
        }

        public override List<LayoutFieldConfiguration> DashboardItems
        {
            get
            {                
                List<LayoutFieldConfiguration> items = new List<LayoutFieldConfiguration>();
                // The "DASHBOARD" string must equal Dashboard's Command, or this subview would not
                // reach that state.
                items.Add(SubviewConfiguration.Simple("Dashboard", typeof(FeaturesAdminView), "DASHBOARD"));
                return items;
            }
        }

        /// <summary>
        /// Provides the data for the dashboard
        /// </summary>
        public StateConfiguration Dashboard
        {
            get
            {
                StateConfiguration config = new StateConfiguration();

                config.Command = "DASHBOARD";
                config.LayoutCommand = "DASHBOARDFORM";
                config.Label = LabelConfiguration.TextOnly("Dashboard"); // label is needed so that data policies can be applied on the menu

                config.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    var user = PermissionHelper.CurrentUser;
                    // Without a current user, this throws RequiresSecurity before any count is
                    // queried.
                    if (user == null) throw new RequiresSecurity();

                    var peopleCount = Galsanex.Platform.Application.Person.App.GetCount(null);
                    var studentCount = Galsanex.Platform.Application.Student.App.GetCount(null);

                    // The fallback is raw HTML and is shown as markup. A real name is
                    // HTML-encoded, so tags typed into a person's name appear as plain text.
                    var name = "<small>(I don't know your name! You can set it in My Account)</small>";
                    var person = Person.App.GetLoggedInPerson();
                    if (person != null)
                        name = HttpUtility.HtmlEncode($"{person.Firstname} {person.Lastname}");

                    var hour = DateTime.Now.Hour;

                    // The hour comes from the server's local clock. Hours 12 through 17 give "Good
                    // afternoon", 18 through 23 give "Good evening", and 0 through 11 give "Good
                    // morning". For example, 17:59 has Hour 17 and gives afternoon, while 18:00
                    // gives evening.
                    var greeting = hour >= 12 && hour <= 17 ? "Good afternoon" : hour > 17 ? "Good evening" : "Good morning";

                    var currentTermTitle = "<small>(Current Term Not Set!)</small>";
                    // The setting is a nullable Guid. The placeholder title is kept both when the
                    // setting is unset and when Term.App.Get finds no term for the id.
                    var currentTermId = ClientSettingBase<Guid?, ClientSettings.CurrentTerm>.GetOtherOrValue();
                    if (currentTermId != null)
                    {
                        var currentTerm = Term.App.Get((Guid)currentTermId);
                        if (currentTerm != null)
                            currentTermTitle = currentTerm.Title;
                    }                                             

                    // These property names are the keys that DashboardForm lists in DataFields.
                    // The last login shown is the user's LastActivityDate, cut to a short date
                    // string.
                    return new
                    {
                        PersonCount = peopleCount,
                        StudentCount = studentCount,

                        CurrentTermTitle = currentTermTitle,
                        StudentsInCurrentTerm = 0,

                        Name = name,
                        Greeting = greeting,
                        LastLogin = user.LastActivityDate.ToShortDateString(),
                    };
                });                    
                return config;
            }
        }                        

        /// <summary>
        /// The dashboard form's first button names this property as the string
        /// "DashboardFeaturesGrid", so renaming the property breaks that button.
        /// </summary>
        public ViewLinkConfiguration DashboardFeaturesGrid
        {
            get
            {                
                ViewLinkConfiguration config = new ViewLinkConfiguration();
                config.ViewName = typeof(FeatureView);
                config.Command = "GRID";
                config.Launch = LaunchConfiguration.Signal;
                config.Label = LabelConfiguration.TextAndIcon("Features Grid", "tw-icon-edit");               
                return config;
            }
        }

        /// <summary>
        /// This property is referred to by name from the second button in DashboardForm.
        /// </summary>
        public ViewLinkConfiguration DashboardFeatureVersionsGrid
        {
            get
            {
                ViewLinkConfiguration config = new ViewLinkConfiguration();
                config.ViewName = typeof(FeatureVersionView);
                config.Command = "GRID";
                config.Launch = LaunchConfiguration.Signal;
                config.Label = LabelConfiguration.TextAndIcon("Feature Versions", "tw-icon-edit");
                return config;
            }
        }

        public LayoutConfiguration DashboardForm
        {
            get
            {                
                FormConfiguration form = new FormConfiguration();

                form.LayoutCommand = "DASHBOARDFORM";
                // Each entry must match a property of the object returned by Dashboard's lambda.
                form.DataFields = new List<string>()
                {
                    "PersonCount",
                    "StudentCount",
                    "CurrentTermTitle",
                    "StudentsInCurrentTerm",
                    "Name",
                    "Greeting",                    
                    "LastLogin",
                };

                form.CssClass = "dashboard-container clearfix";
                // The containers nest as a horizontal row at Anchor95, then a simple container,
                // then a horizontal row holding the two metro-style buttons side by side.
                form.Items = new List<LayoutFieldConfiguration>() 
			    {                     
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>() 
					{
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() 
				        {    
					        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() 
					        {                                                      
                                FieldConfiguration.Button("DashboardFeaturesGrid").WithCssClass("tw-metro-button lngtxt"),     
                                FieldConfiguration.Button("DashboardFeatureVersionsGrid").WithCssClass("tw-metro-button lngtxt"),                         
                            })
                        })
                    })
                };
                return form;
            }         
        }
    }
}
