/*
 * Defines the root portal view. It lists the role-specific portals as tabs, adds a navbar with a
 * display-density menu and links, and shows general-information text. MainItemMethod rejects
 * anonymous callers, then returns one row per current application role, or a single row without a
 * role, each carrying the person's first name. AdjustFinalItems then either puts the navbar header
 * in front of the layout, or replaces the layout with a no-access message when there is no
 * logged-in user or no person record for that user. The GENERALINFO state loads snippet HTML, and
 * GeneralInfoForm renders it, adding a payment-profile subview when tuition management is enabled.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Linq.Expressions;
using System.Web;
using static Galsanex.Common.Admin.Views.Fast;
using HorizontalFields = Galsanex.Common.Admin.Views.Fast.Fields.Horizontal;

namespace Galsanex.Platform.Application.Views
{
		[DoNotCacheView]
		public class UserPortalView : PortalViewBase
		{
				[DataField]
				public Guid PersonID { get; set; }
				[DataField]
				public string RoleName { get; set; }
				/// <summary>
				/// Holds snippet HTML. DoNotEncode lets the {{SnippetText}} placeholder in
				/// GeneralInfoForm render that markup as markup.
				/// </summary>
				[DataField] [DoNotEncode]
				public string SnippetText { get; set; }
				/// <summary>
				/// Always read from the client's company-name setting, and any value assigned is
				/// discarded. It feeds the {{ClientName}} placeholder in the navbar brand.
				/// </summary>
				[DataField]
				public string ClientName { get => ClientSettings.CompanyName.GetValue(); set { } }

				public override bool IsRoot => true;

				/// <summary>
				/// List order sets the tab order. The first tab reopens this same view with the
				/// GENERALINFO command, which the GeneralInfo state below handles. Options are
				/// chained onto individual items with WithDontShowByDefault and
				/// WithForceLaunchRoot.
				/// </summary>
				public override List<PortalItem> TopTabs
				{
						get
						{
								var ret = new List<PortalItem>();

										ret.Add(new PortalItem(new Guid("4D242594-F6CD-4057-BD93-F398183DAFD1"), "General Info",
												typeof(UserPortalView), "GENERALINFO", "portal.generalinfo").WithDontShowByDefault());
										ret.Add(new PortalItem(new Guid("398FEE6D-E515-41B9-9A25-C8A0F579D386"), "Multi-Page Forms",
												typeof(FormsPortalView), "MAIN").WithDontShowByDefault());
										ret.Add(new PortalItem(new Guid("AB3FB422-36D1-4BFD-B179-5F7AC4EAE9B6"), "Parents and Guardians",
												typeof(GuardianPortalView), "MAIN"));
										ret.Add(new PortalItem(new Guid("1F860006-382B-4244-936E-619B76674713"), "Employees",
												typeof(EmployeePortalView), "MAIN"));
										ret.Add(new PortalItem(new Guid("3CAE8A31-C826-49A1-933B-263BD7D8B9A8"), "Teachers",
												typeof(TeacherPortalView), "MAIN"));
										ret.Add(new PortalItem(new Guid("41DA04C5-5D4C-4404-8B5F-E896340161CE"), "Admissions", typeof(LeadPortalView),
												"MAIN").WithDontShowByDefault());
										ret.Add(new PortalItem(new Guid("BAC6E63D-80ED-43AA-AB36-5E1205FF9291"), "Associates", typeof(AssociatePortalView),
												"MAIN").WithDontShowByDefault());
										ret.Add(new PortalItem(new Guid("F1BBAA8A-031D-4A73-8A41-52A7C2D7589B"), "Students", typeof(StudentPortalView),
												"MAIN").WithDontShowByDefault());
										ret.Add(new PortalItem(new Guid("E34EDC4D-9EFA-4555-A586-7990A4F2263D"), "Donors", typeof(DonorPortalView), "MAIN"));
										ret.Add(new PortalItem(new Guid("449A628F-6A20-43C6-AB08-9DA6C8E38645"), "Extended Care", typeof(ExtendedCarePortalView),
												"MAIN"));
										ret.Add(new PortalItem(new Guid("4326693C-FD99-46DD-AF9C-0C7F2F68EBFA"), "Financial", typeof(FinancialPortalView),
												"MAIN").WithDontShowByDefault());
										ret.Add(new PortalItem(new Guid("10ECEA2F-6071-4B53-8EE0-FD669BCCF6E2"), "Volunteers", typeof(VolunteerPortalView),
												"MAIN").WithDontShowByDefault());
										// The last three tabs carry WithForceLaunchRoot, and Make
										// a Donation also carries WithDontShowByDefault.
										ret.Add(new PortalItem(new Guid("4B25F65F-34A7-4F2F-84A4-FF11B28E6EF9"), "Calendar", typeof(PortalEventCalendarView),
												"CALENDARS").WithForceLaunchRoot());
										ret.Add(new PortalItem(new Guid("744148C4-FC54-491B-877F-76CF8E0EF9F6"), "Make a Donation", typeof(PublicDonationFormView),
												"MAINNOLOGOUT").WithForceLaunchRoot().WithDontShowByDefault());
										ret.Add(new PortalItem(new Guid("45EDA598-61AD-460F-9921-5CEF70DE30AD"), "My Account", typeof(MyAccountView), "EDITFORPORTAL").WithForceLaunchRoot());

								return ret;
						}
				}

				/// <summary>
				/// Takes the laid-out items and returns them with the navbar inserted at index 0.
				/// If the user is not logged in or has no matching person record, it drops them and
				/// returns only a logo block, an access message and a logout field.
				/// </summary>
				public override List<LayoutFieldConfiguration> AdjustFinalItems(List<LayoutFieldConfiguration> Items)
				{
						// This list becomes the dropdown of the user menu. Every density button
						// targets the body element: Relaxed adds tw-relaxed and removes tw-slim,
						// Standard removes both, and Slim adds tw-slim and removes tw-relaxed. As
						// a result, at most one of the two classes is present at a time.
						var settings = new List<LayoutFieldConfiguration>
						{
								FieldConfiguration
										.TemplateField("<h3 class=\"center\">Display Fit</h3>"),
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
								FieldConfiguration.Logout().WithLabel(LabelConfiguration.TextAndIcon("Logout", "tw-icon-logout")).WithCssClass("tw-no-btn-reset")
						};

						// The six starting items end with Logout. Each extra link goes in at Count
						// - 1, so Logout always stays last. Here Join Community lands at index 5,
						// an admin link (when allowed) at 6, and the website link after that.
						settings.InsertAt(settings.Count - 1, FieldConfiguration.TemplateField("<a target=\"_blank\" href=\"/forms/login/external/?external_service=support&requested_page=https%3a%2f%2fsupport.example%2fhc%2fen-us%2fcommunity%2ftopics\"><i class='icon-commenting'></i>&nbsp;Join Community</a><div class='divider'></div>"));
						
						if (PermissionHelper.HasAdminAccess())
								settings.InsertAt(settings.Count - 1,
										FieldConfiguration.TemplateField("<a target=\"_blank\" href=\"/admin\"><i class='icon-lock'></i>" + RebrandingConfig.SystemName + " Admin</a>"));

						// The website link is added only when the public website URL setting is
						// non-empty, and the stored URL is placed into the href as it is.
						var siteUrl = ClientSettings.PublicWebsiteUrl.GetValue();
						if (!string.IsNullOrEmpty(siteUrl))
						{
								settings.InsertAt(settings.Count - 1,
										FieldConfiguration.TemplateField($"<a href=\"{siteUrl}\" target=\"_blank\"><i class='icon-university'></i>School Website</a>"));
						}

						// determine if the user is logged in and has a person record
						var loggedInUser = User.App.GetLoggedIn();
						// The person lookup runs only when a user is logged in, and it takes the
						// user ID as a string.
						var loggedInPerson = loggedInUser != null ? Person.App.GetByUserID(loggedInUser.UserID.ToString()) : null;
						var isLoggedIn = loggedInUser != null && loggedInPerson != null;

						if (!isLoggedIn)
									return new List<LayoutFieldConfiguration>()
											{
													ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>()
															{
																	FieldConfiguration.TemplateField("<p class='tw-reset-logos'><span class='tw-reset-logo-1'><a href='/portal'><img src='" + RebrandingConfig.LogoDirectoryUrl + "JalmeVo-logo-transparent-300px.png' /></a></span><span class='tw-reset-logo-2'><a href='/'><img src='/client-assets/images/logos/logo-admin-wide-md.png' /></a></span></p>").WithCssClass("tw-reset-password-logos-container"),
																	FieldConfiguration.TemplateField("<h4 class='header blue lighter bigger'>You do not have access to the portal.<br />").WithCssClass("tw-reset-password-form"),
																	FieldConfiguration.Logout().WithCssClass("tw-control-label tw-reset-password-form")
															}).WithCssClass("tw-reset-password-success-container"),
											};

						// Portal ACE-based navbar
						var avatarUrl = "https://assets.example/tw/assets/bootstrapthemes/admin/ace/assets/avatars/user.jpg";
						// Inserted at index 0 so the header comes before all existing items. The
						// brand takes Flex(8), and the nested containers carry the
						// navbar-container, pull-right and ace-nav classes that place the user
						// menu on the right.
						Items.InsertAt(0, ContainerConfiguration
								.Horizontal(SizeConfiguration.Anchor95,
										new List<LayoutFieldConfiguration>()
										{
												FieldConfiguration.TemplateField(
														"<a class=\"navbar-brand\" href=\"" + RebrandingConfig.MarketingUrl + "\" target=\"_blank\"><img class=\"tw-navbar-logo\" src=\"" +
														RebrandingConfig.LogoDirectoryUrl + "JalmeVo-logo-admin-33px.png\" /><span class=\"tw-navbar-logotype\">" +
														RebrandingConfig.SystemName + " Portal</span><span class=\"tw-navbar-client-hyphen\"> - </span><span class=\"tw-navbar-clientname\">{{ClientName}}</span></a>").Flex(8),
												new Horizontal(new HorizontalFields
												{
														new Horizontal(new HorizontalFields
														{
																new Horizontal(new HorizontalFields
																{
																		// This is the navbar menu on the right side of the page
																		new MenuConfiguration
																		{
																				// The label greets the user with {{Firstname}} from
																				// the main data, and the dropdown is the settings
																				// list built above.
																				CssClass = "light-blue user-profile",
																				Label = LabelConfiguration.TextOnly(
																						"<img alt='Photo' style='height:33px' src='" + avatarUrl +
																						"' class='nav-user-photo'><span class='user-info'><small>Welcome,<br />{{Firstname}}</small></span>"),
																				Items = settings
																		},
																}).WithCssClass("ace-nav"),
														}).WithCssClass("navbar-header pull-right tw-nav-myaccount-button-wrapper"),
												}).WithCssClass("navbar-container"),
										}).WithCssClass("tw-portal-header navbar"));

						return Items;
				}

				/// <summary>
				/// ClientName is not part of MainItemMethod's rows; its own getter supplies the
				/// value.
				/// </summary>
				public override List<string> DataFields => new List<string>
				{
						"PersonID",
						"RoleName",
						"Firstname",
						"ClientName"
				};

				public override MethodConfiguration MainItemMethod
				{
						get
						{

								return MethodConfiguration.LambdaMethod(p =>
										{
												// Anonymous callers get a RequiresSecurity exception
												// before any lookup runs.
												if (!PermissionHelper.LoggedIn)
														throw new RequiresSecurity();

												var roles = ApplicationRoleType.App.GetCurrentUserRoles();
												var person = Person.App.GetLoggedInPerson();
												// A logged-in user with no person record gets null
												// instead of rows.
												if (person == null)
														return null;
												var ret = new List<object>();
												// Builds one row per role, each with the same first
												// name; two roles give two rows that differ only in
												// RoleName.
												foreach (var item in roles)
												{
														ret.Add(new
														{
														RoleName = item,
														Firstname = person.Firstname
														});
												}
												// When the user has no roles, a single row without
												// RoleName still carries the first name for the
												// greeting.
												if (ret.Count == 0)
														ret.Add(new
														{
														Firstname = person.Firstname
														});

												return ret;
										});
						}
				}
				public override string TopTemplate => "";
				
				public override string SecureWithApplicationRole => null;
				
				public override string MustHaveRole => null;
				

				/// <summary>
				/// Handles the GENERALINFO command of the General Info tab. It returns a single row
				/// whose SnippetText is the HTML of the portal.generalinfo snippet and pairs it
				/// with the GENERALINFOFORM layout.
				/// </summary>
				public StateConfiguration GeneralInfo
				{
						get
						{
								return new StateConfiguration
								{
									Command = "GENERALINFO",
									LayoutCommand = "GENERALINFOFORM",
									Method = MethodConfiguration.LambdaMethod(p =>
									{
											return new List<object>
											{
												new
												{
													SnippetText = Snippet.App.GetHtml("portal.generalinfo")
												}
											};
									})
								};
						}
				}

				/// <summary>
				/// Renders SnippetText inside a paragraph. When the tuition-management setting is
				/// on, it appends the ExternalPaymentProfileView subview with its ProfileErrors
				/// command.
				/// </summary>
				public LayoutConfiguration GeneralInfoForm
				{
						get
						{
								var generalInfoLayoutFields = new List<LayoutFieldConfiguration>()
						{
																FieldConfiguration.TemplateField("<p>{{SnippetText}}</p>")
						};

								if (ClientSettings.EnableTuitionManagement.GetValue())
										generalInfoLayoutFields.Add(SubviewConfiguration.SimpleAsFit("", typeof(ExternalPaymentProfileView), "ProfileErrors"));

								return new FormConfiguration
								{
										LayoutCommand = "GENERALINFOFORM",
										DataFields = new List<string>()
								{
										"SnippetText"
								},
										Items = generalInfoLayoutFields
								};
						}
				}
		}
}
