/*
 * Defines the volunteer portal. Its main record is the logged-in Person, fetched by naming a
 * method on Person.App, and its DataFields expose that person's ID and names to the welcome
 * template. The tab list always starts with Summary, and it adds calendar and opportunity tabs
 * unless the VolunteersUseOnlyMisc client setting is true. The intro snippet code is fixed at
 * portal.volunteer.intro.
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



namespace Galsanex.Platform.Application.Views
{
        [DoNotCacheView]
        public class VolunteerPortalView
            : PortalViewBase


        {
            [DataField]
            public Guid PersonID { get; set; }

            [DataField]
            public string Firstname { get; set; }


            [DataField]
            public string Lastname { get; set; }



            /// <summary>
            /// Reads always return portal.volunteer.intro. A value assigned through the setter
            /// reaches the base property, but this getter does not report it.
            /// </summary>
            public override string IntroSnippetCode
            {
                get
                {
                    return "portal.volunteer.intro";
                }
                set
                {
                    base.IntroSnippetCode = value;
                }
            }




            public override bool ForceLaunchTarget
            {
                get { return true; /* Will go to Summary, as per the first item listed under TopTabs */  }
            }



            /// <summary>
            /// Summary must stay first for the launch noted on ForceLaunchTarget. The other three
            /// tabs follow it in the order listed, and both calendar tabs open their views in the
            /// POPULATE state.
            /// </summary>
            public override List<PortalItem> TopTabs
            {
                get
                {
                    var portalItems = new List<PortalItem>() {
                        new PortalItem(
                            new Guid("45154DBE-EE04-40BE-ABDF-81A28507C54E"),
                            "Summary",
                            typeof(VolunteerView.NiceView),
                            "MYSUMMARY"),
                    };


                    // When VolunteersUseOnlyMisc is true, the portal has only the Summary tab;
                    // otherwise it has four.
                    if (!ClientSettingBase<bool, ClientSettings.VolunteersUseOnlyMisc>.GetValue())
                        portalItems.AddRange(new List<PortalItem>() {
                        new PortalItem(
                            new Guid("FC6B57C7-3551-468E-AA07-07F74865244D"),
                            "My Signups Calendar",
                            typeof(VolunteerMySignupsCalendar),
                            "POPULATE"),
                        new PortalItem(
                            new Guid("D1F750A5-8192-48F8-943E-3D4E5754114A"),
                            "Non-Date-Specific Opportunities",
                            typeof(ActivityView.NiceView),
                            "OPPORTUNITIES"),
                         new PortalItem(
                            new Guid("E1B537D2-1662-4A2D-9140-CFDAE1975E9D"),
                            "Date-Specific Opportunities Calendar",
                            typeof(VolunteerSignupCalendar),
                            "POPULATE"),
                    
                    
                    
                        });

                    return portalItems;
                }
            }

           


            /// <summary>
            /// Firstname feeds the {{Firstname}} greeting in TopTemplate. All three names are read
            /// from the Person that MainItemMethod returns.
            /// </summary>
            public override List<string> DataFields
            {
                get
                {
                    return new List<string>()
                    { 
                        "PersonID",
                        "Firstname",
                        "Lastname"
                    };


                }
            }



            public override MethodConfiguration MainItemMethod
            {
                get
                {
                    // The method is located by its name string on Person.App, so renaming
                    // GetLoggedInPerson breaks this binding without a compile error.
                    return MethodConfiguration.MethodInvoke(typeof(Person.App), "GetLoggedInPerson");
                }
            }



            // Checkpoint: VolunteerPortalView.TopTemplate
            public override string TopTemplate
            {
                get
                {
                    return @"<p class='tw-teacher-welcome'><b>Welcome, {{Firstname}}.</b>  This is your volunteer portal.</p>


                    <!-- Very important to leave this in even if we get rid of the text above! -->
                    <div class=""tw-validations-target-ultra-parent""></div>
                ";
                }
            }



            /// <summary>
            /// Both role gates are null here and in MustHaveRole, so neither application roles nor
            /// a required role restrict this view.
            /// </summary>
            public override string SecureWithApplicationRole
            {
                get
                {
                    return null; // Security is handled via 'Linked To'
                }
            }



            public override string MustHaveRole
            {
                get
                {
                    return null; // Security is handled via 'Linked To'
                }
            }
        }
}
