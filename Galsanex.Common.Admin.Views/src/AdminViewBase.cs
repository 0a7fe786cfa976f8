/*
 * Builds the admin shell view that subclasses fill in with a header, a root title and menu items.
 * The "MAIN" state checks that the current user has roles, then builds a tree whose root holds the
 * user's name, last-activity date and client name, with each subclass menu item added as a child.
 * The "FULL" layout has a collapsible sidebar menu tree, a top navbar whose brand and user menu
 * templates read Username and ClientName from the root's ViewParameters, and a tabbed centre that
 * opens signalled views. Optional overrides add a search picklist, a public website link and
 * dashboard tabs, and two helpers search menu trees by fully qualified view type.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using static Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Common.Admin.Views
{
	[DoNotCacheView]
	public abstract class AdminViewBase : ViewConfiguration
	{
		/// <summary>
		/// The getter returns the literal "ADMIN"; the setter forwards to the base, but reads
		/// through this property never see the assigned value.
		/// </summary>
		public override string OriginCode { get => "ADMIN"; set => base.OriginCode = value; }
		/// <summary>
		/// The setter discards its value, so a subclass must override the getter to make Full
		/// insert the search picklist at the top of the sidebar.
		/// </summary>
		public virtual bool DisplayAdminSearch { get => false; set { } }
		/// <summary>
		/// When this is non-empty, Full adds a website link to the user menu just before its last
		/// entry.
		/// </summary>
		public virtual string PublicWebSiteUrl { get; set; }
		/// <summary>
		/// Copied into the root node's ViewParameters by Main, where the navbar brand template
		/// shows it after the hyphen.
		/// </summary>
		public virtual string ClientName { get; set; }

		/// <summary>
		/// Full uses this as the label text of the west sidebar region.
		/// </summary>
		[TemplateField]
		public abstract string HeaderTemplate { get; }

		/// <summary>
		/// Bound by name to the picklist field that Full adds to the sidebar only when
		/// DisplayAdminSearch is true.
		/// </summary>
		[DataField]
		[PicklistField(PicklistName = typeof(AdminSearchPickList), Mode = PicklistMode.JIT, EmptyText = "Search...")]
		public virtual string SearchPickList { get; set; }
		[DataField]
		[NiceName("Title")]
		public virtual string Title { get; set; }

		/// <summary>
		/// Main calls this on each run and adds the nodes to the root in list order; a null return
		/// throws at ForEach.
		/// </summary>
		public abstract List<TreeNode> GetMenuItems();
		public abstract string RootNodeTitle { get; }

		public StateConfiguration Main
		{
			get
			{
				return new StateConfiguration
				{
					Command = "MAIN",
					LayoutCommand = "FULL",
					Method = new MethodConfiguration
					{
						Type = MethodType.Lambda,
						Lambda = (ParameterDictionary parameters) =>
						{
							// A null role set stops the state before any tree is built, but an
							// empty, non-null set passes.
							var roles = PermissionHelper.CurrentUserRoles;
							if (roles == null)
								throw new AccessDenied();

							// The navbar templates read Username and ClientName from these
							// parameters via "{{#with parameters}}"; LastSeen is an empty string
							// when there is no current user.
							TreeNode root = new TreeNode
							{
								Title = RootNodeTitle,
								ViewParameters = new Dictionary<string, object>
								{
									{ "Username", PermissionHelper.CurrentUserName },
									{ "LastSeen", PermissionHelper.CurrentUser != null ? PermissionHelper.CurrentUser.LastActivityDate.ToShortDateString() : "" },
									{ "ClientName", ClientName }
								}
							};

							var children = GetMenuItems();
							children.ForEach(item => root.AddChild(item));

							return root;
						}
					}
				};
			}
		}
		/// <summary>
		/// A signal-type launch 800 wide; the centre TabConfiguration is set to listen for launch
		/// signals.
		/// </summary>
		public ActionConfiguration Launch
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "LAUNCH",
					Launch = new LaunchConfiguration
					{
						Type = LaunchType.Signal,
						Size = SizeConfiguration.WidthValue(800)
					}
				};
			}
		}

		/// <summary>
		/// Null by default, so the centre tab panel starts with no dashboard tabs unless a subclass
		/// overrides this.
		/// </summary>
		public virtual List<LayoutFieldConfiguration> DashboardItems { get { return null; } }

		public virtual LayoutConfiguration Full
		{
			get
			{
				var sidebarItems = new List<LayoutFieldConfiguration>
				{
					new MenuTreeConfiguration
					{
						// Expands only the first level below the root, which is shown because
						// ShowRootNode is set.
						LevelsToExpand = 1,
						ShowRootNode = true
					}
				};

				// build the top navbar's relational items
				var relationalItems = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.TemplateField(@"<h3 class=""center"">Display Fit</h3>"),
					new SimpleButtonConfiguration
					{
						Label = LabelConfiguration.TextOnly("<i class='icon-plus-square-o'></i>&nbsp;Relaxed"),
						OnClickClassesSelector = "body",
						OnClickAddClasses = "tw-relaxed",
						OnClickRemoveClasses = "tw-slim"
					},
					new SimpleButtonConfiguration
					{
						Label = LabelConfiguration.TextOnly("<i class='icon-square-o'></i>&nbsp;Standard"),
						OnClickClassesSelector = "body",
						OnClickRemoveClasses = "tw-slim tw-relaxed"
					},
					new SimpleButtonConfiguration
					{
						Label = LabelConfiguration.TextOnly("<i class='icon-minus-square-o'></i>&nbsp;Slim"),
						OnClickClassesSelector = "body",
						OnClickAddClasses = "tw-slim",
						OnClickRemoveClasses = "tw-relaxed"
					},
					FieldConfiguration.TemplateField("<div class='divider'></div>"),

					// favorites
                    FieldConfiguration.TemplateField(@"<h3 class=""center"">Favorites</h3>"),

                    // my account
                    FieldConfiguration.Button("MyAccount", LabelConfiguration.Html(@"<i class='icon-gears'></i>&nbsp;My Account")),
					FieldConfiguration.TemplateField("<div class='divider'></div>"),

                    // external resources
					FieldConfiguration
                        .TemplateField(@"<a target=""_blank"" href=""/forms/login/external/?external_service=support&requested_page=https%3A%2F%2Fsupport.helpdesk.example%2Fhc%2Fen-us%2Frequests%2Fnew""><i class='icon-life-ring'></i> Submit a Ticket</a>"),
					FieldConfiguration
                        .TemplateField(@"<a target=""_blank"" href=""/forms/login/external/?external_service=support&requested_page=https%3a%2f%2fsupport.helpdesk.example%2fhc%2fen-us%2fcommunity%2ftopics""><i class='icon-commenting'></i>&nbsp;Join Community</a>"),
                    FieldConfiguration
                        .TemplateField(@"<a target=""_blank"" href=""/forms/login/external/?external_service=support&requested_page=https%3a%2f%2fsupport.helpdesk.example%2fhc%2fen-us""><i class='icon-question-sign'></i>&nbsp;View Help Docs</a>"),
                    FieldConfiguration.TemplateField(@"<a target=""_blank"" href=""https://my.portal.example/privacy""><i class='icon-book'></i>&nbsp;Privacy Policy</a>"),
					FieldConfiguration.TemplateField("<div class='divider'></div>"),

					// portal links
					FieldConfiguration.TemplateField(@"<a target=""_blank"" href=""/portal""><i class='icon-external-link'></i> " + RebrandingConfig.SystemName + "&nbsp;Portal</a>"),
					FieldConfiguration.TemplateField(@"<a href=""/mobile"" target=""_blank""><i class='icon-external-link-square'></i>&nbsp;Mobile Portal</a>"),
					FieldConfiguration.Logout()
						.WithLabel(LabelConfiguration.TextAndIcon("Logout", "tw-icon-logout"))
						.WithCssClass("tw-no-btn-reset")
				};

				// insert view person
				if (PermissionHelper.UserHasPermission("Person", "VIEW"))
					relationalItems = relationalItems.InsertAfter("MyAccount", FieldConfiguration.Button("LaunchPerson")
						.WithLabel(LabelConfiguration.Html(@"<i class='icon-user'></i>&nbsp;People")));

				// add link to the public website if provided
				if (!string.IsNullOrEmpty(PublicWebSiteUrl))
				{
					// Count - 1 places the link just before the final Logout entry, even after the
					// People button has been inserted.
					relationalItems.InsertAt(
						relationalItems.Count - 1,
						FieldConfiguration.TemplateField($@"<a href=""{PublicWebSiteUrl}"" target=""_blank""><i class='icon-university'></i> School Website</a>")
					);
				}

				// insert the search bar if applicable
				if (DisplayAdminSearch)
					sidebarItems.InsertAt(0, FieldConfiguration.Picklist("SearchPickList").WithCssClass("tw-search-menu-container"));

				// These data fields are TreeNode members: Title, plus the two members
				// FindRecursive and FindAllRecursive walk.
				var result = new FormConfiguration
				{
					LayoutCommand = "FULL",
					PanelLayout = "fullscreen",
					TopToolbar = null,
					NoBreadcrumbs = true,
					IgnoreDirty = true,
					DataFields = new List<string>
					{
						"Title",
						"ViewTypeFullyQualified",
						"Children"
					},
					Items = new List<LayoutFieldConfiguration>
					{
						new ViewportConfiguration
						{
							// The sidebar starts hidden and can be collapsed or resized; its label
							// comes from HeaderTemplate.
							FullScreen = true,
							West = new ViewportRegionConfiguration
							{
								Label = new LabelConfiguration { Text = HeaderTemplate }, 
								Collapsible = true,
								SplitAdjustable = true,
								PanelLayout = "fit",
								HideOnLoad = true,
								Items = sidebarItems
							},
							North = new ViewportRegionConfiguration
							{
								CssClass = "tw-ace-admin-north tw-top-navbar navbar navbar-default",
								Items = new List<LayoutFieldConfiguration>
								{
									new Horizontal
									{
										// The left navbar header takes flex 8. Its brand link adds
										// "?src=admin" to the marketing URL and joins the logo
										// path, system name and client-name placeholder.
										new Horizontal
										{
											FieldConfiguration.TemplateField(
												"<a class=\"navbar-brand\" href=\"" + RebrandingConfig.MarketingUrl + "?src=admin\" target=\"_blank\">" +
													"<img class=\"tw-navbar-logo\" src=\"" + RebrandingConfig.LogoDirectoryUrl + "JalmeVo-logo-admin-33px.png\" />" +
													"<span class=\"tw-navbar-logotype\">" + RebrandingConfig.SystemName + " " + "Admin</span>" +
													"<span class=\"tw-navbar-client-hyphen\"> - </span>" +
													"<span class=\"tw-navbar-clientname\">{{#with parameters}}{{ClientName}}{{/with}}</span>" +
												"</a>"
											)
										}.WithCssClass("navbar-header pull-left")
										 .WithSize(SizeConfiguration.FlexValue(8)),

										new Horizontal
										{
											new Horizontal
											{
												// The user-profile dropdown lists relationalItems,
												// including any People or website entries added
												// above, under a label showing Username.
												new MenuConfiguration
												{
													CssClass = "light-blue user-profile",
													Label = LabelConfiguration.TextOnly(
														"<img alt=\"Photo\" style=\"height:33px\" src=\"https://s3.amazonaws.com/galsanex/tw/assets/bootstrapthemes/admin/ace/assets/avatars/user.jpg\" class=\"nav-user-photo\">" +
																	"<span class=\"user-info\"><small>Welcome,<br />{{#with parameters}}{{Username}}{{/with}}</small></span>"
													),
													Items = relationalItems
												}
											}.WithCssClass("ace-nav")
										}.WithCssClass("navbar-header pull-right tw-nav-myaccount-button-wrapper")
									}.WithCssClass("navbar-container")
								}
							},
							Center = new ViewportRegionConfiguration
							{
								Items = new List<LayoutFieldConfiguration>
								{
									new TabConfiguration
									{
										// Tabs are closable, reorderable and semimodal, 200 wide,
										// with one tab per signalled view. The panel also accepts
										// outside launch signals carrying the token string given.
										TabDefaultClosable = true,
										ForceLaunchTarget = true,
										ListenForLaunchSignals = true,
										OneTabPerSignalledView = true,
										ListenForOutsideLaunchSignalToken = "HELP,__TAB",
										AllowTabReorder = true,
										TabsAreSemimodal = true,
										FixedTabWidth = 200,
										Items = DashboardItems
									}
								}
							}
						}
					}
				};

				return result;
			}
		}

		/// <summary>
		/// Wraps the given type in a ViewSecurity that requires the "VIEW" permission.
		/// </summary>
		public ViewSecurity Secure(Type permissionable_type)
		{
			return new ViewSecurity(permissionable_type,"VIEW");
		}
		/// <summary>
		/// A depth-first search that checks each node before its children and returns the first
		/// match. Children of a matching node are not searched, and null comes back when nothing
		/// matches. For example, with A(B, C) where B and C both match, it returns B.
		/// </summary>
		public TreeNode FindRecursive(string ViewNameFullyQualified, List<TreeNode> Items)
		{
			foreach (TreeNode i in Items)
			{
				if (i.ViewTypeFullyQualified == ViewNameFullyQualified)
					return i;
				else if (i.Children != null)
				{
					var x = FindRecursive(ViewNameFullyQualified, i.Children);
					if (x != null)
						return x;
				}
			}
			return null;
		}
		/// <summary>
		/// Unlike FindRecursive, a separate if means the children of a matching node are searched
		/// too, so nested matches are all collected in pre-order. For example, for A(B(D)) where B
		/// and D match, it returns [B, D]. It returns an empty list, not null, when nothing
		/// matches.
		/// </summary>
		public List<TreeNode> FindAllRecursive(string ViewNameFullyQualified, List<TreeNode> Items)
		{
			List<TreeNode> result = new List<TreeNode>();
			foreach (TreeNode i in Items)
			{
				if (i.ViewTypeFullyQualified == ViewNameFullyQualified)
					result.Add(i);
				if (i.Children != null)
				{
					var x = FindAllRecursive(ViewNameFullyQualified, i.Children);
					if (x != null)
						result.AddRange(x);
				}
			}
			return result;
		}
	}
}
