/*
 * Builds a root portal for lead users: a tab strip, a header placed ahead of the view's layout
 * items, and a main data method that pairs the logged-in person's first name with each of their
 * roles. MainItemMethod stops anonymous callers with RequiresSecurity. AdjustFinalItems separately
 * checks that the logged-in user maps to a Person, and replaces the whole layout with a no-access
 * message when it does not. The header's {{Firstname}} and {{ClientName}} placeholders are filled
 * through the DataFields list, so that list and the shape of the lambda's rows must stay in step.
 * A GENERALINFO state adds a page that shows an HTML snippet.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application;
using System.Web.Security;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Horizontal = Galsanex.Common.Admin.Views.Fast.Horizontal;
using HorizontalFields = Galsanex.Common.Admin.Views.Fast.Fields.Horizontal;



namespace Galsanex.Platform.Application.Views
{
        /// <summary>
        /// Every getter below builds its lists afresh on each read, and several of them depend on
        /// the logged-in user or on client settings.
        /// </summary>
        [DoNotCacheView]
        public class LeadsOnlyPortalView
            : PortalViewBase


        {

            #region properties

            [DataField]
            public Guid PersonID { get; set; }

            [DataField]
            public string RoleName { get; set; }

            /// <summary>
            /// Holds raw HTML from the snippet store. DoNotEncode lets GeneralInfoForm's
            /// {{SnippetText}} render it as markup rather than as escaped text.
            /// </summary>
            [DataField]
            [DoNotEncode]
            public string SnippetText { get; set; }

            /// <summary>
            /// In effect read-only. The getter reads the CompanyName client setting on every
            /// access, and the empty setter drops any value bound to it, so the header's
            /// {{ClientName}} always shows the current setting.
            /// </summary>
            [DataField]
            public string ClientName
            {
                get
                {
                    return ClientSettingBase<string, ClientSettings.CompanyName>.GetValue();
                }
                set
                {
                }
            }



            #endregion


            public LeadsOnlyPortalView()
                : base()
            {
            }






            public override bool IsRoot
            {
                get
                {
                    return true;
                }
            }


        

            /// <summary>
            /// Three tabs in display order. Admissions and Financial both open their views in the
            /// MAIN state, and Financial is flagged WithDontShowByDefault. My Account opens
            /// MyAccountView and is flagged WithForceLaunchRoot.
            /// </summary>
            public override List<PortalItem> TopTabs
            {
                get
                {
                    var list = new List<PortalItem>();

                    list.Add(new PortalItem(
                        new Guid("41DA04C5-5D4C-4404-8B5F-E896340161CE"),
                        "Admissions",
                        typeof(LeadPortalView),
                        "MAIN"));

                    list.Add(new PortalItem(
                        new Guid("4326693C-FD99-46DD-AF9C-0C7F2F68EBFA"),
                        "Financial",
                        typeof(FinancialPortalView),
                        "MAIN")
                        .WithDontShowByDefault());

                   

                    list.Add(new PortalItem(
                        new Guid("45EDA598-61AD-460F-9921-5CEF70DE30AD"),
                        "My Account",
                        typeof(MyAccountView),
                        "EDIT" /* N/A */)
                        .WithForceLaunchRoot());



                    return list;
                }
            }



            /// <summary>
            /// Builds the header, or the no-access page, around the incoming layout items. The
            /// display-fit buttons each act on the body element's classes so that at most one of
            /// tw-relaxed and tw-slim is present: Relaxed adds tw-relaxed and removes tw-slim,
            /// Standard removes both, and Slim does the reverse of Relaxed.
            /// </summary>
            public override List<LayoutFieldConfiguration> AdjustFinalItems(List<LayoutFieldConfiguration> Items)
            {
                var displayFitList = new List<LayoutFieldConfiguration>()
                {
                   

                          FieldConfiguration.TemplateField("<h3 class=\"center\">Display Fit</h3>"),
                          new SimpleButtonConfiguration() { Label = LabelConfiguration.TextOnly("<i class='icon-plus-square-o'></i>&nbsp;Relaxed"), OnClickClassesSelector = "body", OnClickAddClasses = "tw-relaxed", OnClickRemoveClasses = "tw-slim" },
                          new SimpleButtonConfiguration() { Label = LabelConfiguration.TextOnly("<i class='icon-square-o'></i>&nbsp;Standard"), OnClickClassesSelector = "body", OnClickRemoveClasses = "tw-slim tw-relaxed" },
                          new SimpleButtonConfiguration() { Label = LabelConfiguration.TextOnly("<i class='icon-minus-square-o'></i>&nbsp;Slim"), OnClickClassesSelector = "body", OnClickAddClasses = "tw-slim", OnClickRemoveClasses = "tw-relaxed" },

                          FieldConfiguration.TemplateField("<div class='divider'></div>"),
                        FieldConfiguration.Logout().WithLabel(LabelConfiguration.TextAndIcon("Logout", "tw-icon-logout")).WithCssClass("tw-no-btn-reset")
                };


                // Optional links go in at Count - 1, which is just before the logout item, so
                // logout stays last. The list starts with six items (heading, three buttons,
                // divider, logout). The admin link lands at index 5, and the website link then
                // goes in at index 6, giving divider, Admin, School Website, Logout.
                if (PermissionHelper.HasAdminAccess())
                     displayFitList.InsertAt(displayFitList.Count - 1, FieldConfiguration.TemplateField("<a target=\"_blank\" href=\"/admin\">" + RebrandingConfig.SystemName + " Admin</a>"));

                // The website link is added only when the PublicWebsiteUrl setting is non-empty,
                // and the setting's value is formatted straight into the href.
                var url = ClientSettingBase<string, ClientSettings.PublicWebsiteUrl>.GetValue();
                if (!string.IsNullOrEmpty(url))
                {
                    displayFitList.InsertAt(displayFitList.Count - 1, FieldConfiguration.TemplateField(string.Format("<a href=\"{0}\" target=\"_blank\"><i class='icon-university'></i>School Website</a>", url)));
                }


                // A user counts as linked only if someone is logged in and a Person exists for
                // that user's ID. The Person lookup is skipped when there is no user.
                bool linkedToPerson = false;
                var user = User.App.GetLoggedIn();
                var transientPerson = user != null ? Person.App.GetByUserID(user.UserID.ToString()) : null;
                linkedToPerson = user != null && transientPerson != null;

                if (linkedToPerson)
                {
                    // Checkpoint: My Accounts to display quick access buttons and a logout button on the right side of the header


                    var photoUrl = "https://s3.amazonaws.com/galsanex/tw/assets/bootstrapthemes/admin/ace/assets/avatars/user.jpg";



                    // Linked users keep the incoming items, with the header inserted at index 0.
                    // The header holds the brand link and client name at flex 8, then nested
                    // horizontal containers with the ace-nav and navbar classes around a profile
                    // menu. That menu's label greets {{Firstname}} and its dropdown is
                    // displayFitList.
                    return Items.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                    {
                        
                        FieldConfiguration.TemplateField("<a class=\"navbar-brand\" href=\"" + RebrandingConfig.MarketingUrl + "\" target=\"_blank\"><img class=\"tw-navbar-logo\" src=\"" + RebrandingConfig.LogoDirectoryUrl + "JalmeVo-logo-admin-33px.png\" /><span class=\"tw-navbar-logotype\">" + RebrandingConfig.SystemName + " Portal</span><span class=\"tw-navbar-client-hyphen\"> - </span><span class=\"tw-navbar-clientname\">{{ClientName}}</span></a>").Flex(8),


                        new Horizontal(new HorizontalFields()
                        {

                            new Horizontal(new HorizontalFields()
                            {

                                new Horizontal(new HorizontalFields()
                                {
                                    new MenuConfiguration() { CssClass = "light-blue user-profile", Label = LabelConfiguration.TextOnly("<img alt='Photo' style='height:33px' src='" + photoUrl + "' class='nav-user-photo'><span class='user-info'><small>Welcome,<br />{{Firstname}}</small></span>"), Items = displayFitList,  },

                                }).WithCssClass("ace-nav")

                            }).WithCssClass("navbar-header pull-right tw-nav-myaccount-button-wrapper")

                        }).WithCssClass("navbar-container")

                    }).WithCssClass("tw-portal-header navbar"));
                }


                else
                {
                    // Unlinked users get a new list, so all incoming items are dropped. Only the
                    // logos, the no-access message and a logout control are shown, and
                    // displayFitList goes unused on this path.
                    return new List<LayoutFieldConfiguration>()
                        {
                            ContainerConfiguration.Horizontal(
                                SizeConfiguration.AnchorValue(100),
                                new List<LayoutFieldConfiguration>() {
                                FieldConfiguration.TemplateField("<p class='tw-reset-logos'><span class='tw-reset-logo-1'><a href='/portal'><img src='" +  RebrandingConfig.LogoDirectoryUrl + "JalmeVo-logo-transparent-300px.png' /></a></span><span class='tw-reset-logo-2'><a href='/'><img src='/client-assets/images/logos/logo-admin-wide-md.png' /></a></span></p>").WithCssClass("tw-reset-password-logos-container"),
                                FieldConfiguration.TemplateField("<h4 class='header blue lighter bigger'>" + "You do not have access to the portal." + "<br />").WithCssClass("tw-reset-password-form"),
                                FieldConfiguration.Logout().WithCssClass("tw-control-label tw-reset-password-form"),
                                }
                            ).WithCssClass("tw-reset-password-success-container"),

                        };
                }
            }


            /// <summary>
            /// Names the fields bound into the header. Firstname is not declared in this class; its
            /// value comes from the rows that MainItemMethod builds.
            /// </summary>
            public override List<string> DataFields
            {
                get
                {
                    return new List<string>()
                    { 
                        "PersonID",
                        "RoleName",
                        "Firstname",
                        "ClientName"
                    };


                }
            }


            public override MethodConfiguration MainItemMethod
            {
                get
                {
                    return MethodConfiguration.LambdaMethod(
                                (p) =>
                                {                                   

                                    // Anonymous callers are stopped here, before any role or
                                    // person lookup runs.
                                    if (!PermissionHelper.LoggedIn) throw new RequiresSecurity();

                                    var roleNamesList = ApplicationRoleType.App.GetCurrentUserRoles();
                                                                        

                                    var person = Person.App.GetLoggedInPerson();
                                    // A logged-in user with no Person record gets null rather than
                                    // rows.
                                    if (person == null) return null;

                                    var ret = new List<object>();

                                    // Builds one row per role, e.g. roles Lead and Parent give two
                                    // rows, each with that role's name and the same Firstname.
                                    foreach (var roleName in roleNamesList)
                                    {
                                        ret.Add(new { RoleName = roleName, Firstname = person.Firstname });
                                    }

                                    // With no roles, a single row holds only Firstname, so the
                                    // header greeting still has data.
                                    if (ret.Count == 0)
                                        ret.Add(new { Firstname = person.Firstname });

                                    return ret;
                                }
                           );

                }
            }



            // Checkpoint: LeadsOnlyPortalView.TopTemplate
            public override string TopTemplate
            {
                get
                {
                    // The empty template leaves no text above the portal content. The header comes
                    // from AdjustFinalItems instead.
                    return @"";
                }
            }



            /// <summary>
            /// Both role gates are left null here and in MustHaveRole. Access is limited instead by
            /// the login check in MainItemMethod and the Person check in AdjustFinalItems.
            /// </summary>
            public override string SecureWithApplicationRole
            {
                get
                {
                    return null; // No secufity needed, since we do not allow x-view, and our portals are not normal views requiring application permissions.
                }
            }



            public override string MustHaveRole
            {
                get
                {
                    return null; // No secufity needed, since we do not allow x-view, and our portals are not normal views requiring application permissions.
                }
            }


            #region states



            /// <summary>
            /// The LayoutCommand must equal GeneralInfoForm's LayoutCommand for the two to pair up.
            /// The method returns one row whose SnippetText is the HTML of the snippet with code
            /// portal.generalinfo.
            /// </summary>
            public StateConfiguration GeneralInfo
            {
                get
                {
                    return new StateConfiguration()
                    {
                        Command = "GENERALINFO",
                        LayoutCommand = "GENERALINFOFORM",
                        Method = MethodConfiguration.LambdaMethod((p) =>
                            new List<object>() { new { SnippetText = Snippet.App.GetHtml("portal.generalinfo") } })
                    };
                }
            }

            /// <summary>
            /// Binds only SnippetText and wraps it in a paragraph.
            /// </summary>
            public LayoutConfiguration GeneralInfoForm
            {
                get
                {
                    return new FormConfiguration()
                    {
                        LayoutCommand = "GENERALINFOFORM",

                        DataFields = new List<string>()
                        {
                            "SnippetText"
                        },

                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<p>{{SnippetText}}</p>")
                        }
                    };
                }
            }



            #endregion
        }
}
